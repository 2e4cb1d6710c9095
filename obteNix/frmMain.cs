/*
 * Holds the main form's state fields and control references, plus four properties that resolve
 * whatever is selected right now. CurrentProject maps the project tab strip's selected index onto
 * Projects, shifted by one, so the first tab and any index below it give null. CurrentRevision
 * reads through CurrentProject, so it needs a project tab to be selected first.
 * CurrentSectionLoaded and CurrentRevisionLoaded read and write tables indexed by the designer
 * toolbox's current selection, so their meaning changes whenever that selection moves.
 */
using System.ComponentModel;
using System.Windows.Forms;
using wyDay.Controls;
using wyUpdate;
using wyUpdate.Common;

namespace obteNix
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Public field rather than a property, so any code holding the form can read or overwrite
		/// it directly, with no change notification.
		/// </summary>
		public ProductKeyType ProductKeyType;
		/// <summary>
		/// Bool fields without initializers start as false and reference fields start as null, so
		/// every flag and object below begins cleared until the form's code assigns it.
		/// </summary>
		bool IsLimitedFunctionality;

		/// <summary>
		/// Null until assigned, so any code that reads it before the first assignment must allow
		/// for null.
		/// </summary>
		FocusContainer CurrentPanel;
		bool designerBeenSetup;
		bool skipDesignerInvalidate;
		bool formIsClosing;

		ClientLanguage baseLang;
		ClientLanguage newLang;

		/// <summary>
		/// Readonly, so it can only be set in a constructor or an initializer and keeps that
		/// reference for the form's lifetime.
		/// </summary>
		readonly string commandLineProjectFilename;

		/// <summary>
		/// Readonly, like the field after it, so the popup reference fixed at construction is
		/// reused for the form's lifetime and is never replaced.
		/// </summary>
		readonly Popup errorPopup;
		readonly ErrorPopup errorContainer;

		/// <summary>
		/// A value of type AsyncStepOn kept on the form, so it stays readable between the start of
		/// an asynchronous step and the handling of its result.
		/// </summary>
		AsyncStepOn asyncStepOn;

		/// <summary>
		/// Starts as null, like updateBuilder below, and holds nothing until the form's code
		/// assigns it.
		/// </summary>
		Project asyncProject;
		UpdateBuilder updateBuilder;

		/// <summary>
		/// These flags are plain fields, not locals, so their values carry over from one event
		/// handler call to the next on this form.
		/// </summary>
		bool LoadingProjectFields;
		bool justArtificiallyLeftVersion;
		bool languageEditorSetup;
		bool skipOtherCmbVersion;
		/// <summary>
		/// The KeyDownAlreadyCalled flags here and below are separate fields, one per control, so
		/// setting one leaves the others unchanged.
		/// </summary>
		bool txtSiteKeyDownAlreadyCalled;

		bool isDraggingFiles;
		/// <summary>
		/// Holds a TreeNode reference between drag-over events, and is null until it is first set.
		/// </summary>
		TreeNode previousDragOver;
		bool treeFilesSelectionChanging;
		bool treeFilesKeyDownAlreadyCalled;
		bool fillingFileInfo;

		bool applyingRegChange;
		bool treeRegistryKeyDownAlreadyCalled;

		bool lstUpdateActionsKeyDownAlreadyCalled;
		bool txtServiceKeyDownAlreadyCalled;

		/// <summary>
		/// Two separate ReplaceResult fields, one for folders and one for files, so each keeps its
		/// own value.
		/// </summary>
		ReplaceResult replaceFolderResult;
		ReplaceResult replaceFileResult;

		/// <summary>
		/// Null until assigned, so code that uses it must first check that it has been created.
		/// </summary>
		Uploader uploader;
		bool lstUploadSiteKeyDownAlreadyCalled;
		bool siteMirrorsKeyDownAlreadyCalled;

		/// <summary>
		/// Component container in the usual Windows Forms pattern. The control fields from here to
		/// the end of the list have no initializers, so they stay null until they are assigned, and
		/// the properties below dereference ProjectsTabStrip and designerToolbox.
		/// </summary>
		IContainer components;
		ToolStrip toolStrip1;
		ToolStripButton newToolbarButton;
		ToolStripButton openToolbarButton;
		ToolStripButton saveToolbarButton;
		TextBox txtChanges;
		Label label4;
		Label label3;
		PromptedTextBox txtUploadHost;
		VistaApi.ListView lstUploadBrowser;
		Label lblUploadHost;
		PromptedTextBox txtUploadDir;
		Button btnUploadConnect;
		TextBox txtUploadUser;
		Label lblUploadUser;
		Label lblUploadPass;
		TextBox txtUploadPass;
		Button btnUploadUpDir;
		Button btnNewUploadSite;
		VistaApi.TreeView lstUploadSites;
		TextBox txtProductName;
		TextBox txtCompanyName;
		Label label2;
		Label label1;
		FocusContainer panFileExtended;
		CheckBox chkExecuteFile;
		TextBox txtCommandLineSwitches;
		TextBox txtFandF_LocalPath;
		FilenameTextBox txtFandF_Filename;
		Label lblFandF_LocalPath;
		Label lblCommandLineSwitches;
		Label lblFandF_Filename;
		Button btnAddFolder;
		Button btnAddFiles;
		RadioButton radioAfterUpdate;
		RadioButton radioBeforeUpdate;
		Button btnNewFolder;
		Button btnBuildUpdate;
		Button btnRemoveFileFolder;
		Label lblSideImg;
		Label lblTopImg;
		ComboBox cmbThemes;
		Button btnBrowseTopImg;
		Button btnBrowseSideImg;
		Button btnEditUploadSite;
		Button btnAddUploadSite;
		Button btnRemoveUploadSite;
		Button btnDiscardUploadSite;
		Button btnUploadNewDir;
		Button btnAddServerSite;
		SlimBox grpFTP;
		Button btnDownServerSite;
		Button btnUpServerSite;
		Button btnRemoveServerSite;
		VistaApi.TreeView lstDownloadSites;
		TitleLabel lblUpdateDesignerTitle;
		IupToolbox designerToolbox;
		Windows7ProgressBar progress;
		Label lblUploadDir;
		VistaApi.TreeView treeFiles;
		StatusPanel statusPanel;
		Button btnStatusHide;
		Button btnStatusDetails;
		Button btnCancelWorkQue;
		Button btnUploadUpdates;
		PromptedTextBox txtDownloadSite;
		OverlayPreview overlayHeader;
		OverlayPreview overlayWelcome;
		Label lblThemeChoose;
		Button btnNewTheme;
		ComboBox cmbHeaderAlign;
		Label lblHeaderAlign;
		Label lblThemeName;
		TextBox txtThemeName;
		PromptedTextBox txtTopImg;
		PromptedTextBox txtSideImg;
		Button btnDiscardTheme;
		Button btnAddApplyTheme;
		SlimBox grpNewTheme;
		Label lblHeaderTextIndent;
		NumericFilterTextBox txtHeaderTextIndent;
		Label lblHeaderTextColor;
		ComboBox cmbHeaderTextColor;
		PromptedTextBox txtCurrentVersion;
		CheckBox chkWaitForExecution;
		Button btnEditTheme;
		Button btnRemoveTheme;
		/// <summary>
		/// Project history list and its two items: one for opening a project and one for creating a
		/// new one.
		/// </summary>
		HistoryList ProjectHistoryList;
		HistoryItem btnOpenProject;
		HistoryItem btnNewProject;
		/// <summary>
		/// Tab strip whose selected index CurrentProject turns into a position in Projects.
		/// </summary>
		TabStrip ProjectsTabStrip;
		FocusContainer panGeneralInfo;
		FocusContainer pageStart;
		FocusContainer panUploadFiles;
		FocusContainer panClientTheme;
		FocusContainer panUpdateFilesFolders;
		FocusContainer panNewUpdateInfo;
		FocusContainer panClientLanguage;
		FocusContainer panBuild;
		FocusContainer panRegistry;
		FocusContainer pageDesigner;
		FocusContainer panSites;
		Button btnRemoveLanguage;
		Button btnEditLanguage;
		Button btnNewLanguage;
		FocusContainer panTranslationButtons;
		FocusContainer panTranslationTop;
		Label lblLangEngName;
		PromptedTextBox txtLangEngName;
		PromptedTextBox txtLangNativeName;
		Label lblLangNativeName;
		Button btnDiscardLangTemp;
		Button btnApplyLangTemp;
		FocusContainer panTranslationFields;
		TextBox txtErrorSelfUpdateT;
		TextBox txtErrorSelfUpdate;
		TextBox txtErrorAdminT;
		TextBox txtErrorAdmin;
		TextBox txtErrorGeneralT;
		TextBox txtErrorGeneral;
		TextBox txtErrorDownloadT;
		TextBox txtErrorDownload;
		TextBox txtErrorServerT;
		TextBox txtErrorServer;
		TextBox txtCancelTitleT;
		TextBox txtCancelTitle;
		TextBox txtLangNextT;
		TextBox txtLangNext;
		TextBox txtSelfUpdateT;
		TextBox txtSelfUpdate;
		TextBox txtDownSelfUpdateT;
		TextBox txtDownSelfUpdate;
		TextBox txtUninstallRegistryT;
		TextBox txtUninstallRegistry;
		TextBox txtUninstallFilesT;
		TextBox txtUninstallFiles;
		TextBox txtUninstallSubtitleT;
		TextBox txtUninstallSubtitle;
		TextBox txtUninstallTitleT;
		TextBox txtUninstallTitle;
		TextBox txtUninstallContentT;
		TextBox txtUninstallContent;
		Label lblLangUninstall;
		TextBox txtErrorTitleT;
		TextBox txtErrorTitle;
		Label lblLangError;
		TextBox txtAlreadyTitleT;
		TextBox txtAlreadyTitle;
		TextBox txtAlreadyContentT;
		TextBox txtAlreadyContent;
		Label lblLangAlready;
		TextBox txtFinishBottomT;
		TextBox txtFinishBottom;
		TextBox txtSuccessTitleT;
		TextBox txtSuccessTitle;
		TextBox txtSuccessContentT;
		TextBox txtSuccessContent;
		Label lblLangSuccess;
		TextBox txtRemovingTempFilesT;
		TextBox txtRemovingTempFiles;
		TextBox txtOptimizingT;
		TextBox txtOptimizing;
		TextBox txtUpdatingRegistryT;
		TextBox txtUpdatingRegistry;
		TextBox txtUpdatingFilesT;
		TextBox txtUpdatingFiles;
		TextBox txtExecutingT;
		TextBox txtExecuting;
		TextBox txtClosingProcessesT;
		TextBox txtClosingProcesses;
		TextBox txtExtractingT;
		TextBox txtExtracting;
		TextBox txtDownloadingT;
		TextBox txtDownloading;
		TextBox txtUpdatingSubtitleT;
		TextBox txtUpdatingSubtitle;
		TextBox txtUpdatingTitleT;
		TextBox txtUpdatingTitle;
		TextBox txtUpdatingContentT;
		TextBox txtUpdatingContent;
		Label lblLangDown;
		TextBox txtUpdateInfoBottT;
		TextBox txtUpdateInfoBott;
		TextBox txtUpdateInfoSubtitleT;
		TextBox txtUpdateInfoSubtitle;
		TextBox txtUpdateInfoTitleT;
		TextBox txtUpdateInfoTitle;
		TextBox txtUpdateInfoContentT;
		TextBox txtUpdateInfoContent;
		Label lblLangUpdateInf;
		TextBox txtCheckingSubtitleT;
		TextBox txtCheckingSubtitle;
		TextBox txtCheckingTitleT;
		TextBox txtCheckingTitle;
		TextBox txtCheckingContentT;
		TextBox txtCheckingContent;
		Label lblLangChecking;
		TextBox txtProcCancelT;
		TextBox txtProcCancel;
		TextBox txtProcCloseAllT;
		TextBox txtProcCloseAll;
		TextBox txtProcCloseT;
		TextBox txtProcClose;
		TextBox txtProcessTitleT;
		TextBox txtProcessTitle;
		TextBox txtProcessContentT;
		TextBox txtProcessContent;
		Label lblLangProcesses;
		Label lblLangCancel;
		TextBox txtLangCancelT;
		TextBox txtLangCancel;
		TextBox txtLangFinishT;
		TextBox txtLangFinish;
		TextBox txtLangUpdateBtnT;
		TextBox txtLangUpdateBtn;
		Label lblLangButtons;
		TextBox txtCancelContentT;
		TextBox txtCancelContent;
		Label lblBottoms;
		ColumnHeader colFilename;
		ColumnHeader colModified;
		VistaMenu vistaMenu;
		MainMenu mainMenu;
		MenuItem mnuFile;
		MenuItem mnuNewProject;
		MenuItem mnuOpenProject;
		MenuItem mnuCloseProject;
		MenuItem menuItem14;
		MenuItem mnuSave;
		MenuItem menuItem16;
		MenuItem mnuExit;
		MenuItem mnuEdit;
		MenuItem mnuUndo;
		MenuItem mnuRedo;
		MenuItem mnuProperties;
		MenuItem mnuHelp;
		MenuItem mnuCheckUpdates;
		MenuItem menuItem10;
		MenuItem mnuOnlineHelp;
		MenuItem mnuAbout;
		ContextMenu mnuRegistry;
		MenuItem mnuNewRegistry;
		MenuItem mnuEditRegistry;
		MenuItem menuItem2;
		MenuItem mnuExpandSubkey;
		MenuItem menuItem3;
		MenuItem mnuRemoveReg;
		ContextMenu mnuSites;
		MenuItem mnuAddNewSite;
		MenuItem mnuEditSite;
		MenuItem menuItem4;
		MenuItem mnuRemoveSite;
		ContextMenu mnuTreeFiles;
		MenuItem mnuRenameFile;
		MenuItem mnuAddFiles;
		MenuItem mnuAddFolder;
		MenuItem mnuNewFolder;
		MenuItem menuItem5;
		MenuItem mnuRemoveFile;
		/// <summary>
		/// Second tab strip on the form, kept apart from ProjectsTabStrip, which is the only strip
		/// CurrentProject reads.
		/// </summary>
		TabStrip RevisionsTabStrip;
		ContainerControl pageContainer;
		MLLabel lblServerDescr;
		MenuItem mnuSerialNumber;
		MenuItem menuItem6;
		MenuItem mnuTools;
		MenuItem mnuDesignerOptions;
		Panel panelContainsAll;
		Label lblHeaderTitle;
		CheckBox chkThemeHideHeaderDiv;
		Label lblUploadConnectedAs;
		Button btnUploadDisconnect;
		ChoiceLabel cmbVersionUpdateFrom;
		ChoiceLabel cmbVersionUpdateTo;
		MenuItem mnuCreateShortcut;
		FocusContainer panShortcutInfo;
		Button btnShortcutMoreLess;
		Label lblShortcutDescription;
		Label lblShortcutWindowStyle;
		Label lblShortcutWorkingDir;
		ComboBox cmbShortcutWindowStyle;
		TextBox txtShortcutDescription;
		TextBox txtShortcutWorkingDir;
		ContextMenu mnuRevision;
		MenuItem mnuAddNewVersion;
		MenuItem mnuRemoveVersion;
		TextBox txtNoUpdateTitleT;
		TextBox txtNoUpdateTitle;
		TextBox txtNoUpdateContentT;
		TextBox txtNoUpdateContent;
		Label lblLangNoUpdate;
		LinkLabel2 linkOpenClientFolder;
		Label lblUpdateStatus;
		LinkLabel2 linkOpenUpdateFolder;
		RoundBox boxProfInfo;
		LinkLabel2 linkEnterProductKey;
		LinkLabel2 linkBuywyUpdate;
		LinkLabel2 linkLearnwyUpdate;
		TextBox txtErrorLogOffT;
		TextBox txtErrorLogOff;
		PromptedTextBox txtLangCultureName;
		Label lblLangCultureName;
		VistaApi.ListView listLanguages;
		ColumnHeader colLangEngName;
		SlimBox panTranslationName;
		Label label5;
		LinkLabel2 linkCultureName;
		Label lblLanguage;
		ColumnHeader colLangName;
		ColumnHeader colLangCulture;
		ContextMenu mnuLanguages;
		MenuItem mnuAddLanguage;
		MenuItem mnuEditLanguage;
		MenuItem mnuDeleteLanguage;
		MenuItem menuItem1;
		MLLabel lblBuildUpdateDescr;
		TitleLabel lblBuildUpdatesTitle;
		MenuItem mnuSitesSep;
		MenuItem mnuBothServerUpdate;
		MenuItem mnuJustServer;
		MenuItem mnuJustUpdate;
		TextBox txtRollbackRegT;
		TextBox txtRollbackReg;
		TextBox txtRollbackFilesT;
		TextBox txtRollbackFiles;
		LinkLabel2 lblTitleChangedClient;
		LinkLabel2 lblTitleRebuildwyUpdate;
		Label lblClientStatus;
		ChoiceLabel cmbBuildwyUpdateDescr;
		TextBox txtLangShowDetailsT;
		TextBox txtLangShowDetails;
		/// <summary>
		/// Automatic updater component held by the form along with its other controls.
		/// </summary>
		AutomaticUpdater automaticUpdater;
		MenuItem mnuVideoIntro;
		LinkLabel2 linkWatchVideoNow;
		Label label10;
		Label label9;
		Label label7;
		PictureBox pictureBox1;
		PictureBox pictureBox3;
		PictureBox pictureBox2;
		ComboBox cmbExecuteStartStyle;
		Label lblExecuteStartStyle;
		TextBox txtFilesInUseTitleT;
		TextBox txtFilesInUseTitle;
		TextBox txtFilesInUseContentT;
		TextBox txtFilesInUseContent;
		Label lblLangFilesInUse;
		SplitContainer regSplit;
		VistaApi.TreeView treeRegistry;
		Button btnEditRegMod;
		Button btnRemoveRegMod;
		Button btnRegBrowse;
		Button btnCancelRegChange;
		Button btnApplyRegChange;
		Label lblBaseKey;
		ComboBox comboRegBaseKey;
		Label lblSubKey;
		PromptedTextBox txtRegSubKey;
		Button btnAddRegMod;
		Label lblRegAction;
		NumericFilterTextBox txtRegValueData;
		ComboBox comboRegAction;
		Label lblValueData;
		Label lblValueType;
		TextBox txtRegValueName;
		ComboBox comboRegValueType;
		Label lblValueName;
		FocusContainer regPanel1;
		SlimBox slimRegEditor;
		Label label12;
		CheckBox chkRegIs32Bit;
		LinkLabel2 linkWalkthrough;
		MenuItem mnuWalkthrough;
		MenuItem menuItem7;
		Label linkVideoTutorial;
		MLLabel mlLabel1;
		MLLabel lblwyUpdateDescr;
		Button btnBuildwyUpdate;
		FocusContainer panCOMReg;
		CheckBox chkRegisterCOMDll;
		FocusContainer panUpdateActions;
		MLLabel lblActionsDescr;
		SlimBox grpAction;
		Label lblServiceName;
		TextBox txtServiceName;
		ComboBox cmbUpdateActions;
		Label lblChooseAction;
		Label label6;
		Button btnDiscardActionChanges;
		Button btnAddAction;
		VistaApi.TreeView lstUpdateActions;
		Button btnNewAction;
		Button btnDeleteAction;
		Button btnEditAction;
		MLLabel lblUploadDescr;
		ContextMenu mnuActions;
		MenuItem mnuAddNewAction;
		MenuItem mnuEditAction;
		MenuItem menuItem17;
		MenuItem mnuDeleteAction;
		Label lblSuccessfullyUploaded;
		Label lblUploadWhichUpdates;
		ComboBox cmbUploadServerType;
		Label lblUploadServerType;
		NumericFilterTextBox txtUploadPort;
		Label lblUploadPort;
		Label lblServiceStartArgsDescr;
		TextBox txtServiceStartArgs;
		Label lblServiceStartArgs;
		IntListFilterTextBox txtRollbackExceptions;
		CheckBox chkRollbackOnExecFailure;
		ComboBox cmbElevation;
		Label lblElevation;
		LinkLabel2 linkExecFiles;
		TextBox txtFilesInUseSubtitleT;
		TextBox txtFilesInUseSubtitle;
		Label lblUploadBucket;
		PromptedTextBox txtUploadBucket;
		ComboBox cmbUploadACL;
		Label lblUploadACL;
		MLLabel lblUploadACLDescr;

		/// <summary>
		/// Private property that maps the selected tab of ProjectsTabStrip onto the Projects
		/// collection.
		/// </summary>
		private Project CurrentProject
		{
			get
			{
				// The tab at index 0 does not stand for a project, hence the offset of one. For
				// example, SelectedIndex 3 returns Projects[2], while SelectedIndex 0 or any
				// negative value fails the test and gives null. A SelectedIndex larger than the
				// number of projects would index past the end of Projects.
				if (ProjectsTabStrip.SelectedIndex > 0)
					return Projects[ProjectsTabStrip.SelectedIndex - 1];

				// Null tells callers that no project tab is selected, so any code that reads
				// CurrentProject must test for null before using the result.
				return null;
			}
		}

		/// <summary>
		/// Has no access modifier, so it is private by C#'s default for class members, like
		/// CurrentProject.
		/// </summary>
		Revision CurrentRevision
		{
			get
			{
				// Dereferences CurrentProject with no check, so calling this while tab 0 is
				// selected throws NullReferenceException. Callers must make sure a project tab is
				// selected first.
				return CurrentProject.CurrentRevision;
			}
		}

		/// <summary>
		/// Public get/set pair backed by a two-dimensional table keyed by the designer toolbox's
		/// selected group and item, so each toolbox entry has its own slot.
		/// </summary>
		public int CurrentSectionLoaded
		{
			get
			{
				// Example: with group 1 and item 3 selected, this reads SectionsLoaded[1, 3]. If
				// either index is out of range for the table, the array access throws
				// IndexOutOfRangeException.
				return SectionsLoaded[designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex];
			}
			set
			{
				// Writes the same cell the getter reads. Changing the toolbox selection between a
				// set and a later get makes them address different cells.
				SectionsLoaded[designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex] = value;
			}
		}

		/// <summary>
		/// Unlike CurrentSectionLoaded, this is keyed only by the selected item index and ignores
		/// the group. So item 2 of group 0 and item 2 of group 1 read and write the same entry.
		/// </summary>
		public Revision CurrentRevisionLoaded
		{
			get
			{
				// Example: with SelectedItemIndex 2 this returns RevisionsLoaded[2], whatever
				// group is selected.
				return RevisionsLoaded[designerToolbox.SelectedItemIndex];
			}
			set
			{
				// Stores value at the entry the getter reads for the same item index, replacing
				// the previous value there.
				RevisionsLoaded[designerToolbox.SelectedItemIndex] = value;
			}
		}
	}
}
