// Stand-in for the licensing client library: the licence record that a licence configuration file
// or the licensing web service describes, with its per-platform hardware bindings and feature sets.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DrariVan.Lic
{
    /// <summary>Where an installed licence key is kept.</summary>
    public enum AccuLicenseStorage
    {
        Registry,
        File,
        Java
    }

    public enum AccuCategory
    {
        Development = 1,
        Deployment = 2,
        Evaluation = 3
    }

    public static class AccuCategoryName
    {
        /// <summary>The group heading of a category, such as "Evaluation Licenses".</summary>
        public static string GetName(AccuCategory category)
        {
            return category + " Licenses";
        }
    }

    /// <summary>One component licence.</summary>
    public class License
    {
        public License()
        {
            Hardware = new HardwareCollection();
            Features = new FeatureCollection();
            RestMand = "";
        }

        /// <summary>Copies every field, and the hardware and feature entries into new collections.</summary>
        public License(License that) : this()
        {
            AccessKey = that.AccessKey;
            LicenseKey = that.LicenseKey;
            ExpirationDate = that.ExpirationDate;
            Product = that.Product;
            ProductName = that.ProductName;
            Category = that.Category;
            VersionFirst = that.VersionFirst;
            VersionLast = that.VersionLast;
            Edition = that.Edition;
            ParentAccessKey = that.ParentAccessKey;
            ParentName = that.ParentName;
            RestMand = that.RestMand;
            MaximumRegistrations = that.MaximumRegistrations;
            StorageType = that.StorageType;
            foreach (Hardware hardware in that.Hardware.Platforms)
            {
                Hardware.Add(hardware);
            }
            foreach (FeatureSet featureSet in that.Features.FeatureSets)
            {
                Features.Add(featureSet);
            }
        }

        public string AccessKey { get; set; }
        public string LicenseKey { get; set; }
        public DateTime ExpirationDate { get; set; }
        public short Product { get; set; }
        public string ProductName { get; set; }
        public int Category { get; set; }
        public string VersionFirst { get; set; }
        public string VersionLast { get; set; }
        public string Edition { get; set; }
        public string ParentAccessKey { get; set; }
        public string ParentName { get; set; }

        /// <summary>Restriction flags; "h" binds the licence to registered machines.</summary>
        public string RestMand { get; set; }
        public int MaximumRegistrations { get; set; }
        public AccuLicenseStorage StorageType { get; set; }
        public HardwareCollection Hardware { get; private set; }
        public FeatureCollection Features { get; private set; }

        public bool HasHardware
        {
            get { return RestMand != null && RestMand.Contains("h"); }
        }
    }

    /// <summary>The machines a licence is registered on for one platform.</summary>
    public class Hardware
    {
        public Hardware(short platformId, string platformName, string[] hardwareIds)
        {
            PlatformId = platformId;
            PlatformName = platformName;
            HardwareIds = hardwareIds ?? new string[0];
        }

        public short PlatformId { get; private set; }
        public string PlatformName { get; private set; }
        public string[] HardwareIds { get; private set; }
    }

    /// <summary>Hardware entries by platform, in the order they were added.</summary>
    public class HardwareCollection
    {
        private readonly List<Hardware> items = new List<Hardware>();

        public IEnumerable<Hardware> Platforms
        {
            get { return items; }
        }

        public IEnumerable<Hardware> Values
        {
            get { return items; }
        }

        /// <summary>Adds the entry, replacing one for the same platform.</summary>
        public void Add(Hardware hardware)
        {
            items.RemoveAll(h => h.PlatformId == hardware.PlatformId);
            items.Add(hardware);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool ContainsHardware(string hardwareId)
        {
            return items.Any(h => h.HardwareIds.Contains(hardwareId));
        }
    }

    /// <summary>The feature ids a licence enables on one platform.</summary>
    public class FeatureSet
    {
        private readonly int[] features;

        public FeatureSet(short platform, string platformName, int[] features)
        {
            Platform = platform;
            this.features = (features ?? new int[0]).Distinct().OrderBy(f => f).ToArray();
        }

        public short Platform { get; private set; }

        /// <summary>0 when both sets hold the same feature ids, else the order of the first difference.</summary>
        public int CompareTo(FeatureSet other)
        {
            for (int i = 0; i < features.Length && i < other.features.Length; i++)
            {
                if (features[i] != other.features[i])
                {
                    return features[i].CompareTo(other.features[i]);
                }
            }
            return features.Length.CompareTo(other.features.Length);
        }
    }

    /// <summary>Feature sets by platform, in the order they were added.</summary>
    public class FeatureCollection
    {
        private readonly List<FeatureSet> items = new List<FeatureSet>();

        public IEnumerable<FeatureSet> FeatureSets
        {
            get { return items; }
        }

        /// <summary>The platform added first, or -1 when there is none.</summary>
        public short FirstPlatform
        {
            get { return items.Count > 0 ? items[0].Platform : (short)-1; }
        }

        /// <summary>Throws KeyNotFoundException for a platform without a feature set.</summary>
        public FeatureSet this[short platform]
        {
            get
            {
                FeatureSet featureSet = items.Find(f => f.Platform == platform);
                if (featureSet == null)
                {
                    throw new KeyNotFoundException("No feature set for platform " + platform);
                }
                return featureSet;
            }
        }

        public void Add(FeatureSet featureSet)
        {
            items.RemoveAll(f => f.Platform == featureSet.Platform);
            items.Add(featureSet);
        }

        public void Clear()
        {
            items.Clear();
        }
    }

    /// <summary>Metadata carried in a licence key.</summary>
    public class MetadataDictionary
    {
    }

    /// <summary>The licences of a configuration file by access key, in file order.</summary>
    public class LicenseDictionary : KeyedCollection<string, License>
    {
        protected override string GetKeyForItem(License item)
        {
            return item.AccessKey;
        }
    }
}
