using System;
using System.Diagnostics;
using System.IO;

namespace Drarivan.Tests
{
    /// <summary>
    /// Runs a toolbox program from the build's bin/Tools/Toolbox folder under Mono, against its own
    /// temp folder and a stand-in Visual Studio root holding the installations 2017 and 2019.
    /// </summary>
    internal sealed class Toolbox
    {
        public static readonly string Folder = Path.Combine(RepoRoot(), "bin", "Tools", "Toolbox");
        public readonly string Temp, VsRoot, Log;

        public Toolbox()
        {
            string dir = Path.Combine(Path.GetTempPath(), "toolbox-" + Guid.NewGuid().ToString("N"));
            Temp = Path.Combine(dir, "tmp");
            VsRoot = Path.Combine(dir, "vs");
            Log = Path.Combine(VsRoot, "VSIXInstaller.log");
            Directory.CreateDirectory(Temp);
            foreach (string edition in new[] { "2017", "2019" })
            {
                string ide = Path.Combine(VsRoot, edition, "Common7", "IDE");
                Directory.CreateDirectory(ide);
                File.Copy(Path.Combine(Folder, "VSIXInstaller.exe"), Path.Combine(ide, "VSIXInstaller.exe"));
            }
        }

        public static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Drarivan.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Runs the program and returns what it printed.</summary>
        public string Run(string program, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, program) + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["TMPDIR"] = Temp;
            info.EnvironmentVariables["DRARIVAN_VS_ROOT"] = VsRoot;
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>The installer calls, one line each, in the order they were made.</summary>
        public string[] Calls()
        {
            return File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
        }
    }
}
