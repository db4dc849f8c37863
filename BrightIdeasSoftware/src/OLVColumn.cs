using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A column of an ObjectListView; its AspectName names the public property of the model
    /// objects whose value the column shows.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        private string aspectName;
        private int maximumWidth = -1;
        private int minimumWidth = -1;
        private bool fillsFreeSpace;

        public string AspectName
        {
            get { return aspectName; }
            set { aspectName = value; }
        }

        public int MaximumWidth
        {
            get { return maximumWidth; }
            set { maximumWidth = value; }
        }

        public int MinimumWidth
        {
            get { return minimumWidth; }
            set { minimumWidth = value; }
        }

        public bool FillsFreeSpace
        {
            get { return fillsFreeSpace; }
            set { fillsFreeSpace = value; }
        }

        /// <summary>
        /// The value of the AspectName property of the model, or null when it has none.
        /// </summary>
        public object GetValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(aspectName))
                return null;
            PropertyInfo property = model.GetType().GetProperty(aspectName);
            return property == null ? null : property.GetValue(model, null);
        }

        public string GetStringValue(object model)
        {
            object value = GetValue(model);
            return value == null ? "" : value.ToString();
        }
    }
}
