/*
 * Sets up the library before use: the licence flag in rzGlobal must be true before any database
 * call, because every connection checks it. doInit reads the USB key, sets the flag, then probes
 * the database and prepares the folders; doInitUsb does only the key step, and doInitForTest skips
 * the key and sets the flag directly. Failures in the key or database step are rethrown with the
 * original message appended.
 */
using System;

namespace mm50simple {
    /// <summary>
    /// マルチマーカー初期化する。
    /// ネットッワークUSBドングルのチェックと、データベース確認などの初期化を担う。
    /// </summary>
    public static class Program {
        /// <summary>
        /// init USB and database
        /// </summary>
        public static void doInit() {
            // USB認証
            try {
                string v = mmHaspKey.getHaspID();
            } catch ( Exception e ) {
                throw new Exception("USBキーのチェックでエラーが起きました。　（" + e.Message + "）");
            }
            // Must come before the database probe below, since ExistTable opens its connection
            // through the licence check.
            rzGlobal.isLicenceOK = true;

            // databaseチェック
            try {
                var c = mm40Database.ExistTable("mm40_団体");
            } catch (Exception e) {
                throw new Exception("データベースの接続でエラーが起きました。　（" + e.Message + "）");
            }

            // 実行環境
            実行環境.doInit();

            // 団体情報の初期化
            団体一覧.doInit();
        }

        /// <summary>
        /// init USB only. this function is for mm50trial app.
        /// </summary>
        public static void doInitUsb() {
            // USB認証
            try {
                var ret = mmHaspKey.isOK();
            } catch (Exception e) {
                throw new Exception("USBキーのチェックでエラーが起きました。　（" + e.Message + "）");
            }
            rzGlobal.isLicenceOK = true;

        }

        /// <summary>
        /// テスト環境構築用
        /// </summary>
        public static void doInitForTest() {
            rzGlobal.isLicenceOK = true;
            // databaseチェック
            try {
                var c = mm40Database.ExistTable("mm40_団体");
            } catch (Exception e) {
                throw new Exception("データベースの接続でエラーが起きました。　（" + e.Message + "）");
            }

            // 実行環境
            実行環境.doInit();

            // 団体情報の初期化
            団体一覧.doInit();
        }
    }
}
