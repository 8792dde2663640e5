/*
 * Builds, in code, a fixed-size About dialog that shows the name and version of the assembly
 * holding this class, with an OK button that closes it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Drarivan.Common.Net
{
	/// <summary>
	/// The About dialog of a component: the name and version of the assembly that holds it.
	/// </summary>
	internal class AboutBox : Form
	{
		public AboutBox()
		{
			// The assembly is the one that defines AboutBox, not the calling application.
			AssemblyName assemblyName = typeof(AboutBox).Assembly.GetName();

			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(12, 12);
			label.Text = assemblyName.Name + Environment.NewLine + "Version " + assemblyName.Version;

			Button okButton = new Button();
			okButton.Text = "OK";
			// Clicking sets the dialog's result, which closes a modal dialog; AcceptButton below
			// makes Enter do the same.
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(12, 60);

			this.Text = "About " + assemblyName.Name;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(300, 95);
			this.AcceptButton = okButton;
			this.Controls.Add(label);
			this.Controls.Add(okButton);
		}
	}
}
