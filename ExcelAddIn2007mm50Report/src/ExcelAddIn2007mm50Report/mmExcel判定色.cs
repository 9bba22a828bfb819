/*
 * Copies background fills from six cells of a workbook-level named range and applies one of them
 * to a conditional-format rule. doSet判定色 calls doReadSetting every time, so the applied fill
 * always matches the sheet's current cells rather than a cached copy.
 */
using System;
using Norrevo.Multimarker.mmExcelUtils;
using Excel = Microsoft.Office.Interop.Excel;
using Norrevo.Multimarker.mm50plgExcelReport;

namespace ExcelAddIn2007mm50Report
{
    /// <summary>
    /// 判定Ｃ～AAランクの背景色を取り扱う
    /// </summary>
    internal class mmExcel判定色
    {
        mmExcel背景色[] mmInterior = null;

        internal mmExcel判定色()
        {

        }

        internal void doReadSetting()
        {
            // The name is looked up in the active workbook, so it must exist there before either
            // method runs.
            Excel.Name nmColor = Globals.ThisAddIn.Application.ActiveWorkbook.Names.Item(
                getShareSubModule1.mm名称セルColor,
                Type.Missing, Type.Missing);

            if (mmInterior == null)
            {
                mmInterior = new mmExcel背景色[6];
            }
            for (int i = 0; i < 6; i++)
            {
                // Each cell is addressed from 1 and i+1 relative to the named range, and its
                // color, pattern and pattern color are copied.
                Excel.Range settingCell = nmColor.RefersToRange.get_Range(
                    mmUtils.GetCellAddressA1Style(1, i+1), Type.Missing);

                mmInterior[i] = new mmExcel背景色();
                mmInterior[i].Color = settingCell.Interior.Color;
                mmInterior[i].Pattern = settingCell.Interior.Pattern;
                mmInterior[i].PatternColor = settingCell.Interior.PatternColor;
            }
        }

        internal void doSet判定色(Excel.FormatCondition fc, int n)
        {
            doReadSetting();
            // n is offset by 4, so valid n runs from 4 to 9; n=4 takes the first stored fill and
            // n=9 the sixth.
            fc.Interior.Color = mmInterior[n - 4].Color;
            fc.Interior.Pattern = mmInterior[n - 4].Pattern;
            fc.Interior.PatternColor = mmInterior[n - 4].PatternColor;
        }

        private class mmExcel背景色
        {
            internal Object Color;
            internal Object Pattern;
            internal Object PatternColor;
        }
    }
}
