// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: reads and writes workbooks in the plainest OOXML form (ZipArchive + XLinq): sheets, inline strings and
// numbers, formulas, defined names (incl. sheet-level via localSheetId), merged cells, fills, number formats and
// expression conditional formats. Reading takes the files the stand-in writes (and shared strings), not real Excel's extras.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    internal static class Ooxml
    {
        static readonly XNamespace M = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        static readonly XNamespace PR = "http://schemas.openxmlformats.org/package/2006/relationships";
        static readonly XNamespace CT = "http://schemas.openxmlformats.org/package/2006/content-types";
        const string RelBase = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
        const string SheetType = "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml";
        const string StylesType = "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml";
        static string Num(double d) => d.ToString("R", CultureInfo.InvariantCulture);

        // ---------------- save ----------------

        sealed class Styles
        {
            internal readonly List<string> NumFmts = new List<string>();
            internal readonly List<string> Fills = new List<string>();
            internal readonly List<(int fmt, int fill)> Xfs = new List<(int, int)> { (0, 0) };
            internal readonly List<string> Dxfs = new List<string>();

            internal int Xf(CellData c)
            {
                int fmt = 0, fill = 0;
                if (c.NumberFormat != null)
                {
                    string code = c.NumberFormat.ToString();
                    int i = NumFmts.IndexOf(code);
                    if (i < 0) { NumFmts.Add(code); i = NumFmts.Count - 1; }
                    fmt = 164 + i;
                }
                if (c.Interior != null && c.Interior.IsFilled)
                {
                    string argb = Xl.ToArgb(c.Interior.Color);
                    int i = Fills.IndexOf(argb);
                    if (i < 0) { Fills.Add(argb); i = Fills.Count - 1; }
                    fill = 2 + i;
                }
                int x = Xfs.IndexOf((fmt, fill));
                if (x < 0) { Xfs.Add((fmt, fill)); x = Xfs.Count - 1; }
                return x;
            }

            internal XDocument ToXml()
            {
                var fills = new[] { "none", "gray125" }.Select(p => new XElement(M + "fill", new XElement(M + "patternFill", new XAttribute("patternType", p))))
                    .Concat(Fills.Select(argb => new XElement(M + "fill", new XElement(M + "patternFill", new XAttribute("patternType", "solid"),
                        new XElement(M + "fgColor", new XAttribute("rgb", argb)), new XElement(M + "bgColor", new XAttribute("indexed", 64))))));
                return new XDocument(new XElement(M + "styleSheet",
                    NumFmts.Count == 0 ? null : new XElement(M + "numFmts", new XAttribute("count", NumFmts.Count),
                        NumFmts.Select((f, i) => new XElement(M + "numFmt", new XAttribute("numFmtId", 164 + i), new XAttribute("formatCode", f)))),
                    new XElement(M + "fonts", new XAttribute("count", 1), new XElement(M + "font",
                        new XElement(M + "sz", new XAttribute("val", 11)), new XElement(M + "name", new XAttribute("val", "Calibri")))),
                    new XElement(M + "fills", new XAttribute("count", 2 + Fills.Count), fills),
                    new XElement(M + "borders", new XAttribute("count", 1), new XElement(M + "border",
                        new XElement(M + "left"), new XElement(M + "right"), new XElement(M + "top"), new XElement(M + "bottom"), new XElement(M + "diagonal"))),
                    new XElement(M + "cellStyleXfs", new XAttribute("count", 1), new XElement(M + "xf",
                        new XAttribute("numFmtId", 0), new XAttribute("fontId", 0), new XAttribute("fillId", 0), new XAttribute("borderId", 0))),
                    new XElement(M + "cellXfs", new XAttribute("count", Xfs.Count), Xfs.Select(x => new XElement(M + "xf",
                        new XAttribute("numFmtId", x.fmt), new XAttribute("fontId", 0), new XAttribute("fillId", x.fill), new XAttribute("borderId", 0),
                        new XAttribute("xfId", 0),
                        x.fmt != 0 ? new XAttribute("applyNumberFormat", 1) : null, x.fill != 0 ? new XAttribute("applyFill", 1) : null))),
                    new XElement(M + "cellStyles", new XAttribute("count", 1), new XElement(M + "cellStyle",
                        new XAttribute("name", "Normal"), new XAttribute("xfId", 0), new XAttribute("builtinId", 0))),
                    new XElement(M + "dxfs", new XAttribute("count", Dxfs.Count), Dxfs.Select(argb => new XElement(M + "dxf",
                        argb == null ? null : new XElement(M + "fill", new XElement(M + "patternFill",
                            new XElement(M + "bgColor", new XAttribute("rgb", argb)))))))));
            }
        }

        /// <summary>
        /// Every cell gets the one Calibri 11 font and one empty border, and no column widths, row
        /// heights, fonts or borders are written. Excel's SaveAs keeps all of a sheet's formatting.
        /// </summary>
        internal static void Save(Workbook wb, string path, XlFileFormat format)
        {
            var styles = new Styles();
            var sheetDocs = wb.sheets.Select(ws => SheetXml(ws, styles)).ToList();
            string mainType = format == XlFileFormat.xlOpenXMLTemplate
                ? "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml"
                : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";
            var types = new XElement(CT + "Types",
                new XElement(CT + "Default", new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
                new XElement(CT + "Default", new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
                new XElement(CT + "Override", new XAttribute("PartName", "/xl/workbook.xml"), new XAttribute("ContentType", mainType)),
                new XElement(CT + "Override", new XAttribute("PartName", "/xl/styles.xml"), new XAttribute("ContentType", StylesType)),
                sheetDocs.Select((d, i) => new XElement(CT + "Override", new XAttribute("PartName", "/xl/worksheets/sheet" + (i + 1) + ".xml"), new XAttribute("ContentType", SheetType))));
            var rootRels = new XElement(PR + "Relationships", Rel("rId1", "officeDocument", "xl/workbook.xml"));
            var wbRels = new XElement(PR + "Relationships",
                sheetDocs.Select((d, i) => Rel("rId" + (i + 1), "worksheet", "worksheets/sheet" + (i + 1) + ".xml")),
                Rel("rId" + (sheetDocs.Count + 1), "styles", "styles.xml"));
            var definedNames = wb.names.Select(n => new XElement(M + "definedName", new XAttribute("name", n.Bare),
                n.Scope == null ? null : new XAttribute("localSheetId", wb.sheets.IndexOf(n.Scope)), n.RefersTo.Substring(1))).ToList();
            var workbook = new XElement(M + "workbook", new XAttribute(XNamespace.Xmlns + "r", R),
                new XElement(M + "bookViews", new XElement(M + "workbookView", new XAttribute("activeTab", Math.Max(0, wb.sheets.IndexOf(wb.ActiveSheet))))),
                new XElement(M + "sheets", wb.sheets.Select((ws, i) => new XElement(M + "sheet",
                    new XAttribute("name", ws.Name), new XAttribute("sheetId", i + 1), new XAttribute(R + "id", "rId" + (i + 1))))),
                definedNames.Count == 0 ? null : new XElement(M + "definedNames", definedNames),
                new XElement(M + "calcPr", new XAttribute("fullCalcOnLoad", 1)));

            var buffer = new MemoryStream();
            using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
            {
                Put(zip, "[Content_Types].xml", new XDocument(types));
                Put(zip, "_rels/.rels", new XDocument(rootRels));
                Put(zip, "xl/workbook.xml", new XDocument(workbook));
                Put(zip, "xl/_rels/workbook.xml.rels", new XDocument(wbRels));
                Put(zip, "xl/styles.xml", styles.ToXml());
                for (int i = 0; i < sheetDocs.Count; i++) Put(zip, "xl/worksheets/sheet" + (i + 1) + ".xml", sheetDocs[i]);
            }
            File.WriteAllBytes(path, buffer.ToArray());
        }

        static XElement Rel(string id, string type, string target)
            => new XElement(PR + "Relationship", new XAttribute("Id", id), new XAttribute("Type", RelBase + type), new XAttribute("Target", target));

        static void Put(ZipArchive zip, string name, XDocument doc)
        {
            using (var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
                w.Write(doc.Root.ToString(SaveOptions.DisableFormatting));
            }
        }

        static XDocument SheetXml(Worksheet ws, Styles styles)
        {
            var rows = ws.cells.Where(kv => !kv.Value.IsBlank).OrderBy(kv => kv.Key).GroupBy(kv => Xl.KeyRow(kv.Key))
                .Select(g => new XElement(M + "row", new XAttribute("r", g.Key), g.Select(kv => CellXml(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key), kv.Value, styles))));
            var rules = new List<XElement>();
            foreach (var fc in ws.conditions)
            {
                var where = fc.AppliesTo;
                if (where.Count == 0) continue;
                // A dxf keeps only the condition's fill colour, whereas Excel also writes a
                // condition's font, border and number format.
                styles.Dxfs.Add(fc.fill.IsFilled ? Xl.ToArgb(fc.fill.Color) : null);
                rules.Add(new XElement(M + "conditionalFormatting", new XAttribute("sqref", string.Join(" ", where.Select(a => Xl.Address(a, false, false)))),
                    new XElement(M + "cfRule", new XAttribute("type", "expression"), new XAttribute("dxfId", styles.Dxfs.Count - 1),
                        new XAttribute("priority", rules.Count + 1), fc.StopIfTrue ? new XAttribute("stopIfTrue", 1) : null,
                        new XElement(M + "formula", fc.Formula1.Substring(1)))));
            }
            return new XDocument(new XElement(M + "worksheet", new XAttribute(XNamespace.Xmlns + "r", R),
                new XElement(M + "sheetData", rows),
                ws.merges.Count == 0 ? null : new XElement(M + "mergeCells", new XAttribute("count", ws.merges.Count),
                    ws.merges.Select(m => new XElement(M + "mergeCell", new XAttribute("ref", Xl.Address(m, false, false))))),
                rules));
        }

        static XElement CellXml(int r, int c, CellData cd, Styles styles)
        {
            int s = styles.Xf(cd);
            var e = new XElement(M + "c", new XAttribute("r", Xl.Cell(r, c)), s == 0 ? null : new XAttribute("s", s));
            // Nothing is calculated, so a <v> comes only from Value, and the workbook is marked
            // fullCalcOnLoad so the opening program computes formulas. Excel instead saves each
            // formula's last result.
            if (cd.Formula != null) e.Add(new XElement(M + "f", cd.Formula.Substring(1)));
            switch (cd.Value)
            {
                case null: break;
                case string str:
                    // Text goes inline in the cell, where Excel keeps it in a shared string table.
                    e.Add(new XAttribute("t", "inlineStr"), new XElement(M + "is", new XElement(M + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), str)));
                    break;
                case bool b:
                    e.Add(new XAttribute("t", "b"), new XElement(M + "v", b ? 1 : 0)); break;
                case DateTime d:
                    e.Add(new XElement(M + "v", Num(d.ToOADate()))); break;
                default:
                    e.Add(new XElement(M + "v", Num(Convert.ToDouble(cd.Value, CultureInfo.InvariantCulture)))); break;
            }
            return e;
        }

        // ---------------- load ----------------

        internal static void Load(Workbook wb, string path)
        {
            using (var zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
            {
                XDocument Doc(string name)
                {
                    using (var st = zip.GetEntry(name).Open()) return XDocument.Load(st);
                }

                var wbRels = Doc("xl/_rels/workbook.xml.rels").Root.Elements(PR + "Relationship").ToDictionary(
                    rel => (string)rel.Attribute("Id"), rel => ((string)rel.Attribute("Type"), "xl/" + (string)rel.Attribute("Target")));
                string Part(string type) => wbRels.Values.FirstOrDefault(v => v.Item1 == RelBase + type).Item2;
                var sstPart = Part("sharedStrings");
                // Rich-text runs are joined into plain text, dropping the per-run formatting that
                // Excel keeps.
                var sst = sstPart == null ? null : Doc(sstPart).Root.Elements(M + "si").Select(ReadText).ToList();
                var xstyles = ReadStyles(Doc(Part("styles")), out var dxfs);

                var root = Doc("xl/workbook.xml").Root;
                foreach (var se in root.Elements(M + "sheets").Elements(M + "sheet"))
                {
                    var ws = new Worksheet(wb, (string)se.Attribute("name"));
                    wb.sheets.Add(ws);
                    ReadSheet(ws, Doc(wbRels[(string)se.Attribute(R + "id")].Item2).Root, sst, xstyles, dxfs);
                }
                foreach (var dn in root.Elements(M + "definedNames").Elements(M + "definedName"))
                {
                    int? local = (int?)dn.Attribute("localSheetId");
                    wb.names.Add(new NameItem(wb, local.HasValue ? wb.sheets[local.Value] : null, (string)dn.Attribute("name"), "=" + dn.Value));
                }
                int? tab = (int?)root.Element(M + "bookViews")?.Element(M + "workbookView")?.Attribute("activeTab");
                if (tab.HasValue && tab.Value < wb.sheets.Count) wb.ActiveSheet = wb.sheets[tab.Value];
            }
        }

        /// <summary>Text of a shared or inline string.</summary>
        static string ReadText(XElement si)
            => string.Concat(si.Elements(M + "t").Concat(si.Elements(M + "r").Elements(M + "t")).Select(t => t.Value));

        /// <summary>Per cell style: its number format and solid fill colour (null if none); per dxf: its fill colour.</summary>
        static List<(string fmt, object color)> ReadStyles(XDocument doc, out List<object> dxfs)
        {
            dxfs = new List<object>();
            var result = new List<(string, object)>();
            var ss = doc.Root;
            var fmts = ss.Elements(M + "numFmts").Elements(M + "numFmt").ToDictionary(e => (int)e.Attribute("numFmtId"), e => (string)e.Attribute("formatCode"));
            object SolidColor(XElement fill, string colorElement)
            {
                var pf = fill?.Element(M + "patternFill");
                string type = (string)pf?.Attribute("patternType");
                if (pf == null || (type != null && type != "solid")) return null;
                // A theme or indexed colour has no rgb attribute, so it reads as no colour, as
                // does any pattern other than solid; Excel keeps both.
                return Xl.FromArgb((string)pf.Element(M + colorElement)?.Attribute("rgb"));
            }
            var fills = ss.Elements(M + "fills").Elements(M + "fill").Select(f => SolidColor(f, "fgColor")).ToList();
            foreach (var xf in ss.Elements(M + "cellXfs").Elements(M + "xf"))
            {
                fmts.TryGetValue((int)xf.Attribute("numFmtId"), out var code);
                result.Add((code, fills[(int)xf.Attribute("fillId")]));
            }
            foreach (var dxf in ss.Elements(M + "dxfs").Elements(M + "dxf"))
                dxfs.Add(SolidColor(dxf.Element(M + "fill"), "bgColor"));
            return result;
        }

        static void ReadSheet(Worksheet ws, XElement root, List<string> sst, List<(string fmt, object color)> styles, List<object> dxfs)
        {
            foreach (var c in root.Elements(M + "sheetData").Elements(M + "row").Elements(M + "c"))
            {
                Xl.TryCell((string)c.Attribute("r"), out int r, out int col);
                string t = (string)c.Attribute("t"), v = (string)c.Element(M + "v"), f = (string)c.Element(M + "f");
                var cd = new CellData();
                // A formula cell keeps only its formula and drops the saved <v>. Excel returns
                // that saved result as the cell's value until it recalculates.
                if (f != null) cd.Formula = "=" + f;
                else if (t == "inlineStr") cd.Value = ReadText(c.Element(M + "is"));
                else if (v != null)
                    cd.Value = t == "s" ? sst[int.Parse(v, CultureInfo.InvariantCulture)]
                        : t == "b" ? v == "1"
                        : (object)double.Parse(v, CultureInfo.InvariantCulture);
                int s = (int?)c.Attribute("s") ?? 0;
                if (s > 0)
                {
                    cd.NumberFormat = styles[s].fmt;
                    if (styles[s].color != null) cd.Interior = new InteriorData { Color = styles[s].color, Pattern = InteriorData.PatternSolid };
                }
                if (!cd.IsBlank) ws.cells[Xl.Key(r, col)] = cd;
            }
            foreach (var mc in root.Elements(M + "mergeCells").Elements(M + "mergeCell"))
            {
                Xl.TryParseArea((string)mc.Attribute("ref"), out Rect m);
                ws.merges.Add(m);
            }

            foreach (var cf in root.Elements(M + "conditionalFormatting"))
            {
                // Only the first rule of each conditionalFormatting block is read, whereas Excel
                // applies every rule in the block.
                var rule = cf.Element(M + "cfRule");
                var fc = new FormatCondition(ws) { Formula1 = "=" + (string)rule.Element(M + "formula"), StopIfTrue = (bool?)rule.Attribute("stopIfTrue") ?? false };
                object color = dxfs[(int)rule.Attribute("dxfId")];
                if (color != null) { fc.fill.Color = color; fc.fill.Pattern = InteriorData.PatternSolid; }
                ws.conditions.Add(fc);
                foreach (string a in ((string)cf.Attribute("sqref")).Split(' '))
                {
                    Xl.TryParseArea(a, out Rect area);
                    for (int r = area.R1; r <= area.R2; r++)
                        for (int c = area.C1; c <= area.C2; c++)
                        {
                            var cd = ws.Get(r, c, true);
                            (cd.Conditions ?? (cd.Conditions = new List<FormatCondition>())).Add(fc);
                        }
                }
            }
        }
    }
}
