/*
 * Starts LicenseServer.exe under mono on a free loopback port and adds each line the server prints
 * to Calls. Dispose kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Drarivan.Tests
{
    /// <summary>The licence server stand-in, started on a free port; Calls are the lines it printed per call.</summary>
    internal sealed class LicenseServer : IDisposable
    {
        /// <summary>
        /// Binding port 0 lets the operating system pick a free port; FreePort reads it and
        /// releases it at once.
        /// </summary>
        public readonly int Port = FreePort();
        public readonly List<string> Calls = new List<string>();
        private readonly Process process;

        public LicenseServer()
        {
            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(LicenseServer).Assembly.CodeBase).LocalPath), "LicenseServer.exe");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port) { UseShellExecute = false, RedirectStandardOutput = true });
            // The handler runs on another thread, hence the lock; a null Data marks the end of
            // output and is skipped.
            process.OutputDataReceived += (sender, e) => { lock (Calls) if (e.Data != null) Calls.Add(e.Data); };
            process.BeginOutputReadLine();
            // Waits up to ten seconds for the server's listening line, then clears it so Calls
            // holds only per-call lines.
            SpinWait.SpinUntil(() => Calls.Count > 0, 10000);
            Calls.Clear();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }
    }
}
