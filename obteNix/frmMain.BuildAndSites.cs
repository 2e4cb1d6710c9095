/*
 * Drives the main form's build and site-list controls: it edits the current project's languages
 * with merged undo entries, builds the wyUpdate client synchronously, and starts update builds
 * whose progress comes back through ShowProgress. Before a build, `asyncProject` is pointed at the
 * current project so that results, output paths and error navigation reach that project even if
 * another tab is selected later. `asyncStepOn` records which background job is running, so the
 * cancel button knows whether to stop the update builder or the uploader. The version combos keep
 * a valid from/to pair by adjusting each other, with `skipOtherCmbVersion` stopping them from
 * re-triggering one another. One context menu serves both site lists, and its Tag records which
 * list opened it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VistaApi;
using wyDay.Controls;
using wyUpdate.Common;
using TreeView = System.Windows.Forms.TreeView;

namespace obteNix
{
    public partial class frmMain
    {
        /// <summary>
        /// ItemCheck fires before the check state changes, so `e.NewValue` is the state being
        /// applied. While `LoadingProjectFields` is set, the project's language list is left as it
        /// is, because the checks then come from the project itself.
        /// </summary>
        private void listLanguages_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //add or remove languages from the CurrentProject
            if (!LoadingProjectFields)
            {
                if (e.NewValue == CheckState.Checked)
                {
                    CurrentProject.Languages.Add((LanguageInfo)listLanguages.Items[e.Index].Tag);

                    // Called only when a language is added, never when one is removed.
                    Settings.DeselectConflicts((LanguageInfo)listLanguages.Items[e.Index].Tag);
                }
                else
                {
                    CurrentProject.Languages.Remove((LanguageInfo)listLanguages.Items[e.Index].Tag);
                }
            }

            // Successive toggles of this list are merged into one undo entry while it is on top of
            // the undo stack, and that entry holds the items toggled since it was created.
            if (CurrentProject.CanAddToUndoRedo)
            {
                UndoRedoInfo ur = CurrentProject.CanUndo ? (UndoRedoInfo)CurrentProject.UndoStack.Peek() : null;

                // Merging needs the project to be dirty and the top undo entry to belong to this
                // list. Otherwise the toggle starts a new entry below.
                if (CurrentProject.IsDirty && ur != null && ur.ReferenceControl == listLanguages)
                {
                    List<ListViewItem> toggledItems = (List<ListViewItem>) ur.Data;

                    // Toggling an item that is already in the entry puts it back to its earlier
                    // state, so it is removed from the set. For example, checking French and then
                    // unchecking it leaves the set empty.
                    if (toggledItems.Contains(listLanguages.Items[e.Index]))
                    {
                        toggledItems.Remove(listLanguages.Items[e.Index]);
                        if (toggledItems.Count == 0)
                        {
                            // When the set is empty, nothing differs from the state before the
                            // entry, so the entry itself is rolled back and no empty undo step is
                            // left.
                            CurrentProject.RollbackLastUndo();
                        }
                    }
                    else
                    {
                        toggledItems.Add(listLanguages.Items[e.Index]);
                    }
                }
                else
                {
                    CurrentProject.AddUndo(new UndoRedoInfo(designerToolbox.SelectedGroupIndex,
                                                            designerToolbox.SelectedItemIndex,
                                                            null,
                                                            listLanguages,
                                                            new List<ListViewItem> {listLanguages.Items[e.Index]},
                                                            null));
                }
            }
        }

        /// <summary>
        /// Builds the client in the UI thread. Validation errors, a failed save and exceptions all
        /// end in the error panel with no output path stored. On success the output folder is
        /// stored with a trailing backslash and the link to open it is shown.
        /// </summary>
        private void BuildClient(object sender, EventArgs e)
        {
            //used for RestoreProjectFields()
            asyncProject = CurrentProject;

            //build client.
            statusPanel.Text = "Building wyUpdate...";
            ShowStatusPanel();

            // The description combo lists revisions newest first, so the index is reversed into a
            // revision number. With 3 revisions, index 0 gives revision 2, the latest, and index 2
            // gives revision 0.
            int revision = (CurrentProject.Revisions.Count-1) - cmbBuildwyUpdateDescr.SelectedIndex;
            int i;

            // Besides the error list, this gives `i`, the index into `settings` that the build
            // uses below.
            List<ErrorItem> errorItems = CurrentProject.wyUpdateErrors(out i, settings, txtProductName, txtDownloadSite, listLanguages, revision);

            // A project with no filename has never been saved and must be saved before building.
            // `errorItems` may be null when validation found nothing, so it is created before the
            // save error is added.
            if (string.IsNullOrEmpty(CurrentProject.Filename))
                if (!SaveProject(CurrentProject, null))
                {
                    if (errorItems == null)
                        errorItems = new List<ErrorItem>();

                    errorItems.Add(new ErrorItem("You must save your project before you can build wyUpdate.", 2, 0, null));
                }

            //error building client
            if (errorItems != null && errorItems.Count > 0)
            {
                // Hides the result of an earlier successful build so that a stale output link is
                // not shown next to the failure.
                if (linkOpenClientFolder.Visible)
                {
                    lblClientStatus.Visible = false;
                    linkOpenClientFolder.Visible = false;
                }
                
                errorContainer.ClearList();
                errorContainer.AddItems(errorItems);

                ShowStatusErrorPanel("Failed to build wyUpdate");

                return;
            }

            //build client
            try
            {
                //errors may still appear in CurrentProject.ErrorItems
                string clientOutputDir = CurrentProject.BuildClient(settings[i], revision);

                // Reaching this line means the build did not throw. Warnings are still checked
                // below and turn the panel into a warning panel instead of a success panel.
                statusPanel.Text = "wyUpdate built successfully";

                if (CurrentProject.WarningItems.Count > 0) //warnings/information
                {
                    errorContainer.ClearList();
                    // Warning items may carry enum placeholders in place of controls. They are
                    // swapped for real controls before being listed so that double-clicking them
                    // can focus something.
                    FixUpErrorItems(CurrentProject.WarningItems);
                    errorContainer.AddItems(CurrentProject.WarningItems);

                    statusPanel.Text += " (with warnings)";
                    ShowStatusWarningPanel();
                }
                else //sucess
                {
                    progress.Hide();
                    btnCancelWorkQue.Hide();
                    statusPanel.Sucess();
                }

                //client button
                lblClientStatus.Visible = true;
                lblClientStatus.Text = "wyUpdate built successfully.";

                linkOpenClientFolder.Visible = true;

                // The trailing backslash makes the path clearly a folder when it is opened with
                // Process.Start.
                CurrentProject.BuiltWUOutput = clientOutputDir;
                if (!CurrentProject.BuiltWUOutput.EndsWith("\\")) CurrentProject.BuiltWUOutput += '\\';

                // Places the link right after the label's text.
                linkOpenClientFolder.Left = lblClientStatus.Right;

            }
            catch (Exception ex)
            {
                // On an exception, the exception message comes first, followed by any warnings
                // collected before the failure.
                if (linkOpenClientFolder.Visible)
                {
                    lblClientStatus.Visible = false;
                    linkOpenClientFolder.Visible = false;
                }

                errorContainer.ClearList();
                errorContainer.AddItem(new ErrorItem(ex.Message, 2, 0, null));
                if (CurrentProject.WarningItems.Count > 0) //warnings/information
                {
                    FixUpErrorItems(CurrentProject.WarningItems);
                    errorContainer.AddItems(CurrentProject.WarningItems);
                }

                ShowStatusErrorPanel("Failed to build wyUpdate");
            }

        }

        /// <summary>
        /// Opens the client output folder in the shell. Any failure, such as a folder that was
        /// deleted later, is reported in a message box and is not thrown.
        /// </summary>
        private void linkOpenClientFolder_Click(object sender, EventArgs e)
        {
            if (CurrentProject.BuiltWUOutput != null)
            {
                try
                {
                    Process.Start(CurrentProject.BuiltWUOutput);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to open the folder: " + ex.Message, "Failed to open folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Rebuilds the three version combos from the project's revisions, newest first. Combo
        /// index k therefore stands for revision Count-1-k, which is the mapping BuildClient and
        /// BuildUpdate reverse.
        /// </summary>
        void RefreshVersionToFromCombos()
        {
            //add the versions the "from" and "to" combo boxes

            //clear items first
            cmbVersionUpdateFrom.ClearList();
            cmbVersionUpdateTo.ClearList();
            cmbBuildwyUpdateDescr.ClearList();

            //start from the latest version
            for (int i = CurrentProject.Revisions.Count - 1; i >= 0; i--)
            {
                // The newest revision gets the special wording. In the "from" combo, index 0 means
                // updating from every older version.
                if (i == CurrentProject.Revisions.Count - 1)
                {
                    cmbVersionUpdateFrom.Items.Add("all previous versions");
                    cmbVersionUpdateTo.Items.Add("the latest version (" + CurrentProject.Revisions[i].Version + ")");
                }
                else
                {
                    // The revision just below the latest gets no "and newer" suffix. With 4
                    // revisions, the "from" list reads: all previous versions, version r2, version
                    // r1 and newer, version r0 and newer.
                    cmbVersionUpdateFrom.Items.Add("version " + CurrentProject.Revisions[i].Version + 
                                                   (i != CurrentProject.Revisions.Count-2 ? 
                                                   " and newer" : 
                                                   ""));
                    cmbVersionUpdateTo.Items.Add("version " + CurrentProject.Revisions[i].Version);
                }

                cmbBuildwyUpdateDescr.Items.Add(CurrentProject.Revisions[i].Version + " of " + (
                                                                                               String.IsNullOrEmpty(
                                                                                                   CurrentProject.ProductName)
                                                                                                   ? "your product"
                                                                                                   : CurrentProject.
                                                                                                         ProductName) +
                                                ".");
            }

            //select first item in the list
            cmbVersionUpdateTo.SelectedIndex = 0;
            // Selecting index 0 in both combos means "from all previous versions to the latest",
            // which is always a valid pair.
            cmbVersionUpdateFrom.SelectedIndex = 0;
            cmbBuildwyUpdateDescr.SelectedIndex = 0;
            
            //set up labels and visibility
            if (CurrentProject.Revisions.Count > 1)
            {
                cmbVersionUpdateTo.Text = "to ";
                // Called directly so that the "to" combo is placed to the right of the "from"
                // combo even when the selected index did not change.
                cmbVersionUpdateFrom_SelectedIndexChanged(null, null);

                cmbVersionUpdateFrom.Visible = true;
            }
            else
            {
                // With a single revision there is nothing to choose from, so the "from" combo is
                // hidden and the "to" combo takes its place.
                cmbVersionUpdateTo.Text = "Create the update to ";
                cmbVersionUpdateTo.Left = cmbVersionUpdateFrom.Left;

                cmbVersionUpdateFrom.Visible = false;
            }

            // Marks the combos as matching the project's revisions.
            CurrentProject.VersionDataDirty = false;
        }

        /// <summary>
        /// Keeps the "to" combo beside the "from" combo. It also forces "to" to a newer revision
        /// than a specific "from" revision, since a lower index means a newer revision.
        /// </summary>
        private void cmbVersionUpdateFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            //update cmbVersionUpdateTo position
            cmbVersionUpdateTo.Left = cmbVersionUpdateFrom.Right + 10;

            //validation
            if (!skipOtherCmbVersion //avoid recursion 
                && cmbVersionUpdateFrom.SelectedIndex != 0 //can be greater than(higher versions) an all versions update
                && cmbVersionUpdateFrom.SelectedIndex <= cmbVersionUpdateTo.SelectedIndex) //older(versions) updates can't be less than or equal to the new version
            {
                // The flag stops the "to" handler, which this assignment triggers, from adjusting
                // "from" again. Example: with "to" at index 2 and "from" set to 1, "to" becomes 0.
                skipOtherCmbVersion = true;
                cmbVersionUpdateTo.SelectedIndex = cmbVersionUpdateFrom.SelectedIndex - 1;
                skipOtherCmbVersion = false;
            }
        }

        /// <summary>
        /// Keeps "from" older than "to" when "to" changes. If "to" is the oldest revision, nothing
        /// older exists, so "from" falls back to "all previous versions".
        /// </summary>
        private void cmbVersionUpdateTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            //validation
            if (!skipOtherCmbVersion)
            {
                // Both combos have one item per revision, so `Items.Count-1` is the oldest
                // revision in either list.
                if (cmbVersionUpdateFrom.SelectedIndex != 0 //avoid "all versions" updates
                    && cmbVersionUpdateTo.SelectedIndex != cmbVersionUpdateFrom.Items.Count-1 //can be less than newer(versions) updates
                    && cmbVersionUpdateTo.SelectedIndex >= cmbVersionUpdateFrom.SelectedIndex) //newer(these) updates can't be greater than or equal to the old version
                {
                    // Example: with "from" at index 2 and "to" set to 2, "from" moves to 3, the
                    // next older revision.
                    skipOtherCmbVersion = true;
                    cmbVersionUpdateFrom.SelectedIndex = cmbVersionUpdateTo.SelectedIndex + 1;
                    skipOtherCmbVersion = false;
                }
                else if (cmbVersionUpdateFrom.Visible && //multiple versions available
                         cmbVersionUpdateTo.SelectedIndex == cmbVersionUpdateFrom.Items.Count - 1) //can be less than or equal to "all versions" updates
                {
                    skipOtherCmbVersion = true;
                    // Index 0, "all previous versions", is the only valid "from" left when "to" is
                    // the oldest revision.
                    cmbVersionUpdateFrom.SelectedIndex = 0;
                    skipOtherCmbVersion = false;
                }
            }
        }

        /// <summary>
        /// Entry point for an update build. The project must be saved first. If the save fails, the
        /// method returns before the async buttons are disabled, so they stay usable.
        /// </summary>
        private void btnBuildUpdate_Click(object sender, EventArgs e)
        {
            asyncProject = CurrentProject;

            //make sure the project gets saved
            if (CurrentProject.NeedsToBeSaved && !SaveProject(CurrentProject, null))
            {
                errorContainer.ClearList();
                errorContainer.AddItem(new ErrorItem("The project " + (String.IsNullOrEmpty(CurrentProject.Filename)?"file":CurrentProject.Filename) + " must be saved before the update can be built.",
                    -1,
                    -1, null));
                ShowStatusErrorPanel("You must save the project before building update.");
                return;
            }

            // The build, update and upload buttons stay disabled until ShowProgress reports
            // completion or BuildUpdate fails.
            AsyncButtonsEnabled = false;

            statusPanel.Text = "Building updates...";
            ShowStatusPanel();

            BuildUpdate();
        }

        /// <summary>
        /// Turns the combo choices into revision numbers, validates them and starts the
        /// asynchronous builder. `asyncStepOn` is set only after the build has started.
        /// </summary>
        void BuildUpdate()
        {
            // Index 0 of "from" means all previous versions, which maps to revision 0. Otherwise
            // the index is reversed: with 4 revisions, index 1 gives revision 2.
            int oldRevision = cmbVersionUpdateFrom.SelectedIndex == 0? 0 : (CurrentProject.Revisions.Count - (1 + cmbVersionUpdateFrom.SelectedIndex));
            int newRevision = CurrentProject.Revisions.Count - (1 + cmbVersionUpdateTo.SelectedIndex);

            // Returns null when there are no errors, so a non-null list always means failure here.
            List<ErrorItem> errorItems = CurrentProject.UpdateErrors(oldRevision, newRevision);

            if (errorItems != null)
            {
                errorContainer.ClearList();
                FixUpErrorItems(errorItems);
                errorContainer.AddItems(errorItems);

                ShowStatusErrorPanel("Failed to build the updates");
                AsyncButtonsEnabled = true;
                return;
            }

            // The builder reports back through ShowProgress, which finishes the job and re-enables
            // the buttons.
            updateBuilder = new UpdateBuilder(this, new ProgressDelegate(ShowProgress));

            // A false result means the build could not start, and the reasons are left in the
            // project's ErrorItems.
            if (!CurrentProject.BuildUpdate(oldRevision, newRevision, updateBuilder, CurrentProject.CreateCatchAllUpdate))
            {
                AsyncButtonsEnabled = true;

                errorContainer.ClearList();
                errorContainer.AddItems(CurrentProject.ErrorItems);

                ShowStatusErrorPanel("Failed to build the updates");
                return;
            }

            asyncStepOn = AsyncStepOn.BuildingUpdate; //now building update files
        }

        /// <summary>
        /// Project code stores a Project.UpdateErrorControls value in ControlToFocus where it
        /// cannot refer to form controls. Each such value is replaced here by the matching form
        /// control. Items that hold a real control or nothing are skipped, and enum values not
        /// listed in the switch are left unchanged.
        /// </summary>
        void FixUpErrorItems(List<ErrorItem> errorItems)
        {
            foreach (ErrorItem ei in errorItems)
            {
                if (ei.ControlToFocus == null ||
                    ei.ControlToFocus.GetType() != typeof (Project.UpdateErrorControls))
                    continue;

                switch ((Project.UpdateErrorControls) ei.ControlToFocus)
                {
                    case Project.UpdateErrorControls.lstDownloadSites:
                        ei.ControlToFocus = lstDownloadSites;
                        break;
                    case Project.UpdateErrorControls.txtDownloadSite:
                        ei.ControlToFocus = txtDownloadSite;
                        break;
                    case Project.UpdateErrorControls.btnBuildUpdate:
                        ei.ControlToFocus = btnBuildUpdate;
                        break;
                    // The FTP placeholder maps to the upload-site button.
                    case Project.UpdateErrorControls.btnNewFTPUploadSite:
                        ei.ControlToFocus = btnNewUploadSite;
                        break;
                }
            }
        }

        /// <summary>
        /// Progress callback from the update builder. Values outside 0 to 100 leave the bar
        /// unchanged, and an empty status string keeps the current text. When `done` is set, the
        /// method finishes the job as success, failure or cancellation.
        /// </summary>
        void ShowProgress(int percentDone, bool done, string extraStatus, Exception ex)
        {
            if (percentDone >= 0 && percentDone <= 100)
                progress.Value = percentDone;

            if (extraStatus != statusPanel.Text && extraStatus != "")
                statusPanel.Text = extraStatus;

            if (done)
            {
                // Marks the job as finished so the cancel button no longer targets this builder.
                asyncStepOn = AsyncStepOn.Idle;

                AsyncButtonsEnabled = true;

                progress.Value = 0;

                // Success requires both no exception and no cancellation. `asyncProject` is used
                // instead of CurrentProject because the user may have switched projects during the
                // build.
                if (ex == null && !updateBuilder.IsCancelled())
                {
                    lblUpdateStatus.Visible = true;
                    linkOpenUpdateFolder.Visible = true;

                    //remove the filename of the update file and setting the new path
                    asyncProject.BuiltUpdatesOutput =
                        Path.GetDirectoryName(asyncProject.UpdateLocalFilenames[asyncProject.UpdateLocalFilenames.Count - 1]) + '\\';

                    linkOpenUpdateFolder.Left = lblUpdateStatus.Right;

                    asyncProject.IsDirty = true; //update was built, so latest version data changed (UpdateLocalHashes)
                    asyncProject.DirtyUpPast(); //make sure that the whole project is saved next time ([filename of new update] data changed)

                    if (asyncProject.WarningItems.Count > 0) //warnings/information
                    {
                        errorContainer.ClearList();
                        errorContainer.AddItems(asyncProject.WarningItems);

                        statusPanel.Text += " (with warnings)";
                        ShowStatusWarningPanel();
                    }
                    else
                    {
                        progress.Hide();
                        btnCancelWorkQue.Hide();
                        statusPanel.Sucess();
                    }
                }
                else if (ex != null)
                {
                    // The exception message is listed first, followed by any warnings gathered
                    // before the failure.
                    errorContainer.ClearList();
                    errorContainer.AddItem(new ErrorItem(ex.Message, -1, -1, null));

                    ShowStatusErrorPanel("Failed to build update files");

                    //update not built, so delete the UpdateLocalFilenames
                    asyncProject.UpdateLocalFilenames.Clear();
                    asyncProject.UpdateLocalFilenamesVersion = null;
                    errorContainer.AddItems(asyncProject.WarningItems);
                }
                else if (updateBuilder.IsCancelled())
                {
                    //update not built, so delete the UpdateLocalFilenames
                    asyncProject.UpdateLocalFilenames.Clear();
                    asyncProject.UpdateLocalFilenamesVersion = null;
                }
            }
        }

        /// <summary>
        /// Opens the update output folder of the selected project, which may differ from the
        /// project that was last built. Failures are shown in a message box.
        /// </summary>
        void linkOpenUpdateFolder_Click(object sender, EventArgs e)
        {
            if (CurrentProject.BuiltUpdatesOutput != null)
            {
                try
                {
                    Process.Start(CurrentProject.BuiltUpdatesOutput);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to open the folder: " + ex.Message, "Failed to open folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #region contextmenu http mirrors thing

        /// <summary>
        /// Each of these three menu handlers sets the mirror type of the selected download site,
        /// and the project updates the tree it is given.
        /// </summary>
        private void mnuBothServerUpdate_Click(object sender, EventArgs e)
        {
            //server and update
            CurrentProject.ChangeSiteType(lstDownloadSites.SelectedNode, MirrorType.Both, lstDownloadSites);
        }

        private void mnuJustServer_Click(object sender, EventArgs e)
        {
            //just server
            CurrentProject.ChangeSiteType(lstDownloadSites.SelectedNode, MirrorType.Server, lstDownloadSites);
        }

        private void mnuJustUpdate_Click(object sender, EventArgs e)
        {
            //just update
            CurrentProject.ChangeSiteType(lstDownloadSites.SelectedNode, MirrorType.Update, lstDownloadSites);
        }
        #endregion

        /// <summary>
        /// Adds the typed download site after trimming it and making it a valid site. Blank input
        /// only shows a tooltip for five seconds and keeps focus in the box.
        /// </summary>
        private void btnAddSite_Click(object sender, EventArgs e)
        {
            string mirrorSite = txtDownloadSite.Text.Trim();

            if (mirrorSite==string.Empty)
            {
                errorTooltip.ToolTipTitle = "Type your site";
                errorTooltip.Show("Enter your download site location in this textbox then click the \"Add site\" button.\r\nThe gray text disappears when you start typing.", txtDownloadSite, 0, txtDownloadSite.Height, 5000);
                txtDownloadSite.Focus();
                return;
            }

            // The box is cleared and focused again afterwards so the next site can be typed at
            // once.
            CurrentProject.AddListItem(MakeValidSite(mirrorSite), lstDownloadSites);

            txtDownloadSite.Clear();
            txtDownloadSite.Focus();
        }

        static string MakeValidSite(string site)
        {
            int siteLen = site.Length;

            if (siteLen > 6)
            {
                if (site.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                    site.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    return site;
            }

            if (siteLen > 5 && site.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
                return site;

            if (siteLen > 7 && site.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return site;

            // Unlike the scheme checks, this prefix test is case-sensitive.
            if (siteLen > 11 && site.StartsWith("%updatepath%"))
                return site;

            return "http://" + site;
        }

        /// <summary>
        /// Removes the selected download site. The remove button is disabled once the list is empty
        /// because nothing is left to select.
        /// </summary>
        private void btnRemoveSite_Click(object sender, EventArgs e)
        {
            if (lstDownloadSites.SelectedNode != null)
            {
                CurrentProject.RemoveListItem(lstDownloadSites.SelectedNode, SiteType.Sites, lstDownloadSites);

                if (lstDownloadSites.Nodes.Count == 0)
                    btnRemoveServerSite.Enabled = false;

                lstDownloadSites.Focus();
            }
        }

        /// <summary>
        /// These move buttons shift the selected site up or down by one. The buttons are enabled in
        /// lstSiteMirrors_AfterSelect only when a move in that direction is possible.
        /// </summary>
        private void btnUpSite_Click(object sender, EventArgs e)
        {
            CurrentProject.MoveSite(lstDownloadSites.SelectedNode, lstDownloadSites.SelectedNode.Index - 1, SiteType.Sites, lstDownloadSites);

            lstDownloadSites.Focus();
        }

        private void btnDownSite_Click(object sender, EventArgs e)
        {
            CurrentProject.MoveSite(lstDownloadSites.SelectedNode, lstDownloadSites.SelectedNode.Index + 1, SiteType.Sites, lstDownloadSites);

            lstDownloadSites.Focus();
        }

        /// <summary>
        /// KeyDown repeats while Enter is held. The flag limits each press to one add, and KeyUp
        /// clears it.
        /// </summary>
        private void txtSite_KeyDown(object sender, KeyEventArgs e)
        {
            if (!txtSiteKeyDownAlreadyCalled && e.KeyCode == Keys.Return)
            {
                btnAddSite_Click(sender, e);
                txtSiteKeyDownAlreadyCalled = true;
            }
        }

        private void txtSite_KeyUp(object sender, KeyEventArgs e)
        {
            //avoid the system button sound
            txtSiteKeyDownAlreadyCalled = false;
        }


        /// <summary>
        /// Label editing is turned on only when the mouse is pressed, so editing starts from a
        /// click or double-click on the list.
        /// </summary>
        void lstSiteMirrors_MouseDown(object sender, MouseEventArgs e)
        {
            ((TreeView)sender).LabelEdit = true; //enable label editing (hides the textbox after the label is edited)
        }

        /// <summary>
        /// Fills the edit box with the node's current text.
        /// </summary>
        private void lstSiteMirrors_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            //set to label's value
            ((VistaApi.TreeView) sender).LabelEditText = e.Node.Text;
        }

        /// <summary>
        /// The edit is always cancelled because the project rebuilds the list itself. `e.Label` is
        /// null when the user cancels the edit.
        /// </summary>
        private void lstSiteMirrors_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true; //no reason to change the label, as the list is rebuilt

            if (e.Label != null)
            {//something was typed

                string renameMirror = e.Label.Trim();

                // Clearing the text removes the site, just like the remove button, which acts on
                // the selected node.
                if (renameMirror == string.Empty) //remove if renamed to nothing
                {
                    btnRemoveSite_Click(sender, e);
                    return;
                }

                CurrentProject.RenameListItem(e.Node, MakeValidSite(renameMirror), (TreeView)sender, SiteType.Sites);
            }
        }

        /// <summary>
        /// A double-click starts editing the selected node's label.
        /// </summary>
        private void lstSiteMirrors_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (((TreeView)sender).SelectedNode != null)
                ((TreeView)sender).SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Delete removes the selected site once per key press. The flag is cleared in KeyUp, so a
        /// held key does not remove several sites.
        /// </summary>
        private void lstSiteMirrors_KeyDown(object sender, KeyEventArgs e)
        {
            //avoid the system button sound
            if (!siteMirrorsKeyDownAlreadyCalled && e.KeyCode == Keys.Delete)
            {
                btnRemoveSite_Click(sender, null);
                siteMirrorsKeyDownAlreadyCalled = true;
            }
        }

        private void lstSiteMirrors_KeyUp(object sender, KeyEventArgs e)
        {
            siteMirrorsKeyDownAlreadyCalled = false;
            if (((TreeView) sender).SelectedNode == null)
                return;

            // The Apps (context menu) key opens the site menu at the bottom-left corner of the
            // selected node.
            if (e.KeyCode == Keys.Apps)
            {
                ShowSitesMenu((TreeView)sender, new Point(((TreeView)sender).SelectedNode.Bounds.Left, ((TreeView)sender).SelectedNode.Bounds.Bottom));
            }
        }

        /// <summary>
        /// Example: with 3 sites and index 2 selected, "up" is enabled and "down" is disabled. When
        /// nothing is selected, the buttons keep their current state.
        /// </summary>
        private void lstSiteMirrors_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (lstDownloadSites.SelectedNode != null)
            {
                btnUpServerSite.Enabled = (lstDownloadSites.SelectedNode.Index != 0);
                
                btnDownServerSite.Enabled = lstDownloadSites.Nodes.Count > 1 &&
                                            lstDownloadSites.SelectedNode.Index < lstDownloadSites.Nodes.Count - 1;

                btnRemoveServerSite.Enabled = true;
            }
        }

        /// <summary>
        /// Dragging needs the left button and at least two sites, since one site cannot be
        /// reordered.
        /// </summary>
        void lstSiteMirrors_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left && ((TreeView)sender).Nodes.Count > 1)
                // Set the drag node and initiate the DragDrop 
                DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Shows where a dragged site would land: before the node under the pointer, or after the
        /// last node when the pointer is below it. Anywhere else the drop is refused.
        /// </summary>
        void lstSiteMirrors_DragOver(object sender, DragEventArgs e)
        {
            // Retrieve the client coordinates of the mouse position. 
            TreeNode hoverNode = ((TreeView)sender).GetNodeAt(((TreeView)sender).PointToClient(new Point(e.X, e.Y)));

            // GetNodeAt returns null in empty space. The drop is valid only if the pointer is at
            // or below the bottom of the last node.
            if (hoverNode == null)
            {//below items in the list
                hoverNode = ((TreeView) sender).Nodes[((TreeView) sender).Nodes.Count - 1];

                if (((TreeView)sender).PointToClient(new Point(e.X, e.Y)).Y >= hoverNode.Bounds.Bottom)
                    ((VistaApi.TreeView)sender).SetInsertionMark(hoverNode, VistaApi.TreeView.InsertType.After);
                else
                {
                    ((VistaApi.TreeView)sender).SetInsertionMark(null, VistaApi.TreeView.InsertType.After);

                    //query if drop not valid
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
            else
            {//directly on item
                ((VistaApi.TreeView)sender).SetInsertionMark(hoverNode, VistaApi.TreeView.InsertType.Before);
            }

            // Reached both over a node and below the last node.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves the dragged node to just before the node under the pointer, or to the end when it
        /// is dropped below the last node. The target index is counted as if the dragged node had
        /// been taken out of the list.
        /// </summary>
        void lstSiteMirrors_DragDrop(object sender, DragEventArgs e)
        {
            //remove insertion mark
            ((VistaApi.TreeView)sender).SetInsertionMark(null, VistaApi.TreeView.InsertType.Before);
            
            // Retrieve the client coordinates of the mouse position. 
            TreeNode hoverNode = ((TreeView)sender).GetNodeAt(((TreeView)sender).PointToClient(new Point(e.X, e.Y)));

            // Set when the drop is below the last node, meaning the node should become the last
            // one.
            bool goingLast = false;
             
            // If the drag node data is available, get it 
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode).FullName, true))
            {
                TreeNode dragNode = (TreeNode) e.Data.GetData(typeof(System.Windows.Forms.TreeNode).FullName);

                if (hoverNode == null)
                {//at the end of the list(below the item)
                    // As in DragOver, empty space counts as a drop target only below the last
                    // node's bottom edge.
                    hoverNode = ((TreeView)sender).Nodes[((TreeView)sender).Nodes.Count - 1];

                    //ignore if
                    if (((TreeView)sender).PointToClient(new Point(e.X, e.Y)).Y < hoverNode.Bounds.Bottom)
                        hoverNode = null;
                    else
                        goingLast = true;
                }

                if (hoverNode != null && hoverNode != dragNode)
                {//don't allow a node be placed directly on itself

                    int newIndex = hoverNode.Index; //the index the dragNode should be *before*(at) 

                    // Taking out a node that sits above the target shifts the target up by one.
                    // Example with A,B,C,D: dropping A on C gives index 1, so A lands just before
                    // C.
                    if (dragNode.Index < newIndex)//adjust index
                        newIndex--;

                    // Dropping B on C gives index 1, which is B's own index. B is already right
                    // before C, so nothing moves.
                    if (dragNode.Index == newIndex && !goingLast)
                        return; //no big deal

                    // Example: dropping B below D gives hover index 3, adjusted to 2, then 3. The
                    // result is A,C,D,B.
                    if (goingLast)
                        newIndex++; //old item needs to go after the item once pointed to

                    CurrentProject.MoveSite(dragNode, newIndex,  SiteType.Sites, (TreeView)sender);
                }
            }
        }

        /// <summary>
        /// Setting this enables or disables the client-build, update-build and upload buttons
        /// together, so only one job runs at a time.
        /// </summary>
        public bool AsyncButtonsEnabled
        {
            get { return m_AsyncButtonsEnabled; }
            set
            {
                btnBuildwyUpdate.Enabled = value;
                btnBuildUpdate.Enabled = value;
                btnUploadUpdates.Enabled = value;

                m_AsyncButtonsEnabled = value;
            }
        }

        /// <summary>
        /// Switches the status panel into progress mode: the cancel button and a zeroed progress
        /// bar are shown, and the details and hide buttons are hidden.
        /// </summary>
        void ShowStatusPanel()
        {
            btnStatusDetails.Hide();
            btnStatusHide.Hide();

            btnCancelWorkQue.Show();

            progress.Value = 0;
            progress.Show();

            statusPanel.Show();
        }

        /// <summary>
        /// Switches the panel into error mode. It hides the progress controls and shows the details
        /// button with focus, so the error list can be opened straight away.
        /// </summary>
        void ShowStatusErrorPanel(string title)
        {
            //start status anim (will change because of fail())
            statusPanel.Text = title;
            statusPanel.Show();

            //update status
            statusPanel.Fail();
            progress.Hide();
            btnCancelWorkQue.Hide();

            btnStatusDetails.Show();
            btnStatusHide.Show();
            btnStatusDetails.Focus();
        }

        /// <summary>
        /// Like the error panel but with the warning style. The status text is not set here, so
        /// callers set it first.
        /// </summary>
        void ShowStatusWarningPanel()
        {
            statusPanel.Show();

            statusPanel.Warn();
            progress.Hide();
            btnCancelWorkQue.Hide();

            btnStatusDetails.Show();
            btnStatusHide.Show();
            btnStatusDetails.Focus();
        }

        /// <summary>
        /// Cancels whichever background job `asyncStepOn` points to, then hides the panel in every
        /// case. For an update build, the cancellation is handled later in ShowProgress when it
        /// receives `done`.
        /// </summary>
        private void btnCancelWorkQue_Click(object sender, EventArgs e)
        {
            if (asyncStepOn == AsyncStepOn.BuildingUpdate && updateBuilder != null)
            {
                updateBuilder.Cancel();
            }
            else if (asyncStepOn == AsyncStepOn.UploadingFiles && uploader != null)
            {
                uploader.Cancel();
            }
            
            progress.Hide();
            statusPanel.Hide();
        }

        private void btnStatusHide_Click(object sender, EventArgs e)
        {
            statusPanel.Hide();
        }

        /// <summary>
        /// Opens the error list popup next to the details button.
        /// </summary>
        private void btnStatusDetails_Click(object sender, EventArgs e)
        {
            errorPopup.Show(sender as Button);
        }

        /// <summary>
        /// Moves the UI to the source of a double-clicked error: its project tab, designer section,
        /// revision tab, control and tree node, in that order. Afterwards the popup is closed.
        /// </summary>
        void errorContainer_ItemDoubleClicked(object sender, ErrorItem e)
        {
            if (asyncProject!=null)
            {
                // Tab 0 is the start page, so project tabs are offset by one. A project that is no
                // longer open gives -1+1 = 0 and is skipped.
                int pIndex = Projects.IndexOf(asyncProject) + 1;
                if (pIndex > 0)
                    ProjectsTabStrip.Select(pIndex); //+1 to skip the startpage tab
            }

            // A value of -1 in DesignerGroup or Revision means the error does not point to that
            // part of the UI.
            if (e.DesignerGroup!=-1)
                designerToolbox.Select(e.DesignerGroup, e.DesignerSubsection);

            if (e.Revision != -1)
                RevisionsTabStrip.Select(e.Revision);
            if (e.ControlToFocus != null)
                ((Control)e.ControlToFocus).Focus();

            // When a tree node is attached, the node is selected and scrolled into view. Its own
            // TreeView is used when the error names no control.
            if (e.ExtraData!=null && e.ExtraData.GetType()==typeof(TreeNode))
            {
                if (e.ControlToFocus == null)
                {//Use a mirror as the control to focus
                    e.ControlToFocus = ((TreeNode)e.ExtraData).TreeView;
                    ((Control)e.ControlToFocus).Focus();
                }

                ((TreeView) e.ControlToFocus).SelectedNode = (TreeNode) e.ExtraData;
                ((TreeView) e.ControlToFocus).SelectedNode.EnsureVisible();
            }

            errorPopup.Hide();
        }

        /// <summary>
        /// A right-click opens the site menu only over a node, after selecting that node. The menu
        /// reads the selected node's mirror type.
        /// </summary>
        private void lstServerSiteMirrors_MouseUp(object sender, MouseEventArgs e)
        {
            TreeNode nodeAt = lstDownloadSites.GetNodeAt(e.Location);

            if (nodeAt != null && e.Button == MouseButtons.Right)
            {
                lstDownloadSites.SelectedNode = nodeAt;
                ShowSitesMenu(lstDownloadSites, e.Location);
            }
        }

        /// <summary>
        /// Sets up the shared menu for the download-site list. The three mirror-type items are
        /// checked to match the selected node's Tag.
        /// </summary>
        void ShowSitesMenu(TreeView siteList, Point loc)
        {
            //site menu items
            mnuAddNewSite.Visible = false;
            mnuSitesSep.Visible = true;
            mnuBothServerUpdate.Visible = true;
            mnuJustServer.Visible = true;
            mnuJustUpdate.Visible = true;

            mnuBothServerUpdate.Checked = ((MirrorType)siteList.SelectedNode.Tag == MirrorType.Both);
            mnuJustServer.Checked = ((MirrorType)siteList.SelectedNode.Tag == MirrorType.Server);
            mnuJustUpdate.Checked = ((MirrorType)siteList.SelectedNode.Tag == MirrorType.Update);

            // If the menu was last set up for the upload list, the remove text is restored, and
            // the edit and remove items are enabled again because ShowFTPMenu may have disabled
            // them.
            if (mnuSites.Tag != null && (SiteType)mnuSites.Tag == SiteType.Upload)
            {
                //for the ftp upload site list
                mnuRemoveSite.Text = "Delete site";

                mnuEditSite.Enabled = true;
                mnuRemoveSite.Enabled = true;
            }

            // The Tag tells editSiteMenu_Click which list the menu was opened from.
            mnuSites.Tag = SiteType.Sites;
            mnuSites.Show(siteList, loc);
        }
        
        /// <summary>
        /// A right-click anywhere in the upload list opens the menu. Editing and deleting are
        /// offered only when the click was on a node.
        /// </summary>
        private void lstFTPUploadSites_MouseUp(object sender, MouseEventArgs e)
        {
            TreeNode nodeAt = lstUploadSites.GetNodeAt(e.Location);

            if (e.Button == MouseButtons.Right)
            {
                //select item
                if (nodeAt != null)
                    lstUploadSites.SelectedNode = nodeAt;

                ShowFTPMenu(e.Location, nodeAt!=null);
            }
        }

        void ShowFTPMenu(Point loc, bool nodeSelected)
        {
            // "Add new site" follows the state of the new-upload-site button.
            mnuAddNewSite.Enabled = btnNewUploadSite.Enabled;

            //Disallow the user from editing/deleting while the list is in a critial state
            mnuEditSite.Enabled = nodeSelected;
            mnuRemoveSite.Enabled = nodeSelected;

            //show ftp menu items
            mnuAddNewSite.Visible = true;
            mnuSitesSep.Visible = false;
            mnuBothServerUpdate.Visible = false;
            mnuJustServer.Visible = false;
            mnuJustUpdate.Visible = false;

            mnuSites.Tag = SiteType.Upload;
            mnuSites.Show(lstUploadSites, loc);
        }

        /// <summary>
        /// Uses the menu's Tag to decide what "edit" means: a label edit in the download list, or
        /// the upload-site edit handler.
        /// </summary>
        private void editSiteMenu_Click(object sender, EventArgs e)
        {
            switch ((SiteType)mnuSites.Tag)
            {
                case SiteType.Sites:
                    lstDownloadSites.SelectedNode.BeginEdit();
                    break;
                case SiteType.Upload:
                    btnEditUploadSite_Click(sender, e);
                    break;
            }
        }
    }
}
