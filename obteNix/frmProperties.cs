/*
 * Shows a Project's settings in a tabbed dialog and writes them back only when OK is pressed. The
 * constructor copies each project value into its control, registers four panels with the tab strip
 * and then clears isChanged. Text edits, site-list edits and the key and GUID generators set
 * isChanged as the user works. btnOK_Click also compares the check boxes, track bars and radio
 * button against the project, and copies every control back only if something differs. The
 * server-site list can be reordered with buttons, the context menu or drag and drop; every path
 * goes through MoveSite.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Diagnostics;
using wyDay.Controls;
using TreeView = VistaApi.TreeView;
using FolderBrowserDialog = VistaApi.FolderBrowserDialog;

namespace obteNix
{
    public partial class frmProperties : Form
    {
        /// <summary>
        /// The project being edited; controls are loaded from it in the constructor and it is
        /// written to only in btnOK_Click, so Cancel leaves it untouched.
        /// </summary>
        readonly Project currProj;
        readonly ToolTip toolTip = new ToolTip { AutoPopDelay = 5000, InitialDelay = 500, ReshowDelay = 500, ShowAlways = true};
        /// <summary>
        /// Set by General_TextChanged, the site-list handlers and btnOK_Click; when false at OK
        /// time nothing is copied back.
        /// </summary>
        bool isChanged;
        /// <summary>
        /// Blocks repeated KeyDown events while Delete is held, so one press removes one site;
        /// lstSiteMirrors_KeyUp clears it.
        /// </summary>
        bool siteMirrorsKeyDownAlreadyCalled;
        /// <summary>
        /// Same guard for Return in the site text box, so holding the key adds the typed site once.
        /// </summary>
        bool txtSiteKeyDownAlreadyCalled;

        public frmProperties(Project proj)
        {
            currProj = proj;

            // Set before InitializeComponent so the font-based autoscaling it sets up (6x13 design
            // dimensions) scales the layout to this font.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            toolTip.SetToolTip(lblGUID,
@"The GUID is a unique string for your product that's used for 2 things:

1) To ensure only a single instance of wyUpdate is running on the
computer for your app.

2) A unique identifier for automatic updates (if you're using the
AutomaticUpdater).

This GUID value should be different for each product you have.");
            toolTip.SetToolTip(txtGUID,
@"The GUID is a unique string for your product that's used for 2 things:

1) To ensure only a single instance of wyUpdate is running on the
computer for your app.

2) A unique identifier for automatic updates (if you're using the
AutomaticUpdater).

This GUID value should be different for each product you have.");
            toolTip.SetToolTip(btnGenerateGUID,
@"The GUID is a unique string for your product that's used for 2 things:

1) To ensure only a single instance of wyUpdate is running on the
computer for your app.

2) A unique identifier for automatic updates (if you're using the
AutomaticUpdater).

This GUID value should be different for each product you have.");

            // Pages are added in the order General, wyUpdate, Update & server files, Signing;
            // PropsTabStrip_SelectedIndexChanged maps indexes 0 to 3 to panels in this same order.
            PropsTabStrip.Add("General", panGeneral, false);
            PropsTabStrip.Add("wyUpdate", panClient, false);
            PropsTabStrip.Add("Update & server files", panUpdate, false);
            PropsTabStrip.Add("Signing", panSigning, false);

            //client
            txtUpdFilename.Text = currProj.UpdateFilename;
            txtSrvFilename.Text = currProj.ServerFilename;
            // chkDeltaCompress is checked in the designer, so only a false value raises
            // CheckedChanged here, which disables the delta level slider and its labels.
            chkDeltaCompress.Checked = currProj.DeltaCompressionEnabled;
            // Both track bars run from 0 to 9; a project value outside that range makes the Value
            // setter throw ArgumentOutOfRangeException.
            CompLevelDelta.Value = currProj.DeltaCompressionLevel;
            CompLevelZip.Value = currProj.ZipCompressionLevel;
            txtUpdateDirectory.Text = currProj.UpdatesOutputDir;
            chkCatchAllUpdate.Checked = currProj.CreateCatchAllUpdate;
            // CheckedChanged is already wired, so a true value here enables the password box and
            // the store-in-client box.
            chkPassEncrypt.Checked = currProj.EncryptUpdatesWithPass;
            chkPassInClient.Checked = currProj.PasswordInClient;
            txtPassword.Text = currProj.EncryptPassword;
            
            //client
            txtClientDirectory.Text = currProj.ClientOutputDir;
            // Each site string becomes one top-level node, in stored order; btnOK_Click rebuilds
            // the list from these nodes in order.
            foreach (string s in currProj.ClientServerSites)
                lstServerSiteMirrors.Nodes.Add(s);

            //select the first node
            if(lstServerSiteMirrors.Nodes.Count > 0)
                lstServerSiteMirrors.SelectedNode = lstServerSiteMirrors.Nodes[0];

            chkCloseWyUpdate.Checked = currProj.CloseWyUpdateOnSuccess;
            txtwyUpdateTitle.Text = currProj.CustomWyUpdateTitle;
            txtGUID.Text = currProj.GUID;

            chkOneShortcut.Checked = currProj.OnlyAddShortcutsWhenPrevExisted;
            chkCompressServerFile.Checked = currProj.CompressServerFiles;
            txtNoUpdateToLatestLinkText.Text = currProj.NoUpdateToLatestLinkText;
            txtNoUpdateToLatestLinkURL.Text = currProj.NoUpdateToLatestLinkURL;
            chkOptimizeNETAssemblies.Checked = currProj.OptimizeNETAssemblies;
            chkHideWyUpdateWarning.Checked = currProj.HideWyUpdateIncludedWarning;

            chkSignUpdates.Checked = currProj.SignUpdates;
            txtSignKeys.Text = currProj.PublicPrivateSignKey;

            // The two radio buttons share panClient, so checking one clears the other; btnOK_Click
            // stores only radForNET4.Checked.
            if(currProj.wyUpdateNET4Version)
                radForNET4.Checked = true;
            else
                radForNET2.Checked = true;

            // Assigning Text above raised General_TextChanged for each text box, so the flag is
            // reset to reflect only the user's edits.
            isChanged = false;

            // Wired only after loading, so setting chkSignUpdates.Checked from the project cannot
            // start key generation or its confirmation prompt.
            chkSignUpdates.CheckedChanged += chkSignUpdates_CheckedChanged;
        }

        private void btnClientDirectory_Click(object sender, EventArgs e)
        {
            BrowseForFolder(txtClientDirectory);
        }

        private void btnUpdateDirectory_Click(object sender, EventArgs e)
        {
            BrowseForFolder(txtUpdateDirectory);
        }

        /// <summary>
        /// Opens the dialog at the box's current path only if that directory exists; on Cancel the
        /// text is left as it was. A chosen path fires General_TextChanged through the box.
        /// </summary>
        static void BrowseForFolder(TextBox tb)
        {
            using (FolderBrowserDialog folderDiag = new FolderBrowserDialog { ShowNewFolderButton = false })
            {
                if (Directory.Exists(tb.Text))
                    folderDiag.SelectedPath = tb.Text;

                if (folderDiag.ShowDialog() == DialogResult.OK)
                    tb.Text = folderDiag.SelectedPath;
            }
        }

        private void chkDeltaCompress_CheckedChanged(object sender, EventArgs e)
        {
            lblMinDelta.Enabled = lblMaxDelta.Enabled = CompLevelDelta.Enabled = chkDeltaCompress.Checked;
        }

        /// <summary>
        /// btnOK has DialogResult OK, so the form closes after this handler returns.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text boxes and site list flag changes through their handlers, but these check
            // boxes, track bars and the radio button have no such handler, so they are compared
            // with the project here instead.
            if (!isChanged && chkDeltaCompress.Checked != currProj.DeltaCompressionEnabled ||
                CompLevelDelta.Value != currProj.DeltaCompressionLevel ||
                CompLevelZip.Value != currProj.ZipCompressionLevel ||
                chkOneShortcut.Checked != currProj.OnlyAddShortcutsWhenPrevExisted ||
                chkCloseWyUpdate.Checked != currProj.CloseWyUpdateOnSuccess ||
                chkCompressServerFile.Checked != currProj.CompressServerFiles ||
                chkCatchAllUpdate.Checked != currProj.CreateCatchAllUpdate ||
                chkOptimizeNETAssemblies.Checked != currProj.OptimizeNETAssemblies ||
                chkHideWyUpdateWarning.Checked != currProj.HideWyUpdateIncludedWarning ||
                chkSignUpdates.Checked != currProj.SignUpdates ||
                radForNET4.Checked != currProj.wyUpdateNET4Version ||
                chkPassEncrypt.Checked != currProj.EncryptUpdatesWithPass ||
                chkPassInClient.Checked != currProj.PasswordInClient)
            {
                isChanged = true;
            }

            if (isChanged)
            {
                // When anything changed, every setting is copied back, not just the ones that
                // differ.
                currProj.UpdateFilename = txtUpdFilename.Text;
                currProj.ServerFilename = txtSrvFilename.Text;
                currProj.DeltaCompressionEnabled = chkDeltaCompress.Checked;
                currProj.DeltaCompressionLevel = CompLevelDelta.Value;
                currProj.ZipCompressionLevel = CompLevelZip.Value;
                currProj.UpdatesOutputDir = txtUpdateDirectory.Text;
                currProj.CreateCatchAllUpdate = chkCatchAllUpdate.Checked;
                currProj.EncryptPassword = txtPassword.Text;

                currProj.ClientOutputDir = txtClientDirectory.Text;
                // Cleared and refilled from the nodes so that removals, edits and reordering in
                // the tree all reach the project.
                currProj.ClientServerSites.Clear();
                foreach (TreeNode node in lstServerSiteMirrors.Nodes)
                    currProj.ClientServerSites.Add(node.Text);
                currProj.CloseWyUpdateOnSuccess = chkCloseWyUpdate.Checked;
                currProj.CustomWyUpdateTitle = txtwyUpdateTitle.Text;
                currProj.GUID = txtGUID.Text;

                //mark every undo & redo state as dirty
                foreach (UndoRedoInfo info in currProj.UndoStack)
                    info.WasDirty = true;

                foreach (UndoRedoInfo info in currProj.RedoStack)
                    info.WasDirty = true;

                currProj.OnlyAddShortcutsWhenPrevExisted = chkOneShortcut.Checked;
                currProj.CompressServerFiles = chkCompressServerFile.Checked;
                currProj.NoUpdateToLatestLinkText = txtNoUpdateToLatestLinkText.Text;
                currProj.NoUpdateToLatestLinkURL = txtNoUpdateToLatestLinkURL.Text;
                currProj.OptimizeNETAssemblies = chkOptimizeNETAssemblies.Checked;
                currProj.HideWyUpdateIncludedWarning = chkHideWyUpdateWarning.Checked;
                currProj.SignUpdates = chkSignUpdates.Checked;
                currProj.PublicPrivateSignKey = txtSignKeys.Text;
                currProj.wyUpdateNET4Version = radForNET4.Checked;

                currProj.EncryptUpdatesWithPass = chkPassEncrypt.Checked;
                currProj.PasswordInClient = chkPassInClient.Checked;
                currProj.EncryptPassword = txtPassword.Text;

                // Marks the project as needing a save; the undo and redo entries were marked dirty
                // above so stepping through them also leaves it marked.
                currProj.IsDirty = true;
            }
        }

        //tab strip
        private void PropsTabStrip_SelectedIndexChanged(object sender, TabEventArgs e)
        {
            //before the tab has actually changed
            if (e.BeforeTabChange && e.PreviousItemIndex != -1)
                Tools.SetRedraw(this, false);

            //after layout logic has been run, just transfer focus to the first control
            if (!e.BeforeTabChange && e.PreviousItemIndex != -1)
            {
                // Redraw was switched off before the switch, so drawing resumes and Refresh
                // repaints the new page in one pass. PreviousItemIndex -1 is the first selection,
                // which gets neither the redraw pair nor a focus change.
                Tools.SetRedraw(this, true);
                Refresh();

                // the tabs are General, wyUpdate, Update & server files and Signing
                if(e.ItemIndex == 0)
                    panGeneral.Focus();
                else if(e.ItemIndex == 1)
                    panClient.Focus();
                else if(e.ItemIndex == 2)
                    panUpdate.Focus();
                else
                    panSigning.Focus();
            }
        }

        //server panel
        private void txtServerFileSite_Leave(object sender, EventArgs e)
        {
            // Restores OK as the Enter key target once focus leaves the site box.
            AcceptButton = btnOK;
        }

        private void txtServerFileSite_Enter(object sender, EventArgs e)
        {
            // Without this, Return in the site box would click OK and close the dialog instead of
            // adding the site through txtSite_KeyDown.
            AcceptButton = null;
        }

        private void btnAddServerSite_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input is ignored; nothing else about the address is
            // checked.
            string newNode = txtServerFileSite.Text.Trim();

            if (newNode != "")
            {
                lstServerSiteMirrors.Nodes.Add(newNode);
                // Selecting the new last node raises AfterSelect, which updates the move and
                // remove buttons; focus returns to the cleared box for the next entry.
                lstServerSiteMirrors.SelectedNode = lstServerSiteMirrors.Nodes[lstServerSiteMirrors.Nodes.Count - 1];
                lstServerSiteMirrors.SelectedNode.EnsureVisible();

                txtServerFileSite.Clear();
                txtServerFileSite.Focus();

                isChanged = true;
            }
        }

        /// <summary>
        /// The event arguments are not used by btnRemoveServerSite_Click, so null is passed.
        /// </summary>
        private void lstSiteMirrors_KeyDown(object sender, KeyEventArgs e)
        {
            //If delete is pressed, remove it
            if (!siteMirrorsKeyDownAlreadyCalled && e.KeyCode == Keys.Delete)
            {
                // ReSharper disable ConditionIsAlwaysTrueOrFalse
                btnRemoveServerSite_Click(sender, null);
                // ReSharper restore ConditionIsAlwaysTrueOrFalse
                siteMirrorsKeyDownAlreadyCalled = true;
            }
        }

        private void lstSiteMirrors_KeyUp(object sender, KeyEventArgs e)
        {
            siteMirrorsKeyDownAlreadyCalled = false;

            // The Apps (context menu) key shows the site menu under the selected node, at its
            // bottom-left corner; with no selection nothing happens.
            TreeView siteList = (TreeView)sender;

            if (siteList.SelectedNode == null)
                return;

            if (e.KeyCode == Keys.Apps)
                ShowSitesMenu(siteList, new System.Drawing.Point(siteList.SelectedNode.Bounds.Left, siteList.SelectedNode.Bounds.Bottom));
        }

        /// <summary>
        /// Move up and Move down copy the enabled state of the matching buttons, which AfterSelect
        /// keeps current, so the menu cannot move past either end of the list.
        /// </summary>
        private void ShowSitesMenu(TreeView siteList, System.Drawing.Point loc)
        {
            //update
            mnuMoveUp.Enabled = btnUpServerSite.Enabled;
            mnuMoveDown.Enabled = btnDownServerSite.Enabled;

            mnuSites.Show(siteList, loc);
        }

        /// <summary>
        /// Does nothing with no selection. Remove is disabled only once the list is empty; the
        /// other buttons are left for AfterSelect to update.
        /// </summary>
        private void btnRemoveServerSite_Click(object sender, EventArgs e)
        {
            if (lstServerSiteMirrors.SelectedNode != null)
            {
                lstServerSiteMirrors.SelectedNode.Remove();
                if (lstServerSiteMirrors.Nodes.Count == 0)
                    btnRemoveServerSite.Enabled = false;

                lstServerSiteMirrors.Focus();

                isChanged = true;
            }
        }

        private void txtSite_KeyDown(object sender, KeyEventArgs e)
        {
            if(!txtSiteKeyDownAlreadyCalled && e.KeyCode == Keys.Return)
            {
                btnAddServerSite_Click(sender, e);
                txtSiteKeyDownAlreadyCalled = true;
            }
        }

        private void txtSite_KeyUp(object sender, KeyEventArgs e)
        {
            txtSiteKeyDownAlreadyCalled = false;
        }

        /// <summary>
        /// Assumes a selected node; the button is enabled only by AfterSelect, which disables it
        /// for the top node.
        /// </summary>
        private void btnUpServerSite_Click(object sender, EventArgs e)
        {
            MoveSite(lstServerSiteMirrors.SelectedNode.Index - 1, lstServerSiteMirrors.SelectedNode);

            lstServerSiteMirrors.Focus();
        }

        private void btnDownServerSite_Click(object sender, EventArgs e)
        {
            // MoveSite removes the node before inserting, so Index + 1 names the slot after the
            // next node: with A, B, C and A selected, A is removed and reinserted at 1, giving B,
            // A, C.
            MoveSite(lstServerSiteMirrors.SelectedNode.Index + 1, lstServerSiteMirrors.SelectedNode);

            lstServerSiteMirrors.Focus();
        }

        private void mnuEditSite_Click(object sender, EventArgs e)
        {
            lstServerSiteMirrors.SelectedNode.BeginEdit();
        }

        //in edit-mode
        private void lstServerSiteMirrors_MouseDown(object sender, MouseEventArgs e)
        {
            // LabelEdit is re-enabled on each mouse press so a click or double-click can start
            // renaming a site.
            lstServerSiteMirrors.LabelEdit = true;
        }

        //after they've edited a label
        private void lstServerSiteMirrors_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when an edit ends without new text, and an unchanged label needs
            // nothing. A blank label removes the site and cancels the edit rather than keeping an
            // empty entry.
            if (e.Label != null && e.Label != e.Node.Text)
            {
                if (e.Label.Trim() == "")
                {
                    btnRemoveServerSite_Click(sender, e);
                    e.CancelEdit = true;
                }
                else
                    isChanged = true;
            }
        }

        private void lstServerSiteMirrors_DoubleClick(object sender, EventArgs e)
        {
            if (((TreeView)sender).SelectedNode != null)
                ((TreeView)sender).SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Sets move buttons by position: the top node can only move down, and only if there are at
        /// least two nodes; the last node can only move up; any other node both ways. Remove is
        /// enabled for any selection.
        /// </summary>
        private void lstServerSiteMirrors_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(lstServerSiteMirrors.SelectedNode != null)
            {
                //top node
                if (lstServerSiteMirrors.SelectedNode.Index == 0)
                {
                    btnDownServerSite.Enabled = lstServerSiteMirrors.Nodes.Count > 1;
                    btnUpServerSite.Enabled = false;
                    btnRemoveServerSite.Enabled = true;
                }
                else if (lstServerSiteMirrors.SelectedNode.Index == (lstServerSiteMirrors.Nodes.Count - 1))
                {
                    btnUpServerSite.Enabled = true;
                    btnDownServerSite.Enabled = false;
                    btnRemoveServerSite.Enabled = true;
                }
                else
                {
                    btnUpServerSite.Enabled = true;
                    btnDownServerSite.Enabled = true;
                    btnRemoveServerSite.Enabled = true;
                }
            }
        }

        /// <summary>
        /// A right click first selects the node under the cursor so the menu acts on it; right
        /// clicks on empty space show no menu.
        /// </summary>
        private void lstServerSiteMirrors_MouseUp(object sender, MouseEventArgs e)
        {
            TreeNode node = lstServerSiteMirrors.GetNodeAt(e.Location);

            //context menu
            if (node != null && e.Button == MouseButtons.Right)
            {
                lstServerSiteMirrors.SelectedNode = node;
                ShowSitesMenu(lstServerSiteMirrors, e.Location);
            }
        }

        private void lstServerSiteMirrors_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Set the drag node and initiate the DragDrop
            if (e.Button == MouseButtons.Left && ((TreeView)sender).Nodes.Count > 1)
                DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void lstServerSiteMirrors_DragOver(object sender, DragEventArgs e)
        {
            // e.X and e.Y are in screen coordinates, so they are converted to the tree's client
            // space before hit testing.
            TreeNode targetNode = lstServerSiteMirrors.GetNodeAt(lstServerSiteMirrors.PointToClient(new System.Drawing.Point(e.X, e.Y)));

            //if user is below the last node
            if (targetNode == null)
            {
                targetNode = lstServerSiteMirrors.Nodes[lstServerSiteMirrors.Nodes.Count - 1];

                // Below the last node the mark goes under it so the item can be dropped at the
                // end; other empty space refuses the drop and clears the mark.
                if (lstServerSiteMirrors.PointToClient(new System.Drawing.Point(e.X, e.Y)).Y >= targetNode.Bounds.Bottom)
                    lstServerSiteMirrors.SetInsertionMark(targetNode, TreeView.InsertType.Below);
                else
                {
                    lstServerSiteMirrors.SetInsertionMark(null, TreeView.InsertType.Below);
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
            else
                lstServerSiteMirrors.SetInsertionMark(targetNode, TreeView.InsertType.Above);

            e.Effect = DragDropEffects.Move;
        }

        private void lstServerSiteMirrors_DragDrop(object sender, DragEventArgs e)
        {
            // The insertion mark from DragOver is cleared before the drop position is worked out
            // again.
            lstServerSiteMirrors.SetInsertionMark(null, TreeView.InsertType.Above);

            TreeNode targetNode = lstServerSiteMirrors.GetNodeAt(lstServerSiteMirrors.PointToClient(new System.Drawing.Point(e.X, e.Y)));

            bool after = false;

            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true))
            {
                // Retrieve the node that was dragged.
                TreeNode draggedNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                if (targetNode == null)
                {
                    targetNode = lstServerSiteMirrors.Nodes[lstServerSiteMirrors.Nodes.Count - 1];

                    //if it wasn't the last node
                    if (lstServerSiteMirrors.PointToClient(new System.Drawing.Point(e.X, e.Y)).Y < targetNode.Bounds.Bottom)
                        targetNode = null;
                    else
                        after = true;
                }

                if (targetNode != null && targetNode != draggedNode)
                {
                    // A drop on a node means "insert above it". Example with A, B, C, D: dragging
                    // A onto C gives idx 2, lowered to 1 because A sits above, and MoveSite(1, A)
                    // yields B, A, C, D. Dragging D onto B keeps idx 1 and yields A, D, B, C.
                    int idx = targetNode.Index;

                    //if it was drug from a higher area to a lower area
                    if (draggedNode.Index < idx)
                        idx--;

                    //the node wasn't moved anywhere
                    if (draggedNode.Index == idx && !after)
                        return;

                    // Dropping below the last node moves past it: dragging A there with A, B, C, D
                    // gives idx 3, lowered to 2, raised to 3, and the result is B, C, D, A.
                    if (after)
                        idx++;

                    MoveSite(idx, draggedNode);
                }
            }
        }

        /// <summary>
        /// newIndex is a position in the list after the node has been removed. Selecting the moved
        /// node raises AfterSelect, which updates the buttons for its new position.
        /// </summary>
        private void MoveSite(int newIndex, TreeNode node)
        {
            //remove and re-add it in the correct place
            node.Remove();
            lstServerSiteMirrors.Nodes.Insert(newIndex, node);

            lstServerSiteMirrors.SelectedNode = node;
            node.EnsureVisible();

            isChanged = true;
        }

        private void lstServerSiteMirrors_DragLeave(object sender, EventArgs e)
        {
            ((TreeView)sender).SetInsertionMark(null, TreeView.InsertType.Below);
        }

        /// <summary>
        /// Shared by the text boxes and directory fields; any text change, including one made by a
        /// generator button, marks the dialog as changed.
        /// </summary>
        private void General_TextChanged(object sender, EventArgs e)
        {
            isChanged = true;
        }

        private void btnNewSignKeys_Click(object sender, EventArgs e)
        {
            //make sure they want to overwrite
            if (txtSignKeys.Text != string.Empty)
            {
                // No is the default button, so pressing Enter keeps the existing keys.
                DialogResult res = MessageBox.Show("Are you sure you want to replace your existing keys?",
                    "Replace existing keys?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);

                if (res == DialogResult.No)
                    return;
            }

            // Writes a new 2048-bit RSA key pair as XML; passing true includes the private
            // parameters as well as the public ones.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048))
                txtSignKeys.Text = rsa.ToXmlString(true);
        }

        private void btnGenerateGUID_Click(object sender, EventArgs e)
        {
            // Replaces the GUID with a freshly generated one in its default hyphenated form, which
            // also sets isChanged through General_TextChanged.
            txtGUID.Text = Guid.NewGuid().ToString();
        }

        private void chkSignUpdates_CheckedChanged(object sender, EventArgs e)
        {
            // Turning signing on with no keys entered generates them at once; since the box is
            // empty, no replace prompt is shown.
            if(chkSignUpdates.Checked && txtSignKeys.Text == string.Empty)
                btnNewSignKeys_Click(null, null);
        }

        private void chkPassEncrypt_CheckedChanged(object sender, EventArgs e)
        {
            // The password box and the store-in-client option are only usable while password
            // encryption is checked.
            chkPassInClient.Enabled = txtPassword.Enabled = chkPassEncrypt.Checked;
        }

        private void linkPasswordHelp_Click(object sender, EventArgs e)
        {
            // Opens the encryption help page with the system's default handler for the address.
            Process.Start("http://docs.example/obtenix/help/encrypt-updates.php");
        }
    }
}
