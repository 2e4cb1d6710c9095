namespace obteNix
{
    partial class frmProperties
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProperties));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtClientDirectory = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.btnClientDirectory = new System.Windows.Forms.Button();
            this.txtUpdateDirectory = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.btnUpdateDirectory = new System.Windows.Forms.Button();
            this.CompLevelZip = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.CompLevelDelta = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkDeltaCompress = new System.Windows.Forms.CheckBox();
            this.lblMinDelta = new System.Windows.Forms.Label();
            this.lblMaxDelta = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtUpdFilename = new wyDay.Controls.FilenameTextBox();
            this.txtSrvFilename = new wyDay.Controls.FilenameTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblDeltaCompress = new System.Windows.Forms.Label();
            this.panUpdate = new wyDay.Controls.FocusContainer();
            this.linkPasswordHelp = new wyDay.Controls.LinkLabel2();
            this.chkPassInClient = new System.Windows.Forms.CheckBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkPassEncrypt = new System.Windows.Forms.CheckBox();
            this.chkCatchAllUpdate = new System.Windows.Forms.CheckBox();
            this.panClient = new wyDay.Controls.FocusContainer();
            this.btnGenerateGUID = new System.Windows.Forms.Button();
            this.txtGUID = new wyDay.Controls.FilenameTextBox();
            this.lblGUID = new System.Windows.Forms.Label();
            this.radForNET4 = new System.Windows.Forms.RadioButton();
            this.radForNET2 = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.txtwyUpdateTitle = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chkCloseWyUpdate = new System.Windows.Forms.CheckBox();
            this.lblServerDescr = new wyDay.Controls.MLLabel();
            this.txtServerFileSite = new wyDay.Controls.PromptedTextBox();
            this.lstServerSiteMirrors = new VistaApi.TreeView();
            this.btnDownServerSite = new System.Windows.Forms.Button();
            this.btnUpServerSite = new System.Windows.Forms.Button();
            this.btnRemoveServerSite = new System.Windows.Forms.Button();
            this.btnAddServerSite = new System.Windows.Forms.Button();
            this.PropsTabStrip = new wyDay.Controls.TabStrip(this.components);
            this.focusContainer1 = new wyDay.Controls.FocusContainer();
            this.mnuSites = new System.Windows.Forms.ContextMenu();
            this.mnuEditSite = new System.Windows.Forms.MenuItem();
            this.mnuMoveUp = new System.Windows.Forms.MenuItem();
            this.mnuMoveDown = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuRemoveSite = new System.Windows.Forms.MenuItem();
            this.vistaMenu = new wyDay.Controls.VistaMenu(this.components);
            this.panGeneral = new wyDay.Controls.FocusContainer();
            this.chkHideWyUpdateWarning = new System.Windows.Forms.CheckBox();
            this.chkOptimizeNETAssemblies = new System.Windows.Forms.CheckBox();
            this.chkCompressServerFile = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNoUpdateToLatestLinkURL = new wyDay.Controls.PromptedTextBox();
            this.txtNoUpdateToLatestLinkText = new wyDay.Controls.PromptedTextBox();
            this.mlLabel1 = new wyDay.Controls.MLLabel();
            this.chkOneShortcut = new System.Windows.Forms.CheckBox();
            this.panSigning = new wyDay.Controls.FocusContainer();
            this.mlLabel2 = new wyDay.Controls.MLLabel();
            this.txtSignKeys = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnNewSignKeys = new System.Windows.Forms.Button();
            this.chkSignUpdates = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.CompLevelZip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompLevelDelta)).BeginInit();
            this.panUpdate.SuspendLayout();
            this.panClient.SuspendLayout();
            this.focusContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vistaMenu)).BeginInit();
            this.panGeneral.SuspendLayout();
            this.panSigning.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(288, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(361, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // txtClientDirectory
            // 
            this.txtClientDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtClientDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.txtClientDirectory.Location = new System.Drawing.Point(11, 25);
            this.txtClientDirectory.Name = "txtClientDirectory";
            this.txtClientDirectory.Size = new System.Drawing.Size(336, 20);
            this.txtClientDirectory.TabIndex = 0;
            this.txtClientDirectory.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(9, 8);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(144, 13);
            this.label28.TabIndex = 39;
            this.label28.Text = "Output the wyUpdate files to:";
            // 
            // btnClientDirectory
            // 
            this.btnClientDirectory.AutoSize = true;
            this.btnClientDirectory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClientDirectory.Location = new System.Drawing.Point(353, 23);
            this.btnClientDirectory.Name = "btnClientDirectory";
            this.btnClientDirectory.Size = new System.Drawing.Size(68, 23);
            this.btnClientDirectory.TabIndex = 1;
            this.btnClientDirectory.Text = "Browse...";
            this.btnClientDirectory.UseVisualStyleBackColor = true;
            this.btnClientDirectory.Click += new System.EventHandler(this.btnClientDirectory_Click);
            // 
            // txtUpdateDirectory
            // 
            this.txtUpdateDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtUpdateDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.txtUpdateDirectory.Location = new System.Drawing.Point(11, 120);
            this.txtUpdateDirectory.Name = "txtUpdateDirectory";
            this.txtUpdateDirectory.Size = new System.Drawing.Size(336, 20);
            this.txtUpdateDirectory.TabIndex = 2;
            this.txtUpdateDirectory.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(9, 104);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(182, 13);
            this.label27.TabIndex = 42;
            this.label27.Text = "Output the update and server files to:";
            // 
            // btnUpdateDirectory
            // 
            this.btnUpdateDirectory.AutoSize = true;
            this.btnUpdateDirectory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnUpdateDirectory.Location = new System.Drawing.Point(353, 118);
            this.btnUpdateDirectory.Name = "btnUpdateDirectory";
            this.btnUpdateDirectory.Size = new System.Drawing.Size(68, 23);
            this.btnUpdateDirectory.TabIndex = 3;
            this.btnUpdateDirectory.Text = "Browse...";
            this.btnUpdateDirectory.UseVisualStyleBackColor = true;
            this.btnUpdateDirectory.Click += new System.EventHandler(this.btnUpdateDirectory_Click);
            // 
            // CompLevelZip
            // 
            this.CompLevelZip.LargeChange = 2;
            this.CompLevelZip.Location = new System.Drawing.Point(50, 175);
            this.CompLevelZip.Maximum = 9;
            this.CompLevelZip.Name = "CompLevelZip";
            this.CompLevelZip.Size = new System.Drawing.Size(335, 45);
            this.CompLevelZip.TabIndex = 4;
            this.CompLevelZip.Value = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 155);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 44;
            this.label1.Text = "Update compression:";
            // 
            // CompLevelDelta
            // 
            this.CompLevelDelta.LargeChange = 2;
            this.CompLevelDelta.Location = new System.Drawing.Point(50, 261);
            this.CompLevelDelta.Maximum = 9;
            this.CompLevelDelta.Name = "CompLevelDelta";
            this.CompLevelDelta.Size = new System.Drawing.Size(335, 45);
            this.CompLevelDelta.TabIndex = 6;
            this.CompLevelDelta.Value = 9;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(384, 183);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 47;
            this.label3.Text = "Max";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 183);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 13);
            this.label4.TabIndex = 48;
            this.label4.Text = "Min";
            // 
            // chkDeltaCompress
            // 
            this.chkDeltaCompress.AutoSize = true;
            this.chkDeltaCompress.Checked = true;
            this.chkDeltaCompress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeltaCompress.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkDeltaCompress.Location = new System.Drawing.Point(24, 238);
            this.chkDeltaCompress.Name = "chkDeltaCompress";
            this.chkDeltaCompress.Size = new System.Drawing.Size(157, 18);
            this.chkDeltaCompress.TabIndex = 5;
            this.chkDeltaCompress.Text = "Enable patch compression";
            this.chkDeltaCompress.UseVisualStyleBackColor = true;
            this.chkDeltaCompress.CheckedChanged += new System.EventHandler(this.chkDeltaCompress_CheckedChanged);
            // 
            // lblMinDelta
            // 
            this.lblMinDelta.AutoSize = true;
            this.lblMinDelta.Location = new System.Drawing.Point(21, 269);
            this.lblMinDelta.Name = "lblMinDelta";
            this.lblMinDelta.Size = new System.Drawing.Size(24, 13);
            this.lblMinDelta.TabIndex = 51;
            this.lblMinDelta.Text = "Min";
            // 
            // lblMaxDelta
            // 
            this.lblMaxDelta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMaxDelta.AutoSize = true;
            this.lblMaxDelta.Location = new System.Drawing.Point(384, 269);
            this.lblMaxDelta.Name = "lblMaxDelta";
            this.lblMaxDelta.Size = new System.Drawing.Size(27, 13);
            this.lblMaxDelta.TabIndex = 50;
            this.lblMaxDelta.Text = "Max";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 13);
            this.label5.TabIndex = 53;
            this.label5.Text = "Update filename:";
            // 
            // txtUpdFilename
            // 
            this.txtUpdFilename.Location = new System.Drawing.Point(11, 25);
            this.txtUpdFilename.Name = "txtUpdFilename";
            this.txtUpdFilename.Size = new System.Drawing.Size(410, 20);
            this.txtUpdFilename.TabIndex = 0;
            this.txtUpdFilename.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // txtSrvFilename
            // 
            this.txtSrvFilename.Location = new System.Drawing.Point(11, 72);
            this.txtSrvFilename.Name = "txtSrvFilename";
            this.txtSrvFilename.Size = new System.Drawing.Size(410, 20);
            this.txtSrvFilename.TabIndex = 1;
            this.txtSrvFilename.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 55);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 13);
            this.label6.TabIndex = 55;
            this.label6.Text = "Server filename:";
            // 
            // lblDeltaCompress
            // 
            this.lblDeltaCompress.AutoSize = true;
            this.lblDeltaCompress.Location = new System.Drawing.Point(9, 219);
            this.lblDeltaCompress.Name = "lblDeltaCompress";
            this.lblDeltaCompress.Size = new System.Drawing.Size(137, 13);
            this.lblDeltaCompress.TabIndex = 56;
            this.lblDeltaCompress.Text = "Update patch compression:";
            // 
            // panUpdate
            // 
            this.panUpdate.Controls.Add(this.linkPasswordHelp);
            this.panUpdate.Controls.Add(this.chkPassInClient);
            this.panUpdate.Controls.Add(this.txtPassword);
            this.panUpdate.Controls.Add(this.chkPassEncrypt);
            this.panUpdate.Controls.Add(this.chkCatchAllUpdate);
            this.panUpdate.Controls.Add(this.label1);
            this.panUpdate.Controls.Add(this.txtSrvFilename);
            this.panUpdate.Controls.Add(this.lblDeltaCompress);
            this.panUpdate.Controls.Add(this.txtUpdFilename);
            this.panUpdate.Controls.Add(this.lblMinDelta);
            this.panUpdate.Controls.Add(this.btnUpdateDirectory);
            this.panUpdate.Controls.Add(this.lblMaxDelta);
            this.panUpdate.Controls.Add(this.txtUpdateDirectory);
            this.panUpdate.Controls.Add(this.label5);
            this.panUpdate.Controls.Add(this.chkDeltaCompress);
            this.panUpdate.Controls.Add(this.label6);
            this.panUpdate.Controls.Add(this.CompLevelZip);
            this.panUpdate.Controls.Add(this.label4);
            this.panUpdate.Controls.Add(this.CompLevelDelta);
            this.panUpdate.Controls.Add(this.label3);
            this.panUpdate.Controls.Add(this.label27);
            this.panUpdate.Location = new System.Drawing.Point(6, 36);
            this.panUpdate.Name = "panUpdate";
            this.panUpdate.Size = new System.Drawing.Size(430, 396);
            this.panUpdate.TabIndex = 0;
            this.panUpdate.Visible = false;
            // 
            // linkPasswordHelp
            // 
            this.linkPasswordHelp.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkPasswordHelp.HoverColor = System.Drawing.Color.Empty;
            this.linkPasswordHelp.Location = new System.Drawing.Point(184, 377);
            this.linkPasswordHelp.Name = "linkPasswordHelp";
            this.linkPasswordHelp.RegularColor = System.Drawing.Color.Empty;
            this.linkPasswordHelp.Size = new System.Drawing.Size(124, 14);
            this.linkPasswordHelp.TabIndex = 63;
            this.linkPasswordHelp.Text = "(Update encryption help)";
            this.linkPasswordHelp.Click += new System.EventHandler(this.linkPasswordHelp_Click);
            // 
            // chkPassInClient
            // 
            this.chkPassInClient.AutoSize = true;
            this.chkPassInClient.Checked = true;
            this.chkPassInClient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPassInClient.Enabled = false;
            this.chkPassInClient.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkPassInClient.Location = new System.Drawing.Point(6, 375);
            this.chkPassInClient.Name = "chkPassInClient";
            this.chkPassInClient.Size = new System.Drawing.Size(185, 18);
            this.chkPassInClient.TabIndex = 62;
            this.chkPassInClient.Text = "Store password in client.wyc file.";
            this.chkPassInClient.UseVisualStyleBackColor = true;
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(143, 346);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(278, 20);
            this.txtPassword.TabIndex = 8;
            this.txtPassword.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // chkPassEncrypt
            // 
            this.chkPassEncrypt.AutoSize = true;
            this.chkPassEncrypt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkPassEncrypt.Location = new System.Drawing.Point(6, 347);
            this.chkPassEncrypt.Name = "chkPassEncrypt";
            this.chkPassEncrypt.Size = new System.Drawing.Size(147, 18);
            this.chkPassEncrypt.TabIndex = 61;
            this.chkPassEncrypt.Text = "Encrypt using password:";
            this.chkPassEncrypt.UseVisualStyleBackColor = true;
            this.chkPassEncrypt.CheckedChanged += new System.EventHandler(this.chkPassEncrypt_CheckedChanged);
            // 
            // chkCatchAllUpdate
            // 
            this.chkCatchAllUpdate.AutoSize = true;
            this.chkCatchAllUpdate.Checked = true;
            this.chkCatchAllUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCatchAllUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkCatchAllUpdate.Location = new System.Drawing.Point(24, 311);
            this.chkCatchAllUpdate.Name = "chkCatchAllUpdate";
            this.chkCatchAllUpdate.Size = new System.Drawing.Size(335, 18);
            this.chkCatchAllUpdate.TabIndex = 7;
            this.chkCatchAllUpdate.Text = "Create a catch-all update for corrupt installations (recommended)";
            this.chkCatchAllUpdate.UseVisualStyleBackColor = true;
            // 
            // panClient
            // 
            this.panClient.Controls.Add(this.btnGenerateGUID);
            this.panClient.Controls.Add(this.txtGUID);
            this.panClient.Controls.Add(this.lblGUID);
            this.panClient.Controls.Add(this.radForNET4);
            this.panClient.Controls.Add(this.radForNET2);
            this.panClient.Controls.Add(this.label10);
            this.panClient.Controls.Add(this.txtwyUpdateTitle);
            this.panClient.Controls.Add(this.label8);
            this.panClient.Controls.Add(this.chkCloseWyUpdate);
            this.panClient.Controls.Add(this.lblServerDescr);
            this.panClient.Controls.Add(this.txtServerFileSite);
            this.panClient.Controls.Add(this.lstServerSiteMirrors);
            this.panClient.Controls.Add(this.btnDownServerSite);
            this.panClient.Controls.Add(this.btnUpServerSite);
            this.panClient.Controls.Add(this.btnRemoveServerSite);
            this.panClient.Controls.Add(this.btnAddServerSite);
            this.panClient.Controls.Add(this.txtClientDirectory);
            this.panClient.Controls.Add(this.label28);
            this.panClient.Controls.Add(this.btnClientDirectory);
            this.panClient.Location = new System.Drawing.Point(452, 44);
            this.panClient.Name = "panClient";
            this.panClient.Size = new System.Drawing.Size(430, 360);
            this.panClient.TabIndex = 1;
            this.panClient.Visible = false;
            // 
            // btnGenerateGUID
            // 
            this.btnGenerateGUID.AutoSize = true;
            this.btnGenerateGUID.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGenerateGUID.Location = new System.Drawing.Point(284, 297);
            this.btnGenerateGUID.Name = "btnGenerateGUID";
            this.btnGenerateGUID.Size = new System.Drawing.Size(118, 23);
            this.btnGenerateGUID.TabIndex = 13;
            this.btnGenerateGUID.Text = "Generate new GUID";
            this.btnGenerateGUID.UseVisualStyleBackColor = true;
            this.btnGenerateGUID.Click += new System.EventHandler(this.btnGenerateGUID_Click);
            // 
            // txtGUID
            // 
            this.txtGUID.Location = new System.Drawing.Point(52, 299);
            this.txtGUID.Name = "txtGUID";
            this.txtGUID.Size = new System.Drawing.Size(226, 20);
            this.txtGUID.TabIndex = 12;
            this.txtGUID.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // lblGUID
            // 
            this.lblGUID.AutoSize = true;
            this.lblGUID.Location = new System.Drawing.Point(9, 302);
            this.lblGUID.Name = "lblGUID";
            this.lblGUID.Size = new System.Drawing.Size(37, 13);
            this.lblGUID.TabIndex = 58;
            this.lblGUID.Text = "GUID:";
            // 
            // radForNET4
            // 
            this.radForNET4.AutoSize = true;
            this.radForNET4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radForNET4.Location = new System.Drawing.Point(204, 50);
            this.radForNET4.Name = "radForNET4";
            this.radForNET4.Size = new System.Drawing.Size(74, 18);
            this.radForNET4.TabIndex = 3;
            this.radForNET4.Text = ".NET 4.0";
            this.radForNET4.UseVisualStyleBackColor = true;
            // 
            // radForNET2
            // 
            this.radForNET2.AutoSize = true;
            this.radForNET2.Checked = true;
            this.radForNET2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radForNET2.Location = new System.Drawing.Point(130, 50);
            this.radForNET2.Name = "radForNET2";
            this.radForNET2.Size = new System.Drawing.Size(74, 18);
            this.radForNET2.TabIndex = 2;
            this.radForNET2.TabStop = true;
            this.radForNET2.Text = ".NET 2.0";
            this.radForNET2.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 52);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(114, 13);
            this.label10.TabIndex = 56;
            this.label10.Text = "Use wyUpdate built for";
            // 
            // txtwyUpdateTitle
            // 
            this.txtwyUpdateTitle.Location = new System.Drawing.Point(182, 273);
            this.txtwyUpdateTitle.Name = "txtwyUpdateTitle";
            this.txtwyUpdateTitle.Size = new System.Drawing.Size(239, 20);
            this.txtwyUpdateTitle.TabIndex = 11;
            this.txtwyUpdateTitle.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 276);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(167, 13);
            this.label8.TabIndex = 55;
            this.label8.Text = "Custom title for wyUpdate title bar:";
            // 
            // chkCloseWyUpdate
            // 
            this.chkCloseWyUpdate.AutoSize = true;
            this.chkCloseWyUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkCloseWyUpdate.Location = new System.Drawing.Point(11, 249);
            this.chkCloseWyUpdate.Name = "chkCloseWyUpdate";
            this.chkCloseWyUpdate.Size = new System.Drawing.Size(333, 18);
            this.chkCloseWyUpdate.TabIndex = 10;
            this.chkCloseWyUpdate.Text = "Close wyUpdate on successful update (instead of Finish screen)";
            this.chkCloseWyUpdate.UseVisualStyleBackColor = true;
            // 
            // lblServerDescr
            // 
            this.lblServerDescr.Location = new System.Drawing.Point(9, 82);
            this.lblServerDescr.Name = "lblServerDescr";
            this.lblServerDescr.Size = new System.Drawing.Size(412, 39);
            this.lblServerDescr.TabIndex = 46;
            this.lblServerDescr.Text = "Add a site (or sites) that will host the server file for wyUpdate. This server file will be downloaded by wyUpdate to check for updates to itself. Leave this list blank to use the default servers.";
            // 
            // txtServerFileSite
            // 
            this.txtServerFileSite.Location = new System.Drawing.Point(11, 128);
            this.txtServerFileSite.Name = "txtServerFileSite";
            this.txtServerFileSite.PromptText = "http://example.com/updates/wyupdate.wys";
            this.txtServerFileSite.Size = new System.Drawing.Size(321, 20);
            this.txtServerFileSite.TabIndex = 4;
            this.txtServerFileSite.Enter += new System.EventHandler(this.txtServerFileSite_Enter);
            this.txtServerFileSite.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSite_KeyDown);
            this.txtServerFileSite.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSite_KeyUp);
            this.txtServerFileSite.Leave += new System.EventHandler(this.txtServerFileSite_Leave);
            // 
            // lstServerSiteMirrors
            // 
            this.lstServerSiteMirrors.AllowDrop = true;
            this.lstServerSiteMirrors.FullRowSelect = true;
            this.lstServerSiteMirrors.HideSelection = false;
            this.lstServerSiteMirrors.HotTracking = true;
            this.lstServerSiteMirrors.LabelEdit = true;
            this.lstServerSiteMirrors.Location = new System.Drawing.Point(11, 155);
            this.lstServerSiteMirrors.Name = "lstServerSiteMirrors";
            this.lstServerSiteMirrors.ShowLines = false;
            this.lstServerSiteMirrors.ShowNodeToolTips = true;
            this.lstServerSiteMirrors.ShowRootLines = false;
            this.lstServerSiteMirrors.Size = new System.Drawing.Size(321, 86);
            this.lstServerSiteMirrors.TabIndex = 6;
            this.lstServerSiteMirrors.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.lstServerSiteMirrors_AfterLabelEdit);
            this.lstServerSiteMirrors.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstServerSiteMirrors_ItemDrag);
            this.lstServerSiteMirrors.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstServerSiteMirrors_AfterSelect);
            this.lstServerSiteMirrors.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstServerSiteMirrors_DragDrop);
            this.lstServerSiteMirrors.DragOver += new System.Windows.Forms.DragEventHandler(this.lstServerSiteMirrors_DragOver);
            this.lstServerSiteMirrors.DragLeave += new System.EventHandler(this.lstServerSiteMirrors_DragLeave);
            this.lstServerSiteMirrors.DoubleClick += new System.EventHandler(this.lstServerSiteMirrors_DoubleClick);
            this.lstServerSiteMirrors.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstSiteMirrors_KeyDown);
            this.lstServerSiteMirrors.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstSiteMirrors_KeyUp);
            this.lstServerSiteMirrors.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstServerSiteMirrors_MouseDown);
            this.lstServerSiteMirrors.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstServerSiteMirrors_MouseUp);
            // 
            // btnDownServerSite
            // 
            this.btnDownServerSite.Enabled = false;
            this.btnDownServerSite.Image = global::obteNix.Properties.Resources.move_down;
            this.btnDownServerSite.Location = new System.Drawing.Point(338, 182);
            this.btnDownServerSite.Name = "btnDownServerSite";
            this.btnDownServerSite.Size = new System.Drawing.Size(26, 26);
            this.btnDownServerSite.TabIndex = 8;
            this.btnDownServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDownServerSite.Click += new System.EventHandler(this.btnDownServerSite_Click);
            // 
            // btnUpServerSite
            // 
            this.btnUpServerSite.Enabled = false;
            this.btnUpServerSite.Image = global::obteNix.Properties.Resources.move_up;
            this.btnUpServerSite.Location = new System.Drawing.Point(338, 155);
            this.btnUpServerSite.Name = "btnUpServerSite";
            this.btnUpServerSite.Size = new System.Drawing.Size(26, 26);
            this.btnUpServerSite.TabIndex = 7;
            this.btnUpServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpServerSite.Click += new System.EventHandler(this.btnUpServerSite_Click);
            // 
            // btnRemoveServerSite
            // 
            this.btnRemoveServerSite.Enabled = false;
            this.btnRemoveServerSite.Image = global::obteNix.Properties.Resources.list_remove;
            this.btnRemoveServerSite.Location = new System.Drawing.Point(338, 215);
            this.btnRemoveServerSite.Name = "btnRemoveServerSite";
            this.btnRemoveServerSite.Size = new System.Drawing.Size(26, 26);
            this.btnRemoveServerSite.TabIndex = 9;
            this.btnRemoveServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveServerSite.Click += new System.EventHandler(this.btnRemoveServerSite_Click);
            // 
            // btnAddServerSite
            // 
            this.btnAddServerSite.AutoSize = true;
            this.btnAddServerSite.Image = global::obteNix.Properties.Resources.list_add;
            this.btnAddServerSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddServerSite.Location = new System.Drawing.Point(338, 125);
            this.btnAddServerSite.Name = "btnAddServerSite";
            this.btnAddServerSite.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.btnAddServerSite.Size = new System.Drawing.Size(83, 24);
            this.btnAddServerSite.TabIndex = 5;
            this.btnAddServerSite.Text = "Add site";
            this.btnAddServerSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddServerSite.Click += new System.EventHandler(this.btnAddServerSite_Click);
            // 
            // PropsTabStrip
            // 
            this.PropsTabStrip.DefaultPage = null;
            this.PropsTabStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.PropsTabStrip.Location = new System.Drawing.Point(0, 0);
            this.PropsTabStrip.Name = "PropsTabStrip";
            this.PropsTabStrip.SelectedIndex = -1;
            this.PropsTabStrip.SingleBorder = true;
            this.PropsTabStrip.Size = new System.Drawing.Size(435, 27);
            this.PropsTabStrip.TabIndex = 4;
            this.PropsTabStrip.SelectedIndexChanged += new wyDay.Controls.TabChangeHandler(this.PropsTabStrip_SelectedIndexChanged);
            // 
            // focusContainer1
            // 
            this.focusContainer1.Controls.Add(this.btnCancel);
            this.focusContainer1.Controls.Add(this.btnOK);
            this.focusContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.focusContainer1.Location = new System.Drawing.Point(0, 420);
            this.focusContainer1.Name = "focusContainer1";
            this.focusContainer1.Size = new System.Drawing.Size(435, 42);
            this.focusContainer1.TabIndex = 2;
            // 
            // mnuSites
            // 
            this.mnuSites.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuEditSite,
            this.mnuMoveUp,
            this.mnuMoveDown,
            this.menuItem4,
            this.mnuRemoveSite});
            // 
            // mnuEditSite
            // 
            this.vistaMenu.SetImage(this.mnuEditSite, global::obteNix.Properties.Resources.rename);
            this.mnuEditSite.Index = 0;
            this.mnuEditSite.Text = "Edit site";
            this.mnuEditSite.Click += new System.EventHandler(this.mnuEditSite_Click);
            // 
            // mnuMoveUp
            // 
            this.vistaMenu.SetImage(this.mnuMoveUp, global::obteNix.Properties.Resources.move_up);
            this.mnuMoveUp.Index = 1;
            this.mnuMoveUp.Text = "Move up";
            this.mnuMoveUp.Click += new System.EventHandler(this.btnUpServerSite_Click);
            // 
            // mnuMoveDown
            // 
            this.vistaMenu.SetImage(this.mnuMoveDown, global::obteNix.Properties.Resources.move_down);
            this.mnuMoveDown.Index = 2;
            this.mnuMoveDown.Text = "Move down";
            this.mnuMoveDown.Click += new System.EventHandler(this.btnDownServerSite_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 3;
            this.menuItem4.Text = "-";
            // 
            // mnuRemoveSite
            // 
            this.vistaMenu.SetImage(this.mnuRemoveSite, global::obteNix.Properties.Resources.list_remove);
            this.mnuRemoveSite.Index = 4;
            this.mnuRemoveSite.Text = "Delete site";
            this.mnuRemoveSite.Click += new System.EventHandler(this.btnRemoveServerSite_Click);
            // 
            // vistaMenu
            // 
            this.vistaMenu.ContainerControl = this;
            // 
            // panGeneral
            // 
            this.panGeneral.Controls.Add(this.chkHideWyUpdateWarning);
            this.panGeneral.Controls.Add(this.chkOptimizeNETAssemblies);
            this.panGeneral.Controls.Add(this.chkCompressServerFile);
            this.panGeneral.Controls.Add(this.label7);
            this.panGeneral.Controls.Add(this.label2);
            this.panGeneral.Controls.Add(this.txtNoUpdateToLatestLinkURL);
            this.panGeneral.Controls.Add(this.txtNoUpdateToLatestLinkText);
            this.panGeneral.Controls.Add(this.mlLabel1);
            this.panGeneral.Controls.Add(this.chkOneShortcut);
            this.panGeneral.Location = new System.Drawing.Point(6, 449);
            this.panGeneral.Name = "panGeneral";
            this.panGeneral.Size = new System.Drawing.Size(430, 340);
            this.panGeneral.TabIndex = 2;
            // 
            // chkHideWyUpdateWarning
            // 
            this.chkHideWyUpdateWarning.AutoSize = true;
            this.chkHideWyUpdateWarning.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkHideWyUpdateWarning.Location = new System.Drawing.Point(11, 83);
            this.chkHideWyUpdateWarning.Name = "chkHideWyUpdateWarning";
            this.chkHideWyUpdateWarning.Size = new System.Drawing.Size(304, 18);
            this.chkHideWyUpdateWarning.TabIndex = 3;
            this.chkHideWyUpdateWarning.Text = "Hide the warning \"Delete wyUpdate.exe from this project\"";
            this.chkHideWyUpdateWarning.UseVisualStyleBackColor = true;
            // 
            // chkOptimizeNETAssemblies
            // 
            this.chkOptimizeNETAssemblies.AutoSize = true;
            this.chkOptimizeNETAssemblies.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOptimizeNETAssemblies.Location = new System.Drawing.Point(11, 11);
            this.chkOptimizeNETAssemblies.Name = "chkOptimizeNETAssemblies";
            this.chkOptimizeNETAssemblies.Size = new System.Drawing.Size(216, 18);
            this.chkOptimizeNETAssemblies.TabIndex = 0;
            this.chkOptimizeNETAssemblies.Text = "Optimize .NET assemblies using NGEN";
            this.chkOptimizeNETAssemblies.UseVisualStyleBackColor = true;
            // 
            // chkCompressServerFile
            // 
            this.chkCompressServerFile.AutoSize = true;
            this.chkCompressServerFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkCompressServerFile.Location = new System.Drawing.Point(11, 59);
            this.chkCompressServerFile.Name = "chkCompressServerFile";
            this.chkCompressServerFile.Size = new System.Drawing.Size(126, 18);
            this.chkCompressServerFile.TabIndex = 2;
            this.chkCompressServerFile.Text = "Compress server file";
            this.chkCompressServerFile.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 210);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 51;
            this.label7.Text = "Link URL:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 183);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 50;
            this.label2.Text = "Link text:";
            // 
            // txtNoUpdateToLatestLinkURL
            // 
            this.txtNoUpdateToLatestLinkURL.Location = new System.Drawing.Point(66, 207);
            this.txtNoUpdateToLatestLinkURL.Name = "txtNoUpdateToLatestLinkURL";
            this.txtNoUpdateToLatestLinkURL.PromptText = "http://example.com/myproduct/upgrade.html";
            this.txtNoUpdateToLatestLinkURL.Size = new System.Drawing.Size(354, 20);
            this.txtNoUpdateToLatestLinkURL.TabIndex = 5;
            this.txtNoUpdateToLatestLinkURL.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // txtNoUpdateToLatestLinkText
            // 
            this.txtNoUpdateToLatestLinkText.Location = new System.Drawing.Point(66, 180);
            this.txtNoUpdateToLatestLinkText.Name = "txtNoUpdateToLatestLinkText";
            this.txtNoUpdateToLatestLinkText.PromptText = "View upgrade options";
            this.txtNoUpdateToLatestLinkText.Size = new System.Drawing.Size(354, 20);
            this.txtNoUpdateToLatestLinkText.TabIndex = 4;
            this.txtNoUpdateToLatestLinkText.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // mlLabel1
            // 
            this.mlLabel1.Location = new System.Drawing.Point(11, 146);
            this.mlLabel1.Name = "mlLabel1";
            this.mlLabel1.Size = new System.Drawing.Size(412, 26);
            this.mlLabel1.TabIndex = 47;
            this.mlLabel1.Text = "Link to display if the version of your software installed on your user's computer is not elligible for update:";
            // 
            // chkOneShortcut
            // 
            this.chkOneShortcut.AutoSize = true;
            this.chkOneShortcut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOneShortcut.Location = new System.Drawing.Point(11, 35);
            this.chkOneShortcut.Name = "chkOneShortcut";
            this.chkOneShortcut.Size = new System.Drawing.Size(319, 18);
            this.chkOneShortcut.TabIndex = 1;
            this.chkOneShortcut.Text = "Only add shortcuts if one or more shortcuts previously existed";
            this.chkOneShortcut.UseVisualStyleBackColor = true;
            // 
            // panSigning
            // 
            this.panSigning.Controls.Add(this.mlLabel2);
            this.panSigning.Controls.Add(this.txtSignKeys);
            this.panSigning.Controls.Add(this.label9);
            this.panSigning.Controls.Add(this.btnNewSignKeys);
            this.panSigning.Controls.Add(this.chkSignUpdates);
            this.panSigning.Location = new System.Drawing.Point(831, 36);
            this.panSigning.Name = "panSigning";
            this.panSigning.Size = new System.Drawing.Size(430, 351);
            this.panSigning.TabIndex = 3;
            this.panSigning.Visible = false;
            // 
            // mlLabel2
            // 
            this.mlLabel2.Location = new System.Drawing.Point(11, 35);
            this.mlLabel2.Name = "mlLabel2";
            this.mlLabel2.Size = new System.Drawing.Size(412, 39);
            this.mlLabel2.TabIndex = 53;
            this.mlLabel2.Text = resources.GetString("mlLabel2.Text");
            // 
            // txtSignKeys
            // 
            this.txtSignKeys.Location = new System.Drawing.Point(11, 112);
            this.txtSignKeys.Multiline = true;
            this.txtSignKeys.Name = "txtSignKeys";
            this.txtSignKeys.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSignKeys.Size = new System.Drawing.Size(410, 175);
            this.txtSignKeys.TabIndex = 1;
            this.txtSignKeys.TextChanged += new System.EventHandler(this.General_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 90);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(205, 13);
            this.label9.TabIndex = 51;
            this.label9.Text = "Public / Private RSA update signing keys:";
            // 
            // btnNewSignKeys
            // 
            this.btnNewSignKeys.AutoSize = true;
            this.btnNewSignKeys.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNewSignKeys.Location = new System.Drawing.Point(11, 321);
            this.btnNewSignKeys.Name = "btnNewSignKeys";
            this.btnNewSignKeys.Size = new System.Drawing.Size(120, 23);
            this.btnNewSignKeys.TabIndex = 2;
            this.btnNewSignKeys.Text = "Generate new keys";
            this.btnNewSignKeys.UseVisualStyleBackColor = true;
            this.btnNewSignKeys.Click += new System.EventHandler(this.btnNewSignKeys_Click);
            // 
            // chkSignUpdates
            // 
            this.chkSignUpdates.AutoSize = true;
            this.chkSignUpdates.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSignUpdates.Location = new System.Drawing.Point(11, 11);
            this.chkSignUpdates.Name = "chkSignUpdates";
            this.chkSignUpdates.Size = new System.Drawing.Size(94, 18);
            this.chkSignUpdates.TabIndex = 0;
            this.chkSignUpdates.Text = "Sign updates";
            this.chkSignUpdates.UseVisualStyleBackColor = true;
            // 
            // frmProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(435, 462);
            this.Controls.Add(this.panSigning);
            this.Controls.Add(this.panGeneral);
            this.Controls.Add(this.panClient);
            this.Controls.Add(this.panUpdate);
            this.Controls.Add(this.PropsTabStrip);
            this.Controls.Add(this.focusContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties";
            ((System.ComponentModel.ISupportInitialize)(this.CompLevelZip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompLevelDelta)).EndInit();
            this.panUpdate.ResumeLayout(false);
            this.panUpdate.PerformLayout();
            this.panClient.ResumeLayout(false);
            this.panClient.PerformLayout();
            this.focusContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vistaMenu)).EndInit();
            this.panGeneral.ResumeLayout(false);
            this.panGeneral.PerformLayout();
            this.panSigning.ResumeLayout(false);
            this.panSigning.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtClientDirectory;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button btnClientDirectory;
        private System.Windows.Forms.TextBox txtUpdateDirectory;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Button btnUpdateDirectory;
        private System.Windows.Forms.TrackBar CompLevelZip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar CompLevelDelta;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkDeltaCompress;
        private System.Windows.Forms.Label lblMinDelta;
        private System.Windows.Forms.Label lblMaxDelta;
        private System.Windows.Forms.Label label5;
        private wyDay.Controls.FilenameTextBox txtUpdFilename;
        private wyDay.Controls.FilenameTextBox txtSrvFilename;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblDeltaCompress;
        private wyDay.Controls.FocusContainer panUpdate;
        private wyDay.Controls.FocusContainer panClient;
        private wyDay.Controls.TabStrip PropsTabStrip;
        private wyDay.Controls.FocusContainer focusContainer1;
        private wyDay.Controls.MLLabel lblServerDescr;
        private wyDay.Controls.PromptedTextBox txtServerFileSite;
        private VistaApi.TreeView lstServerSiteMirrors;
        private System.Windows.Forms.Button btnDownServerSite;
        private System.Windows.Forms.Button btnUpServerSite;
        private System.Windows.Forms.Button btnRemoveServerSite;
        private System.Windows.Forms.Button btnAddServerSite;
        private System.Windows.Forms.ContextMenu mnuSites;
        private System.Windows.Forms.MenuItem mnuEditSite;
        private System.Windows.Forms.MenuItem mnuMoveUp;
        private System.Windows.Forms.MenuItem mnuMoveDown;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem mnuRemoveSite;
        private wyDay.Controls.VistaMenu vistaMenu;
        private wyDay.Controls.FocusContainer panGeneral;
        private System.Windows.Forms.CheckBox chkOneShortcut;
        private System.Windows.Forms.CheckBox chkCatchAllUpdate;
        private wyDay.Controls.PromptedTextBox txtNoUpdateToLatestLinkURL;
        private wyDay.Controls.PromptedTextBox txtNoUpdateToLatestLinkText;
        private wyDay.Controls.MLLabel mlLabel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkCompressServerFile;
        private System.Windows.Forms.CheckBox chkCloseWyUpdate;
        private System.Windows.Forms.TextBox txtwyUpdateTitle;
        private System.Windows.Forms.Label label8;
        private wyDay.Controls.FocusContainer panSigning;
        private System.Windows.Forms.Button btnNewSignKeys;
        private System.Windows.Forms.CheckBox chkSignUpdates;
        private System.Windows.Forms.TextBox txtSignKeys;
        private System.Windows.Forms.Label label9;
        private wyDay.Controls.MLLabel mlLabel2;
        private System.Windows.Forms.RadioButton radForNET4;
        private System.Windows.Forms.RadioButton radForNET2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox chkHideWyUpdateWarning;
        private System.Windows.Forms.CheckBox chkOptimizeNETAssemblies;
        private System.Windows.Forms.Button btnGenerateGUID;
        private wyDay.Controls.FilenameTextBox txtGUID;
        private System.Windows.Forms.Label lblGUID;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkPassEncrypt;
        private System.Windows.Forms.CheckBox chkPassInClient;
        private wyDay.Controls.LinkLabel2 linkPasswordHelp;
    }
}
