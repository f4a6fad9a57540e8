using System;
using System.Diagnostics;
using System.IO;

namespace DalroVik.Tests
{
    /// <summary>Runs one of the console tools under Mono as a user runs it, with its own home folder.</summary>
    internal sealed class ToolRunner : IDisposable
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "dvtest_" + Guid.NewGuid().ToString("N"));
        public Process Process;

        public ToolRunner() { Directory.CreateDirectory(Path.Combine(Home, ".config")); }

        /// <summary>%APPDATA% of the tool, joined with the subfolder the tools name.</summary>
        public string AppData(string sub) => Path.Combine(Home, ".config", sub);

        public void Start(string exeName)
        {
            var exe = Path.Combine(Path.GetDirectoryName(typeof(ToolRunner).Assembly.Location), exeName);
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe),
            };
            psi.EnvironmentVariables["HOME"] = Home;
            psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process = Process.Start(psi);
        }

        /// <summary>Answers the tool's closing prompt and returns all it printed.</summary>
        public string PressEnterAndRead()
        {
            Process.StandardInput.WriteLine();
            var text = Process.StandardOutput.ReadToEnd();
            Process.WaitForExit(30000);
            return text;
        }

        public void Dispose()
        {
            try { if (!Process.HasExited) Process.Kill(); } catch { }
            try { Directory.Delete(Home, true); } catch { }
        }
    }
}
