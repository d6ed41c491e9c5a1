// Stand-in for Outlook's object model: a mail with its recipients and attachments. Save keeps its
// state, Close(olDiscard) drops what changed since, SaveAs writes it as a .msg file, Send files it in
// Sent Items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MsgKit;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlInspectorClose
    {
        olDiscard = 1
    }

    public enum OlFlagStatus
    {
        olNoFlag = 0,
        olFlagComplete = 1
    }

    public class MailItem : ComObject
    {
        static MailItem()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private NameSpace session;
        // The COM wrapper that callers hold; inside its own methods an object is not its wrapper.
        private MailItem self;
        private string savedSubject;
        private string savedBody;
        private OlFlagStatus savedFlagStatus;
        private List<Attachment> savedAttachments;

        private MailItem(NameSpace session)
        {
            this.session = session;
            Recipients = new Recipients(session);
            Attachments = new Attachments();
        }

        internal static MailItem Create(NameSpace session)
        {
            MailItem mail = new MailItem(session);
            mail.Wrap(mail);
            return mail;
        }

        // A method, since Mono's COM proxy can't store a field from outside the object.
        internal void Wrap(MailItem wrapper)
        {
            self = wrapper;
        }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string SenderName { get; set; }

        public string SenderEmailAddress { get; set; }

        public DateTime ReceivedTime { get; set; }

        public OlFlagStatus FlagStatus { get; set; }

        public bool Sent { get; private set; }

        public Recipients Recipients { get; private set; }

        public Attachments Attachments { get; private set; }

        /// <summary>
        /// A new mail to the sender of this one.
        /// </summary>
        public MailItem Reply()
        {
            MailItem reply = Create(session);
            // The prefix is fixed to "AW: " and Body stays empty here, whereas Outlook uses the
            // prefix of its interface language and quotes the original message in the reply.
            reply.Subject = "AW: " + Subject;
            reply.Recipients.Add(SenderName, SenderEmailAddress);
            return reply;
        }

        public void Save()
        {
            savedSubject = Subject;
            savedBody = Body;
            savedFlagStatus = FlagStatus;
            savedAttachments = Attachments.Cast<Attachment>().ToList();
        }

        public void Close(OlInspectorClose saveMode)
        {
            // Here Close only rolls Subject, Body, FlagStatus and Attachments back to the last
            // Save, and does nothing before a first Save. Outlook closes the item's inspector and
            // drops every unsaved change.
            if (saveMode == OlInspectorClose.olDiscard && savedAttachments != null)
            {
                Subject = savedSubject;
                Body = savedBody;
                FlagStatus = savedFlagStatus;
                Attachments.Reset(savedAttachments);
            }
        }

        /// <summary>
        /// Writes the mail as it is now, with its attachments, as an Outlook .msg file.
        /// </summary>
        public void SaveAs(string path, object type = null)
        {
            // The type argument is ignored, so this stub always writes a .msg file, whereas
            // Outlook saves in the format that type names.
            using (Email email = new Email(new Sender(SenderEmailAddress ?? string.Empty, SenderName ?? string.Empty), Subject))
            {
                foreach (Recipient recipient in Recipients)
                {
                    email.Recipients.AddTo(recipient.Address, recipient.Name);
                }
                foreach (Attachment attachment in Attachments)
                {
                    email.Attachments.Add(new MemoryStream(attachment.Content), attachment.FileName);
                }
                email.BodyText = Body;
                email.SentOn = ReceivedTime;
                email.Save(path);
            }
        }

        /// <summary>
        /// Sends the mail: it gets its send time and moves into Sent Items.
        /// </summary>
        public void Send()
        {
            Sent = true;
            ReceivedTime = DateTime.Now;
            session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Add(self);
        }
    }

    public class Recipients : ComObject, IEnumerable
    {
        static Recipients()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private NameSpace session;
        private List<Recipient> recipients = new List<Recipient>();

        public Recipients(NameSpace session)
        {
            this.session = session;
        }

        public int Count
        {
            get { return recipients.Count; }
        }

        public Recipient this[int index]
        {
            get { return recipients[index - 1]; }
        }

        /// <summary>
        /// Takes name and address separately; Outlook's Recipients.Add takes a single string and
        /// resolves it itself.
        /// </summary>
        public Recipient Add(string name, string address)
        {
            Recipient recipient = new Recipient(session, name, address);
            recipients.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator()
        {
            return recipients.GetEnumerator();
        }
    }

    public class Recipient : ComObject
    {
        static Recipient()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private NameSpace session;

        public Recipient(NameSpace session, string name, string address)
        {
            this.session = session;
            Name = name;
            Address = address;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public AddressEntry AddressEntry
        {
            get { return new AddressEntry(session, Address); }
        }

        /// <summary>
        /// True for an SMTP address and for an Exchange address in the address book.
        /// </summary>
        public bool Resolve()
        {
            return !Address.StartsWith("/") || session.AddressBook.ContainsKey(Address);
        }
    }

    public class AddressEntry : ComObject
    {
        static AddressEntry()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private NameSpace session;

        public AddressEntry(NameSpace session, string address)
        {
            this.session = session;
            Address = address;
        }

        public string Address { get; private set; }

        /// <summary>
        /// The Exchange user of an address in the address book; null for any other address.
        /// </summary>
        public ExchangeUser GetExchangeUser()
        {
            string smtpAddress;
            if (session.AddressBook.TryGetValue(Address, out smtpAddress))
            {
                return new ExchangeUser(smtpAddress);
            }
            return null;
        }
    }

    public class ExchangeUser : ComObject
    {
        static ExchangeUser()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        public ExchangeUser(string primarySmtpAddress)
        {
            PrimarySmtpAddress = primarySmtpAddress;
        }

        public string PrimarySmtpAddress { get; private set; }
    }

    public class Attachments : ComObject, IEnumerable
    {
        static Attachments()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private List<Attachment> attachments = new List<Attachment>();

        public int Count
        {
            get { return attachments.Count; }
        }

        public Attachment this[int index]
        {
            get { return attachments[index - 1]; }
        }

        /// <summary>
        /// Attaches a copy of the file.
        /// </summary>
        public Attachment Add(string source)
        {
            Attachment attachment = new Attachment(this, Path.GetFileName(source), File.ReadAllBytes(source));
            attachments.Add(attachment);
            return attachment;
        }

        internal void Remove(Attachment attachment)
        {
            attachments.Remove(attachment);
        }

        internal void Reset(List<Attachment> saved)
        {
            attachments = new List<Attachment>(saved);
        }

        public IEnumerator GetEnumerator()
        {
            return attachments.GetEnumerator();
        }
    }

    public class Attachment : ComObject
    {
        static Attachment()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private Attachments parent;

        public Attachment(Attachments parent, string fileName, byte[] content)
        {
            this.parent = parent;
            FileName = fileName;
            Content = content;
        }

        public string FileName { get; private set; }

        internal byte[] Content { get; private set; }

        public void Delete()
        {
            parent.Remove(this);
        }
    }
}
