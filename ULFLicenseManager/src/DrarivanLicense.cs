/*
 * Wraps the library's License with the state, comparison and online-registration behavior the
 * license manager uses, and serves both as the file-storage license and as the base for
 * storage-specific subclasses. Constructors fill it from a key, from another License or from a
 * web-service ProductLicense, copying hardware platforms and feature sets. State is a cached
 * value: Install sets it in subclasses, while Clear, ResetState and a component turning
 * NotInstalled set it back to None. RegisterOnline sends the access key, platform IDs and computer
 * hardware ID to the service and replaces the license key and hardware list with the response's.
 */
namespace Drarivan.ULF.LicenseManager {
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DrariVan;
using DrariVan.Lic;
using License = DrariVan.Lic.License;

public class DrarivanLicense : License {
    /// <summary>
    /// Backing value for State; it holds the enum default until Install, Clear or ResetState change
    /// it.
    /// </summary>
    private LicenseState licenseStateCache;
    public DrarivanLicense() {
    }

    public DrarivanLicense(string licenseKey) {
        string accessKey = null;
        MetadataDictionary metaData = null;
        DateTime expiryDate;
        short[] platformList;
        int[] productFeatures;
        // Decodes the key into its access key, expiry date, platform list and product features.
        EnvironmentParams.GetLicenseInfo(licenseKey, out accessKey, out metaData, out expiryDate, out platformList, out productFeatures);
        this.AccessKey = accessKey;
        this.ExpirationDate = expiryDate;
        // Each decoded platform gets its own FeatureSet with an empty platform name, all sharing
        // the same feature array.
        foreach (short platform in platformList) {
            this.Features.Add(new FeatureSet(platform, "", productFeatures));
        }
    }
    /// <summary>
    /// After the base copy, the hardware and feature collections are cleared and refilled from the
    /// source's entries, so only the source's platforms and feature sets remain.
    /// </summary>
    public DrarivanLicense(License that) : base(that) {
        this.Hardware.Clear();
        foreach (Hardware hardware in that.Hardware.Platforms) {
            this.Hardware.Add(hardware);
        }
        this.Features.Clear();
        foreach (FeatureSet featureSet in that.Features.FeatureSets) {
            this.Features.Add(featureSet);
        }
    }
    public DrarivanLicense(licensing.drarivan.com.ProductLicense that) {
        this.AccessKey = that.AccessKey;
        this.Product = Convert.ToInt16(that.ProductId);
        this.ProductName = that.ProductName;
        this.Category = that.Category;
        this.VersionFirst = that.ProductVersionFirst;
        this.VersionLast = that.ProductVersionLast;
        this.Edition = that.ProductEdition;
        this.ParentAccessKey = that.ParentProductAccessKey;
        this.ParentName = that.ParentProductName;
        this.LicenseKey = that.LicenseKey;
        // RestMand starts empty so that a PROC_ID restriction below leaves it as a single "h".
        this.RestMand = "";

        string restrictionString = that.EnvParamType;

        if (!string.IsNullOrEmpty(restrictionString)) {
            EnvParamRestriction pRestriction2 = EnvParamRestriction.Parse(restrictionString);
            // Only a PROC_ID restriction is acted on: it appends "h" and takes
            // MaximumRegistrations from its allowed count. Other restriction types leave both
            // unchanged.
            if (pRestriction2.paramType == EnvironmentParams.EnvParamType.PROC_ID) {
                this.RestMand += "h";
                this.MaximumRegistrations = pRestriction2.nMaxAllowed;
            }
        }

        // Each returned hardware entry yields both a Hardware entry and a FeatureSet for its
        // platform, and every FeatureSet carries the same response feature list.
        foreach (licensing.drarivan.com.Hardware hardware in that.HardwareList) {
            this.Hardware.Add(new Hardware(hardware.PlatformId, hardware.PlatformName, hardware.HardwareIds));
            this.Features.Add(new FeatureSet(hardware.PlatformId, hardware.PlatformName, that.Features));
        }
    }
    public virtual string CategoryName {
        get {
            // Category is cast to AccuCategory, so a value outside that enum reaches GetName
            // unchanged.
            return AccuCategoryName.GetName((AccuCategory)this.Category);
        }
    }
    /// <summary>
    /// Joins platform names with ", " in Hardware.Values order. For example, platforms A and B give
    /// "A, B", and a null Hardware gives an empty string.
    /// </summary>
    public virtual string PlatformDescription {
        get {
            string description = string.Empty;
            if (this.Hardware == null) {
                return description;
            }
            foreach (Hardware hardware in this.Hardware.Values) {
                if (!string.IsNullOrEmpty(description)) {
                    description = description + ", ";
                }
                description = description + hardware.PlatformName;
            }
            return description;
        }
    }
    public virtual LicenseState State {
        get {
            return this.licenseStateCache;
        }
        protected set {
            this.licenseStateCache = value;
        }
    }
    /// <summary>
    /// The base returns false without changing State; storage subclasses override it to write the
    /// key and set Installed.
    /// </summary>
    public virtual bool Install() {
        return false;
    }
    /// <summary>
    /// The fields a storage needs before it installs the license key.
    /// </summary>
    protected void CheckInstallFields() {
        // Checks run in this order: positive Product, non-null Hardware, then non-empty
        // VersionFirst, VersionLast and LicenseKey. The first failure throws AccuClientException
        // wrapping an argument exception named after that field.
        if (this.Product <= 0) {
            throw new AccuClientException("An error has occurred", new ArgumentOutOfRangeException("Product ID"));
        }

        if (this.Hardware == null) {
            throw new AccuClientException("An error has occurred", new ArgumentNullException("Hardware Platform List"));
        }

        if (string.IsNullOrEmpty(this.VersionFirst)) {
            throw new AccuClientException("An error has occurred", new ArgumentNullException("First Version"));
        }

        if (string.IsNullOrEmpty(this.VersionLast)) {
            throw new AccuClientException("An error has occurred", new ArgumentNullException("Last Version"));
        }

        if (string.IsNullOrEmpty(this.LicenseKey)) {
            throw new AccuClientException("An error has occurred", new ArgumentNullException("LicenseKey"));
        }
    }
    public virtual bool TryInstall() {
        return false;
    }
    /// <summary>
    /// Clear writes the backing field directly, while ResetState goes through the State setter;
    /// both leave State at None.
    /// </summary>
    public virtual bool Clear() {
        this.licenseStateCache = LicenseState.None;
        return true;
    }
    public void ResetState() {
        this.State = LicenseState.None;
    }
    public virtual bool HasInstalledConflict() {
        return false;
    }

