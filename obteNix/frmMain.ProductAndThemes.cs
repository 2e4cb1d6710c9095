/*
 * Handles the designer's toolbox, the project, revision and theme fields, and the language list
 * setup for the main form. A toolbox selection stores the group and item on CurrentProject and
 * calls ShowRegularPanel, which swaps the visible panel and refills it through ProjectToFields.
 * Text edits pass the old value to TextUndoRedo before writing the new one into CurrentProject or
 * CurrentRevision. Version edits keep the revision list ordered through MoveCurrentRevTab. Theme
 * edits go to CurrentProject.EditingTheme while the editor group is open, and are saved to
 * settings by AddTheme or ChangeTheme.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using obteNix.Properties;
using wyDay.Controls;
using wyUpdate;
using wyUpdate.Common;

namespace obteNix
{
    public partial class frmMain
    {
        #region Designer

        /// <summary>
        /// Group 0 holds project-wide panels, group 1 the per-revision panels, and group 2 the
        /// build and publish panels. Group and Subsection are stored even when the item number
        /// matches no case, and in that case the current panel stays as it was.
        /// </summary>
        void designerToolbox_SelectChanged(object sender, ToolboxEventArgs e)
        {
            CurrentProject.Group = e.GroupNumber;
            CurrentProject.Subsection = e.ItemNumber;
            
            switch (e.GroupNumber)
            {
                case 0:
                    switch (e.ItemNumber)
                    {
                        case 0:
                            ShowRegularPanel("General Information", Resources.generalinfoL, panGeneralInfo);
                            break;
                        case 1:
                            ShowRegularPanel("wyUpdate Theme", Resources.appearanceL, panClientTheme);
                            break;
                        case 2:
                            ShowRegularPanel("wyUpdate Languages", Resources.languageL, panClientLanguage);
                            break;
                    }
                    break;
                case 1:
                    switch (e.ItemNumber)
                    {
                        case 0:
                            ShowRegularPanel("Update Information", Resources.updateinfoL, panNewUpdateInfo);
                            break;
                        case 1:
                            ShowRegularPanel("Files & Folders", Resources.filesL, panUpdateFilesFolders);
                            break;
                        case 2:
                            ShowRegularPanel("Registry Changes", Resources.registryL, panRegistry);
                            break;
                        case 3:
                            ShowRegularPanel("Update Actions", Resources.actionsL, panUpdateActions);
                            break;
                    }
                    break;
                case 2:
                    switch (e.ItemNumber)
                    {
                        case 0:
                            ShowRegularPanel("Download Sites", Resources.sitesL, panSites);
                            break;
                        case 1:
                            ShowRegularPanel("Build wyUpdate", Resources.buildclientL, panBuild);
                            break;
                        case 2:
                            ShowRegularPanel("Upload the Updates", Resources.uploadL, panUploadFiles);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Redraw of the parent is suspended while the old panel is hidden and the new one is
        /// shown, docked, sized and filled. Both SetRedraw calls check the same
        /// skipDesignerInvalidate flag, so they always come in pairs. When that flag is set, no
        /// repaint is forced here, but focus still moves to the panel.
        /// </summary>
        void ShowRegularPanel(string title, Image image, FocusContainer panelToShow)
        {
            // Read before the visibility changes, so the code below can tell whether the tab strip
            // has only now appeared.
            bool revVisible = RevisionsTabStrip.Visible;

            if (!skipDesignerInvalidate)
                panelToShow.Parent.SetRedraw(false);

            lblUpdateDesignerTitle.Image = image;
            lblUpdateDesignerTitle.Text = title;

            if (CurrentPanel != null)
            {
                // The old panel is disabled as well as hidden.
                CurrentPanel.Enabled = false;
                CurrentPanel.Visible = false;
            }

            // Revision tabs show only for group 1 panels. For example, moving from Download Sites
            // (group 2) to Registry Changes (group 1) turns the strip on.
            RevisionsTabStrip.Visible = designerToolbox.SelectedGroupIndex == 1;

            panelToShow.Enabled = true;
            panelToShow.Dock = DockStyle.Fill;
            panelToShow.Visible = true;

            CurrentPanel = panelToShow;

            // Runs after CurrentPanel is assigned, so the resize and the field fill act on the new
            // panel.
            ResizeCurrentPanel();
            ProjectToFields();

            if (!skipDesignerInvalidate)
                panelToShow.Parent.SetRedraw(true);

            if (!skipDesignerInvalidate)
            {
                lblUpdateDesignerTitle.Invalidate();
                panelToShow.Refresh();

                // Only when the strip went from hidden to shown; the true argument also
                // invalidates its child controls.
                if (!revVisible && RevisionsTabStrip.Visible)
                    RevisionsTabStrip.Invalidate(true);
            }

            panelToShow.Focus();
        }

        /// <summary>
        /// Drawing is frozen before a toolbox group collapses or expands, then restored with a full
        /// refresh afterward, so the designer page repaints once. Events raised while the toolbox
        /// is hidden are ignored.
        /// </summary>
        void designerToolbox_CollapseChanged(object sender, ToolboxEventArgs e)
        {
            if (!designerToolbox.Visible)
                return;


            if(e.BeforeCollapse)
            {
                pageDesigner.SetRedraw(false);
            }
            else
            {
                pageDesigner.SetRedraw(true);
                pageDesigner.Refresh();
            }
        }

        #endregion

        #region General info

        void txtProductName_TextChanged(object sender, EventArgs e)
        {
            // A blank or all-space name gives the tab the caption "Untitled project". Any other
            // name is shown untrimmed, so " App" stays " App".
            ProjectsTabStrip.Tabs[ProjectsTabStrip.SelectedIndex].Text = txtProductName.Text.Trim() == "" ? "Untitled project" : txtProductName.Text;

            // The old value goes to TextUndoRedo before it is overwritten below, so the undo entry
            // holds what the field held before this edit.
            TextUndoRedo(txtProductName, CurrentProject.ProductName, false);
            CurrentProject.ProductName = txtProductName.Text;
        }

        void txtCompanyName_TextChanged(object sender, EventArgs e)
        {
            TextUndoRedo(txtCompanyName, CurrentProject.CompanyName, false);
            CurrentProject.CompanyName = txtCompanyName.Text;
        }
        #endregion

        #region Revision info

        void txtCurrentVersion_TextChanged(object sender, EventArgs e)
        {
            // Returns when CurrentProject is null, since there is then no revision to write into.
            if (CurrentProject == null)
                return;

            TextUndoRedo(txtCurrentVersion, CurrentRevision.Version, true);

            // The revision's version and its tab caption get the same raw text. MoveCurrentRevTab
            // then moves the revision so the list stays in order.
            RevisionsTabStrip.Tabs[CurrentRevision.RevisionIndex].Text = CurrentRevision.Version = txtCurrentVersion.Text;

            MoveCurrentRevTab(CurrentProject);
        }

        /// <summary>
        /// Assumes Revisions is sorted by version, ascending. It first scans forward past each
        /// later revision whose version is lower than the current one. If that finds none, it scans
        /// backward past each earlier revision whose version is higher. For example, with 1.0, 1.5,
        /// 2.0, 3.0 and index 1 edited to 2.5: 2.0 is lower, so movedTo becomes 2; 3.0 is not
        /// lower, so the scan stops, and the revision moves from 1 to 2. An equal version stops
        /// both scans, so the revision stays beside its duplicate.
        /// </summary>
        static void MoveCurrentRevTab(Project proj)
        {
            int movedTo = -1;
            for (int i = proj.CurrentRevision.RevisionIndex + 1; i < proj.Revisions.Count; i++)
            {
                if (VersionTools.Compare(proj.CurrentRevision.Version, proj.Revisions[i].Version) > 0)
                    movedTo = i;
                else
                    break;
            }

            if (movedTo == -1)
            {
                for (int i = proj.CurrentRevision.RevisionIndex - 1; i >= 0; i--)
                {
                    if (VersionTools.Compare(proj.CurrentRevision.Version, proj.Revisions[i].Version) < 0)
                        movedTo = i;
                    else
                        break;
                }
            }

            if (movedTo != -1)
                proj.MoveVersion(proj.CurrentRevision.RevisionIndex, movedTo);

            // Set whether or not the revision moved.
            proj.VersionDataDirty = true;
        }

        /// <summary>
        /// The sender is either a control, null, or a boxed 1-based project number. A number picks
        /// Projects[n - 1] and that project's current revision instead of the visible one. A call
        /// with a null sender sets justArtificiallyLeftVersion, and the next call whose sender is
        /// not a number then clears the flag and returns without doing anything.
        /// </summary>
        void txtCurrentVersion_Leave(object sender, EventArgs e)
        {
            Project proj;
            Revision rev;
            if (sender != null && sender is int)
            {
                proj = Projects[(int)sender - 1];
                rev = proj.CurrentRevision;
            }
            else
            {
                if ((sender != null && CurrentProject == null) || justArtificiallyLeftVersion)
                {
                    justArtificiallyLeftVersion = false;
                    return;
                }

                proj = CurrentProject;
                rev = CurrentRevision;
            }

            // True only for a null sender; a number or a control sender clears the flag.
            justArtificiallyLeftVersion = sender == null;

                // If the text was changed then don't do this.
            if (txtCurrentVersion.Text == rev.Version)
            {
                // The version is rolled back if it is blank, or if it compares equal to the
                // revision just before or just after it. For example, with neighbours 1.0 and 2.0,
                // typing "2.0" into the middle revision matches its upper neighbour, so the
                // version is rolled back.
                if (string.IsNullOrEmpty(txtCurrentVersion.Text.Trim()) ||
                        (rev.RevisionIndex > 0 &&
                        VersionTools.Compare(rev.Version, proj.Revisions[rev.RevisionIndex - 1].Version) == 0) ||
                        (rev.RevisionIndex + 1 < proj.Revisions.Count &&
                         VersionTools.Compare(rev.Version, proj.Revisions[rev.RevisionIndex + 1].Version) == 0))
                {
                    // Ok we're essentially rolling back the version # for this revision,
                    // so these undo items as well as any associated with this revision are useless to us.

                    var item = (UndoRedoInfo)proj.UndoStack.Peek();

                    // The previous version string is expected on the top undo entry. If the top
                    // entry's Data is not a string, the string is assumed to be one entry below,
                    // and the two entries are swapped so that one comes out on top. Peek and Pop
                    // throw if the stack has too few entries.
                    if (item.Data == null || item.Data.GetType() != typeof(string))
                        item = FlipTopUndoItems(proj);

                    // The tab caption, the revision and the text box all go back to the version
                    // string kept in that undo entry.
                    RevisionsTabStrip.Tabs[rev.RevisionIndex].Text = rev.Version = (string)item.Data;
                    txtCurrentVersion.Text = rev.Version;

                    if (sender != null && sender is int)
                    {
                        // Only on the project-number path: the last undo entry is rolled back,
                        // then the revision is moved into place again for the restored version.
                        proj.RollbackLastUndo();

                        MoveCurrentRevTab(proj);
                    }
                }


            }
        }

        // Flip the top two items on the undo stack
        UndoRedoInfo FlipTopUndoItems(Project proj)
        {
            var oldTop = (UndoRedoInfo) proj.UndoStack.Pop();
            var newTop  = (UndoRedoInfo) proj.UndoStack.Pop();

            proj.UndoStack.Push(oldTop);
            proj.UndoStack.Push(newTop);

            // Returns the entry that was second before the swap and is now on top.
            return newTop;
        }

        void txtChanges_TextChanged(object sender, EventArgs e)
        {
            // The old text of the current revision's changes is recorded for undo before it is
            // replaced.
            TextUndoRedo(txtChanges, CurrentRevision.Changes, true);
            CurrentRevision.Changes = txtChanges.Text;
        }
        #endregion

        #region Theme

        void cmbThemes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Removing the selected theme clears the selection before the next one is chosen.
            if (cmbThemes.SelectedIndex == -1)
                return;

            // The old theme name and the newly chosen one are recorded for undo before the project
            // changes.
            ComboBoxUndoRedo(cmbThemes, CurrentProject.ClientTheme, cmbThemes.Text);

            CurrentProject.ClientTheme = cmbThemes.Text;

            // Redraw stays off while the preview properties below are changed, so the previews
            // repaint once when invalidated.
            overlayHeader.SetRedraw(false);
            overlayWelcome.SetRedraw(false);

                
            // The combo index doubles as the index into settings. Adding, editing and removing a
            // theme change both lists at the same position, which keeps them lined up.
            overlayHeader.OverlayImageAlign = settings[cmbThemes.SelectedIndex].Align;
            overlayHeader.OverlayTextOffset = settings[cmbThemes.SelectedIndex].TextIndent;
            overlayHeader.HeaderTextColor = settings[cmbThemes.SelectedIndex].TextColor;

            overlayHeader.HideHeaderDivider = settings[cmbThemes.SelectedIndex].HideHeaderDivider;

            overlayWelcome.OverlayImageFilename = settings[cmbThemes.SelectedIndex].SideFilename;
            overlayHeader.OverlayImageFilename = settings[cmbThemes.SelectedIndex].TopFilename;

            overlayHeader.SetRedraw(true);
            overlayWelcome.SetRedraw(true);

            overlayHeader.Invalidate();
            overlayWelcome.Invalidate();

            // Only user themes can be removed; built-in themes leave the Remove button disabled.
            btnRemoveTheme.Enabled = settings[cmbThemes.SelectedIndex].UserTheme;
        }

        /// <summary>
        /// Copies the editor fields into both previews. Enum.Parse throws if the align combo text
        /// is not an ImageAlign name.
        /// </summary>
        void RefreshThemeOverlays()
        {
            overlayWelcome.OverlayImageFilename = txtSideImg.Text;
            overlayHeader.OverlayImageFilename = txtTopImg.Text;
            overlayHeader.OverlayImageAlign = (ImageAlign)Enum.Parse(typeof(ImageAlign), cmbHeaderAlign.Text);
            overlayHeader.OverlayTextOffset = txtHeaderTextIndent.GetInt32();
            overlayHeader.HeaderTextColor = cmbHeaderTextColor.Text;
            overlayHeader.HideHeaderDivider = chkThemeHideHeaderDiv.Checked;
        }

        /// <summary>
        /// Changing a combo's SelectedIndex here raises its change handler when the index actually
        /// changes, which also writes the value into EditingTheme. The check box is not reset.
        /// </summary>
        void ResetNewImageTemplate()
        {
            txtThemeName.Clear();
            txtSideImg.Clear();
            txtTopImg.Clear();
            cmbHeaderAlign.SelectedIndex = 0;
            cmbHeaderTextColor.SelectedIndex = 0;
            txtHeaderTextIndent.Text = "90";
        }

        /// <summary>
        /// Loads the selected theme into the editor fields, then opens the editor in edit mode.
        /// </summary>
        void btnEditTheme_Click(object sender, EventArgs e)
        {
            int index = cmbThemes.SelectedIndex;

            if (index == -1)
                return;

            ThemeToFields(settings[index]);

            NewThemeVisible(true, true);
        }

        void btnNewTheme_Click(object sender, EventArgs e)
        {
            ResetNewImageTemplate();
            // Opens the editor in add mode with blank fields and reset previews.
            NewThemeVisible(true, false);

            overlayWelcome.Reset();
            overlayHeader.Reset();
        }


        void btnRemoveTheme_Click(object sender, EventArgs e)
        {
            // The confirmation defaults to No (Button2).
            if (MessageBox.Show("Are you sure you want to remove " + cmbThemes.Text + "?", "Remove theme?",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                int index = cmbThemes.SelectedIndex;

                if (index == -1)
                    return;

                settings.RemoveTheme(index);

                cmbThemes.Items.RemoveAt(index);

                // After removal, the item that moved up into the same slot is selected. If the
                // last item was removed, the one before it is selected instead: removing index 2
                // of 3 leaves 2 items and selects index 1. An empty list gives index -1, which the
                // change handler ignores.
                if (index < cmbThemes.Items.Count)
                    cmbThemes.SelectedIndex = index;
                else if (cmbThemes.Items.Count >= 0)
                    cmbThemes.SelectedIndex = cmbThemes.Items.Count - 1;
            }
        }
        #endregion

        #region Create/Edit new image template

        /// <summary>
        /// Switches between the theme picker controls and the editor group; each set is shown only
        /// when the other is hidden. Closing the editor leaves its caption and button text as they
        /// were. btnAddApplyTheme_Click later chooses between add and apply by comparing this
        /// button text, so those strings must match.
        /// </summary>
        void NewThemeVisible(bool visible, bool editingTheme)
        {
            if (editingTheme && visible)
            {
                grpNewTheme.Text = "Edit theme...";
                btnAddApplyTheme.Text = "Apply changes";

                CurrentProject.IsAddThemeText = false;
            }
            else if (visible)
            {
                grpNewTheme.Text = "New theme...";
                btnAddApplyTheme.Text = "Add theme";

                CurrentProject.IsAddThemeText = true;
            }

            // The picker buttons and the combo are both shown and enabled exactly when the editor
            // is hidden.
            btnNewTheme.Enabled = btnNewTheme.Visible
                = btnEditTheme.Enabled = btnEditTheme.Visible = btnRemoveTheme.Enabled = btnRemoveTheme.Visible
                = cmbThemes.Enabled = cmbThemes.Visible = !visible;

            CurrentProject.IsEditingTheme = visible;
            grpNewTheme.Visible = visible;

            txtThemeName.Focus();
        }

        void txtTemplateName_TextChanged(object sender, EventArgs e)
        {
            CurrentProject.EditingTheme.Name = txtThemeName.Text;
        }

        void cmbHeaderAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enum.Parse needs the combo text to be an ImageAlign member name. With Fill, the
            // header text options are shown and the indent and color handlers are replayed so the
            // preview matches the fields. Any other alignment hides the options and draws the
            // preview text in black, without changing EditingTheme.TextColor.
            CurrentProject.EditingTheme.Align = overlayHeader.OverlayImageAlign = (ImageAlign)Enum.Parse(typeof(ImageAlign), cmbHeaderAlign.Text);

            if (overlayHeader.OverlayImageAlign == ImageAlign.Fill)
            {
                ShowHeaderTextOptions(true);
                txtHeaderTextIndent_TextChanged(sender, e);
                cmbHeaderTextColor_SelectedIndexChanged(sender, e);
            }
            else
            {
                ShowHeaderTextOptions(false);
                overlayHeader.HeaderTextColor = "Black";
                overlayHeader.Invalidate();
            }
        }

        void txtSideImg_TextChanged(object sender, EventArgs e)
        {
            // The preview only uses a path that exists, so a half-typed path shows no image. The
            // raw text is still stored on the editing theme.
            overlayWelcome.OverlayImageFilename = File.Exists(txtSideImg.Text) ? txtSideImg.Text : null;
            CurrentProject.EditingTheme.SideFilename = txtSideImg.Text;
        }

        void txtTopImg_TextChanged(object sender, EventArgs e)
        {
            overlayHeader.OverlayImageFilename = File.Exists(txtTopImg.Text) ? txtTopImg.Text : null;
            CurrentProject.EditingTheme.TopFilename = txtTopImg.Text;
        }

        void txtHeaderTextIndent_TextChanged(object sender, EventArgs e)
        {
            CurrentProject.EditingTheme.TextIndent = overlayHeader.OverlayTextOffset = txtHeaderTextIndent.GetInt32();
            overlayHeader.Invalidate();
        }

        void cmbHeaderTextColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            overlayHeader.HeaderTextColor = cmbHeaderTextColor.Text;
            overlayHeader.Invalidate();

            CurrentProject.EditingTheme.TextColor = cmbHeaderTextColor.Text;
        }

        void chkThemeHideHeaderDiv_CheckedChanged(object sender, EventArgs e)
        {
            CurrentProject.EditingTheme.HideHeaderDivider = chkThemeHideHeaderDiv.Checked;
        }

        /// <summary>
        /// The group is resized so the buttons sit 5 pixels below the last visible row. For
        /// example, if that row ends at 200 and the button is 23 high, the group is 233 high and
        /// the buttons' Top is 205.
        /// </summary>
        void ShowHeaderTextOptions(bool visible)
        {
            lblHeaderTextIndent.Visible = visible;
            txtHeaderTextIndent.Visible = visible;
            lblHeaderTextColor.Visible = visible;
            cmbHeaderTextColor.Visible = visible;

            chkThemeHideHeaderDiv.Visible = visible;

            if(visible)
            {
                grpNewTheme.Height = cmbHeaderTextColor.Bottom + 10 + btnAddApplyTheme.Height;
                btnAddApplyTheme.Top = cmbHeaderTextColor.Bottom + 5;
                btnDiscardTheme.Top = cmbHeaderTextColor.Bottom + 5;
            }
            else
            {
                grpNewTheme.Height = cmbHeaderAlign.Bottom + 10 + btnAddApplyTheme.Height;
                btnAddApplyTheme.Top = cmbHeaderAlign.Bottom + 5;
                btnDiscardTheme.Top = cmbHeaderAlign.Bottom + 5;
            }
        }

        void btnAddApplyTheme_Click(object sender, EventArgs e)
        {
            // Uses the caption set by NewThemeVisible to choose between add and apply.
            if(btnAddApplyTheme.Text == "Add theme")
                AddTheme();
            else
                ChangeTheme();
        }

        void AddTheme()
        {
            ClientTheme theme = ThemeFromFields();

            // A false result means the name is already taken, as the warning below says. On
            // success, the new name is appended to the combo and selected, which raises
            // cmbThemes_SelectedIndexChanged and applies the theme to the project.
            if(settings.AddTheme(theme))
            {
                NewThemeVisible(false, false);

                cmbThemes.Items.Add(theme.Name);
                cmbThemes.SelectedIndex = cmbThemes.Items.Count - 1;
            }else{
                // tell user the template name already exists
                MessageBox.Show("A theme with the name '" + theme.Name + "' already exists. " +
                                "Please choose another name.", "Theme error...", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                txtThemeName.Focus();
            }
        }

        void ChangeTheme()
        {
            ClientTheme theme = ThemeFromFields();

            if(theme == null)
                return;

            // Undo recording is turned off while the combo item is renamed and the theme is
            // applied again, so neither step adds an entry.
            CurrentProject.CanAddToUndoRedo = false;

            // The combo text is replaced at the same index as the settings entry, which keeps the
            // two lists lined up.
            cmbThemes.Items[cmbThemes.SelectedIndex] = theme.Name;

            settings.EditTheme(theme, cmbThemes.SelectedIndex);

            NewThemeVisible(false, false);

            // Called again to repaint the previews from the edited settings entry.
            cmbThemes_SelectedIndexChanged(null, null);
            CurrentProject.CanAddToUndoRedo = true;
        }

        ClientTheme ThemeFromFields()
        {
            var theme = new ClientTheme();

            theme.Name = txtThemeName.Text;
            theme.SideFilename = txtSideImg.Text;
            theme.TopFilename = txtTopImg.Text;

            // Convert.ToInt32 throws a FormatException if the indent text is not a number.
            theme.TextIndent = Convert.ToInt32(txtHeaderTextIndent.Text);

            theme.TextColor = cmbHeaderTextColor.Text;
            theme.Align = (ImageAlign)Enum.Parse(typeof(ImageAlign), cmbHeaderAlign.Text);

            theme.HideHeaderDivider = chkThemeHideHeaderDiv.Checked;

            return theme;
        }

        void ThemeToFields(ClientTheme theme)
        {
            txtThemeName.Text = theme.Name;

            // A blank color falls back to "Black". A color not in the list gives IndexOf -1, which
            // clears the selection.
            cmbHeaderTextColor.SelectedIndex = cmbHeaderTextColor.Items.IndexOf(
                string.IsNullOrEmpty(theme.TextColor) ? "Black" : theme.TextColor
                );
            txtHeaderTextIndent.Text = theme.TextIndent.ToString();
            chkThemeHideHeaderDiv.Checked = theme.HideHeaderDivider;

            // Works because the align combo items are ImageAlign names, as Enum.Parse elsewhere in
            // this code requires.
            cmbHeaderAlign.SelectedIndex = cmbHeaderAlign.Items.IndexOf(theme.Align.ToString());

            // Setting the paths raises their TextChanged handlers, which update the previews and
            // EditingTheme.
            txtSideImg.Text = theme.SideFilename;
            txtTopImg.Text = theme.TopFilename;
        }

        void btnDiscardTheme_Click(object sender, EventArgs e)
        {
            // Closes the editor, then applies the selected theme again with undo recording off, so
            // the previews go back without adding an undo entry.
            NewThemeVisible(false, false);

            CurrentProject.CanAddToUndoRedo = false;
            cmbThemes_SelectedIndexChanged(sender, e);
            CurrentProject.CanAddToUndoRedo = true;
        }

        void btnBrowseSideImg_Click(object sender, EventArgs e)
        {
            BrowseImage(txtSideImg);
        }

        void btnBrowseTopImg_Click(object sender, EventArgs e)
        {
            BrowseImage(txtTopImg);
        }

        /// <summary>
        /// The text box changes only when the dialog returns OK. Its TextChanged handler then
        /// updates the preview and the editing theme.
        /// </summary>
        void BrowseImage(TextBox text)
        {
            using(var dlg = new VistaApi.OpenFileDialog())
            {
                dlg.Filter = "Image files|*.gif;*.jpg;*.jpeg;*.bmp;*.wmf;*.png|All files|*.*";

                if (dlg.ShowDialog() == DialogResult.OK)
                    text.Text = dlg.FileName;
            }
        }

        #endregion

        #region Client Language

        /// <summary>
        /// Languages are loaded first, then listed: built-in ones go in list group 0 and custom
        /// ones in group 1. Each LanguageInfo keeps its ListViewItem, and each item's Tag points
        /// back to its LanguageInfo, so either one can be found from the other.
        /// </summary>
        void SetupLanguagePanel()
        {
            panTranslationTop.Dock = DockStyle.Fill;

            settings.LoadLanguages();

            foreach (LanguageInfo builtInInfo in Settings.BuiltInLanguages)
            {
                builtInInfo.ListViewItem = new ListViewItem(
                    new[] { builtInInfo.EnglishName, builtInInfo.NativeName, builtInInfo.Culture },
                    listLanguages.Groups[0])
                              {
                                  Tag = builtInInfo
                              };

                listLanguages.Items.Add(builtInInfo.ListViewItem);
            }

            foreach (LanguageInfo customInfo in Settings.CustomLanguages)
            {
                customInfo.ListViewItem = new ListViewItem(
                    new[] { customInfo.EnglishName, customInfo.NativeName, customInfo.Culture }, 
                    listLanguages.Groups[1])
                              {
                                  Tag = customInfo
                              };

                listLanguages.Items.Add(customInfo.ListViewItem);
            }

            listLanguages.ContextMenu = mnuLanguages;

            // Columns are sized to fit their header text.
            listLanguages.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        /// <summary>
        /// Fresh baseLang and newLang objects are created before FillBaseLang runs. All section
        /// headings are set to bold. Each content text box and its matching T-suffixed box get the
        /// same height, taken from the gap between the process content box and txtProcClose, minus
        /// 7. languageEditorSetup is set only after all of this is done.
        /// </summary>
        void SetupLanguageEditor()
        {
            baseLang = new ClientLanguage();
            newLang = new ClientLanguage();

            FillBaseLang();

            lblLangButtons.Font =
                lblLangCancel.Font =
                lblLangChecking.Font =
                lblLangDown.Font =
                lblLangProcesses.Font =
                lblLangUpdateInf.Font =
                lblLangSuccess.Font =
                lblLangAlready.Font =
                lblLangNoUpdate.Font =
                lblLangError.Font =
                lblLangUninstall.Font =
                lblLangFilesInUse.Font =
                lblBottoms.Font = new Font(Font, FontStyle.Bold);


            // resize the texboxes
            txtCancelContent.Height = txtCancelContentT.Height =
            txtProcessContent.Height = txtProcessContentT.Height =
            txtFilesInUseContent.Height = txtFilesInUseContentT.Height =
            txtFilesInUseSubtitle.Height = txtFilesInUseSubtitleT.Height =
            txtCheckingContent.Height = txtCheckingContentT.Height =
            txtUpdateInfoContent.Height = txtUpdateInfoContentT.Height =
            txtUpdatingContent.Height = txtUpdatingContentT.Height =
            txtSuccessContent.Height = txtSuccessContentT.Height =
            txtAlreadyContent.Height = txtAlreadyContentT.Height =
            txtNoUpdateContent.Height = txtNoUpdateContentT.Height =
            txtUninstallContent.Height = txtUninstallContentT.Height =
            txtErrorAdmin.Height = txtErrorAdminT.Height =
            txtErrorSelfUpdate.Height = txtErrorSelfUpdateT.Height =
            txtErrorLogOff.Height = txtErrorLogOffT.Height =
                txtProcClose.Top - txtProcessContent.Top - 7;

            languageEditorSetup = true;
        }

        #endregion
    }
}
