/*
 * Drives the Excel report plugin end to end from xUnit, both through the host's loader and through
 * its main window. The static constructor seeds the database and the install folder once for the
 * whole class. Each test then sets the shared plugin settings with xSettings and opens the window
 * with xWithForm. It clicks buttons inside xAnswer, which answers each message box with No and
 * returns its text, and inside xNewRunFolder, which finds the output folder the run created.
 * xCount takes the number of log rows before and after a step, so each test checks for exactly one
 * new row and does not rely on an empty log.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using mm50PlgExcelReport;
using mm50simple;
using Norrevo.Multimarker.mm50Plugins;
using Norrevo.Multimarker.Tools.WinForms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The Excel report plugin as the host uses it: loaded from its dll behind the refusing licence,
/// and FormMain created the way mmPlugin.doShow creates it, then driven through its buttons and
/// handlers on a WinForms thread. The host's install (the standard templates and mm50XpsMerge in
/// AppFolderPath, here the runner's folder) is copied from the build output first; four checkups
/// 9601-9604 of group 1 are put into the database.
/// </summary>
public class ReportPluginTests {
    /// <summary>
    /// Runner's base folder: the source of the plugin dll and of the templates and tools copied
    /// into the install.
    /// </summary>
    static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// One name per checkup; index i gives id 9601+i, kana "チョウヒョウ"+i and birth year 196i, so i=1
    /// is 9602, 1961-01-01, 帳票二郎.
    /// </summary>
    static readonly string[] names = { "帳票一郎", "帳票二郎", "帳票三郎", "帳票四郎" };
    /// <summary>
    /// Group returned by Db.Start; handed to the plugin and the form, and its 名称 and 出力先フォルダ are
    /// read back by the tests.
    /// </summary>
    static readonly mm団体 dn;

    /// <summary>
    /// Runs once before any test of the class, so every test finds the checkups and the install
    /// files.
    /// </summary>
    static ReportPluginTests() {
        dn = Db.Start();
        for (int i = 0; i < names.Length; i++) {
            Db.Checkup(9601 + i, "チョウヒョウ" + i, "196" + i + "-01-01", "2024-05-01", kanji: names[i]);
        }

        // std is the standard-template folder under AppFolderPath, where the window lists its
        // templates.
        string app = 実行環境.フォルダ.AppFolderPath, std = Path.Combine(app, "エクセル帳票", "帳票");
        Directory.CreateDirectory(std);
        File.Copy(Path.Combine(bin, "エクセル帳票", "帳票", "健診結果.xltx"), Path.Combine(std, "健診結果.xltx"), true);
        // Two empty .xltx files; the Load test asserts that neither shows in LvSystemExcel.
        File.WriteAllText(Path.Combine(std, "脂○.xltx"), "");
        File.WriteAllText(Path.Combine(std, "脂７.xltx"), "");
        // The merge tool is copied under both names.
        foreach (string f in new[] { "mm50XpsMerge", "mm50XpsMerge.exe" }) {
            File.Copy(Path.Combine(bin, f), Path.Combine(app, f), true);
        }
        // A shadow-copying runner loads the plugin from elsewhere: its native stand-in goes beside it.
        string so = Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), "libuser32.so");
        // File.Copy without overwrite throws if the file exists, so the copy is done only once.
        if (!File.Exists(so)) {
            File.Copy(Path.Combine(bin, "libuser32.so"), so);
        }
    }

    [Fact]
    public void HostLoadsThePluginButItsWindowNeedsTheSupportLicence() {
        // Loaded by path like any plugin; the test later checks that the concrete type is
        // mmPlugin.
        mmPluginBase p = mmPluginUtils.doLoadPlugin(Path.Combine(bin, "mm50PlgExcelReport.dll"));
        p.doInit();
        var pa = new mmPluginParameter { 団体 = dn, 健診年度 = DateTime.Today, obj = new List<int> { 9601 } };
        // The plugin runs behind the refusing licence, so opening its window fails with the
        // support-licence message.
        var e = Assert.Throws<ApplicationException>(() => p.doShow(pa));
        Assert.Equal("エクセル帳票はサポートソフトです。\n\nサポートライセンス番号を登録してください。", e.Message);
        Assert.Throws<NotSupportedException>(() => p.doExec(pa, 0));
        Assert.Equal("mmPlugin", p.GetType().Name);
        // Through the base, as the host sees it: the plugin assembly's own attributes and a fixed version.
        Assert.Equal("mm50PlgExcelReport", p.タイトル);
        Assert.Equal("エクセル帳票", p.説明);
        Assert.Equal("5.0.0.0", p.Version);
        // Read by reflection on the runtime type, the same names give different values than
        // through the base reference: タイトル is the description text and 説明 is empty.
        Assert.Equal("エクセル帳票", p.GetType().GetProperty("タイトル").GetValue(p));
        Assert.Equal("", p.GetType().GetProperty("説明").GetValue(p));
        Assert.Equal("5.0.0.0", p.GetType().GetProperty("Version").GetValue(p));
    }

    [Fact]
    public void LoadListsTheTemplatesRestoresTheChoicesAndClosingSavesThem() {
        string my = 実行環境.フォルダ.設定フォルダ + @"\エクセル帳票";
        Directory.CreateDirectory(my);
        File.Copy(Path.Combine(bin, "エクセル帳票", "帳票", "健診結果.xltx"), my + @"\マイ帳票9600.xltx", true);
        using (var jpg = new System.Drawing.Bitmap(20, 10)) {
            // The backslash path is turned into slashes before writing; the Load test finds this
            // image as the ImageKey of the my template.
            jpg.Save(Path.Combine(my, "マイ帳票9600.jpg").Replace('\\', '/'), System.Drawing.Imaging.ImageFormat.Jpeg);
        }
        // No template lists saved yet, as for a new user; the choices are made in a window of a fresh domain, as
        // in a new process of the host, and come back in the next window.
        var s = mm50PlgExcelReport.Properties.Settings.Default;
        // Null lists, saved, as for a user who never closed the window; Load must cope with them.
        s.標準帳票 = null;
        s.マイ帳票 = null;
        s.Save();
        Db.InFreshDomain(() => xWithForm(new[] { 9601 }, f => {
            xCtl<ComboBox>(f, "comboファイル名").SelectedIndex = 1;
            xCtl<RadioButton>(f, "radioAll").Checked = true;
            xCtl<ListView>(f, "LvSystemExcel").Items.Cast<ListViewItem>().First(x => x.Text == "健診結果").Checked = true;
            xCtl<ListView>(f, "LvUserExcel").Items.Cast<ListViewItem>().First(x => x.Text == "マイ帳票9600").Checked = true;
        }));
        // The fresh domain's window saved its choices on close; Reload brings them into this
        // domain's Default.
        s.Reload();
        // Baseline taken before the three-id window opens, so the check at 113 sees only its Load
        // entry.
        int logs = xCount("[内容] = @p0", "FormMain Load/印刷件数=3");

        xWithForm(new[] { 9601, 9602, 9603 }, f => {
            Assert.Equal(dn.名称, xCtl<Label>(f, "label団体").Text);
            // labelCount is the number of ids passed in, 3.
            Assert.Equal("3", xCtl<Label>(f, "labelCount").Text);
            Assert.Equal("5.0.0.0", xCtl<Label>(f, "labelVersion").Text);
            var std = xCtl<ListView>(f, "LvSystemExcel").Items.Cast<ListViewItem>().ToList();
            Assert.Contains(std, x => x.Text == "健診結果" && x.Checked);
            Assert.DoesNotContain(std, x => x.Text == "脂○" || x.Text == "脂７");
            Assert.Contains(xCtl<ListView>(f, "LvUserExcel").Items.Cast<ListViewItem>(), x => x.Text == "マイ帳票9600" && x.Checked && x.ImageKey == "マイ帳票9600");
            // Two checked templates: 健診結果 from the standard list and マイ帳票9600 from the my list.
            Assert.Equal("2", xCtl<Label>(f, "labelTemplate").Text);
            var combo = xCtl<ComboBox>(f, "comboファイル名");
            Assert.Equal(5, combo.Items.Count);
            Assert.Equal(1, combo.SelectedIndex);
            // The sample name follows the restored choice; with index 3 it becomes
            // 001_ケンシンタロウ.xps.
            Assert.Equal("001_1234.xps", xCtl<Label>(f, "labelSample").Text);
            Assert.True(xCtl<RadioButton>(f, "radioAll").Checked);
            // With radioAll the file-name panel is disabled; radioPerson enables it again at 118.
            Assert.False(xCtl<Panel>(f, "panelファイル名").Enabled);
            // The missing-Excel text is checked only when the registry has no
            // Excel.Application\CurVer key.
            if (Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer") == null) {
                var v = xCtl<Label>(f, "labelExcelVersion");
                Assert.Equal("エクセルがインストールされていません。", v.Text);
                Assert.Equal(System.Drawing.Color.Red, v.ForeColor);
            }
            Assert.Equal(logs + 1, xCount("[内容] = @p0", "FormMain Load/印刷件数=3"));

            combo.SelectedIndex = 3;
            Assert.Equal("001_ケンシンタロウ.xps", xCtl<Label>(f, "labelSample").Text);
            xCtl<RadioButton>(f, "radioPerson").Checked = true;
            Assert.True(xCtl<Panel>(f, "panelファイル名").Enabled);
            // Changes made here are written to Default when xWithForm closes the form, and are
            // asserted below.
            std.First(x => x.Text == "健診結果").Checked = false;
        });
        Assert.Equal(3, s.filename);
        Assert.Equal("person", s.filegroup);
        Assert.Empty(s.標準帳票);
        Assert.Equal(new[] { "マイ帳票9600" }, s.マイ帳票.Cast<string>());
        File.Delete(my + @"\マイ帳票9600.xltx");
        File.Delete(Path.Combine(my, "マイ帳票9600.jpg"));
    }

    [Fact]
    public void PrintFillsEachPersonsDataAndMergesTheirSheetsIntoOneFileEach() {
        xSettings("person");
        int logs = xCount("[内容] = @p0 and [補足] = @p1", "Print/帳票選択数=1/種別=mmPerson/ファイル名種別=mm連番_氏名漢字", "健診結果");
        string dir = null;
        xWithForm(new[] { 9601, 9602, 9603, 9604 }, f => {
            // Adds one _1_データ.xlsx per person beside each .xps.
            xCtl<CheckBox>(f, "ckSaveDataSheet").Checked = true;
            List<string> shown = null;
            // The Yes/No prompt is answered No, so no folder window opens.
            dir = xNewRunFolder(() => shown = xAnswer(() => xCtl<Button>(f, "btPrint").PerformClick()));
            Assert.Equal(new[] { "帳票を保存しました。フォルダを開きますか？" }, shown);
        });
        // Ordinal sort makes the expected order independent of culture and file-system order.
        var files = Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal);
        // Sequence numbers 001-004 follow the id order, then the kanji name, as setting 2 gives.
        Assert.Equal(new[] {
            "001_帳票一郎.xps", "001_帳票一郎_1_データ.xlsx", "002_帳票二郎.xps", "002_帳票二郎_1_データ.xlsx",
            "003_帳票三郎.xps", "003_帳票三郎_1_データ.xlsx", "004_帳票四郎.xps", "004_帳票四郎_1_データ.xlsx" }, files);
        // The .xps is read as tab-separated lines of cell and content; B2 of the 帳票 sheet keeps
        // its HLOOKUP over mm50Data.
        Assert.Contains("B2\t=HLOOKUP(\"個人_名前漢字\", mm50Data, 2,FALSE)", File.ReadAllLines(Path.Combine(dir, "002_帳票二郎.xps")));

        var app = new Excel.Application();
        Excel.Workbook wb = app.Workbooks.Open(Path.Combine(dir, "002_帳票二郎_1_データ.xlsx"));
        Excel.Range data = wb.Names.Item("mm50Data").RefersToRange;
        // Row 1 of mm50Data holds the field names; the column of 個人_名前漢字 is searched there, and
        // row 2 holds the person's value.
        int col = Enumerable.Range(1, data.Columns.Count).First(c => (string)data.Cells[1, c].Value2 == "個人_名前漢字");
        Assert.Equal("帳票二郎", data.Cells[2, col].Value2);
        app.Quit();
        Directory.Delete(dir, true);
        // One Print log for the whole run of four people, not one per person.
        Assert.Equal(logs + 1, xCount("[内容] = @p0 and [補足] = @p1", "Print/帳票選択数=1/種別=mmPerson/ファイル名種別=mm連番_氏名漢字", "健診結果"));
    }

    [Fact]
    public void TrialStopsAfterThreePeopleAndBundlesAsChosen() {
        // A my template with a second 帳票 sheet: both of its sheets reach the output.
        string two = 実行環境.フォルダ.設定フォルダ + @"\エクセル帳票\マイ帳票二枚.xltx";
        Directory.CreateDirectory(Path.GetDirectoryName(two));
        var app = new Excel.Application();
        Excel.Workbook t = app.Workbooks.Open(Path.Combine(bin, "エクセル帳票", "帳票", "健診結果.xltx"));
        // The second sheet goes right after 帳票 in the copy of the standard template.
        Excel.Worksheet ws = t.Worksheets.Add(After: t.Worksheets["帳票"]);
        ws.Name = "帳票2";
        ws.Range["A1"].Value2 = "二枚目";
        // Saved in template format so the window lists it as a my template.
        t.SaveAs(two, Excel.XlFileFormat.xlOpenXMLTemplate);
        app.Quit();
        xSettings("all");
        // Set after xSettings, which empties マイ帳票.
        mm50PlgExcelReport.Properties.Settings.Default.マイ帳票 = new StringCollection { "マイ帳票二枚" };
        xWithForm(new[] { 9601, 9602, 9603, 9604 }, f => {
            // The trial button with "all" gives one bundled file for the whole run.
            string dir = xNewRunFolder(() => xAnswer(() => xCtl<Button>(f, "btPrintTry").PerformClick()));
            Assert.Equal(new[] { "帳票まとめ.xps" }, Directory.GetFiles(dir).Select(Path.GetFileName));
            // Three people × two templates whose first sheet is 健診結果 = 6; the fourth person is
            // never printed.
            Assert.Equal(6, File.ReadAllLines(Path.Combine(dir, "帳票まとめ.xps")).Count(l => l == "A1\t健診結果"));
            // One 帳票2 sheet per printed person: 3.
            Assert.Equal(3, File.ReadAllLines(Path.Combine(dir, "帳票まとめ.xps")).Count(l => l == "A1\t二枚目"));
            Directory.Delete(dir, true);

            // radioBoth gives per-person files plus the bundle, again for only the first three
            // people.
            xCtl<RadioButton>(f, "radioBoth").Checked = true;
            dir = xNewRunFolder(() => xAnswer(() => xCtl<Button>(f, "btPrintTry").PerformClick()));
            Assert.Equal(new[] { "001_帳票一郎.xps", "002_帳票二郎.xps", "003_帳票三郎.xps", "帳票まとめ.xps" },
                Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
            Directory.Delete(dir, true);
        });
        File.Delete(two);
    }

    [Fact]
    public void CancelWhileATemplateIsReadDeletesTheRunsFolder() {
        // The second of three templates is a pipe: the run waits reading it until キャンセル has been clicked.
        string my = 実行環境.フォルダ.設定フォルダ + @"\エクセル帳票", pipe = my + @"\マイ帳票1.xltx", third = my + @"\マイ帳票2.xltx";
        Directory.CreateDirectory(my);
        // The FIFO blocks any reader until the feeder writes, which keeps the run waiting inside
        // the second template.
        mkfifo(pipe.Replace('\\', '/'), 0x180); // 0600
        File.Copy(Path.Combine(bin, "エクセル帳票", "帳票", "健診結果.xltx"), third, true);
        xSettings("person");
        // Together with the standard template from xSettings there are three templates; the pipe
        // is the second.
        mm50PlgExcelReport.Properties.Settings.Default.マイ帳票 = new StringCollection { "マイ帳票1", "マイ帳票2" };
        int logs = xCount("[内容] like @p0", "Print/%");
        var feeder = new Thread(() => {
            // libc's own open and write: Mono's FileStream refuses to write a file its reader opened for reading only.
            int fd = open(pipe.Replace('\\', '/'), 1); // O_WRONLY: returns once the run opens the pipe
            // By the time open returns, the run is reading, so exactly one progress dialog is
            // open.
            var d = Application.OpenForms.OfType<ProgressDialog>().Single();
            // Clicked through Invoke so the click runs on the form's thread.
            d.Invoke((Action)(() => d.Controls.OfType<Button>().First().PerformClick()));
            // Writing a real template and closing lets the blocked read finish, so the run can see
            // the cancel and stop.
            byte[] b = File.ReadAllBytes(third);
            write(fd, b, (IntPtr)b.Length);
            close(fd);
        }) { IsBackground = true };
        try {
            feeder.Start();
            xWithForm(new[] { 9601, 9602, 9603, 9604 }, f => {
                // Cancelling shows no message and leaves no run folder, so xNewRunFolder returns
                // null.
                Assert.Null(xNewRunFolder(() => Assert.Empty(xAnswer(() => xCtl<Button>(f, "btPrint").PerformClick()))));
            });
            // A cancelled run still writes its one Print log.
            Assert.Equal(logs + 1, xCount("[内容] like @p0", "Print/%"));
        } finally {
            // Bounded wait, so a stuck feeder cannot hang the test.
            feeder.Join(1000);
            File.Delete(pipe);
            File.Delete(third);
        }
    }

    [Fact]
    public void PrintWithNothingCheckedShowsWhyAndLogsTheError() {
        xSettings("person");
        // With the only standard template removed and no my templates, nothing is checked.
        mm50PlgExcelReport.Properties.Settings.Default.標準帳票.Clear();
        string msg = "エクセル帳票がチェックされていません。";
        // Errors are logged with status 1 and the shown message as error text.
        int logs = xCount("[status] = 1 and [error] = @p0", msg);
        xWithForm(new[] { 9601 }, f => Assert.Equal(new[] { msg }, xAnswer(() => xCtl<Button>(f, "btPrint").PerformClick())));
        Assert.Equal(logs + 1, xCount("[status] = 1 and [error] = @p0", msg));
    }

    [Fact]
    public void EditLinkNeedsASelectedTemplateAndTurnsTheDesignAddinOn() {
        xSettings("person");
        const string key = @"Software\Microsoft\Office\Excel\Addins\ExcelAddIn2007mm50Report";
        Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key).SetValue("LoadBehavior", 2);
        xWithForm(new[] { 9601 }, f => {
            // A user's click on the 編集 link raises LinkClicked.
            var l = xCtl<LinkLabel>(f, "link編集");
            // LinkLabel has no public way to raise LinkClicked, so its protected OnLinkClicked is
            // invoked by reflection.
            MethodInfo onClick = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
            Action click = () => onClick.Invoke(l, new object[] { new LinkLabelLinkClickedEventArgs(l.Links[0]) });
            Assert.Equal(new[] { "エクセル帳票が選択されていません。" }, xAnswer(click));
            // The failed click leaves the add-in's LoadBehavior at 2.
            Assert.Equal(2, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key).GetValue("LoadBehavior"));
            xCtl<ListView>(f, "LvSystemExcel").Items[0].Selected = true;
            // With a template selected, no message is shown.
            Assert.Empty(xAnswer(click));
        });
        // After the form closes, LoadBehavior is 3.
        Assert.Equal(3, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key).GetValue("LoadBehavior"));
    }

    [Fact]
    public void DeveloperPanelBundleTestShowsTheErrorWhenItsFolderIsMissing() {
        xSettings("person");
        // The check box is shown only when this setting is on.
        mm50PlgExcelReport.Properties.Settings.Default.showDebugPanel = true;
        try {
            xWithForm(new[] { 9601 }, f => {
                var ck = xCtl<CheckBox>(f, "ck開発パネル");
                Assert.True(ck.Visible);
                Assert.False(xCtl<GroupBox>(f, "grDebug").Visible);
                ck.Checked = true;
                Assert.True(xCtl<GroupBox>(f, "grDebug").Visible);
                // The bundle test reports one message naming its missing folder 結合テスト002.
                var shown = xAnswer(() => xCtl<Button>(f, "button2").PerformClick());
                Assert.Contains("結合テスト002", Assert.Single(shown));
            });
        } finally {
            // Reset and saved, because other tests reload the saved settings or start fresh
            // domains that read them.
            mm50PlgExcelReport.Properties.Settings.Default.showDebugPanel = false;
            mm50PlgExcelReport.Properties.Settings.Default.Save();
        }
    }

    /// <summary>Per-person output, 連番＋氏名（漢字）, the standard template checked and nothing else.</summary>
    static void xSettings(string group) {
        var s = mm50PlgExcelReport.Properties.Settings.Default;
        s.filename = 2;
        s.filegroup = group;
        s.標準帳票 = new StringCollection { "健診結果" };
        // Empty collections rather than null, so tests can Clear or replace them. Nothing is saved
        // here; the values live in this domain's Default.
        s.マイ帳票 = new StringCollection();
    }

    /// <summary>Opens FormMain as mmPlugin.doShow does, on a WinForms context like the host's UI thread, and closes it after.</summary>
    static void xWithForm(int[] ids, Action<FormMain> act) {
        var old = SynchronizationContext.Current;
        // Calls that post to the current context run on this thread's message loop, as on the
        // host's UI thread; the old context is restored in finally.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var f = new FormMain { mmActivePlugin = new mmPlugin { xActive団体 = dn, x健診年度 = DateTime.Today }, mmデータ一覧 = ids.ToList() };
        try {
            // Show, not ShowDialog, so Load runs and act gets control while the form stays open.
            f.Show();
            act(f);
        } finally {
            f.Close();
            f.Dispose();
            SynchronizationContext.SetSynchronizationContext(old);
        }
    }

    /// <summary>Runs act while a timer answers every message box with No; returns the message texts.</summary>
    static List<string> xAnswer(Action act) {
        var shown = new List<string>();
        // A WinForms timer ticks only while this thread pumps messages, as it does inside a modal
        // message box raised by act.
        var t = new System.Windows.Forms.Timer { Interval = 50 };
        t.Tick += (s, e) => {
            // A snapshot is taken because answering a box closes it and changes OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) {
                // Boxes are matched by type name and their text read from a non-public field; the
                // DialogResult check stops a box from being counted twice before it closes.
                if (f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None) {
                    shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = DialogResult.No;
                }
            }
        };
        t.Start();
        try {
            act();
        } finally {
            // Disposing stops the timer, so later message boxes are left alone.
            t.Dispose();
        }
        return shown;
    }

    /// <summary>Runs act from the start of a new second (runs within one second share a folder) and returns the run folder it left, or null.</summary>
    static string xNewRunFolder(Action act) {
        string root = dn.出力先フォルダ + @"\エクセル帳票";
        Func<string[]> dirs = () => Directory.Exists(root) ? Directory.GetDirectories(root) : new string[0];
        // Sleeps until about 10 ms past the next second: at .300 it sleeps 710 ms.
        Thread.Sleep(1010 - DateTime.Now.Millisecond);
        var before = dirs();
        act();
        // Null when the run left no folder; SingleOrDefault throws if more than one appeared.
        return dirs().Except(before).SingleOrDefault();
    }

    /// <summary>
    /// libc calls make the FIFO and write to it without FileStream.
    /// </summary>
    [DllImport("libc")] static extern int mkfifo(string path, int mode);
    [DllImport("libc")] static extern int open(string path, int flags);
    [DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
    [DllImport("libc")] static extern int close(int fd);

    static T xCtl<T>(Form f, string name) where T : Control {
        // Find searches nested containers too; Single requires exactly one control of that name.
        return (T)f.Controls.Find(name, true).Single();
    }

    static int xCount(string where, params object[] v) {
        // Without the log table the count is 0, so before/after comparisons still work.
        if (!mm40Database.ExistTable("mm50_ログ記録A")) {
            return 0;
        }
        using (SqlConnection c = mm40Database.zzzSqlConnection()) {
            // The caller's condition is appended to the fixed group and 種別 filter; its @p0, @p1…
            // take the values of v in order.
            var com = new SqlCommand("select count(*) from [mm50_ログ記録A] where [団体番号] = 1 and [種別] = 'エクセル帳票' and " + where, c);
            for (int i = 0; i < v.Length; i++) {
                com.Parameters.AddWithValue("@p" + i, v[i]);
            }
            c.Open();
            return Convert.ToInt32(com.ExecuteScalar());
        }
    }
}
