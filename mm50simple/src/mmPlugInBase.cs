/*
 * Base for plugins. The title and description come from the attributes of the assembly holding the
 * concrete subclass, not this library, and the host passes an mmPluginParameter into doShow and
 * doExec. Status is a plain int that starts at 0.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace mm50simple {
    /// <summary>
    /// プラグインの基本クラス。
    /// </summary>
    public abstract class mmPluginBase {
        public string 説明 {
            get {
                return myAppDesc();
            }
        }
        public string タイトル {
            get {
                return myAppTitle();
            }
        }
        public string Version {
            get {
                // A fixed string, not read from any assembly.
                return "5.0.0.0";
            }
        }
        public int Status {
            get {
                return xStatus;
            }
            set {
                xStatus = value;
            }
        }
        int xStatus = 0;

        public abstract void doInit();
        public abstract void doShow(mmPluginParameter pa);
        public abstract void doExec(mmPluginParameter pa, int nType);

        string myAppTitle() {
            // The plugin's own assembly. attr is null when the attribute is absent, so .Title throws
            // in that case. The same applies to the description.
            var attr = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(GetType().Assembly, typeof(AssemblyTitleAttribute));
            return attr.Title;
        }
        string myAppDesc() {
            var attr = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(GetType().Assembly, typeof(AssemblyDescriptionAttribute));
            return attr.Description;
        }

    }

    /// <summary>
    /// プラグインに渡すパラメータ
    /// </summary>
    public class mmPluginParameter {
        /// <summary>
        /// 団体 and 健診年度 start as null and DateTime.MinValue until the caller sets them.
        /// </summary>
        public mm団体 団体;
        public DateTime 健診年度;
        public object 親フォーム = null;
        public string[] args = null;
        public object obj = null;
    }

}
