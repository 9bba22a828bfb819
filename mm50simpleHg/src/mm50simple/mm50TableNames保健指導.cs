/*
 * Builds the table references for related guidance tables by plain text replacement on the main or
 * detail table string held in mm団体.mmTables保健指導. These are extension methods. If the source string
 * lacks the fragment being replaced, that string comes back unchanged.
 */
using System;
namespace mm50simple
{
    public static class mm50TableNames保健指導
    {
        public static string sql保健指導目標(this mm団体.mmTables保健指導 tbl)
        {
            string sql = tbl.sql保健指導明細;
            return sql.Replace("明細", "目標");
        }
        public static string sql保健指導分割実施(this mm団体.mmTables保健指導 tbl)
        {
            string sql = tbl.sql保健指導明細;
            return sql.Replace("明細C", "初回分割C");
        }
        public static string sql保健指導一覧_v(this mm団体.mmTables保健指導 tbl)
        {
            string sql = tbl.sql保健指導;
            return sql.Replace("保健指導C", "保健指導一覧_v");
        }
        public static string sql保健指導機関_v(this mm団体.mmTables保健指導 tbl)
        {
            string sql = tbl.sql保健指導;
            return sql.Replace("保健指導C", "保健指導_指導機関_保険者含む_v");
        }
        public static string sql保健指導更新日時(this mm団体.mmTables保健指導 tbl)
        {
            string sql = tbl.sql保健指導明細;
            // Two replacements happen here: the detail suffix becomes the update-time name, and
            // the prefix "mm40_" becomes "mm60_". The result can therefore name a table under a
            // different prefix than its source.
            return sql.Replace("明細C", "更新日時").Replace("mm40_", "mm60_");
        }
    }

}
