/*
 * Lists the keys of the common-view column dictionary. On OK it returns the chosen key and its
 * column info through mmSelectedTitle and mmSelectedItem.
 */
using Norrevo.Multimarker.mm50Colums;
using System;
using System.Windows.Forms;

namespace ExcelAddIn2007mm50Report
{
    //その他項目：団体の共通ビューの列を１つ選ぶ
    public partial class Form印字項目 : Form
    {
        internal string mmSelectedTitle = "";
        internal mm50列情報 mmSelectedItem = null;

        public Form印字項目()
        {
            InitializeComponent();
            foreach (string s in mmGlobals.mm列情報一覧.列情報.列一覧_共通ビュー.Keys)
            {
                this.lb列名.Items.Add(s);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK does nothing and the dialog stays open.
            if (this.lb列名.SelectedIndex < 0) { return; }
            this.mmSelectedTitle = this.lb列名.SelectedItem.ToString();
            this.mmSelectedItem = mmGlobals.mm列情報一覧.列情報.列一覧_共通ビュー[this.mmSelectedTitle];
            this.DialogResult = DialogResult.OK;
        }
    }
}
