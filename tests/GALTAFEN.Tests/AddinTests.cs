using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using BusinessLogic;
using GALTAFEN.Classes;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;
using Message = MsgReader.Outlook.Storage.Message;

namespace GALTAFEN.Tests
{
    /// <summary>
    /// The add-in as Outlook runs it: AddinModule created and connected through the Add-in Express
    /// stand-in to the Outlook stand-in, its buttons pressed. One class, so that the tests, which
    /// share the settings file and the registry, run one after the other.
    /// </summary>
    public class AddinTests : IDisposable
    {
        /// <summary>
        /// Deleted before and after every test, so registry settings never carry over from one test
        /// to the next; only StartWritesSettingsFromRegistryOnce fills it.
        /// </summary>
        private const string RegistryKeyName = "SOFTWARE\\SSS\\PC CADDIE";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own root under the temp
        /// folder, and Dispose deletes it along with everything the test wrote.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "galtafen-" + Guid.NewGuid());
        private readonly string dataFolder;
        private readonly Microsoft.Office.Interop.Outlook.Application outlook = new Microsoft.Office.Interop.Outlook.Application("16.0.0.0");
        private AddinModule module;

        public AddinTests()
        {
            dataFolder = Directory.CreateDirectory(Path.Combine(root, "daten")).FullName;
            Global.ConfigFolder = Path.Combine(root, "config");
            Global.ConfigFile = Path.Combine(Global.ConfigFolder, "config.cfg");
            Registry.CurrentUser.DeleteSubKeyTree(RegistryKeyName, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegistryKeyName, false);
            Directory.Delete(root, true);
        }

        private void WriteSettings(params string[] ownAddresses)
        {
            Directory.CreateDirectory(Global.ConfigFolder);
            // Folder1 is the data folder and the active one, so filed mails land where
            // SingleFiledMail looks.
            Configuration config = new Configuration { Folder1 = dataFolder, Folder1Name = "Daten", ActiveFolder = 1 };
            config.OwnAddresses.AddRange(ownAddresses);
            config.SaveConfig(Global.ConfigFile);
        }

        private void Connect()
        {
            module = new AddinModule();
            module.Connect(outlook);
        }

        private T Button<T>(string caption) where T : ADXControl
        {
            // OfType tells apart controls that share a caption, such as the command bar and ribbon
            // buttons "an PC CADDIE senden". First throws when no control of that type has the
            // caption.
            return module.GetContainer().Components.OfType<T>().First(button => button.Caption == caption);
        }

        private MailItem ReceivedMail(string senderName, string senderAddress, string to)
        {
            MailItem mail = outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = "Startzeiten";
            mail.Body = "Hallo";
            mail.SenderName = senderName;
            mail.SenderEmailAddress = senderAddress;
            // A fixed receipt time. The expected file names take their date and time from this
            // value, using the current culture's short formats.
            mail.ReceivedTime = new DateTime(2026, 5, 4, 9, 30, 0);
            mail.Recipients.Add("Club", to);
            string attachment = Path.Combine(root, "plan.txt");
            File.WriteAllText(attachment, "Plan");
            mail.Attachments.Add(attachment);
            outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(mail);
            return mail;
        }

        private Message SingleFiledMail(string nameEnd)
        {
            string file = Directory.GetFiles(dataFolder).Single();
            // The expected tail is URL-encoded, because the file name is expected to be encoded
            // the same way: a space becomes "+" and "<" becomes "%3c".
            Assert.EndsWith(UrlEncodeLib35.UrlEncodeHelper.UrlEncode(nameEnd), file);
            return new Message(file);
        }

