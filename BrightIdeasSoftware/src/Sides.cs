using BrightIdeasSoftware;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>
	/// Specifies the sides of an item that can be drawn
	/// </summary>
	public enum Sides
	{
		/// <summary>
		/// Zero value, so an uninitialised Sides reads as Left.
		/// </summary>
		Left = 0,

		Top = 0x1,

		Right = 0x2,

		/// <summary>
		/// Values are not single bits: Top | Right equals Bottom.
		/// </summary>
		Bottom = 0x3,

		All = 0x4
	}
}
