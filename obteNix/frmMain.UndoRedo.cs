using System;
using System.Windows.Forms;

namespace obteNix
{
    public partial class frmMain : Form
    {
        void removeSiteMenu_Click(object sender, EventArgs e)
        {
            // The menu's Tag holds the SiteType it was opened for; any other value does nothing.
            switch ((SiteType)(mnuSites.Tag))
            {
                case (SiteType.Sites):
                    // The server site's remove button is passed as sender in place of the menu
                    // item.
                    btnRemoveSite_Click(btnRemoveServerSite, e);
                    break;
                case (SiteType.Upload):
                    btnRemoveUploadSite_Click(sender, e);
                    break;
            }
        }

        void mnuUndo_Click(object sender, EventArgs e)
        {
            if (CurrentProject.CanUndo)
            {
                // Peek, not Pop: the entry stays on the stack until ExecuteUndo consumes it, so
                // its group, subsection and revision can be shown first and the user sees the
                // controls the undo changes.
                UndoRedoInfo curUndoRedoInfo = ((UndoRedoInfo)CurrentProject.UndoStack.Peek());
                
                //doing this now because many undos or redos can occur at a time
                //like when the executable is chosen many parts in the designer will change

                //change to the group or subsection that will be changed with the next undo/redo
                if (curUndoRedoInfo.subsection == -1)
                {
                    //if were at main don't back out
                    if (designerToolbox.SelectedGroupIndex != 1)
                        designerToolbox.Select(curUndoRedoInfo.group, 0);
                }
                else
                    designerToolbox.Select(curUndoRedoInfo.group, curUndoRedoInfo.subsection);

                //if this revision specific then change to that revision's tab
                if (curUndoRedoInfo.RevisionOn != null)
                    RevisionsTabStrip.Select(curUndoRedoInfo.RevisionOn.RevisionIndex);

                // An unfinished registry rename or value edit is ended before the undo changes the
                // registry tree, but only when the entry being undone belongs to that tree.
                if (CurrentRevision.IsEditingRegistry && curUndoRedoInfo.ReferenceControl == treeRegistry)
                    EndRegEdit();

                // This must come after the navigation above, since the undone change is applied to
                // whatever the designer is now showing.
                CurrentProject.ExecuteUndo();
                
                if (curUndoRedoInfo.ReferenceControl == treeFiles)
                {
                    // The file details are refreshed from the node now selected, and a rename
                    // needs its name field refreshed too. The selection-changing flag is then
                    // cleared.
                    FillFFInfo(treeFiles.SelectedNode, (NodeTypeOfChange)curUndoRedoInfo.TypeOfChange == NodeTypeOfChange.Rename);
                    treeFilesSelectionChanging = false;
                }
            }
        }

        void mnuRedo_Click(object sender, EventArgs e)
        {
            if (CurrentProject.CanRedo)
            {
                UndoRedoInfo tmpURInfo = ((UndoRedoInfo)CurrentProject.RedoStack.Peek());

                //doing this now because many undos or redos can occur at a time
                //like when the executable is chosen many parts in the designer will change

                //change to the group or subsection that will be changed with the next undo/redo
                if (tmpURInfo.subsection == -1)
                {
                    //if were at main don't back out
                    if (designerToolbox.SelectedGroupIndex != 1)
                        designerToolbox.Select(tmpURInfo.group, 0);
                }
                else
                    designerToolbox.Select(tmpURInfo.group, tmpURInfo.subsection);

                //if this revision specific then change to that revision's tab
                if (tmpURInfo.RevisionOn != null)
                    RevisionsTabStrip.Select(tmpURInfo.RevisionOn.RevisionIndex);

                if (CurrentRevision.IsEditingRegistry && tmpURInfo.ReferenceControl == treeRegistry)
                    EndRegEdit();

                CurrentProject.ExecuteRedo();
                
                if (tmpURInfo.ReferenceControl == treeFiles)
                {
                    FillFFInfo(treeFiles.SelectedNode, (NodeTypeOfChange)tmpURInfo.TypeOfChange == NodeTypeOfChange.Rename);
                    treeFilesSelectionChanging = false;
                }
            }
        }

        void CurrentProject_DirtyStatusChanged(object sender, EventArgs e)
        {
            // These events can fire when no project is open.
            if (CurrentProject != null)
                mnuSave.Enabled = saveToolbarButton.Enabled = CurrentProject.NeedsToBeSaved;
        }

