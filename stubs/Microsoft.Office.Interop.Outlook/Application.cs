// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which no registry serves and
// which can't run here: the application, its MAPI store in memory, explorer and inspector. Every class
// derives from ComObject, so that Marshal.ReleaseComObject takes its objects as Outlook's own.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Makes Mono treat the classes derived from it as COM wrappers. Each class that is created
    /// registers Create in a static constructor of its own.
    /// </summary>
    [ComImport, Guid("5E0B7D39-2C4F-4B8E-9A61-0C3F7E21D4A8")]
    public class ComObject
    {
    }

    internal static class Com
    {
        internal static readonly ObjectCreationDelegate Create = outer => Marshal.GetIUnknownForObject(new object());
    }

    public enum OlItemType
    {
        olMailItem = 0
    }

    public interface _Application
    {
        string Version { get; }

        NameSpace Session { get; }

        NameSpace GetNamespace(string type);

        Explorer ActiveExplorer();

        Inspector ActiveInspector();
    }

    public class Application : ComObject, _Application
    {
        static Application()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        private Explorer explorer = new Explorer();
        private Inspector inspector;

        public Application(string version)
        {
            Version = version;
            Session = new NameSpace();
        }

        public string Version { get; private set; }

        public NameSpace Session { get; private set; }

        public NameSpace GetNamespace(string type)
        {
            return Session;
        }

        public Explorer ActiveExplorer()
        {
            return explorer;
        }

        /// <summary>
        /// The window of the item last displayed; it closes once its mail is sent.
        /// </summary>
        public Inspector ActiveInspector()
        {
            if (inspector == null || (inspector.CurrentItem as MailItem).Sent)
            {
                return null;
            }
            return inspector;
        }

        public MailItem CreateItem(OlItemType type)
        {
            return MailItem.Create(Session);
        }

        /// <summary>
        /// Opens the item in a window of its own, which becomes the active inspector.
        /// </summary>
        public void Display(MailItem item)
        {
            inspector = new Inspector(item);
        }
    }

    public class Explorer : ComObject
    {
        static Explorer()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        public Selection Selection { get; } = new Selection();
    }

    public class Inspector : ComObject
    {
        static Inspector()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Com.Create);
        }

        public Inspector(object item)
        {
            CurrentItem = item;
        }

        public object CurrentItem { get; private set; }
    }
}
