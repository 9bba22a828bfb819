/*
 * Finds the install folder from the registry, makes sure a report template folder exists under the
 * settings folder, and keeps the active group and a column list built from it. Reading the active
 * group falls back to the group with the highest ID when none is selected. Setting a different
 * group rebuilds the cached column list; otherwise that list is built on first read.
 */
using mm50simple; using Norrevo.Multimarker.mm50UserSetting;
using Norrevo.Multimarker.mm50Colums; using System.Data; using System.Linq;
using System; using System.Collections.Generic;

namespace ExcelAddIn2007mm50Report
{
    //mmグローバル
    static class mmGlobals
    {

#region インストールフォルダ regionc

        //インストールフォルダを取得する
        internal static string installFolderPath()
        {
            string regpath = @"SOFTWARE\株式会社サンプル\mm80";
            // A pointer size of 8 means a 64-bit process, so the key is read under Wow6432Node.
            if (IntPtr.Size == 8)
            {
                regpath = @"SOFTWARE\Wow6432Node\株式会社サンプル\mm80";
            }
            Object installPath = null;
            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regpath);
                // Any failure here, including a missing key that leaves rk null, becomes the
                // not-registered exception. A key without installPath yields an empty string.
                installPath = rk.GetValue("installPath");
                rk.Close();
            }
            catch (Exception)
            {
                throw new Exception("マルチマーカー８のインストール先フォルダが登録されていません。");
            }
            return installPath == null ? "" : installPath.ToString();
        }

#endregion --------------------------------------------------エンドリージョン


#region テンプレートフォルダ regionc

        //テンプレートフォルダ
        internal static string templateFolderPath()
        {
        string templatePath = 実行環境.フォルダ.設定フォルダ + "\\エクセル帳票";

            if (!System.IO.Directory.Exists(templatePath))
            {
                System.IO.Directory.CreateDirectory(templatePath);
            }
            return templatePath;
        }

#endregion --------------------------------------------------エンドリージョン

#region 団体 regionc

        //アクティブな団体
        static mm団体 xActive団体 = null;
        internal static mm団体 mmActive団体
        {
            get
            {
                mm団体 tmpm団体 = mm設定管理R.選択団体;
                if (tmpm団体 == null)
                {
                    var tt = 団体一覧.get団体一覧();
                    // Max throws on an empty table, so at least one group row must exist.
                    int i団体ID = tt.Rows.Cast<DataRow>().Max(ro => Convert.ToInt32(ro["団体_ID"]));
                    tmpm団体 = 団体一覧.get団体(i団体ID);
                }

                xActive団体 = tmpm団体;
                return xActive団体;
            }
            set
            {
                if (value != null)
                {
                    // The column list is rebuilt only when the group ID changes. A null value
                    // clears the selection but keeps the old list.
                    if (xActive団体 == null || xActive団体.id != value.id)
                    {
                        xm列情報一覧 = new mm列情報一覧(value);
                    }
                }

                mm設定管理R.選択団体 = value;
                xActive団体 = value;
            }
        }


#endregion --------------------------------------------------エンドリージョン

        static mm列情報一覧 xm列情報一覧 = null;
        internal static mm列情報一覧 mm列情報一覧
        {
            get {
                if (xm列情報一覧 == null)
                {
                    xm列情報一覧 = new mm列情報一覧(mmGlobals.mmActive団体);
                }
                return xm列情報一覧;
            }
        }



    }

}
