/*
 * Checks the shared database library against the group 1 row that Db.Start registers. It covers
 * startup folders, connection handling, SQL helpers and converters, group settings and colours,
 * personal identification, logs, and registering and releasing health-guidance targets. Checks
 * that change process-wide statics, such as the server name, run inside Db.InFreshDomain so that
 * later tests still see the started state. EnvironmentTests writes small shell scripts where the
 * external programs are expected and reads back the arguments they recorded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using mm50simple;
using mm50simple.拡張;
using mm50simpleHg;
using Norrevo.Multimarker.Utils.Logging;
using Xunit;

public class LibraryTests {

    [Fact]
    public void StartUpCreatesTheFoldersAndATrialStartUnlocks() {
        Db.Start();
        // The output folder ends in マルチマーカー８ and exists after startup, with 設定 directly under it.
        Assert.EndsWith("マルチマーカー８", 実行環境.フォルダ.出力先フォルダ);
        Assert.True(Directory.Exists(実行環境.フォルダ.出力先フォルダ));
        Assert.Equal(実行環境.フォルダ.出力先フォルダ + "\\設定", 実行環境.フォルダ.設定フォルダ);
        Assert.True(Directory.Exists(実行環境.フォルダ.設定フォルダ));
        // In a fresh domain, doInitUsb alone is expected to start the library far enough to reach
        // the group table.
        Db.InFreshDomain(() => {
            Program.doInitUsb();
            Assert.True(mm40Database.ExistTable("mm40_団体"));
        });
    }

    [Fact]
    public void AStoppedServerGivesTheConnectionMessage() {
        Db.InFreshDomain(() => {
            // An address where no server answers: startup throws the connection message, doCheck
            // throws its own message, and isConnect stays false.
            mm50remote.ServerName = "127.0.0.9";
            var e = Assert.Throws<Exception>(() => Program.doInitForTest());
            Assert.StartsWith("データベースの接続でエラーが起きました。", e.Message);
            var c = Assert.Throws<ApplicationException>(() => mm50remote.doCheck());
            Assert.StartsWith("マルチマーカーデータベースに接続できませんでした。", c.Message);
            Assert.False(mm50remote.isConnect);
        });
    }

    [Fact]
    public void RemoteServerNameAndWindowsAuthentication() {
        Db.Start();
        Db.InFreshDomain(() => {
            Program.doInitForTest();
            mm50remote.ServerName = "127.0.0.1";
            mm50remote.doCheck();
            Assert.True(mm50remote.isConnect);
            // With withWindows認証 set, the query throws NotImplementedException with this message.
            mm50remote.withWindows認証 = true;
            var e = Assert.Throws<NotImplementedException>(() => mm40Database.doSqlQuery("select 1"));
            Assert.Equal("データベースとの接続でWindows認証は使いません。", e.Message);
            // Once the server name is localhost, a query succeeds although withWindows認証 is still
            // true.
            mm50remote.ServerName = "localhost";
            Assert.Equal(1, mm40Database.sqlCInt(mm40Database.doSqlQueryValue("select 1")));
        });
    }

    [Fact]
    public void DatabaseAccess() {
        Db.Start();
        Assert.True(mm40Database.ExistTable("mm40_団体"));
        Assert.True(mm40Database.ExistTable("mm50_団体_v"));
        Assert.False(mm40Database.ExistTable("no_such_table"));
        Assert.False(mm40Database.ExistProcedure("no_such_procedure"));
        // A query that finds no row returns DBNull.Value rather than null.
        Assert.Equal(DBNull.Value, mm40Database.doSqlQueryValue("select [団体_名称] from [mm40_団体] where [団体_ID] = -1"));
        // where 1 = 0 returns only the schema: no rows and three columns.
        var dt = mm40Database.doSqlQuery("select * from [mm40_d001_保健指導C] where 1 = 0");
        Assert.Equal(0, dt.Rows.Count);
        Assert.Equal(3, dt.Columns.Count);
        mm40Database.doSqlExec("delete from [mm40_d001_団体設定] where [key] like 'exec%'");
        // doSqlExec returns the affected rows of the whole batch, so two inserts give 2.
        Assert.Equal(2, mm40Database.doSqlExec("insert into [mm40_d001_団体設定] ([key]) values ('exec1'); insert into [mm40_d001_団体設定] ([key]) values ('exec2')"));
        Assert.Equal(2, mm40Database.doSqlExec("update [mm40_d001_団体設定] set [value] = 1 where [key] like 'exec%'"));
        // Server errors come through as SqlException, with the table name in the message.
        var bad = Assert.Throws<SqlException>(() => mm40Database.doSqlExec("select * from no_such_table"));
        Assert.Contains("no_such_table", bad.Message);
        // The caller opens the connection and disposes of it.
        using (var conn = mm40Database.zzzSqlConnection()) {
            conn.Open();
            Assert.Equal(ConnectionState.Open, conn.State);
        }
        // DBNull becomes 0 or an empty string, a long 5 becomes int 5, and unparsable text becomes
        // 0.
        Assert.Equal(0, mm40Database.sqlCInt(DBNull.Value));
        Assert.Equal(5, mm40Database.sqlCInt(5L));
        Assert.Equal(0L, mm40Database.sqlCLong("abc"));
        Assert.Equal("", mm40Database.sqlCString(DBNull.Value));
    }

    [Fact]
    public void Groups() {
        var dn = Db.Start();
        Assert.Equal("テスト団体", dn.名称);
        Assert.Equal("06123456", dn.保険者番号);
        Assert.Equal("1234567890", dn.保健指導機関番号);
        // RowsExtension.Cast gives typed rows, because DataRowCollection is not generic.
        Assert.Contains(団体一覧.get団体一覧().Rows.Cast(), r => (int)r["団体_ID"] == 1);
        Assert.Contains(団体一覧.mm40Get団体一覧().Rows.Cast(), r => (int)r["団体_ID"] == 1);
        Assert.Equal("説明", 団体一覧.mm40Get団体(1).説明);
        // An unknown id throws a plain Exception, from both lookups.
        Assert.Equal("団体が登録されていません。", Assert.Throws<Exception>(() => 団体一覧.get団体(-5)).Message);
        Assert.Equal("団体が登録されていません。", Assert.Throws<Exception>(() => 団体一覧.mm40Get団体(-5)).Message);
        Assert.True(団体一覧.mm60Exist());
        Assert.Equal("mm40_d001_共通_v", dn.Tables.sql共通);
        Assert.Equal("mm40_d001_健診", dn.Tables.sql健診データ);
        Assert.Equal("mm40_d001_判定結果", dn.Tables.sql判定結果);
        Assert.Equal("mm40_d001_保健指導連携", dn.Tables.sql保健指導連携データ);
        Assert.Equal("mm40_d001_栞A", dn.Tables.sql栞);
        Assert.Equal("mm40_d001_保健指導C", dn.Tables保健指導.sql保健指導);
        Assert.Equal("mm40_d001_保健指導目標C", dn.Tables保健指導.sql保健指導目標());
        Assert.Equal("mm40_d001_保健指導初回分割C", dn.Tables保健指導.sql保健指導分割実施());
        Assert.Equal("mm40_d001_保健指導一覧_v", dn.Tables保健指導.sql保健指導一覧_v());
        Assert.Equal("mm60_d001_保健指導更新日時", dn.Tables保健指導.sql保健指導更新日時());
        // The group's output folder is its name under the common output folder.
        Assert.EndsWith("マルチマーカー８\\テスト団体", dn.出力先フォルダ);
    }

    [Fact]
    public void GroupSettingsAndJudgementColours() {
        var dn = Db.Start();
        var conf = mm団体設定.mmGet団体設定(dn);
        // A missing key reads as 0.
        Assert.Equal(0, conf.mmGetValue("no such key"));
        conf.mmSetValue("it's", 7);
        // Setting the same key twice updates the row: one row remains and it holds 8. The key
        // contains a quote, which the count query escapes as ''.
        conf.mmSetValue("it's", 8);
        Assert.Equal(8, conf.mmGetValue("it's"));
        Assert.Equal(1, mm40Database.sqlCInt(mm40Database.doSqlQueryValue("select count(*) from [mm40_d001_団体設定] where [key] = 'it''s'")));

        // Saves colour scheme 1; level 4 then reads (255,255,0).
        実行環境.色設定.doSave判定色(dn, 1);
        Assert.Equal(Color.FromArgb(255, 255, 0), 実行環境.色設定.mm40判定値色(4));
        conf.mmSetValue("判定色", 0);
        実行環境.色設定.doLoad判定色(dn);
        // After 判定色 is set to 0 and the colours are reloaded, level 4 reads (204,255,0). Levels 0
        // and 10 are also defined.
        Assert.Equal(Color.FromArgb(204, 255, 0), 実行環境.色設定.mm40判定値色(4));
        Assert.Equal(Color.FromArgb(255, 255, 255), 実行環境.色設定.mm40判定値色(0));
        Assert.Equal(Color.FromArgb(128, 0, 0), 実行環境.色設定.mm40判定値色(10));
        Assert.Equal(Color.FromArgb(254, 250, 240), 実行環境.色設定.rz20テーマ色(1));
        Assert.Equal(Color.LightGray, 実行環境.色設定.rz20テーマ色(6));
    }

    [Fact]
    public void PersonalIdentificationFindsTheSamePersonsCheckups() {
        var dn = Db.Start();
        Db.Checkup(9101, "ドウジン", "1970-04-01", "2020-05-01");
        Db.Checkup(9102, "ドウジン", "1970-04-01", "2021-05-01");
        Db.Checkup(9103, "ドウジン", "1971-04-01", "2021-05-01");
        // The ON clause joins the group's key columns from 個人_名前カナ+個人_生年月日 with and.
        Assert.Equal(" a.[個人_名前カナ] = b.[個人_名前カナ]  and  a.[個人_生年月日] = b.[個人_生年月日] ", mm個人識別.sqlOn個人識別キー(dn, "a", "b"));
        Assert.Equal("T.[個人_名前カナ], T.[個人_生年月日]", mm個人識別.sql列名(dn, "T"));
        // With an empty alias, the columns have no prefix.
        Assert.Equal("[個人_名前カナ], [個人_生年月日]", mm個人識別.sql列名(dn, ""));
        var where = mm個人識別.sqlWhere個人識別(dn, 9101);
        var ids = mm40Database.doSqlQuery("select [健診_健診データ番号] from [mm40_d001_健診] where " + where + " order by 1");
        // 9103 has a different birth date, so only 9101 and 9102 match 9101's key.
        Assert.Equal(new[] { 9101, 9102 }, ids.Rows.Cast().Select(r => (int)r[0]));
        var joined = mm40Database.doSqlQuery("select b.[健診_健診データ番号] from [mm40_d001_健診] a join [mm40_d001_健診] b on " + mm個人識別.sqlOn個人識別キー(dn, "a", "b") + " where a.[健診_健診データ番号] = 9103");
        // Joined on the key, 9103 matches only itself.
        Assert.Single(joined.Rows.Cast());
    }

    [Fact]
    public void GuidanceAndJudgementChecksAndIndexes() {
        var dn = Db.Start();
        Assert.True(団体拡張機能.is保健指導済み(dn));
        mm40Database.doSqlExec("delete from [mm40_d001_判定結果]");
        // Emptying the judgement table makes is判定済み false; one row makes it true again.
        Assert.False(団体拡張機能.is判定済み(dn));
        mm40Database.doSqlExec("insert into [mm40_d001_判定結果] ([判定結果_健診データ番号], [判定結果_列名]) values (9101, N'腹囲')");
        Assert.True(団体拡張機能.is判定済み(dn));
        mm40Database.doSqlExec("create index if not exists [ix_test_判定] on [mm40_d001_判定結果] ([判定結果_健診データ番号])");
        // ExistIndex looks up an index by name.
        Assert.True(mm50simple.拡張.mmDatabase.ExistIndex("ix_test_判定"));
        Assert.False(mm50simple.拡張.mmDatabase.ExistIndex("ix_none"));
    }

    [Fact]
    public void Logs() {
        var dn = Db.Start();
        // The null 機能名称 is stored as an empty string, and the quotes in the texts are stored as
        // given.
        mm50Database拡張機能.doSaveLog("it's a log", "info", null, "o'k");
        var row = mm40Database.doSqlQuery("select * from [mm50_ログ] order by [id] desc").Rows[0];
        Assert.Equal("it's a log", row["ログ"]);
        Assert.Equal("info", row["種別"]);
        Assert.Equal("", row["機能名称"]);
        Assert.Equal("o'k", row["その他"]);
        Assert.IsType<DateTime>(row["更新日時"]);

        // 内容 of 150 characters is cut to 100, and 補足 of 450 characters is cut to 400.
        mm50Log.doSave(dn, "種別A", new string('x', 150));
        mm50Log.doSave(dn, "種別B", "内容", new string('y', 450), 3, "err");
        mm50Log.doSave(dn, "種別C", null);
        // Rows are read newest first by id, so C, B, A sit at indexes 0, 1, 2.
        var logs = mm40Database.doSqlQuery("select * from [mm50_ログ記録A] order by [id] desc");
        Assert.Equal("種別C", logs.Rows[0]["種別"]);
        Assert.Equal(DBNull.Value, logs.Rows[0]["内容"]);
        var b = logs.Rows[1];
        var a = logs.Rows[2];
        // Besides the cut text, the group number is filled in from dn, and the unset columns are
        // DBNull.
        Assert.Equal(100, ((string)a["内容"]).Length);
        Assert.Equal(DBNull.Value, a["補足"]);
        Assert.Equal(DBNull.Value, a["error"]);
        Assert.Equal(1, a["団体番号"]);
        Assert.Equal(400, ((string)b["補足"]).Length);
        Assert.Equal(3, b["status"]);
        Assert.Equal("err", b["error"]);
        Assert.False(string.IsNullOrEmpty((string)b["ユーザー"]));
        Assert.IsType<DateTime>(b["更新日時"]);
    }

    [Fact]
    public void HealthGuidanceRegistrationUpdateAndRelease() {
        var dn = Db.Start();
        Db.Checkup(9201, "シドウイチ", "1960-01-02", "2021-06-01", step4: 1, candidate: 1);
        Db.Checkup(9202, "シドウニ", "1961-01-02", "2021-06-01", step4: 2);
        Db.Checkup(9203, "シドウサン", "1962-01-02", "2021-06-01", step4: 3);
        foreach (var id in new[] { 9201, 9202, 9203 }) {
            var ho = mmUtils.get保健指導ID(dn, id);
            if (ho != 0) mm対象者登録.do解除(dn, new List<int> { ho });
        }
        // Guidance left by an earlier run was released above. With -1, 9299 has no checkup, so
        // only two are registered.
        Assert.Equal(2, mm対象者登録.do登録(dn, new List<int> { 9201, 9202, 9299 }, -1));
        // 9201 is already registered, so only 9203 counts, registered with division 4.
        Assert.Equal(1, mm対象者登録.do登録(dn, new List<int> { 9203, 9201 }, 4));
        int ho1 = mmUtils.get保健指導ID(dn, 9201), ho2 = mmUtils.get保健指導ID(dn, 9202), ho3 = mmUtils.get保健指導ID(dn, 9203);
        Assert.Equal(9201, mmUtils.get健診ID(dn, ho1));
        Assert.Equal(0, mmUtils.get健診ID(dn, -1));
        // 9201, registered with -1 and inserted with candidate 1, gets 動機付け支援相当; 9202 gets a title
        // starting with 動.
        Assert.Equal("動機付け支援相当", mm保健指導情報.mmGet保健指導区分(dn, ho1).タイトル);
        Assert.Equal("動", mm保健指導情報.mmGet保健指導区分(dn, ho2).タイトル頭文字);
        Assert.Equal(4, mm保健指導情報.mmGet保健指導区分(dn, ho3).区分コード);
        // An unknown guidance id gives （未設定）.
        Assert.Equal("（未設定）", mm保健指導情報.mmGet保健指導区分(dn, -1).タイトル);

        using (var conn = mm40Database.zzzSqlConnection()) {
            // The update command comes without a connection; the caller supplies one. Setting -1
            // on ho3 then reads back as code 11.
            var com = mm対象者登録.SqlCommandUpdate指導区分(dn, ho3, -1);
            com.Connection = conn;
            conn.Open();
            Assert.Equal(1, com.ExecuteNonQuery());
        }
        Assert.Equal(11, mm保健指導情報.mmGet保健指導区分(dn, ho3).区分コード);

        // A detail row, a goal under it and an early-end row are added for ho1, so the release
        // must remove dependent rows too.
        mm40Database.doSqlExec($"insert into [mm40_d001_保健指導明細C] ([保健指導ID]) values ({ho1})");
        var meisai = mm40Database.sqlCInt(mm40Database.doSqlQueryValue($"select max([ID]) from [mm40_d001_保健指導明細C] where [保健指導ID] = {ho1}"));
        mm40Database.doSqlExec($"insert into [mm40_d001_保健指導目標C] ([保健指導明細ID]) values ({meisai}); insert into [mm40_d001_保健指導途中終了] ([保健指導ID]) values ({ho1})");
        // Release returns 2 for the two ids and removes the goal and the early-end rows along with
        // them.
        Assert.Equal(2, mm対象者登録.do解除(dn, new List<int> { ho1, ho2 }));
        Assert.Equal(0, mmUtils.get保健指導ID(dn, 9201));
        Assert.Equal(0, mm40Database.sqlCInt(mm40Database.doSqlQueryValue($"select count(*) from [mm40_d001_保健指導目標C] where [保健指導明細ID] = {meisai}")));
        Assert.Equal(0, mm40Database.sqlCInt(mm40Database.doSqlQueryValue($"select count(*) from [mm40_d001_保健指導途中終了] where [保健指導ID] = {ho1}")));
        // ho3 was not released and keeps its registration.
        Assert.Equal(ho3, mmUtils.get保健指導ID(dn, 9203));
    }

    [Fact]
    public void HealthGuidanceLookUpsAndConversions() {
        var dn = Db.Start();
        Db.Checkup(9301, "カナ", "1980-01-02", "2021-07-08", step4: 2, kanji: "健診花子", sex: 2);
        Db.Checkup(9302, "カナ", "", "2021-07-08", step4: 7, kanji: "", sex: 0);
        // The name text is the name, sex, age 45 from the inserted 年度末年齢, and the birth date in
        // the 昭和 era (1980 is 昭和55).
        Assert.Equal("健診花子（女）45歳 昭和55/01/02生", mm個人情報.get氏名欄テキスト(dn, 9301));
        // With an empty kanji name the kana is shown; sex 0 and an empty birth date show ？.
        Assert.Equal("カナ（？）45歳 ？生", mm個人情報.get氏名欄テキスト(dn, 9302));
        Assert.Equal("", mm個人情報.get氏名欄テキスト(dn, -1));
        // step4 2 gives 動機づけ支援, and an unknown checkup gives 0.
        Assert.Equal(mm保健指導情報.mm判定コード_e.mm動機づけ支援, mm保健指導情報.get階層化判定コード(dn, 9301));
        Assert.Equal((mm保健指導情報.mm判定コード_e)0, mm保健指導情報.get階層化判定コード(dn, -1));
        Assert.Equal(new DateTime(2021, 7, 8), mmUtils.get健診受診日(dn, 9301));
        Assert.Equal(DateTime.MinValue, mmUtils.get健診受診日(dn, -1));

        // Unparsable text becomes MinValue, 0 or 0d. An empty string or DBNull becomes null for
        // the nullable forms.
        Assert.Equal(DateTime.MinValue, mm50simpleHg.mmDatabase.mmSqlConvert.sqlCDate("x"));
        Assert.Null(mm50simpleHg.mmDatabase.mmSqlConvert.sqlCInt_Nullable(DBNull.Value));
        Assert.Null(mm50simpleHg.mmDatabase.mmSqlConvert.sqlCDecimal_Nullable(""));
        Assert.Equal(0m, mm50simpleHg.mmDatabase.mmSqlConvert.sqlCDecimal_Nullable("abc"));
        Assert.Equal(0d, mm50simpleHg.mmDatabase.mmSqlConvert.sqlCDouble("abc"));
        // dbValue maps MinValue and null to DBNull and drops the time part of a date.
        Assert.Equal(DBNull.Value, mm50simpleHg.mmDatabase.mmDbValue.dbValue(DateTime.MinValue));
        Assert.Equal(new DateTime(2021, 1, 2), mm50simpleHg.mmDatabase.mmDbValue.dbValue(new DateTime(2021, 1, 2, 13, 0, 0)));
        Assert.Equal(DBNull.Value, mm50simpleHg.mmDatabase.mmDbValue.dbValue((int?)null));
    }
}

static class RowsExtension {
    /// <summary>
    /// Wraps the non-generic collection as IEnumerable&lt;DataRow&gt; so LINQ and xUnit collection
    /// asserts can be used.
    /// </summary>
    public static IEnumerable<DataRow> Cast(this DataRowCollection rows) {
        foreach (DataRow r in rows) yield return r;
    }
}

public class EnvironmentTests {
    /// <summary>
    /// The code reads installpath under this key to find the program folder.
    /// </summary>
    const string regMm40 = @"SOFTWARE\PRIRORIO\マルチマーカーパーソナル版4.0\licence";

    /// <summary>A small program at path that records its arguments into path + ".args", then stays a moment
    /// (the code waits for it to become idle, which fails on a program that has already exited).</summary>
    static void Recorder(string path) {
        // The script writes its arguments next to itself through $0, then sleeps so that it is
        // still running while the code waits for it.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "#!/bin/sh\necho \"$@\" > \"$0.args\"\nsleep 2\n");
        System.Diagnostics.Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
    }

    static string Args(string path) {
        // Polls up to 50 times at 100 ms, about 5 seconds, because the started program writes the
        // file in its own process.
        for (int i = 0; i < 50 && !File.Exists(path + ".args"); i++) System.Threading.Thread.Sleep(100);
        return File.ReadAllText(path + ".args").Trim();
    }

    [Fact]
    public void ExternalProgramsStartWithTheArgumentsTheCodeBuilds() {
        var dn = Db.Start();
        var dir = Path.Combine(Path.GetTempPath(), "mm40_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try {
            // installpath points to an empty folder, so nothing is found until mmp40.exe exists.
            // Only its presence matters, since its content is empty.
            using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(regMm40)) k.SetValue("installpath", dir);
            Assert.False(実行環境.ExistMm40());
            Assert.Equal("", 実行環境.getMm40ExePath());
            // An empty file is enough for the program to count as present.
            File.WriteAllText(Path.Combine(dir, "mmp40.exe"), "");
            Assert.True(実行環境.ExistMm40());
            Assert.Equal(dir + "\\mmp40.exe", 実行環境.getMm40ExePath());

            // A missing search program is reported with the full path that was expected.
            var e = Assert.Throws<ApplicationException>(() => 実行環境.ExecApp.doExec("検索", dn));
            Assert.Equal($"検索ソフトが見つかりません。（{dir}\\opt検索\\optSearch.exe）", e.Message);
            Recorder(Path.Combine(dir, "opt検索", "optSearch.exe"));
            Recorder(Path.Combine(dir, "optそのまま", "optSmmsk.exe"));
            Recorder(Path.Combine(dir, "opt個人詳細", "opt40detail.exe"));
            実行環境.ExecApp.doExec("検索", dn);
            実行環境.ExecApp.doExec("そのまま集計", dn);
            実行環境.ExecApp.doExec詳細(dn, 42);
            // Each program receives the arguments shown, built for group 1 and, for the detail,
            // checkup 42.
            Assert.Equal("1", Args(Path.Combine(dir, "opt検索", "optSearch.exe")));
            Assert.Equal("/S001", Args(Path.Combine(dir, "optそのまま", "optSmmsk.exe")));
            Assert.Equal("/s1 42", Args(Path.Combine(dir, "opt個人詳細", "opt40detail.exe")));
            // An unknown program kind throws with the kind's name.
            Assert.Equal("ソフト種別「不明」が間違っています。", Assert.Throws<ApplicationException>(() => 実行環境.ExecApp.doExec("不明", dn)).Message);

            // The detail screen is looked for in a VB6 folder under the running program's folder.
            // Its arguments are joined by slashes and end with localhost.
            var vb6 = Path.Combine(System.Windows.Forms.Application.StartupPath, "VB6", "opt50detail.exe");
            Assert.Contains("詳細画面が見つかりません。", Assert.Throws<ApplicationException>(() => mm外部ファイル実行.doExecApp詳細画面(dn, 42)).Message);
            Recorder(vb6);
            try {
                mm外部ファイル実行.doExecApp詳細画面(dn, 42);
                Assert.Equal("1/1/42/localhost", Args(vb6));
            } finally {
                // Removes the VB6 folder again, because it sits under the program's own folder
                // rather than the temp folder.
                Directory.Delete(Path.GetDirectoryName(vb6), true);
            }
        } finally {
            // The key and the temp folder are removed even when a check fails.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(regMm40, false);
            Directory.Delete(dir, true);
        }
    }
}
