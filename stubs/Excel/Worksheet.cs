// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: Worksheet (sparse cells, merged areas, format conditions, selection) and the per-cell data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    internal sealed class InteriorData
    {
        /// <summary>Excel's xlPatternNone and xlPatternSolid.</summary>
        internal const int PatternNone = -4142, PatternSolid = 1;
        internal object Color = 16777215.0;
        internal object Pattern = PatternNone;
        internal object PatternColor = 0.0;
        internal bool IsFilled => !(Pattern is int p && p == PatternNone);
    }

    /// <summary>One cell: a value (string, double, bool, DateTime) or a formula text beginning with "=", plus formats.</summary>
    internal sealed class CellData
    {
        internal object Value;
        internal string Formula;
        internal object NumberFormat;
        internal InteriorData Interior;
        internal List<FormatCondition> Conditions;
        internal bool HasContent => Value != null || Formula != null;
        internal bool IsBlank => !HasContent && NumberFormat == null && Interior == null && (Conditions == null || Conditions.Count == 0);
    }

    /// <summary>Gives a property with arguments, e.g. <c>ws.Range["A1"]</c>, <c>ws.Range[cell1, cell2]</c>.</summary>
    public sealed class RangeAccessor
    {
        readonly Func<object, object, Range> get;
        internal RangeAccessor(Func<object, object, Range> get) { this.get = get; }
        public Range this[object Cell1, object Cell2 = null] => get(Cell1, Cell2);
    }

    /// <summary>A worksheet: cells kept in a sparse dictionary (row, column), merged areas and format conditions.</summary>
    public class Worksheet
    {
        internal readonly Workbook wb;
        internal readonly Dictionary<long, CellData> cells = new Dictionary<long, CellData>();
        internal readonly List<Rect> merges = new List<Rect>();
        internal readonly List<FormatCondition> conditions = new List<FormatCondition>();
        internal Range selection, activeCell;
        string name;

        internal Worksheet(Workbook wb, string name) { this.wb = wb; this.name = name; }

        /// <summary>Renaming rewrites the references to the sheet in defined names.</summary>
        public string Name
        {
            get => name;
            set
            {
                string old = name;
                name = value;
                wb.RenameReferences(old, value);
            }
        }

        /// <summary>All cells of the sheet; index it with <c>Cells[row, column]</c> (1-based).</summary>
        public Range Cells => new Range(this, Rect.Sheet);
        /// <summary><c>ws.Range["A1"]</c>, <c>ws.Range["A1:C3"]</c>, <c>ws.Range[cell1, cell2]</c>.</summary>
        public RangeAccessor Range => new RangeAccessor((c1, c2) => Resolve(c1, c2, 1, 1));

        /// <summary>The bounding block of all cells holding content or formats (A1 on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                var keys = cells.Where(kv => !kv.Value.IsBlank).Select(kv => kv.Key).ToList();
                if (keys.Count == 0 && merges.Count == 0) return new Range(this, new Rect(1, 1, 1, 1));
                var rs = keys.Select(Xl.KeyRow).Concat(merges.SelectMany(m => new[] { m.R1, m.R2 })).ToList();
                var cs = keys.Select(Xl.KeyCol).Concat(merges.SelectMany(m => new[] { m.C1, m.C2 })).ToList();
                return new Range(this, new Rect(rs.Min(), cs.Min(), rs.Max(), cs.Max()));
            }
        }

        internal Range ActiveCellRange => activeCell ?? new Range(this, new Rect(1, 1, 1, 1));
        internal Range SelectionRange => selection ?? ActiveCellRange;

        public object Activate() { wb.ActiveSheet = this; wb.Activate(); return null; }

        /// <summary>Removes the sheet and its sheet-level names.</summary>
        public void Delete()
        {
            wb.names.RemoveAll(n => n.Scope == this);
            wb.sheets.Remove(this);
        }

        /// <summary>Stand-in for PDF/XPS export: writes the sheet's non-empty cells, row by row, as text lines
        /// "A1&lt;TAB&gt;formula-or-value" (tabs and line breaks inside a value escaped as \t, \n, \r) to Filename (UTF-8).</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null,
            object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null,
            object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
        {
            var sb = new StringBuilder();
            foreach (var kv in cells.Where(kv => kv.Value.HasContent).OrderBy(kv => kv.Key))
            {
                string text = kv.Value.Formula ?? Xl.Text(kv.Value.Value);
                text = text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
                sb.Append(Xl.Cell(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key))).Append('\t').Append(text).Append('\n');
            }
            File.WriteAllText(Xl.IoPath(Filename.ToString()), sb.ToString(), new UTF8Encoding(false));
        }

        // ---- internal cell model ----

        internal CellData Get(int r, int c, bool create)
        {
            long k = Xl.Key(r, c);
            if (cells.TryGetValue(k, out var cd) || !create) return cd;
            return cells[k] = new CellData();
        }

        internal void Prune(int r, int c)
        {
            long k = Xl.Key(r, c);
            if (cells.TryGetValue(k, out var cd) && cd.IsBlank) cells.Remove(k);
        }

        /// <summary>Stores a value; a string beginning with "=" becomes a formula; null, DBNull and "" empty the cell.</summary>
        internal void SetCell(int r, int c, object v)
        {
            v = Xl.Normalize(v);
            if (v == null)
            {
                var cd = Get(r, c, false);
                if (cd != null) { cd.Value = null; cd.Formula = null; Prune(r, c); }
                return;
            }
            var cell = Get(r, c, true);
            if (v is string s && s.Length > 1 && s[0] == '=') { cell.Formula = s; cell.Value = null; }
            else { cell.Value = v; cell.Formula = null; }
        }

        internal bool IsHiddenMergePart(int r, int c)
            => merges.Any(m => m.Contains(r, c) && !(m.R1 == r && m.C1 == c));

        /// <summary>Existing cells inside any of the areas, row by row.</summary>
        internal List<KeyValuePair<long, CellData>> CellsIn(IList<Rect> areas)
        {
            long span = areas.Sum(a => (long)a.Rows * a.Cols);
            if (span <= cells.Count)
            {
                var list = new List<KeyValuePair<long, CellData>>();
                foreach (var a in areas)
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++)
                            if (cells.TryGetValue(Xl.Key(r, c), out var cd)) list.Add(new KeyValuePair<long, CellData>(Xl.Key(r, c), cd));
                return list;
            }
            return cells.Where(kv => areas.Any(a => a.Contains(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key)))).OrderBy(kv => kv.Key).ToList();
        }

        /// <summary>Resolves Range[...] arguments: addresses (relative to baseRow/baseCol) or Range objects.</summary>
        internal Range Resolve(object cell1, object cell2, int baseRow, int baseCol)
        {
            Range first = ResolveOne(cell1, baseRow, baseCol);
            if (Xl.IsMissing(cell2)) return first;
            Range second = ResolveOne(cell2, baseRow, baseCol);
            Rect a = first.Areas[0], b = second.Areas[0];
            return new Range(first.Sheet, new Rect(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)));
        }

        Range ResolveOne(object cell, int baseRow, int baseCol)
        {
            if (cell is Range rg) return rg;
            if (!Xl.TryParseArea(cell.ToString(), out Rect r)) throw Xl.Error("Not a valid reference: " + cell);
            return new Range(this, new Rect(r.R1 + baseRow - 1, r.C1 + baseCol - 1, r.R2 + baseRow - 1, r.C2 + baseCol - 1));
        }
    }
}
