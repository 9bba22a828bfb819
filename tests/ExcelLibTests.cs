/*
 * Exercises the Excel report library directly, without the ribbon. It covers filling a template's
 * mm50Data area from checkup rows, naming per-person output files, reading the Excel version from
 * the registry, and workbook helpers. Template saves a one-sheet book as xltx under the temp
 * folder and reopens it, and the data tests insert their own checkups through Db before filling.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using mm50simple;
using Norrevo.Multimarker.ExcelLib;
using Xunit;
using E = Norrevo.Multimarker.ExcelLib.mmExcelReportNames.mmOutputFileName_e;

public class ExcelLibTests {

    /// <summary>A template made and saved through the Excel stand-in, reopened as the plugin opens it.</summary>
    static Workbook Template(Application app) {
        // A random file name, so templates of different tests cannot collide.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xltx");
        var wb = app.Workbooks.Add(Type.Missing);
        wb.Worksheets[1].Name = "データ";
        wb.Names.Add("mm50Data", "=データ!$B$2:$C$3");
        wb.SaveAs(path, XlFileFormat.xlOpenXMLTemplate);
        wb.Close(false);
        return app.Workbooks.Open(Filename: path);
    }

    [Fact]
    public void FillsTheDataAreaWithTheCheckupAndThePersonsPastCheckups() {
        var dn = Db.Start();
        // Seven checkups of one person, 2010 to 2016, numbered 9400 to 9406.
        for (int i = 0; i < 7; i++) Db.Checkup(9400 + i, "ケイネン", "1970-04-01", $"201{i}-05-01", kanji: "経年" + i);
        // Another person with the same birth date but different kana, whose checkup must not
        // appear among the earlier years.
        Db.Checkup(9410, "ベツジン", "1970-04-01", "2015-05-01");
        var app = new Application();
        var wb = Template(app);
        // Fills the area for 9405, the 2015 checkup.
        mmExcelReport.doUpdateDataNamedArea(wb, "mm50Data", dn, 9405);

        Range area = wb.Names.Item("mm50Data", Type.Missing, Type.Missing).RefersToRange;
        // After the fill, the name still starts at B2.
        Assert.Equal(2, area.Row);
        Assert.Equal(2, area.Column);
        int col = 0;
        // Finds the column whose row-1 header is 個人_名前漢字.
        for (int c = 1; c <= area.Columns.Count; c++) if ((string)area.Cells[1, c].Value2 == "個人_名前漢字") col = c;
        Assert.NotEqual(0, col);
        // Row 2 holds the chosen checkup.
        Assert.Equal("経年5", area.Cells[2, col].Value2);
        // Rows 6 to 10 hold the five checkups up to and including the chosen one, oldest first.
        // For 9405 these are 2011 to 2015, so 2010 is left out.
        Assert.Equal(new[] { "経年1", "経年2", "経年3", "経年4", "経年5" }, new[] { 6, 7, 8, 9, 10 }.Select(r => (string)area.Cells[r, col].Value2));
        // Row 3 stays empty.
        Assert.Null(area.Cells[3, col].Value2);
        // Sex code 1 appears as 男 in the text column.
        Assert.Equal("男", Value(area, "個人_性別_テキスト", 2));
        // An item with no value in the inserted row reads as null.
        Assert.Null(Value(area, "ＡＳＴ", 2));

        // For 9401 only 2010 and 2011 exist up to then: row 6 is 経年0, row 7 is 経年1, and row 8 is
        // empty, so rows left from the previous fill are cleared.
        mmExcelReport.doUpdateDataNamedArea(wb, "mm50Data", dn, 9401);
        Assert.Equal("経年0", area.Cells[6, col].Value2);
        Assert.Null(area.Cells[8, col].Value2);
        // An unknown checkup number throws.
        Assert.Throws<ApplicationException>(() => mmExcelReport.doUpdateDataNamedArea(wb, "mm50Data", dn, -1));
        app.Quit();
    }

    static object Value(Range area, string name, int row) {
        // Returns the cell under the given header, or throws with the header name.
        for (int c = 1; c <= area.Columns.Count; c++) if ((string)area.Cells[1, c].Value2 == name) return area.Cells[row, c].Value2;
        throw new Exception(name);
    }

    [Fact]
    public void PerPersonFileNames() {
        var dn = Db.Start();
        // The kana contains a slash, which the kana form turns into an underscore.
        Db.Checkup(9420, "ケンシン/タロウ", "1970-04-01", "2020-05-01", kanji: "健診太郎");
        Assert.Equal("004", mm個票ファイル名.getファイル名(dn, 9420, E.mm連番, 4));
        Assert.Equal("004_9420", mm個票ファイル名.getファイル名(dn, 9420, E.mm連番_健診データ番号, 4));
        Assert.Equal("004_健診太郎", mm個票ファイル名.getファイル名(dn, 9420, E.mm連番_氏名漢字, 4));
        // The optional last argument adds a _1 suffix.
        Assert.Equal("004_健診太郎_1", mm個票ファイル名.getファイル名(dn, 9420, E.mm連番_氏名漢字, 4, 1));
        // The serial is zero-padded to three digits: 12 becomes 012.
        Assert.Equal("012_ケンシン_タロウ", mm個票ファイル名.getファイル名(dn, 9420, E.mm連番_氏名カナ, 12));
        // 受診券整理番号 is not set in the inserted row, so only the serial and the underscore remain.
        Assert.Equal("001_", mm個票ファイル名.getファイル名(dn, 9420, E.mm連番_受診券整理番号, 1));
        Assert.Equal(E.mm連番_氏名漢字, mmExcelReportNames.mmOutputFileNameInfos[2].mmType);
        Assert.All(mmExcelReportNames.mmOutputFileNameInfos, x => Assert.StartsWith("001", x.titleSample));
    }

    [Fact]
    public void ExcelVersionFromTheRegistry() {
        // Without the Excel.Application key, the reader throws the not-installed message.
        Registry.ClassesRoot.DeleteSubKeyTree(@"Excel.Application", false);
        Assert.Equal("エクセルがインストールされていません。", Assert.Throws<ApplicationException>(() => mmExcelVersionInfo.getVersionFromRegistory()).Message);
        try {
            // CurVer ending in .15 leads to Office 15.0, and the service pack is read from its
            // Excel key.
            using (var k = Registry.ClassesRoot.CreateSubKey(@"Excel.Application\CurVer")) k.SetValue("", "Excel.Application.15");
            using (var k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Office\15.0\Excel")) k.SetValue("ServicePack", 1);
            var v = mmExcelVersionInfo.getVersionFromRegistory();
            // Version 15 is reported as product 2013.
            Assert.Equal(2013, v.ExcelProductNumber);
            Assert.Equal(1, v.ExcelServicePackNumber);
        } finally {
            Registry.ClassesRoot.DeleteSubKeyTree(@"Excel.Application", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Office\15.0", false);
        }
    }

    [Fact]
    public void SheetsNamesMergedCellsAndTheAddinSwitch() {
        var app = new Application();
        var wb = Template(app);
        // ExistWorkSheet and ExistName check sheets and names of the given book.
        Assert.True(Util.ExistWorkSheet(wb, "データ"));
        Assert.False(Util.ExistWorkSheet(wb, "設定"));
        Assert.True(Util.ExistName(wb, "mm50Data"));
        Assert.False(Util.ExistName(wb, "mm50Color"));
        Worksheet ws = wb.Worksheets["データ"];
        ws.Range["E1:F2"].Merge();
        // E1:F2 is merged, so D1:G2 gives D1, the merged area once, G1, D2 and G2: five cells
        // instead of eight.
        Assert.Equal(5, ExcelUtils.getCellsWithMergeCells(ws.Range["D1:G2"]).Count);
        Assert.Single(ExcelUtils.getCellsWithMergeCells(ws.Range["E1:F2"]));
        app.Quit();

        // Enabling writes LoadBehavior 3 under the current user's Excel Addins key for this
        // add-in.
        Util.doEnableAddin(true);
        using (var k = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\ExcelAddIn2007mm50Report"))
            Assert.Equal(3, k.GetValue("LoadBehavior"));
    }
}
