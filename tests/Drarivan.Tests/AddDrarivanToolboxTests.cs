/*
 * Runs AddDrarivanToolbox.exe through a Toolbox helper and checks two results: the installer
 * command lines that Toolbox.Calls records, and the suite folder written to
 * Drarivan/drarivan_dir.txt under the helper's Temp folder.
 */
using System.IO;
using Xunit;

namespace Drarivan.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel.
    /// </summary>
    [Collection("Toolbox")]
    public class AddDrarivanToolboxTests
    {
        /// <summary>
        /// Two folders above Toolbox.Folder, with a trailing slash, because expected command lines
        /// append product paths straight onto it.
        /// </summary>
        static readonly string SuiteRoot = Path.GetFullPath(Path.Combine(Toolbox.Folder, "..", "..")) + "/";

        [Fact]
        public void IxGetsThe30PackageWithoutQuietFor2019AndRecordsTheSuiteFolder()
        {
            var toolbox = new Toolbox();

            toolbox.Run("AddDrarivanToolbox.exe", "IX");

            // IX expects two calls: the first quiet (/q), the second without /q for the 3.0
            // package.
            Assert.Equal(new[]
            {
                "/q " + SuiteRoot + @"ImagXpress\V13.0\Components\DotNet\Toolbox\IX-Toolbox.vsix /admin",
                SuiteRoot + @"ImagXpress\V13.0\Components\DotNet\Toolbox\IX-Toolbox-3.0.vsix /admin",
            }, toolbox.Calls());
            Assert.Equal(SuiteRoot, File.ReadAllText(Path.Combine(toolbox.Temp, "Drarivan", "drarivan_dir.txt")).Trim());
        }

        [Fact]
        public void OtherProductsGetTheirPackageQuietlyEverywhereAndKeepAnEarlierSuiteFolder()
        {
            var toolbox = new Toolbox();
            Directory.CreateDirectory(Path.Combine(toolbox.Temp, "Drarivan"));
            File.WriteAllText(Path.Combine(toolbox.Temp, "Drarivan", "drarivan_dir.txt"), "earlier");

            toolbox.Run("AddDrarivanToolbox.exe", "FS");

            string call = "/q " + SuiteRoot + @"FormSuite\V5.0\Components\DotNet\Toolbox\FS-Toolbox.vsix /admin";
            Assert.Equal(new[] { call, call }, toolbox.Calls());
            Assert.Equal("earlier", File.ReadAllText(Path.Combine(toolbox.Temp, "Drarivan", "drarivan_dir.txt")));
        }

        [Fact]
        public void MissingOrUnknownProductIsReportedAndNothingIsInstalled()
        {
            var toolbox = new Toolbox();

            Assert.Equal("Command line argument not found.", toolbox.Run("AddDrarivanToolbox.exe").Trim());
            Assert.Equal("Invalid argument.", toolbox.Run("AddDrarivanToolbox.exe", "XX").Trim());
            // Checked after both runs, so neither run invoked the installer.
            Assert.Empty(toolbox.Calls());
        }
    }
}
