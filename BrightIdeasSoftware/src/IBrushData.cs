using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// An interface for an object that retains enough information to construct a brush.
    /// <para>
    /// This interface lets us retain data about brushes without actually creating any brushes.
    /// Designer-visible objects are controlled by TypeConverters, and this interface 
    /// gives us the right hooks to make the TypeConverter interface work properly.
    /// </para>
    /// </summary>
    [TypeConverter(typeof(BrushDataConverter))]
    [Editor(typeof(BrushDataEditor), typeof(UITypeEditor))]
    public interface IBrushData
    {
        /// <summary>
        /// Gets a brush
        /// </summary>
        /// <returns>A new instance of a brush</returns>
        Brush GetBrush();
    }
}
