namespace mm50PlgExcelReport
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.labelVersion = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.paTitle1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.labelTemplate = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCount = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label団体 = new System.Windows.Forms.Label();
            this.btPrint = new System.Windows.Forms.Button();
            this.LvUserExcel = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.LvSystemExcel = new System.Windows.Forms.ListView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.imageList保存単位 = new System.Windows.Forms.ImageList(this.components);
            this.ucHelp2 = new mm50toolbox.ucHelp();
            this.link編集 = new System.Windows.Forms.LinkLabel();
            this.comboファイル名 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panelファイル名 = new System.Windows.Forms.Panel();
            this.labelSample = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.labelPdfNote = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioBoth = new System.Windows.Forms.RadioButton();
            this.radioAll = new System.Windows.Forms.RadioButton();
            this.radioPerson = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.btPrintTry = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ckSaveDataSheet = new System.Windows.Forms.CheckBox();
            this.ckExcelVisible = new System.Windows.Forms.CheckBox();
            this.ckNotDelete個票 = new System.Windows.Forms.CheckBox();
            this.grDebug = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ckDebug = new System.Windows.Forms.CheckBox();
            this.ckDebugMoveSheets = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.ck開発パネル = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelExcelVersion = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ucInfo1 = new mm50toolbox.ucInfo();
            this.paTitle1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panelファイル名.SuspendLayout();
            this.panel3.SuspendLayout();
            this.grDebug.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelVersion.Location = new System.Drawing.Point(0, 465);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(48, 15);
            this.labelVersion.TabIndex = 47;
            this.labelVersion.Text = "9.9.9.9";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(88, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(401, 15);
            this.label12.TabIndex = 46;
            this.label12.Text = "エクセルでデザインしたテンプレートを使って帳票を作成・保存します。";
            // 
            // paTitle1
            // 
            this.paTitle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.paTitle1.Controls.Add(this.label4);
            this.paTitle1.Controls.Add(this.labelTemplate);
            this.paTitle1.Controls.Add(this.label6);
            this.paTitle1.Controls.Add(this.label5);
            this.paTitle1.Controls.Add(this.label1);
            this.paTitle1.Controls.Add(this.label2);
            this.paTitle1.Controls.Add(this.labelCount);
            this.paTitle1.Controls.Add(this.labelVersion);
            this.paTitle1.Location = new System.Drawing.Point(0, 80);
            this.paTitle1.Name = "paTitle1";
            this.paTitle1.Size = new System.Drawing.Size(80, 480);
            this.paTitle1.TabIndex = 45;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(24, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 15);
            this.label4.TabIndex = 52;
            this.label4.Text = "選択中";
            // 
            // labelTemplate
            // 
            this.labelTemplate.AutoSize = true;
            this.labelTemplate.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTemplate.Location = new System.Drawing.Point(24, 72);
            this.labelTemplate.Name = "labelTemplate";
            this.labelTemplate.Size = new System.Drawing.Size(63, 33);
            this.labelTemplate.TabIndex = 51;
            this.labelTemplate.Text = "999";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(0, 336);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 15);
            this.label6.TabIndex = 7;
            this.label6.Text = "保存形式";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(0, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 15);
            this.label5.TabIndex = 6;
            this.label5.Text = "帳票\r\n";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 408);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "件数";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "団体";
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelCount.Location = new System.Drawing.Point(0, 424);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(63, 33);
            this.labelCount.TabIndex = 50;
            this.labelCount.Text = "999";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(88, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(161, 29);
            this.label3.TabIndex = 44;
            this.label3.Text = "エクセル帳票";
            // 
            // label団体
            // 
            this.label団体.AutoSize = true;
            this.label団体.Location = new System.Drawing.Point(88, 80);
            this.label団体.Name = "label団体";
            this.label団体.Size = new System.Drawing.Size(31, 15);
            this.label団体.TabIndex = 48;
            this.label団体.Text = "***";
            // 
            // btPrint
            // 
            this.btPrint.Location = new System.Drawing.Point(216, 504);
            this.btPrint.Name = "btPrint";
            this.btPrint.Size = new System.Drawing.Size(96, 40);
            this.btPrint.TabIndex = 32;
            this.btPrint.Text = "帳票作成";
            this.btPrint.UseVisualStyleBackColor = true;
            this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
            // 
            // LvUserExcel
            // 
            this.LvUserExcel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LvUserExcel.CheckBoxes = true;
            this.LvUserExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LvUserExcel.HideSelection = false;
            this.LvUserExcel.LargeImageList = this.imageList1;
            this.LvUserExcel.Location = new System.Drawing.Point(3, 3);
            this.LvUserExcel.Name = "LvUserExcel";
            this.LvUserExcel.Size = new System.Drawing.Size(682, 272);
            this.LvUserExcel.SmallImageList = this.imageList1;
            this.LvUserExcel.TabIndex = 51;
            this.LvUserExcel.UseCompatibleStateImageBehavior = false;
            this.LvUserExcel.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LvSystemExcel_ItemChecked);
            this.LvUserExcel.SelectedIndexChanged += new System.EventHandler(this.LvExcels_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "rpt1");
            this.imageList1.Images.SetKeyName(1, "rpt");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(88, 104);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(696, 304);
            this.tabControl1.TabIndex = 63;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.LvSystemExcel);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(688, 275);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "標準帳票";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // LvSystemExcel
            // 
            this.LvSystemExcel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LvSystemExcel.CheckBoxes = true;
            this.LvSystemExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LvSystemExcel.HideSelection = false;
            this.LvSystemExcel.LargeImageList = this.imageList1;
            this.LvSystemExcel.Location = new System.Drawing.Point(3, 3);
            this.LvSystemExcel.Margin = new System.Windows.Forms.Padding(0);
            this.LvSystemExcel.MultiSelect = false;
            this.LvSystemExcel.Name = "LvSystemExcel";
            this.LvSystemExcel.Size = new System.Drawing.Size(682, 269);
            this.LvSystemExcel.SmallImageList = this.imageList1;
            this.LvSystemExcel.TabIndex = 52;
            this.LvSystemExcel.UseCompatibleStateImageBehavior = false;
            this.LvSystemExcel.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LvSystemExcel_ItemChecked);
            this.LvSystemExcel.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.LvSystemExcel_ItemSelectionChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.LvUserExcel);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(688, 278);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "マイ帳票";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // imageList保存単位
            // 
            this.imageList保存単位.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList保存単位.ImageStream")));
            this.imageList保存単位.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList保存単位.Images.SetKeyName(0, "Assembly_6212.ico");
            this.imageList保存単位.Images.SetKeyName(1, "Assembly_6212.png");
            this.imageList保存単位.Images.SetKeyName(2, "Control_433.png");
            this.imageList保存単位.Images.SetKeyName(3, "Excel.ico");
            this.imageList保存単位.Images.SetKeyName(4, "PDF.ico");
            this.imageList保存単位.Images.SetKeyName(5, "View_8933_32x.png");
            // 
            // ucHelp2
            // 
            this.ucHelp2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucHelp2.BackColor = System.Drawing.Color.Transparent;
            this.ucHelp2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucHelp2.Location = new System.Drawing.Point(736, 0);
            this.ucHelp2.Margin = new System.Windows.Forms.Padding(12, 10, 12, 10);
            this.ucHelp2.mmHelpPath = ".";
            this.ucHelp2.mmIconSize = mm50toolbox.ucHelp.mmSize_e.mm48;
            this.ucHelp2.mmTitle = "エクセル帳票";
            this.ucHelp2.Name = "ucHelp2";
            this.ucHelp2.Size = new System.Drawing.Size(48, 48);
            this.ucHelp2.TabIndex = 68;
            // 
            // comboファイル名
            // 
            this.comboファイル名.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboファイル名.FormattingEnabled = true;
            this.comboファイル名.Location = new System.Drawing.Point(0, 24);
            this.comboファイル名.Name = "comboファイル名";
            this.comboファイル名.Size = new System.Drawing.Size(216, 23);
            this.comboファイル名.TabIndex = 24;
            this.comboファイル名.SelectedIndexChanged += new System.EventHandler(this.comboファイル名_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(288, 16);
            this.label8.TabIndex = 70;
            this.label8.Text = "受診者毎のファイル名";
            // 
            // panelファイル名
            // 
            this.panelファイル名.Controls.Add(this.labelSample);
            this.panelファイル名.Controls.Add(this.label9);
            this.panelファイル名.Controls.Add(this.label8);
            this.panelファイル名.Controls.Add(this.comboファイル名);
            this.panelファイル名.Location = new System.Drawing.Point(336, 416);
            this.panelファイル名.Name = "panelファイル名";
            this.panelファイル名.Size = new System.Drawing.Size(288, 80);
            this.panelファイル名.TabIndex = 71;
            // 
            // labelSample
            // 
            this.labelSample.AutoSize = true;
            this.labelSample.BackColor = System.Drawing.Color.Transparent;
            this.labelSample.ForeColor = System.Drawing.Color.Black;
            this.labelSample.Location = new System.Drawing.Point(32, 48);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new System.Drawing.Size(69, 15);
            this.labelSample.TabIndex = 72;
            this.labelSample.Text = "（サンプル）";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(0, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(30, 15);
            this.label9.TabIndex = 71;
            this.label9.Text = "例：";
            // 
            // labelPdfNote
            // 
            this.labelPdfNote.Location = new System.Drawing.Point(336, 504);
            this.labelPdfNote.Name = "labelPdfNote";
            this.labelPdfNote.Size = new System.Drawing.Size(432, 40);
            this.labelPdfNote.TabIndex = 72;
            this.labelPdfNote.Text = "帳票を作成するときに「発行中」のメッセージボックスが現れて消えてを繰り返します。その中の「キャンセル」をクリックしないようにしてください。";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioBoth);
            this.panel3.Controls.Add(this.radioAll);
            this.panel3.Controls.Add(this.radioPerson);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Location = new System.Drawing.Point(88, 416);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 80);
            this.panel3.TabIndex = 73;
            // 
            // radioBoth
            // 
            this.radioBoth.ImageKey = "View_8933_32x.png";
            this.radioBoth.ImageList = this.imageList保存単位;
            this.radioBoth.Location = new System.Drawing.Point(160, 16);
            this.radioBoth.Name = "radioBoth";
            this.radioBoth.Size = new System.Drawing.Size(80, 64);
            this.radioBoth.TabIndex = 69;
            this.radioBoth.Text = "どちらも";
            this.radioBoth.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioBoth.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.radioBoth, "受診者ごとの帳票ファイルとそれらをまとめたファイルを作成します。");
            this.radioBoth.UseVisualStyleBackColor = true;
            this.radioBoth.CheckedChanged += new System.EventHandler(this.radioBoth_CheckedChanged);
            // 
            // radioAll
            // 
            this.radioAll.ImageKey = "Control_433.png";
            this.radioAll.ImageList = this.imageList保存単位;
            this.radioAll.Location = new System.Drawing.Point(88, 16);
            this.radioAll.Name = "radioAll";
            this.radioAll.Size = new System.Drawing.Size(72, 64);
            this.radioAll.TabIndex = 22;
            this.radioAll.Text = "まとめる";
            this.radioAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.radioAll, "受診者毎の帳票を1ファイルにまとめます。");
            this.radioAll.UseVisualStyleBackColor = true;
            this.radioAll.CheckedChanged += new System.EventHandler(this.radioAll_CheckedChanged);
            // 
            // radioPerson
            // 
            this.radioPerson.Checked = true;
            this.radioPerson.ImageKey = "Assembly_6212.png";
            this.radioPerson.ImageList = this.imageList保存単位;
            this.radioPerson.Location = new System.Drawing.Point(0, 16);
            this.radioPerson.Name = "radioPerson";
            this.radioPerson.Size = new System.Drawing.Size(88, 64);
            this.radioPerson.TabIndex = 23;
            this.radioPerson.TabStop = true;
            this.radioPerson.Text = "受診者毎";
            this.radioPerson.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioPerson.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.radioPerson, "受診者ごとに帳票ファイルを作成します。\r\n");
            this.radioPerson.UseVisualStyleBackColor = true;
            this.radioPerson.CheckedChanged += new System.EventHandler(this.radioAll_CheckedChanged);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(240, 24);
            this.label10.TabIndex = 68;
            this.label10.Text = "保存単位";
            // 
            // btPrintTry
            // 
            this.btPrintTry.Location = new System.Drawing.Point(88, 504);
            this.btPrintTry.Name = "btPrintTry";
            this.btPrintTry.Size = new System.Drawing.Size(116, 40);
            this.btPrintTry.TabIndex = 31;
            this.btPrintTry.Text = "ためしに3人分で\r\n帳票を作成";
            this.btPrintTry.UseVisualStyleBackColor = true;
            this.btPrintTry.Click += new System.EventHandler(this.btPrint_Click);
            // 
            // ckSaveDataSheet
            // 
            this.ckSaveDataSheet.AutoSize = true;
            this.ckSaveDataSheet.Location = new System.Drawing.Point(8, 48);
            this.ckSaveDataSheet.Name = "ckSaveDataSheet";
            this.ckSaveDataSheet.Size = new System.Drawing.Size(186, 19);
            this.ckSaveDataSheet.TabIndex = 2;
            this.ckSaveDataSheet.Text = "データシート付きを保存する";
            this.toolTip1.SetToolTip(this.ckSaveDataSheet, "中間ファイルを残します。健診データの値が違う、セルに色がついていない場合などの原因調査用に。");
            this.ckSaveDataSheet.UseVisualStyleBackColor = true;
            this.ckSaveDataSheet.CheckedChanged += new System.EventHandler(this.ckSaveDataSheet_CheckedChanged);
            // 
            // ckExcelVisible
            // 
            this.ckExcelVisible.AutoSize = true;
            this.ckExcelVisible.Location = new System.Drawing.Point(8, 24);
            this.ckExcelVisible.Name = "ckExcelVisible";
            this.ckExcelVisible.Size = new System.Drawing.Size(101, 19);
            this.ckExcelVisible.TabIndex = 0;
            this.ckExcelVisible.Text = "エクセル表示";
            this.toolTip1.SetToolTip(this.ckExcelVisible, "裏で動いているエクセルを表に出します。観察用。");
            this.ckExcelVisible.UseVisualStyleBackColor = true;
            this.ckExcelVisible.CheckedChanged += new System.EventHandler(this.ckExcelVisible_CheckedChanged);
            // 
            // ckNotDelete個票
            // 
            this.ckNotDelete個票.AutoSize = true;
            this.ckNotDelete個票.Location = new System.Drawing.Point(8, 72);
            this.ckNotDelete個票.Name = "ckNotDelete個票";
            this.ckNotDelete個票.Size = new System.Drawing.Size(152, 19);
            this.ckNotDelete個票.TabIndex = 3;
            this.ckNotDelete個票.Text = "エクセルファイルを残す";
            this.toolTip1.SetToolTip(this.ckNotDelete個票, "中間ファイルを残します。健診データの値が違う、セルに色がついていない場合などの原因調査用に。");
            this.ckNotDelete個票.UseVisualStyleBackColor = true;
            // 
            // grDebug
            // 
            this.grDebug.BackColor = System.Drawing.Color.Thistle;
            this.grDebug.Controls.Add(this.button1);
            this.grDebug.Controls.Add(this.ckDebug);
            this.grDebug.Controls.Add(this.ckDebugMoveSheets);
            this.grDebug.Controls.Add(this.button2);
            this.grDebug.Controls.Add(this.ckNotDelete個票);
            this.grDebug.Controls.Add(this.ckSaveDataSheet);
            this.grDebug.Controls.Add(this.ckExcelVisible);
            this.grDebug.Location = new System.Drawing.Point(528, 48);
            this.grDebug.Name = "grDebug";
            this.grDebug.Size = new System.Drawing.Size(200, 184);
            this.grDebug.TabIndex = 75;
            this.grDebug.TabStop = false;
            this.grDebug.Text = "開発パネル";
            this.grDebug.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(112, 144);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 32);
            this.button1.TabIndex = 7;
            this.button1.Text = "xps";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // ckDebug
            // 
            this.ckDebug.AutoSize = true;
            this.ckDebug.Location = new System.Drawing.Point(8, 120);
            this.ckDebug.Name = "ckDebug";
            this.ckDebug.Size = new System.Drawing.Size(66, 19);
            this.ckDebug.TabIndex = 6;
            this.ckDebug.Text = "Debug";
            this.ckDebug.UseVisualStyleBackColor = true;
            // 
            // ckDebugMoveSheets
            // 
            this.ckDebugMoveSheets.AutoSize = true;
            this.ckDebugMoveSheets.Location = new System.Drawing.Point(8, 96);
            this.ckDebugMoveSheets.Name = "ckDebugMoveSheets";
            this.ckDebugMoveSheets.Size = new System.Drawing.Size(102, 19);
            this.ckDebugMoveSheets.TabIndex = 5;
            this.ckDebugMoveSheets.Text = "シートを移動";
            this.ckDebugMoveSheets.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(112, 104);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 32);
            this.button2.TabIndex = 4;
            this.button2.Text = "まとめテスト";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ck開発パネル
            // 
            this.ck開発パネル.AutoSize = true;
            this.ck開発パネル.Location = new System.Drawing.Point(624, 32);
            this.ck開発パネル.Name = "ck開発パネル";
            this.ck開発パネル.Size = new System.Drawing.Size(92, 19);
            this.ck開発パネル.TabIndex = 76;
            this.ck開発パネル.Text = "開発パネル";
            this.ck開発パネル.UseVisualStyleBackColor = true;
            this.ck開発パネル.Visible = false;
            this.ck開発パネル.CheckedChanged += new System.EventHandler(this.ck開発パネル_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelExcelVersion);
            this.panel1.Location = new System.Drawing.Point(336, 544);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(448, 24);
            this.panel1.TabIndex = 78;
            // 
            // labelExcelVersion
            // 
            this.labelExcelVersion.AutoSize = true;
            this.labelExcelVersion.Location = new System.Drawing.Point(0, 0);
            this.labelExcelVersion.Name = "labelExcelVersion";
            this.labelExcelVersion.Size = new System.Drawing.Size(252, 15);
            this.labelExcelVersion.TabIndex = 78;
            this.labelExcelVersion.Text = "エクセルのバージョン：EXCEL2016 SP無し";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::mm50PlgExcelReport.Properties.Resources.excelReport;
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 43;
            this.pictureBox1.TabStop = false;
            // 
            // ucInfo1
            // 
            this.ucInfo1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucInfo1.Location = new System.Drawing.Point(688, 0);
            this.ucInfo1.Margin = new System.Windows.Forms.Padding(4);
            this.ucInfo1.mmInfoText = null;
            this.ucInfo1.mmToolTips = "ソフトについて";
            this.ucInfo1.Name = "ucInfo1";
            this.ucInfo1.Size = new System.Drawing.Size(48, 48);
            this.ucInfo1.TabIndex = 79;
            // 
            // link編集
            // 
            this.link編集.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.link編集.AutoSize = true;
            this.link編集.Location = new System.Drawing.Point(736, 104);
            this.link編集.Name = "link編集";
            this.link編集.TabIndex = 80;
            this.link編集.TabStop = true;
            this.link編集.Text = "編集";
            this.link編集.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link編集_LinkClicked);
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.ucInfo1);
            this.Controls.Add(this.link編集);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ck開発パネル);
            this.Controls.Add(this.grDebug);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btPrintTry);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.labelPdfNote);
            this.Controls.Add(this.panelファイル名);
            this.Controls.Add(this.ucHelp2);
            this.Controls.Add(this.btPrint);
            this.Controls.Add(this.label団体);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.paTitle1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "エクセル帳票";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.paTitle1.ResumeLayout(false);
            this.paTitle1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panelファイル名.ResumeLayout(false);
            this.panelファイル名.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.grDebug.ResumeLayout(false);
            this.grDebug.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel paTitle1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label団体;
        private System.Windows.Forms.Button btPrint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelCount;
        private System.Windows.Forms.ListView LvUserExcel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView LvSystemExcel;
        private mm50toolbox.ucHelp ucHelp2;
        private System.Windows.Forms.ComboBox comboファイル名;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panelファイル名;
        private System.Windows.Forms.Label labelSample;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelPdfNote;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btPrintTry;
        private System.Windows.Forms.RadioButton radioPerson;
        private System.Windows.Forms.ImageList imageList保存単位;
        private System.Windows.Forms.RadioButton radioAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox grDebug;
        private System.Windows.Forms.CheckBox ckExcelVisible;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelTemplate;
        private System.Windows.Forms.CheckBox ckSaveDataSheet;
        private System.Windows.Forms.CheckBox ckNotDelete個票;
        private System.Windows.Forms.CheckBox ck開発パネル;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox ckDebugMoveSheets;
        private System.Windows.Forms.CheckBox ckDebug;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton radioBoth;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelExcelVersion;
        private mm50toolbox.ucInfo ucInfo1;
        private System.Windows.Forms.LinkLabel link編集;
    }
}
