/*
 * Adapts a DrarivanLicense into a bindable list row. The string properties read straight through
 * to the license and turn null into an empty string, while the state entry and its icon come from
 * the shared LicenseStates table. Setting State raises PropertyChanged, and the wrapped license's
 * licenseDisplayItem_PropertyChanged handler is subscribed to that event, so the license hears of
 * each row change. Internal code can clear RaisePropertyChanged to update a row without raising
 * events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Drarivan.ULF.LicenseManager
{
    /// <summary>
    /// One row of the component list. It wraps a DrarivanLicense and exposes its fields as strings
    /// that are never null.
    /// </summary>
    [Serializable()]
    public class DrarivanComponent : INotifyPropertyChanged
    {
        #region Constructor(s)

        /// <summary>
        /// Leaves both the license and the state unset, and the wrapper properties read through
        /// them, so License and State must be assigned before the row is read.
        /// </summary>
        public DrarivanComponent()
        {
            return;
        }
        
        /// <summary>
        /// The state entry comes from the LicenseStates singleton, so rows in the same state share
        /// one LicenseStateInformation object rather than holding copies.
        /// </summary>
        public DrarivanComponent(DrarivanLicense drarivanLicense)
        {
            this.state = LicenseStates.Instance.Items[drarivanLicense.State];
            
            this.drarivanLicense = drarivanLicense;

            // The license subscribes to this row here, so later State changes reach it through its
            // licenseDisplayItem_PropertyChanged handler.
            this.PropertyChanged += new PropertyChangedEventHandler(drarivanLicense.licenseDisplayItem_PropertyChanged);
        }

        #endregion

        #region PropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            // While RaisePropertyChanged is false, events are dropped rather than queued, and
            // nothing is replayed when it is set back to true.
            if (PropertyChanged != null && this.RaisePropertyChanged == true)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region Private Member(s)

        private LicenseStateInformation state;

        private DrarivanLicense drarivanLicense;

        private object tag;

        private bool raisePropertyChanged = true;

        #endregion

        #region Internal Properties

        internal bool RaisePropertyChanged
        {
            get
            {
                return this.raisePropertyChanged;
            }
            set
            {
                this.raisePropertyChanged = value;
            }
        }
        #endregion

        #region Public Properties

        [DisplayName("Status")]
        public Image StateIcon
        {
            get
            {
                return this.state.Icon;
            }
            // Writes into the shared state entry, so the new icon shows for every row that holds
            // the same LicenseStateInformation, and no PropertyChanged is raised.
            set
            {
                this.state.Icon = value;
            }
        }

        /// <summary>
        /// Unlike ProductName below, this passes a null product name through unchanged.
        /// </summary>
        public String Name
        {
            get
            {
                return this.drarivanLicense.ProductName;
            }
        }

        /// <summary>
        /// Each hidden string property below follows the same rule: a null license field becomes
        /// "", so bound columns and the collection's access-key search never see null.
        /// </summary>
        [Browsable(false)]
        public string ProductName
        {
            get
            {
                if (this.drarivanLicense.ProductName == null) return "";

                return this.drarivanLicense.ProductName;
            }
        }

        [Browsable(false)]
        public string PlatformDescription
        {
            get
            {
                if (this.drarivanLicense.PlatformDescription == null) return "";

                return this.drarivanLicense.PlatformDescription; 
            }
        }

        [Browsable(false)]
        public string Version
        {
            get
            {
                if (this.drarivanLicense.VersionLast == null) return "";

                return this.drarivanLicense.VersionLast;
            }
        }

        [Browsable(false)]
        public string Edition
        {
            get
            {
                if (this.drarivanLicense.Edition == null) return "";

                return this.drarivanLicense.Edition;
            }
        }

        [Browsable(false)]
        public string Category
        {
            get
            {
                if (this.drarivanLicense.CategoryName == null) return "";

                return this.drarivanLicense.CategoryName;
            }
        }

        [Browsable(false)]
        [DisplayName("Access Key")]
        public string AccessKey
        {
            get
            {
                if (this.drarivanLicense.AccessKey == null) return "";

                return this.drarivanLicense.AccessKey;
            }
        }

        [Browsable(false)]
        public LicenseStateInformation State
        {
            get
            {
                return this.state;
            }
            set
            {
                // The comparison is by reference. "StateIcon" is raised only when a different
                // entry is assigned, but "State" is raised on every set.
                if (value != this.state)
                {
                    this.state = value;

                    this.NotifyPropertyChanged("StateIcon");
                }

                this.NotifyPropertyChanged("State");
            }
        }

        [Browsable(false)]
        public DrarivanLicense License
        {
            get
            {
                return this.drarivanLicense;
            }
            set
            {
                // The license's handler moves to the new license; State is not refreshed.
                if (this.drarivanLicense != null)
                    this.PropertyChanged -= new PropertyChangedEventHandler(this.drarivanLicense.licenseDisplayItem_PropertyChanged);
                // Removing with a new delegate works because delegates compare equal by target and
                // method, so this unhooks the handler that was added for the old license.
                this.drarivanLicense = value;
                if (value != null)
                    this.PropertyChanged += new PropertyChangedEventHandler(value.licenseDisplayItem_PropertyChanged);
            }
        }

        /// <summary>
        /// Tag is free storage for callers and takes no part in change notification.
        /// </summary>
        [Browsable(false)]
        public object Tag
        {
            get
            {
                return this.tag; 
            }
            set
            {
                this.tag = value;
            }
        }

        #endregion
    }
}
