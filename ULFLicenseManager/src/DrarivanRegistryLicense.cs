namespace Drarivan.ULF.LicenseManager {
using System;
using DrariVan.Lic;

/// <summary>
/// Installs the license key in the registry, where one key is kept for each product and last
/// version; the state is read back from what is installed there.
/// </summary>
public class DrarivanRegistryLicense : DrarivanLicense {
    public DrarivanRegistryLicense() {
    }

    public DrarivanRegistryLicense(licensing.drarivan.com.ProductLicense that) : base(that) {
    }

    public DrarivanRegistryLicense(License that) : base(that) {
    }

    /// <summary>
    /// Installed when the registry holds this license key, else NotInstalled; read again after
    /// ResetState or Clear.
    /// </summary>
    public override LicenseState State {
        get {
            if (base.State == LicenseState.None) {
                base.State = (!string.IsNullOrEmpty(this.LicenseKey) && this.LicenseKey == InstalledKey()) ? LicenseState.Installed : LicenseState.NotInstalled;
            }
            return base.State;
        }
        protected set {
            base.State = value;
        }
    }

    public override bool Install() {
        CheckInstallFields();

        try {
            LicenseRegistryManager.SetLicenseKey(this.Product, this.VersionLast, this.LicenseKey);
        }
        catch (AccuResException e) {
            throw new AccuClientException("Couldn't write a license key to the registry", e);
        }

        this.State = LicenseState.Installed;
        return true;
    }

    /// <summary>
    /// Installs without registering the device, and reports any failure as false.
    /// </summary>
    public override bool TryInstall() {
        try {
            return Install();
        }
        catch (Exception) {
            return false;
        }
    }

    /// <summary>
    /// Removes the license key from the registry when it is this license's.
    /// </summary>
    public override bool Clear() {
        if (this.State == LicenseState.Installed) {
            LicenseRegistryManager.DeleteLicenseKey(this.Product, this.VersionLast);
        }
        return base.Clear();
    }

    public override bool HasInstalledConflict() {
        string installedKey = InstalledKey();
        return !string.IsNullOrEmpty(installedKey) && installedKey != this.LicenseKey;
    }

    public override string GetInstalledConflict() {
        if (!HasInstalledConflict()) {
            return null;
        }
        return string.Format("Another license is active for {0} {1} on this computer.", this.ProductName, this.VersionLast);
    }

    private string InstalledKey() {
        return LicenseRegistryManager.GetLicenseKey(this.Product, this.VersionLast);
    }
}
}
