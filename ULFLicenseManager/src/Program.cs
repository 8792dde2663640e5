/*
 * Runs the license manager either as a windowed application or, in silent mode, as a console step
 * that installs licenses from a configuration file, and turns the outcome into a process exit
 * code. Main parses the arguments once into CommandLineParameters, lets CheckHelp print usage and
 * stop, and otherwise picks silent or windowed mode. InstallLicensesSilently checks -cfg, builds
 * an optional access-key filter from -installOnly, then opens the license collection from the file
 * and tries to install each selected license. Each error path in silent mode writes to standard
 * error and yields ExitCodes.Error.
 */
using Drarivan.ULF.LicenseManager.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Drarivan.ULF.LicenseManager.Utilities.CommandLineParameters parms = new Utilities.CommandLineParameters();
            int code = 0;

            try
            {
                // A parsing exception reaches the catch below and yields Error.
                parms = new CommandLineParameters(args);

                // When help was requested, usage is printed and code stays 0, so neither mode
                // runs.
                if (!CheckHelp(parms))
                {
                    // IsSet needs a value that parses as a boolean: a bare -silent is stored as
                    // "true" and selects this path, while -silent=no fails to parse and falls
                    // through to the window.
                    if (parms.IsSet("silent"))
                    {
                        code = InstallLicensesSilently(parms);
                    }
                    else
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        // Blocks until the main form closes.
                        Application.Run(new MainForm());

                        // The windowed path reports whatever Environment.ExitCode holds once the
                        // form has closed.
                        code = Environment.ExitCode;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception that escapes, from parsing or from the form, maps to exit code 2.
                code = (int)ExitCodes.Error;
            }

            return code;
        }

        /// <summary>
        /// Installs the specified licenses silently from the supplied configuration fil in the command line 
        /// arguments without displaying the license manager.
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        private static int InstallLicensesSilently(CommandLineParameters parms)
        {
            string configFile = "";
            bool useInstallOnly = false;

            List<string> installOnly = null;

            try
            {
                // Names are matched case-insensitively, so -CFG=path also works.
                if (parms.Contains("cfg"))
                {
                    configFile = parms["cfg"];
                }
                else
                {
                    Console.Error.WriteLine("The -cgf (Config File) argument must be defined when the -silent argument is used.");
                    return (int)ExitCodes.Error;
                }

                if (parms.Contains("installOnly"))
                {
                    string installOnlyValue = parms["installOnly"];
                    // For example -installOnly=AB-12,CD-3 becomes the entries "AB12" and "CD3"
                    // after the trim and hyphen removal below; an empty value still gives one
                    // empty entry, so filtering stays on.
                    installOnly = new List<string>(installOnlyValue.Split(','));

                    if (installOnly != null && installOnly.Count > 0)
                    {
                        useInstallOnly = true;

                        for (int i = 0; i < installOnly.Count; i++)
                        {
                            installOnly[i] = installOnly[i].Trim();
                            installOnly[i] = installOnly[i].Replace("-", "");
                        }
                    }
                }

                // A path that does not exist, including the "true" stored for a bare -cfg, returns
                // Error here before any file is opened.
                if (!File.Exists(configFile))
                {
                    Console.Error.WriteLine("The file name, '{0}' ,specified in the config file argument (-cfg) does not exist.", configFile);
                    return (int)ExitCodes.Error;
                }

                using (FileStream stream = new FileStream(configFile, FileMode.Open, FileAccess.Read))
                {
                    DrarivanLicenseCollection collection = DrarivanLicenseCollection.Open(stream, "1.0", false);

                    foreach (DrarivanLicense lic in collection)
                    {
                        // Without a filter every license is tried; with one, List.Contains
                        // compares the hyphen-free entries to lic.AccessKey by exact,
                        // case-sensitive equality.
                        if (!useInstallOnly || installOnly.Contains(lic.AccessKey))
                        {
                            // The return value of TryInstall is not read, so the exit code
                            // reflects only whether an exception escaped.
                            lic.TryInstall();
                        }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                // Reached when opening or reading raises FileNotFoundException, for example if the
                // file vanishes after the existence check.
                Console.Error.WriteLine("Unable to open the config file: {0}.", configFile);
                return (int)ExitCodes.Error;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("An error occurred while installing the licenses: {0}", ex.Message);
                return (int)ExitCodes.Error;
            }

            return (int)ExitCodes.Success;
        }

        /// <summary>
        /// Determines if the help flag was specified in the command line arguments and displays the help.
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        private static bool CheckHelp(CommandLineParameters parms)
        {
            // Only presence is checked, so -help=false also prints usage; Main then returns 0
            // without running either mode.
            if (parms.Contains("help"))
            {
                StringBuilder usage = new StringBuilder();
                usage.AppendLine("Usage: ULFLicenseManager [options]");
                usage.AppendLine("");
                usage.AppendLine("  -silent");
                usage.AppendLine("    Activates the license manager in silent mode, where its sole purpose ");
                usage.AppendLine("      is to install licenses contained in the configuration file specified ");
                usage.AppendLine("      by the -cfg parameter.");
                usage.AppendLine("");
                usage.AppendLine("  -cfg=PATH");
                usage.AppendLine("    Where PATH value is a relative or absolute path for the license ");
                usage.AppendLine("      configuration file that contains the evaluation licenses to install.");
                usage.AppendLine("      NOTE: No licenses included in the file should require device registration ");
                usage.AppendLine("      as no attempt to register them is made.");
                usage.AppendLine("");
                usage.AppendLine("  [-installOnly=AccessKey1,AccessKey2,...AccessKeyN]");
                usage.AppendLine("    OPTIONAL. Where AccessKey1...AccessKeyN are any access keys in the -cfg file ");
                usage.AppendLine("      that should explicitly be installed. The default behavior is to install all ");
                usage.AppendLine("      licenses in the -cfg file. This option overrides that behavior and only ");
                usage.AppendLine("      installs those licenses with access keys that match the values in this list.");
                usage.AppendLine("");
                Console.WriteLine(usage.ToString());

                return true;
            }

            return false;
        }
    }
}
