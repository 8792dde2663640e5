using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Drarivan.ULF.LicenseManager;

namespace Drarivan.Tests
{
    /// <summary>
    /// The licence manager's program folder (the test's own build folder), with Configurations and
    /// a registry of each instance's own. Start runs the program under Mono; Run starts its window
    /// in an AppDomain of its own, with the program as entry assembly and its config file, and
    /// runs a script on the window. Mono keeps the first entry assembly of the process, so every
    /// instance shares the one program folder.
    /// </summary>
    internal sealed class LicenseManager
    {
        public static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
        public readonly string Registry = Path.Combine(Path.GetTempPath(), "lm-registry", Guid.NewGuid().ToString("N"));
        private static readonly string Config = File.ReadAllText(Program + ".config");

        public static readonly string Log = Path.Combine(Dir, "DrarivanLicenseManagerExceptions.log");

        public LicenseManager(params string[] configurationFiles)
        {
            File.WriteAllText(Program + ".config", Config);
            File.Delete(Log);
            string configurations = Path.Combine(Dir, "Configurations");
            if (Directory.Exists(configurations))
                Directory.Delete(configurations, true);
            Directory.CreateDirectory(configurations);
            for (int i = 0; i < configurationFiles.Length; i++)
                File.WriteAllText(Path.Combine(configurations, "site" + i + ".lic"), configurationFiles[i]);
        }

        public static string Program
        {
            get { return Path.Combine(Dir, "ULFLicenseManager.exe"); }
        }

        /// <summary>Points the program's web-service setting at the port on this computer.</summary>
        public void UseServer(int port)
        {
            File.WriteAllText(Program + ".config", File.ReadAllText(Program + ".config").Replace("127.0.0.1:8731", "127.0.0.1:" + port));
        }

        /// <summary>A License Configuration File with the given License elements.</summary>
        public static string Lic(params string[] licenses)
        {
            return "<LicenseConfiguration version=\"1.0\">" + string.Concat(licenses) + "</LicenseConfiguration>";
        }

        public static string License(string accessKey, int product, string name, string edition = "Standard", int category = 1, string parent = "Imaging Suite", string extra = "")
        {
            return string.Format("<License AccessKey=\"{0}\" LicenseKey=\"KEY-{0}\" Product=\"{1}\" ProductName=\"{2}\" Category=\"{3}\" VersionFirst=\"8.0\" VersionLast=\"8.0\" Edition=\"{4}\" ParentAccessKey=\"{5}\" ParentName=\"{5}\" Storage=\"Registry\" {6}><Platform Id=\"1\" Name=\"Win32\" Features=\"{7}\" /></License>",
                accessKey, product, name, category, edition, parent, extra, edition.Length);
        }

        /// <summary>Runs the program under Mono; returns its exit code, output and error output.</summary>
        public Tuple<int, string, string> Start(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Program + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry;
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd(), error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return Tuple.Create(process.ExitCode, output, error);
            }
        }

        /// <summary>Runs the program's window with the script; returns the exit code.</summary>
        public int Run(Action<MainForm> script)
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
            AppDomain domain = AppDomain.CreateDomain("lm", null, new AppDomainSetup { ApplicationBase = Dir, ConfigurationFile = Program + ".config" });
            try
            {
                var driver = (Driver)domain.CreateInstanceFromAndUnwrap(new Uri(typeof(Driver).Assembly.CodeBase).LocalPath, typeof(Driver).FullName);
                return driver.Run(Program, script);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>The licence key installed for the product and version 8.0, read through the registry.</summary>
        public string InstalledKey(short product)
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
            AppDomain domain = AppDomain.CreateDomain("registry", null, new AppDomainSetup { ApplicationBase = Dir });
            try
            {
                var driver = (Driver)domain.CreateInstanceFromAndUnwrap(new Uri(typeof(Driver).Assembly.CodeBase).LocalPath, typeof(Driver).FullName);
                return driver.InstalledKey(product);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Works inside the program's AppDomain: each expected form has its own timer on the
        /// window's thread (a timer does not tick again while its own handler runs), which runs the
        /// action once such a form is shown, also while another form is modal.
        /// </summary>
        private sealed class Driver : MarshalByRefObject
        {
            private static Exception failure;

            public int Run(string program, Action<MainForm> script)
            {
                Expect(typeof(MainForm), form => script((MainForm)form));
                var watchdog = new Timer { Interval = 60000 };
                watchdog.Tick += delegate
                {
                    failure = failure ?? new TimeoutException("The script did not finish in time.");
                    Application.Exit();
                };
                watchdog.Start();
                int code = AppDomain.CurrentDomain.ExecuteAssembly(program);
                if (failure != null)
                    throw new Exception(failure.ToString());
                return code;
            }

            /// <summary>The action runs on the first form of the type that opens after this call.</summary>
            public static void Expect(Type type, Action<Form> action)
            {
                Form[] before = Application.OpenForms.Cast<Form>().ToArray();
                var timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => type.IsInstanceOfType(f) && f.Visible && !before.Contains(f));
                    if (form == null)
                        return;
                    timer.Dispose();
                    try
                    {
                        action(form);
                    }
                    catch (Exception e)
                    {
                        failure = failure ?? e;
                        Application.Exit();
                    }
                };
                timer.Start();
            }

            public string InstalledKey(short product)
            {
                return DrariVan.Lic.LicenseRegistryManager.GetLicenseKey(product, "8.0");
            }
        }

        /// <summary>Runs the action on the next form of type T that opens.</summary>
        public static void When<T>(Action<T> action) where T : Form
        {
            Driver.Expect(typeof(T), form => action((T)form));
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        public static void ClickLink(Form form, string link)
        {
            LinkLabel label = Find<LinkLabel>(form, link);
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
        }

        /// <summary>Calls the control's protected mouse handler (OnMouseDown, OnMouseMove) at the point.</summary>
        public static void Mouse(Control control, string handler, int x, int y)
        {
            control.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>The download folder that Run's scripts find beside the program, made anew.</summary>
        public static string Downloads(string content)
        {
            if (Directory.Exists(Path.Combine(Dir, "Downloads")))
                Directory.Delete(Path.Combine(Dir, "Downloads"), true);
            Directory.CreateDirectory(Path.Combine(Dir, "Downloads"));
            File.WriteAllText(Path.Combine(Dir, "Downloads", "site.lic"), content);
            return content;
        }
    }
}
