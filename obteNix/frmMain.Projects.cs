using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using obteNix.Properties;
using wyDay.Controls;
using System.Text.RegularExpressions;

namespace obteNix
{
    public partial class frmMain : Form
    {
        #region "Project Menu"

        private void NewProject(object sender, EventArgs e)
        {
            // Trial use is counted each time a project is created or opened while in trial mode.
            if (IsLimitedFunctionality)
            {
                new frmTrialExpired().ShowDialog(this);
                return;
            }

            if (ProductKeyType == ProductKeyType.Nothing)
                settings.Trial.UseTrial();
            
            if (!designerBeenSetup)
                SetupDesigner();

            //loop through all existing tabs and see if there is any that doesn't have a
            //project associated with it
            for (int i = 0; i < Projects.Count; i++)
            {
                if (!Projects[i].IsDirty && string.IsNullOrEmpty(Projects[i].Filename))
                {
                    // Tab 0 is the start page, so project i is at tab i + 1.
                    ProjectsTabStrip.Select(i + 1); //adjust index by 1 because of the start page
                    return;
                }
            }

            //add a new, untitled project tab
            Project newProject = new Project(treeRegistry);
            AddProject(newProject);
        }

        private void ProjectHistoryList_HistoryClicked(object sender, ProjectHistory p)
        {
            OpenProjectFile(p.FullDirectory, false);
        }

        private void OpenProject_Click(object sender, EventArgs e)
        {
            using (VistaApi.OpenFileDialog fileDiag = new VistaApi.OpenFileDialog())
            {
                fileDiag.Filter = "obteNix project (*.wyp)|*.wyp;*.iup|All Files|*.*"; //*.iup is legacy

                if (fileDiag.ShowDialog() == DialogResult.OK)
                    OpenProjectFile(fileDiag.FileName, true);
            }
        }

