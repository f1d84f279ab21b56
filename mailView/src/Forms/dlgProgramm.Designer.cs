using System;
using System.Windows.Forms;


namespace mailView.Forms
{
    partial class dlgProgramm : Form

    {

        private GroupBox MailInfos;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TextBox txtText;
        private Button cmdTextEditor;
        private Button cmdRunText;
        private Button cmdDelTextExe;
        private TextBox txtHTML;
        private Label label8;
        private TextBox txtPwd;
        private Label User;
        private TextBox txtUser;
        private Label label9;
        private Label label7;
        private TextBox txtDatei;
        private GroupBox groupBox4;
        private TextBox textBox1;
        private TabControl tabControl1;
        private TabPage tabSmtp;
        private TabPage tabTemplates;
        private GroupBox groupBox5;
        private Button cmdTestSmtp;
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private ListBox listTemplate;
        private TextBox txtTemplate;
        private FolderBrowserDialog folderBrowserDialog1;
        private CheckBox chkLog;
        private CheckBox chkHelp;
        private Button cmdTemplateView;
        private TextBox txtArgument;
        private Label label13;
        private Label label14;
        private NumericUpDown numPort;
        private TabPage tabBlacklist;
        private RichTextBox rtfBlacklist;
        private TextBox txtLastProjekt;
        private Label label15;
        private TextBox txtMailLog;
        private Label label18;
        private CheckBox chkEnableSSL;
        private CheckBox chkAsync;
        private Label label6;
        private Label label10;
        private NumericUpDown numMaxMail;

        #region Vom Windows Form-Designer generierter Code
        
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


            #region Vom Windows Form-Designer generierter Code

