/*
 * Drives the license manager end to end through its windows and its command line, and checks what
 * the component list shows, which key ends up installed for each product number, what the test
 * license server received and what was logged. Every test builds a LicenseManager from generated
 * license files and may first run it silently with Start. The window tests then hand Run a
 * callback that works the main window. Dialogs are answered by registering a When callback before
 * the click that opens them, and a When inside another covers a dialog opened from a dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Drarivan.ULF.LicenseManager;
using Drarivan.ULF.LicenseManager.Dialogs;
using DrariVan.Lic;
using Xunit;
using static Drarivan.Tests.LicenseManager;

namespace Drarivan.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another rather than in parallel, which keeps
    /// them from overlapping on the shared Dir folders and the Log file.
    /// </summary>
    [Collection("LicenseManager")]
    public class ULFLicenseManagerTests
    {
        [Fact]
        public void WindowListsTheConfiguredLicensesAndActivatesOne()
        {
            // TX-2 gets category 3, which the assertion below expects under Evaluation Licenses,
            // while PrintPro with the default category lands under Development Licenses.
            var lm = new LicenseManager(Lic(License("PP-1", 12, "PrintPro"), License("TX-2", 14, "ThumbnailXpress", category: 3)));

            int code = lm.Run(main =>
            {
                ListView list = Find<ListView>(main, "listViewComponents");
                // Each item is compared in list order as group header, text and image key, and the
                // image key carries the install state.
                Assert.Equal(new[] { "Development Licenses/PrintPro/NotInstalled", "Evaluation Licenses/ThumbnailXpress/NotInstalled" },
                    list.Items.Cast<ListViewItem>().Select(i => i.Group.Header + "/" + i.Text + "/" + i.ImageKey));
                // Activating the second item installs TX-2, and the icon and the description label
                // change without reopening the window.
                list.Items[1].Selected = true;
                Click(main, "buttonActivate");
                Assert.Equal("Installed", list.Items[1].ImageKey);
                Assert.Equal(LicenseStateDescription.Installed, Find<Label>(main, "labelDescription").Text);

                // The handler is registered before the click that opens the properties dialog, so
                // it is in place when the dialog appears, and it closes the dialog so the test can
                // go on.
                When<DeviceProperties>(properties =>
                {
                    Assert.Equal("Drarivan License Server", Find<ListView>(properties, "propertiesListView").Items[0].Text);
                    properties.Close();
                });
                Click(main, "buttonDeviceProperties");
                main.Close();
            });

            // Only the activated product 14 holds a key, and PrintPro under 12 stays empty because
            // it was never activated.
            Assert.Equal(0, code);
            Assert.Equal("KEY-TX-2", lm.InstalledKey(14));
            Assert.Null(lm.InstalledKey(12));
        }

        [Fact]
        public void ActivatingOverAnotherInstalledKeyAsksAndNoKeepsIt()
        {
            // The first file offers PP-1 as Standard and the second PP-9 as Professional, and the
            // silent run installs from site1.lic so the Professional key is already in place when
            // the window opens.
            var lm = new LicenseManager(Lic(License("PP-1", 12, "PrintPro")), Lic(License("PP-9", 12, "PrintPro", "Professional")));
            lm.Start("-silent", "-cfg=" + Dir + "/Configurations/site1.lic");

            lm.Run(main =>
            {
                ListView list = Find<ListView>(main, "listViewComponents");
                Assert.Equal(new[] { "Professional/Installed", "Standard/NotInstalled" }, States(list));
                list.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "Standard").Selected = true;
                // Answering No to the question about replacing the installed key leaves both
                // states unchanged, as the next assertion and the final key check confirm.
                When<Form>(question => question.Controls.OfType<Button>().Single(b => b.Text == "No").PerformClick());
                Click(main, "buttonActivate");
                Assert.Equal(new[] { "Professional/Installed", "Standard/NotInstalled" }, States(list));
                main.Close();
            });

            Assert.Equal("KEY-PP-9", lm.InstalledKey(12));
        }

        [Fact]
        public void OnlineCallsCarryTheAccountAndTheRefusalIsShownAndLogged()
        {
            // Disposing the server at the end of the block stops it even when an assertion fails.
            using (var server = new LicenseServer())
            {
                var lm = new LicenseManager(Lic(License("PP-1", 12, "PrintPro", extra: "Restriction=\"PROC_ID:2\"")));
                lm.UseServer(server.Port);

                lm.Run(main =>
                {
                    Find<TextBox>(main, "textBoxUserName").Text = "ann";
                    Find<TextBox>(main, "textBoxPassword").Text = "secret";
                    // GetLicenses is refused first, so its error dialog must be handled before the
                    // click that triggers it.
                    When<CustomExceptionForm>(error => { Assert.Equal("The licensing request was refused (LicenseService code 1, 0).", error.m_strMessage); error.Close(); });
                    Click(main, "buttonGetLicenses");
                    ListView list = Find<ListView>(main, "listViewComponents");
                    list.Items[0].Selected = true;
                    // Activation is refused by the same server, so the item keeps its NotInstalled
                    // icon.
                    When<CustomExceptionForm>(error => { Assert.Contains("code 1", error.m_strMessage); error.Close(); });
                    Click(main, "buttonActivate");
                    Assert.Equal("NotInstalled", list.Items[0].ImageKey);
                    main.Close();
                });

                // Each call is recorded with the user name and password typed into the window, and
                // AppId is sent empty.
                Assert.Equal(new[] { "GetLicenses UserName=ann UserPass=secret AppId=", "ActivateLicense UserName=ann UserPass=secret AppId=" }, server.Calls);
                Assert.Null(lm.InstalledKey(12));
                // The refusal reaches the log as the full exception type plus its message, not
                // only as the dialog text.
                Assert.Contains("DrariVan.Lic.AccuResException: The licensing request was refused (LicenseService code 1, 0).", File.ReadAllText(Log));
            }
        }

        [Fact]
        public void OnlineCallWithoutAServerShowsTheError()
        {
            var lm = new LicenseManager();
            // Nothing listens on a free port, so the web call fails to connect, and the
            // WebException appears both in the error report and in the log.
            lm.UseServer(LicenseServer.FreePort());

            lm.Run(main =>
            {
                When<CustomExceptionForm>(error => { Assert.Contains("System.Net.WebException", error.m_strReport); error.Close(); });
                Click(main, "buttonGetLicenses");
                main.Close();
            });

            Assert.Contains("System.Net.WebException", File.ReadAllText(Log));
        }

        [Fact]
        public void OfflineWizardShowsTheUrlAndAddsTheChosenFilesLicenses()
        {
            var lm = new LicenseManager();
            string file = Downloads(Lic(License("PP-1", 12, "PrintPro")));

            lm.Run(main =>
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                Find<TextBox>(main, "textBoxUserName").Text = "ann";
                Find<TextBox>(main, "textBoxPassword").Text = "s&cret";
                When<OfflineDisplayUrl>(wizard =>
                {
                    string url = Find<TextBox>(wizard, "textBoxDevelopmentLicensesURL").Text;
                    // The password is URL-encoded, so "s&cret" becomes "s%26cret", and the
                    // hardware id of the running machine is appended.
                    Assert.Equal("https://licensing.example/v1/webproductclient/login.aspx?user=ann&pass=s%26cret&hwid="
                        + EnvironmentParams.GetHardware_ID_NET(EnvironmentParams.HdwIDType.PRIMARY), url);
                    ClickLink(wizard, "linkLabelCopyToClipboard");
                    Assert.Equal(url, Clipboard.GetText());
                    When<Form>(save =>
                    {
                        // The editable file-name box is the only DropDown-style combo box on the
                        // save dialog, which is how it is picked out.
                        save.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = dir + "/Downloads/site.url";
                        save.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                    });
                    ClickLink(wizard, "linkLabelSaveAsShortcut");
                    // The shortcut is written as an InternetShortcut section holding just the URL
                    // line, with CRLF endings.
                    Assert.Equal("[InternetShortcut]\r\nURL=" + url + "\r\n", File.ReadAllText(dir + "/Downloads/site.url"));
                    When<OfflineEntry>(entry =>
                    {
                        Find<TextBox>(entry, "textBoxFile").Text = dir + "/Downloads/site.lic";
                        Click(entry, "buttonFinish");
                    });
                    Click(wizard, "buttonNext");
                });
                Click(main, "buttonOffline");
                Assert.Equal("PrintPro", Find<ListView>(main, "listViewComponents").Items.Cast<ListViewItem>().Single().Text);
                main.Close();
            });

            // The chosen file is copied into Configurations under a site_ name with its content
            // unchanged.
            Assert.Equal(file, File.ReadAllText(Directory.GetFiles(Dir + "/Configurations", "site_*.lic").Single()));
        }

        [Fact]
        public void OfflineWizardWithoutPasswordHasNoUrlRefusesAFileAddedBeforeAndGoesBack()
        {
            // The same content is both configured and placed in Downloads, so choosing it in the
            // wizard counts as a file already added.
            var lm = new LicenseManager(Downloads(Lic(License("PP-1", 12, "PrintPro"))));

            lm.Run(main =>
            {
                When<OfflineDisplayUrl>(wizard =>
                {
                    // Without user name and password no URL can be built, so the box stays empty.
                    Assert.Equal("", Find<TextBox>(wizard, "textBoxDevelopmentLicensesURL").Text);
                    When<OfflineEntry>(entry =>
                    {
                        When<CustomExceptionForm>(error => { Assert.Equal("This License Configuration File has already been added.", error.m_strMessage); error.Close(); });
                        Find<TextBox>(entry, "textBoxFile").Text = AppDomain.CurrentDomain.BaseDirectory + "/Downloads/site.lic";
                        Click(entry, "buttonFinish");
                        // After the duplicate error the entry page stays open, and Back then
                        // returns control to the URL page.
                        Assert.True(entry.Visible);
                        Click(entry, "buttonBack");
                    });
                    Click(wizard, "buttonNext");
                    // The URL page is still showing after the entry page went back, and Back on it
                    // ends the wizard with Retry.
                    Assert.True(wizard.Visible);
                    Click(wizard, "buttonBack");
                    Assert.Equal(DialogResult.Retry, wizard.DialogResult);
                });
                Click(main, "buttonOffline");
                Assert.Single(Find<ListView>(main, "listViewComponents").Items);
                main.Close();
            });

            // Only the file passed to the constructor exists, so the refused file was never added.
            Assert.Single(Directory.GetFiles(Dir + "/Configurations"));
        }

        [Fact]
        public void ComponentManagerSwitchesTheEditionOfAComponentOfTwoProducts()
        {
            // PrintPro is Standard in Suite A and Suite C and Professional in Suite B, and the
            // silent run installs only PP-A before the window opens.
            var lm = new LicenseManager(Lic(License("PP-A", 12, "PrintPro", parent: "Suite A"), License("PP-C", 12, "PrintPro", parent: "Suite C"),
                License("PP-B", 12, "PrintPro", "Professional", parent: "Suite B"), License("TX-1", 14, "ThumbnailXpress", parent: "Suite A")));
            lm.Start("-silent", "-cfg=" + Dir + "/Configurations/site0.lic", "-installOnly=PP-A");

            lm.Run(main =>
            {
                ListView list = Find<ListView>(main, "listViewComponents");
                Assert.Equal(new[] { "Professional/NotInstalled", "Standard/Installed", "Standard/Installed", "Standard/NotInstalled" }, States(list));
                When<ComponentManager>(manager =>
                {
                    var tree = Find<Aga.Controls.Tree.TreeViewAdv>(manager, "treeView");
                    Assert.Equal(2, tree.Model.Nodes.Single().Nodes.Count);
                    // Hovering at y = 77, one 22-pixel step below the later click at y = 55,
                    // brings up the tooltip read through reflection below.
                    Mouse(tree, "OnMouseMove", 60, 22 + 2 * 22 + 11);
                    var toolTip = (ToolTip)tree.GetType().GetField("toolTip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tree);
                    // The tooltip names the two suites that share the Standard PrintPro edition.
                    Assert.Equal("Included with products: \r\n  Suite A\r\n  Suite C", toolTip.GetToolTip(tree));
                    Mouse(tree, "OnMouseDown", 30, 22 + 22 + 11);
                    // Confirming the switch replaces the Standard key with the Professional one,
                    // so every Standard row turns NotInstalled and PP-B's key is stored.
                    When<Form>(question => question.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick());
                    Click(manager, "buttonDone");
                });
                Click(main, "buttonComponents");
                Assert.Equal(new[] { "Professional/Installed", "Standard/NotInstalled", "Standard/NotInstalled", "Standard/NotInstalled" }, States(list));
                main.Close();
            });

            Assert.Equal("KEY-PP-B", lm.InstalledKey(12));
        }

        [Fact]
        public void WaitWindowShowsDuringAWebCallAndItsThreadEndsWithTheWindow()
        {
            var lm = new LicenseManager();
            lm.UseServer(LicenseServer.FreePort());

            lm.Run(main =>
            {
                // The listener binds the port named in the ProductServiceUrl setting, so the web
                // call connects but gets no answer while the connection is held open.
                var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, new Uri(System.Configuration.ConfigurationManager.AppSettings["ProductServiceUrl"]).Port);
                listener.Start();
                System.Threading.Thread loadingThread = null;
                var server = new System.Threading.Thread(() =>
                {
                    // The call waits for an answer until the wait window has shown.
                    using (listener.AcceptTcpClient())
                    {
                        Form loading = null;
                        // It polls for up to 10000 ms for a visible Loading window and gives up
                        // with null if none appears.
                        System.Threading.SpinWait.SpinUntil(() => (loading = Application.OpenForms.OfType<Loading>().FirstOrDefault(f => f.Visible)) != null, 10000);
                        if (loading != null)
                            loadingThread = (System.Threading.Thread)loading.Invoke(new Func<System.Threading.Thread>(() => System.Threading.Thread.CurrentThread));
                    }
                    // Closing the accepted connection and stopping the listener make the web call
                    // fail, and the error form handler registered below closes the resulting
                    // dialog.
                    listener.Stop();
                });
                server.Start();
                When<CustomExceptionForm>(error => error.Close());
                Click(main, "buttonGetLicenses");
                server.Join();
                Assert.NotNull(loadingThread);
                main.Close();
                // Closing the main window must also end the wait window's thread within 5000 ms.
                Assert.True(loadingThread.Join(5000));
            });
        }

        /// <summary>Edition and state of each listed component, by edition.</summary>
        static string[] States(ListView list)
        {
            // Sorting makes the result independent of list order, so "Professional/Installed"
            // always comes before "Standard/NotInstalled".
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text + "/" + i.ImageKey).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void HelpPrintsTheUsage()
        {
            var result = new LicenseManager().Start("-help");

            // Item1 is the exit code and Item2 the printed text.
            Assert.Equal(0, result.Item1);
            Assert.StartsWith("Usage: ULFLicenseManager [options]", result.Item2);
        }

        [Fact]
        public void SilentInstallsTheFilesRegistryLicensesOrOnlyThoseListed()
        {
            string file = Lic(License("PP-1", 12, "PrintPro"), License("TX-2", 14, "ThumbnailXpress"));
            var all = new LicenseManager(file);
            Assert.Equal(0, all.Start("-silent", "-cfg=" + Dir + "/Configurations/site0.lic").Item1);
            var some = new LicenseManager(file);
            // With this list, product 12 keeps no key while 14 receives KEY-TX-2, as asserted
            // below.
            Assert.Equal(0, some.Start("-silent", "-cfg=" + Dir + "/Configurations/site0.lic", "-installOnly=X-1,T-X-2").Item1);
            // The path as the argument after -cfg.
            var apart = new LicenseManager(file);
            Assert.Equal(0, apart.Start("-silent", "-cfg", Dir + "/Configurations/site0.lic").Item1);

            Assert.Equal(new[] { "KEY-PP-1", "KEY-TX-2" }, new[] { all.InstalledKey(12), all.InstalledKey(14) });
            Assert.Equal(new[] { null, "KEY-TX-2" }, new[] { some.InstalledKey(12), some.InstalledKey(14) });
            Assert.Equal(new[] { "KEY-PP-1", "KEY-TX-2" }, new[] { apart.InstalledKey(12), apart.InstalledKey(14) });
        }

        [Fact]
        public void SilentWithoutOrWithAMissingConfigFileFails()
        {
            var lm = new LicenseManager();

            var noFile = lm.Start("-silent");
            var missing = lm.Start("-silent", "-cfg=" + Dir + "/none.lic");

            // Both the missing argument and the nonexistent file end with exit code 2, and the
            // message comes back in Item3.
            Assert.Equal(2, noFile.Item1);
            Assert.StartsWith("The -cgf (Config File) argument must be defined", noFile.Item3);
            Assert.Equal(2, missing.Item1);
            Assert.Contains("/none.lic' ,specified in the config file argument (-cfg) does not exist.", missing.Item3);
        }
    }
}
