/*
 * Runs the main form's language editor. The form has a list of languages split into a default
 * group and a custom group, and a scrollable panel of paired text boxes: each reference string
 * from baseLang sits on the left, and its translation from newLang sits on the right. New and Edit
 * both reset the shared newLang object, fill the right-hand boxes from it and show the editor.
 * Apply reads the boxes back into newLang, saves it as an XML file named after its English name in
 * a Languages folder under the user's application data folder, then adds or updates the matching
 * list item. The caption of btnApplyLangTemp serves as the editor's mode: the Edit and New
 * handlers set it, the English-name box switches it, and Apply reads it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace obteNix
{
    public partial class frmMain : Form
    {
        #region Translation

        /// <summary>
        /// Keeps each reference box and its "T" translation box side by side, each taking half of
        /// the panel's client width less the left margin on both sides.
        /// </summary>
        void panTranslationFields_Layout(object sender, LayoutEventArgs e)
        {
            // Example: client width 600 and a margin (txtCancelContent.Left) of 10 give (600 - 20)
            // / 2 - 2 = 288, using integer division.
            int ctlWidth = (panTranslationFields.ClientRectangle.Width - txtCancelContent.Left * 2) / 2 - 2;

            // Every box gets the same width, so one comparison tells whether anything changed. A
            // Layout event with an unchanged width returns here, before any redraw toggling.
            if (ctlWidth == txtLangNext.Width)
                return;

            // The whole batch of width and position changes sits between SetRedraw(false) and
            // SetRedraw(true) on the shared parent. The parent is then invalidated with its
            // children, so it repaints once after all the changes.
            Tools.SetRedraw(txtLangNext.Parent, false);

            {
                // Reference boxes and translation boxes get the same width. Any new string pair
                // added to the editor needs both of its boxes listed here.
                txtLangNext.Width = ctlWidth;
                txtLangNextT.Width = ctlWidth;
                txtLangUpdateBtn.Width = ctlWidth;
                txtLangUpdateBtnT.Width = ctlWidth;
                txtLangFinish.Width = ctlWidth;
                txtLangFinishT.Width = ctlWidth;
                txtLangCancel.Width = ctlWidth;
                txtLangCancelT.Width = ctlWidth;
                txtLangShowDetails.Width = ctlWidth;
                txtLangShowDetailsT.Width = ctlWidth;

                txtCancelTitle.Width = ctlWidth;
                txtCancelTitleT.Width = ctlWidth;
                txtCancelContent.Width = ctlWidth;
                txtCancelContentT.Width = ctlWidth;

                txtProcessTitle.Width = ctlWidth;
                txtProcessTitleT.Width = ctlWidth;
                txtProcessContent.Width = ctlWidth;
                txtProcessContentT.Width = ctlWidth;

                txtProcClose.Width = ctlWidth;
                txtProcCloseT.Width = ctlWidth;
                txtProcCloseAll.Width = ctlWidth;
                txtProcCloseAllT.Width = ctlWidth;
                txtProcCancel.Width = ctlWidth;
                txtProcCancelT.Width = ctlWidth;

                txtCheckingTitle.Width = ctlWidth;
                txtCheckingTitleT.Width = ctlWidth;
                txtCheckingSubtitle.Width = ctlWidth;
                txtCheckingSubtitleT.Width = ctlWidth;
                txtCheckingContent.Width = ctlWidth;
                txtCheckingContentT.Width = ctlWidth;

                txtUpdateInfoTitle.Width = ctlWidth;
                txtUpdateInfoTitleT.Width = ctlWidth;
                txtUpdateInfoSubtitle.Width = ctlWidth;
                txtUpdateInfoSubtitleT.Width = ctlWidth;
                txtUpdateInfoContent.Width = ctlWidth;
                txtUpdateInfoContentT.Width = ctlWidth;
                txtUpdateInfoBott.Width = ctlWidth;
                txtUpdateInfoBottT.Width = ctlWidth;

                txtUpdatingTitle.Width = ctlWidth;
                txtUpdatingTitleT.Width = ctlWidth;
                txtUpdatingSubtitle.Width = ctlWidth;
                txtUpdatingSubtitleT.Width = ctlWidth;
                txtUpdatingContent.Width = ctlWidth;
                txtUpdatingContentT.Width = ctlWidth;
                txtDownloading.Width = ctlWidth;
                txtDownloadingT.Width = ctlWidth;
                txtExtracting.Width = ctlWidth;
                txtExtractingT.Width = ctlWidth;
                txtClosingProcesses.Width = ctlWidth;
                txtClosingProcessesT.Width = ctlWidth;
                txtExecuting.Width = ctlWidth;
                txtExecutingT.Width = ctlWidth;
                txtUpdatingFiles.Width = ctlWidth;
                txtUpdatingFilesT.Width = ctlWidth;
                txtUpdatingRegistry.Width = ctlWidth;
                txtUpdatingRegistryT.Width = ctlWidth;
                txtOptimizing.Width = ctlWidth;
                txtOptimizingT.Width = ctlWidth;
                txtRemovingTempFiles.Width = ctlWidth;
                txtRemovingTempFilesT.Width = ctlWidth;

                txtSuccessTitle.Width = ctlWidth;
                txtSuccessTitleT.Width = ctlWidth;
                txtSuccessContent.Width = ctlWidth;
                txtSuccessContentT.Width = ctlWidth;
                txtFinishBottom.Width = ctlWidth;
                txtFinishBottomT.Width = ctlWidth;

                txtAlreadyTitle.Width = ctlWidth;
                txtAlreadyTitleT.Width = ctlWidth;
                txtAlreadyContent.Width = ctlWidth;
                txtAlreadyContentT.Width = ctlWidth;
                txtNoUpdateTitle.Width = ctlWidth;
                txtNoUpdateTitleT.Width = ctlWidth;
                txtNoUpdateContent.Width = ctlWidth;
                txtNoUpdateContentT.Width = ctlWidth;
                txtErrorTitle.Width = ctlWidth;
                txtErrorTitleT.Width = ctlWidth;

                txtUninstallTitle.Width = ctlWidth;
                txtUninstallTitleT.Width = ctlWidth;
                txtUninstallSubtitle.Width = ctlWidth;
                txtUninstallSubtitleT.Width = ctlWidth;
                txtUninstallContent.Width = ctlWidth;
                txtUninstallContentT.Width = ctlWidth;
                txtUninstallFiles.Width = ctlWidth;
                txtUninstallFilesT.Width = ctlWidth;
                txtUninstallRegistry.Width = ctlWidth;
                txtUninstallRegistryT.Width = ctlWidth;

                txtDownSelfUpdate.Width = ctlWidth;
                txtDownSelfUpdateT.Width = ctlWidth;
                txtSelfUpdate.Width = ctlWidth;
                txtSelfUpdateT.Width = ctlWidth;
                txtErrorServer.Width = ctlWidth;
                txtErrorServerT.Width = ctlWidth;
                txtErrorDownload.Width = ctlWidth;
                txtErrorDownloadT.Width = ctlWidth;
                txtErrorGeneral.Width = ctlWidth;
                txtErrorGeneralT.Width = ctlWidth;
                txtErrorAdmin.Width = ctlWidth;
                txtErrorAdminT.Width = ctlWidth;
                txtErrorSelfUpdate.Width = ctlWidth;
                txtErrorSelfUpdateT.Width = ctlWidth;
                txtErrorLogOff.Width = ctlWidth;
                txtErrorLogOffT.Width = ctlWidth;

                txtRollbackFiles.Width = ctlWidth;
                txtRollbackFilesT.Width = ctlWidth;
                txtRollbackReg.Width = ctlWidth;
                txtRollbackRegT.Width = ctlWidth;

                txtFilesInUseTitle.Width = ctlWidth;
                txtFilesInUseTitleT.Width = ctlWidth;
                txtFilesInUseContent.Width = ctlWidth;
                txtFilesInUseContentT.Width = ctlWidth;
                txtFilesInUseSubtitle.Width = ctlWidth;
                txtFilesInUseSubtitleT.Width = ctlWidth;

                // Translation boxes start 5 pixels right of the reference column. Example:
                // txtLangNext at Left 10 with width 288 has Right 298, so every "T" box moves to
                // 303.
                int Left = txtLangNext.Right + 5;
                txtLangNextT.Left = Left;
                txtLangUpdateBtnT.Left = Left;
                txtLangFinishT.Left = Left;
                txtLangCancelT.Left = Left;
                txtLangShowDetailsT.Left = Left;

                txtCancelTitleT.Left = Left;
                txtCancelContentT.Left = Left;

                txtProcessTitleT.Left = Left;
                txtProcessContentT.Left = Left;

                txtProcCloseT.Left = Left;
                txtProcCloseAllT.Left = Left;
                txtProcCancelT.Left = Left;

                txtCheckingTitleT.Left = Left;
                txtCheckingSubtitleT.Left = Left;
                txtCheckingContentT.Left = Left;

                txtUpdateInfoTitleT.Left = Left;
                txtUpdateInfoSubtitleT.Left = Left;
                txtUpdateInfoContentT.Left = Left;
                txtUpdateInfoBottT.Left = Left;

                txtUpdatingTitleT.Left = Left;
                txtUpdatingSubtitleT.Left = Left;
                txtUpdatingContentT.Left = Left;
                txtDownloadingT.Left = Left;
                txtExtractingT.Left = Left;
                txtClosingProcessesT.Left = Left;
                txtExecutingT.Left = Left;
                txtUpdatingFilesT.Left = Left;
                txtUpdatingRegistryT.Left = Left;
                txtRemovingTempFilesT.Left = Left;
                txtOptimizingT.Left = Left;

                txtSuccessTitleT.Left = Left;
                txtSuccessContentT.Left = Left;
                txtFinishBottomT.Left = Left;

                txtAlreadyTitleT.Left = Left;
                txtAlreadyContentT.Left = Left;
                txtNoUpdateTitleT.Left = Left;
                txtNoUpdateContentT.Left = Left;
                txtErrorTitleT.Left = Left;

                txtUninstallTitleT.Left = Left;
                txtUninstallSubtitleT.Left = Left;
                txtUninstallContentT.Left = Left;
                txtUninstallFilesT.Left = Left;
                txtUninstallRegistryT.Left = Left;

                txtDownSelfUpdateT.Left = Left;
                txtSelfUpdateT.Left = Left;
                txtErrorServerT.Left = Left;
                txtErrorDownloadT.Left = Left;
                txtErrorGeneralT.Left = Left;
                txtErrorAdminT.Left = Left;
                txtErrorSelfUpdateT.Left = Left;
                txtErrorLogOffT.Left = Left;

                txtRollbackRegT.Left = Left;
                txtRollbackFilesT.Left = Left;

                txtFilesInUseTitleT.Left = Left;
                txtFilesInUseContentT.Left = Left;
                txtFilesInUseSubtitleT.Left = Left;

                // Redraw is turned back on only after all the moves. Invalidate(true) then
                // repaints the parent and every child at their new bounds.
                Tools.SetRedraw(txtLangNext.Parent, true);
                txtLangNext.Parent.Invalidate(true);
            }
        }

        /// <summary>
        /// Opens the editor on the selected language's file. The button is enabled only when
        /// exactly one item is selected, which is why SelectedItems[0] is used.
        /// </summary>
        private void btnEditLanguage_Click(object sender, EventArgs e)
        {
            // The editor's one-time setup runs on first use only, guarded by the
            // languageEditorSetup flag.
            if (!languageEditorSetup)
                SetupLanguageEditor();

            // newLang is shared by every editor session, so it is reset before the selected file
            // is loaded into it.
            newLang.ResetLanguage();

            try
            {
                // The list item's Tag holds its LanguageInfo, and FileLocation is the XML file to
                // load.
                newLang.Open(((LanguageInfo) listLanguages.SelectedItems[0].Tag).FileLocation);
            }
            catch(Exception ex)
            {
                // If loading fails, the editor stays hidden and the list is left as it was.
                MessageBox.Show("Failed to open the language file \"" + ((LanguageInfo)listLanguages.SelectedItems[0].Tag).FileLocation + "\". Error details: " + ex.Message);
                return;
            }

            FillNewLang();
            
            // This caption puts Apply into edit mode. btnApplyLangTemp_Click and
            // txtLangEngName_TextChanged both compare against this exact text.
            btnApplyLangTemp.Text = "Apply changes";
            panTranslationName.Text = "Edit a language...";

            ShowLanguageEditor(true);
        }

        private void btnNewLanguage_Click(object sender, EventArgs e)
        {
            if (!languageEditorSetup)
                SetupLanguageEditor();

            newLang.ResetLanguage();
            FillNewLang();
            
            btnApplyLangTemp.Text = "Add language";
            panTranslationName.Text = "Add a new language...";
            
            ShowLanguageEditor(true);
        }

        /// <summary>
        /// Deletes every selected language after one confirmation. The default button is No, so
        /// pressing Enter keeps them. The button is enabled only when no default-group item is
        /// selected.
        /// </summary>
        private void btnRemoveLanguage_Click(object sender, EventArgs e)
        {
            // The prompt names the language when one is selected and gives the count otherwise.
            // Example: three selected items produce "...delete the 3 selected languages?" with the
            // title "Delete languages?".
            if(MessageBox.Show(listLanguages.SelectedItems.Count == 1 ? "Are you sure you want to permanently delete the language \"" + ((LanguageInfo)listLanguages.SelectedItems[0].Tag).EnglishName + "\"?" : "Are you sure you want to permanently delete the " + listLanguages.SelectedItems.Count + " selected languages?", listLanguages.SelectedItems.Count == 1 ? "Delete language?" : "Delete languages?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                foreach(ListViewItem lvi in listLanguages.SelectedItems)
                {
                    // Removal goes through Settings using the LanguageInfo stored in the item's
                    // Tag.
                    Settings.DeleteLanguage((LanguageInfo)lvi.Tag);
                    // Unchecked while still in the list, so ItemCheck drops it from the project.
                    lvi.Checked = false;
                    lvi.Remove();
                }
            }
        }

        /// <summary>
        /// Only matters while the editor is open on an item in the default group (Groups[0]).
        /// Renaming such a language turns Apply into add mode, and restoring the original name
        /// turns it back.
        /// </summary>
        private void txtLangEngName_TextChanged(object sender, EventArgs e)
        {
            if (txtLangEngName.Visible && listLanguages.SelectedItems.Count > 0 && listLanguages.SelectedItems[0].Group == listLanguages.Groups[0])
            {
                // The comparison ignores case, so "french" against "French" still counts as the
                // same name and keeps "Apply changes".
                if (!txtLangEngName.Text.Equals(((LanguageInfo)listLanguages.SelectedItems[0].Tag).EnglishName, StringComparison.OrdinalIgnoreCase))
                {
                    if (btnApplyLangTemp.Text == "Apply changes")
                        btnApplyLangTemp.Text = "Add language";
                }
                else if (btnApplyLangTemp.Text == "Add language")
                {
                    btnApplyLangTemp.Text = "Apply changes";
                }
            }
        }

        /// <summary>
        /// Validates the names, copies the boxes into newLang, resolves name clashes, saves the
        /// file, then updates the list. Each early return leaves the list and the saved files
        /// untouched.
        /// </summary>
        private void btnApplyLangTemp_Click(object sender, EventArgs e)
        {
            // Both names are checked after trimming, so entries made only of spaces are rejected.
            // LanguageFromFields stores the trimmed values too.
            if (txtLangEngName.Text.Trim() == String.Empty || txtLangCultureName.Text.Trim() == String.Empty)
            {
                MessageBox.Show("You must enter the English name and Culture name for the new language.", "Name missing...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // Focus goes to the first empty one of the two required boxes, checking the
                // English name first.
                if (txtLangEngName.Text.Trim() == String.Empty)
                    txtLangEngName.Focus();
                else
                    txtLangCultureName.Focus();
                return;
            }

            // Must run before saveLang is built, because the file name comes from
            // newLang.EnglishName. Example: an English name of "Klingon" saves to the Languages
            // folder as "Klingon.xml".
            LanguageFromFields();

            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"wyUpdate\Languages\");
            string saveLang = Path.Combine(appDataFolder, newLang.EnglishName + ".xml");

            //Overwrite a custom language, or add to default language
            LanguageInfo existingLang=null;

            //delete original language (if custom)
            LanguageInfo oriLang = null;
            
            // The button caption decides the mode. "Add language" comes from New or from renaming
            // a default language.
            bool add = btnApplyLangTemp.Text == "Add language";

            if (add)
            {
                // Only a custom language with the same English name counts as a clash. A match
                // among the default languages is cleared, so adding a name the defaults already
                // use does not prompt.
                existingLang = Settings.FindLanguage(newLang.EnglishName);
                if(existingLang != null && !existingLang.IsCustom)
                    existingLang = null;
            }
            else
            {
                // Editing a default language never changes it in place. The edited version is
                // added as a new language instead.
                add = !((LanguageInfo)listLanguages.SelectedItems[0].Tag).IsCustom;

                // The clash check runs only when the English name has changed, ignoring case.
                // Keeping the same name can't clash with the language itself.
                if(!newLang.EnglishName.Equals(((LanguageInfo)listLanguages.SelectedItems[0].Tag).EnglishName, StringComparison.OrdinalIgnoreCase))
                {
                    //check for language conflict
                    existingLang = Settings.FindLanguage(newLang.EnglishName);
                    if (existingLang != null && !existingLang.IsCustom)
                        existingLang = null;
                }

                // A custom language whose file path changes, even when only the case of the name
                // differs, has its old file entry removed. This way two files never remain for one
                // language. A new name that is its file's own name is saved in place, as the old
                // entry's file goes only after the save.
                if (((LanguageInfo) listLanguages.SelectedItems[0].Tag).IsCustom &&
                    !saveLang.Equals(((LanguageInfo) listLanguages.SelectedItems[0].Tag).FileLocation,
                                     StringComparison.OrdinalIgnoreCase))
                {
                    // Remembered here and removed only after the save succeeds, further down.
                    oriLang = (LanguageInfo)listLanguages.SelectedItems[0].Tag;
                }
            }

            //if this is a conflict with an existing custom language
            if(existingLang != null)
            {
                // No is the default button. Declining returns focus to the English name before
                // anything is deleted or saved.
                if(MessageBox.Show("A language with the name \"" + newLang.EnglishName + "\" already exists. Do you want to overwrite the existing language?", "Overwrite existing language?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    txtLangEngName.Focus();
                    return;
                }
                
                //Delete the conflict language
                Settings.DeleteLanguage(existingLang);
                // Unchecked while still in the list, then removed, matching the order used for
                // deletions elsewhere in this file.
                existingLang.ListViewItem.Checked = false;
                existingLang.ListViewItem.Remove();
            }

            // The folder is created on first save. Folder creation and Save share one catch, so
            // either failure shows the path and stops before the list changes.
            try
            {
                //create a dir if it doesn't exist
                if (!Directory.Exists(appDataFolder))
                    Directory.CreateDirectory(appDataFolder);
            
                //save the lanuage
                newLang.Save(saveLang);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Failed to save the language file \"" + saveLang + "\". Error details: " + ex.Message);
                return;
            }

            if(oriLang != null)
            {
                // The old custom entry is removed once the language is saved under its new file
                // name, so a failed save leaves it as it was.
                Settings.DeleteLanguage(oriLang);
                oriLang.ListViewItem.Checked = false;
                oriLang.ListViewItem.Remove();
            }

            // A new LanguageInfo is registered for the saved file when adding, or when the custom
            // entry moved to a new file. Otherwise the selected item's LanguageInfo is updated in
            // place. The path built here is the same one saveLang holds.
            LanguageInfo newLangInfo = add || oriLang != null ? 
                settings.AddLanguage(Path.Combine(appDataFolder, newLang.EnglishName + ".xml"), false) : 
                (LanguageInfo)listLanguages.SelectedItems[0].Tag;

            // A LanguageInfo without a list item gets a new item in the custom group (Groups[1]),
            // with columns for English name, native name and culture, and is selected.
            if (newLangInfo.ListViewItem == null)
            {
                //add the new customer-made language
                newLangInfo.ListViewItem =
                   new ListViewItem(new[] { newLangInfo.EnglishName, newLangInfo.NativeName, newLangInfo.Culture },
                                    listLanguages.Groups[1]) { Tag = newLangInfo, Selected = true };

                listLanguages.Items.Add(newLangInfo.ListViewItem);
                // Checked once in the list, so ItemCheck adds it to the project.
                newLangInfo.ListViewItem.Checked = true;
            }
            else
            {
                //change the culture of the edited language
                if (String.Compare(newLangInfo.Culture, newLang.Culture, true) != 0)
                    Settings.ChangeCulture(newLangInfo, newLang.Culture);

                newLangInfo.EnglishName = newLang.EnglishName;
                newLangInfo.NativeName = newLang.Name;
                newLangInfo.Culture = newLang.Culture;

                // The three sub-items follow the column order used when items are created above.
                newLangInfo.ListViewItem.SubItems[0].Text = newLangInfo.EnglishName;
                newLangInfo.ListViewItem.SubItems[1].Text = newLangInfo.NativeName;
                newLangInfo.ListViewItem.SubItems[2].Text = newLangInfo.Culture;
            }

            // Column widths are recalculated because the changed names may be wider or narrower
            // than before.
            listLanguages.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

            ShowLanguageEditor(false);
        }

        /// <summary>
        /// Closes the editor without reading the boxes, so newLang and the list are left as they
        /// were.
        /// </summary>
        private void btnDiscardLangTemp_Click(object sender, EventArgs e)
        {
            ShowLanguageEditor(false);
        }

        /// <summary>
        /// Swaps the editor panels and the list's top panel, which are never visible at the same
        /// time.
        /// </summary>
        private void ShowLanguageEditor(bool visible)
        {
            Tools.SetRedraw(panClientLanguage, false);

            //if visible, scroll to top
            if (visible)
            {
                // Point.Empty scrolls the fields panel back to its top each time the editor opens.
                panTranslationFields.AutoScrollPosition = Point.Empty;
            }

            panTranslationFields.Visible = visible;
            panTranslationButtons.Visible = visible;
            panTranslationName.Visible = visible;
            panTranslationTop.Visible = !visible;

            // Redraw is restored and the whole client area is invalidated after all four
            // visibility changes, so the swap appears in one repaint.
            Tools.SetRedraw(panClientLanguage, true);
            panClientLanguage.Invalidate(true);

            // Focus returns to the list when the editor closes, whether Apply or Discard closed
            // it.
            if(!visible)
                listLanguages.Focus();
        }

        /// <summary>
        /// Fills the left-hand reference boxes from baseLang. FillNewLang fills the matching
        /// right-hand "T" boxes, and each box here lines up with one there.
        /// </summary>
        private void FillBaseLang()
        {
            // Button captions are plain strings, while the dialogs come from objects that hold a
            // title, subtitle and content.
            txtLangNext.Text = baseLang.NextButton;
            txtLangUpdateBtn.Text = baseLang.UpdateButton;
            txtLangFinish.Text = baseLang.FinishButton;
            txtLangCancel.Text = baseLang.CancelButton;
            txtLangShowDetails.Text = baseLang.ShowDetails;

            txtCancelTitle.Text = baseLang.CancelDialog.Title;
            txtCancelContent.Text = baseLang.CancelDialog.Content;

            txtProcessTitle.Text = baseLang.ProcessDialog.Title;
            txtProcessContent.Text = baseLang.ProcessDialog.Content;
            txtProcClose.Text = baseLang.ClosePrc;
            txtProcCloseAll.Text = baseLang.CloseAllPrc;
            txtProcCancel.Text = baseLang.CancelUpdate;

            txtFilesInUseTitle.Text = baseLang.FilesInUseDialog.Title;
            txtFilesInUseContent.Text = baseLang.FilesInUseDialog.Content;
            txtFilesInUseSubtitle.Text = baseLang.FilesInUseDialog.SubTitle;

            txtCheckingTitle.Text = baseLang.Checking.Title;
            txtCheckingSubtitle.Text = baseLang.Checking.SubTitle;
            txtCheckingContent.Text = baseLang.Checking.Content;

            txtUpdateInfoTitle.Text = baseLang.UpdateInfo.Title;
            txtUpdateInfoSubtitle.Text = baseLang.UpdateInfo.SubTitle;
            txtUpdateInfoContent.Text = baseLang.UpdateInfo.Content;

            txtUpdatingTitle.Text = baseLang.DownInstall.Title;
            txtUpdatingSubtitle.Text = baseLang.DownInstall.SubTitle;
            txtUpdatingContent.Text = baseLang.DownInstall.Content;
            txtDownloading.Text = baseLang.Download;
            txtExtracting.Text = baseLang.Extract;
            txtClosingProcesses.Text = baseLang.Processes;
            txtExecuting.Text = baseLang.PreExec;
            txtUpdatingFiles.Text = baseLang.Files;
            txtUpdatingRegistry.Text = baseLang.Registry;
            txtOptimizing.Text = baseLang.Optimize;
            txtRemovingTempFiles.Text = baseLang.TempFiles;
            txtSelfUpdate.Text = baseLang.SelfUpdate;
            txtDownSelfUpdate.Text = baseLang.DownloadingSelfUpdate;
            txtRollbackFiles.Text = baseLang.RollingBackFiles;
            txtRollbackReg.Text = baseLang.RollingBackRegistry;

            txtSuccessTitle.Text = baseLang.SuccessUpdate.Title;
            txtSuccessContent.Text = baseLang.SuccessUpdate.Content;
            txtAlreadyTitle.Text = baseLang.AlreadyLatest.Title;
            txtAlreadyContent.Text = baseLang.AlreadyLatest.Content;
            txtNoUpdateTitle.Text = baseLang.NoUpdateToLatest.Title;
            txtNoUpdateContent.Text = baseLang.NoUpdateToLatest.Content;
            txtErrorTitle.Text = baseLang.UpdateError.Title;
            txtErrorServer.Text = baseLang.ServerError;
            txtErrorDownload.Text = baseLang.DownloadError;
            txtErrorGeneral.Text = baseLang.GeneralUpdateError;
            txtErrorAdmin.Text = baseLang.AdminError;
            txtErrorSelfUpdate.Text = baseLang.SelfUpdateInstallError;
            txtErrorLogOff.Text = baseLang.LogOffError;
            txtUpdateInfoBott.Text = baseLang.UpdateBottom;
            txtFinishBottom.Text = baseLang.FinishBottom;

            txtUninstallTitle.Text = baseLang.Uninstall.Title;
            txtUninstallSubtitle.Text = baseLang.Uninstall.SubTitle;
            txtUninstallContent.Text = baseLang.Uninstall.Content;
            txtUninstallFiles.Text = baseLang.UninstallFiles;
            txtUninstallRegistry.Text = baseLang.UninstallRegistry;
        }

        /// <summary>
        /// Fills the name boxes and every right-hand "T" box from newLang. It is the reverse of
        /// LanguageFromFields, so a string added to one of them needs a matching line in the other.
        /// </summary>
        private void FillNewLang()
        {
            txtLangEngName.Text = newLang.EnglishName;
            txtLangNativeName.Text = newLang.Name;
            txtLangCultureName.Text = newLang.Culture;

            txtLangNextT.Text = newLang.NextButton;
            txtLangUpdateBtnT.Text = newLang.UpdateButton;
            txtLangFinishT.Text = newLang.FinishButton;
            txtLangCancelT.Text = newLang.CancelButton;
            txtLangShowDetailsT.Text = newLang.ShowDetails;

            txtCancelTitleT.Text = newLang.CancelDialog.Title;
            txtCancelContentT.Text = newLang.CancelDialog.Content;

            txtProcessTitleT.Text = newLang.ProcessDialog.Title;
            txtProcessContentT.Text = newLang.ProcessDialog.Content;
            txtProcCloseT.Text = newLang.ClosePrc;
            txtProcCloseAllT.Text = newLang.CloseAllPrc;
            txtProcCancelT.Text = newLang.CancelUpdate;

            txtFilesInUseTitleT.Text = newLang.FilesInUseDialog.Title;
            txtFilesInUseContentT.Text = newLang.FilesInUseDialog.Content;
            txtFilesInUseSubtitleT.Text = newLang.FilesInUseDialog.SubTitle;

            txtCheckingTitleT.Text = newLang.Checking.Title;
            txtCheckingSubtitleT.Text = newLang.Checking.SubTitle;
            txtCheckingContentT.Text = newLang.Checking.Content;

            txtUpdateInfoTitleT.Text = newLang.UpdateInfo.Title;
            txtUpdateInfoSubtitleT.Text = newLang.UpdateInfo.SubTitle;
            txtUpdateInfoContentT.Text = newLang.UpdateInfo.Content;

            txtUpdatingTitleT.Text = newLang.DownInstall.Title;
            txtUpdatingSubtitleT.Text = newLang.DownInstall.SubTitle;
            txtUpdatingContentT.Text = newLang.DownInstall.Content;
            txtDownloadingT.Text = newLang.Download;
            txtExtractingT.Text = newLang.Extract;
            txtClosingProcessesT.Text = newLang.Processes;
            txtExecutingT.Text = newLang.PreExec;
            txtUpdatingFilesT.Text = newLang.Files;
            txtUpdatingRegistryT.Text = newLang.Registry;
            txtOptimizingT.Text = newLang.Optimize;
            txtRemovingTempFilesT.Text = newLang.TempFiles;
            txtSelfUpdateT.Text = newLang.SelfUpdate;
            txtDownSelfUpdateT.Text = newLang.DownloadingSelfUpdate;
            txtRollbackFilesT.Text = newLang.RollingBackFiles;
            txtRollbackRegT.Text = newLang.RollingBackRegistry;

            txtSuccessTitleT.Text = newLang.SuccessUpdate.Title;
            txtSuccessContentT.Text = newLang.SuccessUpdate.Content;
            txtAlreadyTitleT.Text = newLang.AlreadyLatest.Title;
            txtAlreadyContentT.Text = newLang.AlreadyLatest.Content;
            txtNoUpdateTitleT.Text = newLang.NoUpdateToLatest.Title;
            txtNoUpdateContentT.Text = newLang.NoUpdateToLatest.Content;
            txtErrorTitleT.Text = newLang.UpdateError.Title;
            txtErrorServerT.Text = newLang.ServerError;
            txtErrorDownloadT.Text = newLang.DownloadError;
            txtErrorGeneralT.Text = newLang.GeneralUpdateError;
            txtErrorAdminT.Text = newLang.AdminError;
            txtErrorSelfUpdateT.Text = newLang.SelfUpdateInstallError;
            txtErrorLogOffT.Text = newLang.LogOffError;
            txtUpdateInfoBottT.Text = newLang.UpdateBottom;
            txtFinishBottomT.Text = newLang.FinishBottom;

            txtUninstallTitleT.Text = newLang.Uninstall.Title;
            txtUninstallSubtitleT.Text = newLang.Uninstall.SubTitle;
            txtUninstallContentT.Text = newLang.Uninstall.Content;
            txtUninstallFilesT.Text = newLang.UninstallFiles;
            txtUninstallRegistryT.Text = newLang.UninstallRegistry;
        }

        /// <summary>
        /// Copies the name boxes and every "T" box back into newLang, trimming each value. Dialogs
        /// whose editor has no subtitle box are built with a null subtitle.
        /// </summary>
        private void LanguageFromFields()
        {
            newLang.Name = txtLangNativeName.Text.Trim();
            newLang.EnglishName = txtLangEngName.Text.Trim();
            newLang.Culture = txtLangCultureName.Text.Trim();

            newLang.NextButton = txtLangNextT.Text.Trim();
            newLang.UpdateButton = txtLangUpdateBtnT.Text.Trim();
            newLang.FinishButton = txtLangFinishT.Text.Trim();
            newLang.CancelButton = txtLangCancelT.Text.Trim();
            newLang.ShowDetails = txtLangShowDetailsT.Text.Trim();

            // The cancel dialog is rebuilt from its title and content boxes, with null for the
            // subtitle.
            newLang.CancelDialog = new wyUpdate.ScreenDialog(txtCancelTitleT.Text.Trim(), null, txtCancelContentT.Text.Trim());

            newLang.ProcessDialog = new wyUpdate.ScreenDialog(txtProcessTitleT.Text.Trim(), null, txtProcessContentT.Text.Trim());
            newLang.ClosePrc = txtProcCloseT.Text.Trim();
            newLang.CloseAllPrc = txtProcCloseAllT.Text.Trim();
            newLang.CancelUpdate = txtProcCancelT.Text.Trim();

            // The files-in-use dialog is one of the few rebuilt with all three parts. Its
            // constructor order is title, subtitle, content, while the boxes appear here in a
            // different order.
            newLang.FilesInUseDialog = new wyUpdate.ScreenDialog(txtFilesInUseTitleT.Text.Trim(), txtFilesInUseSubtitleT.Text.Trim(), txtFilesInUseContentT.Text.Trim());

            newLang.Checking = new wyUpdate.ScreenDialog(txtCheckingTitleT.Text.Trim(), txtCheckingSubtitleT.Text.Trim(), txtCheckingContentT.Text.Trim());

            newLang.UpdateInfo = new wyUpdate.ScreenDialog(txtUpdateInfoTitleT.Text.Trim(), txtUpdateInfoSubtitleT.Text.Trim(), txtUpdateInfoContentT.Text.Trim());

            newLang.DownInstall = new wyUpdate.ScreenDialog(txtUpdatingTitleT.Text.Trim(), txtUpdatingSubtitleT.Text.Trim(), txtUpdatingContentT.Text.Trim());
            newLang.Download = txtDownloadingT.Text.Trim();
            newLang.Extract = txtExtractingT.Text.Trim();
            newLang.Processes = txtClosingProcessesT.Text.Trim();
            newLang.PreExec = txtExecutingT.Text.Trim();
            newLang.Files = txtUpdatingFilesT.Text.Trim();
            newLang.Registry = txtUpdatingRegistryT.Text.Trim();
            newLang.Optimize = txtOptimizingT.Text.Trim();
            newLang.TempFiles = txtRemovingTempFilesT.Text.Trim();
            newLang.SelfUpdate = txtSelfUpdateT.Text.Trim();
            newLang.DownloadingSelfUpdate = txtDownSelfUpdateT.Text.Trim();
            newLang.RollingBackFiles = txtRollbackFilesT.Text.Trim();
            newLang.RollingBackRegistry = txtRollbackRegT.Text.Trim();

            newLang.SuccessUpdate = new wyUpdate.ScreenDialog(txtSuccessTitleT.Text.Trim(), null, txtSuccessContentT.Text.Trim());
            newLang.AlreadyLatest = new wyUpdate.ScreenDialog(txtAlreadyTitleT.Text.Trim(), null, txtAlreadyContentT.Text.Trim());
            newLang.NoUpdateToLatest = new wyUpdate.ScreenDialog(txtNoUpdateTitleT.Text.Trim(), null, txtNoUpdateContentT.Text.Trim());

            // Only the error dialog's title has a box. Its subtitle and content are null, and the
            // error texts are stored in the separate fields that follow.
            newLang.UpdateError = new wyUpdate.ScreenDialog(txtErrorTitleT.Text.Trim(), null ,null);
            newLang.ServerError = txtErrorServerT.Text.Trim();
            newLang.DownloadError = txtErrorDownloadT.Text.Trim();
            newLang.GeneralUpdateError = txtErrorGeneralT.Text.Trim();
            newLang.AdminError = txtErrorAdminT.Text.Trim();
            newLang.SelfUpdateInstallError = txtErrorSelfUpdateT.Text.Trim();
            newLang.LogOffError = txtErrorLogOffT.Text.Trim();

            newLang.UpdateBottom = txtUpdateInfoBottT.Text.Trim();
            newLang.FinishBottom = txtFinishBottomT.Text.Trim();

            newLang.Uninstall = new wyUpdate.ScreenDialog(txtUninstallTitleT.Text.Trim(), txtUninstallSubtitleT.Text.Trim(), txtUninstallContentT.Text.Trim());
            newLang.UninstallFiles = txtUninstallFilesT.Text.Trim();
            newLang.UninstallRegistry = txtUninstallRegistryT.Text.Trim();
        }

        /// <summary>
        /// Opens the culture-name help page through Process.Start, which hands the address to the
        /// system's default handler.
        /// </summary>
        private void linkCultureName_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://docs.example/help/translate.php#culture");
        }

        /// <summary>
        /// Keeps the Edit and Delete controls, both the buttons and their menu entries, in step
        /// with the current selection.
        /// </summary>
        private void listLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            //"Edit language" is enabled only when exactly one language other than the first is selected.
            //"Delete language" is enabled only when the selection contains no default languages.
            mnuEditLanguage.Enabled = btnEditLanguage.Enabled = (listLanguages.SelectedItems.Count == 1) && (listLanguages.SelectedItems[0].Index != 0);

            // Delete starts enabled only for a non-empty selection and is then disabled by any
            // item from the default group. Example: two custom items enable it, while one custom
            // plus one default item disables it.
            bool enableDelete = listLanguages.SelectedItems.Count != 0;
            foreach (ListViewItem lvi in listLanguages.SelectedItems)
            {
                if (lvi.Group == listLanguages.Groups[0]) //this is the default group
                {
                    enableDelete = false;
                    break;
                }
            }

            mnuDeleteLanguage.Enabled = enableDelete;
            btnRemoveLanguage.Enabled = enableDelete;
        }

        #endregion Translation
    }
}
