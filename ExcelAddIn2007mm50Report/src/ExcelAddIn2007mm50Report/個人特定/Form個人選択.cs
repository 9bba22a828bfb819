/*
 * Asks for a group and then one checkup of that group, returning the checkup's data number in
 * mm健診ID. The group table is loaded once, and its row order matches the combo box order, so a
 * combo box index is also a row index. Choosing a group, either by the user or through mmActive団体,
 * refills the checkup list.
 */
using mm50simple;
using System;
using System.Data;
using System.Windows.Forms;

namespace ExcelAddIn2007mm50Report.個人特定
{
    //データ読み込み：団体と、その団体の健診を１件選ぶ
    public partial class Form個人選択 : Form
    {
        internal int mm健診ID = 0;
        /// <summary>
        /// Field initialisers run before the constructor body, so the table is ready when the combo
        /// box is filled.
        /// </summary>
        DataTable x団体一覧 = 団体一覧.get団体一覧();
        mm団体 x団体 = null;

        public Form個人選択()
        {
            InitializeComponent();
            foreach (DataRow ro in x団体一覧.Rows)
            {
                this.cb団体.Items.Add(mm40Database.sqlCString(ro["団体_名称"]));
            }
        }

        /// <summary>
        /// The chosen group. Setting it selects the group in the list, which lists its checkups.
        /// </summary>
        internal mm団体 mmActive団体
        {
            get { return x団体; }
            set
            {
                // x団体 is set before SelectedIndex, so the change handler sees the same id and does
                // not fetch the group again. There is no break, so if ids repeat, the last
                // matching row wins.
                x団体 = value;
                for (int i = 0; i < x団体一覧.Rows.Count; i++)
                {
                    if (mm40Database.sqlCInt(x団体一覧.Rows[i]["団体_ID"]) == value.id) { this.cb団体.SelectedIndex = i; }
                }
            }
        }

        private void cb団体_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int id = mm40Database.sqlCInt(x団体一覧.Rows[this.cb団体.SelectedIndex]["団体_ID"]);
                // The group is fetched only when the chosen id differs from the current one.
                if (x団体 == null || x団体.id != id) { x団体 = 団体一覧.get団体(id); }
                //  この団体の健診（名前と実施日）
                var dt = mm40Database.doSqlQuery(string.Format("select [健診_健診データ番号], [個人_名前漢字], [実施年月日] from [{0}] order by [個人_名前漢字], [実施年月日] desc", x団体.Tables.sql共通));
                this.lv健診.Items.Clear();
                foreach (DataRow ro in dt.Rows)
                {
                    var li = this.lv健診.Items.Add(mm40Database.sqlCString(ro["個人_名前漢字"]));
                    // A value that is not a DateTime, such as DBNull, shows as an empty date.
                    li.SubItems.Add(ro["実施年月日"] is DateTime d ? d.ToString("yyyy/MM/dd") : "");
                    // The tag holds the checkup data number that btOK_Click casts back to int.
                    li.Tag = mm40Database.sqlCInt(ro["健診_健診データ番号"]);
                }
                if (dt.Rows.Count > 0) { this.lv健診.Items[0].Selected = true; }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "データ読み込み", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (this.lv健診.SelectedItems.Count == 0) { return; }
            this.mm健診ID = (int)this.lv健診.SelectedItems[0].Tag;
            this.DialogResult = DialogResult.OK;
        }
    }
}
