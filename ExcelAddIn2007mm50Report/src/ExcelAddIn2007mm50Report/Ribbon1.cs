/*
 * Builds and drives a ribbon tab that lets a user design report workbooks in Excel. On load only
 * the help and info buttons of the report group are enabled, and a successful license check in
 * btStart_Click enables the rest. At construction, the medication and history galleries and the
 * checkup data gallery are built from the column table of engDesign, one design engine shared by
 * every handler; their items carry in Tag the setting object or style that the click handlers read
 * back. Most item handlers go in one order: xCheckAddin validates the active workbook,
 * xGetSelection gets the selected range, then engDesign writes the chosen item into it. Other
 * buttons create, open and save .xltx templates, import one record, export XPS, recolor judgement
 * colors and open the help PDF, with most errors shown in a message box.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelAddIn2007mm50Report
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this engine already exists when
        /// the constructor calls xCreateMenus, which reads its di健診データ列名 table to build the
        /// galleries.
        /// </summary>
        mm50EngExcelReportDesing engDesign = new mm50EngExcelReportDesing();

        /// <summary>
        /// Disables every control in groupReport except btHelp and btInfo. btStart lives in group2,
        /// so it stays usable, and its handler later re-enables the whole report group.
        /// </summary>
        private void Ribbon1_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
            foreach ( Microsoft.Office.Tools.Ribbon.RibbonControl ba in this.groupReport.Items )
            {
                // The empty branch leaves these two controls in their designer state, which is
                // enabled.
                if ( ba.Name == "btHelp" || ba.Name =="btInfo")
                {
                }
                else
                    ba.Enabled = false;
            }
          
        }

        /// <summary>
        /// Called from the constructor right after InitializeComponent, because the menus it fills
        /// must already exist. Each lookup uses the dictionary indexer, so a missing enum key
        /// throws KeyNotFoundException while the ribbon is being built.
        /// </summary>
        private void xCreateMenus()
        {
            // The order of these Add calls is the order the entries appear in each menu.
            this.menu既往.Items.Add(
                xCreateGallary既往スタイル(this.engDesign.di健診データ列名[mm50EngExcelReportDesing.mm健診データ_e.mm既往_脳血管] ,
                                       "脳血管")
                                   );
            this.menu既往.Items.Add(
                xCreateGallary既往スタイル(this.engDesign.di健診データ列名[mm50EngExcelReportDesing.mm健診データ_e.mm既往_心疾患],
                                       "心疾患")
                                   );
            this.menu既往.Items.Add(
                xCreateGallary既往スタイル(this.engDesign.di健診データ列名[mm50EngExcelReportDesing.mm健診データ_e.mm既往_腎不全],
                                       "腎不全")
                                   );

            this.menu服薬中.Items.Add(
                xCreateGallary服薬中スタイル(this.engDesign.di健診データ列名[mm50EngExcelReportDesing.mm健診データ_e.mm服薬_血圧],
                                       "血圧")
                                   );
            this.menu服薬中.Items.Add(
                xCreateGallary服薬中スタイル(this.engDesign.di健診データ列名[mm50EngExcelReportDesing.mm健診データ_e.mm服薬_血糖],
                                       "血糖")
                                   );
            this.menu服薬中.Items.Add(
                xCreateGallary服薬中スタイル(this.engDesign.di健診データ列名[mm50EngExcelReportDesing.mm健診データ_e.mm服薬_脂質],
                                       "脂質")
                                   );
           xAddGallaryItems健診データ();
        }

        /// <summary>
        /// The gallery Tag holds the history setting object, and each item Tag holds one display
        /// style enum. ga既往_Click combines the two on click, so both Tags must keep these types.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonGallery xCreateGallary既往スタイル(mm50EngExcelReportDesing.mm健診データ印字設定 ps , string title)
        {
            var ga = this.Factory.CreateRibbonGallery();
            
            ga.Label = title;
            ga.Tag = ps;
            ga.ItemImageSize = new System.Drawing.Size(32, 32);
            ga.OfficeImageId = "ServerProperties";

            // Keys become item Tags and values become the visible labels, for example style有_無 is
            // shown as 有／無.
            var ld = new Dictionary<  mm50EngExcelReportDesing.mm特殊印字項目スタイル, string>
            {
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style有り_無し , "有り／無し"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style有_無 , "有／無"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style既往_無し , "既往／無し"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style既_空白 , "既／（空白）"},
            };

            foreach (var i in ld.Keys)
            {
                var bt2 = this.Factory.CreateRibbonDropDownItem();
                bt2.Label = ld[i];
                bt2.Tag = i;
                bt2.OfficeImageId = "ActiveXLabel";
                ga.Items.Add(bt2);
            }
            // This handler is shared with the medication galleries, and it tells them apart only
            // by the label of the parent menu.
            ga.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga既往_Click);
            return ga;
        }
        /// <summary>
        /// Same construction as the history gallery, but it offers six styles, including the
        /// treatment and medication wordings.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonGallery xCreateGallary服薬中スタイル(mm50EngExcelReportDesing.mm健診データ印字設定 ps, string title)
        {
            var ga = this.Factory.CreateRibbonGallery();

            ga.Label = title;
            ga.Tag = ps;
            ga.ItemImageSize = new System.Drawing.Size(32, 32);
            ga.OfficeImageId = "ServerProperties";

            var ld = new Dictionary<mm50EngExcelReportDesing.mm特殊印字項目スタイル, string>
            {
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style有り_無し    , "有り／無し"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style有_無  , "有／無"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style治療中_無し   , "治療中／無し"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style治_空白    , "治／（空白）"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style服薬中_無し    , "服薬中／無し"},
                { mm50EngExcelReportDesing.mm特殊印字項目スタイル.style薬_空白    , "薬／（空白）"},
            };

            foreach (var i in ld.Keys)
            {
                var bt2 = this.Factory.CreateRibbonDropDownItem();
                bt2.Label = ld[i];
                bt2.Tag = i;
                bt2.OfficeImageId = "ActiveXLabel";
                ga.Items.Add(bt2);
            }
            // Medication galleries reach the same handler and are routed by the parent menu label
            // 服薬中.
            ga.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga既往_Click);
            return ga;
        }

        /// <summary>
        /// Takes the setting object from the clicked gallery's Tag and the style from the selected
        /// item's Tag. It writes the style onto that object before passing both to doSetData項目 with
        /// the selection.
        /// </summary>
        private void ga既往_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                xCheckAddin();
                Range r = xGetSelection();
                if (r == null){ return; }

                var mp = (Microsoft.Office.Tools.Ribbon.RibbonGallery)sender;
                var rItem = mp.SelectedItem;
                // The cast assumes the gallery sits directly in a RibbonMenu, as xCreateMenus
                // arranges. The comparisons must match the designer labels 既往歴 and 服薬中 exactly;
                // with any other label neither branch runs and the click does nothing.
                var menu = (Microsoft.Office.Tools.Ribbon.RibbonMenu)mp.Parent;
                if ( menu.Label == "既往歴")
                {
                    // If the Tag holds a different setting subtype, this cast throws
                    // InvalidCastException, and the catch below shows it as a message.
                    var df1 = (mm50EngExcelReportDesing.mm健診データ既往印字設定)mp.Tag;
                    df1.mm表示形式 = (mm50EngExcelReportDesing.mm特殊印字項目スタイル)rItem.Tag;

                    this.engDesign.doSetData項目(r, df1);
               }
                else if (menu.Label == "服薬中")
                {
                    var df1 = (mm50EngExcelReportDesing.mm健診データ服薬印字設定)mp.Tag;
                    df1.mm表示形式 = (mm50EngExcelReportDesing.mm特殊印字項目スタイル)rItem.Tag;

                    this.engDesign.doSetData項目( r, df1);
                }
            }catch(Exception ex)
               {
                   System.Windows.Forms.MessageBox.Show(ex.Message, "データ項目を設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
         }

        private void btデータ項目設定_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
              
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "データ項目を設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Acts on the whole selected range. Setting Formula to an empty string empties every cell,
        /// and ClearFormats removes their formatting. It does not call xCheckAddin, so it works in
        /// any workbook.
        /// </summary>
        private void btClear_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                Range r = xGetSelection();
                if (r == null) { return; }
                //  範囲を選択して行う処理
                r.Formula = "";
                r.ClearFormats();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "データ項目をクリア", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Works on the active cell only, not the whole selection. It rewrites the sheet reference
        /// through mmExcel参照式.cvt参照先シート and asks for confirmation only when the converted text
        /// differs from the original.
        /// </summary>
        private void bt参照式を修正_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                xCheckAddin();
                Range r = Globals.ThisAddIn.Application.ActiveCell;
                if ( r== null ) { return;}
                // An empty cell gives an empty formula string, so the next check returns before
                // any conversion.
                string s = r.Formula.ToString();
                if (s == "") { return; }

                string s2 = mmExcel参照式.cvt参照先シート(s);
                if ( s2 != s)
                {
                    // Button2 is the default, so pressing Enter keeps the original formula
                    // unchanged.
                    if ( MessageBox.Show( $"参照式を変更します。\n\n変更前：{s}\n変更後：{s2}\n\nよろしいですか？",
                                         "参照式を修正",
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question,
                                          MessageBoxDefaultButton.Button2) == DialogResult.Yes )
                    {
                        r.Formula = s2;
                    }

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "参照式を修正", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void spBtデータ項目設定_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {

        }

        /// <summary>
        /// Shows FormNew. On OK with a non-empty file name, it copies the chosen template into the
        /// template folder and opens the copy.
        /// </summary>
        private void bt新規帳票_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            //  新規帳票を作成して開く
            try
            {
                var df = new FormNew();
                df.ShowDialog();
                if ( df.DialogResult == System.Windows.Forms.DialogResult.OK && df.mmFileName != "" )
                {
                    //  コピー
                    var sFrom = df.mmTemplatePath;
                    var sPath = mmGlobals.templateFolderPath() ;

                    // For example, folder C:\T and name a.xltx give C:\T/a.xltx; Windows file
                    // calls accept the mixed separator.
                    var sTo = string.Format("{0}/{1}", sPath, df.mmFileName);
                    // File.Copy without the overwrite flag throws IOException if the target name
                    // already exists, so nothing is opened and the catch reports it.
                    System.IO.File.Copy(sFrom, sTo);
                    // The tenth positional argument is Editable. Setting it to true opens the
                    // .xltx template itself for editing instead of a new workbook based on it.
                    Globals.ThisAddIn.Application.Workbooks.Open(sTo,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value, true, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value);
                }


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "新規作成", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Exports the active sheet to one fixed file name, so each export replaces the previous
        /// file.
        /// </summary>
        private void btPDFOutput_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try{
    
                // The cast throws if the active sheet is not a Worksheet, for example a chart
                // sheet; the catch turns that into a message.
                Microsoft.Office.Interop.Excel.Worksheet ws = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;

                // For example, an output folder of D:\out gives D:\out\エクセル帳票\エクセルアドイン.xps. The
                // subfolder is created on first use.
                string sDir = string.Format(@"{0}\エクセル帳票", mmGlobals.mmActive団体.出力先フォルダ) ;
                if(!System.IO.Directory.Exists(sDir) ) {
                    System.IO.Directory.CreateDirectory(sDir);
                }

                string sPath = sDir + @"\エクセルアドイン.xps";
                // OpenAfterPublish set to true opens the written file in its viewer right after
                // the export.
                ws.ExportAsFixedFormat(
                            Type: Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypeXPS,
                            Filename: sPath,
                            Quality: Microsoft.Office.Interop.Excel.XlFixedFormatQuality.xlQualityStandard,
                            IncludeDocProperties: true,
                            IgnorePrintAreas: Type.Missing,
                            From: Type.Missing,
                            To: Type.Missing,
                            OpenAfterPublish:true,
                            FixedFormatExtClassPtr: Type.Missing
                            );
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "XPS出力", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
               
          

        }

        /// <summary>
        /// The selection form starts from the current global group. On OK, that group is written
        /// back to mmGlobals, and engDesign overwrites the data sheet with the chosen checkup
        /// record.
        /// </summary>
        private void btDataImport_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
             try
            {
                xCheckAddin();
                var df = new 個人特定.Form個人選択();
                df.mmActive団体 = mmGlobals.mmActive団体;
                df.ShowDialog();
                if ( df.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    mmGlobals.mmActive団体 = df.mmActive団体;
                    // Screen updating is switched off during the sheet rewrite. The success path
                    // and the catch both switch it back on.
                    Globals.ThisAddIn.Application.ScreenUpdating = false;

                    this.engDesign.doUpdateDataSheet(df.mmActive団体,df.mm健診ID);

                    Globals.ThisAddIn.Application.ScreenUpdating = true;
                    MessageBox.Show("データを読み込みました。", "データを読み込み", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "データ読み込み", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Globals.ThisAddIn.Application.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// At the first missing requirement, throws ApplicationException with a message for the
        /// user. The requirements are the sheets データ and 設定, the names mm50Data, mm50Color and
        /// mm50Version, and at least one sheet whose name contains 帳票. Callers run this first so
        /// the throw stops them before they touch the selection.
        /// </summary>
        private void xCheckAddin()
        {
            //  このエクセルアドインに必要な条件が整っているかチェックする
            Workbook w = Globals.ThisAddIn.Application.ActiveWorkbook;

            //  「データ」シートと「設定」シートが必要
            string errMsg = "「{0}」シートがありません。\n\n新規作成するか、保存した帳票テンプレートを開いてください。";
            if (Norrevo.Multimarker.ExcelLib.Util.ExistWorkSheet(w, "データ") == false) { throw new System.ApplicationException(string.Format(errMsg, "データ")); }
            if (Norrevo.Multimarker.ExcelLib.Util.ExistWorkSheet(w, "設定") == false) { throw new System.ApplicationException(string.Format(errMsg, "設定")); }

            //  名前の定義が必要
            var dcName = new Dictionary<string, string>
            {
                {"mm50Data","データ" },
                {"mm50Color","設定" },
                {"mm50Version","設定" }
            };
            foreach (var i in dcName.Keys)
            {
                // The dictionary value names the sheet where the missing name is expected, so the
                // message can point the user to it.
                if (Norrevo.Multimarker.ExcelLib.Util.ExistName(w, i) == false) { throw new System.ApplicationException(string.Format("名前定義「{0}」がありません。「{1}」シートに定義されているはずです。", i, dcName[i])); }
            }
            //  「帳票」を名前に含むシートが必要
            int iCnt = 0;
            // Application.Worksheets is the worksheet collection of the active workbook, the same
            // workbook checked above.
            foreach (Microsoft.Office.Interop.Excel.Worksheet item in Globals.ThisAddIn.Application.Worksheets)
            {
                if (item.Name.Contains("帳票"))
                {
                    iCnt = iCnt + 1;
                }
            }
            // Example: a workbook with only データ and 設定 counts 0 and throws; adding a sheet named
            // 帳票1 makes iCnt 1 and passes.
            if (iCnt == 0) { throw new System.ApplicationException("名前に「帳票」を含むシートがありません。"); }
        }
        /// <summary>
        /// Uses the overload of doSetData項目 that takes only the range, with no setting object.
        /// </summary>
        private void btその他項目_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                xCheckAddin();
                Range r = xGetSelection();
                if (r == null) { return; }
 
                this.engDesign.doSetData項目(r);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "データ項目を設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Adds one item per entry of di健診データ列名, with Title as the label and the setting object as
        /// the Tag. Entries whose exact runtime type is the medication or history setting type are
        /// skipped, because xCreateMenus places them in their own menus. The exact-type test means
        /// a subclass of those types would still be listed.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonGallery xAddGallaryItems健診データ()
        {
            var ga = this.ga健診データ;
            ga.Tag = 0;
            ga.ItemImageSize = new System.Drawing.Size(32, 32);
            ga.OfficeImageId = "ServerProperties";

            foreach(mm50EngExcelReportDesing.mm健診データ_e k in this.engDesign.di健診データ列名.Keys)
            {
                var bt = this.Factory.CreateRibbonDropDownItem();
                var d1 = this.engDesign.di健診データ列名[k];
                if ( d1.GetType().Equals(typeof(mm50EngExcelReportDesing.mm健診データ服薬印字設定)))
                {
                    continue;   //  これはメニューに追加しない
                }
                else if (d1.GetType().Equals(typeof(mm50EngExcelReportDesing.mm健診データ既往印字設定)))
                {
                    continue;  //  これはメニューに追加しない
                }
                bt.Label = d1.Title;
                bt.Tag = d1;
                bt.OfficeImageId = "ActiveXLabel";
                ga.Items.Add(bt);
            }
            // The designer also attaches ga健診データ_Click to this gallery, so a click raises both
            // handlers.
            ga.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga健診_Click);
            return ga;
        }
        /// <summary>
        /// Casts the selected item's Tag back to the base setting type and writes it into the
        /// selection, with screen updating off during the write.
        /// </summary>
        private void ga健診_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                xCheckAddin();
                Range r = xGetSelection();
                if (r == null) { return; }
                var mp = (Microsoft.Office.Tools.Ribbon.RibbonGallery)sender;
                var rItem = mp.SelectedItem;
                var df = (mm50EngExcelReportDesing.mm健診データ印字設定)rItem.Tag;
                Debug.WriteLine("# ga健診 = " + df.Title );
                Globals.ThisAddIn.Application.ScreenUpdating = false;

                this.engDesign.doSetData項目(r, df);

                Globals.ThisAddIn.Application.ScreenUpdating = true;
              

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "データ項目を設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Globals.ThisAddIn.Application.ScreenUpdating = true;
            }

        }

        /// <summary>
        /// Builds a button from 列名一覧_個人情報, which throws KeyNotFoundException for an absent key. The
        /// button Tag keeps the enum and clicks go to ga個人情報_Click.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonControl xCreateSubmenu個人情報(mm50EngExcelReportDesing.項目一覧_e mm項目)
        {
            var d = this.engDesign.列名一覧_個人情報[mm項目];
            var bt = this.Factory.CreateRibbonButton();
            bt.Label = d.Title;
            bt.Tag = mm項目;
            bt.OfficeImageId = "ServerProperties";
            bt.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga個人情報_Click);
            return bt;
        }

        /// <summary>
        /// Validates the workbook and selection, then writes only the clicked button's label to the
        /// debug output.
        /// </summary>
        private void ga個人情報_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                xCheckAddin();
                Range r = xGetSelection();
                if (r == null) { return; }
                if (sender.GetType() == typeof(Microsoft.Office.Tools.Ribbon.RibbonButton))
                {
                    var mp = (Microsoft.Office.Tools.Ribbon.RibbonButton)sender;
                    Debug.WriteLine("# ga個人情報 = " + mp.Label);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "データ項目を設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }

        /// <summary>
        /// Shared by the personal-info galleries and the 生年月日 button from the designer. A gallery
        /// supplies its key from the selected item's Tag string, a button from its Label; 生年月日
        /// matches a dictionary key directly. The runtime type name is compared too, because the
        /// factory returns implementation objects named RibbonGalleryImpl and RibbonButtonImpl.
        /// </summary>
        private void ga氏名_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            xCheckAddin();
            Range r = xGetSelection();
            if (r == null) { return; }
            string sTag = "";
            if (sender.GetType().Equals(typeof(Microsoft.Office.Tools.Ribbon.RibbonGallery)) ||
                sender.GetType().Name.Equals("RibbonGalleryImpl"))
            {
                var mp = (Microsoft.Office.Tools.Ribbon.RibbonGallery)sender;
                var rItem = mp.SelectedItem;
                sTag = rItem.Tag.ToString();
            }
            else if (sender.GetType().Equals(typeof(Microsoft.Office.Tools.Ribbon.RibbonButton)) ||
                sender.GetType().Name.Equals("RibbonButtonImpl"))
            {
                var bt = (Microsoft.Office.Tools.Ribbon.RibbonButton)sender;
                sTag = bt.Label;
            }
            else
            {
                throw new System.ApplicationException($"メニューの名前が不明です。メニューの型は「{sender.GetType().Name}」です。");
            }
            // Maps the menu key to the data column name passed to doSetData項目. A key that is
            // neither here nor a sex option falls to default and writes nothing.
            var dc = new System.Collections.Generic.Dictionary<string, string>
            {
                {"氏名漢字","個人_名前漢字" },
                {"氏名カナ","個人_名前カナ" },
                {"健診日年齢","個人_健診日年齢" },
                {"年度末年齢","個人_年度末年齢" },
                {"個人番号","個人番号" },
                {"受診券整理番号","個人_受診券整理番号" },
                {"利用券整理番号","個人_利用券整理番号" },
                {"被保険者証記号","個人_被保険者証等記号" },
                {"被保険者証番号","個人_被保険者証等番号" },
                {"生年月日","個人_生年月日" }
            };
             switch (sTag)
            {
                // Both sex options use the column 個人_性別_テキスト and differ only in the third
                // argument: an empty string for 男／女, or the format text [=0] ;＠性 for 男性／女性.
                case "性別_男":
                    this.engDesign.doSetData項目(r, "個人_性別_テキスト","" );
                    break;
                case "性別_男性":
                    this.engDesign.doSetData項目(r, "個人_性別_テキスト", "[=0] ;＠性");
                    break;
                default:
                    if(dc.ContainsKey(sTag))
                        this.engDesign.doSetData項目(r, dc[sTag], "");
                    break;

            }
        }
           
            private void ga健診データ_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
           
        }
        /// <summary>
        /// Returns null when there is no active cell, for example with no workbook open. It also
        /// returns null when Selection is not a Range, such as a selected shape, because the failed
        /// cast is swallowed. Otherwise it returns the whole selected range, not only its corner
        /// cell.
        /// </summary>
        Range xGetSelection()
        {
            //  選択範囲の左上隅セルを取得
            //  なんか選ばれているかどうか
            Range r = Globals.ThisAddIn.Application.ActiveCell;
            if (r == null) { return null; }
            var o = Globals.ThisAddIn.Application.Selection;
            Range r2 = null;
            try
            {
                r2 = (Microsoft.Office.Interop.Excel.Range)o;
            }catch(Exception )
            {

            }
            return r2;
        }

        private void button5_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {

        }

        /// <summary>
        /// Lists .xltx files starting in the template folder, and RestoreDirectory puts the
        /// process's current directory back afterward. As in bt新規帳票_Click, the template is opened
        /// editable.
        /// </summary>
        private void btOpen_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {

                string sPath =  mmGlobals.templateFolderPath() ;
                this.openFileDialog1.InitialDirectory = sPath;
                this.openFileDialog1.RestoreDirectory = true;
                this.openFileDialog1.FileName = "";
                this.openFileDialog1.Filter = "エクセル帳票テンプレート(*.xltx)|*.xltx";

                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // ファイルやフォルダを選択後のの処理
                    sPath = this.openFileDialog1.FileName;
                    Globals.ThisAddIn.Application.Workbooks.Open(sPath,
                                                                                                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                                                                                    Missing.Value, Missing.Value, Missing.Value, true, Missing.Value, Missing.Value,
                                                                                                    Missing.Value, Missing.Value, Missing.Value);


                }
            }
            catch (Exception ex)
            {
            System.Windows.Forms.MessageBox.Show(ex.Message, "開く", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        }

        /// <summary>
        /// If the active workbook is already an .xltx template whose full path contains the
        /// template folder path, it is saved in place; otherwise a dialog saves it as a template.
        /// The test is a substring match: with folder C:\T, both C:\T\a.xltx and C:\T2\a.xltx save
        /// in place, while a .xlsx anywhere opens the dialog.
        /// </summary>
        private void btSave_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {

                string sPath = mmGlobals.templateFolderPath() ;
                Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                    if ( wb.FileFormat == XlFileFormat.xlOpenXMLTemplate  && wb.FullName.Contains(sPath))
                {
                    //  上書き
                    wb.Save();
                }
                else
                {
                    this.saveFileDialog1.InitialDirectory = sPath;
                    // The dialog is prefilled with the current workbook name, for example Book1.
                    this.saveFileDialog1.FileName = wb.Name;
                    this.saveFileDialog1.Filter = "エクセル帳票テンプレート(*.xltx)|*.xltx";
                    // OKボタンがクリックされたとき
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        sPath = this.saveFileDialog1.FileName;
                        wb.SaveAs(sPath, XlFileFormat.xlOpenXMLTemplate);

                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "保存", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// After xCheckAddin passes, it looks for a defined name containing !mm50Data, which is how
        /// a sheet-scoped copy is named, and deletes the first one found after a warning. Only one
        /// such copy is removed per click; the workbook-level mm50Data has no ! and is kept. The
        /// final message is shown even after a deletion.
        /// </summary>
        private void btCheck_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                xCheckAddin();
                //  このエクセルアドインに必要な条件が整っているかチェックする
                Workbook w = Globals.ThisAddIn.Application.ActiveWorkbook;
                Name n = null;
                foreach(Name n2 in w.Names)
                {
                    if (n2.Name.Contains("!mm50Data"))
                    { 
                        n = n2;
                        break;
                    }
                }
                if (n != null)
                {
                    var sMsg = string.Format("名前の定義に「mm50Data」が２個以上登録されています。\n\n余分な名前「{0}」を削除します。", n.Name);
                    System.Windows.Forms.MessageBox.Show(sMsg, "帳票をチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    n.Delete();
                }
                System.Windows.Forms.MessageBox.Show("エクセル帳票に問題は見つかりませんでした。", "帳票をチェック", MessageBoxButtons.OK, MessageBoxIcon.Information);
             }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "帳票をチェック", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button3_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {

        }

        /// <summary>
        /// IntPtr.Size is 4 bytes in a 32-bit process and 8 in a 64-bit one, so id becomes 32 or
        /// 64. The text also shows the file version.
        /// </summary>
        private void button3_Click_1(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // 32bit or 64bit

            var   id =
	    System.IntPtr.Size * 8 ;
            string sMsg = $"マルチマーカー エクセルアドイン（{id}ビット版）\n\n{this.Version}";
            System.Windows.Forms.MessageBox.Show(sMsg, "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Holds the timer used by btStart_Click to write the duration of each startup step to the
        /// debug output.
        /// </summary>
        System.Diagnostics.Stopwatch sw = null;
        /// <summary>
        /// Shows the wait cursor and requires both license checks. With a network license, it loads
        /// the server name from the connection manager; otherwise the name stays empty. Then it
        /// initializes the remote layer and reads mmGlobals.mm列情報一覧. Only when every step succeeds
        /// are the groupReport controls enabled, and finally restores the cursor in every case.
        /// </summary>
        private void btStart_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                Globals.ThisAddIn.Application.Cursor = Excel.XlMousePointer.xlWait;
                sw = new Stopwatch();
                sw.Start();
                mm50Licence.mm50licence lx = new mm50Licence.mm50licence();


                // With &&, isSpOK is not called when isOkNoUSB returns false.
                bool b = lx.isOkNoUSB() && lx.isSpOK();

                if (b == false)
                {
                    throw new ApplicationException("マルチマーカーのライセンスとサポートライセンスが必要です。");
                }
                sw.Stop();
                Debug.WriteLine("# sw " + sw.ElapsedMilliseconds);
                sw.Reset();
                sw.Start();
                string serverName = "";
                if (lx.isLicenceNetwork())
                {
                    //  エリア番号を取得
                    mm50app.mm50接続管理 db = new mm50app.mm50接続管理();
                    db.doLoad();
                    serverName = db.SelectedServer;
                }

                // The server name is assigned before doInitForTest runs, so initialization sees
                // the chosen server, or an empty string for a non-network license.
                mm50simple.mm50remote.ServerName = serverName;
                mm50simple.Program.doInitForTest();
                sw.Stop();

                Debug.WriteLine("# sw doInitForTest " + sw.ElapsedMilliseconds);
                sw.Reset();
                sw.Start();
                var d = mmGlobals.mm列情報一覧;
                sw.Stop();
                Debug.WriteLine("# sw mm列情報一覧 " + sw.ElapsedMilliseconds);
                // Enables every control in the report group, including btHelp and btInfo, which
                // were already enabled.
                foreach (Microsoft.Office.Tools.Ribbon.RibbonControl ba in this.groupReport.Items)
                {
                    ba.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "使用開始", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Globals.ThisAddIn.Application.Cursor = Excel.XlMousePointer.xlDefault;
            }
            }

        /// <summary>
        /// Shows FormColor. On OK, it asks engDesign to recolor the judgement colors on all sheets
        /// of the active workbook.
        /// </summary>
        private void btColor_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                var df = new FormColor();
                df.ShowDialog();
                if (df.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Globals.ThisAddIn.Application.Cursor = Excel.XlMousePointer.xlWait;
                    // DoEvents lets the wait cursor appear before the long recolor blocks the UI
                    // thread.
                    System.Windows.Forms.Application.DoEvents();
                    this.engDesign.doChange全シート判定色(Globals.ThisAddIn.Application.ActiveWorkbook);
                    System.Windows.Forms.MessageBox.Show("判定色を変更しました。", "判定色を設定", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "判定色を設定", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                Globals.ThisAddIn.Application.Cursor = Excel.XlMousePointer.xlDefault;
            }
        }

        private void button2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Range r = xGetSelection();

        }

     

        /// <summary>
        /// Example: install folder C:\mm gives C:\mm\app\ヘルプ\エクセルアドイン.pdf. If the file is missing,
        /// it throws with that path. Process.Start opens the file with its associated program and
        /// returns null when no new process was started, which the following check handles.
        /// </summary>
        private void btHelp_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                string sPath = mmGlobals.installFolderPath();
                string sFile = "エクセルアドイン";
                sPath = string.Format("{0}\\app\\ヘルプ\\{1}.pdf", sPath, sFile);
                if( System.IO.File.Exists(sPath) == false)
                {
                    throw new ApplicationException(string.Format("ヘルプファイルが見つかりません。\n\n{0}", sPath));
                }
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(sPath);
                if (p != null)
                {
                    // Waits at most 1000 ms for the viewer to become idle, then releases the
                    // process handle without closing the viewer. A viewer that handed the file
                    // to a running one has already exited, and the help is open all the same.
                    try
                    {
                        p.WaitForInputIdle(1000);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    finally
                    {
                        p.Close();
                        p.Dispose();
                    }
                }


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "ヘルプ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads AssemblyFileVersionAttribute from the executing assembly and returns its version
        /// string, shown by the info button.
        /// </summary>
        string Version
        {
            get
            {
                var ver = Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(System.Reflection.AssemblyFileVersionAttribute))
                               as System.Reflection.AssemblyFileVersionAttribute;
                return ver.Version;
            }
        }
    }
}
