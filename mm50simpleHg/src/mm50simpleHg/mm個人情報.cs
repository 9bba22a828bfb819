/*
 * Builds a one-line caption with name, sex, age and birth date for a health check record. The
 * private constructor loads one row from the health check data table and sets Exists. The shown
 * entry point is get氏名欄テキスト, which constructs an instance and reads mm氏名欄テキスト. When no row
 * matches, the fields stay at their defaults and the caption is empty.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using mm50simple;
namespace mm50simpleHg
{
    /// <summary>
    /// 個人情報一覧メッセージ
    /// </summary>
    public class mm個人情報
    {
        internal string mm名前漢字;
        internal string mm名前カナ;
        internal int mm性別;
        internal string mm性別_テキスト
        {
            get
            {
                // Only 1 and 2 have labels; any other stored code shows "？".
                switch (mm性別)
                {
                    case 1: return "男";
                    case 2: return "女";
                }
                return "？";
            }
        }
        internal int mm年度末年齢;
        internal DateTime mm生年月日;
        internal bool Exists = false;
        private mm個人情報(mm団体 dn, int mm健診ID)
        {
            string sql = @"
                select
                mm.個人_名前漢字, mm.個人_名前カナ,
                 mm.個人_性別,
                個人_年度末年齢, 
                [個人_生年月日] 
                from 
                 {table健診} mm 
                where  [健診_健診データ番号] = {ID}
            ";

            sql = sql.Replace("{table健診}", dn.Tables.sql健診データ).Replace("{ID}", mm健診ID.ToString());
            DataTable dt = mm40Database.doSqlQuery(sql);
            // An early return leaves the name, sex and age fields at their defaults.
            if (dt.Rows.Count == 0)
            {
                Exists = false;
                return;
            }

            DataRow dr = dt.Rows[0];
            Exists = true;
            mm名前漢字 = mm40Database.sqlCString(dr["個人_名前漢字"]);
            mm名前カナ = mm40Database.sqlCString(dr["個人_名前カナ"]);
            mm性別 = mm40Database.sqlCInt(dr["個人_性別"]);
            mm年度末年齢 = mm40Database.sqlCInt(dr["個人_年度末年齢"]);
            // An unparseable or empty birth date becomes MinValue, which the caption later shows
            // as "？".
            mm生年月日 = mmDatabase.mmSqlConvert.sqlCDate(dr["個人_生年月日"]);
        }
        public string mm氏名欄テキスト
        {
            get
            {
                if (!Exists) return "";
                string s = "";
                System.Globalization.CultureInfo culture
                    = System.Globalization.CultureInfo.CreateSpecificCulture("ja-JP");
                // CreateSpecificCulture returns a new writable culture, so its calendar can be
                // replaced. With the Japanese calendar, "g" prints the era name and "yy" prints
                // the year within that era.
                culture.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();

                s = mm生年月日 == DateTime.MinValue ? "？" : mm生年月日.ToString(@"gyy/MM/dd", culture);
                // The kana name is used when the kanji name is empty. The result looks like
                // "name（男）45歳 era-yy/MM/dd生".
                return string.Format(@"{0}（{1}）{2}歳 {3}生", mm名前漢字 != "" ? mm名前漢字 : mm名前カナ, mm性別_テキスト, mm年度末年齢, s);
            }
        }
        /// <summary>
        /// 氏名欄テキストを取得併合
        /// </summary>
        public static string get氏名欄テキスト(mm団体 dn, int mm健診ID)
        {
            mm個人情報 k = new mm個人情報(dn, mm健診ID);
            return k.mm氏名欄テキスト;
        }
    }

}
