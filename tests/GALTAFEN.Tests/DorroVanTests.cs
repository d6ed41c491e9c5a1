/*
 * Runs the DorroVan program as its own process and reads back the settings file it writes: /f
 * names the file and /e the first folder, and an option left without a value must end with exit
 * code 1, an error banner and no file.
 */
using System.IO;
using BusinessLogic;
using Xunit;

namespace GALTAFEN.Tests
{
    public class DorroVanTests
    {
        [Fact]
        public void WritesSettingsFileTheAddinReads()
        {
            string file = Path.Combine(Path.GetTempPath(), "dorrovan-" + System.Guid.NewGuid() + ".cfg");

            string output;
            Assert.Equal(0, Programs.Run("DorroVan.exe", "/f \"" + file + "\" /e /srv/daten", out output));

            Configuration config = Configuration.LoadConfig(file);
            Assert.Equal("/srv/daten", config.Folder1);
            // The other values are ones DorroVan fills in itself: the name "Standart", folder 1
            // active and no asking on save.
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
            Assert.Equal(1, Programs.Run("DorroVan.exe", string.Format(arguments, file), out output));
            Assert.Contains("============== ERROR ==============", output);
            Assert.False(File.Exists(file));
        }
    }
}
