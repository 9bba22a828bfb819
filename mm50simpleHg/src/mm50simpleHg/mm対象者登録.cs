/*
 * Registers health checks as guidance targets, changes a target's category, and removes targets
 * along with their dependent rows. Registration and removal run one SQL batch per id, with
 * placeholders replaced as text. The category change instead returns a parameterized SqlCommand
 * that is not executed, leaving the connection and execution to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using mm50simple;
namespace mm50simpleHg
{
    public class mm対象者登録
    {
        /// <summary>
        /// 対象者登録：健診ID一覧で指定する対象者を登録する。保健指導区分は、kbnで指定する
        ///		指定：kbn （-1:自動に任せる, 0: 対象外, それ以外は階層化レベル)
        /// 戻り：登録件数
        ///     *自動の場合、そぐわないものは登録スキップ
        /// </summary>
        /// <param name="kbn">-1:自動に任せる, 0: 対象外, それ以外は階層化レベル</param>
        public static int do登録(mm団体 dn, List<int> lst健診ID, int kbn)
        {
            // With kbn -1, the category comes from stratification step 4. Level 1 becomes 3 when
            // the 動機付け支援相当 candidate flag is 1, otherwise 1; level 2 becomes 2; level 3 becomes
            // 11; anything else, including NULL, becomes 99. Any other kbn, 0 included, is stored
            // as given. The NOT EXISTS guard skips already registered health checks, and ids with
            // no 共通 row insert nothing.
            string sql = @"
insert into
    {table_保健指導}
    ([健診ID], [保健指導区分])
select 
    {id},
    case
        when {区分} = -1 then
            case mm.[階層化_ステップ４]
            when 1 then 
                case
                when mm.[階層化_動機付け支援相当候補] = 1 then 3   -- 動機付け支援相当
                else 1      -- 積極的支援
                end
            when 2 then 2   -- 動機づけ支援
            when 3 then 11  -- 情報提供
            else 99  -- その他
            end
        else {区分}
    end 
from {table_共通} mm
where
    mm.[健診_健診データ番号] = {id}
    and
    not exists (select * from {table_保健指導} where [健診ID] = {id})
";
            sql = sql.Replace("{table_保健指導}", dn.Tables保健指導.sql保健指導)
                .Replace("{table_共通}", dn.Tables.sql共通)
                .Replace("{区分}", kbn.ToString());
            int ct = 0;
            foreach (int id in lst健診ID)
            {
                // Replacing into a new string keeps the {id} placeholder in sql for the next
                // iteration.
                string s = sql.Replace("{id}", id.ToString());
                int i = mm40Database.doSqlExec(s);
                ct += i;
            }
            return ct;
        }
        public static SqlCommand SqlCommandUpdate指導区分(mm団体 dn, int hoID, int kbn)
        {
            SqlCommand com = new SqlCommand();
            // Uses the same automatic mapping as do登録. Because of the left join, a guidance row
            // with no 共通 row has NULL step-4 values, so -1 sets 99.
            string sql = @"
update {table保健指導} 
set
    [保健指導区分] = case
        when @指導区分 = -1 then
            case mm.[階層化_ステップ４]
            when 1 then 
                case
                when mm.[階層化_動機付け支援相当候補] = 1 then 3   -- 動機付け支援相当
                else 1      -- 積極的支援
                end
            when 2 then 2   -- 動機づけ支援
            when 3 then 11  -- 情報提供
            else 99  -- その他
            end
        else @指導区分
        end 
from {table保健指導} ho
left join [{table_共通}] mm on ho.[健診ID] = mm.[健診_健診データ番号]
where [id] = @保健指導ID ;
";
            sql = sql.Replace("{table保健指導}", dn.Tables保健指導.sql保健指導)
                .Replace("{table_共通}", dn.Tables.sql共通);
            com.CommandText = sql;
            // Both values are bound as parameters here, not spliced into the text.
            com.Parameters.Add(new SqlParameter("@保健指導ID", hoID));
            com.Parameters.Add(new SqlParameter("@指導区分", kbn));
            return com;
        }
        public static int do解除(mm団体 dn, List<int> lst保健指導ID)
        {
            // The order matters. Goal rows are found through the detail IDs in a subquery, so they
            // must be deleted before the detail rows. The main row is deleted last, after every
            // row that refers to it.
            string sql = @"
delete from 
    {table_保健指導目標}
where
    [保健指導明細ID] in (select ID from {table_保健指導明細} where [保健指導ID] = {id})
;
delete from 
    {table_保健指導明細}  
where
    [保健指導ID] = {id}
;
delete from 
    {table_保健指導途中終了} 
where
    [保健指導ID] = {id}
;
delete from 
    {table_保健指導} 
where
    [ID] = {id}
;
";
            sql = sql.Replace("{table_保健指導}", dn.Tables保健指導.sql保健指導)
                .Replace("{table_保健指導明細}", dn.Tables保健指導.sql保健指導明細)
                .Replace("{table_保健指導目標}", dn.Tables保健指導.sql保健指導目標())
                .Replace("{table_保健指導途中終了}", dn.Tables保健指導.sql保健指導途中終了);

            int ct = 0;
            foreach (int id in lst保健指導ID)
            {
                string s = sql.Replace("{id}", id.ToString());
                mm40Database.doSqlExec(s);
                // The count goes up once per id whatever was deleted, so it counts ids processed,
                // including ids with no record.
                ct += 1;
            }
            return ct;
        }

    }

}
