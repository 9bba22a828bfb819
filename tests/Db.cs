using System;
using mm50simple;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the library behind the licence, as tests do (Program.doInitForTest), against the SQL Server
/// stand-in, and makes sure group 1 is registered. Tables start empty: tests insert their own rows.
/// </summary>
static class Db {
    static bool started;

    public static mm団体 Start() {
        if (!started) {
            Program.doInitForTest();
            mm40Database.doSqlExec("insert into [mm40_団体] ([団体_ID], [団体_名称], [団体_説明], [団体_保険者番号], [団体_保健指導機関番号], [団体_個人識別キー]) " +
                "select 1, N'テスト団体', N'説明', N'06123456', N'1234567890', N'個人_名前カナ+個人_生年月日' where not exists (select * from [mm40_団体] where [団体_ID] = 1)");
            started = true;
        }
        return 団体一覧.get団体(1);
    }

    /// <summary>A checkup row of group 1 (replaced when the id exists).</summary>
    public static void Checkup(int id, string kana, string birth, string date, int step4 = 0, int candidate = 0, string kanji = "健診太郎", int sex = 1) {
        mm40Database.doSqlExec($"delete from [mm40_d001_健診] where [健診_健診データ番号] = {id}");
        mm40Database.doSqlExec("insert into [mm40_d001_健診] ([健診_健診データ番号], [実施年月日], [個人_名前漢字], [個人_名前カナ], [個人_性別], [個人_生年月日], [個人_年度末年齢], [階層化_ステップ４], [階層化_動機付け支援相当候補], [腹囲], [腹囲_判定値]) " +
            $"values ({id}, '{date}', N'{kanji}', N'{kana}', {sex}, '{birth}', 45, {step4}, {candidate}, 85.5, 5)");
    }

    /// <summary>Runs a check in a fresh AppDomain: the licence flag and mm50remote are process-wide statics. It takes
    /// this domain's name, under which Mono keeps the user settings, so it reads them as a new process would.</summary>
    public static void InFreshDomain(CrossAppDomainDelegate check) {
        var domain = AppDomain.CreateDomain(AppDomain.CurrentDomain.FriendlyName, null, AppDomain.CurrentDomain.SetupInformation);
        try {
            domain.DoCallBack(check);
        } finally {
            AppDomain.Unload(domain);
        }
    }
}