        /// <summary>
        /// Opens a project file (if it isn't already open and switches to the project)
        /// 
        /// This function loads the project, handles errors, and adds it to the recent projects list.
        /// </summary>
        /// <param name="filename">The project path to open.</param>
        /// <param name="addToProjectHistory">if set to <c>true</c> [add to project history].</param>
        private void OpenProjectFile(string filename, bool addToProjectHistory)
        {
            if (IsLimitedFunctionality)
            {
                new frmTrialExpired().ShowDialog(this);
                return;
            }

            if (ProductKeyType == ProductKeyType.Nothing)
                settings.Trial.UseTrial();

            if (!designerBeenSetup)
                SetupDesigner();

            //make sure it is a full pathname
            filename = filename.Trim();
            if (!Path.IsPathRooted(filename))
                filename = Path.Combine(Directory.GetCurrentDirectory(), filename);

            //see if project is already open
            for (int i = 0; i < Projects.Count; i++)
            {
                // The comparison ignores case because Windows paths are case-insensitive; a match
                // just switches to the existing tab.
                if (string.Equals(Projects[i].Filename, filename, StringComparison.OrdinalIgnoreCase))
                {
                    //project is already open, switch to it
                    ProjectsTabStrip.Select(i + 1);
                    return;
                }
            }

            try
            {
                //try to load the project
                Project newProject = new Project(treeRegistry, filename);

                //add the project to the project tab
                AddProject(newProject);

                //add the project to the "recently opened" list
                if (addToProjectHistory)
                    ProjectHistoryList.AddHistory(string.IsNullOrEmpty(Projects[Projects.Count - 1].ProductName) ? "[Untitled project]" : Projects[Projects.Count - 1].ProductName, filename, File.GetLastWriteTime(filename));
            }
            catch (Exception ex)
            {
                //remove the project from the "project history" list because it failed to load
                ProjectHistoryList.RemoveHistory(filename);

                //show an error message to the user
                MessageBox.Show("The project file failed to open: " + ex.Message, "Opening error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds the project to the GUI and does basic necessary startup things. (Event handlers)
        /// </summary>
        /// <param name="newProject">The new project.</param>
        private void AddProject(Project newProject)
        {
            //add project to list of projects
            Projects.Add(newProject);

            //add the callbacks to the dirty status change of the project
            newProject.DirtyStatusChanged += CurrentProject_DirtyStatusChanged;
            newProject.UndoRedoStatusChanged += CurrentProject_UndoRedoStatusChanged;

            //add a project tab to the main tab strip
            Tab newTab = ProjectsTabStrip.Add(string.IsNullOrEmpty(newProject.ProductName) ? "Untitled project" :
                                                  newProject.ProductName, null, true);

            //select the new project's tab
            ProjectsTabStrip.Select(ProjectsTabStrip.Tabs.Count - 1);

            //set the tab's title tootip
            if (!string.IsNullOrEmpty(newProject.Filename))
                newTab.ExtraText = newProject.Filename;
        }

        /// <summary>
        /// toolbar save button clicked
        /// </summary>
        private void SaveProject_Click(object sender, EventArgs e)
        {
            // OnClosing passes the Project as sender to save that specific project;
            // toolbar and menu clicks save the current one.
            if (sender != null && sender.GetType() == typeof(Project))
            {
                SaveProject((Project)sender, e);
            }
            else
            {
                SaveProject(CurrentProject, e);
            }
        }
        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="projToSave">The project to save.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
        private bool SaveProject(Project projToSave, EventArgs e)
        {
            //filename is blank? prompt user for filename
            bool firstTimeSaved = false;

            if (string.IsNullOrEmpty(projToSave.Filename))
            {
                firstTimeSaved = true;

                using (VistaApi.SaveFileDialog fileDiag = new VistaApi.SaveFileDialog())
                {
                    fileDiag.AddExtension = true;
                    fileDiag.Filter = "obteNix project (*.wyp)|*.wyp|All Files|*.*";

                    // set filename to product name
                    if (!string.IsNullOrEmpty(projToSave.ProductName))
                        fileDiag.FileName = Regex.Replace(projToSave.ProductName, string.Format("^[\\s]+|[{0}]+|[\\s.]+$", Regex.Escape(new string(Path.GetInvalidFileNameChars()))), "") + ".wyp";

                    if (fileDiag.ShowDialog() == DialogResult.OK)
                    {
                        projToSave.Filename = fileDiag.FileName;

                        // Filename has at least the length of a chosen dialog path, so taking the
                        // last 4 characters is within range; ".wyp" is added if the user typed
                        // another extension or none.
                        if (!projToSave.Filename.Substring(projToSave.Filename.Length - 4, 4).Equals(".wyp", StringComparison.OrdinalIgnoreCase))
                            projToSave.Filename += ".wyp";
                    }
                    else
                    {
                        // When the save runs while the form closes, a cancelled dialog also
                        // cancels the close so unsaved work is not lost (Mono's OnClosing gets a
                        // plain CancelEventArgs, .NET's a FormClosingEventArgs).
                        if (e is CancelEventArgs)
                            ((CancelEventArgs)e).Cancel = true;

                        return false;
                    }
                }
            }

            try
            {
                // save the project....
                // will throw an exception if there is a failure
                projToSave.SaveProject(firstTimeSaved);

                // store the project in the projectHistoryList
                ProjectHistoryList.AddHistory(string.IsNullOrEmpty(projToSave.ProductName) ? "[Untitled project]" : projToSave.ProductName, projToSave.Filename);
                // the tab of projToSave, which need not be the selected one (tab 0 is the start page)
                ProjectsTabStrip.Tabs[Projects.IndexOf(projToSave) + 1].ExtraText = projToSave.Filename;

                //set the new relative path
                if (firstTimeSaved &&
                    SectionsLoaded[1, 1] == ProjectsTabStrip.SelectedIndex - 1 &&   // file and folders loaded && 
                        (treeFiles.SelectedNode != null &&                    // a file or folder selected and
                        ((FileFolderInfo)treeFiles.SelectedNode.Tag).Type == FileFolderType.File &&
                        ((FileFolderInfo)treeFiles.SelectedNode.Tag).ShortcutInfo == null))
                {
                    // The handler is detached so replacing the path text does not count as a user
                    // edit and mark the project dirty again straight after saving.
                    txtFandF_LocalPath.TextChanged -= txtFandF_TextChanged;
                    txtFandF_LocalPath.Text = ((FileFolderInfo)treeFiles.SelectedNode.Tag).CompletePath; // is a file
                    txtFandF_LocalPath.TextChanged += txtFandF_TextChanged;
                }
            }
            catch (Exception ex)
            {
                // A failed save during closing cancels the close so the unsaved project stays
                // open.
                if (e is CancelEventArgs)
                    ((CancelEventArgs)e).Cancel = true;

                MessageBox.Show("An error occurred while saving the file: " + ex.Message, "Saving error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        private void closeMenuItem_Click(object sender, EventArgs e)
        {
            // Close the current project
            ProjectsTabStrip.CloseTab(ProjectsTabStrip.SelectedIndex);
        }
        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close(); // go through the closing function, so thing get unloaded properly
        }

        #endregion "Project Menu"

        /// <summary>
        /// Saves the current Window size, position, state. And also if designer is setup
        /// The Toolbox state.
        /// </summary>
        private void SaveIDESettings()
        {
            // Position and size are stored only while the window is in its normal state, so a
            // maximized or minimized window does not overwrite the restore bounds.
            if (WindowState == FormWindowState.Normal)
            {
                settings.WindowPosition = Location;
                settings.WindowSize = Size;
            }

            settings.WindowState = WindowState;
            settings.ErrorWindowSize = errorPopup.Size;
            
            // The toolbox exists only after SetupDesigner has run.
            if (designerBeenSetup)
                settings.DesignerToolboxCollapsed = designerToolbox.Collapsed;

            settings.SaveSettings();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // check if any of the projects are dirty
            foreach (Project project in Projects)
            {
                if (project.IsDirty)
                {
                    DialogResult ret = PromptProjectSave(project, true);

                    // The result of the save is not checked here. A failed or cancelled save sets
                    // e.Cancel through the CancelEventArgs path, but the loop keeps prompting
                    // for the remaining dirty projects.
                    if (ret == DialogResult.Yes) 
                        SaveProject_Click(project, e);
                    else if (ret == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // a save that was cancelled or failed keeps the window open
            if (e.Cancel)
                return;

            // Reached only when no project prompt or save was cancelled; the window settings are
            // saved before redrawing is stopped for the exit.
            formIsClosing = true;
            SaveIDESettings();

            // stop form from redrawing on exit
            Tools.SetRedraw(panelContainsAll, false);

            base.OnClosing(e);
        }

        /// <summary>
        /// Copy project to fields
        /// </summary>
        private void ProjectToFields()
        {
            // Both flags must be set before any control is filled, because each Text or
            // SelectedIndex assignment fires change handlers that would otherwise record undo
            // steps or mark the project dirty.
            CurrentProject.CanAddToUndoRedo = false;
            LoadingProjectFields = true; // make field changes not add to undo/redo list
            
            // set revisions tab strip
            if (designerToolbox.SelectedGroupIndex == 1 && RevisionTabsLoaded != ProjectsTabStrip.SelectedIndex - 1)
                SetRevisionTabStrip();

            // set the input
            if (CurrentSectionLoaded != ProjectsTabStrip.SelectedIndex - 1 ||
                    (CurrentRevisionLoaded != CurrentProject.CurrentRevision))
            {
                // fill fields
                switch (designerToolbox.SelectedGroupIndex)
                {
                    case 0: // project settings
                        switch (designerToolbox.SelectedItemIndex)
                        {
                            case 0: // product info sub-section
                                txtCompanyName.Text = CurrentProject.CompanyName;
                                txtProductName.Text = CurrentProject.ProductName;
                                break;
                            case 1: // theming
                                cmbThemes.SelectedIndex = settings.FindTheme(CurrentProject.ClientTheme);

                                if (CurrentProject.IsEditingTheme)
                                {
                                    ThemeToFields(CurrentProject.EditingTheme);
                                    NewThemeVisible(true, !CurrentProject.IsAddThemeText);
                                    RefreshThemeOverlays();
                                }
                                else if (grpNewTheme.Visible)
                                {
                                    NewThemeVisible(false, false);
                                    cmbThemes_SelectedIndexChanged(null, null);
                                }
                                break;
                            case 2: //Features
                                foreach (ListViewItem item in listLanguages.Items)
                                    item.Checked = false;
                                
                                foreach (LanguageInfo language in CurrentProject.Languages)
                                    language.ListViewItem.Checked = true;
                                break;
                        }
                        break;
                    case 1: // version settings

                        switch (designerToolbox.SelectedItemIndex)
                        {
                            case 0: // version list
                                txtCurrentVersion.Text = CurrentRevision.Version;
                                txtChanges.Text = CurrentRevision.Changes;
                                break;
                            case 1: // Files and folders
                                if (treeFiles.Nodes.Count > 0)
                                    treeFiles.Nodes.Clear();

                                foreach (TreeNode node in CurrentRevision.FilesFolders)
                                {
                                    if (!CurrentRevision.HaveSetFFIcons)
                                        CurrentRevision.SetFFIcons(node);

                                    treeFiles.Nodes.Add(node);
                                }

                                // The root node gets the bold font only once per revision, guarded
                                // by HaveSetFFIcons, which is set just below after icons are
                                // applied.
                                if (!CurrentRevision.HaveSetFFIcons)
                                    CurrentRevision.FilesFolders[0].NodeFont = new Font(Font, FontStyle.Bold);
                                
                                // Appending an empty string leaves the text unchanged but
                                // reassigns it, which appears to be needed after the bold font is
                                // set so the node is laid out again with the new font.
                                CurrentRevision.FilesFolders[0].Text += "";

                                CurrentRevision.HaveSetFFIcons = true;

                                // set selected node
                                treeFiles.SelectedNode = CurrentRevision.SelectedFilesFolder;
                                FillFFInfo(treeFiles.SelectedNode, false);
                                // Cleared after the selection is set so later selection changes
                                // are handled normally.
                                treeFilesSelectionChanging = false;

                                break;
                            case 2: //registry editor
                                if (treeRegistry.Nodes.Count > 0)
                                    treeRegistry.Nodes.Clear();
                                foreach (TreeNode node in CurrentRevision.RegistryChanges)
                                    treeRegistry.Nodes.Add(node);

                                // set the selected node
                                treeRegistry.SelectedNode = CurrentRevision.SelectedRegistry;
                                comboRegAction.SelectedIndex = CurrentRevision.RegActionIndex;
                                comboRegBaseKey.SelectedIndex = CurrentRevision.RegBaseKeyIndex;
                                comboRegValueType.SelectedIndex = CurrentRevision.RegValueTypeIndex;
                                txtRegSubKey.Text = CurrentRevision.RegSubKey;
                                txtRegValueName.Text = CurrentRevision.RegValueName;
                                txtRegValueData.Text = CurrentRevision.RegValueData;

                                if (CurrentRevision.IsEditingRegistry)
                                {
                                    btnApplyRegChange.Visible = true;
                                    btnCancelRegChange.Visible = true;
                                    btnEditRegMod.Enabled = false;
                                }
                                else if (treeRegistry.SelectedNode == null)
                                {
                                    btnApplyRegChange.Visible = false;
                                    btnCancelRegChange.Visible = false;
                                    btnEditRegMod.Enabled = false;
                                    btnRemoveRegMod.Enabled = false;
                                }
                                ShowRegEdit(CurrentRevision.IsEditingRegistry);
                                break;
                            case 3: // local actions
                                if (lstUpdateActions.Nodes.Count > 0)
                                    lstUpdateActions.Nodes.Clear();
                                foreach (TreeNode node in CurrentRevision.UpdateActions)
                                    lstUpdateActions.Nodes.Add(node);

                                // set the selected node
                                lstUpdateActions.SelectedNode = CurrentRevision.SelectedAction;

                                if (CurrentRevision.IsChangingUpdateAction)
                                    ShowActionsPanel(CurrentRevision.EditingUpdateAction, CurrentRevision.IsEditingUpdateAction);
                                else if (grpAction.Visible)
                                    HideActionsPanel();

                                break;
                        }

                        break;
                    case 2: // build/host settings

                        switch (designerToolbox.SelectedItemIndex)
                        {
                            case 0: //mirrors
                                if (lstDownloadSites.Nodes.Count > 0)
                                    lstDownloadSites.Nodes.Clear();
                                foreach (TreeNode node in CurrentProject.SiteMirrors)
                                    lstDownloadSites.Nodes.Add(node);
                                lstDownloadSites.SelectedNode = CurrentProject.SelectedSite;
                                break;
                            case 1: //build 
                                lblClientStatus.Visible = linkOpenClientFolder.Visible = !(CurrentProject.BuiltWUOutput == null);
                                lblUpdateStatus.Visible = linkOpenUpdateFolder.Visible = !(CurrentProject.BuiltUpdatesOutput == null);
                                RefreshVersionToFromCombos();
                                break;
                            case 2: //updates
                                if (lstUploadSites.Nodes.Count > 0)
                                    lstUploadSites.Nodes.Clear();
                                foreach (TreeNode node in CurrentProject.UploadSites)
                                    lstUploadSites.Nodes.Add(node);
                                lstUploadSites.SelectedNode = CurrentProject.SelectedUploadSite;
                                if (grpFTP.Visible && CurrentSectionLoaded != ProjectsTabStrip.SelectedIndex - 1)
                                    HideUploadServerPanel();
                                if (string.IsNullOrEmpty(CurrentProject.UpdateLocalFilenamesVersion))
                                {
                                    lblUploadWhichUpdates.Visible = false;
                                }
                                else
                                {
                                    lblUploadWhichUpdates.Visible = true;
                                    lblUploadWhichUpdates.Text = "for version " + CurrentProject.UpdateLocalFilenamesVersion + " of " + CurrentProject.ProductName + ".";
                                }
                                break;
                        }
                        break;
                }

                // Records which project (by project index, one less than the tab index) the fields
                // now hold, so switching back to the same project and revision skips refilling
                // them.
                CurrentSectionLoaded = ProjectsTabStrip.SelectedIndex - 1;
                if (designerToolbox.SelectedGroupIndex == 1)
                    CurrentRevisionLoaded = CurrentProject.CurrentRevision;
            }

            // if version to/from data is dirty and the version to/from combos are in-view, refresh them
            if (CurrentProject.VersionDataDirty && designerToolbox.SelectedGroupIndex == 2 && designerToolbox.SelectedItemIndex == 1)
                RefreshVersionToFromCombos();

            // Restored after filling, so edits made by the user from here on go back onto the
            // undo/redo list.
            CurrentProject.CanAddToUndoRedo = true;
            LoadingProjectFields = false;
        }

        private void SetRevisionTabStrip()
        {
            if (CurrentProject.RevisionTabStrip == null)
            {
                // -2 marks a state where the existing strip is reused for the first project rather
                // than replaced; otherwise a fresh strip is created so each project keeps its own.
                if (RevisionTabsLoaded != -2)
                {
                    pageDesigner.Controls.Remove(RevisionsTabStrip);

                    //
                    // tabRevisions
                    //
                    RevisionsTabStrip = new wyDay.Controls.TabStrip
                    {
                        Dock = DockStyle.Top,
                        Size = new Size(532, 27),
                        NewTabImage = Resources.new_version,
                        TabIndex = 32,
                        SingleBorder = true
                    };

                    pageDesigner.Controls.Add(RevisionsTabStrip);
                    // The send-to-back order sets docking order: the toolbox is docked first, then
                    // the title label, then the revision strip beneath it.
                    RevisionsTabStrip.SendToBack();
                    lblUpdateDesignerTitle.SendToBack();
                    designerToolbox.SendToBack();
                }
                // iterate through and add the tabs --
                foreach (Revision revision in CurrentProject.Revisions)
                    RevisionsTabStrip.Add(revision.Version, null, false);
                // RevisionIndex is used as the tab index, so revision tabs must be in the same
                // order as CurrentProject.Revisions.
                RevisionsTabStrip.SelectedIndex = CurrentProject.CurrentRevision.RevisionIndex;

                RevisionsTabStrip.SelectedIndexChanged += RevisionsTabStrip_SelectedIndexChanged;
                RevisionsTabStrip.NewTabClick += RevisionsTabStrip_NewTabClick;
                RevisionsTabStrip.ContextMenu = mnuRevision;

                RevisionsTabStrip.AllTabsTooltip = "List all versions";
                RevisionsTabStrip.NewTabTooltip = "Add a new version";

                // Cached on the project so later switches reuse this strip with its tabs and
                // handlers instead of rebuilding it.
                CurrentProject.RevisionTabStrip = RevisionsTabStrip;
            }
            else
            {
                pageDesigner.Controls.Remove(RevisionsTabStrip);

                RevisionsTabStrip = CurrentProject.RevisionTabStrip;
                pageDesigner.Controls.Add(RevisionsTabStrip);
                RevisionsTabStrip.SendToBack();
                lblUpdateDesignerTitle.SendToBack();
                designerToolbox.SendToBack();
            }

            // Stores the project index, one less than the tab index, for the check in
            // ProjectToFields.
            RevisionTabsLoaded = ProjectsTabStrip.SelectedIndex - 1;
        }

        /// <summary>
        /// Fired right before the current project tab is closed.
        /// </summary>
        private void ProjectTabStrip_TabClosing(object sender, TabEventArgs e)
        {
            // Tab indices are offset by one from Projects because the start page is tab 0, so
            // e.ItemIndex - 1 is the project being closed. Example: closing the second project tab
            // (ItemIndex 2) removes Projects[1].
            if (Projects[e.ItemIndex - 1].IsDirty)
            {
                DialogResult ret = PromptProjectSave(Projects[e.ItemIndex - 1], false);

                // a save that is cancelled or fails keeps the project open, as Cancel does
                if (ret == DialogResult.Yes && !SaveProject(Projects[e.ItemIndex - 1], e))
                    ret = DialogResult.Cancel;

                if (ret == DialogResult.Cancel)
                {
                    // Cancelling the close leaves the project, its tab and all loaded-section
                    // bookkeeping untouched.
                    e.Cancel = true;
                    return;
                }
            }

            // if the project has an async operation, cancel it or leave it
            if (asyncProject == Projects[e.ItemIndex - 1])
            {
                if (asyncStepOn != AsyncStepOn.Idle)
                {
                    DialogResult ret2 = MessageBox.Show(
                        "Are you sure you want to stop the " + (asyncStepOn == AsyncStepOn.BuildingUpdate ? "update building?" : "uploading?"),
                        "Cancel " + (asyncStepOn == AsyncStepOn.BuildingUpdate ? "update building?" : "uploading?"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                    // Answering No keeps the project open and its work running.
                    if (ret2 == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }

                    btnCancelWorkQue_Click(null, null);
                }

                asyncProject = null;
                statusPanel.Hide();
            }

            // iterate through and update sections loaded
            for (int group = 0; group < SectionsLoaded.GetLength(0); group++)
            {
                for (int subsection = 0; subsection < SectionsLoaded.GetLength(1); subsection++)
                {
                    // Tab index e.ItemIndex is one past the project index because tab 0 is the
                    // start page. A section loaded for the closing project is reset to -1, and
                    // sections loaded for projects after it shift down by one so they still point
                    // at the same project after RemoveAt.
                    if (SectionsLoaded[group, subsection] == e.ItemIndex - 1)
                        SectionsLoaded[group, subsection] = -1;
                    else if (SectionsLoaded[group, subsection] > e.ItemIndex - 1)
                        SectionsLoaded[group, subsection]--;
                }
            }

            if (RevisionTabsLoaded == e.ItemIndex - 1)
                RevisionTabsLoaded = -1;
            else if (RevisionTabsLoaded > e.ItemIndex - 1)
                RevisionTabsLoaded--;

            // Only the event handlers are detached here; the tab strip object itself is not
            // removed from pageDesigner by this method.
            if (Projects[e.ItemIndex - 1].RevisionTabStrip != null)
            {
                Projects[e.ItemIndex - 1].RevisionTabStrip.SelectedIndexChanged -= RevisionsTabStrip_SelectedIndexChanged;
                Projects[e.ItemIndex - 1].RevisionTabStrip.NewTabClick -= RevisionsTabStrip_NewTabClick;
            }

            // Remove the dirty and undo/redo events
            Projects[e.ItemIndex - 1].DirtyStatusChanged -= CurrentProject_DirtyStatusChanged;
            Projects[e.ItemIndex - 1].UndoRedoStatusChanged -= CurrentProject_UndoRedoStatusChanged;

            // Remove project from list
            Projects.RemoveAt(e.ItemIndex - 1);
        }

        private void ProjectsTabStrip_SelectedIndexChanged(object sender, TabEventArgs e)
        {
            if (e.BeforeTabChange)
            {
                // handles the case if the user hasn't left the txtCurrentVersion lost focus
                if (txtCurrentVersion.Focused && e.PreviousItemIndex != -2)
                {
                    // simulate leaving the version textbox
                    txtCurrentVersion_Leave(e.PreviousItemIndex, null);
                }

                // only change the form redraw thing if the new tab is the start page
                if (e.PreviousItemIndex != -1 && (e.PreviousItemIndex == 0 || e.ItemIndex == 0))
                {
                    // stop form from redrawing
                    Tools.SetRedraw(pageContainer, false);
                    skipDesignerInvalidate = true;
                }
            }
            else
            {
                // enable or disable properties menu item
                mnuProperties.Enabled = mnuCloseProject.Enabled = (CurrentProject != null);

                // enable or disable the save menu and save toolbar button
                mnuSave.Enabled = saveToolbarButton.Enabled = (CurrentProject != null && CurrentProject.NeedsToBeSaved);

                mnuUndo.Enabled = (CurrentProject != null && CurrentProject.CanUndo);
                mnuRedo.Enabled = (CurrentProject != null && CurrentProject.CanRedo);

                if (CurrentProject != null)
                {
                    bool hadTabStrip = RevisionsTabStrip.Visible;

                    // set the current section by reselecting the toolbox
                    if (CurrentProject.Group != designerToolbox.SelectedGroupIndex ||
                        CurrentProject.Subsection != designerToolbox.SelectedItemIndex)
                    {
                        designerToolbox.Select(CurrentProject.Group, CurrentProject.Subsection);
                    }
                    else
                    {
                        designerToolbox_SelectChanged(sender, new ToolboxEventArgs(CurrentProject.Group, CurrentProject.Subsection, false));
                    }

                    // re-set the revision tab stip anchors
                    if (hadTabStrip && CurrentProject.Group == 1)
                        RevisionsTabStrip.Invalidate(true);
                }

                // only change the form redraw thing if the new tab is the start page
                if (e.PreviousItemIndex != -1 && (e.PreviousItemIndex == 0 || e.ItemIndex == 0))
                {
                    // start form redrawing again
                    Tools.SetRedraw(pageContainer, true);
                    pageContainer.Refresh();

                    skipDesignerInvalidate = false;

                    // focus on start page or project
                    if (e.ItemIndex == 0)
                        pageStart.Focus();
                    else
                        CurrentPanel.Focus();
                }
            }
        }

        private void RevisionsTabStrip_SelectedIndexChanged(object sender, TabEventArgs e)
        {
            if (e.BeforeTabChange)
            {
                // Read before committing the version text box, since that call may change the
                // current revision's data.
                Revision newRevision = CurrentProject.Revisions[e.ItemIndex];

                // handles the case if the user hasn't left the txtCurrentVersion lost focus
                if (txtCurrentVersion.Focused)
                {
                    // simulate leaving the version textbox
                    txtCurrentVersion_Leave(null, null);
                }

                justArtificiallyLeftVersion = false;
                CurrentProject.CurrentRevision = newRevision;

                // stop form from redrawing
                Tools.SetRedraw(CurrentPanel.Parent, false);

                ProjectToFields();

                // start form redrawing again
                Tools.SetRedraw(CurrentPanel.Parent, true);
                CurrentPanel.Refresh();
                RevisionsTabStrip.Invalidate(true);
            }
        }

        private void RevisionsTabStrip_NewTabClick(object sender, EventArgs e)
        {
            if (txtCurrentVersion.Focused)
            {
                // simulate leaving the version textbox
                txtCurrentVersion_Leave(null, null);
            }

            // The new version is one step above the last revision in the list, not above the
            // selected one.
            CurrentProject.AddVersion(wyUpdate.Common.VersionTools.VersionPlusPlus(CurrentProject.Revisions[CurrentProject.Revisions.Count - 1].Version));
        }

        private void mnuRemoveVersion_Click(object sender, EventArgs e)
        {
            CurrentProject.RemoveVersion(RevisionContextOver);
        }

        private void mnuRevision_Popup(object sender, EventArgs e)
        {
            Control objOver = RevisionsTabStrip.GetChildAtPoint(RevisionsTabStrip.PointToClient(Control.MousePosition));

            // Removing is allowed only over a tab and when more than one version exists, so a
            // project always keeps at least one revision.
            mnuRemoveVersion.Enabled = (objOver != null && objOver.GetType() == typeof(Tab) && RevisionsTabStrip.Tabs.Count > 1);

            // The tab index under the mouse is remembered for mnuRemoveVersion_Click, since the
            // click happens after the menu opens.
            if (objOver != null && objOver.GetType() == typeof(Tab))
                RevisionContextOver = ((Tab)objOver).ItemIndex;
        }

        /// <summary>
        /// Prompts the project save.
        /// </summary>
        /// <param name="proj">The proj.</param>
        /// <param name="exiting">if set to <c>true</c> [exiting].</param>
        /// <returns></returns>
        private static DialogResult PromptProjectSave(Project proj, bool exiting)
        {
            return MessageBox.Show("Would you like to save \"" + (string.IsNullOrEmpty(proj.ProductName) ? "Untitled project" : proj.ProductName) + "\"" +
                                (exiting ? " before you exit?" : "?"), "Save...", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            using (Form aboutForm = new frmAbout())
            {
                aboutForm.ShowDialog();
            }
        }

        private void helpContentsMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://help.example/builder/help/");
        }

        private void mnuVideoIntro_Click(object sender, EventArgs e)
        {
            Process.Start("http://help.example/builder/help/quickintro.php?whm");
        }

        private void linkVideoTutorial_Click(object sender, EventArgs e)
        {
            Process.Start("http://help.example/builder/help/quickintro.php?wsp");
        }

        private void linkWalkthrough_Click(object sender, EventArgs e)
        {
            Process.Start("http://help.example/builder/help/walkthrough.php?wsp");
        }

        private void mnuWalkthrough_Click(object sender, EventArgs e)
        {
            Process.Start("http://help.example/builder/help/walkthrough.php?whm");
        }

        private void mnuSerialNumber_Click(object sender, EventArgs e)
        {
            using (frmProductKey prodKeyForm = new frmProductKey(settings))
            {
                prodKeyForm.ShowDialog();

                // A changed key type turns on full features without the trial title; an extended
                // trial keeps trial mode and moves the info box back to the bottom-right corner, 5
                // pixels from the edges.
                if (prodKeyForm.CurrentPKeyType != ProductKeyType)
                {
                    ProductKeyType = prodKeyForm.CurrentPKeyType;
                    EnableProfessionalFeatures(false);
                }
                else if (prodKeyForm.TrialExtended)
                {
                    boxProfInfo.Text = settings.Trial.GetTrialDaysLeft() + " days left in the obteNix trial";
                    EnableProfessionalFeatures(true);
                    boxProfInfo.Location = new Point(boxProfInfo.Parent.ClientRectangle.Width - boxProfInfo.Width - 5, boxProfInfo.Parent.ClientRectangle.Height - boxProfInfo.Height - 5);
                }
            }
        }
        /// <summary>
        /// Visibility of the info box and serial-number menu is left unchanged in trial mode so the
        /// days-left notice stays shown.
        /// </summary>
        private void EnableProfessionalFeatures(bool isTrial)
        {
            IsLimitedFunctionality = false;
            if (!isTrial)
            {
                boxProfInfo.Visible = false;
                mnuSerialNumber.Visible = false;
            }
            Text = "obteNix" + (isTrial ? " (Trial)" : "");
        }

        private void DisableProfessionalFeatures()
        {
            IsLimitedFunctionality = true;
            boxProfInfo.Text = "obteNix trial has expired";
            boxProfInfo.Visible = true;
        }
    }
}
