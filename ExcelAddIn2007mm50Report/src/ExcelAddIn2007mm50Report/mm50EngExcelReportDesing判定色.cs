/*
 * Walks a range's conditional formats and recolours only those whose formula ends in "=4" to "=9",
 * leaving every other condition untouched.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;

namespace ExcelAddIn2007mm50Report
{
    partial class mm50EngExcelReportDesing
    {
        /// <summary>
        /// セルの判定色の条件付き書式（xSet判定色が作る「参照式=4」～「参照式=9」）を、今の判定色で塗り直す。
        /// </summary>
        internal void doChange判定色(Excel.Range ra)
        {
            foreach (Excel.FormatCondition fc in ra.FormatConditions)
            {
                // For example, "=$B$2=7" gives level 7, while "=$B$2=17" or "=3" do not match.
                Match m = Regex.Match(fc.Formula1, "=([4-9])$");
                if (m.Success)
                {
                    engExcel判定色.doSet判定色(fc, int.Parse(m.Groups[1].Value));
                }
            }
        }
    }
}
