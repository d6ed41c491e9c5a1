using System;

namespace GALTAFEN.Classes
{
    /// <summary>
    /// Globale Variable.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Ordner für das AddIn und die Konfigurationsdatei.
        /// </summary>
        public static string ConfigFolder = string.Format("{0}\\vendor.example\\GALTAFENOutlookConnector\\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

        /// <summary>
        /// Konfigurationsdatei.
        /// </summary>
        public static string ConfigFile = ConfigFolder + "\\config.cfg";
    }
}
