/*
 * Wires Outlook toolbar, ribbon and context-menu buttons to a shared MailArchiver and prepares its
 * configuration when the add-in starts. On AddinInitialize the code makes sure the config folder
 * exists, rebuilds the config file from registry values when the file is missing or a reload flag
 * is set, and only then creates the archiver. Main-window buttons pass the active explorer's
 * selection to ArchiveMails or ArchiveMailsWithAttachments. Compose-window buttons pass the open
 * mail item to the send-and-archive methods. Every click handler depends on the archiver field, so
 * initialization must run before any button is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using AddinExpress.MSO;
using BusinessLogic;
using Microsoft.Office.Interop.Outlook;
using Action = System.Action;

namespace GALTAFEN
{
    /**
     * AddinExpress loads this Add-in when the host application starts and initializes a new instance of the AddinExpress.MSO.ADXAddinModule class.
     * All Add-in Express Add-ins are registered as managed Shared Add-ins to Microsoft Office client applications.
     * AddinExpress.MSO.ADXAddinModule is a required class that extends global application functionality. 
     * This object model provides the events that are raised when a COM add-in is connected or disconnected and when the host application collection of Explorer or 
     * Inspector object changes. The events are raised when users or programs take action and can be handled by your managed code. 
     * The code within these event handlers allows you to extend the application.
     * The Add-In design class inherits from AddinExpress.MSO.ADXAddinModule, which inherits from the System.ComponentModel.Component class.
     * Components are nonvisual classes that support design-time functionality.
     */


    [ProgId("GALTAFEN.AddinModule")]
    [Guid("FDA4E8AE-8079-4187-ABED-1BB4F06FE793")]
    public class AddinModule : ADXAddinModule {
        /// <summary>
        /// Created once in AddinModule_AddinInitialize and used by every click handler; it stays
        /// null until that event has run.
        /// </summary>
        Classes.MailArchiver archiver;
        private AddinExpress.MSO.ADXOlExplorerCommandBar galtaFen_ExplorerToolbar;
        public AddinExpress.MSO.ADXCommandBarButton galtaFen_archive;
        private System.Windows.Forms.ImageList imageList1;
        private AddinExpress.MSO.ADXCommandBarButton galtaFen_ArchiveWithAttachments;
        private AddinExpress.MSO.ADXCommandBarButton galtaFen_Setup;
        private AddinExpress.MSO.ADXRibbonTab galtaFen_ArchiveRibbon;
        private AddinExpress.MSO.ADXRibbonGroup galtaFen_archiveGroup;
        private AddinExpress.MSO.ADXRibbonGroup galtaFen_SetupGroup;
        private AddinExpress.MSO.ADXRibbonButton galtaFen_SetupRibbonButton;
        private AddinExpress.MSO.ADXRibbonButton galtaFen_archiveMailsRibbonButton;
        private AddinExpress.MSO.ADXRibbonButton galtaFen_archiveMailsAttachmentRibbonButton;
        private AddinExpress.MSO.ADXContextMenu galtaFenContextMenu;
        private AddinExpress.MSO.ADXCommandBarButton galtaFen_Context_archiveMails;
        private AddinExpress.MSO.ADXCommandBarButton galtaFen_Context_archiveMailsAttachments;
        private AddinExpress.MSO.ADXRibbonTab galtaFen_sendRibbon;
        private AddinExpress.MSO.ADXRibbonGroup galtaFen_sendandArchiveGroup;
        private AddinExpress.MSO.ADXRibbonButton galtaFen_sendAndArchive_RibbonButton;
        private AddinExpress.MSO.ADXRibbonButton galtaFen_sendAndArchiveAttachments_RibbonButton;
        private AddinExpress.MSO.ADXOlInspectorCommandBar galtaFen_InspectorToolbar;
        private AddinExpress.MSO.ADXCommandBarButton galtaFen_sendAndArchive_CommandBarButton;
        private AddinExpress.MSO.ADXCommandBarButton galtaFen_sendAndArchiveWithAttachments_CommandBarButton;
        /// <summary>
        /// Owns the designer-created components; GetContainer creates it lazily if it is still
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        public AddinModule()
        {
            // Runs before InitializeComponent so that controls created afterwards, such as those
            // in the setup dialog, use visual styles; styles are not applied to controls created
            // before this call.
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();
            }
        
        // This method is required to support the Visual Studio .NET Component Model (designer support); 
        // do not modify its content within the code editor - use the designer instead! 

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.galtaFen_ExplorerToolbar = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.galtaFen_archive = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.galtaFen_ArchiveWithAttachments = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.galtaFen_Setup = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.galtaFen_ArchiveRibbon = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.galtaFen_archiveGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.galtaFen_archiveMailsRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.galtaFen_archiveMailsAttachmentRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.galtaFen_SetupGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.galtaFen_SetupRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.galtaFenContextMenu = new AddinExpress.MSO.ADXContextMenu(this.components);
            this.galtaFen_Context_archiveMails = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.galtaFen_Context_archiveMailsAttachments = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.galtaFen_sendRibbon = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.galtaFen_sendandArchiveGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.galtaFen_sendAndArchive_RibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.galtaFen_sendAndArchiveAttachments_RibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.galtaFen_InspectorToolbar = new AddinExpress.MSO.ADXOlInspectorCommandBar(this.components);
            this.galtaFen_sendAndArchive_CommandBarButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            // 
            // galtaFen_ExplorerToolbar
            // 
            this.galtaFen_ExplorerToolbar.CommandBarName = "PC CADDIE (Haupttoolbar)";
            this.galtaFen_ExplorerToolbar.CommandBarTag = "b890f07c-0549-4095-98e1-97bcbc8625f1";
            this.galtaFen_ExplorerToolbar.Controls.Add(this.galtaFen_archive);
            this.galtaFen_ExplorerToolbar.Controls.Add(this.galtaFen_ArchiveWithAttachments);
            this.galtaFen_ExplorerToolbar.Controls.Add(this.galtaFen_Setup);
            this.galtaFen_ExplorerToolbar.Temporary = true;
            this.galtaFen_ExplorerToolbar.UpdateCounter = 9;
            // 
            // galtaFen_archive
            // 
            this.galtaFen_archive.BeginGroup = true;
            this.galtaFen_archive.Caption = "an PC CADDIE senden";
            this.galtaFen_archive.ControlTag = "9cb9a51d-e2f9-45af-9b85-58c042b862f1";
            this.galtaFen_archive.Image = 0;
            this.galtaFen_archive.ImageList = this.imageList1;
            this.galtaFen_archive.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_archive.Temporary = true;
            this.galtaFen_archive.UpdateCounter = 20;
            this.galtaFen_archive.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.galtaFen_archive_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "galtafenMail.png");
            this.imageList1.Images.SetKeyName(1, "galtafenMailAttachment.png");
            // 
            // galtaFen_ArchiveWithAttachments
            // 
            this.galtaFen_ArchiveWithAttachments.Caption = "an PC CADDIE senden (mit Anhang)";
            this.galtaFen_ArchiveWithAttachments.ControlTag = "4bb7737c-b171-4882-a17c-6e38e4cd4412";
            this.galtaFen_ArchiveWithAttachments.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_ArchiveWithAttachments.Temporary = true;
            this.galtaFen_ArchiveWithAttachments.UpdateCounter = 4;
            this.galtaFen_ArchiveWithAttachments.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.galtaFen_ArchiveWithAttachments_Click);
            // 
            // galtaFen_Setup
            // 
            this.galtaFen_Setup.Caption = "Einstellungen";
            this.galtaFen_Setup.ControlTag = "66c5270a-02f1-4784-bcb2-5ce1d03567dd";
            this.galtaFen_Setup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_Setup.Temporary = true;
            this.galtaFen_Setup.UpdateCounter = 4;
            this.galtaFen_Setup.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.galtaFen_Setup_Click);
            // 
            // galtaFen_ArchiveRibbon
            // 
            this.galtaFen_ArchiveRibbon.Caption = "PC CADDIE";
            this.galtaFen_ArchiveRibbon.Controls.Add(this.galtaFen_archiveGroup);
            this.galtaFen_ArchiveRibbon.Controls.Add(this.galtaFen_SetupGroup);
            this.galtaFen_ArchiveRibbon.Id = "adxRibbonTab_7dece2ffdbac407ea6ca1994bac596b3";
            this.galtaFen_ArchiveRibbon.KeyTip = "P";
            this.galtaFen_ArchiveRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // galtaFen_archiveGroup
            // 
            this.galtaFen_archiveGroup.Caption = "Archivieren";
            this.galtaFen_archiveGroup.Controls.Add(this.galtaFen_archiveMailsRibbonButton);
            this.galtaFen_archiveGroup.Controls.Add(this.galtaFen_archiveMailsAttachmentRibbonButton);
            this.galtaFen_archiveGroup.Id = "adxRibbonGroup_d986cd3c8fea4cdfab72311c82b419ce";
            this.galtaFen_archiveGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_archiveGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // galtaFen_archiveMailsRibbonButton
            // 
            this.galtaFen_archiveMailsRibbonButton.Caption = "an PC CADDIE senden";
            this.galtaFen_archiveMailsRibbonButton.Id = "adxRibbonButton_4b17cc31105b4b88b7f1fa76aae39427";
            this.galtaFen_archiveMailsRibbonButton.Image = 0;
            this.galtaFen_archiveMailsRibbonButton.ImageList = this.imageList1;
            this.galtaFen_archiveMailsRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_archiveMailsRibbonButton.KeyTip = "A";
            this.galtaFen_archiveMailsRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.galtaFen_archiveMailsRibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonControlSizeLarge;
            this.galtaFen_archiveMailsRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.galtaFen_archiveMailsRibbonButton_OnClick);
            // 
            // galtaFen_archiveMailsAttachmentRibbonButton
            // 
            this.galtaFen_archiveMailsAttachmentRibbonButton.Caption = "an PC CADDIE senden (mit Anhang)";
            this.galtaFen_archiveMailsAttachmentRibbonButton.Id = "adxRibbonButton_d7a7de0f98924be68252f4c0b0d68bba";
            this.galtaFen_archiveMailsAttachmentRibbonButton.Image = 1;
            this.galtaFen_archiveMailsAttachmentRibbonButton.ImageList = this.imageList1;
            this.galtaFen_archiveMailsAttachmentRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_archiveMailsAttachmentRibbonButton.KeyTip = "D";
            this.galtaFen_archiveMailsAttachmentRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.galtaFen_archiveMailsAttachmentRibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonControlSizeLarge;
            this.galtaFen_archiveMailsAttachmentRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.galtaFen_archiveMailsAttachmentRibbonButton_OnClick);
            // 
            // galtaFen_SetupGroup
            // 
            this.galtaFen_SetupGroup.Caption = "Einrichten";
            this.galtaFen_SetupGroup.Controls.Add(this.galtaFen_SetupRibbonButton);
            this.galtaFen_SetupGroup.Id = "adxRibbonGroup_c4b7d9e4d1f34ca4b6e8206ad1d1cdf3";
            this.galtaFen_SetupGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_SetupGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // galtaFen_SetupRibbonButton
            // 
            this.galtaFen_SetupRibbonButton.Caption = "Einstellungen";
            this.galtaFen_SetupRibbonButton.Id = "adxRibbonButton_a9d3fe301b96467788965a7ebcd8b3c7";
            this.galtaFen_SetupRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_SetupRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.galtaFen_SetupRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.galtaFen_SetupRibbonButton_OnClick);
            // 
            // galtaFenContextMenu
            // 
            this.galtaFenContextMenu.CommandBarName = "Context Menu";
            this.galtaFenContextMenu.CommandBarTag = "80bc9e96-e379-4356-8b08-86d72e8e2d54";
            this.galtaFenContextMenu.Controls.Add(this.galtaFen_Context_archiveMails);
            this.galtaFenContextMenu.Controls.Add(this.galtaFen_Context_archiveMailsAttachments);
            this.galtaFenContextMenu.SupportedApp = ((AddinExpress.MSO.ADXOfficeHostApp)(AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook));
            this.galtaFenContextMenu.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook));
            this.galtaFenContextMenu.Temporary = true;
            this.galtaFenContextMenu.UpdateCounter = 6;
            // 
            // galtaFen_Context_archiveMails
            // 
            this.galtaFen_Context_archiveMails.Caption = "an PC CADDIE senden";
            this.galtaFen_Context_archiveMails.ControlTag = "26dc3d9b-9f49-4589-b626-8e3074a92a3e";
            this.galtaFen_Context_archiveMails.Image = 0;
            this.galtaFen_Context_archiveMails.ImageList = this.imageList1;
            this.galtaFen_Context_archiveMails.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_Context_archiveMails.Temporary = true;
            this.galtaFen_Context_archiveMails.UpdateCounter = 6;
            this.galtaFen_Context_archiveMails.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.galtaFen_Context_archiveMails_Click);
            // 
            // galtaFen_Context_archiveMailsAttachments
            // 
            this.galtaFen_Context_archiveMailsAttachments.Caption = "an PC CADDIE senden (mit Anhang)";
            this.galtaFen_Context_archiveMailsAttachments.ControlTag = "4aa5ef8e-bc03-4100-b934-5d31c37067b5";
            this.galtaFen_Context_archiveMailsAttachments.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_Context_archiveMailsAttachments.Temporary = true;
            this.galtaFen_Context_archiveMailsAttachments.UpdateCounter = 4;
            this.galtaFen_Context_archiveMailsAttachments.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.galtaFen_Context_archiveMailsAttachments_Click);
            // 
            // galtaFen_sendRibbon
            // 
            this.galtaFen_sendRibbon.Caption = "PC CADDIE";
            this.galtaFen_sendRibbon.Controls.Add(this.galtaFen_sendandArchiveGroup);
            this.galtaFen_sendRibbon.Id = "adxRibbonTab_b510c9e78e8546d59e03da7411d6f872";
            this.galtaFen_sendRibbon.KeyTip = "P";
            this.galtaFen_sendRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose;
            // 
            // galtaFen_sendandArchiveGroup
            // 
            this.galtaFen_sendandArchiveGroup.Caption = "senden und mit PC CADDIE archivieren";
            this.galtaFen_sendandArchiveGroup.Controls.Add(this.galtaFen_sendAndArchive_RibbonButton);
            this.galtaFen_sendandArchiveGroup.Controls.Add(this.galtaFen_sendAndArchiveAttachments_RibbonButton);
            this.galtaFen_sendandArchiveGroup.Id = "adxRibbonGroup_c902a65e0c3a46b38257dab3be013656";
            this.galtaFen_sendandArchiveGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_sendandArchiveGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose;
            // 
            // galtaFen_sendAndArchive_RibbonButton
            // 
            this.galtaFen_sendAndArchive_RibbonButton.Caption = "senden und archivieren";
            this.galtaFen_sendAndArchive_RibbonButton.Id = "adxRibbonButton_8318b9b2ec5a46b1adce70e4016b1fe1";
            this.galtaFen_sendAndArchive_RibbonButton.Image = 0;
            this.galtaFen_sendAndArchive_RibbonButton.ImageList = this.imageList1;
            this.galtaFen_sendAndArchive_RibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_sendAndArchive_RibbonButton.KeyTip = "A";
            this.galtaFen_sendAndArchive_RibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose;
            this.galtaFen_sendAndArchive_RibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonControlSizeLarge;
            this.galtaFen_sendAndArchive_RibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.galtaFen_sendAndArchive_RibbonButton_OnClick);
            // 
            // galtaFen_sendAndArchiveAttachments_RibbonButton
            // 
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.Caption = "senden und archivieren (mit Anhang)";
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.Id = "adxRibbonButton_c9ef2621c07940abad56cb719f21a883";
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.Image = 1;
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.ImageList = this.imageList1;
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.KeyTip = "D";
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose;
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonControlSizeLarge;
            this.galtaFen_sendAndArchiveAttachments_RibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.galtaFen_sendAndArchiveAttachments_RibbonButton_OnClick);
            // 
            // galtaFen_InspectorToolbar
            // 
            this.galtaFen_InspectorToolbar.CommandBarName = "PC CADDIE (Senden-Toolbar)";
            this.galtaFen_InspectorToolbar.CommandBarTag = "4e99d7cc-a7b6-48d4-b117-681bcad38519";
            this.galtaFen_InspectorToolbar.Controls.Add(this.galtaFen_sendAndArchive_CommandBarButton);
            this.galtaFen_InspectorToolbar.Controls.Add(this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton);
            this.galtaFen_InspectorToolbar.Temporary = true;
            this.galtaFen_InspectorToolbar.UpdateCounter = 9;
            // 
            // galtaFen_sendAndArchive_CommandBarButton
            // 
            this.galtaFen_sendAndArchive_CommandBarButton.Caption = "senden und mit PC CADDIE archivieren";
            this.galtaFen_sendAndArchive_CommandBarButton.ControlTag = "1c6b72e0-5aa0-46a9-83ea-aed1fe0fd039";
            this.galtaFen_sendAndArchive_CommandBarButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_sendAndArchive_CommandBarButton.Temporary = true;
            this.galtaFen_sendAndArchive_CommandBarButton.UpdateCounter = 4;
            this.galtaFen_sendAndArchive_CommandBarButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.galtaFen_sendAndArchive_CommandBarButton_Click);
            // 
            // galtaFen_sendAndArchiveWithAttachments_CommandBarButton
            // 
            this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton.Caption = "senden und mit PC CADDIE archivieren (mit Anhang)";
            this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton.ControlTag = "f55c4017-61a1-4b7e-9758-13df357b2835";
            this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton.Temporary = true;
            this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton.UpdateCounter = 4;
            this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.galtaFen_sendAndArchiveWithAttachments_CommandBarButton_Click);
            // 
            // AddinModule
            // 
            this.AddinName = "GALTAFEN";
            this.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook));
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);

        }

        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Lazy creation means callers always get a container, even if InitializeComponent has
            // not run yet.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Called during COM registration of the assembly; Add-in Express registers the type as an
        /// Office add-in from here.
        /// </summary>
        [ComRegisterFunctionAttribute]
        public static void AddinRegister(System.Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// Counterpart of AddinRegister, called during COM unregistration.
        /// </summary>
        [ComUnregisterFunctionAttribute]
        public static void AddinUnregister(System.Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        /// <summary>
        /// Hides the base property with a typed version; the as-cast yields null when the current
        /// instance is not an AddinModule.
        /// </summary>
        public static new AddinModule CurrentInstance
        {
            get
            {
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }
        #endregion

        public Microsoft.Office.Interop.Outlook._Application  OutlookApp
        {
            get
            {
                // The as-cast yields null for any host that is not Outlook; SupportedApps limits
                // the add-in to Outlook.
                return this.HostApplication as Microsoft.Office.Interop.Outlook._Application ;
            }
        }

        // button click events

        // PC CADDIE "Einstellungen" ribbon button
        private void galtaFen_SetupRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // The dialog gets the Outlook application and host major version; the using block
            // disposes the form once the modal dialog closes.
            using (GALTAFEN.Dialogs.SetupForm form = new Dialogs.SetupForm(this.OutlookApp, this.HostMajorVersion))
            {
                form.ShowDialog();
            }
        }

        // PC CADDIE "Einstellungen" command bar button in the Windows system command bar
        private void galtaFen_Setup_Click(object sender)
        {
            // Opens the same setup dialog as the ribbon button, so the command bar and ribbon
            // entry points behave identically.
            using (GALTAFEN.Dialogs.SetupForm form = new Dialogs.SetupForm(this.OutlookApp, this.HostMajorVersion))
            {
                form.ShowDialog();
            }
        }

        /**
         * Initialize Add-In
         */
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            // The key is opened writable so the one-shot OutlookReloadConfig flag can be reset
            // below; key is null when it does not exist, and every registry read further down
            // is guarded by that.
            RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\SSS\\PC CADDIE", true);
            // When set, this flag forces the config file to be rebuilt from the registry even
            // though it already exists. A DWORD value converts as nonzero to true and 0 to false;
            // for example, 1 turns loadRegKey on.
            bool loadRegKey = false;
            if (key != null && key.GetValue("OutlookReloadConfig") != null)
            {
                loadRegKey = Convert.ToBoolean(key.GetValue("OutlookReloadConfig"));
            }
            /*
             * First check if config folder and file exists
             * -> no load from registry!
             */
            if (!Directory.Exists(Classes.Global.ConfigFolder))
            {
                // The folder must exist before SaveConfig writes the file into it below.
                Directory.CreateDirectory(Classes.Global.ConfigFolder);
            }

            // read from registry and write to file
            if (!File.Exists(Classes.Global.ConfigFile) || loadRegKey)
            {
                // Defaults for a missing or empty registry key: folder 1 active and a prompt
                // before saving. A config file is written even when key is null, so the file always
                // exists after this block.
                Configuration conf = new Configuration();
                conf.ActiveFolder = 1;
                conf.AskWhenSaving = true;
                if (key != null)
                {
                    // Convert.ToString turns a missing registry value into an empty string rather
                    // than null, so each folder and name is an empty string when it is absent.
                    string folder1 = Convert.ToString(key.GetValue("OutlookFolder1"));
                    string folder2 = Convert.ToString(key.GetValue("OutlookFolder2"));
                    string folder3 = Convert.ToString(key.GetValue("OutlookFolder3"));
                    string folder4 = Convert.ToString(key.GetValue("OutlookFolder4"));
                    string folder5 = Convert.ToString(key.GetValue("OutlookFolder5"));

                    string folder1Name = Convert.ToString(key.GetValue("OutlookFolder1Name"));
                    string folder2Name = Convert.ToString(key.GetValue("OutlookFolder2Name"));
                    string folder3Name = Convert.ToString(key.GetValue("OutlookFolder3Name"));
                    string folder4Name = Convert.ToString(key.GetValue("OutlookFolder4Name"));
                    string folder5Name = Convert.ToString(key.GetValue("OutlookFolder5Name"));

                    if (key.GetValue("OutlookAskWhenSaving") != null)
                    {
                        // The value goes through Int32 first, so both a DWORD and a numeric string
                        // work. For example, 0 gives false and 1 gives true.
                        conf.AskWhenSaving = Convert.ToBoolean(Convert.ToInt32(key.GetValue("OutlookAskWhenSaving")));
                    }
                    string ownAddresses = Convert.ToString(key.GetValue("OutlookOwnAddresses"));

                    int activeFolder;
                    // A missing value becomes an empty string, which fails TryParse and leaves the
                    // default of 1; a stored "3" makes folder 3 active.
                    if (Int32.TryParse(Convert.ToString(key.GetValue("OutlookActiveFolder")), out activeFolder))
                    {
                        conf.ActiveFolder = activeFolder;
                    }

                    // Set this _after_ conf.ActiveFolder otherwise the setter for "ActiveFolderName" is not called!
                    conf.Folder1 = folder1;
                    conf.Folder2 = folder2;
                    conf.Folder3 = folder3;
                    conf.Folder4 = folder4;
                    conf.Folder5 = folder5;

                    conf.Folder1Name = folder1Name;
                    conf.Folder2Name = folder2Name;
                    conf.Folder3Name = folder3Name;
                    conf.Folder4Name = folder4Name;
                    conf.Folder5Name = folder5Name;

                    // Spaces are removed everywhere, not only at the ends, and the list is split
                    // on commas. For example, "x , y" becomes "x,y" and then {"x", "y"}. A
                    // trailing comma adds an empty entry.
                    if (!string.IsNullOrEmpty(ownAddresses))
                    {
                        ownAddresses = ownAddresses.Trim();
                        ownAddresses = ownAddresses.Replace(" ", "");
                        string[] ownAddressArray;
                        if (ownAddresses.Contains(","))
                        {
                            ownAddressArray = ownAddresses.Split(new char[] { ',' });
                        }
                        else
                        {
                            ownAddressArray = new string[1] {ownAddresses};
                        }
                        conf.OwnAddresses.AddRange(ownAddressArray);
                    }

                    // The flag is reset to 0 only here, inside the rebuild branch, so the next
                    // start reuses the saved file unless something sets the flag again.
                    if (key.GetValue("OutlookReloadConfig") != null)
                    {
                        // reset value
                        key.SetValue("OutlookReloadConfig", 0, RegistryValueKind.DWord);
                    }
                }
                // Once this file exists, later starts skip the registry entirely unless the reload
                // flag is set.
                conf.SaveConfig(Classes.Global.ConfigFile);
            }
            if (key != null)
            {
                // Releases the registry handle that was opened writable at the top of the method.
                key.Close();
            }

            // initialize Mail Archiver
            archiver = new Classes.MailArchiver(this.HostMajorVersion, this.OutlookApp);
        }

        /**
         * for explication: 
         * http://group.add-in-express.com/forums/13/t/6216.aspx
         */

        /**
         * Context Menu
         */

        private void galtaFen_Context_archiveMails_Click(object sender)
        {
            // Archiving runs only when at least one item is selected, so an empty selection does
            // nothing. ActiveExplorer is queried again for the selection that is passed on.
            if (this.OutlookApp.ActiveExplorer().Selection.Count > 0)
            {
                this.archiver.ArchiveMails(this.OutlookApp.ActiveExplorer().Selection);
            }
        }

        /// <summary>
        /// Same selection guard as the plain context-menu handler, but it calls the variant that
        /// includes attachments.
        /// </summary>
        private void galtaFen_Context_archiveMailsAttachments_Click(object sender)
        {
            if (this.OutlookApp.ActiveExplorer().Selection.Count > 0)
            {
                this.archiver.ArchiveMailsWithAttachments(this.OutlookApp.ActiveExplorer().Selection);
            }
        }


        /**
         * Explorer Toolbar
         */

        private void galtaFen_archive_Click(object sender)
        {
            // Same as the context-menu handler; the main toolbar button and the context menu
            // archive the identical selection.
            if (this.OutlookApp.ActiveExplorer().Selection.Count > 0)
            {
                this.archiver.ArchiveMails(this.OutlookApp.ActiveExplorer().Selection);
            }
        }

        /// <summary>
        /// Toolbar counterpart of the context-menu variant with attachments.
        /// </summary>
        private void galtaFen_ArchiveWithAttachments_Click(object sender)
        {
            if (this.OutlookApp.ActiveExplorer().Selection.Count > 0)
            {
                this.archiver.ArchiveMailsWithAttachments(this.OutlookApp.ActiveExplorer().Selection);
            }
        }

        /**
         * Ribbon Controls
         */

        // PC CADDIE archive button
        private void galtaFen_archiveMailsRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Ribbon entry point for the same selection-based archiving as the toolbar and context
            // menu.
            if (this.OutlookApp.ActiveExplorer().Selection.Count > 0)
            {
                this.archiver.ArchiveMails(this.OutlookApp.ActiveExplorer().Selection);
            }
        }

        // PC CADDIE archive with Attachment button
        private void galtaFen_archiveMailsAttachmentRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Ribbon variant with attachments; image index 1 in imageList1 marks it.
            if (this.OutlookApp.ActiveExplorer().Selection.Count > 0)
            {
                this.archiver.ArchiveMailsWithAttachments(this.OutlookApp.ActiveExplorer().Selection);
            }
        }


        /**
         * Inspector Menu
         */

        // send and archive
        private void galtaFen_sendAndArchive_RibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // ActiveInspector is null when no item window is open, and CurrentItem may be null
            // too, so both are checked before the type test.
            if (this.OutlookApp.ActiveInspector() != null && this.OutlookApp.ActiveInspector().CurrentItem != null)
            {
                // Only mail items are passed on; any other item type open in the inspector is
                // ignored without feedback.
                if (this.OutlookApp.ActiveInspector().CurrentItem is MailItem)
                {
                    this.archiver.SendAndArchiveMail(this.OutlookApp.ActiveInspector().CurrentItem as MailItem);
                }
            }
        }

        // send and archive with Attachment
        private void galtaFen_sendAndArchiveAttachments_RibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Same inspector and item checks as the plain send-and-archive ribbon button, but it
            // calls the variant with attachments.
            if (this.OutlookApp.ActiveInspector() != null && this.OutlookApp.ActiveInspector().CurrentItem != null)
            {
                if (this.OutlookApp.ActiveInspector().CurrentItem is MailItem)
                {
                    this.archiver.SendAndArchiveWithAttachmentsMail(this.OutlookApp.ActiveInspector().CurrentItem as MailItem);
                }
            }
        }

        // send and archive with Attachment
        private void galtaFen_sendAndArchiveWithAttachments_CommandBarButton_Click(object sender)
        {
            // Command bar counterpart of the ribbon button with attachments; it applies the same
            // null and MailItem checks.
            if (this.OutlookApp.ActiveInspector() != null && this.OutlookApp.ActiveInspector().CurrentItem != null)
            {
                if (this.OutlookApp.ActiveInspector().CurrentItem is MailItem)
                {
                    this.archiver.SendAndArchiveWithAttachmentsMail(this.OutlookApp.ActiveInspector().CurrentItem as MailItem);
                }
            }
        }

        // send and archive
        private void galtaFen_sendAndArchive_CommandBarButton_Click(object sender)
        {
            // Command bar counterpart of the plain send-and-archive ribbon button.
            if (this.OutlookApp.ActiveInspector() != null && this.OutlookApp.ActiveInspector().CurrentItem != null)
            {
                if (this.OutlookApp.ActiveInspector().CurrentItem is MailItem)
                {
                    this.archiver.SendAndArchiveMail(this.OutlookApp.ActiveInspector().CurrentItem as MailItem);
                }
            }
        }

    }
}
