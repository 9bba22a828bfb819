// The host application's part, and no more: starts the library, loads the report plugin from the
// host's folder and opens it for a group and its checkups.
// mono PluginHost.exe <団体ID> <健診データ番号>...
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using Norrevo.Multimarker.mm50Plugins;

static class PluginHost
{
    [STAThread]
    static int Main(string[] args)
    {
        try
        {
            mm50simple.Program.doInit();
            mm団体 dn = 団体一覧.get団体(int.Parse(args[0]));
            mmPluginBase plugin = mmPluginUtils.doLoadPlugin(Path.Combine(実行環境.フォルダ.AppFolderPath, "mm50PlgExcelReport.dll"));
            plugin.doInit();
            plugin.doShow(new mmPluginParameter { 団体 = dn, 健診年度 = DateTime.Today, obj = args.Skip(1).Select(int.Parse).ToList() });
            Application.Run(Application.OpenForms[0]);
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
