namespace ExcelAddIn2007mm50Report
{
    partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components = null;

        public Ribbon1()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
            xCreateMenus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl1 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl2 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl3 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl4 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl5 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl6 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl7 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl8 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl9 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl10 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl11 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl12 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl13 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl14 = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem ribbonDropDownItemImpl15 = this.Factory.CreateRibbonDropDownItem();
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.btStart = this.Factory.CreateRibbonButton();
            this.groupReport = this.Factory.CreateRibbonGroup();
            this.bt新規帳票 = this.Factory.CreateRibbonButton();
            this.btOpen = this.Factory.CreateRibbonButton();
            this.btSave = this.Factory.CreateRibbonButton();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.btCheck = this.Factory.CreateRibbonButton();
            this.separator3 = this.Factory.CreateRibbonSeparator();
            this.spBtデータ項目設定 = this.Factory.CreateRibbonSplitButton();
            this.menu個人情報 = this.Factory.CreateRibbonMenu();
            this.ga氏名 = this.Factory.CreateRibbonGallery();
            this.ga性別 = this.Factory.CreateRibbonGallery();
            this.button1 = this.Factory.CreateRibbonButton();
            this.ga生年月日 = this.Factory.CreateRibbonGallery();
            this.ga年齢 = this.Factory.CreateRibbonGallery();
            this.ga被保険者証 = this.Factory.CreateRibbonGallery();
            this.ga番号 = this.Factory.CreateRibbonGallery();
            this.ga健診データ = this.Factory.CreateRibbonGallery();
            this.menu服薬中 = this.Factory.CreateRibbonMenu();
            this.menu既往 = this.Factory.CreateRibbonMenu();
            this.btその他項目 = this.Factory.CreateRibbonButton();
            this.btClear = this.Factory.CreateRibbonButton();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.btDataImport = this.Factory.CreateRibbonButton();
            this.btPDFOutput = this.Factory.CreateRibbonButton();
            this.separator5 = this.Factory.CreateRibbonSeparator();
            this.btColor = this.Factory.CreateRibbonButton();
            this.separator4 = this.Factory.CreateRibbonSeparator();
            this.btHelp = this.Factory.CreateRibbonButton();
            this.btInfo = this.Factory.CreateRibbonButton();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.button2 = this.Factory.CreateRibbonButton();
            this.bt参照式を修正 = this.Factory.CreateRibbonButton();
            this.bt経年表 = this.Factory.CreateRibbonButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tab1.SuspendLayout();
            this.group2.SuspendLayout();
            this.groupReport.SuspendLayout();
            this.group1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.group2);
            this.tab1.Groups.Add(this.groupReport);
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "マルチマーカー８";
            this.tab1.Name = "tab1";
            // 
            // group2
            // 
            this.group2.Items.Add(this.btStart);
            this.group2.Label = "ライセンス";
            this.group2.Name = "group2";
            // 
            // btStart
            // 
            this.btStart.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btStart.Image = global::ExcelAddIn2007mm50Report.Properties.Resources.ver8_48;
            this.btStart.Label = "使用開始";
            this.btStart.Name = "btStart";
            this.btStart.ShowImage = true;
            this.btStart.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btStart_Click);
            // 
            // groupReport
            // 
            this.groupReport.Items.Add(this.bt新規帳票);
            this.groupReport.Items.Add(this.btOpen);
            this.groupReport.Items.Add(this.btSave);
            this.groupReport.Items.Add(this.separator1);
            this.groupReport.Items.Add(this.btCheck);
            this.groupReport.Items.Add(this.separator3);
            this.groupReport.Items.Add(this.spBtデータ項目設定);
            this.groupReport.Items.Add(this.btClear);
            this.groupReport.Items.Add(this.separator2);
            this.groupReport.Items.Add(this.btDataImport);
            this.groupReport.Items.Add(this.btPDFOutput);
            this.groupReport.Items.Add(this.separator5);
            this.groupReport.Items.Add(this.btColor);
            this.groupReport.Items.Add(this.separator4);
            this.groupReport.Items.Add(this.btHelp);
            this.groupReport.Items.Add(this.btInfo);
            this.groupReport.Label = "エクセル帳票デザイン";
            this.groupReport.Name = "groupReport";
            // 
            // bt新規帳票
            // 
            this.bt新規帳票.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.bt新規帳票.Label = "新規帳票";
            this.bt新規帳票.Name = "bt新規帳票";
            this.bt新規帳票.OfficeImageId = "NewTableStyleWord";
            this.bt新規帳票.ScreenTip = "エクセル帳票をデザインするワークブックを新規作成して開きます。";
            this.bt新規帳票.ShowImage = true;
            this.bt新規帳票.SuperTip = "新規作成したワークブックの「データ」シートは削除しないでください。それ以外のシートに帳票をデザインします。";
            this.bt新規帳票.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.bt新規帳票_Click);
            // 
            // btOpen
            // 
            this.btOpen.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btOpen.Label = "開く";
            this.btOpen.Name = "btOpen";
            this.btOpen.OfficeImageId = "FileOpen";
            this.btOpen.ScreenTip = "マイ帳票を開きます。";
            this.btOpen.ShowImage = true;
            this.btOpen.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btOpen_Click);
            // 
            // btSave
            // 
            this.btSave.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btSave.Description = "マイ帳票を保存します。";
            this.btSave.Label = "保存";
            this.btSave.Name = "btSave";
            this.btSave.OfficeImageId = "SaveAndClose";
            this.btSave.ScreenTip = "マイ帳票を既定のフォルダに保存します。";
            this.btSave.ShowImage = true;
            this.btSave.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btSave_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // btCheck
            // 
            this.btCheck.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btCheck.Label = "帳票をチェック";
            this.btCheck.Name = "btCheck";
            this.btCheck.OfficeImageId = "MarkTaskComplete";
            this.btCheck.ScreenTip = "開いている帳票をチェックします。";
            this.btCheck.ShowImage = true;
            this.btCheck.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btCheck_Click);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            // 
            // spBtデータ項目設定
            // 
            this.spBtデータ項目設定.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.spBtデータ項目設定.Items.Add(this.menu個人情報);
            this.spBtデータ項目設定.Items.Add(this.ga健診データ);
            this.spBtデータ項目設定.Items.Add(this.menu服薬中);
            this.spBtデータ項目設定.Items.Add(this.menu既往);
            this.spBtデータ項目設定.Items.Add(this.btその他項目);
            this.spBtデータ項目設定.ItemSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.spBtデータ項目設定.Label = "印字データの設定";
            this.spBtデータ項目設定.Name = "spBtデータ項目設定";
            this.spBtデータ項目設定.OfficeImageId = "CreateForm";
            this.spBtデータ項目設定.ScreenTip = "セルに印字する項目を設定します。";
            this.spBtデータ項目設定.SuperTip = "複数個のセルを選ぶと経年データとして印字設定します。選択範囲の左上から右下へかけて健診日の順に5回分のデータが印字設定されます。";
            this.spBtデータ項目設定.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.spBtデータ項目設定_Click);
            // 
            // menu個人情報
            // 
            this.menu個人情報.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.menu個人情報.Items.Add(this.ga氏名);
            this.menu個人情報.Items.Add(this.ga性別);
            this.menu個人情報.Items.Add(this.button1);
            this.menu個人情報.Items.Add(this.ga生年月日);
            this.menu個人情報.Items.Add(this.ga年齢);
            this.menu個人情報.Items.Add(this.ga被保険者証);
            this.menu個人情報.Items.Add(this.ga番号);
            this.menu個人情報.ItemSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.menu個人情報.Label = "個人情報";
            this.menu個人情報.Name = "menu個人情報";
            this.menu個人情報.OfficeImageId = "ServerProperties";
            this.menu個人情報.ShowImage = true;
            // 
            // ga氏名
            // 
            this.ga氏名.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ga氏名.ItemImageSize = new System.Drawing.Size(32, 32);
            ribbonDropDownItemImpl1.Label = "丸智五郎";
            ribbonDropDownItemImpl1.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl1.ScreenTip = "氏名を漢字で";
            ribbonDropDownItemImpl1.Tag = "氏名漢字";
            ribbonDropDownItemImpl2.Label = "マルチゴロウ";
            ribbonDropDownItemImpl2.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl2.ScreenTip = "氏名をカタカナで";
            ribbonDropDownItemImpl2.Tag = "氏名カナ";
            this.ga氏名.Items.Add(ribbonDropDownItemImpl1);
            this.ga氏名.Items.Add(ribbonDropDownItemImpl2);
            this.ga氏名.Label = "氏名";
            this.ga氏名.Name = "ga氏名";
            this.ga氏名.OfficeImageId = "ServerProperties";
            this.ga氏名.ShowImage = true;
            this.ga氏名.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga氏名_Click);
            // 
            // ga性別
            // 
            this.ga性別.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ga性別.ItemImageSize = new System.Drawing.Size(32, 32);
            ribbonDropDownItemImpl3.Label = "男／女";
            ribbonDropDownItemImpl3.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl3.Tag = "性別_男";
            ribbonDropDownItemImpl4.Label = "男性／女性";
            ribbonDropDownItemImpl4.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl4.Tag = "性別_男性";
            this.ga性別.Items.Add(ribbonDropDownItemImpl3);
            this.ga性別.Items.Add(ribbonDropDownItemImpl4);
            this.ga性別.Label = "性別";
            this.ga性別.Name = "ga性別";
            this.ga性別.OfficeImageId = "ServerProperties";
            this.ga性別.ShowImage = true;
            this.ga性別.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga氏名_Click);
            // 
            // button1
            // 
            this.button1.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button1.Label = "生年月日";
            this.button1.Name = "button1";
            this.button1.OfficeImageId = "ActiveXLabel";
            this.button1.ShowImage = true;
            this.button1.SuperTip = "セルの書式を「日付」に変えてください。";
            this.button1.Tag = "生年月日";
            this.button1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga氏名_Click);
            // 
            // ga生年月日
            // 
            this.ga生年月日.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ga生年月日.Enabled = false;
            this.ga生年月日.ItemImageSize = new System.Drawing.Size(32, 32);
            ribbonDropDownItemImpl5.Label = "昭和60年7月7日";
            ribbonDropDownItemImpl5.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl6.Label = "S60.7.7";
            ribbonDropDownItemImpl6.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl7.Label = "1960年7月7日";
            ribbonDropDownItemImpl7.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl8.Label = "1960/7/7";
            ribbonDropDownItemImpl8.OfficeImageId = "ActiveXLabel";
            this.ga生年月日.Items.Add(ribbonDropDownItemImpl5);
            this.ga生年月日.Items.Add(ribbonDropDownItemImpl6);
            this.ga生年月日.Items.Add(ribbonDropDownItemImpl7);
            this.ga生年月日.Items.Add(ribbonDropDownItemImpl8);
            this.ga生年月日.Label = "生年月日（保留）";
            this.ga生年月日.Name = "ga生年月日";
            this.ga生年月日.OfficeImageId = "ServerProperties";
            this.ga生年月日.ShowImage = true;
            this.ga生年月日.Visible = false;
            this.ga生年月日.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga氏名_Click);
            // 
            // ga年齢
            // 
            this.ga年齢.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ga年齢.ItemImageSize = new System.Drawing.Size(32, 32);
            ribbonDropDownItemImpl9.Label = "年度末年齢";
            ribbonDropDownItemImpl9.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl9.Tag = "年度末年齢";
            ribbonDropDownItemImpl10.Label = "健診日年齢";
            ribbonDropDownItemImpl10.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl10.Tag = "健診日年齢";
            this.ga年齢.Items.Add(ribbonDropDownItemImpl9);
            this.ga年齢.Items.Add(ribbonDropDownItemImpl10);
            this.ga年齢.Label = "年齢";
            this.ga年齢.Name = "ga年齢";
            this.ga年齢.OfficeImageId = "ServerProperties";
            this.ga年齢.ShowImage = true;
            this.ga年齢.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga氏名_Click);
            // 
            // ga被保険者証
            // 
            this.ga被保険者証.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ga被保険者証.ItemImageSize = new System.Drawing.Size(32, 32);
            ribbonDropDownItemImpl11.Label = "記号";
            ribbonDropDownItemImpl11.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl11.Tag = "被保険者証記号";
            ribbonDropDownItemImpl12.Label = "番号";
            ribbonDropDownItemImpl12.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl12.Tag = "被保険者証番号";
            this.ga被保険者証.Items.Add(ribbonDropDownItemImpl11);
            this.ga被保険者証.Items.Add(ribbonDropDownItemImpl12);
            this.ga被保険者証.Label = "被保険者証";
            this.ga被保険者証.Name = "ga被保険者証";
            this.ga被保険者証.OfficeImageId = "ServerProperties";
            this.ga被保険者証.ShowImage = true;
            this.ga被保険者証.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga氏名_Click);
            // 
            // ga番号
            // 
            this.ga番号.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ga番号.ItemImageSize = new System.Drawing.Size(32, 32);
            ribbonDropDownItemImpl13.Label = "個人番号";
            ribbonDropDownItemImpl13.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl13.Tag = "個人番号";
            ribbonDropDownItemImpl14.Label = "受診券整理番号";
            ribbonDropDownItemImpl14.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl14.Tag = "受診券整理番号";
            ribbonDropDownItemImpl15.Label = "利用券整理番号";
            ribbonDropDownItemImpl15.OfficeImageId = "ActiveXLabel";
            ribbonDropDownItemImpl15.Tag = "利用券整理番号";
            this.ga番号.Items.Add(ribbonDropDownItemImpl13);
            this.ga番号.Items.Add(ribbonDropDownItemImpl14);
            this.ga番号.Items.Add(ribbonDropDownItemImpl15);
            this.ga番号.Label = "番号";
            this.ga番号.Name = "ga番号";
            this.ga番号.OfficeImageId = "ServerProperties";
            this.ga番号.ShowImage = true;
            this.ga番号.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga氏名_Click);
            // 
            // ga健診データ
            // 
            this.ga健診データ.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ga健診データ.Label = "健診データ";
            this.ga健診データ.Name = "ga健診データ";
            this.ga健診データ.ShowImage = true;
            this.ga健診データ.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ga健診データ_Click);
            // 
            // menu服薬中
            // 
            this.menu服薬中.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.menu服薬中.ItemSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.menu服薬中.Label = "服薬中";
            this.menu服薬中.Name = "menu服薬中";
            this.menu服薬中.OfficeImageId = "ServerProperties";
            this.menu服薬中.ScreenTip = "問診の服薬中の回答（はい・いいえ）を帳票に設定します。";
            this.menu服薬中.ShowImage = true;
            // 
            // menu既往
            // 
            this.menu既往.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.menu既往.ItemSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.menu既往.Label = "既往歴";
            this.menu既往.Name = "menu既往";
            this.menu既往.OfficeImageId = "ServerProperties";
            this.menu既往.ScreenTip = "問診の既往歴の回答（ある・なし）を帳票に設定します。";
            this.menu既往.ShowImage = true;
            // 
            // btその他項目
            // 
            this.btその他項目.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btその他項目.Label = "その他項目";
            this.btその他項目.Name = "btその他項目";
            this.btその他項目.ShowImage = true;
            this.btその他項目.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btその他項目_Click);
            // 
            // btClear
            // 
            this.btClear.Label = "クリア";
            this.btClear.Name = "btClear";
            this.btClear.OfficeImageId = "Clear";
            this.btClear.ScreenTip = "データ項目の設定をクリアします。";
            this.btClear.ShowImage = true;
            this.btClear.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btClear_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // btDataImport
            // 
            this.btDataImport.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btDataImport.Label = "データ読み込み（仮）";
            this.btDataImport.Name = "btDataImport";
            this.btDataImport.OfficeImageId = "DatabaseCopyDatabaseFile";
            this.btDataImport.ScreenTip = "マルチマーカーのデータを読み込みます。";
            this.btDataImport.ShowImage = true;
            this.btDataImport.SuperTip = "マルチマーカーのデータを1件読み込んで、データシートに貼り付けます。エクセル帳票が読み込んだデータで書き換わります。";
            this.btDataImport.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btDataImport_Click);
            // 
            // btPDFOutput
            // 
            this.btPDFOutput.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btPDFOutput.Label = "XPS出力";
            this.btPDFOutput.Name = "btPDFOutput";
            this.btPDFOutput.OfficeImageId = "PrintTitles";
            this.btPDFOutput.ScreenTip = "開いているシートをXPSファイルに保存します。";
            this.btPDFOutput.ShowImage = true;
            this.btPDFOutput.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btPDFOutput_Click);
            // 
            // separator5
            // 
            this.separator5.Name = "separator5";
            // 
            // btColor
            // 
            this.btColor.Label = "色の設定";
            this.btColor.Name = "btColor";
            this.btColor.OfficeImageId = "AppointmentColorDialog";
            this.btColor.ScreenTip = "判定色を設定します。";
            this.btColor.ShowImage = true;
            this.btColor.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btColor_Click);
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            // 
            // btHelp
            // 
            this.btHelp.Label = "ヘルプ";
            this.btHelp.Name = "btHelp";
            this.btHelp.OfficeImageId = "Help";
            this.btHelp.ShowImage = true;
            this.btHelp.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btHelp_Click);
            // 
            // btInfo
            // 
            this.btInfo.Label = "情報";
            this.btInfo.Name = "btInfo";
            this.btInfo.OfficeImageId = "Info";
            this.btInfo.ShowImage = true;
            this.btInfo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button3_Click_1);
            // 
            // group1
            // 
            this.group1.Items.Add(this.button2);
            this.group1.Items.Add(this.bt参照式を修正);
            this.group1.Items.Add(this.bt経年表);
            this.group1.Label = "実験中";
            this.group1.Name = "group1";
            this.group1.Visible = false;
            // 
            // button2
            // 
            this.button2.Label = "button2";
            this.button2.Name = "button2";
            this.button2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button2_Click);
            // 
            // bt参照式を修正
            // 
            this.bt参照式を修正.Label = "参照式を修正";
            this.bt参照式を修正.Name = "bt参照式を修正";
            this.bt参照式を修正.ScreenTip = "「データ」シートへの参照を正しくします。";
            this.bt参照式を修正.ShowImage = true;
            this.bt参照式を修正.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.bt参照式を修正_Click);
            // 
            // bt経年表
            // 
            this.bt経年表.Label = "経年表を設定する";
            this.bt経年表.Name = "bt経年表";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // Ribbon1
            // 
            this.Name = "Ribbon1";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.groupReport.ResumeLayout(false);
            this.groupReport.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.ResumeLayout(false);

        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupReport;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator3;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator4;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator5;
    }
}
