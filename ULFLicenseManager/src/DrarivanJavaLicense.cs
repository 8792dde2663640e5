/*
 * Writes a Java source file holding the license key into an installed product's sample tree, for
 * licenses whose storage type is Java. Install checks the required fields and reads the product
 * root directory and product type from the registry for VersionLast. It then builds the target
 * path from the root, a type subfolder and a fixed relative path, and writes the formatted class
 * text there. The nested type maps registry type names to subfolder names.
 */
namespace Drarivan.ULF.LicenseManager {
using System;
using System.IO;
using DrariVan;
using DrariVan.Lic;

public class DrarivanJavaLicense : DrarivanLicense {
    /// <summary>
    /// Relative to the type subfolder and appended by plain concatenation, so no separator is
    /// inserted between the parts.
    /// </summary>
    private static readonly string ImGearProJavaLicenseFilePath = @"Java\Samples\drarivan\Samples\Shared\License.java";
    /// <summary>
    /// This is a string.Format template: doubled braces produce literal braces in the output, and
    /// {0} receives LicenseKey.
    /// </summary>
    private static readonly string ImGearProJavaLicenseFileContent = "package drarivan.Samples.Shared;\r\n\r\npublic class License extends Object\r\n{{\r\n\tpublic final static String Key = \"{0}\";\r\n}}\r\n";

    public DrarivanJavaLicense() {
    }

    public DrarivanJavaLicense(licensing.drarivan.com.ProductLicense that) : base(that) {
    }

    public DrarivanJavaLicense(License that) : base(that) {
    }

    public override bool Install() {
        string licenseFilePath = "";

        // Throws AccuClientException before any registry or file access when a required field is
        // missing.
        CheckInstallFields();

        string rootDirectory = "";

        try {
            rootDirectory = LicenseRegistryManager.GetImageGearRootDirectory(this.VersionLast);
        }
        catch (AccuResException e) {
            throw new AccuClientException("Couldn't access a license key in the registry", e);
        }

        // With no root directory nothing is written, yet the state still becomes Installed and
        // true is returned.
        if (!string.IsNullOrEmpty(rootDirectory)) {
            licenseFilePath = rootDirectory;

            string imageGearType = "";

            try {
                imageGearType = LicenseRegistryManager.GetImageGearType(this.VersionLast);
            }
            catch (AccuResException e) {
                throw new AccuClientException("Couldn't access a license key in the registry", e);
            }

            if (!string.IsNullOrEmpty(imageGearType)) {


                // The registry text is matched to a type by its name; an unmatched type adds no
                // subfolder, so the Java path goes straight after the root. For example, root
                // C:\Root\ with type PRO gives
                // C:\Root\Professional\Java\Samples\drarivan\Samples\Shared\License.java, which is
                // correct only because the root ends with a backslash.
                if (imageGearType.Equals(ImageGearType.PRO.ToString())) {
                    licenseFilePath += ImageGearType.PRO.GetPath();
                }
                else if (imageGearType.Equals(ImageGearType.MD.ToString())) {
                    licenseFilePath += ImageGearType.MD.GetPath();
                }
                else if (imageGearType.Equals(ImageGearType.ENT.ToString())) {
                    licenseFilePath += ImageGearType.ENT.GetPath();
                }

                licenseFilePath += ImGearProJavaLicenseFilePath;

                try {
                    // Passing false overwrites: an existing file at the path is replaced, not
                    // appended to. Any failure while opening, formatting or writing is rewrapped
                    // as AccuClientException.
                    StreamWriter writer = new StreamWriter(licenseFilePath, false);
                    string template = ImGearProJavaLicenseFileContent;
                    string formattedString = string.Format(template, this.LicenseKey);
                    writer.Write(formattedString);
                    writer.Close();

                }
                catch (Exception e) {
                    throw new AccuClientException("Couldn't write a license key to the file", e);
                }


            }
        }

        this.State = LicenseState.Installed;
        return true;
    }

    /// <summary>
    /// A fixed set of three instances built through a private constructor. ToString returns the
    /// name compared against the registry value, and GetPath returns the subfolder with its
    /// trailing backslash.
    /// </summary>
    public sealed class ImageGearType {
        public static readonly ImageGearType PRO = new ImageGearType(1, "PRO", "Professional\\");
        public static readonly ImageGearType MD = new ImageGearType(2, "MD", "MD\\");
        public static readonly ImageGearType ENT = new ImageGearType(3, "ENT", "Enterprise\\");

        private readonly string name;
        private readonly int value;
        private readonly string path;

        private ImageGearType(int value, string name, string path) {
            this.name = name;
            this.value = value;
            this.path = path;
        }

        public override string ToString() {
            return name;
        }

        public string GetPath() {
            return path;
        }
    };
}
}
