/*
 * Shows a fixed-size dialog with a short message in a label above a scrollable, multiline text box
 * that holds a longer report, plus a Close button. Callers set the public fields m_strMessage and
 * m_strReport, and the Load handler copies them into the controls.
 */
using Drarivan.ULF.LicenseManager.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager.Dialogs
{
    public class CustomExceptionForm : Form
    {
      public string m_strMessage;
      public string m_strReport;

      private IContainer components;
      private TextBox textBoxExceptionMessage;
      private Label labelExceptionLabel;
      private Button button1;

        public CustomExceptionForm()
        {
            this.InitializeComponent();
            this.Icon = Resources.drarivan_logo_small_w_alpha;
        }

        private void CustomExceptionForm_Load( object sender, EventArgs e )
        {
          // This runs once, when the form loads, so the fields must be set before the form is
          // shown. Later changes to them are not displayed.
          labelExceptionLabel.Text = m_strMessage;
          textBoxExceptionMessage.Text = m_strReport;
        }

        private void button1_Click( object sender, EventArgs e )
        {
          Close();
        }

        protected override void Dispose( bool disposing )
        {
          if( disposing && ( components != null ) )
          {
            components.Dispose();
          }
          base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
          this.textBoxExceptionMessage = new TextBox();
          this.labelExceptionLabel = new Label();
          this.button1 = new Button();
          this.SuspendLayout();
          // 
          // textBoxExceptionMessage
          // 
          this.textBoxExceptionMessage.Location = new Point( 21, 72 );
          this.textBoxExceptionMessage.Multiline = true;
          this.textBoxExceptionMessage.Name = "textBoxExceptionMessage";
          this.textBoxExceptionMessage.ScrollBars = ScrollBars.Vertical;
          this.textBoxExceptionMessage.Size = new Size( 362, 134 );
          this.textBoxExceptionMessage.TabIndex = 0;
          // 
          // labelExceptionLabel
          // 
          this.labelExceptionLabel.Location = new Point( 20, 26 );
          this.labelExceptionLabel.Name = "labelExceptionLabel";
          this.labelExceptionLabel.Size = new Size( 363, 43 );
          this.labelExceptionLabel.TabIndex = 1;
          this.labelExceptionLabel.Text = "Place Holder";
          // 
          // button1
          // 
          this.button1.Location = new Point( 302, 225 );
          this.button1.Name = "button1";
          this.button1.Size = new Size( 81, 30 );
          this.button1.TabIndex = 2;
          this.button1.Text = "Close";
          this.button1.UseVisualStyleBackColor = true;
          this.button1.Click += new EventHandler( this.button1_Click );
          // 
          // CustomExceptionForm
          // 
          this.AutoScaleDimensions = new SizeF( 6F, 13F );
          this.AutoScaleMode = AutoScaleMode.Font;
          this.ClientSize = new Size( 402, 267 );
          this.Controls.Add( this.button1 );
          this.Controls.Add( this.labelExceptionLabel );
          this.Controls.Add( this.textBoxExceptionMessage );
          this.FormBorderStyle = FormBorderStyle.FixedDialog;
          this.MaximizeBox = false;
          this.Name = "CustomExceptionForm";
          this.Text = "Drarivan License Manager";
          this.Load += new EventHandler( this.CustomExceptionForm_Load );
          this.ResumeLayout( false );
          this.PerformLayout();
        }

        #endregion
    }
}
