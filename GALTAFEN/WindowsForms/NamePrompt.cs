using System.Windows.Forms;

namespace GALTAFEN.WindowsForms
{
    /// <summary>
    /// Dialog für die Eingabe des Anzeigenamens eines Datenverzeichnisses.
    /// </summary>
    public partial class NamePrompt : Form
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public NamePrompt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gibt den eingegebenen Namen zurück.
        /// </summary>
        public string GetFoldername
        {
            get { return nameTextBox.Text; }
        }
    }
}
