// Stand-in for Add-in Express (AddinExpress.MSO), which no registry serves: the add-in module and
// its registration as an Outlook add-in, with only what the add-in calls and what a host needs.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaOutlook = 8
    }

    public class ADXAddinModule : Component
    {
        /// <summary>
        /// Where Outlook looks for add-ins; a key for each add-in, named by its ProgId.
        /// </summary>
        public const string OutlookAddinsKey = "Software\\Microsoft\\Office\\Outlook\\Addins";

        public static ADXAddinModule CurrentInstance { get; private set; }

        public string AddinName { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public object HostApplication { get; private set; }

        public int HostMajorVersion { get; private set; }

        public event ADXEvents_EventHandler AddinInitialize;

        public virtual IContainer GetContainer()
        {
            return null;
        }

        /// <summary>
        /// The host's part: connects the module to the host's application object, whose Version
        /// ("16.0.0.0") gives the major version, and raises AddinInitialize.
        /// </summary>
        public void Connect(object hostApplication)
        {
            HostApplication = hostApplication;
            string version = (string)hostApplication.GetType().GetProperty("Version").GetValue(hostApplication, null);
            HostMajorVersion = Int32.Parse(version.Split('.')[0]);
            CurrentInstance = this;
            if (AddinInitialize != null)
            {
                AddinInitialize(this, EventArgs.Empty);
            }
        }

        public static void ADXRegister(Type t)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OutlookAddinsKey + "\\" + Marshal.GenerateProgIdForType(t)))
            {
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                key.SetValue("Assembly", t.Assembly.Location);
                key.SetValue("Class", t.FullName);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(OutlookAddinsKey + "\\" + Marshal.GenerateProgIdForType(t), false);
        }
    }
}
