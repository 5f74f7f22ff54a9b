using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace EDIFICE.Tests
{
    /// <summary>
    /// Runs the program from its start, as the README's start command does: the host program in
    /// its own process (so that every run begins with fresh app singletons), fed commands on
    /// standard input. Two runs on one data folder are a restart of the app.
    /// </summary>
    internal sealed class HostProcess
    {
        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "edifice-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>The screens printed by the last run: the first after the start, then one per command.</summary>
        public List<string> Screens { get; } = new List<string>();

        public string Last => Screens.Last();

        /// <summary>What the last run wrote to logcat (standard error).</summary>
        public string Log { get; private set; }

        /// <summary>Environment of the next runs (e.g. TZ, the phone's time zone at start).</summary>
        public Dictionary<string, string> Environment { get; } = new Dictionary<string, string>();

        /// <summary>Starts the program with a simulated watch of the model, gives the commands, then quits.</summary>
        public HostProcess Run(string model, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--data", DataDir, "--watch", model })
            {
                start.ArgumentList.Add(arg);
            }
            foreach (var variable in Environment)
            {
                start.Environment[variable.Key] = variable.Value;
            }
            using (var process = Process.Start(start))
            {
                var log = process.StandardError.ReadToEndAsync();
                foreach (string command in commands.Append("quit"))
                {
                    process.StandardInput.WriteLine(command);
                }
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(180000))
                {
                    process.Kill();
                }
                Log = log.Result;
                Screens.Clear();
                Screens.AddRange(Regex.Split(output, @"(?m)^(?=page: |== \w+Activity ==)").Where(s => s.StartsWith("page: ") || s.StartsWith("== ")));
            }
            return this;
        }

        /// <summary>The class name of the top page on a screen.</summary>
        public static string PageOf(string screen) => Regex.Match(screen, @"^page: (\S+)").Groups[1].Value;
    }
}
