using System;
using System.Windows.Forms;

namespace GALTAFEN.WindowsForms
{
    /// <summary>
    /// Dialog für das Auswählen des Datenverzeichnisses.
    /// </summary>
    public partial class ChooseDirectoryDialog : Form
    {
        /// <summary>
        /// Konfiguration des AddIns (hier: benötigt wegen der Verzeichnisse.
        /// </summary>
        private BusinessLogic.Configuration configuration;

        /// <summary>
        /// Nummern der Verzeichnisse (1 bis 5) in der Reihenfolge der Einträge in der ComboBox.
        /// </summary>
        private System.Collections.Generic.List<int> folderNumbers = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="configuration">Konfiguration des AddIns.</param>
        public ChooseDirectoryDialog(BusinessLogic.Configuration configuration)
        {
            // The configuration is stored before the combo box is filled, since InitializeComboBox
            // reads the folders from it.
            this.configuration = configuration;
            InitializeComponent();
            InitializeComboBox();
        }

        /// <summary>
        /// Gibt den ausgewählten Verzeichnispfad zurück.
        /// </summary>
        /// <returns></returns>
        public string GetSelectedPath()
        {
            // The selected entry's folder number 1 to 5 maps to Folder1 to Folder5. With nothing
            // selected (-1), the empty string is returned, which the caller treats as no choice.
            string result = string.Empty;
            switch (directoryComboBox.SelectedIndex < 0 ? -1 : this.folderNumbers[directoryComboBox.SelectedIndex] - 1)
            {

                case 0:
                    result = this.configuration.Folder1;
                    break;
                case 1:
                    result = this.configuration.Folder2;
                    break;
                case 2:
                    result = this.configuration.Folder3;
                    break;
                case 3:
                    result = this.configuration.Folder4;
                    break;
                case 4:
                    result = this.configuration.Folder5;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Initialisiert die einzelnen Verzeichnisse in der ComboBox innerhalb des Dialogs.
        /// </summary>
        private void InitializeComboBox()
        {
            // Only folders with a path get an entry, listed as "Name (path)".
            if (!String.IsNullOrEmpty(this.configuration.Folder1))
            {
                this.directoryComboBox.Items.Add(this.configuration.Folder1Name + " (" + this.configuration.Folder1 + ")");
                this.folderNumbers.Add(1);
            }
            if (!String.IsNullOrEmpty(this.configuration.Folder2))
            {
                this.directoryComboBox.Items.Add(this.configuration.Folder2Name + " (" + this.configuration.Folder2 + ")");
                this.folderNumbers.Add(2);
            }
            if (!String.IsNullOrEmpty(this.configuration.Folder3))
            {
                this.directoryComboBox.Items.Add(this.configuration.Folder3Name + " (" + this.configuration.Folder3 + ")");
                this.folderNumbers.Add(3);
            }
            if (!String.IsNullOrEmpty(this.configuration.Folder4))
            {
                this.directoryComboBox.Items.Add(this.configuration.Folder4Name + " (" + this.configuration.Folder4 + ")");
                this.folderNumbers.Add(4);
            }
            if (!String.IsNullOrEmpty(this.configuration.Folder5))
            {
                this.directoryComboBox.Items.Add(this.configuration.Folder5Name + " (" + this.configuration.Folder5 + ")");
                this.folderNumbers.Add(5);
            }

            // The active folder's entry is preselected; if the active folder is not set, none is.
            this.directoryComboBox.SelectedIndex = this.folderNumbers.IndexOf(this.configuration.ActiveFolder);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The designer gives the OK button DialogResult.Cancel, so OK is set here; without it
            // ShowDialog would report Cancel.
            this.okButton.DialogResult = DialogResult.OK;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void ChooseDirectoryDialog_Load(object sender, EventArgs e)
        {
        }
    }
}
