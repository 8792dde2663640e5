/*
 * Holds DrarivanLicense objects and loads them from license configuration files. One Open parses a
 * stream's text into licenses, converts each through the factory to its storage-specific type, and
 * can first copy the file into the Configurations folder beside the executable. The other Open
 * reads every *.lic file in that folder. Copying is refused with AccuResException when a
 * byte-identical file already exists there.
 */
namespace Drarivan.ULF.LicenseManager {
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using DrariVan;
using DrariVan.Lic;

public class DrarivanLicenseCollection : Collection<DrarivanLicense> {
    private const string CONFIG_FILE_FOLDER = "Configurations";
    private const string CONFIG_FILE_EXTENSION = "*.lic";
    /// <summary>
    /// Block size for FilesAreEqual, which reads each block as one Int64, so the buffer must hold
    /// at least 8 bytes.
    /// </summary>
    private const int BYTES_TO_READ = 8;

    public DrarivanLicenseCollection() {
    }
    public void AddRange(DrarivanLicenseCollection licenseCollection) {
        foreach (DrarivanLicense license in licenseCollection) {
            Add(license);
        }
    }
    /// <summary>
    /// Linear search by ordinal string equality that returns the first match's index, or -1 when no
    /// license matches.
    /// </summary>
    public int GetIndexOfAccessKey(string accessKey) {
        for (int i = 0; i < this.Count; i++) {
            if (this[i].AccessKey == accessKey) {
                return i;
            }
        }

        return -1;
    }
    public static DrarivanLicenseCollection Open(FileStream inputFileStream, string version, bool copyToLocal) {
        if (inputFileStream == null) {
            throw new ArgumentNullException("inputFileStream");
        }

        DrarivanLicenseCollection licenseCollection = new DrarivanLicenseCollection();

        // Disposing the reader at the end also closes inputFileStream. The whole text is read
        // before copying, and CopyToLocal seeks back to the start itself.
        using (StreamReader reader = new StreamReader(inputFileStream)) {
            string content = reader.ReadToEnd();
            LicenseDictionary licenses = LicenseConfigParser.ParseLicenseConfiguration(content, version);

            // Only AccuResException, such as the duplicate-file signal from CopyToLocal, reaches
            // the caller. Other copy failures are ignored and the licenses still load.
            if (copyToLocal) {
                try {
                    CopyToLocal(inputFileStream);
                }
                catch (AccuResException e) {
                    throw e;
                }
                catch (Exception) {
                    // don't bother the user because this is non-critical
                }
            }

            foreach (License license in licenses) {
                DrarivanLicense finalLicense = DrarivanLicenseFactory.CreateLicense(license);

                licenseCollection.Add(finalLicense);
            }
        }

        return licenseCollection;
    }
    public static DrarivanLicenseCollection Open(string version) {
        DrarivanLicenseCollection licenseCollection = new DrarivanLicenseCollection();
        DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), CONFIG_FILE_FOLDER));

        // Search the directory for any .LIC files, add them
        FileInfo[] fileInfoArray = dirInfo.GetFiles(CONFIG_FILE_EXTENSION);
        // Each file is parsed with version "1.0" and without copying, since the files already sit
        // in the folder.
        foreach (FileInfo fileInfo in fileInfoArray) {
            using (FileStream fileStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read)) {
                licenseCollection.AddRange(Open(fileStream, "1.0", false));
            }
        }

        return licenseCollection;
    }

    private static void CopyToLocal(FileStream inputFileStream) {
        DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), CONFIG_FILE_FOLDER));
        FileInfo[] fileInfos = dirInfo.GetFiles(CONFIG_FILE_EXTENSION);

        foreach (FileInfo fileInfo in fileInfos) {
            if (FilesAreEqual(inputFileStream, fileInfo)) {
                throw new AccuResException(-256);
            }
        }

        string newDuplicateName = string.Format(
            "{0}_{1}{2}",
            Path.GetFileNameWithoutExtension(inputFileStream.Name),
            DateTime.Now.ToFileTimeUtc(),
            Path.GetExtension(inputFileStream.Name));

        using (FileStream newFileStream = File.Create(Path.Combine(dirInfo.FullName, newDuplicateName))) {
            int nextByte;
            // Rewinds because the caller has already read the stream to its end. The copy then
            // moves one byte at a time until ReadByte returns -1.
            if (inputFileStream.CanSeek) {
                inputFileStream.Seek(0, SeekOrigin.Begin);
            }
            do {
                nextByte = inputFileStream.ReadByte();
                if (nextByte != -1) {
                    newFileStream.WriteByte((byte)nextByte);
                }
            } while (nextByte != -1);
        }
    }

    private static bool FilesAreEqual(FileStream first, FileInfo second) {
        // Files of different lengths are unequal without any reading. Equal lengths are compared
        // in 8-byte blocks; for example, a 20-byte file takes ceil(20/8) = 3 iterations.
        if (first.Length != second.Length) {
            return false;
        }

        if (first.CanSeek) {
            first.Seek(0, SeekOrigin.Begin);
        }

		int iterations = (int)Math.Ceiling((double)first.Length / BYTES_TO_READ);

		using (FileStream secondStream = second.OpenRead()) {
		    byte[] one = new byte[BYTES_TO_READ];
		    byte[] two = new byte[BYTES_TO_READ];

		    for (int i = 0; i < iterations; i++) {
		        first.Read(one, 0, BYTES_TO_READ);
		        secondStream.Read(two, 0, BYTES_TO_READ);
		        if (BitConverter.ToInt64(one, 0) != BitConverter.ToInt64(two, 0)) {
		            return false;
		        }
		    }
		}

        return true;
    }
}
}
