/*
 * Prints a ListView's column headings and rows as an equal-width grid through the PrintDocument
 * cycle, either after the user confirms a print dialog or in a preview window. OnBeginPrint resets
 * the row cursor and page counter. Each OnPrintPage call then draws the document name, the
 * headings, as many rows as fit and the page number, and asks for another page while rows remain.
 * nextRow is the state shared between page calls, so each page resumes at the first row the
 * previous one left out. Every part of the page takes its font and wrapping from a BlockFormat.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// The font of one part of a printed list, and whether its text may wrap.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BlockFormat
    {
        private Font font = new Font("Verdana", 9F);
        /// <summary>
        /// When false, which is the default, PrintRow turns wrapping off, so a long cell text is
        /// cut at its column's edge instead of making the row taller.
        /// </summary>
        private bool canWrap;

        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        public bool CanWrap
        {
            get { return canWrap; }
            set { canWrap = value; }
        }
    }

    /// <summary>
    /// Prints the rows of a ListView as a table, a page at a time.
    /// </summary>
    public class ListViewPrinter : PrintDocument
    {
        /// <summary>
        /// When this is null or has no columns, each page carries only the title and the page
        /// number.
        /// </summary>
        private ListView listView;
        private BlockFormat cellFormat = new BlockFormat();
        private BlockFormat footerFormat = new BlockFormat();
        private BlockFormat groupHeaderFormat = new BlockFormat();
        private BlockFormat headerFormat = new BlockFormat();
        private BlockFormat listHeaderFormat = new BlockFormat();
        /// <summary>
        /// Index of the next item to print; it carries over between OnPrintPage calls so each page
        /// starts where the last one stopped.
        /// </summary>
        private int nextRow;
        private int page;

        public ListView ListView
        {
            get { return listView; }
            set { listView = value; }
        }

        /// <summary>
        /// Content serialization makes the designer set properties on the existing BlockFormat,
        /// which is needed because the property has no setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BlockFormat CellFormat
        {
            get { return cellFormat; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BlockFormat FooterFormat
        {
            get { return footerFormat; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BlockFormat GroupHeaderFormat
        {
            get { return groupHeaderFormat; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BlockFormat HeaderFormat
        {
            get { return headerFormat; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BlockFormat ListHeaderFormat
        {
            get { return listHeaderFormat; }
        }

        public void PrintWithDialog()
        {
            PrintDialog dialog = new PrintDialog();
            // Linking the dialog to this document makes the printer the user picks apply to the
            // Print call below.
            dialog.Document = this;
            if (dialog.ShowDialog() == DialogResult.OK)
                Print();
        }

        public void PrintPreview()
        {
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.Document = this;
            // The preview renders its pages through the same OnBeginPrint and OnPrintPage calls as
            // a real print.
            dialog.ShowDialog();
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Without this reset, a second print or a print after a preview would start past the
            // last row and print only headings.
            nextRow = 0;
            page = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // Pages are numbered from 1.
            page++;
            Rectangle bounds = e.MarginBounds;
            float y = bounds.Top;
            e.Graphics.DrawString(DocumentName, headerFormat.Font, Brushes.Black, bounds.Left, y);
            // Moves down two lines of the header font, leaving a blank line under the title.
            y += headerFormat.Font.GetHeight(e.Graphics) * 2;
            if (listView != null && listView.Columns.Count > 0)
            {
                // Columns share the printable width equally, whatever their widths on screen: 600
                // units across 4 columns gives 150 each.
                float width = (float)bounds.Width / listView.Columns.Count;
                // The headings repeat at the top of every page.
                y = PrintRow(e.Graphics, listHeaderFormat, ColumnTexts(null), bounds.Left, y, width);
                // Only a row's top edge is tested against the bottom margin, so the last row on a
                // page is the last one that starts above it.
                while (nextRow < listView.Items.Count && y < bounds.Bottom)
                {
                    y = PrintRow(e.Graphics, cellFormat, ColumnTexts(listView.Items[nextRow]), bounds.Left, y, width);
                    nextRow++;
                }
            }
            // The page number is drawn at the bottom margin line, below the rows.
            e.Graphics.DrawString(page.ToString(), footerFormat.Font, Brushes.Black, bounds.Left, bounds.Bottom);
            // True makes the PrintDocument call OnPrintPage again for the next page.
            e.HasMorePages = listView != null && nextRow < listView.Items.Count;
        }

        /// <summary>
        /// A null item yields the column headings; otherwise the item's sub-item texts in column
        /// order, where sub-item 0 is the item's own text, with "" for any column the item has no
        /// sub-item for.
        /// </summary>
        private string[] ColumnTexts(ListViewItem item)
        {
            string[] texts = new string[listView.Columns.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                if (item == null)
                    texts[i] = listView.Columns[i].Text;
                else
                    texts[i] = i < item.SubItems.Count ? item.SubItems[i].Text : "";
            }
            return texts;
        }

        /// <summary>
        /// Measures every cell at the column width to find the tallest, draws all cells in that one
        /// height and returns the y just below the row. With a 14-unit font height and one wrapped
        /// cell measuring 42, the row is 42 tall and y + 42 comes back.
        /// </summary>
        private float PrintRow(Graphics g, BlockFormat format, string[] texts, float x, float y, float width)
        {
            StringFormat sf = new StringFormat();
            if (!format.CanWrap)
                sf.FormatFlags = StringFormatFlags.NoWrap;
            // Starting from one line's height keeps a row of empty texts from taking no space.
            float height = format.Font.GetHeight(g);
            for (int i = 0; i < texts.Length; i++)
            {
                // Measuring against the column width lets wrapped text report its full height;
                // with NoWrap the height stays one line.
                SizeF size = g.MeasureString(texts[i], format.Font, (int)width, sf);
                if (size.Height > height)
                    height = size.Height;
            }
            for (int i = 0; i < texts.Length; i++)
            {
                g.DrawString(texts[i], format.Font, Brushes.Black, new RectangleF(x + i * width, y, width, height), sf);
            }
            return y + height;
        }
    }
}
