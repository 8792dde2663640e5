// Stand-in for the licensing client library: the install roots of the SDKs and the licence keys of
// registry licences, in the Windows registry (which Mono keeps on disk).
using System;
using Microsoft.Win32;

namespace DrariVan.Lic
{
    /// <summary>
    /// HKLM\SOFTWARE\Drarivan\ImageGear\VERSION holds "InstallDir" and "Type" of an installed SDK;
    /// HKLM\SOFTWARE\Drarivan\Licenses\PRODUCT\VERSION holds the installed "LicenseKey".
    /// Registry failures throw AccuResException.
    /// </summary>
    public static class LicenseRegistryManager
    {
        private const string ImageGearKey = @"SOFTWARE\Drarivan\ImageGear\";
        private const string LicensesKey = @"SOFTWARE\Drarivan\Licenses\";

        public static string GetImageGearRootDirectory(string version)
        {
            return Read(ImageGearKey + version, "InstallDir");
        }

        public static string GetImageGearType(string version)
        {
            return Read(ImageGearKey + version, "Type");
        }

        /// <summary>The licence key installed for the product and version, or null.</summary>
        public static string GetLicenseKey(short product, string version)
        {
            return Read(LicensesKey + product + "\\" + version, "LicenseKey");
        }

        public static void SetLicenseKey(short product, string version, string licenseKey)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LicensesKey + product + "\\" + version))
                {
                    key.SetValue("LicenseKey", licenseKey);
                }
            }
            catch (Exception e)
            {
                throw Refusal(e);
            }
        }

        public static void DeleteLicenseKey(short product, string version)
        {
            try
            {
                Registry.LocalMachine.DeleteSubKey(LicensesKey + product + "\\" + version, false);
            }
            catch (Exception e)
            {
                throw Refusal(e);
            }
        }

        private static string Read(string path, string name)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path))
                {
                    return key == null ? null : key.GetValue(name) as string;
                }
            }
            catch (Exception e)
            {
                throw Refusal(e);
            }
        }

        private static AccuResException Refusal(Exception e)
        {
            return new AccuResException(new AccuResult("LicenseRegistryManager", -1, 0), e);
        }
    }
}
