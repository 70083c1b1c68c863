using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Security.Tests
{
    /// <summary>
    /// Starts the programs of this solution as their README commands do (mono X.exe console), from a
    /// copy of the tests' bin with an edited config, and finds free ports for them on localhost.
    /// </summary>
    public static class Hosted
    {
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Points the client endpoint of the contract in the tests' config at address, for the
        /// channels made after.
        /// </summary>
        public static void SetClientAddress(string contract, string address)
        {
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            foreach (ChannelEndpointElement endpoint in client.Endpoints)
                if (endpoint.Contract == contract)
                    endpoint.Address = new Uri(address);
        }

        /// <summary>
        /// Copies the libraries and exe into home, lets edit change exe's config there, starts it and
        /// gives back the line that says it has started; a program that doesn't start is killed.
        /// </summary>
        public static Process Start(string home, string exe, Action<XDocument> edit, out string startedLine)
        {
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => f.EndsWith(".dll") || f.Contains(exe)))
                File.Copy(file, Path.Combine(home, Path.GetFileName(file)));
            var configPath = Path.Combine(home, exe + ".config");
            var config = XDocument.Load(configPath);
            edit(config);
            config.Save(configPath);
            var mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : Path.Combine(home, exe), (mono ? exe + " " : "") + "console")
            {
                WorkingDirectory = home, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            // The notification host compares expiry times in its local time.
            start.EnvironmentVariables["TZ"] = "UTC";
            var process = Process.Start(start);
            var errors = process.StandardError.ReadToEndAsync();
            var started = Task.Run(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains(" started")) { }
                return line;
            });
            // What the program writes later is read and dropped, so a full pipe never stops it.
            started.ContinueWith(t => process.StandardOutput.ReadToEnd());
            if (!started.Wait(60000) || started.Result == null)
            {
                if (!process.HasExited)
                    process.Kill();
                throw new InvalidOperationException(exe + " did not start: " + (errors.IsCompleted ? errors.Result : ""));
            }
            startedLine = started.Result;
            return process;
        }

        /// <summary>
        /// Stops a started program with a line to its input, as Enter does; one still running after
        /// 20 s is killed. Returns whether it stopped by itself.
        /// </summary>
        public static bool Stop(Process process)
        {
            if (!process.HasExited)
                process.StandardInput.WriteLine();
            if (process.WaitForExit(20000))
                return true;
            process.Kill();
            return false;
        }
    }
}
