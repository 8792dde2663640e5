/*
 * Picks the DrarivanLicense subclass for a license from its storage type: Registry gives
 * DrarivanRegistryLicense, File gives the base DrarivanLicense, and Java gives
 * DrarivanJavaLicense.
 */
namespace Drarivan.ULF.LicenseManager {
using DrariVan;
using DrariVan.Lic;

internal static class DrarivanLicenseFactory {
    public static DrarivanLicense CreateLicense(licensing.drarivan.com.ProductLicense productLicense) {
        DrarivanLicense license = null;

        // The service's StorageType is cast to the enum. A value matching none of the three cases
        // leaves the result null, and callers receive that null unchanged.
        switch ((DrariVan.Lic.AccuLicenseStorage)productLicense.StorageType) {
        case (DrariVan.Lic.AccuLicenseStorage.Registry):
            license = new DrarivanRegistryLicense(productLicense);
            break;
        case (DrariVan.Lic.AccuLicenseStorage.File):
            license = new DrarivanLicense(productLicense);
            break;
        case DrariVan.Lic.AccuLicenseStorage.Java:
            license = new DrarivanJavaLicense(productLicense);
            break;
        }

        return license;
    }

    /// <summary>
    /// Same mapping for a parsed License, whose StorageType is already the enum; unmatched types
    /// also return null.
    /// </summary>
    public static DrarivanLicense CreateLicense(License license) {
        DrarivanLicense drarivanLicense = null;

        switch (license.StorageType) {
        case (DrariVan.Lic.AccuLicenseStorage.Registry):
            drarivanLicense = new DrarivanRegistryLicense(license);
            break;
        case (DrariVan.Lic.AccuLicenseStorage.File):
            drarivanLicense = new DrarivanLicense(license);
            break;
        case DrariVan.Lic.AccuLicenseStorage.Java:
            drarivanLicense = new DrarivanJavaLicense(license);
            break;
        }

        return drarivanLicense;
    }

}
}
