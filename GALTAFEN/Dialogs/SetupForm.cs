/*
 * Loads the stored settings into the dialog's controls when the dialog is built, lets the user
 * edit them there, and copies them back only when Save is clicked. Between those points the
 * controls are the working copy. Each radio button's text holds a folder path or the
 * not-configured placeholder, the five labels hold the display names, and the list box holds the
 * sender addresses. A folder is chosen through a browser, a write-rights check and then a name
 * prompt. Addresses come from typed input or from a scan of an Outlook folder the user picks.
 * Saving maps the placeholder back to an empty path, records which radio button is checked and
 * writes the whole configuration file.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using GALTAFEN.Classes;
using GALTAFEN.Properties;
using BusinessLogic;

namespace GALTAFEN.Dialogs
{
    /// <summary>
    /// Dialog that edits five storage folders with display names, the active folder, the
    /// ask-on-save flag and the own-sender address list, and writes them to Global.ConfigFile.
    /// </summary>
    public class SetupForm : Form
    {
        #region Private Fields

        /// <summary>
        /// Designer container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Loaded once in the constructor and read into the controls by the constructor and Load.
        /// It is overwritten from the controls only in saveSettingsButton_Click.
        /// </summary>
        private Configuration configuration;
        /// <summary>
        /// Outlook application passed in by the caller. The sent-items scan uses its Session to
        /// pick a folder and also hands it to MailAddressHelper.
        /// </summary>
        private Microsoft.Office.Interop.Outlook._Application Application;
        /// <summary>
        /// Kept from the constructor only so it can be passed to MailAddressHelper during the scan.
        /// </summary>
        private int HostMajorVersion;

        #endregion

        #region Methods

        /// <summary>
        /// Standard dispose pattern: components are released only on an explicit Dispose call, and
        /// base.Dispose then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsGroupBox = new System.Windows.Forms.GroupBox();
            this.folder5Name = new System.Windows.Forms.Label();
            this.folder4Name = new System.Windows.Forms.Label();
            this.folder3Name = new System.Windows.Forms.Label();
            this.folder2Name = new System.Windows.Forms.Label();
            this.folder1Name = new System.Windows.Forms.Label();
            this.dataFolder5ChooseFolderButton = new System.Windows.Forms.Button();
            this.dataFolder5RadioButton = new System.Windows.Forms.RadioButton();
            this.dataFolder4ChooseFolderButton = new System.Windows.Forms.Button();
            this.dataFolder4RadioButton = new System.Windows.Forms.RadioButton();
            this.dataFolder3ChooseFolderButton = new System.Windows.Forms.Button();
            this.dataFolder3RadioButton = new System.Windows.Forms.RadioButton();
            this.dataFolder2ChooseFolderButton = new System.Windows.Forms.Button();
            this.dataFolder2RadioButton = new System.Windows.Forms.RadioButton();
            this.dataFolder1ChooseFolderButton = new System.Windows.Forms.Button();
            this.dataFolder1RadioButton = new System.Windows.Forms.RadioButton();
            this.saveSettingsButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.analyzeSentElementsButton = new System.Windows.Forms.Button();
            this.addAddressButton = new System.Windows.Forms.Button();
            this.newAddressTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ownAddressesListBox = new System.Windows.Forms.ListBox();
            this.askWhenSavingCheckBox = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.version = new System.Windows.Forms.Label();
            this.settingsGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsGroupBox
            // 
            this.settingsGroupBox.Controls.Add(this.folder5Name);
            this.settingsGroupBox.Controls.Add(this.folder4Name);
            this.settingsGroupBox.Controls.Add(this.folder3Name);
            this.settingsGroupBox.Controls.Add(this.folder2Name);
            this.settingsGroupBox.Controls.Add(this.folder1Name);
            this.settingsGroupBox.Controls.Add(this.dataFolder5ChooseFolderButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder5RadioButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder4ChooseFolderButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder4RadioButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder3ChooseFolderButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder3RadioButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder2ChooseFolderButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder2RadioButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder1ChooseFolderButton);
            this.settingsGroupBox.Controls.Add(this.dataFolder1RadioButton);
            this.settingsGroupBox.Location = new System.Drawing.Point(13, 13);
            this.settingsGroupBox.Name = "settingsGroupBox";
            this.settingsGroupBox.Size = new System.Drawing.Size(417, 263);
            this.settingsGroupBox.TabIndex = 0;
            this.settingsGroupBox.TabStop = false;
            this.settingsGroupBox.Text = "Datenverzeichnisse";
            // 
            // folder5Name
            // 
            this.folder5Name.AutoSize = true;
            this.folder5Name.Location = new System.Drawing.Point(25, 220);
            this.folder5Name.Name = "folder5Name";
            this.folder5Name.Size = new System.Drawing.Size(0, 13);
            this.folder5Name.TabIndex = 10;
            // 
            // folder4Name
            // 
            this.folder4Name.AutoSize = true;
            this.folder4Name.Location = new System.Drawing.Point(25, 176);
            this.folder4Name.Name = "folder4Name";
            this.folder4Name.Size = new System.Drawing.Size(0, 13);
            this.folder4Name.TabIndex = 10;
            // 
            // folder3Name
            // 
            this.folder3Name.AutoSize = true;
            this.folder3Name.Location = new System.Drawing.Point(29, 126);
            this.folder3Name.Name = "folder3Name";
            this.folder3Name.Size = new System.Drawing.Size(0, 13);
            this.folder3Name.TabIndex = 10;
            // 
            // folder2Name
            // 
            this.folder2Name.AutoSize = true;
            this.folder2Name.Location = new System.Drawing.Point(25, 76);
            this.folder2Name.Name = "folder2Name";
            this.folder2Name.Size = new System.Drawing.Size(0, 13);
            this.folder2Name.TabIndex = 10;
            // 
            // folder1Name
            // 
            this.folder1Name.AutoSize = true;
            this.folder1Name.Location = new System.Drawing.Point(25, 27);
            this.folder1Name.Name = "folder1Name";
            this.folder1Name.Size = new System.Drawing.Size(0, 13);
            this.folder1Name.TabIndex = 10;
            // 
            // dataFolder5ChooseFolderButton
            // 
            this.dataFolder5ChooseFolderButton.Location = new System.Drawing.Point(284, 231);
            this.dataFolder5ChooseFolderButton.Name = "dataFolder5ChooseFolderButton";
            this.dataFolder5ChooseFolderButton.Size = new System.Drawing.Size(121, 23);
            this.dataFolder5ChooseFolderButton.TabIndex = 9;
            this.dataFolder5ChooseFolderButton.Tag = "5";
            this.dataFolder5ChooseFolderButton.Text = "Verzeichnis wählen";
            this.dataFolder5ChooseFolderButton.UseVisualStyleBackColor = true;
            this.dataFolder5ChooseFolderButton.Click += new System.EventHandler(this.chooseFolderClick);
            // 
            // dataFolder5RadioButton
            // 
            this.dataFolder5RadioButton.AutoSize = true;
            this.dataFolder5RadioButton.Location = new System.Drawing.Point(7, 237);
            this.dataFolder5RadioButton.Name = "dataFolder5RadioButton";
            this.dataFolder5RadioButton.Size = new System.Drawing.Size(105, 17);
            this.dataFolder5RadioButton.TabIndex = 8;
            this.dataFolder5RadioButton.TabStop = true;
            this.dataFolder5RadioButton.Text = "Nicht konfiguriert";
            this.dataFolder5RadioButton.UseVisualStyleBackColor = true;
            // 
            // dataFolder4ChooseFolderButton
            // 
            this.dataFolder4ChooseFolderButton.Location = new System.Drawing.Point(284, 185);
            this.dataFolder4ChooseFolderButton.Name = "dataFolder4ChooseFolderButton";
            this.dataFolder4ChooseFolderButton.Size = new System.Drawing.Size(121, 23);
            this.dataFolder4ChooseFolderButton.TabIndex = 7;
            this.dataFolder4ChooseFolderButton.Tag = "4";
            this.dataFolder4ChooseFolderButton.Text = "Verzeichnis wählen";
            this.dataFolder4ChooseFolderButton.UseVisualStyleBackColor = true;
            this.dataFolder4ChooseFolderButton.Click += new System.EventHandler(this.chooseFolderClick);
            // 
            // dataFolder4RadioButton
            // 
            this.dataFolder4RadioButton.AutoSize = true;
            this.dataFolder4RadioButton.Location = new System.Drawing.Point(7, 191);
            this.dataFolder4RadioButton.Name = "dataFolder4RadioButton";
            this.dataFolder4RadioButton.Size = new System.Drawing.Size(105, 17);
            this.dataFolder4RadioButton.TabIndex = 6;
            this.dataFolder4RadioButton.TabStop = true;
            this.dataFolder4RadioButton.Text = "Nicht konfiguriert";
            this.dataFolder4RadioButton.UseVisualStyleBackColor = true;
            // 
            // dataFolder3ChooseFolderButton
            // 
            this.dataFolder3ChooseFolderButton.Location = new System.Drawing.Point(284, 136);
            this.dataFolder3ChooseFolderButton.Name = "dataFolder3ChooseFolderButton";
            this.dataFolder3ChooseFolderButton.Size = new System.Drawing.Size(121, 23);
            this.dataFolder3ChooseFolderButton.TabIndex = 5;
            this.dataFolder3ChooseFolderButton.Tag = "3";
            this.dataFolder3ChooseFolderButton.Text = "Verzeichnis wählen";
            this.dataFolder3ChooseFolderButton.UseVisualStyleBackColor = true;
            this.dataFolder3ChooseFolderButton.Click += new System.EventHandler(this.chooseFolderClick);
            // 
            // dataFolder3RadioButton
            // 
            this.dataFolder3RadioButton.AutoSize = true;
            this.dataFolder3RadioButton.Location = new System.Drawing.Point(7, 142);
            this.dataFolder3RadioButton.Name = "dataFolder3RadioButton";
            this.dataFolder3RadioButton.Size = new System.Drawing.Size(105, 17);
            this.dataFolder3RadioButton.TabIndex = 4;
            this.dataFolder3RadioButton.TabStop = true;
            this.dataFolder3RadioButton.Text = "Nicht konfiguriert";
            this.dataFolder3RadioButton.UseVisualStyleBackColor = true;
            // 
            // dataFolder2ChooseFolderButton
            // 
            this.dataFolder2ChooseFolderButton.Location = new System.Drawing.Point(284, 85);
            this.dataFolder2ChooseFolderButton.Name = "dataFolder2ChooseFolderButton";
            this.dataFolder2ChooseFolderButton.Size = new System.Drawing.Size(121, 23);
            this.dataFolder2ChooseFolderButton.TabIndex = 3;
            this.dataFolder2ChooseFolderButton.Tag = "2";
            this.dataFolder2ChooseFolderButton.Text = "Verzeichnis wählen";
            this.dataFolder2ChooseFolderButton.UseVisualStyleBackColor = true;
            this.dataFolder2ChooseFolderButton.Click += new System.EventHandler(this.chooseFolderClick);
            // 
            // dataFolder2RadioButton
            // 
            this.dataFolder2RadioButton.AutoSize = true;
            this.dataFolder2RadioButton.Location = new System.Drawing.Point(7, 91);
            this.dataFolder2RadioButton.Name = "dataFolder2RadioButton";
            this.dataFolder2RadioButton.Size = new System.Drawing.Size(105, 17);
            this.dataFolder2RadioButton.TabIndex = 2;
            this.dataFolder2RadioButton.TabStop = true;
            this.dataFolder2RadioButton.Text = "Nicht konfiguriert";
            this.dataFolder2RadioButton.UseVisualStyleBackColor = true;
            // 
            // dataFolder1ChooseFolderButton
            // 
            this.dataFolder1ChooseFolderButton.Location = new System.Drawing.Point(284, 35);
            this.dataFolder1ChooseFolderButton.Name = "dataFolder1ChooseFolderButton";
            this.dataFolder1ChooseFolderButton.Size = new System.Drawing.Size(121, 23);
            this.dataFolder1ChooseFolderButton.TabIndex = 1;
            this.dataFolder1ChooseFolderButton.Tag = "1";
            this.dataFolder1ChooseFolderButton.Text = "Verzeichnis wählen";
            this.dataFolder1ChooseFolderButton.UseVisualStyleBackColor = true;
            this.dataFolder1ChooseFolderButton.Click += new System.EventHandler(this.chooseFolderClick);
            // 
            // dataFolder1RadioButton
            // 
            this.dataFolder1RadioButton.AutoSize = true;
            this.dataFolder1RadioButton.Location = new System.Drawing.Point(7, 41);
            this.dataFolder1RadioButton.Name = "dataFolder1RadioButton";
            this.dataFolder1RadioButton.Size = new System.Drawing.Size(105, 17);
            this.dataFolder1RadioButton.TabIndex = 0;
            this.dataFolder1RadioButton.TabStop = true;
            this.dataFolder1RadioButton.Text = "Nicht konfiguriert";
            this.dataFolder1RadioButton.UseVisualStyleBackColor = true;
            // 
            // saveSettingsButton
            // 
            this.saveSettingsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveSettingsButton.Location = new System.Drawing.Point(344, 308);
            this.saveSettingsButton.Name = "saveSettingsButton";
            this.saveSettingsButton.Size = new System.Drawing.Size(75, 23);
            this.saveSettingsButton.TabIndex = 1;
            this.saveSettingsButton.Text = "Speichern";
            this.saveSettingsButton.UseVisualStyleBackColor = true;
            this.saveSettingsButton.Click += new System.EventHandler(this.saveSettingsButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(263, 308);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Abbruch";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.analyzeSentElementsButton);
            this.groupBox1.Controls.Add(this.addAddressButton);
            this.groupBox1.Controls.Add(this.newAddressTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ownAddressesListBox);
            this.groupBox1.Location = new System.Drawing.Point(446, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(383, 259);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Absenderadressen";
            // 
            // analyzeSentElementsButton
            // 
            this.analyzeSentElementsButton.Location = new System.Drawing.Point(10, 228);
            this.analyzeSentElementsButton.Name = "analyzeSentElementsButton";
            this.analyzeSentElementsButton.Size = new System.Drawing.Size(201, 23);
            this.analyzeSentElementsButton.TabIndex = 4;
            this.analyzeSentElementsButton.Text = "Gesendete Elemente durchsuchen";
            this.analyzeSentElementsButton.UseVisualStyleBackColor = true;
            this.analyzeSentElementsButton.Click += new System.EventHandler(this.analyzeSentElementsButton_Click);
            // 
            // addAddressButton
            // 
            this.addAddressButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addAddressButton.Location = new System.Drawing.Point(290, 227);
            this.addAddressButton.Name = "addAddressButton";
            this.addAddressButton.Size = new System.Drawing.Size(85, 23);
            this.addAddressButton.TabIndex = 3;
            this.addAddressButton.Text = "Hinzufügen";
            this.addAddressButton.UseVisualStyleBackColor = true;
            this.addAddressButton.Click += new System.EventHandler(this.addAddressButton_Click);
            // 
            // newAddressTextBox
            // 
            this.newAddressTextBox.Location = new System.Drawing.Point(10, 202);
            this.newAddressTextBox.Name = "newAddressTextBox";
            this.newAddressTextBox.Size = new System.Drawing.Size(366, 20);
            this.newAddressTextBox.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(7, 185);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(204, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Neue Absenderadresse hinzufügen";
            // 
            // ownAddressesListBox
            // 
            this.ownAddressesListBox.FormattingEnabled = true;
            this.ownAddressesListBox.Location = new System.Drawing.Point(5, 18);
            this.ownAddressesListBox.Name = "ownAddressesListBox";
            this.ownAddressesListBox.Size = new System.Drawing.Size(371, 160);
            this.ownAddressesListBox.TabIndex = 0;
            // 
            // askWhenSavingCheckBox
            // 
            this.askWhenSavingCheckBox.AutoSize = true;
            this.askWhenSavingCheckBox.Location = new System.Drawing.Point(3, 282);
            this.askWhenSavingCheckBox.Name = "askWhenSavingCheckBox";
            this.askWhenSavingCheckBox.Size = new System.Drawing.Size(427, 17);
            this.askWhenSavingCheckBox.TabIndex = 9;
            this.askWhenSavingCheckBox.Text = "Bei jedem Speichervorgang nachfragen, welches Verzeichnis verwendet werden soll.";
            this.askWhenSavingCheckBox.UseVisualStyleBackColor = true;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(3, 307);
            this.progressBar.MaximumSize = new System.Drawing.Size(236, 23);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(236, 23);
            this.progressBar.TabIndex = 10;
            this.progressBar.Visible = false;
            // 
            // version
            // 
            this.version.AutoSize = true;
            this.version.Location = new System.Drawing.Point(0, 347);
            this.version.Name = "version";
            this.version.Size = new System.Drawing.Size(42, 13);
            this.version.TabIndex = 11;
            this.version.Text = "Version";
            // 
            // SetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 362);
            this.Controls.Add(this.version);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.askWhenSavingCheckBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveSettingsButton);
            this.Controls.Add(this.settingsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(852, 390);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(852, 390);
            this.Name = "SetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PC Caddie: Einstellungen...";
            this.Load += new System.EventHandler(this.SetupForm_Load);
            this.settingsGroupBox.ResumeLayout(false);
            this.settingsGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox settingsGroupBox;
        private Button dataFolder4ChooseFolderButton;
        /// <summary>
        /// Each data-folder radio button's Text is both its caption and the stored path for its
        /// slot. All five sit in settingsGroupBox, so checking one unchecks the others.
        /// </summary>
        private RadioButton dataFolder4RadioButton;
        private Button dataFolder3ChooseFolderButton;
        private RadioButton dataFolder3RadioButton;
        private Button dataFolder2ChooseFolderButton;
        private RadioButton dataFolder2RadioButton;
        private Button dataFolder1ChooseFolderButton;
        private RadioButton dataFolder1RadioButton;
        private Button saveSettingsButton;
        private Button cancelButton;
        private GroupBox groupBox1;
        private Button dataFolder5ChooseFolderButton;
        private RadioButton dataFolder5RadioButton;
        private Button analyzeSentElementsButton;
        private Button addAddressButton;
        private TextBox newAddressTextBox;
        private Label label1;
        private ListBox ownAddressesListBox;
        private CheckBox askWhenSavingCheckBox;
        private ProgressBar progressBar;
        private Label version;
        /// <summary>
        /// The five name labels are autosized and start empty. Load fills them from the
        /// configuration, the name prompt overwrites them, and the save handler reads their Text
        /// back as the display names.
        /// </summary>
        private Label folder5Name;
        private Label folder4Name;
        private Label folder3Name;
        private Label folder2Name;
        private Label folder1Name;

        /// <summary>
        /// app is used for the folder picker and address lookup in the sent-items scan; version is
        /// passed on to MailAddressHelper.
        /// </summary>
        public SetupForm(Microsoft.Office.Interop.Outlook._Application app, int version)
        {
            Application = app;
            HostMajorVersion = version;

            InitializeComponent();
            
            // Without a configuration file the form starts from a fresh Configuration, and the
            // file is created only on save.
            if(File.Exists(Global.ConfigFile))
            {
                // Any exception that LoadConfig throws escapes the constructor, and then no form
                // is created.
                configuration = BusinessLogic.Configuration.LoadConfig(Global.ConfigFile);
            }
            else
            {
                configuration = new BusinessLogic.Configuration();
            }

            // These run after InitializeComponent because they write into controls that it
            // creates.
            InitializeActiveFolder();
            InitializeFolderLabels();
            askWhenSavingCheckBox.Checked = configuration.AskWhenSaving;

            // The list box starts with the saved addresses in their stored order. From here on the
            // add and scan handlers change the list box, not configuration.OwnAddresses.
            foreach (string s in configuration.OwnAddresses)
            {
                ownAddressesListBox.Items.Add(s);
            }
        }

        /// <summary>
        /// Shows each configured path on its radio button, or the placeholder when the path is
        /// empty. An empty Folder3, for example, shows Resources.NotConfigured; saving turns it
        /// back into an empty path only when that text equals the literal compared in
        /// GetFolderText.
        /// </summary>
        private void InitializeFolderLabels()
        {
            dataFolder1RadioButton.Text = GetFolderTextReverse(configuration.Folder1);
            dataFolder2RadioButton.Text = GetFolderTextReverse(configuration.Folder2);
            dataFolder3RadioButton.Text = GetFolderTextReverse(configuration.Folder3);
            dataFolder4RadioButton.Text = GetFolderTextReverse(configuration.Folder4);
            dataFolder5RadioButton.Text = GetFolderTextReverse(configuration.Folder5);
        }

        /// <summary>
        /// Shared Click handler for the five choose buttons. The button's Tag picks the radio
        /// button and name label of one slot, then the folder browser runs, and the name prompt
        /// opens only if the browser reports success.
        /// </summary>
        private void chooseFolderClick(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // A click from anything that is not a Button is ignored.
            if (null != button)
            {
                ChoosenFolder choosenFolder;
                // Tags "1" to "5" are set on the five choose buttons in InitializeComponent. Any
                // other tag does nothing.
                string tag = button.Tag as string;
                switch (tag)
                {
                    case "1":
                        choosenFolder = ShowFolderChooser(dataFolder1RadioButton);
                        if (choosenFolder.Success == true)
                        {
                            // The prompt is modal, and the using block disposes it after its name
                            // has been read.
                            using (var nameprompt = new WindowsForms.NamePrompt())
                            {
                                nameprompt.ShowDialog();
                                if (nameprompt.DialogResult == DialogResult.OK)
                                {
                                    // If the name prompt is cancelled, the folder's previous name
                                    // stays, even though the path on the radio button has already
                                    // changed.
                                    folder1Name.Text = nameprompt.GetFoldername;
                                }                            
                            }
                        }
                        break;
                    case "2":
                        choosenFolder = ShowFolderChooser(dataFolder2RadioButton);
                        if (choosenFolder.Success == true)
                        {
                            using (var nameprompt = new WindowsForms.NamePrompt())
                            {
                                nameprompt.ShowDialog();
                                if (nameprompt.DialogResult == DialogResult.OK)
                                {
                                    folder2Name.Text = nameprompt.GetFoldername;
                                }                            
                            }
                        }
                        break;
                    case "3":
                        choosenFolder = ShowFolderChooser(dataFolder3RadioButton);
                        if (choosenFolder.Success == true)
                        {
                            using (var nameprompt = new WindowsForms.NamePrompt())
                            {
                                nameprompt.ShowDialog();
                                if (nameprompt.DialogResult == DialogResult.OK)
                                {
                                    folder3Name.Text = nameprompt.GetFoldername;
                                }                                                                              
                            }
                        }
                        break;
                    case "4":
                        choosenFolder = ShowFolderChooser(dataFolder4RadioButton);
                        if (choosenFolder.Success == true)
                        {
                            using (var nameprompt = new WindowsForms.NamePrompt())
                            {
                                nameprompt.ShowDialog();
                                if (nameprompt.DialogResult == DialogResult.OK)
                                {
                                    folder4Name.Text = nameprompt.GetFoldername;
                                }                                 
                            }
                        }
                        break;
                    case "5":
                        choosenFolder = ShowFolderChooser(dataFolder5RadioButton);
                        if (choosenFolder.Success == true)
                        {
                            using (var nameprompt = new WindowsForms.NamePrompt())
                            {
                                nameprompt.ShowDialog();
                                if (nameprompt.DialogResult == DialogResult.OK)
                                {
                                    folder5Name.Text = nameprompt.GetFoldername;
                                }             
                            }
                        }
                        break;
                }
            }
            
        }

        /// <summary>
        /// Shows the folder browser and reports the outcome as a ChoosenFolder. There are three
        /// results: success with the selected directory, failure with ErrorString
        /// "InsufficientPermissions" after an error box, or failure with "Canceled". The caller
        /// here reads only Success.
        /// </summary>
        private ChoosenFolder ShowFolderChooser(RadioButton radioButton)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                // A cancelled browser falls through to the "Canceled" result with Success false.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // The rights check runs on DirectoryInfo.FullName, while the radio button
                    // later gets SelectedPath as the dialog returned it.
                    DirectoryInfo directoryInfo = new DirectoryInfo(folderBrowserDialog.SelectedPath);
                    // Only the CanCreateFiles answer of this rights object is used.
                    UserAccessRights rights = new UserAccessRights(directoryInfo.FullName);

                    // Only folders where the user can create files are accepted. On rejection the
                    // radio text, and with it the saved path, stays as it was.
                    if (rights.CanCreateFiles == true)
                    {
                        // The radio button's text is the only place the chosen path is kept.
                        // saveSettingsButton_Click reads it back from there.
                        radioButton.Text = folderBrowserDialog.SelectedPath;
                        var choosenFolder = new ChoosenFolder();
                        choosenFolder.Success = true;
                        choosenFolder.DirectoryInfo = directoryInfo;
                        return choosenFolder;
                    }
                    else
                    {
                        // A rejected folder returns Success false, so the caller never opens the
                        // name prompt for it.
                        MessageBox.Show(Resources.SetupInsufficientRights, Resources.ErrorBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        var choosenFolder = new ChoosenFolder();
                        choosenFolder.Success = false;
                        choosenFolder.DirectoryInfo = null;
                        choosenFolder.ErrorString = "InsufficientPermissions";
                        return choosenFolder;
                    }
                }
                var choosenFolderDefault = new ChoosenFolder();
                choosenFolderDefault.Success = false;
                choosenFolderDefault.DirectoryInfo = null;
                choosenFolderDefault.ErrorString = "Canceled";
                return choosenFolderDefault;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies every control back into the configuration before writing it. The configuration
        /// object is changed only here, so a save reflects the dialog as it looks at that moment.
        /// </summary>
        private void saveSettingsButton_Click(object sender, EventArgs e)
        {
            // Example: a radio button reading the placeholder literal gives an empty Folder1,
            // while one reading a chosen directory path stores that path unchanged.
            configuration.Folder1 = GetFolderText(dataFolder1RadioButton.Text);
            configuration.Folder2 = GetFolderText(dataFolder2RadioButton.Text);
            configuration.Folder3 = GetFolderText(dataFolder3RadioButton.Text);
            configuration.Folder4 = GetFolderText(dataFolder4RadioButton.Text);
            configuration.Folder5 = GetFolderText(dataFolder5RadioButton.Text);

            // Display names come straight from the label text, whatever the path slot holds, so a
            // name can be saved next to an empty path.
            configuration.Folder1Name = folder1Name.Text;
            configuration.Folder2Name = folder2Name.Text;
            configuration.Folder3Name = folder3Name.Text;
            configuration.Folder4Name = folder4Name.Text;
            configuration.Folder5Name = folder5Name.Text;            

            // Both active-directory fields are cleared on every save, whatever they held before.
            configuration.ActiveDirectory = string.Empty;
            configuration.ActiveDirectoryUser = string.Empty;

            
            // Stored as 0 when no radio button is checked.
            configuration.ActiveFolder = GetActiveFolder();

            // The address list is rebuilt from the list box in its display order, replacing the
            // loaded one, so removals and additions both take effect.
            configuration.OwnAddresses = new List<string>();
            foreach (string entry in ownAddressesListBox.Items)
            {
                configuration.OwnAddresses.Add(entry);
            }
            configuration.AskWhenSaving = askWhenSavingCheckBox.Checked;

            // Nothing is written to the configuration file unless Save is clicked; Cancel only
            // closes the form.
            configuration.SaveConfig(Global.ConfigFile);
            // Close is reached only if SaveConfig returns. If it throws, the dialog stays open
            // with its edits.
            Close();
        }

        private string GetFolderText(string text)
        {
            // Only this exact literal text maps back to an empty folder. Any other radio text,
            // such as the path set by ShowFolderChooser, is stored unchanged.
            if (text == "Nicht konfiguriert")
            {
                return string.Empty;
            }
            return text;
        }

        /// <summary>
        /// Turns an empty or missing configured path into the not-configured placeholder shown on
        /// the radio button.
        /// </summary>
        private string GetFolderTextReverse(string text)
        {
            // Only null and the empty string count as unset, so a path made only of spaces is
            // shown as it is.
            if(string.IsNullOrEmpty(text))
            {
                return GALTAFEN.Properties.Resources.NotConfigured;
            }
            return text;
        }

        /// <summary>
        /// Checking a radio button here unchecks its siblings in the group box, so at most one slot
        /// starts active.
        /// </summary>
        private void InitializeActiveFolder()
        {
            // Values other than 1 to 5, such as 0 from a save with nothing checked, leave every
            // radio button unchecked.
            switch (configuration.ActiveFolder)
            {
                case 1:
                    dataFolder1RadioButton.Checked = true;
                    break;
                case 2:
                    dataFolder2RadioButton.Checked = true;
                    break;
                case 3:
                    dataFolder3RadioButton.Checked = true;
                    break;
                case 4:
                    dataFolder4RadioButton.Checked = true;

                    break;
                case 5:
                    dataFolder5RadioButton.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// The first checked button wins. Returns 0 when none is checked.
        /// </summary>
        private int GetActiveFolder()
        {
            if (dataFolder1RadioButton.Checked)
                return 1;
            else if (dataFolder2RadioButton.Checked)
                return 2;
            else if (dataFolder3RadioButton.Checked)
                return 3;
            else if (dataFolder4RadioButton.Checked)
                return 4;
            else if (dataFolder5RadioButton.Checked)
                return 5;
            else
                return 0;
        }

        /// <summary>
        /// Fills the sender list from an Outlook folder after a Yes/No confirmation. Each mail item
        /// in the chosen folder gets a throwaway reply, the reply's recipient is resolved to an
        /// address, and new addresses are appended to the list box. The whole loop runs on the UI
        /// thread, so the form stays busy until it ends.
        /// </summary>
        private void analyzeSentElementsButton_Click(object sender, EventArgs e)
        {
            string notificationMessage =
                "Diese Aktion durchsucht den im nächsten Dialog ausgewählten Ordner "
                + "nach Absender-Emailadressen, an Hand derer gesendete von "
                + " empfangenen Emails unterschieden werden."
                + "\nDer Vorgang keine einige Minuten in Anspruch nehmen.\n\n"
                + "Soll der Vorgang durchgeführt werden?";

            const string notificationMsgTitle = "PC CADDIE";
            MessageBoxButtons notificationMsgButtons = MessageBoxButtons.YesNo;
            DialogResult result = MessageBox.Show(notificationMessage, notificationMsgTitle, notificationMsgButtons, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // PickFolder returns null when the user cancels the picker. The bar has not been
                // shown yet at that point, so returning early needs no cleanup.
                MAPIFolder folder = Application.Session.PickFolder();
                if (folder == null)
                {
                    return;
                }

                // The bar's range is the folder's item count, and Value goes up by one per
                // enumerated item.
                progressBar.Maximum = folder.Items.Count;

                progressBar.Visible = true;
                progressBar.Text = 0 + "/" + progressBar.Maximum + " Elemente";
                progressBar.Minimum = 0;
                progressBar.Value = 0;

                // One helper serves every item of this scan.
                MailAddressHelper mailAddressHelper = new MailAddressHelper(Application, HostMajorVersion);

                foreach (object item in folder.Items)
                {
                    // Value goes up before the item is processed, so after the last of N items it
                    // equals N, the Maximum. For 3 items it steps 1, 2, 3.
                    progressBar.Value += 1;
                    progressBar.Text = progressBar.Value + "/" + progressBar.Maximum + " Elemente";
                    // Update repaints the bar at once, because the loop gives the message queue no
                    // chance to redraw it.
                    progressBar.Update();

                    // An exception for one item, whether from the reply, the lookup or the list,
                    // is swallowed, so the scan moves on to the next item.
                    try
                    {
                        // Items that are not mails, such as meeting or report items, are skipped
                        // but still counted on the bar.
                        if (item is MailItem)
                        {
                            MailItem mailItem = (MailItem)item;
                            // Reply creates a new unsaved item that exists here only to resolve
                            // the sender address.
                            MailItem replyToMailItem = mailItem.Reply();
                            string replyAdress;
                            try
                            {
                                // Reply() addresses the reply to the sender of the scanned mail, so
                                // recipient 1 of the reply (Recipients is 1-based) is that sender.
                                // GetAddress turns its address entry into the text stored in the list.
                                replyAdress = mailAddressHelper.GetAddress(replyToMailItem.Recipients[1].AddressEntry.Address);
                            }
                            finally
                            {
                                // The reply is discarded so no draft is left behind, then released at
                                // once so each loop pass holds no extra COM references, also when
                                // the lookup throws.
                                replyToMailItem.Close(OlInspectorClose.olDiscard);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(replyToMailItem);
                            }

                            // Only addresses not already listed are added, so scanning the same
                            // folder twice adds nothing new.
                            if (!ownAddressesListBox.Items.Contains(replyAdress))
                            {
                                ownAddressesListBox.Items.Add(replyAdress);
                                // Repaints the list so the new entry shows while the loop is still
                                // running.
                                ownAddressesListBox.Update();
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(mailItem);
                        }
                    }
                    catch (System.Exception) { }

                    // Every item is released each pass, mail or not, so a large folder does not
                    // pile up live COM objects.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(item);
                }
            }
            // The bar is hidden after a finished scan and also when the user answers No.
            progressBar.Visible = false;
        }

        /// <summary>
        /// Adds the typed text as one more address after a pattern check. Unlike the scan, it does
        /// not look for an existing equal entry, and the text box keeps its text after adding. Text
        /// that fails the check, including text made only of spaces, is dropped without a message.
        /// </summary>
        private void addAddressButton_Click(object sender, EventArgs e)
        {
            // The pattern is not anchored, so the whole typed text is added as soon as it contains
            // an address-like part. Empty text is rejected before the regex runs.
            if (!string.IsNullOrEmpty(newAddressTextBox.Text) && Regex.IsMatch(newAddressTextBox.Text, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"))
            {
                ownAddressesListBox.Items.Add(newAddressTextBox.Text);
            }

        }

        private void SetupForm_Load(object sender, EventArgs e)
        {
            // Folder names are filled here on Load rather than in the constructor. Both run before
            // the form is shown, so the labels are set before the user sees them.
            version.Text = "Softwareversion: " + ProductVersion;
            folder1Name.Text = configuration.Folder1Name;
            folder2Name.Text = configuration.Folder2Name;
            folder3Name.Text = configuration.Folder3Name;
            folder4Name.Text = configuration.Folder4Name;
            folder5Name.Text = configuration.Folder5Name;
        }

        #endregion

    }
}
