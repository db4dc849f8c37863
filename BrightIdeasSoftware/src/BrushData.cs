using System.ComponentModel;
using System.Drawing.Design;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Shows the properties of an IBrushData in the designer's property grid.
    /// </summary>
    public class BrushDataConverter : ExpandableObjectConverter
    {
    }

    /// <summary>
    /// Edits an IBrushData in the designer's property grid through its properties.
    /// </summary>
    public class BrushDataEditor : UITypeEditor
    {
    }
}
