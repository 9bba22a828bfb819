// Stand-in for the licence dongle library mm50Licence (the USB key and its driver are a device this
// machine lacks). It ALWAYS refuses: no key is found, no licence is valid. Nothing can set it to pass.
using System;

namespace mm50Licence {
    public class mm50licence {

        /// <summary>
        /// The id of the USB key. No key is attached, so this throws as a missing key does.
        /// </summary>
        public string getHaspID() {
            throw new Exception("USBキーが見つかりません。");
        }

        public bool isOK() {
            return false;
        }

        public bool isSpOK() {
            return false;
        }

        public bool isOkNoUSB() {
            return false;
        }

        public bool isLicenceNetwork() {
            return false;
        }
    }
}
