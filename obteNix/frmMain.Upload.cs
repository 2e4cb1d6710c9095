/*
 * Drives the upload side of the main form: starting an upload of the current project's updates and
 * reporting its progress, plus the panel for adding or editing an upload site (FTP, SFTP, S3 or
 * Windows file share) with an optional remote browser. btnUploadUpdates_Click stores the project
 * and an Uploader in fields that the UploadProgress callback reads when the job reports back. The
 * site panel has two layouts. HideServerBrowser shows the connection fields, and ShowServerBrowser
 * shows the remote file list after btnUploadConnect_Click connects sBrowser. The server-type and
 * ACL combo boxes re-lay out the fields whenever their selection changes. List items in the
 * browser carry a bool Tag meaning "is a directory", and the list's own Tag marks a pending
 * new-folder edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace obteNix
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Orders browser items with directories before files, then by name within each group using
        /// FilenameComparer. Every item's Tag must be a bool, or the casts throw
        /// InvalidCastException.
        /// </summary>
        class UploadFilesNodeSorter : IComparer
        {

            #region IComparer Members


            int IComparer.Compare(object x, object y)
            {
                bool isDirX = (bool)((ListViewItem)x).Tag;
                bool isDirY = (bool)((ListViewItem)y).Tag;

                //directories come first
                if (isDirX && !isDirY)
                    return -1;
                if (!isDirX && isDirY)
                    return 1;

                // Both items are the same kind here, so only the names decide the order.
                return FilenameComparer.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);
            }

            #endregion
        }

        private void lstUploadSites_KeyUp(object sender, KeyEventArgs e)
        {
            // Clears the shared key-down flag when the key is released, so the next key press is
            // handled afresh.
            lstUploadSiteKeyDownAlreadyCalled = false;

            // The context-menu key opens the FTP menu just below the selected node's bounds. With
            // nothing selected it passes Point.Empty and false instead.
            if (e.KeyCode == Keys.Apps)
            {
                TreeNode selNode = lstUploadSites.SelectedNode;
                ShowFTPMenu(selNode != null ? new Point(selNode.Bounds.Left, selNode.Bounds.Bottom) : Point.Empty, selNode != null);
            }
        }

        private void btnUploadUpdates_Click(object sender, EventArgs e)
        {
            // Stored in a field because UploadProgress later reads asyncProject, not
            // CurrentProject, to build the success message.
            asyncProject = CurrentProject;

            // The uploader is kept in a field so that UploadProgress can ask it whether the job
            // was cancelled. UploadProgress is passed as the callback the uploader reports
            // through.
            uploader = new Uploader(settings.FTPConnectMode, settings.AllowFTPConnectionFallback, this, new UploadProgressDelegate(UploadProgress));

            // A false return means the upload did not start. The reasons are in
            // asyncProject.ErrorItems and are passed through FixUpErrorItems before they are
            // shown.
            if (!asyncProject.UploadUpdates(uploader))
            {
                errorContainer.ClearList();

                FixUpErrorItems(asyncProject.ErrorItems);
                errorContainer.AddItems(asyncProject.ErrorItems);

                ShowStatusErrorPanel("Failed to upload updates.");

                return;
            }

            //disable buttons
            AsyncButtonsEnabled = false;

            // UploadProgress sets this back to Idle and re-enables the buttons once the job
            // reports done.
            asyncStepOn = AsyncStepOn.UploadingFiles;

            statusPanel.Text = "Uploading updates...";
            ShowStatusPanel();
        }

        /// <summary>
        /// Progress callback for the running upload. A percentDone outside 0–100 (for example -1)
        /// leaves the bar unchanged, and an empty extraStatus leaves the status text unchanged.
        /// </summary>
        private void UploadProgress(int percentDone, bool done, string extraStatus, List<ErrorItem> errs)
        {
            //set this first so that when the progress bar is hidden (set invisible)
            //If not set first then an unknown bug occurs, wherein the progress bar shows even after hiding.
            if (percentDone >= 0 && percentDone <= 100)
                progress.Value = percentDone;

            if (extraStatus != statusPanel.Text && extraStatus != string.Empty)
                statusPanel.Text = extraStatus;

            if (done)
            {
                asyncStepOn = AsyncStepOn.Idle;
                AsyncButtonsEnabled = true;
                progress.Value = 0;

                // Success needs both no errors and no cancellation. A cancelled run with no errors
                // takes neither branch, so the status keeps the last extraStatus text.
                if ((errs == null || errs.Count == 0) && !uploader.IsCancelled())
                {
                    progress.Hide();
                    btnCancelWorkQue.Hide();

                    statusPanel.Text = "Uploaded updates successfully.";
                    statusPanel.Sucess();

                    lblSuccessfullyUploaded.Visible = true;
                    lblSuccessfullyUploaded.Text = "Successfully uploaded updates for version " + asyncProject.UpdateLocalFilenamesVersion + " of " + asyncProject.ProductName + ".";
                }
                else if (errs != null && errs.Count > 0)
                {
                    errorContainer.ClearList();

                    errorContainer.AddItems(errs);
                    ShowStatusErrorPanel("Failed to upload updates.");
                }
            }
        }

        #region Upload site panel

        /// <summary>
        /// Builds an UploadSite from the panel's fields. The type and ACL come from casting combo
        /// indexes, so each combo's item order must match its enum's order.
        /// </summary>
        private UploadSite UploadSiteFromFields()
        {
            UploadSite newSite = new UploadSite();

            newSite.Type = (UploadSiteType)cmbUploadServerType.SelectedIndex;
            newSite.HostAddress = txtUploadHost.Text.Trim().Trim('/', '\\');
            newSite.Username = txtUploadUser.Text;
            newSite.Password = txtUploadPass.Text;
            // Convert.ToUInt16 throws for text that is not a number or lies outside 0–65535.
            newSite.Port = Convert.ToUInt16(txtUploadPort.Text);
            newSite.Path = SFTP.CleanPath(txtUploadDir.Text, (UploadSiteType)cmbUploadServerType.SelectedIndex);
            newSite.Bucket = txtUploadBucket.Text;
            newSite.ACLOfUploadedFiles = (S3_ACL)cmbUploadACL.SelectedIndex;

            // The scheme prefix is checked case-insensitively and removed only for FTP and SFTP
            // sites.
            if (newSite.Type == UploadSiteType.SFTP || newSite.Type == UploadSiteType.FTP)
            {
                if (newSite.HostAddress.ToLower().StartsWith("ftp://"))
                    newSite.HostAddress = newSite.HostAddress.Substring(6);
                else if (newSite.HostAddress.ToLower().StartsWith("sftp://"))
                    newSite.HostAddress = newSite.HostAddress.Substring(7);
            }

            return newSite;
        }

        /// <summary>
        /// Validates the fields that the selected type needs, then either replaces the selected
        /// site or adds a new one. Each failed check shows a warning, focuses the offending field
        /// and keeps the panel open.
        /// </summary>
        private void btnAddUploadSite_Click(object sender, EventArgs e)
        {
            UploadSite newSite = UploadSiteFromFields();

            if ((newSite.Type == UploadSiteType.SFTP || newSite.Type == UploadSiteType.FTP) && string.IsNullOrEmpty(newSite.HostAddress))
            {
                MessageBox.Show("You must specify the host for the upload site (e.g. yoursite.com).",
                    "Upload site error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUploadHost.Focus();

                return;
            }
            
            if (newSite.Type == UploadSiteType.S3 && string.IsNullOrEmpty(newSite.Bucket))
            {
                MessageBox.Show("You must specify the bucket where the updates will be uploaded to.",
                    "Upload site error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUploadBucket.Focus();

                return;
            }

            if (newSite.Type == UploadSiteType.WindowsFileShare && string.IsNullOrEmpty(newSite.Path))
            {
                MessageBox.Show("You must specify the file share where the updates will be uploaded to.",
                    "Upload site error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUploadDir.Focus();

                return;
            }

            // Hides the panel, which also disconnects the browser, before the site list is
            // updated.
            HideUploadServerPanel();

            // The button text set by ShowUploadServerPanel tells edit mode apart from add mode, so
            // changing that text breaks this check.
            if (btnAddUploadSite.Text == "Apply changes")
                CurrentProject.RenameListItem(lstUploadSites.SelectedNode, newSite, lstUploadSites, SiteType.Upload);
            else
                CurrentProject.AddListItem(newSite, lstUploadSites);
        }

        private void btnDiscardUploadSite_Click(object sender, EventArgs e)
        {
            HideUploadServerPanel();
        }

        /// <summary>
        /// Opens the site panel. When editing, the fields keep whatever values they already hold.
        /// For a new site they are reset to FTP defaults: port 21, directory "/", first server type
        /// and second ACL entry. The site list and its buttons are disabled while the panel is
        /// open.
        /// </summary>
        private void ShowUploadServerPanel(bool editing)
        {
            lstUploadBrowser.Items.Clear();

            if (editing)
            {
                grpFTP.Text = "Edit site...";
                btnAddUploadSite.Text = "Apply changes";
            }
            else
            {
                grpFTP.Text = "New site...";
                btnAddUploadSite.Text = "Add site";

                txtUploadHost.Clear();
                txtUploadUser.Clear();
                txtUploadPass.Clear();
                txtUploadDir.Text = "/";
                txtUploadPort.Text = "21";
                // Setting SelectedIndex raises cmbUploadServerType_SelectedIndexChanged when the
                // index actually changes, which re-lays out the fields.
                cmbUploadServerType.SelectedIndex = 0;
                cmbUploadACL.SelectedIndex = 1;
                txtUploadBucket.Clear();
            }

            btnEditUploadSite.Enabled = false;
            btnNewUploadSite.Enabled = false;
            lstUploadSites.Enabled = false;

            btnUploadUpdates.Visible = false;

            // Always opens in the connection-fields layout, never the browser layout.
            HideServerBrowser();

            // The panel takes the place of the upload button, which was hidden above.
            grpFTP.Top = btnUploadUpdates.Top;
            grpFTP.Visible = true;
            txtUploadHost.Focus();
        }

        /// <summary>
        /// Closes the site panel and restores the site list. Edit and remove are enabled only when
        /// a site node is selected.
        /// </summary>
        private void HideUploadServerPanel()
        {
            lstUploadSites.Enabled = true;
            btnUploadUpdates.Visible = true;

            btnNewUploadSite.Enabled = true;
            btnRemoveUploadSite.Enabled = btnEditUploadSite.Enabled = (lstUploadSites.SelectedNode != null);
            grpFTP.Visible = false;

            sBrowser.Disconnect();

            // ShowServerBrowser anchors these buttons to the bottom, so the anchors are set back
            // to the top here.
            btnDiscardUploadSite.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnAddUploadSite.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        }

        /// <summary>
        /// Switches the panel back to the connection-fields layout. The field arrangement for each
        /// server type repeats the one in cmbUploadServerType_SelectedIndexChanged, so the two must
        /// be changed together.
        /// </summary>
        private void HideServerBrowser()
        {
            btnUploadUpDir.Visible = false;
            btnUploadNewDir.Visible = false;
            lstUploadBrowser.Visible = false;
            lblUploadConnectedAs.Visible = false;
            btnUploadDisconnect.Visible = false;

            lblUploadUser.Visible = true;
            lblUploadPass.Visible = true;
            txtUploadUser.Visible = true;
            txtUploadPass.Visible = true;
            btnUploadConnect.Visible = true;

            lblUploadServerType.Visible = true;
            cmbUploadServerType.Visible = true;

            UploadSiteType st = (UploadSiteType)cmbUploadServerType.SelectedIndex;

            if (st == UploadSiteType.SFTP || st == UploadSiteType.FTP || st == UploadSiteType.WindowsFileShare)
            {
                lblUploadBucket.Visible = false;
                txtUploadBucket.Visible = false;
                lblUploadACL.Visible = false;
                lblUploadACLDescr.Visible = false;
                cmbUploadACL.Visible = false;

                lblUploadDir.Left = lblUploadHost.Left;
                txtUploadDir.Left = txtUploadHost.Left;
            }
            else if (st == UploadSiteType.S3)
            {
                lblUploadBucket.Visible = true;
                txtUploadBucket.Visible = true;
                lblUploadACL.Visible = true;
                lblUploadACLDescr.Visible = true;
                cmbUploadACL.Visible = true;

                // A row step is the gap between the user and host rows, and the ACL row sits one
                // step below the user row. For example, with the host at 20 and the user at 46,
                // the step is 26 and the ACL row is at 72.
                lblUploadACL.Top = lblUploadUser.Top + (lblUploadUser.Top - lblUploadHost.Top);
                cmbUploadACL.Top = txtUploadUser.Top + (txtUploadUser.Top - txtUploadHost.Top);
                lblUploadACLDescr.Top = lblUploadACL.Top;

                lblUploadDir.Left = txtUploadBucket.Right + 10;
                txtUploadDir.Left = lblUploadDir.Right + 5;
                // The connect button goes 5 pixels below whichever is lower, the directory box or
                // the ACL description.
                btnUploadConnect.Top = (((txtUploadDir.Bottom > lblUploadACLDescr.Bottom) ? txtUploadDir.Bottom : lblUploadACLDescr.Bottom) + 5);
            }
                

            bool hostVisible = (st == UploadSiteType.SFTP || st == UploadSiteType.FTP);

            lblUploadHost.Visible = hostVisible;
            txtUploadHost.Visible = hostVisible;
            lblUploadPort.Visible = hostVisible;
            txtUploadPort.Visible = hostVisible;

            //move things a bit if host catagory is shown
            if (hostVisible)
            {
                // With a host row shown, the directory row moves one row step below the user row.
                lblUploadDir.Top = lblUploadUser.Top + (lblUploadUser.Top - lblUploadHost.Top);
                txtUploadDir.Top = txtUploadUser.Top + (txtUploadUser.Top - txtUploadHost.Top);

                btnUploadConnect.Top = txtUploadDir.Bottom + 5;
            }
            else
            {
                // Without a host row (file share or S3), the directory and bucket move up into the
                // host row's position. The connect button keeps the position set earlier for that
                // type.
                lblUploadDir.Top = lblUploadHost.Top;
                txtUploadDir.Top = txtUploadHost.Top;

                lblUploadBucket.Top = lblUploadHost.Top;
                txtUploadBucket.Top = txtUploadHost.Top;
            }

            btnDiscardUploadSite.Top = btnUploadConnect.Bottom + 10;
            btnAddUploadSite.Top = btnUploadConnect.Bottom + 10;

            btnDiscardUploadSite.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnAddUploadSite.Anchor = (AnchorStyles.Top | AnchorStyles.Right);

            ResizeControlWidth(txtUploadDir, null);

            //adjust height of group box
            grpFTP.Height = btnUploadConnect.Bottom + 10 + btnAddUploadSite.Height;
        }

        /// <summary>
        /// Switches to the remote-browser layout: it hides the credential and type fields, moves
        /// the directory box beside the up-directory button and stretches the file list to fill the
        /// group box.
        /// </summary>
        private void ShowServerBrowser()
        {
            txtUploadDir.Top = btnUploadUpDir.Top + 2;
            lblUploadDir.Top = txtUploadDir.Top + 2;
            lblUploadBucket.Top = lblUploadDir.Top;
            txtUploadBucket.Top = txtUploadDir.Top;

            lblUploadUser.Visible = false;
            lblUploadPass.Visible = false;
            txtUploadUser.Visible = false;
            txtUploadPass.Visible = false;
            btnUploadConnect.Visible = false;
            lblUploadHost.Visible = false;
            txtUploadHost.Visible = false;
            lblUploadServerType.Visible = false;
            cmbUploadServerType.Visible = false;
            lblUploadPort.Visible = false;
            txtUploadPort.Visible = false;
            lblUploadACL.Visible = false;
            lblUploadACLDescr.Visible = false;
            cmbUploadACL.Visible = false;

            ResizeControlWidth(txtUploadDir, btnUploadUpDir, 5);

            btnUploadUpDir.Visible = true;
            btnUploadNewDir.Visible = true;
            lstUploadBrowser.Visible = true;
            lblUploadConnectedAs.Visible = true;
            btnUploadDisconnect.Visible = true;

            //adjust height
            grpFTP.Height = grpFTP.Parent.Height - grpFTP.Top - 10;

            lstUploadBrowser.Top = btnUploadUpDir.Bottom + 4;
            // The list takes the remaining height after reserving room for the button row plus 10
            // pixels. For example, a box height of 400, a list top of 60 and a button height of 23
            // give a list height of 307.
            lstUploadBrowser.Height = grpFTP.Height - lstUploadBrowser.Top - btnAddUploadSite.Height - 10;

            // Anchoring to the bottom keeps the buttons under the list when the form is resized.
            btnDiscardUploadSite.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnAddUploadSite.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);

            btnDiscardUploadSite.Top = lstUploadBrowser.Bottom + 2 + 8;
            btnAddUploadSite.Top = lstUploadBrowser.Bottom + 2 + 8;

            lstUploadBrowser.Focus();
        }

        /// <summary>
        /// Re-lays out the fields for the chosen server type and adjusts defaults that depend on
        /// the type.
        /// </summary>
        private void cmbUploadServerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UploadSiteType st = (UploadSiteType)cmbUploadServerType.SelectedIndex;

            // The port is swapped only when it still holds the other protocol's default, so a
            // custom port such as 2121 is kept.
            if (st == UploadSiteType.SFTP && txtUploadPort.Text == "21")
                txtUploadPort.Text = "22";
            else if (st == UploadSiteType.FTP && txtUploadPort.Text == "22")
                txtUploadPort.Text = "21";

            if (st == UploadSiteType.SFTP || st == UploadSiteType.FTP || st == UploadSiteType.WindowsFileShare)
            {
                lblUploadUser.Text = "Username:";
                lblUploadPass.Text = "Password:";

                lblUploadBucket.Visible = false;
                txtUploadBucket.Visible = false;
                lblUploadACL.Visible = false;
                lblUploadACLDescr.Visible = false;
                cmbUploadACL.Visible = false;

                lblUploadDir.Left = lblUploadHost.Left;
                txtUploadDir.Left = txtUploadHost.Left;
            }
            else if (st == UploadSiteType.S3)
            {
                lblUploadUser.Text = "Access key:";
                lblUploadPass.Text = "Secret key:";

                lblUploadBucket.Visible = true;
                txtUploadBucket.Visible = true;
                lblUploadACL.Visible = true;
                lblUploadACLDescr.Visible = true;
                cmbUploadACL.Visible = true;

                lblUploadACL.Top = lblUploadUser.Top + (lblUploadUser.Top - lblUploadHost.Top);
                cmbUploadACL.Top = txtUploadUser.Top + (txtUploadUser.Top - txtUploadHost.Top);
                lblUploadACLDescr.Top = lblUploadACL.Top;

                lblUploadDir.Left = txtUploadBucket.Right + 10;
                txtUploadDir.Left = lblUploadDir.Right + 5;
                btnUploadConnect.Top = (((txtUploadDir.Bottom > lblUploadACLDescr.Bottom) ? txtUploadDir.Bottom : lblUploadACLDescr.Bottom) + 5);
            }

            // File shares and S3 take no leading "/", so the FTP default is cleared for them. It
            // is restored when the field is empty for FTP or SFTP.
            if (st == UploadSiteType.WindowsFileShare)
            {
                lblUploadDir.Text = "File share:";

                if (txtUploadDir.Text == "/")
                    txtUploadDir.Text = string.Empty;

                txtUploadDir.PromptText = "\\\\WIN-COMP123\\shared-folder\\updates";

                // File shares have no password-row position of their own, so the connect button
                // goes just under the user row. The later non-host branch does not move it again.
                btnUploadConnect.Top = txtUploadUser.Bottom + 5;
            }
            else if (st == UploadSiteType.S3)
            {
                lblUploadDir.Text = "Directory:";

                if (txtUploadDir.Text == "/")
                    txtUploadDir.Text = string.Empty;

                txtUploadDir.PromptText = "path/to/updates/";
            }
            else
            {
                lblUploadDir.Text = "Directory:";

                if (txtUploadDir.Text == string.Empty)
                    txtUploadDir.Text = "/";

                txtUploadDir.PromptText = "/path/to/updates/";
            }

            bool hostVisible = (st == UploadSiteType.SFTP || st == UploadSiteType.FTP);

            lblUploadHost.Visible = hostVisible;
            txtUploadHost.Visible = hostVisible;
            lblUploadPort.Visible = hostVisible;
            txtUploadPort.Visible = hostVisible;


            //move things a bit if host category is shown
            if (hostVisible)
            {
                lblUploadDir.Top = lblUploadUser.Top + (lblUploadUser.Top - lblUploadHost.Top);
                txtUploadDir.Top = txtUploadUser.Top + (txtUploadUser.Top - txtUploadHost.Top);

                btnUploadConnect.Top = txtUploadDir.Bottom + 5;
            }
            else
            {
                lblUploadDir.Top = lblUploadHost.Top;
                txtUploadDir.Top = txtUploadHost.Top;

                lblUploadBucket.Top = lblUploadHost.Top;
                txtUploadBucket.Top = txtUploadHost.Top;
            }

            btnDiscardUploadSite.Top = btnUploadConnect.Bottom + 10;
            btnAddUploadSite.Top = btnUploadConnect.Bottom + 10;

            // Refits the directory box's width after its left edge may have moved.
            ResizeControlWidth(txtUploadDir, null);
        }

        /// <summary>
        /// Connects the browser with the current field values, fills the list from the typed
        /// directory and switches to the browser layout. Any exception lands in the catch block. If
        /// nothing is connected, the connection itself failed; otherwise the later step failed and
        /// the connection is closed.
        /// </summary>
        private void btnUploadConnect_Click(object sender, EventArgs e)
        {
            try
            {
                sBrowser.Connect(UploadSiteFromFields());

                switch (((UploadSiteType)cmbUploadServerType.SelectedIndex))
                {
                    case UploadSiteType.WindowsFileShare:
                        lblUploadConnectedAs.Text = "Connected to \"" + txtUploadDir.Text.Substring(2, txtUploadDir.Text.IndexOf("\\", 2) - 2) + "\" as user \"" + txtUploadUser.Text + "\".";
                        break;
                    case UploadSiteType.S3:
                        lblUploadConnectedAs.Text = "Connected to Amazon S3 with access key \"" + txtUploadUser.Text + "\".";
                        break;
                    default:
                        lblUploadConnectedAs.Text = "Connected to \"" + txtUploadHost.Text + "\" as user \"" + txtUploadUser.Text + "\".";
                        break;
                }

                // Places the disconnect button just right of the label text.
                btnUploadDisconnect.Left = (lblUploadConnectedAs.Right + 2);

                // Centres the label vertically on the button. For example, a button at top 100
                // with height 24 has its centre at 112, so a label of height 14 goes at 105.
                lblUploadConnectedAs.Top = (btnUploadDisconnect.Top + btnUploadDisconnect.Height / 2) - lblUploadConnectedAs.Height / 2;
                

                FillUploadBrowser(txtUploadDir.Text);

                // Shows the directory as the browser reports it after listing, in place of the
                // typed text.
                txtUploadDir.Text = sBrowser.CurrentDirectory;

                ShowServerBrowser();
            }
            catch (Exception ex)
            {
                if (sBrowser.ConnectedTo == ConnectedTo.Nothing)
                    MessageBox.Show("Couldn't connect to the remote server: " + ex.Message, "Connect error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    sBrowser.Disconnect();
                    MessageBox.Show(ex.Message, "Error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnUploadDisconnect_Click(object sender, EventArgs e)
        {
            sBrowser.Disconnect();

            HideServerBrowser();
        }

        private void txtUploadBucket_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Enter navigates to the typed directory and shows the browser's own form of it. If the
        /// connection was lost, the disconnect handler restores the connection layout before the
        /// error is shown.
        /// </summary>
        private void txtUploadDir_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    FillUploadBrowser(txtUploadDir.Text);

                    txtUploadDir.Text = sBrowser.CurrentDirectory;
                }
                catch (Exception ex)
                {
                    if (sBrowser.ConnectedTo == ConnectedTo.Nothing)
                        btnUploadDisconnect_Click(null, null);

                    MessageBox.Show("Failed to navigate to directory. " + ex.Message, "Error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnUploadUpDir_Click(object sender, EventArgs e)
        {
            // At the top level the parent equals the current directory, and returning there avoids
            // a pointless reload.
            string upDir = SFTP.GetUpDirectory(sBrowser.CurrentDirectory, (UploadSiteType)cmbUploadServerType.SelectedIndex);

            //make sure we don't go up a directory if we're at "/"
            if (upDir == sBrowser.CurrentDirectory)
                return;

            try
            {
                FillUploadBrowser(upDir);

                // The text is updated only after the listing succeeded, so a failure leaves the
                // previous path shown.
                txtUploadDir.Text = upDir;
            }
            catch (Exception ex)
            {
                if (sBrowser.ConnectedTo == ConnectedTo.Nothing)
                    btnUploadDisconnect_Click(null, null);

                MessageBox.Show("Failed to navigate to directory. " + ex.Message, "Error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds a placeholder directory item (Tag true) and opens it for editing. The real folder
        /// is created in lstUploadBrowser_AfterLabelEdit, which reads the list's Tag as a
        /// "creating" flag.
        /// </summary>
        private void btnUploadNewDir_Click(object sender, EventArgs e)
        {
            //create blank item
            ListViewItem newFolder = new ListViewItem("New folder", CurrentRevision.FilesFolders[0].ImageIndex);
            newFolder.Tag = true;

            //mark as new folder
            lstUploadBrowser.Tag = 1;

            lstUploadBrowser.Items.Add(newFolder);

            newFolder.BeginEdit();
        }

        /// <summary>
        /// Clears the list before fetching, so if GetFileList throws the list is left empty and the
        /// caller's catch reports the error.
        /// </summary>
        private void FillUploadBrowser(string path)
        {
            lstUploadBrowser.Items.Clear();
            lstUploadBrowser.Items.AddRange(sBrowser.GetFileList(path));

            lstUploadBrowser.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        private void lstUploadBrowser_DoubleClick(object sender, EventArgs e)
        {
            string path = lstUploadBrowser.SelectedItems.Count > 0 ? lstUploadBrowser.SelectedItems[0].Text : null;

            // The bool Tag marks directories, and ".." goes to the parent directory instead of
            // being combined into a path.
            if (lstUploadBrowser.SelectedItems.Count > 0 && (bool)lstUploadBrowser.SelectedItems[0].Tag) //double clicked on a directory
            {
                if (path == "..") //go up a dir
                {
                    btnUploadUpDir_Click(null, null);
                    return;
                }

                string newDir = SFTP.CombineDirs(sBrowser.CurrentDirectory, path, (UploadSiteType)cmbUploadServerType.SelectedIndex);

                try
                {
                    FillUploadBrowser(newDir);

                    txtUploadDir.Text = newDir;
                }
                catch (Exception ex)
                {
                    if (sBrowser.ConnectedTo == ConnectedTo.Nothing)
                        btnUploadDisconnect_Click(null, null);

                    MessageBox.Show("Failed to navigate to directory. " + ex.Message, "Error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// The ".." entry cannot be renamed. An index of -1 means no item.
        /// </summary>
        private void lstUploadBrowser_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Item > -1 && lstUploadBrowser.Items[e.Item].Text == ".." )
                e.CancelEdit = true;
        }

        /// <summary>
        /// Runs when a label edit ends. e.Label is null when the edit is abandoned, so in create
        /// mode the folder still gets the placeholder name, and in rename mode nothing happens.
        /// </summary>
        private void lstUploadBrowser_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            string oldFilename = lstUploadBrowser.Items[e.Item].Text.Trim();
            string newFilename = e.Label; if(newFilename != null) { newFilename = newFilename.Trim(); }
            
            try
            {
                UploadSiteType st = (UploadSiteType)cmbUploadServerType.SelectedIndex;

                //create a new directory
                if (lstUploadBrowser.Tag != null)
                    sBrowser.MakeDirectory(SFTP.CombineDirs(sBrowser.CurrentDirectory, (newFilename ?? oldFilename), st));
                else if (newFilename != null)
                {
                    // S3 sites are not renamed. Cancelling the edit puts the old label back.
                    if (st == UploadSiteType.S3)
                        e.CancelEdit = true;
                    else
                        sBrowser.RenameFile(SFTP.CombineDirs(sBrowser.CurrentDirectory, oldFilename, st), SFTP.CombineDirs(sBrowser.CurrentDirectory, newFilename, st));
                }
            }
            catch(Exception ex)
            {
                // Cancelling reverts the label. A failed creation also removes the placeholder so
                // the list matches the server.
                e.CancelEdit = true;
                
                if (sBrowser.ConnectedTo == ConnectedTo.Nothing)
                    btnUploadDisconnect_Click(null, null);

                if (lstUploadBrowser.Tag != null)
                {
                    lstUploadBrowser.Items[e.Item].Remove();
                    MessageBox.Show("Could not create a new folder: " + ex.Message, "Folder creation error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    MessageBox.Show("Could not rename folder: " + ex.Message, "Folder rename error...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The create flag is cleared after every non-throwing path, so the next edit is
            // treated as a rename.
            lstUploadBrowser.Tag = null;
        }

        /// <summary>
        /// Shows the description of the chosen S3 access setting.
        /// </summary>
        private void cmbUploadACL_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch ((S3_ACL)cmbUploadACL.SelectedIndex)
            {
                case S3_ACL.Private:
                    lblUploadACLDescr.Text = "Owner gets FULL_CONTROL.";
                    break;
                case S3_ACL.PublicRead:
                    lblUploadACLDescr.Text = "Owner gets FULL_CONTROL and the anonymous principal is granted READ access.";
                    break;
                case S3_ACL.PublicReadWrite:
                    lblUploadACLDescr.Text = "Owner gets FULL_CONTROL, the anonymous principal is granted READ and WRITE access.";
                    break;
                case S3_ACL.AuthenticatedRead:
                    lblUploadACLDescr.Text = "Owner gets FULL_CONTROL, and any principal authenticated as a registered Amazon S3 user is granted READ access.";
                    break;
                case S3_ACL.BucketOwnerRead:
                    lblUploadACLDescr.Text = "Object Owner gets FULL_CONTROL, Bucket Owner gets READ.";
                    break;
                case S3_ACL.BucketOwnerFullControl:
                    lblUploadACLDescr.Text = "Object Owner gets FULL_CONTROL, Bucket Owner gets FULL_CONTROL.";
                    break;
            }

            // The connect and add buttons sit below the lower of the directory box and this
            // description, so their positions are recomputed while the S3 fields are visible.
            if (cmbUploadACL.Visible)
            {
                btnUploadConnect.Top = (((txtUploadDir.Bottom > lblUploadACLDescr.Bottom) ? txtUploadDir.Bottom : lblUploadACLDescr.Bottom) + 5);
                btnDiscardUploadSite.Top = btnUploadConnect.Bottom + 10;
                btnAddUploadSite.Top = btnUploadConnect.Bottom + 10;
            }
        }
        #endregion

    }
}
