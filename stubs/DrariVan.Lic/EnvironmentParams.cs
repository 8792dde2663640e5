// Stand-in for the licensing client library: this computer's hardware id, the offline registration
// query and licence restrictions. It decodes no licence key.
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace DrariVan.Lic
{
    public static class EnvironmentParams
    {
        public enum EnvParamType
        {
            PROC_ID
        }

        public enum HdwIDType
        {
            Computer,
            PRIMARY
        }

        /// <summary>Licence keys are not decoded here: this always refuses.</summary>
        public static void GetLicenseInfo(string licenseKey, out string accessKey, out MetadataDictionary metaData, out DateTime expiryDate, out short[] platformList, out int[] productFeatures)
        {
            throw new AccuClientException("The license key can't be read by this license library.");
        }

        /// <summary>The hardware address of the first network adapter that is up, or null when there is none.</summary>
        public static string GetHardware_ID_NET(HdwIDType type)
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(ni => ni.GetPhysicalAddress().ToString())
                .FirstOrDefault(mac => mac.Trim('0').Length > 0);
        }

        /// <summary>The query string of the offline registration page.</summary>
        public static string GenerateHardwareParameters(string userName, string userPass, string hardwareKey)
        {
            return string.Format("user={0}&pass={1}&hwid={2}", Uri.EscapeDataString(userName ?? ""), Uri.EscapeDataString(userPass), Uri.EscapeDataString(hardwareKey));
        }
    }

    /// <summary>A restriction written as "TYPE:MAX", such as "PROC_ID:3" (at most 3 registered computers).</summary>
    public class EnvParamRestriction
    {
        public EnvironmentParams.EnvParamType paramType;
        public int nMaxAllowed;

        public static EnvParamRestriction Parse(string restriction)
        {
            string[] parts = restriction.Split(':');
            try
            {
                return new EnvParamRestriction
                {
                    paramType = (EnvironmentParams.EnvParamType)Enum.Parse(typeof(EnvironmentParams.EnvParamType), parts[0].Trim(), true),
                    nMaxAllowed = parts.Length > 1 ? int.Parse(parts[1]) : 0
                };
            }
            catch (Exception e)
            {
                throw new AccuClientException("Invalid restriction: " + restriction, e);
            }
        }
    }
}
