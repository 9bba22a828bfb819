/*
 * Holds one report template: title, file path, index, and the workbook opened from it.
 */
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace mm50PlgExcelReport
{
    internal class mmExcelReportTemplate
    {
        internal string title;
        internal string filePath;
        internal int index = 0;
        internal Workbook workBook = null;

    }
}
