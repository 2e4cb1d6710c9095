/*
 * Builds and lays out the main designer window. The constructor loads `settings`, enables or
 * disables professional features from the product key or trial, sets the updater proxy and hooks a
 * copy-data channel so a second launch hands its project to this window. It stores any
 * command-line project for `SetupObteNix`, which runs from `OnLoad`, or from
 * `automaticUpdater_ClosingAborted` when an install close is called off. `SetupObteNix` fits the
 * saved or centred window to the screen before opening that project. `SetupDesigner` fills shared
 * image lists, sorters, themes and the toolbox. Layout handlers reposition each panel's controls
 * through the small `Resize*` helpers at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using obteNix.Icons;
using obteNix.Properties;

using wyDay.Controls;


namespace obteNix
{
    public partial class frmMain : Form
    {
        #region Variables

        /// <summary>
        /// Shared by every stage below: loaded in the constructor, read during setup, and written
        /// back with the window position and size when a resize begins or ends in the normal state.
        /// </summary>
        private readonly Settings settings = new Settings();

        private readonly List<Project> Projects = new List<Project>(1);

        private int RevisionTabsLoaded = -2;
        /// <summary>
        /// Three rows of four entries, each starting at -1; `RevisionsLoaded` below also has four
        /// slots, all null at first.
        /// </summary>
        private readonly int[,] SectionsLoaded = new[,]{ {-1, -1, -1, -1},
                                                {-1, -1, -1, -1},
                                                {-1, -1, -1, -1} };
        private readonly Revision[] RevisionsLoaded = new Revision[4];

        /// <summary>
        /// Bound to this form's window handle in the constructor; data sent on the "obteNix"
        /// channel raises `DataReceived`, handled by `CopyData_DataReceived`.
        /// </summary>
        private readonly CopyData copyData = new CopyData();

        private readonly ToolTip errorTooltip = new ToolTip();
        private int RevisionContextOver = -1;

        private bool m_AsyncButtonsEnabled = true;

        /// <summary>
        /// Receives the `settings` reference in `SetupDesigner`.
        /// </summary>
        private readonly ServerBrowser sBrowser = new ServerBrowser();

        #endregion

        #region Initilize Form

        public frmMain(string[] args)
        {
            // Set before `InitializeComponent`, so the controls it creates pick up the system
            // message-box font unless they set their own font.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            //This is here to remove odd borders when obteNix series is run on earlier versions of the OS
            toolStrip1.Renderer = new TSRendererNoBorder();

            // These minimums constrain the splitter set just below. For example, a 800-pixel-wide
            // split with a 4-pixel splitter gives 800 - 4 - 270 = 526, which leaves Panel2 at
            // exactly its 270-pixel minimum.
            regSplit.Panel1MinSize = 200;
            regSplit.Panel2MinSize = 270;
            // Windows moves the splitter to give the fixed Panel2 its minimum; Mono does not
            regSplit.SplitterDistance = regSplit.Width - regSplit.SplitterWidth - regSplit.Panel2MinSize;

            //Setup the custom tab designer
            ProjectsTabStrip.Add("Start Page", pageStart, false);
            ProjectsTabStrip.DefaultPage = pageDesigner;

            ProjectsTabStrip.AllTabsTooltip = "List all projects";


            //Determine if obteNix is in trial mode, and set trial information
            ProductKeyType = ProductKey.GetProductType();

            // Must run before the trial check, the proxy, history and update-type steps, since all
            // of them read values from `settings`.
            settings.LoadSettings();

            // Stays 0 when a product key is present, so the trial notice below is skipped. A
            // result of 0 from `GetTrialDaysLeft` also skips it, and in that case the professional
            // features are disabled.
            int trialDaysLeft = 0;

            //See if obteNix is in trial mode
            if(ProductKeyType == ProductKeyType.Nothing)
            {
                trialDaysLeft = settings.Trial.GetTrialDaysLeft();

                //Disable the professional features if the trial has expired
                if (trialDaysLeft == 0)
                    DisableProfessionalFeatures();
                else
                    EnableProfessionalFeatures(false);
            }
            else
            {
                // In this branch a product key is present, so the comparison evaluates to false
                // and false is passed.
                EnableProfessionalFeatures(ProductKeyType == ProductKeyType.Nothing);
            }


            //Display the trial information
            if (trialDaysLeft != 0)
            {
                // For example, 12 days left shows "12 days left in the obteNix trial".
                boxProfInfo.Text = trialDaysLeft + " days left in the obteNix trial";
                boxProfInfo.Visible = true;
            }


            //If the software has to use a special proxy, set it
            if (settings.ProxyType == ProxyType.CustomProxy)
                automaticUpdater.wyUpdateCommandline = "/proxy:\"http://" + settings.ProxyAddress +
                                                                      ":" + settings.ProxyPort + "\"";

            //Set the boxProfInfo location (to the bottom right)
            boxProfInfo.Location = new Point(boxProfInfo.Parent.ClientRectangle.Width - boxProfInfo.Width - 5,
                                             boxProfInfo.Parent.ClientRectangle.Height - boxProfInfo.Height - 5);

            // Fills the recent-projects history from the list stored in settings.
            ProjectHistoryList.IntitalizeHistory(settings.History);

            //Setup the auto update component
            automaticUpdater.UpdateType = settings.DesignerUpdate;

            //Check for any commandline arguments
            if (args.Length > 0 && File.Exists(args[0]))
            {
                // Only the first argument is used, and only when it names an existing file. It is
                // opened at the end of `SetupObteNix`, after the window has been placed.
                commandLineProjectFilename = args[0];
            }

            //Prevent .wypf file extension from launching another instance of obteNix
            copyData.AssignHandle(Handle);
            // Project data arriving on this channel is opened in this window by
            // `CopyData_DataReceived`.
            copyData.Channels.Add("obteNix");
            copyData.DataReceived += CopyData_DataReceived;


            //Create the error popup window

            errorPopup = new Popup(errorContainer = new ErrorPopup())
                             {
                                 Resizable = true
                             };

            // A saved width of 50 or less, such as a zero size, is ignored, and the popup keeps
            // the size it was created with.
            if (settings.ErrorWindowSize.Width > 50)
                errorPopup.Size = settings.ErrorWindowSize;

            // Double-clicking an entry in the error list is routed to
            // `errorContainer_ItemDoubleClicked`.
            errorContainer.ItemDoubleClicked += errorContainer_ItemDoubleClicked;

            // The link uses the form's font family, enlarged to 14 points.
            linkVideoTutorial.Font = new Font(Font.FontFamily, 14);
        }

        /// <summary>
        /// Decodes the received bytes into `wyDesignerArgs` and restores the window if it is
        /// minimized. It opens only the first argument, with the same `true` flag used for a
        /// command-line project.
        /// </summary>
        private void CopyData_DataReceived(object sender, DataReceivedEventArgs e)
        {
            //Bring obteNix to front
            NativeMethods.wyDesignerArgs data = NativeMethods.wyDesignerArgs.FromByteArray(e.Data);

            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            OpenProjectFile(data.args[0], true);
        }

        /// <summary>
        /// When the updater is closing the program to install an update, setup is skipped here. If
        /// that close is cancelled, `automaticUpdater_ClosingAborted` runs `SetupObteNix` instead.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!automaticUpdater.ClosingForInstall)
                SetupObteNix();

            base.OnLoad(e);
        }

        private void automaticUpdater_ClosingAborted(object sender, EventArgs e)
        {
            SetupObteNix();
        }

        /// <summary>
        /// Restores the saved window geometry, clamped to the working area, or centres the window
        /// when none is saved. It then applies the saved window state, moves the status panel, and
        /// opens any command-line project.
        /// </summary>
        private void SetupObteNix()
        {
            if (settings.WindowPositionSet)
            {
                // Manual start position is needed, or Windows Forms would ignore the `Location`
                // assigned below.
                StartPosition = FormStartPosition.Manual;
                // The working area comes from the screen that holds the saved position, measured
                // with the saved height.
                Point windowPosition = settings.WindowPosition;

                //make sure the entire form will be displayed
                Rectangle workingRect = Screen.GetWorkingArea(new Rectangle(settings.WindowPosition, new Size(Width, settings.WindowSize.Height)));

                //set the window size & adjust its height if needed
                Size = settings.WindowSize;
                // When the screen is shorter than the form, the form is shrunk to fit the working
                // area; otherwise the saved height stands.
                if (workingRect.Height < Height)
                    Height = workingRect.Height;


                //if the dialog will be too wide
                if (windowPosition.X + Width > workingRect.Right)
                    windowPosition.X = workingRect.Right - Width;
                else if (windowPosition.X < workingRect.X)
                    windowPosition.X = workingRect.X;

                //if the dialog will be too tall
                if (windowPosition.Y + Height > workingRect.Bottom)
                    windowPosition.Y = workingRect.Bottom - Height;
                else if (windowPosition.Y < workingRect.Y)
                    windowPosition.Y = workingRect.Y;

                // Worked example: with a working area whose right edge is 1920, a form 1000 wide
                // and a saved X of 1200, the sum 2200 passes the edge, so X becomes 920. A saved X
                // left of the area's own X is raised to it instead.
                Location = windowPosition;
            }
            else // set startup location to center of screen
            {
                // The working area is taken from the screen holding the form's current location.
                Rectangle workingRect = Screen.GetWorkingArea(Location);

                // a form taller or wider than the screen is shrunk to fit, as a saved height is above
                if (workingRect.Height < Height)
                    Height = workingRect.Height;
                if (workingRect.Width < Width)
                    Width = workingRect.Width;

                StartPosition = FormStartPosition.Manual;
                // The centre is computed from the working area's width and height only. For
                // example, a 1920x1040 area and a 1000x700 form give a location of (460, 170).
                Location = new Point((workingRect.Width / 2) - (Width / 2),
                                      (workingRect.Height / 2) - (Height / 2));
            }

            // A saved minimized state is not restored, so the program never opens minimized.
            if (settings.WindowState != FormWindowState.Minimized)
                WindowState = settings.WindowState;

            //Move the status panel to the bottom right of the window (once the window is fitted to
            //the screen: Mono does not move the hidden, anchored panel when the window shrinks)
            statusPanel.Top = statusPanel.Parent.ClientRectangle.Height - statusPanel.Height - 5;
            // Both offsets use the parent's client rectangle, so the panel sits 5 pixels in from
            // the right and bottom edges.
            statusPanel.Left = statusPanel.Parent.ClientRectangle.Width - statusPanel.Width - 5;

            // Opened last, once the window has its final size and place.
            if (!string.IsNullOrEmpty(commandLineProjectFilename))
                OpenProjectFile(commandLineProjectFilename, true);
        }

        #region Setup obteNix Designer

        void SetupDesigner()
        {
            // A single system image list stored statically on `Project` is shared by the files
            // tree, the registry tree and the upload browser.
            Project.SystemImageList = new SystemImageList(SystemImageListSize.SmallIcons);
            SystemImageListHelper.SetTreeViewImageList(treeFiles, Project.SystemImageList, false);
            SystemImageListHelper.SetTreeViewImageList(treeRegistry, Project.SystemImageList, false);
            SystemImageListHelper.SetListViewImageList(lstUploadBrowser, Project.SystemImageList, false);
            
            // The three images below are appended in order, so index 0 is `site_both`, 1 is
            // `site_server` and 2 is `site_update` for `lstDownloadSites`.
            Project.ImageList = new ImageList(){ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit};

            Project.ImageList.Images.Add(Resources.site_both);
            Project.ImageList.Images.Add(Resources.site_server);
            Project.ImageList.Images.Add(Resources.site_update);
            lstDownloadSites.ImageList = Project.ImageList;


            //Set the node sorters for the custom lists

            treeFiles.TreeViewNodeSorter = new FilesNodeSorter();
            lstUploadBrowser.ListViewItemSorter = new UploadFilesNodeSorter();

            sBrowser.Settings = settings;

            lstUpdateActions.TreeViewNodeSorter = new UpdateActionSorter();

            //Start loading the icon themes

            settings.LoadImageTemplates();

            // Theme names are added in the order of `settings.ImageThemes`, after
            // `LoadImageTemplates` has filled that list.
            foreach (ClientTheme theme in settings.ImageThemes)
            {
                cmbThemes.Items.Add(theme.Name);
            }

            //Setup the languages panel
            SetupLanguagePanel();

            //Setup the designer toolbox (on the left of the window)

            designerToolbox.AddGroup("General Information", "Set your product and company names.", Resources.generalinfoS);
            // The first argument matches the position of the groups added in this block: 0 is
            // General Information, 1 is Update Information and 2 is Download Sites. Each group is
            // added before its items.
            designerToolbox.AddItem(0, "Theme", "Choose the graphical theme of wyUpdate.", Resources.appearanceS);
            designerToolbox.AddItem(0, "Languages", "Choose the languages to include with wyUpdate.", Resources.languageS);

            designerToolbox.AddGroup("Update Information", "Set the version number and a brief description of changes in the update.", Resources.updateinfoS);
            designerToolbox.AddItem(1, "Files & Folders", "Choose the files and folders to be included with the new update.", Resources.filesS);
            designerToolbox.AddItem(1, "Registry Changes", "Choose the registry keys and values to be created, modified, or deleted when the update is installed.", Resources.registryS);
            designerToolbox.AddItem(1, "Update Actions", "Actions to be run before and after your updates have completed.", Resources.actionsS);

            designerToolbox.AddGroup("Download Sites", "Set the sites where wyUpdate will download your updates from.", Resources.sitesS);
            designerToolbox.AddItem(2, "Build wyUpdate & Updates", "Create wyUpdate and the updates for your product.", Resources.buildS);
            designerToolbox.AddItem(2, "Upload the Updates", "Upload the updates to your website.", Resources.uploadS);

            designerToolbox.SelectChanged += designerToolbox_SelectChanged;

            // The text is fitted before the saved collapsed state is applied.
            designerToolbox.FitText();
            designerToolbox.Collapsed = settings.DesignerToolboxCollapsed;


            //Set the header title's font (based on the form's font)
            lblHeaderTitle.Font = new Font(Font, FontStyle.Bold);

            //Move the theme buttons to the correct space

            int origCmbTop = cmbThemes.Top;

            // The new-theme group is placed directly under the header overlay. The combo box then
            // takes the name box's top, offset by the group's top, so the two line up.
            grpNewTheme.Top = overlayHeader.Bottom;
            cmbThemes.Top = txtThemeName.Top + grpNewTheme.Top;


            // `origCmbTop` now holds how far the combo box moved up. For example, a move from 100
            // to 80 gives 20, so the label and Edit button below also rise by 20, and a downward
            // move gives a negative value.
            origCmbTop -= cmbThemes.Top;

            lblThemeChoose.Top -= origCmbTop;
            btnEditTheme.Top -= origCmbTop;
            // The New and Remove buttons copy the Edit button's adjusted top.
            btnNewTheme.Top = btnRemoveTheme.Top = btnEditTheme.Top; //does not need any repositioning

            //change the font of status titles on the check panel

            lblTitleChangedClient.Font = lblTitleRebuildwyUpdate.Font = new Font(Font, FontStyle.Bold);

            // Removing an upload site or an update action on a `Project` calls the same handlers
            // as the matching discard buttons.
            Project.UploadSiteRemoved += btnDiscardUploadSite_Click;
            Project.UpdateActionRemoved += btnDiscardActionChanges_Click;

            // Marks the designer as set up once every step above has run.
            designerBeenSetup = true;
        }

        #endregion

        #region Resize New Update Info Form

        /// <summary>
        /// Position and size are saved only in the normal state, so maximized bounds never replace
        /// the restored ones. `OnResizeEnd` repeats this with the final bounds.
        /// </summary>
        protected override void OnResizeBegin(EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                settings.WindowPosition = Location;
                settings.WindowSize = Size;
            }

            base.OnResizeBegin(e);
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                settings.WindowPosition = Location;
                settings.WindowSize = Size;
            }

            base.OnResizeEnd(e);
        }

        /// <summary>
        /// Skips layout while the form is closing or when no panel is shown.
        /// </summary>
        private void CurrentPanel_Layout(object sender, LayoutEventArgs e)
        {
            if (CurrentPanel == null || formIsClosing)
                return;

            ResizeCurrentPanel();
        }

        /// <summary>
        /// Lays out the controls of the shown panel, chosen by its `Name`; names not listed do
        /// nothing. Nothing is done while minimized, so controls are not sized against the
        /// minimized window.
        /// </summary>
        private void ResizeCurrentPanel()
        {
            if (CurrentPanel == null || WindowState == FormWindowState.Minimized)
                return;

            switch (CurrentPanel.Name)
            {
                case "panGeneralInfo":
                    // Each box fills the parent's width, keeping 11 pixels on the right and at
                    // least 100 wide.
                    ResizeControlWidth(txtCompanyName, null, null, false, 11, 100);
                    ResizeControlWidth(txtProductName, null, null, false, 11, 100);

                    break;

                case "panClientTheme":
                    const int THEME_PAD = 6;
                    // Centres the header and welcome overlays as one block with a 6-pixel gap. For
                    // example, a 600-wide parent with overlays 300 and 200 wide gives 300 - 506/2
                    // = 47.
                    int divTopLeft = overlayHeader.Parent.Width/2 -
                                     (overlayHeader.Width + overlayWelcome.Width + THEME_PAD)/2;

                    // The block never starts left of 18 pixels, even when the parent is too narrow
                    // to centre it.
                    if( divTopLeft < 18)
                        divTopLeft = 18;

                    overlayHeader.Left = divTopLeft;

                    overlayWelcome.Left = THEME_PAD + overlayHeader.Right;

                    // The buttons are chained right to left: Remove sits 5 from the edge, New 3
                    // left of Remove, and Edit 3 left of New. Each call reads the `Left` just set
                    // by the one before, so the order matters.
                    ResizeAlignRight(btnRemoveTheme, 5);
                    ResizeAlignRight(btnNewTheme, btnRemoveTheme, 3);
                    ResizeAlignRight(btnEditTheme, btnNewTheme, 3);

                    // The combo box ends 5 pixels before the Edit button placed above.
                    ResizeControlWidth(cmbThemes, btnEditTheme, 5);

                    ResizeControlWidth(grpNewTheme, null, null, true, 0);
                    
                    ResizeAlignRight(btnBrowseTopImg, 0);
                    ResizeControlWidth(txtTopImg, btnBrowseTopImg, 5);

                    ResizeAlignRight(btnBrowseSideImg, 0);
                    ResizeControlWidth(txtSideImg, btnBrowseSideImg, 5);

                    // The theme name box ends 5 pixels before the side-image browse button, like
                    // the side-image path box.
                    ResizeControlWidth(txtThemeName, btnBrowseSideImg, 5);

                    break;

                case "panClientLanguage":
                    // The list's width is set first, leaving room for the button width, a right
                    // margin equal to its left one, and 11 pixels. The buttons then attach 5
                    // pixels past the list's new right edge.
                    ResizeControlWidth(listLanguages, btnNewLanguage, null, true, 11);
                    ResizeAttachRight(btnNewLanguage, listLanguages, 5);
                    ResizeAttachRight(btnEditLanguage, listLanguages, 5);
                    ResizeAttachRight(btnRemoveLanguage, listLanguages, 5);

                    listLanguages.Height = panTranslationTop.Height - listLanguages.Top - 10;

                    break;

                case "panNewUpdateInfo":
                    ResizeControlWidth(txtCurrentVersion, null, null, false, 11, 100);
                    ResizeControlWidth(txtChanges, null, null, false, 11, 100);

                    // Fills the remaining height, keeping 10 pixels above the parent's bottom.
                    txtChanges.Height = txtChanges.Parent.Height - txtChanges.Top - 10;

                    break;

                case "panUpdateFilesFolders":
                    // The tree keeps at least 200 pixels; the four buttons then attach to its new
                    // right edge.
                    ResizeControlWidth(treeFiles, btnAddFiles, null, true, 11, 200);
                    ResizeAttachRight(btnAddFiles, treeFiles, 5);
                    ResizeAttachRight(btnAddFolder, treeFiles, 5);
                    ResizeAttachRight(btnNewFolder, treeFiles, 5);
                    ResizeAttachRight(btnRemoveFileFolder, treeFiles, 5);

                    ResizeControlWidth(txtFandF_Filename, null, null, false, 11, 100);
                    // These three boxes copy the file name box's width, so it must be sized first.
                    txtFandF_LocalPath.Width =
                        txtShortcutWorkingDir.Width =
                        txtShortcutDescription.Width =
                        txtFandF_Filename.Width;

                    ResizeControlWidth(panFileExtended, null, null, true, 0, 250);
                    
                    // The exceptions box starts at the check box's right edge, and its width is
                    // then fitted to the parent.
                    txtRollbackExceptions.Left = chkRollbackOnExecFailure.Right;
                    ResizeControlWidth(txtRollbackExceptions, null, null, false, 11);

                    ResizeControlWidth(txtCommandLineSwitches, null, null, false, 11);

                    ResizeTreeFiles();

                    break;

                case "panUpdateActions":
                    ResizeAlignRight(btnNewAction, 11);
                    ResizeAlignRight(btnEditAction, 11);
                    ResizeAlignRight(btnDeleteAction, 11);

                    ResizeControlWidth(lstUpdateActions, btnNewAction, null, true, 0);

                    ResizeControlWidth(grpAction, null, null, true, 0);

                    ResizeControlWidth(txtServiceStartArgs, null, null, false, 0);

                    // The extra height layout runs only when the action group is shown with the
                    // second action type (index 1) selected.
                    if (grpAction.Visible && cmbUpdateActions.SelectedIndex == 1)
                    {
                        grpAction.Height = grpAction.Parent.Height - grpAction.Top;

                        // The arguments box stops above the Add button, leaving room for its
                        // description label plus 10 pixels; the label then sits 5 pixels below the
                        // box.
                        txtServiceStartArgs.Height = btnAddAction.Top - txtServiceStartArgs.Top -
                            lblServiceStartArgsDescr.Height - 10;

                        lblServiceStartArgsDescr.Top = txtServiceStartArgs.Bottom + 5;
                    }
                    break;

                case "panSites":
                    ResizeControlWidth(lblServerDescr, null, null, false, 0);

                    // The description label's width can change its height, so the box below is
                    // re-attached under it. The difference in tops then shifts the other controls
                    // the same way.
                    int origTop = txtDownloadSite.Top;
                    ResizeAttachBottom(txtDownloadSite, lblServerDescr, 10);

                    // For example, if the label grows 15 pixels, the box's top rises from 100 to
                    // 115 and `heightChange` is -15. Subtracting that moves each listed control
                    // down 15.
                    int heightChange = origTop - txtDownloadSite.Top;
                    if (heightChange != 0)
                    {
                        btnAddServerSite.Top -= heightChange;
                        lstDownloadSites.Top -= heightChange;
                        btnUpServerSite.Top -= heightChange;
                        btnDownServerSite.Top -= heightChange;
                        btnRemoveServerSite.Top -= heightChange;
                    }

                    ResizeAlignRight(btnAddServerSite, 11);
                    ResizeControlWidth(txtDownloadSite, btnAddServerSite, null, true, 5);

                    // Leaves room for both the Add and Up button widths, plus equal side margins
                    // and 10 pixels.
                    ResizeControlWidth(lstDownloadSites, btnAddServerSite, btnUpServerSite, true, 10);
                    ResizeAttachRight(btnUpServerSite, lstDownloadSites, 5);
                    ResizeAttachRight(btnDownServerSite, lstDownloadSites, 5);
                    ResizeAttachRight(btnRemoveServerSite, lstDownloadSites, 5);
                    break;

                case "panBuild":
                    ResizeControlWidth(lblwyUpdateDescr, null, null, false, 0);

                    // The same shift pattern as the sites panel, driven by the wyUpdate
                    // description label.
                    origTop = cmbBuildwyUpdateDescr.Top;
                    ResizeAttachBottom(cmbBuildwyUpdateDescr, lblwyUpdateDescr, 10);

                    heightChange = origTop - cmbBuildwyUpdateDescr.Top;

                    if (heightChange != 0)
                    {
                        btnBuildwyUpdate.Top -= heightChange;
                        lblClientStatus.Top -= heightChange;
                        linkOpenClientFolder.Top -= heightChange;

                        lblBuildUpdatesTitle.Top -= heightChange;

                        lblBuildUpdateDescr.Top -= heightChange;
                        cmbVersionUpdateFrom.Top -= heightChange;
                        cmbVersionUpdateTo.Top -= heightChange;
                        btnBuildUpdate.Top -= heightChange;
                        lblUpdateStatus.Top -= heightChange;
                        linkOpenUpdateFolder.Top -= heightChange;
                    }

                    // update Build updates groupbox's width
                    lblBuildUpdatesTitle.Width = lblBuildUpdatesTitle.Parent.ClientRectangle.Width;
                    break;

                case "panUploadFiles":
                    ResizeControlWidth(lblUploadDescr, null, null, false, 0);

                    // The same shift pattern again, driven by the upload description label.
                    origTop = lstUploadSites.Top;
                    ResizeAttachBottom(lstUploadSites, lblUploadDescr, 10);

                    heightChange = origTop - lstUploadSites.Top;

                    if (heightChange != 0)
                    {
                        btnNewUploadSite.Top -= heightChange;
                        btnEditUploadSite.Top -= heightChange;
                        btnRemoveUploadSite.Top -= heightChange;

                        grpFTP.Top -= heightChange;

                        btnUploadUpdates.Top -= heightChange;
                        lblUploadWhichUpdates.Top -= heightChange;
                        lblSuccessfullyUploaded.Top -= heightChange;
                    }

                    ResizeAlignRight(btnNewUploadSite, 11);
                    ResizeAlignRight(btnEditUploadSite, 11);
                    ResizeAlignRight(btnRemoveUploadSite, 11);

                    ResizeControlWidth(lstUploadSites, btnNewUploadSite, null, true, 0);
                    ResizeControlWidth(grpFTP, null, null, true, 0);

                    ResizeAlignRight(txtUploadPort, 0);
                    // The port label sits directly against the port box's left edge, and the host
                    // box stops 5 pixels before the label.
                    ResizeAlignRight(lblUploadPort, txtUploadPort);
                    ResizeControlWidth(txtUploadHost, lblUploadPort, 5);

                    // The user and password boxes share the room left after the password label.
                    // The 12 covers the 8- and 4-pixel gaps set below. For example, a width of
                    // 500, a left of 80 and a 60-wide label give (500 - 80 - 60 - 12) / 2 = 174
                    // each.
                    txtUploadPass.Width = txtUploadUser.Width = (grpFTP.ClientRectangle.Width - txtUploadUser.Left - lblUploadPass.Width - 12) / 2;

                    lblUploadPass.Left = txtUploadUser.Right + 8;
                    txtUploadPass.Left = lblUploadPass.Right + 4;

                    // With the user label shown, the directory box spans to the group's edge.
                    // Otherwise it stops 5 pixels before the up-directory button.
                    if (lblUploadUser.Visible)
                    {
                        ResizeControlWidth(txtUploadDir, null, null, false, 0);
                    }
                    else
                    {
                        ResizeControlWidth(txtUploadDir, btnUploadUpDir, 5);
                    }

                    ResizeControlWidth(lblUploadACLDescr, null, null, false, 0);
                    ResizeControlWidth(lstUploadBrowser, null, null, true, 0);

                    // The FTP group fills down to 10 pixels above its parent's bottom.
                    grpFTP.Height = grpFTP.Parent.Height - grpFTP.Top - 10;

                    if (lstUploadBrowser.Visible)
                    {
                        // The browser leaves room below for the button row and 10 pixels; both
                        // buttons sit 10 pixels under it.
                        lstUploadBrowser.Height = grpFTP.Height - lstUploadBrowser.Top - btnAddUploadSite.Height - 10;
                        btnDiscardUploadSite.Top = lstUploadBrowser.Bottom + 10;
                        btnAddUploadSite.Top = lstUploadBrowser.Bottom + 10;
                    }

                    if (lblUploadACLDescr.Visible)
                    {
                        origTop = btnUploadConnect.Top;
                        // The Connect button goes 5 pixels below whichever is lower, the directory
                        // box or the description label. Its move then shifts the discard and add
                        // buttons placed just above by the same amount.
                        btnUploadConnect.Top = (txtUploadDir.Bottom > lblUploadACLDescr.Bottom ? txtUploadDir.Bottom : lblUploadACLDescr.Bottom) + 5;

                        heightChange = origTop - btnUploadConnect.Top;
                        if (heightChange != 0)
                        {
                            btnDiscardUploadSite.Top -= heightChange;
                            btnAddUploadSite.Top -= heightChange;
                        }
                    }

                    break;
            }
        }

        private void regPanel1_Layout(object sender, LayoutEventArgs e)
        {
            // Unlike the panel helpers, the tree here keeps no right padding, only its 100-pixel
            // minimum.
            ResizeControlWidth(treeRegistry, null, null, false, 0, 100);

            // Height leaves room for the Edit button and 14 pixels.
            treeRegistry.Height = treeRegistry.Parent.Height - treeRegistry.Top - btnEditRegMod.Height - 14;

            ResizeAttachBottom(btnRemoveRegMod, treeRegistry, 4);
            ResizeAttachBottom(btnEditRegMod, treeRegistry, 4);
            // A negative pad of the button's own width places it at `treeRegistry.Right - Width`,
            // so its right edge lines up with the tree's.
            ResizeAttachRight(btnEditRegMod, treeRegistry, -btnEditRegMod.Width);
        }

        private void slimRegEditor_Layout(object sender, LayoutEventArgs e)
        {
            ResizeControlWidth(comboRegAction, null, null, false, 11, 100);
            ResizeControlWidth(comboRegBaseKey, null, null, false, 11, 100);
            ResizeControlWidth(txtRegSubKey, null, null, false, 11, 100);

            ResizeControlWidth(comboRegValueType, null, null, false, 11, 100);
            ResizeControlWidth(txtRegValueName, null, null, false, 11, 100);
            
            ResizeControlWidth(txtRegValueData, null, null, false, 11, 100);
            // These buttons are right-aligned to the value-data box's right edge, after that box
            // is resized.
            btnAddRegMod.Left = txtRegValueData.Right - btnAddRegMod.Width;
            btnApplyRegChange.Left = txtRegValueData.Right - btnApplyRegChange.Width;
            btnCancelRegChange.Left = txtRegValueData.Right - btnCancelRegChange.Width;

            btnRegBrowse.Left = txtRegValueData.Right - btnRegBrowse.Width;
        }

        /// <summary>
        /// Resize a control based on its parent and 1 button
        /// </summary>
        static void ResizeControlWidth(Control control, Control makeRoomFor)
        {
            // Uses no second control, no mirrored left margin, no padding and no minimum. The
            // width ends up as the parent's client width less the control's left and the button's
            // width.
            ResizeControlWidth(control, makeRoomFor, null, false, 0);
        }

        /// <summary>
        /// Resize a control based on its parent and 2 buttons
        /// </summary>
        static void ResizeControlWidth(Control control, Control makeRoomFor1, Control makeRoomFor2, bool RightSameAsLeftPad, int RightPad)
        {
            ResizeControlWidth(control, makeRoomFor1, makeRoomFor2, RightSameAsLeftPad, RightPad, 0);
        }

        /// <summary>
        /// Resize a control based on its parent, 2 buttons and a minimum width
        /// </summary>
        static void ResizeControlWidth(Control control, Control makeRoomFor1, Control makeRoomFor2, bool RightSameAsLeftPad, int RightPad, int minWidth)
        {
            // Starts from the space between the control's left and the parent's right edge. It
            // then removes a mirrored left margin, the two reserved widths (the second only counts
            // when the first is given), and `RightPad`. For example, 600 - 11 - 11 - 75 - 11 =
            // 492.
            int width = control.Parent.ClientRectangle.Width - control.Left;

            if (RightSameAsLeftPad)
                width -= control.Left;

            if (makeRoomFor1 != null)
            {
                width -= makeRoomFor1.Width;

                if (makeRoomFor2 != null)
                    width -= makeRoomFor2.Width;
            }

            width -= RightPad;

            // Any result at or below `minWidth`, including a negative one, is replaced by
            // `minWidth`. With the default of 0, a negative width becomes 0.
            if (width <= minWidth)
                control.Width = minWidth;
            else
                control.Width = width;
        }

        /// <summary>
        /// Resize 1 control based on another attached to its right
        /// </summary>
        static void ResizeControlWidth(Control control, Control putBefore, int padding)
        {
            // The width runs from the control's left to `padding` pixels before the other
            // control's left.
            control.Width = putBefore.Left - control.Left - padding;
        }

        /// <summary>
        /// Align a control to the right
        /// </summary>
        /// <param name="RightPad">Padding from the parent's right</param>
        static void ResizeAlignRight(Control control, int RightPad)
        {
            // For example, a 500-wide parent, a 75-wide control and a pad of 11 give a left of
            // 414.
            control.Left = control.Parent.ClientRectangle.Width - control.Width - RightPad;
        }

        /// <summary>
        /// Align control1 to the right immediately before control2
        /// </summary>
        static void ResizeAlignRight(Control control, Control putBefore)
        {
            ResizeAlignRight(control, putBefore, 0);
        }

        /// <summary>
        /// Align control1 to the right immediately before control2
        /// </summary>
        /// <param name="RightPad">Padding beteen the 2 controls</param>
        static void ResizeAlignRight(Control control, Control putBefore, int RightPad)
        {
            // The control's right edge ends up `RightPad` pixels left of `putBefore`.
            control.Left = putBefore.Left - control.Width - RightPad;
        }

        /// <summary>
        /// Attach control1 immediately last to control2's right
        /// </summary>
        static void ResizeAttachRight(Control control, Control attachTo, int LeftPad)
        {
            // Only `Left` changes; the width stays the same.
            control.Left = attachTo.Right + LeftPad;
        }

        /// <summary>
        /// Attach control1 immediately last to control2's bottom
        /// </summary>
        static void ResizeAttachBottom(Control control, Control attachTo, int BottPad)
        {
            // Only `Top` changes; the height stays the same.
            control.Top = attachTo.Bottom + BottPad;
        }

        #endregion

        #region Drag Image

        /// <summary>
        /// Each drag stage is passed to `DropTargetHelper` with the cursor point and
        /// `DragDropEffects.None`. The base method then runs so the form's own drag events still
        /// fire.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            DropTargetHelper.DragEnter(this, drgevent.Data, new Point(drgevent.X, drgevent.Y), DragDropEffects.None);
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            DropTargetHelper.DragOver(new Point(drgevent.X, drgevent.Y), DragDropEffects.None);
            base.OnDragOver(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            DropTargetHelper.DragLeave(this);
            base.OnDragLeave(e);
        }

        /// <summary>
        /// The drop is passed to the helper before the base method raises `DragDrop` for any
        /// handlers.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            DropTargetHelper.Drop(drgevent.Data, new Point(drgevent.X, drgevent.Y), DragDropEffects.None);
            base.OnDragDrop(drgevent);
        }

        #endregion
        #endregion
    }
}
