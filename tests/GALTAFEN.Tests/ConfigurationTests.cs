/*
 * Checks the Configuration settings class: a full round trip through SaveConfig and LoadConfig to
 * a temporary file, loading from a path that does not exist, how ActiveFolder picks one of the
 * five folders, and when IsWorkable holds.
 */
using System.IO;
using BusinessLogic;
using Xunit;

namespace GALTAFEN.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SaveAndLoadKeepEveryField()
        {
            // GetTempFileName already creates the file, so SaveConfig has to write over an
            // existing empty file, which is deleted again at the end.
            string path = Path.GetTempFileName();
            // Each field gets its own non-empty value, with AskWhenSaving true, so a field dropped
            // on save or on load fails one of the assertions below.
            Configuration config = new Configuration
            {
                Folder1 = "/a", Folder2 = "/b", Folder3 = "/c", Folder4 = "/d", Folder5 = "/e",
                Folder1Name = "A", Folder2Name = "B", Folder3Name = "C", Folder4Name = "D", Folder5Name = "E",
                AskWhenSaving = true, ActiveFolder = 4, LastChange = new System.DateTime(2020, 5, 6),
                ActiveDirectory = "ad", ActiveDirectoryUser = "user"
            };
            config.OwnAddresses.Add("me@example.org");

            Assert.True(config.SaveConfig(path));
            Configuration loaded = Configuration.LoadConfig(path);

            Assert.Equal(new[] { "/a", "/b", "/c", "/d", "/e" }, new[] { loaded.Folder1, loaded.Folder2, loaded.Folder3, loaded.Folder4, loaded.Folder5 });
            Assert.Equal(new[] { "A", "B", "C", "D", "E" }, new[] { loaded.Folder1Name, loaded.Folder2Name, loaded.Folder3Name, loaded.Folder4Name, loaded.Folder5Name });
            Assert.True(loaded.AskWhenSaving);
            Assert.Equal(4, loaded.ActiveFolder);
            Assert.Equal(config.LastChange, loaded.LastChange);
            Assert.Equal("ad", loaded.ActiveDirectory);
            Assert.Equal("user", loaded.ActiveDirectoryUser);
            Assert.Equal(new[] { "me@example.org" }, loaded.OwnAddresses);
            File.Delete(path);
        }

        [Fact]
        public void LoadOfMissingFileGivesNull()
        {
            // The Guid makes the name unused, and LoadConfig is expected to return null for it
            // rather than throw.
            Assert.Null(Configuration.LoadConfig(Path.Combine(Path.GetTempPath(), "missing-" + System.Guid.NewGuid() + ".cfg")));
        }

        [Fact]
        public void CurrentFolderFollowsActiveFolder()
        {
            Configuration config = new Configuration { Folder1 = "/1", Folder2 = "/2", Folder3 = "/3", Folder4 = "/4", Folder5 = "/5" };
            // ActiveFolder counts from 1: 1 picks Folder1, 3 gives "/3", 5 picks Folder5.
            for (int active = 1; active <= 5; active++)
            {
                config.ActiveFolder = active;
                Assert.Equal("/" + active, config.GetCurrentFolder());
            }
            // Values outside 1 to 5, here 0 and 6, give null instead of a folder.
            config.ActiveFolder = 0;
            Assert.Null(config.GetCurrentFolder());
            config.ActiveFolder = 6;
            Assert.Null(config.GetCurrentFolder());
        }

        [Fact]
        public void WorkableWhenAtLeastOneFolderIsSet()
        {
            // A default Configuration has no folder set, while a single slot such as Folder3 alone
            // is enough to make it workable.
            Assert.False(new Configuration().IsWorkable);
            Assert.True(new Configuration { Folder3 = "/3" }.IsWorkable);
            Assert.True(new Configuration { Folder1 = "/1", Folder2 = "/2", Folder3 = "/3", Folder4 = "/4", Folder5 = "/5" }.IsWorkable);
        }
    }
}
