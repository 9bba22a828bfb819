/*
 * Turns report phases into BackgroundWorker progress on a 0 to 100 scale and keeps the current
 * phase's range and message in static fields, so doShowSubItem places sub-steps inside the range
 * last set by doShow. Messages gives each phase a start, end and format string. The worker is
 * shared by all callers and must be assigned before reports go anywhere.
 */
using System.ComponentModel;

namespace mm50PlgExcelReport
{
    internal static class mmShowProgressMessage
    {
        static int chStart = 0;
        static int chEnd = 0;
        static string chMsg = "";
        internal static BackgroundWorker worker = null;
        internal static bool EnableDebug = false;
        internal class mmProgressMessage
        {
            internal string msg;
            internal int start;
            internal int end;
            internal int value { get; set; }
        }

        internal class Messages
        {
            public Messages() { }
            internal static  mmProgressMessage s10_エクセル起動中 = new mmProgressMessage { start = 5 ,msg = "エクセルを起動しています" };
            internal static  mmProgressMessage s20_テンプレート読み込み中 = new mmProgressMessage { start = 10,end = 20 ,msg = "{0}番目の帳票テンプレートを読み込んでいます" };
            internal static  mmProgressMessage s50_帳票作成中 = new mmProgressMessage { start = 20,end = 80 ,msg = "{0}件目の帳票を作成しています" };
            internal static  mmProgressMessage s80_まとめています = new mmProgressMessage { start = 80,end = 95 ,msg = "帳票をブックにまとめています" };
        }

        /// <summary>
        /// Reports the phase's start value with its message unformatted.
        /// </summary>
        internal static void doShow(mmProgressMessage pm)
        {
            chStart = pm.start;
            chEnd = pm.end;
            chMsg = pm.msg;
            if (worker != null)
            {
                worker.ReportProgress(pm.start, pm.msg);
            }
        }

        /// <summary>
        /// Splits the phase into count equal parts and reports the start of part index (1-based):
        /// s50 with count 4 and index 2 gives part 15, progress 35, and sets the current range to
        /// 35 to 50.
        /// </summary>
        internal static void doShow(mmProgressMessage pm, int index, int count)
        {
            string msg = string.Format(pm.msg, index, count);
            double part = (pm.end - pm.start) * 1.0 / count;
            int start = pm.start + (int)(part * (index - 1));
            chStart = start;
            chEnd = start + (int)part;
            chMsg = msg;
            if (worker != null)
            {
                worker.ReportProgress(start, msg);
            }
        }
        /// <param name="subIndex">１から始まる</param>
        internal static void doShowSubItem(string msg,int subIndex,int subCount)
        {
            // Splits the current range again: with range 35 to 50 and subCount 5, each step is 3,
            // so subIndex 3 reports 41, prefixed by the phase message; nothing is sent unless the
            // worker is busy.
            double part = (chEnd - chStart) * 1.0 / subCount;
            int progress = chStart + (int)(part * (subIndex - 1));
            string msgOut = chMsg + "：" + msg;
            if (worker != null && worker.IsBusy)
            {
                worker.ReportProgress(progress, msgOut);
            }
        }

        /// <summary>
        /// Debug messages are reported at a fixed 50 and only when EnableDebug is on.
        /// </summary>
        internal static void doDebug(string msg)
        {
            if (EnableDebug)
            {
                if (worker != null && worker.IsBusy)
                {
                    worker.ReportProgress(50, msg);
                }
            }
        }

    }
}
