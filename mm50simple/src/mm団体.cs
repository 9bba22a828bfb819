/*
 * Wraps one group row as read-only fields and derives the group's table names from its id. The
 * constructor runs only inside this library, from a DataRow. The two nested table helpers keep a
 * reference back to the group, so their names follow its id.
 */
using System;
using System.Data;

namespace mm50simple {
    /// <summary>
    /// 団体インスタンス情報
    /// </summary>
    public class mm団体 {

        public readonly int id = 0;
        public readonly string 名称 = "";
        public readonly string 保険者番号 = "";
        public readonly string 説明 = "";
        public readonly string 保健指導機関番号 = "";

        public readonly mm団体.rzTables Tables = null;
        public readonly mmTables保健指導 Tables保健指導 = null;

        internal mm団体(DataRow ro) {
            id = mm40Database.sqlCInt(ro["団体_ID"]);
            // sqlCString turns a DBNull column into an empty string.
            名称 = mm40Database.sqlCString(ro["団体_名称"]);
            説明 = mm40Database.sqlCString(ro["団体_説明"]);
            保険者番号 = mm40Database.sqlCString(ro["団体_保険者番号"]);
            保健指導機関番号 = mm40Database.sqlCString(ro["団体_保健指導機関番号"]);

            // Built after id is assigned above; if it were created earlier it would capture id 0.
            Tables = new rzTables(id , this);
            Tables保健指導 = new mmTables保健指導(this);
        }

        /// <summary>
        /// プラグインソフトの出力先フォルダ
        /// </summary>
        public string 出力先フォルダ {
            get {
                // Until 実行環境.フォルダ.doInit has run, the folder part is empty and only a backslash
                // and the name remain.
                return 実行環境.フォルダ.出力先フォルダ + "\\" + this.名称;
            }
        }

        /// <summary>
        /// 突合を実施しているか返す
        /// </summary>
        /// <returns></returns>
        public bool is突合実施() {
            return false;
        }

        /// <summary>
        /// テーブル名の管理クラス
        /// </summary>
        public class mmTables保健指導 {

            mm団体 mmActive団体 = null;

            internal mmTables保健指導(mm団体 dn) {
                mmActive団体 = dn;
            }
            public string sql保健指導 {
                get {
                    // Renames the common view, e.g. mm40_d007_共通_v becomes mm40_d007_保健指導C.
                    return mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導C");
                }
            }
            public string sql保健指導明細 {
                get {
                    return mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導明細C");
                }
            }
            public string sql保健指導途中終了 {
                get {
                    return mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導途中終了");
                }
            }
        }

        public class rzTables {
            mm団体 mmActive団体;
            int xid = 0;
            internal rzTables(int id , mm団体 dn) {
                xid = id;
                mmActive団体 = dn;
            }

            public string sql保健指導連携データ {
                get {
                    // Looked up through mm50Tables on every read; nothing is cached here.
                    return mm50Tables.mmTableNamesUtils.mmGetTableNames(mmActive団体).sql保健指導連携;
                }
            }
            public string sql健診データ {
                get {
                    return mm50Tables.mmTableNamesUtils.mmGetTableNames(mmActive団体).sql健診データ;
                }
            }
            public string sql判定結果 {
                get {
                    return mm50Tables.mmTableNamesUtils.mmGetTableNames(mmActive団体).sql判定結果;
                }
            }
            public string sql共通 {
                get {
                    return xTableName("共通_v");
                }
            }
            public string sql栞 {
                get {
                    return xTableName("栞A");
                }
            }

            string xTableName( string name ) {
                // The id is padded to at least three digits: 7 gives mm40_d007_栞A, while 1234
                // stays mm40_d1234_栞A.
                return "mm40_d" + xid.ToString("000") + "_" + name;
            }
        }
    }

}
