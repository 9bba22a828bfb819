/*
 * Drives the report-design ribbon end to end on an Excel application object. The constructor
 * starts ThisAddIn on a new Application, sets Globals.Factory, and creates and loads a Ribbon1.
 * Each test then builds a workbook with xBook, selects cells and clicks ribbon controls through
 * xClick. xClick runs a 50 ms WinForms timer that answers each message box or file dialog from a
 * queue and collects the message texts, so a test can assert both the exact messages and the
 * formulas, names and format conditions left in the workbook. Tests past the licence call
 * xBehindLicence first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelAddIn2007mm50Report;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using mm50simple;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// The design add-in as Excel joins it: ThisAddIn started with the Excel stand-in, Ribbon1 created
/// through Globals.Factory and loaded, its controls clicked on the selected cells of a workbook built here
/// (帳票, データ, 設定 with mm50Data, mm50Color, mm50Version). Jobs past 使用開始 start behind the licence:
/// Program.doInitForTest, then the report group enabled as btStart does.
/// </summary>
public class AddinTests {
    /// <summary>
    /// Colours written into 設定!A1:F1 by xBook, in this order. The checks expect the format
    /// conditions to carry them in reverse, so the first condition, which tests value 9, has the
    /// last colour.
    /// </summary>
    static readonly double[] colours = { 4, 5, 6, 7, 8, 9 };
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own application and
    /// ribbon through these fields.
    /// </summary>
    readonly Excel.Application app = new Excel.Application();
    readonly Ribbon1 ribbon;

    /// <summary>
    /// PerformLoad runs the ribbon's load step, after which only btHelp and btInfo are enabled, as
    /// the first test checks. The ThisAddIn object is created only for its effect and is not kept.
    /// </summary>
    public AddinTests() {
        new ThisAddIn(app);
        Globals.Factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
        ribbon = new Ribbon1();
        ribbon.PerformLoad();
    }

    [Fact]
    public void LoadLeavesHelpAndInfoAndTheRefusingLicenceEnablesNothing() {
        // Compares the names of the enabled groupReport controls in item order.
        Assert.Equal(new[] { "btHelp", "btInfo" }, ribbon.groupReport.Items.Where(c => c.Enabled).Select(c => c.Name));
        // With no licence present, btStart shows exactly one message box and enables nothing more.
        Assert.Equal(new[] { "マルチマーカーのライセンスとサポートライセンスが必要です。" }, xClick(ribbon.btStart));
        Assert.Equal(new[] { "btHelp", "btInfo" }, ribbon.groupReport.Items.Where(c => c.Enabled).Select(c => c.Name));
        // btCheck is still disabled, and its PerformClick is expected to report false.
        Assert.False(ribbon.btCheck.PerformClick());
        // The cursor is back at xlDefault after the refused start.
        Assert.Equal(Excel.XlMousePointer.xlDefault, app.Cursor);
    }

    [Fact]
    public void CheckNamesWhatTheTemplateLacksAndRemovesASecondMm50Data() {
        // Opens the report group as an accepted licence would, so the check below can run.
        xBehindLicence();
        var wb = xBook();
        // Without mm50Version, the check names the missing name and the sheet that should hold it.
        // The name is re-added at the same address before the next case.
        wb.Names.Item("mm50Version").Delete();
        Assert.Equal(new[] { "名前定義「mm50Version」がありません。「設定」シートに定義されているはずです。" }, xClick(ribbon.btCheck));
        wb.Names.Add("mm50Version", "=設定!$A$3");
        ((Excel.Worksheet)wb.Worksheets["帳票"]).Name = "印刷";
        // With no sheet whose name contains 帳票, the check reports that instead.
        Assert.Equal(new[] { "名前に「帳票」を含むシートがありません。" }, xClick(ribbon.btCheck));
        ((Excel.Worksheet)wb.Worksheets["印刷"]).Name = "帳票";
        // A sheet-level 帳票!mm50Data duplicates the workbook-level name. One click reports it,
        // deletes the sheet-level name and still ends with the no-problem message, so it yields
        // two texts.
        wb.Names.Add("帳票!mm50Data", "=帳票!$A$1");
        Assert.Equal(new[] { "名前の定義に「mm50Data」が２個以上登録されています。\n\n余分な名前「帳票!mm50Data」を削除します。", "エクセル帳票に問題は見つかりませんでした。" }, xClick(ribbon.btCheck));
        // Only the three workbook names remain; they are sorted so the comparison does not depend
        // on the order Names returns.
        Assert.Equal(new[] { "mm50Color", "mm50Data", "mm50Version" }, wb.Names.Cast<Excel.Name>().Select(n => n.Name).OrderBy(n => n));
        Assert.Equal(new[] { "エクセル帳票に問題は見つかりませんでした。" }, xClick(ribbon.btCheck));
        ((Excel.Worksheet)wb.Worksheets["データ"]).Name = "data";
        // After データ is renamed away, the message advises creating a new template or opening a
        // saved one.
        Assert.Equal(new[] { "「データ」シートがありません。\n\n新規作成するか、保存した帳票テンプレートを開いてください。" }, xClick(ribbon.btCheck));
        ((Excel.Worksheet)wb.Worksheets["設定"]).Delete();
        // 氏名 and its galleries have no catch: the check's exception leaves the click.
        var e = Assert.Throws<ApplicationException>(() => ribbon.ga氏名.PerformClick("丸智五郎"));
        // 設定 is also gone, yet the message raised is the データ one.
        Assert.StartsWith("「データ」シートがありません。", e.Message);
    }

    [Fact]
    public void PrintDataWritesTheLookupOfTheChosenItem() {
        xBehindLicence();
        var ws = (Excel.Worksheet)xBook().Worksheets["帳票"];
        // Reads a cell's formula as text; a cleared cell reads as an empty string.
        Func<string, string> f = a => (string)ws.Range[a].Formula;
        // Each xOn selects the cells and clicks a gallery item or a button, and fails if any
        // message box appears.
        xOn(ws, "B2", ribbon.ga氏名, "マルチゴロウ");
        xOn(ws, "B3", ribbon.ga性別, "男性／女性");
        xOn(ws, "B4", ribbon.button1);
        xOn(ws, "B5", ribbon.ga性別, "男／女");
        // A text item looks up row 2 of mm50Data by its header with exact match and appends an
        // empty string. In Excel, an empty looked-up cell then shows blank rather than 0.
        Assert.Equal("=HLOOKUP(\"個人_名前カナ\", mm50Data, 2,FALSE) & \"\"", f("B2"));
        // The 男性／女性 item wraps the same lookup in TEXT with a number format instead of appending
        // an empty string.
        Assert.Equal("=TEXT(HLOOKUP(\"個人_性別_テキスト\", mm50Data, 2,FALSE), \"[=0] ;＠性\")", f("B3"));
        Assert.Equal("=HLOOKUP(\"個人_性別_テキスト\", mm50Data, 2,FALSE) & \"\"", f("B5"));
        // button1 guards the lookup with IF: an empty data cell gives an empty string, and
        // otherwise the value itself is kept, not turned into text.
        Assert.Equal("=IF(HLOOKUP(\"個人_生年月日\", mm50Data, 2,FALSE)=\"\", \"\", HLOOKUP(\"個人_生年月日\", mm50Data, 2,FALSE))", f("B4"));

        xOn(ws, "C5", ribbon.ga健診データ, "収縮期血圧");
        // A numeric checkup item gets the same IF guard.
        Assert.Equal("=IF(HLOOKUP(\"収縮期血圧\", mm50Data, 2,FALSE)=\"\", \"\", HLOOKUP(\"収縮期血圧\", mm50Data, 2,FALSE))", f("C5"));
        var fc = ws.Range["C5"].FormatConditions.Cast<Excel.FormatCondition>().ToList();
        // Six expression conditions are expected on the item's _判定値 column, testing 9 down to 4 in
        // that order.
        Assert.Equal(Enumerable.Range(4, 6).Reverse().Select(i => $"=HLOOKUP(\"収縮期血圧_判定値\", mm50Data, 2,FALSE)={i}"), fc.Select(c => c.Formula1));
        // Each condition's fill is the 設定 row-1 colour for its value, read in reverse.
        Assert.Equal(Enumerable.Reverse(colours), fc.Select(c => Convert.ToDouble(c.Interior.Color)));
        // StopIfTrue on all six means Excel applies only the first condition that matches.
        Assert.True(fc.All(c => c.StopIfTrue));

        // Over several cells each gets the next year (rows 6, 7, 8 of mm50Data); a merged area is one cell.
        ws.Range["E6:F6"].Merge();
        xOn(ws, "C6:F6", ribbon.ga健診データ, "健診受診日");
        // C6, D6 and the merged E6 get rows 6, 7 and 8. F6 belongs to the merged area, so no row 9
        // is written.
        Assert.Equal(new[] { 6, 7, 8 }.Select(n => $"=IF(HLOOKUP(\"実施年月日\", mm50Data, {n},FALSE)=\"\", \"\", HLOOKUP(\"実施年月日\", mm50Data, {n},FALSE))"), new[] { "C6", "D6", "E6" }.Select(f));
        // The date item also sets the yyyy/m/d number format.
        Assert.Equal("yyyy/m/d", ws.Range["D6"].NumberFormat);
        // The date item adds no format conditions.
        Assert.Equal(0, ws.Range["C6"].FormatConditions.Count);
        xOn(ws, "C7", ribbon.ga健診データ, "心電図所見１");
        // A text finding gets the & "" form and, as the next assertion shows, no conditions.
        Assert.Equal("=HLOOKUP(\"心電図所見１\", mm50Data, 2,FALSE) & \"\"", f("C7"));
        Assert.Equal(0, ws.Range["C7"].FormatConditions.Count);

        // Galleries are fetched by name. The item text names the output for code 1 and code 2,
        // where （空白） stands for an empty string.
        xOn(ws, "C8", ribbon.FindControl<RibbonGallery>("血糖"), "薬／（空白）");
        xOn(ws, "C9", ribbon.FindControl<RibbonGallery>("腎不全"), "既往／無し");
        // Code 1 gives 薬, code 2 gives an empty string, and any other value also gives an empty
        // string.
        Assert.Equal("=if(HLOOKUP(\"服薬２_血糖\", mm50Data, 2,FALSE) = 1, \"薬\", if(HLOOKUP(\"服薬２_血糖\", mm50Data, 2,FALSE) = 2, \"\", \"\"))", f("C8"));
        Assert.Equal("=if(HLOOKUP(\"既往歴３_腎不全\", mm50Data, 2,FALSE) = 1, \"既往\", if(HLOOKUP(\"既往歴３_腎不全\", mm50Data, 2,FALSE) = 2, \"無し\", \"\"))", f("C9"));

        // btClear on C5:C6 empties both formulas and removes C5's conditions.
        xOn(ws, "C5:C6", ribbon.btClear);
        Assert.Equal(new[] { "", "" }, new[] { "C5", "C6" }.Select(f));
        Assert.Equal(0, ws.Range["C5"].FormatConditions.Count);
        // C7 lies outside the selection and keeps its formula.
        Assert.Equal("=HLOOKUP(\"心電図所見１\", mm50Data, 2,FALSE) & \"\"", f("C7"));
    }

    [Fact]
    public void XpsOutputExportsTheActiveSheetIntoTheGroupsFolder() {
        xBehindLicence();
        // The export folder follows the active group, so group 1 is made active first.
        mmGlobals.mmActive団体 = 団体一覧.get団体(1);
        var ws = (Excel.Worksheet)xBook().Worksheets["帳票"];
        // A value unique to this run, so a file left by an earlier run cannot satisfy the check.
        ws.Range["B2"].Value2 = "XPS" + DateTime.Now.Ticks;
        string xps = 団体一覧.get団体(1).出力先フォルダ + @"\エクセル帳票\エクセルアドイン.xps";
        // The export shows no message.
        Assert.Empty(xClick(ribbon.btPDFOutput));
        // The file is read as lines, and one line must be the cell address, a tab, then the value.
        Assert.Contains("B2\t" + ws.Range["B2"].Value2, File.ReadAllLines(xps));
    }

    [Fact]
    public void SaveWritesATemplateInTheTemplateFolderAndOpenReopensIt() {
        xBehindLicence();
        var wb = xBook();
        // The file is deleted first, so the existence check below proves that this save wrote it.
        string file = mmGlobals.templateFolderPath() + @"\AddinTests保存.xltx";
        File.Delete(file);
        // The file dialogs start in the template folder; the user types the file name there.
        Assert.Empty(xClick(ribbon.btSave, null, "AddinTests保存.xltx"));
        // The workbook now carries the Open XML template format.
        Assert.Equal(Excel.XlFileFormat.xlOpenXMLTemplate, wb.FileFormat);
        Assert.True(File.Exists(file));
        // Closing first means the later lookup finds the workbook that btOpen opened.
        wb.Close();
        // The same name typed into the open dialog reopens the file, and the result becomes the
        // active workbook.
        Assert.Empty(xClick(ribbon.btOpen, null, "AddinTests保存.xltx"));
        var opened = app.ActiveWorkbook;
        Assert.Equal("AddinTests保存.xltx", opened.Name);
        ((Excel.Worksheet)opened.Worksheets["帳票"]).Range["A1"].Value2 = "上書き";
        // No answers are queued, so a file dialog here would be cancelled and nothing written. The
        // check below therefore proves that this save overwrote the file without asking.
        Assert.Empty(xClick(ribbon.btSave));
        // Workbooks.Add with a template path creates a new workbook from the saved file, so A1
        // shows what was stored.
        Assert.Equal("上書き", ((Excel.Worksheet)app.Workbooks.Add(file).Worksheets["帳票"]).Range["A1"].Value2);
    }

    [Fact]
    public void FixReferenceRewritesAnOtherBooksDataSheetAfterYes() {
        xBehindLicence();
        // group1 is shown for this test before its button is clicked.
        ribbon.group1.Visible = true;
        var ws = (Excel.Worksheet)xBook().Worksheets["帳票"];
        // B2 refers to another book's データ sheet; B3 is the same formula without the book part and
        // serves as the expected result.
        ws.Range["B2"].Formula = "=HLOOKUP(\"腹囲\", [健診結果.xltx]データ!$A$1:$Z$10, 2,FALSE)";
        ws.Range["B3"].Formula = "=HLOOKUP(\"腹囲\", データ!$A$1:$Z$10, 2,FALSE)";
        // Answering No: exactly one confirmation text shows the formula before and after, and B2
        // keeps its other-book reference.
        var m = Assert.Single(xClick(xSelect(ws, "B2").bt参照式を修正, null, DialogResult.No));
        Assert.Equal("参照式を変更します。\n\n変更前：=HLOOKUP(\"腹囲\", [健診結果.xltx]データ!$A$1:$Z$10, 2,FALSE)\n変更後：=HLOOKUP(\"腹囲\", データ!$A$1:$Z$10, 2,FALSE)\n\nよろしいですか？", m);
        Assert.Contains("[健診結果.xltx]", (string)ws.Range["B2"].Formula);
        // Answering Yes rewrites B2 to the same formula as B3.
        Assert.Single(xClick(ribbon.bt参照式を修正, null, DialogResult.Yes));
        Assert.Equal(ws.Range["B3"].Formula, ws.Range["B2"].Formula);
        // A formula with no other-book reference produces no message at all.
        Assert.Empty(xClick(xSelect(ws, "B3").bt参照式を修正));
    }

    [Fact]
    public void InfoShowsBitnessAndVersionAndHelpSaysWhenItsFileIsMissing() {
        // Bitness is IntPtr.Size times 8, so an 8-byte pointer gives 64.
        Assert.Equal(new[] { $"マルチマーカー エクセルアドイン（{IntPtr.Size * 8}ビット版）\n\n5.0.0.0" }, xClick(ribbon.btInfo));
        // A 64-bit process reads the key under Wow6432Node; a 32-bit process reads it directly
        // under SOFTWARE.
        string key = IntPtr.Size == 8 ? @"SOFTWARE\Wow6432Node\株式会社サンプル\mm80" : @"SOFTWARE\株式会社サンプル\mm80";
        // Nothing is created under dir, so the help file is missing and the message names the full
        // path built from installPath.
        string dir = Path.Combine(Path.GetTempPath(), "AddinTests");
        using (var k = Registry.LocalMachine.CreateSubKey(key)) {
            // The old value is kept and restored in finally, or the value is deleted when there
            // was none, so the registry ends as it started.
            object old = k.GetValue("installPath");
            k.SetValue("installPath", dir);
            try {
                Assert.Equal(new[] { $"ヘルプファイルが見つかりません。\n\n{dir}\\app\\ヘルプ\\エクセルアドイン.pdf" }, xClick(ribbon.btHelp));
            } finally {
                if (old == null) { k.DeleteValue("installPath"); } else { k.SetValue("installPath", old); }
            }
        }
    }

    [Fact]
    public void ColourChangeRecoloursTheJudgementConditionsOfEveryReportSheet() {
        xBehindLicence();
        var wb = xBook();
        var ws = (Excel.Worksheet)wb.Worksheets["帳票"];
        // A second report sheet and a sheet without 帳票 in its name both get the same judgement
        // item.
        var ws2 = (Excel.Worksheet)wb.Worksheets.Add(After: ws);
        ws2.Name = "帳票2";
        var memo = (Excel.Worksheet)wb.Worksheets.Add(After: ws2);
        memo.Name = "メモ";
        xOn(ws, "B2:C2", ribbon.ga健診データ, "腹囲");
        xOn(ws2, "B2", ribbon.ga健診データ, "ＢＭＩ");
        xOn(memo, "B2", ribbon.ga健診データ, "ＢＭＩ");
        // A user condition with fill 1 on a cell with no judgement item.
        ws2.Range["B3"].FormatConditions.Add(Excel.XlFormatConditionType.xlExpression, Type.Missing, "=B2>0").Interior.Color = 1.0;
        var 設定 = (Excel.Worksheet)wb.Worksheets["設定"];
        // 設定 row 1 is given new colours 40 to 45 before recolouring.
        for (int i = 0; i < 6; i++) {
            設定.Cells[1, i + 1].Interior.Color = 40.0 + i;
        }
        // The recolouring is called directly, without the ribbon.
        new mm50EngExcelReportDesing().doChange全シート判定色(wb);
        Func<Excel.Worksheet, string, IEnumerable<double>> c = (s, a) => s.Range[a].FormatConditions.Cast<Excel.FormatCondition>().Select(x => Convert.ToDouble(x.Interior.Color));
        // The conditions test 9 down to 4, so their colours read 45 down to 40.
        var now = new[] { 45.0, 44, 43, 42, 41, 40 };
        Assert.Equal(now, c(ws, "B2"));
        Assert.Equal(now, c(ws, "C2"));
        Assert.Equal(now, c(ws2, "B2"));
        // A condition that is not a judgement condition keeps its colour.
        Assert.Equal(new[] { 1.0 }, c(ws2, "B3"));
        // メモ has no 帳票 in its name and keeps the colours it was given when the item was placed.
        Assert.Equal(Enumerable.Reverse(colours), c(memo, "B2"));
    }

    [Fact]
    public void ColumnInfoOfTheCommonViewAndA1Addresses() {
        Db.Start();
        // Column information for group 1's common view, indexed by column name.
        var cols = new Norrevo.Multimarker.mm50Colums.mm列情報一覧(団体一覧.get団体(1)).列情報.列一覧_共通ビュー;
        // 腹囲 is numeric and has a judgement column named with the _判定値 suffix.
        Assert.Equal("腹囲_判定値", cols["腹囲"].列名_判定値);
        Assert.True(cols["腹囲"].is判定値付き);
        Assert.False(cols["腹囲"].isText());
        // 心電図所見１ is text, and its judgement column name is empty.
        Assert.Equal("", cols["心電図所見１"].列名_判定値);
        Assert.True(cols["心電図所見１"].isText());
        // GetCellAddressA1Style takes the row, then the column. Column 26 is Z, 27 is AA, 52 is
        // AZ, 702 (26×26+26) is ZZ and 703 is AAA.
        Assert.Equal(new[] { "A1", "Z2", "AA3", "AZ4", "ZZ5", "AAA6" },
            new[] { 1, 26, 27, 52, 702, 703 }.Select((col, i) => Norrevo.Multimarker.mmExcelUtils.mmUtils.GetCellAddressA1Style(i + 1, col)));
    }

    void xBehindLicence() {
        // Db.Start runs its setup only once per process. The enabling applies to this test's
        // ribbon only.
        Db.Start();
        foreach (var c in ribbon.groupReport.Items) {
            c.Enabled = true;
        }
    }

    /// <summary>A workbook as the add-in needs it; the 設定 row 1 holds the colours of levels 4..9.</summary>
    Excel.Workbook xBook() {
        // The first sheet of the new book becomes 帳票, and データ and 設定 are added after it in that
        // order.
        var wb = app.Workbooks.Add();
        var ws = (Excel.Worksheet)wb.Worksheets[1];
        ws.Name = "帳票";
        ((Excel.Worksheet)wb.Worksheets.Add(After: ws)).Name = "データ";
        var 設定 = (Excel.Worksheet)wb.Worksheets.Add(After: wb.Worksheets["データ"]);
        設定.Name = "設定";
        for (int i = 0; i < 6; i++) {
            設定.Cells[1, i + 1].Interior.Color = colours[i];
        }
        // mm50Data is データ!A1:Z10. HLOOKUP matches headers in row 1, row 2 is the current checkup,
        // and rows 6 onward are used for earlier years.
        wb.Names.Add("mm50Data", "=データ!$A$1:$Z$10");
        // mm50Color covers the six colour cells; mm50Version is a single cell.
        wb.Names.Add("mm50Color", "=設定!$A$1:$F$1");
        wb.Names.Add("mm50Version", "=設定!$A$3");
        // Activating 帳票 makes it the sheet that selections and the export act on.
        ws.Activate();
        return wb;
    }

    /// <summary>
    /// Selects the cells and returns the ribbon, so a click can be chained in one expression.
    /// </summary>
    Ribbon1 xSelect(Excel.Worksheet ws, string cells) {
        ws.Range[cells].Select();
        return ribbon;
    }

    /// <summary>Selects the cells and clicks, and no message may come.</summary>
    static void xOn(Excel.Worksheet ws, string cells, RibbonClickableControl c, string item = null) {
        ws.Range[cells].Select();
        Assert.Empty(xClick(c, item));
    }

    /// <summary>
    /// Clicks while a timer answers each dialog in turn: a message box with the next DialogResult (OK when
    /// none is left), a file dialog with the next file name (Cancel when none). Returns the message texts.
    /// </summary>
    static List<string> xClick(RibbonClickableControl c, string item = null, params object[] answers) {
        var shown = new List<string>();
        var q = new Queue<object>(answers);
        // Holds the forms already answered. A form can still be open and visible on the next tick,
        // and answering it twice would use up another queued answer.
        var done = new HashSet<Form>();
        // A WinForms timer ticks on the UI thread's message loop, which a modal dialog keeps
        // pumping while PerformClick waits inside it.
        var t = new Timer { Interval = 50 };
        t.Tick += (s, e) => {
            // ToArray takes a snapshot, because setting DialogResult closes forms and changes
            // OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) {
                if (!f.Visible || !done.Add(f)) {
                    continue;
                }
                // Dialogs are recognised by type name, and the text is read from a non-public
                // field.
                if (f.GetType().Name == "MessageBoxForm") {
                    shown.Add((string)xField(f, f.GetType(), "msgbox_text"));
                    // Message boxes and file dialogs share one queue, so answers must be listed in
                    // the order the dialogs appear.
                    f.DialogResult = q.Count > 0 ? (DialogResult)q.Dequeue() : DialogResult.OK;
                } else if (f.GetType().Name == "DialogForm") {
                    // owner is the FileDialog behind this form; its combo box and button are
                    // driven as a user would.
                    var fd = xField(f, f.GetType(), "owner");
                    if (q.Count == 0) {
                        f.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    ((Control)xField(fd, typeof(FileDialog), "fileNameComboBox")).Text = (string)q.Dequeue();
                    ((Button)xField(fd, typeof(FileDialog), "openSaveButton")).PerformClick();
                }
            }
        };
        t.Start();
        try {
            // A gallery is clicked with an item, and the click must report true.
            Assert.True(item == null ? c.PerformClick() : ((RibbonGallery)c).PerformClick(item));
        } finally {
            // The timer is disposed even when the click throws, so it cannot answer dialogs of a
            // later click.
            t.Dispose();
        }
        return shown;
    }

    static object xField(object o, Type t, string name) {
        // Non-public fields are looked up on t rather than on o's own type. Reflection does not
        // return a base type's private fields, as with FileDialog here.
        return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }
}
