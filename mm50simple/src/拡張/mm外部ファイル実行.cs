/*
 * Starts programs placed in a subfolder of the running exe's folder, such as VB6, and opens the
 * detail screen for one record, passing the current server name.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace mm50simple.拡張 {
    /// <summary>
    /// 外部ファイルを実行する。
    /// </summary>
    public static class mm外部ファイル実行 {

        /// <summary>
        /// appType no folder name. ex. "VB6"
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="opt"></param>
        /// <param name="title"></param>
        /// <param name="appType"></param>
        public static void doExecApp( string appPath , string opt , string title , string appType ) {
            string path = Application.StartupPath + "\\" + appType + "\\" + appPath;
            // A folder is accepted too; Process.Start then opens it through the shell and may
            // return null, hence the check below.
            if (!File.Exists(path) && !Directory.Exists(path) ) {
                throw new ApplicationException(string.Format("{0}が見つかりません。（{1}）", title, path));
            }
            Process pro = Process.Start(path, opt);
            if ( pro != null ) {
                pro.WaitForInputIdle(1000);
                pro.Close();
                pro.Dispose();
            }

        }

        public static void doExecApp詳細画面( mm団体 dn , int id) {
            // {1} inserts the literal 1, so group 7, record 123 on localhost gives
            // 1/7/123/localhost.
            var opt = $"{1}/{dn.id}/{id}/{mm50remote.ServerName}";
            doExecApp("opt50detail.exe" , opt , "詳細画面" , "VB6");
        }

    }

}