        [Fact]
        public void StartWritesSettingsFromRegistryOnce()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyName))
            {
                // Registry values for folder 2. With OutlookReloadConfig at 1 they replace the
                // settings file on start, which is why the Folder1 written by WriteSettings comes
                // back empty.
                key.SetValue("OutlookFolder2", dataFolder);
                key.SetValue("OutlookFolder2Name", "Turnier");
                key.SetValue("OutlookOwnAddresses", "a@example.org, b@example.org");
                key.SetValue("OutlookActiveFolder", "2");
                key.SetValue("OutlookAskWhenSaving", 0, RegistryValueKind.DWord);
                key.SetValue("OutlookReloadConfig", 1, RegistryValueKind.DWord);
            }
            WriteSettings();

            Connect();

            Configuration config = Configuration.LoadConfig(Global.ConfigFile);
            Assert.Equal(dataFolder, config.Folder2);
            Assert.Equal("Turnier", config.Folder2Name);
            Assert.Equal("", config.Folder1);
            Assert.Equal(new[] { "a@example.org", "b@example.org" }, config.OwnAddresses);
            Assert.Equal(2, config.ActiveFolder);
            Assert.False(config.AskWhenSaving);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyName))
            {
                // The reload flag is reset to 0, so the registry is read only once and later
                // starts keep the file.
                Assert.Equal(0, key.GetValue("OutlookReloadConfig"));
            }

            // The archiver is in place: the explorer's button files a selected mail.
            outlook.ActiveExplorer().Selection.Add(ReceivedMail("Anna", "anna@example.org", "a@example.org"));
            Button<ADXCommandBarButton>("an PC CADDIE senden").PerformClick();
            Assert.Single(Directory.GetFiles(dataFolder));
        }

        [Fact]
        public void StartWithoutSettingsFileWritesDefaults()
        {
            Connect();

            Configuration config = Configuration.LoadConfig(Global.ConfigFile);
            // With no settings file, a default file is written: folder 1 active, asking on save,
            // and not workable.
            Assert.Equal(1, config.ActiveFolder);
            Assert.True(config.AskWhenSaving);
            Assert.False(config.IsWorkable);
        }

        [Fact]
        public void ArchiveFilesReceivedMailWithoutAttachments()
        {
            WriteSettings("me@example.org");
            Connect();
            MailItem mail = ReceivedMail("Anna", "anna@example.org", "me@example.org");
            outlook.ActiveExplorer().Selection.Add(mail);

            Button<ADXRibbonButton>("an PC CADDIE senden").PerformClick();

            using (Message filed = SingleFiledMail(" [Anna <anna@example.org> (" + mail.ReceivedTime.ToShortDateString() + " " + mail.ReceivedTime.ToShortTimeString() + ") R].msg"))
            {
                Assert.Equal("Startzeiten", filed.Subject);
                Assert.Empty(filed.Attachments);
            }
            // The .msg has no attachments, yet the mail in Outlook ends up flagged complete and
            // still holds its one attachment.
            Assert.Equal(OlFlagStatus.olFlagComplete, mail.FlagStatus);
            Assert.Equal(1, mail.Attachments.Count);
        }

        [Fact]
        public void ArchiveNamesMailFromOwnAddressAfterRecipient()
        {
            WriteSettings("Me@Example.org");
            Connect();
            // The sender is an own address in different case, so the name is expected to follow
            // the recipient and end in S.
            outlook.ActiveExplorer().Selection.Add(ReceivedMail("Ich", "me@example.org", "club@example.org"));

            Button<ADXCommandBarButton>("an PC CADDIE senden").PerformClick();

            Assert.Contains(UrlEncodeLib35.UrlEncodeHelper.UrlEncode(" [Club <club@example.org> ("), Directory.GetFiles(dataFolder).Single());
            // Dispose closes the file that Message opened, so the root can be deleted afterwards.
            SingleFiledMail(") S].msg").Dispose();
        }

        [Fact]
        public void ArchiveWithAttachmentsKeepsThemAndMatchesOwnAddressIgnoringCase()
        {
            WriteSettings("Me@Example.org");
            Connect();
            MailItem mail = ReceivedMail("Ich", "me@example.org", "club@example.org");
            outlook.ActiveExplorer().Selection.Add(mail);

            Button<ADXCommandBarButton>("an PC CADDIE senden (mit Anhang)").PerformClick();

            using (Message filed = SingleFiledMail(") S].msg"))
            {
                // The mail's attachment is kept in the .msg under its file name.
                Assert.Equal("plan.txt", ((MsgReader.Outlook.Storage.Attachment)filed.Attachments.Single()).FileName);
            }
            Assert.Equal(OlFlagStatus.olFlagComplete, mail.FlagStatus);
        }

        [Fact]
        public void ArchiveWithAttachmentsFilesNothingWhenFolderChoiceIsCancelled()
        {
            Directory.CreateDirectory(Global.ConfigFolder);
            // AskWhenSaving is on, so filing with attachments first asks for a folder, and the
            // timer below cancels that choice.
            new Configuration { Folder1 = dataFolder, Folder1Name = "Daten", ActiveFolder = 1, AskWhenSaving = true }.SaveConfig(Global.ConfigFile);
            Connect();
            MailItem mail = ReceivedMail("Anna", "anna@example.org", "me@example.org");
            outlook.ActiveExplorer().Selection.Add(mail);
            MailItem composed = outlook.CreateItem(OlItemType.olMailItem);
            composed.Recipients.Add("Club", "club@example.org");

            // A Windows Forms timer ticks on the UI thread, and ShowDialog runs its own message
            // loop, so the ticks arrive every 50 ms while each dialog is open.
            using (Timer timer = new Timer { Interval = 50 })
            {
                // Each modal window is cancelled as it opens: the folder choice, then the message
                // box that tells of it.
                timer.Tick += (sender, e) => System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList().ForEach(form => form.DialogResult = DialogResult.Cancel);
                timer.Start();
                Button<ADXCommandBarButton>("an PC CADDIE senden (mit Anhang)").PerformClick();
                outlook.Display(composed);
                // The mail is expected to be sent even though its filing is cancelled.
                Button<ADXControl>("senden und mit PC CADDIE archivieren (mit Anhang)").PerformClick();
            }

            Assert.True(composed.Sent);
            Assert.Empty(Directory.GetFiles(dataFolder));
            Assert.NotEqual(OlFlagStatus.olFlagComplete, mail.FlagStatus);
        }

        [Fact]
        public void ArchiveResolvesExchangeSenderFromAddressBook()
        {
            // An X.500 sender address that the address book maps to an SMTP address; the file name
            // is expected to show the SMTP address.
            outlook.Session.AddressBook["/o=Club/ou=Exchange/cn=Recipients/cn=anna"] = "anna@club.example";
            WriteSettings();
            Connect();
            outlook.ActiveExplorer().Selection.Add(ReceivedMail("Anna", "/o=Club/ou=Exchange/cn=Recipients/cn=anna", "me@example.org"));

            Button<ADXCommandBarButton>("an PC CADDIE senden").PerformClick();

            Assert.Contains(UrlEncodeLib35.UrlEncodeHelper.UrlEncode("[Anna <anna@club.example> ("), Directory.GetFiles(dataFolder).Single());
        }

        [Theory]
        [InlineData("senden und archivieren", 0)]
        [InlineData("senden und mit PC CADDIE archivieren (mit Anhang)", 1)]
        public void SendAndArchiveFilesTheSentCopy(string caption, int attachments)
        {
            WriteSettings();
            Connect();
            MailItem mail = outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = "Anmeldung";
            mail.Recipients.Add("Club", "club@example.org");
            File.WriteAllText(Path.Combine(root, "plan.txt"), "Plan");
            mail.Attachments.Add(Path.Combine(root, "plan.txt"));
            outlook.Display(mail);

            Button<ADXControl>(caption).PerformClick();

            Assert.True(mail.Sent);
            Assert.Equal(1, outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Count);
            // Send sets ReceivedTime to the send time, so the expected name is built after the
            // press; S marks a sent mail.
            using (Message filed = SingleFiledMail(" [Club <club@example.org> (" + mail.ReceivedTime.ToShortDateString() + " " + mail.ReceivedTime.ToShortTimeString() + ") S].msg"))
            {
                Assert.Equal(attachments, filed.Attachments.Count);
            }
        }

        [Fact]
        public void ChooseDirectoryMapsEntriesToTheFoldersThatAreSet()
        {
            // Folder 2 stays unset. The active folder 3 is expected to be preselected and shown as
            // "Name (path)".
            Configuration config = new Configuration { Folder1 = "/eins", Folder1Name = "Eins", Folder3 = "/drei", Folder3Name = "Drei", ActiveFolder = 3 };

            using (WindowsForms.ChooseDirectoryDialog dialog = new WindowsForms.ChooseDirectoryDialog(config))
            {
                ComboBox entries = (ComboBox)dialog.Controls.Find("directoryComboBox", true)[0];
                Assert.Equal("Drei (/drei)", entries.SelectedItem);
                Assert.Equal("/drei", dialog.GetSelectedPath());

                // Picking the first entry gives folder 1's path.
                entries.SelectedIndex = 0;
                Assert.Equal("/eins", dialog.GetSelectedPath());
            }
        }

        [Fact]
        public void SettingsShowFileAndSaveOnlyOnSpeichern()
        {
            WriteSettings("me@example.org");
            Connect();

            using (Dialogs.SetupForm form = new Dialogs.SetupForm(outlook, module.HostMajorVersion))
            {
                form.Show();
                Assert.Equal(dataFolder, form.Controls.Find("dataFolder1RadioButton", true)[0].Text);
                Assert.Equal("Nicht konfiguriert", form.Controls.Find("dataFolder2RadioButton", true)[0].Text);
                ListBox addresses = (ListBox)form.Controls.Find("ownAddressesListBox", true)[0];
                Assert.Equal(new object[] { "me@example.org" }, addresses.Items.Cast<object>());

                // Expected to be rejected: it does not appear in the saved list.
                form.Controls.Find("newAddressTextBox", true)[0].Text = "keine Adresse";
                ((Button)form.Controls.Find("addAddressButton", true)[0]).PerformClick();
                form.Controls.Find("newAddressTextBox", true)[0].Text = "neu@example.org";
                ((Button)form.Controls.Find("addAddressButton", true)[0]).PerformClick();
                ((Button)form.Controls.Find("saveSettingsButton", true)[0]).PerformClick();
            }
            Configuration saved = Configuration.LoadConfig(Global.ConfigFile);
            Assert.Equal(new[] { "me@example.org", "neu@example.org" }, saved.OwnAddresses);
            Assert.Equal(dataFolder, saved.Folder1);

            // A second window: an address added and then cancelled must leave the file as it was.
            using (Dialogs.SetupForm form = new Dialogs.SetupForm(outlook, module.HostMajorVersion))
            {
                form.Show();
                form.Controls.Find("newAddressTextBox", true)[0].Text = "weg@example.org";
                ((Button)form.Controls.Find("addAddressButton", true)[0]).PerformClick();
                ((Button)form.Controls.Find("cancelButton", true)[0]).PerformClick();
            }
            Assert.Equal(new[] { "me@example.org", "neu@example.org" }, Configuration.LoadConfig(Global.ConfigFile).OwnAddresses);
        }
    }
}
