using mm50Licence;  //USBキー使用

namespace mm50simple {
    /// <summary>
    /// USB認証でエラーがあればExceptionで返す
    /// </summary>
    public static class mmHaspKey {

        static internal mm50Licence.mm50licence mmLicence = new mm50licence();

        /// <summary>
        /// Exceptions thrown by the licence object propagate to the caller. Program.doInit relies
        /// on this to detect a missing key.
        /// </summary>
        public static string getHaspID() {
            return mmLicence.getHaspID();
        }

        /// <summary>
        /// Error is not zero
        /// </summary>
        public static int isOK() {
            return mmLicence.isOK() ? 0 : 1;
        }

        /// <summary>
        /// check data Sp.
        /// If all OK , return 0, or return nozero.
        /// </summary>
        /// <param name="yy"></param>
        /// <returns></returns>
        public static int checkPayLicence( out int yy ) {
            // yy is always 0. Only the return value carries the result.
            yy = 0;
            return mmLicence.isSpOK() ? 0 : 1;
        }

        /// <summary>
        /// ネットワーク版ならtrue
        /// </summary>
        public static bool isLicenceNetwork {
            get {
                return mmLicence.isLicenceNetwork();
            }
        }
    }
}
