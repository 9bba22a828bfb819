/*
 * Records usage-log rows for an mm団体 in a SQL Server table, and creates that table first when
 * mm40Database reports it missing. Each doSave overload reads the entity's id and forwards to
 * xExecQuery. Overloads without opt pass null for it, and those without status and errMsg pass 0
 * and null. xExecQuery inserts one row through a parameterized command on a connection from
 * mm40Database.zzzSqlConnection. Failures during the insert are swallowed, but the existence check
 * and table creation run outside the try, so their exceptions reach the caller.
 */
using mm50simple;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Norrevo.Multimarker.Utils.Logging
{
   public class mm50Log
    {

        /// <summary>
        /// Fixed table name that replaces {table} in both the CREATE TABLE and the INSERT text; it
        /// is not sent as a parameter.
        /// </summary>
        private const string mm50logTableName = "mm50_ログ記録A";

        /// <summary>
        /// 団体情報利用ログを記録する
        /// </summary>
        /// <param name="type">操作の種類</param>
        /// <param name="msg">操作内容の概要（100文字まで)</param>
        /// <param name="opt">操作の補足説明（400文字まで)</param>
        public static void doSave(mm団体 dn, string type, string msg, string opt, int status, string errMsg)
        {
            // dn must not be null, because dn.id is read before any database work.
            xExecQuery(dn.id,type, msg, opt, status, errMsg);
        }


        public static void doSave(mm団体 dn, string type, string msg, string opt)
        {
            xExecQuery(dn.id, type, msg, opt, 0, null);
        }

        /// <summary>
        /// 団体情報利用ログを記録する
        /// </summary>
        /// <param name="type">操作の種類</param>
        /// <param name="msg">操作内容の概要（100文字まで)</param>
        public static void doSave(mm団体 dn, string type, string msg)
        {
            xExecQuery(dn.id, type, msg, null, 0, null);
        }


        private static void xCreateTable()
        {
            // id, 更新日時 and ユーザー get their values from IDENTITY and the getdate() and system_user
            // defaults, which is why the insert never supplies them.
            string sql = @"
                CREATE TABLE {table} 
                (
	                [id]    [int] IDENTITY(1,1) NOT NULL,
	                [更新日時]  [datetime] NOT NULL default (getdate()),
	                [ユーザー]    [nvarchar](50) NOT NULL default(system_user),
	                [団体番号]  [int] NOT NULL,
	                [種別]        [nvarchar](50) NOT NULL,
	                [内容]        [nvarchar](100) NULL,
                    [status] int,
                    [error] [nvarchar](100) NULL,
                    [補足] nvarchar(400) NULL,
	                [dummy] [int] NULL
                )
                ";

            sql = sql.Replace("{table}", mm50logTableName);


            mm40Database.doSqlExec(sql);


        }

        private static void xExecQuery(int dnID, string s種別, string s内容, string s補足, int status, string errMsg)
        {
            // テーブルがなければ作成する

            if (mm40Database.ExistTable(mm50logTableName) == false) { xCreateTable(); }



            try
            {
                // substring trims text to the column widths on the server, so a 150-character 内容
                // is stored as its first 100 characters; 種別 is passed untrimmed.
                string sql = "insert into {table} (団体番号, 種別, 内容, 補足, [status], [error]) values(@団体番号, @種別, substring(@内容, 1, 100), substring(@補足, 1, 400), @status, substring(@errMsg,1,100))";
                sql = sql.Replace("{table}", mm50logTableName);

                using (SqlConnection connection = mm40Database.zzzSqlConnection())
                {
                    // SQL文を作ってconnectionに代入
                    SqlCommand command = new System.Data.SqlClient.SqlCommand(sql, connection);



                    command.Parameters.Add("@団体番号", SqlDbType.Int);
                    command.Parameters["@団体番号"].Value = dnID;

                    command.Parameters.Add("@種別", SqlDbType.NVarChar);
                    command.Parameters["@種別"].Value = s種別;

                    command.Parameters.Add("@内容", SqlDbType.NVarChar);
                    command.Parameters["@内容"].Value = (s内容 == null) ? SqlString.Null : (SqlString)s内容;


                    command.Parameters.Add("@補足", SqlDbType.NVarChar);
                    // A null 内容, 補足 or errMsg is sent as SqlString.Null, so the column stores NULL;
                    // substring of NULL stays NULL.
                    command.Parameters["@補足"].Value = (s補足 == null) ? SqlString.Null : (SqlString)s補足;


                    command.Parameters.Add("@status", SqlDbType.Int);
                    command.Parameters["@status"].Value = status;

                    command.Parameters.Add("@errMsg", SqlDbType.NVarChar);
                    command.Parameters["@errMsg"].Value = (errMsg == null) ? SqlString.Null : (SqlString)errMsg;



                    // SQL文実行
                    connection.Open();
                    command.ExecuteNonQuery();

                }

            }
            catch (Exception)
            {
                // Any exception from opening the connection or running the insert ends here, so
                // the log entry is dropped and the caller is not told.
                ;
            }

        }
    }
}
