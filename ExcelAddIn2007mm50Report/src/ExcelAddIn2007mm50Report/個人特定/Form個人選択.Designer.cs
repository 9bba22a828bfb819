namespace ExcelAddIn2007mm50Report.個人特定
{
    partial class Form個人選択
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cb団体 = new System.Windows.Forms.ComboBox();
            this.lv健診 = new System.Windows.Forms.ListView();
            this.ch名前 = new System.Windows.Forms.ColumnHeader();
            this.ch実施日 = new System.Windows.Forms.ColumnHeader();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "団体";
            this.cb団体.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb団体.Location = new System.Drawing.Point(60, 12);
            this.cb団体.Name = "cb団体";
            this.cb団体.Size = new System.Drawing.Size(272, 20);
            this.cb団体.SelectedIndexChanged += new System.EventHandler(this.cb団体_SelectedIndexChanged);
            this.ch名前.Text = "名前";
            this.ch名前.Width = 180;
            this.ch実施日.Text = "実施日";
            this.ch実施日.Width = 110;
            this.lv健診.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.ch名前, this.ch実施日 });
            this.lv健診.FullRowSelect = true;
            this.lv健診.HideSelection = false;
            this.lv健診.Location = new System.Drawing.Point(12, 44);
            this.lv健診.MultiSelect = false;
            this.lv健診.Name = "lv健診";
            this.lv健診.Size = new System.Drawing.Size(320, 240);
            this.lv健診.View = System.Windows.Forms.View.Details;
            this.btOK.Location = new System.Drawing.Point(176, 296);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 25);
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(257, 296);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.Text = "キャンセル";
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(344, 333);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.cb団体, this.lv健診, this.btOK, this.btCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "データ読み込み";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb団体;
        private System.Windows.Forms.ListView lv健診;
        private System.Windows.Forms.ColumnHeader ch名前;
        private System.Windows.Forms.ColumnHeader ch実施日;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
