using System.Windows.Forms;

namespace mm50simple {
    /// <summary>
    /// ガジェットの親クラス。
    /// ウインドウやプラグインに実装する。
    /// </summary>
    public class mmGadgetBase : UserControl {

        /// <summary>
        /// ガジェットの初期化処理
        /// </summary>
        public virtual void doInit() {

        }

        /// <summary>
        /// ガジェットの表示に関する処理
        /// </summary>
        /// <param name="dn">団体</param>
        /// <param name="mm対象年度">ここには、後期高齢の場合、対象後期年度が入ってくる予定。</param>
        public virtual void doShow(mm団体 dn, int mm対象年度) {

        }

    }
}
