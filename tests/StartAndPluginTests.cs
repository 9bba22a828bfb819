/*
 * Checks the host's start-up and plugin loading. Start-up runs in a fresh domain under the
 * refusing dongle, and the library must stay locked before and after the failed init. The loaders
 * must wrap their errors for a missing file and for a dll that is not a plugin. The DLL helpers
 * must read the calling assembly's attributes.
 */
using System;
using System.IO;
using mm50simple;
using Norrevo.Multimarker.mm50Plugins;
using Norrevo.Multimarker.Utils;
using Xunit;

public class StartAndPluginTests {

    /// <summary>
    /// The licence flag is process-wide and never reset, so the start-up under the refusing dongle
    /// runs in a fresh AppDomain, before any init of that domain.
    /// </summary>
    [Fact]
    public void StartUpUnderRefusingDongleKeepsTheLibraryLocked() {
        Db.InFreshDomain(CheckStartUpInFreshDomain);
    }

    static void CheckStartUpInFreshDomain() {
        // Before any init, every library call fails with the not-licensed message.
        var locked = Assert.Throws<Exception>(() => mm40Database.doSqlQuery("select 1"));
        Assert.Equal("ライセンス認証されていないのでライブラリを使用できません。", locked.Message);
        // The message starts with the USB-key check error and includes the key-not-found text.
        var e = Assert.Throws<Exception>(() => Program.doInit());
        Assert.StartsWith("USBキーのチェックでエラーが起きました。", e.Message);
        Assert.Contains("USBキーが見つかりません。", e.Message);
        // A failed init leaves the library locked.
        Assert.Throws<Exception>(() => mm40Database.ExistTable("mm40_団体"));
        Assert.Throws<Exception>(() => mm40Database.doSqlExec("select 1"));
        Assert.Equal(1, mmHaspKey.checkPayLicence(out int yy));
        Assert.False(mmHaspKey.isLicenceNetwork);
    }

    [Fact]
    public void LoadingAMissingFileOrANonPluginDllGivesTheWrappedMessage() {
        var missing = Path.Combine(Path.GetTempPath(), "no_such_plugin.dll");
        var e = Assert.Throws<Exception>(() => mmPluginUtils.doLoadPlugin(missing));
        // The message is the prefix, a newline, then the path.
        Assert.Equal("（読み込み不能）DLLファイルが見つかりませんでした。" + Environment.NewLine + missing, e.Message);

        // The licence library is a real dll that holds no plugin.
        var notPlugin = typeof(mm50Licence.mm50licence).Assembly.Location;
        e = Assert.Throws<Exception>(() => Util.doLoadPlugin(notPlugin));
        Assert.Equal("（読み込み不能）拡張機能ではありません。" + Environment.NewLine + notPlugin, e.Message);
    }

    [Fact]
    public void DllUtilsReadTheCallersAttributes() {
        // The values are the test assembly's own attributes, since it is the caller.
        Assert.Equal("1.0.0.0", mm50DllUtils.myAppVersion());
        Assert.Equal("Tests", mm50DllUtils.myAppTitle());
        Assert.Equal("テスト", mm50DllUtils.myAppDescription());
    }
}
