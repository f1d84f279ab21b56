/*
 * Edits the application's settings on the view model held in My. The dialog covers mail server,
 * sender, external programs, templates and blacklist. dlgProgramm_Load copies the stored options
 * into the controls and then sets Active, so change handlers only write back after loading.
 * cmdOK_Click copies every control back into My.Lokal and its CurrentMail.Optionen, rebuilds the
 * sender address and the blacklist, saves the options file and, if modified, the local config,
 * then closes with DialogResult.OK. The remaining handlers pick or clear executable paths, start
 * them, and show the files of the selected template.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using InfoMail.Model;
using InfoMail.Contract;
using System.Net.Mail;
using System.Linq;


namespace mailView.Forms
{
    public partial class dlgProgramm : Form

    {
        /// <summary>
        /// Normal colours of txtFrom, captured in the constructor so Check can restore them after
        /// showing the invalid-address colours.
        /// </summary>
        private System.Drawing.Color Back;
        /// <summary>
        /// Colours Check applies to txtFrom when the sender address fails validation.
        /// </summary>
        private System.Drawing.Color FalschBack;
        private System.Drawing.Color Front;
        private System.Drawing.Color FalschFront;


        public bool NeuerPfad;
        /// <summary>
        /// False until dlgProgramm_Load finishes, so chkHelp_CheckedChanged ignores the change
        /// ShowKonfig makes while the form is being filled.
        /// </summary>
        bool Active;
        /// <summary>
        /// View model that supplies every value shown here and receives all edits in cmdOK_Click.
        /// </summary>
        IInfoMailViewModel My;



        #region Windows-Elemente

        private Button cmdMailCheck;
        private TextBox txtStatus;
        private Label label2;
        private TextBox txtMailInfo;
        private Label label4;
        private Button cmdOK;

        private TextBox txtMailServer;
        private Label label5;
        private TextBox txtFrom;
        private TextBox txtShow;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        private TextBox txtEditor;
        private Button cmdEditor;
        private Button cmdRun;
        private Label label3;
        private NumericUpDown numMax;
        private Button cmdImport;
        private TextBox txtImport;
        private Button cmdImportDel;

        private Label label1;
        private ComboBox cmbJahr;
        private Button cmdDelHtmlExe;

        #endregion

        public dlgProgramm(IInfoMailViewModel dataContract)
        {
            My = dataContract;
           // The dialog reports Cancel unless cmdOK_Click replaces this with OK before closing.
           this.DialogResult = DialogResult.Cancel;
            InitializeComponent();

           // Read after InitializeComponent so the designer's colours for txtFrom are the ones
           // kept.
           this.Back = this.txtFrom.BackColor;
            this.Front = this.txtFrom.ForeColor;
            this.FalschBack = System.Drawing.Color.Red;
            this.FalschFront = System.Drawing.Color.White;

        }

        /// <summary>
        /// Out-of-range values become Minimum + 1 instead of throwing. For example, with numPort's
        /// range 0..9999, 25 is set as is, but 10000 becomes 1; any remaining exception is
        /// swallowed.
        /// </summary>
        private void SetNumValue(NumericUpDown ctrl,decimal Neu)
        {
            try
            {
                if (Neu <= ctrl.Maximum && Neu >= ctrl.Minimum)
                {
                    ctrl.Value = Neu;
                }
                else
                {
                    ctrl.Value = ctrl.Minimum + 1;
                }
            }
            catch
            {
            }

        }


        private void dlgProgramm_Load(object sender, System.EventArgs e)
        {
         

            txtMailServer.Text = My.Lokal.CurrentMail.Optionen.SmtpServer;
            txtUser.Text = My.Lokal.CurrentMail.Optionen.SmtpUser;
            txtPwd.Text = My.Lokal.CurrentMail.Optionen.SmtpPwd;
            chkEnableSSL.Checked = My.Lokal.CurrentMail.Optionen.SmtpEnableSSL;
            chkAsync.Checked = My.Lokal.CurrentMail.Optionen.SendAsync;

            SetNumValue(numPort, My.Lokal.CurrentMail.Optionen.SmtpPort);

            SetNumValue(numMax, My.Lokal.CurrentMail.Optionen.MaxAnhang);
            txtMailLog.Text = My.Lokal.CurrentMail.Optionen.LogMailAdresse;
            // Years are rebuilt from My.Projekte.Jahre each time; a null list leaves the box
            // empty.
            cmbJahr.Items.Clear();
            if (My.Projekte.Jahre != null)
            {
                foreach (var akt in My.Projekte.Jahre)
                {
                    cmbJahr.Items.Add(akt.ToString());
                }
            }

            // The combo box is a sorted drop-down list, so the stored year shows only if it is one
            // of the items added above.
            cmbJahr.Text= My.Lokal.CurrentMail.Optionen.LastJahr.ToString();
            txtLastProjekt.Text = My.Lokal.CurrentMail.Optionen.LastProjekt;

        //Vorlagen
            numMaxMail.Value = My.Lokal.CurrentMail.Optionen.MaxMail;

            textBox1.Text = My.Styles.BasisPfad;

        //Blacklist
            rtfBlacklist.Lines = My.Lokal.CurrentMail.Optionen.Blacklist.ToArray();

            // Splits the stored sender into address and display name and runs Check to colour
            // txtFrom.
            ShowAdress(My.Lokal.CurrentMail.Optionen.InfoMail);
            txtEditor.Text = My.Lokal.HtmlEditor;
            txtText.Text = My.Lokal.TextEditor;
            txtImport.Text = My.Lokal.ImportProg;
            txtArgument.Text = My.Lokal.Argument;
            ShowKonfig();
            ShowTemplate();

            // Set last so that only changes the user makes after loading reach the handlers
            // guarded by Active.
            Active = true;
        }

        private void ShowKonfig()
        {
               chkHelp.Checked = My.Lokal.CurrentMail.Optionen.OnlineHilfe;
        }


        /// <summary>
        /// Writes the OnlineHelp choice straight into the options. The ShowKonfig call sets Checked
        /// to the same value, which does not raise this event again.
        /// </summary>
        private void chkHelp_CheckedChanged(object sender, EventArgs e)
        {
            if (Active == true)
            {
                My.Lokal.CurrentMail.Optionen.OnlineHilfe = chkHelp.Checked;
                ShowKonfig();

            }
        }


        /// <summary>
        /// An empty or invalid address gives an empty sender instead of throwing, as ShowAdress
        /// does.
        /// </summary>
        private string GetAdress()
        {
            // Builds the combined sender from txtFrom as address and txtShow as display name,
            // writes its ToString form into txtMailInfo and returns that text.
            try
            {
                MailAddress neu = new MailAddress(txtFrom.Text, this.txtShow.Text);
                this.txtMailInfo.Text = neu.ToString();
            }
            catch
            {
                this.txtMailInfo.Text = "";
            }

            return txtMailInfo.Text;
        }


        /// <summary>
        /// Reads the InfoMail option itself. An empty value, or one MailAddress cannot parse,
        /// clears all three sender boxes; Check then marks txtFrom as invalid.
        /// </summary>
        private void ShowAdress(string MailAdresse)
        {
            if (My.Lokal.CurrentMail.Optionen.InfoMail.Length == 0)
            {
                this.txtFrom.Text = "";
                this.txtShow.Text = "";
                this.txtMailInfo.Text = "";
            }
            else
            {
                try
                {
                    MailAddress neu = new MailAddress(My.Lokal.CurrentMail.Optionen.InfoMail);
                    this.txtFrom.Text = neu.Address;
                    this.txtShow.Text = neu.DisplayName;
                    this.txtMailInfo.Text = neu.ToString();
                }
                catch
                {
                   
                    this.txtFrom.Text = "";
                    this.txtShow.Text = "";
                    this.txtMailInfo.Text = "";
                }
            }
            Check();
        }

        /// <summary>
        /// Uses the IsMail extension on txtFrom. It shows "!" and the red/white colours when the
        /// check fails and the saved colours when it passes, and returns the result.
        /// </summary>
        private bool  Check()
        {
            bool OK = false;

            if (txtFrom.Text.IsMail())
            {
                this.txtStatus.Text = " ";
                this.txtFrom.BackColor = this.Back;
                this.txtFrom.ForeColor = this.Front;
                OK = true;
            }
            else
            {
                this.txtStatus.Text = "!";
                this.txtFrom.BackColor = this.FalschBack;
                this.txtFrom.ForeColor = this.FalschFront;
                OK = false;
            }

            return OK;
        }

      

     

        private void cmdMailCheck_Click(object sender, System.EventArgs e)
        {
            Check();
        }

        /// <summary>
        /// Copies all controls into the options in one pass; nothing is saved if the dialog is
        /// closed any other way.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
        //Server
            My.Lokal.CurrentMail.Optionen.SmtpServer = txtMailServer.Text;
            My.Lokal.CurrentMail.Optionen.SmtpUser = txtUser.Text;
            My.Lokal.CurrentMail.Optionen.SmtpPwd = txtPwd.Text;
            My.Lokal.CurrentMail.Optionen.SmtpPort = (int) numPort.Value;
            My.Lokal.CurrentMail.Optionen.SmtpEnableSSL = chkEnableSSL.Checked;
            My.Lokal.CurrentMail.Optionen.SendAsync = chkAsync.Checked;

            My.Lokal.CurrentMail.Optionen.MaxMail = (int)numMaxMail.Value;

            // The year text is converted back with the ToInt extension.
            My.Lokal.CurrentMail.Optionen.LastJahr = cmbJahr.Text.ToInt();
            My.Lokal.CurrentMail.Optionen.LastProjekt = txtLastProjekt.Text;

            My.Lokal.CurrentMail.Optionen.MaxAnhang = (int)this.numMax.Value;


            My.Lokal.HtmlEditor = this.txtEditor.Text;
            My.Lokal.TextEditor = this.txtText.Text;
            My.Lokal.ImportProg = this.txtImport.Text;

            My.Lokal.Argument = this.txtArgument.Text;

            My.Lokal.CurrentMail.Optionen.LogMailAdresse = txtMailLog.Text;

        //Sender 
            My.Lokal.CurrentMail.Optionen.InfoMail = GetAdress();
            My.Lokal.CurrentMail.Optionen.InfoMail = this.txtMailInfo.Text;

            // LizMail is only filled when still empty, taking the address part of the new
            // InfoMail.
            if (My.Lokal.CurrentMail.Optionen.LizMail.Length == 0)
            { My.Lokal.CurrentMail.Optionen.LizMail = My.Lokal.CurrentMail.Optionen.InfoMail.GetMailAdresse(); }
        //Blacklist
            My.Lokal.CurrentMail.Optionen.Blacklist = new List<string>();
            // Empty lines are dropped, and a line without "@" is treated as a whole domain, e.g.
            // "example.org" is stored as "*@example.org".
            List<string> Black = new List<string>();
            if (rtfBlacklist.Lines.Length>0)
            {foreach (var akt in rtfBlacklist.Lines)
                {
                    if (akt.Length >0)
                    {
                        if (akt.Contains("@") == true)
                        { Black.Add(akt); }
                        else
                        { Black.Add("*@" + akt);  }
                    }
                }
            }
            // Entries are sorted with the default string ordering before being stored.
            Black =(from akt in Black orderby akt select akt).ToList();

            if (Black.Count>0)
            {
                My.Lokal.CurrentMail.Optionen.Blacklist.AddRange(Black.ToArray());
            }

            // Options are always written to the option file under Optionen.Root; the local
            // settings file is written only when My.Lokal reports a change.
            string Datei = System.IO.Path.Combine(My.Lokal.CurrentMail.Optionen.Root, IM_Defines.OPTION_DATEI);
            My.Lokal.CurrentMail.Optionen.Save(Datei);


            if (My.Lokal.IsModified)
            {
                Datei = IM_Util.LokalConfigDatei();
                My.Lokal.Save(Datei);
            }


            DialogResult = DialogResult.OK;
            this.Close();

      }

        private void cmdImport_Click(object sender, System.EventArgs e)
        {
            // The dialog opens in the folder of the current path, e.g. a stored "C:\Tools\imp.exe"
            // starts in "C:\Tools"; with no path it starts in IM_Util.ProgrammDir.
            string InitDir = this.txtImport.Text.TrimEnd();
            if (InitDir.Length == 0)
            { InitDir = IM_Util.ProgrammDir; }
            else
            {
                InitDir = System.IO.Path.GetDirectoryName(InitDir);
            }

            openFileDialog1.Title = "Import Programm";
            openFileDialog1.DefaultExt = ".exe";
            openFileDialog1.InitialDirectory = InitDir;
            openFileDialog1.Filter = "*.exe (*.exe)|*.exe|Alle Dateien (*.*)|*.*";
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.CheckPathExists = true;

            // Cancelling the file dialog leaves the stored path unchanged.
            if (DialogResult.OK == openFileDialog1.ShowDialog())
            {
                this.txtImport.Text = openFileDialog1.FileName;
            }
        }

        private void cmdImportDel_Click(object sender, System.EventArgs e)
        {
            this.txtImport.Text = "";
        }

        private void cmdEditor_Click(object sender, System.EventArgs e)
        {
            // Same folder choice as cmdImport_Click, based on the HTML editor path.
            string InitDir = this.txtEditor.Text.TrimEnd();
            if (InitDir.Length == 0)
            {
                InitDir = IM_Util.ProgrammDir;
           }
            else
            {
                InitDir = System.IO.Path.GetDirectoryName(InitDir);
            }
            
            openFileDialog1.Title = "HTML Editor";
            openFileDialog1.DefaultExt = ".exe";
            openFileDialog1.InitialDirectory = InitDir;
            openFileDialog1.Filter = "*.exe (*.exe)|*.exe|Alle Dateien (*.*)|*.*";
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.CheckPathExists = true;

           if (DialogResult.OK == openFileDialog1.ShowDialog())
            {
                this.txtEditor.Text = openFileDialog1.FileName;
            }
        }

        private void cmdTextEditor_Click(object sender, System.EventArgs e)
        {
            // Same folder choice as cmdImport_Click, based on the text editor path.
            string InitDir = this.txtText.Text.TrimEnd();
            if (InitDir.Length == 0)
            {
                InitDir = IM_Util.ProgrammDir;
            }
            else
            {
                InitDir = System.IO.Path.GetDirectoryName(InitDir);
            }

            openFileDialog1.Title = "Text Editor";
            openFileDialog1.DefaultExt = ".exe";
            openFileDialog1.InitialDirectory = InitDir;
            openFileDialog1.Filter = "*.exe (*.exe)|*.exe|Alle Dateien (*.*)|*.*";
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.CheckPathExists = true;

            if (DialogResult.OK == openFileDialog1.ShowDialog())
            {
                this.txtText.Text = openFileDialog1.FileName;
            }
        }


        private void cmdRun_Click(object sender, System.EventArgs e)
        {
            // Starts the configured HTML editor with no arguments; any failure, including an empty
            // path, is swallowed, so the button then does nothing visible.
            try
            {
                System.Diagnostics.Process.Start(this.txtEditor.Text);
            }
            catch
            {
            }

        }

        private void cmdDelTextExe_Click(object sender, EventArgs e)
        {
            this.txtText.Text = "";
        }

        private void cmdDelHtmlExe_Click(object sender, System.EventArgs e)
        {
            this.txtEditor.Text = "";
        }

        private void cmdRunText_Click(object sender, EventArgs e)
        {
            // Starts the configured text editor; failures are swallowed as in cmdRun_Click.
            try
            {
                System.Diagnostics.Process.Start(this.txtText.Text);
            }
            catch
            {
            }

        }

        //Anzeige Templates
        private void ShowTemplate()
        {
            this.txtTemplate.Text = My.Styles.BasisPfad;
            this.listTemplate.Items.Clear();

            // listTemplate is sorted, so the displayed order can differ from the order in
            // My.Styles.Namen.
            for (int i = 0;i < My.Styles.Namen.Count ; i++)
            {
                this.listTemplate.Items.Add(My.Styles.Namen[i]);
            }

            if (this.listTemplate.Items.Count == 0)
            {
                this.txtHTML.Text = "";
                this.txtDatei.Text = "";
                return;
            }

           // Selecting the first entry raises SelectedIndexChanged, which fills txtHTML and
           // txtDatei for it.
           this.listTemplate.SelectedIndex = 0;

        }


        private void listTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            string Vorlage = this.listTemplate.SelectedItem?.ToString();
            if (Vorlage != null)
            {
                this.txtHTML.Text = My.Styles.GetHtmlFile(Vorlage);
                // Shows the first *.txt file of the template folder by path order, or an empty
                // text when the folder has none.
                this.txtDatei.Text = System.IO.Directory.GetFiles(My.Styles.GetDir(Vorlage), "*.txt").OrderBy(f => f).FirstOrDefault() ?? "";
            }
        }


        private void listTemplate_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a template opens the same file dialog as the Text Editor button, not
            // the template itself.
            cmdTextEditor_Click(sender, e);
        }

        private void cmdTemplateView_Click(object sender, EventArgs e)
        {
            // Opens a modal browser on the template's HTML file; with no HTML file selected the
            // button does nothing.
            if (txtHTML.Text.Length>0)
            {
                dlgBrowser frmBrowser = new dlgBrowser();
                frmBrowser.DoNavigate(this.txtHTML.Text);
                frmBrowser.ShowDialog();
            }
        }
    }
}
