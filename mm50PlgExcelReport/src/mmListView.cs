using System;
using System.Windows.Forms;

namespace mm50PlgExcelReport
{
    class mmListView
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        const UInt32 LVM_SETICONSPACING = 0x1035;
        /// <summary>
        /// Packs two 16-bit values into one int, low part first; the ushort cast stops a negative
        /// low part spreading its sign into the high bits.
        /// </summary>
        internal static int MakeLong(short lowPart, short highPart)
        {
            return (int)(((ushort)lowPart) | (uint)(highPart << 16));
        }
        internal static void SetSpacing(ListView listview, int x, int y)
        {
            // LVM_SETICONSPACING takes the horizontal spacing in the low word and the vertical in
            // the high word.
            IntPtr LPARAM = (IntPtr)((y * 65536) + x);
            SendMessage(listview.Handle, LVM_SETICONSPACING, IntPtr.Zero, LPARAM);
        }

    }
}
