using System.Linq;
using System.Windows.Forms;
using Drarivan.ULF.LicenseManager;
using Drarivan.ULF.LicenseManager.Dialogs;
using Xunit;
using static Drarivan.Tests.LicenseManager;

namespace Drarivan.Tests
{
    [Collection("LicenseManager")]
    public class ULFLicenseManagerTests
    {
        [Fact]
        public void WindowListsTheConfiguredLicensesAndActivatesOne()
        {
            var lm = new LicenseManager(Lic(License("PP-1", 12, "PrintPro"), License("TX-2", 14, "ThumbnailXpress", category: 3)));

            int code = lm.Run(main =>
            {
                ListView list = Find<ListView>(main, "listViewComponents");
                Assert.Equal(new[] { "Development Licenses/PrintPro/NotInstalled", "Evaluation Licenses/ThumbnailXpress/NotInstalled" },
                    list.Items.Cast<ListViewItem>().Select(i => i.Group.Header + "/" + i.Text + "/" + i.ImageKey));
                list.Items[1].Selected = true;
                Click(main, "buttonActivate");
                Assert.Equal("Installed", list.Items[1].ImageKey);
                main.Close();
            });

            Assert.Equal(0, code);
            Assert.Equal("KEY-TX-2", lm.InstalledKey(14));
        }
    }
}
