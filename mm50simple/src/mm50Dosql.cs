/*
 * Reads group rows from the database and wraps a single row as an mm団体. The default methods read
 * the mm70 group view, while those in the plugin region read the mm50 view. Both paths need the
 * row to carry every column the mm団体 constructor reads, or the DataRow lookup throws.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace mm50simple {
    /// <summary>
    ///  団体情報一覧へのアクセスを提供するモジュール
    /// </summary>
    public static class 団体一覧 {

        /// <summary>
        /// 初期化
        /// </summary>
        internal static void doInit() {
        }

        /// <summary>
        /// 団体一覧リストを返す
        /// </summary>
        /// <returns>
        /// DataTableを返す
        /// 団体一覧
        /// </returns>
        public static DataTable get団体一覧() {
            return mm40Database.doSqlQuery("select * from [mm70_団体_v] order by [団体_名称] ");
        }

        /// <summary>
        /// 団体ItemsをList形式でかえす。
        /// 1団体だけの場合は全然処理が異なり、ここでは未対応。
        /// </summary>
        public static List<mm団体> Items {
            get {
                // plugin用では未実装
                return null;
            }
            
        }

        /// <summary>
        /// アクティブな団体Item情報を得る。
        /// </summary>
        /// <returns></returns>
        public static mm団体 getActive団体() {
            throw new ApplicationException("getActive団体()メソッドは削除されます");
        }

        /// <summary>
        /// 団体IDから団体情報を取得する。
        /// 団体が見つからない場合はExceptionを投げる。
        /// </summary>
        /// <param name="id">団体ID</param>
        /// <returns>団体情報</returns>
        public static mm団体 get団体(int id) {
            // The id is an int, so the formatted clause holds only digits, e.g. id 7 gives [団体_ID]
            // = 7.
            return xGet団体(string.Format("[団体_ID] = {0}", id));
        }

        private static mm団体 xGet団体(string sqlWhere) {
            // If several rows match, only the first one is used.
            DataTable dt = mm40Database.doSqlQuery("select * from [mm70_団体_v] where  " + sqlWhere);
            if (dt.Rows.Count == 0) {
                throw new Exception("団体が登録されていません。");
            }
            return new mm団体(dt.Rows[0]);
        }

        #region for rzplugin

        /// <summary>
        /// 団体IDから団体情報を取得する。
        /// 団体が見つからない場合はExceptionを投げる。
        /// </summary>
        /// <param name="id">団体ID</param>
        /// <returns>団体情報</returns>
        public static mm団体 mm40Get団体(int id) {
            // Same lookup as get団体 but against the mm50 view.
            string sql = "select * from [mm50_団体_v] where [団体_ID] = {0} ";
            sql = string.Format(sql, id);
            DataTable dt = mm40Database.doSqlQuery(sql);
            if (dt.Rows.Count == 0) {
                throw new Exception("団体が登録されていません。");
            }
            return new mm団体(dt.Rows[0]);
        }

        /// <summary>
        /// 団体一覧リストを返す
        /// </summary>
        /// <returns>
        /// DataTableを返す
        /// 団体一覧
        /// </returns>
        public static DataTable mm40Get団体一覧() {
            // Same listing as get団体一覧, taken from the mm50 view.
            return mm40Database.doSqlQuery("select * from [mm50_団体_v] order by [団体_名称] ");
        }

        /// <summary>
        /// mm60_団体が存在するか返す
        /// </summary>
        public static bool mm60Exist() {
            // ExistTable searches sysobjects, which also lists views, so this finds the view by
            // name.
            return mm40Database.ExistTable("mm50_団体_v");
        }

        #endregion

    }
}
