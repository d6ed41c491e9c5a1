// Stand-in for Outlook's object model: the MAPI store in memory, its folders, their items and the
// explorer's selection, with the address book that resolves Exchange (X.500) addresses.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderSentMail = 5,
        olFolderInbox = 6
    }

    public delegate void ItemsEvents_ItemAddEventHandler(object Item);

    public class NameSpace : ComObject
    {
        static NameSpace()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private Dictionary<OlDefaultFolders, MAPIFolder> folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

        public NameSpace()
        {
            folders[OlDefaultFolders.olFolderInbox] = new MAPIFolder("Posteingang");
            folders[OlDefaultFolders.olFolderSentMail] = new MAPIFolder("Gesendete Elemente");
        }

        /// <summary>
        /// The address book: X.500 address to the user's primary SMTP address.
        /// </summary>
        public Dictionary<string, string> AddressBook { get; } = new Dictionary<string, string>();

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            // Only Inbox and Sent Items exist here, so any other folder makes the dictionary throw
            // KeyNotFoundException, whereas Outlook returns each of its default folders.
            return folders[folder];
        }

        public Recipient CreateRecipient(string address)
        {
            return new Recipient(this, address, address);
        }

        /// <summary>
        /// Lets the user choose one of the store's folders; null on cancel.
        /// </summary>
        public MAPIFolder PickFolder()
        {
            using (Form form = new Form())
            {
                ListBox list = new ListBox { Dock = DockStyle.Fill };
                Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                foreach (MAPIFolder folder in folders.Values)
                {
                    list.Items.Add(folder.Name);
                }
                list.SelectedIndex = 0;
                form.Text = "Ordner auswählen";
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return new List<MAPIFolder>(folders.Values)[list.SelectedIndex];
            }
        }
    }

    public class MAPIFolder : ComObject
    {
        static MAPIFolder()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        public MAPIFolder(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Items Items { get; } = new Items();
    }

    public class Items : ComObject, IEnumerable
    {
        static Items()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private List<object> items = new List<object>();

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Stores the item in the folder and raises ItemAdd.
        /// </summary>
        public void Add(MailItem item)
        {
            // Outlook's Items.Add takes an item type and creates a new item; this stub instead
            // files the mail it is given, saving it first.
            item.Save();
            items.Add(item);
            if (ItemAdd != null)
            {
                ItemAdd(item);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Selection : ComObject, IEnumerable
    {
        static Selection()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private List<object> items = new List<object>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(object item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
