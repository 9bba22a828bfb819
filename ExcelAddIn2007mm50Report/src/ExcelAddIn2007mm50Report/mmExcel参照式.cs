/*
 * Builds and parses worksheet formulas that fetch a column's value from the mm50Data range by
 * HLOOKUP on its quoted column name, and rewrites references to the データ sheet.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using Norrevo.Multimarker.mmExcelUtils;
using System;
using Norrevo.Multimarker.mm50plgExcelReport;
using Norrevo.Multimarker.mm50Colums;

namespace ExcelAddIn2007mm50Report
{
    internal static class mmExcel参照式
    {
        internal static string get列名(string exp参照式)
        {
            // Only a formula beginning exactly with =HLOOKUP(" matches; anything else yields an
            // empty string.
            Regex rx = new Regex(
                "^=HLOOKUP" + Regex.Escape("(") + "\"(?<col>[^\"]+)\"",
                RegexOptions.None);

            Match m = rx.Match(exp参照式);
            if (m.Success)
            {// 一致
                return m.Result("${col}");
            }
            else
            {
                return "";
            }
        }

        internal static string get参照式(string colName, int yy=0)
        {
            String exp;
            // The row index is 2 when yy is 0 and 5+yy otherwise, so yy=3 reads row 8 of mm50Data.
            if (yy == 0)
            {
                exp = String.Format("=HLOOKUP(\"{0}\", mm50Data, {1},FALSE)",
                                    colName,
                                    2);
            }
            else
            {
                exp = String.Format("=HLOOKUP(\"{0}\", mm50Data, {1},FALSE)",
                                    colName,
                                    5 + yy);
            }

            return exp;
        }

        internal static string get参照式_条件付き書式(string colName, int yy = 0)
        {
            return get参照式(colName,yy);
        }

        internal static string get参照式(mm50列情報 ci, string format, int yy = 0)
        {
            string exp = get参照式(ci.列名, yy);
            // Substring(1) drops the leading = so the lookup can be nested; a format wraps it in
            // TEXT, text columns get & "" to force a string, and other columns show an empty
            // string instead of the 0 Excel returns for a blank cell.
            if (format != "")
            {
                exp = String.Format("=TEXT({0}, \"{1}\")", exp.Substring(1), format);
            }
            else if (ci.isText())
            {
                exp = String.Format("={0} & \"\"", exp.Substring(1));
            }
            else
            {
                exp = String.Format("=IF({0}=\"\", \"\", {0})", exp.Substring(1));
            }

            return exp;
        }

        internal static string cvt参照先シート(string mm参照式)
        {
            // Removes a bracketed workbook prefix, so =[x.xlsx]データ!A1 becomes =データ!A1.
            Regex rx = new Regex(
                Regex.Escape("[") + "(?<ss>[^]]+)]データ!",
                RegexOptions.None);

            return rx.Replace(mm参照式, "データ!");
        }
    }
}
