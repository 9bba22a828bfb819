using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelAddIn2007mm50Report
{
    /// <summary>
    /// The add-in as VSTO generates it: Excel creates it with its Application and it becomes
    /// Globals.ThisAddIn.
    /// </summary>
    public partial class ThisAddIn
    {
        internal Excel.Application Application;

        internal ThisAddIn(Excel.Application application)
        {
            this.Application = application;
            Globals.ThisAddIn = this;
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn;
        internal static Microsoft.Office.Tools.Excel.ApplicationFactory Factory;
    }
}