    public virtual string GetInstalledConflict() {
        return null;
    }

    /// <summary>
    /// Same product means equal Product, VersionFirst and VersionLast plus the same platform in
    /// each license's first feature set. Any exception while reading the first feature sets gives
    /// false.
    /// </summary>
    public virtual bool IsSameProduct(DrarivanLicense otherLicense) {
        if (this.Product != otherLicense.Product || this.VersionFirst != otherLicense.VersionFirst || this.VersionLast != otherLicense.VersionLast) {
            return false;
        }


        try {
            FeatureSet existingFeatures = this.Features[this.Features.FirstPlatform];
            FeatureSet otherLicneseFeatures = otherLicense.Features[otherLicense.Features.FirstPlatform];

            if (existingFeatures.Platform != otherLicneseFeatures.Platform) {
                return false;
            }
        }
        catch (Exception) {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Adds to IsSameProduct the rule that the two first-platform feature sets compare equal
    /// through CompareTo; any exception again yields false.
    /// </summary>
    public virtual bool IsSameEdition(DrarivanLicense otherLicense) {
        try {
            if (!this.IsSameProduct(otherLicense)) {
                return false;
            }

            // Make sure the features are identical
            FeatureSet existingFeatures = this.Features[this.Features.FirstPlatform];
            FeatureSet otherLicneseFeatures = otherLicense.Features[otherLicense.Features.FirstPlatform];

            if (existingFeatures.CompareTo(otherLicneseFeatures) != 0) {
                return false;
            }
        }
        catch (Exception) {
            return false;
        }

        return true;
    }
    public virtual bool IsSameCategory(DrarivanLicense otherLicense) {
        return (this.Category == otherLicense.Category);
    }
    /// <summary>
    /// A license without hardware needs no registration and counts as registered. Otherwise the
    /// computer's hardware ID must be among the license's hardware entries, and a null ID throws.
    /// </summary>
    public virtual bool IsRegistered() {
        if (this.HasHardware == false) {
            return true;
        }

        string hardwareID = EnvironmentParams.GetHardware_ID_NET(EnvironmentParams.HdwIDType.Computer);

        if (hardwareID == null) {
            throw new AccuClientException("Couldn't obtain hardware ID");
        }

        if (this.Hardware.ContainsHardware(hardwareID)) {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Licenses without hardware return true without contacting the service.
    /// </summary>
    public virtual bool RegisterOnline(WebServicesWrapper productService) {
        if (this.HasHardware == false) {
            return true;
        }

        string compID = EnvironmentParams.GetHardware_ID_NET(EnvironmentParams.HdwIDType.Computer);

        if (compID == null) {
            throw new AccuClientException("Couldn't obtain hardware ID");
        }

        // All platform IDs are sent together with the single computer hardware ID.
        List<short> platforms = new List<short>();

        foreach (Hardware hardware in this.Hardware.Values) {
            platforms.Add(hardware.PlatformId);
        }

        licensing.drarivan.com.ProductLicense productLicense = productService.ActivateLicense(this.AccessKey, platforms.ToArray(), compID);

        // For code 7, the response is turned into a license of its storage type, its RestMand is
        // cleared and it is installed. AccuResException(7) is then thrown in finally, so this path
        // always ends with that exception, which also replaces any exception raised by Install.
        if (productLicense.Code == 7) {
            DrarivanLicense license = DrarivanLicenseFactory.CreateLicense(productLicense);
            license.RestMand = "";

            try {
                license.Install();
            }
            finally {
                throw new AccuResException(7);
            }
        }

        // On success, the key and hardware list are replaced by the response's; features and State
        // are left as they were.
        if (!string.IsNullOrEmpty(productLicense.LicenseKey)) {
            this.LicenseKey = productLicense.LicenseKey;
            this.Hardware.Clear();

            foreach (licensing.drarivan.com.Hardware hardware in productLicense.HardwareList) {
                this.Hardware.Add(new Hardware(hardware.PlatformId, hardware.PlatformName, hardware.HardwareIds));
            }
        }
        else {
            throw new AccuClientException("There was a problem registering the license  with AccessKey: " + this.AccessKey + ". The returned License Key was null.");
        }

        return true;
    }
    public void SetLicenseKey(string licenseKey) {
        this.LicenseKey = licenseKey;
    }
    public void SetParent(string name, string accessKey) {
        this.ParentName = name;
        this.ParentAccessKey = accessKey;
    }
    /// <summary>
    /// Handles PROC_ID like the ProductLicense constructor, but "h" is appended to the existing
    /// RestMand, so each repeated call with a PROC_ID restriction adds one more "h".
    /// </summary>
    public void SetRestrictions(string restrictionString) {
        string restrictionStr = restrictionString;
        if (!string.IsNullOrEmpty(restrictionStr)) {
            EnvParamRestriction pRestriction2 = EnvParamRestriction.Parse(restrictionStr);
            if (pRestriction2.paramType == EnvironmentParams.EnvParamType.PROC_ID) {
                this.RestMand += "h";
                this.MaximumRegistrations = pRestriction2.nMaxAllowed;
            }
        }
    }

    /// <summary>
    /// Resets State to None when the sender's State property changes to NotInstalled. The sender
    /// must be a DrarivanComponent, or the cast throws InvalidCastException.
    /// </summary>
    public void licenseDisplayItem_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        if (e.PropertyName == "State" && ((DrarivanComponent)sender).State.LicenseState == LicenseState.NotInstalled) {
            ResetState();
        }
    }
}
}
