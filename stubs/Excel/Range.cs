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
    /// as a Range. Values are read/written per cell; a string beginning with "=" is stored as formula text and never evaluated.</summary>
    public class Range : IEnumerable<Range>
    {
        internal readonly Worksheet Sheet;
        internal readonly List<Rect> Areas;
        readonly bool columns; // made by Columns: Count counts columns

        internal Range(Worksheet sheet, Rect r) : this(sheet, new List<Rect> { r }) { }
        internal Range(Worksheet sheet, List<Rect> areas, bool columns = false) { Sheet = sheet; Areas = areas; this.columns = columns; }
        Rect A => Areas[0];
        bool Single => Areas.Count == 1 && A.Rows == 1 && A.Cols == 1;

        public Worksheet Worksheet => Sheet;
        public int Row => A.R1;
        public int Column => A.C1;
        /// <summary>The number of cells, or of columns for <c>Columns</c>.</summary>
        public int Count => (int)Math.Min(int.MaxValue, columns ? A.Cols : Areas.Sum(a => (long)a.Rows * a.Cols));
        public Range Cells => new Range(Sheet, Areas);
        public Range Columns => new Range(Sheet, Areas, true);

        /// <summary><c>Cells[row, column]</c>: 1-based, relative to the top-left cell, may reach outside the block.</summary>
        [IndexerName("_Default")]
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = A.R1 + Xl.ToInt(RowIndex) - 1, c = A.C1 + Xl.ToInt(ColumnIndex) - 1;
                return new Range(Sheet, new Rect(r, c, r, c));
            }
        }

        /// <summary>A range relative to this one's top-left cell ("A1" is that cell).</summary>
        public Range get_Range(object Cell1, object Cell2 = null) => Sheet.Resolve(Cell1, Cell2, A.R1, A.C1);

        /// <summary>Absolute address, e.g. "$A$1:$C$3" (blocks joined by ",").</summary>
        public string Address => get_Address();
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null)
        {
            bool ar = !(RowAbsolute is bool b1) || b1, ac = !(ColumnAbsolute is bool b2) || b2;
            return string.Join(",", Areas.Select(a => Xl.Address(a, ar, ac)));
        }

        // ---- values ----

        /// <summary>The value (formula cells: null, formulas are not evaluated; dates come back as serial numbers);
        /// several cells give a 1-based object[,].</summary>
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

        /// <summary>A value goes into every cell (not into the hidden parts of merged areas); null/"" empties the cells.</summary>
        void Write(object v)
        {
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

        /// <summary>The number format of the top-left cell ("General" when none).</summary>
        public object NumberFormat => Sheet.Get(A.R1, A.C1, false)?.NumberFormat ?? "General";
        /// <summary>Sets the number format of every cell.</summary>
        public object NumberFormatLocal
        {
            set { foreach (var (r, c) in Coords()) Sheet.Get(r, c, true).NumberFormat = value == null || "General".Equals(value) ? null : value; }
        }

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

        /// <summary>True when the block lies within one merged area, otherwise false.</summary>
        public object MergeCells => Sheet.merges.Any(m => Areas.All(a => m.Covers(a)));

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
        public void Merge()
        {
            Sheet.merges.RemoveAll(x => x.Intersects(A));
            if (Single) return;
            Sheet.merges.Add(A);
            foreach (var (r, c) in Coords())
                if (r != A.R1 || c != A.C1) Sheet.SetCell(r, c, null);
        }

        // ---- clearing ----

        public object ClearContents() { Clear(true, false); return null; }
        /// <summary>Removes number formats, interiors and format conditions, and unmerges (as Excel's Clear Formats does).</summary>
        public object ClearFormats() { Clear(false, true); return null; }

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
            if (formats) Sheet.merges.RemoveAll(m => Areas.Any(a => a.Intersects(m)));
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

        /// <summary>The cells within this block that have format conditions (xlCellTypeAllFormatConditions).
        /// Throws when none is found, as Excel does.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            var areas = Sheet.CellsIn(Areas).Where(kv => kv.Value.Conditions != null && kv.Value.Conditions.Count > 0)
                .Select(kv => new Rect(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key), Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key))).ToList();
            if (areas.Count == 0) throw Xl.Error("No cells were found.");
            return new Range(Sheet, areas);
        }

        public IEnumerator<Range> GetEnumerator()
        {
            foreach (var (r, c) in Coords()) yield return new Range(Sheet, new Rect(r, c, r, c));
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
            set { foreach (var d in source(true)) { d.Color = Num(value); if (!d.IsFilled) d.Pattern = InteriorData.PatternSolid; } }
        }
        public object Pattern
        {
            get => First.Pattern;
            set
            {
                foreach (var d in source(true))
                {
                    d.Pattern = Xl.ToInt(value);
                    if (!d.IsFilled) d.Color = 16777215.0;
                }
            }
        }
        public object PatternColor { get => First.PatternColor; set { foreach (var d in source(true)) d.PatternColor = Num(value); } }
        /// <summary>Excel gives colours back as double, whatever was set.</summary>
        static object Num(object v) => Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>One expression format rule. Held by the cells it applies to; rules of a sheet are kept in priority order.</summary>
    public class FormatCondition
    {
        internal Worksheet sheet;
        internal InteriorData fill = new InteriorData();
        internal FormatCondition(Worksheet sheet) { this.sheet = sheet; }

        /// <summary>The formula text, beginning with "=".</summary>
        public string Formula1 { get; internal set; }
        public bool StopIfTrue { get; set; } = true;
        public Interior Interior => new Interior(_ => new[] { fill });
        /// <summary>The cells this rule applies to.</summary>
        internal List<Rect> AppliesTo => sheet.cells.Where(kv => kv.Value.Conditions?.Contains(this) == true).OrderBy(kv => kv.Key)
            .Select(kv => new Rect(Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key), Xl.KeyRow(kv.Key), Xl.KeyCol(kv.Key))).ToList();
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
        [IndexerName("_Default")] public FormatCondition this[object Index] => List()[Xl.ToInt(Index) - 1];

        /// <summary>Adds an expression rule to every cell of the range (lowest priority); Formula1 like "=HLOOKUP(...)=9".</summary>
        public FormatCondition Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null,
            object String = null, object TextOperator = null, object DateOperator = null, object ScopeType = null)
        {
            var fc = new FormatCondition(S) { Formula1 = Formula1.ToString() };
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
