/*
 * Describes each license state for display. LicenseStateDescription maps a LicenseState to fixed
 * user text, LicenseStateInformation bundles a state with its icon and text, and
 * LicenseStateInformationCollection finds an entry by its state. The two-argument constructor
 * takes its text from GetDescription, and that is how the shared table in LicenseStates gets its
 * descriptions.
 */
using System;
using System.Drawing;
using System.Collections.ObjectModel;


namespace Drarivan.ULF.LicenseManager
{
    public class LicenseStateDescription
    {
        public const string None = "";
        public const string NotInstalled = "This license must be activated on this computer before it can be used.";
        public const string Installed = "This license is active on your computer.";
        public const string PartiallyInstalled = "This license is activated in part by the components with a check icon below. Click Activate to activate all components.";
        public const string Error = "There was a problem activating this license.";
        public const string Exhausted = "This license cannot be activated on another computer.";
        public const string ExhaustedWithGrace = "This license cannot be activated on any new computers. A 14-day grace period license has been activated and development can continue until additional licenses can be purchased.";
        

        /// <summary>
        /// Each listed state maps to its own constant. Any other value, such as a numeric cast
        /// outside the listed members, falls through to null rather than to None's empty string.
        /// </summary>
        public static string GetDescription(LicenseState status)
        {
             switch (status)
             {
                 case LicenseState.None:
                     return LicenseStateDescription.None;

                 case LicenseState.NotInstalled:
                     return LicenseStateDescription.NotInstalled;

                 case LicenseState.Installed:
                     return LicenseStateDescription.Installed;

                 case LicenseState.PartiallyInstalled:
                     return LicenseStateDescription.PartiallyInstalled;

                 case LicenseState.Error:
                     return LicenseStateDescription.Error;

                 case LicenseState.Exhausted:
                     return LicenseStateDescription.Exhausted;

                 case LicenseState.ExhaustedWithGrace:
                     return LicenseStateDescription.ExhaustedWithGrace;
             }
             return null;
        }
    }

    public class LicenseStateInformation
    {


        #region Constructor(s)
        
        /// <summary>
        /// Yields the None state, a blank 1x1 bitmap through the icon rule below, and an empty
        /// description.
        /// </summary>
        public LicenseStateInformation() : this(LicenseState.None, null, String.Empty)
        {
        }
        
        /// <summary>
        /// A state with no listed description gets a null Description here.
        /// </summary>
        public LicenseStateInformation(LicenseState state, Image icon) : this(state, icon, LicenseStateDescription.GetDescription(state))
        {
        }

        public LicenseStateInformation(LicenseState status, Image icon, string description)
        {
            this.state = status;
            
            // A null icon is replaced by a blank 1x1 bitmap, so image columns always have
            // something to draw after construction. The Icon setter does not repeat this, so a
            // null assigned later is kept.
            if (icon == null)
            {
                this.stateIcon = new Bitmap(1, 1);
            }
            else
            {
                this.stateIcon = icon;
            }
            
            this.stateDescription = description;
        }

        
        #endregion

        #region Private Member(s)

        private LicenseState state;
        private Image stateIcon;
        private String stateDescription;

        #endregion

        #region Public Definition(s)

        public LicenseState LicenseState
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        public Image Icon
        {
            get
            {
                return this.stateIcon;
            }
            set
            {
                this.stateIcon = value;
            }
        }

        public String Description
        {
            get
            {
                return this.stateDescription;
            }
            set
            {
                this.stateDescription = value;
            }
        }

        #endregion
    }

    public class LicenseStateInformationCollection : Collection<LicenseStateInformation>
    {
        public LicenseStateInformationCollection()
        {
            return;
        }

        /// <summary>
        /// Runs a linear search that returns the first entry whose state matches, or null when none
        /// does, so callers must check for null. The inherited int indexer is still available
        /// alongside this one.
        /// </summary>
        public LicenseStateInformation this[LicenseState statusType]
        {
            get
            {
                foreach (LicenseStateInformation status in this)
                {
                    if (statusType == status.LicenseState)
                        return status;
                }

                return null;
            }
        }
    }
}
