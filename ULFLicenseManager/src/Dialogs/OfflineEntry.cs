/*
 * Dialog in which the user chooses a license file, by typing its path or through a file dialog,
 * and loads it into a license collection. Finish opens the file read-only and parses it. Only when
 * that succeeds does the form close with OK, so that the caller's Licenses holds the loaded
 * collection. On failure the error is logged and shown, and the dialog stays open. Back closes
 * with Cancel through CancelButton.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Drarivan.ULF.LicenseManager.Controls;
using Drarivan.ULF.LicenseManager.Properties;

namespace Drarivan.ULF.LicenseManager.Dialogs
{
    /// <summary>
    /// Wizard step after OfflineDisplayUrl: the user picks the downloaded License Configuration
    /// File, which is copied into Configurations. The caller reads Licenses after an OK result.
    /// </summary>
    public class OfflineEntry : Form
    {
        /// <summary>
        /// Starts as an empty collection, so Licenses is not null when the dialog is cancelled; it
        /// is replaced only when a file loads.
        /// </summary>
        private DrarivanLicenseCollection licenses = new DrarivanLicenseCollection();
        private ExceptionLogger exceptionLogger;

        private TextBox textBoxFile;
        private Button buttonBrowse;
        private Button buttonBack;
        private Button buttonFinish;

        public OfflineEntry(ExceptionLogger logger)
        {
            InitializeComponent();
            Icon = Resources.drarivan_logo_small_w_alpha;
            exceptionLogger = logger;
        }

        internal DrarivanLicenseCollection Licenses
        {
            get
            {
                return licenses;
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // The .lic entry comes first, so it is the default filter; the second entry lets
                // any file be picked.
                ofd.Filter = "License Configuration Files (*.lic)|*.lic|All files (*.*)|*.*";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                    textBoxFile.Text = ofd.FileName;
            }
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty text box, a missing path or an unreadable file makes this throw before
                // DialogResult is set, which keeps the dialog open.
                licenses = DrarivanLicenseCollection.Open(new FileStream(textBoxFile.Text, FileMode.Open, FileAccess.Read), "1.0", true);
                // Setting DialogResult before Close makes ShowDialog return OK to the caller.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // The file stays chosen, so the user can pick another one or go back.
                exceptionLogger.LogException(ex);
            }
        }

        private void InitializeComponent()
        {
            Label labelTitle = new Label();
            Label labelFile = new Label();
            Panel panelMain = new Panel();
            LineSeparator lineSeparator1 = new LineSeparator();
            textBoxFile = new TextBox();
            buttonBrowse = new Button();
            buttonBack = new Button();
            buttonFinish = new Button();
            // 
            // labelTitle
            // 
            labelTitle.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelTitle.ForeColor = Color.FromArgb(0, 51, 153);
            labelTitle.Location = new Point(67, 21);
            labelTitle.Size = new Size(510, 26);
            labelTitle.Text = "Select your License Configuration File";
            // 
            // labelFile
            // 
            labelFile.Location = new Point(69, 59);
            labelFile.Size = new Size(509, 40);
            labelFile.Text = "Choose the License Configuration File (*.lic) that you downloaded from the Offline License Registration web page.";
            // 
            // textBoxFile
            // 
            textBoxFile.Location = new Point(71, 110);
            textBoxFile.Name = "textBoxFile";
            textBoxFile.Size = new Size(420, 23);
            textBoxFile.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            buttonBrowse.Location = new Point(497, 109);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new Size(80, 25);
            buttonBrowse.TabIndex = 1;
            buttonBrowse.Text = "B&rowse...";
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            // 
            // panelMain
            // 
            panelMain.BackColor = SystemColors.ControlLightLight;
            panelMain.Controls.Add(labelTitle);
            panelMain.Controls.Add(labelFile);
            panelMain.Controls.Add(textBoxFile);
            panelMain.Controls.Add(buttonBrowse);
            panelMain.Dock = DockStyle.Top;
            panelMain.Size = new Size(646, 170);
            // 
            // lineSeparator1
            // 
            lineSeparator1.Location = new Point(0, 170);
            lineSeparator1.Size = new Size(646, 2);
            // 
            // buttonBack
            // 
            buttonBack.DialogResult = DialogResult.Cancel;
            buttonBack.Location = new Point(421, 182);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(74, 24);
            buttonBack.TabIndex = 2;
            buttonBack.Text = "&Back";
            // 
            // buttonFinish
            // 
            buttonFinish.Location = new Point(504, 182);
            buttonFinish.Name = "buttonFinish";
            buttonFinish.Size = new Size(74, 24);
            buttonFinish.TabIndex = 3;
            buttonFinish.Text = "&Finish";
            buttonFinish.Click += new EventHandler(buttonFinish_Click);
            // 
            // OfflineEntry
            // 
            AcceptButton = buttonFinish;
            CancelButton = buttonBack;
            ClientSize = new Size(646, 219);
            Controls.Add(panelMain);
            Controls.Add(lineSeparator1);
            Controls.Add(buttonBack);
            Controls.Add(buttonFinish);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OfflineEntry";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Offline License Registration";
        }
    }
}
