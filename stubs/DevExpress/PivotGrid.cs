// Stand-in for the DevExpress XtraPivotGrid control (PivotGridControl, PivotGridField and their
// options), built on a WinForms DataGridView:
// it sums its data fields by its row and column fields, saves/restores its layout as XML and
// shows a print preview. Only the members the program's report forms use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }

    public enum PivotDataArea { None, ColumnArea, RowArea, Default }

    /// <summary>A field of the pivot grid: a column of the data source placed in an area.</summary>
    public class PivotGridField
    {
        private PivotArea _area = PivotArea.FilterArea;
        private bool _visible = true;

        /// <summary>
        /// Setting Area, AreaIndex or Visible does not refresh the grid in this stub, unlike
        /// DevExpress, where moving or hiding a field re-lays out the pivot at once. Here only
        /// DataSource, EndInit, ShowRowTotals and RestoreLayoutFromXml rebuild the shown table.
        /// </summary>
        public PivotArea Area { get { return _area; } set { _area = value; } }
        public int AreaIndex { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get { return _visible; } set { _visible = value; } }
        public FormatInfo CellFormat { get; } = new FormatInfo();
    }

    public class PivotGridFieldCollection : List<PivotGridField> { }

    public class PivotGridOptionsCustomization { public bool AllowExpand { get; set; } = true; }

    public class PivotGridOptionsData { public bool AllowCrossGroupVariation { get; set; } = true; }

    public class PivotGridOptionsDataField
    {
        public PivotDataArea Area { get; set; } = PivotDataArea.ColumnArea;
        public int AreaIndex { get; set; }
    }

    public class PivotGridPageSettings { public Margins Margins { get; set; } = new Margins(100, 100, 100, 100); }

    public class PivotGridOptionsPrint
    {
        public bool MergeRowFieldValues { get; set; } = true;
        public PivotGridPageSettings PageSettings { get; } = new PivotGridPageSettings();
        public DefaultBoolean PrintFilterHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintHorzLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintRowHeaders { get; set; } = DefaultBoolean.Default;
    }

    public class PivotGridOptionsView
    {
        private bool _showRowTotals = true;
        internal event EventHandler Changed;
        public bool ShowGrandTotalsForSingleValues { get; set; }
        public bool ShowRowTotals
        {
            get { return _showRowTotals; }
            set { _showRowTotals = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>
    /// Groups the rows of its DataSource by the visible row fields (in AreaIndex order) and column
    /// fields, and sums each visible data field per group; shows the sums with subtotal rows
    /// (ShowRowTotals) and grand totals in a read-only grid.
    /// </summary>
    public class PivotGridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView grid = new DataGridView();
        private object _dataSource;

        public PivotGridControl()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            Controls.Add(grid);
            OptionsView.Changed += (s, e) => RefreshData();
        }

        public PivotGridFieldCollection Fields { get; } = new PivotGridFieldCollection();
        public PivotGridOptionsCustomization OptionsCustomization { get; } = new PivotGridOptionsCustomization();
        public PivotGridOptionsData OptionsData { get; } = new PivotGridOptionsData();
        public PivotGridOptionsDataField OptionsDataField { get; } = new PivotGridOptionsDataField();
        public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();
        public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; RefreshData(); }
        }

        /// <summary>
        /// BeginInit does nothing in this stub, so every DataSource set between BeginInit and
        /// EndInit still rebuilds the table at once. In DevExpress, updates are deferred until
        /// EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { RefreshData(); }

        private List<PivotGridField> AreaFields(PivotArea area)
        {
            return Fields.Where(f => f.Area == area && f.Visible).OrderBy(f => f.AreaIndex).ToList();
        }

        private static string Key(DataRow row, List<PivotGridField> fields, int count)
        {
            return string.Join("\u0001", fields.Take(count).Select(f => row.Table.Columns.Contains(f.FieldName) ? Convert.ToString(row[f.FieldName]) : ""));
        }

        private static decimal Number(object v)
        {
            return v == null || v is DBNull ? 0m : Convert.ToDecimal(v);
        }

        /// <summary>The pivot result as a table: row field columns, then one sum column per column
        /// value and data field (and a total per data field when there are column fields).</summary>
        private DataTable BuildResult()
        {
            // Only a DataTable or DataView is read here. Any other source, such as a list, gives a
            // table with just the row field columns and no rows, unlike DevExpress, which also
            // binds lists.
            DataTable src = _dataSource as DataTable;
            if (_dataSource is DataView) src = ((DataView)_dataSource).ToTable();
            List<PivotGridField> rows = AreaFields(PivotArea.RowArea);
            List<PivotGridField> cols = AreaFields(PivotArea.ColumnArea);
            List<PivotGridField> data = AreaFields(PivotArea.DataArea);
            DataTable result = new DataTable();
            // OptionsDataField, OptionsCustomization, OptionsData and each field's CellFormat are
            // never read by this stub. Data fields are always laid out across columns and always
            // summed, whereas DevExpress applies those settings.
            foreach (PivotGridField f in rows) result.Columns.Add(f.Caption ?? f.FieldName, typeof(string));
            if (src == null) return result;
            rows = rows.Where(f => src.Columns.Contains(f.FieldName)).ToList();
            cols = cols.Where(f => src.Columns.Contains(f.FieldName)).ToList();
            data = data.Where(f => src.Columns.Contains(f.FieldName)).ToList();

            List<DataRow> all = src.Rows.Cast<DataRow>().ToList();
            List<string> colKeys = all.Select(r => Key(r, cols, cols.Count)).Distinct().OrderBy(k => k).ToList();
            var sumCols = new List<KeyValuePair<string, PivotGridField>>();
            foreach (string ck in colKeys)
                foreach (PivotGridField d in data)
                {
                    string name = (cols.Count > 0 ? ck.Replace("\u0001", " | ") + " | " : "") + (d.Caption ?? d.FieldName);
                    result.Columns.Add(name, typeof(decimal));
                    sumCols.Add(new KeyValuePair<string, PivotGridField>(ck, d));
                }
            if (cols.Count > 0)
                foreach (PivotGridField d in data)
                    result.Columns.Add("总计 | " + (d.Caption ?? d.FieldName), typeof(decimal));

            Action<IEnumerable<DataRow>, object[]> addRow = (group, labels) =>
            {
                DataRow r = result.NewRow();
                for (int i = 0; i < labels.Length; i++) r[i] = labels[i];
                int c = rows.Count;
                foreach (var sc in sumCols)
                    r[c++] = group.Where(x => Key(x, cols, cols.Count) == sc.Key).Sum(x => Number(x[sc.Value.FieldName]));
                if (cols.Count > 0)
                    foreach (PivotGridField d in data) r[c++] = group.Sum(x => Number(x[d.FieldName]));
                result.Rows.Add(r);
            };

            Comparer cmp = Comparer.Default;
            var sorted = new List<DataRow>(all);
            sorted.Sort((a, b) =>
            {
                foreach (PivotGridField f in rows)
                {
                    object x = a[f.FieldName], y = b[f.FieldName];
                    int c = x is DBNull || y is DBNull ? (x is DBNull ? 1 : 0) - (y is DBNull ? 1 : 0) : cmp.Compare(x, y);
                    if (c != 0) return c;
                }
                return 0;
            });
            var leaves = sorted.GroupBy(r => Key(r, rows, rows.Count)).ToList();
            for (int i = 0; i < leaves.Count; i++)
            {
                DataRow first = leaves[i].First();
                addRow(leaves[i], rows.Select(f => (object)Convert.ToString(first[f.FieldName])).ToArray());
                if (!OptionsView.ShowRowTotals) continue;
                // Subtotal of each outer level that ends with this group, innermost first.
                for (int level = rows.Count - 1; level >= 1; level--)
                {
                    string prefix = Key(first, rows, level);
                    if (i + 1 < leaves.Count && Key(leaves[i + 1].First(), rows, level) == prefix) break;
                    List<DataRow> group = sorted.Where(x => Key(x, rows, level) == prefix).ToList();
                    // As DevExpress by default, a value with only one child gets no total.
                    if (group.Select(x => Key(x, rows, level + 1)).Distinct().Count() < 2) continue;
                    object[] labels = new object[level];
                    for (int k = 0; k < level - 1; k++) labels[k] = Convert.ToString(first[rows[k].FieldName]);
                    labels[level - 1] = Convert.ToString(first[rows[level - 1].FieldName]) + " 合计";
                    addRow(group, labels);
                }
            }
            if (leaves.Count > 1 || OptionsView.ShowGrandTotalsForSingleValues)
                addRow(all, rows.Count > 0 ? new object[] { "总计" } : new object[0]);
            return result;
        }

        private void RefreshData()
        {
            grid.DataSource = BuildResult();
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>Writes each field's name, area, position and visibility.</summary>
        public void SaveLayoutToXml(string xmlFile)
        {
            string path = LocalPath(xmlFile);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Only each field's name, area, index and visibility are stored, unlike a DevExpress
            // layout, which also keeps widths, sorting and filters.
            using (XmlWriter w = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartElement("PivotGridLayout");
                foreach (PivotGridField f in Fields)
                {
                    w.WriteStartElement("Field");
                    w.WriteAttributeString("Name", f.Name);
                    w.WriteAttributeString("Area", f.Area.ToString());
                    w.WriteAttributeString("AreaIndex", f.AreaIndex.ToString());
                    w.WriteAttributeString("Visible", f.Visible.ToString());
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        /// <summary>Reads back a layout written by SaveLayoutToXml; no file leaves the layout as it is.</summary>
        public void RestoreLayoutFromXml(string xmlFile)
        {
            string path = LocalPath(xmlFile);
            if (!File.Exists(path)) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Field"))
            {
                PivotGridField f = Fields.FirstOrDefault(x => x.Name == e.GetAttribute("Name"));
                if (f == null) continue;
                f.Area = (PivotArea)Enum.Parse(typeof(PivotArea), e.GetAttribute("Area"));
                f.AreaIndex = int.Parse(e.GetAttribute("AreaIndex"));
                f.Visible = bool.Parse(e.GetAttribute("Visible"));
            }
            RefreshData();
        }

        /// <summary>
        /// Previews the shown table as A4 pages (at 100 dpi, so a margin of 1/100 inch is a pixel),
        /// one line per row within OptionsPrint's margins, in a window of page images.
        /// </summary>
        public void ShowPrintPreview()
        {
            DataTable table = (DataTable)grid.DataSource;
            Margins m = OptionsPrint.PageSettings.Margins;
            // Only PrintHorzLines, when it is True, and the margins affect these pages.
            // PrintFilterHeaders, PrintRowHeaders and MergeRowFieldValues are ignored, which
            // DevExpress applies when printing.
            Rectangle bounds = new Rectangle(m.Left, m.Top, 827 - m.Left - m.Right, 1169 - m.Top - m.Bottom);
            FlowLayoutPanel pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            int next = -1;
            do
            {
                Bitmap page = new Bitmap(827, 1169);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    float lineHeight = Font.GetHeight(g) + 4;
                    float colWidth = (float)bounds.Width / Math.Max(1, table.Columns.Count);
                    for (float y = bounds.Top; y + lineHeight <= bounds.Bottom && next < table.Rows.Count; next++, y += lineHeight)
                    {
                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            string text = next < 0 ? table.Columns[c].ColumnName : Convert.ToString(table.Rows[next][c]);
                            g.DrawString(text, Font, Brushes.Black, new RectangleF(bounds.Left + c * colWidth, y, colWidth, lineHeight));
                        }
                        if (OptionsPrint.PrintHorzLines == DefaultBoolean.True)
                            g.DrawLine(Pens.Gray, bounds.Left, y + lineHeight - 1, bounds.Right, y + lineHeight - 1);
                    }
                }
                pages.Controls.Add(new PictureBox { Image = page, Size = page.Size });
            } while (next < table.Rows.Count);
            using (Form preview = new Form { Text = "打印预览", Size = new Size(880, 700) })
            {
                preview.Controls.Add(pages);
                preview.ShowDialog(FindForm());
            }
        }
    }
}
