using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using wyUpdate.Common;
using wyDay.Controls;

namespace obteNix
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Adds files from disk under the selected folder, or under the parent of a selected file,
        /// and records them as one undo step.
        /// </summary>
        void btnAddFiles_Click(object sender, EventArgs e)
        {
            using (VistaApi.OpenFileDialog ofd = new VistaApi.OpenFileDialog())
            {
                ofd.Filter = "All Files|*.*";
                ofd.Multiselect = true;

                if (ofd.ShowDialog() != DialogResult.OK)
                    return;

                TreeNode folderNode;
                // A selected file cannot hold children, so the files go into the folder that
                // contains it.
                if (((FileFolderInfo)treeFiles.SelectedNode.Tag).Type != FileFolderType.File)
                    folderNode = treeFiles.SelectedNode;
                else
                    folderNode = treeFiles.SelectedNode.Parent;

                List<UndoRedoInfo> urInfos = new List<UndoRedoInfo>();

                AddFiles(folderNode, new List<string>(ofd.FileNames), urInfos, true, ReplaceResult.NoneSelected);

                // Every file may have been skipped, and then there is nothing to undo.
                if (urInfos.Count > 0)
                    CurrentProject.AddUndo(MultiFileUndoRedo(urInfos));
            }
        }

        /// <summary>
        /// Adds each file in files under AddToNode. A file whose name is already taken by a file
        /// there is replaced or skipped as the user answers; replacing removes the old node and
        /// adds a new one. With AddSubUndoInfos false no undo records are made (the undo of a
        /// newly added parent folder covers its contents). replaceResult is a remembered choice
        /// from the caller ("do for all"), NoneSelected if there is none. The return value is the
        /// choice the caller should reuse, or NoneSelected if the user asked for no "do for all".
        /// </summary>
        public ReplaceResult AddFiles(TreeNode AddToNode, List<string> files, List<UndoRedoInfo> urInfos, bool AddSubUndoInfos, ReplaceResult replaceResult)
        {
            List<TreeNode> conflicts = new List<TreeNode>();
            List<int> replaceIndex = NumberOfConflicts(AddToNode, FileFolderType.File, files, conflicts);

            using (ReplaceDialog replaceDlg = new ReplaceDialog(ReplaceType.FilesAndFolders))
            {
                // A choice already remembered by the caller suppresses the prompt for every
                // conflict here.
                if (replaceResult != ReplaceResult.NoneSelected)
                    replaceDlg.DoForNextConflicts = true;

                for (int i = 0; i < files.Count; i++)
                {
                    // replaceIndex is in ascending order, so the next conflict is always at [0].
                    if (replaceIndex.Count > 0 && replaceIndex[0] == i)
                    {
                        TreeNode conflictNode = conflicts[0];

                        if (replaceResult != ReplaceResult.SkipAll)
                        {
                            if (!replaceDlg.DoForNextConflicts)
                            {
                                replaceDlg.ConflictName = conflictNode.Text;
                                replaceDlg.NumberOfConflicts = replaceIndex.Count;
                                replaceResult = replaceDlg.ShowDialog(this);
                            }

                            // A No or Cancel with "do for all" ticked skips the later conflicts
                            // without asking.
                            if ((replaceResult == ReplaceResult.No || replaceResult == ReplaceResult.Cancel) && replaceDlg.DoForNextConflicts)
                                replaceResult = ReplaceResult.SkipAll;
                        }

                        replaceIndex.RemoveAt(0);
                        conflicts.RemoveAt(0);

                        // skipped: the existing file stays as it is
                        if (replaceResult != ReplaceResult.Yes)
                            continue;

                        // The undo is recorded before Remove because it reads the node's parent.
                        if (AddSubUndoInfos)
                            urInfos.Add(AddRemoveFileUndoRedo(conflictNode, false));

                        conflictNode.Remove();
                    }

                    FileFolderInfo fileInfo = new FileFolderInfo(Path.GetFileName(files[i]), FileFolderType.File)
                                                  {
                                                      CompletePath = files[i]
                                                  };

                    // A saved project keeps its file paths relative to the project folder (an
                    // unsaved one has them made relative when it is first saved).
                    if (CurrentProject.Filename != null)
                    {
                        StringBuilder buff = new StringBuilder(Revision.MAX_PATH);

                        if (Revision.PathRelativePathTo(buff, CurrentProject.ProjectDir, Revision.FILE_ATTRIBUTE_DIRECTORY, files[i], Revision.FILE_ATTRIBUTE_FILE))
                        {
                            // ".\bin\a.dll" becomes "bin\a.dll"
                            buff.Replace(".\\", "", 0, 2);
                            fileInfo.CompletePath = buff.ToString();
                        }
                    }

                    TreeNode newFileNode = CurrentRevision.AddFileObjectInfo(AddToNode, fileInfo, true);

                    if (AddSubUndoInfos)
                        urInfos.Add(AddRemoveFileUndoRedo(newFileNode, true));
                }

                // The remembered choice is returned only when it was meant to persist.
                if (replaceDlg.DoForNextConflicts || replaceResult == ReplaceResult.SkipAll)
                    return replaceResult;
            }

            return ReplaceResult.NoneSelected;
        }

        /// <summary>
        /// Finds which of the paths would take a name already used by an item of the same type
        /// directly under AddToNode (compared without regard to case). Returns the indices into
        /// paths in ascending order, and appends the clashing nodes to conflicts in the same order.
        /// A file's name is its file name, a folder's is its last directory name, as AddFiles and
        /// AddFolders name the new nodes.
        /// </summary>
        static List<int> NumberOfConflicts(TreeNode AddToNode, FileFolderType type, List<string> paths, List<TreeNode> conflicts)
        {
            List<int> conflictIndices = new List<int>();

            for (int i = 0; i < paths.Count; i++)
            {
                string name = type == FileFolderType.File ? Path.GetFileName(paths[i]) : new DirectoryInfo(paths[i]).Name;

                foreach (TreeNode node in AddToNode.Nodes)
                {
                    if (FileFolderInfo.Compare((FileFolderInfo)node.Tag, type, name) == 0)
                    {
                        conflictIndices.Add(i);
                        conflicts.Add(node);
                        break;
                    }
                }
            }

            return conflictIndices;
        }

        /// <summary>
        /// Makes a folder with a name not yet used in the selected folder (or in the parent of a
        /// selected file) and opens its label for renaming.
        /// </summary>
        void btnNewFolder_Click(object sender, EventArgs e)
        {
            TreeNode parentNode;

            if (((FileFolderInfo)treeFiles.SelectedNode.Tag).Type != FileFolderType.File)
                parentNode = treeFiles.SelectedNode;
            else
                parentNode = treeFiles.SelectedNode.Parent;

            FileFolderInfo folderInfo = new FileFolderInfo("New Folder", FileFolderType.Folder);

            // "New Folder", then "New Folder (2)", "New Folder (3)", ...
            folderInfo.Name = GetReplacementName(parentNode, folderInfo);

            TreeNode folderNode = CurrentRevision.AddFileObjectInfo(parentNode, folderInfo, true);

            CurrentProject.AddUndo(AddRemoveFileUndoRedo(folderNode, true));

            treeFiles.SelectedNode = folderNode;

            treeFiles.Focus();
            treeFiles.LabelEdit = true;
            folderNode.BeginEdit();
        }

        void treeFiles_MouseDown(object sender, MouseEventArgs e)
        {
            // Label editing is switched back on, as for the site list, so a click on the selected
            // node renames it.
            treeFiles.LabelEdit = true;
        }

        void treeFiles_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The predefined folders (the top-level nodes) have fixed names.
            if (((FileFolderInfo)e.Node.Tag).Type == FileFolderType.PredefinedFolder)
            {
                e.CancelEdit = true;
                return;
            }

            //set to label's value
            treeFiles.LabelEditText = e.Node.Text;
        }

        void treeFiles_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // RenameFileFolder sets the node's text itself (or keeps the old one if the name is
            // refused), so the edit box's text is never taken as it is.
            e.CancelEdit = true;

            // null: the edit was cancelled
            if (e.Label != null && e.Label != e.Node.Text)
                RenameFileFolder(e.Label, e.Node);
        }

        void treeFiles_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs mouseArgs = e as MouseEventArgs;

            // A double-clicked file is renamed; folders keep expanding and collapsing.
            if ((mouseArgs == null || mouseArgs.Button == MouseButtons.Left) &&
                treeFiles.SelectedNode != null && ((FileFolderInfo)treeFiles.SelectedNode.Tag).Type == FileFolderType.File)
                renameMenuItem_Click(sender, e);
        }

        void treeFiles_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // The file fields are about to be refilled for another node, so their change handlers
            // must not take the refill for an edit.
            treeFilesSelectionChanging = true;
        }

        void treeFiles_AfterSelect(object sender, TreeViewEventArgs e)
        {
            CurrentRevision.SelectedFilesFolder = e.Node;

            // During an undo, a redo or while the project is put into the fields, the caller fills
            // the fields when it is done and clears treeFilesSelectionChanging itself.
            if (!CurrentProject.CanAddToUndoRedo)
                return;

            FillFFInfo(e.Node, false);
            treeFilesSelectionChanging = false;
        }

        void treeFiles_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag blocks repeated KeyDown events while Delete is held, so one key press
            // removes one node; KeyUp clears it.
            if (!treeFilesKeyDownAlreadyCalled && e.KeyCode == Keys.Delete && btnRemoveFileFolder.Enabled)
            {
                btnRemoveFileFolder_Click(sender, e);
                treeFilesKeyDownAlreadyCalled = true;
            }
        }

        void treeFiles_KeyUp(object sender, KeyEventArgs e)
        {
            //used to cancel the second key down event
            treeFilesKeyDownAlreadyCalled = false;

            if (e.KeyCode == Keys.Apps && treeFiles.SelectedNode != null)
                ShowTreeFilesMenu(new Point(treeFiles.SelectedNode.Bounds.Left, treeFiles.SelectedNode.Bounds.Bottom));
        }

        void treeFiles_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            //making sure the right click was ON the label and not somewhere else
            TreeViewHitTestInfo hitInfo = treeFiles.HitTest(e.Location);
            if ((hitInfo.Location & TreeViewHitTestLocations.Label) == 0 &&
                (hitInfo.Location & TreeViewHitTestLocations.Image) == 0 &&
                (hitInfo.Location & TreeViewHitTestLocations.StateImage) == 0) return;

            treeFiles.SelectedNode = hitInfo.Node;

            ShowTreeFilesMenu(e.Location);
        }

        /// <summary>
        /// The predefined folders can't be deleted, renamed or have a shortcut made to them.
        /// </summary>
        void ShowTreeFilesMenu(Point loc)
        {
            bool isPredefined = ((FileFolderInfo)treeFiles.SelectedNode.Tag).Type == FileFolderType.PredefinedFolder;

            mnuRemoveFile.Enabled = !isPredefined;
            mnuRenameFile.Enabled = !isPredefined;
            mnuCreateShortcut.Enabled = !isPredefined;

            mnuTreeFiles.Show(treeFiles, loc);
        }

        void treeFiles_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The predefined folders stay where they are.
            if (e.Button == MouseButtons.Left && ((FileFolderInfo)((TreeNode)e.Item).Tag).Type != FileFolderType.PredefinedFolder)
                DoDragDrop(e.Item, DragDropEffects.Move);
        }

        void treeFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Files and folders dragged from outside the program (as opposed to a node of this tree).
            isDraggingFiles = e.Data.GetDataPresent(DataFormats.FileDrop);

            ShowFilesDropTarget(e);

            DropTargetHelper.DragEnter(treeFiles, e.Data, new Point(e.X, e.Y), e.Effect);
        }

        void treeFiles_DragOver(object sender, DragEventArgs e)
        {
            ShowFilesDropTarget(e);

            DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
        }

        /// <summary>
        /// Also wired to lstDownloadSites, whose drag shows an insertion mark.
        /// </summary>
        void treeFiles_DragLeave(object sender, EventArgs e)
        {
            ((VistaApi.TreeView)sender).SetInsertionMark(null, VistaApi.TreeView.InsertType.Before);

            HighlightDropTarget(null);
            isDraggingFiles = false;

            DropTargetHelper.DragLeave((Control)sender);
        }

        void treeFiles_DragDrop(object sender, DragEventArgs e)
        {
            DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

            TreeNode target = FilesDropTarget(e);
            bool droppedFiles = isDraggingFiles;

            HighlightDropTarget(null);
            isDraggingFiles = false;

            if (target == null)
                return;

            List<UndoRedoInfo> urInfos = new List<UndoRedoInfo>();

            if (droppedFiles)
            {
                List<string> files = new List<string>();
                List<string> dirs = new List<string>();

                foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    if (Directory.Exists(path))
                        dirs.Add(path);
                    else if (File.Exists(path))
                        files.Add(path);
                }

                // One "do for all" answer covers the rest of this drop.
                replaceFileResult = ReplaceResult.NoneSelected;
                replaceFolderResult = ReplaceResult.NoneSelected;

                if (files.Count > 0)
                    replaceFileResult = AddFiles(target, files, urInfos, true, replaceFileResult);

                if (dirs.Count > 0)
                    replaceFolderResult = AddFolders(target, dirs, urInfos, true, replaceFileResult, replaceFolderResult);

                if (urInfos.Count > 0)
                    CurrentProject.AddUndo(MultiFileUndoRedo(urInfos));
            }
            else
            {
                // move a node of this tree into the target folder
                TreeNode dragNode = (TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode).FullName);
                FileFolderInfo dragInfo = (FileFolderInfo)dragNode.Tag;

                List<TreeNode> conflicts = new List<TreeNode>();

                if (NumberOfConflicts(target, dragInfo.Type, new List<string>(new[] {dragInfo.Name}), conflicts).Count > 0)
                {
                    using (ReplaceDialog replaceDlg = new ReplaceDialog(ReplaceType.FilesAndFolders))
                    {
                        replaceDlg.ConflictName = conflicts[0].Text;
                        replaceDlg.NumberOfConflicts = 1;

                        // anything but Replace leaves both where they are
                        if (replaceDlg.ShowDialog(this) != ReplaceResult.Yes)
                            return;
                    }

                    // The item of the same name (with its contents, if a folder) gives way to the
                    // moved one. The undo is recorded before Remove because it reads the parent.
                    urInfos.Add(AddRemoveFileUndoRedo(conflicts[0], false));
                    conflicts[0].Remove();
                }

                // recorded before the move: the record keeps the node's old parent
                urInfos.Add(MoveFileUndoRedo(dragNode, true));

                dragNode.Remove();
                target.Nodes.Add(dragNode);

                treeFiles.SelectedNode = dragNode;

                CurrentProject.AddUndo(urInfos.Count == 1 ? urInfos[0] : MultiFileUndoRedo(urInfos));
            }
        }

        /// <summary>
        /// Sets the drop effect for the point under the cursor and highlights the folder a drop
        /// would go into.
        /// </summary>
        void ShowFilesDropTarget(DragEventArgs e)
        {
            TreeNode target = FilesDropTarget(e);

            if (target == null)
                e.Effect = DragDropEffects.None;
            else
                e.Effect = isDraggingFiles ? DragDropEffects.Copy : DragDropEffects.Move;

            HighlightDropTarget(target);
        }

        /// <summary>
        /// The folder a drop at the cursor goes into: the folder under the cursor, or the folder
        /// holding the file under it. Null if nothing can be dropped there: no node under the
        /// cursor, data that is neither files nor a node of this tree, or a node moved into the
        /// folder it is already in, onto itself or into its own subtree.
        /// </summary>
        TreeNode FilesDropTarget(DragEventArgs e)
        {
            TreeNode target = treeFiles.GetNodeAt(treeFiles.PointToClient(new Point(e.X, e.Y)));

            if (target == null)
                return null;

            if (((FileFolderInfo)target.Tag).Type == FileFolderType.File)
                target = target.Parent;

            if (isDraggingFiles)
                return target;

            if (!e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode).FullName, true))
                return null;

            TreeNode dragNode = (TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode).FullName);

            if (dragNode.TreeView != treeFiles || dragNode.Parent == target)
                return null;

            for (TreeNode tn = target; tn != null; tn = tn.Parent)
            {
                if (tn == dragNode)
                    return null;
            }

            return target;
        }

        /// <summary>
        /// Draws node as selected (null for none) and takes the highlight off the previous one.
        /// Only folders are highlighted, and folders keep the default colours, so clearing the
        /// colours restores them.
        /// </summary>
        void HighlightDropTarget(TreeNode node)
        {
            if (node == previousDragOver)
                return;

            if (previousDragOver != null)
            {
                previousDragOver.BackColor = Color.Empty;
                previousDragOver.ForeColor = Color.Empty;
            }

            if (node != null)
            {
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
            }

            previousDragOver = node;
        }
    }
}
