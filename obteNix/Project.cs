/*
 * Keeps an update project's settings and its ordered revisions (file trees, registry changes and
 * service actions) and turns them into build outputs. BuildUpdate compares each chosen older
 * revision with a target revision, making one update package per starting version plus an optional
 * catch-all and a server file. UploadUpdates then sends exactly the files that build recorded in
 * UpdateLocalFilenames, with the server file last. BuildClient writes the client configuration and
 * executable, and OpenProjectFile and SaveProject read and write the tagged binary project format.
 * Edits are stored as swap-style UndoRedoInfo records on two stacks, and a text parser expands
 * %variable% placeholders and then $command(...) calls in names, folders and site addresses.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Security.Cryptography;
using wyDay.Controls;
using Microsoft.Win32;
using System.Drawing;
using wyUpdate;
using wyUpdate.Common;
using System.Collections.Generic;
using System.Threading;
using obteNix.Icons;

namespace obteNix
{
	public partial class Project
	{
		/// <summary>
		/// Names the settings control an error item points at, so the UI can take the user to the
		/// field that needs fixing.
		/// </summary>
		public enum UpdateErrorControls
		{
			lstDownloadSites,
			txtDownloadSite,
			btnBuildUpdate,
            btnNewFTPUploadSite
		}

		/// <summary>
		/// Filled by the build and upload methods. BuildUpdate and UploadUpdates clear both lists
		/// when they start, while BuildClient clears only the warnings.
		/// </summary>
		public List<ErrorItem> ErrorItems = new List<ErrorItem>();
		public List<ErrorItem> WarningItems = new List<ErrorItem>();

		/// <summary>
		/// Copied into every built server file as its MinClientVersion.
		/// </summary>
		private const string MinClientVersion = "2.6.18.4";
		/// <summary>
		/// Client server site addresses that BuildClient uses only when ClientServerSites is empty.
		/// The two NET4 constants replace this pair when wyUpdateNET4Version is set.
		/// </summary>
		private const string DefaultGoogleCSSite = "http://mirror.example/files/client.wys";
		private const string DefaultWyDayCSSite = "http://updates.example/files/client.wys";
        private const string DefaultGoogleCS4Site = "http://mirror.example/files/client.net4.wys";
        private const string DefaultWyDayCS4Site = "http://updates.example/files/client.net4.wys";

		/// <summary>
		/// Project-format version written on save. OpenProjectFile treats files that report 0, or
		/// carry no version tag, as old: it migrates their binary registry paths and marks the
		/// project dirty so it gets resaved.
		/// </summary>
		private const int WB_PROJ_VERS = 1;

		public string CompanyName;
		public string ProductName;

		public ClientTheme EditingTheme = new ClientTheme();
		public string ClientTheme;
		public bool IsEditingTheme;
		public bool IsAddThemeText;

		/// <summary>
		/// Languages packed into the client. A new project starts with English; a loaded project
		/// holds only the cultures read from the file that Settings can resolve.
		/// </summary>
		public List<LanguageInfo> Languages = new List<LanguageInfo>();

		/// <summary>
		/// Revisions in order. AddVersion, RemoveVersion and MoveVersion keep each revision's
		/// RevisionIndex equal to its position here and in step with RevisionTabStrip.
		/// </summary>
		public List<Revision> Revisions = new List<Revision>();

		public static SystemImageList SystemImageList;
		public static ImageList ImageList;

		public TreeView RegistryTV;

		/// <summary>
		/// Download mirrors. Each node's Tag is a MirrorType (Server, Update or Both), and its Text
		/// is an address template that may hold %file%, %versionfrom% and other variables, expanded
		/// per build.
		/// </summary>
		public List<TreeNode> SiteMirrors = new List<TreeNode>();
		public string ClientOutputDir;
		public string UpdatesOutputDir;
		public TreeNode SelectedSite;

		/// <summary>
		/// BuildUpdate writes this as every update package path in order, followed by the server
		/// file path as the last entry; UploadUpdates relies on that last position.
		/// </summary>
		public List<string> UpdateLocalFilenames = new List<string>();
		/// <summary>
		/// Version of the target revision that the files in UpdateLocalFilenames were built for.
		/// </summary>
		public string UpdateLocalFilenamesVersion;
		public string UpdateFilename;
		public string ServerFilename;

		public List<TreeNode> UploadSites = new List<TreeNode>();
		public TreeNode SelectedUploadSite;

		/// <summary>
		/// Compression settings that BuildUpdate copies onto the UpdateBuilder unchanged.
		/// </summary>
		public int ZipCompressionLevel = 9;
		public int DeltaCompressionLevel = 9;
		public bool DeltaCompressionEnabled = true;

		public bool CloseWyUpdateOnSuccess;
        public string CustomWyUpdateTitle;
        public bool wyUpdateNET4Version;

		public Revision CurrentRevision;

		/// <summary>
		/// Encryption needs both the flag and a non-empty password. BuildUpdate then encrypts with
		/// the password, and BuildClient embeds it in the client file only if PasswordInClient is
		/// also true.
		/// </summary>
		public bool EncryptUpdatesWithPass;
		public string EncryptPassword;
		public bool PasswordInClient = true;

		public string NoUpdateToLatestLinkText;
		public string NoUpdateToLatestLinkURL;

		/// <summary>
		/// Client server sites written into the client; an empty list makes BuildClient fall back
		/// to the default constants.
		/// </summary>
		public List<string> ClientServerSites = new List<string>();

		public bool CompressServerFiles;
		public bool CreateCatchAllUpdate = true;
		public bool OptimizeNETAssemblies;

		/// <summary>
		/// When true, a shortcut that already existed in the older revision, or one being deleted,
		/// is also listed in the matching Previous...Shortcuts collection of the update.
		/// </summary>
		public bool OnlyAddShortcutsWhenPrevExisted = true;

		public bool HideWyUpdateIncludedWarning;

		/// <summary>
		/// PublicPrivateSignKey holds an RSA key pair as XML. BuildUpdate hands the full key to the
		/// builder, while BuildClient stores only its public half.
		/// </summary>
		public bool SignUpdates;
		public string PublicPrivateSignKey;

		/// <summary>
		/// Starts true so that a new project reports its client as needing a build; setting
		/// IsClientDataDirty to false records a finished build.
		/// </summary>
		private bool m_IsClientDataDirty = true;

		public int Group;
		public int Subsection;

		/// <summary>
		/// Set to true by AddVersion and RemoveVersion whenever the revision list changes.
		/// </summary>
		public bool VersionDataDirty = true;
		/// <summary>
		/// Written into the client file. A new project generates one, and a loaded project that has
		/// none gets a fresh one and is marked dirty.
		/// </summary>
		public string GUID;

		public string Filename;

		/// <summary>
		/// False while ExecUndoRedo replays a change, so handlers that react to the control edits
		/// don't push new undo records. ExecuteUndo and ExecuteRedo set it back to true when they
		/// finish.
		/// </summary>
		public bool CanAddToUndoRedo = true;

		bool m_IsDirty;
		/// <summary>
		/// Raises DirtyStatusChanged only when the value actually changes. For this reason
		/// SaveProject raises the event by hand when the flag was already false.
		/// </summary>
		public bool IsDirty
		{
			get{return m_IsDirty;}
			set
			{
				if (value != m_IsDirty)
				{
					m_IsDirty = value;

					//update UI
					if (DirtyStatusChanged != null)
						DirtyStatusChanged(this,null);
				}
			}
		}

		/// <summary>
		/// True when there is an unsaved change, or when the project has never been given a file
		/// name.
		/// </summary>
		public bool NeedsToBeSaved
		{
			get
			{
				return m_IsDirty || string.IsNullOrEmpty(Filename);
			}
		}

		/// <summary>
		/// Version of the last revision at the moment the client was last built. SaveProject writes
		/// it only when it is non-empty.
		/// </summary>
		private string LastVersionClientBuiltFor;

		public bool IsClientDataDirty
		{
			get
			{
				return m_IsClientDataDirty;
			}
			set
			{
				if (m_IsClientDataDirty != value)
				{
					m_IsClientDataDirty = value;

					// Setting the flag to false means the client was just built. The setter
					// records the last revision's version (so Revisions must not be empty), marks
					// the project dirty so that fact gets saved, and marks every undo/redo record
					// dirty.
					if (!m_IsClientDataDirty)
					{
						LastVersionClientBuiltFor = Revisions[Revisions.Count - 1].Version;
						IsDirty = true;

						DirtyUpPast();//the client just built, so the undo/redo stacks would have instances set that don't equal what's built
					}
				}
			}
		}

		/// <summary>
		/// Tab strip whose tabs match Revisions index for index.
		/// </summary>
		public TabStrip RevisionTabStrip;

		public string BuiltWUOutput;
		public string BuiltUpdatesOutput;

		#region Events

		public event EventHandler DirtyStatusChanged;

		public event EventHandler UndoRedoStatusChanged;

		/// <summary>
		/// Static events raised by RemoveListItem when the upload site or update action being
		/// removed is the selected node.
		/// </summary>
		public static event EventHandler UploadSiteRemoved;

		public static event EventHandler UpdateActionRemoved;

		#endregion



		#region Uploading and Building
		/// <summary>
		/// Checks that the files from the last build still exist, passes the ones that exist and
		/// every upload site to the uploader, and starts the upload only when no error was found.
		/// Returns false, with ErrorItems filled, when nothing was built, a built file is missing
		/// or no upload site exists. SetUploadFiles is still called when a file is missing, but the
		/// upload never runs.
		/// </summary>
		public bool UploadUpdates(Uploader uploader)
		{
			ErrorItems.Clear();
			WarningItems.Clear();

			// An empty list means no build has been recorded for this project yet.
			if (UpdateLocalFilenames.Count == 0)
				ErrorItems.Add(new ErrorItem("You must build your update before anything can be uploaded.", 2, 1, UpdateErrorControls.btnBuildUpdate));
			else
			{
				List<string> files = new List<string>();
				List<UploadSite> sites = new List<UploadSite>(UploadSites.Count);

				foreach (TreeNode tn in UploadSites)
				{
					// Each upload node's Tag carries its UploadSite.
					sites.Add((UploadSite)tn.Tag);
				}

				//check the local filenames exist
				for (int i = 0; i < UpdateLocalFilenames.Count - 1; i ++)
				{
					if (!File.Exists(UpdateLocalFilenames[i]))
					ErrorItems.Add(new ErrorItem("The update file '" + Path.GetFileName(UpdateLocalFilenames[i]) +
						                     "' doesn't exist. Rebuild your update.", 2, 1, UpdateErrorControls.btnBuildUpdate));
					else
					{
						files.Add(UpdateLocalFilenames[i]);
					}
				}

				if (!File.Exists(UpdateLocalFilenames[UpdateLocalFilenames.Count - 1]))
					ErrorItems.Add(new ErrorItem("The server file '" + Path.GetFileName(UpdateLocalFilenames[UpdateLocalFilenames.Count - 1]) +
						                     "' doesn't exist. Rebuild your update.", 2, 1, UpdateErrorControls.btnBuildUpdate));
				else
				{
					files.Add(UpdateLocalFilenames[UpdateLocalFilenames.Count - 1]);
				}

				uploader.SetUploadFiles(files, sites);
			}

			// Checked after the file checks, so missing files and missing sites are reported
			// together.
			if (UploadSites.Count == 0)
				ErrorItems.Add(new ErrorItem("You need to add at least one FTP site before you can upload your update.", 2, 2, UpdateErrorControls.btnNewFTPUploadSite));

			if (ErrorItems.Count > 0)
				return false;

			// A background thread won't keep the process alive if the application closes during
			// the upload.
			if (uploader.Async)
			{
				Thread upload = new Thread(uploader.RunUploadFiles);
                upload.IsBackground = true;
				upload.Start();
			}
			else
				uploader.RunUploadFiles();

			return true;
		}

		/// <summary>
		/// Builds one UpdateDetails for each starting revision from revisionFromIndex up to the
		/// target revisionToIndex, plus a server file with one VersionChoice per package, and then
		/// runs the builder. Returns false, with ErrorItems filled, when a referenced file is
		/// missing on disk or the sign key is invalid; warnings don't stop the build. It shares
		/// per-build state with DiffRevisions and SaveRegistryChanges through checkToFiles,
		/// revisionFromBuilding, revisionToBuilding and parseAsUpdateFilename.
		/// </summary>
		public bool BuildUpdate(int revisionFromIndex, int revisionToIndex, UpdateBuilder updateBuilder, bool createCatchAll)
		{
            ServerFile serverFile = new ServerFile();

			ErrorItems.Clear();
			WarningItems.Clear();

			// Number of packages: one per older revision, plus one more for a catch-all or when
			// from equals to. From 0 to 3 without catch-all gives 3 (0→3, 1→3, 2→3). With
			// catch-all it gives 4, the extra package built from revision 3 itself. From 2 to 2
			// gives 1.
			int updateCount = revisionToIndex - revisionFromIndex + ((!createCatchAll && revisionToIndex != revisionFromIndex) ? 0 : 1);

			// Two case-insensitive lists keyed by relative path: [0] holds folders and [1] holds
			// file deletions, gathered over every incremental diff. They are added to the
			// catch-all package, so a user on any older version also loses whatever was removed
			// along the way.
			SortedList[] deleteForCatchAll = null;
			if (createCatchAll)
			{
				deleteForCatchAll = new SortedList[2];
				deleteForCatchAll[0] = new SortedList(StringComparer.OrdinalIgnoreCase);
				deleteForCatchAll[1] = new SortedList(StringComparer.OrdinalIgnoreCase);
			}


			UpdateDetails[] updates = new UpdateDetails[updateCount];
			string[] updatesFilenames = new string[updateCount];

			int numberOfVersionsIncluded = updateCount;
			serverFile.VersionChoices.Capacity = numberOfVersionsIncluded;

			// From here on updateCount is the loop's exclusive end index rather than a count. In
			// the 0 to 3 example it becomes 3, or 4 with catch-all.
			updateCount = updateCount + revisionFromIndex;

			// Missing target files are reported only during the first pass, because every pass
			// diffs against the same target files. revisionToBuilding marks those errors with the
			// target revision.
			checkToFiles = true;
			revisionToBuilding = revisionToIndex;

			if (!HideWyUpdateIncludedWarning)
			{
				// Only the top-level nodes of the target's base folder are checked, and only the
				// first match is reported.
				foreach (TreeNode tn in Revisions[revisionToIndex].FilesFolders[0].Nodes)
				{
					FileFolderInfo ffInfo = (FileFolderInfo)tn.Tag;
					//check if they included wyUpdate.exe
					if (ffInfo.Type == FileFolderType.File && ffInfo.Name.Equals("wyUpdate.exe", StringComparison.OrdinalIgnoreCase))
					{
						WarningItems.Add(new ErrorItem("Delete \"wyUpdate.exe\" from this project. wyUpdate self-updates; don't add it to your obteNix project.", 1, 1, null, tn, revisionToBuilding) { IsWarning = true });
						break;
					}
				}
			}

			List<string> ServicesToStop = new List<string>();

			List<StartService> ServicesToStart = new List<StartService>();

			bool HasUpdateAction = false;

			// Every update action is either a service stop or, for any other type, a service
			// start. The same two list instances are attached to every package built below.
			foreach (TreeNode tn in Revisions[revisionToIndex].UpdateActions)
			{
				if (((UpdateAction)tn.Tag).UpdateActionType == UpdateActionType.StopService)
					ServicesToStop.Add(((UpdateAction) tn.Tag).ServiceName);
				else
				{
					StartService startService = new StartService(((UpdateAction) tn.Tag).ServiceName);
					
					if (!string.IsNullOrEmpty(((UpdateAction) tn.Tag).StartServiceArgs))
					{
						// Start arguments may contain variables. They are expanded against the
						// target revision and then split into an argument array.
						string resultingArguments = ParseText(((UpdateAction) tn.Tag).StartServiceArgs, Revisions[revisionToIndex], null);
						startService.Arguments = UpdateAction.ArgumentsToStringArray(resultingArguments);
					}

					ServicesToStart.Add(startService);
				}
				
				HasUpdateAction = true;
			}

			// Registry changes come only from the target revision, flattened out of its tree, and
			// that single list is shared by all packages.
			List<RegChange> regChanges = new List<RegChange>();
			foreach (TreeNode tn in Revisions[revisionToIndex].RegistryChanges)
				SaveRegistryChanges(regChanges, tn.Nodes, Revisions[revisionToIndex]);

			bool HasCOMNonCurUser = false;

			// Any change outside HKEY_CURRENT_USER sets the NonCurrentUserReg flag on every
			// version choice.
			foreach (RegChange r in regChanges)
			{
				if (r.RegBasekey != RegBasekeys.HKEY_CURRENT_USER)
				{
					HasCOMNonCurUser = true;
					break;
				}
			}

			// Strips leading whitespace, every run of characters that are invalid in file names,
			// and trailing whitespace or dots. For example, ' my:app. ' becomes 'myapp': the
			// leading space, the colon and the trailing '. ' are removed.
			string invalidCharsRegex = string.Format(@"^[\s]+|[{0}]+|[\s.]+$",
			                                         Regex.Escape(new string(Path.GetInvalidFileNameChars())));
            
			for (int revisionCurrentIndex = revisionFromIndex; revisionCurrentIndex < updateCount; revisionCurrentIndex++)
			{
				revisionFromBuilding = revisionCurrentIndex; //for the errors
				Revision revision = Revisions[revisionCurrentIndex];
				
				serverFile.VersionChoices.Add(new VersionChoice());
				// Each choice is labelled with its starting version. The change text set next
				// comes from the revision after the start for incremental packages, or from the
				// target itself for a catch-all or same-version package.
				serverFile.VersionChoices[serverFile.VersionChoices.Count - 1].Version = revision.Version;


				//if we're not creating a catch all, but rather incremental updates
				//or if we are the catch all version
				if ((revisionCurrentIndex < revisionToIndex && !createCatchAll) || revisionCurrentIndex < revisionToIndex - 1)
					serverFile.VersionChoices[serverFile.VersionChoices.Count - 1].Changes = Revisions[revisionCurrentIndex + 1].Changes;
				//or we are updating on the same version
				else if (revisionCurrentIndex == revisionToIndex && (revisionToIndex == revisionFromIndex || createCatchAll))
					serverFile.VersionChoices[serverFile.VersionChoices.Count - 1].Changes = Revisions[revisionCurrentIndex].Changes;

				// Makes %file% in mirror addresses expand to the update filename, and lists only
				// Update or Both mirrors as this choice's download sites.
				parseAsUpdateFilename = true;
				ListToPrettyStrings(SiteMirrors, serverFile.VersionChoices[serverFile.VersionChoices.Count - 1].FileSites, Revisions[revisionToIndex], revision);

				updates[revisionCurrentIndex - revisionFromIndex] = new UpdateDetails();

				// The package built from the target itself (catch-all or same-version) gets no old
				// tree, so all of its files ship whole and nothing is deleted. For every other
				// revision the tables are rebuilt on each pass, because DiffRevisions removes
				// entries from them as it matches files.
				object[] oldRevDirs = revisionCurrentIndex == revisionToIndex ? null : RevisionToHashArray(revision);
				//each element of the array is a pair for one root folder:
				//    pair[0] = Hashtable of subdirectories (or null if no subdirectories)
				//    pair[1] = Hashtable of filenames (or null if no filenames)


				if (oldRevDirs != null && oldRevDirs[0] != null && ((object[])oldRevDirs[0])[1] != null)
				{
					 //can't replace client.wyc
					((Hashtable)((object[]) oldRevDirs[0])[1]).Remove("client.wyc");

					// Also warns when an older revision's base folder held wyUpdate.exe, and marks
					// the warning with that older revision.
					if (!HideWyUpdateIncludedWarning)
					{
						//if the project contains a previous version that includes wyUpdate.exe
						//and if the warning isn't supressed
						TreeNode wyuNode = ((Hashtable)((object[])oldRevDirs[0])[1])["wyUpdate.exe"] as TreeNode;
						FileFolderInfo wyuInfo = wyuNode == null ? null : (FileFolderInfo)wyuNode.Tag;

						if (wyuInfo != null)
							WarningItems.Add(new ErrorItem("Delete \"wyUpdate.exe\" from this project. wyUpdate self-updates; don't add it to your obteNix project.", 1, 1, null, wyuNode, revisionFromBuilding) { IsWarning = true });
					}
				}

				// Runs one diff per root folder: old root i is compared with the target's
				// FilesFolders[i], and the prefix string tags every relative path with its install
				// root. The root order here must match the indexes built by RevisionToHashArray.
				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[0] as object[],
				              Revisions[revisionToIndex].FilesFolders[0], @"base\", updates[revisionCurrentIndex - revisionFromIndex],
				              false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[1] as object[],
							  Revisions[revisionToIndex].FilesFolders[1], @"comdesktop\", updates[revisionCurrentIndex - revisionFromIndex],
							  false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[2] as object[],
							  Revisions[revisionToIndex].FilesFolders[2], @"curdesk\", updates[revisionCurrentIndex - revisionFromIndex],
							  false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[3] as object[],
				              Revisions[revisionToIndex].FilesFolders[3], @"comstartmenu\", updates[revisionCurrentIndex - revisionFromIndex],
				              false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[4] as object[],
							  Revisions[revisionToIndex].FilesFolders[4], @"curstart\", updates[revisionCurrentIndex - revisionFromIndex],
							  false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[5] as object[],
				              Revisions[revisionToIndex].FilesFolders[5], @"comappdata\", updates[revisionCurrentIndex - revisionFromIndex],
				              false, deleteForCatchAll);


				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[6] as object[],
							  Revisions[revisionToIndex].FilesFolders[6], @"appdata\", updates[revisionCurrentIndex - revisionFromIndex],
							  false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[7] as object[],
				              Revisions[revisionToIndex].FilesFolders[7], @"lappdata\", updates[revisionCurrentIndex - revisionFromIndex],
				              false, deleteForCatchAll);


				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[8] as object[],
							  Revisions[revisionToIndex].FilesFolders[8], @"cp86\", updates[revisionCurrentIndex - revisionFromIndex],
							  false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[9] as object[],
				              Revisions[revisionToIndex].FilesFolders[9], @"cp64\", updates[revisionCurrentIndex - revisionFromIndex],
				              false, deleteForCatchAll);


				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[10] as object[],
							  Revisions[revisionToIndex].FilesFolders[10], @"system\", updates[revisionCurrentIndex - revisionFromIndex],
							  false, deleteForCatchAll);

				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[11] as object[],
				              Revisions[revisionToIndex].FilesFolders[11], @"64system\", updates[revisionCurrentIndex - revisionFromIndex],
				              false, deleteForCatchAll);


				DiffRevisions(revision, Revisions[revisionToIndex], oldRevDirs == null ? null : oldRevDirs[12] as object[],
				              Revisions[revisionToIndex].FilesFolders[12], @"root\", updates[revisionCurrentIndex - revisionFromIndex],
				              false, deleteForCatchAll);

				//ignore old temp folders, these get deleted anyway. Allow executing files that weren't there before
				DiffRevisions(revision, Revisions[revisionToIndex], null,
				              Revisions[revisionToIndex].FilesFolders[13], @"temp\", updates[revisionCurrentIndex - revisionFromIndex],
				              true, null);

				// Every package gets the same registry change list.
				updates[revisionCurrentIndex - revisionFromIndex].RegistryModifications = regChanges;

				if (HasUpdateAction)
				{
					updates[revisionCurrentIndex - revisionFromIndex].ServicesToStop = ServicesToStop;
					updates[revisionCurrentIndex - revisionFromIndex].ServicesToStart = ServicesToStart;
					// Marks choices whose package stops or starts services.
					serverFile.VersionChoices[serverFile.VersionChoices.Count - 1].InstallingTo |= InstallingTo.ServiceOrCOMReg;
				}

				if (HasCOMNonCurUser)
					serverFile.VersionChoices[serverFile.VersionChoices.Count - 1].InstallingTo |= InstallingTo.NonCurrentUserReg;

				// Each package name is the UpdateFilename template expanded for this start and the
				// target, with upd_filename excluded so the template can't expand itself. With the
				// default template, product 'My App' and an update from 1.0 to 1.1, the name is
				// 'myapp.1.0.to.1.1.wyu'. The catch-all pass, whose start is the target, gives
				// 'myapp.all.to.1.1.wyu'.
				string updFilename = ParseText(UpdateFilename, "upd_filename", Revisions[revisionToIndex], revision);
				updFilename = Regex.Replace(updFilename, invalidCharsRegex, "");

				// The output folder template is expanded the same way, so %versionfrom% may appear
				// there instead of in the file name.
				updatesFilenames[revisionCurrentIndex - revisionFromIndex] =
					Path.Combine(ParseText(GetAbsolutePath(UpdatesOutputDir), Revisions[revisionToIndex], revision), updFilename);


				//if creating a catch all version (include all updates)
				if (createCatchAll && revisionCurrentIndex == updateCount  - 1)
				{
					//add the folders to delete
					foreach (DictionaryEntry de in deleteForCatchAll[0])
					{
						// Only the last pass, the catch-all built from the target itself, receives
						// the folder and file deletions collected by every earlier diff.
						updates[revisionCurrentIndex - revisionFromIndex].FoldersToDelete.Add((string)de.Key);
					}

					//add the files to delete
					foreach (DictionaryEntry de in deleteForCatchAll[1])
					{
						updates[revisionCurrentIndex - revisionFromIndex].UpdateFiles.Add((UpdateFile)de.Value);
					}
				}

				// Only the first pass checks the target's files on disk.
				checkToFiles = false;
			}

			if (ErrorItems.Count > 0)
				return false;


			serverFile.MinClientVersion = MinClientVersion;
			serverFile.NewVersion = Revisions[revisionToIndex].Version;
			serverFile.NoUpdateToLatestLinkText = NoUpdateToLatestLinkText;
			serverFile.NoUpdateToLatestLinkURL = NoUpdateToLatestLinkURL;

			updateBuilder.UpdatesDetails = updates;
			updateBuilder.ServerUpdateInfo = serverFile;
			updateBuilder.ZipCompressionLevel = ZipCompressionLevel;
			updateBuilder.DeltaCompressionLevel = DeltaCompressionLevel;
			updateBuilder.DeltaCompressionEnabled = DeltaCompressionEnabled;

            // Encryption is applied only when the password is non-empty; an empty password with
            // encryption on produces just a warning.
            if (EncryptUpdatesWithPass && string.IsNullOrEmpty(EncryptPassword))
                WarningItems.Add(new ErrorItem("You have the \"Encrypt using password\" setting enabled, but you haven't provided a password. The updates won't be encrypted. You can fix this in File -> Properties -> Updates & server files.", -1, -1, null) { IsWarning = true });
			
			if (EncryptUpdatesWithPass && !string.IsNullOrEmpty(EncryptPassword))
				updateBuilder.Password = EncryptPassword;

			updateBuilder.OptimizeNETAssemblies = OptimizeNETAssemblies;
			updateBuilder.CompressServerFile = CompressServerFiles;
			// Same-version builds are also flagged as catch-all, matching the extra package
			// counted at the start.
			updateBuilder.CreateCatchAllUpdate = createCatchAll || revisionToIndex == revisionFromIndex;
			updateBuilder.UpdatesFilenames = updatesFilenames;

			// The server file name gets no start revision, so %versionfrom% stays as literal text
			// in it.
			string serverFilename = ParseText(ServerFilename, "srv_filename", Revisions[revisionToIndex], null);
			serverFilename = Regex.Replace(serverFilename, invalidCharsRegex, "");
			updateBuilder.ServerFilename =
				Path.Combine(ParseText(GetAbsolutePath(UpdatesOutputDir), Revisions[revisionToIndex], null), serverFilename);


			// A key that can't be used aborts with an error item before any output files are
			// recorded or built.
			if (SignUpdates)
			{
				try
				{
					updateBuilder.SetPrivateRSASignKey(PublicPrivateSignKey);
				}
				catch (Exception ex)
				{
					ErrorItems.Add(new ErrorItem("The sign key for the updates is invalid. You can fix this in File -> Properties -> Signing. Full error: " + ex.Message, 2, 1, null));
					return false;
				}
			}

			// Records the planned outputs before the builder runs: update packages first, server
			// file last, which is the layout UploadUpdates expects.
			List<string> local = new List<string>(updatesFilenames);
			local.Add(updateBuilder.ServerFilename);
			UpdateLocalFilenames = local;

			UpdateLocalFilenamesVersion = Revisions[revisionToIndex].Version;


			// An async build runs on a background thread, and this method returns true before the
			// files exist. Success here means only that validation passed.
			if (updateBuilder.Async)
			{
				Thread updateThread = new Thread(updateBuilder.RunCreateUpdateFiles);
                updateThread.IsBackground = true;
				updateThread.Start();
			}
			else
				updateBuilder.RunCreateUpdateFiles();

			return true;
		}


		/// <summary>
		/// Per-build state shared with DiffRevisions and SaveRegistryChanges: whether target files
		/// are still checked on disk, and which revisions error items point at.
		/// </summary>
		bool checkToFiles;
		int revisionFromBuilding;
		int revisionToBuilding;
		/// <summary>
		/// Takes a snapshot of roots 0 to 12 of a revision as nested case-insensitive tables,
		/// leaving out the temp folder at index 13. Each element is null for an empty root, or else
		/// a pair from NodeToDirFilePair.
		/// </summary>
		private static object[] RevisionToHashArray(Revision revision)
		{
			object[] dirFilePairs = new object[13];

			for (int i = 0; i < 13; i ++)
				dirFilePairs[i] = NodeToDirFilePair(revision.FilesFolders[i]);

			return dirFilePairs;
		}

		#region Build helpers
		/// <summary>
		/// Returns null for a folder with no children. Otherwise returns a two-slot array: slot 0
		/// maps subfolder names to their own pairs (null for an empty subfolder), and slot 1 maps
		/// file names to their TreeNodes. A slot stays null when that kind of child is absent.
		/// Names are compared ignoring case, so two siblings that differ only in case make
		/// Hashtable.Add throw.
		/// </summary>
		private static object[] NodeToDirFilePair(TreeNode parentNode)
		{
			if (parentNode.Nodes.Count == 0)
				return null;


			object[] pair = new object[2];

			Hashtable folders = null;
			Hashtable files = null;

			foreach(TreeNode subNode in parentNode.Nodes)
			{
				if (((FileFolderInfo)subNode.Tag).Type == FileFolderType.File)
				{
					if (files == null)
					{
						files = new Hashtable(StringComparer.OrdinalIgnoreCase);
						pair[1] = files;
					}

					files.Add(((FileFolderInfo)subNode.Tag).Name, subNode);
				}
				else
				{
					if (folders == null)
					{
						folders = new Hashtable(StringComparer.OrdinalIgnoreCase);
						pair[0] = folders;
					}

					folders.Add(((FileFolderInfo)subNode.Tag).Name, NodeToDirFilePair(subNode));
				}
			}

			return pair;
		}

		/// <summary>
		/// Walks a folder of the new revision, adding an UpdateFile or shortcut for each file and
		/// recursing into subfolders. Every matched name is removed from the old tables, so what
		/// remains afterwards is exactly what the new version dropped; DeleteOldFilesFolders then
		/// schedules those deletions. A null oldRevDir means every file is new and nothing is
		/// deleted.
		/// </summary>
		private void DiffRevisions(Revision oldRev, Revision newRev, object[] oldRevDir, TreeNode newRevDir, string baseString, UpdateDetails updDetails, bool allowExBefore, SortedList[] deleteForCatchAll)
		{
			foreach (TreeNode tn in newRevDir.Nodes)
			{
				FileFolderInfo ffInfo = (FileFolderInfo)tn.Tag;

				//if file
				if (ffInfo.Type == FileFolderType.File)
				{
					TreeNode oldRevfileTN = (oldRevDir != null && oldRevDir[1] != null) ?
												(TreeNode)((Hashtable)oldRevDir[1])[ffInfo.Name] : null;

					FileFolderInfo oldRevClone = oldRevfileTN == null ? null : (FileFolderInfo)oldRevfileTN.Tag;

					//the file is still in the new version, so it isn't an old file to delete
					if (oldRevClone != null)
						((Hashtable)oldRevDir[1]).Remove(ffInfo.Name);

					// A file with shortcut info is recorded only as a shortcut whose path is its
					// root-prefixed name. It skips the disk checks and never becomes an
					// UpdateFile.
					if (ffInfo.ShortcutInfo != null)
					{
						ffInfo.ShortcutInfo.RelativeOutputPath = baseString + ffInfo.Name;
						updDetails.ShortcutInfos.Add(ffInfo.ShortcutInfo);

						if (OnlyAddShortcutsWhenPrevExisted && oldRevClone != null && oldRevClone.ShortcutInfo != null)
						{
							// The first four characters of the prefix pick the root: 'comd' is the
							// common desktop, 'coms' the common start menu, 'curd' the user
							// desktop and 'curs' the user start menu. Shortcuts under any other
							// root are not recorded as previous.
							switch (baseString.Substring(0, 4))
							{
								case "comd":
									updDetails.PreviousCommonDesktopShortcuts.Add(baseString + oldRevClone.Name);
									break;
								case "coms":
									updDetails.PreviousCommonSMenuShortcuts.Add(baseString + oldRevClone.Name);
									break;
								case "curd":
									updDetails.PreviousCUserDesktopShortcuts.Add(baseString + oldRevClone.Name);
									break;
								case "curs":
									updDetails.PreviousCUserSMenuShortcuts.Add(baseString + oldRevClone.Name);
									break;
							}
						}
						continue;
					}


					// Reported only on the first pass of the build loop, while checkToFiles is
					// set.
					if (checkToFiles && !File.Exists(GetAbsolutePath(ffInfo.CompletePath)))
						ErrorItems.Add(new ErrorItem("The file '" + tn.Text +
						                             "' cannot be found on disk. (version " + newRev.Version + ", \"" +
						                             GetAbsolutePath(ffInfo.CompletePath) + "\")", 1, 1, null, tn, revisionToBuilding));

					if (oldRevClone != null)
					{
						// The old file is checked on every pass, because each pass compares
						// against a different old revision.
						if (!File.Exists(GetAbsolutePath(oldRevClone.CompletePath)))
							ErrorItems.Add(new ErrorItem("The file '" + oldRevClone.Name +
							                             "' cannot be found on disk. (version " + oldRev.Version + ", \"" +
							                             GetAbsolutePath(oldRevClone.CompletePath) + "\")", 1, 1, null, oldRevfileTN, revisionFromBuilding));

						if (ffInfo.CompletePath.Equals(oldRevClone.CompletePath, StringComparison.OrdinalIgnoreCase))
							WarningItems.Add(new ErrorItem("\"" + ffInfo.Name + "\" won't be updated because the old file location is equal to the new file location on the disk. You must store your versions in separate folders on your harddrive. obteNix only references the files from the disk.", 1, 1, null, oldRevfileTN, revisionFromBuilding) { IsWarning = true });
					}

					// RegisterCOMDll combines two flags: Register when the new file is registered,
					// and PreviouslyRegistered when the old one was. ExBeforeUpdate can be true
					// only for the temp root, the only diff called with allowExBefore set.
					UpdateFile uFile = new UpdateFile
										{
											Filename = GetAbsolutePath(ffInfo.CompletePath).Trim(), 
											RelativePath = baseString + ffInfo.Name,
											Execute = ffInfo.ExecuteFile,
											RegisterCOMDll = (ffInfo.RegisterCOM ? COMRegistration.Register : 0) | ((oldRevClone != null && oldRevClone.RegisterCOM) ? COMRegistration.PreviouslyRegistered : 0),
											ExBeforeUpdate = ffInfo.ExecuteBefore && allowExBefore,
											WaitForExecution = ffInfo.WaitForExecution,
											RollbackOnNonZeroRet = ffInfo.RollbackOnNonZeroRet,
											RetExceptions = ffInfo.ReturnCodeExceptions == null ? null : UpdateFile.StringToIntList(ffInfo.ReturnCodeExceptions),
											ProcessWindowStyle = ffInfo.StartStyle,
											ElevationType = ffInfo.ElevationType
										};

					// The old copy becomes the delta-patch base only when it exists and is
					// non-empty; otherwise the file ships whole.
					if (oldRevClone != null && File.Exists(GetAbsolutePath(oldRevClone.CompletePath)) && new FileInfo(GetAbsolutePath(oldRevClone.CompletePath)).Length > 0)
						uFile.DeltaPatchRelativePath = GetAbsolutePath(oldRevClone.CompletePath).Trim();

					if (!string.IsNullOrEmpty(ffInfo.CommandLineSwitch))
					{
						// In command-line switches the names srv_filename, upd_filename, file,
						// product and company start out excluded and so stay literal, while the
						// version variables still expand.
						uFile.CommandLineArgs = ParseVariableText(ffInfo.CommandLineSwitch,
																		new List<string> { "srv_filename", "upd_filename", "file", "product", "company" },
																		newRev, oldRev);
					}

					updDetails.UpdateFiles.Add(uFile);
				}
				else
				{
					// The old subfolder pair with the same name, ignoring case, or null when that
					// folder is absent or was empty. The recursion then treats all of its files as
					// new.
					object[] obj = (oldRevDir != null && oldRevDir[0] != null) ?
					               (object[])((Hashtable)oldRevDir[0])[ffInfo.Name] : null;

					DiffRevisions(oldRev, newRev, obj, tn, baseString + tn.Text + "\\",
					              updDetails, allowExBefore, deleteForCatchAll);

					//if there was an empty folder in the last version, we still need to delete it's old contents
					if (obj != null || ((oldRevDir != null && oldRevDir[0] != null) && ((Hashtable) oldRevDir[0]).ContainsKey(ffInfo.Name)))
						((Hashtable) oldRevDir[0]).Remove(ffInfo.Name);
				}
			}

			// Whatever is still in the old tables at this point matched no new file or folder.
			if (oldRevDir != null)
				DeleteOldFilesFolders(oldRevDir, baseString,
						              updDetails, deleteForCatchAll);
		}

		/// <summary>
		/// Schedules deletion of every folder and file left in an old pair. It recurses into each
		/// leftover folder, so nested files also get delete entries, and COM-registered files get
		/// the UnRegister flag. When deleteForCatchAll is set, each path is also stored there under
		/// a case-insensitive key, so a path removed in several passes is collected only once.
		/// </summary>
		private void DeleteOldFilesFolders(object[] oldRevDir, string baseString, UpdateDetails updDetails, SortedList[] deleteForCatchAll)
		{
			if (oldRevDir[0] != null)
			{
				//folders
				foreach (DictionaryEntry de in (Hashtable)oldRevDir[0])
				{
					updDetails.FoldersToDelete.Add(baseString + de.Key);

					if (deleteForCatchAll != null)
						deleteForCatchAll[0][baseString + de.Key] = true;

					//if the directory has subdirectories/subfiles
					if (de.Value != null)
						DeleteOldFilesFolders((de.Value as object[]), baseString + de.Key + @"\",
													updDetails, deleteForCatchAll);
				}
			}

			if (oldRevDir[1] != null)
			{
				//files
				foreach (DictionaryEntry de in (Hashtable)oldRevDir[1])
				{
					FileFolderInfo folderInfo = (FileFolderInfo) ((TreeNode) de.Value).Tag;
					UpdateFile uFile = new UpdateFile {RelativePath = baseString + de.Key, DeleteFile = true, RegisterCOMDll = folderInfo.RegisterCOM ? COMRegistration.UnRegister : 0};
					updDetails.UpdateFiles.Add(uFile);

					if (deleteForCatchAll != null)
						deleteForCatchAll[1][baseString + de.Key] = uFile;

					// A deleted file that had a shortcut is recorded as a previous shortcut of its
					// root, using the same prefix rule as DiffRevisions.
					if (OnlyAddShortcutsWhenPrevExisted && folderInfo.ShortcutInfo != null)
						switch (baseString.Substring(0, 4))
						{
							case "comd":
								updDetails.PreviousCommonDesktopShortcuts.Add(baseString + de.Key);
								break;
							case "coms":
								updDetails.PreviousCommonSMenuShortcuts.Add(baseString + de.Key);
								break;
							case "curd":
								updDetails.PreviousCUserDesktopShortcuts.Add(baseString + de.Key);
								break;
							case "curs":
								updDetails.PreviousCUserSMenuShortcuts.Add(baseString + de.Key);
								break;
						}
				}
			}	
		}
		#endregion

		/// <summary>
		/// Writes client.wyc for the given revision into the parsed output folder, creating the
		/// folder if needed, copies the updater executable next to it, and returns the folder. An
		/// invalid sign key throws here instead of adding an error item, and mirror problems
		/// produce only warnings.
		/// </summary>
		public string BuildClient(ClientTheme theme, int revisionIndex)
		{
			WarningItems.Clear();

			ClientFile clientFile = new ClientFile
			                        	{
			                        		CompanyName = CompanyName,
			                        		ProductName = ProductName,
			                        		InstalledVersion = Revisions[revisionIndex].Version,
			                        		HeaderImageAlign = theme.Align,
			                        		HeaderTextColorName = theme.TextColor,
			                        		HeaderTextIndent = theme.TextIndent,
			                        		HideHeaderDivider = theme.HideHeaderDivider,
			                        		GUID = this.GUID
			                        	};

			List<UpdateFile> ClientFiles = new List<UpdateFile>();

			// The theme images are packed under the short names 't' and 's', and the client file
			// refers to them by those relative paths.
			ClientFiles.Add(new UpdateFile(theme.TopFilename, "t")); //top xml
			ClientFiles.Add(new UpdateFile(theme.SideFilename, "s")); //side xml

			clientFile.TopImageFilename = ClientFiles[0].RelativePath;
			clientFile.SideImageFilename = ClientFiles[1].RelativePath;
            
			foreach (LanguageInfo li in Languages)
			{
				// A language with no file location is still listed by its culture, but with a null
				// file name.
				if (li.FileLocation != null)
					ClientFiles.Add(new UpdateFile(li.FileLocation, li.Culture));

				clientFile.Languages.Add(li.Culture, new LanguageCulture(li.Culture) {Filename = li.FileLocation == null ? null : ClientFiles[ClientFiles.Count - 1].RelativePath});
			}

			foreach (TreeNode tn in SiteMirrors)
			{
				if (((MirrorType)tn.Tag) == MirrorType.Both || ((MirrorType)tn.Tag) == MirrorType.Server)
				{
					// Only Server or Both mirrors are checked, because only those are written into
					// the client.
					if (tn.Text.IndexOf("%file%", StringComparison.OrdinalIgnoreCase) == -1)
						WarningItems.Add(new ErrorItem("The download site should contain %file%. For example, http://yoursite.com/updates/%file%. obteNix automatically replaces '%file%' with the correct filenames.", 2, 0, UpdateErrorControls.lstDownloadSites, tn, -1) { IsWarning = true });
				}
			}

			// Makes %file% in mirror addresses expand to the server filename, and selects only
			// Server or Both mirrors.
			parseAsUpdateFilename = false;
			ListToPrettyStrings(SiteMirrors, clientFile.ServerFileSites, Revisions[revisionIndex], null);

			// An empty list means the defaults are used: the .NET 4 pair when that updater is
			// chosen, otherwise the standard pair.
			if (ClientServerSites.Count == 0)
            {
                if (wyUpdateNET4Version)
                {
                    clientFile.ClientServerSites.Add(DefaultGoogleCS4Site);
                    clientFile.ClientServerSites.Add(DefaultWyDayCS4Site);
                }
                else
                {
                    clientFile.ClientServerSites.Add(DefaultGoogleCSSite);
                    clientFile.ClientServerSites.Add(DefaultWyDayCSSite);
                }
            }
            else
				clientFile.ClientServerSites = ClientServerSites;

			clientFile.CloseOnSuccess = CloseWyUpdateOnSuccess;
			clientFile.CustomWyUpdateTitle = CustomWyUpdateTitle;

			// Only the public half of the key, from ToXmlString(false), goes into the client. It
			// can verify signatures with it but can't create them.
			if (SignUpdates)
			{
				try
				{
					using(RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
					{
						rsa.FromXmlString(PublicPrivateSignKey);
						clientFile.PublicSignKey = rsa.ToXmlString(false);
					}
				}
				catch (Exception ex)
				{
					throw new Exception("The sign key for the updates is invalid. You can fix this in File -> Properties -> Signing. Full error: " + ex.Message);
				}
			}


			// The password goes into the client only when PasswordInClient is set, encryption is
			// on and the password is non-empty.
			if (PasswordInClient && EncryptUpdatesWithPass && string.IsNullOrEmpty(EncryptPassword))
                WarningItems.Add(new ErrorItem("You have the \"Encrypt using password\" setting enabled, but you haven't provided a password. No password will be included in the client.wyc file. You can fix this in File -> Properties -> Updates & server files.", -1, -1, null) { IsWarning = true });

			if (PasswordInClient && EncryptUpdatesWithPass && !string.IsNullOrEmpty(EncryptPassword))
				clientFile.UpdatePassword = EncryptPassword;


			// A relative output folder is resolved against the project file's folder and then
			// expanded. There is no start revision, so %versionfrom% stays literal.
			string outputDir = ParseText(GetAbsolutePath(ClientOutputDir), Revisions[revisionIndex], null);

			if (!Directory.Exists(outputDir))
				Directory.CreateDirectory(outputDir);

			clientFile.SaveClientFile(ClientFiles, Path.Combine(outputDir, "client.wyc"));

			// Which executable is copied depends on wyUpdateNET4Version. The copy is always named
			// wyUpdate.exe and overwrites any existing copy.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wyUpdateNET4Version ? "wyUpdate.net4" : "InstantUpdate.exe"),
			          Path.Combine(outputDir, "wyUpdate.exe"), true);

			return outputDir;
		}


		/// <summary>
		/// Flattens a registry tree into regChanges, depth first. Only nodes whose Tag is exactly a
		/// RegChange are added, parsed against revisionTo; other nodes are just descended into.
		/// Binary values store a file path, which is made absolute and must exist on disk.
		/// </summary>
		private void SaveRegistryChanges(List<RegChange> regChanges, TreeNodeCollection nodes, Revision revisionTo)
		{
			foreach (TreeNode tn in nodes)
			{
				RegChange reg;
				if (tn.Tag != null && tn.Tag.GetType() == typeof(RegChange))
				{
					reg = ParseRegChange((RegChange)tn.Tag, revisionTo);
					
					if (reg.RegValueKind == RegistryValueKind.Binary)
					{
						reg.ValueData = GetAbsolutePath((string)reg.ValueData);

						if (!File.Exists((string) reg.ValueData))
							ErrorItems.Add(new ErrorItem("The binary registry file '" + Path.GetFileName((string) reg.ValueData) + "' cannot be found on disk.", 1, 2, null, tn, revisionToBuilding));
					}
						
					regChanges.Add(reg);
				}

				if (tn.Nodes.Count != 0)
					SaveRegistryChanges(regChanges, tn.Nodes, revisionTo);
			}
		}

		/// <summary>
		/// Returns a new RegChange with variables expanded in the subkey, the value name and, for
		/// String and MultiString kinds, the value data. Other value kinds pass through unchanged,
		/// and the tree's own object is left as it was.
		/// </summary>
		private RegChange ParseRegChange(RegChange reg, Revision revisionTo)
		{
			return new RegChange(
				//type of operation
					reg.RegOperation,
				//regbasekey
					reg.RegBasekey,
				//subkey
					ParseText(reg.SubKey, revisionTo, null),
				//32 bit key
					reg.Is32BitKey,
				//value name
					ParseText(reg.ValueName, revisionTo, null),
				//value data
		           (reg.RegValueKind == RegistryValueKind.String || reg.RegValueKind == RegistryValueKind.MultiString ?
                   ParseText(((string)reg.ValueData), revisionTo, null) : reg.ValueData),
				//valuekind
					reg.RegValueKind);
		}

		/// <summary>
		/// Adds the expanded address of each mirror that fits the current mode: Both mirrors
		/// always, plus Update mirrors when parseAsUpdateFilename is true or Server mirrors when it
		/// is false. The same flag decides what %file% expands to, so callers set it before
		/// calling.
		/// </summary>
		private void ListToPrettyStrings(List<TreeNode> tns, List<string> sites, Revision revTo, Revision revFrom)
		{
			sites.Capacity = tns.Count;

			for (int i = 0; i < tns.Count; i++)
			{
				//a site to be used in the source install
				if (((MirrorType)tns[i].Tag) == MirrorType.Both || (parseAsUpdateFilename && ((MirrorType)tns[i].Tag) == MirrorType.Update ||
					(!parseAsUpdateFilename && ((MirrorType)tns[i].Tag) == MirrorType.Server)))
					sites.Add(ParseText(tns[i].Text, revTo, revFrom));
			}
		}

		/// <summary>
		/// Checks what BuildClient needs and returns the error list, or null when there are no
		/// errors. themeIndex always receives the Settings index of the project's theme. When the
		/// project has a file name, the output folder is created here, and a failure to create it
		/// becomes an error.
		/// </summary>
		public List<ErrorItem> wyUpdateErrors(out int themeIndex, Settings settings,
			TextBox txtProductName, TextBox txtServerFileSite, ListView listLanguages, int revisionIndex)
		{
			List<ErrorItem> Errors = new List<ErrorItem>();

			if (ProductName == null || ProductName.Trim() == string.Empty)
				Errors.Add(new ErrorItem("You must enter a product name before you can build wyUpdate.", 0, 0, txtProductName));

			//make sure there's at least one download site we can use in the source install
			bool HasASourceMirror = false;
			foreach (TreeNode tn in SiteMirrors)
			{
				if (((MirrorType)tn.Tag) == MirrorType.Both || ((MirrorType)tn.Tag) == MirrorType.Server)
				{
					HasASourceMirror = true;
					break;
				}
			}

			if (!HasASourceMirror)
				Errors.Add(new ErrorItem("You need to add at least one server site before you can build wyUpdate.", 2, 0, txtServerFileSite));


			themeIndex = settings.FindTheme(ClientTheme);

			// Both theme images must be named and must exist on disk.
			bool TopFileExists = !string.IsNullOrEmpty(settings[themeIndex].TopFilename) && File.Exists(settings[themeIndex].TopFilename);
			bool SideFileExists = !string.IsNullOrEmpty(settings[themeIndex].SideFilename) && File.Exists(settings[themeIndex].SideFilename);

			if (!TopFileExists || !SideFileExists)
				Errors.Add(new ErrorItem("The wyUpdate theme \"" + settings[themeIndex].Name + "\" does not have valid image filenames." +
										 " Choose another theme or edit the existing theme.", 0, 1, null));

			//verify languages
			foreach (LanguageInfo li in Languages)
			{
				if (string.IsNullOrEmpty(li.Culture))
					Errors.Add(new ErrorItem("The language \"" + li.EnglishName + "\" does not have a valid culture name. You must add a culture name (e.g. fr-FR) before you can include it with wyUpdate.", 0, 2, listLanguages));
			}


			// An unsaved project has no file name, and the output folder check is skipped
			// entirely.
			bool writingToFile = !string.IsNullOrEmpty(Filename);
			string outputDir = writingToFile ? ParseText(GetAbsolutePath(ClientOutputDir), Revisions[revisionIndex], null) : null;

			if (writingToFile && !Directory.Exists(outputDir))
			{
				try
				{
					Directory.CreateDirectory(outputDir);
				}
				catch (Exception ex)
				{
				Errors.Add(new ErrorItem("wyUpdate output folder \"" + outputDir +
				                         "\" does not exist and could not be created. You must select a suitable output" +
				                         " folder before you can build wyUpdate.\r\n\r\nFull Error:\r\n" +
				                         ex.Message, -1, -1, null));
				}
			}

			if (Errors.Count > 0)
				return Errors;
			
			return null;
		}
		
		/// <summary>
		/// Checks the mirror and filename settings that BuildUpdate needs, and returns the error
		/// list or null when there are no errors.
		/// </summary>
		public List<ErrorItem> UpdateErrors(int revisionFromIndex, int revisionToIndex)
		{
			List<ErrorItem> Errors = new List<ErrorItem>();

			bool HasAnUpdateMirror = false;
			foreach (TreeNode tn in SiteMirrors)
			{
				if (((MirrorType)tn.Tag) == MirrorType.Both || ((MirrorType)tn.Tag) == MirrorType.Update)
				{
					HasAnUpdateMirror = true;
					break;
				}
			}

			if (!HasAnUpdateMirror)
				Errors.Add(new ErrorItem("You need to add at least one update site before you can build the updates.", 2, 0, UpdateErrorControls.txtDownloadSite));

			// With more than one revision, several packages are built, so %versionfrom% must
			// appear in the filename or the output folder to keep their paths apart. Without it,
			// 1.0→1.2 and 1.1→1.2 could resolve to the same path.
			if (Revisions.Count > 1 && UpdateFilename.IndexOf("%versionfrom%", StringComparison.OrdinalIgnoreCase) == -1 &&
				UpdatesOutputDir.IndexOf("%versionfrom%", StringComparison.OrdinalIgnoreCase) == -1)
			{
				Errors.Add(new ErrorItem("The update filename needs to contain %versionfrom% because there will be multiple " +
					"update files generated. You can add %versionfrom% to the filename by going to File > Properties > Update & Server files", -1, -1, null));
			}

			foreach (TreeNode MirrorNode in SiteMirrors)
			{
				if (((MirrorType)MirrorNode.Tag) == MirrorType.Both || ((MirrorType)MirrorNode.Tag) == MirrorType.Update)
				{
					// Each Update or Both mirror needs %file% or %versionfrom% so that each
					// package resolves to its own address.
					if (MirrorNode.Text.IndexOf("%file%", StringComparison.OrdinalIgnoreCase) == -1 &&
						MirrorNode.Text.IndexOf("%versionfrom%", StringComparison.OrdinalIgnoreCase) == -1)
					{
						Errors.Add(new ErrorItem("The update site needs to contain %file% or %versionfrom% because there will be multiple " +
							"update files generated.", 2, 0, UpdateErrorControls.lstDownloadSites, MirrorNode, -1));
					}
				}
			}


			if (Errors.Count > 0)
				return Errors;

			return null;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Folder of the project file, computed on first use and cached in projectDir.
		/// GetAbsolutePath fills the same cache, and the cached value isn't recomputed if Filename
		/// changes later.
		/// </summary>
		public string ProjectDir
		{
			get
			{
				if (projectDir == null)
					projectDir = Path.GetDirectoryName(Filename);
				
				return projectDir;
			}
		}

		string projectDir;
		/// <summary>
		/// Rooted paths are returned unchanged; relative ones are joined to the project file's
		/// folder. For example, 'Updates' in a project stored in D:\proj becomes D:\proj\Updates.
		/// </summary>
		public string GetAbsolutePath(string path)
		{

			if (Path.IsPathRooted(path))
				return path;

			if (projectDir == null)
				projectDir = Path.GetDirectoryName(Filename);

			return Path.Combine(projectDir, path);
		}
		#endregion

		/// <summary>
		/// Creates a new project with a single revision '1.0', English as its language, a fresh
		/// GUID, and default output folders and filename templates.
		/// </summary>
		public Project(TreeView regTV)
		{
			RegistryTV = regTV;

			CompressServerFiles = true;

			Revisions.Add(new Revision(this, 0));

			Revisions[0].Version = "1.0";

			ServerFilename = "wyserver.wys";
			// Variables in this template expand first, and then $collapse removes the spaces and
			// lowercases the result.
			UpdateFilename = "$collapse(%product%.%versionfrom%.to.%versionto%).wyu";
			ClientOutputDir = "wyUpdate";
			UpdatesOutputDir = "Updates";
			GUID = Guid.NewGuid().ToString();

			Languages.Add(Settings.EnglishLanguage);
			CurrentRevision = Revisions[0];
		}

		/// <summary>
		/// Loads a project from disk. Filename is set before reading because OpenProjectFile may
		/// need ProjectDir to convert old binary registry paths.
		/// </summary>
		public Project(TreeView regTV, string filename)
		{
			Filename = filename;
			RegistryTV = regTV;

			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				OpenProjectFile(fs);
			}

			Filename = filename;
		}

		/// <summary>
		/// Reads the tagged format: after a seven-byte header check, each field is one tag byte
		/// followed by its value, and reading continues until the end tag. Version-specific tags
		/// apply to the revision currently being filled, so their order in the file matters. After
		/// the loop it picks the current revision, converts fields from older formats, and marks
		/// the project dirty when anything was migrated or repaired.
		/// </summary>
		void OpenProjectFile(Stream fs)
		{
			//first verify it's an obteNix project file				
			byte[] buffer = new byte[7];
			string CurrentVersion = null;

			// The first seven bytes must match the header SaveProject writes; anything else is
			// rejected before any field is read.
			fs.Read(buffer, 0, 7);
			string header = Encoding.UTF8.GetString(buffer);

			if (header != "IUPDFV3")
				throw new Exception("This is not a proper obteNix project file.");

			int currRevision = 0;

			// Revision 0 exists before any tag is read, so the first version block fills it
			// instead of creating a new one.
			Revisions.Add(new Revision(this, 0));

			bool hasVersion = false;

			List<string> oldMirrorFields = null;
			List<string> oldUploadStrings = null;

			int projVersion = 0;

			//let us begin shall we =}
			for (byte pfByte = (byte)fs.ReadByte(); !ReadFiles.ReachedEndByte(fs, pfByte, IUPDPro.EndFile); pfByte = (byte)fs.ReadByte())
			{
				switch (pfByte)
				{
					#region new\old - common to both
					case IUPDPro.ProjVersion:
						projVersion = ReadFiles.ReadInt(fs);
						break;

					case IUPDPro.Group:
						Group = ReadFiles.ReadInt(fs);
						break;
						
					case IUPDPro.Subsection:
						Subsection = ReadFiles.ReadInt(fs);
						break;

					case IUPDPro.CompanyName:
						CompanyName = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.ProductName:
						ProductName = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.GUID:
						GUID = ReadFiles.ReadString(fs);
						break;

					case IUPDPro.Application_Theme:
						ClientTheme = ReadFiles.ReadDeprecatedString(fs);
						break;

					#region language
					case IUPDPro.Client_Language:
						// Languages that Settings can't resolve are dropped.
						LanguageInfo langInfo = Settings.FindLanguage(ReadFiles.ReadDeprecatedString(fs));
						if (langInfo == null)
							continue;
						Languages.Add(langInfo);
						break;

					case IUPDPro.Client_Language_Library_v3:
					case IUPDPro.Client_Language_Custom:
						langInfo = Settings.FindLanguageCulture(ReadFiles.ReadDeprecatedString(fs), pfByte == IUPDPro.Client_Language_Custom);
						if (langInfo == null)
							continue;
						Languages.Add(langInfo);
						break;
					#endregion

					case IUPDPro.Client_Version_How_Current:
						CurrentVersion = ReadFiles.ReadDeprecatedString(fs);
						break;

					#region versions
					// SaveProject writes this marker before every version. The first marker is
					// ignored because revision 0 already exists, and each later one starts the
					// next revision, which is why hasVersion gates it.
					case IUPDPro.New_Version_Data:
						if (!hasVersion)
							continue;
						
						Revisions.Add(new Revision(this, ++currRevision));
						break;

					case IUPDPro.Client_Version:
						hasVersion = true;
						// Version and change tags fill the revision currently being read.
						Revisions[currRevision].Version = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.Client_Changes:
						Revisions[currRevision].Changes = ReadFiles.ReadDeprecatedString(fs);
						break;
					#endregion
					
					case IUPDPro.Client_Version_Client_Built_For:
						LastVersionClientBuiltFor = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.IsClientDataDirty:
						// Assigned to the field directly, so the property's side effects (dirty
						// flags, recorded build version) don't run while loading.
						m_IsClientDataDirty = ReadFiles.ReadBool(fs);
						break;

					case IUPDPro.CloseWyUpdateOnSuccess:
						CloseWyUpdateOnSuccess = ReadFiles.ReadBool(fs);
						break;

                    case IUPDPro.CustomWyUpdateTitle:
                        CustomWyUpdateTitle = ReadFiles.ReadString(fs);
                        break;

					case IUPDPro.Client_Sign:
                        SignUpdates = ReadFiles.ReadBool(fs);
						break;

					case IUPDPro.Client_Public_Private_Sign_Key:
                        PublicPrivateSignKey = ReadFiles.ReadString(fs);
						break;

                    case IUPDPro.wyUpdateNET4Version:
                        // Stored as an int; only the value 1 selects the NET4 updater.
                        wyUpdateNET4Version = ReadFiles.ReadInt(fs) == 1;
                        break;

							
						//version 1.2 stuff
					#region Update actions

					case IUPDPro.UpdateAction:
						UpdateAction action = UpdateAction.LoadFromStream(fs);
						// A loaded update action gets a tree node whose text is the action's
						// ToString.
						Revisions[currRevision].UpdateActions.Add(new TreeNode(action.ToString()) {Tag = action});
						break;
					#endregion

					#region Files and folders
						case IUPDPro.AppData:
						// Each folder tag fills a fixed FilesFolders slot, the same slot
						// SaveProject writes from. projVersion is passed along so the structure
						// reader knows the file's format version.
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[6], projVersion);
						break;

					case IUPDPro.LAppData:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[7], projVersion);
						break;

					case IUPDPro.ComAppData:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[5], projVersion);
						break;

					case IUPDPro.CommonStartMenu:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[3], projVersion);
						break;

					case IUPDPro.CurStart:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[4], projVersion);
						break;

					case IUPDPro.CommonDeskTop:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[1], projVersion);
						break;

					case IUPDPro.CurDesk:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[2], projVersion);
						break;

					case IUPDPro.System:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[10], projVersion);
						break;

					case IUPDPro.SystemCOM64:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[11], projVersion);
						break;

					case IUPDPro.Root:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[12], projVersion);
						break;

					case IUPDPro.Base:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[0], projVersion);
						break;

					case IUPDPro.Temp:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[13], projVersion);
						break;

					case IUPDPro.Program86:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[8], projVersion);
						break;

					case IUPDPro.Program64:
						Revisions[currRevision].LoadFileStructure(fs, Revisions[currRevision].FilesFolders[9], projVersion);
						break;
					#endregion

					#region Registry Modifications
					case IUPDPro.RegistryMod:
						RegChange reg = RegChange.ReadFromStream(fs);

						//make sure that the username isn't included in the path for binary users when they didn't mean to.
						if (projVersion == 0 && reg.RegValueKind == RegistryValueKind.Binary)
						{
							// Old-format projects stored binary value files as absolute paths, and
							// these are rewritten relative to the project folder. When the call
							// succeeds, a leading '.\' is then removed, so '.\data\x.bin' becomes
							// 'data\x.bin'; when it fails, the value is kept.
							string s = reg.ValueData as string;
							if (s != null)
							{
								StringBuilder newPath = new StringBuilder(Revision.MAX_PATH);

								if (Revision.PathRelativePathTo(newPath, ProjectDir, Revision.FILE_ATTRIBUTE_DIRECTORY, s, Revision.FILE_ATTRIBUTE_FILE))
								{
									newPath.Replace(@".\", "", 0, 2);
									reg.ValueData = newPath.ToString();
								}
							}
						}

						Revisions[currRevision].AddRegistryMod(reg, null, false);
						break;
					#endregion

					#region Output Folders
					case IUPDPro.ClientOutput:
						ClientOutputDir = ReadFiles.ReadDeprecatedString(fs);
						break;
					case IUPDPro.UpdatesOutput:
						UpdatesOutputDir = ReadFiles.ReadDeprecatedString(fs);
						break;
					#endregion

					#region Sites

					case IUPDPro.Client_Optimize_NETAssemblies:
						OptimizeNETAssemblies = ReadFiles.ReadBool(fs);
						break;

					case IUPDPro.HideWyUpdateIncludedWarning:
						HideWyUpdateIncludedWarning = ReadFiles.ReadBool(fs);
						break;

					case IUPDPro.SiteMirrors_v3:
						// A type tag creates a mirror node, and the text tag that follows names
						// the most recent node, so the two must appear in this order. SaveProject
						// writes them as pairs.
						SiteMirrors.Add(new TreeNode{Tag = (MirrorType)ReadFiles.ReadInt(fs)});
						SetSiteIcon(SiteMirrors[SiteMirrors.Count - 1]);
						break;

					case IUPDPro.SiteMirrors_v3_Text:
						SiteMirrors[SiteMirrors.Count - 1].Text = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.Client_DownloadFrom:
						// Older projects stored server and update addresses separately; they are
						// collected here and turned into mirrors after the loop.
						if (oldMirrorFields == null)
							oldMirrorFields = new List<string> {ReadFiles.ReadDeprecatedString(fs)};
						else
							oldMirrorFields.Add(ReadFiles.ReadDeprecatedString(fs));
						break;

					case IUPDPro.Client_UpdateDownloadFrom:
						if (oldUploadStrings == null)
							oldUploadStrings = new List<string> { ReadFiles.ReadDeprecatedString(fs) };
						else
							oldUploadStrings.Add(ReadFiles.ReadDeprecatedString(fs));
						break;

					case IUPDPro.Client_UploadSite_v2:
						UploadSites.Add(new TreeNode{Tag = UploadSite.FromString(ReadFiles.ReadDeprecatedString(fs))});
						break;

					case IUPDPro.Client_UploadSite_v3:
						UploadSites.Add(new TreeNode { Tag = UploadSite.LoadFromStream(fs) });
						break;
					#endregion

					#region Update filenames
					case IUPDPro.Client_Update_Filename:
						UpdateFilename = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.Client_Server_Filename:
						ServerFilename = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.Client_Update_Files:
						// Kept in file order, so the server file that SaveProject wrote last stays
						// last.
						UpdateLocalFilenames.Add(ReadFiles.ReadDeprecatedString(fs));
						break;
					case IUPDPro.Client_UpdateFiles_Version:
						UpdateLocalFilenamesVersion = ReadFiles.ReadDeprecatedString(fs);
						break;
					#endregion

					#region Compression
					case IUPDPro.ZipCompressionLevel:
						ZipCompressionLevel = ReadFiles.ReadInt(fs);
						break;
					case IUPDPro.DeltaCompressionEnabled:
						DeltaCompressionEnabled = ReadFiles.ReadBool(fs);
						break;
					case IUPDPro.DeltaCompressionLevel:
						DeltaCompressionLevel = ReadFiles.ReadInt(fs);
						break;
					#endregion

					case IUPDPro.Client_Server_File_Location:
						ClientServerSites.Add(ReadFiles.ReadDeprecatedString(fs));
						break;

					case IUPDPro.OnlyAddShortcutsWhenPrevExisted:
						OnlyAddShortcutsWhenPrevExisted = ReadFiles.ReadBool(fs);
						break;

					case IUPDPro.Client_No_Update_Text:
						NoUpdateToLatestLinkText = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.Client_No_Update_URL:
						NoUpdateToLatestLinkURL = ReadFiles.ReadDeprecatedString(fs);
						break;

					case IUPDPro.OutputCompressedServerFile:
						CompressServerFiles = ReadFiles.ReadBool(fs);
						break;

					case IUPDPro.Client_CatchAll_Update:
						CreateCatchAllUpdate = ReadFiles.ReadBool(fs);
						break;
					#endregion

					#region Update encryption
					case IUPDPro.UpdatePassword:
						EncryptPassword = ReadFiles.ReadString(fs);
						break;

					case IUPDPro.UpdateEncryption:
						EncryptUpdatesWithPass = ReadFiles.ReadBool(fs);
						break;

					case IUPDPro.PasswordInClient:
						PasswordInClient = ReadFiles.ReadBool(fs);
						break;
					#endregion

					default:
						// Tags not handled above are skipped rather than rejected.
						ReadFiles.SkipField(fs, pfByte);
						break;
				}//end switch(pfByte)
			}//end for loop

			//set the current version
			if (!string.IsNullOrEmpty(CurrentVersion))
			{
				// Takes the first revision whose version string equals the stored one exactly.
				for (int i = 0; i < Revisions.Count; i++)
				{
					if (Revisions[i].Version.Equals(CurrentVersion))
					{
						CurrentRevision = Revisions[i];
						break;
					}
				}
			}

            // Falls back to the first revision when no stored version matched.
            if (CurrentRevision == null)
                CurrentRevision = Revisions[0];

			//setup upload sites icons
			foreach (TreeNode tn in UploadSites)
				tn.Text = tn.Tag.ToString();

			#region Load old projects
			//Load old site mirrors (v1.2 to v1.3)
			if (oldMirrorFields != null)
			{
				foreach (string site in oldMirrorFields)
				{
					// Old server addresses become Server mirrors, with %srv_filename% renamed to
					// %file%.
					SiteMirrors.Add(new TreeNode(site.Replace("%srv_filename%", "%file%")){Tag = MirrorType.Server});
					SetSiteIcon(SiteMirrors[SiteMirrors.Count - 1]);
				}
			}

			//Migrate the old update sites (before v1.2)
			if (oldUploadStrings != null)
			{
				foreach (string site in oldUploadStrings)
				{
					// Old update addresses are renamed the same way. One that equals an existing
					// mirror, ignoring case, upgrades that mirror to Both; otherwise it becomes a
					// new Update mirror. For example, 'x/%srv_filename%' and 'x/%upd_filename%'
					// merge into one Both mirror 'x/%file%'.
					string siteMP = site.Replace("%upd_filename%", "%file%");

					//check if mirror already exists
					bool mirrorAlreadyExists = false;
					foreach (TreeNode tn in SiteMirrors)
					{
						if (tn.Text.Equals(siteMP, StringComparison.OrdinalIgnoreCase))
						{
							tn.Tag = MirrorType.Both;
							mirrorAlreadyExists = true;
							SetSiteIcon(tn);
							break;
						}
					}

					if (!mirrorAlreadyExists)
					{
						SiteMirrors.Add(new TreeNode(siteMP){Tag = MirrorType.Update});
						SetSiteIcon(SiteMirrors[SiteMirrors.Count - 1]);
					}
				}
			}

			#endregion

			// The first mirror and the first upload site start out selected, when any exist.
			if (SiteMirrors.Count > 0)
				SelectedSite = SiteMirrors[0];

			if (UploadSites.Count > 0)
				SelectedUploadSite = UploadSites[0];


			#region We didn't really mean to make everything send our stats
			// A list holding only the standard default client server site is emptied, which makes
			// BuildClient fall back to its defaults. The project is marked dirty so this change
			// gets saved.
			if (ClientServerSites.Count == 1 && (ClientServerSites[0] == DefaultWyDayCSSite))
			{
				ClientServerSites.Clear();
				IsDirty = true;
			}
			#endregion

			if (string.IsNullOrEmpty(GUID))
			{
				GUID = Guid.NewGuid().ToString();
				IsDirty = true;
			}

			// Projects saved in the old format are written in the current format on the next save.
			if (projVersion == 0)
				IsDirty = true;
		}

		/// <summary>
		/// Writes the whole project to Filename in the format OpenProjectFile reads: header,
		/// project version and general settings, one delimited block per revision, then the site,
		/// filename, compression, signing and encryption settings, and finally the end tag.
		/// Optional flags are written only when set, because a missing tag reads back as the
		/// default.
		/// </summary>
		public void SaveProject(bool firstSave)
		{
			// On the first save, a signing project without a key gets a new 2048-bit RSA key pair,
			// exported with its private parameters. If generating the key fails, signing is turned
			// off instead.
			if (firstSave && SignUpdates && string.IsNullOrEmpty(PublicPrivateSignKey))
			{
				try
				{
					using(RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048))
					{
						PublicPrivateSignKey = rsa.ToXmlString(true);
					}
				}
				catch (Exception)
				{
					SignUpdates = false;
				}
			}

			using (FileStream fs = new FileStream(Filename, FileMode.Create, FileAccess.Write))
			{
				#region file header and meta info
				//file has to start with IUPDFV3
				fs.Write(Encoding.UTF8.GetBytes("IUPDFV3"), 0, 7);
				WriteFiles.WriteInt(fs, IUPDPro.ProjVersion, WB_PROJ_VERS); //1 = version1 project file (obteNix 1.2)

				//write group and subsection information
				WriteFiles.WriteInt(fs, IUPDPro.Group, Group);
				WriteFiles.WriteInt(fs, IUPDPro.Subsection, Subsection);

				//write company and product name
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.CompanyName, CompanyName);
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.ProductName, ProductName);

				//write GUID
				WriteFiles.WriteString(fs, IUPDPro.GUID,GUID);
				
				//theme
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.Application_Theme, ClientTheme);

				//language info
				foreach (LanguageInfo li in Languages)
				{
					// Languages without a culture are not saved, because loading looks them up by
					// culture.
					if (string.IsNullOrEmpty(li.Culture))
						continue;

					WriteFiles.WriteDeprecatedString(fs, li.IsCustom ? IUPDPro.Client_Language_Custom : IUPDPro.Client_Language_Library_v3, li.Culture);
				}

				if (CloseWyUpdateOnSuccess)
					WriteFiles.WriteBool(fs, IUPDPro.CloseWyUpdateOnSuccess, true);

			    if (!string.IsNullOrEmpty(CustomWyUpdateTitle))
                    WriteFiles.WriteString(fs, IUPDPro.CustomWyUpdateTitle, CustomWyUpdateTitle);

			    if (wyUpdateNET4Version)
                    WriteFiles.WriteInt(fs, IUPDPro.wyUpdateNET4Version, 1);

				//current version
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Version_How_Current, CurrentRevision.Version);
				#endregion

				#region versions and file structure
				// Each revision block starts with New_Version_Data and ends with
				// End_New_Version_Data. Its folder roots are written with fixed tags that
				// OpenProjectFile maps back to the same FilesFolders slots.
				foreach(Revision version in Revisions)
				{
					fs.WriteByte(IUPDPro.New_Version_Data);

					WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Version, version.Version);
					WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Changes, version.Changes);
						
					//file structure
					fs.WriteByte(IUPDPro.Base);
					version.SaveFileStructure(fs, version.FilesFolders[0], firstSave);

					fs.WriteByte(IUPDPro.CommonDeskTop);
					version.SaveFileStructure(fs, version.FilesFolders[1], firstSave);

					fs.WriteByte(IUPDPro.CurDesk);
					version.SaveFileStructure(fs, version.FilesFolders[2], firstSave);

					fs.WriteByte(IUPDPro.CommonStartMenu);
					version.SaveFileStructure(fs, version.FilesFolders[3], firstSave);

					fs.WriteByte(IUPDPro.CurStart);
					version.SaveFileStructure(fs, version.FilesFolders[4], firstSave);

					fs.WriteByte(IUPDPro.ComAppData);
					version.SaveFileStructure(fs, version.FilesFolders[5], firstSave);

					fs.WriteByte(IUPDPro.AppData);
					version.SaveFileStructure(fs, version.FilesFolders[6], firstSave);

					fs.WriteByte(IUPDPro.LAppData);
					version.SaveFileStructure(fs, version.FilesFolders[7], firstSave);

					fs.WriteByte(IUPDPro.Program86);
					version.SaveFileStructure(fs, version.FilesFolders[8], firstSave);

					fs.WriteByte(IUPDPro.Program64);
					version.SaveFileStructure(fs, version.FilesFolders[9], firstSave);

					fs.WriteByte(IUPDPro.System);
					version.SaveFileStructure(fs, version.FilesFolders[10], firstSave);

					fs.WriteByte(IUPDPro.SystemCOM64);
					version.SaveFileStructure(fs, version.FilesFolders[11], firstSave);

					fs.WriteByte(IUPDPro.Root);
					version.SaveFileStructure(fs, version.FilesFolders[12], firstSave);

					fs.WriteByte(IUPDPro.Temp);
					version.SaveFileStructure(fs, version.FilesFolders[13], firstSave);

					//registry modifications
					foreach (TreeNode tn in version.RegistryChanges)
						version.SaveRegistryChanges(fs, tn.Nodes, firstSave);

					//update actions
					foreach (TreeNode tn in version.UpdateActions)
						((UpdateAction) tn.Tag).SaveToStream(fs);

					//end version
					fs.WriteByte(IUPDPro.End_New_Version_Data);
				}
				#endregion


				WriteFiles.WriteBool(fs, IUPDPro.Client_Optimize_NETAssemblies, OptimizeNETAssemblies);

				if (HideWyUpdateIncludedWarning)
					WriteFiles.WriteBool(fs, IUPDPro.HideWyUpdateIncludedWarning, true);

				//write the version client was built for (blank means client is built for latest version)
				if (!string.IsNullOrEmpty(LastVersionClientBuiltFor))
					WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Version_Client_Built_For, LastVersionClientBuiltFor);

				// Written from the field, so a reload restores the exact flag.
				WriteFiles.WriteBool(fs, IUPDPro.IsClientDataDirty, m_IsClientDataDirty);

				#region Output Folders
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.ClientOutput, ClientOutputDir);
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.UpdatesOutput, UpdatesOutputDir);
				#endregion

				#region Filenames
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Update_Filename, UpdateFilename);
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Server_Filename, ServerFilename);

				// Keeps the order BuildUpdate recorded, with the server file last.
				foreach (string UpdateLocalFilename in UpdateLocalFilenames)
					WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Update_Files, UpdateLocalFilename);

				if (!string.IsNullOrEmpty(UpdateLocalFilenamesVersion))
					WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_UpdateFiles_Version, UpdateLocalFilenamesVersion);
				#endregion

				WriteFiles.WriteInt(fs, IUPDPro.ZipCompressionLevel, ZipCompressionLevel);
				WriteFiles.WriteBool(fs, IUPDPro.DeltaCompressionEnabled, DeltaCompressionEnabled);
				WriteFiles.WriteInt(fs, IUPDPro.DeltaCompressionLevel, DeltaCompressionLevel);

				WriteFiles.WriteBool(fs, IUPDPro.OnlyAddShortcutsWhenPrevExisted, OnlyAddShortcutsWhenPrevExisted);

				//client server sites
				foreach (string site in ClientServerSites)
					WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_Server_File_Location, site);

				#region Mirrors and upload sites
				//because this is a list, it has to go last 
				foreach (TreeNode tmTN in SiteMirrors)
				{
					WriteFiles.WriteInt(fs, IUPDPro.SiteMirrors_v3, (int)tmTN.Tag);
					WriteFiles.WriteDeprecatedString(fs, IUPDPro.SiteMirrors_v3_Text, tmTN.Text);
				}

				//because this is a list, it has to go last
				foreach (TreeNode tn in UploadSites)
					((UploadSite)tn.Tag).SaveToStream(fs);
				#endregion


				WriteFiles.WriteBool(fs, IUPDPro.OutputCompressedServerFile, CompressServerFiles);

				//no update to latest
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_No_Update_Text, NoUpdateToLatestLinkText);
				WriteFiles.WriteDeprecatedString(fs, IUPDPro.Client_No_Update_URL, NoUpdateToLatestLinkURL);

				WriteFiles.WriteBool(fs, IUPDPro.Client_CatchAll_Update, CreateCatchAllUpdate);

				#region Update signing
				if (SignUpdates)
					WriteFiles.WriteBool(fs, IUPDPro.Client_Sign, true);
				// The key pair is saved whenever it exists, even with signing off, so turning
				// signing back on reuses it.
				if (!string.IsNullOrEmpty(PublicPrivateSignKey))
					WriteFiles.WriteString(fs, IUPDPro.Client_Public_Private_Sign_Key, PublicPrivateSignKey);
				#endregion


				#region Update encryption
				if (!string.IsNullOrEmpty(EncryptPassword))
                    WriteFiles.WriteString(fs, IUPDPro.UpdatePassword, EncryptPassword);
			
				if (EncryptUpdatesWithPass)
					WriteFiles.WriteBool(fs, IUPDPro.UpdateEncryption, true);

				// written either way: a project without the tag reads as true
				WriteFiles.WriteBool(fs, IUPDPro.PasswordInClient, PasswordInClient);
				#endregion
			
				//end file
				fs.WriteByte(IUPDPro.EndFile);
			}

			// After saving, undoing any change can no longer bring back the saved state, so every
			// record's WasDirty is set. The event is then raised in both cases: directly when the
			// project was already clean, since the setter only fires on a change, and through the
			// setter otherwise.
			DirtyUpPast();

			//if they save the file before making changes, then the important error icons go away
			if (!IsDirty && DirtyStatusChanged != null)
				DirtyStatusChanged(this, null);
			else
				IsDirty = false;
		}
		#region Building projects

		/// <summary>
		/// Appends a new revision holding copies of the last revision's registry tree and update
		/// actions (files are not copied here), applies it through AddVersion(UndoRedoInfo) and
		/// pushes the undo record.
		/// </summary>
		public void AddVersion(string version)
		{
			Revision rev = new Revision(this, Revisions.Count){Version = version};
			
			rev.SelectedFilesFolder = rev.FilesFolders[0];

			//clone the registry changes of the previous version to the new version
			foreach (TreeNode regTN in Revisions[Revisions.Count - 1].RegistryChanges)
			{
				// TreeNode.Clone copies the subtree but keeps the same Tag objects, so
				// CloneRegChangeTags gives each RegChange node its own copy of the tag.
				TreeNode NewRegTN = (TreeNode)regTN.Clone();
				rev.RegistryChanges.Add(NewRegTN);

				CloneRegChangeTags(NewRegTN.Nodes, rev);
			}

			if(rev.RegistryChanges.Count > 0)
				rev.SelectedRegistry = rev.RegistryChanges[0];


			foreach (TreeNode tn in Revisions[Revisions.Count - 1].UpdateActions)
			{
				TreeNode newTN = (TreeNode)tn.Clone();
				// Update actions are cloned as well, so editing an action in one revision leaves
				// the previous revision's action untouched.
				newTN.Tag = ((UpdateAction) tn.Tag).Clone();
				rev.UpdateActions.Add(newTN);
			}

			if (rev.UpdateActions.Count > 0)
				rev.SelectedAction = rev.UpdateActions[0];


			//add undo/redo info
			UndoRedoInfo ur = new UndoRedoInfo(1, -1, null, RevisionTabStrip, rev, null)
			                  	{TypeOfChange = NodeTypeOfChange.Add};

			AddVersion(ur);
			AddUndo(ur);
		}

		/// <summary>
		/// Inserts the revision at its own RevisionIndex, adds and selects the matching tab, and
		/// raises the index of every later revision by one. The same path both adds new versions
		/// and undoes a removal, where the removed revision still carries its old index.
		/// </summary>
		public void AddVersion(UndoRedoInfo ur)
		{
			//revision new version data
			Revisions.Insert(((Revision)ur.Data).RevisionIndex, (Revision)ur.Data);

			//update the tab strip
			int newtabindex = ((Revision)ur.Data).RevisionIndex;
			
			RevisionTabStrip.Insert(newtabindex, ((Revision)ur.Data).Version, null, false);
			RevisionTabStrip.Select(newtabindex);

			//inc. the indexes of all the following versions
			if (newtabindex == ((Revision)ur.Data).RevisionIndex)
			{
				for (int i = ((Revision)ur.Data).RevisionIndex + 1; i < Revisions.Count; i++)
					Revisions[i].RevisionIndex ++;
			}

			VersionDataDirty = true;
		}

		public void RemoveVersion(int revisionIndex)
		{
			// The undo record holds the revision object itself, so undo can reinsert it unchanged.
			UndoRedoInfo ur = new UndoRedoInfo(1, -1, null, RevisionTabStrip, Revisions[revisionIndex], null)
			                  	{TypeOfChange = NodeTypeOfChange.Remove};

			RemoveVersion(ur);
			AddUndo(ur);
		}

		/// <summary>
		/// Removes the revision and its tab, and lowers the indexes of the revisions after it.
		/// Example: removing index 1 from revisions 0..3 leaves three, and the loop turns the old
		/// indexes 2 and 3 into 1 and 2 before tab 1 closes. The removed revision keeps index 1 for
		/// a later undo.
		/// </summary>
		public void RemoveVersion(UndoRedoInfo ur)
		{
			//revision new version data
			Revisions.Remove((Revision)ur.Data);

			//remember where the last tab is, to redraw it after the tab is closed as to not leave stuff behind
			Control lastTab = (Control)RevisionTabStrip.Tabs[RevisionTabStrip.Tabs.Count - 1];
			Rectangle TSModified = new Rectangle(lastTab.Location, lastTab.Size);

			//dec. the indexes of all the following versions (before the tab closes: closing the
			//selected tab selects another and fills the fields from its index)
			for (int i = ((Revision)ur.Data).RevisionIndex; i < Revisions.Count; i++)
					Revisions[i].RevisionIndex --;

			//update the tab strip
			RevisionTabStrip.CloseTab(((Revision) ur.Data).RevisionIndex);

			RevisionTabStrip.Invalidate(TSModified);
			RevisionTabStrip.Update();

			VersionDataDirty = true;
		}


		#region Move Version
		/// <summary>
		/// Moves a revision and its tab to a new position and renumbers the revisions in between;
		/// no undo record is made. Example: moving index 1 to 3 among 0..3 lowers the old indexes 2
		/// and 3 to 1 and 2, and the moved revision becomes 3.
		/// </summary>
		public void MoveVersion(int currVersionIndex, int newVersionIndex)
		{
			if (newVersionIndex > currVersionIndex)
			{
				for (int i = currVersionIndex + 1; i <= newVersionIndex; i++)
					Revisions[i].RevisionIndex --;
			}
			else
			{
				for (int i = currVersionIndex - 1; i >= newVersionIndex; i--)
					Revisions[i].RevisionIndex ++;
			}

			Revision revision = Revisions[currVersionIndex];

			//move the version
			Revisions.Remove(revision);
			Revisions.Insert(newVersionIndex, revision);

			revision.RevisionIndex = newVersionIndex;

			RevisionTabStrip.Move(currVersionIndex, newVersionIndex);
		}
		#endregion
		#region Reg Tree Views Manipulation
		/// <summary>
		/// Walks a cloned registry tree depth first, giving every RegChange node its own copy of
		/// the tag and rebuilding its text for the target revision.
		/// </summary>
		static void CloneRegChangeTags(TreeNodeCollection tns, Revision rev)
		{
			foreach (TreeNode tn in tns)
			{
				if (tn.Tag != null && tn.Tag.GetType() == typeof(RegChange))
				{
					tn.Tag = ((RegChange)tn.Tag).Clone();
					tn.Text = rev.RegChangeToPretty((RegChange)tn.Tag);
				}

				if (tn.Nodes.Count > 0)
					CloneRegChangeTags(tn.Nodes, rev);
			}
		}
		#endregion

        #region Add Tree/List View item
        /// <summary>
        /// Adds a new mirror, of type Both by default, at the end of the list through the undoable
        /// path. The undo record stores the insertion index in OtherData.
        /// </summary>
        public void AddListItem(string site, TreeView refControl)
		{
			TreeNode tn = new TreeNode(site) { Tag = MirrorType.Both };
			SetSiteIcon(tn);

			UndoRedoInfo ur = new UndoRedoInfo(2, 0, null, refControl, tn, refControl.Nodes.Count)
			                  	{TypeOfChange = new object[] {SiteType.Sites, NodeTypeOfChange.Add}};

			AddListItem(ur, SiteType.Sites);
			AddUndo(ur);
		}

		public void AddListItem(UploadSite us, TreeView refControl)
		{
			TreeNode tn = new TreeNode(us.ToString()) { Tag = us };

			UndoRedoInfo ur = new UndoRedoInfo(2, 2, null, refControl,tn, refControl.Nodes.Count)
			                  	{TypeOfChange = new object[] {SiteType.Upload, NodeTypeOfChange.Add}};

			AddListItem(ur, SiteType.Upload);
			AddUndo(ur);
		}

		/// <summary>
		/// Update actions go to the current revision. The undo record remembers that revision, so
		/// undo acts on it even after the selection moves to another one.
		/// </summary>
		public void AddListItem(UpdateAction action, TreeView refControl)
		{
			TreeNode tn = new TreeNode(action.ToString()) { Tag = action };

			UndoRedoInfo ur = new UndoRedoInfo(1, 3, CurrentRevision, refControl, tn, refControl.Nodes.Count)
			                  	{TypeOfChange = new object[] {SiteType.UpdateAction, NodeTypeOfChange.Add}};

			AddListItem(ur, SiteType.UpdateAction);
			AddUndo(ur);
		}

		/// <summary>
		/// Inserts the node into the tree view and into the matching data list at the same index,
		/// so list order stays equal to display order. The node is selected only when the control
		/// is enabled.
		/// </summary>
		void AddListItem(UndoRedoInfo ur, SiteType type)
		{
			//add to gui
			((TreeView)ur.ReferenceControl).Nodes.Insert((int)ur.OtherData, (TreeNode)ur.Data);
			
			if (ur.ReferenceControl.Enabled == true)
			{
				((TreeView)ur.ReferenceControl).SelectedNode = (TreeNode)ur.Data;
				((TreeNode)ur.Data).EnsureVisible();
			}

			switch (type)
			{
				case SiteType.Sites:
					SiteMirrors.Insert((int)ur.OtherData, (TreeNode)ur.Data);
					break;

				case SiteType.Upload:
					UploadSites.Insert((int)ur.OtherData, (TreeNode)ur.Data);
					break;
				case SiteType.UpdateAction:
					ur.RevisionOn.UpdateActions.Insert((int)ur.OtherData, (TreeNode)ur.Data);
					break;
			}
		}
		#endregion

        #region Remove Tree/List item
        public void RemoveListItem(TreeNode item, SiteType type, TreeView refControl)
		{
			UndoRedoInfo ur;
			if (type == SiteType.UpdateAction)
				ur = new UndoRedoInfo(1, 3, CurrentRevision, refControl, item, null);
			else 
				ur = new UndoRedoInfo(2, (int)type, null, refControl, item, null);
			
			ur.TypeOfChange = new object[] { type, NodeTypeOfChange.Remove };

			RemoveListItem(ur, type);
			AddUndo(ur);
		}

		/// <summary>
		/// Stores the node's current index in OtherData before removing it, so undo reinserts it at
		/// the same place through AddListItem. When the removed node was selected, the matching
		/// static event fires.
		/// </summary>
		void RemoveListItem(UndoRedoInfo ur, SiteType type)
		{
			ur.OtherData = ((TreeNode)ur.Data).Index;
			bool Selected = (((TreeNode)ur.Data).TreeView.SelectedNode == (TreeNode)ur.Data);
			((TreeNode)ur.Data).Remove();

			switch (type)
			{
				case SiteType.Sites:
					SiteMirrors.Remove((TreeNode)ur.Data);
					break;

				case SiteType.Upload:
					if (Selected)
						UploadSiteRemoved(this, null);

					UploadSites.Remove((TreeNode)ur.Data);
					break;
				case SiteType.UpdateAction:
					if (Selected)
						UpdateActionRemoved(this, null);

					ur.RevisionOn.UpdateActions.Remove((TreeNode)ur.Data);
					break;
			}
		}
		#endregion

        #region Move Tree/List item
        public void MoveSite(TreeNode site, int newIndex, SiteType type, TreeView refControl)
		{
			UndoRedoInfo ur = new UndoRedoInfo(2, (int)type, null, refControl, site, newIndex)
			                  	{TypeOfChange = new object[] {type, NodeTypeOfChange.Move}};

			MoveSite(ur, type);
			AddUndo(ur);
		}

		/// <summary>
		/// Moves the node to the index held in OtherData and then stores the previous index there,
		/// so replaying the same record moves it back. For example, moving from 0 to 2 leaves 0 in
		/// OtherData, and undo moves the node from 2 back to 0. Only the mirror and upload lists
		/// are reordered along with the tree view.
		/// </summary>
		void MoveSite(UndoRedoInfo ur, SiteType type)
		{
			TreeNode tn = (TreeNode)ur.Data;

			//get the previous index
			int previousIndex = tn.Index;
			int newIndex = (int)ur.OtherData;

			//undo add (remove)
			tn.Remove();
			((TreeView)ur.ReferenceControl).Nodes.Insert(newIndex, tn);

			((TreeView)ur.ReferenceControl).SelectedNode = tn;
			tn.EnsureVisible();
			
			switch (type)
			{
				case SiteType.Sites:
					SiteMirrors.Remove(tn);
					SiteMirrors.Insert(newIndex, tn);
					break;

				case SiteType.Upload:
					UploadSites.Remove(tn);
					UploadSites.Insert(newIndex, tn);
					break;
			}

			ur.OtherData = previousIndex;
		}
		#endregion

        #region Rename Tree/List item
        public void RenameListItem(TreeNode item, object obj, TreeView refControl, SiteType type)
		{
		    UndoRedoInfo ur;

		    if (type == SiteType.UpdateAction)
                ur = new UndoRedoInfo(1, 3, CurrentRevision, refControl, item, obj);
		    else
                ur = new UndoRedoInfo(2, (int)type, null, refControl, item, obj);
            
            ur.TypeOfChange = new object[] { type, NodeTypeOfChange.Rename };

			// An undo record is pushed only when the rename actually changed something.
			if(RenameListItem(ur, type))
				AddUndo(ur);
		}

		/// <summary>
		/// Swaps the node's current value with OtherData and returns true, or returns false when
		/// the two are equal. Upload sites and update actions swap the whole Tag object and refresh
		/// the node text; other lists swap only the text. Because it swaps, the same call serves as
		/// rename, undo and redo.
		/// </summary>
		static bool RenameListItem(UndoRedoInfo ur, SiteType type)
		{
			object temp;

			if (type == SiteType.Upload)
			{
				temp = ((TreeNode)ur.Data).Tag;

				TreeNode tn = ((TreeNode) ur.Data);
				if (!((UploadSite)ur.OtherData).AreEqual((UploadSite)temp))
				{
					tn.Text = ur.OtherData.ToString();
					tn.Tag = ur.OtherData;
					ur.OtherData = temp;
					return true;
				}
				
				return false;
			}
			if (type == SiteType.UpdateAction)
			{
				temp = ((TreeNode)ur.Data).Tag;

				TreeNode tn = ((TreeNode)ur.Data);
				if (!UpdateAction.AreEqual((UpdateAction)ur.OtherData, (UpdateAction)temp))
				{
					tn.Text = ((UpdateAction) ur.OtherData).ToString();
					tn.Tag = ur.OtherData;
					ur.OtherData = temp;
					return true;
				}

				return false;
			}
			
			temp = ((TreeNode)ur.Data).Text;
			
			if ((string)temp != (string)ur.OtherData)
			{
				((TreeNode)ur.Data).Text = ur.OtherData as string;
				ur.OtherData = temp;
				
				return true;
			}
			
			return false;	
		}
		#endregion

        #region Change Mirror Type
        public void ChangeSiteType(TreeNode site, MirrorType newtype, TreeView refControl)
		{
			UndoRedoInfo ur = new UndoRedoInfo(2, 0, null, refControl, site, newtype)
			                  	{TypeOfChange = new object[] {SiteType.Sites, NodeTypeOfChange.InfoChange}};

			if (ChangeSiteType(ur))
				AddUndo(ur);
		}

		/// <summary>
		/// Uses the same swap scheme for a mirror's type, and also refreshes its icon.
		/// </summary>
		bool ChangeSiteType(UndoRedoInfo ur)
		{
			MirrorType temp = ((MirrorType)((TreeNode)ur.Data).Tag);

			if (temp != (MirrorType)ur.OtherData)
			{
				((TreeNode)ur.Data).Tag = ur.OtherData;
				SetSiteIcon((TreeNode)ur.Data);
				ur.OtherData = temp;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Image 0 marks Both, 1 marks Server, and 2 marks any other type.
		/// </summary>
		static void SetSiteIcon(TreeNode site)
		{
			switch ((MirrorType) site.Tag)
			{
				case MirrorType.Both:
					site.SelectedImageIndex = 0;
					site.ImageIndex = 0;
					break;
				case MirrorType.Server:
					site.SelectedImageIndex = 1;
					site.ImageIndex = 1;
					break;
				default:
					site.SelectedImageIndex = 2;
					site.ImageIndex = 2;
					break;
			}
		}
		#endregion
		#endregion

        #region Undo/Redo
        public bool CanUndo
		{
			get{return UndoStack.Count > 0;}
		}

		public bool CanRedo
		{
			get{return RedoStack.Count > 0;}
		}

		#region Undo/Redo functions

		//on the first time undo is hit, this tempStack saves the previous redostack
		//that way, if they keep pressing "undo" they don't loose that info
		//and if they do loose that old redo stack, it's dumped from memory
		public Stack tempRedoStack;

		/// <summary>
		/// Pushes a new record that stores the current dirty state, then empties the redo stack. A
		/// copy of the old redo stack is kept in tempRedoStack so RollbackLastUndo can bring it
		/// back. A null record is ignored.
		/// </summary>
		public void AddUndo(UndoRedoInfo ur)
		{
			if (ur == null)
				return;

			ur.WasDirty = IsDirty;

			UndoStack.Push(ur);

			if (RedoStack.Count > 0)
				tempRedoStack = (Stack)RedoStack.Clone();
			else
			{
				if (tempRedoStack != null)
					tempRedoStack = null;
			}

			RedoStack.Clear();

			if (UndoRedoStatusChanged != null)
				UndoRedoStatusChanged(this, null);

			IsDirty = true;
		}

		/// <summary>
		/// Drops the most recent undo record without replaying it, and restores the redo stack and
		/// dirty state from before AddUndo pushed it.
		/// </summary>
		public void RollbackLastUndo()
		{
			UndoRedoInfo ur = (UndoRedoInfo)UndoStack.Pop();

			if (tempRedoStack != null)
			{
				RedoStack = tempRedoStack;
				tempRedoStack = null;
			}

			IsDirty = ur.WasDirty;

			if (UndoRedoStatusChanged != null)
				UndoRedoStatusChanged(this, null);
		}


		/// <summary>
		/// Both stacks hold UndoRedoInfo records that swap their stored state when replayed, so a
		/// record moves between the two stacks and is reused as it is.
		/// </summary>
		public Stack UndoStack = new Stack();
		public Stack RedoStack = new Stack();

		//undo
		public void ExecuteUndo()
		{
			// After the replay, ExecUndoRedo leaves the record ready to redo.
			UndoRedoInfo ur = (UndoRedoInfo)UndoStack.Pop();

			ExecUndoRedo(ur);
			RedoStack.Push(ur);

			if (UndoRedoStatusChanged != null)
				UndoRedoStatusChanged(this, null);

			CanAddToUndoRedo = true;
		}

		//redo
		public void ExecuteRedo()
		{
			UndoRedoInfo ur = (UndoRedoInfo)RedoStack.Pop();
			ExecUndoRedo(ur);
			UndoStack.Push(ur);

			if (UndoRedoStatusChanged != null)
				UndoRedoStatusChanged(this, null);

			CanAddToUndoRedo = true;
		}

		/// <summary>
		/// Replays one record according to its control's type. Text boxes and combo boxes swap
		/// values; tree views go to the registry, site-list or file/folder handlers; the tab strip
		/// adds or removes a revision; the files list view toggles check marks. Each branch leaves
		/// the record holding the state it replaced, so the next replay reverses it.
		/// </summary>
		void ExecUndoRedo(UndoRedoInfo ur)
		{
			Type type = ur.ReferenceControl.GetType();
			bool IsDirtyTemp = IsDirty;


			if (ur.TypeOfChange != null && ur.TypeOfChange.GetType() == typeof(NodeTypeOfChange) &&
				(NodeTypeOfChange)ur.TypeOfChange == NodeTypeOfChange.InfoChange)
			{
				((TreeNode)ur.OtherData).TreeView.SelectedNode = (TreeNode)ur.OtherData;
			}

			ur.ReferenceControl.Focus();

			//cannot stack up the undo/redos (ie. creats an undo when doing a redo)
			CanAddToUndoRedo = false;

			#region textbox
			// For a TextBox or a direct subclass, swaps the text and, except for InfoChange
			// records, the caret position kept in OtherData.
			if (type == typeof(TextBox) || type.BaseType == typeof(TextBox))
			{
				string temp = ur.ReferenceControl.Text;
				int tempSelStart = ((TextBox)ur.ReferenceControl).SelectionStart;

				ur.ReferenceControl.Text = (string)ur.Data;


				if (ur.TypeOfChange == null || (NodeTypeOfChange)ur.TypeOfChange != NodeTypeOfChange.InfoChange)
				{
					((TextBox)ur.ReferenceControl).SelectionStart = (int)ur.OtherData;
					ur.OtherData = tempSelStart;
				}

				ur.Data = temp;
			#endregion

				#region Treeview && ListView
			}
			else if (type == typeof(VistaApi.TreeView))
			{
				// A registry-tree record may hold a batch (a List<UndoRedoInfo>), replayed in
				// order. Full-row-select trees go to the site-list handler. Any other tree is a
				// file/folder tree, where only the last item of a batch is selected.
				if (ur.ReferenceControl == RegistryTV)
				{
					if (ur.Data.GetType() == typeof(List<UndoRedoInfo>))
					{
						List<UndoRedoInfo> rItem = (List<UndoRedoInfo>)ur.Data;

						for (int i = 0; i < rItem.Count; i++)
							ExecuteRegUndoRedo(rItem[i]);
					}
					else
						ExecuteRegUndoRedo(ur);
				}
				else if (((TreeView)ur.ReferenceControl).FullRowSelect)
					ExecuteSiteUndoRedo(ur);
				else if (ur.Data.GetType() == typeof(List<UndoRedoInfo>))
				{
					List<UndoRedoInfo> rItem = (List<UndoRedoInfo>)ur.Data;

					for (int i = 0; i < rItem.Count; i++)
						ExecuteFFUndoRedo(rItem[i], i == rItem.Count - 1);
				}
				else
					ExecuteFFUndoRedo(ur, true);
			#endregion
				#region Combobox
			}
			else if (type == typeof(ComboBox))
			{
				object temp;

				// A string or null Data is a theme name, looked up through the Settings object in
				// OtherData; any other Data is a selected index.
				if (ur.Data == null || ur.Data.GetType() == typeof(string))
				{
					Settings settings = (Settings)ur.OtherData;
					temp = ur.ReferenceControl.Text;

					((ComboBox)ur.ReferenceControl).SelectedIndex = settings.FindTheme((string)ur.Data);
				}
				else
				{
					temp = ((ComboBox)ur.ReferenceControl).SelectedIndex;
					((ComboBox)ur.ReferenceControl).SelectedIndex = (int)ur.Data;
				}
				
				ur.Data = temp;
			#endregion
				#region TabStrip
			}
			else if (type == typeof(TabStrip))
			{
				// Undoing an added version removes it and flips the record to Remove, and the
				// reverse for a removal, so the next replay undoes the step.
				switch ((NodeTypeOfChange)ur.TypeOfChange)
				{
					case NodeTypeOfChange.Add:
						ur.TypeOfChange = NodeTypeOfChange.Remove;
						RemoveVersion(ur);
						break;

					case NodeTypeOfChange.Remove:
						ur.TypeOfChange = NodeTypeOfChange.Add;
						AddVersion(ur);
						break;
				}

			#endregion
				#region Files List View
			}
			else if (type == typeof(VistaApi.ListView))
			{
				// Toggling every listed item's check mark is its own inverse.
				List<ListViewItem> items = (List<ListViewItem>)ur.Data;

				foreach (ListViewItem item in items)
					item.Checked = !item.Checked;
			}
			#endregion

			// Dirty state swaps along with the data. A change made on a clean project stores
			// WasDirty false, so undoing it makes the project clean again and stores true; the
			// redo then makes it dirty again.
			IsDirty = ur.WasDirty;
			ur.WasDirty = IsDirtyTemp;
		}

		/// <summary>
		/// Replays one file/folder tree record. The IsLastMod bit decides whether the node is
		/// actually removed and re-added to a parent, and lastProcessedNode decides whether it is
		/// selected, so a batch selects only its last node. Each case stores the state it replaced,
		/// or flips Add and Remove, so the record reverses on the next replay.
		/// </summary>
		static void ExecuteFFUndoRedo(UndoRedoInfo ur, bool lastProcessedNode)
		{
			object temp;
			bool lastModification = (((NodeTypeOfChange)ur.TypeOfChange & NodeTypeOfChange.IsLastMod) == NodeTypeOfChange.IsLastMod);

			switch ((NodeTypeOfChange)ur.TypeOfChange & ~NodeTypeOfChange.IsLastMod)
			{
				#region Move Item
				case NodeTypeOfChange.Move:
					//moving nodes changes them, which creates a loop
					temp = ((TreeNode)ur.Data).Parent;

					// OtherData holds the target parent, and the old parent is stored back so a
					// replay moves the node back.
					if (lastModification)
					{
						((TreeNode)ur.Data).Remove();
						((TreeNode)ur.OtherData).Nodes.Add((TreeNode)ur.Data);
					}

					//selecting nodes moves the treeview, which is undesirable while in the middle of undoing/redoing things
					if (lastProcessedNode)
						((TreeView)ur.ReferenceControl).SelectedNode = (TreeNode)ur.Data;					

					ur.OtherData = temp;
					break;
				#endregion

				#region Add
				case NodeTypeOfChange.Add:
					ur.TypeOfChange = NodeTypeOfChange.Remove;
					((TreeNode)ur.Data).Remove();
					break;
				#endregion

				#region Remove
				// OtherData is the parent the node was removed from.
				case NodeTypeOfChange.Remove:
					ur.TypeOfChange = NodeTypeOfChange.Add;
					((TreeNode)ur.OtherData).Nodes.Add((TreeNode)ur.Data);
					//selecting nodes changes them (which would screw up the state)
					if (lastProcessedNode)
						((TreeView)ur.ReferenceControl).SelectedNode = (TreeNode)ur.Data;
					break;
				#endregion

				#region Rename
				case NodeTypeOfChange.InfoChange: // EditFileUndoRedo: the node's whole FileFolderInfo is swapped, as for a rename
				case NodeTypeOfChange.Rename:
					// The node's FileFolderInfo tag is swapped with OtherData, and its text is
					// reset from that info's name.
					temp = ((TreeNode)ur.Data).Tag;

					//remove node, change text, insert node [for previous info that was modifed]
					TreeNode Parent = ((TreeNode)ur.Data).Parent;
					if (lastModification)
						((TreeNode)ur.Data).Remove();

					((TreeNode)ur.Data).Tag = ur.OtherData;
					((TreeNode)ur.Data).Text = ((FileFolderInfo)((TreeNode)ur.Data).Tag).Name;

					if (lastModification)
						Parent.Nodes.Add((TreeNode)ur.Data);


					//selecting nodes changes them (which would screw up the state)
					if (lastProcessedNode)
						((TreeView)ur.ReferenceControl).SelectedNode = (TreeNode)ur.Data;

					ur.OtherData = temp;
					break;
			#endregion
			}
		}

		/// <summary>
		/// TypeOfChange is a two-element array holding the SiteType and the NodeTypeOfChange. Add
		/// and Remove flip the second element in place; Move, Rename and InfoChange are swaps that
		/// reverse themselves.
		/// </summary>
		void ExecuteSiteUndoRedo(UndoRedoInfo ur)
		{
			object[] types = (object[])ur.TypeOfChange;

			switch ((NodeTypeOfChange)types[1])
			{
				//redo
				//move
				case NodeTypeOfChange.Move:
					MoveSite(ur, (SiteType)types[0]);
					break;
				//add
				case NodeTypeOfChange.Add:
					types[1] = NodeTypeOfChange.Remove;
					RemoveListItem(ur, (SiteType)types[0]);
					break;
				//remove
				case NodeTypeOfChange.Remove:
					types[1] = NodeTypeOfChange.Add;
					AddListItem(ur, (SiteType)types[0]);
					break;
				//rename
				case NodeTypeOfChange.Rename:
					RenameListItem(ur, (SiteType)types[0]);
					break;
				//change type
				case NodeTypeOfChange.InfoChange:
					ChangeSiteType(ur);
					break;
			}
		}

		/// <summary>
		/// Registry records act on CurrentRevision. Undoing an add finds the node for the
		/// RegChange, removes it and prunes any parent keys left empty. Undoing a remove adds the
		/// change back. A rename swaps the two RegChanges between Data and OtherData and updates
		/// the node.
		/// </summary>
		void ExecuteRegUndoRedo(UndoRedoInfo ur)
		{
			object temp;
			TreeNode node;

			switch ((NodeTypeOfChange)ur.TypeOfChange & ~NodeTypeOfChange.IsLastMod)
			{
				//add
				case NodeTypeOfChange.Add:
					ur.TypeOfChange = NodeTypeOfChange.Remove;
					node = CurrentRevision.GetNodeFromRegChange((RegChange)ur.Data);
					TreeNode parent = node.Parent;
					node.Remove();

					CurrentRevision.RemoveEmptyKeys(parent); //remove empty parent keys
					break;

				//remove
				case NodeTypeOfChange.Remove:
					ur.TypeOfChange = NodeTypeOfChange.Add;
					CurrentRevision.AddRegistryMod((RegChange)ur.Data, null, true);
					break;
				//rename
				case NodeTypeOfChange.Rename:
					temp = ur.Data;

					node = CurrentRevision.GetNodeFromRegChange((RegChange)ur.Data);
					node.Tag = ur.OtherData;
					node.Text = CurrentRevision.RegChangeToPretty((RegChange)ur.OtherData);

					((TreeView)ur.ReferenceControl).SelectedNode = node;
					node.EnsureVisible();

					ur.Data = ur.OtherData;
					ur.OtherData = temp;
					break;
			}
		}

		/// <summary>
		/// Marks every record on both stacks as leading to a dirty state; used after a save or a
		/// client build, when no earlier state matches what is on disk.
		/// </summary>
		public void DirtyUpPast()
		{
			//when the project was built, the undo/redo stacks are dirty
			foreach (UndoRedoInfo ur in UndoStack)
				ur.WasDirty = true;

			foreach (UndoRedoInfo ur in RedoStack)
				ur.WasDirty = true;
		}
		#endregion //undo/redo functions
		#endregion

		#region string parser
		public string ParseText(string text)
		{
			// Expands against the last revision with no start revision, so %versionfrom% stays
			// literal.
			return ParseText(text, null, Revisions[Revisions.Count - 1], null);
		}

		public string ParseText(string text, Revision revisionTo)
		{
			return ParseText(text, null, revisionTo, null);
		}

		public string ParseText(string text, Revision revisionTo, Revision revisionFrom)
		{
			return ParseText(text, null, revisionTo, revisionFrom);
		}

		public string ParseText(string text, string excludeVariable)
		{
			// Uses CurrentRevision instead of the last revision, and leaves excludeVariable
			// unexpanded.
			return ParseText(text, excludeVariable, CurrentRevision, null);
		}

		/// <summary>
		/// Variables are expanded first and commands second, so a $command(...) sees the expanded
		/// values. Null or empty text is returned unchanged.
		/// </summary>
		string ParseText(string text, string excludeVariable, Revision revisionTo, Revision revisionFrom)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			List<string> excludeVariables = new List<string>();

			if (excludeVariable != null)
				excludeVariables.Add(excludeVariable);

			return ParseCommandText(ParseVariableText(text, excludeVariables, revisionTo, revisionFrom));
		}



		#region parse command text
		/// <summary>
		/// Processes '$' signs from the last one backwards, replacing each recognised name(...)
		/// call with its result, so inner calls resolve before outer ones. Example: in
		/// '$toupper($collapse(a b))' the inner call gives 'ab', leaving '$toupper(ab)', and the
		/// outer call gives 'AB'. A '$' with no '(', an unknown name or no closing ')' is left as
		/// text.
		/// </summary>
		static string ParseCommandText(string text)
		{
			#region parsing Commands
			int dollarSignIndex = text.LastIndexOf('$');

			if (dollarSignIndex == -1)
				return text;

			do
			{
				int OpenParenIndex = text.IndexOf('(', dollarSignIndex);
				if (OpenParenIndex != -1)
				{
					CommandName command = GetCommandName(text.Substring(dollarSignIndex + 1, OpenParenIndex - dollarSignIndex - 1));

					if (command != CommandName.NULL)
					{
						//Find the ending paren
						int CloseParenIndex = IndexOfNonEnclosed(')', text, OpenParenIndex);
							
						if (CloseParenIndex != -1)
						{
							string newTxt = ExecuteTextCommand(command, text.Substring(OpenParenIndex + 1,
																						CloseParenIndex - OpenParenIndex - 1));

							// The whole call, from '$' to its ')', is replaced by the result.
							text = text.Remove(dollarSignIndex, CloseParenIndex - dollarSignIndex + 1);
							text = text.Insert(dollarSignIndex, newTxt);
						}
					}
				}

				// Searches only before the current '$'. The end index is -1 when that '$' was the
				// first character, which ends the loop.
				dollarSignIndex = LastIndexOfReal('$', text, 0, dollarSignIndex - 1);

			} while(dollarSignIndex != -1);
			#endregion


			return text;
		}

		/// <summary>
		/// Finds the first ')' from startIndex that doesn't have a single quote directly on both
		/// sides, so contents can carry a quoted paren: '$toupper(a')'b)' gives A')'B. A match at
		/// index 0, or in the last two positions, is accepted without the quote test.
		/// </summary>
		static int IndexOfNonEnclosed(char ch, string str, int startIndex)
		{
			for (int i = startIndex; i < str.Length; i++)
			{
				if (str[i] == ch)
				{
					//check if it's real
					if (i > 0 && i < str.Length - 2)
					{
						if (!(str[i - 1] == '\'' && str[i + 1] == '\''))
							return i;
					}
					else
						return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Plain backward search over [startIndex, endIndex]; returns -1 when the range is empty.
		/// </summary>
		static int LastIndexOfReal(char ch, string str, int startIndex, int endIndex)
		{
			for (int i = endIndex; i >= startIndex; i--)
			{
				if (str[i] == ch)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Matches the name against CommandName, ignoring case. Any name that fails to parse gives
		/// NULL, which the caller treats as plain text.
		/// </summary>
		static CommandName GetCommandName(string command)
		{
			CommandName com = CommandName.NULL;

			try
			{
				com = (CommandName)Enum.Parse(typeof(CommandName), command, true);
			}
			catch{}

			return com;
		}

		static string ExecuteTextCommand(CommandName command, string contents)
		{
			switch (command)
			{
				// Removes the spaces and lowercases, so 'My App' becomes 'myapp'.
				case CommandName.collapse:
					return contents.Replace(" ", "").ToLower();

				case CommandName.tolower:
					return contents.ToLower();

				case CommandName.toupper:
					return contents.ToUpper();

				default:
					return null;
			}
		}
		#endregion


		/// <summary>
		/// Copies the text up to the first '%' and then treats each pair of '%' signs as a variable
		/// name. A recognised name is replaced, and scanning resumes after its closing '%'. An
		/// unknown name is copied with its opening '%', and its closing '%' becomes the next
		/// opener. Example: 'a%x%y%version%' with version 1.1 copies 'a', '%x' and '%y', then
		/// replaces version, giving 'a%x%y1.1'. Text after the last '%' is copied unchanged.
		/// </summary>
		string ParseVariableText(string text, List<string> excludeVariables, Revision revisionTo, Revision revisionFrom)
		{
			int currIndex = text.IndexOf('%', 0);

			if (currIndex == -1)
				return text;

			//to hold our new string
			StringBuilder newStr = new StringBuilder(text.Substring(0, currIndex));

			int nextIndex;
			while (currIndex != -1)
			{
				nextIndex = text.IndexOf('%', currIndex + 1);

				//we must have found the last percent sign, just add it to our string
				if (nextIndex == -1)
				{
					newStr.Append(text.Substring(currIndex, text.Length - currIndex));
					return newStr.ToString(); //now we're completely done
				}


				//let's get the text to replace from the var
				string replaceWith = VariableToPretty(text.Substring(currIndex + 1, nextIndex - currIndex - 1), excludeVariables, revisionTo, revisionFrom);

				if (replaceWith == null)
					newStr.Append(text.Substring(currIndex, nextIndex - currIndex));
				else
				{
					newStr.Append(replaceWith);
                    ++nextIndex; // skip over the ending %
					
					//if we added onto the end of the string
					if (nextIndex == text.Length)
						return newStr.ToString();
				}

				currIndex = nextIndex;
			}
			return newStr.ToString();
		}

		/// <summary>
		/// Returns the expansion of one variable name, ignoring case, or null to leave it as text.
		/// The name is added to excludeVariables while its value is expanded, so a value that
		/// mentions itself, such as a product name containing %product%, keeps that inner reference
		/// as literal text instead of recursing forever. An unknown name is taken off the list
		/// again.
		/// </summary>
		string VariableToPretty(string variable, List<string> excludeVariables, Revision revisionTo, Revision revisionFrom)
		{
			variable = variable.ToLower();

			//to avoid infinate recursion
			if (excludeVariables.Contains(variable))
				return null;

			excludeVariables.Add(variable);

			string returnStr;

			switch (variable)
			{
				#region Version before and after
				// Expands to 'All' when the start and the target are the same revision, and stays
				// literal when there is no start revision.
				case "versionfrom":
                    // return "All" when both versions are the same
					if (revisionTo == revisionFrom)
						returnStr = ParseVariableText("All", excludeVariables, revisionTo, revisionFrom);
					else
						returnStr = revisionFrom == null || revisionFrom.Version == null ? null : ParseVariableText(revisionFrom.Version, excludeVariables, revisionTo, revisionFrom);
					break;

				case "versionto":
				case "version":
					returnStr = revisionTo.Version == null ? string.Empty : ParseVariableText(revisionTo.Version, excludeVariables, revisionTo, revisionFrom);
					break;
				#endregion

				#region Filenames
				case "srv_filename":
				case "upd_filename":
				// All three names expand to the update filename when parseAsUpdateFilename is set,
				// and to the server filename otherwise.
				case "file":
					if (UpdateFilename == null)
						returnStr = string.Empty;
					else
						returnStr = ParseVariableText(parseAsUpdateFilename? UpdateFilename : ServerFilename, excludeVariables, revisionTo, revisionFrom);
					break;
				#endregion

				#region Product and Company
				case "product":
					returnStr = ProductName == null ? string.Empty : ParseVariableText(ProductName, excludeVariables, revisionTo, revisionFrom);
					break;

				case "company":
					returnStr = CompanyName == null ? string.Empty : ParseVariableText(CompanyName, excludeVariables, revisionTo, revisionFrom);
					break;
				#endregion

				default:
					excludeVariables.RemoveAt(excludeVariables.Count - 1);
					return null;
			}

			excludeVariables.Remove(variable);
			return returnStr;
		}

		/// <summary>
		/// NULL marks a name that isn't a command.
		/// </summary>
		public enum CommandName
		{ NULL = -1, collapse = 0, tolower = 1, toupper = 2};

		#endregion

		/// <summary>
		/// Set by BuildUpdate and BuildClient before they list mirrors. ListToPrettyStrings and the
		/// %file% group of variables in VariableToPretty read it.
		/// </summary>
		bool parseAsUpdateFilename = true;

	}//class
}//namespace
