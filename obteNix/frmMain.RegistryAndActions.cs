/*
 * Handles the main form's editing of registry changes, update actions and upload sites, and
 * records undo entries for file-info edits. Registry input fields are turned into a RegChange by
 * FieldsToRegChange and filled back from one by FillRegFields, and the add, apply and selection
 * handlers pass those objects to CurrentRevision. Editing an existing change is bracketed by
 * BeginRegEdit and EndRegEdit, which save and then restore whatever the fields held before. The
 * Return-key handlers move focus from one field to the next and end by submitting through
 * AddApplyCurrentRegChange. Per-press flags stop a held key from repeating a delete or submit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using wyDay.Controls;
using wyUpdate.Common;

namespace obteNix
{
public partial class frmMain : Form
{
/// <summary>
/// Records an undo entry for an edit to a file-info control, and merges consecutive edits of the
/// same control and node into one entry. Typing "abc" to "abcd" adds one entry holding "abc".
/// Typing on to "abcde" adds nothing, because the top entry already holds the original value.
/// Deleting back to "abc" matches that entry, so it is rolled back and the project no longer shows
/// the edit.
/// </summary>
void FileInfoUndoRedo(TreeNode node, Control control, object previousData)
{
    // Nothing is recorded while undo is suspended or while the file-info fields are being filled
    // by code.
    if(!CurrentProject.CanAddToUndoRedo || fillingFileInfo)
        return;
    
    var undoToRestore = CurrentProject.CanUndo ? (UndoRedoInfo)CurrentProject.UndoStack.Peek() : null;
    
    // The top entry counts as the same edit only if the project is dirty and the entry refers to
    // this exact control and node. If it matches but the value still differs, no new entry is
    // added.
    if(CurrentProject.IsDirty && undoToRestore != null && undoToRestore.ReferenceControl == control && undoToRestore.OtherData == node)
    {
        if(control.GetType() != typeof(ComboBox))
        {
            // A null stored value matches an empty text box. Any other stored value is compared as
            // a string.
            if((undoToRestore.Data == null && control.Text == string.Empty) || control.Text.Equals((string)undoToRestore.Data))
            {
                CurrentProject.RollbackLastUndo();
                return;
            }
        }
        else if(((ComboBox) control).SelectedIndex.Equals((int)undoToRestore.Data))
        {
            CurrentProject.RollbackLastUndo();
            return;
        }
    }
    else
    {
        // The entry stores the toolbox group and item indices and the revision along with the
        // control, so undoing can bring back the view where the edit was made.
        CurrentProject.AddUndo(new UndoRedoInfo(designerToolbox.SelectedGroupIndex, designerToolbox.SelectedItemIndex, CurrentRevision, control, previousData, node) { TypeOfChange = NodeTypeOfChange.InfoChange});
    }
}
        /// <summary>
        /// Builds a new RegChange from the registry input controls. It does not touch the tree or
        /// the revision.
        /// </summary>
        RegChange FieldsToRegChange()
        {
            RegChange regChange = new RegChange
            {
                RegBasekey = (RegBasekeys)comboRegBaseKey.SelectedIndex,
                RegOperation = (RegOperations)comboRegAction.SelectedIndex,
                Is32BitKey = chkRegIs32Bit.Checked
            };

            // The value-type combo's item order must match these six cases. Any other index leaves
            // RegValueKind at the RegChange default.
            switch (comboRegValueType.SelectedIndex)
            {
                case 0:
                    regChange.RegValueKind = Microsoft.Win32.RegistryValueKind.String;
                    break;
                case 1:
                    regChange.RegValueKind = Microsoft.Win32.RegistryValueKind.ExpandString;
                    break;
                case 2:
                    regChange.RegValueKind = Microsoft.Win32.RegistryValueKind.MultiString;
                    break;
                case 3:
                    regChange.RegValueKind = Microsoft.Win32.RegistryValueKind.Binary;
                    break;
                case 4:
                    regChange.RegValueKind = Microsoft.Win32.RegistryValueKind.DWord;
                    break;
                case 5:
                    regChange.RegValueKind = Microsoft.Win32.RegistryValueKind.QWord;
                    break;
            }

            // A blank or all-whitespace subkey or value name is stored as null, not as an empty
            // string.
            regChange.SubKey = txtRegSubKey.Text.Trim();
            if (regChange.SubKey == string.Empty)
                regChange.SubKey = null;

            regChange.ValueName = txtRegValueName.Text.Trim();
            if (regChange.ValueName == string.Empty)
                regChange.ValueName = null;

            // Value data is read only for a CreateValue operation. DWord and QWord data are parsed
            // as numbers, and every other kind keeps the raw text.
            if(regChange.RegOperation == RegOperations.CreateValue)
            {
                if(regChange.RegValueKind == Microsoft.Win32.RegistryValueKind.DWord)
                    regChange.ValueData = txtRegValueData.GetInt32();
                else if(regChange.RegValueKind == Microsoft.Win32.RegistryValueKind.QWord)
                    regChange.ValueData = txtRegValueData.GetInt64();
                else
                    regChange.ValueData = txtRegValueData.Text;
            }

            return regChange;
        }

        /// <summary>
        /// Fills the registry input controls from a change, doing the reverse of
        /// FieldsToRegChange's mapping. A null change leaves every field as it is, which matters
        /// when EndRegEdit has no saved state to restore.
        /// </summary>
        void FillRegFields(RegChange regMod)
        {
            if(regMod == null)
                return;

            comboRegBaseKey.SelectedIndex = (int) regMod.RegBasekey;
            comboRegAction.SelectedIndex = (int)regMod.RegOperation;
            switch (regMod.RegValueKind)
            {
                case Microsoft.Win32.RegistryValueKind.String:
                    comboRegValueType.SelectedIndex = 0;
                    break;
                case Microsoft.Win32.RegistryValueKind.ExpandString:
                    comboRegValueType.SelectedIndex = 1;
                    break;
                case Microsoft.Win32.RegistryValueKind.MultiString:
                    comboRegValueType.SelectedIndex = 2;
                    break;
                case Microsoft.Win32.RegistryValueKind.Binary:
                    comboRegValueType.SelectedIndex = 3;
                    break;
                case Microsoft.Win32.RegistryValueKind.DWord:
                    comboRegValueType.SelectedIndex = 4;
                    break;
                case Microsoft.Win32.RegistryValueKind.QWord:
                    comboRegValueType.SelectedIndex = 5;
                    break;
            }
            txtRegSubKey.Text = regMod.SubKey;
            txtRegValueName.Text = regMod.ValueName;
            // Null value data is shown as an empty box, and numeric data is shown through
            // ToString.
            txtRegValueData.Text = regMod.ValueData == null ? "" : regMod.ValueData.ToString();
            chkRegIs32Bit.Checked = regMod.Is32BitKey;

            //automatically focus the last input, because it is more user friendly
            txtRegValueData.Focus();
        }

        /// <summary>
        /// Adds the fields as a new change, then clears the name and data but keeps the base key,
        /// subkey and action, so several values under one key can be entered in a row.
        /// </summary>
        void btnAddRegMod_Click(object sender, EventArgs e)
        {
            CurrentRevision.AddRegistryMod(FieldsToRegChange(), null, true);

            txtRegValueData.Text = txtRegValueName.Text = "";
            if(comboRegAction.SelectedIndex == 0 || comboRegAction.SelectedIndex == 1)//if we're on set value / delete value
                txtRegValueName.Focus();
            else
                txtRegSubKey.Focus();
        }

        void btnRemoveRegMod_Click(object sender, EventArgs e)
        {
            CurrentRevision.RemoveRegistryMod(treeRegistry.SelectedNode);
        }

        void btnEditRegMod_Click(object sender, EventArgs e)
        {
            BeginRegEdit();
            FillRegFields((RegChange)treeRegistry.SelectedNode.Tag);
        }

        /// <summary>
        /// Writes the edited fields back over an existing change. When sender is a RegChange, the
        /// call came from treeRegistry_AfterSelect: the comparison uses that change, the target is
        /// the node that was selected before, and editing mode is left for the caller to close. A
        /// null or other sender compares with and replaces the tree's current selection, then ends
        /// editing.
        /// </summary>
        void btnApplyRegChange_Click(object sender, EventArgs e)
        {
            // While this flag is set, treeRegistry_AfterSelect skips its own automatic apply, so a
            // selection change raised during this call cannot apply a second time.
            applyingRegChange = true;
            RegChange regMod = FieldsToRegChange();

            RegChange prevNodeMod = sender != null && sender.GetType() == typeof(RegChange) ? (RegChange)sender : (RegChange)treeRegistry.SelectedNode.Tag;
            
            // No undoable change is added when the edited fields equal the original change.
            if(!CurrentRevision.AreRegChangesEqual(regMod, prevNodeMod))//make sure there we're actually a change
                CurrentRevision.AddRegistryMod(regMod, sender is RegChange ? CurrentRevision.SelectedRegistry : treeRegistry.SelectedNode, true);

            if (sender == null || sender.GetType() != typeof(RegChange))
                EndRegEdit();
            
            applyingRegChange = false;
        }

        void btnCancelRegChange_Click(object sender, EventArgs e)
        {
            EndRegEdit();
        }

        /// <summary>
        /// Callers must call this before FillRegFields. It snapshots the fields as they are now,
        /// for example a half-typed new change, and EndRegEdit restores them after the edit.
        /// </summary>
        void BeginRegEdit()
        {
            ShowRegEdit(true);

            //save the registry changes so the user can rollback if needed
            CurrentRevision.PreviousRegState = FieldsToRegChange();
            CurrentRevision.IsEditingRegistry = true;

            btnApplyRegChange.Visible = true;
            btnCancelRegChange.Visible = true;
            btnEditRegMod.Enabled = false;
        }

        /// <summary>
        /// Leaves editing mode and puts the pre-edit field contents back. This runs for both apply
        /// and cancel, so the fields never keep the contents of the edited change.
        /// </summary>
        void EndRegEdit()
        {
            ShowRegEdit(false);

            btnApplyRegChange.Visible = false;
            btnCancelRegChange.Visible = false;
            btnEditRegMod.Enabled = true;

            FillRegFields(CurrentRevision.PreviousRegState);  //restore the orig

            CurrentRevision.IsEditingRegistry = false;
        }

        /// <summary>
        /// If an edit is open when the selection moves, the edit is first applied to the node that
        /// was selected before. CurrentRevision.SelectedRegistry still points at that node, because
        /// it is only updated at the end of this handler.
        /// </summary>
        void treeRegistry_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(CurrentProject.CanAddToUndoRedo && !applyingRegChange && CurrentRevision.IsEditingRegistry)
            {
                btnApplyRegChange_Click(CurrentRevision.SelectedRegistry.Tag, null);
                FillRegFields(CurrentRevision.PreviousRegState);  //restore the orig
                CurrentRevision.IsEditingRegistry = false;
            }

            //if they clicked a reg mod, then show the state of that mod
            if (e.Node.Tag != null && e.Node.Tag.GetType() != typeof(string))
            {
                btnApplyRegChange.Visible = btnCancelRegChange.Visible = false;
                btnEditRegMod.Enabled = btnRemoveRegMod.Enabled = true;
            }
            else
            {
                btnApplyRegChange.Visible = btnCancelRegChange.Visible = btnRemoveRegMod.Enabled = btnEditRegMod.Enabled = false;
            }

            ShowRegEdit(false);

            CurrentRevision.SelectedRegistry = treeRegistry.SelectedNode;
        }

        /// <summary>
        /// Switches the editor header between add and edit mode. The Add button is hidden while
        /// editing, so Add and Apply can share one position.
        /// </summary>
        private void ShowRegEdit(bool edit)
        {
            if(edit)
            {
                slimRegEditor.Image = obteNix.Properties.Resources.rename;
                slimRegEditor.Text = "Edit the registry change";
            }
            else
            {
                slimRegEditor.Image = obteNix.Properties.Resources.registry;
                slimRegEditor.Text = "Add a new registry change";
            }

            btnAddRegMod.Visible = !edit;
        }

        /// <summary>
        /// Double-clicking with the left button opens the edit only when editing is allowed, that
        /// is, when a change node is selected and no edit is already open.
        /// </summary>
        void treeRegistry_DoubleClick(object sender, EventArgs e)
        {
            if (btnEditRegMod.Enabled && ((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                BeginRegEdit();
                FillRegFields((RegChange)treeRegistry.SelectedNode.Tag);
            }
        }

        /// <summary>
        /// Delete removes only once per press. Auto-repeated key-down events are ignored until
        /// KeyUp clears the flag.
        /// </summary>
        void treeRegistry_KeyDown(object sender, KeyEventArgs e)
        {
            if (!treeRegistryKeyDownAlreadyCalled && e.KeyCode == Keys.Delete && btnRemoveRegMod.Enabled)
            {
                btnRemoveRegMod_Click(sender, e);
                treeRegistryKeyDownAlreadyCalled = true;
            }
        }

        void treeRegistry_KeyUp(object sender, KeyEventArgs e)
        {
            if(treeRegistry.SelectedNode == null)
                return;

            // The context-menu key opens the menu just below the selected node. The enabled state
            // of each item copies the matching button, New is disabled while an edit is open, and
            // Expand is enabled only for nodes with a null Tag.
            if (e.KeyCode == Keys.Apps)
            {
                mnuNewRegistry.Enabled = !btnApplyRegChange.Visible;
                mnuRemoveReg.Enabled = btnRemoveRegMod.Enabled;
                mnuEditRegistry.Enabled = btnEditRegMod.Enabled;
                mnuExpandSubkey.Enabled = treeRegistry.SelectedNode.Tag == null;

                mnuRegistry.Show(treeRegistry, new Point(treeRegistry.SelectedNode.Bounds.Left,
                                                               treeRegistry.SelectedNode.Bounds.Bottom));
            }

            //used to cancel the second key down event
            treeRegistryKeyDownAlreadyCalled = false;
        }

        /// <summary>
        /// Right-clicking opens the menu only when the click lands on a node's label, image or
        /// state image. Clicks on blank space or the plus/minus glyph are ignored.
        /// </summary>
        void treeRegistry_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            
            //making sure the right click was ON the label and not somewhere else
            TreeViewHitTestInfo hitInfo = treeRegistry.HitTest(e.Location);
            if ((hitInfo.Location & TreeViewHitTestLocations.Label) == 0 &&
                (hitInfo.Location & TreeViewHitTestLocations.Image) == 0 &&
                (hitInfo.Location & TreeViewHitTestLocations.StateImage) == 0) return;

            // Selecting the node raises AfterSelect, which updates the Remove and Edit buttons, so
            // the menu states copied below match the clicked node.
            treeRegistry.SelectedNode = hitInfo.Node;

            mnuNewRegistry.Enabled = !btnApplyRegChange.Visible;
            mnuRemoveReg.Enabled = btnRemoveRegMod.Enabled;
            mnuEditRegistry.Enabled = btnEditRegMod.Enabled;
            mnuExpandSubkey.Enabled = treeRegistry.SelectedNode.Tag == null;

            mnuRegistry.Show(treeRegistry, e.Location);
        }

        void mnuExpandSubkey_Click(object sender, EventArgs e)
        {
            if (treeRegistry.SelectedNode != null)
                treeRegistry.SelectedNode.ExpandAll();
        }

        /// <summary>
        /// Prefills a new change from the selected node's position in the tree. If the path is root
        /// text "A", then "B", then "C", the base key becomes the combo item whose text is "A" and
        /// the subkey becomes "B\C". A root text not found in the combo gives index -1, which
        /// clears the base-key selection.
        /// </summary>
        void mnuNewRegistry_Click(object sender, EventArgs e)
        {
            List<string> subkeys = new List<string>();
            RecreateSubkey(ref subkeys, treeRegistry.SelectedNode, false);
            comboRegBaseKey.SelectedIndex = comboRegBaseKey.Items.IndexOf(subkeys[0]);
            subkeys.RemoveAt(0);

            StringBuilder buffer = new StringBuilder();
            // Joins the remaining parts with a backslash between them and none at the end.
            for(int count = 0; count < subkeys.Count; count++)
            {
                buffer.Append(subkeys[count]);
                if (count < subkeys.Count - 1)
                    buffer.Append("\\");
            }
            txtRegSubKey.Text = buffer.ToString();

            if(txtRegValueName.Visible)
                txtRegValueName.Focus();
            else
                txtRegSubKey.Focus();
        }

        /// <summary>
        /// Walks from a node up to the root, inserting each contribution at the front so the list
        /// ends up in root-first order. A null Tag contributes the node's Text. An empty-string Tag
        /// contributes Text only until a node with a non-empty string Tag has been passed. A
        /// non-empty string Tag contributes the Tag itself and sets variableEncountered. A
        /// non-string Tag contributes nothing. For example, leaf Tag "X", parent Tag "" and root
        /// Tag null with Text "R" give [R, X].
        /// </summary>
        static void RecreateSubkey(ref List<string> subkeys, TreeNode tn, bool variableEncountered)
        {
            //base of recursion
            if(tn == null)
                return;

            if(tn.Tag == null || (!variableEncountered && tn.Tag.GetType() == typeof(string) && (string)tn.Tag == ""))
                subkeys.Insert(0, tn.Text);
            else if(tn.Tag.GetType() == typeof(string) && (string)tn.Tag != "")
            {
                subkeys.Insert(0, (string)tn.Tag);
                variableEncountered = true;
            }

            RecreateSubkey(ref subkeys, tn.Parent, variableEncountered);
        }

        /// <summary>
        /// Copies the typed text to the revision only when undo recording is on. Any sender other
        /// than the subkey or value-name box is treated as the value-data box. Add and Apply are
        /// enabled again on every keystroke.
        /// </summary>
        void txtReg_TextChanged(object sender, EventArgs e)
        {
            if(CurrentProject.CanAddToUndoRedo)
            {
                if (sender == txtRegSubKey)
                    CurrentRevision.RegSubKey = txtRegSubKey.Text;
                else if (sender == txtRegValueName)
                    CurrentRevision.RegValueName = txtRegValueName.Text;
                else
                    CurrentRevision.RegValueData = txtRegValueData.Text;
            }

            btnAddRegMod.Enabled = btnApplyRegChange.Enabled = CanAddApplyRegChange();
        }

        void comboRegBaseKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentProject.CanAddToUndoRedo)
                CurrentRevision.RegBaseKeyIndex = comboRegBaseKey.SelectedIndex;
        }

        /// <summary>
        /// Indices follow FieldsToRegChange: 2 is MultiString, 3 is Binary, 4 is DWord and 5 is
        /// QWord. The browse button appears only for Binary, a multiline 100-pixel box appears only
        /// for MultiString, and input is filtered as numbers only for DWord and QWord.
        /// </summary>
        void comboRegValueType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(CurrentProject.CanAddToUndoRedo)
                CurrentRevision.RegValueTypeIndex = comboRegValueType.SelectedIndex;

            //show or hide the browse button
            btnRegBrowse.Visible = comboRegValueType.SelectedIndex == 3;

            //show or hide the multiline
            txtRegValueData.Multiline = comboRegValueType.SelectedIndex == 2;

            if(comboRegValueType.SelectedIndex == 2) //is multi string
                txtRegValueData.Height = 100;

            //if they're modifying a certian type of registry value, require that the given value is actually a number
            txtRegValueData.EnableFiltering = comboRegValueType.SelectedIndex >= 4;
            txtRegValueData.Int64Numbers = comboRegValueType.SelectedIndex == 4 ? IntType.ForceNonNegative  : IntType.ForceToNonNegative;

            //move down the register buttons
            MoveRegistryButtons(btnRegBrowse.Visible ? btnRegBrowse.Bottom + 5 : txtRegValueData.Bottom);
        }

        /// <summary>
        /// Shows only the inputs that the chosen operation uses and moves the buttons under the
        /// last visible one. Set value shows everything, delete value shows only the name, and
        /// create/open or delete key shows none of the value fields.
        /// </summary>
        void comboRegAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentProject.CanAddToUndoRedo)
                CurrentRevision.RegActionIndex = comboRegAction.SelectedIndex;

            switch (comboRegAction.SelectedIndex)
            {
                case 0://setvalue
                    lblValueName.Visible = 
                    txtRegValueName.Visible =
                    lblValueType.Visible =
                    comboRegValueType.Visible =
                    lblValueData.Visible =
                    txtRegValueData.Visible = true;
                    MoveRegistryButtons(btnRegBrowse.Visible ? btnRegBrowse.Bottom + 5 : txtRegValueData.Bottom);
                    break;
                case 1://delete value
                    lblValueName.Visible =
                    txtRegValueName.Visible = true;
                    lblValueType.Visible =
                    comboRegValueType.Visible =
                    lblValueData.Visible =
                    txtRegValueData.Visible = false;
                    MoveRegistryButtons(txtRegValueName.Bottom);
                    break;
                case 2://create/open
                case 3://delete        
                    lblValueName.Visible =
                    txtRegValueName.Visible =
                    lblValueType.Visible =
                    comboRegValueType.Visible =
                    lblValueData.Visible =
                    txtRegValueData.Visible = false;
                    MoveRegistryButtons(chkRegIs32Bit.Bottom);
                    break;
            }

            btnAddRegMod.Enabled = btnApplyRegChange.Enabled = CanAddApplyRegChange();
        }

        void chkRegIs32Bit_CheckedChanged(object sender, EventArgs e)
        {
            if (CurrentProject.CanAddToUndoRedo)
                CurrentRevision.RegIs32Bit = chkRegIs32Bit.Checked;
        }

        /// <summary>
        /// Add and Apply share one vertical position because only one of them is visible at a time.
        /// Cancel sits 3 pixels below. For newY 200 both are at 205, and Cancel is at Add's bottom
        /// plus 3.
        /// </summary>
        void MoveRegistryButtons(int newY)
        {
            btnAddRegMod.Top = btnApplyRegChange.Top = newY + 5;
            btnCancelRegChange.Top = btnAddRegMod.Bottom + 3;
        }

        /// <summary>
        /// The only requirement for adding or applying is a subkey that is not blank.
        /// </summary>
        bool CanAddApplyRegChange()
        {
            return txtRegSubKey.Text.Trim() != "";
        }

        /// <summary>
        /// Puts the chosen file's path into the value-data box. The path is made relative to the
        /// project directory only when the project has a filename. If that conversion fails, the
        /// box keeps its old text.
        /// </summary>
        void btnRegBrowse_Click(object sender, EventArgs e)
        {
            using(VistaApi.OpenFileDialog ofd = new VistaApi.OpenFileDialog())
            {
                ofd.Filter = "All Files|*.*";
                
                if(ofd.ShowDialog() == DialogResult.OK)
                {
                    if(CurrentProject.Filename != null)
                    {
                        //convert into a relative path
                        StringBuilder buff = new StringBuilder(Revision.MAX_PATH);
                        // A Binary value is stored relative to the project so the project can be moved.
                        if (Revision.PathRelativePathTo(buff, CurrentProject.ProjectDir, Revision.FILE_ATTRIBUTE_DIRECTORY, ofd.FileName, Revision.FILE_ATTRIBUTE_FILE))
                        {
                            // Only the first two characters are checked, so ".\data\x.bin" becomes
                            // "data\x.bin" while "..\x.bin" is left as it is.
                            buff.Replace(".\\", "", 0, 2);
                            txtRegValueData.Text = buff.ToString();
                        }                        
                    }
                    else
                        txtRegValueData.Text = ofd.FileName;
                }
            }
        }

        /// <summary>
        /// Return moves focus in order: action, base key, subkey, 32-bit box, value name, value
        /// type, value data. The last field reached for the chosen action submits the change.
        /// </summary>
        void comboRegAction_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                comboRegBaseKey.Focus();
        }

        void comboRegBaseKey_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtRegSubKey.Focus();
        }

        void txtRegSubKey_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                chkRegIs32Bit.Focus();
        }

        void chkRegIs32Bit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Set value and delete value continue on to the value name. The key operations
                // have no more fields, so they submit here.
                if (comboRegAction.SelectedIndex <= 1)// is setvalue or deletevalue
                    txtRegValueName.Focus();
                else
                    AddApplyCurrentRegChange();
            }
        }

        void txtRegValueName_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (comboRegAction.SelectedIndex == 1) // is deletevalue
                    AddApplyCurrentRegChange();
                else
                    comboRegValueType.Focus();
            }
        }

        void comboRegValueType_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtRegValueData.Focus();
        }

        /// <summary>
        /// In a multiline box Return does not submit, so it can still enter line breaks.
        /// </summary>
        void txtRegValueData_KeyUp(object sender, KeyEventArgs e)
        {
            if (!txtRegValueData.Multiline && e.KeyCode == Keys.Return)
                AddApplyCurrentRegChange();
        }

        /// <summary>
        /// Calling Apply with a null sender makes it compare against the tree's current selection
        /// and close the edit.
        /// </summary>
        void AddApplyCurrentRegChange()
        {
            //first see if we have a add/cancel changes button - which would mean we're editing a change
            if (btnApplyRegChange.Visible && btnApplyRegChange.Enabled)
                btnApplyRegChange_Click(null, null);
            else if (btnAddRegMod.Visible && btnAddRegMod.Enabled)
                btnAddRegMod_Click(null, null);
        }

        void btnNewAction_Click(object sender, EventArgs e)
        {
            ShowActionsPanel(null, false);
        }

        void btnEditAction_Click(object sender, EventArgs e)
        {
            if(lstUpdateActions.SelectedNode == null)
                return;

            ShowActionsPanel((UpdateAction)lstUpdateActions.SelectedNode.Tag, true);
        }

        void btnDeleteAction_Click(object sender, EventArgs e)
        {
            if(lstUpdateActions.SelectedNode == null)
                return;

            CurrentProject.RemoveListItem(lstUpdateActions.SelectedNode, SiteType.UpdateAction, lstUpdateActions);
        }

       /// <summary>
       /// Opens the action group either empty or filled from an existing action. The list and the
       /// New and Edit buttons are disabled, so the selection cannot change while the group is
       /// open.
       /// </summary>
       void ShowActionsPanel(UpdateAction act, bool isEditing)
        {
            CurrentRevision.IsChangingUpdateAction = true;
            CurrentRevision.IsEditingUpdateAction = isEditing;

            if(act != null)
            {
                txtServiceName.Text = act.ServiceName;
                cmbUpdateActions.SelectedIndex = (int) act.UpdateActionType;
                txtServiceStartArgs.Text = act.StartServiceArgs;
            }
            else
            {
                cmbUpdateActions.SelectedIndex = 0;
                txtServiceName.Clear();
                txtServiceStartArgs.Clear();
            }

            if (isEditing)
            {
                // btnAddAction_Click decides between applying and adding by comparing this exact
                // button text, so both places must change together.
                grpAction.Text = "Edit update action...";
                btnAddAction.Text = "Apply changes";
            }
            else
            {
                grpAction.Text = "New update action...";
                btnAddAction.Text = "Add action";
            }

            btnNewAction.Enabled = false;
            btnEditAction.Enabled = false;
            lstUpdateActions.Enabled = false;
            grpAction.Visible = true;

            cmbUpdateActions.Focus();
        }

        /// <summary>
        /// Closes the action group. Edit and Delete are re-enabled only when a node is still
        /// selected.
        /// </summary>
        void HideActionsPanel()
        {
            CurrentRevision.IsChangingUpdateAction = false;
            lstUpdateActions.Enabled = true;
            btnNewAction.Enabled = true;
            btnDeleteAction.Enabled = btnEditAction.Enabled = !(lstUpdateActions.SelectedNode == null);
            grpAction.Visible = false;
        }

        /// <summary>
        /// A right-click anywhere opens the menu. On blank space, Edit and Delete in the menu are
        /// disabled.
        /// </summary>
        void lstUpdateActions_MouseUp(object sender, MouseEventArgs e)
        {
            TreeNode tn = lstUpdateActions.GetNodeAt(e.Location);

            if (e.Button != MouseButtons.Right) return;

            if(tn != null)
                lstUpdateActions.SelectedNode = tn;

            ShowUpdateActionsMenu(e.Location, tn != null);
        }

        void ShowUpdateActionsMenu(Point loc, bool nodeSelected)
        {
            // New action in the menu follows btnNewAction, so it stays disabled while the action
            // group is open.
            mnuAddNewAction.Enabled = btnNewAction.Enabled;
            mnuEditAction.Enabled = nodeSelected;
            mnuDeleteAction.Enabled = nodeSelected;

            mnuActions.Show(lstUpdateActions, loc);
        }

        void lstUpdateActions_DoubleClick(object sender, EventArgs e)
        {
            if(((MouseEventArgs)e).Button == MouseButtons.Left && !grpAction.Visible && lstUpdateActions.SelectedNode != null)
                btnEditAction_Click(this, e);
        }

        void lstUpdateActions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            btnDeleteAction.Enabled = btnEditAction.Enabled = !(lstUpdateActions.SelectedNode == null);
            CurrentRevision.SelectedAction = lstUpdateActions.SelectedNode;
        }

        /// <summary>
        /// Delete removes only one action per press. KeyUp clears the flag.
        /// </summary>
        void lstUpdateActions_KeyDown(object sender, KeyEventArgs e)
        {
            if (!lstUpdateActionsKeyDownAlreadyCalled && e.KeyCode == Keys.Delete && btnDeleteAction.Enabled)
            {
                btnDeleteAction_Click(sender, e);
                lstUpdateActionsKeyDownAlreadyCalled = true;
            }
        }

        void lstUpdateActions_KeyUp(object sender, KeyEventArgs e)
        {
            lstUpdateActionsKeyDownAlreadyCalled = false;

            if(e.KeyCode == Keys.Apps && lstUpdateActions.SelectedNode != null)
            {
                ShowUpdateActionsMenu(new Point(lstUpdateActions.SelectedNode.Bounds.Left,
                                                              lstUpdateActions.SelectedNode.Bounds.Bottom), lstUpdateActions.SelectedNode != null);
            }
        }
        
        /// <summary>
        /// Index 1 is starting a service, and only that type shows the start-argument fields. For
        /// other types the group height changes by txtServiceName.Bottom minus btnAddAction.Top
        /// plus 10. With 80 and 120 that is -30, so the group shrinks by 30 pixels.
        /// </summary>
        void cmbUpdateActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            CurrentRevision.EditingUpdateAction.UpdateActionType = (UpdateActionType)cmbUpdateActions.SelectedIndex;
            if (cmbUpdateActions.SelectedIndex == 1)//start service 
            {
                panUpdateActions.PerformLayout();

                txtServiceStartArgs.Visible = true;
                lblServiceStartArgs.Visible = true;
                lblServiceStartArgsDescr.Visible = true;
            }
            else
            {
                grpAction.Height += txtServiceName.Bottom - btnAddAction.Top + 10;

                txtServiceStartArgs.Visible = false;
                lblServiceStartArgs.Visible = false;
                lblServiceStartArgsDescr.Visible = false;
            }
        }

        void txtServiceName_TextChanged(object sender, EventArgs e)
        {
            CurrentRevision.EditingUpdateAction.ServiceName = txtServiceName.Text;
        }

        void txtServiceStartArgs_TextChanged(object sender, EventArgs e)
        {
            CurrentRevision.EditingUpdateAction.StartServiceArgs = txtServiceStartArgs.Text;
        }

        /// <summary>
        /// Return submits only once per press. txtServiceName_KeyUp clears the flag.
        /// </summary>
        void txtServiceName_KeyDown(object sender, KeyEventArgs e)
        {
            if (!txtServiceKeyDownAlreadyCalled && e.KeyCode == Keys.Return)
            {
                btnAddAction_Click(sender, e);
                txtServiceKeyDownAlreadyCalled = true;
            }
        }

        void txtServiceName_KeyUp(object sender, KeyEventArgs e)
        {
            //cancel the keydown event from firing twice
            txtServiceKeyDownAlreadyCalled = false;
        }

        void btnAddAction_Click(object sender, EventArgs e)
        {
            // An empty name keeps the group open and puts focus in the name box. A name made only
            // of spaces is not rejected.
            if(txtServiceName.Text == String.Empty)
            {
                MessageBox.Show("You must specify the service name.", "Error...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtServiceName.Focus();
                return;
            }

            // A new action is built in both modes. In edit mode it replaces the selected list
            // item, and in add mode it is appended.
            UpdateAction newAction = new UpdateAction((UpdateActionType)cmbUpdateActions.SelectedIndex, txtServiceName.Text)
            {
                StartServiceArgs = txtServiceStartArgs.Text
            };

            HideActionsPanel();

            if (btnAddAction.Text == "Apply changes")
                CurrentProject.RenameListItem(lstUpdateActions.SelectedNode, newAction, lstUpdateActions, SiteType.UpdateAction);
            else
                CurrentProject.AddListItem(newAction, lstUpdateActions);
        }

        void btnDiscardActionChanges_Click(object sender, EventArgs e)
        {
            HideActionsPanel();
        }

        void btnAddNewUploadSite_Click(object sender, EventArgs e)
        {
            ShowUploadServerPanel(false);
        }

        /// <summary>
        /// Loads the selected site into the upload panel. The server-type and ACL combos must list
        /// their items in the same order as their enum values, because the enums are cast straight
        /// to indices.
        /// </summary>
        void btnEditUploadSite_Click(object sender, EventArgs e)
        {
            if(lstUploadSites.SelectedNode == null)
                return;

            UploadSite s = (UploadSite)lstUploadSites.SelectedNode.Tag;

            ShowUploadServerPanel(true);

            cmbUploadServerType.SelectedIndex = (int)s.Type;
            txtUploadHost.Text = s.HostAddress;
            txtUploadPort.Text = s.Port.ToString();
            txtUploadUser.Text = s.Username;
            txtUploadPass.Text = s.Password;
            txtUploadDir.Text = s.Path;
            txtUploadBucket.Text = s.Bucket;
            cmbUploadACL.SelectedIndex = (int) s.ACLOfUploadedFiles;
        }

        void btnRemoveUploadSite_Click(object sender, EventArgs e)
        {
            if(lstUploadSites.SelectedNode == null)
                return;

            CurrentProject.RemoveListItem(lstUploadSites.SelectedNode, SiteType.Upload, lstUploadSites);
        }

        void lstUploadSites_AfterSelect(object sender, TreeViewEventArgs e)
        {
            btnRemoveUploadSite.Enabled = btnEditUploadSite.Enabled = !(lstUploadSites.SelectedNode == null);
            CurrentProject.SelectedUploadSite = lstUploadSites.SelectedNode;
        }

        /// <summary>
        /// Double-clicking with the left button edits a site only when the upload panel is not
        /// already open.
        /// </summary>
        void lstUploadSites_DoubleClick(object sender, EventArgs e)
        {
            if(((MouseEventArgs)e).Button == MouseButtons.Left && !grpFTP.Visible && lstUploadSites.SelectedNode != null)
                btnEditUploadSite_Click(this, e);
        }

        /// <summary>
        /// The flag set after a removal blocks further removals from repeated key-down events until
        /// it is cleared.
        /// </summary>
        void lstUploadSites_KeyDown(object sender, KeyEventArgs e)
        {
            if (!lstUploadSiteKeyDownAlreadyCalled && e.KeyCode == Keys.Delete && btnRemoveUploadSite.Enabled)
            {
                btnRemoveUploadSite_Click(sender, e);
                lstUploadSiteKeyDownAlreadyCalled = true;
            }
        }
}
}
