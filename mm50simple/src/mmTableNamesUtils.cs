/*
 * Builds a 団体's table names from its id: "mm40_d", then the id padded to at least three digits,
 * "_" and a fixed suffix per table. An id of 1234 keeps all its digits, giving "mm40_d1234_健診".
 */
using System;

namespace mm50simple.mm50Tables {
    /// <summary>
    /// 団体のテーブル名
    /// </summary>
    public class mmTableNames {
        public string sql保健指導連携 = "";
        public string sql健診データ = "";
        public string sql判定結果 = "";
        public string sql団体設定 = "";
    }

    /// <summary>
    /// 団体のテーブル名を作る。ex. 団体6の健診データは "mm40_d006_健診"
    /// </summary>
    public static class mmTableNamesUtils {
        public static mmTableNames mmGetTableNames(mm団体 dn) {
            string head = "mm40_d" + dn.id.ToString("000") + "_";
            return new mmTableNames {
                sql保健指導連携 = head + "保健指導連携",
                sql健診データ = head + "健診",
                sql判定結果 = head + "判定結果",
                sql団体設定 = head + "団体設定",
            };
        }
    }
}
