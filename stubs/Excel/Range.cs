// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: Range (a block of cells of one sheet), Interior, FormatConditions and FormatCondition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A rectangular block of one sheet (SpecialCells may give several blocks). Enumerating it yields each cell
    /// (each row for <c>Rows</c>, each column for <c>Columns</c>) as a Range. Values are read/written per cell; a string
    /// beginning with "=" is stored as formula text and never evaluated.</summary>
    public class Range : IEnumerable<Range>
    {
        internal readonly Worksheet Sheet;
        internal readonly List<Rect> Areas;
        readonly int kind; // 0 cells, 1 rows, 2 columns

        internal Range(Worksheet sheet, Rect r) : this(sheet, new List<Rect> { r }) { }
        internal Range(Worksheet sheet, List<Rect> areas, int kind = 0) { Sheet = sheet; Areas = areas; this.kind = kind; }
        Rect A => Areas[0];
        bool Single => Areas.Count == 1 && A.Rows == 1 && A.Cols == 1;

        public Worksheet Worksheet => Sheet;
        public object Parent => Sheet;
        public Application Application => Sheet.wb.app;
        public int Row => A.R1;
        public int Column => A.C1;
        public int Count => (int)Math.Min(int.MaxValue, kind == 1 ? A.Rows : kind == 2 ? A.Cols : Areas.Sum(a => (long)a.Rows * a.Cols));
        public Range Cells => new Range(Sheet, Areas, 0);
        public Range Rows => new Range(Sheet, Areas, 1);
        public Range Columns => new Range(Sheet, Areas, 2);

        /// <summary><c>Cells[row, column]</c>: 1-based, relative to the top-left cell, may reach outside the block.
        /// With one index: the n-th cell (row by row), or the n-th row/column of <c>Rows</c>/<c>Columns</c>.</summary>
        [IndexerName("_Default")]
        public Range this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (!Xl.IsMissing(ColumnIndex))
                {
                    int r = A.R1 + Xl.ToInt(RowIndex) - 1;
                    int c = A.C1 + (ColumnIndex is string s ? Xl.ColNumber(s) : Xl.ToInt(ColumnIndex)) - 1;
                    return new Range(Sheet, new Rect(r, c, r, c));
                }
                int i = Xl.ToInt(RowIndex) - 1;
                if (kind == 1) return new Range(Sheet, new Rect(A.R1 + i, A.C1, A.R1 + i, A.C2));
                if (kind == 2) return new Range(Sheet, new Rect(A.R1, A.C1 + i, A.R2, A.C1 + i));
                int rr = A.R1 + i / A.Cols, cc = A.C1 + i % A.Cols;
                return new Range(Sheet, new Rect(rr, cc, rr, cc));
            }
        }

        /// <summary>A range relative to this one's top-left cell ("A1" is that cell).</summary>
        public Range get_Range(object Cell1, object Cell2 = null) => Sheet.Resolve(Cell1, Cell2, A.R1, A.C1);

        /// <summary>Absolute address, e.g. "$A$1:$C$3" (blocks joined by ",").</summary>
        public string Address => get_Address();
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null,
            XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool ar = !(RowAbsolute is bool b1) || b1, ac = !(ColumnAbsolute is bool b2) || b2;
            string s = string.Join(",", Areas.Select(a => Xl.Address(a, ar, ac)));
            return External is bool e && e ? "[" + Sheet.wb.Name + "]" + Xl.QuoteSheet(Sheet.Name) + "!" + s : s;
        }

        // ---- values ----

        /// <summary>The value (formula cells: null, formulas are not evaluated); several cells give a 1-based object[,].</summary>
        public object Value { get => Read(c => c?.Value); set => Write(value); }
        /// <summary>As Value, but dates come back as serial numbers (double).</summary>
        public object Value2 { get => Read(c => c?.Value is DateTime d ? d.ToOADate() : c?.Value); set => Write(value); }
        /// <summary>The formula text ("=...") or the value as text ("" when empty).</summary>
        public object Formula { get => Read(c => c == null ? "" : c.Formula ?? Xl.Text(c.Value)); set => Write(value); }

        object Read(Func<CellData, object> f)
        {
            if (Single) return f(Sheet.Get(A.R1, A.C1, false));
            var arr = Array.CreateInstance(typeof(object), new[] { A.Rows, A.Cols }, new[] { 1, 1 });
            for (int r = 0; r < A.Rows; r++)
                for (int c = 0; c < A.Cols; c++)
                    arr.SetValue(f(Sheet.Get(A.R1 + r, A.C1 + c, false)), r + 1, c + 1);
            return arr;
        }

        /// <summary>A 2-D array fills the block from its top-left; a 1-D array fills the first row; a single value goes into
        /// every cell (not into the hidden parts of merged areas); null/"" empties the cells.</summary>
        void Write(object v)
        {
            if (v is Array arr && arr.Rank == 2)
            {
                int lr = arr.GetLowerBound(0), lc = arr.GetLowerBound(1);
                for (int r = 0; r < Math.Min(A.Rows, arr.GetLength(0)); r++)
                    for (int c = 0; c < Math.Min(A.Cols, arr.GetLength(1)); c++)
                        Sheet.SetCell(A.R1 + r, A.C1 + c, arr.GetValue(lr + r, lc + c));
                return;
            }
            if (v is Array row && row.Rank == 1)
            {
                for (int c = 0; c < Math.Min(A.Cols, row.Length); c++) Sheet.SetCell(A.R1, A.C1 + c, row.GetValue(row.GetLowerBound(0) + c));
                return;
            }
            if (Xl.Normalize(v) == null) { ClearContents(); return; }
            foreach (var (r, c) in Coords())
                if (Single || !Sheet.IsHiddenMergePart(r, c)) Sheet.SetCell(r, c, v);
        }

        IEnumerable<(int, int)> Coords()
        {
            foreach (var a in Areas)
                for (int r = a.R1; r <= a.R2; r++)
                    for (int c = a.C1; c <= a.C2; c++)
                        yield return (r, c);
        }

        public object NumberFormat
        {
            get => Sheet.Get(A.R1, A.C1, false)?.NumberFormat ?? "General";
            set { foreach (var (r, c) in Coords()) Sheet.Get(r, c, true).NumberFormat = value == null || "General".Equals(value) ? null : value; }
        }
        public object NumberFormatLocal { get => NumberFormat; set => NumberFormat = value; }

        public Interior Interior => new Interior(InteriorsOf);
        IEnumerable<InteriorData> InteriorsOf(bool create)
        {
            if (!create)
            {
                var cd = Sheet.Get(A.R1, A.C1, false);
                if (cd?.Interior != null) yield return cd.Interior;
                yield break;
            }
            foreach (var (r, c) in Coords())
            {
                var cell = Sheet.Get(r, c, true);
                yield return cell.Interior ?? (cell.Interior = new InteriorData());
            }
        }

        public FormatConditions FormatConditions => new FormatConditions(this);

        // ---- merged areas ----

        /// <summary>True when the block lies in one merged area or consists of merged areas only, false when nothing in it is merged, otherwise null.</summary>
        public object MergeCells
        {
            get
            {
                var hit = Sheet.merges.Where(m => Areas.Any(a => a.Intersects(m))).ToList();
                if (hit.Count == 0) return false;
                if (hit.Any(m => Areas.All(a => m.Covers(a)))) return true;
                long merged = hit.Where(m => Areas.Any(a => a.Covers(m))).Sum(m => (long)m.Rows * m.Cols);
                return merged == Areas.Sum(a => (long)a.Rows * a.Cols) ? true : (object)null;
            }
            set { if (value is bool b && b) Merge(); else UnMerge(); }
        }

        /// <summary>The merged area holding the top-left cell, or that cell itself.</summary>
        public Range MergeArea
        {
            get
            {
                foreach (var m in Sheet.merges) if (m.Contains(A.R1, A.C1)) return new Range(Sheet, m);
                return new Range(Sheet, new Rect(A.R1, A.C1, A.R1, A.C1));
            }
        }

        /// <summary>Merges the block; only the top-left value is kept.</summary>
        public void Merge(object Across = null)
        {
            Sheet.merges.RemoveAll(x => x.Intersects(A));
            if (Single) return;
            Sheet.merges.Add(A);
            foreach (var (r, c) in Coords())
                if (r != A.R1 || c != A.C1) Sheet.SetCell(r, c, null);
        }

        public void UnMerge() => Sheet.merges.RemoveAll(m => Areas.Any(a => a.Intersects(m)));

        // ---- clearing ----

        public object ClearContents() { Clear(true, false); return null; }
        /// <summary>Removes number formats, interiors and format conditions, and unmerges (as Excel's Clear Formats does).</summary>
        public object ClearFormats() { Clear(false, true); return null; }
        public object Clear() { Clear(true, true); return null; }

        void Clear(bool contents, bool formats)
        {
            if (formats) FormatConditions.Delete();
            foreach (var kv in Sheet.CellsIn(Areas))
            {
                var cd = kv.Value;
                if (contents) { cd.Value = null; cd.Formula = null; }
                if (formats) { cd.NumberFormat = null; cd.Interior = null; }
                Sheet.Prune(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key));
            }
            if (formats) UnMerge();
        }

        // ---- selection ----

        /// <summary>Makes this block the selection of its sheet (grown to whole merged areas, as Excel does) and its top-left
        /// cell the active cell; activates the sheet and workbook. This is how a host sets Application.Selection/ActiveCell.</summary>
        public object Select()
        {
            Rect g = A;
            for (bool grew = true; grew;)
            {
                grew = false;
                foreach (var m in Sheet.merges)
                    if (m.Intersects(g) && !g.Covers(m))
                    {
                        g = new Rect(Math.Min(g.R1, m.R1), Math.Min(g.C1, m.C1), Math.Max(g.R2, m.R2), Math.Max(g.C2, m.C2));
                        grew = true;
                    }
            }
            Sheet.Activate();
            Sheet.selection = new Range(Sheet, Areas.Count == 1 ? new List<Rect> { g } : Areas);
            Sheet.activeCell = new Range(Sheet, new Rect(A.R1, A.C1, A.R1, A.C1));
            return null;
        }

        public object Activate() => Select();

        /// <summary>Cells of a kind within this block: xlCellTypeAllFormatConditions, xlCellTypeFormulas,
        /// xlCellTypeConstants. Throws when none is found, as Excel does.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            IEnumerable<long> keys;
            switch (Type)
            {
                case XlCellType.xlCellTypeAllFormatConditions:
                case XlCellType.xlCellTypeSameFormatConditions:
                    keys = Sheet.CellsIn(Areas).Where(kv => kv.Value.Conditions != null && kv.Value.Conditions.Count > 0).Select(kv => kv.Key); break;
                case XlCellType.xlCellTypeFormulas:
                    keys = Sheet.CellsIn(Areas).Where(kv => kv.Value.Formula != null).Select(kv => kv.Key); break;
                case XlCellType.xlCellTypeConstants:
                    keys = Sheet.CellsIn(Areas).Where(kv => kv.Value.Formula == null && kv.Value.Value != null).Select(kv => kv.Key); break;
                default:
                    throw Xl.Error("SpecialCells type not supported by the stand-in: " + Type);
            }
            var areas = keys.Select(k => new Rect(Xl.KeyRow(k), Xl.KeyCol(k), Xl.KeyRow(k), Xl.KeyCol(k))).ToList();
            if (areas.Count == 0) throw Xl.Error("No cells were found.");
            return new Range(Sheet, areas);
        }

        public IEnumerator<Range> GetEnumerator()
        {
            foreach (var a in Areas)
            {
                if (kind == 1) { for (int r = a.R1; r <= a.R2; r++) yield return new Range(Sheet, new Rect(r, a.C1, r, a.C2)); continue; }
                if (kind == 2) { for (int c = a.C1; c <= a.C2; c++) yield return new Range(Sheet, new Rect(a.R1, c, a.R2, c)); continue; }
                for (int r = a.R1; r <= a.R2; r++)
                    for (int c = a.C1; c <= a.C2; c++)
                        yield return new Range(Sheet, new Rect(r, c, r, c));
            }
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Fill of a range (read from its top-left cell, written to every cell) or of a format condition.
    /// Color is a BGR number as in Excel (16777215 = white / no fill).</summary>
    public class Interior
    {
        readonly Func<bool, IEnumerable<InteriorData>> source;
        internal Interior(Func<bool, IEnumerable<InteriorData>> source) { this.source = source; }
        InteriorData First => source(false).FirstOrDefault() ?? new InteriorData();

        public object Color
        {
            get => First.Color;
            set { foreach (var d in source(true)) { d.Color = Num(value); if (!d.IsFilled) d.Pattern = (int)XlPattern.xlPatternSolid; } }
        }
        public object Pattern
        {
            get => First.Pattern;
            set
            {
                foreach (var d in source(true))
                {
                    d.Pattern = value == null ? (int)XlPattern.xlPatternNone : Xl.ToInt(value);
                    if (!d.IsFilled) d.Color = 16777215.0;
                }
            }
        }
        public object PatternColor { get => First.PatternColor; set { foreach (var d in source(true)) d.PatternColor = Num(value); } }
        /// <summary>Excel gives colours back as double, whatever was set.</summary>
        static object Num(object v) => v == null ? 0.0 : (object)Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>One conditional format rule. Held by the cells it applies to; rules of a sheet are kept in priority order.</summary>
    public class FormatCondition
    {
        internal Worksheet sheet;
        internal InteriorData fill = new InteriorData();
        internal FormatCondition(Worksheet sheet) { this.sheet = sheet; }

        public int Type { get; internal set; }
        public int Operator { get; internal set; }
        /// <summary>The formula text, beginning with "=".</summary>
        public string Formula1 { get; internal set; }
        public string Formula2 { get; internal set; }
        public bool StopIfTrue { get; set; } = true;
        public int Priority => sheet.conditions.IndexOf(this) + 1;
        public Interior Interior => new Interior(_ => new[] { fill });
        public object Parent => sheet;
        /// <summary>The cells this rule applies to.</summary>
        public Range AppliesTo => new Range(sheet, sheet.cells.Where(kv => kv.Value.Conditions?.Contains(this) == true).OrderBy(kv => kv.Key)
            .Select(kv => new Rect(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key), Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key))).ToList());

        public void Delete() => sheet.RemoveCondition(this);

        public void Modify(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            this.Type = (int)Type;
            this.Operator = Xl.IsMissing(Operator) ? 0 : Xl.ToInt(Operator);
            this.Formula1 = FormulaText(Formula1);
            this.Formula2 = FormulaText(Formula2);
        }

        internal static string FormulaText(object f)
            => Xl.IsMissing(f) ? null : f.ToString().StartsWith("=") ? f.ToString() : "=" + f;

    }

    /// <summary>The format conditions of the cells of a range, in priority order.</summary>
    public class FormatConditions : IEnumerable<FormatCondition>
    {
        readonly Range range;
        internal FormatConditions(Range range) { this.range = range; }
        Worksheet S => range.Sheet;

        List<FormatCondition> List()
        {
            var set = new HashSet<FormatCondition>(S.CellsIn(range.Areas).Where(kv => kv.Value.Conditions != null).SelectMany(kv => kv.Value.Conditions));
            return S.conditions.Where(set.Contains).ToList();
        }

        public int Count => List().Count;
        public object Parent => range;
        public FormatCondition Item(object Index) => List()[Xl.ToInt(Index) - 1];
        [IndexerName("_Default")] public FormatCondition this[object Index] => Item(Index);

        /// <summary>Adds a rule to every cell of the range (lowest priority); Formula1 like "=HLOOKUP(...)=9".</summary>
        public FormatCondition Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null,
            object String = null, object TextOperator = null, object DateOperator = null, object ScopeType = null)
        {
            var fc = new FormatCondition(S);
            fc.Modify(Type, Operator, Formula1, Formula2);
            S.conditions.Add(fc);
            foreach (var cell in range)
            {
                var cd = S.Get(cell.Row, cell.Column, true);
                (cd.Conditions ?? (cd.Conditions = new List<FormatCondition>())).Add(fc);
            }
            return fc;
        }

        /// <summary>Removes every rule from the cells of the range.</summary>
        public void Delete()
        {
            var removed = new HashSet<FormatCondition>();
            foreach (var kv in S.CellsIn(range.Areas).Where(kv => kv.Value.Conditions != null))
            {
                removed.UnionWith(kv.Value.Conditions);
                kv.Value.Conditions = null;
                S.Prune(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key));
            }
            foreach (var fc in removed)
                if (!S.cells.Values.Any(c => c.Conditions != null && c.Conditions.Contains(fc))) S.conditions.Remove(fc);
        }

        public IEnumerator<FormatCondition> GetEnumerator() => List().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
