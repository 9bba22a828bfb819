/*
 * Checks whether an index name exists by counting matches in sysindexes. The connection comes from
 * zzzSqlConnection, so the licence flag and the server choice apply. It is opened here and
 * disposed by the using block.
 */
using System;
using System.Linq;
using System.Data.SqlClient;

namespace mm50simple.拡張 {
    /// <summary>
    /// mm50simple用のSqlServerユーティリティ機能。
    /// </summary>
    public class mmDatabase {

        /// <summary>
        /// SqlServerのIndexの有無をチェックする
        /// </summary>
        /// <param name="s">SqlServer Index Name</param>
        /// <returns>存在したらtrue</returns>
        public static bool ExistIndex(string s) {
            string sqlCmd = "select count(*) from sysindexes where name = @name";
            int cnt = 0;
            using (var conn = mm40Database.zzzSqlConnection()) {
                SqlCommand com = new SqlCommand(sqlCmd, conn);
                com.Parameters.AddWithValue("@name", s ?? "");
                conn.Open();
                cnt = (int)com.ExecuteScalar();
            }
            return (cnt > 0);
        }
    }
}
