using System;
using System.Diagnostics;
using System.IO;

namespace GALTAFEN.Tests
{
    /// <summary>
    /// Runs a program of the solution under Mono as a process of its own: a Main that ends in
    /// Environment.Exit would end the test run too.
    /// </summary>
    internal static class Programs
    {
        internal static int Run(string program, string arguments, out string output, string home = null, string input = "")
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            if (home != null)
            {
                // The user's settings (ApplicationData) and registry (Mono keeps it in files) live there.
                info.EnvironmentVariables["HOME"] = home;
                info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            }
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
