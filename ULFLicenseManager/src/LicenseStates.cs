/*
 * Builds the table of the seven known license states with their icons and descriptions once per
 * process and hands the same instance to every caller. DrarivanComponent rows take their state
 * objects from this table, so changing an entry's icon or description changes it for every row in
 * that state.
 */
using DrariVan.LicenseUtilities;

namespace Drarivan.ULF.LicenseManager
{
    public sealed class LicenseStates
    {
        #region Constructor(s)

        /// <summary>
        /// Adds one entry per state. None and NotInstalled pass no icon and so get a blank 1x1
        /// bitmap from the LicenseStateInformation constructor. Exhausted and ExhaustedWithGrace
        /// both use the exclamation resource.
        /// </summary>
        private LicenseStates()
        {
            licenseStatusItems.Add(new LicenseStateInformation(LicenseState.None, null));

            licenseStatusItems.Add(new LicenseStateInformation(LicenseState.NotInstalled, null));
            
            licenseStatusItems.Add(new LicenseStateInformation(LicenseState.Installed, Drarivan.ULF.LicenseManager.Properties.Resources.tick_circle));

            licenseStatusItems.Add(new LicenseStateInformation(LicenseState.PartiallyInstalled, Drarivan.ULF.LicenseManager.Properties.Resources.tick_white));
            
            licenseStatusItems.Add(new LicenseStateInformation(LicenseState.Error, Drarivan.ULF.LicenseManager.Properties.Resources.cross));

            licenseStatusItems.Add(new LicenseStateInformation(LicenseState.Exhausted, Drarivan.ULF.LicenseManager.Properties.Resources.exclamation));
            
            licenseStatusItems.Add(new LicenseStateInformation(LicenseState.ExhaustedWithGrace, Drarivan.ULF.LicenseManager.Properties.Resources.exclamation));
        }

        #endregion

        #region Singleton Functionality

        /// <summary>
        /// A static readonly field is set by the type initializer, which the runtime runs once, so
        /// the singleton needs no lock.
        /// </summary>
        private static readonly LicenseStates instance = new LicenseStates();

        public static LicenseStates Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region Public Method(s)

        /// <summary>
        /// Uses the same first-match search as the Items indexer and returns null for any state not
        /// added in the constructor.
        /// </summary>
        public LicenseStateInformation GetState(LicenseState state)
        {
            foreach (LicenseStateInformation stateInformation in licenseStatusItems)
            {
                if (stateInformation.LicenseState == state)
                    return stateInformation;
            }

            return null;
        }
        #endregion

        #region Public Properties

        public LicenseStateInformationCollection Items
        {
            get
            {
                return licenseStatusItems;
            }
        }

        #endregion

        #region Private Member(s)

        LicenseStateInformationCollection licenseStatusItems = new LicenseStateInformationCollection(); 

        #endregion
    }
}
