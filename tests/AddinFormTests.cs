/*
 * Tests the add-in's dialogs end to end by clicking the ribbon. Each test builds Excel, the add-in
 * and its ribbon in the constructor. Click<T> runs a 100 ms WinForms timer on the test thread
 * while the click shows its modal dialog. Each tick handles the visible forms: it reads and closes
 * MessageBoxes, runs the answer once on a T, and cancels leftovers. The tests then check the
 * files, workbooks, cells and format conditions the dialogs produced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using ExcelAddIn2007mm50Report;
using mm50simple;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The add-in's four dialogs, each opened by its ribbon click (as the example host does, behind the
/// licence) and shown on screen under Xvfb. A WinForms timer on the test thread answers it: it finds
/// the dialog in Application.OpenForms, sets its controls and presses a button; it closes every
/// MessageBox and keeps its text.
/// </summary>
public class AddinFormTests : IDisposable {
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own Excel.Application, and
    /// Dispose quits it.
    /// </summary>
    readonly Excel.Application app = new Excel.Application();
    readonly Ribbon1 ribbon;
    readonly Excel.Workbook wb;

    public AddinFormTests() {
        mmGlobals.mmActive団体 = Db.Start();
        new ThisAddIn(app);
        // Globals.Factory must be set before new Ribbon1(): Ribbon1 passes the factory's ribbon
        // factory to RibbonBase, which throws ArgumentNullException on null.
        Globals.Factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
        ribbon = new Ribbon1();
        // Raises Load as Excel would on showing the ribbon, so the add-in's Load handler has run
        // before any click.
        ribbon.PerformLoad();
        // Only the direct Items of groupReport are enabled. PerformClick returns false for a
        // disabled control or one in a disabled parent, and Click asserts true.
        foreach (var c in ribbon.FindControl<RibbonGroup>("groupReport").Items) { c.Enabled = true; }
        wb = NewBook();
    }

    public void Dispose() => app.Quit();

    /// <summary>A design workbook: 帳票, データ (mm50Data), 設定 (mm50Color at B2:G2, white; mm50Version).</summary>
    Excel.Workbook NewBook() {
        var b = app.Workbooks.Add();
        var r = (Excel.Worksheet)b.Worksheets[1];
        r.Name = "帳票";
        var d = b.Worksheets.Add(After: r);
        d.Name = "データ";
        var s = b.Worksheets.Add(After: d);
        s.Name = "設定";
        b.Names.Add("mm50Data", d.Range["A1:B10"]);
        b.Names.Add("mm50Color", s.Range["B2:G2"]);
        b.Names.Add("mm50Version", s.Range["B4"]);
        s.Range["B2:G2"].Interior.Color = 16777215;
        r.Activate();
        return b;
    }

    /// <summary>
    /// Reads the text field of the internal MessageBox form by name. If that type or field is
    /// absent, the class's static initialisation fails before any test runs.
    /// </summary>
    static readonly FieldInfo msgText = typeof(MessageBox).Assembly
        .GetType("System.Windows.Forms.MessageBox+MessageBoxForm").GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Clicks a ribbon control (a gallery with its item); answer runs on the first visible dialog T.
    /// Returns the texts of the MessageBoxes shown. A dialog still open after 20 s is cancelled.
    /// </summary>
    List<string> Click<T>(string control, Action<T> answer = null, string item = null) where T : Form {
        var msgs = new List<string>();
        bool answered = false;
        Exception err = null;
        var start = DateTime.Now;
        // The timer ticks only while messages are pumped on this thread, which the dialog's modal
        // loop does inside PerformClick.
        using (var t = new System.Windows.Forms.Timer { Interval = 100 }) {
            t.Tick += (s, e) => {
                // The list is copied first because closing a form removes it from OpenForms during
                // the loop.
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList()) {
                    if (f.GetType().Name == "MessageBoxForm") {
                        msgs.Add((string)msgText.GetValue(f));
                        f.Close();
                    } else if (f is T d && answer != null && !answered) {
                        answered = true;
                        // On failure the dialog is cancelled so ShowDialog returns; err is
                        // rethrown after the click with its original stack.
                        try { answer(d); } catch (Exception ex) { err = ex; d.DialogResult = DialogResult.Cancel; }
                    } else if ((DateTime.Now - start).TotalSeconds > 20) {
                        err = new TimeoutException(f.Text + " stayed open");
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            t.Start();
            var c = ribbon.FindControl<RibbonClickableControl>(control);
            // A gallery is clicked through PerformClick(item), which picks the item by Label
            // first. FindControl returns null for an unknown name, which makes this throw.
            Assert.True(item == null ? c.PerformClick() : ((RibbonGallery)c).PerformClick(item));
        }
        if (err != null) { ExceptionDispatchInfo.Capture(err).Throw(); }
        // With no answer (as in the gallery test), no dialog is expected and none is required.
        Assert.True(answer == null || answered, typeof(T).Name + " was not shown");
        return msgs;
    }

    /// <summary>
    /// Searches nested controls too; Single throws unless exactly one control has the name.
    /// </summary>
    static C Ctl<C>(Form f, string name) where C : Control => (C)f.Controls.Find(name, true).Single();

    [Fact]
    public void NewTemplateIsCopiedAndOpenedAnExistingNameGivesTheCopyErrorCancelDoesNothing() {
        string inst = Path.Combine(Path.GetTempPath(), "AddinFormTests");
        string bases = Path.Combine(inst, "app", "エクセル帳票", "帳票");
        Directory.CreateDirectory(bases);
        // This base template is what lbTemplate is expected to list as 基本.
        NewBook().SaveAs(Path.Combine(bases, "基本.xltx"), Excel.XlFileFormat.xlOpenXMLTemplate);
        string to = Path.Combine(mmGlobals.templateFolderPath(), "AddinFormTests新規.xltx");
        // Deleting a leftover from an earlier run keeps the first click from being the
        // existing-name case.
        File.Delete(to);
        Action<FormNew> ok = f => {
            Assert.Contains("基本", Ctl<ListBox>(f, "lbTemplate").Items.Cast<string>());
            Ctl<ListBox>(f, "lbTemplate").SelectedItem = "基本";
            Ctl<TextBox>(f, "tbFileName").Text = "AddinFormTests新規";
            Ctl<Button>(f, "btOK").PerformClick();
        };
        // mmGlobals.installFolderPath reads the installer's key (Wow6432Node in a 64-bit process)
        string key = IntPtr.Size == 8 ? @"SOFTWARE\Wow6432Node\株式会社サンプル\mm80" : @"SOFTWARE\株式会社サンプル\mm80";
        // The old installPath is saved and restored in finally, so the machine's value survives
        // the test.
        using (var k = Registry.LocalMachine.CreateSubKey(key)) {
            object old = k.GetValue("installPath");
            k.SetValue("installPath", inst);
            try {
                Assert.Empty(Click("bt新規帳票", ok));
                Assert.True(File.Exists(to));
                Assert.Equal("AddinFormTests新規.xltx", app.ActiveWorkbook.Name);
                Assert.Equal(Excel.XlFileFormat.xlOpenXMLTemplate, app.ActiveWorkbook.FileFormat);
                Assert.NotNull(app.ActiveWorkbook.Worksheets["帳票"]);

                int n = app.Workbooks.Count;
                // The same name a second time must give exactly one message naming the file and
                // open no workbook.
                var msgs = Click("bt新規帳票", ok);
                Assert.Contains("AddinFormTests新規.xltx", Assert.Single(msgs));
                Assert.Equal(n, app.Workbooks.Count);

                Assert.Empty(Click<FormNew>("bt新規帳票", f => {
                    Ctl<TextBox>(f, "tbFileName").Text = "AddinFormTestsキャンセル";
                    Ctl<Button>(f, "btCancel").PerformClick();
                }));
                Assert.False(File.Exists(Path.Combine(mmGlobals.templateFolderPath(), "AddinFormTestsキャンセル.xltx")));
                Assert.Equal(n, app.Workbooks.Count);
            } finally {
                if (old == null) { k.DeleteValue("installPath"); } else { k.SetValue("installPath", old); }
                File.Delete(to);
            }
        }
    }

    [Fact]
    public void DataImportPutsTheChosenCheckupIntoMm50Data() {
        Db.Checkup(7101, "ヨミコミハナコ", "1970-04-01", "2023-06-01", kanji: "読込花子", sex: 2);
        var msgs = Click<ExcelAddIn2007mm50Report.個人特定.Form個人選択>("btDataImport", f => {
            Ctl<ComboBox>(f, "cb団体").SelectedItem = "テスト団体";
            // The row's text is the kanji name. Sub-item 1 shows the checkup date "2023-06-01" as
            // "2023/06/01".
            var li = Ctl<ListView>(f, "lv健診").Items.Cast<ListViewItem>().Single(i => i.Text == "読込花子");
            Assert.Equal("2023/06/01", li.SubItems[1].Text);
            li.Selected = true;
            Ctl<Button>(f, "btOK").PerformClick();
        });
        Assert.Equal(new[] { "データを読み込みました。" }, msgs);
        var d = ((Excel.Worksheet)wb.Worksheets["データ"]).Range["A1:ZZ2"];
        // 702 columns is A through ZZ (26 + 26×26); row 1 is searched for the header and row 2
        // read under it.
        int col = Enumerable.Range(1, 702).First(c => (d.Cells[1, c].Value2 as string) == "個人_名前漢字");
        Assert.Equal("読込花子", d.Cells[2, col].Value2);
        Assert.Equal(1, mmGlobals.mmActive団体.id);
    }

    [Fact]
    public void ColorWritesThePatternIntoTheColourCellsAndRecoloursEveryReportSheet() {
        var cells = new List<Excel.Range>();
        foreach (var sheet in new[] { "帳票", "帳票2" }) {
            // The second sheet is added and renamed 帳票2, so the recolouring is checked on more
            // than one report sheet.
            var ws = sheet == "帳票" ? (Excel.Worksheet)wb.Worksheets[sheet] : wb.Worksheets.Add();
            ws.Name = sheet;
            ws.Range["B2"].Select();
            // Clicking the gallery item opens no dialog and shows no message, and it leaves six
            // format conditions on B2.
            Assert.Empty(Click<Form>("ga健診データ", item: "腹囲"));
            Assert.Equal(6, ws.Range["B2"].FormatConditions.Count);
            cells.Add(ws.Range["B2"]);
        }
        var msgs = Click<FormColor>("btColor", f => {
            var cb = Ctl<ComboBox>(f, "cbPattern");
            Assert.Equal(new[] { "mm6標準", "mm7黄色" }, cb.Items.Cast<string>());
            cb.SelectedIndex = 1;
            Ctl<Button>(f, "btOK").PerformClick();
        });
        Assert.Equal(new[] { "判定色を変更しました。" }, msgs);
        // Pattern entries 4 to 9 go to the six colour cells B2:G2. For example, i = 0 checks
        // yellow[4] against B2.
        var yellow = 実行環境.色設定.mmGet判定色パターン(実行環境.色設定.mm判定色_e.mm判定色_mm7黄色);
        var colour = ((Excel.Worksheet)wb.Worksheets["設定"]).Range["B2"];
        for (int i = 0; i < 6; i++) {
            // ColorTranslator.ToOle gives the integer Excel uses; Interior.Color comes back as a
            // double, hence Convert.ToInt32.
            Assert.Equal(ColorTranslator.ToOle(yellow[i + 4]), Convert.ToInt32(colour.Cells[1, i + 1].Interior.Color));
        }
        foreach (var c in cells) {
            foreach (Excel.FormatCondition fc in c.FormatConditions) {
                // The condition's level is its formula's last digit: "…=9" gives 9, so its fill
                // must be yellow[9].
                int level = fc.Formula1.Last() - '0';
                Assert.Equal(ColorTranslator.ToOle(yellow[level]), Convert.ToInt32(fc.Interior.Color));
            }
        }
    }

    [Fact]
    public void OtherItemWritesTheChosenColumnAndCancelWritesNothing() {
        var ws = (Excel.Worksheet)wb.Worksheets["帳票"];
        ws.Range["C3"].Select();
        Assert.Empty(Click<Form印字項目>("btその他項目", f => {
            Ctl<ListBox>(f, "lb列名").SelectedItem = "ＢＭＩ";
            Ctl<Button>(f, "btOK").PerformClick();
        }));
        Assert.Equal("=IF(HLOOKUP(\"ＢＭＩ\", mm50Data, 2,FALSE)=\"\", \"\", HLOOKUP(\"ＢＭＩ\", mm50Data, 2,FALSE))", ws.Range["C3"].Formula);
        Assert.Equal(6, ws.Range["C3"].FormatConditions.Count);
        // The first of the six conditions compares the column's _判定値 entry with 9.
        Assert.Equal("=HLOOKUP(\"ＢＭＩ_判定値\", mm50Data, 2,FALSE)=9", ws.Range["C3"].FormatConditions[1].Formula1);

        ws.Range["D4"].Select();
        // Cancel must leave D4 with no formula and no conditions.
        Assert.Empty(Click<Form印字項目>("btその他項目", f => Ctl<Button>(f, "btCancel").PerformClick()));
        Assert.Equal("", ws.Range["D4"].Formula);
        Assert.Equal(0, ws.Range["D4"].FormatConditions.Count);
    }
}
