/*
 * Lets the user pick Excel templates (.xltx) from a system folder and a per-user folder, choose
 * how output files are grouped and named, and run a report engine over the data list. The caller
 * must set mmActivePlugin and mmデータ一覧 before the form loads, because FormMain_Load reads both
 * without null checks. A print click builds a fresh mmExcelReportEngine in mmActive帳票 and opens a
 * ProgressDialog whose worker method reads that same field and calls doExec. When the dialog ends
 * without Cancel or Abort, doExecMerge runs on the UI thread, and the finally block clears the
 * field again. Checked templates, file-name type and grouping are restored from
 * Properties.Settings on load and saved back on closing.
 */
using mm50simple;
using mm50toolbox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norrevo.Multimarker;
using Norrevo.Multimarker.ExcelLib;
using Norrevo.Multimarker.Tools.WinForms;
using Norrevo.Multimarker.Utils.Logging;
using static Norrevo.Multimarker.ExcelLib.mmExcelVersionInfo;

namespace mm50PlgExcelReport
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Supplies the active group (xActive団体) and the Version text shown in the title panel;
        /// read in FormMain_Load.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        internal int mmStatus = 0;
        /// <summary>
        /// Records to report on: its Count fills labelCount and the load log, and the whole list is
        /// passed to doExec.
        /// </summary>
        internal List<int> mmデータ一覧 = null;

        mm団体 mmActive団体 = null;

        /// <summary>
        /// Shared between the click handlers that configure it and the worker methods that run it;
        /// null outside a run because each click handler clears it in finally, and a worker that
        /// finds it null does nothing.
        /// </summary>
        mmExcelReportEngine mmActive帳票 = null;

        /// <summary>
        /// Written by radioBoth_CheckedChanged; the print run reads the radio buttons through
        /// xSelectedOutputGroup instead.
        /// </summary>
        mmExcelReportEngine.outputGroup_e xOutputGroup = mmExcelReportEngine.outputGroup_e.mmPerson;

        //=======================================================================
        public FormMain()
        {
            InitializeComponent();
        }

        //=======================================================================
        private void FormMain_Load(object sender, EventArgs e)
        {
            Icon = 実行環境.AppIcon;
            BackColor = 実行環境.色設定.rz20テーマ色(1);
            paTitle1.BackColor = 実行環境.色設定.rz20テーマ色(2);
            mmActive団体 = mmActivePlugin.xActive団体;

            //タイトル
            labelVersion.Text = mmActivePlugin.Version;
            label団体.Text = mmActive団体.名称;
            labelCount.Text = mmデータ一覧.Count.ToString();

            //タブ
            LvUserExcel.View = View.LargeIcon;

            //帳票群
            string rptMy = 実行環境.フォルダ.設定フォルダ + @"\エクセル帳票";
            // Created up front so Directory.GetFiles in xShowReports does not fail on a missing
            // user template folder.
            if (Directory.Exists(rptMy) == false)
            {
                Directory.CreateDirectory(rptMy);
            }

            Debug.WriteLine("# " + rptMy);
            // System templates come from the application folder; base names in the comma-separated
            // list are left out of the view.
            xShowReports(LvSystemExcel, 実行環境.フォルダ.AppFolderPath + @"\エクセル帳票\帳票", "脂○,脂７");
            xShowReports(LvUserExcel, rptMy);

            //ファイル名
            foreach (var x in mmExcelReportNames.mmOutputFileNameInfos)
            {
                // Items are added in the same order as mmOutputFileNameInfos, so the combo's
                // SelectedIndex is used directly as an index into that array elsewhere.
                comboファイル名.Items.Add(x.title);
            }

            //保存単位
            radioPerson.Tag = mmExcelReportEngine.outputGroup_e.mmPerson;
            radioAll.Tag = mmExcelReportEngine.outputGroup_e.mmAll;
            radioBoth.Tag = mmExcelReportEngine.outputGroup_e.mmBoth;

            // A default index is set before the restore block, so the combo keeps a selection if
            // restoring fails; setting it raises SelectedIndexChanged, which refreshes the sample
            // file name. This needs at least three entries.
            comboファイル名.SelectedIndex = 2;

            //復元
            try
            {
                // Any exception here, such as a stored index out of range, is swallowed, and the
                // settings after the failing step keep their current values.
                comboファイル名.SelectedIndex = Properties.Settings.Default.filename;
                // Exactly one comparison can be true; if the stored value matches none, all three
                // radios end up unchecked and xSelectedOutputGroup falls back to per-person.
                radioPerson.Checked = Properties.Settings.Default.filegroup == "person";
                radioAll.Checked = Properties.Settings.Default.filegroup == "all";
                radioBoth.Checked = Properties.Settings.Default.filegroup == "both";
                foreach (ListViewItem x in LvSystemExcel.Items)
                {
                    // Matching is by item Text, the template's file name without extension, so a
                    // renamed template is no longer checked; each change raises ItemChecked and
                    // updates labelTemplate.
                    x.Checked = Properties.Settings.Default.標準帳票.Contains(x.Text);
                }
                foreach (ListViewItem x in LvUserExcel.Items)
                {
                    x.Checked = Properties.Settings.Default.マイ帳票.Contains(x.Text);
                }
                ck開発パネル.Visible = Properties.Settings.Default.showDebugPanel;

            }
            catch (Exception)
            {
            }

            bool isVer = true;
            string vm = "";
            try
            {
                var v = mmExcelVersionInfo.getVersionFromRegistory();
                // Accepted versions: 2013 with service pack 1 or later, 2016 and 2019; for example
                // 2013 with SP 0 gives isVer false and red text.
                if ((v.ExcelProductNumber == 2013 && v.ExcelServicePackNumber >= 1)
                    || v.ExcelProductNumber == 2016
                    || v.ExcelProductNumber == 2019)
                {
                    isVer = true;
                }
                else
                {
                    isVer = false;
                }
                // A service pack number of 0 is shown as 無し instead of the digit.
                string sp = v.ExcelServicePackNumber == 0 ? "無し" : v.ExcelServicePackNumber.ToString();
                string v1 = $"エクセル{v.ExcelProductNumber} SP{sp}";
                labelExcelVersion.Text = "エクセルのバージョン：" + v1;
                if (isVer == false)
                {
                    vm = $"{v1}では動作保証できません";
                }
                else
                {
                    vm = $"{v1}で問題なく動作します";
                }
            }
            catch (Exception x)
            {
                // If reading the version from the registry throws, its message is shown in red in
                // place of the version text.
                vm = x.Message;
                isVer = false;
            }

            labelExcelVersion.Text = vm;
            labelExcelVersion.ForeColor = isVer ? Color.DimGray : Color.Red;


            ucInfo1.mmForm = new FormInfo();


            mm50Log.doSave(mmActive団体, "エクセル帳票", $"FormMain Load/印刷件数={mmデータ一覧.Count}");
        }

        /// <summary>
        /// Fills a list view with one large-icon item per template file; a new 96×96 ImageList
        /// replaces the designer one, seeded with the shared rpt icon as the fallback image.
        /// </summary>
        void xShowReports(ListView lv, string path, string ignores = "")
        {
            ImageList li = new ImageList();
            li.ImageSize = new Size(96, 96);
            li.Images.Add("rpt", imageList1.Images["rpt"]);
            lv.LargeImageList = li;
            lv.View = View.LargeIcon;
            lv.Sorting = SortOrder.Ascending;

            string[] files = System.IO.Directory.GetFiles(path, "*.xltx");
            // ToDictionary throws ArgumentException if the ignore list names the same file twice.
            Dictionary<string, bool> diIgnore = ignores.Split(',').ToDictionary(s => s, s => true);

            // Hidden .xltx files are skipped as well as the ignored names.
            var qry = from p in files where ((File.GetAttributes(p) & FileAttributes.Hidden) == 0) where (diIgnore.ContainsKey(Path.GetFileNameWithoutExtension(p)) == false) select p;

            foreach (string fn in qry)
            {
                string title = Path.GetFileNameWithoutExtension(fn);
                var rt = new mmExcelReportTemplate();
                rt.title = title;
                rt.filePath = fn;

                // The item's Tag carries the template (title and path); xGetCheckedTemplates and
                // xGetSelectedReport cast it back.
                var li1 = lv.Items.Add(title);
                li1.Tag = rt;
                li1.ImageKey = "rpt";

                // A thumbnail is looked up next to the template under the same base name, e.g.
                // 月報.xltx → 月報.jpg.
                string jpg = fn.Replace(".xltx", ".jpg");
                if (File.Exists(jpg))
                {
                    Image thm;
                    // GDI+ takes no backslash paths under Mono.
                    using (Image img = Image.FromFile(jpg.Replace('\\', Path.DirectorySeparatorChar)))
                    {
                        // The source image is disposed right after scaling, so the jpg file is not
                        // held open; the thumbnail is stored under the template's title and used
                        // as the item's image key.
                        thm = createThumnail(img, 96, 96);
                    }
                    lv.LargeImageList.Images.Add(title, thm);
                    li1.ImageKey = title;
                }
            }

            if (lv.View == View.LargeIcon)
            {
                mmListView.SetSpacing(lv, 140, 110);
            }

        }

        /// <summary>
        /// Scales the image to fit a w×h white square, keeping its aspect ratio and centring it.
        /// Example: a 200×100 image into 96×96 gives l=200, newW=96, newH=48, drawn at (0, 24). A
        /// zero-sized image skips scaling and is drawn at full size.
        /// </summary>
        Image createThumnail(Image img, int w, int h)
        {
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b))
            using (SolidBrush white = new SolidBrush(Color.White))
            {
                g.FillRectangle(white, 0, 0, w, h);

                float newH = h, newW = w;
                int l = Math.Max(img.Width, img.Height);
                if (l > 0)
                {
                    newW = ((float)img.Width / l) * w;
                    newH = ((float)img.Height / l) * h;
                }
                g.DrawImage(img, (w - newW) / 2, (h - newH) / 2, newW, newH);
            }
            return b;
        }

        //=======================================================================
        private void btPrint_Click(object sender, EventArgs e)
        {
            // Both print buttons share this handler; the button name decides limitTop, 0 for
            // btPrint and 3 for the trial button.
            Button rptButton = (Button)sender;
            var info = new LogInfo();

            try
            {
                //印刷フォルダ
                string xoutputPath = mmActive団体.出力先フォルダ + @"\エクセル帳票";
                // Each run gets its own timestamped subfolder; CreateDirectory does nothing if two
                // runs land in the same second.
                xoutputPath = $@"{xoutputPath}\{xGet日本語日時()}";
                Directory.CreateDirectory(xoutputPath);

                if (mmActive帳票 == null)
                {
                    // The field is cleared in finally after every run, so a new engine is created
                    // each time.
                    mmActive帳票 = new mmExcelReportEngine();
                }

                // LogInfo keeps the engine reference so the log text can be built from its
                // settings even if a later step throws.
                info.rpt = mmActive帳票;
                // Throws ApplicationException when nothing is checked; the catch below shows it,
                // after the output folder has already been created.
                mmActive帳票.templates = xGetCheckedTemplates();
                mmActive帳票.outputFolderPath = xoutputPath;
                mmActive帳票.outputType = mmExcelReportEngine.outputType_e.mmXPS;
                // The combo index selects the file-name rule from mmOutputFileNameInfos, in the
                // order the combo was filled.
                mmActive帳票.outputFileNameType = mmExcelReportNames.mmOutputFileNameInfos[comboファイル名.SelectedIndex].mmType;
                mmActive帳票.outputGroup = xSelectedOutputGroup();
                mmActive帳票.limitTop = rptButton.Name == "btPrint" ? 0 : 3;

                mmActive帳票.debugExcelVisible = ckExcelVisible.Checked;
                mmActive帳票.debugSaveDataSheet = ckSaveDataSheet.Checked;
                mmActive帳票.debugBundleMoveWorksheet = ckDebugMoveSheets.Checked;
                mmActive帳票.debugEnableDebugMessage = ckDebug.Checked;
                mmActive帳票.debugNotDeleteExcelBooks = ckNotDelete個票.Checked;

                // The dialog runs backgroundWorkerDoWork. Abort leaves the folder as is, Cancel
                // deletes it with all contents, and any other result goes on to merging.
                ProgressDialog frm = new ProgressDialog("帳票を作成しています。", backgroundWorkerDoWork, null);
                DialogResult dlgRst = frm.ShowDialog();
                if (dlgRst == DialogResult.Abort)
                {
                }
                else if (dlgRst == DialogResult.Cancel)
                {
                    Directory.Delete(xoutputPath, true);
                }
                else
                {
                    //印刷
                    mmActive帳票.doExecMerge(frm.DesktopLocation);

                    if (MessageBox.Show("帳票を保存しました。フォルダを開きますか？", this.Text,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        Process.Start(xoutputPath);
                    }
                }

                mm50Log.doSave(mmActive団体, "エクセル帳票", info.Msg, info.Opt);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                mm50Log.doSave(mmActive団体, "エクセル帳票", info.Msg, info.Opt, 1, x.Message);
            }
            finally
            {
                mmActive帳票 = null;
            }
        }

        /// <summary>
        /// Builds the log text from the engine's settings and returns empty strings when no engine
        /// is attached. Opt joins template titles, e.g. titles A and B give "A,B".
        /// </summary>
        private class LogInfo
        {
            internal mmExcelReportEngine rpt = null;
            internal string Msg
            {
                get
                {
                    if (rpt == null) { return ""; }
                    return $"Print/帳票選択数={(rpt.templates == null ? 0 : rpt.templates.Count)}/種別={ rpt.outputGroup.ToString()}/ファイル名種別={rpt.outputFileNameType.ToString()}";
                }
            }
            internal string Opt
            {
                get
                {
                    if (rpt == null || rpt.templates == null) { return ""; }
                    string[] xo = new string[rpt.templates.Count];
                    for (int i = 0; i < rpt.templates.Count; i++)
                    {
                        var t = rpt.templates[i];
                        xo[i] = t.title;
                    }
                    return string.Join(",", xo);
                }
            }
        }


        string xGet日本語日時()
        {
            // 24-hour time with seconds, so runs made in different seconds get different folder
            // names.
            return System.DateTime.Now.ToString("yyyy年M月d日HH時mm分ss秒");
        }
        //=======================================================================
        private void LvExcels_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ListView lv = (ListView)sender;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }


        //=======================================================================
        mmExcelReportTemplate xGetSelectedReport()
        {
            // The active tab decides which list is read: index 0 is the system list, any other the
            // user list.
            ListView lv = null;
            if (tabControl1.SelectedIndex == 0)
            {
                lv = LvSystemExcel;
            }
            else
            {
                lv = LvUserExcel;
            }

            // Only the first selected item is used; an empty selection throws, and callers show
            // the message.
            if (lv.SelectedItems.Count == 0) { throw new ApplicationException("エクセル帳票が選択されていません。"); }
            ListViewItem li = lv.SelectedItems[0];
            return (mmExcelReportTemplate)li.Tag;
        }

        //=======================================================================
        List<mmExcelReportTemplate> xGetCheckedTemplates()
        {
            // Collects checked templates from both lists, system list first, and numbers them
            // 1-based across both. Example: two system and one user template get index 1, 2, 3.
            // The index is written onto the object held in the item's Tag.
            List<mmExcelReportTemplate> ls = new List<mmExcelReportTemplate>();

            var lvs = new List<ListView> { LvSystemExcel, LvUserExcel };

            foreach (ListView lv in lvs)
            {
                foreach (ListViewItem li in lv.CheckedItems)
                {
                    mmExcelReportTemplate rt = (mmExcelReportTemplate)li.Tag;
                    rt.index = ls.Count + 1;
                    ls.Add(rt);
                }
            }
            if (ls.Count == 0) { throw new ApplicationException("エクセル帳票がチェックされていません。"); }
            return ls;
        }

        //=======================================================================
        private void comboファイル名_SelectedIndexChanged(object sender, EventArgs e)
        {
            xChangeFileType();
        }


        // 実行部 ============================================================
        private void backgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the engine receives the worker so doExec can report
            // progress and check CancellationPending.
            BackgroundWorker worker = sender as BackgroundWorker;

            if (mmActive帳票 != null)
            {
                worker.ReportProgress(1, "開始します");
                mmActive帳票.worker = worker;
                mmActive帳票.doExec(mmActive団体, mmデータ一覧);

                if (worker.CancellationPending)
                {
                    // Setting e.Cancel marks the worker as cancelled when the run was stopped from
                    // the dialog.
                    e.Cancel = true;
                }
                else
                {
                    worker.ReportProgress(100);
                    e.Result = "完了しました*";
                }
            }
        }


        //=======================================================================
        private void radioExcel_CheckedChanged(object sender, EventArgs e)
        {
            xChangeFileType();
        }

        //=======================================================================
        void xChangeFileType()
        {
            // Shows an example output name: the rule's sample plus ".xps", the only output type
            // btPrint_Click sets. Needs a valid combo index.
            int finx = comboファイル名.SelectedIndex;
            mmExcelReportNames.mmOutputFileNameInfo info = mmExcelReportNames.mmOutputFileNameInfos[finx];
            string fx = ".xps";

            labelSample.Text = info.titleSample + fx;
        }


        //=======================================================================
        private void radioPDF_CheckedChanged(object sender, EventArgs e)
        {
            xChangeFileType();
        }

        //=======================================================================
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored lists are rebuilt from the currently checked items, so unchecked or deleted
            // templates drop out.
            Properties.Settings.Default.標準帳票.Clear();
            foreach (ListViewItem x in LvSystemExcel.CheckedItems)
            {
                Properties.Settings.Default.標準帳票.Add(x.Text);
            }
            // Assigned, so that Mono's settings store saves the changed list.
            Properties.Settings.Default.標準帳票 = Properties.Settings.Default.標準帳票;

            Properties.Settings.Default.マイ帳票.Clear();
            foreach (ListViewItem x in LvUserExcel.CheckedItems)
            {
                Properties.Settings.Default.マイ帳票.Add(x.Text);
            }
            Properties.Settings.Default.マイ帳票 = Properties.Settings.Default.マイ帳票;

            Properties.Settings.Default.filename = comboファイル名.SelectedIndex;
            // Saved as "all" or "person", and "both" otherwise, including when no radio is
            // checked; FormMain_Load compares against the same three strings.
            Properties.Settings.Default.filegroup = radioAll.Checked ? "all" : radioPerson.Checked ? "person" : "both";
            Properties.Settings.Default.Save();
        }

        //=======================================================================
        private void link編集_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Needs a selected template on the active tab; otherwise the ApplicationException
                // is shown as an error box.
                mmExcelReportTemplate x = xGetSelectedReport();
                string path = x.filePath;

                Util.doEnableAddin(true);

            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void radioAll_CheckedChanged(object sender, EventArgs e)
        {
            // Handles both radioAll and radioPerson; the file-name panel is enabled here only when
            // per-person output is chosen.
            panelファイル名.Enabled = radioPerson.Checked;
        }

        private void LvSystemExcel_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine($"# item={e.ItemIndex} select={e.IsSelected}");
        }

        private void LvSystemExcel_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Both lists are wired to this handler, so the label shows the total checked across
            // system and user templates.
            labelTemplate.Text = $"{LvSystemExcel.CheckedItems.Count + LvUserExcel.CheckedItems.Count}";
        }

        private void ckDebugMemory_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Loads a separate plugin DLL from the application folder, then initialises it and
            // shows it with this form as parent and the active group.
            mmPluginBase proc = mm50Plugins.Util.doLoadPlugin(実行環境.フォルダ.AppFolderPath + @"\mm50PlgProcessMonitor.dll");

            mmPluginParameter par = new mm50simple.mmPluginParameter()
            {
                団体 = mmActive団体,
                親フォーム = this

            };

            proc.doInit();
            proc.doShow(par);

        }

        private void ck開発パネル_CheckedChanged(object sender, EventArgs e)
        {
            // The debug group box is shown only while this checkbox, itself hidden unless
            // showDebugPanel is set, is checked.
            grDebug.Visible = ck開発パネル.Checked;

        }

        //=======================================================================
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // A bundling test run against a fixed folder with Excel output and per-person
                // grouping, driven through backgroundWorkerDoWork2.
                string xoutputPath = @"C:\Users\testuser\Documents\マルチマーカー５\（テスト）帳票\エクセル帳票\結合テスト002";

                if (mmActive帳票 == null)
                {
                    mmActive帳票 = new mmExcelReportEngine();
                }

                mmActive帳票.templates = xGetCheckedTemplates();
                mmActive帳票.outputFolderPath = xoutputPath;
                mmActive帳票.outputType = mmExcelReportEngine.outputType_e.mmExcel;
                mmActive帳票.outputGroup = mmExcelReportEngine.outputGroup_e.mmPerson;

                mmActive帳票.debugSaveDataSheet = true;
                mmActive帳票.debugSaveDataSheet = ckSaveDataSheet.Checked;
                mmActive帳票.debugBundleMoveWorksheet = ckDebugMoveSheets.Checked;
                mmActive帳票.debugNotDeleteExcelBooks = ckNotDelete個票.Checked;


                ProgressDialog frm = new ProgressDialog("帳票をまとめています。", backgroundWorkerDoWork2, null);
                DialogResult dlgRst = frm.ShowDialog();


            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                mmActive帳票 = null;
            }
        }

        // 結合テスト 実行部 ============================================================
        private void backgroundWorkerDoWork2(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            if (mmActive帳票 != null)
            {
                worker.ReportProgress(1, "開始します");
                mmActive帳票.worker = worker;
                // Calls the engine's test bundling over the folder set above instead of doExec.
                mmActive帳票.doTestBundleExcelFiles(mmActive帳票.outputFolderPath, "XXX", 3);

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    worker.ReportProgress(100);
                    e.Result = "完了しました*";
                }
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {

        }

        private void radioBoth_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the file-name panel whenever Both is chosen, since per-person files are also
            // made in that mode.
            panelファイル名.Enabled = radioBoth.Checked;
            xOutputGroup = mmExcelReportEngine.outputGroup_e.mmBoth;
        }

        mmExcelReportEngine.outputGroup_e xSelectedOutputGroup()
        {
            // Checked in the order Both, All, Person; if none is checked, for example after a
            // stored grouping value matched no radio, per-person is returned.
            if (radioBoth.Checked)
            {
                return mmExcelReportEngine.outputGroup_e.mmBoth;
            }
            else if (radioAll.Checked)
            {
                return mmExcelReportEngine.outputGroup_e.mmAll;
            }
            else if (radioPerson.Checked)
            {
                return mmExcelReportEngine.outputGroup_e.mmPerson;
            }

            return mmExcelReportEngine.outputGroup_e.mmPerson;
        }

        private void ckSaveDataSheet_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckExcelVisible_CheckedChanged(object sender, EventArgs e)
        {

        }

    }


}
