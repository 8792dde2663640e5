using System.Drawing;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager.Controls {
    /// <summary>
    /// A 2-pixel etched horizontal rule between a dialog's content and its buttons.
    /// </summary>
    public class LineSeparator : Control {
        public LineSeparator() {
            this.Size = new Size(100, 2);
        }

        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, this.Width, 0);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, this.Width, 1);
        }
    }
}
