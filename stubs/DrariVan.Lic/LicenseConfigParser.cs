// Stand-in for the licensing client library: reads a License Configuration File (.lic).
//
// The format, version 1.0, is plain XML, one License element per component licence:
//
//   <LicenseConfiguration version="1.0">
//     <License AccessKey="ABCD-1234" LicenseKey="..." Product="12" ProductName="PrintPro"
//              Category="1" VersionFirst="8.0" VersionLast="8.0" Edition="Standard"
//              ParentAccessKey="PARENT-1" ParentName="Imaging Suite" Restriction="PROC_ID:3"
//              Storage="Registry" ExpirationDate="2030-12-31">
//       <Platform Id="1" Name="Win32" Features="1 2 3" HardwareIds="02FC00000001" />
//     </License>
//   </LicenseConfiguration>
//
// Category is an AccuCategory number, Storage an AccuLicenseStorage name; Restriction (optional)
// is an EnvParamRestriction, and PROC_ID binds the licence to registered computers. Dashes in
// access keys are dropped. Each Platform gives a feature set and the computers it is registered on.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace DrariVan.Lic
{
    public static class LicenseConfigParser
    {
        public static LicenseDictionary ParseLicenseConfiguration(string content, string version)
        {
            LicenseDictionary licenses = new LicenseDictionary();
            try
            {
                foreach (XElement element in XDocument.Parse(content).Root.Elements("License"))
                {
                    License license = new License
                    {
                        AccessKey = ((string)element.Attribute("AccessKey") ?? "").Replace("-", ""),
                        LicenseKey = (string)element.Attribute("LicenseKey"),
                        Product = short.Parse((string)element.Attribute("Product")),
                        ProductName = (string)element.Attribute("ProductName"),
                        Category = (int?)element.Attribute("Category") ?? 0,
                        VersionFirst = (string)element.Attribute("VersionFirst"),
                        VersionLast = (string)element.Attribute("VersionLast"),
                        Edition = (string)element.Attribute("Edition"),
                        ParentAccessKey = ((string)element.Attribute("ParentAccessKey") ?? "").Replace("-", ""),
                        ParentName = (string)element.Attribute("ParentName"),
                        StorageType = (AccuLicenseStorage)Enum.Parse(typeof(AccuLicenseStorage), (string)element.Attribute("Storage")),
                        ExpirationDate = DateTime.Parse((string)element.Attribute("ExpirationDate") ?? "9999-12-31", CultureInfo.InvariantCulture)
                    };
                    string restriction = (string)element.Attribute("Restriction");
                    if (!string.IsNullOrEmpty(restriction))
                    {
                        EnvParamRestriction parsed = EnvParamRestriction.Parse(restriction);
                        license.RestMand = "h";
                        license.MaximumRegistrations = parsed.nMaxAllowed;
                    }
                    foreach (XElement platform in element.Elements("Platform"))
                    {
                        short id = short.Parse((string)platform.Attribute("Id"));
                        string name = (string)platform.Attribute("Name");
                        string[] features = ((string)platform.Attribute("Features") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        string[] hardwareIds = ((string)platform.Attribute("HardwareIds") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        license.Features.Add(new FeatureSet(id, name, features.Select(int.Parse).ToArray()));
                        license.Hardware.Add(new Hardware(id, name, hardwareIds));
                    }
                    licenses.Add(license);
                }
            }
            catch (AccuClientException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AccuClientException("The License Configuration File is not valid.", e);
            }
            return licenses;
        }
    }
}
