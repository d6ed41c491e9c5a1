/*
 * Saves Outlook mails as .msg files into a directory taken from the add-in configuration. Each
 * file is named from the subject, the counterpart's address and the time, with a trailing R for
 * received or S for sent mail. Mails reach it in two ways: the user archives selected mails
 * through ArchiveMails or ArchiveMailsWithAttachments, or SendAndArchiveMail and
 * SendAndArchiveWithAttachmentsMail set a flag and send. The flag is consumed when the sent copy
 * is added to Sent Items. Every path first calls LoadWorkableConfiguration and stops if it returns
 * null, and may let the user override the directory with ChooseDirectoryDialog.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using System.IO;


namespace GALTAFEN.Classes
{
    /// <summary>
    /// Dokumentiert die eMails.
    /// </summary>
    public class MailArchiver
    {
        /// <summary>
        /// Passed on to MailAddressHelper and SetupForm.
        /// </summary>
        private int HostMajorVersion;
        private _Application outlookApp;
        private NameSpace nSpace;
        private MAPIFolder mapiFolder;
        private Items sentItems;
        /// <summary>
        /// Set by SendAndArchiveMail and cleared by sentItems_ItemAdd when the next MailItem is
        /// added to Sent Items.
        /// </summary>
        private bool galtaFenNextMail;
        /// <summary>
        /// Set by SendAndArchiveWithAttachmentsMail; cleared together with galtaFenNextMail, so a
        /// single arrival consumes both flags.
        /// </summary>
        private bool galtaFenNextMailWithAttachments;
        #region Konstruktor
        public MailArchiver(int hostMajorVersion, _Application app)
        {
            outlookApp = app;
            HostMajorVersion = hostMajorVersion;

            // Die gesendete Kopie einer Email aus "senden und archivieren" kommt in "Gesendete
            // Elemente" an; sentItems hält das Items-Objekt, damit sein Ereignis bestehen bleibt.
            nSpace = outlookApp.GetNamespace("MAPI");
            mapiFolder = nSpace.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            sentItems = mapiFolder.Items;
            // The handler runs for every item added to Sent Items, but it acts only while one of
            // the two flags is set.
            sentItems.ItemAdd += new ItemsEvents_ItemAddEventHandler(this.sentItems_ItemAdd);
        }
        #endregion


        #region Methoden

        /// <summary>
        /// For received mail, the name takes the form "Subject [SenderName &lt;sender&gt; (date
        /// time) R].msg". For sent mail, the sender argument is not used. The name becomes "Subject
        /// [Name1 &lt;addr1&gt; &lt;addr2&gt; ... (date time) S].msg", taken from the recipients in
        /// order. Both forms use ReceivedTime.
        /// </summary>
        private string GenerateFilename(MailItem mail, bool sentmail, string sender)
        {
            string filename = string.Empty;
            MailAddressHelper mah;

            #region Eingangsemail
            if (!sentmail)
            {
                filename = mail.Subject + " [" + mail.SenderName + " <"
                    + sender + "> (" + mail.ReceivedTime.ToShortDateString()
                    + " " + mail.ReceivedTime.ToShortTimeString() + ") R].msg";
            }
            #endregion
            #region Ausgangsemail
            else
            {
                mah = new MailAddressHelper(outlookApp, HostMajorVersion);
                // Recipients is a 1-based COM collection. The first recipient contributes its
                // display name and address; later recipients contribute only their address.
                filename = mail.Subject + " [" + mail.Recipients[1].Name + " <" + mah.GetAddress(mail.Recipients[1].Address) + ">";
                for (int i = 2; i <= mail.Recipients.Count; i++)
                {
                    filename += " <" + mah.GetAddress(mail.Recipients[i].Address) + ">";
                }
                filename += " (" + mail.ReceivedTime.ToShortDateString() + " " + mail.ReceivedTime.ToShortTimeString() + ") S].msg";
            }
            #endregion

            // The complete name, including the .msg suffix, is passed through
            // UrlEncodeHelper.UrlEncode before callers append it to the directory path.
            return (UrlEncodeLib35.UrlEncodeHelper.UrlEncode(filename));
        }

        /// <summary>
        /// Speichert eine oder mehrere Email(s) im definierten Datenverzeichnis.
        /// </summary>
        /// <param name="selection">markierte eMails.</param>
        public void ArchiveMails(Microsoft.Office.Interop.Outlook.Selection selection)
        {
            // The dialog shows itself on construction and closes itself after selection.Count
            // increments. Each loop iteration therefore calls IncreaseProgress exactly once,
            // including the skip and non-mail paths.
            WindowsForms.ProgressDialog pd = new GALTAFEN.WindowsForms.ProgressDialog(selection.Count);
            Classes.MailAddressHelper mah = new MailAddressHelper(this.outlookApp, this.HostMajorVersion);

            BusinessLogic.Configuration configuration = this.LoadWorkableConfiguration();
            if (configuration != null)
            {
                foreach (object item in selection)
                {
                    if (item is MailItem)
                    {
                        MailItem mail = item as MailItem;
                        // A temporary reply exposes the address Outlook would answer to. The reply
                        // is discarded and released immediately, so it is never shown or stored.
                        MailItem reply = mail.Reply();
                        bool sentByMe = false;
                        string sender = reply.Recipients[1].Address;
                        reply.Close(OlInspectorClose.olDiscard);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(reply);
                        sender = mah.GetAddress(sender);
                        // If the sender is one of the user's own addresses, the mail was sent by
                        // the user. The first recipient then becomes the counterpart and the name
                        // ends in S. Configured addresses are resolved, trimmed and compared
                        // case-insensitively, as in ArchiveMailsWithAttachments.
                        if (configuration.OwnAddresses.Any(address => mah.GetAddress(address).Trim().ToLower() == sender.ToLower()))
                        {
                            sender = mah.GetAddress(mail.Recipients[1].AddressEntry.Address);
                            sentByMe = true;
                        }

                        // The configured current folder is the default target. The dialog below
                        // can replace it for this mail only.
                        string directory = configuration.GetCurrentFolder();

                        if (configuration.AskWhenSaving)
                        {
                            WindowsForms.ChooseDirectoryDialog cdd = new GALTAFEN.WindowsForms.ChooseDirectoryDialog(configuration);
                            if (cdd.ShowDialog() == System.Windows.Forms.DialogResult.OK && !(cdd.GetSelectedPath() == string.Empty))
                            {
                                directory = cdd.GetSelectedPath();
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Kein Verzeichnis gewählt. Vorgang wird abgebrochen.", "PC CADDIE");
                                pd.IncreaseProgress();
                                continue;
                            }
                        }

                        // Flag and Save happen before the attachments are deleted. The Close with
                        // olDiscard then drops the deletion, so the mailbox copy keeps its
                        // attachments while the written .msg file does not.
                        mail.FlagStatus = OlFlagStatus.olFlagComplete;
                        mail.Save();

                        //Bei einfachen Dokumentationen erstmal autonom alle Anhänge löschen.
                        while (mail.Attachments.Count > 0)
                        {
                            // Deleting shrinks the 1-based collection, so removing index 1
                            // repeatedly empties it. For example, with 3 attachments the count
                            // goes 3, 2, 1, 0.
                            mail.Attachments[1].Delete();
                        }
                        string filename = this.GenerateFilename(mail, sentByMe, sender);
                        // The path is the directory, a backslash and the generated file name.
                        mail.SaveAs(directory + "\\" + filename, Type.Missing);
                        mail.Close(OlInspectorClose.olDiscard);
                        (item as MailItem).Close(OlInspectorClose.olDiscard);                        
                    } //if (item is MailItem)
                    else // Doch was anderes gewählt :/
                    {
                        // Non-mail items such as appointments or contacts are reported and
                        // skipped, but still count toward progress.
                        System.Windows.Forms.MessageBox.Show("Das ausgewählte Objekt ist kein Outlook-Emailobjekt. Womöglich handelt es sich um eine Systemnachricht, einen Termin oder einen Kontakt.", "PC-CADDIE: Fehler.");
                    }
                    pd.IncreaseProgress();
                } //foreach (object item in selection)
            }
            else
            {
                // Nothing was processed, so the progress dialog would otherwise stay open at 0 of
                // Count.
                pd.Close();
            }
        }

        /// <summary>
        /// Dokumentiert eine Email, die anhänge enthält. Die Unterschiede zu ArchiveMails liegen im Beibehalten der Anhänge.
        /// </summary>
        /// <param name="selection">Ausgewählte eMails.</param>
        public void ArchiveMailsWithAttachments(Microsoft.Office.Interop.Outlook.Selection selection)
        {
            WindowsForms.ProgressDialog pd = new GALTAFEN.WindowsForms.ProgressDialog(selection.Count);
            Classes.MailAddressHelper mah = new MailAddressHelper(this.outlookApp, this.HostMajorVersion);

            BusinessLogic.Configuration configuration = this.LoadWorkableConfiguration();
            if (configuration != null)
            {
                foreach (object item in selection)
                {
                    if (item is MailItem)
                    {
                        bool sentByMe = false;
                        MailItem mail = item as MailItem;
                        MailItem reply = mail.Reply();
                        string sender = reply.Recipients[1].Address;
                        reply.Close(OlInspectorClose.olDiscard);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(reply);
                        sender = mah.GetAddress(sender);

                        // The loop does not stop at a match, but every match assigns the same
                        // values, so the result equals the Any check in ArchiveMails.
                        foreach (string address in configuration.OwnAddresses)
                        {
                            if (mah.GetAddress(address).Trim().ToLower() == sender.ToLower())
                            {
                                sender = mah.GetAddress(mail.Recipients[1].AddressEntry.Address);
                                sentByMe = true;
                            }
                        }
                      
                        #region Dokumentieren

                        string directory = configuration.GetCurrentFolder();

                        if (configuration.AskWhenSaving)
                        {
                            WindowsForms.ChooseDirectoryDialog cdd = new GALTAFEN.WindowsForms.ChooseDirectoryDialog(configuration);
                            if (cdd.ShowDialog() == System.Windows.Forms.DialogResult.OK && !(cdd.GetSelectedPath() == String.Empty))
                            {
                                directory = cdd.GetSelectedPath();
                            }
                            else
                            {
                                // As in ArchiveMails, Cancel or an empty choice skips only this mail.
                                System.Windows.Forms.MessageBox.Show("Kein Verzeichnis gewählt. Vorgang wird abgebrochen.", "PC CADDIE");
                                pd.IncreaseProgress();
                                continue;
                            }
                        }

                        // The name is built from the mail's state before it is flagged and saved.
                        string filename = this.GenerateFilename(mail, sentByMe, sender);

                        // This SaveAs runs before FlagStatus is changed, so the file is written
                        // without the complete flag and with all attachments.
                        mail.SaveAs(directory + "\\" + filename);

                        mail.FlagStatus = OlFlagStatus.olFlagComplete;
                        mail.Save();
                        mail.Close(OlInspectorClose.olDiscard);
                        // Releases the COM reference as soon as this mail is done, rather than
                        // waiting for garbage collection while the loop continues.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(item);
                        #endregion
                    } // if (item is MailItem)
                    else // Doch was anderes gewählt :/
                    {
                        System.Windows.Forms.MessageBox.Show("Das ausgewählte Objekt ist kein Outlook-Emailobjekt. Womöglich handelt es sich um eine Systemnachricht, einen Termin oder einen Kontakt.", "PC-CADDIE: Fehler.");
                    }
                    pd.IncreaseProgress();
                } // foreach (object item in selection)
            }
            else
            {
                pd.Close();
            }
        }

        /// <summary>
        /// Lädt die Konfiguration. Ist das AddIn nicht vollständig konfiguriert, wird das
        /// Einstellungs-Fenster angeboten und null zurückgegeben.
        /// </summary>
        private BusinessLogic.Configuration LoadWorkableConfiguration()
        {
            // LoadConfig runs before the file-existence check, so it is also called when
            // config.cfg is absent.
            BusinessLogic.Configuration configuration = BusinessLogic.Configuration.LoadConfig(GALTAFEN.Classes.Global.ConfigFile);
            if (!(File.Exists(GALTAFEN.Classes.Global.ConfigFile)) || !(configuration.IsWorkable))
            {
                // Whether or not the user opens and completes the setup form, the method returns
                // null. The requested action ends and must be started again.
                if (System.Windows.Forms.MessageBox.Show("Das AddIn ist noch nicht vollständig konfiguriert.\nSoll das Einstellungs-Fenster geöffnet werden?", "PC CADDIE: Fehler", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Yes)
                {
                    GALTAFEN.Dialogs.SetupForm setup = new GALTAFEN.Dialogs.SetupForm(this.outlookApp, this.HostMajorVersion);
                    setup.ShowDialog();
                }
                return null;
            }
            return configuration;
        }

        /// <summary>
        /// Sendet eine Email und dokumentiert ihre gesendete Kopie ohne Anhänge.
        /// </summary>
        /// <param name="mail">Zu sendende Email.</param>
        public void SendAndArchiveMail(MailItem mail)
        {
            // The flag must be set before Send, so that it is already visible when the sent copy
            // arrives in Sent Items.
            galtaFenNextMail = true;
            mail.Send();
        }

        /// <summary>
        /// Sendet eine Email und dokumentiert ihre gesendete Kopie mit Anhängen.
        /// </summary>
        /// <param name="mail">Zu sendende Email.</param>
        public void SendAndArchiveWithAttachmentsMail(MailItem mail)
        {
            galtaFenNextMailWithAttachments = true;
            mail.Send();
        }

        /// <summary>
        /// Neue Email in "Gesendete Elemente": wurde sie über "senden und archivieren" gesendet,
        /// wird sie dokumentiert.
        /// </summary>
        private void sentItems_ItemAdd(object item)
        {
            // While a flag is set, the next MailItem added to Sent Items is archived, whichever
            // send produced it. Non-mail additions leave the flags untouched.
            if ((galtaFenNextMail || galtaFenNextMailWithAttachments) && item is MailItem)
            {
                // The choice is read before both flags are cleared. If both were set, attachments
                // are kept.
                bool withAttachments = galtaFenNextMailWithAttachments;
                galtaFenNextMail = false;
                galtaFenNextMailWithAttachments = false;
                // Both flags are already cleared at this point. Another addition during the
                // dialogs in ArchiveSentMail therefore triggers nothing.
                this.ArchiveSentMail(item as MailItem, withAttachments);
            }
        }

        /// <summary>
        /// Dokumentiert eine gesendete Email nach den Regeln von ArchiveMails (ohne Anhänge) oder
        /// ArchiveMailsWithAttachments (mit Anhängen).
        /// </summary>
        private void ArchiveSentMail(MailItem mail, bool withAttachments)
        {
            BusinessLogic.Configuration configuration = this.LoadWorkableConfiguration();
            if (configuration == null)
            {
                // Without a workable configuration, the sent copy stays in Sent Items unarchived,
                // and its flag is already gone.
                return;
            }

            string directory = configuration.GetCurrentFolder();
            if (configuration.AskWhenSaving)
            {
                WindowsForms.ChooseDirectoryDialog cdd = new GALTAFEN.WindowsForms.ChooseDirectoryDialog(configuration);
                if (cdd.ShowDialog() == System.Windows.Forms.DialogResult.OK && !(cdd.GetSelectedPath() == string.Empty))
                {
                    directory = cdd.GetSelectedPath();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Kein Verzeichnis gewählt. Vorgang wird abgebrochen.", "PC CADDIE");
                    // On cancel, the mail is neither flagged nor written to disk.
                    return;
                }
            }

            // Same order as in ArchiveMails: the flag is saved first, and the Close with olDiscard
            // below drops any attachment deletions from the Sent Items copy.
            mail.FlagStatus = OlFlagStatus.olFlagComplete;
            mail.Save();
            // With withAttachments true, the condition is false from the start and the attachments
            // stay in the file.
            while (!withAttachments && mail.Attachments.Count > 0)
            {
                mail.Attachments[1].Delete();
            }
            // Passing null is fine here, because the sent branch of GenerateFilename reads
            // addresses from the recipients instead of this argument.
            mail.SaveAs(directory + "\\" + this.GenerateFilename(mail, true, null));
            mail.Close(OlInspectorClose.olDiscard);
        }
        #endregion

    }

}
