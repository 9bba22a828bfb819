/*
 * Answers whether a group has guidance data or judgement results, based on whether the table
 * exists and on its row count.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace mm50simple.拡張 {
    /// <summary>
    /// 団体に関する拡張機能
    /// </summary>
    public static class 団体拡張機能 {

        /// <summary>
        /// 保健指導が存在していたら true
        /// 判定と同じ場合がある。
        /// </summary>
        public static bool is保健指導済み( mm団体 dn) {
            // Same name as Tables保健指導.sql保健指導, e.g. id 7 gives mm40_d007_保健指導C.
            var sql = string.Format("mm40_d{0:000}_保健指導C", dn.id);
            return mm40Database.ExistTable(sql);
        }

        /// <summary>
        /// 判定実施したらtrue
        /// </summary>
        /// <param name="dn"></param>
        /// <returns></returns>
        public static bool is判定済み(mm団体 dn) {
            var table = dn.Tables.sql判定結果;
            if (!mm40Database.ExistTable(table)) {
                return false;
            }
            var sql = string.Format("select COUNT([判定結果_健診データ番号]) AS [c] from {0}", table);
            DataTable dt = mm40Database.doSqlQuery(sql);
            // COUNT counts non-null ids and returns an int, which sqlCLong parses from its text.
            long n = mm40Database.sqlCLong(dt.Rows[0][0]);
            return (n > 0);
        }

    }
}
