using System.Diagnostics;
using System.IO;
using BusinessLogic;
using Xunit;

namespace GALTAFEN.Tests
{
    public class DorroVanTests
    {
        // Main ends in Environment.Exit, so the program runs as a process of its own.
        private static Process Run(string arguments, out string output)
        {
            string exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DorroVan.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            Process process = Process.Start(info);
            output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process;
        }

        [Fact]
        public void WritesSettingsFileTheAddinReads()
        {
            string file = Path.Combine(Path.GetTempPath(), "dorrovan-" + System.Guid.NewGuid() + ".cfg");

            string output;
            Assert.Equal(0, Run("/f \"" + file + "\" /e /srv/daten", out output).ExitCode);

            Configuration config = Configuration.LoadConfig(file);
            Assert.Equal("/srv/daten", config.Folder1);
            Assert.Equal("Standart", config.Folder1Name);
            Assert.Equal(1, config.ActiveFolder);
            Assert.False(config.AskWhenSaving);
            Assert.True(config.IsWorkable);
            File.Delete(file);
        }

        [Theory]
        [InlineData("/f {0} /e /srv/daten /f")]
        [InlineData("/f {0} /e")]
        public void OptionWithoutValueFailsAndWritesNothing(string arguments)
        {
            string file = Path.Combine(Path.GetTempPath(), "dorrovan-" + System.Guid.NewGuid() + ".cfg");

            string output;
            Process process = Run(string.Format(arguments, file), out output);

            Assert.Equal(1, process.ExitCode);
            Assert.Contains("============== ERROR ==============", output);
            Assert.False(File.Exists(file));
        }
    }
}