            /// <summary>
            /// Erforderliche Methode für die Designerunterstützung.
            /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
            /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.TabPage tabProgramme;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgProgramm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtArgument = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.chkHelp = new System.Windows.Forms.CheckBox();
            this.chkLog = new System.Windows.Forms.CheckBox();
            this.txtText = new System.Windows.Forms.TextBox();
            this.cmdTextEditor = new System.Windows.Forms.Button();
            this.cmdRunText = new System.Windows.Forms.Button();
            this.cmdDelTextExe = new System.Windows.Forms.Button();
            this.txtEditor = new System.Windows.Forms.TextBox();
            this.cmdEditor = new System.Windows.Forms.Button();
            this.cmdRun = new System.Windows.Forms.Button();
            this.cmdDelHtmlExe = new System.Windows.Forms.Button();
            this.txtImport = new System.Windows.Forms.TextBox();
            this.cmdImportDel = new System.Windows.Forms.Button();
            this.cmdImport = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMailInfo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.txtMailServer = new System.Windows.Forms.TextBox();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.txtShow = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmdMailCheck = new System.Windows.Forms.Button();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.numMax = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbJahr = new System.Windows.Forms.ComboBox();
            this.MailInfos = new System.Windows.Forms.GroupBox();
            this.chkAsync = new System.Windows.Forms.CheckBox();
            this.chkEnableSSL = new System.Windows.Forms.CheckBox();
            this.txtMailLog = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.cmdTestSmtp = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.User = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtDatei = new System.Windows.Forms.TextBox();
            this.txtHTML = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSmtp = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtLastProjekt = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tabTemplates = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.cmdTemplateView = new System.Windows.Forms.Button();
            this.listTemplate = new System.Windows.Forms.ListBox();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.tabBlacklist = new System.Windows.Forms.TabPage();
            this.rtfBlacklist = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label10 = new System.Windows.Forms.Label();
            this.numMaxMail = new System.Windows.Forms.NumericUpDown();
            tabProgramme = new System.Windows.Forms.TabPage();
            tabProgramme.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMax)).BeginInit();
            this.MailInfos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabSmtp.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabTemplates.SuspendLayout();
            this.tabBlacklist.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMail)).BeginInit();
            this.SuspendLayout();
            // 
            // tabProgramme
            // 
            tabProgramme.Controls.Add(this.groupBox2);
            tabProgramme.Location = new System.Drawing.Point(4, 22);
            tabProgramme.Name = "tabProgramme";
            tabProgramme.Size = new System.Drawing.Size(593, 284);
            tabProgramme.TabIndex = 2;
            tabProgramme.Text = "Programme";
            tabProgramme.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtArgument);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.chkHelp);
            this.groupBox2.Controls.Add(this.chkLog);
            this.groupBox2.Controls.Add(this.txtText);
            this.groupBox2.Controls.Add(this.cmdTextEditor);
            this.groupBox2.Controls.Add(this.cmdRunText);
            this.groupBox2.Controls.Add(this.cmdDelTextExe);
            this.groupBox2.Controls.Add(this.txtEditor);
            this.groupBox2.Controls.Add(this.cmdEditor);
            this.groupBox2.Controls.Add(this.cmdRun);
            this.groupBox2.Controls.Add(this.cmdDelHtmlExe);
            this.groupBox2.Controls.Add(this.txtImport);
            this.groupBox2.Controls.Add(this.cmdImportDel);
            this.groupBox2.Controls.Add(this.cmdImport);
            this.groupBox2.Location = new System.Drawing.Point(13, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(479, 254);
            this.groupBox2.TabIndex = 136;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Externe Programme";
            // 
            // txtArgument
            // 
            this.txtArgument.Location = new System.Drawing.Point(105, 105);
            this.txtArgument.Name = "txtArgument";
            this.txtArgument.Size = new System.Drawing.Size(129, 20);
            this.txtArgument.TabIndex = 146;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 107);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(52, 13);
            this.label13.TabIndex = 145;
            this.label13.Text = "Argument";
            // 
            // chkHelp
            // 
            this.chkHelp.AutoSize = true;
            this.chkHelp.Location = new System.Drawing.Point(6, 195);
            this.chkHelp.Name = "chkHelp";
            this.chkHelp.Size = new System.Drawing.Size(78, 17);
            this.chkHelp.TabIndex = 144;
            this.chkHelp.Text = "OnlineHelp";
            this.chkHelp.UseVisualStyleBackColor = true;
            this.chkHelp.CheckedChanged += new System.EventHandler(this.chkHelp_CheckedChanged);
            // 
            // chkLog
            // 
            this.chkLog.AutoSize = true;
            this.chkLog.Enabled = false;
            this.chkLog.Location = new System.Drawing.Point(6, 170);
            this.chkLog.Name = "chkLog";
            this.chkLog.Size = new System.Drawing.Size(83, 17);
            this.chkLog.TabIndex = 142;
            this.chkLog.Text = "MitLogDatei";
            this.chkLog.UseVisualStyleBackColor = true;
            // 
            // txtText
            // 
            this.txtText.Enabled = false;
            this.txtText.Location = new System.Drawing.Point(105, 53);
            this.txtText.Name = "txtText";
            this.txtText.ReadOnly = true;
            this.txtText.Size = new System.Drawing.Size(312, 20);
            this.txtText.TabIndex = 134;
            // 
            // cmdTextEditor
            // 
            this.cmdTextEditor.Location = new System.Drawing.Point(6, 52);
            this.cmdTextEditor.Name = "cmdTextEditor";
            this.cmdTextEditor.Size = new System.Drawing.Size(93, 20);
            this.cmdTextEditor.TabIndex = 135;
            this.cmdTextEditor.Text = "Text Editor";
            this.cmdTextEditor.Click += new System.EventHandler(this.cmdTextEditor_Click);
            // 
            // cmdRunText
            // 
            this.cmdRunText.Image = ((System.Drawing.Image)(resources.GetObject("cmdRunText.Image")));
            this.cmdRunText.Location = new System.Drawing.Point(449, 53);
            this.cmdRunText.Name = "cmdRunText";
            this.cmdRunText.Size = new System.Drawing.Size(20, 20);
            this.cmdRunText.TabIndex = 136;
            this.cmdRunText.Click += new System.EventHandler(this.cmdRunText_Click);
            // 
            // cmdDelTextExe
            // 
            this.cmdDelTextExe.Image = ((System.Drawing.Image)(resources.GetObject("cmdDelTextExe.Image")));
            this.cmdDelTextExe.Location = new System.Drawing.Point(423, 53);
            this.cmdDelTextExe.Name = "cmdDelTextExe";
            this.cmdDelTextExe.Size = new System.Drawing.Size(20, 20);
            this.cmdDelTextExe.TabIndex = 137;
            this.cmdDelTextExe.Click += new System.EventHandler(this.cmdDelTextExe_Click);
            // 
            // txtEditor
            // 
            this.txtEditor.Enabled = false;
            this.txtEditor.Location = new System.Drawing.Point(105, 27);
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.ReadOnly = true;
            this.txtEditor.Size = new System.Drawing.Size(312, 20);
            this.txtEditor.TabIndex = 2;
            // 
            // cmdEditor
            // 
            this.cmdEditor.Location = new System.Drawing.Point(6, 27);
            this.cmdEditor.Name = "cmdEditor";
            this.cmdEditor.Size = new System.Drawing.Size(93, 20);
            this.cmdEditor.TabIndex = 121;
            this.cmdEditor.Text = "Html Editor";
            this.cmdEditor.Click += new System.EventHandler(this.cmdEditor_Click);
            // 
            // cmdRun
            // 
            this.cmdRun.Image = ((System.Drawing.Image)(resources.GetObject("cmdRun.Image")));
            this.cmdRun.Location = new System.Drawing.Point(449, 27);
            this.cmdRun.Name = "cmdRun";
            this.cmdRun.Size = new System.Drawing.Size(20, 20);
            this.cmdRun.TabIndex = 122;
            this.cmdRun.Click += new System.EventHandler(this.cmdRun_Click);
            // 
            // cmdDelHtmlExe
            // 
            this.cmdDelHtmlExe.Image = ((System.Drawing.Image)(resources.GetObject("cmdDelHtmlExe.Image")));
            this.cmdDelHtmlExe.Location = new System.Drawing.Point(423, 27);
            this.cmdDelHtmlExe.Name = "cmdDelHtmlExe";
            this.cmdDelHtmlExe.Size = new System.Drawing.Size(20, 20);
            this.cmdDelHtmlExe.TabIndex = 133;
            this.cmdDelHtmlExe.Click += new System.EventHandler(this.cmdDelHtmlExe_Click);
            // 
            // txtImport
            // 
            this.txtImport.Enabled = false;
            this.txtImport.Location = new System.Drawing.Point(105, 79);
            this.txtImport.Name = "txtImport";
            this.txtImport.ReadOnly = true;
            this.txtImport.Size = new System.Drawing.Size(312, 20);
            this.txtImport.TabIndex = 126;
            // 
            // cmdImportDel
            // 
            this.cmdImportDel.Image = ((System.Drawing.Image)(resources.GetObject("cmdImportDel.Image")));
            this.cmdImportDel.Location = new System.Drawing.Point(423, 78);
            this.cmdImportDel.Name = "cmdImportDel";
            this.cmdImportDel.Size = new System.Drawing.Size(20, 20);
            this.cmdImportDel.TabIndex = 129;
            this.cmdImportDel.Click += new System.EventHandler(this.cmdImportDel_Click);
            // 
            // cmdImport
            // 
            this.cmdImport.Location = new System.Drawing.Point(6, 79);
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Size = new System.Drawing.Size(93, 20);
            this.cmdImport.TabIndex = 127;
            this.cmdImport.Text = "&Import Exe";
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(26, 98);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 111;
            this.label2.Text = "= Absender ";
            // 
            // txtMailInfo
            // 
            this.txtMailInfo.Enabled = false;
            this.txtMailInfo.Location = new System.Drawing.Point(112, 94);
            this.txtMailInfo.Name = "txtMailInfo";
            this.txtMailInfo.ReadOnly = true;
            this.txtMailInfo.Size = new System.Drawing.Size(200, 20);
            this.txtMailInfo.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(15, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 17);
            this.label4.TabIndex = 110;
            this.label4.Text = "Mail Server";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(492, 15);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(101, 24);
            this.cmdOK.TabIndex = 108;
            this.cmdOK.Text = "&Übernehmen";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // txtMailServer
            // 
            this.txtMailServer.Location = new System.Drawing.Point(101, 26);
            this.txtMailServer.Name = "txtMailServer";
            this.txtMailServer.Size = new System.Drawing.Size(224, 20);
            this.txtMailServer.TabIndex = 1;
            // 
            // txtFrom
            // 
            this.txtFrom.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFrom.Location = new System.Drawing.Point(112, 30);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtFrom.Size = new System.Drawing.Size(200, 20);
            this.txtFrom.TabIndex = 3;
            // 
            // txtShow
            // 
            this.txtShow.Location = new System.Drawing.Point(112, 62);
            this.txtShow.Name = "txtShow";
            this.txtShow.Size = new System.Drawing.Size(200, 20);
            this.txtShow.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(26, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 16);
            this.label5.TabIndex = 116;
            this.label5.Text = "Anzeigenamen";
            // 
            // cmdMailCheck
            // 
            this.cmdMailCheck.Location = new System.Drawing.Point(6, 29);
            this.cmdMailCheck.Name = "cmdMailCheck";
            this.cmdMailCheck.Size = new System.Drawing.Size(76, 24);
            this.cmdMailCheck.TabIndex = 117;
            this.cmdMailCheck.Text = "Absender";
            this.cmdMailCheck.Click += new System.EventHandler(this.cmdMailCheck_Click);
            // 
            // txtStatus
            // 
            this.txtStatus.Enabled = false;
            this.txtStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStatus.ForeColor = System.Drawing.Color.Red;
            this.txtStatus.Location = new System.Drawing.Point(86, 29);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(21, 21);
            this.txtStatus.TabIndex = 119;
            this.txtStatus.Text = "!";
            this.txtStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 20);
            this.label3.TabIndex = 123;
            this.label3.Text = "Max Anhang  (kByte)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numMax
            // 
            this.numMax.Location = new System.Drawing.Point(131, 94);
            this.numMax.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numMax.Name = "numMax";
            this.numMax.Size = new System.Drawing.Size(78, 20);
            this.numMax.TabIndex = 138;
            this.numMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numMax.ThousandsSeparator = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 18);
            this.label1.TabIndex = 131;
            this.label1.Text = "Jahr";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbJahr
            // 
            this.cmbJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJahr.Enabled = false;
            this.cmbJahr.FormattingEnabled = true;
            this.cmbJahr.Location = new System.Drawing.Point(9, 29);
            this.cmbJahr.Name = "cmbJahr";
            this.cmbJahr.Size = new System.Drawing.Size(81, 21);
            this.cmbJahr.Sorted = true;
            this.cmbJahr.TabIndex = 132;
            // 
            // MailInfos
            // 
            this.MailInfos.Controls.Add(this.label10);
            this.MailInfos.Controls.Add(this.numMaxMail);
            this.MailInfos.Controls.Add(this.chkAsync);
            this.MailInfos.Controls.Add(this.chkEnableSSL);
            this.MailInfos.Controls.Add(this.txtMailLog);
            this.MailInfos.Controls.Add(this.label18);
            this.MailInfos.Controls.Add(this.label14);
            this.MailInfos.Controls.Add(this.numPort);
            this.MailInfos.Controls.Add(this.cmdTestSmtp);
            this.MailInfos.Controls.Add(this.label8);
            this.MailInfos.Controls.Add(this.txtPwd);
            this.MailInfos.Controls.Add(this.User);
            this.MailInfos.Controls.Add(this.txtUser);
            this.MailInfos.Controls.Add(this.label4);
            this.MailInfos.Controls.Add(this.txtMailServer);
            this.MailInfos.Location = new System.Drawing.Point(13, 10);
            this.MailInfos.Name = "MailInfos";
            this.MailInfos.Size = new System.Drawing.Size(562, 137);
            this.MailInfos.TabIndex = 134;
            this.MailInfos.TabStop = false;
            this.MailInfos.Text = "Mails Senden";
            // 
            // chkAsync
            // 
            this.chkAsync.AutoSize = true;
            this.chkAsync.Enabled = false;
            this.chkAsync.Location = new System.Drawing.Point(173, 105);
            this.chkAsync.Name = "chkAsync";
            this.chkAsync.Size = new System.Drawing.Size(55, 17);
            this.chkAsync.TabIndex = 150;
            this.chkAsync.Text = "Async";
            this.chkAsync.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.chkAsync, "Asyncrone Verarbeitung");
            this.chkAsync.UseVisualStyleBackColor = true;
            this.chkAsync.Visible = false;
            // 
            // chkEnableSSL
            // 
            this.chkEnableSSL.AutoSize = true;
            this.chkEnableSSL.Location = new System.Drawing.Point(246, 105);
            this.chkEnableSSL.Name = "chkEnableSSL";
            this.chkEnableSSL.Size = new System.Drawing.Size(79, 17);
            this.chkEnableSSL.TabIndex = 149;
            this.chkEnableSSL.Text = "EnableSSL";
            this.chkEnableSSL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.chkEnableSSL, "Smtp wird protokolliert");
            this.chkEnableSSL.UseVisualStyleBackColor = true;
            // 
            // txtMailLog
            // 
            this.txtMailLog.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMailLog.Location = new System.Drawing.Point(347, 78);
            this.txtMailLog.Name = "txtMailLog";
            this.txtMailLog.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtMailLog.Size = new System.Drawing.Size(209, 20);
            this.txtMailLog.TabIndex = 148;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(344, 55);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 20);
            this.label18.TabIndex = 145;
            this.label18.Text = "Mail-Log Adresse";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(15, 102);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(35, 20);
            this.label14.TabIndex = 141;
            this.label14.Text = "Port";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(101, 104);
            this.numPort.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(50, 20);
            this.numPort.TabIndex = 2;
            this.numPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.numPort, "Port-Nummer des Servers");
            this.numPort.Value = new decimal(new int[] {
            3458,
            0,
            0,
            0});
            // 
            // cmdTestSmtp
            // 
            this.cmdTestSmtp.Enabled = false;
            this.cmdTestSmtp.Image = ((System.Drawing.Image)(resources.GetObject("cmdTestSmtp.Image")));
            this.cmdTestSmtp.Location = new System.Drawing.Point(331, 23);
            this.cmdTestSmtp.Name = "cmdTestSmtp";
            this.cmdTestSmtp.Size = new System.Drawing.Size(24, 24);
            this.cmdTestSmtp.TabIndex = 137;
            this.toolTip1.SetToolTip(this.cmdTestSmtp, "Testen des Mailservers");
            this.cmdTestSmtp.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(15, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 17);
            this.label8.TabIndex = 136;
            this.label8.Text = "Passwort";
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(101, 78);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(224, 20);
            this.txtPwd.TabIndex = 4;
            // 
            // User
            // 
            this.User.Location = new System.Drawing.Point(15, 55);
            this.User.Name = "User";
            this.User.Size = new System.Drawing.Size(65, 17);
            this.User.TabIndex = 134;
            this.User.Text = "User";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(101, 52);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(224, 20);
            this.txtUser.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtFrom);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cmdMailCheck);
            this.groupBox1.Controls.Add(this.txtMailInfo);
            this.groupBox1.Controls.Add(this.txtShow);
            this.groupBox1.Controls.Add(this.txtStatus);
            this.groupBox1.Location = new System.Drawing.Point(13, 153);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(335, 125);
            this.groupBox1.TabIndex = 135;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Absender";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 252);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(83, 19);
            this.label9.TabIndex = 137;
            this.label9.Text = "Text Datei";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 227);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 19);
            this.label7.TabIndex = 136;
            this.label7.Text = "HTML Datei";
            // 
            // txtDatei
            // 
            this.txtDatei.Enabled = false;
            this.txtDatei.Location = new System.Drawing.Point(105, 249);
            this.txtDatei.Name = "txtDatei";
            this.txtDatei.ReadOnly = true;
            this.txtDatei.Size = new System.Drawing.Size(387, 20);
            this.txtDatei.TabIndex = 135;
            // 
            // txtHTML
            // 
            this.txtHTML.Enabled = false;
            this.txtHTML.Location = new System.Drawing.Point(105, 224);
            this.txtHTML.Name = "txtHTML";
            this.txtHTML.ReadOnly = true;
            this.txtHTML.Size = new System.Drawing.Size(387, 20);
            this.txtHTML.TabIndex = 134;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBox1);
            this.groupBox4.Controls.Add(this.cmdOK);
            this.groupBox4.Location = new System.Drawing.Point(4, 318);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(601, 49);
            this.groupBox4.TabIndex = 138;
            this.groupBox4.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(17, 18);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(469, 20);
            this.textBox1.TabIndex = 136;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabSmtp);
            this.tabControl1.Controls.Add(tabProgramme);
            this.tabControl1.Controls.Add(this.tabTemplates);
            this.tabControl1.Controls.Add(this.tabBlacklist);
            this.tabControl1.Location = new System.Drawing.Point(4, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(601, 310);
            this.tabControl1.TabIndex = 139;
            // 
            // tabSmtp
            // 
            this.tabSmtp.Controls.Add(this.groupBox5);
            this.tabSmtp.Controls.Add(this.MailInfos);
            this.tabSmtp.Controls.Add(this.groupBox1);
            this.tabSmtp.Location = new System.Drawing.Point(4, 22);
            this.tabSmtp.Name = "tabSmtp";
            this.tabSmtp.Padding = new System.Windows.Forms.Padding(3);
            this.tabSmtp.Size = new System.Drawing.Size(593, 284);
            this.tabSmtp.TabIndex = 0;
            this.tabSmtp.Text = "Mail";
            this.tabSmtp.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtLastProjekt);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.cmbJahr);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.numMax);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Location = new System.Drawing.Point(360, 153);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(215, 125);
            this.groupBox5.TabIndex = 136;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Letztes Projekt";
            // 
            // txtLastProjekt
            // 
            this.txtLastProjekt.Enabled = false;
            this.txtLastProjekt.Location = new System.Drawing.Point(96, 29);
            this.txtLastProjekt.Name = "txtLastProjekt";
            this.txtLastProjekt.Size = new System.Drawing.Size(113, 20);
            this.txtLastProjekt.TabIndex = 134;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(106, 11);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(45, 18);
            this.label15.TabIndex = 133;
            this.label15.Text = "Name";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabTemplates
            // 
            this.tabTemplates.Controls.Add(this.label6);
            this.tabTemplates.Controls.Add(this.cmdTemplateView);
            this.tabTemplates.Controls.Add(this.listTemplate);
            this.tabTemplates.Controls.Add(this.label9);
            this.tabTemplates.Controls.Add(this.txtTemplate);
            this.tabTemplates.Controls.Add(this.label7);
            this.tabTemplates.Controls.Add(this.txtDatei);
            this.tabTemplates.Controls.Add(this.txtHTML);
            this.tabTemplates.Location = new System.Drawing.Point(4, 22);
            this.tabTemplates.Name = "tabTemplates";
            this.tabTemplates.Size = new System.Drawing.Size(593, 284);
            this.tabTemplates.TabIndex = 3;
            this.tabTemplates.Text = "Templates";
            this.tabTemplates.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(16, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 19);
            this.label6.TabIndex = 141;
            this.label6.Text = "Templates";
            // 
            // cmdTemplateView
            // 
            this.cmdTemplateView.Location = new System.Drawing.Point(19, 182);
            this.cmdTemplateView.Name = "cmdTemplateView";
            this.cmdTemplateView.Size = new System.Drawing.Size(80, 24);
            this.cmdTemplateView.TabIndex = 140;
            this.cmdTemplateView.Text = "&Vorschau";
            this.cmdTemplateView.Click += new System.EventHandler(this.cmdTemplateView_Click);
            // 
            // listTemplate
            // 
            this.listTemplate.FormattingEnabled = true;
            this.listTemplate.Location = new System.Drawing.Point(105, 59);
            this.listTemplate.Name = "listTemplate";
            this.listTemplate.Size = new System.Drawing.Size(387, 147);
            this.listTemplate.Sorted = true;
            this.listTemplate.TabIndex = 139;
            this.listTemplate.SelectedIndexChanged += new System.EventHandler(this.listTemplate_SelectedIndexChanged);
            this.listTemplate.DoubleClick += new System.EventHandler(this.listTemplate_DoubleClick);
            // 
            // txtTemplate
            // 
            this.txtTemplate.Enabled = false;
            this.txtTemplate.Location = new System.Drawing.Point(105, 23);
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.ReadOnly = true;
            this.txtTemplate.Size = new System.Drawing.Size(387, 20);
            this.txtTemplate.TabIndex = 138;
            // 
            // tabBlacklist
            // 
            this.tabBlacklist.Controls.Add(this.rtfBlacklist);
            this.tabBlacklist.Location = new System.Drawing.Point(4, 22);
            this.tabBlacklist.Name = "tabBlacklist";
            this.tabBlacklist.Size = new System.Drawing.Size(593, 284);
            this.tabBlacklist.TabIndex = 4;
            this.tabBlacklist.Text = "Blacklist";
            this.tabBlacklist.UseVisualStyleBackColor = true;
            // 
            // rtfBlacklist
            // 
            this.rtfBlacklist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtfBlacklist.Location = new System.Drawing.Point(0, 0);
            this.rtfBlacklist.Name = "rtfBlacklist";
            this.rtfBlacklist.Size = new System.Drawing.Size(593, 284);
            this.rtfBlacklist.TabIndex = 0;
            this.rtfBlacklist.Text = "";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(418, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 20);
            this.label10.TabIndex = 152;
            this.label10.Text = "Maximale Mails zum Versenden";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numMaxMail
            // 
            this.numMaxMail.Location = new System.Drawing.Point(506, 26);
            this.numMaxMail.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numMaxMail.Name = "numMaxMail";
            this.numMaxMail.Size = new System.Drawing.Size(50, 20);
            this.numMaxMail.TabIndex = 151;
            this.numMaxMail.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.numMaxMail, "Port-Nummer des Servers");
            // 
            // dlgProgramm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(610, 373);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgProgramm";
            this.Text = "Programm Einstellungen";
            this.Load += new System.EventHandler(this.dlgProgramm_Load);
            tabProgramme.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMax)).EndInit();
            this.MailInfos.ResumeLayout(false);
            this.MailInfos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabSmtp.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabTemplates.ResumeLayout(false);
            this.tabTemplates.PerformLayout();
            this.tabBlacklist.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numMaxMail)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion





        #endregion
    }
}
