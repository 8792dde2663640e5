/*
 * Installs a toolbox .vsix package, chosen by a product code on the command line, into each Visual
 * Studio instance that vswhere reports. Main finds the package's folder relative to the
 * executable, then has LaunchCommandLineVSWhere write vswhere's XML output to vs_versions.xml.
 * Main reads that file back, collects each installationPath text value and turns it into the path
 * of that instance's VSIXInstaller.exe. It records the root folder in a temp file, then runs the
 * installer once per instance and waits for each run to finish. Static fields carry the paths
 * between methods, so toolbox_path must be set before LaunchCommandLineVSWhere runs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Diagnostics;

namespace AddDrarivanToolbox
{
    class AddDrarivanToolbox
    {
        /// <summary>
        /// Package paths are relative to drarivan_path, and one (two for IX) is combined per run.
        /// </summary>
        static string BX_Path = "BarcodeXpress\\V12.0\\Components\\DotNet\\Toolbox\\BX-Toolbox.vsix";
        static string BX10_Path = "BarcodeXpress\\V10.0\\Components\\DotNet\\Toolbox\\BX10-Toolbox.vsix";
        static string FS_Path = "FormSuite\\V5.0\\Components\\DotNet\\Toolbox\\FS-Toolbox.vsix";
        static string IX_Path = "ImagXpress\\V13.0\\Components\\DotNet\\Toolbox\\IX-Toolbox.vsix";
        static string PX_Path = "PDFXpress\\V7.0\\Components\\DotNet\\Toolbox\\PX-Toolbox.vsix";
        static string SFX_Path = "ScanFix\\V8.0\\Components\\DotNet\\Toolbox\\SFX-Toolbox.vsix";
        static string IX_vsix3_Path = "ImagXpress\\V13.0\\Components\\DotNet\\Toolbox\\IX-Toolbox-3.0.vsix";

        static string drarivan_path;
        static string toolbox_path;
        /// <summary>
        /// vsix3_arg is set only for IX; when it stays empty, every instance takes the silent
        /// install branch in the final loop.
        /// </summary>
        static string vsix_arg = "";
        static string vsix3_arg = "";

        static void Main(string[] args)
        {
            // Only args[0] is read, and it must match a case exactly, with the same letter case.
            if (args.Length == 0)
            {
                Console.WriteLine("Command line argument not found.");
                return;
            }

            toolbox_path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // For an executable in C:\Root\Tools\Toolbox, drarivan_path becomes C:\Root\, because
            // GetFullPath resolves the two parent steps.
            drarivan_path = Path.GetFullPath(Path.Combine(toolbox_path, "..\\..\\"));
            switch (args[0])
            {
                case "BX":
                    vsix_arg = Path.Combine(drarivan_path, BX_Path);
                    break;
                case "BX10":
                    vsix_arg = Path.Combine(drarivan_path, BX10_Path);
                    break;
                case "FS":
                    vsix_arg = Path.Combine(drarivan_path, FS_Path);
                    break;
                case "IX":
                    vsix_arg = Path.Combine(drarivan_path, IX_Path);
                    vsix3_arg = Path.Combine(drarivan_path, IX_vsix3_Path);
                    break;
                case "PX":
                    vsix_arg = Path.Combine(drarivan_path, PX_Path);
                    break;
                case "SFX":
                    vsix_arg = Path.Combine(drarivan_path, SFX_Path);
                    break;
                default:
                    Console.WriteLine("Invalid argument.");
                    return;
            }

            // This must run before the read below, since it writes vs_versions.xml; if vswhere
            // cannot start, an existing file is read, or the read fails and nothing is installed.
            LaunchCommandLineVSWhere();

            List<string> xmlLines = new List<string>();
            string vs_versions_path = Path.Combine(toolbox_path, "vs_versions.xml");
            // Read XML for exhaustive VS Version installed.
            try
            {
                using (XmlTextReader reader = new XmlTextReader(vs_versions_path))
                {
                    // A null resolver keeps the reader from loading external resources such as a
                    // DTD.
                    reader.XmlResolver = null;
                    // The flag is set on a node named installationPath and checked on the next
                    // node read: a text node adds its value, and any other node (an empty element
                    // or whitespace) clears the flag without adding anything.
                    bool installationPath = false;
                    while (reader.Read())
                    {
                        if (installationPath)
                        {
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                xmlLines.Add(reader.Value);
                                installationPath = false;
                            }
                            else
                            {
                                installationPath = false;
                            }
                        }

                        if (reader.Name == "installationPath")
                        {
                            installationPath = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any read or parse failure ends up here, and no path collected before it is
                // installed into.
                Console.WriteLine(e is FileNotFoundException ? vs_versions_path + " not found." : vs_versions_path + " could not be read: " + e.Message);
                xmlLines.Clear();
            }
            // "C:\VS\" becomes "C:\VS\Common7\IDE\VSIXInstaller.exe", and "C:\VS" gets the missing
            // separator first, so both forms give the same path.
            for (int i = 0; i < xmlLines.Count; i++)
            {
                if (xmlLines[i].EndsWith("\\"))
                {
                    xmlLines[i] += "Common7\\IDE\\VSIXInstaller.exe";
                }
                else
                {
                    xmlLines[i] += "\\Common7\\IDE\\VSIXInstaller.exe";
                }
            }


            // write dir to temp

            var tempPath = Path.Combine(Path.GetTempPath(), "Drarivan");
            var txtFile = Path.Combine(tempPath, "drarivan_dir.txt");
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            // An existing file is not overwritten, so the path from the first run stays recorded.
            if (!File.Exists(txtFile))
            {
                using (StreamWriter sw = File.CreateText(txtFile))
                {
                    sw.WriteLine(drarivan_path);
                }
            }


            foreach (string line in xmlLines)
            {
                // For IX, an installation path containing "2019" gets the 3.0 package without /q;
                // every other case gets vsix_arg quietly.
                if (!string.IsNullOrEmpty(vsix3_arg) && line.Contains("2019"))
                {
                    LaunchCommandLineVSIXInstaller(line, vsix3_arg, false);
                }
                else
                {
                    LaunchCommandLineVSIXInstaller(line, vsix_arg, true);
                }
            }
        }

        static void LaunchCommandLineVSWhere()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                FileName = Path.Combine(toolbox_path, "vswhere.exe"),
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = "-legacy -format xml"
            };
            try
            {
                using (Process exeProcess = Process.Start(startInfo))
                {
                    // The output is read to the end before WaitForExit, so a full output pipe
                    // cannot leave both processes waiting on each other.
                    var output = exeProcess.StandardOutput.ReadToEnd();

                    exeProcess.WaitForExit();
                    // The whole output is written as a single entry, ending with one line break.
                    File.WriteAllLines(Path.Combine(toolbox_path, "vs_versions.xml"), new[] { output });
                }
            }
            catch
            {
                Console.WriteLine("Failed to start vswhere at {0}", Path.Combine(toolbox_path, "vswhere.exe"));
            }
        }

        static void LaunchCommandLineVSIXInstaller(string path, string _vsix_arg, bool runSilent)
        {
            string commandArgument = "";
            if (runSilent)
            {
                // The package path is quoted so that spaces in drarivan_path survive as a single
                // argument.
                commandArgument = "/q \"" + _vsix_arg + "\" /admin";
            }
            else
            {
                commandArgument = "\"" + _vsix_arg + "\" /admin";
            }
            var startInfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                FileName = path,
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = commandArgument
            };
            // Start failures are ignored and the exit code is not read, so Main moves on to the
            // next instance either way.
            try
            {
                using (Process exeProcess = Process.Start(startInfo))
                {
                    exeProcess.WaitForExit();
                };
            }
            catch
            { }
        }
    }
}
