/*
 * Holds the editable state of one revision: a files-and-folders tree rooted in predefined folder
 * nodes, a registry-change tree grouped under base-key nodes, and update-action nodes, all kept as
 * WinForms TreeNodes. The file tree is read from and written to a project stream made of marker
 * bytes, recursing once per folder level, and file paths are made relative to the project folder
 * through the shlwapi PathRelativePathTo call. Each registry change is placed under a sorted chain
 * of subkey nodes, which is built from its subkey after the project's variable parsing. Add,
 * rename and remove steps push UndoRedoInfo records to the parent project. The icon of
 * FilesFolders[0] serves as the folder icon throughout, and RegistryChanges has to list the same
 * base-key nodes, in the same order, as the roots of the project's registry tree view.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using wyUpdate.Common;
using System.Drawing;

namespace obteNix
{
    /// <summary>
    /// One revision of a project; every method here relies on the Project passed to the constructor
    /// for paths, text parsing, the registry tree view and the undo stack.
    /// </summary>
    public class Revision
    {
        // for files folders treeview
        public const int FILE_ATTRIBUTE_DIRECTORY  = 0x010;
        public const int FILE_ATTRIBUTE_FILE       = 0x0;
        /// <summary>
        /// Capacity of the StringBuilder that PathRelativePathTo writes into; the API expects a
        /// buffer of at least this many characters.
        /// </summary>
        public const int MAX_PATH                  = 260;

        public int RevisionIndex;

        public string Version; //the file version on the Client Application AS SHOWN on wyUpdate
        public string Changes;

        /// <summary>
        /// Root nodes of the files tree: the constructor adds 14 predefined folders, the first
        /// one's icon is reused as the folder icon elsewhere, and InTempFolder treats the last
        /// entry as the temporary folder.
        /// </summary>
        public List<TreeNode> FilesFolders = new List<TreeNode>();
        /// <summary>
        /// Supplies ProjectDir, GetAbsolutePath, ParseText, RegistryTV, CanAddToUndoRedo and
        /// AddUndo to the methods below.
        /// </summary>
        readonly Project ParentProject;
        
        // FilesFolders treeview declarations
        public TreeNode SelectedFilesFolder;
        public bool HaveSetFFIcons;

        // Registry stuffs
        public List<TreeNode> RegistryChanges = new List<TreeNode>();
        public TreeNode SelectedRegistry;
        public int RegBaseKeyIndex = 3;
        /// <summary>
        /// Default subkey text; the %product% variable stays unexpanded here.
        /// </summary>
        public string RegSubKey = "SOFTWARE\\%product%";

        // update actions stuffs
        public List<TreeNode> UpdateActions = new List<TreeNode>();
        public TreeNode SelectedAction;

        public int RegActionIndex;
        public int RegValueTypeIndex;
        public string RegValueName;
        public string RegValueData;
        public bool RegIs32Bit;

        public bool IsEditingRegistry;
        public RegChange PreviousRegState;

        public bool IsChangingUpdateAction;
        public bool IsEditingUpdateAction;
        /// <summary>
        /// Created up front so it is never null before an update action is edited.
        /// </summary>
        public UpdateAction EditingUpdateAction = new UpdateAction();


        /// <summary>
        /// Builds the predefined root folders in a fixed order, each tagged with a one-letter
        /// PredefinedFolder FileFolderInfo, and selects the first one.
        /// </summary>
        public Revision(Project ParentProject, int RevisionIndex)
        {
            this.ParentProject = ParentProject;
            this.RevisionIndex = RevisionIndex;

            // All roots share one icon, the system icon of the user's ApplicationData folder;
            // without a system image list, index 0 is used.
            int curIcon = Project.SystemImageList != null ? Project.SystemImageList.IconIndex(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), true) : 0;

            // Various Special Folders...

            FilesFolders.Add(new TreeNode("Your program's folder", curIcon, curIcon)
                                {Tag = new FileFolderInfo("a", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Common Desktop", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("b", FileFolderType.PredefinedFolder)});
            
            FilesFolders.Add(new TreeNode("Current user's Desktop", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("c", FileFolderType.PredefinedFolder)});
            

            FilesFolders.Add(new TreeNode("Common Start Menu Programs folder", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("d", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Current user's Start Menu Programs folder", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("e", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Common AppData folder", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("f", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Current user's AppData folder (Roaming)", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("g", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Current user's AppData folder (Local)", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("h", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Program files, Common Files folder (32-bit)", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("j", FileFolderType.PredefinedFolder)});
            
            FilesFolders.Add(new TreeNode("Program files, Common Files folder (64-bit)", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("k", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("System32 folder (32-bit)", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("l", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("System32 folder (64-bit)", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("m", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Windows Root Drive (e.g. C:\\)", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("n", FileFolderType.PredefinedFolder)});

            FilesFolders.Add(new TreeNode("Temporary folder", curIcon, curIcon)
                                 {Tag = new FileFolderInfo("o", FileFolderType.PredefinedFolder)});
            
            // A selection read later from a project stream replaces this default.
            SelectedFilesFolder = FilesFolders[0];
        }


        //For the PRXVersion 0 (v2.5)
        [DllImport("shlwapi.dll", CharSet=CharSet.Unicode)]
        public static extern bool PathRelativePathTo([Out]StringBuilder pszPath, 
                 [In] string pszFrom, [In] uint dwAttrFrom, 
                 [In] string pszTo,[In] uint dwAttrTo);


        /// <summary>
        /// Reads one folder level from the stream into tn until the 0x8F end byte. A 0x8A marker
        /// adds a file item, and a 0x8B marker adds a subfolder and recurses, so each nested call
        /// consumes that folder's own contents and its own end byte before control returns here.
        /// The IsExpanded and IsSelected fields apply to tn itself, and any other marker is passed
        /// to SkipField so that its data is skipped. Icons are not looked up while loading.
        /// </summary>
        public void LoadFileStructure(Stream fs, TreeNode tn, int ProjectVersion)
        {
            TreeNode SubFolder;
            StringBuilder abs = null;

            // At end of stream ReadByte returns -1, which the cast turns into 0xFF; whether the
            // loop then stops is left to ReachedEndByte.
            for (byte b = (byte)fs.ReadByte(); ; b = (byte)fs.ReadByte())
            {
                if (wyUpdate.Common.ReadFiles.ReachedEndByte(fs, b, 0x8F)) break;

                switch (b)
                {
                case 0x8A:    // Get an item
                    FileFolderInfo ffInfo = FileFolderInfo.LoadFromStream(fs);

                    AddFileObjectInfo(tn, ffInfo, false);

                    // Projects of version 0 stored absolute paths, so each one is converted to a
                    // path relative to ProjectDir as it is loaded.
                    if (ProjectVersion == 0)
                    {
                        // Allocated once on the first item and reused for the rest of this level.
                        if (abs == null)
                            abs = new StringBuilder(MAX_PATH);

                        // When no relative path can be formed, for example for a file on another
                        // drive, the call returns false and the path stays absolute. Example:
                        // ProjectDir C:\proj and file C:\proj\bin\a.exe give ".\bin\a.exe", which
                        // becomes "bin\a.exe"; "..\lib\x.dll" keeps its "..\" because the replace
                        // only looks at the first two characters.
                        if (PathRelativePathTo(abs, ParentProject.ProjectDir, FILE_ATTRIBUTE_DIRECTORY, ffInfo.CompletePath, FILE_ATTRIBUTE_FILE))
                        {
                            // PathRelativePathTo changes path separators of './text/text' to '.\\text\\text'
                            //remove '.\\' characters (because obteNix is not that smart)
                            abs.Replace(@".\", "", 0, 2);
                            ffInfo.CompletePath = abs.ToString();
                        }
                    }
                    break;

                case 0x8B:    // Sub Folder
                    
                    // add the subfolder and then start loading traversing it
                    SubFolder = AddFileObjectInfo(tn, FileFolderInfo.LoadFromStream(fs), false);

                    // The subfolder is filled before the loop reads the next marker of this level.
                    LoadFileStructure(fs, SubFolder, ProjectVersion);
                    break;

                // SaveFileStructure writes this field only for the root node, so in practice it
                // expands the root.
                case (int)ProjectFileStreamMarkers.IsExpanded:
                    if (wyUpdate.Common.ReadFiles.ReadBool(fs))
                        tn.Expand();
                    break;

                case (int)ProjectFileStreamMarkers.IsSelected:
                    if (wyUpdate.Common.ReadFiles.ReadBool(fs))
                        SelectedFilesFolder = tn;
                    break;

                default:
                    // Unknown fields are skipped rather than rejected, so the loop can continue
                    // past data it does not understand.
                    wyUpdate.Common.ReadFiles.SkipField(fs, b);
                    break;
                }
            }

            // Runs once, when the outermost call finishes, so the whole tree exists before nodes
            // are expanded.
            if (tn.Parent == null)
                ExpandFileFolders(tn); // done with all folder nodes -- expand some of them
        }


        /// <summary>
        /// Creates a node whose Text is ffInfo.Name and whose Tag is ffInfo, and appends it to the
        /// end of parentNode without sorting. When getIcon is true, a file gets the system icon of
        /// its absolute path (a shortcut uses the icon for the name "file"), and any other type
        /// gets the folder icon of FilesFolders[0]. An item flagged IsSelected becomes
        /// SelectedFilesFolder, so while loading, the last flagged item wins.
        /// </summary>
        public TreeNode AddFileObjectInfo(TreeNode parentNode, FileFolderInfo ffInfo, bool getIcon)
        {
            TreeNode node = new TreeNode {Text = ffInfo.Name, Tag = ffInfo};

            if (getIcon)
            {
                if (ffInfo.Type == FileFolderType.File)
                    node.ImageIndex = node.SelectedImageIndex = (Project.SystemImageList == null ? 0 :
                                        Project.SystemImageList.IconIndex((ffInfo.ShortcutInfo != null ? "file" :
                                            ParentProject.GetAbsolutePath(ffInfo.CompletePath))));
                else
                    node.ImageIndex = node.SelectedImageIndex = FilesFolders[0].ImageIndex;
            }

            parentNode.Nodes.Add(node);

            if (ffInfo.IsSelected)
                SelectedFilesFolder = node;

            return node;
        }

        /// <summary>
        /// Recursively sets the icons of a subtree: parent and every non-file child get the folder
        /// icon, and files get their system icon. A file that is not a shortcut and whose absolute
        /// path does not exist is drawn in red; nothing here ever resets that colour.
        /// </summary>
        public void SetFFIcons(TreeNode parent)
        {
            parent.ImageIndex = parent.SelectedImageIndex = FilesFolders[0].ImageIndex;

            foreach (TreeNode node in parent.Nodes)
            {
                FileFolderInfo ffInfo = (FileFolderInfo)node.Tag;
                if (ffInfo.Type == FileFolderType.File)
                {
                    node.ImageIndex = node.SelectedImageIndex = (Project.SystemImageList == null ? 0 :
                                        Project.SystemImageList.IconIndex((ffInfo.ShortcutInfo != null ? "file" :
                                            ParentProject.GetAbsolutePath(ffInfo.CompletePath))));

                    //change the text color of nonexistent files
                    if (ffInfo.ShortcutInfo == null && !File.Exists(ParentProject.GetAbsolutePath(ffInfo.CompletePath)))
                            node.ForeColor = Color.Red;
                }
                else
                    SetFFIcons(node);
            }
        }

        /// <summary>
        /// Expands every node below tn whose FileFolderInfo carries IsExpanded, handling children
        /// before their parent; tn itself is not examined.
        /// </summary>
        static void ExpandFileFolders(TreeNode tn)
        {
            //expand all FFolders that have the Value "IsExpanded"
            foreach (TreeNode node in tn.Nodes)
            {
                if (node.Nodes != null)
                    ExpandFileFolders(node);

                if (((FileFolderInfo)node.Tag).IsExpanded)
                    node.Expand();
            }
        }


        /// <summary>
        /// Writes one folder level: all subfolders first, then all files, whatever their order in
        /// the tree, so a reload lists subfolders before files because AddFileObjectInfo appends.
        /// Each folder is written as 0x8B, its info and 0x9B, followed directly by its contents and
        /// closing 0x8F through the recursive call, which is the nesting LoadFileStructure expects.
        /// The live expanded and selected state is copied into each FileFolderInfo before it is
        /// written. When firstSave is true, file paths are converted to relative ones.
        /// </summary>
        public void SaveFileStructure(Stream fs, TreeNode d, bool firstSave)
        {
            List<TreeNode> Files = new List<TreeNode>(); //the files in the current dir(d)
            List<TreeNode> Dirs = new List<TreeNode>(); // the directories in the current dir (d)
            GetFilesFolders(d, Files, Dirs);

            //store all the subfolders and its contents
            foreach (TreeNode tn in Dirs)
            {
                FileFolderInfo ffInfo = (FileFolderInfo)tn.Tag;
                // The tree view's current state is stored in the info so that it is saved along
                // with the item.
                ffInfo.IsExpanded = tn.IsExpanded;
                ffInfo.IsSelected = tn == SelectedFilesFolder;

                fs.WriteByte(0x8B);
                ffInfo.SaveToStream(fs);
                fs.WriteByte(0x9B);

                SaveFileStructure(fs, tn, firstSave); // a folder, traverse
            }
            
            {
                StringBuilder abs = null;

                // store all of the files in folder (d)
                foreach (TreeNode tn in Files)
                {
                    FileFolderInfo ffInfo = (FileFolderInfo)tn.Tag;
                    ffInfo.IsExpanded = tn.IsExpanded;
                    ffInfo.IsSelected = tn == SelectedFilesFolder;

                    // The buffer is only needed on a first save and is shared by all files of this
                    // level.
                    if (firstSave && abs == null) abs = new StringBuilder(MAX_PATH);
                    // Only file paths are converted; folder infos are written with their paths
                    // unchanged. The same rule as on load applies: a failed call leaves the path
                    // absolute, and only a leading ".\" is stripped.
                    if (firstSave && PathRelativePathTo(abs, ParentProject.ProjectDir,
                        FILE_ATTRIBUTE_DIRECTORY, ffInfo.CompletePath, FILE_ATTRIBUTE_FILE))
                    {
                        //remove '.\\' characters (because obteNix is not that smart)
                        abs.Replace(@".\", "", 0, 2);
                        ffInfo.CompletePath = abs.ToString();
                    }

                    fs.WriteByte(0x8A);
                    ffInfo.SaveToStream(fs);
                    fs.WriteByte(0x9A);
                }

                // done

                if (d.Parent == null) //only for the rootish node -- as not to save it for every new nodes
                {
                    // Root state is stored as marker fields and only when true, so a missing field
                    // means collapsed or not selected on reload.
                    if (d.IsExpanded)
                        wyUpdate.Common.WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.IsExpanded, true);

                    if (d == SelectedFilesFolder)
                        wyUpdate.Common.WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.IsSelected, true);
                }

                // Closes this level; the recursive call for each subfolder has already written
                // that folder's end byte.
                fs.WriteByte(0x8F);
            }
        }

        /// <summary>
        /// Sorts parentNode's direct children into files and everything else, appending to the
        /// given lists without clearing them; a null parent leaves both lists untouched.
        /// </summary>
        public static void GetFilesFolders(TreeNode parentNode, List<TreeNode> files, List<TreeNode> dirs)
        {
            if (parentNode == null) return;

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (((FileFolderInfo)node.Tag).Type == FileFolderType.File)
                    files.Add(node);
                else
                    dirs.Add(node);
            }
        }

        /// <summary>
        /// Climbs to the level-0 ancestor and checks whether it is the last root entry, which the
        /// constructor fills with the temporary folder. Example: a node two levels below that root
        /// climbs twice and returns true.
        /// </summary>
        public bool InTempFolder(TreeNode tn)
        {
            while (true)
            {
                if (tn.Level == 0)
                    break;
                
                tn = tn.Parent;
            }
            return tn == FilesFolders[FilesFolders.Count - 1];
        }

        // for undo-redo stuffs
        UndoRedoInfo AddRegistryUndoRedo(RegChange reg)
        {
            // These builders all bind the record to this revision and the registry tree view; Data
            // carries the change, and OtherData is set only for a rename.
            return new UndoRedoInfo(1, 2, this, ParentProject.RegistryTV,
                                    reg, null) {TypeOfChange = NodeTypeOfChange.Add};
        }

        UndoRedoInfo RenameRegistryUndoRedo(RegChange regCurrent, RegChange regPrevious)
        {
            // Data holds the new change and OtherData the change it replaced, so undoing can
            // restore the earlier one.
            return new UndoRedoInfo(1, 2, this, ParentProject.RegistryTV,
                                    regCurrent, regPrevious) {TypeOfChange = NodeTypeOfChange.Rename};
        }

        UndoRedoInfo RemoveRegistryUndoRedo(RegChange reg)
        {
            return new UndoRedoInfo(1, 2, this, ParentProject.RegistryTV,
                                    reg, null) {TypeOfChange = NodeTypeOfChange.Remove};
        }

        UndoRedoInfo MultiFileUndoRedo(List<UndoRedoInfo> urInfos)
        {
            // Data is the list of individual records, so one undo step covers all of them.
            return new UndoRedoInfo(1, 2, this, ParentProject.RegistryTV,
                                        urInfos, null) { TypeOfChange = NodeTypeOfChange.Rename };
        }

        //for the registry stuffs
        public void AddRegistryMod(RegChange regMod, TreeNode DeleteNode, bool selectCreated)
        {
            // Adds regMod as a node under its base key and subkey path, creating missing nodes in
            // sorted order, or replaces an existing change that compares equal. When a new node
            // was inserted and DeleteNode (the node being edited) is given, the old node is
            // removed and emptied subkeys are pruned. Undo is recorded only when selectCreated is
            // true.
            TreeNode Modnode = new TreeNode();

            Modnode.Text = RegChangeToPretty(regMod);
            Modnode.Tag = regMod;

            // Every change node uses the system icon for the .reg extension.
            Modnode.ImageIndex = Modnode.SelectedImageIndex = (Project.SystemImageList != null ? Project.SystemImageList.IconIndex(".reg") : 0);

            List<string> regTree = new List<string>();
            List<string> varTree = new List<string>();

            // Fills the parallel lists of subkey names and their variable texts;
            // CreateRegistryTree consumes both.
            FormRegTree(regTree, varTree, regMod.SubKey);

            // Get the BaseKey
            TreeNode ParentNode = GetBaseKeyNode(regMod.RegBasekey, selectCreated);

            // add the thingy to the registry treveview

            List<UndoRedoInfo> urInfos = new List<UndoRedoInfo>();
            // CreateRegistryTree returns true only when it inserted a new node. When it overwrote
            // a matching change in place instead, the edited node is not removed, and urInfos
            // holds just the rename record.
            if (CreateRegistryTree(regTree, varTree, Modnode, ParentNode.Nodes, urInfos) && DeleteNode != null)
            {
                TreeNode grandpa = DeleteNode.Parent;

                urInfos.Add(RemoveRegistryUndoRedo((RegChange) DeleteNode.Tag));

                DeleteNode.Remove();
                // Removing the node can leave its subkey chain empty, so the chain is pruned from
                // its parent upward.
                RemoveEmptyKeys(grandpa);
            }

            if (selectCreated)
            {
                ParentProject.RegistryTV.SelectedNode = Modnode;
                Modnode.EnsureVisible();

                //for undo stuffs
                if (ParentProject.CanAddToUndoRedo)
                {
                    // Two records mean an add plus a remove, and they are grouped so a single undo
                    // reverts both; otherwise the lone add or rename record is pushed.
                    if (urInfos.Count > 1)
                        ParentProject.AddUndo(MultiFileUndoRedo(urInfos));
                    else
                        ParentProject.AddUndo(urInfos[0]);
                }
            }
        }

        /// <summary>
        /// Records the removal for undo before the node leaves the tree, then prunes any subkey
        /// nodes left empty.
        /// </summary>
        public void RemoveRegistryMod(TreeNode node)
        {
            if (ParentProject.CanAddToUndoRedo)
                ParentProject.AddUndo(RemoveRegistryUndoRedo((RegChange)node.Tag));

            TreeNode parentNode = node.Parent;
            node.Remove();
            RemoveEmptyKeys(parentNode);
        }

        // returns a base key node if found in the list or treeview -- adds a node if it isnt found
        TreeNode GetBaseKeyNode(RegBasekeys basekey, bool addToTreeView)
        {
            // Finds the base-key node by a case-insensitive match on text, or creates one at its
            // alphabetical position in RegistryChanges. The scan stops at the first entry that
            // sorts after the key, or at the last entry when the key sorts after it. Example: for
            // texts [A, C] and key B, A compares greater and the scan continues, C compares lower,
            // so SortTo is 1 and B is inserted between them; for key D, SortTo is 1 and Comparison
            // is above zero, so D goes to index 2. An empty list leaves Comparison at -1 and
            // inserts at 0.
            int Comparison = -1;
            int SortTo = 0;
            TreeNode parentNode = null;

            for (int i = 0; i < RegistryChanges.Count; i++)
            {
                Comparison = string.Compare(basekey.ToString(), RegistryChanges[i].Text, true);

                if (Comparison < 0 || (Comparison > 0 && i == RegistryChanges.Count - 1))
                {
                    SortTo = i;
                    break;
                }

                if (Comparison == 0)
                    parentNode = RegistryChanges[i];
            }

            //if the basekey is not add it -- sorted alphabetically
            if (parentNode == null)
            {
                parentNode = new TreeNode();
                parentNode.Text = basekey.ToString();
                // Base-key nodes use the shared folder icon.
                parentNode.ImageIndex = parentNode.SelectedImageIndex = FilesFolders[0].ImageIndex;
                // The same index is used for the tree view, which keeps both lists aligned only
                // while RegistryChanges mirrors the view's root nodes; when addToTreeView is
                // false, the node goes into the list alone.
                RegistryChanges.Insert(Comparison < 0 ? SortTo : SortTo + 1, parentNode); //add to current list of base key nodes

                //add to treeview
                if (addToTreeView)
                    ParentProject.RegistryTV.Nodes.Insert(Comparison < 0 ? SortTo : SortTo + 1, parentNode);
            }

            return parentNode;
        }

        /// <summary>
        /// Splits subkey on backslashes or slashes and runs each trimmed segment through ParseText.
        /// A parsed segment that contains separators adds one entry per part, with "" in varTree
        /// for each and the raw segment replacing the last of them. A segment changed by parsing
        /// adds one entry with the raw segment in varTree, and an unchanged segment adds null.
        /// Example: SOFTWARE and a variable V that parses to A\B give tree [SOFTWARE, A, B] and
        /// varTree [null, "", V].
        /// </summary>
        void FormRegTree(List<string> tree, List<string> varTree, string subkey)
        {
            char[] splitChar = new[] { '\\', '/' };

            //for the sub sub keys
            //e.g. converts the "Software/wy/test" to the nodes "Software" wy"
            string[] parentTree = subkey.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < parentTree.Length; i++)
                if (parentTree[i].Trim() != string.Empty)
                {
                    string ParsedText = ParentProject.ParseText(parentTree[i].Trim(), this);

                    if (ParsedText.IndexOfAny(splitChar) > -1)
                    {
                        string[] Text = ParsedText.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                        for (int j = 0; j < Text.Length; j++)
                            if (Text[j].Trim() != string.Empty)
                            {
                                tree.Add(Text[j].Trim());
                                varTree.Add("");
                            }

                        // The raw variable text is kept on the deepest node produced from it.
                        varTree[varTree.Count - 1] = parentTree[i].Trim();
                    }
                    else if (ParsedText != parentTree[i].Trim())
                    {
                        tree.Add(ParsedText);
                        varTree.Add(parentTree[i].Trim());
                    }
                    else
                    {
                        tree.Add(ParsedText);
                        varTree.Add(null);
                    }
                }
        }

        /// <summary>
        /// Walks regTree one level per recursive call, consuming both lists from the front. Subkey
        /// nodes have a null or string Tag, and change nodes hold a RegChange. At each level a
        /// subkey is matched by case-insensitive text, or else inserted before the first sibling
        /// that sorts after it; change nodes compare as greater, so new subkeys go above them. When
        /// the path is used up, the change is placed among its siblings with CompareRegChanges. One
        /// Add or Rename record goes into ur, and the return value reports whether a new node was
        /// inserted.
        /// </summary>
        bool CreateRegistryTree(List<string> regTree,List<string> varTree,  TreeNode regChange, TreeNodeCollection nodes, List<UndoRedoInfo> ur)
        {
            TreeNode node = null;
            int SortTo = 0;
            int seval;

            // Creates the entire parent subkey of the reg mod to ensure that it is created in a new reg file and not overwritting the old
            if (regTree.Count == 0)
            {
                bool addToTreeview = false;

                // check whether the reg mod already exists -- if it does replace the node
                foreach (TreeNode testNode in nodes)
                {
                    // Subkey siblings count as smaller, so the change lands after all of them.
                    if (testNode.Tag == null || testNode.Tag.GetType() == typeof(string))
                        seval = -1;
                    else
                        seval = CompareRegChanges((RegChange)testNode.Tag, (RegChange)regChange.Tag);

                    // replace the node if the reg -- does not result to create key
                    if (seval == 0)
                    {
                        // An equal change is overwritten in place by copying the text and tag, so
                        // the existing node keeps its position.
                        ur.Add(RenameRegistryUndoRedo((RegChange)regChange.Tag, (RegChange)testNode.Tag));

                        testNode.Text = regChange.Text;
                        testNode.Tag = regChange.Tag;

                        addToTreeview = true;
                        break;
                    }

                    // we are still on the upper parts of the alphabet (where the node should be)
                    if (seval < 0)
                        SortTo++;
                    else
                    {
                        // passed the alphabetical spot -- insert here
                        SortTo = testNode.Index;
                        break;
                    }
                }

                // if it doesnt exist, add
                if (!addToTreeview)
                {
                    ur.Add(AddRegistryUndoRedo((RegChange)regChange.Tag));

                    // When the loop runs past every sibling, SortTo equals the sibling count and
                    // the node is appended.
                    nodes.Insert(SortTo, regChange);
                    return true;
                }

                return false;
            }

            // Check the parents if they exist
            foreach (TreeNode testNode in nodes)
            {
                if (testNode.Tag == null || testNode.Tag.GetType() == typeof(string))
                    seval = string.Compare(testNode.Text, regTree[0], true);
                else
                    seval = 1;

                // if the parents math then continue further down the tree
                if (seval == 0)
                {
                    node = testNode;
                    if (varTree[0] != null) // override the node name with the variable one instead
                    {
                        // A matched subkey takes the variable text as its tag, so a later save or
                        // lookup sees the variable form.
                        node.Tag = varTree[0];
                        
                    }
                    break;
                }

                // alphabetizing the parents
                if (seval < 0)
                    SortTo++;
                else
                {
                    SortTo = testNode.Index;
                    break;
                }
            }

            // if given sub key doesnt exist, add it
            if (node == null)
            {
                node = new TreeNode {Text = regTree[0]};
                if (varTree[0] != null)
                    node.Tag = varTree[0];
                node.ImageIndex = node.SelectedImageIndex = FilesFolders[0].ImageIndex;

                nodes.Insert(SortTo, node);
            }

            // go one step lower on the tree
            regTree.RemoveAt(0);
            // The caller's lists are shortened here; after the outermost call returns, both are
            // empty.
            varTree.RemoveAt(0);

            // Descends into the matched or newly created subkey.
            return CreateRegistryTree(regTree, varTree, regChange, node.Nodes, ur);
        }

        /// <summary>
        /// Follows the subkey path of reg down from its base key, then returns the change node that
        /// compares equal, or null when any subkey or the change is missing. GetBaseKeyNode may add
        /// an absent base key to RegistryChanges, without adding it to the tree view.
        /// </summary>
        public TreeNode GetNodeFromRegChange(RegChange reg)
        {
            // Get the current reg tree
            TreeNode node = GetBaseKeyNode(reg.RegBasekey, false);

            List<string> tree = new List<string>();
            List<string> varTree = new List<string>();
            int nodeIndex = 0;

            // Get the reg subkeys in an orderly manner in the tree of registries
            FormRegTree(tree, varTree, reg.SubKey);

            // Go through the whole node of registries to find what we want
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                // when you are at the end of the subkeys in the tree
                if (nodeIndex == tree.Count)
                {
                    // subkey nodes (tag null or a string) sort before the changes and are passed over
                    if (node.Nodes[i].Tag is RegChange && CompareRegChanges(reg, (RegChange)node.Nodes[i].Tag) == 0)
                        return node.Nodes[i];

                    // if it doesnt match, no need to further investigate since the keys are specific
                    continue;
                }

                // when you still have keys to go down in the comparison
                if (String.Compare(node.Nodes[i].Text, tree[nodeIndex], true) == 0)
                {
                    node = node.Nodes[i];
                    // Restarts the scan at the first child of the newly entered subkey, since the
                    // loop increments i before the next pass.
                    i=-1; // i will be incremented :)
                    nodeIndex++;
                }
            }

            return null;
        }

        /// <summary>
        /// Orders sibling changes, and a result of 0 means one change replaces the other. Changes
        /// of the same operation are compared by case-insensitive value name, and for equal names
        /// the 32-bit one sorts after. CreateKey and RemoveKey always collide, as do CreateValue
        /// and RemoveValue for the same name. Any other pair is ordered by its display text, so
        /// editing RegChangeToPretty also changes the sort order.
        /// </summary>
        int CompareRegChanges(RegChange reg1, RegChange reg2)
        {
            if (reg1.RegOperation == reg2.RegOperation)
            {
                int seval = string.Compare(reg1.ValueName, reg2.ValueName, true);

                if (seval == 0 && (reg1.Is32BitKey != reg2.Is32BitKey))
                    return reg1.Is32BitKey ? 1 : -1; // 32-bit is always below, for binary search's sake

                return seval;
            }

            if ( (reg1.RegOperation == RegOperations.CreateKey && reg2.RegOperation == RegOperations.RemoveKey) ||
                 (reg1.RegOperation == RegOperations.RemoveKey && reg2.RegOperation == RegOperations.CreateKey))
                return 0;

            if ((reg1.RegOperation == RegOperations.CreateValue && reg2.RegOperation == RegOperations.RemoveValue) ||
                (reg2.RegOperation == RegOperations.CreateValue && reg1.RegOperation == RegOperations.RemoveValue))
                if (string.Compare(reg1.ValueName, reg2.ValueName, true) == 0)
                    return 0;

            // compare differently
            return string.Compare(RegChangeToPretty(reg1), RegChangeToPretty(reg2), true);
        }

        /// <summary>
        /// Checks all fields for exact equality; unlike CompareRegChanges, SubKey and ValueName are
        /// compared case-sensitively. Value data is compared according to its kind, with Binary
        /// data held as a string, and any kind not listed gives false.
        /// </summary>
        public bool AreRegChangesEqual(RegChange reg1, RegChange reg2)
        {
            if (reg1.RegBasekey != reg2.RegBasekey || 
                reg1.RegOperation != reg2.RegOperation||
                reg1.RegValueKind != reg2.RegValueKind ||
                reg1.SubKey != reg2.SubKey ||
                reg1.ValueName != reg2.ValueName ||
                reg1.Is32BitKey != reg2.Is32BitKey)
                return false;

            switch (reg1.RegValueKind)
            {
                case RegistryValueKind.DWord:
                    return (int)reg1.ValueData == (int)reg2.ValueData;

                case RegistryValueKind.QWord:
                    return (long) reg1.ValueData == (long) reg2.ValueData;

                case RegistryValueKind.Binary:
                case RegistryValueKind.String:
                case RegistryValueKind.ExpandString:
                case RegistryValueKind.MultiString:
                    return (string)reg1.ValueData == (string)reg2.ValueData;
            }
            return false;
        }

        /// <summary>
        /// Builds the display text of a change, with an empty value name shown as "(Default)".
        /// Example: a 32-bit CreateValue of kind String named Path with data X gives "[WoW64] Path:
        /// X". A RemoveValue of Path gives "[RemoveValue]: Path", and key operations show only the
        /// bracketed operation name, with "-WoW64" added for 32-bit keys.
        /// </summary>
        public string RegChangeToPretty(RegChange regMod)
        {
            string value;

            if (string.IsNullOrEmpty(regMod.ValueName))
                value = "(Default)";
            else
                value = ParentProject.ParseText(regMod.ValueName, this);

            if (regMod.RegOperation == RegOperations.CreateValue)
            {
                if (regMod.Is32BitKey)
                    value = "[WoW64] " + value;

                if (regMod.RegValueKind == RegistryValueKind.MultiString || regMod.RegValueKind == RegistryValueKind.String)
                    value += ": " + ParentProject.ParseText(((string)regMod.ValueData), this);
                else if (regMod.RegValueKind == RegistryValueKind.Binary)
                    try { value += ": Binary from '" + Path.GetFileName(((string)regMod.ValueData)) + "'"; }
                    catch (Exception) { value += ": Binary from file"; }
                else
                    value += ": " + regMod.ValueData;
            }
            else if (regMod.RegOperation == RegOperations.RemoveValue)
                value = "[" + regMod.RegOperation + (regMod.Is32BitKey ? "-WoW64]: " : "]: ")  + value;
            else
                value = "[" + regMod.RegOperation + (regMod.Is32BitKey ? "-WoW64]" : "]");

            return value;
        }

        /// <summary>
        /// Removes parent when it has no children and repeats on its own parent, stopping at the
        /// first node that still has children. A removed top-level node is also dropped from
        /// RegistryChanges.
        /// </summary>
        public void RemoveEmptyKeys(TreeNode parent)
        {
            if (parent == null) return;

            if (parent.Nodes.Count == 0)
            {
                TreeNode grandpa = parent.Parent;

                if (grandpa == null)
                    RegistryChanges.Remove(parent);

                parent.Remove();

                RemoveEmptyKeys(grandpa);
            }
        }

        /// <summary>
        /// Writes the changes of the tree depth-first, in tree order; subkey nodes themselves are
        /// never written, because each change carries its own SubKey. On a first save, the file
        /// path of a Binary value is made relative to ProjectDir in the same way as file items are.
        /// </summary>
        public void SaveRegistryChanges(Stream fs, TreeNodeCollection nodes, bool firstSave)
        {
            StringBuilder abs = null;

            foreach (TreeNode node in nodes)
            {
                // Only tags whose exact type is RegChange are written; subkey tags are null or
                // strings.
                if (node.Tag != null && node.Tag.GetType() == typeof(RegChange))
                {
                    RegChange reg = (RegChange)node.Tag;
                    if (firstSave && reg.RegValueKind == RegistryValueKind.Binary)
                    {
                        string filename = reg.ValueData as string;

                        if (abs == null && filename != null) 
                            abs = new StringBuilder(MAX_PATH);

                        if (filename != null && PathRelativePathTo(abs, ParentProject.ProjectDir,
                            FILE_ATTRIBUTE_DIRECTORY, filename , FILE_ATTRIBUTE_FILE))
                        {
                            //remove '.\\' characters (because obteNix is not that smart)
                            abs.Replace(@".\", "", 0, 2);
                            reg.ValueData = abs.ToString();
                        }
                    }

                    reg.WriteToStream(fs, false);
                }

                // Children are written after their parent's own change, in sibling order.
                if (node.Nodes.Count != 0)
                    SaveRegistryChanges(fs, node.Nodes, firstSave);
            }
        }
    }
}
