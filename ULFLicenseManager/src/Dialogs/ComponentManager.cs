/*
 * Builds a dialog that lets the user pick one edition per component from the registered licenses
 * of a set of products, then turns the picks into a list of licenses to activate. The constructor
 * stores the products and attaches an empty TreeModel. The Load handler fills that model with
 * header rows and edition rows below them, drops headers with fewer than two editions and expands
 * the tree. The Done handler walks the same model and queues one license in ComponentsToInstall
 * for each checked edition, until it meets one in that header that is already installed. A tooltip
 * provider on each column lists the products an edition comes with.
 */
using Drarivan.ULF.LicenseManager.Properties;
using Drarivan.ULF.LicenseManager.TreeViewAdv;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager.Dialogs
{
    /// <summary>
    /// Dialog for choosing which licensed edition to activate for each component that has more than
    /// one registered edition. When it closes with OK, ComponentsToInstall holds one license per
    /// newly chosen edition.
    /// </summary>
    public class ComponentManager : Form
    {
        /// <summary>
        /// Products passed to the constructor; read only by Load, which lists the registered
        /// licenses of each product's components.
        /// </summary>
        private DrarivanProductCollection products;

        /// <summary>
        /// Shared by Load, which fills it, and by the Done handler and ChooseComponentsToInstall,
        /// which read it back; the tree view displays it directly.
        /// </summary>
        private TreeModel model;

        /// <summary>
        /// Created empty in the constructor and filled only by the Done handler, so it stays empty
        /// until Done is clicked.
        /// </summary>
        private DrarivanComponentCollection componentsToInstall;
        private DrarivanComponentCollection componentsToRemove;

        private IContainer components;
        private Panel panelMain;
        private TableLayoutPanel tableLayoutPanelButtons;
        private Drarivan.ULF.LicenseManager.Controls.LineSeparator lineSeparator1;
        private Button buttonCancel;
        private Button buttonDone;
        private Aga.Controls.Tree.TreeViewAdv treeView;
        private NodeRadioButton nodeRadioButtonSelect;
        private NodeTextBox nodeTextBoxName;
        private NodeTextBox nodeTextBoxType;
        private NodeTextBox nodeTextBoxParent;
        private Label label4;
        private Label label3;

        /// <summary>
        /// InitializeComponent must run first because it creates treeView and its node controls;
        /// the Model assignment and the tooltip loop below would otherwise find them null.
        /// </summary>
        public ComponentManager( DrarivanProductCollection products )
        {
            this.InitializeComponent();
            this.Icon = Resources.drarivan_logo_small_w_alpha;
            this.componentsToInstall = new DrarivanComponentCollection();
            this.products = products;

            this.model = new TreeModel();
            // The model is attached empty here and filled in Load, once the form's controls exist.
            this.treeView.Model = this.model;

            // A provider on every node control lets the product list show on hover over any
            // column.
            foreach( NodeControl control in this.treeView.NodeControls )
            {
                control.ToolTipProvider = new ToolTipProvider();
            }
        }

        /// <summary>
        /// Returns the same collection the Done handler adds to, so it holds every license queued
        /// during that click.
        /// </summary>
        public DrarivanComponentCollection ComponentsToInstall
        {
            get
            {
                return this.componentsToInstall;
            }
            private set
            {
                this.componentsToInstall = value;
            }
        }

        public DrarivanComponentCollection ComponentsToRemove
        {
            get
            {
                return this.componentsToRemove;
            }
            private set
            {
                this.componentsToRemove = value;
            }
        }

        /// <summary>
        /// Holds no state, so giving each column its own instance, as the constructor does, behaves
        /// the same as sharing one.
        /// </summary>
        private class ToolTipProvider : IToolTipProvider
        {
            #region IToolTipProvider Members

            /// <summary>
            /// ParentName holds product names separated by ';'. Each name goes on its own indented
            /// line, so "A;B" gives "Included with products: \r\n  A\r\n  B". Header rows are not
            /// ComponentNodes and get no tooltip.
            /// </summary>
            public string GetToolTip( TreeNodeAdv node )
            {
                if( node.Tag is ComponentNode )
                {
                    ComponentNode cn = node.Tag as ComponentNode;

                    // An empty ParentName splits into one empty element, so the tooltip becomes
                    // the header line followed by a blank indented line.
                    string[] parents = cn.ParentName.Split( ';' );

                    string parentLines = "";
                    foreach( string parent in parents )
                    {
                        if( parentLines == "" )
                        {
                            parentLines = "  " + parent;
                        }
                        else
                        {
                            parentLines = parentLines + "\r\n  " + parent;
                        }
                    }


                    return string.Format( "Included with products: \r\n{0}", parentLines );
                }
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Runs from the form's Load event, hooked up in InitializeComponent, after the constructor
        /// has attached the empty model.
        /// </summary>
        private void ComponentManager_Load( object sender, EventArgs e )
        {
            this.treeView.BeginUpdate();

            // Only registered licenses are listed. An edition counts as selected when any of its
            // licenses is already installed.
            foreach( DrarivanProduct product in this.products )
            {
                foreach( DrarivanComponent component in product.Components )
                {
                    // Unregistered components never reach GetComponentHeaderNode, so they add
                    // neither a header nor an edition row.
                    if( component.License.IsRegistered() )
                    {
                        ComponentHeaderNode chn = ComponentHeaderNode.GetComponentHeaderNode( model, component );

                        ComponentNode cn = ComponentNode.AddComponentNode( this.model, component );

                        // The edition is checked when any license in cn.Licenses is installed;
                        // this loop only ever sets IsChecked to true, never back to false.
                        foreach( DrarivanComponent c in cn.Licenses )
                        {
                            if( c.License.State == LicenseState.Installed )
                            {
                                cn.IsChecked = true;
                                break;
                            }
                        }

                        // A new edition goes in at the index of the last sibling with the same
                        // name, which puts it just before that sibling. If no sibling shares its
                        // name, it goes first.
                        if( !chn.Nodes.Contains( cn ) )
                        {
                            // The Contains check keeps a node that is already under this header
                            // from being inserted twice. For example, with siblings named X, Y, X
                            // and a new node named X, the loop ends with here = 2, so the new node
                            // lands at index 2 and the old X moves to 3; a new node named Z goes
                            // to index 0.
                            int here = 0;

                            for( int i = 0; i < chn.Nodes.Count; i++ )
                            {
                                ComponentNode other = chn.Nodes[i] as ComponentNode;

                                if( other.Name == cn.Name )
                                {
                                    here = i;
                                }
                            }

                            chn.Nodes.Insert( here, cn );

                        }
                    }

                }
            }


            // Remove nodes that don't have at least two children
            {
                // Headers are collected first and removed afterwards, because removing from
                // model.Nodes while enumerating it would invalidate the enumerator. Headers with
                // zero or one edition are dropped, which matches the note that single-edition
                // components are not shown.
                Collection<Node> toRemove = new Collection<Node>();

                // Only ComponentHeaderNode entries are considered; any other top-level node stays
                // in the model.
                foreach( Node node in this.model.Nodes )
                {
                    if( node is ComponentHeaderNode )
                    {
                        ComponentHeaderNode chn = node as ComponentHeaderNode;

                        // A header with exactly one edition leaves the user no choice, and one
                        // with none has nothing to show, so both are removed.
                        if( chn.Nodes.Count <= 1 )
                        {
                            toRemove.Add( chn );
                        }
                    }
                }

                if( toRemove.Count > 0 )
                {
                    foreach( Node n in toRemove )
                    {
                        this.model.Nodes.Remove( n );
                    }
                }

                // Expanding inside BeginUpdate/EndUpdate repaints once instead of once per node.
                this.treeView.ExpandAll();

            }

            // Closes the update begun at the start of Load, so the tree redraws once with its
            // final rows.
            this.treeView.EndUpdate();
        }

        /// <summary>
        /// Runs on the Done button's Click, and also on Enter because the form's AcceptButton is
        /// buttonDone.
        /// </summary>
        private void buttonDone_Click( object sender, EventArgs e )
        {
            // Every top-level node is cast to ComponentHeaderNode and every child to
            // ComponentNode, so the model must hold nothing else.
            foreach( ComponentHeaderNode chn in model.Nodes )
            {
                foreach( ComponentNode cn in chn.Nodes )
                {
                    if( cn.IsChecked )
                    {
                        // Any installed license of this edition counts, which is the same test
                        // Load used to pre-check it.
                        bool alreadyInstalled = false;
                        foreach( DrarivanComponent c in cn.Licenses )
                        {
                            if( c.License.State == LicenseState.Installed )
                            {
                                alreadyInstalled = true;
                                break;
                            }
                        }

                        // An edition that is already installed needs no activation. The break also
                        // ends the scan of this header's remaining editions.
                        if( alreadyInstalled )
                        {
                            break;
                        }

                        DrarivanComponent found = null;

                        // Prefer a license whose parent product matches one already queued, so
                        // editions from the same product stay together. Because of this, headers
                        // visited earlier steer the choice for later ones. Otherwise the first
                        // license is used, so Licenses must not be empty.
                        foreach( DrarivanComponent l in cn.Licenses )
                        {
                            // For example, if a license with ParentName "P" is already queued and
                            // cn.Licenses holds A from "Q" then B from "P", the outer loop reaches
                            // B and picks it. With nothing queued yet, no match is found and the
                            // code falls back to cn.Licenses[0]. The string Equals used here is
                            // case-sensitive.
                            foreach( DrarivanComponent component in this.componentsToInstall )
                            {
                                if( component.License.ParentName.Equals( l.License.ParentName ) )
                                {
                                    found = l;
                                    break;
                                }
                            }

                            if( found != null )
                            {
                                break;
                            }
                        }

                        if( found != null )
                        {
                            componentsToInstall.Add( found );
                        }
                        else
                        {
                            componentsToInstall.Add( cn.Licenses[0] );
                        }

                        
                    }
                }
            }

            // Callers read ComponentsToInstall only after an OK result. Cancel returns without it.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Sorts checked editions by license count. An edition with one license goes to
        /// readyToInstall, a node with more than one goes to toCheck, and a node with no licenses
        /// lands in neither.
        /// </summary>
        private void ChooseComponentsToInstall()
        {
            DrarivanComponentCollection readyToInstall = new DrarivanComponentCollection();
            DrarivanComponentCollection needToDecide = new DrarivanComponentCollection();

            Collection<ComponentNode> toCheck = new Collection<ComponentNode>();

            foreach( ComponentHeaderNode chn in model.Nodes )
            {
                foreach( ComponentNode cn in chn.Nodes )
                {
                    if( cn.IsChecked )
                    {
                        if( cn.Licenses.Count == 1 )
                        {
                            readyToInstall.Add( cn.Licenses[0] );
                        }

                        if( cn.Licenses.Count > 1 )
                        {
                            toCheck.Add( cn );
                        }
                    }
                }
            }

        }

        /// <summary>
        /// disposing is false when called from a finalizer, where managed objects such as the
        /// container must not be touched; base.Dispose then releases the form and its child
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The node controls bind by name to IsChecked, Name, LicenseType and ParentName on the
        /// model nodes. Renaming those properties requires updating DataPropertyName here.
        /// </summary>
        private void InitializeComponent()
        {
            TreeColumn columnEditionName = new TreeColumn();
            TreeColumn columnLicenseType = new TreeColumn();
            TreeColumn columnParentProduct = new TreeColumn();
            this.panelMain = new Panel();
            this.treeView = new Aga.Controls.Tree.TreeViewAdv();
            this.nodeRadioButtonSelect = new NodeRadioButton();
            this.nodeTextBoxName = new NodeTextBox();
            this.nodeTextBoxType = new NodeTextBox();
            this.nodeTextBoxParent = new NodeTextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.buttonCancel = new Button();
            this.tableLayoutPanelButtons = new TableLayoutPanel();
            this.lineSeparator1 = new Drarivan.ULF.LicenseManager.Controls.LineSeparator();
            this.buttonDone = new Button();
            this.panelMain.SuspendLayout();
            this.tableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = SystemColors.ControlLightLight;
            this.tableLayoutPanelButtons.SetColumnSpan( this.panelMain, 4 );
            this.panelMain.Controls.Add( this.treeView );
            this.panelMain.Controls.Add( this.label4 );
            this.panelMain.Controls.Add( this.label3 );
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point( 0, 0 );
            this.panelMain.Margin = new Padding( 0 );
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size( 795, 470 );
            this.panelMain.TabIndex = 0;
            // 
            // treeView
            // 
            this.treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeView.BackColor = SystemColors.Window;
            this.treeView.BorderStyle = BorderStyle.FixedSingle;
            columnEditionName.Header = "Edition Name";
            columnEditionName.Width = 225;
            columnLicenseType.Header = "License Type";
            columnLicenseType.Width = 125;
            columnParentProduct.Header = "Parent Product";
            columnParentProduct.Width = 285;
            this.treeView.Columns.Add( columnEditionName );
            this.treeView.Columns.Add( columnLicenseType );
            this.treeView.Columns.Add( columnParentProduct );
            this.treeView.Cursor = Cursors.Default;
            this.treeView.DragDropMarkColor = Color.Black;
            this.treeView.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.treeView.FullRowSelect = true;
            this.treeView.Indent = 10;
            this.treeView.LineColor = SystemColors.ControlDark;
            this.treeView.Location = new Point( 71, 121 );
            this.treeView.Model = null;
            this.treeView.Name = "treeView";
            this.treeView.NodeControls.Add( this.nodeRadioButtonSelect );
            this.treeView.NodeControls.Add( this.nodeTextBoxName );
            this.treeView.NodeControls.Add( this.nodeTextBoxType );
            this.treeView.NodeControls.Add( this.nodeTextBoxParent );
            this.treeView.RowHeight = 22;
            this.treeView.SelectedNode = null;
            this.treeView.SelectionBackColor = Color.LemonChiffon;
            this.treeView.SelectionForeColor = SystemColors.ControlText;
            this.treeView.ShowLines = false;
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new Size( 655, 321 );
            this.treeView.TabIndex = 43;
            this.treeView.Text = "treeViewAdv1";
            this.treeView.UseColumns = true;
            // 
            // nodeRadioButtonSelect
            // 
            this.nodeRadioButtonSelect.DataPropertyName = "IsChecked";
            // 
            // nodeTextBoxName
            // 
            this.nodeTextBoxName.DataPropertyName = "Name";
            // 
            // nodeTextBoxType
            // 
            this.nodeTextBoxType.Column = 1;
            this.nodeTextBoxType.DataPropertyName = "LicenseType";
            // 
            // nodeTextBoxParent
            // 
            this.nodeTextBoxParent.Column = 2;
            this.nodeTextBoxParent.DataPropertyName = "ParentName";
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label4.BackColor = SystemColors.ControlLightLight;
            this.label4.Font = new Font( "Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label4.ForeColor = Color.FromArgb( 0, 51, 153 );
            this.label4.Location = new Point( 67, 21 );
            this.label4.Margin = new Padding( 3 );
            this.label4.Name = "label4";
            this.label4.Size = new Size( 659, 26 );
            this.label4.TabIndex = 38;
            this.label4.Text = "Manage active component editions";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.BackColor = SystemColors.ControlLightLight;
            this.label3.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label3.ForeColor = SystemColors.InfoText;
            this.label3.Location = new Point( 68, 59 );
            this.label3.Name = "label3";
            this.label3.Size = new Size( 658, 59 );
            this.label3.TabIndex = 36;
            this.label3.Text = "Select the edition you would like to activate for each component listed below.\r\n\r\nComponents with only a single edition are not shown.";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.buttonCancel.Location = new Point( 570, 480 );
            this.buttonCancel.Margin = new Padding( 3, 7, 6, 3 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size( 73, 26 );
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelButtons
            // 
            this.tableLayoutPanelButtons.ColumnCount = 4;
            this.tableLayoutPanelButtons.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanelButtons.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 251F ) );
            this.tableLayoutPanelButtons.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 82F ) );
            this.tableLayoutPanelButtons.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 146F ) );
            this.tableLayoutPanelButtons.Controls.Add( this.lineSeparator1, 0, 1 );
            this.tableLayoutPanelButtons.Controls.Add( this.panelMain, 0, 0 );
            this.tableLayoutPanelButtons.Controls.Add( this.buttonCancel, 2, 2 );
            this.tableLayoutPanelButtons.Controls.Add( this.buttonDone, 3, 2 );
            this.tableLayoutPanelButtons.Dock = DockStyle.Fill;
            this.tableLayoutPanelButtons.Location = new Point( 0, 0 );
            this.tableLayoutPanelButtons.Margin = new Padding( 0 );
            this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            this.tableLayoutPanelButtons.RowCount = 3;
            this.tableLayoutPanelButtons.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanelButtons.RowStyles.Add( new RowStyle( SizeType.Absolute, 3F ) );
            this.tableLayoutPanelButtons.RowStyles.Add( new RowStyle( SizeType.Absolute, 44F ) );
            this.tableLayoutPanelButtons.Size = new Size( 795, 517 );
            this.tableLayoutPanelButtons.TabIndex = 4;
            // 
            // lineSeparator1
            // 
            this.lineSeparator1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanelButtons.SetColumnSpan( this.lineSeparator1, 4 );
            this.lineSeparator1.Location = new Point( 0, 470 );
            this.lineSeparator1.Margin = new Padding( 0 );
            this.lineSeparator1.MaximumSize = new Size( 2722, 2 );
            this.lineSeparator1.MinimumSize = new Size( 0, 2 );
            this.lineSeparator1.Name = "lineSeparator1";
            this.lineSeparator1.Size = new Size( 795, 2 );
            this.lineSeparator1.TabIndex = 63;
            // 
            // buttonDone
            // 
            this.buttonDone.Font = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.buttonDone.Location = new Point( 652, 480 );
            this.buttonDone.Margin = new Padding( 3, 7, 6, 3 );
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new Size( 74, 26 );
            this.buttonDone.TabIndex = 64;
            this.buttonDone.Text = "&Done";
            this.buttonDone.UseVisualStyleBackColor = true;
            this.buttonDone.Click += new EventHandler( this.buttonDone_Click );
            // 
            // ComponentManager
            // 
            this.AcceptButton = this.buttonDone;
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size( 795, 517 );
            this.Controls.Add( this.tableLayoutPanelButtons );
            this.Name = "ComponentManager";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Component Manager";
            this.Load += new EventHandler( this.ComponentManager_Load );
            this.panelMain.ResumeLayout( false );
            this.tableLayoutPanelButtons.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion
    }
}
