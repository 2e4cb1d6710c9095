using System.Windows.Forms;

namespace obteNix
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Creates every control and suspends layout first; InitializeComponentPart2, 3 and 4 run
        /// last, so they can use the controls created here.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Available languages", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Your languages", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolbarButton = new System.Windows.Forms.ToolStripButton();
            this.openToolbarButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolbarButton = new System.Windows.Forms.ToolStripButton();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuNewProject = new System.Windows.Forms.MenuItem();
            this.mnuOpenProject = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.mnuCloseProject = new System.Windows.Forms.MenuItem();
            this.mnuSave = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnuProperties = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.mnuEdit = new System.Windows.Forms.MenuItem();
            this.mnuUndo = new System.Windows.Forms.MenuItem();
            this.mnuRedo = new System.Windows.Forms.MenuItem();
            this.mnuTools = new System.Windows.Forms.MenuItem();
            this.mnuDesignerOptions = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuCheckUpdates = new System.Windows.Forms.MenuItem();
            this.mnuSerialNumber = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.mnuOnlineHelp = new System.Windows.Forms.MenuItem();
            this.mnuWalkthrough = new System.Windows.Forms.MenuItem();
            this.mnuVideoIntro = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.mnuRegistry = new System.Windows.Forms.ContextMenu();
            this.mnuNewRegistry = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuExpandSubkey = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveReg = new System.Windows.Forms.MenuItem();
            this.mnuEditRegistry = new System.Windows.Forms.MenuItem();
            this.mnuSites = new System.Windows.Forms.ContextMenu();
            this.mnuAddNewSite = new System.Windows.Forms.MenuItem();
            this.mnuEditSite = new System.Windows.Forms.MenuItem();
            this.mnuSitesSep = new System.Windows.Forms.MenuItem();
            this.mnuBothServerUpdate = new System.Windows.Forms.MenuItem();
            this.mnuJustServer = new System.Windows.Forms.MenuItem();
            this.mnuJustUpdate = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveSite = new System.Windows.Forms.MenuItem();
            this.mnuTreeFiles = new System.Windows.Forms.ContextMenu();
            this.mnuAddFiles = new System.Windows.Forms.MenuItem();
            this.mnuAddFolder = new System.Windows.Forms.MenuItem();
            this.mnuNewFolder = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuCreateShortcut = new System.Windows.Forms.MenuItem();
            this.mnuRemoveFile = new System.Windows.Forms.MenuItem();
            this.mnuRenameFile = new System.Windows.Forms.MenuItem();
            this.pageContainer = new System.Windows.Forms.ContainerControl();
            this.panelContainsAll = new System.Windows.Forms.Panel();
            this.automaticUpdater = new wyDay.Controls.AutomaticUpdater();
            this.pageDesigner = new wyDay.Controls.FocusContainer();
            this.panUpdateActions = new wyDay.Controls.FocusContainer();
            this.lblActionsDescr = new wyDay.Controls.MLLabel();
            this.grpAction = new wyDay.Controls.SlimBox();
            this.lblServiceStartArgsDescr = new System.Windows.Forms.Label();
            this.txtServiceStartArgs = new System.Windows.Forms.TextBox();
            this.lblServiceStartArgs = new System.Windows.Forms.Label();
            this.lblServiceName = new System.Windows.Forms.Label();
            this.txtServiceName = new System.Windows.Forms.TextBox();
            this.cmbUpdateActions = new System.Windows.Forms.ComboBox();
            this.lblChooseAction = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnDiscardActionChanges = new System.Windows.Forms.Button();
            this.btnAddAction = new System.Windows.Forms.Button();
            this.lstUpdateActions = new VistaApi.TreeView();
            this.btnNewAction = new System.Windows.Forms.Button();
            this.btnDeleteAction = new System.Windows.Forms.Button();
            this.btnEditAction = new System.Windows.Forms.Button();
            this.linkExecFiles = new wyDay.Controls.LinkLabel2();
            this.panUploadFiles = new wyDay.Controls.FocusContainer();
            this.grpFTP = new wyDay.Controls.SlimBox();
            this.lblUploadACLDescr = new wyDay.Controls.MLLabel();
            this.cmbUploadACL = new System.Windows.Forms.ComboBox();
            this.lblUploadACL = new System.Windows.Forms.Label();
            this.lblUploadBucket = new System.Windows.Forms.Label();
            this.txtUploadBucket = new wyDay.Controls.PromptedTextBox();
            this.cmbUploadServerType = new System.Windows.Forms.ComboBox();
            this.lblUploadServerType = new System.Windows.Forms.Label();
            this.txtUploadPort = new wyDay.Controls.NumericFilterTextBox();
            this.lblUploadPort = new System.Windows.Forms.Label();
            this.btnUploadDisconnect = new System.Windows.Forms.Button();
            this.lblUploadConnectedAs = new System.Windows.Forms.Label();
            this.lblUploadDir = new System.Windows.Forms.Label();
            this.lstUploadBrowser = new VistaApi.ListView();
            this.colFilename = new System.Windows.Forms.ColumnHeader();
            this.colModified = new System.Windows.Forms.ColumnHeader();
            this.btnUploadNewDir = new System.Windows.Forms.Button();
            this.btnDiscardUploadSite = new System.Windows.Forms.Button();
            this.btnAddUploadSite = new System.Windows.Forms.Button();
            this.txtUploadHost = new wyDay.Controls.PromptedTextBox();
            this.lblUploadHost = new System.Windows.Forms.Label();
            this.txtUploadDir = new wyDay.Controls.PromptedTextBox();
            this.btnUploadConnect = new System.Windows.Forms.Button();
            this.btnUploadUpDir = new System.Windows.Forms.Button();
            this.txtUploadUser = new System.Windows.Forms.TextBox();
            this.txtUploadPass = new System.Windows.Forms.TextBox();
            this.lblUploadUser = new System.Windows.Forms.Label();
            this.lblUploadPass = new System.Windows.Forms.Label();
            this.lblUploadWhichUpdates = new System.Windows.Forms.Label();
            this.lblUploadDescr = new wyDay.Controls.MLLabel();
            this.btnUploadUpdates = new System.Windows.Forms.Button();
            this.lstUploadSites = new VistaApi.TreeView();
            this.btnNewUploadSite = new System.Windows.Forms.Button();
            this.btnRemoveUploadSite = new System.Windows.Forms.Button();
            this.btnEditUploadSite = new System.Windows.Forms.Button();
            this.lblSuccessfullyUploaded = new System.Windows.Forms.Label();
            this.panBuild = new wyDay.Controls.FocusContainer();
            this.btnBuildwyUpdate = new System.Windows.Forms.Button();
            this.lblwyUpdateDescr = new wyDay.Controls.MLLabel();
            this.cmbBuildwyUpdateDescr = new wyDay.Controls.ChoiceLabel();
            this.lblClientStatus = new System.Windows.Forms.Label();
            this.lblTitleChangedClient = new wyDay.Controls.LinkLabel2();
            this.lblTitleRebuildwyUpdate = new wyDay.Controls.LinkLabel2();
            this.lblBuildUpdateDescr = new wyDay.Controls.MLLabel();
            this.linkOpenClientFolder = new wyDay.Controls.LinkLabel2();
            this.lblBuildUpdatesTitle = new wyDay.Controls.TitleLabel();
            this.lblUpdateStatus = new System.Windows.Forms.Label();
            this.linkOpenUpdateFolder = new wyDay.Controls.LinkLabel2();
            this.cmbVersionUpdateTo = new wyDay.Controls.ChoiceLabel();
            this.cmbVersionUpdateFrom = new wyDay.Controls.ChoiceLabel();
            this.btnBuildUpdate = new System.Windows.Forms.Button();
            this.panSites = new wyDay.Controls.FocusContainer();
            this.lblServerDescr = new wyDay.Controls.MLLabel();
            this.txtDownloadSite = new wyDay.Controls.PromptedTextBox();
            this.lstDownloadSites = new VistaApi.TreeView();
            this.btnDownServerSite = new System.Windows.Forms.Button();
            this.btnUpServerSite = new System.Windows.Forms.Button();
            this.btnRemoveServerSite = new System.Windows.Forms.Button();
            this.btnAddServerSite = new System.Windows.Forms.Button();
            this.panNewUpdateInfo = new wyDay.Controls.FocusContainer();
            this.txtCurrentVersion = new wyDay.Controls.PromptedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtChanges = new System.Windows.Forms.TextBox();
            this.panClientLanguage = new wyDay.Controls.FocusContainer();
            this.panTranslationTop = new wyDay.Controls.FocusContainer();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.listLanguages = new VistaApi.ListView();
            this.colLangEngName = new System.Windows.Forms.ColumnHeader();
            this.colLangName = new System.Windows.Forms.ColumnHeader();
            this.colLangCulture = new System.Windows.Forms.ColumnHeader();
            this.btnRemoveLanguage = new System.Windows.Forms.Button();
            this.btnNewLanguage = new System.Windows.Forms.Button();
            this.btnEditLanguage = new System.Windows.Forms.Button();
            this.panTranslationName = new wyDay.Controls.SlimBox();
            this.linkCultureName = new wyDay.Controls.LinkLabel2();
            this.label5 = new System.Windows.Forms.Label();
            this.txtLangCultureName = new wyDay.Controls.PromptedTextBox();
            this.lblLangNativeName = new System.Windows.Forms.Label();
            this.lblLangCultureName = new System.Windows.Forms.Label();
            this.lblLangEngName = new System.Windows.Forms.Label();
            this.txtLangNativeName = new wyDay.Controls.PromptedTextBox();
            this.txtLangEngName = new wyDay.Controls.PromptedTextBox();
            this.panTranslationFields = new wyDay.Controls.FocusContainer();
            this.txtFilesInUseSubtitleT = new System.Windows.Forms.TextBox();
            this.txtFilesInUseSubtitle = new System.Windows.Forms.TextBox();
            this.txtFilesInUseTitleT = new System.Windows.Forms.TextBox();
            this.txtFilesInUseTitle = new System.Windows.Forms.TextBox();
            this.txtFilesInUseContentT = new System.Windows.Forms.TextBox();
            this.txtFilesInUseContent = new System.Windows.Forms.TextBox();
            this.lblLangFilesInUse = new System.Windows.Forms.Label();
            this.txtLangShowDetailsT = new System.Windows.Forms.TextBox();
            this.txtLangShowDetails = new System.Windows.Forms.TextBox();
            this.txtRollbackRegT = new System.Windows.Forms.TextBox();
            this.txtRollbackReg = new System.Windows.Forms.TextBox();
            this.txtRollbackFilesT = new System.Windows.Forms.TextBox();
            this.txtRollbackFiles = new System.Windows.Forms.TextBox();
            this.txtErrorLogOffT = new System.Windows.Forms.TextBox();
            this.txtErrorLogOff = new System.Windows.Forms.TextBox();
            this.txtNoUpdateTitleT = new System.Windows.Forms.TextBox();
            this.txtNoUpdateTitle = new System.Windows.Forms.TextBox();
            this.txtNoUpdateContentT = new System.Windows.Forms.TextBox();
            this.txtNoUpdateContent = new System.Windows.Forms.TextBox();
            this.lblLangNoUpdate = new System.Windows.Forms.Label();
            this.txtErrorSelfUpdateT = new System.Windows.Forms.TextBox();
            this.txtErrorSelfUpdate = new System.Windows.Forms.TextBox();
            this.txtErrorAdminT = new System.Windows.Forms.TextBox();
            this.txtErrorAdmin = new System.Windows.Forms.TextBox();
            this.txtErrorGeneralT = new System.Windows.Forms.TextBox();
            this.txtErrorGeneral = new System.Windows.Forms.TextBox();
            this.txtErrorDownloadT = new System.Windows.Forms.TextBox();
            this.txtErrorDownload = new System.Windows.Forms.TextBox();
            this.txtErrorServerT = new System.Windows.Forms.TextBox();
            this.txtErrorServer = new System.Windows.Forms.TextBox();
            this.txtCancelTitleT = new System.Windows.Forms.TextBox();
            this.txtCancelTitle = new System.Windows.Forms.TextBox();
            this.txtLangNextT = new System.Windows.Forms.TextBox();
            this.txtLangNext = new System.Windows.Forms.TextBox();
            this.txtSelfUpdateT = new System.Windows.Forms.TextBox();
            this.txtSelfUpdate = new System.Windows.Forms.TextBox();
            this.txtDownSelfUpdateT = new System.Windows.Forms.TextBox();
            this.txtDownSelfUpdate = new System.Windows.Forms.TextBox();
            this.txtUninstallRegistryT = new System.Windows.Forms.TextBox();
            this.txtUninstallRegistry = new System.Windows.Forms.TextBox();
            this.txtUninstallFilesT = new System.Windows.Forms.TextBox();
            this.txtUninstallFiles = new System.Windows.Forms.TextBox();
            this.txtUninstallSubtitleT = new System.Windows.Forms.TextBox();
            this.txtUninstallSubtitle = new System.Windows.Forms.TextBox();
            this.txtUninstallTitleT = new System.Windows.Forms.TextBox();
            this.txtUninstallTitle = new System.Windows.Forms.TextBox();
            this.txtUninstallContentT = new System.Windows.Forms.TextBox();
            this.txtUninstallContent = new System.Windows.Forms.TextBox();
            this.lblLangUninstall = new System.Windows.Forms.Label();
            this.txtErrorTitleT = new System.Windows.Forms.TextBox();
            this.txtErrorTitle = new System.Windows.Forms.TextBox();
            this.lblLangError = new System.Windows.Forms.Label();
            this.txtAlreadyTitleT = new System.Windows.Forms.TextBox();
            this.txtAlreadyTitle = new System.Windows.Forms.TextBox();
            this.txtAlreadyContentT = new System.Windows.Forms.TextBox();
            this.txtAlreadyContent = new System.Windows.Forms.TextBox();
            this.lblLangAlready = new System.Windows.Forms.Label();
            this.txtFinishBottomT = new System.Windows.Forms.TextBox();
            this.txtFinishBottom = new System.Windows.Forms.TextBox();
            this.txtSuccessTitleT = new System.Windows.Forms.TextBox();
            this.txtSuccessTitle = new System.Windows.Forms.TextBox();
            this.txtSuccessContentT = new System.Windows.Forms.TextBox();
            this.txtSuccessContent = new System.Windows.Forms.TextBox();
            this.lblLangSuccess = new System.Windows.Forms.Label();
            this.txtRemovingTempFilesT = new System.Windows.Forms.TextBox();
            this.txtRemovingTempFiles = new System.Windows.Forms.TextBox();
            this.txtOptimizingT = new System.Windows.Forms.TextBox();
            this.txtOptimizing = new System.Windows.Forms.TextBox();
            this.txtUpdatingRegistryT = new System.Windows.Forms.TextBox();
            this.txtUpdatingRegistry = new System.Windows.Forms.TextBox();
            this.txtUpdatingFilesT = new System.Windows.Forms.TextBox();
            this.txtUpdatingFiles = new System.Windows.Forms.TextBox();
            this.txtExecutingT = new System.Windows.Forms.TextBox();
            this.txtExecuting = new System.Windows.Forms.TextBox();
            this.txtClosingProcessesT = new System.Windows.Forms.TextBox();
            this.txtClosingProcesses = new System.Windows.Forms.TextBox();
            this.txtExtractingT = new System.Windows.Forms.TextBox();
            this.txtExtracting = new System.Windows.Forms.TextBox();
            this.txtDownloadingT = new System.Windows.Forms.TextBox();
            this.txtDownloading = new System.Windows.Forms.TextBox();
            this.txtUpdatingSubtitleT = new System.Windows.Forms.TextBox();
            this.txtUpdatingSubtitle = new System.Windows.Forms.TextBox();
            this.txtUpdatingTitleT = new System.Windows.Forms.TextBox();
            this.txtUpdatingTitle = new System.Windows.Forms.TextBox();
            this.txtUpdatingContentT = new System.Windows.Forms.TextBox();
            this.txtUpdatingContent = new System.Windows.Forms.TextBox();
            this.lblLangDown = new System.Windows.Forms.Label();
            this.txtUpdateInfoBottT = new System.Windows.Forms.TextBox();
            this.txtUpdateInfoBott = new System.Windows.Forms.TextBox();
            this.txtUpdateInfoSubtitleT = new System.Windows.Forms.TextBox();
            this.txtUpdateInfoSubtitle = new System.Windows.Forms.TextBox();
            this.txtUpdateInfoTitleT = new System.Windows.Forms.TextBox();
            this.txtUpdateInfoTitle = new System.Windows.Forms.TextBox();
            this.txtUpdateInfoContentT = new System.Windows.Forms.TextBox();
            this.txtUpdateInfoContent = new System.Windows.Forms.TextBox();
            this.lblLangUpdateInf = new System.Windows.Forms.Label();
            this.txtCheckingSubtitleT = new System.Windows.Forms.TextBox();
            this.txtCheckingSubtitle = new System.Windows.Forms.TextBox();
            this.txtCheckingTitleT = new System.Windows.Forms.TextBox();
            this.txtCheckingTitle = new System.Windows.Forms.TextBox();
            this.txtCheckingContentT = new System.Windows.Forms.TextBox();
            this.txtCheckingContent = new System.Windows.Forms.TextBox();
            this.lblLangChecking = new System.Windows.Forms.Label();
            this.txtProcCancelT = new System.Windows.Forms.TextBox();
            this.txtProcCancel = new System.Windows.Forms.TextBox();
            this.txtProcCloseAllT = new System.Windows.Forms.TextBox();
            this.txtProcCloseAll = new System.Windows.Forms.TextBox();
            this.txtProcCloseT = new System.Windows.Forms.TextBox();
            this.txtProcClose = new System.Windows.Forms.TextBox();
            this.txtProcessTitleT = new System.Windows.Forms.TextBox();
            this.txtProcessTitle = new System.Windows.Forms.TextBox();
            this.txtProcessContentT = new System.Windows.Forms.TextBox();
            this.txtProcessContent = new System.Windows.Forms.TextBox();
            this.lblLangProcesses = new System.Windows.Forms.Label();
            this.lblLangCancel = new System.Windows.Forms.Label();
            this.txtLangCancelT = new System.Windows.Forms.TextBox();
            this.txtLangCancel = new System.Windows.Forms.TextBox();
            this.txtLangFinishT = new System.Windows.Forms.TextBox();
            this.txtLangFinish = new System.Windows.Forms.TextBox();
            this.txtLangUpdateBtnT = new System.Windows.Forms.TextBox();
            this.txtLangUpdateBtn = new System.Windows.Forms.TextBox();
            this.lblLangButtons = new System.Windows.Forms.Label();
            this.txtCancelContentT = new System.Windows.Forms.TextBox();
            this.txtCancelContent = new System.Windows.Forms.TextBox();
            this.lblBottoms = new System.Windows.Forms.Label();
            this.panTranslationButtons = new wyDay.Controls.FocusContainer();
            this.btnDiscardLangTemp = new System.Windows.Forms.Button();
            this.btnApplyLangTemp = new System.Windows.Forms.Button();
            this.panRegistry = new wyDay.Controls.FocusContainer();
            this.regSplit = new System.Windows.Forms.SplitContainer();
            this.regPanel1 = new wyDay.Controls.FocusContainer();
            this.treeRegistry = new VistaApi.TreeView();
            this.btnRemoveRegMod = new System.Windows.Forms.Button();
            this.btnEditRegMod = new System.Windows.Forms.Button();
            this.slimRegEditor = new wyDay.Controls.SlimBox();
            this.chkRegIs32Bit = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lblRegAction = new System.Windows.Forms.Label();
            this.lblValueName = new System.Windows.Forms.Label();
            this.btnRegBrowse = new System.Windows.Forms.Button();
            this.comboRegValueType = new System.Windows.Forms.ComboBox();
            this.btnCancelRegChange = new System.Windows.Forms.Button();
            this.txtRegValueName = new System.Windows.Forms.TextBox();
            this.btnApplyRegChange = new System.Windows.Forms.Button();
            this.lblValueType = new System.Windows.Forms.Label();
            this.lblBaseKey = new System.Windows.Forms.Label();
            this.lblValueData = new System.Windows.Forms.Label();
            this.comboRegBaseKey = new System.Windows.Forms.ComboBox();
            this.comboRegAction = new System.Windows.Forms.ComboBox();
            this.lblSubKey = new System.Windows.Forms.Label();
            this.txtRegValueData = new wyDay.Controls.NumericFilterTextBox();
            this.txtRegSubKey = new wyDay.Controls.PromptedTextBox();
            this.btnAddRegMod = new System.Windows.Forms.Button();
            this.panGeneralInfo = new wyDay.Controls.FocusContainer();
            this.txtProductName = new System.Windows.Forms.TextBox();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panUpdateFilesFolders = new wyDay.Controls.FocusContainer();
            this.panCOMReg = new wyDay.Controls.FocusContainer();
            this.chkRegisterCOMDll = new System.Windows.Forms.CheckBox();
            this.txtFandF_LocalPath = new System.Windows.Forms.TextBox();
            this.panShortcutInfo = new wyDay.Controls.FocusContainer();
            this.cmbShortcutWindowStyle = new System.Windows.Forms.ComboBox();
            this.txtShortcutDescription = new System.Windows.Forms.TextBox();
            this.txtShortcutWorkingDir = new System.Windows.Forms.TextBox();
            this.lblShortcutDescription = new System.Windows.Forms.Label();
            this.lblShortcutWindowStyle = new System.Windows.Forms.Label();
            this.lblShortcutWorkingDir = new System.Windows.Forms.Label();
            this.btnShortcutMoreLess = new System.Windows.Forms.Button();
            this.btnRemoveFileFolder = new System.Windows.Forms.Button();
            this.treeFiles = new VistaApi.TreeView();
            this.btnNewFolder = new System.Windows.Forms.Button();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.panFileExtended = new wyDay.Controls.FocusContainer();
            this.cmbElevation = new System.Windows.Forms.ComboBox();
            this.lblElevation = new System.Windows.Forms.Label();
            this.txtRollbackExceptions = new wyDay.Controls.IntListFilterTextBox();
            this.chkRollbackOnExecFailure = new System.Windows.Forms.CheckBox();
            this.cmbExecuteStartStyle = new System.Windows.Forms.ComboBox();
            this.lblExecuteStartStyle = new System.Windows.Forms.Label();
            this.txtCommandLineSwitches = new System.Windows.Forms.TextBox();
            this.chkWaitForExecution = new System.Windows.Forms.CheckBox();
            this.radioAfterUpdate = new System.Windows.Forms.RadioButton();
            this.radioBeforeUpdate = new System.Windows.Forms.RadioButton();
            this.chkExecuteFile = new System.Windows.Forms.CheckBox();
            this.lblCommandLineSwitches = new System.Windows.Forms.Label();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.lblFandF_Filename = new System.Windows.Forms.Label();
            this.txtFandF_Filename = new wyDay.Controls.FilenameTextBox();
            this.lblFandF_LocalPath = new System.Windows.Forms.Label();
            this.panClientTheme = new wyDay.Controls.FocusContainer();
            this.grpNewTheme = new wyDay.Controls.SlimBox();
            this.chkThemeHideHeaderDiv = new System.Windows.Forms.CheckBox();
            this.lblHeaderTitle = new System.Windows.Forms.Label();
            this.lblHeaderTextColor = new System.Windows.Forms.Label();
            this.cmbHeaderTextColor = new System.Windows.Forms.ComboBox();
            this.lblHeaderTextIndent = new System.Windows.Forms.Label();
            this.txtHeaderTextIndent = new wyDay.Controls.NumericFilterTextBox();
            this.lblThemeName = new System.Windows.Forms.Label();
            this.btnDiscardTheme = new System.Windows.Forms.Button();
            this.lblHeaderAlign = new System.Windows.Forms.Label();
            this.lblSideImg = new System.Windows.Forms.Label();
            this.txtThemeName = new System.Windows.Forms.TextBox();
            this.btnAddApplyTheme = new System.Windows.Forms.Button();
            this.cmbHeaderAlign = new System.Windows.Forms.ComboBox();
            this.lblTopImg = new System.Windows.Forms.Label();
            this.btnBrowseTopImg = new System.Windows.Forms.Button();
            this.txtTopImg = new wyDay.Controls.PromptedTextBox();
            this.txtSideImg = new wyDay.Controls.PromptedTextBox();
            this.btnBrowseSideImg = new System.Windows.Forms.Button();
            this.btnRemoveTheme = new System.Windows.Forms.Button();
            this.overlayHeader = new wyUpdate.Common.OverlayPreview(this.components);
            this.btnEditTheme = new System.Windows.Forms.Button();
            this.cmbThemes = new System.Windows.Forms.ComboBox();
            this.overlayWelcome = new wyUpdate.Common.OverlayPreview(this.components);
            this.lblThemeChoose = new System.Windows.Forms.Label();
            this.btnNewTheme = new System.Windows.Forms.Button();
            this.RevisionsTabStrip = new wyDay.Controls.TabStrip(this.components);
            this.lblUpdateDesignerTitle = new wyDay.Controls.TitleLabel();
            this.designerToolbox = new wyDay.Controls.IupToolbox(this.components);
            this.pageStart = new wyDay.Controls.FocusContainer();
            this.mlLabel1 = new wyDay.Controls.MLLabel();
            this.linkVideoTutorial = new System.Windows.Forms.Label();
            this.linkWalkthrough = new wyDay.Controls.LinkLabel2();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.linkWatchVideoNow = new wyDay.Controls.LinkLabel2();
            this.boxProfInfo = new wyDay.Controls.RoundBox();
            this.linkLearnwyUpdate = new wyDay.Controls.LinkLabel2();
            this.linkBuywyUpdate = new wyDay.Controls.LinkLabel2();
            this.linkEnterProductKey = new wyDay.Controls.LinkLabel2();
            this.ProjectHistoryList = new wyDay.Controls.HistoryList(this.components);
            this.btnOpenProject = new wyDay.Controls.HistoryItem();
            this.btnNewProject = new wyDay.Controls.HistoryItem();
            this.ProjectsTabStrip = new wyDay.Controls.TabStrip(this.components);
            this.mnuRevision = new System.Windows.Forms.ContextMenu();
            this.mnuAddNewVersion = new System.Windows.Forms.MenuItem();
            this.mnuRemoveVersion = new System.Windows.Forms.MenuItem();
            this.mnuAddLanguage = new System.Windows.Forms.MenuItem();
            this.mnuEditLanguage = new System.Windows.Forms.MenuItem();
            this.mnuDeleteLanguage = new System.Windows.Forms.MenuItem();
            this.mnuLanguages = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.statusPanel = new wyDay.Controls.StatusPanel(this.components);
            this.progress = new wyDay.Controls.Windows7ProgressBar();
            this.btnCancelWorkQue = new System.Windows.Forms.Button();
            this.btnStatusHide = new System.Windows.Forms.Button();
            this.btnStatusDetails = new System.Windows.Forms.Button();
            this.vistaMenu = new wyDay.Controls.VistaMenu(this.components);
            this.mnuAddNewAction = new System.Windows.Forms.MenuItem();
            this.mnuEditAction = new System.Windows.Forms.MenuItem();
            this.mnuDeleteAction = new System.Windows.Forms.MenuItem();
            this.mnuActions = new System.Windows.Forms.ContextMenu();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.toolStrip1.SuspendLayout();
            this.pageContainer.SuspendLayout();
            this.panelContainsAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticUpdater)).BeginInit();
            this.pageDesigner.SuspendLayout();
            this.panUpdateActions.SuspendLayout();
            this.grpAction.SuspendLayout();
            this.panUploadFiles.SuspendLayout();
            this.grpFTP.SuspendLayout();
            this.panBuild.SuspendLayout();
            this.panSites.SuspendLayout();
            this.panNewUpdateInfo.SuspendLayout();
            this.panClientLanguage.SuspendLayout();
            this.panTranslationTop.SuspendLayout();
            this.panTranslationName.SuspendLayout();
            this.panTranslationFields.SuspendLayout();
            this.panTranslationButtons.SuspendLayout();
            this.panRegistry.SuspendLayout();
            this.regSplit.Panel1.SuspendLayout();
            this.regSplit.Panel2.SuspendLayout();
            this.regSplit.SuspendLayout();
            this.regPanel1.SuspendLayout();
            this.slimRegEditor.SuspendLayout();
            this.panGeneralInfo.SuspendLayout();
            this.panUpdateFilesFolders.SuspendLayout();
            this.panCOMReg.SuspendLayout();
            this.panShortcutInfo.SuspendLayout();
            this.panFileExtended.SuspendLayout();
            this.panClientTheme.SuspendLayout();
            this.grpNewTheme.SuspendLayout();
            this.pageStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.boxProfInfo.SuspendLayout();
            this.ProjectHistoryList.SuspendLayout();
            this.statusPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vistaMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolbarButton,
            this.openToolbarButton,
            this.saveToolbarButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(789, 25);
            this.toolStrip1.TabIndex = 17;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newToolbarButton
            // 
            this.newToolbarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolbarButton.Image = global::obteNix.Properties.Resources._new;
            this.newToolbarButton.Name = "newToolbarButton";
            this.newToolbarButton.Size = new System.Drawing.Size(23, 22);
            this.newToolbarButton.Text = "New Project (Ctrl+N)";
            this.newToolbarButton.Click += new System.EventHandler(this.NewProject);
            // 
            // openToolbarButton
            // 
            this.openToolbarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolbarButton.Image = global::obteNix.Properties.Resources.open;
            this.openToolbarButton.Name = "openToolbarButton";
            this.openToolbarButton.Size = new System.Drawing.Size(23, 22);
            this.openToolbarButton.Text = "Open Project... (Ctrl+O)";
            this.openToolbarButton.Click += new System.EventHandler(this.OpenProject_Click);
            // 
            // saveToolbarButton
            // 
            this.saveToolbarButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolbarButton.Enabled = false;
            this.saveToolbarButton.Image = global::obteNix.Properties.Resources.save;
            this.saveToolbarButton.Name = "saveToolbarButton";
            this.saveToolbarButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolbarButton.Text = "Save (Ctrl+S)";
            this.saveToolbarButton.Click += new System.EventHandler(this.SaveProject_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuTools,
            this.mnuHelp});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuNewProject,
            this.mnuOpenProject,
            this.menuItem14,
            this.mnuCloseProject,
            this.mnuSave,
            this.menuItem6,
            this.mnuProperties,
            this.menuItem16,
            this.mnuExit});
            this.mnuFile.Text = "&File";
            // 
            // mnuNewProject
            // 
            this.vistaMenu.SetImage(this.mnuNewProject, global::obteNix.Properties.Resources._new);
            this.mnuNewProject.Index = 0;
            this.mnuNewProject.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.mnuNewProject.Text = "&New Project";
            this.mnuNewProject.Click += new System.EventHandler(this.NewProject);
            // 
            // mnuOpenProject
            // 
            this.vistaMenu.SetImage(this.mnuOpenProject, global::obteNix.Properties.Resources.open);
            this.mnuOpenProject.Index = 1;
            this.mnuOpenProject.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.mnuOpenProject.Text = "&Open Project...";
            this.mnuOpenProject.Click += new System.EventHandler(this.OpenProject_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 2;
            this.menuItem14.Text = "-";
            // 
            // mnuCloseProject
            // 
            this.mnuCloseProject.Enabled = false;
            this.mnuCloseProject.Index = 3;
            this.mnuCloseProject.Text = "&Close";
            this.mnuCloseProject.Click += new System.EventHandler(this.closeMenuItem_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Enabled = false;
            this.vistaMenu.SetImage(this.mnuSave, global::obteNix.Properties.Resources.save);
            this.mnuSave.Index = 4;
            this.mnuSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.mnuSave.Text = "&Save";
            this.mnuSave.Click += new System.EventHandler(this.SaveProject_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 5;
            this.menuItem6.Text = "-";
            // 
            // mnuProperties
            // 
            this.mnuProperties.Index = 6;
            this.mnuProperties.Text = "&Properties";
            this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 7;
            this.menuItem16.Text = "-";
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 8;
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.Index = 1;
            this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuUndo,
            this.mnuRedo});
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuUndo
            // 
            this.mnuUndo.Enabled = false;
            this.vistaMenu.SetImage(this.mnuUndo, global::obteNix.Properties.Resources.undo);
            this.mnuUndo.Index = 0;
            this.mnuUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.mnuUndo.Text = "&Undo";
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            // 
            // mnuRedo
            // 
            this.mnuRedo.Enabled = false;
            this.vistaMenu.SetImage(this.mnuRedo, global::obteNix.Properties.Resources.redo);
            this.mnuRedo.Index = 1;
            this.mnuRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.mnuRedo.Text = "&Redo";
            this.mnuRedo.Click += new System.EventHandler(this.mnuRedo_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.Index = 2;
            this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDesignerOptions});
            this.mnuTools.Text = "&Tools";
            // 
            // mnuDesignerOptions
            // 
            this.mnuDesignerOptions.Index = 0;
            this.mnuDesignerOptions.Text = "&Options";
            this.mnuDesignerOptions.Click += new System.EventHandler(this.mnuDesignerOptions_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Index = 3;
            this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCheckUpdates,
            this.mnuSerialNumber,
            this.menuItem10,
            this.mnuOnlineHelp,
            this.mnuWalkthrough,
            this.mnuVideoIntro,
            this.menuItem7,
            this.mnuAbout});
            this.mnuHelp.Text = "&Help";
            // 
            // mnuCheckUpdates
            // 
            this.vistaMenu.SetImage(this.mnuCheckUpdates, global::obteNix.Properties.Resources.check_update);
            this.mnuCheckUpdates.Index = 0;
            this.mnuCheckUpdates.RadioCheck = true;
            this.mnuCheckUpdates.Text = " ";
            // 
            // mnuSerialNumber
            // 
            this.vistaMenu.SetImage(this.mnuSerialNumber, global::obteNix.Properties.Resources.register_16);
            this.mnuSerialNumber.Index = 1;
            this.mnuSerialNumber.Text = "Enter &Product Key...";
            this.mnuSerialNumber.Click += new System.EventHandler(this.mnuSerialNumber_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 2;
            this.menuItem10.Text = "-";
            // 
            // mnuOnlineHelp
            // 
            this.vistaMenu.SetImage(this.mnuOnlineHelp, global::obteNix.Properties.Resources.help);
            this.mnuOnlineHelp.Index = 3;
            this.mnuOnlineHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.mnuOnlineHelp.Text = "View &Help";
            this.mnuOnlineHelp.Click += new System.EventHandler(this.helpContentsMenuItem_Click);
            // 
            // mnuWalkthrough
            // 
            this.mnuWalkthrough.Index = 4;
            this.mnuWalkthrough.Text = "Step-by-step walkthrough";
            this.mnuWalkthrough.Click += new System.EventHandler(this.mnuWalkthrough_Click);
            // 
            // mnuVideoIntro
            // 
            this.mnuVideoIntro.Index = 5;
            this.mnuVideoIntro.Text = "Video intro to obteNix";
            this.mnuVideoIntro.Click += new System.EventHandler(this.mnuVideoIntro_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 6;
            this.menuItem7.Text = "-";
            // 
            // mnuAbout
            // 
            this.mnuAbout.Index = 7;
            this.mnuAbout.Text = "&About";
            this.mnuAbout.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // mnuRegistry
            // 
            this.mnuRegistry.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuNewRegistry,
            this.menuItem2,
            this.mnuExpandSubkey,
            this.menuItem3,
            this.mnuRemoveReg,
            this.mnuEditRegistry});
            // 
            // mnuNewRegistry
            // 
            this.vistaMenu.SetImage(this.mnuNewRegistry, global::obteNix.Properties.Resources.list_add);
            this.mnuNewRegistry.Index = 0;
            this.mnuNewRegistry.Text = "New registry change in subkey";
            this.mnuNewRegistry.Click += new System.EventHandler(this.mnuNewRegistry_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // mnuExpandSubkey
            // 
            this.vistaMenu.SetImage(this.mnuExpandSubkey, global::obteNix.Properties.Resources.expand_subkey);
            this.mnuExpandSubkey.Index = 2;
            this.mnuExpandSubkey.Text = "Expand subkey";
            this.mnuExpandSubkey.Click += new System.EventHandler(this.mnuExpandSubkey_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 3;
            this.menuItem3.Text = "-";
            // 
            // mnuRemoveReg
            // 
            this.vistaMenu.SetImage(this.mnuRemoveReg, global::obteNix.Properties.Resources.list_remove);
            this.mnuRemoveReg.Index = 4;
            this.mnuRemoveReg.Text = "Delete registry change";
            this.mnuRemoveReg.Click += new System.EventHandler(this.btnRemoveRegMod_Click);
            // 
            // mnuEditRegistry
            // 
            this.vistaMenu.SetImage(this.mnuEditRegistry, global::obteNix.Properties.Resources.rename);
            this.mnuEditRegistry.Index = 5;
            this.mnuEditRegistry.Text = "Edit registry change";
            this.mnuEditRegistry.Click += new System.EventHandler(this.btnEditRegMod_Click);
            // 
            // mnuSites
            // 
            this.mnuSites.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddNewSite,
            this.mnuEditSite,
            this.mnuSitesSep,
            this.mnuBothServerUpdate,
            this.mnuJustServer,
            this.mnuJustUpdate,
            this.menuItem4,
            this.mnuRemoveSite});
            // 
            // mnuAddNewSite
            // 
            this.vistaMenu.SetImage(this.mnuAddNewSite, global::obteNix.Properties.Resources.list_add);
            this.mnuAddNewSite.Index = 0;
            this.mnuAddNewSite.Text = "Add new site";
            this.mnuAddNewSite.Click += new System.EventHandler(this.btnAddNewUploadSite_Click);
            // 
            // mnuEditSite
            // 
            this.vistaMenu.SetImage(this.mnuEditSite, global::obteNix.Properties.Resources.rename);
            this.mnuEditSite.Index = 1;
            this.mnuEditSite.Text = "Edit site";
            this.mnuEditSite.Click += new System.EventHandler(this.editSiteMenu_Click);
            // 
            // mnuSitesSep
            // 
            this.mnuSitesSep.Index = 2;
            this.mnuSitesSep.Text = "-";
            // 
            // mnuBothServerUpdate
            // 
            this.mnuBothServerUpdate.Index = 3;
            this.mnuBothServerUpdate.RadioCheck = true;
            this.mnuBothServerUpdate.Text = "Both server && update site";
            this.mnuBothServerUpdate.Click += new System.EventHandler(this.mnuBothServerUpdate_Click);
            // 
            // mnuJustServer
            // 
            this.mnuJustServer.Index = 4;
            this.mnuJustServer.RadioCheck = true;
            this.mnuJustServer.Text = "Just a server site (*.wys)";
            this.mnuJustServer.Click += new System.EventHandler(this.mnuJustServer_Click);
            // 
            // mnuJustUpdate
            // 
            this.mnuJustUpdate.Index = 5;
            this.mnuJustUpdate.RadioCheck = true;
            this.mnuJustUpdate.Text = "Just an update site (*.wyu)";
            this.mnuJustUpdate.Click += new System.EventHandler(this.mnuJustUpdate_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 6;
            this.menuItem4.Text = "-";
            // 
            // mnuRemoveSite
            // 
            this.vistaMenu.SetImage(this.mnuRemoveSite, global::obteNix.Properties.Resources.list_remove);
            this.mnuRemoveSite.Index = 7;
            this.mnuRemoveSite.Text = "Delete site";
            this.mnuRemoveSite.Click += new System.EventHandler(this.removeSiteMenu_Click);
            // 
            // mnuTreeFiles
            // 
            this.mnuTreeFiles.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddFiles,
            this.mnuAddFolder,
            this.mnuNewFolder,
            this.menuItem5,
            this.mnuCreateShortcut,
            this.mnuRemoveFile,
            this.mnuRenameFile});
            // 
            // mnuAddFiles
            // 
            this.vistaMenu.SetImage(this.mnuAddFiles, global::obteNix.Properties.Resources.add_files);
            this.mnuAddFiles.Index = 0;
            this.mnuAddFiles.Text = "Add files";
            this.mnuAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // mnuAddFolder
            // 
            this.vistaMenu.SetImage(this.mnuAddFolder, global::obteNix.Properties.Resources.add_folder);
            this.mnuAddFolder.Index = 1;
            this.mnuAddFolder.Text = "Add folder";
            this.mnuAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // mnuNewFolder
            // 
            this.vistaMenu.SetImage(this.mnuNewFolder, global::obteNix.Properties.Resources.new_folder);
            this.mnuNewFolder.Index = 2;
            this.mnuNewFolder.Text = "New folder";
            this.mnuNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "-";
            // 
            // mnuCreateShortcut
            // 
            this.vistaMenu.SetImage(this.mnuCreateShortcut, global::obteNix.Properties.Resources.shortcut);
            this.mnuCreateShortcut.Index = 4;
            this.mnuCreateShortcut.Text = "Create shortcut";
            this.mnuCreateShortcut.Click += new System.EventHandler(this.mnuCreateShortcut_Click);
            // 
            // mnuRemoveFile
            // 
            this.vistaMenu.SetImage(this.mnuRemoveFile, global::obteNix.Properties.Resources.list_remove);
            this.mnuRemoveFile.Index = 5;
            this.mnuRemoveFile.Text = "Delete";
            this.mnuRemoveFile.Click += new System.EventHandler(this.btnRemoveFileFolder_Click);
            // 
            // mnuRenameFile
            // 
            this.vistaMenu.SetImage(this.mnuRenameFile, global::obteNix.Properties.Resources.rename);
            this.mnuRenameFile.Index = 6;
            this.mnuRenameFile.Text = "Rename";
            this.mnuRenameFile.Click += new System.EventHandler(this.renameMenuItem_Click);
            // 
            // pageContainer
            // 
            this.pageContainer.Controls.Add(this.panelContainsAll);
            this.pageContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageContainer.Location = new System.Drawing.Point(0, 0);
            this.pageContainer.Name = "pageContainer";
            this.pageContainer.Size = new System.Drawing.Size(789, 738);
            this.pageContainer.TabIndex = 0;
            // 
            // panelContainsAll
            // 
            this.panelContainsAll.Controls.Add(this.automaticUpdater);
            this.panelContainsAll.Controls.Add(this.pageDesigner);
            this.panelContainsAll.Controls.Add(this.pageStart);
            this.panelContainsAll.Controls.Add(this.ProjectsTabStrip);
            this.panelContainsAll.Controls.Add(this.toolStrip1);
            this.panelContainsAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainsAll.Location = new System.Drawing.Point(0, 0);
            this.panelContainsAll.Name = "panelContainsAll";
            this.panelContainsAll.Size = new System.Drawing.Size(789, 738);
            this.panelContainsAll.TabIndex = 2;
            // 
            // automaticUpdater
            // 
            this.automaticUpdater.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.automaticUpdater.ContainerForm = this;
            this.automaticUpdater.GUID = "3c068c51-2df6-48c1-a9f2-7520c004b127";
            this.automaticUpdater.Location = new System.Drawing.Point(769, 4);
            this.automaticUpdater.MenuItem = this.mnuCheckUpdates;
            this.automaticUpdater.Name = "automaticUpdater";
            this.automaticUpdater.Size = new System.Drawing.Size(16, 16);
            this.automaticUpdater.TabIndex = 18;
            this.automaticUpdater.Visible = false;
            this.automaticUpdater.wyUpdateCommandline = null;
            this.automaticUpdater.wyUpdateLocation = "InstantUpdate.exe";
            this.automaticUpdater.ClosingAborted += new System.EventHandler(this.automaticUpdater_ClosingAborted);
            // 
            // pageDesigner
            // 
            this.pageDesigner.Controls.Add(this.panUpdateActions);
            this.pageDesigner.Controls.Add(this.panUploadFiles);
            this.pageDesigner.Controls.Add(this.panBuild);
            this.pageDesigner.Controls.Add(this.panSites);
            this.pageDesigner.Controls.Add(this.panNewUpdateInfo);
            this.pageDesigner.Controls.Add(this.panClientLanguage);
            this.pageDesigner.Controls.Add(this.panRegistry);
            this.pageDesigner.Controls.Add(this.panGeneralInfo);
            this.pageDesigner.Controls.Add(this.panUpdateFilesFolders);
            this.pageDesigner.Controls.Add(this.panClientTheme);
            this.pageDesigner.Controls.Add(this.RevisionsTabStrip);
            this.pageDesigner.Controls.Add(this.lblUpdateDesignerTitle);
            this.pageDesigner.Controls.Add(this.designerToolbox);
            this.pageDesigner.Location = new System.Drawing.Point(19, 110);
            this.pageDesigner.Name = "pageDesigner";
            this.pageDesigner.Size = new System.Drawing.Size(728, 567);
            this.pageDesigner.TabIndex = 1;
            this.pageDesigner.Visible = false;
            // 
            // panUpdateActions
            // 
            this.panUpdateActions.Controls.Add(this.lblActionsDescr);
            this.panUpdateActions.Controls.Add(this.grpAction);
            this.panUpdateActions.Controls.Add(this.lstUpdateActions);
            this.panUpdateActions.Controls.Add(this.btnNewAction);
            this.panUpdateActions.Controls.Add(this.btnDeleteAction);
            this.panUpdateActions.Controls.Add(this.btnEditAction);
            this.panUpdateActions.Controls.Add(this.linkExecFiles);
            this.panUpdateActions.Location = new System.Drawing.Point(230, 120);
            this.panUpdateActions.Name = "panUpdateActions";
            this.panUpdateActions.Size = new System.Drawing.Size(490, 430);
            this.panUpdateActions.TabIndex = 33;
            this.panUpdateActions.Visible = false;
            this.panUpdateActions.Layout += new System.Windows.Forms.LayoutEventHandler(this.CurrentPanel_Layout);
            // 
            // lblActionsDescr
            // 
            this.lblActionsDescr.Location = new System.Drawing.Point(15, 8);
            this.lblActionsDescr.Name = "lblActionsDescr";
            this.lblActionsDescr.Size = new System.Drawing.Size(388, 13);
            this.lblActionsDescr.TabIndex = 34;
            this.lblActionsDescr.Text = "Add and edit actions that will be run as part of your update process.";
            // 
            // grpAction
            // 
            this.grpAction.BackColor = System.Drawing.SystemColors.Control;
            this.grpAction.Controls.Add(this.lblServiceStartArgsDescr);
            this.grpAction.Controls.Add(this.txtServiceStartArgs);
            this.grpAction.Controls.Add(this.lblServiceStartArgs);
            this.grpAction.Controls.Add(this.lblServiceName);
            this.grpAction.Controls.Add(this.txtServiceName);
            this.grpAction.Controls.Add(this.cmbUpdateActions);
            this.grpAction.Controls.Add(this.lblChooseAction);
            this.grpAction.Controls.Add(this.label6);
            this.grpAction.Controls.Add(this.btnDiscardActionChanges);
            this.grpAction.Controls.Add(this.btnAddAction);
            this.grpAction.Location = new System.Drawing.Point(15, 148);
            this.grpAction.Name = "grpAction";
            this.grpAction.Size = new System.Drawing.Size(495, 232);
            this.grpAction.TabIndex = 4;
            this.grpAction.Visible = false;
            // 
            // lblServiceStartArgsDescr
            // 
            this.lblServiceStartArgsDescr.AutoSize = true;
            this.lblServiceStartArgsDescr.Location = new System.Drawing.Point(95, 195);
            this.lblServiceStartArgsDescr.Name = "lblServiceStartArgsDescr";
            this.lblServiceStartArgsDescr.Size = new System.Drawing.Size(166, 13);
            this.lblServiceStartArgsDescr.TabIndex = 24;
            this.lblServiceStartArgsDescr.Text = "Put each argument on a new line.";
            // 
            // txtServiceStartArgs
            // 
            this.txtServiceStartArgs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtServiceStartArgs.Location = new System.Drawing.Point(98, 94);
            this.txtServiceStartArgs.Multiline = true;
            this.txtServiceStartArgs.Name = "txtServiceStartArgs";
            this.txtServiceStartArgs.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtServiceStartArgs.Size = new System.Drawing.Size(276, 97);
            this.txtServiceStartArgs.TabIndex = 2;
            this.txtServiceStartArgs.WordWrap = false;
            this.txtServiceStartArgs.TextChanged += new System.EventHandler(this.txtServiceStartArgs_TextChanged);
            // 
            // lblServiceStartArgs
            // 
            this.lblServiceStartArgs.AutoSize = true;
            this.lblServiceStartArgs.Location = new System.Drawing.Point(0, 94);
            this.lblServiceStartArgs.Name = "lblServiceStartArgs";
            this.lblServiceStartArgs.Size = new System.Drawing.Size(60, 13);
            this.lblServiceStartArgs.TabIndex = 22;
            this.lblServiceStartArgs.Text = "Arguments:";
            // 
            // lblServiceName
            // 
            this.lblServiceName.AutoSize = true;
            this.lblServiceName.Location = new System.Drawing.Point(0, 66);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.Size = new System.Drawing.Size(75, 13);
            this.lblServiceName.TabIndex = 21;
            this.lblServiceName.Text = "Service name:";
            // 
            // txtServiceName
            // 
            this.txtServiceName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtServiceName.Location = new System.Drawing.Point(98, 63);
            this.txtServiceName.Name = "txtServiceName";
            this.txtServiceName.Size = new System.Drawing.Size(230, 20);
            this.txtServiceName.TabIndex = 1;
            this.txtServiceName.TextChanged += new System.EventHandler(this.txtServiceName_TextChanged);
            this.txtServiceName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtServiceName_KeyDown);
            this.txtServiceName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtServiceName_KeyUp);
            // 
            // cmbUpdateActions
            // 
            this.cmbUpdateActions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUpdateActions.FormattingEnabled = true;
            this.cmbUpdateActions.Items.AddRange(new object[] {
            "Stop a Windows service before update",
            "Start a Windows service after update"});
            this.cmbUpdateActions.Location = new System.Drawing.Point(98, 33);
            this.cmbUpdateActions.Name = "cmbUpdateActions";
            this.cmbUpdateActions.Size = new System.Drawing.Size(230, 21);
            this.cmbUpdateActions.TabIndex = 0;
            this.cmbUpdateActions.SelectedIndexChanged += new System.EventHandler(this.cmbUpdateActions_SelectedIndexChanged);
            // 
            // lblChooseAction
            // 
            this.lblChooseAction.AutoSize = true;
            this.lblChooseAction.Location = new System.Drawing.Point(0, 36);
            this.lblChooseAction.Name = "lblChooseAction";
            this.lblChooseAction.Size = new System.Drawing.Size(93, 13);
            this.lblChooseAction.TabIndex = 19;
            this.lblChooseAction.Text = "Choose an action:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(0, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 13);
            this.label6.TabIndex = 17;
            // 
            // btnDiscardActionChanges
            // 
            this.btnDiscardActionChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiscardActionChanges.AutoSize = true;
            this.btnDiscardActionChanges.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDiscardActionChanges.Image = global::obteNix.Properties.Resources.discard_changes;
            this.btnDiscardActionChanges.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiscardActionChanges.Location = new System.Drawing.Point(382, 200);
            this.btnDiscardActionChanges.Name = "btnDiscardActionChanges";
            this.btnDiscardActionChanges.Size = new System.Drawing.Size(113, 23);
            this.btnDiscardActionChanges.TabIndex = 4;
            this.btnDiscardActionChanges.Text = "Discard changes";
            this.btnDiscardActionChanges.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDiscardActionChanges.Click += new System.EventHandler(this.btnDiscardActionChanges_Click);
            // 
            // btnAddAction
            // 
            this.btnAddAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddAction.AutoSize = true;
            this.btnAddAction.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddAction.Image = global::obteNix.Properties.Resources.accept_changes;
            this.btnAddAction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddAction.Location = new System.Drawing.Point(296, 200);
            this.btnAddAction.Name = "btnAddAction";
            this.btnAddAction.Size = new System.Drawing.Size(84, 23);
            this.btnAddAction.TabIndex = 3;
            this.btnAddAction.Text = "Add action";
            this.btnAddAction.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddAction.Click += new System.EventHandler(this.btnAddAction_Click);
            // 
            // lstUpdateActions
            // 
            this.lstUpdateActions.AllowDrop = true;
            this.lstUpdateActions.FullRowSelect = true;
            this.lstUpdateActions.HideSelection = false;
            this.lstUpdateActions.HotTracking = true;
            this.lstUpdateActions.Location = new System.Drawing.Point(15, 30);
            this.lstUpdateActions.Name = "lstUpdateActions";
            this.lstUpdateActions.ShowLines = false;
            this.lstUpdateActions.ShowNodeToolTips = true;
            this.lstUpdateActions.ShowRootLines = false;
            this.lstUpdateActions.Size = new System.Drawing.Size(280, 113);
            this.lstUpdateActions.TabIndex = 0;
            this.lstUpdateActions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstUpdateActions_AfterSelect);
            this.lstUpdateActions.DoubleClick += new System.EventHandler(this.lstUpdateActions_DoubleClick);
            this.lstUpdateActions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstUpdateActions_KeyDown);
            this.lstUpdateActions.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstUpdateActions_KeyUp);
            this.lstUpdateActions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstUpdateActions_MouseUp);
            // 
            // btnNewAction
            // 
            this.btnNewAction.AutoSize = true;
            this.btnNewAction.Image = global::obteNix.Properties.Resources.list_add;
            this.btnNewAction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNewAction.Location = new System.Drawing.Point(301, 30);
            this.btnNewAction.Name = "btnNewAction";
            this.btnNewAction.Size = new System.Drawing.Size(96, 24);
            this.btnNewAction.TabIndex = 1;
            this.btnNewAction.Text = "New action";
            this.btnNewAction.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNewAction.Click += new System.EventHandler(this.btnNewAction_Click);
            // 
            // btnDeleteAction
            // 
            this.btnDeleteAction.AutoSize = true;
            this.btnDeleteAction.Enabled = false;
            this.btnDeleteAction.Image = global::obteNix.Properties.Resources.list_remove;
            this.btnDeleteAction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeleteAction.Location = new System.Drawing.Point(301, 80);
            this.btnDeleteAction.Name = "btnDeleteAction";
            this.btnDeleteAction.Size = new System.Drawing.Size(96, 24);
            this.btnDeleteAction.TabIndex = 3;
            this.btnDeleteAction.Text = "Delete action";
            this.btnDeleteAction.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDeleteAction.Click += new System.EventHandler(this.btnDeleteAction_Click);
            // 
            // btnEditAction
            // 
            this.btnEditAction.AutoSize = true;
            this.btnEditAction.Enabled = false;
            this.btnEditAction.Image = global::obteNix.Properties.Resources.rename;
            this.btnEditAction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEditAction.Location = new System.Drawing.Point(301, 55);
            this.btnEditAction.Name = "btnEditAction";
            this.btnEditAction.Size = new System.Drawing.Size(96, 24);
            this.btnEditAction.TabIndex = 2;
            this.btnEditAction.Text = "Edit action";
            this.btnEditAction.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEditAction.Click += new System.EventHandler(this.btnEditAction_Click);
            // 
            // linkExecFiles
            // 
            this.linkExecFiles.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkExecFiles.HoverColor = System.Drawing.Color.Empty;
            this.linkExecFiles.Location = new System.Drawing.Point(20, 156);
            this.linkExecFiles.Name = "linkExecFiles";
            this.linkExecFiles.RegularColor = System.Drawing.Color.Empty;
            this.linkExecFiles.Size = new System.Drawing.Size(310, 14);
            this.linkExecFiles.TabIndex = 35;
            this.linkExecFiles.Text = "Execute files before or after updates for more advanced actions.";
            this.linkExecFiles.Click += new System.EventHandler(this.linkExecFiles_Click);
            // 
            // panUploadFiles
            // 
            this.panUploadFiles.Controls.Add(this.grpFTP);
            this.panUploadFiles.Controls.Add(this.lblUploadWhichUpdates);
            this.panUploadFiles.Controls.Add(this.lblUploadDescr);
            this.panUploadFiles.Controls.Add(this.btnUploadUpdates);
            this.panUploadFiles.Controls.Add(this.lstUploadSites);
            this.panUploadFiles.Controls.Add(this.btnNewUploadSite);
            this.panUploadFiles.Controls.Add(this.btnRemoveUploadSite);
            this.panUploadFiles.Controls.Add(this.btnEditUploadSite);
            this.panUploadFiles.Controls.Add(this.lblSuccessfullyUploaded);
            this.panUploadFiles.Location = new System.Drawing.Point(197, 94);
            this.panUploadFiles.Name = "panUploadFiles";
            this.panUploadFiles.Size = new System.Drawing.Size(29, 39);
            this.panUploadFiles.TabIndex = 8;
            this.panUploadFiles.Visible = false;
            this.panUploadFiles.Layout += new System.Windows.Forms.LayoutEventHandler(this.CurrentPanel_Layout);
            // 
            // grpFTP
            // 
            this.grpFTP.BackColor = System.Drawing.SystemColors.Control;
            this.grpFTP.Controls.Add(this.lblUploadACLDescr);
            this.grpFTP.Controls.Add(this.cmbUploadACL);
            this.grpFTP.Controls.Add(this.lblUploadACL);
            this.grpFTP.Controls.Add(this.lblUploadBucket);
            this.grpFTP.Controls.Add(this.txtUploadBucket);
            this.grpFTP.Controls.Add(this.cmbUploadServerType);
            this.grpFTP.Controls.Add(this.lblUploadServerType);
            this.grpFTP.Controls.Add(this.txtUploadPort);
            this.grpFTP.Controls.Add(this.lblUploadPort);
            this.grpFTP.Controls.Add(this.btnUploadDisconnect);
            this.grpFTP.Controls.Add(this.lblUploadConnectedAs);
            this.grpFTP.Controls.Add(this.lblUploadDir);
            this.grpFTP.Controls.Add(this.lstUploadBrowser);
            this.grpFTP.Controls.Add(this.btnUploadNewDir);
            this.grpFTP.Controls.Add(this.btnDiscardUploadSite);
            this.grpFTP.Controls.Add(this.btnAddUploadSite);
            this.grpFTP.Controls.Add(this.txtUploadHost);
            this.grpFTP.Controls.Add(this.lblUploadHost);
            this.grpFTP.Controls.Add(this.txtUploadDir);
            this.grpFTP.Controls.Add(this.btnUploadConnect);
            this.grpFTP.Controls.Add(this.btnUploadUpDir);
            this.grpFTP.Controls.Add(this.txtUploadUser);
            this.grpFTP.Controls.Add(this.txtUploadPass);
            this.grpFTP.Controls.Add(this.lblUploadUser);
            this.grpFTP.Controls.Add(this.lblUploadPass);
            this.grpFTP.Location = new System.Drawing.Point(15, 170);
            this.grpFTP.Name = "grpFTP";
            this.grpFTP.Size = new System.Drawing.Size(495, 289);
            this.grpFTP.TabIndex = 6;
            this.grpFTP.Visible = false;
            // 
            // lblUploadACLDescr
            // 
            this.lblUploadACLDescr.Location = new System.Drawing.Point(286, 146);
            this.lblUploadACLDescr.Name = "lblUploadACLDescr";
            this.lblUploadACLDescr.Size = new System.Drawing.Size(152, 13);
            this.lblUploadACLDescr.TabIndex = 46;
            this.lblUploadACLDescr.Text = "Add a";
            // 
            // cmbUploadACL
            // 
            this.cmbUploadACL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUploadACL.FormattingEnabled = true;
            this.cmbUploadACL.Items.AddRange(new object[] {
            "Private",
            "Public Read",
            "Public Read / Write",
            "Authenticated Read",
            "Bucket Owner Read",
            "Bucket Owner Full Control"});
            this.cmbUploadACL.Location = new System.Drawing.Point(117, 143);
            this.cmbUploadACL.Name = "cmbUploadACL";
            this.cmbUploadACL.Size = new System.Drawing.Size(163, 21);
            this.cmbUploadACL.TabIndex = 25;
            this.cmbUploadACL.SelectedIndexChanged += new System.EventHandler(this.cmbUploadACL_SelectedIndexChanged);
            // 
            // lblUploadACL
            // 
            this.lblUploadACL.AutoSize = true;
            this.lblUploadACL.Location = new System.Drawing.Point(0, 146);
            this.lblUploadACL.Name = "lblUploadACL";
            this.lblUploadACL.Size = new System.Drawing.Size(110, 13);
            this.lblUploadACL.TabIndex = 26;
            this.lblUploadACL.Text = "ACL of uploaded files:";
            // 
            // lblUploadBucket
            // 
            this.lblUploadBucket.AutoSize = true;
            this.lblUploadBucket.Location = new System.Drawing.Point(0, 142);
            this.lblUploadBucket.Name = "lblUploadBucket";
            this.lblUploadBucket.Size = new System.Drawing.Size(44, 13);
            this.lblUploadBucket.TabIndex = 24;
            this.lblUploadBucket.Text = "Bucket:";
            // 
            // txtUploadBucket
            // 
            this.txtUploadBucket.Location = new System.Drawing.Point(70, 140);
            this.txtUploadBucket.Name = "txtUploadBucket";
            this.txtUploadBucket.PromptText = "your-company-bucket";
            this.txtUploadBucket.Size = new System.Drawing.Size(149, 20);
            this.txtUploadBucket.TabIndex = 23;
            this.txtUploadBucket.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtUploadBucket_KeyUp);
            // 
            // cmbUploadServerType
            // 
            this.cmbUploadServerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUploadServerType.FormattingEnabled = true;
            this.cmbUploadServerType.Items.AddRange(new object[] {
            "FTP (File Transfer Protocol)",
            "SFTP (SSH File Transfer Protocol)",
            "Amazon S3",
            "Windows File Share"});
            this.cmbUploadServerType.Location = new System.Drawing.Point(70, 31);
            this.cmbUploadServerType.Name = "cmbUploadServerType";
            this.cmbUploadServerType.Size = new System.Drawing.Size(194, 21);
            this.cmbUploadServerType.TabIndex = 0;
            this.cmbUploadServerType.SelectedIndexChanged += new System.EventHandler(this.cmbUploadServerType_SelectedIndexChanged);
            // 
            // lblUploadServerType
            // 
            this.lblUploadServerType.AutoSize = true;
            this.lblUploadServerType.Location = new System.Drawing.Point(0, 34);
            this.lblUploadServerType.Name = "lblUploadServerType";
            this.lblUploadServerType.Size = new System.Drawing.Size(64, 13);
            this.lblUploadServerType.TabIndex = 22;
            this.lblUploadServerType.Text = "Server type:";
            // 
            // txtUploadPort
            // 
            this.txtUploadPort.EnableFiltering = true;
            this.txtUploadPort.Int64Numbers = ((wyDay.Controls.IntType)(0));
            this.txtUploadPort.Location = new System.Drawing.Point(328, 60);
            this.txtUploadPort.Name = "txtUploadPort";
            this.txtUploadPort.Size = new System.Drawing.Size(40, 20);
            this.txtUploadPort.TabIndex = 2;
            // 
            // lblUploadPort
            // 
            this.lblUploadPort.AutoSize = true;
            this.lblUploadPort.Location = new System.Drawing.Point(293, 62);
            this.lblUploadPort.Name = "lblUploadPort";
            this.lblUploadPort.Size = new System.Drawing.Size(29, 13);
            this.lblUploadPort.TabIndex = 20;
            this.lblUploadPort.Text = "Port:";
            // 
            // btnUploadDisconnect
            // 
            this.btnUploadDisconnect.AutoSize = true;
            this.btnUploadDisconnect.Location = new System.Drawing.Point(277, 23);
            this.btnUploadDisconnect.Name = "btnUploadDisconnect";
            this.btnUploadDisconnect.Size = new System.Drawing.Size(71, 23);
            this.btnUploadDisconnect.TabIndex = 18;
            this.btnUploadDisconnect.Text = "Disconnect";
            this.btnUploadDisconnect.UseVisualStyleBackColor = true;
            this.btnUploadDisconnect.Click += new System.EventHandler(this.btnUploadDisconnect_Click);
            // 
            // lblUploadConnectedAs
            // 
            this.lblUploadConnectedAs.AutoSize = true;
            this.lblUploadConnectedAs.Location = new System.Drawing.Point(0, 31);
            this.lblUploadConnectedAs.Name = "lblUploadConnectedAs";
            this.lblUploadConnectedAs.Size = new System.Drawing.Size(0, 13);
            this.lblUploadConnectedAs.TabIndex = 17;
            // 
            // lblUploadDir
            // 
            this.lblUploadDir.AutoSize = true;
            this.lblUploadDir.Location = new System.Drawing.Point(0, 116);
            this.lblUploadDir.Name = "lblUploadDir";
            this.lblUploadDir.Size = new System.Drawing.Size(52, 13);
            this.lblUploadDir.TabIndex = 16;
            this.lblUploadDir.Text = "Directory:";
            // 
            // lstUploadBrowser
            // 
            this.lstUploadBrowser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFilename,
            this.colModified});
            this.lstUploadBrowser.FullRowSelect = true;
            this.lstUploadBrowser.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstUploadBrowser.HideSelection = false;
            this.lstUploadBrowser.LabelEdit = true;
            this.lstUploadBrowser.Location = new System.Drawing.Point(0, 168);
            this.lstUploadBrowser.MultiSelect = false;
            this.lstUploadBrowser.Name = "lstUploadBrowser";
            this.lstUploadBrowser.Size = new System.Drawing.Size(421, 94);
            this.lstUploadBrowser.TabIndex = 9;
            this.lstUploadBrowser.UseCompatibleStateImageBehavior = false;
            this.lstUploadBrowser.View = System.Windows.Forms.View.Details;
            this.lstUploadBrowser.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lstUploadBrowser_AfterLabelEdit);
            this.lstUploadBrowser.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lstUploadBrowser_BeforeLabelEdit);
            this.lstUploadBrowser.DoubleClick += new System.EventHandler(this.lstUploadBrowser_DoubleClick);
            // 
            // colFilename
            // 
            this.colFilename.Text = "Filename";
            this.colFilename.Width = 260;
            // 
            // colModified
            // 
            this.colModified.Text = "Last modified";
            this.colModified.Width = 108;
            // 
            // btnUploadNewDir
            // 
            this.btnUploadNewDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUploadNewDir.AutoSize = true;
            this.btnUploadNewDir.Image = global::obteNix.Properties.Resources.new_folder;
            this.btnUploadNewDir.Location = new System.Drawing.Point(408, 53);
            this.btnUploadNewDir.Name = "btnUploadNewDir";
            this.btnUploadNewDir.Size = new System.Drawing.Size(87, 24);
            this.btnUploadNewDir.TabIndex = 8;
            this.btnUploadNewDir.Text = "New folder";
            this.btnUploadNewDir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUploadNewDir.Click += new System.EventHandler(this.btnUploadNewDir_Click);
            // 
            // btnDiscardUploadSite
            // 
            this.btnDiscardUploadSite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiscardUploadSite.AutoSize = true;
            this.btnDiscardUploadSite.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDiscardUploadSite.Image = global::obteNix.Properties.Resources.discard_changes;
            this.btnDiscardUploadSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiscardUploadSite.Location = new System.Drawing.Point(382, 265);
            this.btnDiscardUploadSite.Name = "btnDiscardUploadSite";
            this.btnDiscardUploadSite.Size = new System.Drawing.Size(113, 23);
            this.btnDiscardUploadSite.TabIndex = 11;
            this.btnDiscardUploadSite.Text = "Discard changes";
            this.btnDiscardUploadSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDiscardUploadSite.Click += new System.EventHandler(this.btnDiscardUploadSite_Click);
            // 
            // btnAddUploadSite
            // 
            this.btnAddUploadSite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddUploadSite.AutoSize = true;
            this.btnAddUploadSite.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddUploadSite.Image = global::obteNix.Properties.Resources.accept_changes;
            this.btnAddUploadSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddUploadSite.Location = new System.Drawing.Point(309, 265);
            this.btnAddUploadSite.Name = "btnAddUploadSite";
            this.btnAddUploadSite.Size = new System.Drawing.Size(71, 23);
            this.btnAddUploadSite.TabIndex = 10;
            this.btnAddUploadSite.Text = "Add site";
            this.btnAddUploadSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddUploadSite.Click += new System.EventHandler(this.btnAddUploadSite_Click);
            // 
            // txtUploadHost
            // 
            this.txtUploadHost.Location = new System.Drawing.Point(70, 60);
            this.txtUploadHost.Name = "txtUploadHost";
            this.txtUploadHost.PromptText = "yoursite.com";
            this.txtUploadHost.Size = new System.Drawing.Size(210, 20);
            this.txtUploadHost.TabIndex = 1;
            // 
            // lblUploadHost
            // 
            this.lblUploadHost.AutoSize = true;
            this.lblUploadHost.Location = new System.Drawing.Point(0, 62);
            this.lblUploadHost.Name = "lblUploadHost";
            this.lblUploadHost.Size = new System.Drawing.Size(32, 13);
            this.lblUploadHost.TabIndex = 12;
            this.lblUploadHost.Text = "Host:";
            // 
            // txtUploadDir
            // 
            this.txtUploadDir.Location = new System.Drawing.Point(70, 114);
            this.txtUploadDir.Name = "txtUploadDir";
            this.txtUploadDir.PromptText = "/path/to/updates/";
            this.txtUploadDir.Size = new System.Drawing.Size(422, 20);
            this.txtUploadDir.TabIndex = 5;
            this.txtUploadDir.Text = "/";
            this.txtUploadDir.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtUploadDir_KeyUp);
            // 
            // btnUploadConnect
            // 
            this.btnUploadConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUploadConnect.AutoSize = true;
            this.btnUploadConnect.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnUploadConnect.Image = global::obteNix.Properties.Resources.connect;
            this.btnUploadConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUploadConnect.Location = new System.Drawing.Point(422, 167);
            this.btnUploadConnect.Name = "btnUploadConnect";
            this.btnUploadConnect.Size = new System.Drawing.Size(73, 23);
            this.btnUploadConnect.TabIndex = 6;
            this.btnUploadConnect.Text = "Connect";
            this.btnUploadConnect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUploadConnect.Click += new System.EventHandler(this.btnUploadConnect_Click);
            // 
            // btnUploadUpDir
            // 
            this.btnUploadUpDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUploadUpDir.Image = global::obteNix.Properties.Resources.up_dir;
            this.btnUploadUpDir.Location = new System.Drawing.Point(382, 53);
            this.btnUploadUpDir.Name = "btnUploadUpDir";
            this.btnUploadUpDir.Size = new System.Drawing.Size(24, 24);
            this.btnUploadUpDir.TabIndex = 7;
            this.btnUploadUpDir.Click += new System.EventHandler(this.btnUploadUpDir_Click);
            // 
            // txtUploadUser
            // 
            this.txtUploadUser.Location = new System.Drawing.Point(70, 87);
            this.txtUploadUser.Name = "txtUploadUser";
            this.txtUploadUser.Size = new System.Drawing.Size(141, 20);
            this.txtUploadUser.TabIndex = 3;
            // 
            // txtUploadPass
            // 
            this.txtUploadPass.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUploadPass.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtUploadPass.Location = new System.Drawing.Point(351, 87);
            this.txtUploadPass.Name = "txtUploadPass";
            this.txtUploadPass.Size = new System.Drawing.Size(141, 21);
            this.txtUploadPass.TabIndex = 4;
            this.txtUploadPass.UseSystemPasswordChar = true;
            // 
            // lblUploadUser
            // 
            this.lblUploadUser.AutoSize = true;
            this.lblUploadUser.Location = new System.Drawing.Point(0, 89);
            this.lblUploadUser.Name = "lblUploadUser";
            this.lblUploadUser.Size = new System.Drawing.Size(58, 13);
            this.lblUploadUser.TabIndex = 7;
            this.lblUploadUser.Text = "Username:";
            // 
            // lblUploadPass
            // 
            this.lblUploadPass.AutoSize = true;
            this.lblUploadPass.Location = new System.Drawing.Point(286, 89);
            this.lblUploadPass.Name = "lblUploadPass";
            this.lblUploadPass.Size = new System.Drawing.Size(56, 13);
            this.lblUploadPass.TabIndex = 9;
            this.lblUploadPass.Text = "Password:";
            // 
            // lblUploadWhichUpdates
            // 
            this.lblUploadWhichUpdates.AutoSize = true;
            this.lblUploadWhichUpdates.Location = new System.Drawing.Point(125, 125);
            this.lblUploadWhichUpdates.Name = "lblUploadWhichUpdates";
            this.lblUploadWhichUpdates.Size = new System.Drawing.Size(0, 13);
            this.lblUploadWhichUpdates.TabIndex = 46;
            // 
            // lblUploadDescr
            // 
            this.lblUploadDescr.Location = new System.Drawing.Point(15, 8);
            this.lblUploadDescr.Name = "lblUploadDescr";
            this.lblUploadDescr.Size = new System.Drawing.Size(388, 26);
            this.lblUploadDescr.TabIndex = 45;
            this.lblUploadDescr.Text = "Add and edit the FTP, SFTP (SSH FTP), Amazon S3, or Windows File Share sites where" +
                " your updates will be uploaded to.";
            // 
            // btnUploadUpdates
            // 
            this.btnUploadUpdates.AutoSize = true;
            this.btnUploadUpdates.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnUploadUpdates.Location = new System.Drawing.Point(15, 118);
            this.btnUploadUpdates.Name = "btnUploadUpdates";
            this.btnUploadUpdates.Size = new System.Drawing.Size(107, 27);
            this.btnUploadUpdates.TabIndex = 44;
            this.btnUploadUpdates.Text = "Upload updates";
            this.btnUploadUpdates.UseVisualStyleBackColor = true;
            this.btnUploadUpdates.Click += new System.EventHandler(this.btnUploadUpdates_Click);
            // 
            // lstUploadSites
            // 
            this.lstUploadSites.AllowDrop = true;
            this.lstUploadSites.FullRowSelect = true;
            this.lstUploadSites.HideSelection = false;
            this.lstUploadSites.HotTracking = true;
            this.lstUploadSites.Location = new System.Drawing.Point(15, 33);
            this.lstUploadSites.Name = "lstUploadSites";
            this.lstUploadSites.ShowLines = false;
            this.lstUploadSites.ShowNodeToolTips = true;
            this.lstUploadSites.ShowRootLines = false;
            this.lstUploadSites.Size = new System.Drawing.Size(280, 74);
            this.lstUploadSites.TabIndex = 0;
            this.lstUploadSites.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstUploadSites_AfterSelect);
            this.lstUploadSites.DoubleClick += new System.EventHandler(this.lstUploadSites_DoubleClick);
            this.lstUploadSites.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstUploadSites_KeyDown);
            this.lstUploadSites.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstUploadSites_KeyUp);
            this.lstUploadSites.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstFTPUploadSites_MouseUp);
            // 
            // btnNewUploadSite
            // 
            this.btnNewUploadSite.AutoSize = true;
            this.btnNewUploadSite.Image = global::obteNix.Properties.Resources.list_add;
            this.btnNewUploadSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNewUploadSite.Location = new System.Drawing.Point(301, 33);
            this.btnNewUploadSite.Name = "btnNewUploadSite";
            this.btnNewUploadSite.Size = new System.Drawing.Size(95, 24);
            this.btnNewUploadSite.TabIndex = 1;
            this.btnNewUploadSite.Text = "Add new site";
            this.btnNewUploadSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNewUploadSite.Click += new System.EventHandler(this.btnAddNewUploadSite_Click);
            // 
            // btnRemoveUploadSite
            // 
            this.btnRemoveUploadSite.AutoSize = true;
            this.btnRemoveUploadSite.Enabled = false;
            this.btnRemoveUploadSite.Image = global::obteNix.Properties.Resources.list_remove;
            this.btnRemoveUploadSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemoveUploadSite.Location = new System.Drawing.Point(301, 83);
            this.btnRemoveUploadSite.Name = "btnRemoveUploadSite";
            this.btnRemoveUploadSite.Size = new System.Drawing.Size(95, 24);
            this.btnRemoveUploadSite.TabIndex = 3;
            this.btnRemoveUploadSite.Text = "Delete site";
            this.btnRemoveUploadSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveUploadSite.Click += new System.EventHandler(this.btnRemoveUploadSite_Click);
            // 
            // btnEditUploadSite
            // 
            this.btnEditUploadSite.AutoSize = true;
            this.btnEditUploadSite.Enabled = false;
            this.btnEditUploadSite.Image = global::obteNix.Properties.Resources.rename;
            this.btnEditUploadSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEditUploadSite.Location = new System.Drawing.Point(301, 58);
            this.btnEditUploadSite.Name = "btnEditUploadSite";
            this.btnEditUploadSite.Size = new System.Drawing.Size(95, 24);
            this.btnEditUploadSite.TabIndex = 2;
            this.btnEditUploadSite.Text = "Edit site";
            this.btnEditUploadSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEditUploadSite.Click += new System.EventHandler(this.btnEditUploadSite_Click);
            // 
            // lblSuccessfullyUploaded
            // 
            this.lblSuccessfullyUploaded.AutoSize = true;
            this.lblSuccessfullyUploaded.Location = new System.Drawing.Point(12, 153);
            this.lblSuccessfullyUploaded.Name = "lblSuccessfullyUploaded";
            this.lblSuccessfullyUploaded.Size = new System.Drawing.Size(0, 13);
            this.lblSuccessfullyUploaded.TabIndex = 47;
            this.lblSuccessfullyUploaded.Visible = false;
            // 
            // panBuild
            // 
            this.panBuild.Controls.Add(this.btnBuildwyUpdate);
            this.panBuild.Controls.Add(this.lblwyUpdateDescr);
            this.panBuild.Controls.Add(this.cmbBuildwyUpdateDescr);
            this.panBuild.Controls.Add(this.lblClientStatus);
            this.panBuild.Controls.Add(this.lblTitleChangedClient);
            this.panBuild.Controls.Add(this.lblTitleRebuildwyUpdate);
            this.panBuild.Controls.Add(this.lblBuildUpdateDescr);
            this.panBuild.Controls.Add(this.linkOpenClientFolder);
            this.panBuild.Controls.Add(this.lblBuildUpdatesTitle);
            this.panBuild.Controls.Add(this.lblUpdateStatus);
            this.panBuild.Controls.Add(this.linkOpenUpdateFolder);
            this.panBuild.Controls.Add(this.cmbVersionUpdateTo);
            this.panBuild.Controls.Add(this.cmbVersionUpdateFrom);
            this.panBuild.Controls.Add(this.btnBuildUpdate);
            this.panBuild.Location = new System.Drawing.Point(82, 406);
            this.panBuild.Name = "panBuild";
            this.panBuild.Size = new System.Drawing.Size(95, 49);
            this.panBuild.TabIndex = 7;
            this.panBuild.Visible = false;
            this.panBuild.Layout += new System.Windows.Forms.LayoutEventHandler(this.CurrentPanel_Layout);
            // 
            // btnBuildwyUpdate
            // 
            this.btnBuildwyUpdate.AutoSize = true;
            this.btnBuildwyUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBuildwyUpdate.Location = new System.Drawing.Point(15, 84);
            this.btnBuildwyUpdate.Name = "btnBuildwyUpdate";
            this.btnBuildwyUpdate.Size = new System.Drawing.Size(100, 27);
            this.btnBuildwyUpdate.TabIndex = 1;
            this.btnBuildwyUpdate.Text = "Build wyUpdate";
            this.btnBuildwyUpdate.Click += new System.EventHandler(this.BuildClient);
            // 
            // lblwyUpdateDescr
            // 
            this.lblwyUpdateDescr.Location = new System.Drawing.Point(15, 8);
            this.lblwyUpdateDescr.Name = "lblwyUpdateDescr";
            this.lblwyUpdateDescr.Size = new System.Drawing.Size(436, 39);
            this.lblwyUpdateDescr.TabIndex = 54;
            this.lblwyUpdateDescr.Text = resources.GetString("lblwyUpdateDescr.Text");
            // 
            // cmbBuildwyUpdateDescr
            // 
            this.cmbBuildwyUpdateDescr.Items = ((System.Collections.Generic.List<string>)(resources.GetObject("cmbBuildwyUpdateDescr.Items")));
            this.cmbBuildwyUpdateDescr.Location = new System.Drawing.Point(15, 53);
            this.cmbBuildwyUpdateDescr.Name = "cmbBuildwyUpdateDescr";
            this.cmbBuildwyUpdateDescr.SelectedIndex = -1;
            this.cmbBuildwyUpdateDescr.Size = new System.Drawing.Size(117, 24);
            this.cmbBuildwyUpdateDescr.TabIndex = 0;
            this.cmbBuildwyUpdateDescr.Text = "Create wyUpdate for inclusion with version ";
            // 
            // lblClientStatus
            // 
            this.lblClientStatus.AutoSize = true;
            this.lblClientStatus.Location = new System.Drawing.Point(9, 125);
            this.lblClientStatus.Name = "lblClientStatus";
            this.lblClientStatus.Size = new System.Drawing.Size(147, 13);
            this.lblClientStatus.TabIndex = 52;
            this.lblClientStatus.Text = "The update built successfully.";
            this.lblClientStatus.Visible = false;
            // 
            // lblTitleChangedClient
            // 
            this.lblTitleChangedClient.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.lblTitleChangedClient.HoverColor = System.Drawing.Color.Empty;
            this.lblTitleChangedClient.Image = global::obteNix.Properties.Resources.warning;
            this.lblTitleChangedClient.ImageRightPad = 4;
            this.lblTitleChangedClient.Location = new System.Drawing.Point(15, 106);
            this.lblTitleChangedClient.Name = "lblTitleChangedClient";
            this.lblTitleChangedClient.RegularColor = System.Drawing.Color.Empty;
            this.lblTitleChangedClient.Size = new System.Drawing.Size(275, 17);
            this.lblTitleChangedClient.TabIndex = 51;
            this.lblTitleChangedClient.Text = "Include changed client.wyc to the latest version (x.x)";
            this.lblTitleChangedClient.Visible = false;
            // 
            // lblTitleRebuildwyUpdate
            // 
            this.lblTitleRebuildwyUpdate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.lblTitleRebuildwyUpdate.HoverColor = System.Drawing.Color.Empty;
            this.lblTitleRebuildwyUpdate.Image = global::obteNix.Properties.Resources.warning;
            this.lblTitleRebuildwyUpdate.ImageRightPad = 4;
            this.lblTitleRebuildwyUpdate.Location = new System.Drawing.Point(15, 84);
            this.lblTitleRebuildwyUpdate.Name = "lblTitleRebuildwyUpdate";
            this.lblTitleRebuildwyUpdate.RegularColor = System.Drawing.Color.Empty;
            this.lblTitleRebuildwyUpdate.Size = new System.Drawing.Size(115, 17);
            this.lblTitleRebuildwyUpdate.TabIndex = 50;
            this.lblTitleRebuildwyUpdate.Text = "Rebuild wyUpdate";
            this.lblTitleRebuildwyUpdate.Visible = false;
            // 
            // lblBuildUpdateDescr
            // 
            this.lblBuildUpdateDescr.Location = new System.Drawing.Point(15, 224);
            this.lblBuildUpdateDescr.Name = "lblBuildUpdateDescr";
            this.lblBuildUpdateDescr.Size = new System.Drawing.Size(436, 13);
            this.lblBuildUpdateDescr.TabIndex = 44;
            this.lblBuildUpdateDescr.Text = "Select the range of the updates you want to build:";
            // 
            // linkOpenClientFolder
            // 
            this.linkOpenClientFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.linkOpenClientFolder.HoverColor = System.Drawing.Color.Empty;
            this.linkOpenClientFolder.Location = new System.Drawing.Point(161, 125);
            this.linkOpenClientFolder.Name = "linkOpenClientFolder";
            this.linkOpenClientFolder.RegularColor = System.Drawing.Color.Empty;
            this.linkOpenClientFolder.Size = new System.Drawing.Size(142, 14);
            this.linkOpenClientFolder.TabIndex = 2;
            this.linkOpenClientFolder.Text = "Open the containing folder...";
            this.linkOpenClientFolder.Visible = false;
            this.linkOpenClientFolder.Click += new System.EventHandler(this.linkOpenClientFolder_Click);
            // 
            // lblBuildUpdatesTitle
            // 
            this.lblBuildUpdatesTitle.Image = global::obteNix.Properties.Resources.buildupdateL;
            this.lblBuildUpdatesTitle.Location = new System.Drawing.Point(0, 166);
            this.lblBuildUpdatesTitle.Name = "lblBuildUpdatesTitle";
            this.lblBuildUpdatesTitle.Size = new System.Drawing.Size(465, 55);
            this.lblBuildUpdatesTitle.TabIndex = 43;
            this.lblBuildUpdatesTitle.TabStop = false;
            this.lblBuildUpdatesTitle.Text = "Build Updates";
            // 
            // lblUpdateStatus
            // 
            this.lblUpdateStatus.AutoSize = true;
            this.lblUpdateStatus.Location = new System.Drawing.Point(9, 318);
            this.lblUpdateStatus.Name = "lblUpdateStatus";
            this.lblUpdateStatus.Size = new System.Drawing.Size(147, 13);
            this.lblUpdateStatus.TabIndex = 42;
            this.lblUpdateStatus.Text = "The update built successfully.";
            this.lblUpdateStatus.Visible = false;
            // 
            // linkOpenUpdateFolder
            // 
            this.linkOpenUpdateFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.linkOpenUpdateFolder.HoverColor = System.Drawing.Color.Empty;
            this.linkOpenUpdateFolder.Location = new System.Drawing.Point(161, 318);
            this.linkOpenUpdateFolder.Name = "linkOpenUpdateFolder";
            this.linkOpenUpdateFolder.RegularColor = System.Drawing.Color.Empty;
            this.linkOpenUpdateFolder.Size = new System.Drawing.Size(142, 14);
            this.linkOpenUpdateFolder.TabIndex = 6;
            this.linkOpenUpdateFolder.Text = "Open the containing folder...";
            this.linkOpenUpdateFolder.Visible = false;
            this.linkOpenUpdateFolder.Click += new System.EventHandler(this.linkOpenUpdateFolder_Click);
            // 
            // cmbVersionUpdateTo
            // 
            this.cmbVersionUpdateTo.Items = ((System.Collections.Generic.List<string>)(resources.GetObject("cmbVersionUpdateTo.Items")));
            this.cmbVersionUpdateTo.Location = new System.Drawing.Point(151, 248);
            this.cmbVersionUpdateTo.Name = "cmbVersionUpdateTo";
            this.cmbVersionUpdateTo.SelectedIndex = -1;
            this.cmbVersionUpdateTo.Size = new System.Drawing.Size(117, 24);
            this.cmbVersionUpdateTo.TabIndex = 4;
            this.cmbVersionUpdateTo.Text = "to ";
            this.cmbVersionUpdateTo.SelectedIndexChanged += new System.EventHandler(this.cmbVersionUpdateTo_SelectedIndexChanged);
            // 
            // cmbVersionUpdateFrom
            // 
            this.cmbVersionUpdateFrom.Items = ((System.Collections.Generic.List<string>)(resources.GetObject("cmbVersionUpdateFrom.Items")));
            this.cmbVersionUpdateFrom.Location = new System.Drawing.Point(12, 248);
            this.cmbVersionUpdateFrom.Name = "cmbVersionUpdateFrom";
            this.cmbVersionUpdateFrom.SelectedIndex = -1;
            this.cmbVersionUpdateFrom.Size = new System.Drawing.Size(117, 24);
            this.cmbVersionUpdateFrom.TabIndex = 3;
            this.cmbVersionUpdateFrom.Text = "Create the update from ";
            this.cmbVersionUpdateFrom.SelectedIndexChanged += new System.EventHandler(this.cmbVersionUpdateFrom_SelectedIndexChanged);
            // 
            // btnBuildUpdate
            // 
            this.btnBuildUpdate.AutoSize = true;
            this.btnBuildUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBuildUpdate.Location = new System.Drawing.Point(12, 278);
            this.btnBuildUpdate.Name = "btnBuildUpdate";
            this.btnBuildUpdate.Size = new System.Drawing.Size(88, 27);
            this.btnBuildUpdate.TabIndex = 5;
            this.btnBuildUpdate.Text = "Build updates";
            this.btnBuildUpdate.Click += new System.EventHandler(this.btnBuildUpdate_Click);
            // 
            // panSites
            // 
            this.panSites.Controls.Add(this.lblServerDescr);
            this.panSites.Controls.Add(this.txtDownloadSite);
            this.panSites.Controls.Add(this.lstDownloadSites);
            this.panSites.Controls.Add(this.btnDownServerSite);
            this.panSites.Controls.Add(this.btnUpServerSite);
            this.panSites.Controls.Add(this.btnRemoveServerSite);
            this.panSites.Controls.Add(this.btnAddServerSite);
            this.panSites.Location = new System.Drawing.Point(156, 91);
            this.panSites.Name = "panSites";
            this.panSites.Size = new System.Drawing.Size(53, 35);
            this.panSites.TabIndex = 6;
            this.panSites.Visible = false;
            this.panSites.Layout += new System.Windows.Forms.LayoutEventHandler(this.CurrentPanel_Layout);
            // 
            // lblServerDescr
            // 
            this.lblServerDescr.Location = new System.Drawing.Point(15, 8);
            this.lblServerDescr.Name = "lblServerDescr";
            this.lblServerDescr.Size = new System.Drawing.Size(388, 39);
            this.lblServerDescr.TabIndex = 33;
            this.lblServerDescr.Text = resources.GetString("lblServerDescr.Text");
            // 
            // txtDownloadSite
            // 
            this.txtDownloadSite.Location = new System.Drawing.Point(15, 39);
            this.txtDownloadSite.Name = "txtDownloadSite";
            this.txtDownloadSite.PromptText = "http://example.com/updates/%file%";
            this.txtDownloadSite.Size = new System.Drawing.Size(317, 20);
            this.txtDownloadSite.TabIndex = 0;
            this.txtDownloadSite.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSite_KeyDown);
            this.txtDownloadSite.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSite_KeyUp);
            // 
            // lstDownloadSites
            // 
            this.lstDownloadSites.AllowDrop = true;
            this.lstDownloadSites.FullRowSelect = true;
            this.lstDownloadSites.HideSelection = false;
            this.lstDownloadSites.HotTracking = true;
            this.lstDownloadSites.LabelEdit = true;
            this.lstDownloadSites.Location = new System.Drawing.Point(15, 66);
            this.lstDownloadSites.Name = "lstDownloadSites";
            this.lstDownloadSites.ShowLines = false;
            this.lstDownloadSites.ShowNodeToolTips = true;
            this.lstDownloadSites.ShowRootLines = false;
            this.lstDownloadSites.Size = new System.Drawing.Size(289, 122);
            this.lstDownloadSites.TabIndex = 2;
            this.lstDownloadSites.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.lstSiteMirrors_BeforeLabelEdit);
            this.lstDownloadSites.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.lstSiteMirrors_AfterLabelEdit);
            this.lstDownloadSites.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstSiteMirrors_ItemDrag);
            this.lstDownloadSites.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstSiteMirrors_AfterSelect);
            this.lstDownloadSites.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstSiteMirrors_DragDrop);
            this.lstDownloadSites.DragOver += new System.Windows.Forms.DragEventHandler(this.lstSiteMirrors_DragOver);
            this.lstDownloadSites.DragLeave += new System.EventHandler(this.treeFiles_DragLeave);
            this.lstDownloadSites.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstSiteMirrors_KeyDown);
            this.lstDownloadSites.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstSiteMirrors_KeyUp);
            this.lstDownloadSites.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstSiteMirrors_MouseDoubleClick);
            this.lstDownloadSites.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstSiteMirrors_MouseDown);
            this.lstDownloadSites.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstServerSiteMirrors_MouseUp);
            // 
            // btnDownServerSite
            // 
            this.btnDownServerSite.Enabled = false;
            this.btnDownServerSite.Image = global::obteNix.Properties.Resources.move_down;
            this.btnDownServerSite.Location = new System.Drawing.Point(306, 93);
            this.btnDownServerSite.Name = "btnDownServerSite";
            this.btnDownServerSite.Size = new System.Drawing.Size(26, 26);
            this.btnDownServerSite.TabIndex = 4;
            this.btnDownServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDownServerSite.Click += new System.EventHandler(this.btnDownSite_Click);
            // 
            // btnUpServerSite
            // 
            this.btnUpServerSite.Enabled = false;
            this.btnUpServerSite.Image = global::obteNix.Properties.Resources.move_up;
            this.btnUpServerSite.Location = new System.Drawing.Point(306, 66);
            this.btnUpServerSite.Name = "btnUpServerSite";
            this.btnUpServerSite.Size = new System.Drawing.Size(26, 26);
            this.btnUpServerSite.TabIndex = 3;
            this.btnUpServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpServerSite.Click += new System.EventHandler(this.btnUpSite_Click);
            // 
            // btnRemoveServerSite
            // 
            this.btnRemoveServerSite.Enabled = false;
            this.btnRemoveServerSite.Image = global::obteNix.Properties.Resources.list_remove;
            this.btnRemoveServerSite.Location = new System.Drawing.Point(306, 162);
            this.btnRemoveServerSite.Name = "btnRemoveServerSite";
            this.btnRemoveServerSite.Size = new System.Drawing.Size(26, 26);
            this.btnRemoveServerSite.TabIndex = 5;
            this.btnRemoveServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveServerSite.Click += new System.EventHandler(this.btnRemoveSite_Click);
            // 
            // btnAddServerSite
            // 
            this.btnAddServerSite.AutoSize = true;
            this.btnAddServerSite.Image = global::obteNix.Properties.Resources.list_add;
            this.btnAddServerSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddServerSite.Location = new System.Drawing.Point(336, 36);
            this.btnAddServerSite.Name = "btnAddServerSite";
            this.btnAddServerSite.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btnAddServerSite.Size = new System.Drawing.Size(83, 24);
            this.btnAddServerSite.TabIndex = 1;
            this.btnAddServerSite.Text = "Add site";
            this.btnAddServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddServerSite.Click += new System.EventHandler(this.btnAddSite_Click);
            // 
            // panNewUpdateInfo
            // 
            this.panNewUpdateInfo.Controls.Add(this.txtCurrentVersion);
            this.panNewUpdateInfo.Controls.Add(this.label4);
            this.panNewUpdateInfo.Controls.Add(this.label3);
            this.panNewUpdateInfo.Controls.Add(this.txtChanges);
            this.panNewUpdateInfo.Location = new System.Drawing.Point(99, 461);
            this.panNewUpdateInfo.Name = "panNewUpdateInfo";
            this.panNewUpdateInfo.Size = new System.Drawing.Size(75, 33);
            this.panNewUpdateInfo.TabIndex = 3;
            this.panNewUpdateInfo.Visible = false;
            this.panNewUpdateInfo.Layout += new System.Windows.Forms.LayoutEventHandler(this.CurrentPanel_Layout);
            // 
            // txtCurrentVersion
            // 
            this.txtCurrentVersion.Location = new System.Drawing.Point(107, 5);
            this.txtCurrentVersion.Name = "txtCurrentVersion";
            this.txtCurrentVersion.PromptText = "1.23.456.78 beta 4";
            this.txtCurrentVersion.Size = new System.Drawing.Size(220, 20);
            this.txtCurrentVersion.TabIndex = 0;
            this.txtCurrentVersion.TextChanged += new System.EventHandler(this.txtCurrentVersion_TextChanged);
            this.txtCurrentVersion.Leave += new System.EventHandler(this.txtCurrentVersion_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Update version:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Changes:";
            // 
            // txtChanges
            // 
            this.txtChanges.AcceptsTab = true;
            this.txtChanges.Location = new System.Drawing.Point(107, 36);
            this.txtChanges.Multiline = true;
            this.txtChanges.Name = "txtChanges";
            this.txtChanges.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtChanges.Size = new System.Drawing.Size(220, 218);
            this.txtChanges.TabIndex = 1;
            this.txtChanges.TextChanged += new System.EventHandler(this.txtChanges_TextChanged);
            // 
            // panClientLanguage
            // 
            this.panClientLanguage.Controls.Add(this.panTranslationTop);
            this.panClientLanguage.Controls.Add(this.panTranslationName);
            this.panClientLanguage.Controls.Add(this.panTranslationFields);
            this.panClientLanguage.Controls.Add(this.panTranslationButtons);
            this.panClientLanguage.Location = new System.Drawing.Point(215, 85);
            this.panClientLanguage.Name = "panClientLanguage";
            this.panClientLanguage.Size = new System.Drawing.Size(19, 35);
            this.panClientLanguage.TabIndex = 2;
            this.panClientLanguage.Visible = false;
            // 
            // panTranslationTop
            // 
            this.panTranslationTop.Controls.Add(this.lblLanguage);
            this.panTranslationTop.Controls.Add(this.listLanguages);
            this.panTranslationTop.Controls.Add(this.btnRemoveLanguage);
            this.panTranslationTop.Controls.Add(this.btnNewLanguage);
            this.panTranslationTop.Controls.Add(this.btnEditLanguage);
            this.panTranslationTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTranslationTop.Location = new System.Drawing.Point(0, 106);
            this.panTranslationTop.Name = "panTranslationTop";
            this.panTranslationTop.Size = new System.Drawing.Size(19, 33);
            this.panTranslationTop.TabIndex = 0;
            this.panTranslationTop.Layout += new System.Windows.Forms.LayoutEventHandler(this.CurrentPanel_Layout);
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(15, 8);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(238, 13);
            this.lblLanguage.TabIndex = 44;
            this.lblLanguage.Text = "Choose the languages to include with wyUpdate.";
            // 
            // listLanguages
            // 
            this.listLanguages.CheckBoxes = true;
            this.listLanguages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLangEngName,
            this.colLangName,
            this.colLangCulture});
            this.listLanguages.FullRowSelect = true;
            listViewGroup1.Header = "Available languages";
            listViewGroup1.Name = "listLanguagesBuiltIn";
            listViewGroup2.Header = "Your languages";
            listViewGroup2.Name = "listLanguagesCustom";
            this.listLanguages.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
    }
}
