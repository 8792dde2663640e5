/*
 * Uninstalls one Visual Studio extension from every installation listed in vs_versions.xml, with
 * the extension chosen by a code passed as the first argument. Main maps that code to one or two
 * VSIXInstaller /u: switches and keeps them in static fields. It then reads installation
 * directories from the XML file beside the executable and turns each into a path to that
 * installation's VSIXInstaller.exe. LaunchCommandLineVSIXInstaller runs one installer and waits
 * for it to finish, so the uninstalls run one after another.
 */
namespace RemoveDrarivanToolbox
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;
    using System.Reflection;

    internal class RemoveDrarivanToolbox
    {
        private static string vsix_arg;
        /// <summary>
        /// Only the IX case sets this; while it stays empty, every installation gets vsix_arg.
        /// </summary>
        private static string vsix3_arg = "";
        private static string toolbox_path;

        private static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Command line argument not found.");
                return;
            }

            // vs_versions.xml is found in the executable's own folder, not the working directory.
            toolbox_path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            // Matching is case-sensitive, and an unknown code exits before any file is read.
            switch (args[0])
            {
                case "BX":
                    vsix_arg = "/u:\"867d9c95-2c9b-4504-ab68-eb3441d79e9c\"";
                    break;
                case "BX10":
                    vsix_arg = "/u:\"98016b68-9a1f-414c-a3d4-35d060501765\"";
                    break;
                case "FS":
                    vsix_arg = "/u:\"629bfc45-c6f4-44ff-8b1c-f014861f71aa\"";
                    break;
                case "IX":
                    vsix_arg = "/u:\"c6a9738c-eee2-40f5-a738-068d5bc94011\"";
                    vsix3_arg = "/u:\"IX_Toolbox_3._0.c677bf98-d50f-454c-b3b1-4db456dcb3f0\"";
                    break;
                case "PX":
                    vsix_arg = "/u:\"c717afd3-9123-41f3-a79a-cbe2e9a84f07\"";
                    break;
                case "SFX":
                    vsix_arg = "/u:\"bd03e187-7997-49da-9e43-7041e327ca61\"";
                    break;
                default:
                    Console.WriteLine("Invalid argument.");
                    return;
            }

            List<string> file_path_list = new List<string>();
            string vs_versions_path = Path.Combine(toolbox_path, "vs_versions.xml");

            try
            {
                using (XmlTextReader reader = new XmlTextReader(vs_versions_path))
                {
                    reader.XmlResolver = null;
                    // Set when the reader reaches a node named installationPath. The next node is
                    // kept as a path only if it is text; any other node clears the flag, so an
                    // empty element adds nothing.
                    bool installationPath = false;

                    while (reader.Read())
                    {
                        if (installationPath)
                        {
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                file_path_list.Add(reader.Value);
                                installationPath = false;
                            }
                            else
                                installationPath = false;
                        }

                        // This runs after the flag check, so a flag set here applies to the
                        // following node.
                        if (reader.Name == "installationPath")
                            installationPath = true;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e is FileNotFoundException ? vs_versions_path + " not found." : vs_versions_path + " could not be read: " + e.Message);
                // Paths read before a failure are discarded, so a partly read file launches
                // nothing.
                file_path_list.Clear();
            }

            for (int i = 0; i < file_path_list.Count; i++)
            {
                // Both "C:\VS\" and "C:\VS" become "C:\VS\Common7\IDE\VSIXInstaller.exe".
                if (file_path_list[i].EndsWith(@"\"))
                    file_path_list[i] = file_path_list[i] + @"Common7\IDE\VSIXInstaller.exe";
                else
                    file_path_list[i] = file_path_list[i] + @"\Common7\IDE\VSIXInstaller.exe";
            }

            foreach (string file_path in file_path_list)
            {
                // The second identifier is used only when it exists and the path contains "2019".
                // That call omits /q; every other installation gets vsix_arg with /q.
                if ((!String.IsNullOrEmpty(vsix3_arg)) && (file_path.Contains("2019")))
                {
                    LaunchCommandLineVSIXInstaller(file_path, vsix3_arg, false);
                }
                else
                {
                    LaunchCommandLineVSIXInstaller(file_path, vsix_arg, true);
                }
            }
        }

        /// <summary>
        /// The argument already carries its own quotes, so /u:"X" with runSilent true becomes /q
        /// "/u:"X"" /admin.
        /// </summary>
        static private void LaunchCommandLineVSIXInstaller(string path, string _vsix_arg, bool runSilent)
        {
            string argsCmd = "";

            if (runSilent == true)
            {
                argsCmd = "/q \"" + _vsix_arg + "\" /admin";
            }
            else
            {
                argsCmd = "\"" + _vsix_arg + "\" /admin";
            }

            var processStartInfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                FileName = path,
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = argsCmd,
            };

            try
            {
                // Waiting here keeps the installers from overlapping. Any exception, such as one
                // from a missing VSIXInstaller.exe, is ignored, and the loop goes on to the next
                // installation.
                using (Process process = Process.Start(processStartInfo))
                {
                    process.WaitForExit();
                }
            }
            catch
            {
            }
        }
    }
}
