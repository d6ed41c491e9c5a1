/*
 * Drives the OutlookHost program through a whole add-in lifecycle in a fresh home directory,
 * feeding it commands on standard input and checking exit codes, the toolbar it prints and the
 * files that appear in the data folder.
 */
using System;
using System.IO;
using Xunit;

namespace GALTAFEN.Tests
{
    public class OutlookHostTests
    {
        /// <summary>
        /// A new user: registers the add-in, starts Outlook once, sets the data folder with
        /// DorroVan, then files a mail of the sample from the explorer's toolbar.
        /// </summary>
        [Fact]
        public void RegisteredAddinStartsAndFilesSelectedMail()
        {
            string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "galtafen-home-" + Guid.NewGuid())).FullName;
            string data = Directory.CreateDirectory(Path.Combine(home, "daten")).FullName;
            // Paths are quoted because Programs.Run joins them into one command line, where a
            // space in the temp path would split the argument.
            string addin = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALTAFEN.dll") + "\"";
            string sample = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample") + "\"";
            string output;

            // Before /regserver the host is expected to exit with 1, and after /unregserver it
            // must do so again.
            Assert.Equal(1, Programs.Run("OutlookHost.exe", sample, out output, home, "quit\n"));
            Assert.Equal(0, Programs.Run("OutlookHost.exe", "/regserver " + addin, out output, home));
            Assert.Equal(0, Programs.Run("OutlookHost.exe", sample, out output, home, "quit\n"));
            Assert.Contains("PC CADDIE (Haupttoolbar): an PC CADDIE senden", output);
            // With no /f, DorroVan writes its settings under the same home, and the test relies on
            // the add-in finding the data folder there.
            Assert.Equal(0, Programs.Run("DorroVan.exe", "/e \"" + data + "\"", out output, home));

            Assert.Equal(0, Programs.Run("OutlookHost.exe", sample, out output, home, "select 1\npress PC CADDIE (Haupttoolbar): an PC CADDIE senden\nquit\n"));

            // Exactly one file in the data folder shows that pressing the button filed the
            // selected mail.
            Assert.Single(Directory.GetFiles(data));
            Assert.Equal(0, Programs.Run("OutlookHost.exe", "/unregserver " + addin, out output, home));
            Assert.Equal(1, Programs.Run("OutlookHost.exe", sample, out output, home, "quit\n"));
            Directory.Delete(home, true);
        }
    }
}
