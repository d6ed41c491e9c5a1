using System.IO;

namespace GALTAFEN.Classes
{
    /// <summary>
    /// Ergebnis der Verzeichnisauswahl im Einstellungs-Fenster.
    /// </summary>
    public class ChoosenFolder
    {
        /// <summary>
        /// Wurde ein beschreibbares Verzeichnis gewählt?
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Das gewählte Verzeichnis.
        /// </summary>
        public DirectoryInfo DirectoryInfo { get; set; }

        /// <summary>
        /// Grund des Fehlschlags.
        /// </summary>
        public string ErrorString { get; set; }
    }
}
