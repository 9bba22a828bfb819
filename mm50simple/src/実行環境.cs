/*
 * Gathers the runtime environment the library relies on: the output and settings folders under My
 * Documents, installation checks through the registry, the current judgement and theme colours,
 * and the launching of companion programs. doInit must run before 出力先フォルダ or 設定フォルダ return
 * anything but an empty string. Colour choices live in static state shared by every group and are
 * loaded from and saved to each group's settings table. Launches go through the folder of the
 * installed mm40 exe found in the registry.
 */
using System;
using mm50simple.Properties;
using System.Drawing;
using Microsoft.Win32;

namespace mm50simple {
    /// <summary>
    /// 実行環境
    /// </summary>
    public static class 実行環境 {

        /// <summary>
        /// Registry subkeys under HKEY_LOCAL_MACHINE whose installpath value names an install
        /// folder; the exe names below are appended to that folder.
        /// </summary>
        const string regRz30InstallPath = @"SOFTWARE\PRIRORIO\rz30app";
        const string regMm40InstallPath = @"SOFTWARE\PRIRORIO\マルチマーカーパーソナル版4.0\licence";
        const string regKey = "installpath";
        const string rz30Name = @"\app\rz30app86.exe";
        const string mm40Name = @"\mmp40.exe";

        /// <summary>
        /// ライブラリの初期化処理
        /// </summary>
        internal static void doInit() {
            実行環境.フォルダ.doInit();

        }

        /// <summary>
        /// マルチマーカープラグインのアイコンを返す
        /// </summary>
        public static Icon AppIcon {
            get {
                // Fetched from the embedded resources on each read.
                return Resources.mm80icon;
            }
        }

        /// <summary>
        /// マルチマーカーがあればTrue
        /// </summary>
        /// <returns></returns>
        public static bool ExistMm40() {
            // Each step returns false on a miss: no key, no folder (a missing value reads as
            // empty), or no exe in the folder.
            using (RegistryKey regCu = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regMm40InstallPath)) {
                if (regCu == null) {
                    return false;
                } else {
                    string mm40Dir = (string)regCu.GetValue(regKey, "");
                    if (!System.IO.Directory.Exists(mm40Dir)) {
                        return false;
                    }
                    mm40Dir += mm40Name;
                    if (!System.IO.File.Exists(mm40Dir)) {
                        return false;
                    }
                    // This check goes through the database, so it needs the licence flag and
                    // throws, rather than returning false, when the server cannot be reached.
                    if (!mm40Database.ExistTable("mm40_団体")) {
                        return false;
                    }
                    return true;
                }
            }

        }

