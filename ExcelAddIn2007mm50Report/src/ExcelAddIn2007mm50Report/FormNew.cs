using System;
using System.IO;
using System.Windows.Forms;

namespace ExcelAddIn2007mm50Report
{
    //新規帳票：元にする帳票テンプレートと、新しい帳票のファイル名
    public partial class FormNew : Form
    {
        internal string mmTemplatePath = "";
        internal string mmFileName = "";
        string[] xFiles;

        /// <summary>
        /// The base templates are the standard templates the host installs in {install folder}\app\エクセル帳票\帳票
        /// (app is also the folder of ヘルプ). A missing folder throws to the caller.
        /// </summary>
        public FormNew()
        {
            InitializeComponent();
            string sPath = string.Format("{0}\\app\\エクセル帳票\\帳票", mmGlobals.installFolderPath());
            if (Directory.Exists(sPath) == false)
            {
                throw new ApplicationException(string.Format("帳票テンプレートのフォルダが見つかりません。\n\n{0}", sPath));
            }
            xFiles = Directory.GetFiles(sPath, "*.xltx");
            Array.Sort(xFiles);
            foreach (string s in xFiles)
            {
                this.lbTemplate.Items.Add(Path.GetFileNameWithoutExtension(s));
            }
            if (xFiles.Length > 0) { this.lbTemplate.SelectedIndex = 0; }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            string s = this.tbFileName.Text.Trim();
            if (this.lbTemplate.SelectedIndex < 0 || s == "") { return; }
            this.mmTemplatePath = xFiles[this.lbTemplate.SelectedIndex];
            this.mmFileName = s.EndsWith(".xltx", StringComparison.OrdinalIgnoreCase) ? s : s + ".xltx";
            this.DialogResult = DialogResult.OK;
        }
    }
}
