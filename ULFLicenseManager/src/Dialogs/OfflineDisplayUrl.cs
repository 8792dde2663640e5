/*
 * Builds an offline registration URL when the form loads, from the stored user name, password and
 * a primary hardware ID, and lets the user copy it or save it as a .url shortcut. The clientWebURL
 * field is shared state: Load builds it, the text box shows it, and the shortcut handler reads the
 * field directly. Next hides this form and runs the entry step modally. An OK there takes that
 * step's license collection and closes this form with OK; any other result shows this form again.
 * Back closes the form with Retry.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using Drarivan.ULF.LicenseManager.Controls;
using Drarivan.ULF.LicenseManager.Properties;

namespace Drarivan.ULF.LicenseManager.Dialogs
{
    /// <summary>
    /// Wizard step that shows the offline registration URL. The caller reads Licenses after an OK
    /// result, or goes back a step on Retry.
    /// </summary>
    public class OfflineDisplayUrl : Form
    {
        /// <summary>
        /// Set only by Load. The other handlers use the finished URL in clientWebURL, not these
        /// parts.
        /// </summary>
        private string userHardwareKey = null;
        private string encodingParams = null;
        private string clientWebURL = null;

        /// <summary>
        /// Starts as an empty collection, so a caller that reads Licenses without an OK result gets
        /// an empty collection rather than null.
        /// </summary>
        private DrarivanLicenseCollection licenses = null;
        private ExceptionLogger exceptionLogger = null;

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanelButtons;
        private Panel panelMain;
        private Label label1;
        private LinkLabel linkLabelSaveAsShortcut;
        private LinkLabel linkLabelCopyToClipboard;
        private Label label4;
        private Label label2;
        private Label label3;
        private TextBox textBoxDevelopmentLicensesURL;
        private Button buttonBack;
        private Button buttonNext;
        private LineSeparator lineSeparator1;

        public OfflineDisplayUrl(ExceptionLogger logger)
        {
            InitializeComponent();
            Icon = Resources.drarivan_logo_small_w_alpha;

            exceptionLogger = logger;
            licenses = new DrarivanLicenseCollection();
        }

        #region Properties

        internal DrarivanLicenseCollection Licenses
        {
            get
            {
                return licenses;
            }
        }

        #endregion

        private void OfflineDisplayUrl_Load(object sender, EventArgs e)
        {
            // With no password the URL stays null, so the box shows empty text, Copy does nothing,
            // and the shortcut gets an empty URL line.
            if (String.IsNullOrEmpty(SoapHeaderExtension.UserPass) == false)
            {
                string hardwareKey = DrariVan.Lic.EnvironmentParams.GetHardware_ID_NET(DrariVan.Lic.EnvironmentParams.HdwIDType.PRIMARY);
                // A missing hardware ID throws out of Load, so the form never shows a URL it could
                // not build.
                if (hardwareKey == null)
                    throw new DrariVan.Lic.AccuClientException(DrariVan.Lic.ClientMsg.Format("Couldn't obtain hardware ID"));
            
                clientWebURL = "https://licensing.example/v1/webproductclient/login.aspx";
                
                userHardwareKey = hardwareKey;
                encodingParams = DrariVan.Lic.EnvironmentParams.GenerateHardwareParameters(SoapHeaderExtension.UserName, SoapHeaderExtension.UserPass, userHardwareKey);
                
                // The generated parameters become the query string after a single "?".
                clientWebURL = clientWebURL + "?" + encodingParams;
            }

            // This runs whether or not a URL was built, so the designer's "URL..." placeholder is
            // always replaced. DeselectAll clears any selection left after the text is set.
            textBoxDevelopmentLicensesURL.Text = clientWebURL;
            textBoxDevelopmentLicensesURL.DeselectAll();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // The button's own Cancel result is applied before Click fires, so Retry here is what
            // the caller sees for both Back and Escape.
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Hidden rather than closed, so a cancelled entry step can show this form again with
            // the same URL.
            Hide();

            OfflineEntry oe = new OfflineEntry(exceptionLogger);

            if (oe.ShowDialog(this) == DialogResult.OK)
            {
                // Licenses are replaced only on OK; otherwise the collection stays as it was.
                licenses = oe.Licenses;
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                Show();
            // ShowDialog does not dispose a form when it closes, so the entry form is disposed
            // here, after its Licenses have been read.
            oe.Dispose();
        }

        private void linkLabelCopyToClipboard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The box is empty when Load built no URL, and then nothing is put on the clipboard.
            if (textBoxDevelopmentLicensesURL.Text != "")
                Clipboard.SetDataObject(textBoxDevelopmentLicensesURL.Text);
        }

        private void linkLabelSaveAsShortcut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            Stream myStream = null;
            sfd.Filter = "Shortcut files (*.url)|*.url|All files (*.*)|*.*";
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;

            // Cancelling the save dialog writes nothing. OK opens the chosen file for writing and
            // creates or overwrites it, so an existing shortcut is replaced.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                using (myStream = sfd.OpenFile())
                {
                    if (myStream != null)
                    {
                        // Standard .url layout. It uses the built URL, not the box text, and is
                        // written in the system ANSI code page.
                        string shortcutFileContents = String.Format("[InternetShortcut]\r\nURL={0}\r\n", clientWebURL);
                        byte[] bytes = Encoding.Default.GetBytes(shortcutFileContents);
                        myStream.Write(bytes, 0, bytes.Length);
                        myStream.Close();
                    }
                }
            }
        }

        #region Form functionality

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has three rows. The main panel fills the space, a 3-pixel row holds the
        /// separator, and a 44-pixel row holds Back and Next in the two fixed-width right columns,
        /// with the percent column as left filler. AcceptButton makes Enter act as Next, and
        /// CancelButton makes Escape act as Back. label3's text comes from the form's resources.
        /// Load is wired last, so the URL is built only after every control exists.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OfflineDisplayUrl));
            tableLayoutPanelButtons = new TableLayoutPanel();
            lineSeparator1 = new LineSeparator();
            panelMain = new Panel();
            label1 = new Label();
            linkLabelSaveAsShortcut = new LinkLabel();
            linkLabelCopyToClipboard = new LinkLabel();
            label4 = new Label();
            label2 = new Label();
            label3 = new Label();
            textBoxDevelopmentLicensesURL = new TextBox();
            buttonBack = new Button();
            buttonNext = new Button();
            tableLayoutPanelButtons.SuspendLayout();
            panelMain.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanelButtons
            // 
            tableLayoutPanelButtons.ColumnCount = 3;
            tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 83F));
            tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 145F));
            tableLayoutPanelButtons.Controls.Add(lineSeparator1, 0, 1);
            tableLayoutPanelButtons.Controls.Add(panelMain, 0, 0);
            tableLayoutPanelButtons.Controls.Add(buttonBack, 1, 2);
            tableLayoutPanelButtons.Controls.Add(buttonNext, 2, 2);
            tableLayoutPanelButtons.Dock = DockStyle.Fill;
            tableLayoutPanelButtons.Location = new Point(0, 0);
            tableLayoutPanelButtons.Margin = new Padding(0);
            tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            tableLayoutPanelButtons.RowCount = 3;
            tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));
            tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tableLayoutPanelButtons.Size = new Size(646, 342);
            tableLayoutPanelButtons.TabIndex = 36;
            // 
            // lineSeparator1
            // 
            lineSeparator1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanelButtons.SetColumnSpan(lineSeparator1, 3);
            lineSeparator1.Location = new Point(0, 295);
            lineSeparator1.Margin = new Padding(0);
            lineSeparator1.MaximumSize = new Size(2722, 2);
            lineSeparator1.MinimumSize = new Size(0, 2);
            lineSeparator1.Name = "lineSeparator1";
            lineSeparator1.Size = new Size(646, 2);
            lineSeparator1.TabIndex = 65;
            // 
            // panelMain
            // 
            panelMain.BackColor = SystemColors.ControlLightLight;
            tableLayoutPanelButtons.SetColumnSpan(panelMain, 3);
            panelMain.Controls.Add(label1);
            panelMain.Controls.Add(linkLabelSaveAsShortcut);
            panelMain.Controls.Add(linkLabelCopyToClipboard);
            panelMain.Controls.Add(label4);
            panelMain.Controls.Add(label2);
            panelMain.Controls.Add(label3);
            panelMain.Controls.Add(textBoxDevelopmentLicensesURL);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new Point(0, 0);
            panelMain.Margin = new Padding(0);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(646, 295);
            panelMain.TabIndex = 36;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new Point(426, 198);
            label1.Name = "label1";
            label1.Size = new Size(10, 15);
            label1.TabIndex = 41;
            label1.Text = "|";
            // 
            // linkLabelSaveAsShortcut
            // 
            linkLabelSaveAsShortcut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            linkLabelSaveAsShortcut.AutoSize = true;
            linkLabelSaveAsShortcut.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabelSaveAsShortcut.LinkBehavior = LinkBehavior.HoverUnderline;
            linkLabelSaveAsShortcut.LinkColor = SystemColors.HotTrack;
            linkLabelSaveAsShortcut.Location = new Point(442, 198);
            linkLabelSaveAsShortcut.Name = "linkLabelSaveAsShortcut";
            linkLabelSaveAsShortcut.Size = new Size(135, 15);
            linkLabelSaveAsShortcut.TabIndex = 2;
            linkLabelSaveAsShortcut.TabStop = true;
            linkLabelSaveAsShortcut.Text = "Save URL as shortcut file";
            linkLabelSaveAsShortcut.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelSaveAsShortcut_LinkClicked);
            // 
            // linkLabelCopyToClipboard
            // 
            linkLabelCopyToClipboard.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            linkLabelCopyToClipboard.AutoSize = true;
            linkLabelCopyToClipboard.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabelCopyToClipboard.LinkBehavior = LinkBehavior.HoverUnderline;
            linkLabelCopyToClipboard.LinkColor = SystemColors.HotTrack;
            linkLabelCopyToClipboard.Location = new Point(294, 198);
            linkLabelCopyToClipboard.Name = "linkLabelCopyToClipboard";
            linkLabelCopyToClipboard.Size = new Size(126, 15);
            linkLabelCopyToClipboard.TabIndex = 1;
            linkLabelCopyToClipboard.TabStop = true;
            linkLabelCopyToClipboard.Text = "Copy URL to clipboard";
            linkLabelCopyToClipboard.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelCopyToClipboard_LinkClicked);
            // 
            // label4
            // 
            label4.BackColor = SystemColors.ControlLightLight;
            label4.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.ForeColor = Color.FromArgb(0, 51, 153);
            label4.Location = new Point(67, 21);
            label4.Margin = new Padding(3);
            label4.Name = "label4";
            label4.Size = new Size(510, 26);
            label4.TabIndex = 38;
            label4.Text = "Open the Offline License Registration web page at the URL below";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label2.BackColor = SystemColors.Info;
            label2.BorderStyle = BorderStyle.FixedSingle;
            label2.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.ForeColor = SystemColors.InfoText;
            label2.Location = new Point(71, 233);
            label2.Name = "label2";
            label2.Padding = new Padding(0, 3, 0, 0);
            label2.Size = new Size(506, 41);
            label2.TabIndex = 33;
            label2.Text = "Click 'Next' once your License Configuration File has been been copied to this device, or is accessible from a network location.";
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label3.BackColor = SystemColors.ControlLightLight;
            label3.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.ForeColor = SystemColors.InfoText;
            label3.Location = new Point(69, 59);
            label3.Name = "label3";
            label3.Size = new Size(509, 47);
            label3.TabIndex = 36;
            label3.Text = resources.GetString("label3.Text");
            // 
            // textBoxDevelopmentLicensesURL
            // 
            textBoxDevelopmentLicensesURL.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxDevelopmentLicensesURL.BackColor = SystemColors.ControlLightLight;
            textBoxDevelopmentLicensesURL.BorderStyle = BorderStyle.FixedSingle;
            textBoxDevelopmentLicensesURL.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxDevelopmentLicensesURL.ForeColor = SystemColors.GrayText;
            textBoxDevelopmentLicensesURL.Location = new Point(71, 124);
            textBoxDevelopmentLicensesURL.Multiline = true;
            textBoxDevelopmentLicensesURL.Name = "textBoxDevelopmentLicensesURL";
            textBoxDevelopmentLicensesURL.ReadOnly = true;
            textBoxDevelopmentLicensesURL.Size = new Size(506, 71);
            textBoxDevelopmentLicensesURL.TabIndex = 0;
            textBoxDevelopmentLicensesURL.Text = "URL...";
            // 
            // buttonBack
            // 
            buttonBack.DialogResult = DialogResult.Cancel;
            buttonBack.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonBack.Location = new Point(421, 305);
            buttonBack.Margin = new Padding(3, 7, 6, 3);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(74, 24);
            buttonBack.TabIndex = 0;
            buttonBack.Text = "&Back";
            buttonBack.UseVisualStyleBackColor = true;
            buttonBack.Click += new EventHandler(buttonBack_Click);
            // 
            // buttonNext
            // 
            buttonNext.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonNext.Location = new Point(504, 305);
            buttonNext.Margin = new Padding(3, 7, 6, 3);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new Size(74, 24);
            buttonNext.TabIndex = 1;
            buttonNext.Text = "&Next";
            buttonNext.UseVisualStyleBackColor = true;
            buttonNext.Click += new EventHandler(buttonNext_Click);
            // 
            // OfflineDisplayUrl
            // 
            AcceptButton = buttonNext;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = buttonBack;
            ClientSize = new Size(646, 342);
            Controls.Add(tableLayoutPanelButtons);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "OfflineDisplayUrl";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Offline License Registration";
            Load += new EventHandler(OfflineDisplayUrl_Load);
            tableLayoutPanelButtons.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            panelMain.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