        /// <summary>
        /// マルチマーカーのexeパスを返す。
        /// なければ#.EmptyString
        /// </summary>
        /// <returns></returns>
        public static string getMm40ExePath() {
            // Same registry and file checks as ExistMm40 without the database step; returns the
            // full exe path or an empty string.
            using (RegistryKey regCu = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regMm40InstallPath)) {
                if (regCu != null) {
                    string mm40Dir = (string)regCu.GetValue(regKey, "");
                    if (System.IO.Directory.Exists(mm40Dir)) {
                        mm40Dir += mm40Name;
                        if (System.IO.File.Exists(mm40Dir)) {
                            return mm40Dir;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// シュミレーター
        /// </summary>
        public static class レジストリ {
            public static string UserSettingKey {
                get {
                    throw new Exception("レジストリ.UserSettingKey: マルチマーカーでは未実装です。");
                }

            }
        }

        /// <summary>
        /// シュミレーター
        /// </summary>
        public static class フォルダ {

            /// <summary>
            /// ライブラリの初期化処理
            /// </summary>
            internal static void doInit() {
                // Personal is the current user's My Documents folder.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (path == "") {
                    throw new Exception(@"「マイドキュメント」が見つかりません。");
                }

                // Creates <Documents>\マルチマーカー８ and its 設定 subfolder, and stores the outer path
                // before the name is extended.
                path += @"\マルチマーカー８";
                if (!System.IO.Directory.Exists(path)) {
                    System.IO.Directory.CreateDirectory(path);
                }
                xOutputFolderPath = path;

                // 設定フォルダ
                path += @"\設定";
                if (!System.IO.Directory.Exists(path)) {
                    System.IO.Directory.CreateDirectory(path);
                }
                x設定フォルダ = path;

            }

            private static string getExeMajorPart() {
                string rz30Dir = "";
                string buf = "";
                RegistryKey regCu = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regRz30InstallPath);
                if ( regCu != null ) {
                    rz30Dir = (string)regCu.GetValue(regKey, "");
                    if (System.IO.Directory.Exists(rz30Dir)) {
                        rz30Dir += rz30Name;
                        if (System.IO.File.Exists(rz30Dir)) {
                            System.Diagnostics.FileVersionInfo objFileVer = System.Diagnostics.FileVersionInfo.GetVersionInfo(rz30Dir);
                            buf = Microsoft.VisualBasic.Strings.StrConv(objFileVer.FileMajorPart.ToString().Trim(), Microsoft.VisualBasic.VbStrConv.Wide);   // 全角変換
                        }
                    }
                }
                return buf;
            }

            /// <summary>
            /// 保存先フォルダを返す。フォルダ構成は以下の通り。
            /// $/5.0/団体名/
            /// mm70_log
            /// </summary>
            public static string 出力先フォルダ {
                get {
                    return xOutputFolderPath;
                }
            }
            /// <summary>
            /// Both folder fields stay empty until doInit runs.
            /// </summary>
            static string xOutputFolderPath = "";

            /// <summary>
            /// ユーザー設定用のフォルダを返す。
            /// </summary>
            public static string 設定フォルダ {
                get {
                    return x設定フォルダ;
                }
            }
            static string x設定フォルダ = "";

            /// <summary>
            /// exe本体のインストールフォルダを返す
            /// </summary>
            public static string AppFolderPath {
                get {
                    // Folder of the running exe, not of this library; dllPath.FolderPath gives the
                    // folder of a calling assembly.
                    return System.Windows.Forms.Application.StartupPath;
                }
            }



        }

        /// <summary>
        /// The active judgement palette is one static array shared by all groups, so loading or
        /// saving for one group changes the colours for every caller.
        /// </summary>
        public static class 色設定 {
            /// <summary>
            /// MM6.0と同じ
            /// </summary>
            public enum mm判定色_e {
                /// <summary>
                /// Numbered 0 and 1, which are the values stored in the settings table.
                /// </summary>
                mm判定色_mm6標準,
                mm判定色_mm7黄色,
            }

            /// <summary>
            /// 判定色編集
            /// </summary>
            static Color[] x判定色_mm6 = {
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 255, 0),
            Color.FromArgb(102, 255, 0),
            Color.FromArgb(153, 255, 0),
            Color.FromArgb(204, 255, 0),
            Color.FromArgb(255, 255, 0),
            Color.FromArgb(255, 204, 0),
            Color.FromArgb(255, 153, 0),
            Color.FromArgb(255, 102, 0),
            Color.FromArgb(255, 0 ,0),
            Color.FromArgb(128,0,0)
};
            /// <summary>
            /// Differs from the mm6 array only at entries 4 and 5; both arrays hold 11 colours.
            /// </summary>
            static Color[] x判定色_黄色 = {
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 255, 0),
            Color.FromArgb(102, 255, 0),
            Color.FromArgb(153, 255, 0),
            Color.FromArgb(255, 255, 0),
            Color.FromArgb(255, 221, 0),
            Color.FromArgb(255, 204, 0),
            Color.FromArgb(255, 153, 0),
            Color.FromArgb(255, 102, 0),
            Color.FromArgb(255, 0 ,0),
            Color.FromArgb(128,0,0)
};

            /// <summary>
            /// Starts as the mm6 palette until a group setting is loaded or saved.
            /// </summary>
            static Color[] x判定色 = x判定色_mm6;

            static void doChange判定色(mm判定色_e co) {
                x判定色 = mmGet判定色パターン(co);
            }

            /// <summary>
            /// 判定色設定をロードする。DBに入力された値を利用する。
            /// </summary>
            public static void doLoad判定色(mm団体 dn) {
                var conf = mm団体設定.mmGet団体設定(dn);
                // A missing setting reads as 0 and selects the mm6 palette.
                int idx = conf.mmGetValue("判定色");            // 0 , 1 ...
                doChange判定色((mm判定色_e)idx);
            }

            /// <summary>
            /// 要素数は11
            /// </summary>
            public static Color[] mmGet判定色パターン(mm判定色_e co) {
                // Any value outside the enum, such as 5 cast from the database, matches no case
                // and keeps the mm6 array. The static array itself is returned.
                Color[] arr = x判定色_mm6;
                switch (co) {
                    case mm判定色_e.mm判定色_mm6標準:
                        break;
                    case mm判定色_e.mm判定色_mm7黄色:
                        arr = x判定色_黄色;
                        break;
                }
                return arr;
            }

            /// <summary>
            /// 判定色保存する
            /// </summary>
            /// <param name="c">色パターンインデックス</param>
            public static void doSave判定色(mm団体 dn, int c) {
                var conf = mm団体設定.mmGet団体設定(dn);
                // The database is written first, so if that throws, the palette in memory stays as
                // it was.
                conf.mmSetValue("判定色", c);
                doChange判定色((mm判定色_e)c);
            }

            /// <summary>
            /// マルチマーカーの判定色リスト
            /// </summary>
            /// <param name="index">0が白で、以下は上記に同じだが、最大は10</param>
            /// <returns></returns>
            public static Color mm40判定値色(int index) {
                // Only 1 to 10 index the palette, so entry 0 is never returned here, and 0,
                // negatives and values from 11 up give white. Index 4 gives (204,255,0) under mm6
                // and (255,255,0) under the yellow palette.
                if (index < 1 || 10 < index) {
                    return Color.FromArgb(255, 255, 255);
                } else {
                    return x判定色[index];
                }
            }




            /// <summary>
            /// テーマ色、栞BGC編集用リスト
            /// </summary>
            static Color[] xテーマ色 = {
		        Color.FromArgb(254,250,240),
		        Color.FromArgb(253,233,217),
		        Color.FromArgb(252,213,180),
		        Color.FromArgb(255,204,153),
		        Color.FromArgb(250,191,143),
		        Color.FromArgb(247,150,70) };

            /// <summary>
            /// rz20の資源配置場システムで使われるテーマ色
            /// rz30で使われなくなったが、栞で使われている。
            /// </summary>
            /// <param name="index">1-5, それ以外はLightGray</param>
            /// <returns></returns>
            public static Color rz20テーマ色(int index) {
                // Index 1 maps to entry 0: 1 gives (254,250,240), 5 gives (250,191,143), and 0 or
                // 6 give LightGray.
                if (1 <= index && index <= 5) {
                    return xテーマ色[index - 1];
                } else {
                    return Color.LightGray;
                }
            }

        }

