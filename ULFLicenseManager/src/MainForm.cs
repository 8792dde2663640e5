/*
 * Main window that gathers licenses from three sources into one product collection keyed by access
 * key: the Configurations folder on load, the account's web service, and the offline wizard. It
 * shows every component in a grouped list view. Each source passes through AddLicenses, which
 * files components under their product and then rebuilds the list through RefreshComponents.
 * Activation, from the Activate button or the component manager, registers the license online when
 * needed, asks before replacing a conflicting installed key, installs it, and records the new
 * state on the component before the list is rebuilt. Errors at each entry point are logged and
 * shown rather than propagated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Drarivan.ULF.LicenseManager.Controls;
using Drarivan.ULF.LicenseManager.Dialogs;
using Drarivan.ULF.LicenseManager.Properties;
using Drarivan.ULF.LicenseManager.Utilities;
using DrariVan.Lic;

namespace Drarivan.ULF.LicenseManager
{
    /// <summary>
    /// The license manager's window: lists the components of the licenses in Configurations and
    /// those of the account, grouped by category, and activates them online, offline or through
    /// the component manager.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The program's folder, which holds Configurations and the error log.
        /// </summary>
        private static readonly string ProgramFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

        /// <summary>
        /// The log file sits beside the executable; errors caught in this form and in the offline
        /// wizard all go through this one logger.
        /// </summary>
        private ExceptionLogger exceptionLogger = new ExceptionLogger(new TextFileLogger(Path.Combine(ProgramFolder, "DrarivanLicenseManagerExceptions.log")));
        /// <summary>
        /// One web service client serves the whole session and is disposed in MainForm_FormClosed.
        /// </summary>
        private WebServicesWrapper webServices = new WebServicesWrapper();
        /// <summary>
        /// AddLicenses only appends to this collection, so licenses from later sources are added
        /// beside earlier ones.
        /// </summary>
        private DrarivanProductCollection products = new DrarivanProductCollection();

        private TextBox textBoxUserName;
        private TextBox textBoxPassword;
        private Button buttonGetLicenses;
        private Button buttonOffline;
        private Button buttonComponents;
        private Button buttonDeviceProperties;
        private ListView listViewComponents;
        private ImageList imageListStates;
        private Label labelDescription;
        private Button buttonActivate;
        private Button buttonClose;

        public MainForm()
        {
            InitializeComponent();
            Icon = Resources.drarivan_logo_small_w_alpha;

            // Registers one image per license state, keyed by the state's name, so
            // RefreshComponents can pick an item's icon by State.LicenseState.ToString().
            foreach (LicenseStateInformation state in LicenseStates.Instance.Items)
            {
                imageListStates.Images.Add(state.LicenseState.ToString(), state.Icon);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Creates the folder when it is absent and does nothing when it exists, so it is
                // present before the version 1.0 collection is opened.
                Directory.CreateDirectory(Path.Combine(ProgramFolder, "Configurations"));
                AddLicenses(DrarivanLicenseCollection.Open("1.0"));
            }
            catch (Exception ex)
            {
                exceptionLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Adds a component for each license to the product of its parent, adding the product to
        /// the collection before its components so that their states are kept in step.
        /// </summary>
        private void AddLicenses(DrarivanLicenseCollection licenses)
        {
            foreach (DrarivanLicense license in licenses)
            {
                // A license with a parent is filed under the parent's key, and one without uses
                // its own key. For example, licenses A and B that both have parent P become two
                // components of product P.
                string accessKey = String.IsNullOrEmpty(license.ParentAccessKey) ? license.AccessKey : license.ParentAccessKey;
                // A negative index means no product has this key yet; Add returns the new
                // product's index, which the next lookup uses.
                int index = products.GetIndexOfAccessKey(accessKey);
                if (index < 0)
                {
                    index = products.Add(new DrarivanProduct(accessKey, license.ParentName));
                }
                products[index].Components.Add(new DrarivanComponent(license));
            }
            RefreshComponents();
        }

        private void RefreshComponents()
        {
            // The selection is read before the items are cleared and is restored by reference
            // equality, so the same component stays selected after a rebuild.
            DrarivanComponent selected = SelectedComponent;
            List<ListViewGroup> groups = new List<ListViewGroup>();
            List<ListViewItem> items = new List<ListViewItem>();

            foreach (DrarivanProduct product in products)
            {
                foreach (DrarivanComponent component in product.Components)
                {
                    // Groups are matched by header text, so components of different products that
                    // share a category land in one group.
                    ListViewGroup group = groups.Find(g => g.Header == component.Category);
                    if (group == null)
                    {
                        group = new ListViewGroup(component.Category);
                        groups.Add(group);
                    }
                    // Subitems follow the column order set in InitializeComponent; the image key
                    // is a state name registered in the constructor.
                    ListViewItem item = new ListViewItem(new string[] { component.Name, component.Version, component.Edition, component.PlatformDescription, component.AccessKey }, component.State.LicenseState.ToString(), group);
                    item.Tag = component;
                    item.Selected = component == selected;
                    items.Add(item);
                }
            }
            // Sorting by header before the groups are added makes categories appear in ascending
            // order.
            groups.Sort(new ListViewGroupSorter(SortOrder.Ascending).Compare);

            // Redrawing is suspended while the list is cleared and refilled.
            listViewComponents.BeginUpdate();
            listViewComponents.Items.Clear();
            listViewComponents.Groups.Clear();
            listViewComponents.Groups.AddRange(groups.ToArray());
            listViewComponents.Items.AddRange(items.ToArray());
            listViewComponents.EndUpdate();
        }

        private DrarivanComponent SelectedComponent
        {
            get
            {
                // MultiSelect is false, so at most one item is selected; its Tag is the component
                // stored by RefreshComponents.
                return listViewComponents.SelectedItems.Count == 0 ? null : (DrarivanComponent)listViewComponents.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// Registers a hardware-bound license for this computer first, then installs it.
        /// </summary>
        private void Activate(DrarivanComponent component)
        {
            try
            {
                // Registration comes before the conflict check and the install; if RegisterOnline
                // throws, nothing is installed and the general catch handles it.
                if (!component.License.IsRegistered())
                {
                    component.License.RegisterOnline(webServices);
                }
                // Answering No leaves the installed key and the component's state as they were.
                if (component.License.HasInstalledConflict() &&
                    MessageBox.Show(this, component.License.GetInstalledConflict() + " Replace it?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                // The component's shown state changes only when Install returns true.
                if (component.License.Install())
                {
                    component.State = LicenseStates.Instance.Items[LicenseState.Installed];
                }
            }
            catch (AccuResException ex) when (ex.Code == 7)
            {
                // The server installed a grace period license instead.
                component.State = LicenseStates.Instance.Items[LicenseState.ExhaustedWithGrace];
            }
            catch (Exception ex)
            {
                // Any other failure leaves the component's state unchanged; callers still rebuild
                // the list afterwards.
                exceptionLogger.LogException(ex);
            }
        }

        private void textBoxUserName_TextChanged(object sender, EventArgs e)
        {
            // Copied into a static member on each change, so the next web service call uses
            // whatever is typed at that moment.
            SoapHeaderExtension.UserName = textBoxUserName.Text;
        }

        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            SoapHeaderExtension.UserPass = textBoxPassword.Text;
        }

        private void listViewComponents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows empty text when nothing is selected, since SelectedIndexChanged also fires
            // when the selection is removed.
            labelDescription.Text = SelectedComponent == null ? "" : SelectedComponent.State.Description;
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            // With no selection nothing happens; Activate catches its own exceptions, so
            // RefreshComponents always runs after it.
            if (SelectedComponent != null)
            {
                Activate(SelectedComponent);
                RefreshComponents();
            }
        }

        private void buttonGetLicenses_Click(object sender, EventArgs e)
        {
            try
            {
                DrarivanLicenseCollection licenses = new DrarivanLicenseCollection();
                // The factory chooses the concrete license class for each account license. The
                // list is updated only after every license has been created, so a failure part-way
                // adds none.
                foreach (licensing.drarivan.com.ProductLicense productLicense in webServices.GetLicenses())
                {
                    licenses.Add(DrarivanLicenseFactory.CreateLicense(productLicense));
                }
                AddLicenses(licenses);
            }
            catch (Exception ex)
            {
                exceptionLogger.LogException(ex);
            }
        }

        private void buttonOffline_Click(object sender, EventArgs e)
        {
            try
            {
                using (OfflineDisplayUrl wizard = new OfflineDisplayUrl(exceptionLogger))
                {
                    // Only an OK result adds the wizard's Licenses; cancelling adds nothing.
                    if (wizard.ShowDialog(this) == DialogResult.OK)
                    {
                        AddLicenses(wizard.Licenses);
                    }
                }
            }
            catch (Exception ex)
            {
                exceptionLogger.LogException(ex);
            }
        }

        private void buttonComponents_Click(object sender, EventArgs e)
        {
            try
            {
                // The manager receives the shared product collection; on OK each chosen component
                // is activated in turn, each with its own prompt and error handling.
                using (ComponentManager manager = new ComponentManager(products))
                {
                    if (manager.ShowDialog(this) == DialogResult.OK)
                    {
                        foreach (DrarivanComponent component in manager.ComponentsToInstall)
                        {
                            Activate(component);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exceptionLogger.LogException(ex);
            }
            // Placed outside the try, so the list is rebuilt even when the manager throws.
            RefreshComponents();
        }

        private void buttonDeviceProperties_Click(object sender, EventArgs e)
        {
            using (DeviceProperties properties = new DeviceProperties())
            {
                properties.ShowDialog(this);
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The client is disposed once, as the form closes, and the exit code is set so that
            // closing the window ends with success.
            webServices.Dispose();
            Environment.ExitCode = (int)ExitCodes.Success;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Label labelUserName = new Label();
            Label labelPassword = new Label();
            LineSeparator lineSeparator1 = new LineSeparator();
            textBoxUserName = new TextBox();
            textBoxPassword = new TextBox();
            buttonGetLicenses = new Button();
            buttonOffline = new Button();
            buttonComponents = new Button();
            buttonDeviceProperties = new Button();
            listViewComponents = new ListView();
            imageListStates = new ImageList();
            labelDescription = new Label();
            buttonActivate = new Button();
            buttonClose = new Button();
            SuspendLayout();
            // 
            // labelUserName
            // 
            labelUserName.Location = new Point(12, 15);
            labelUserName.Size = new Size(95, 20);
            labelUserName.Text = "Account name:";
            // 
            // textBoxUserName
            // 
            textBoxUserName.Location = new Point(110, 12);
            textBoxUserName.Name = "textBoxUserName";
            textBoxUserName.Size = new Size(180, 23);
            textBoxUserName.TabIndex = 0;
            textBoxUserName.TextChanged += new EventHandler(textBoxUserName_TextChanged);
            // 
            // labelPassword
            // 
            labelPassword.Location = new Point(305, 15);
            labelPassword.Size = new Size(70, 20);
            labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            textBoxPassword.Location = new Point(378, 12);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.Size = new Size(160, 23);
            textBoxPassword.TabIndex = 1;
            textBoxPassword.UseSystemPasswordChar = true;
            textBoxPassword.TextChanged += new EventHandler(textBoxPassword_TextChanged);
            // 
            // buttonGetLicenses
            // 
            buttonGetLicenses.Location = new Point(12, 45);
            buttonGetLicenses.Name = "buttonGetLicenses";
            buttonGetLicenses.Size = new Size(150, 26);
            buttonGetLicenses.TabIndex = 2;
            buttonGetLicenses.Text = "&Get Account Licenses";
            buttonGetLicenses.Click += new EventHandler(buttonGetLicenses_Click);
            // 
            // buttonOffline
            // 
            buttonOffline.Location = new Point(168, 45);
            buttonOffline.Name = "buttonOffline";
            buttonOffline.Size = new Size(150, 26);
            buttonOffline.TabIndex = 3;
            buttonOffline.Text = "&Offline Registration...";
            buttonOffline.Click += new EventHandler(buttonOffline_Click);
            // 
            // buttonComponents
            // 
            buttonComponents.Location = new Point(324, 45);
            buttonComponents.Name = "buttonComponents";
            buttonComponents.Size = new Size(150, 26);
            buttonComponents.TabIndex = 4;
            buttonComponents.Text = "Component &Manager...";
            buttonComponents.Click += new EventHandler(buttonComponents_Click);
            // 
            // buttonDeviceProperties
            // 
            buttonDeviceProperties.Location = new Point(480, 45);
            buttonDeviceProperties.Name = "buttonDeviceProperties";
            buttonDeviceProperties.Size = new Size(150, 26);
            buttonDeviceProperties.TabIndex = 5;
            buttonDeviceProperties.Text = "&Device Properties...";
            buttonDeviceProperties.Click += new EventHandler(buttonDeviceProperties_Click);
            // 
            // listViewComponents
            // 
            listViewComponents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewComponents.Columns.Add("Component", 200);
            listViewComponents.Columns.Add("Version", 70);
            listViewComponents.Columns.Add("Edition", 110);
            listViewComponents.Columns.Add("Platforms", 110);
            listViewComponents.Columns.Add("Access Key", 120);
            listViewComponents.FullRowSelect = true;
            listViewComponents.HideSelection = false;
            listViewComponents.Location = new Point(12, 81);
            listViewComponents.MultiSelect = false;
            listViewComponents.Name = "listViewComponents";
            listViewComponents.Size = new Size(618, 270);
            listViewComponents.SmallImageList = imageListStates;
            listViewComponents.TabIndex = 6;
            listViewComponents.View = View.Details;
            listViewComponents.SelectedIndexChanged += new EventHandler(listViewComponents_SelectedIndexChanged);
            // 
            // labelDescription
            // 
            labelDescription.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelDescription.Location = new Point(12, 358);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new Size(618, 40);
            // 
            // lineSeparator1
            // 
            lineSeparator1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lineSeparator1.Location = new Point(0, 402);
            lineSeparator1.Size = new Size(642, 2);
            // 
            // buttonActivate
            // 
            buttonActivate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonActivate.Location = new Point(476, 412);
            buttonActivate.Name = "buttonActivate";
            buttonActivate.Size = new Size(74, 26);
            buttonActivate.TabIndex = 7;
            buttonActivate.Text = "&Activate";
            buttonActivate.Click += new EventHandler(buttonActivate_Click);
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(556, 412);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(74, 26);
            buttonClose.TabIndex = 8;
            buttonClose.Text = "&Close";
            buttonClose.Click += delegate { Close(); };
            // 
            // MainForm
            // 
            AcceptButton = buttonActivate;
            CancelButton = buttonClose;
            ClientSize = new Size(642, 450);
            Controls.AddRange(new Control[] { labelUserName, textBoxUserName, labelPassword, textBoxPassword, buttonGetLicenses, buttonOffline, buttonComponents, buttonDeviceProperties, listViewComponents, labelDescription, lineSeparator1, buttonActivate, buttonClose });
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MinimumSize = new Size(658, 400);
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Drarivan License Manager";
            Load += new EventHandler(MainForm_Load);
            FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
