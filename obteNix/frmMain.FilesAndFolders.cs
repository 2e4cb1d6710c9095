/*
 * Drives the Files and Folders tab of the main form. It imports folders from disk into the file
 * tree, removes and renames entries, creates shortcut entries, and edits per-file settings through
 * side panels. Each tree node carries its FileFolderInfo in Tag, and the handlers read and write
 * that object directly. Edits are recorded through CurrentProject.AddUndo or FileInfoUndoRedo,
 * mostly before the Tag changes, so the prior state is kept. FillFFInfo fills the controls while
 * fillingFileInfo is set, and the handlers check that flag or treeFilesSelectionChanging so the
 * fill is not written back. ResizeExtendedFileInfo, ResizeShortcutInfoPanel and ResizeTreeFiles
 * then move controls to fit whichever panels are visible.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using wyUpdate.Common;

namespace obteNix
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Lets the user pick a folder on disk and imports it, with everything beneath it, into the
        /// selected tree folder. All undo entries from the import are collected first and pushed as
        /// one step.
        /// </summary>
        void btnAddFolder_Click(object sender, EventArgs e)
        {
            var folderDlg = new VistaApi.FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = false;
            folderDlg.Description = "Select a folder to add to the current project:";

            try
            {
                // An unsaved project has an empty Filename, so the dialog then opens at its own
                // default location instead of next to the project file.
                if (!String.IsNullOrEmpty(CurrentProject.Filename))
                    folderDlg.SelectedPath = Path.GetDirectoryName(CurrentProject.Filename);

                if (folderDlg.ShowDialog() != DialogResult.OK)
                    return;

                TreeNode folderNode;
                // A file node cannot hold children, so when a file is selected the folder goes
                // into that file's parent folder.
                if (((FileFolderInfo)treeFiles.SelectedNode.Tag).Type != FileFolderType.File)
                    folderNode = treeFiles.SelectedNode;
                else
                    folderNode = treeFiles.SelectedNode.Parent;

                List<UndoRedoInfo> urInfos = new List<UndoRedoInfo>();

                // The recursive overload fills urInfos with one entry per top-level node it
                // creates, as controlled by its AddSubUndoInfos flag.
                AddFolders(folderNode, folderDlg.SelectedPath, urInfos);

                // Wrapping the list means a single undo reverts the whole import, however many
                // nodes it added.
                CurrentProject.AddUndo(MultiFileUndoRedo(urInfos));
            }
            finally
            {
                // The finally block disposes the dialog even when the early return on Cancel
                // leaves the try block.
                if (folderDlg != null)
                    folderDlg.Dispose();
            }
        }

        /// <summary>
        /// Convenience entry for a single directory: sub-undo recording is on, and both replace
        /// results start as NoneSelected, so the user is asked about the first conflict.
        /// </summary>
        public ReplaceResult AddFolders(TreeNode AddToNode, string dir, List<UndoRedoInfo> urInfos)
        {
            return AddFolders(AddToNode, new List<string>(new [] {dir}), urInfos, true, ReplaceResult.NoneSelected, ReplaceResult.NoneSelected);
        }

        /// <summary>
        /// Recursive core of the import. For each directory it either reuses a same-named existing
        /// folder (when the user answers Yes) or creates a new folder node. It then adds that
        /// directory's files through AddFiles and its subdirectories through a recursive call.
        /// replaceFilesResult and replaceDirResult carry any "do for all" answer down into children
        /// and back up to the caller.
        /// </summary>
        public ReplaceResult AddFolders(TreeNode AddToNode, List<string> dirs, List<UndoRedoInfo> urInfos, bool AddSubUndoInfos, ReplaceResult replaceFilesResult, ReplaceResult replaceDirResult)
        {
            List<TreeNode> conflicts = new List<TreeNode>();
            // The loop below consumes replaceIndex and conflicts from the front in step. Both
            // lists must therefore hold the colliding entries of dirs in ascending index order,
            // paired one to one.
            List<int> replaceIndex = NumberOfConflicts(AddToNode, FileFolderType.Folder, dirs, conflicts);

            ReplaceDialog replaceDlg = new ReplaceDialog(ReplaceType.FilesAndFolders);

            // Any incoming answer other than NoneSelected is a choice already made higher up, so
            // the dialog is marked to apply it instead of asking again.
            if (replaceDirResult != ReplaceResult.NoneSelected)
                replaceDlg.DoForNextConflicts = true;

            for (int i = 0; i < dirs.Count; i++)
            {
                // wipe the state
                bool addSubUndoInfos = AddSubUndoInfos; 
                TreeNode newFolderNode = null;
                // Only the immediate files and subdirectories are read here; deeper levels are
                // reached through the recursive call further down.
                var dirInfo = new DirectoryInfo(dirs[i]);

                // information
                FileInfo[] allFileInfos = dirInfo.GetFiles();
                DirectoryInfo[] allDirInfos = dirInfo.GetDirectories();



                // if there was a file/folder replacement
                if(replaceIndex.Count > 0 && replaceIndex[0] == i)
                {
                    // With SkipAll in force the conflicting folder is neither asked about nor
                    // merged, so newFolderNode stays null and the directory is skipped.
                    if (replaceDirResult != ReplaceResult.SkipAll)
                    {
                        // The dialog is shown only when no remembered answer applies, so a "do for
                        // next" choice suppresses every later prompt.
                        if (!replaceDlg.DoForNextConflicts)
                        {
                            // The prompt names the first remaining conflict and says how many
                            // conflicts are left in this batch.
                            replaceDlg.ConflictName = conflicts[0].Text;      
                            replaceDlg.NumberOfConflicts = replaceIndex.Count;
                            replaceDirResult = replaceDlg.ShowDialog(this);
                        }


                        // Yes merges into the existing folder node: this directory's files and
                        // subfolders are added into it rather than into a new sibling.
                        if (replaceDirResult == ReplaceResult.Yes)
                        {
                            // replace the folder
                            newFolderNode = conflicts[0];
                        }
                        else if (replaceDirResult == ReplaceResult.No || replaceDirResult == ReplaceResult.Cancel)
                        {
                            // No or Cancel with "do for next" ticked is turned into SkipAll, so
                            // every later conflict at this level is skipped silently.
                            if (replaceDlg.DoForNextConflicts)
                                replaceDirResult = ReplaceResult.SkipAll;
                        }
                    }

                    // whether or not the folder was replaced
                    // handle the rest of the recursion in this method
                    replaceIndex.RemoveAt(0);
                    // Removing the front pair keeps replaceIndex[0] and conflicts[0] pointing at
                    // the next colliding directory.
                    conflicts.RemoveAt(0);

                    // if we're skipping, go onto the next folder (because we're recursive!)
                    if (newFolderNode == null)
                        continue;

                    // no need to add the undo, since the replace did that already
                }
                else // add a brand new folder
                {
                    // add this folder node to the current node
                    newFolderNode = CurrentRevision.AddFileObjectInfo(AddToNode, new FileFolderInfo(dirInfo.Name, FileFolderType.Folder), true);

                    // add the undo 
                    if (AddSubUndoInfos)
                        urInfos.Add(AddRemoveFileUndoRedo(newFolderNode, true));

                    addSubUndoInfos = false; // don't add the undo for sub-files/folders, we've already added in this loop's undo info for that
                }



                // The for Loop for files

                List<string> filePaths = new List<string>(allFileInfos.Length);
                // Full paths are passed on so that AddFiles can read each file from disk.
                foreach (FileInfo info in allFileInfos)
                    filePaths.Add(info.FullName);

                // The returned file answer is threaded into later iterations and recursive calls,
                // so a file-level "do for all" choice holds for the rest of the import.
                if (filePaths.Count > 0)
                    replaceFilesResult = AddFiles(newFolderNode, filePaths, urInfos, addSubUndoInfos, replaceFilesResult);

                // The for Loop for folders

                List<string> folderPaths = new List<string>(allDirInfos.Length);
                foreach (DirectoryInfo info in allDirInfos)
                    folderPaths.Add(info.FullName);

                // If the dialog's last answer was SkipAll, this directory's subfolders are not
                // imported at all.
                if (folderPaths.Count > 0 && replaceDlg.DialogResult != ReplaceResult.SkipAll)
                {
                    // A child call gets the remembered answer only when "do for next" is active;
                    // otherwise it receives NoneSelected and asks about its own conflicts.
                    ReplaceResult tempResult = ReplaceResult.NoneSelected;

                    if (replaceDlg.DoForNextConflicts)
                        tempResult = replaceDirResult;

                    // The child's return value becomes this level's answer, so a "do for all"
                    // choice made deep in the tree reaches the remaining siblings here.
                    replaceDirResult = AddFolders(newFolderNode, folderPaths, urInfos, addSubUndoInfos, replaceFilesResult, tempResult);

                    // A non-NoneSelected return means the child established an "apply to all"
                    // answer, so this level stops prompting as well.
                    if (replaceDirResult != ReplaceResult.NoneSelected)
                      replaceDlg.DoForNextConflicts = true;
                }
            }

            
            // The answer is reported upward only when it is meant to persist; a one-off Yes or No
            // returns NoneSelected, so the caller keeps asking.
            if (replaceDlg.DoForNextConflicts || replaceDirResult == ReplaceResult.SkipAll)
                return replaceDirResult;

            return ReplaceResult.NoneSelected;
        }

        /// <summary>
        /// Predefined folders are the fixed destinations and cannot be removed. The undo entry is
        /// built before Remove because it stores node.Parent, which is null once the node is
        /// detached.
        /// </summary>
        void btnRemoveFileFolder_Click(object sender, EventArgs e)
        {
            if (treeFiles.SelectedNode == null || ((FileFolderInfo) treeFiles.SelectedNode.Tag).Type == FileFolderType.PredefinedFolder)
                return;

            CurrentProject.AddUndo(AddRemoveFileUndoRedo(treeFiles.SelectedNode, false));

            treeFiles.SelectedNode.Remove();
        }


        /// <summary>
        /// Gets a name replacement for the file/folder if a file/folder with the same name exists in that same folder
        /// </summary>
        /// <param name="parentNode">The parent node</param>
        /// <param name="fileFolderInfo">The file/folder to match</param>
        /// <param name="excludeIndex">An exclude index since we may be renaming</param>
        /// <returns>A non-conflicting name for the file/folder</returns>
        static string GetReplacementName(TreeNode parentNode, FileFolderInfo fileFolderInfo, int excludeIndex = -1)
        {
            string replacementName = fileFolderInfo.Name;

            // The counter starts at 2, so the first duplicate of "Data" becomes "Data (2)".
            int replaceCounter = 2;
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                // Skipping excludeIndex lets a node being renamed keep its own current name
                // without colliding with itself.
                if (i == excludeIndex)
                    continue;

                // check for filename and `fileFolderInfo.Type` for the correct comparison type
                if (FileFolderInfo.Compare((FileFolderInfo)parentNode.Nodes[i].Tag, fileFolderInfo.Type, replacementName) == 0) // filename match case insensitive
                {
                    // The suffix goes before the last dot: "setup.exe" becomes "setup (2).exe",
                    // and a name without a dot such as "Data" becomes "Data (2)". Each candidate
                    // is rebuilt from the original name, so suffixes never stack into "(2) (3)".
                    if (fileFolderInfo.Name.LastIndexOf(".") == -1)
                        replacementName = fileFolderInfo.Name.Insert(fileFolderInfo.Name.Length, " (" + replaceCounter + ")"); // no file extensions (e.g. folders)
                    else
                        replacementName = fileFolderInfo.Name.Insert(fileFolderInfo.Name.LastIndexOf("."), " (" + replaceCounter + ")");

                    replaceCounter++;

                    // just in case an older number was selected
                    // e.g. there is "Old Folder (4)" in the tree
                    // and "Old Folder (3)" and "Old Folder" are
                    // being inserted simultaniously, start at the 
                    // top again to ensure our new name doesn't match
                    i = -1;
                }
            }

            return replacementName;
        }

        /// <summary>
        /// Renames a node after cleaning the typed name, offering a numbered name when a sibling
        /// already uses it.
        /// </summary>
        void RenameFileFolder(string newName, TreeNode tn)
        {
            if (newName == null)
                return;

            // Strips leading whitespace and trailing whitespace or dots: " report.txt. " becomes
            // "report.txt".
            newName = Regex.Replace(newName, @"^[\s]+|[\s.]+$", "");

            // A name that was only spaces or dots is empty after trimming, and the rename is
            // ignored.
            if (newName == String.Empty)
                return;

            /* Get ready to movefile in the treeview */

            // First create a temporary FileFolderInfo with the new Name
            FileFolderInfo tempFileFolder = new FileFolderInfo(newName, ((FileFolderInfo) tn.Tag).Type);

            // Get the string for the type of change
            string typeOfChange = tempFileFolder.Type == FileFolderType.File ? "File" : "Folder";

            // Passing tn.Index excludes the node itself, so only the other children of the same
            // parent count as conflicts.
            string updatedName = GetReplacementName(tn.Parent, tempFileFolder, tn.Index);
            // A different result means GetReplacementName found a clash and added a suffix. The
            // user must accept the suffixed name or the rename is abandoned.
            if (string.Compare(updatedName, tempFileFolder.Name) != 0)
            {
                // Something named newTN already exists 
                // It's also important to only check tn.Parent's nodes

                var result = MessageBox.Show("The " + typeOfChange.ToLower() + " \"" + tempFileFolder.Name +
                "\" already exists. Do you want to rename \"" + tn.Text + "\" to \"" + updatedName + "\" instead?",
                "Rename " + typeOfChange, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // did they want to use the replacement name?
                if (result != DialogResult.Yes)
                    return;
            }

            // The parent is saved first because tn.Parent becomes null after Remove.
            TreeNode oldParent = tn.Parent;

            tn.Remove();

            // The clone keeps the name as it was before the next statement overwrites Tag.Name, so
            // undo can restore it.
            CurrentProject.AddUndo(EditFileUndoRedo(tn, ((FileFolderInfo)tn.Tag).Clone() as FileFolderInfo, true));

            /* Keep the name they typed */
            ((FileFolderInfo) tn.Tag).Name = tn.Text = txtFandF_Filename.Text = updatedName;

            // The node goes back under the same parent it came from and is selected again.
            oldParent.Nodes.Add(tn);
            treeFiles.SelectedNode = tn;
        }

        /// <summary>
        /// Switches the tree into label-edit mode and opens an in-place editor on the selected
        /// node.
        /// </summary>
        void renameMenuItem_Click(object sender, EventArgs e)
        {
            treeFiles.LabelEdit = true;
            treeFiles.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Adds a .lnk entry that points at the selected node, or at the first root folder when
        /// nothing is selected. The entry is named so it cannot clash, recorded for undo, then
        /// opened for in-place renaming.
        /// </summary>
        void mnuCreateShortcut_Click(object sender, EventArgs e)
        {
            TreeNode tn;
            // With nothing selected, the shortcut is made to the first root folder.
            TreeNode target = treeFiles.SelectedNode ?? treeFiles.Nodes[0];

            // The shortcut takes the target's name without its extension: "app.exe" gives
            // "app.lnk".
            FileFolderInfo shortcutInfo = new FileFolderInfo(Path.GetFileNameWithoutExtension(target.Text) + ".lnk", FileFolderType.File);
            shortcutInfo.ShortcutInfo = GetShortcut(target);

            if(treeFiles.SelectedNode != null)
            {
                if (((FileFolderInfo)treeFiles.SelectedNode.Tag).Type == FileFolderType.File)
                    tn = treeFiles.SelectedNode.Parent;
                else
                    tn = treeFiles.SelectedNode;
            }else
                tn = treeFiles.Nodes[0];

            // make sure it's not interfering with anything that exists already
            shortcutInfo.Name = GetReplacementName(tn, shortcutInfo);

            // The node exists only after this call, so the Add undo entry is built afterwards,
            // when node.Parent is set.
            TreeNode shortcutNode = CurrentRevision.AddFileObjectInfo(tn, shortcutInfo, true);
            
            CurrentProject.AddUndo(AddRemoveFileUndoRedo(shortcutNode, true));

            treeFiles.SelectedNode = shortcutNode;

            // Focus must be on the tree for BeginEdit to show the label editor on the new node.
            treeFiles.Focus();
            treeFiles.LabelEdit = true;
            shortcutNode.BeginEdit();
        }

        /// <summary>
        /// Builds paths relative to %basedir% from the tree position of target. For "app.exe" in
        /// folder "bin" under the root, WorkingDirectory is "%basedir%\bin" and Path is
        /// "%basedir%\bin\app.exe". The root node's text is never included, so a root folder
        /// gives "%basedir%" for both.
        /// </summary>
        static ShortcutInfo GetShortcut(TreeNode target)
        {
            var shortcutInfo = new ShortcutInfo();
            var workingDir = new StringBuilder();

            // For a root node, nodeText stays empty and target remains the root, so the loop below
            // does not run.
            string nodeText = target.Parent == null ? "" : "\\" + target.Text;
            target = target.Parent ?? target;

            // The walk stops before reaching the root, prepending one "\name" per folder level
            // between the root and the target.
            while (target.Parent != null)
            {
                workingDir.Insert(0, "\\" + target.Text);
                target = target.Parent;
            }

            workingDir.Insert(0, "%basedir%");

            shortcutInfo.WorkingDirectory = workingDir.ToString();

            // Path is the working directory with the target's own name appended.
            workingDir.Append(nodeText);

            shortcutInfo.Path = workingDir.ToString();

            return shortcutInfo;
        }

        /// <summary>
        /// An undo entry is recorded only for user changes, not while the selection is changing or
        /// when the project refuses new undo entries.
        /// </summary>
        void chkExecuteFile_CheckedChanged(object sender, EventArgs e)
        {
            if(!treeFilesSelectionChanging && CurrentProject.CanAddToUndoRedo)
            {
                CurrentProject.AddUndo(EditFileUndoRedo(treeFiles.SelectedNode, ((FileFolderInfo)treeFiles.SelectedNode.Tag).Clone() as FileFolderInfo,true));
            }

            // The layout is rebuilt first from the checkbox state. ResizeTreeFiles then runs
            // because the extended panel's height has changed.
            ResizeExtendedFileInfo();
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).ExecuteFile = chkExecuteFile.Checked;

            ResizeTreeFiles();
        }

        void chkRegisterCOMDll_CheckedChanged(object sender, EventArgs e)
        {
            // Same undo guard as the execute checkbox; the Tag is then updated regardless of the
            // guard.
            if(!treeFilesSelectionChanging && CurrentProject.CanAddToUndoRedo)
            {
                CurrentProject.AddUndo(EditFileUndoRedo(treeFiles.SelectedNode, ((FileFolderInfo)treeFiles.SelectedNode.Tag).Clone() as FileFolderInfo,true));
            }

            ((FileFolderInfo)treeFiles.SelectedNode.Tag).RegisterCOM = chkRegisterCOMDll.Checked;
        }

        /// <summary>
        /// The combo index is cast straight to ProcessWindowStyle, so the list items must follow
        /// that enum's value order.
        /// </summary>
        void cmbExecuteStartStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            FileInfoUndoRedo(treeFiles.SelectedNode, cmbExecuteStartStyle, (int)((FileFolderInfo)treeFiles.SelectedNode.Tag).StartStyle);
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).StartStyle = (ProcessWindowStyle)cmbExecuteStartStyle.SelectedIndex;
        }

        void cmbElevation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same direct index-to-enum mapping as the start-style combo, here for ElevationType.
            FileInfoUndoRedo(treeFiles.SelectedNode, cmbElevation, (int)((FileFolderInfo)treeFiles.SelectedNode.Tag).ElevationType);
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).ElevationType = (ElevationType)cmbElevation.SelectedIndex;
        }

        /// <summary>
        /// Shows or hides the execution options to match the execute checkbox, moves them under the
        /// right anchor, and sizes the panel to fit.
        /// </summary>
        void ResizeExtendedFileInfo()
        {
            radioAfterUpdate.Visible = chkExecuteFile.Checked;
            radioBeforeUpdate.Visible = chkExecuteFile.Checked;
            chkWaitForExecution.Visible = chkExecuteFile.Checked;
            lblCommandLineSwitches.Visible = chkExecuteFile.Checked;
            txtCommandLineSwitches.Visible = chkExecuteFile.Checked;
            lblExecuteStartStyle.Visible = chkExecuteFile.Checked;
            cmbExecuteStartStyle.Visible = chkExecuteFile.Checked;
            lblElevation.Visible = chkExecuteFile.Checked;
            cmbElevation.Visible = chkExecuteFile.Checked;
            txtRollbackExceptions.Visible = chkExecuteFile.Checked;
            chkRollbackOnExecFailure.Visible = chkExecuteFile.Checked;

            // The before/after radios only apply to files in the temp folder, so both the label
            // text and the layout depend on this.
            bool inTempFolder = CurrentRevision.InTempFolder(treeFiles.SelectedNode);
            
            chkExecuteFile.Text = inTempFolder ? "Execute file..." : "Execute file after updating is complete.";

            if (chkExecuteFile.Checked)
            {
                int amtOfHeightToShift;

                if (inTempFolder)
                {
                    // This overrides the Visible values set above, so the radios follow the
                    // temp-folder test when execution is on.
                    radioBeforeUpdate.Visible = radioAfterUpdate.Visible = true;

                    // The shift is the target top minus the current top, so repeated calls do not
                    // drift. Example: radioAfterUpdate.Bottom 60 and chkWaitForExecution.Top 40
                    // give a shift of 23, placing the checkbox at 63.
                    amtOfHeightToShift = (radioAfterUpdate.Bottom + 3) - chkWaitForExecution.Top;
                }
                else
                {
                    radioBeforeUpdate.Visible = radioAfterUpdate.Visible = false;

                    amtOfHeightToShift = (chkExecuteFile.Bottom + 3) - chkWaitForExecution.Top;
                }

                // Every dependent control moves by the same amount, so the spacing between them is
                // kept.
                chkWaitForExecution.Top += amtOfHeightToShift;
                lblCommandLineSwitches.Top += amtOfHeightToShift;
                txtCommandLineSwitches.Top += amtOfHeightToShift;
                txtRollbackExceptions.Top += amtOfHeightToShift;
                chkRollbackOnExecFailure.Top += amtOfHeightToShift;
            }

            // Expanded, the panel ends 10 pixels below the switches box; collapsed, 10 pixels
            // below the execute checkbox.
            if (chkExecuteFile.Checked)
                panFileExtended.Height = txtCommandLineSwitches.Bottom + 10;
            else
                panFileExtended.Height = chkExecuteFile.Bottom + 10;
        }

        /// <summary>
        /// The More/Less button's text doubles as the expanded state: "Less" means the extra
        /// shortcut fields are showing.
        /// </summary>
        void ResizeShortcutInfoPanel()
        {
            lblShortcutWorkingDir.Visible = txtShortcutWorkingDir.Visible =
            lblShortcutWindowStyle.Visible = cmbShortcutWindowStyle.Visible =
            lblShortcutDescription.Visible = txtShortcutDescription.Visible = btnShortcutMoreLess.Text == "Less";

            // Expanded height leaves room below the description for the button plus margin;
            // collapsed shows only the button.
            if (btnShortcutMoreLess.Text == "Less")
                panShortcutInfo.Height = txtShortcutDescription.Bottom + btnShortcutMoreLess.Height + 20;
            else
                panShortcutInfo.Height = btnShortcutMoreLess.Height + 10;
        }

        void btnShortcutMoreLess_Click(object sender, EventArgs e)
        {
            btnShortcutMoreLess.Text = btnShortcutMoreLess.Text == "Less" ? "More" : "Less";
            ResizeShortcutInfoPanel();
        }

        /// <summary>
        /// Copies a node's FileFolderInfo into the side panel controls and chooses which panels are
        /// visible for a file, shortcut, folder or predefined folder.
        /// </summary>
        void FillFFInfo(TreeNode node, bool forceReload)
        {
            // Tag on the filename box records which object is on display, and the early return
            // below compares against it.
            FileFolderInfo fileFolderInfo = (FileFolderInfo) node.Tag;
            
            // it's safe to assume that the previous object (and build object executable) have the same properties
            if (!forceReload && fileFolderInfo == txtFandF_Filename.Tag && !fileFolderInfo.ExecuteFile)
                return;

            // While set, txtFandF_TextChanged does not write the path box back into the object
            // being loaded.
            fillingFileInfo = true;

            txtFandF_Filename.Tag = fileFolderInfo;

            switch (fileFolderInfo.Type)
            {
                case FileFolderType.File:
                    btnRemoveFileFolder.Enabled = true;

                    txtFandF_Filename.ReadOnly = false;

                    txtFandF_LocalPath.Enabled = true;
                    txtFandF_Filename.Text = fileFolderInfo.Name;

                    //if not a shortcut
                    if (fileFolderInfo.ShortcutInfo == null)
                    {
                        //local path
                        lblFandF_LocalPath.Text = "Path on disk:";
                        panShortcutInfo.Visible = false;
                        txtFandF_LocalPath.Text = fileFolderInfo.CompletePath;

                        //command line switches
                        txtCommandLineSwitches.Text = fileFolderInfo.CommandLineSwitch;

                        //return code exceptions
                        txtRollbackExceptions.Text = fileFolderInfo.ReturnCodeExceptions;
                        chkRollbackOnExecFailure.Checked = fileFolderInfo.RollbackOnNonZeroRet;

                        //execute radio buttons
                        chkExecuteFile.Checked = fileFolderInfo.ExecuteFile;
                        chkWaitForExecution.Checked = fileFolderInfo.WaitForExecution;
                        cmbExecuteStartStyle.SelectedIndex = (int)fileFolderInfo.StartStyle;

                        cmbElevation.SelectedIndex = (int)fileFolderInfo.ElevationType;

                        //dll/ocx registration
                        chkRegisterCOMDll.Checked = fileFolderInfo.RegisterCOM;

                        if (fileFolderInfo.ExecuteBefore)
                            radioBeforeUpdate.Checked = true;
                        else
                            radioAfterUpdate.Checked = true;

                        ResizeExtendedFileInfo();

                        //.exe, .bat, and .msi should all have the shellexecute options
                        string ext = fileFolderInfo.Name.Length >= 4 ? fileFolderInfo.Name.Substring(fileFolderInfo.Name.Length - 4, 4).ToLower() : null;
                        panFileExtended.Visible = ext != null && (ext == ".exe" || ext == ".bat" || ext == ".cmd" || ext == ".msi");

                        // Executable types get the execution panel, and only other files may show
                        // the COM registration panel.
                        if (panFileExtended.Visible)
                        {
                            //can't have both
                            panCOMReg.Visible = false;
                        }
                        else
                        {
                            //DLL and OCX OLE files need to be registered
                            panCOMReg.Visible = ext != null && (ext == ".dll" || ext == ".ocx");
                        }
                    }
                    else
                    {
                        //not showing any FileExtendedInfo
                        panFileExtended.Visible = false;
                        panCOMReg.Visible = false;


                        //local path
                        lblFandF_LocalPath.Text = "Shortcut path:";
                        txtFandF_LocalPath.Text = fileFolderInfo.ShortcutInfo.Path;


                        //shortcut info

                        txtShortcutWorkingDir.Text = fileFolderInfo.ShortcutInfo.WorkingDirectory;
                        // The window-style combo index is one less than the WindowStyle value, so
                        // index 0 corresponds to value 1. The handler further down applies the
                        // reverse offset.
                        cmbShortcutWindowStyle.SelectedIndex = (int) fileFolderInfo.ShortcutInfo.WindowStyle - 1;
                        txtShortcutDescription.Text = fileFolderInfo.ShortcutInfo.Description;

                        ResizeShortcutInfoPanel();

                        panShortcutInfo.Visible = true;
                    }

                    lblFandF_LocalPath.Visible = true;
                    txtFandF_LocalPath.Visible = true;
                    lblFandF_Filename.Text = "File name:";

                    break;
                case FileFolderType.Folder:
                    btnRemoveFileFolder.Enabled = true;

                    txtFandF_Filename.Text = node.Text;
                    txtFandF_Filename.ReadOnly = false;
                    txtFandF_LocalPath.Enabled = false;
                    txtFandF_LocalPath.Text = "";

                    panShortcutInfo.Visible = false;
                    panFileExtended.Visible = false;
                    panCOMReg.Visible = false;
                    lblFandF_LocalPath.Visible = false;
                    txtFandF_LocalPath.Visible = false;
                    lblFandF_Filename.Text = "Folder name:";

                    break;
                default:
                    // Any other type, such as a predefined folder, cannot be removed or renamed
                    // here, so the name box is read-only.
                    btnRemoveFileFolder.Enabled = false;

                    txtFandF_Filename.Text = node.Text;
                    txtFandF_Filename.ReadOnly = true;
                    txtFandF_LocalPath.Enabled = false;
                    txtFandF_LocalPath.Text = "";

                    panShortcutInfo.Visible = false;
                    panFileExtended.Visible = false;
                    panCOMReg.Visible = false;
                    lblFandF_LocalPath.Visible = false;
                    txtFandF_LocalPath.Visible = false;
                    lblFandF_Filename.Text = "Destination:";

                    break;
            }

            fillingFileInfo = false;

            // The panel visibility set above changes how much room the tree gets, so the layout is
            // recomputed last.
            ResizeTreeFiles();
        }

        /// <summary>
        /// Places the local-path box 8 pixels above its parent's bottom, less the height of the
        /// visible panel, checked in priority order. It moves the name and path fields and the
        /// remove button by that amount and grows or shrinks the tree to match. Example: parent
        /// height 500, path bottom 450 and no panel give a shift of 42.
        /// </summary>
        void ResizeTreeFiles()
        {
            int amtOfHeightToShift = txtFandF_LocalPath.Parent.Height - txtFandF_LocalPath.Bottom - 8;

            if (panFileExtended.Visible)
                amtOfHeightToShift -= panFileExtended.Height;
            else if (panShortcutInfo.Visible)
                amtOfHeightToShift -= panShortcutInfo.Height;
            else if (panCOMReg.Visible)
                amtOfHeightToShift -= panCOMReg.Height;

            lblFandF_Filename.Top += amtOfHeightToShift;
            txtFandF_Filename.Top += amtOfHeightToShift;

            lblFandF_LocalPath.Top += amtOfHeightToShift;
            txtFandF_LocalPath.Top += amtOfHeightToShift;

            treeFiles.Height += amtOfHeightToShift;

            btnRemoveFileFolder.Top += amtOfHeightToShift;

            // After resizing, the selection is scrolled back into view so a shrinking tree does
            // not hide it.
            if (treeFiles.SelectedNode != null)
                treeFiles.SelectedNode.EnsureVisible();
        }

        void radioBeforeUpdate_CheckedChanged(object sender, EventArgs e)
        {
            // Both the undo entry and the Tag write sit inside the guard, so ExecuteBefore changes
            // only for user edits made outside a selection change.
            if(!treeFilesSelectionChanging && CurrentProject.CanAddToUndoRedo)
            {
                CurrentProject.AddUndo(EditFileUndoRedo(treeFiles.SelectedNode, ((FileFolderInfo)treeFiles.SelectedNode.Tag).Clone() as FileFolderInfo,true));
                ((FileFolderInfo)treeFiles.SelectedNode.Tag).ExecuteBefore = radioBeforeUpdate.Checked;
            }
        }

        void chkWaitForExecution_CheckedChanged(object sender, EventArgs e)
        {
            // As with the radio button, WaitForExecution is written only inside the undo guard;
            // the enabling below always follows the checkbox.
            if(!treeFilesSelectionChanging && CurrentProject.CanAddToUndoRedo)
            {
                CurrentProject.AddUndo(EditFileUndoRedo(treeFiles.SelectedNode, ((FileFolderInfo)treeFiles.SelectedNode.Tag).Clone() as FileFolderInfo,true));
                ((FileFolderInfo)treeFiles.SelectedNode.Tag).WaitForExecution = chkWaitForExecution.Checked;
            }


            //only enable the return code and abort on error checkboxes when wait for exec is checked
            txtRollbackExceptions.Enabled = chkWaitForExecution.Checked;
            chkRollbackOnExecFailure.Enabled = chkWaitForExecution.Checked;
        }

        void txtCommandLineSwitches_TextChanged(object sender, EventArgs e)
        {
            // The old switch text is passed along with the control so the undo entry can restore
            // it.
            FileInfoUndoRedo(treeFiles.SelectedNode, txtCommandLineSwitches, ((FileFolderInfo)treeFiles.SelectedNode.Tag).CommandLineSwitch);
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).CommandLineSwitch = txtCommandLineSwitches.Text;
        }

        void chkRollbackOnExecFailure_CheckedChanged(object sender, EventArgs e)
        {
            // RollbackOnNonZeroRet follows the same guarded pattern: no Tag write during a
            // selection change.
            if(!treeFilesSelectionChanging && CurrentProject.CanAddToUndoRedo)
            {
                CurrentProject.AddUndo(EditFileUndoRedo(treeFiles.SelectedNode, ((FileFolderInfo)treeFiles.SelectedNode.Tag).Clone() as FileFolderInfo,true));
                ((FileFolderInfo)treeFiles.SelectedNode.Tag).RollbackOnNonZeroRet = chkRollbackOnExecFailure.Checked;
            }
        }

        void txtRollbackExceptions_TextChanged(object sender, EventArgs e)
        {
            // Records the previous exception text, then stores the new text on every keystroke.
            FileInfoUndoRedo(treeFiles.SelectedNode, txtRollbackExceptions, ((FileFolderInfo)treeFiles.SelectedNode.Tag).ReturnCodeExceptions);
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).ReturnCodeExceptions = txtRollbackExceptions.Text;
        }

        /// <summary>
        /// Enter commits a rename only when the text differs from the node's current label.
        /// </summary>
        void txtFandF_Filename_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && txtFandF_Filename.Text != treeFiles.SelectedNode.Text)
                RenameFileFolder(txtFandF_Filename.Text, treeFiles.SelectedNode);
        }

        void txtFandF_Filename_Leave(object sender, EventArgs e)
        {
            // Leaving the box commits through the same path as Enter, using a synthetic Return
            // key.
            txtFandF_Filename_KeyDown(sender, new KeyEventArgs(Keys.Return));

            // If the rename was declined or not possible, the box reverts to the node's actual
            // name.
            if (treeFiles.SelectedNode != null && txtFandF_Filename.Text != treeFiles.SelectedNode.Text)
                txtFandF_Filename.Text = treeFiles.SelectedNode.Text;
        }

        void txtFandF_TextChanged(object sender, EventArgs e)
        {
            // The path box edits CompletePath for normal files and ShortcutInfo.Path for
            // shortcuts, so the matching old value is recorded for undo.
            FileFolderInfo info = (FileFolderInfo)treeFiles.SelectedNode.Tag;

            FileInfoUndoRedo(treeFiles.SelectedNode, txtFandF_LocalPath, info.ShortcutInfo == null ? info.CompletePath : info.ShortcutInfo.Path);

            // During FillFFInfo the text is being loaded from the object, so it is not written
            // back.
            if (!fillingFileInfo)
            {
                if (info.ShortcutInfo == null)
                {
                    info.CompletePath = txtFandF_LocalPath.Text;
                    // Without a saved project file there is no base directory, so the typed path
                    // is used as is; otherwise it is resolved against the project.
                    string fullPath = CurrentProject.Filename == null ? info.CompletePath : CurrentProject.GetAbsolutePath(info.CompletePath);

                    // The icon is refreshed from the system image list for the resolved path, and
                    // the label turns red when that file does not exist.
                    treeFiles.SelectedNode.ImageIndex = treeFiles.SelectedNode.SelectedImageIndex = Project.SystemImageList.IconIndex(fullPath);
                    treeFiles.SelectedNode.ForeColor = System.IO.File.Exists(fullPath) ? SystemColors.WindowText : Color.Red;
                }
                else
                {
                    info.ShortcutInfo.Path = txtFandF_LocalPath.Text;
                }
            }
        }

        void txtShortcutWorkingDir_TextChanged(object sender, EventArgs e)
        {
            // These shortcut handlers assume the selected node is a shortcut, since ShortcutInfo
            // is dereferenced directly.
            FileInfoUndoRedo(treeFiles.SelectedNode, txtShortcutWorkingDir, ((FileFolderInfo)treeFiles.SelectedNode.Tag).ShortcutInfo.WorkingDirectory);
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).ShortcutInfo.WorkingDirectory = txtShortcutWorkingDir.Text;
        }

        void txtShortcutDescription_TextChanged(object sender, EventArgs e)
        {
            FileInfoUndoRedo(treeFiles.SelectedNode, txtShortcutDescription, ((FileFolderInfo)treeFiles.SelectedNode.Tag).ShortcutInfo.Description);
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).ShortcutInfo.Description = txtShortcutDescription.Text;
        }

        void cmbShortcutWindowStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Undo stores the old value as a combo index (value minus 1), and the new value adds 1
            // back. Index 2, for example, is stored as WindowStyle value 3.
            FileInfoUndoRedo(treeFiles.SelectedNode, cmbShortcutWindowStyle, (int)((FileFolderInfo)treeFiles.SelectedNode.Tag).ShortcutInfo.WindowStyle - 1);
            ((FileFolderInfo)treeFiles.SelectedNode.Tag).ShortcutInfo.WindowStyle = (WindowStyle)cmbShortcutWindowStyle.SelectedIndex + 1;
        }

        /// <summary>
        /// Builds a Move entry holding the toolbox position, the revision, the tree, the node and
        /// its current parent. IsLastMod is added only when isLastModOnNode is true.
        /// </summary>
        UndoRedoInfo MoveFileUndoRedo(TreeNode movingNode, bool isLastModOnNode)
        {
            var urInfo = new UndoRedoInfo(designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex, CurrentRevision, treeFiles, movingNode, movingNode.Parent);

            urInfo.TypeOfChange = NodeTypeOfChange.Move | (isLastModOnNode ? NodeTypeOfChange.IsLastMod: 0);

            return urInfo;
        }

        /// <summary>
        /// Builds an InfoChange entry carrying prevState, the caller's clone of the node's data
        /// taken before the edit.
        /// </summary>
        UndoRedoInfo EditFileUndoRedo(TreeNode node, FileFolderInfo prevState, bool isLastModOnNode)
        {
            var urInfo = new UndoRedoInfo(designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex, CurrentRevision, treeFiles, node, prevState);

            urInfo.TypeOfChange = NodeTypeOfChange.InfoChange | (isLastModOnNode ? NodeTypeOfChange.IsLastMod : 0);
            
            return urInfo;
        }

        /// <summary>
        /// Builds an Add or Remove entry. The parent is captured now, so it must be called while
        /// the node is still attached.
        /// </summary>
        UndoRedoInfo AddRemoveFileUndoRedo(TreeNode node, bool add)
        {
            var urInfo = new UndoRedoInfo(designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex, CurrentRevision, treeFiles, node, node.Parent);

            urInfo.TypeOfChange = add ? NodeTypeOfChange.Add : NodeTypeOfChange.Remove;

            return urInfo;
        }

        /// <summary>
        /// Bundles the collected child entries into one UndoRedoInfo, passing the list where the
        /// other builders pass a node.
        /// </summary>
        UndoRedoInfo MultiFileUndoRedo(List<UndoRedoInfo> urInfos)
        {
            var urInfo = new UndoRedoInfo(designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex, CurrentRevision, treeFiles, urInfos, null);

            urInfo.TypeOfChange = NodeTypeOfChange.Rename;

            return urInfo;
        }
    }
}
