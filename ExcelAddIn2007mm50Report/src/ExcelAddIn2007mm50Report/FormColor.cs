/*
 * Lets the user pick one of the library's judgement-colour patterns and previews levels 4 to 9 on
 * a panel. On OK it writes those six colours into the cells of the workbook's colour name. Both
 * the preview and the write read the colours through x判定色, so they always use the same pattern.
 */
using mm50simple;
using Norrevo.Multimarker.mm50plgExcelReport;
using Norrevo.Multimarker.mmExcelUtils;
using System;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelAddIn2007mm50Report
{
    //判定色：ライブラリの判定色パターンから選び、ブックの色セルに書く
    public partial class FormColor : Form
    {
        public FormColor()
        {
            InitializeComponent();
            foreach (var co in Enum.GetNames(typeof(実行環境.色設定.mm判定色_e)))
            {
                this.cbPattern.Items.Add(co.Replace("mm判定色_", ""));
            }
            // Selecting the first pattern before the first paint guarantees x判定色 has a valid index
            // when the panel draws.
            this.cbPattern.SelectedIndex = 0;
        }

        Color[] x判定色
        {
            // The combo box index is cast straight to the enum, so this relies on the enum values
            // running 0, 1, 2… in the order GetNames lists them.
            get { return 実行環境.色設定.mmGet判定色パターン((実行環境.色設定.mm判定色_e)this.cbPattern.SelectedIndex); }
        }

        private void cbPattern_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.pa判定色.Invalidate();
        }

        //判定4～9の見本
        private void pa判定色_Paint(object sender, PaintEventArgs e)
        {
            // Six equal strips across the panel. At the designer width of 240, w is 40, so strip i
            // = 2 spans x 80–120 and shows level 6.
            int w = this.pa判定色.Width / 6;
            for (int i = 0; i < 6; i++)
            {
                var rc = new Rectangle(i * w, 0, w, this.pa判定色.Height);
                using (var br = new SolidBrush(x判定色[i + 4])) { e.Graphics.FillRectangle(br, rc); }
                TextRenderer.DrawText(e.Graphics, (i + 4).ToString(), this.Font, rc, Color.Black);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            try
            {
                xSet判定色(Globals.ThisAddIn.Application.ActiveWorkbook);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On failure DialogResult stays unset, so the dialog remains open after the
                // message.
                MessageBox.Show(ex.Message, "判定色を設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the colours of levels 4..9 into row 1, columns 1..6 of the colour cells, where
        /// mmExcel判定色.doReadSetting reads them.
        /// </summary>
        private void xSet判定色(Excel.Workbook wb)
        {
            string sName = getShareSubModule1.mm名称セルColor;
            if (wb == null || Norrevo.Multimarker.ExcelLib.Util.ExistName(wb, sName) == false)
            {
                throw new ApplicationException(string.Format("名前定義「{0}」がありません。「設定」シートに定義されているはずです。", sName));
            }
            Excel.Range ra = wb.Names.Item(sName, Type.Missing, Type.Missing).RefersToRange;
            for (int i = 0; i < 6; i++)
            {
                // ToOle turns the colour into the OLE colour value that Interior.Color takes.
                ra.get_Range(mmUtils.GetCellAddressA1Style(1, i + 1), Type.Missing).Interior.Color = ColorTranslator.ToOle(x判定色[i + 4]);
            }
        }
    }
}
