/*
 * Holds the licence flag that the Program init methods set and that every database connection
 * checks first.
 */
using System;

namespace mm50simple {
    /// <summary>
    /// マルチマーカーライブラリ全体に関する宣言
    /// </summary>
    public static class rzGlobal {

        internal static bool isLicenceOK = false;

        internal static void doCheckLicence() {
            if ( ! isLicenceOK ) {
                throw new Exception(@"ライセンス認証されていないのでライブラリを使用できません。");
            }
        }
    }
}