        void CurrentProject_UndoRedoStatusChanged(object sender, EventArgs e)
        {
            if (CurrentProject != null)
            {
                mnuUndo.Enabled = CurrentProject.CanUndo;
                mnuRedo.Enabled = CurrentProject.CanRedo;
            }
        }

        /// <summary>
        /// Consecutive edits to the same textbox share one undo entry, so undo restores the whole
        /// term instead of one character. If the text returns to the value stored in that entry,
        /// the entry is dropped. For example, with "abc" stored, typing "abcd" then "abcde" adds
        /// nothing, and deleting back to "abc" removes the entry.
        /// </summary>
        void TextUndoRedo(TextBox textBox, string previousData, bool RevisionSpecific)
        {
            if (CurrentProject.CanAddToUndoRedo)
            {
                //check to see if this term was last changed on this control, so we can "undo" it totally, not just remove a character
                UndoRedoInfo curURInfo = (CurrentProject.CanUndo ? ((UndoRedoInfo)CurrentProject.UndoStack.Peek()) : null);

                //if dirty and there is already an undo
                if (CurrentProject.IsDirty && curURInfo != null &&
                      //and this is revision specific on the current revision (or it's not revision specific)
                      ((RevisionSpecific && curURInfo.RevisionOn == CurrentRevision) || !RevisionSpecific) &&
                      //and the last undo was made on this textbox
                      (curURInfo.ReferenceControl == textBox))
                {
                    //if the text is back to what it was before the last undo, remove that undo
                    if ((curURInfo.Data == null && textBox.Text == String.Empty) || textBox.Text.Equals((string)curURInfo.Data))
                        CurrentProject.RollbackLastUndo();
                }
                else
                    //add a new undo since this is the first time this textbox was changed
                    CurrentProject.AddUndo(new UndoRedoInfo(designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex,
                        RevisionSpecific ? CurrentRevision : null, textBox, previousData, textBox.SelectionStart));
            }
        }

        /// <summary>
        /// Works like TextUndoRedo for string or int values. With a null previousData nothing is
        /// ever rolled back, and an int entry holding null never matches.
        /// </summary>
        void ComboBoxUndoRedo(ComboBox comboBox, object previousData, object currentData)
        {
            if (CurrentProject.CanAddToUndoRedo)
            {
                UndoRedoInfo curURInfo = (CurrentProject.CanUndo ? ((UndoRedoInfo)CurrentProject.UndoStack.Peek()) : null);

                if (CurrentProject.IsDirty && CurrentProject.UndoStack.Count > 0 && curURInfo != null &&
                    curURInfo.ReferenceControl == comboBox)
                {
                    //if the comboBox was set to null (or "") then the type will match with null or string.Empty
                    if (previousData != null &&
                        ((previousData is string &&
                        ((curURInfo.Data == null && (string)currentData == string.Empty) || currentData.Equals(curURInfo.Data))) ||
                        (previousData is int &&
                        (curURInfo.Data != null && currentData.Equals((int)curURInfo.Data)))
                        ))
                    {
                        CurrentProject.RollbackLastUndo();
                    }
                }
                else
                    CurrentProject.AddUndo(new UndoRedoInfo(designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex,
                        null, comboBox, previousData, settings));
            }
        }

        void mnuProperties_Click(object sender, EventArgs e)
        {
            using (frmProperties frmProps = new frmProperties(CurrentProject))
                frmProps.ShowDialog();
        }

        void mnuDesignerOptions_Click(object sender, EventArgs e)
        {
            using (frmDesignerOptions frmDesignerOp = new frmDesignerOptions(settings))
                frmDesignerOp.ShowDialog();
            
            if (settings.ProxyType == ProxyType.CustomProxy)
                automaticUpdater.wyUpdateCommandline = "/proxy:\"http://" + settings.ProxyAddress + ":" + settings.ProxyPort + "\"";
            else
                automaticUpdater.wyUpdateCommandline = null;
        }

        void linkBuywyUpdate_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://vendor.example/builder/buy/");
        }

        void linkLearnwyUpdate_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example/builder/");
        }

        void progress_VisibleChanged(object sender, EventArgs e)
        {
            // The progress window appears in the taskbar only while it is visible.
            progress.ShowInTaskbar = progress.Visible;
        }

        void linkExecFiles_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example/builder/help/executing-files.php");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
