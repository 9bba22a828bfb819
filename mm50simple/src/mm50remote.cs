/*
 * Holds the server choice that getSqlConnection reads for every new connection, plus a connection
 * test that records its outcome in isConnect.
 */
using System;

namespace mm50simple {
    public static class mm50remote {

        public static string ServerName {
            set { xServerName = value; }
            get { return xServerName; }
        }

        /// <summary>
        /// Windows認証を使用する場合はtrue
        /// </summary>
        public static bool withWindows認証 { get; set; }

        public static void doCheck() {
            try {
                // Cleared first so a failed check leaves it false; the query only proves that a
                // round trip works.
                isConnect = false;
                mm40Database.doSqlQuery("select SUSER_SNAME ()");
                isConnect = true;
            } catch ( Exception e ) {
                throw new ApplicationException("マルチマーカーデータベースに接続できませんでした。\n\n" + e.Message);
            }
        }

        static string xServerName = "localhost";
        public static bool isConnect = false;
    }
}
