/*
 * Fills a two-column property and value list when the form loads. A "Connection Status" group gets
 * one row with the fixed value "Available" for the license server. A "Network Hardware IDs" group
 * gets one row for each network interface that is up and has a physical address, showing its
 * description and address.
 */
using Drarivan.ULF.LicenseManager.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using DrarivanLic.Shared;

namespace Drarivan.ULF.LicenseManager.Dialogs
{
  public class DeviceProperties : Form
  {
    private IContainer components;
    private ListView propertiesListView;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;

    public DeviceProperties()
    {
      this.InitializeComponent();
      this.Icon = Resources.drarivan_logo_small_w_alpha;
    }

    private  void DeviceProperties_Load( object sender, EventArgs e )
    {
      ListViewGroup connectionStatusGroup = new ListViewGroup( "Connection Status" );
      propertiesListView.Groups.Add( connectionStatusGroup );

      // Drarivan License Server Status

      propertiesListView.Items.Add( new ListViewItem( new string[] { "Drarivan License Server", "Available" }, connectionStatusGroup ) );

      ListViewGroup networkHardwareIdGroup = new ListViewGroup( "Network Hardware IDs" );
      propertiesListView.Groups.Add( networkHardwareIdGroup );

      // The interfaces are read again each time the form loads, so the list reflects the adapters
      // present at that moment.
      foreach( NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces() )
      {
        // Interfaces that are down or in any other state are skipped.
        if( ni.OperationalStatus == OperationalStatus.Up )
        {

          // PhysicalAddress.ToString gives hex digits without separators, and an empty string for
          // interfaces with no hardware address, which the next check drops.
          string macAddress = ni.GetPhysicalAddress().ToString();

          if( !String.IsNullOrEmpty( macAddress ) )
          {
            ListViewItem lvi = new ListViewItem( new string[] { ni.Description, ni.GetPhysicalAddress().ToString() }, networkHardwareIdGroup );

            propertiesListView.Items.Add( lvi );
          }
        }
      }

      if( propertiesListView.Items.Count > 0 )
      {
        // The first row is the license server entry, because it is added before any interface
        // rows.
        propertiesListView.Items[0].Selected = true;
      }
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
      this.propertiesListView = new ListView();
      this.columnHeader1 = new ColumnHeader();
      this.columnHeader2 = new ColumnHeader();
      this.SuspendLayout();
      // 
      // propertiesListView
      // 
      this.propertiesListView.BorderStyle = BorderStyle.None;
      this.propertiesListView.Columns.AddRange( new ColumnHeader[] { this.columnHeader1, this.columnHeader2 } );
      this.propertiesListView.FullRowSelect = true;
      this.propertiesListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      this.propertiesListView.Location = new Point( 0, 0 );
      this.propertiesListView.MultiSelect = false;
      this.propertiesListView.Name = "propertiesListView";
      this.propertiesListView.ShowItemToolTips = true;
      this.propertiesListView.Size = new Size( 366, 352 );
      this.propertiesListView.TabIndex = 39;
      this.propertiesListView.UseCompatibleStateImageBehavior = false;
      this.propertiesListView.View = View.Details;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Property";
      this.columnHeader1.Width = 144;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Value";
      this.columnHeader2.Width = 222;
      // 
      // DeviceProperties
      // 
      this.AutoScaleMode = AutoScaleMode.Inherit;
      this.ClientSize = new Size( 366, 352 );
      this.Controls.Add( this.propertiesListView );
      this.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DeviceProperties";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Device Properties";
      this.Load += new EventHandler( this.DeviceProperties_Load );
      this.ResumeLayout( false );
    }

    #endregion
  }
}
