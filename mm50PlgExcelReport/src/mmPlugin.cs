/*
 * Plugin entry point for the Excel report tool. doShow refuses to run unless
 * mmHaspKey.checkPayLicence returns 0, then records the active 団体 and 健診年度 from the parameter and
 * opens FormMain non-modally, giving it this plugin and the list of record IDs. doExec is not
 * supported.
 */
using System;
using System.Windows.Forms;
using mm50simple;
using mm50toolbox;
using System.Reflection;
using Microsoft.Office.Interop.Excel;

namespace mm50PlgExcelReport
{
    public class mmPlugin : mmPluginBase
    {

        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度;
        internal int xStatus = 0;

        public override void doExec(mmPluginParameter pa, int nType )
        {
            throw new NotSupportedException();
        }

        public override void doInit()
        {
        }




        public override void doShow(mmPluginParameter pa)
        {
            if (!isSpLicenceOk())
            {
                throw new ApplicationException(string.Format(
                    "{0}はサポートソフトです。\n\nサポートライセンス番号を登録してください。",
                    タイトル));
            }

            Form parent = (Form)pa.親フォーム;
            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            FormMain f = new FormMain();
            f.mmActivePlugin = this;
            // pa.obj must hold a List<int> of record IDs, otherwise this cast throws
            // InvalidCastException.
            f.mmデータ一覧 = (System.Collections.Generic.List<int>)pa.obj;
            f.Show(parent);

            xStatus = f.mmStatus;

        }

        public string タイトル
        {
            get
            {
                return "エクセル帳票";
            }
        }

        public string 説明
        {
            get
            {
                return "";
            }
        }

        public string Version
        {
            get
            {
                // Reports the file version from the assembly's AssemblyFileVersion attribute, not
                // the assembly version.
                var ver = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyFileVersionAttribute));
                return ver.Version;
            }
        }

        private bool isSpLicenceOk()
        {
            int spCode;
            int n = mm50simple.mmHaspKey.checkPayLicence(out spCode);
            return n == 0;
        }
    }
}
