// Stand-in for Microsoft Excel's interop assembly (not Excel itself): in-memory workbook model, no formula evaluation.
// This file: the Xl... enumerations the project uses (values as Excel documents them) and small internal helpers.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypeXPS = 1 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0 }
    public enum XlFileFormat { xlOpenXMLWorkbook = 51, xlOpenXMLTemplate = 54 }
    public enum XlMousePointer { xlDefault = -4143, xlWait = 2 }
    public enum XlFormatConditionType { xlExpression = 2 }
    public enum XlCellType { xlCellTypeAllFormatConditions = -4172 }

    /// <summary>A rectangular block of cells, 1-based and inclusive.</summary>
    internal struct Rect
    {
        internal const int MaxRow = 1048576, MaxCol = 16384;
        internal int R1, C1, R2, C2;
        internal Rect(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2); C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
        }
        internal int Rows => R2 - R1 + 1;
        internal int Cols => C2 - C1 + 1;
        internal bool Contains(int r, int c) => r >= R1 && r <= R2 && c >= C1 && c <= C2;
        internal bool Intersects(Rect o) => o.R1 <= R2 && o.R2 >= R1 && o.C1 <= C2 && o.C2 >= C1;
        internal bool Covers(Rect o) => o.R1 >= R1 && o.R2 <= R2 && o.C1 >= C1 && o.C2 <= C2;
        internal static Rect Sheet => new Rect(1, 1, MaxRow, MaxCol);
    }

    /// <summary>A1-style addresses, keys, value text and argument helpers.</summary>
    internal static class Xl
    {
        internal static bool IsMissing(object o) => o == null || o is Missing;

        internal static long Key(int r, int c) => ((long)r << 16) | (uint)c;
        internal static int KeyRow(long k) => (int)(k >> 16);
        internal static int KeyCol(long k) => (int)(k & 0xFFFF);

        internal static string ColName(int c)
        {
            var sb = new StringBuilder();
            for (; c > 0; c = (c - 1) / 26) sb.Insert(0, (char)('A' + (c - 1) % 26));
            return sb.ToString();
        }

        internal static int ColNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant()) n = n * 26 + (ch - 'A' + 1);
            return n;
        }

        internal static string Cell(int r, int c, bool absRow = false, bool absCol = false)
            => (absCol ? "$" : "") + ColName(c) + (absRow ? "$" : "") + r.ToString(CultureInfo.InvariantCulture);

        internal static string Address(Rect a, bool absRow = true, bool absCol = true)
        {
            string s = Cell(a.R1, a.C1, absRow, absCol);
            return a.Rows == 1 && a.Cols == 1 ? s : s + ":" + Cell(a.R2, a.C2, absRow, absCol);
        }

        static readonly Regex CellRx = new Regex(@"^\$?([A-Za-z]{1,3})\$?([0-9]{1,7})$");

        /// <summary>Parses "A1" or "$A$1:$C$3"; false if it is not an address.</summary>
        internal static bool TryParseArea(string s, out Rect rect)
        {
            rect = default(Rect);
            string[] p = s.Trim().Split(':');
            if (p.Length == 1 && TryCell(p[0], out int r, out int c)) { rect = new Rect(r, c, r, c); return true; }
            if (p.Length == 2 && TryCell(p[0], out int r1, out int c1) && TryCell(p[1], out int r2, out int c2)) { rect = new Rect(r1, c1, r2, c2); return true; }
            return false;
        }

        internal static bool TryCell(string s, out int r, out int c)
        {
            Match m = CellRx.Match(s.Trim());
            r = c = 0;
            if (!m.Success) return false;
            c = ColNumber(m.Groups[1].Value); r = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
            return r >= 1 && r <= Rect.MaxRow && c >= 1 && c <= Rect.MaxCol;
        }

        /// <summary>Splits "Sheet!A1" into sheet (null if none) and the rest. Sheet names are plain words here, never quoted.</summary>
        internal static string SplitSheet(string reference, out string rest)
        {
            int bang = reference.LastIndexOf('!');
            rest = reference.Substring(bang + 1);
            return bang < 0 ? null : reference.Substring(0, bang);
        }

        /// <summary>Normalises what the code stores into a cell: numbers become double, DBNull/"" empty.</summary>
        internal static object Normalize(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case string s: return s.Length == 0 ? null : s;
                case bool _: case DateTime _: case double _: return v;
                case int _: case long _: case short _: case byte _: case float _: case decimal _:
                    return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }

        /// <summary>A value as text the way a formula bar shows it (numbers invariant, dates as serials).</summary>
        internal static string Text(object v)
        {
            switch (v)
            {
                case null: return "";
                case bool b: return b ? "TRUE" : "FALSE";
                case DateTime d: return d.ToOADate().ToString("R", CultureInfo.InvariantCulture);
                case double x: return x.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        internal static int ToInt(object o) => Convert.ToInt32(o, CultureInfo.InvariantCulture);

        /// <summary>Excel colours are BGR numbers; OOXML writes ARGB hex.</summary>
        internal static string ToArgb(object color)
        {
            int bgr = (int)Convert.ToDouble(color, CultureInfo.InvariantCulture);
            return "FF" + (bgr & 0xFF).ToString("X2") + ((bgr >> 8) & 0xFF).ToString("X2") + ((bgr >> 16) & 0xFF).ToString("X2");
        }

        internal static object FromArgb(string argb)
        {
            if (argb == null || argb.Length < 6) return null;
            int rgb = int.Parse(argb.Substring(argb.Length - 6), NumberStyles.HexNumber);
            return (double)(((rgb >> 16) & 0xFF) | (rgb & 0xFF00) | ((rgb & 0xFF) << 16));
        }

        /// <summary>File-system path: the code writes Windows paths, so backslashes become slashes off Windows.</summary>
        internal static string IoPath(string p)
            => System.IO.Path.DirectorySeparatorChar == '/' ? p.Replace('\\', '/') : p;

        internal static System.Runtime.InteropServices.COMException Error(string msg)
            => new System.Runtime.InteropServices.COMException(msg, unchecked((int)0x800A03EC));
    }
}
