// A short example that does Outlook's part for the add-in, which is hosted code: it registers the
// add-in as regasm would, builds the Outlook stand-in from a folder of mail files, loads and connects
// the registered add-ins as Add-in Express does, and lets the user press their buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace OutlookHost
{
    class Program
    {
        /// <summary>
        /// Fixed as Outlook 16 here, whereas the real Outlook application reports its installed
        /// version, which Connect parses into HostMajorVersion.
        /// </summary>
        private static Application outlook = new Application("16.0.0.0");
        private static Dictionary<string, ADXControl> buttons = new Dictionary<string, ADXControl>();

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 2 && (args[0] == "/regserver" || args[0] == "/unregserver"))
            {
                return Register(Path.GetFullPath(args[1]), args[0] == "/regserver" ? typeof(ComRegisterFunctionAttribute) : typeof(ComUnregisterFunctionAttribute));
            }
            if (args.Length != 1)
            {
                Console.WriteLine("OutlookHost.exe /regserver|/unregserver <add-in dll> | <mail folder>");
                return 1;
            }
            Load(args[0]);
            if (!StartAddins())
            {
                Console.WriteLine("Kein Add-in registriert (LoadBehavior 3).");
                return 1;
            }
            Console.WriteLine("Befehle: list | select <Nr> ... | compose <An>; <Betreff>; <Text>[; <Datei> ...] | press <Schaltfläche> | quit");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Run(line.Trim());
                }
                catch (System.Exception e)
                {
                    Console.WriteLine("Fehler: " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// regasm's part: calls the add-in type's [ComRegisterFunction] or [ComUnregisterFunction].
        /// </summary>
        static int Register(string path, Type attribute)
        {
            foreach (Type type in Assembly.LoadFrom(path).GetExportedTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.IsDefined(attribute, false)))
                {
                    method.Invoke(null, new object[] { type });
                    Console.WriteLine(method.Name + ": " + type.FullName);
                    // Unlike regasm, which registers every COM-visible type of the assembly with
                    // its CLSID and ProgId keys, this only invokes the first marked method it
                    // finds and then stops.
                    return 0;
                }
            }
            Console.WriteLine("Keine Registrierungsfunktion in " + path);
            return 1;
        }

        /// <summary>
        /// Fills the store: mail files in inbox/ and sent/, the address book from addressbook.txt.
        /// </summary>
        static void Load(string folder)
        {
            LoadMails(Path.Combine(folder, "inbox"), OlDefaultFolders.olFolderInbox);
            LoadMails(Path.Combine(folder, "sent"), OlDefaultFolders.olFolderSentMail);
            string addressBook = Path.Combine(folder, "addressbook.txt");
            foreach (string entry in File.Exists(addressBook) ? File.ReadAllLines(addressBook) : new string[0])
            {
                // The X.500 address holds '=' itself; the SMTP address follows the last one.
                int separator = entry.LastIndexOf('=');
                if (separator > 0)
                {
                    outlook.Session.AddressBook[entry.Substring(0, separator).Trim()] = entry.Substring(separator + 1).Trim();
                }
            }
        }

        static void LoadMails(string folder, OlDefaultFolders target)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.mail").OrderBy(f => f))
            {
                MailItem mail = outlook.CreateItem(OlItemType.olMailItem);
                string[] lines = File.ReadAllLines(file);
                int body = Array.IndexOf(lines, string.Empty);
                foreach (string header in lines.Take(body < 0 ? lines.Length : body))
                {
                    string name = header.Substring(0, header.IndexOf(':')).Trim();
                    string value = header.Substring(header.IndexOf(':') + 1).Trim();
                    switch (name)
                    {
                        case "From":
                            string[] sender = SplitAddress(value);
                            mail.SenderName = sender[0];
                            mail.SenderEmailAddress = sender[1];
                            break;
                        case "To":
                            AddRecipients(mail, value);
                            break;
                        case "Subject":
                            mail.Subject = value;
                            break;
                        case "Date":
                            mail.ReceivedTime = DateTime.Parse(value, CultureInfo.InvariantCulture);
                            break;
                        case "Attachment":
                            mail.Attachments.Add(Path.Combine(folder, value));
                            break;
                    }
                }
                mail.Body = string.Join(Environment.NewLine, lines.Skip(body + 1));
                outlook.Session.GetDefaultFolder(target).Items.Add(mail);
            }
        }

        /// <summary>
        /// "Name &lt;address&gt;" or a bare address as name and address.
        /// </summary>
        static string[] SplitAddress(string text)
        {
            Match match = Regex.Match(text.Trim(), "^(.*?)\\s*<([^>]+)>$");
            return match.Success ? new[] { match.Groups[1].Value, match.Groups[2].Value } : new[] { text.Trim(), text.Trim() };
        }

        static void AddRecipients(MailItem mail, string list)
        {
            foreach (string recipient in list.Split(','))
            {
                string[] parts = SplitAddress(recipient);
                mail.Recipients.Add(parts[0], parts[1]);
            }
        }

        /// <summary>
        /// Add-in Express's part: creates and connects every add-in registered with LoadBehavior 3,
        /// then lists its buttons by place and caption.
        /// </summary>
        static bool StartAddins()
        {
            // Outlook looks for add-ins under this key in both HKEY_CURRENT_USER and
            // HKEY_LOCAL_MACHINE, while this host reads only the current user's key.
            using (RegistryKey addins = Registry.CurrentUser.OpenSubKey(ADXAddinModule.OutlookAddinsKey))
            {
                foreach (string progId in addins == null ? new string[0] : addins.GetSubKeyNames())
                {
                    using (RegistryKey addin = addins.OpenSubKey(progId))
                    {
                        // Only LoadBehavior 3, load at startup, is honoured here; Outlook also
                        // acts on other values, such as those for loading on demand.
                        if (Convert.ToInt32(addin.GetValue("LoadBehavior")) != 3)
                        {
                            continue;
                        }
                        // As Outlook gives an add-in its own folder to load from, what the add-in
                        // needs is resolved from its assembly's folder.
                        string assembly = (string)addin.GetValue("Assembly");
                        string folder = Path.GetDirectoryName(assembly);
                        AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                        {
                            string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
                        };
                        // Outlook creates the add-in through COM from its ProgId, whereas this
                        // host loads the assembly and class named in the registry values directly.
                        Type type = Assembly.LoadFrom(assembly).GetType((string)addin.GetValue("Class"));
                        ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(type);
                        module.Connect(outlook);
                        Console.WriteLine("Add-in " + module.AddinName + " (" + progId + ")");
                        AddButtons(module.GetContainer());
                    }
                }
            }
            foreach (string button in buttons.Keys)
            {
                Console.WriteLine("  " + button);
            }
            return buttons.Count > 0;
        }

        static void AddButtons(IContainer container)
        {
            foreach (ADXCommandBar bar in container.Components.OfType<ADXCommandBar>())
            {
                foreach (ADXControl button in bar.Controls)
                {
                    buttons[bar.CommandBarName + ": " + button.Caption] = button;
                }
            }
            foreach (ADXRibbonTab tab in container.Components.OfType<ADXRibbonTab>())
            {
                foreach (ADXControl group in tab.Controls)
                {
                    foreach (ADXControl button in group.Controls)
                    {
                        buttons["Ribbon " + tab.Caption + "/" + group.Caption + ": " + button.Caption] = button;
                    }
                }
            }
        }

        static void Run(string line)
        {
            string command = line.Split(' ')[0];
            string argument = line.Substring(command.Length).Trim();
            switch (command)
            {
                case "list":
                    List();
                    break;
                case "select":
                    List<MailItem> mails = Mails();
                    Selection selection = outlook.ActiveExplorer().Selection;
                    selection.Clear();
                    foreach (string number in argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int index;
                        if (!Int32.TryParse(number, out index) || index < 1 || index > mails.Count)
                        {
                            Console.WriteLine("Keine Mail Nr. " + number + "; list zeigt die Nummern.");
                            continue;
                        }
                        selection.Add(mails[index - 1]);
                    }
                    Console.WriteLine(selection.Count + " Mail(s) ausgewählt.");
                    break;
                case "compose":
                    string[] parts = argument.Split(';');
                    if (parts.Length < 3)
                    {
                        Console.WriteLine("compose <An>; <Betreff>; <Text>[; <Datei> ...]");
                        break;
                    }
                    MailItem mail = outlook.CreateItem(OlItemType.olMailItem);
                    AddRecipients(mail, parts[0]);
                    mail.Subject = parts[1].Trim();
                    mail.Body = parts[2].Trim();
                    foreach (string file in parts.Skip(3))
                    {
                        mail.Attachments.Add(file.Trim());
                    }
                    outlook.Display(mail);
                    Console.WriteLine("Neue Mail im Fenster: " + mail.Subject);
                    break;
                case "press":
                    ADXControl button;
                    if (!buttons.TryGetValue(argument, out button))
                    {
                        Console.WriteLine("Keine Schaltfläche \"" + argument + "\".");
                        break;
                    }
                    button.PerformClick();
                    Console.WriteLine("Gedrückt: " + argument);
                    break;
                default:
                    Console.WriteLine("Unbekannter Befehl: " + command);
                    break;
            }
        }

        /// <summary>
        /// The mails of all folders, numbered from 1 in this order by list and select.
        /// </summary>
        static List<MailItem> Mails()
        {
            return outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>()
                .Concat(outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Cast<MailItem>()).ToList();
        }

        static void List()
        {
            int number = 0;
            foreach (MailItem mail in Mails())
            {
                Console.WriteLine("{0,2}  {1} | {2} <{3}> | {4} | {5} Anhang/Anhänge", ++number, mail.Subject, mail.SenderName, mail.SenderEmailAddress, mail.FlagStatus, mail.Attachments.Count);
            }
        }
    }
}