        /// <summary>
        /// Starts companion programs stored under the folder of the registered mm40 exe.
        /// </summary>
        public static class ExecApp {

            /// <summary>
            /// 外部ソフトを実行する。
            /// </summary>
            public static void doExec(string appTitle, mm団体 dn) {

                // Titles must match exactly. The first two pass the plain group id, e.g. 7, while
                // そのまま集計 passes /S and three digits, e.g. /S007.
                switch (appTitle) {
                    case "検索":
                        xExecApp(@"opt検索\optSearch.exe", dn.id.ToString(), "検索ソフト");
                        break;
                    case "集計":
                        xExecApp(@"opt集計\optSk.exe", dn.id.ToString(), "集計ソフト");
                        break;
                    case "そのまま集計":
                        xExecApp(@"optそのまま\optSmmsk.exe", "/S" + dn.id.ToString("000"), "そのまま集計ソフト");
                        break;
                    default:
                        // Unknown titles throw.
                        throw new ApplicationException(string.Format("ソフト種別「{0}」が間違っています。", appTitle));
                }
            }

            /// <summary>
            /// マルチマーカー個人詳細を開く。
            /// </summary>
            /// <param name="dn"></param>
            /// <param name="id"></param>
            public static void doExec詳細(mm団体 dn, int id) {
                // The arguments are /s, the group id, a space and the record id, e.g. /s7 123.
                xExecApp(@"opt個人詳細\opt40detail.exe", "/s" + dn.id.ToString() + " " + id.ToString(), "個人詳細");
            }

            private static void xExecApp(string appPath, string opt, string title) {
                // Relative paths are joined to the mm40 exe folder.
                string path = xGetMM40FolderPath() + "\\" + appPath;
                if (!System.IO.File.Exists(path)) {
                    throw new ApplicationException(string.Format("{0}が見つかりません。（{1}）", title, path));
                }
                System.Diagnostics.Process pro = System.Diagnostics.Process.Start(path, opt);
                // Waits at most one second for the new process to become idle for input, then
                // releases the handle; the launched program keeps running and is not awaited.
                pro.WaitForInputIdle(1000);
                pro.Close();
                pro.Dispose();
            }

            /// <summary>
            /// mm40のexeパスを返す
            /// </summary>
            /// <returns></returns>
            private static string xGetMM40FolderPath() {
                var path = 実行環境.getMm40ExePath();
                return System.IO.Path.GetDirectoryName(path);
            }

        }

    }
}
