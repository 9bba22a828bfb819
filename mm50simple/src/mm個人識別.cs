/*
 * Builds SQL fragments that match the same person across tables, using the key columns stored for
 * each group. Each public method reads the key setting again and splits it on '+'. Each column
 * name then becomes part of a join condition, a column list or a where clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace mm50simple {
    /// <summary>
    /// 個人識別
    /// </summary>
    public static class mm個人識別 {

        /// <summary>
        /// return split string ex. garr[] = "{生年月日}", "{氏名全角カナ}"
        /// </summary>
        static string[] xGet個人識別キー(mm団体 dn) {
            string sql = "Select [団体_個人識別キー] From [mm70_団体_v] where [団体_ID] = {id}";
            sql = sql.Replace("{id}", dn.id.ToString());
            var dt = mm40Database.doSqlQuery(sql);
            // The group must have a row in the view or Rows[0] throws. The text 生年月日+性別 splits
            // into two keys, while an empty setting still gives one empty key.
            string str = mm40Database.sqlCString(dt.Rows[0][0]).Trim();
            return str.Split('+');
        }

        /// <summary>
        /// 個人識別キーを文字列でかえす
        /// </summary>
        public static string sqlOn個人識別キー(mm団体 dn, string t1 , string t2 ) {
            var garr = xGet個人識別キー(dn);
            string[] arr = new string[garr.Length];
            for ( int i = 0; i < garr.Length; i++) {
                // With t1 A, t2 B and keys x and y the joined result is " A.[x] = B.[x]  and
                // A.[y] = B.[y] ".
                var s = " %t1%.[%col%] = %t2%.[%col%] ";
                s = s.Replace("%t1%", t1);
                s = s.Replace("%t2%", t2);
                s = s.Replace("%col%", garr[i]);
                arr[i] = s;
            }

            return string.Join(" and ", arr);
        }

        /// <summary>
        /// ex. "T1.生年月日, T1氏名"
        /// </summary>
        /// <returns></returns>
        public static string sql列名(mm団体 dn, string t) {
            var garr = xGet個人識別キー(dn);
            string[] farr = new string[garr.Length];
            var s = "[%col%]";
            // An empty prefix leaves bare names such as [x], [y], while T1 gives T1.[x], T1.[y].
            if (t != "") {
                s = "%table%." + s;
            }
            for ( int i = 0; i < garr.Length; i++) {
                var v = s;
                v = v.Replace("%table%", t);
                v = v.Replace("%col%", garr[i]);
                farr[i] = v;
            }
            return string.Join(", ", farr);
        }

        /// <summary>
        /// ex."健診_性別 = (SELECT 健診_性別 from mm40_d006_健診 WHERE 健診_id = 1) AND 健診_生年月日 = (SELECT 健診_生年月日 from mm40_d006_健診 WHERE 健診_id = 1)"
        /// </summary>
        /// <param name="dn"></param>
        /// <param name="mmID">mm40_d0xx_健診 の ID</param>
        /// <returns></returns>
        public static string sqlWhere個人識別(mm団体 dn, int mmID) {
            string sql = "1=0";
            var arr = xGet個人識別キー(dn);
            var l = new List<string>();
            foreach ( var key in arr) {
                // Keys are not bracketed here. Each subquery must yield a single value, or SQL
                // Server raises an error when the statement runs.
                var sub = "%key% = (select %key% from %table_健診% where 健診_健診データ番号 = %id%)";
                sub = sub.Replace("%key%", key);
                sub = sub.Replace("%table_健診%", dn.Tables.sql健診データ);
                sub = sub.Replace("%id%", mmID.ToString());
                l.Add(sub);
            }
            sql = string.Join(" and ", l.ToArray());
            return sql;
        }

    }
}
