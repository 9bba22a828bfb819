/*
 * Looks up single linking values between guidance records, health check records and exam dates.
 * Each method fills the table and id placeholders in SQL text, runs the query, and reads the first
 * cell of the first row. When no row is found, the ID lookups return 0 and the date lookup returns
 * default(DateTime), which equals DateTime.MinValue.
 */
using System;
using System.Linq;
using System.Data;
using mm50simple;
namespace mm50simpleHg
{
    /// <summary>
    /// 汎用ユーティリティー
    /// </summary>
    public class mmUtils
    {
        public static int get健診ID(mm団体 dn, int mm保健指導ID)
        {
            string sql = "select [健診ID] from {table保健指導} where [ID] = {id}";
            sql = sql.Replace("{table保健指導}", dn.Tables保健指導.sql保健指導).Replace("{id}", mm保健指導ID.ToString());
            DataTable dt = mm40Database.doSqlQuery(sql);
            // If several rows match, only the first returned row is used. Without an ORDER BY,
            // that row is not guaranteed.
            if (dt.Rows.Count == 0) return 0;
            return mm40Database.sqlCInt(dt.Rows[0][0]);
        }
        public static int get保健指導ID(mm団体 dn, int mm健診ID)
        {
            string sql = "select [ID] from {table_保健指導} where [健診ID] = {id}";
            sql = sql.Replace("{id}", mm健診ID.ToString()).Replace("{table_保健指導}", dn.Tables保健指導.sql保健指導);
            DataTable dt = mm40Database.doSqlQuery(sql);
            if (dt.Rows.Count == 0) return 0;
            return mm40Database.sqlCInt(dt.Rows[0][0]);
        }
        public static DateTime get健診受診日(mm団体 dn, int mm健診ID)
        {
            string sql = "select [実施年月日] from {table_共通} where [健診_健診データ番号] = {id}";
            sql = sql.Replace("{table_共通}", dn.Tables.sql共通).Replace("{id}", mm健診ID.ToString());
            DataTable dt = mm40Database.doSqlQuery(sql);
            DateTime r = new DateTime();
            if (dt.Rows.Count > 0)
            {
                // Convert.ToDateTime throws on a DBNull cell, so a matching row with an empty date
                // raises an exception instead of returning the default.
                r = Convert.ToDateTime(dt.Rows[0][0]);
            }
            return r;
        }

    }
}
