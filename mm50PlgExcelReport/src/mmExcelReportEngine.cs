/*
 * Fills Excel report templates with each selected record's data through Excel automation, exports
 * every sheet whose name contains 帳票 to XPS, and has the external mm50XpsMerge program join the
 * pages. doExec starts one Excel instance and opens every template workbook once into its template
 * object. It then calls xCreateReport for each record ID, which reuses those open workbooks.
 * Workbooks and Excel are closed in a finally block, so Excel is quit after cancellation or
 * failure as well. doExecMerge later bundles the XPS files in the output folder into one file for
 * some outputGroup values, and progress and cancellation go through the BackgroundWorker that
 * doExec hands to the static progress reporter.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Norrevo.Multimarker.ExcelLib;
using mm50simple;
using System.Linq;

namespace mm50PlgExcelReport
{
    internal class mmExcelReportEngine
    {

        /// <summary>
        /// Folder that receives all output files; the code appends the backslash itself when
        /// building paths.
        /// </summary>
        internal string outputFolderPath { get; set; }
        /// <summary>
        /// Templates to fill, in processing order; must be set before doExec, which opens each
        /// one's workbook and stores it in its workBook field.
        /// </summary>
        internal List<mmExcelReportTemplate> templates = null;
        internal outputType_e outputType = outputType_e.mmPDF;
        /// <summary>
        /// Read by doExecMerge and xBundleReports: mmPerson gets no bundle, mmBoth adds the bundle
        /// and keeps the per-record files, mmAll adds the bundle and deletes them.
        /// </summary>
        internal outputGroup_e outputGroup = outputGroup_e.mmPerson;
        internal mmExcelReportNames.mmOutputFileName_e outputFileNameType = mmExcelReportNames.mmOutputFileName_e.mm連番_氏名漢字;

        /// <summary>
        /// 最初の何件かに制限する
        /// ０で無制限
        /// </summary>
        internal int limitTop = 0;

        /// <summary>
        /// Created by doExec or doTestBundleExcelFiles when null, and set back to null after they
        /// quit Excel, so each run starts a fresh instance.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application xlsApp { get; set; }
        internal BackgroundWorker worker = null;

        /// <summary>
        /// Write-only; it forwards to the static flag that mmShowProgressMessage.doDebug checks.
        /// </summary>
        internal bool debugEnableDebugMessage { set { mmShowProgressMessage.EnableDebug = value; } }
        internal bool debugExcelVisible = false;
        internal bool debugSaveDataSheet = false;
        internal bool debugNotDeleteExcelBooks = false;
        internal bool debugBundleMoveWorksheet = false;

        /// <summary>
        /// Sent to mm50XpsMerge as "YxX" by xBundleReports; doExecMerge replaces it with its
        /// argument.
        /// </summary>
        internal System.Drawing.Point mmXpsFormPos = new System.Drawing.Point(100, 100);

        /// <summary>
        /// Both flags are set from the Excel version string whenever Excel is started here: "14.0"
        /// sets the first, "15.0" or "16.0" the second.
        /// </summary>
        private bool doNotCloseBeforeSave = false;
        private bool doReSaveBook = false;

        internal mmExcelReportEngine() { }

        public void doExec(mm団体 dn, List<int> mmIDs)
        {
            try
            {
                // The reporter is static and shared, so it is pointed at this engine's worker
                // before the first message.
                mmShowProgressMessage.worker = worker;
                mmShowProgressMessage.doShow(mmShowProgressMessage.Messages.s10_エクセル起動中);

                if (xlsApp == null)
                { 
                    xlsApp = new Microsoft.Office.Interop.Excel.Application();
                    xlsApp.Visible = debugExcelVisible;
                    doNotCloseBeforeSave = xlsApp.Version == "14.0";
                    doReSaveBook = xlsApp.Version == "15.0" || xlsApp.Version == "16.0";

                }
                Microsoft.Office.Interop.Excel.Workbooks wbs = xlsApp.Workbooks;

                foreach (var tp in templates)
                {
                    doCheckCancel();
                    mmShowProgressMessage.doShow(mmShowProgressMessage.Messages.s20_テンプレート読み込み中, tp.index, templates.Count);

                    // Each template is opened once and kept open for all records; xCreateReport
                    // overwrites its data area per record instead of reopening the file.
                    tp.workBook = wbs.Open(Filename: tp.filePath);

                }
                for (int i = 0; i < mmIDs.Count; i++)
                {
                    // Cancellation here ends the loop quietly, while doCheckCancel throws; either
                    // way the finally block closes Excel.
                    if(worker != null && worker.CancellationPending)
                    {
                        break;
                    }

                    // With limitTop 3 and 10 IDs, only indices 0 to 2 are processed; 0 means no
                    // cap.
                    if (limitTop > 0 && i >= limitTop)
                    {
                        break;
                    }
                    mmShowProgressMessage.doShow(mmShowProgressMessage.Messages.s50_帳票作成中, i + 1, mmIDs.Count);

                    xCreateReport(templates, dn, i, mmIDs[i]);

                }

                foreach (var tp in templates)
                {
                    // Closed without saving, so record data written into the templates never
                    // reaches the template files.
                    tp.workBook.Close(false);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // xlsApp is still null when Excel could not be started.
                if (xlsApp != null)
                {
                    // Workbook 1 is closed each time because closing shifts the rest down; this
                    // also closes templates left open when an exception skipped the loop above.
                    while (xlsApp.Workbooks.Count > 0)
                    {
                        Microsoft.Office.Interop.Excel.Workbook wb = xlsApp.Workbooks[1];
                        wb.Close(false);
                    }
                    xlsApp.Quit();
                    xlsApp = null;
                }
            }

        }

        internal void doExecMerge(System.Drawing.Point pos)
        {
            if (outputGroup == outputGroup_e.mmBoth || outputGroup == outputGroup_e.mmAll)
            {
                mmXpsFormPos = pos;
                xBundleReports(outputFolderPath, "帳票まとめ", templates.Count);
            }

        }
        /// <summary>
        /// Produces one record's output in two passes: first every template's mm50Data named area
        /// gets the record's data, then each template's 帳票 sheets are exported as separate XPS
        /// files, merged per record by mm50XpsMerge, and the separate files deleted. no is the
        /// 0-based position in the ID list and becomes the 1-based sequence number in file names.
        /// </summary>
        private void xCreateReport(List<mmExcelReportTemplate> templates,
                                            mm団体 dn,
                                            int no,
                                            int mmID)
        {

            string folderPath = outputFolderPath + "\\";

            string fileName = "";
            // Progress sub-step total; with 3 templates it is 3+1+3+1 = 8.
            int subCount = templates.Count + 1 + templates.Count + 1;
            int subIndex = 0;

            foreach (var tp in templates)
            {
                doCheckCancel();

                mmShowProgressMessage.doShowSubItem(
                    string.Format("データを読み込み中 「{0}」", tp.title),
                    subIndex++,
                    subCount);

                Microsoft.Office.Interop.Excel.Workbook wb = tp.workBook;

                Microsoft.Office.Interop.Excel.Worksheet ws = wb.Worksheets["データ"];


                // All templates receive this record's data before any sheet is exported in the
                // second pass.
                mmExcelReport.doUpdateDataNamedArea(wb, "mm50Data", dn, mmID);

                if (debugSaveDataSheet)
                {
                    fileName = mm個票ファイル名.getファイル名(dn, mmID, outputFileNameType, no + 1, tp.index);
                    string dataPath = folderPath + fileName + "_データ.xlsx";
                    wb.SaveCopyAs(dataPath);
                }
            }

            if (true)
            {
                List<string> xpsLocalPaths = new List<string>();

                foreach (var tp in templates)
                {
                    mmShowProgressMessage.doShowSubItem(
                        string.Format("XPSファイルを保存中「{0}」", tp.title),
                        subIndex++,
                        subCount);

                    Workbook wb = tp.workBook;
                    // sheetNo restarts for each template; the template index goes into getファイル名 to
                    // tell templates apart.
                    int sheetNo = 0;
                    foreach (Worksheet ws in wb.Worksheets)
                    {
                        // Any sheet whose name contains 帳票 anywhere is exported; other sheets,
                        // such as データ, are not.
                        if (ws.Name.Contains("帳票"))
                        {
                            doCheckCancel();
                            // Each 帳票 sheet of a template gets its own file, numbered in sheet
                            // order.
                            fileName = mm個票ファイル名.getファイル名(dn, mmID, outputFileNameType, no+1, tp.index);
                            // The second matching sheet of a template gets the suffix "_02.xps".
                            string xpsPath = folderPath + fileName + string.Format("_{0:00}", ++sheetNo) + ".xps";
                            ws.ExportAsFixedFormat(
                                Type: XlFixedFormatType.xlTypeXPS,
                                Filename: xpsPath,
                                Quality: XlFixedFormatQuality.xlQualityStandard,
                                IncludeDocProperties: true,
                                IgnorePrintAreas: false
                                );
                            xpsLocalPaths.Add(xpsPath);
                        }
                    }
                }

                mmShowProgressMessage.doShowSubItem(
                    string.Format("XPSファイルをまとめます"),
                    subIndex++,
                    subCount);

                //まとめる
                fileName = mm個票ファイル名.getファイル名(dn, mmID, outputFileNameType, no + 1);
                string allPath = folderPath + fileName + ".xps";
                // Page pattern from the 1-based record number: no 0 gives "001_*".
                string pages = String.Format("{0:000}_*", no + 1);
                // One quoted argument joins folder, file name, 0 and the pattern with slashes;
                // folderPath already ends with a backslash, which precedes the first slash.
                string arg = string.Format("\"{0}/{1}/{2}/{3}\"", folderPath, fileName, 0, pages);
                // A nonzero exit code aborts the whole run with an exception and leaves the
                // per-sheet XPS files in place.
                using (Process p = Process.Start(実行環境.フォルダ.AppFolderPath + "\\mm50XpsMerge", arg))
                {
                    p.WaitForExit();

                    if (p.ExitCode != 0)
                    {
                        throw new ApplicationException("XPSファイルを結合するときにエラーが起きました。");

                    }
                }

                // Reached only after a successful merge, so the separate files are removed only
                // once the merged file exists.
                xpsLocalPaths.ForEach(path => File.Delete(path));

            }
        }


        /// <summary>
        /// Builds the same debug data file name that xCreateReport uses with debugSaveDataSheet,
        /// without the folder.
        /// </summary>
        private string xGetFileNameWithDataSheet(mm団体 dn, int no ,int mmID, mmExcelReportTemplate tp)
        {
            string fileName = mm個票ファイル名.getファイル名(dn, mmID, outputFileNameType, no + 1,tp.index );

            return fileName + "_データ.xlsx";
        }

        /// <summary>
        /// Collects every sheet whose name contains 帳票, throws if there is none, selects them
        /// together as a group and exports to one XPS file from the first of them.
        /// </summary>
        private void xCvtXps(Workbook wb, string xpsFilePath)
        {
            List<string> workNames = new List<string>();
            foreach (Worksheet ws in wb.Worksheets)
            {
                if (ws.Name.Contains("帳票"))
                {
                    workNames.Add(ws.Name);
                }
            }
            if (workNames.Count == 0)
            {
                throw new ApplicationException("エクセル帳票のテンプレートに「帳票」で始まるシートがありません。");
            }

            string[] ss = workNames.ToArray();
            // Indexing Sheets with an array of names returns those sheets as one collection, which
            // Select then groups.
            Sheets ms = wb.Sheets[ss];
            ms.Select();

            Microsoft.Office.Interop.Excel.Worksheet frontWs = wb.Worksheets[ss[0]];
            frontWs.Activate();
            frontWs.ExportAsFixedFormat(
                Type: XlFixedFormatType.xlTypeXPS,
                Filename: xpsFilePath,
                Quality: XlFixedFormatQuality.xlQualityStandard,
                IncludeDocProperties: true,
                IgnorePrintAreas: false
                );

        }

        /// <summary>
        /// Runs xBundleReports on its own, starting Excel if needed, and in every case closes all
        /// workbooks and quits Excel afterwards, as doExec's finally block does.
        /// </summary>
        internal void doTestBundleExcelFiles( string pathFolder, string fileBaseName,int templateCount)
        {
            if (xlsApp == null)
            {
                xlsApp = new Microsoft.Office.Interop.Excel.Application();
                xlsApp.Visible = debugExcelVisible;
                doNotCloseBeforeSave = xlsApp.Version == "14.0";
                doReSaveBook = xlsApp.Version == "15.0" || xlsApp.Version == "16.0";

            }
            try
            {
                xBundleReports(pathFolder, fileBaseName, templateCount);
            }
            finally
            {
                while (xlsApp.Workbooks.Count > 0)
                {
                    var wb = xlsApp.Workbooks[1];
                    wb.Close(false);
                }
                xlsApp.Quit();

                xlsApp = null;
            }
        }

        //------------------------------
        // 指定フォルダにあるXPSファイルを
        //１つのXPSファイルにまとめる
        private void xBundleReports(string pathFolder, string fileBaseName,int templateCount)
        {
            // Fixed sub-step total used only for the deletion messages below.
            int subTotal = 20;
            int subIndex = 0;

            string destPath = pathFolder + "\\" + fileBaseName + ".xps";
            // Removing an earlier bundle first keeps it out of the file list, since the filter
            // below does not match its name.
            if (File.Exists(destPath))
            {
                File.Delete(destPath);
            }

            List<string> localPaths = new List<string>();


            string[] paths =
                Directory.GetFiles(pathFolder, "*.xps");
            foreach (string path in paths)
            {
                // Skips files whose names end in "_" + base name + ".xps".
                if (path.Contains("_" + fileBaseName + ".xps"))
                {
                    continue;
                }
                localPaths.Add(path);
            }

            localPaths.Sort();

            //まとめる
            if (localPaths.Count == 0)
            {
                // Fails when the folder holds no XPS file besides skipped ones.
                throw new ApplicationException("帳票をまとめようとしましたが、xpsファイルが見つかりませんでした。");
            }

            // The file list is not passed on; the tool gets folder, base name and form position,
            // so point (100, 200) ends the argument with "200x100".
            string arg = string.Format("\"{0}/{1}/{2}x{3}\"", 
                                    pathFolder, 
                                    fileBaseName,
                                    mmXpsFormPos.Y,
                                    mmXpsFormPos.X);
                using (Process p = Process.Start(実行環境.フォルダ.AppFolderPath + "\\mm50XpsMerge", arg))
                {
                    p.WaitForExit();
                    if(p.ExitCode != 0)
                    {
                        throw new ApplicationException("XPSファイルを結合するときにエラーが起きました。");

                    }
                }

                // Source files are deleted only for mmAll with debugNotDeleteExcelBooks off, and
                // only after the tool exited with 0.
                if (!debugNotDeleteExcelBooks)
                {
                    if (outputGroup == outputGroup_e.mmAll)
                    {
                        foreach (string localPath in localPaths)
                        {
                            mmShowProgressMessage.doShowSubItem(string.Format("余分なファイルを削除中 {0}", localPath), subIndex++, subTotal);
                            File.Delete(localPath);
                        }

                    }

                }
    }

        /// <summary>
        /// Deletes the first worksheet up to nSheets times but stops once one remains, since Excel
        /// requires a workbook to keep at least one sheet.
        /// </summary>
        private void ExcelDeleteSheets(Workbook wb,int nSheets)
        {
            for (int i = 1;i <= nSheets;i++)
            {
                if(wb.Worksheets.Count == 1)
                {
                    return;
                }
                // Always index 1, because each deletion shifts the remaining sheets forward.
                Microsoft.Office.Interop.Excel.Worksheet ws = wb.Worksheets[1];
                ws.Delete();
            }
        }

        internal enum outputType_e
        {
            mmPDF,
            mmExcel,
            mmXPS,
        }
        internal enum outputGroup_e
        {
            mmBoth,
            mmPerson,
            mmAll,
        }
        /// <summary>
        /// Throws to unwind the whole run; doExec's finally block then closes the workbooks and
        /// quits Excel.
        /// </summary>
        private void doCheckCancel()
        {
            if (worker != null && worker.CancellationPending)
            {
                throw new ApplicationException("中断しました");

            }
        }
        /// <summary>
        /// Its finalizer deletes the file at path, if it exists, when the object is collected.
        /// </summary>
        private class mmTempWorkbook
        {
            string path = "";

            private mmTempWorkbook()
            {

            }
            ~mmTempWorkbook()
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
    }
}
