// Stand-in for FarPoint Spread (FarPoint.Win.Spread): saving and opening spreads (an XML file of its own) and reading .xlsx workbooks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread
    {
        /// <summary>
        /// Save turns every sheet into one Sheet element of an XML document: all columns, only the
        /// rows whose height is not 20 or that are hidden or carry a page break, then the cells and
        /// header cells (AddCells, with styles unless dataOnly), then the spans. Open clears the
        /// sheets and reads those elements back in the same shape through ReadCell, then keeps the
        /// active index within the loaded sheets. OpenExcel reads an .xlsx zip: shared strings, the
        /// workbook relationships, then each worksheet's cells, column widths and merges.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Writes every sheet (cells, sizes, headers, spans; styles unless dataOnly) to an XML file.</summary>
        public void Save(string fileName, bool dataOnly)
        {
            EndEdit(true);
            var root = new XElement("Spread", new XAttribute("active", activeSheetIndex), new XAttribute("overflow", allowCellOverflow));
            foreach (var sv in Sheets.List)
            {
                var x = new XElement("Sheet", new XAttribute("name", sv.SheetName), new XAttribute("rows", sv.RowCount), new XAttribute("cols", sv.ColumnCount),
                    new XAttribute("headRows", sv.HeaderStore.Rows.Count), new XAttribute("colHeader", sv.ColumnHeader.Visible),
                    new XAttribute("rowHeader", sv.RowHeader.Visible), new XAttribute("zoom", sv.ZoomFactor));
                for (int c = 0; c < sv.ColumnCount; c++)
                {
                    var d = sv.ColumnList[c];
                    x.Add(new XElement("Col", new XAttribute("i", c), new XAttribute("width", d.Width), new XAttribute("visible", d.Visible),
                        new XAttribute("merge", d.Merge), d.Tag is string tag ? new XAttribute("tag", tag) : null));
                }
                for (int r = 0; r < sv.RowCount; r++)
                {
                    var d = sv.Store.Rows[r];
                    if (d.Height != 20f || !d.Visible || d.PageBreak)
                        x.Add(new XElement("Row", new XAttribute("i", r), new XAttribute("height", d.Height), new XAttribute("visible", d.Visible), new XAttribute("pageBreak", d.PageBreak)));
                }
                AddCells(x, "Cell", sv.Store, dataOnly);
                AddCells(x, "Head", sv.HeaderStore, dataOnly);
                foreach (var s in sv.Spans)
                    x.Add(new XElement("Span", new XAttribute("r", s.Row), new XAttribute("c", s.Column), new XAttribute("rc", s.RowCount), new XAttribute("cc", s.ColumnCount)));
                root.Add(x);
            }
            new XDocument(root).Save(fileName);
        }

        private static void AddCells(XElement x, string name, CellStore store, bool dataOnly)
        {
            for (int r = 0; r < store.Rows.Count; r++)
                foreach (var kv in store.Rows[r].Cells.OrderBy(k => k.Key))
                {
                    var d = kv.Value;
                    var e = new XElement(name, new XAttribute("r", r), new XAttribute("c", kv.Key));
                    if (d.Value is Image img)
                        using (var ms = new MemoryStream())
                        {
                            img.Save(ms, ImageFormat.Png);
                            e.Add(new XAttribute("type", "Image"), new XAttribute("value", Convert.ToBase64String(ms.ToArray())));
                        }
                    else if (d.Value is IConvertible v && !(d.Value is DBNull))
                        e.Add(new XAttribute("type", v.GetTypeCode()), new XAttribute("value", Convert.ToString(v, Inv)));
                    if (!dataOnly)
                    {
                        if (d.Tag is string tag) e.Add(new XAttribute("tag", tag));
                        if (d.CellType is TextCellType t)
                            e.Add(new XAttribute("cellType", "Text"), new XAttribute("maxLength", t.MaxLength), new XAttribute("multiline", t.Multiline),
                                new XAttribute("wordWrap", t.WordWrap), new XAttribute("scrollBars", t.ScrollBars));
                        else if (d.CellType is CheckBoxCellType ch)
                            e.Add(new XAttribute("cellType", "CheckBox"), new XAttribute("caption", ch.Caption ?? ""));
                        if (!d.BackColor.IsEmpty) e.Add(new XAttribute("back", d.BackColor.ToArgb()));
                        if (!d.ForeColor.IsEmpty) e.Add(new XAttribute("fore", d.ForeColor.ToArgb()));
                        if (d.Font != null) e.Add(new XAttribute("font", d.Font.Name + ";" + d.Font.Size.ToString(Inv) + ";" + (int)d.Font.Style));
                        if (d.Border is ComplexBorder b)
                            e.Add(new XAttribute("border", string.Join(";", new[] { b.Left, b.Top, b.Right, b.Bottom }.Select(s => s == null ? "-" : (int)s.Style + "," + s.Color.ToArgb()))));
                    }
                    x.Add(e);
                }
        }

        /// <summary>Loads a file written by Save, replacing all sheets.</summary>
        public void Open(string fileName)
        {
            EndEdit(false);
            var root = XDocument.Load(fileName).Root;
            Sheets.Clear();
            foreach (var x in root.Elements("Sheet"))
            {
                var sv = new SheetView { SheetName = (string)x.Attribute("name") };
                sv.RowCount = (int)x.Attribute("rows");
                sv.ColumnCount = (int)x.Attribute("cols");
                sv.ColumnHeader.RowCount = (int)x.Attribute("headRows");
                sv.ColumnHeader.Visible = (bool)x.Attribute("colHeader");
                sv.RowHeader.Visible = (bool)x.Attribute("rowHeader");
                sv.ZoomFactor = (float)x.Attribute("zoom");
                foreach (var e in x.Elements("Col"))
                {
                    var d = sv.ColumnList[(int)e.Attribute("i")];
                    d.Width = (float)e.Attribute("width");
                    d.Visible = (bool)e.Attribute("visible");
                    d.Merge = (MergePolicy)Enum.Parse(typeof(MergePolicy), (string)e.Attribute("merge"));
                    d.Tag = (string)e.Attribute("tag");
                }
                foreach (var e in x.Elements("Row"))
                {
                    var d = sv.Store.Rows[(int)e.Attribute("i")];
                    d.Height = (float)e.Attribute("height");
                    d.Visible = (bool)e.Attribute("visible");
                    d.PageBreak = (bool)e.Attribute("pageBreak");
                }
                foreach (var e in x.Elements("Cell")) ReadCell(e, sv.Store);
                foreach (var e in x.Elements("Head")) ReadCell(e, sv.HeaderStore);
                foreach (var e in x.Elements("Span"))
                    sv.Spans.Add(new CellRange((int)e.Attribute("r"), (int)e.Attribute("c"), (int)e.Attribute("rc"), (int)e.Attribute("cc")));
                Sheets.Add(sv);
            }
            allowCellOverflow = (bool?)root.Attribute("overflow") ?? false;
            activeSheetIndex = Math.Min((int?)root.Attribute("active") ?? 0, Math.Max(0, Sheets.Count - 1));
            SheetChanged(ActiveSheet);
        }

        private static void ReadCell(XElement e, CellStore store)
        {
            var d = store.Get((int)e.Attribute("r"), (int)e.Attribute("c"), true);
            string type = (string)e.Attribute("type"), value = (string)e.Attribute("value");
            if (type == "Image") d.Value = Image.FromStream(new MemoryStream(Convert.FromBase64String(value)));
            else if (type != null) d.Value = Convert.ChangeType(value, (TypeCode)Enum.Parse(typeof(TypeCode), type), Inv);
            d.Tag = (string)e.Attribute("tag");
            switch ((string)e.Attribute("cellType"))
            {
                case "Text":
                    d.CellType = new TextCellType
                    {
                        MaxLength = (int)e.Attribute("maxLength"),
                        Multiline = (bool)e.Attribute("multiline"),
                        WordWrap = (bool)e.Attribute("wordWrap"),
                        ScrollBars = (System.Windows.Forms.ScrollBars)Enum.Parse(typeof(System.Windows.Forms.ScrollBars), (string)e.Attribute("scrollBars"))
                    };
                    break;
                case "CheckBox":
                    d.CellType = new CheckBoxCellType { Caption = (string)e.Attribute("caption") };
                    break;
            }
            if (e.Attribute("back") != null) d.BackColor = Color.FromArgb((int)e.Attribute("back"));
            if (e.Attribute("fore") != null) d.ForeColor = Color.FromArgb((int)e.Attribute("fore"));
            var font = ((string)e.Attribute("font"))?.Split(';');
            if (font != null) d.Font = new Font(font[0], float.Parse(font[1], Inv), (FontStyle)int.Parse(font[2]));
            var border = ((string)e.Attribute("border"))?.Split(';').Select(s => s == "-" ? null
                : new ComplexBorderSide((ComplexBorderSideStyle)int.Parse(s.Split(',')[0]), Color.FromArgb(int.Parse(s.Split(',')[1])))).ToArray();
            if (border != null) d.Border = new ComplexBorder(border[0], border[1], border[2], border[3]);
        }

        /// <summary>Loads the values, column widths and merged areas of every worksheet of an .xlsx workbook.</summary>
        public void OpenExcel(string fileName, string password)
        {
            // Only names ending in x get past this check, whereas FarPoint Spread's OpenExcel also
            // imports binary .xls workbooks; the password argument is never read in this stub, so
            // a password-protected workbook cannot be opened here.
            if (!fileName.EndsWith("x", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only .xlsx workbooks can be opened: " + fileName);
            EndEdit(false);
            XNamespace m = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            XNamespace rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            XNamespace pkg = "http://schemas.openxmlformats.org/package/2006/relationships";
            using (var zip = new ZipArchive(File.OpenRead(fileName), ZipArchiveMode.Read))
            {
                XElement Load(string path)
                {
                    var entry = zip.GetEntry(path);
                    if (entry == null) return null;
                    using (var s = entry.Open()) return XDocument.Load(s).Root;
                }
                string Text(XElement e) => string.Concat(e.Descendants(m + "t").Select(t => t.Value));
                var shared = Load("xl/sharedStrings.xml")?.Elements(m + "si").Select(Text).ToList() ?? new List<string>();
                var rels = Load("xl/_rels/workbook.xml.rels").Elements(pkg + "Relationship").ToDictionary(e => (string)e.Attribute("Id"), e => (string)e.Attribute("Target"));
                Sheets.Clear();
                foreach (var sheet in Load("xl/workbook.xml").Descendants(m + "sheet"))
                {
                    var target = rels[(string)sheet.Attribute(rel + "id")];
                    var ws = Load(target.StartsWith("/") ? target.Substring(1) : "xl/" + target);
                    var sv = new SheetView { SheetName = (string)sheet.Attribute("name") };
                    var cells = new List<(int r, int c, object v)>();
                    foreach (var c in ws.Descendants(m + "c"))
                    {
                        ParseRef((string)c.Attribute("r"), out int row, out int col);
                        // Only the stored v result of each cell is read, so a formula arrives as
                        // its last computed value and number formats and cell styles are dropped,
                        // unlike FarPoint Spread's import, which can bring in formulas and
                        // formatting.
                        string t = (string)c.Attribute("t"), v = (string)c.Element(m + "v");
                        object value = t == "s" ? shared[int.Parse(v)] : t == "inlineStr" ? Text(c) : t == "b" ? (object)(v == "1")
                            : t == "str" || t == "e" ? v : v == null ? null : (object)double.Parse(v, Inv);
                        if (value != null) cells.Add((row, col, value));
                    }
                    var merges = ws.Descendants(m + "mergeCell").Select(e => ((string)e.Attribute("ref")).Split(':')).ToList();
                    var cols = ws.Descendants(m + "col").ToList();
                    sv.RowCount = cells.Select(x => x.r + 1).DefaultIfEmpty(0).Max();
                    sv.ColumnCount = cells.Select(x => x.c + 1).Concat(cols.Select(e => Math.Min(16384, (int)e.Attribute("max")))).DefaultIfEmpty(0).Max();
                    foreach (var x in cells) sv.Store.Get(x.r, x.c, true).Value = x.v;
                    foreach (var e in cols)
                        for (int c = (int)e.Attribute("min") - 1; c < Math.Min(sv.ColumnCount, (int)e.Attribute("max")); c++)
                            if (e.Attribute("width") != null) sv.ColumnList[c].Width = (float)Math.Round((double)e.Attribute("width") * 7 + 5);
                    foreach (var p in merges.Where(p => p.Length == 2))
                    {
                        ParseRef(p[0], out int r1, out int c1);
                        ParseRef(p[1], out int r2, out int c2);
                        sv.RowCount = Math.Max(sv.RowCount, r2 + 1);
                        sv.ColumnCount = Math.Max(sv.ColumnCount, c2 + 1);
                        sv.Spans.Add(new CellRange(r1, c1, r2 - r1 + 1, c2 - c1 + 1));
                    }
                    Sheets.Add(sv);
                }
            }
            activeSheetIndex = 0;
            SheetChanged(ActiveSheet);
        }

        private static void ParseRef(string cellRef, out int row, out int col)
        {
            int i = 0;
            col = 0;
            for (; i < cellRef.Length && char.IsLetter(cellRef[i]); i++) col = col * 26 + char.ToUpperInvariant(cellRef[i]) - 'A' + 1;
            col--;
            row = int.Parse(cellRef.Substring(i)) - 1;
        }
    }
}
