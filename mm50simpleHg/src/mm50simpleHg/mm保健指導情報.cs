/*
 * Holds the code tables for guidance categories and stratification levels, and reads a record's
 * category or a health check's stratification result from the database. Codes 1 to 4 form the base
 * title set. The extended set adds 11, 12, 13 and 99, and di保健指導区分コードInfo gives each of those
 * eight codes a title and a one-character abbreviation. The query methods convert the stored value
 * to int and map it through these tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using mm50simple;
namespace mm50simpleHg
{
    public class mm保健指導情報
    {
        public class mm保健指導区分Info
        {
            public int 区分コード;
            public string タイトル;
            public string タイトル頭文字;
        }
        public enum mm判定コード_e
        {
            mm積極的支援 = 1,
            mm動機づけ支援 = 2,
            mm情報提供 = 3,
            mm判定不能 = 4,
        }
        public static readonly Dictionary<int, String> di保健指導区分タイトル = new Dictionary<int, String>{
            { 1, "積極的支援"},
            { 2, "動機づけ支援"},
            { 3, "動機付け支援相当"},
            { 4, "モデル実施"},
        };
        /// <summary>
        /// The copy constructor takes the four base entries before the initializer adds the extra
        /// codes. This works because static fields initialize in textual order, and di保健指導区分タイトル is
        /// declared above. A key repeated from the base set would throw during type initialization.
        /// </summary>
        private static Dictionary<int, String> di保健指導区分コード_ＭＭ拡張 = new Dictionary<int, String>(di保健指導区分タイトル) {
                { 11, "情報提供"},
                { 12, "重症化予防"},
                { 13, "医療との連携"},
                { 99, "その他"},
        };
        /// <summary>
        /// Returns the shared instance itself, so any change made through it is seen by every
        /// caller.
        /// </summary>
        public static Dictionary<int, String> 保健指導区分コード_ＭＭ拡張 { get { return di保健指導区分コード_ＭＭ拡張; } }
        public static mm保健指導区分Info mmGet保健指導区分(mm団体 dn, int hoID)
        {
            string sql = string.Format("select [保健指導区分] from [{0}] where [ID] = {1}",
                dn.Tables保健指導.sql保健指導, hoID);
            object s = mm40Database.doSqlQueryValue(sql);
            int v = mm40Database.sqlCInt(s);
            // Any code missing from the table gets the placeholder title and dash. For example, a
            // stored 5 produces 区分コード 5 with "（未設定）" and "―".
            return !di保健指導区分コードInfo.ContainsKey(v) ?
                new mm保健指導区分Info() { 区分コード = v, タイトル = "（未設定）", タイトル頭文字 = "―" }
                : new mm保健指導区分Info() { 区分コード = v, タイトル = di保健指導区分コードInfo[v].タイトル, タイトル頭文字 = di保健指導区分コードInfo[v].タイトル頭文字 };

        }
        static Dictionary<int, mm保健指導区分Info> di保健指導区分コードInfo = new Dictionary<int, mm保健指導区分Info>{
            {1, new mm保健指導区分Info{タイトル = "積極的支援", タイトル頭文字 = "積", 区分コード = 1}},
            {2, new mm保健指導区分Info{タイトル = "動機づけ支援", タイトル頭文字 = "動", 区分コード = 2}},
            {3, new mm保健指導区分Info{タイトル = "動機付け支援相当", タイトル頭文字 = "相", 区分コード = 3}},
            {4, new mm保健指導区分Info{タイトル = "モデル実施", タイトル頭文字 = "モ", 区分コード = 4}},
            {11, new mm保健指導区分Info{タイトル = "情報提供", タイトル頭文字 = "情", 区分コード = 11}},
            {12, new mm保健指導区分Info{タイトル = "重症化予防", タイトル頭文字 = "重", 区分コード = 12}},
            {13, new mm保健指導区分Info{タイトル = "医療との連携", タイトル頭文字 = "医", 区分コード = 13}},
            {99, new mm保健指導区分Info{タイトル = "その他", タイトル頭文字 = "他", 区分コード = 99}},
        };
        public static Dictionary<mm判定コード_e, string> mm保健指導レベルタイトル { get; set; } = new Dictionary<mm判定コード_e, string> { 
                    {mm判定コード_e.mm積極的支援, "積極的支援"},
                    {mm判定コード_e.mm動機づけ支援, "動機づけ支援"},
                    {mm判定コード_e.mm情報提供, "情報提供"},
                    {mm判定コード_e.mm判定不能 , "判定不能"}
                };
        public static mm判定コード_e get階層化判定コード(mm団体 dn, int mm健診ID)
        {
            string sql = "select [階層化_ステップ４] from {table_共通} where [健診_健診データ番号] = {id}";
            sql = sql.Replace("{table_共通}", dn.Tables.sql共通).Replace("{id}", mm健診ID.ToString());
            DataTable dt = mm40Database.doSqlQuery(sql);
            // 0 is not a named member; it is returned when no row matches.
            mm判定コード_e r = 0;
            if (dt.Rows.Count > 0)
            {
                // The cast accepts any int, so an undefined stored value such as 7 passes through
                // as (mm判定コード_e)7.
                r = (mm判定コード_e)mm40Database.sqlCInt(dt.Rows[0]["階層化_ステップ４"]);
            }
            return r;
        }
        static string mmGet階層化判定タイトル(mm判定コード_e n)
        {
            // Undefined values, including the 0 returned for a missing row, show as "？？？".
            return mm保健指導レベルタイトル.ContainsKey(n) ? mm保健指導レベルタイトル[n] : "？？？";
        }

    }

}
