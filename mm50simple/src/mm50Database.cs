/*
 * Gives the rest of the library its SQL Server access. Every call builds a fresh connection
 * through getSqlConnection, which first enforces the licence flag and then picks the server from
 * mm50remote, so a change to ServerName affects only later calls. The sqlC helpers turn raw cell
 * values into strings and numbers with fallbacks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace mm50simple {
    /// <summary>
    /// マルチマーカーデータベースログ
    /// </summary>
    public static class mm50Database拡張機能 {
        /// <summary>
        ///  データベースにログを保存する。
        /// </summary>
        /// <param name="message"></param>
        /// <param name="logType"></param>
        /// <param name="mm機能名称">40/50</param>
        /// <param name="mmその他">40/50</param>
        /// <remarks>db/mm70_log.sql</remarks>
        public static void doSaveLog( string message , string logType , string mm機能名称 , string mmその他 ) {

            string tableName = "mm50_ログ";
            // When the log table does not exist the call does nothing and raises no error.
            if (mm40Database.ExistTable(tableName)) {
                // {table} is replaced before string.Format runs, because Format would reject that
                // non-numeric placeholder.
                string sql = "insert into {table} (種別, ログ, 機能名称, その他) values('{0}', '{1}', '{2}', '{3}')";
                sql = sql.Replace("{table}", tableName);
                // Single quotes are doubled so each value stays inside its quoted SQL literal,
                // e.g. it's becomes it''s. message must be non-null; the three values below turn
                // null into an empty string.
                message = message.Replace("'", "''");
                logType = (logType ?? "").Replace("'", "''");
                mm機能名称 = (mm機能名称 ?? "").Replace("'", "''");
                mmその他 = (mmその他 ?? "").Replace("'", "''");
                sql = string.Format(sql, logType, message, mm機能名称, mmその他);
                mm40Database.doSqlExec(sql);
            }
        }

    }

    public static class mm40Database {

        const string cnString = "Data Source=localhost\\MULTIMARKER2010;Initial Catalog=multimarker;User ID=checkup;Password=YOUR_PASSWORD";
        const int cnTimeOut = 120;

        public static DataTable doSqlQuery(string sql) {
            DataTable dt = new DataTable();
            // The connection is handed over unopened; Fill opens and closes it itself, and the
            // using block disposes it when the table is returned.
            using (var conn = getSqlConnection()) {
                SqlDataAdapter adap = new SqlDataAdapter();
                adap.SelectCommand = new SqlCommand(sql, conn);
                adap.SelectCommand.CommandTimeout = cnTimeOut;
                adap.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// SELCTで指定した値を返す。
        /// Selectが行を返さない(値を取得できない)場合は DBNull が返る。
        /// </summary>
        /// <param name="sql">Select文</param>
        /// <returns></returns>
        public static object doSqlQueryValue(string sql) {
            var dt = mm40Database.doSqlQuery(sql);
            // A NULL in the first cell also comes back as DBNull.Value, so callers cannot tell it
            // from an empty result.
            if ( dt.Rows.Count == 0) {
                return DBNull.Value;
            }  
            return dt.Rows[0][0];
        }

        private static SqlConnection getSqlConnection() {

            // Every database method passes through here, so nothing reaches the server until an
            // init method in Program has set the licence flag.
            rzGlobal.doCheckLicence();

            // 接続サーバ
            var cs = cnString;
            // For any other server the host name before the instance name is swapped in, and an
            // empty ServerName keeps localhost. Windows authentication is refused only on this
            // non-local branch.
            if ( mm50remote.ServerName == "localhost") {
                cs = cnString;
            } else {
                cs = cnString;
                if ( mm50remote.withWindows認証 ) {
                    throw new NotImplementedException("データベースとの接続でWindows認証は使いません。");
                }
                var svr = mm50remote.ServerName;
                if (svr != "") {
                    cs = cs.Replace("localhost", svr);
                }
            }
            return new SqlConnection(cs);
        }

        /// <summary>
        /// pleaseDisposeに入れてIDisposableを実行できる。
        /// </summary>
        /// <remarks>即時窓用</remarks>
        /// <returns></returns>
        public static SqlConnection zzzSqlConnection() {
            return getSqlConnection();
        }
        /// <summary>
        /// エラーになったらSqlException
        /// </summary>
        public static int doSqlExec(string sql) {
            int ret = 0;
            using (var conn = getSqlConnection()) {
                SqlCommand com = new SqlCommand(sql, conn);
                com.CommandTimeout = cnTimeOut;
                conn.Open();
                ret = com.ExecuteNonQuery();
            }
            return ret;
        }

        /// <summary>
        /// テーブル有無チェック。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <returns>テーブルが存在すれば true</returns>
        public static bool ExistTable(string tableName) {
            // sysobjects lists views and procedures as well as tables, so any object with this
            // name counts; mm60Exist relies on this to find a view.
            string sqlCmd = "select count(*) from sysobjects where name = @name";
            int cnt = 0;
            using (var conn = getSqlConnection()) {
                SqlCommand com = new SqlCommand(sqlCmd, conn);
                com.Parameters.AddWithValue("@name", tableName ?? "");
                conn.Open();
                cnt = (int)com.ExecuteScalar();
            }
            return (cnt > 0);
        }

        public static bool ExistProcedure(string name) {
            // The procedure is called by name as the first statement of a text batch, and any
            // returned row means it exists.
            var sql = "sp_stored_procedures @sp_name = @name";
            bool bRet = false;
            using (var conn = getSqlConnection()) {
                SqlCommand com = new SqlCommand(sql, conn);
                com.Parameters.AddWithValue("@name", name ?? "");
                conn.Open();
                var dr = com.ExecuteReader();
                bRet = dr.HasRows;
                dr.Close();
            }
            return bRet;
        }

        public static string sqlCString(object v) {
            if (v is DBNull) {
                return string.Empty;
            }
            return Convert.ToString(v);
        }

        public static int sqlCInt(object v) {
            // A boxed int is returned as is; anything else is parsed from its text, with 0 on
            // failure. A boxed long 5 gives 5, and DBNull gives 0 because its text is empty.
            if (v is int) {
                return Convert.ToInt32(v);
            } else {
                int n = 0;
                var s = v.ToString();
                if (int.TryParse(s, out n)) {
                    return n;
                }
            }
            return 0;
        }

        public static long sqlCLong(object v) {
            // Same scheme as sqlCInt: a boxed int 7 is not a long, so it is parsed from "7" and
            // returns 7.
            if (v is long) {
                return Convert.ToInt64(v);
            } else {
                long n = 0;
                var s = v.ToString();
                if (long.TryParse(s, out n)) {
                    return n;
                }
            }
            return 0;
        }
    }
}
