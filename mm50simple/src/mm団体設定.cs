/*
 * Reads and writes integer settings per group in a key/value table whose name comes from
 * mm50Tables. Instances are created only through mmGet団体設定 and are cached by group id for the life
 * of the process.
 */
using System;
using System.Collections.Generic;

namespace mm50simple {
    /// <summary>
    /// 団体.特定の団体の設定を扱う
    /// </summary>
    public class mm団体設定 {

        mm団体 mmActive団体;
        string tableName = "";

        private mm団体設定(mm団体 dn) {
            mmActive団体 = dn;
            tableName = mm50Tables.mmTableNamesUtils.mmGetTableNames(dn).sql団体設定;
        }

        public int mmGetValue(string key) {
            string sql = "select [value] from [{table_name}] where [key] = '{key}'";
            sql = sql.Replace("{table_name}", tableName).Replace("{key}", (key ?? "").Replace("'", "''"));
            var v = mm40Database.doSqlQueryValue(sql);
            // A missing key or a NULL value comes back as DBNull, which sqlCInt turns into 0.
            return mm40Database.sqlCInt(v);
        }

        public void mmSetValue(string key, int n) {
            // Inserts the key if it is absent and then sets its value, both in one batch, so the
            // update always finds a row.
            var sql = @"
insert into [{table_name}]  ([key]) select '{key}' where not exists(select * from [{table_name}]  where [key] = '{key}') ;
update [{table_name}] set [value] = {v} where [key] = '{key}'
";
            sql = sql.Replace("{table_name}", tableName).Replace("{key}", (key ?? "").Replace("'", "''")).Replace("{v}", n.ToString());
            mm40Database.doSqlExec(sql);
        }

        static Dictionary<int, mm団体設定> diSetting = new Dictionary<int, mm団体設定>();

        /// <summary>
        /// 団体の設定を返す。テーブルのチェックもする。
        /// </summary>
        public static mm団体設定 mmGet団体設定(mm団体 dn) {
            if (!diSetting.ContainsKey(dn.id)) {
                diSetting[dn.id] = new mm団体設定(dn);
            }
            return diSetting[dn.id];
        }
    }
}
