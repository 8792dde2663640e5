/*
 * Runs the add program and then the remove program through Toolbox, and checks the two command
 * lines the remove run recorded. It also checks that a missing or unknown product argument prints
 * a message and records no call. The count of calls after the add run marks where the remove run's
 * calls begin.
 */
using Xunit;

namespace Drarivan.Tests
{
    /// <summary>
    /// The remove program reads the installation list that the add program left beside it.
    /// </summary>
    [Collection("Toolbox")]
    public class RemoveDrarivanToolboxTests
    {
        [Fact]
        public void IxIsRemovedByIdentifierWithThe30IdentifierFor2019()
        {
            var toolbox = new Toolbox();
            toolbox.Run("AddDrarivanToolbox.exe", "IX");
            // Calls() returns every recorded command line in order, so this count is the index of
            // the remove run's first call.
            int added = toolbox.Calls().Length;

            toolbox.Run("RemoveDrarivanToolbox.exe", "IX");

            string[] calls = toolbox.Calls();
            Assert.Equal(new[]
            {
                "/q /u:c6a9738c-eee2-40f5-a738-068d5bc94011 /admin",
                "/u:IX_Toolbox_3._0.c677bf98-d50f-454c-b3b1-4db456dcb3f0 /admin",
            }, new[] { calls[added], calls[added + 1] });
        }

        [Fact]
        public void MissingOrUnknownProductIsReportedAndNothingIsRemoved()
        {
            var toolbox = new Toolbox();
            toolbox.Run("AddDrarivanToolbox.exe", "FS");
            int added = toolbox.Calls().Length;

            // Trim drops the line ending that follows the printed message.
            Assert.Equal("Command line argument not found.", toolbox.Run("RemoveDrarivanToolbox.exe").Trim());
            Assert.Equal("Invalid argument.", toolbox.Run("RemoveDrarivanToolbox.exe", "XX").Trim());
            // The count is unchanged after both failed runs, so neither recorded a call.
            Assert.Equal(added, toolbox.Calls().Length);
        }
    }
}
