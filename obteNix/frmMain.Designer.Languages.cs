using System.Windows.Forms;

namespace obteNix
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Lays out the language page: the rest of listLanguages and its buttons, the name box and
        /// the translation fields. It goes on where InitializeComponent stops, in the middle of the
        /// listLanguages section, and stops in the middle of the txtCancelContentT section, which
        /// InitializeComponentPart3 finishes.
        /// </summary>
        private void InitializeComponentPart2()
        {
            this.listLanguages.HideSelection = false;
            this.listLanguages.Location = new System.Drawing.Point(15, 30);
            this.listLanguages.Name = "listLanguages";
            this.listLanguages.Size = new System.Drawing.Size(280, 200);
            this.listLanguages.TabIndex = 0;
            this.listLanguages.UseCompatibleStateImageBehavior = false;
            this.listLanguages.View = System.Windows.Forms.View.Details;
            this.listLanguages.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listLanguages_ItemCheck);
            this.listLanguages.SelectedIndexChanged += new System.EventHandler(this.listLanguages_SelectedIndexChanged);
            // 
            // colLangEngName
            // 
            this.colLangEngName.Text = "English name";
            this.colLangEngName.Width = 120;
            // 
            // colLangName
            // 
            this.colLangName.Text = "Native name";
            this.colLangName.Width = 120;
            // 
            // colLangCulture
            // 
            this.colLangCulture.Text = "Culture";
            this.colLangCulture.Width = 60;
            // 
            // btnRemoveLanguage
            // 
            this.btnRemoveLanguage.AutoSize = true;
            this.btnRemoveLanguage.Enabled = false;
            this.btnRemoveLanguage.Image = global::obteNix.Properties.Resources.list_remove;
            this.btnRemoveLanguage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemoveLanguage.Location = new System.Drawing.Point(300, 80);
            this.btnRemoveLanguage.Name = "btnRemoveLanguage";
            this.btnRemoveLanguage.Size = new System.Drawing.Size(64, 24);
            this.btnRemoveLanguage.TabIndex = 3;
            this.btnRemoveLanguage.Text = "Delete";
            this.btnRemoveLanguage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveLanguage.UseVisualStyleBackColor = true;
            this.btnRemoveLanguage.Click += new System.EventHandler(this.btnRemoveLanguage_Click);
            // 
            // btnNewLanguage
            // 
            this.btnNewLanguage.AutoSize = true;
            this.btnNewLanguage.Image = global::obteNix.Properties.Resources.list_add;
            this.btnNewLanguage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNewLanguage.Location = new System.Drawing.Point(300, 30);
            this.btnNewLanguage.Name = "btnNewLanguage";
            this.btnNewLanguage.Size = new System.Drawing.Size(101, 24);
            this.btnNewLanguage.TabIndex = 1;
            this.btnNewLanguage.Text = "New language";
            this.btnNewLanguage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNewLanguage.UseVisualStyleBackColor = true;
            this.btnNewLanguage.Click += new System.EventHandler(this.btnNewLanguage_Click);
            // 
            // btnEditLanguage
            // 
            this.btnEditLanguage.AutoSize = true;
            this.btnEditLanguage.Enabled = false;
            this.btnEditLanguage.Image = global::obteNix.Properties.Resources.rename;
            this.btnEditLanguage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEditLanguage.Location = new System.Drawing.Point(300, 55);
            this.btnEditLanguage.Name = "btnEditLanguage";
            this.btnEditLanguage.Size = new System.Drawing.Size(51, 24);
            this.btnEditLanguage.TabIndex = 2;
            this.btnEditLanguage.Text = "Edit";
            this.btnEditLanguage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEditLanguage.UseVisualStyleBackColor = true;
            this.btnEditLanguage.Click += new System.EventHandler(this.btnEditLanguage_Click);
            // 
            // panTranslationName
            // 
            this.panTranslationName.BackColor = System.Drawing.SystemColors.Control;
            this.panTranslationName.Controls.Add(this.linkCultureName);
            this.panTranslationName.Controls.Add(this.label5);
            this.panTranslationName.Controls.Add(this.txtLangCultureName);
            this.panTranslationName.Controls.Add(this.lblLangNativeName);
            this.panTranslationName.Controls.Add(this.lblLangCultureName);
            this.panTranslationName.Controls.Add(this.lblLangEngName);
            this.panTranslationName.Controls.Add(this.txtLangNativeName);
            this.panTranslationName.Controls.Add(this.txtLangEngName);
            this.panTranslationName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTranslationName.Location = new System.Drawing.Point(0, 0);
            this.panTranslationName.Name = "panTranslationName";
            this.panTranslationName.Size = new System.Drawing.Size(19, 87);
            this.panTranslationName.TabIndex = 1;
            this.panTranslationName.Text = "Add a new language...";
            this.panTranslationName.Visible = false;
            // Docked controls are placed from the highest child index down, so this Top box needs
            // a higher index than panTranslationFields (docked Fill); otherwise the fields are laid
            // out first and the box covers their top rows.
            this.panClientLanguage.Controls.SetChildIndex(this.panTranslationName, 2);
            // 
            // linkCultureName
            // 
            this.linkCultureName.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkCultureName.HoverColor = System.Drawing.Color.Empty;
            this.linkCultureName.Location = new System.Drawing.Point(257, 60);
            this.linkCultureName.Name = "linkCultureName";
            this.linkCultureName.RegularColor = System.Drawing.Color.Empty;
            this.linkCultureName.Size = new System.Drawing.Size(150, 14);
            this.linkCultureName.TabIndex = 3;
            this.linkCultureName.Text = "What is a culture name?";
            this.linkCultureName.Click += new System.EventHandler(this.linkCultureName_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(0, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 13);
            this.label5.TabIndex = 8;
            // 
            // txtLangCultureName
            // 
            this.txtLangCultureName.Location = new System.Drawing.Point(100, 57);
            this.txtLangCultureName.Name = "txtLangCultureName";
            this.txtLangCultureName.PromptText = "fr-FR";
            this.txtLangCultureName.Size = new System.Drawing.Size(150, 20);
            this.txtLangCultureName.TabIndex = 2;
            // 
            // lblLangNativeName
            // 
            this.lblLangNativeName.AutoSize = true;
            this.lblLangNativeName.Location = new System.Drawing.Point(265, 34);
            this.lblLangNativeName.Name = "lblLangNativeName";
            this.lblLangNativeName.Size = new System.Drawing.Size(68, 13);
            this.lblLangNativeName.TabIndex = 5;
            this.lblLangNativeName.Text = "Native name:";
            // 
            // lblLangCultureName
            // 
            this.lblLangCultureName.AutoSize = true;
            this.lblLangCultureName.Location = new System.Drawing.Point(15, 60);
            this.lblLangCultureName.Name = "lblLangCultureName";
            this.lblLangCultureName.Size = new System.Drawing.Size(72, 13);
            this.lblLangCultureName.TabIndex = 6;
            this.lblLangCultureName.Text = "Culture name:";
            // 
            // lblLangEngName
            // 
            this.lblLangEngName.AutoSize = true;
            this.lblLangEngName.Location = new System.Drawing.Point(15, 34);
            this.lblLangEngName.Name = "lblLangEngName";
            this.lblLangEngName.Size = new System.Drawing.Size(73, 13);
            this.lblLangEngName.TabIndex = 4;
            this.lblLangEngName.Text = "English name:";
            // 
            // txtLangNativeName
            // 
            this.txtLangNativeName.Location = new System.Drawing.Point(345, 31);
            this.txtLangNativeName.Name = "txtLangNativeName";
            this.txtLangNativeName.PromptText = "Français";
            this.txtLangNativeName.Size = new System.Drawing.Size(150, 20);
            this.txtLangNativeName.TabIndex = 1;
            // 
            // txtLangEngName
            // 
            this.txtLangEngName.Location = new System.Drawing.Point(100, 31);
            this.txtLangEngName.Name = "txtLangEngName";
            this.txtLangEngName.PromptText = "French";
            this.txtLangEngName.Size = new System.Drawing.Size(150, 20);
            this.txtLangEngName.TabIndex = 0;
            this.txtLangEngName.TextChanged += new System.EventHandler(this.txtLangEngName_TextChanged);
            // 
            // panTranslationFields
            // 
            this.panTranslationFields.AutoScroll = true;
            this.panTranslationFields.Controls.Add(this.txtFilesInUseSubtitleT);
            this.panTranslationFields.Controls.Add(this.txtFilesInUseSubtitle);
            this.panTranslationFields.Controls.Add(this.txtFilesInUseTitleT);
            this.panTranslationFields.Controls.Add(this.txtFilesInUseTitle);
            this.panTranslationFields.Controls.Add(this.txtFilesInUseContentT);
            this.panTranslationFields.Controls.Add(this.txtFilesInUseContent);
            this.panTranslationFields.Controls.Add(this.lblLangFilesInUse);
            this.panTranslationFields.Controls.Add(this.txtLangShowDetailsT);
            this.panTranslationFields.Controls.Add(this.txtLangShowDetails);
            this.panTranslationFields.Controls.Add(this.txtRollbackRegT);
            this.panTranslationFields.Controls.Add(this.txtRollbackReg);
            this.panTranslationFields.Controls.Add(this.txtRollbackFilesT);
            this.panTranslationFields.Controls.Add(this.txtRollbackFiles);
            this.panTranslationFields.Controls.Add(this.txtErrorLogOffT);
            this.panTranslationFields.Controls.Add(this.txtErrorLogOff);
            this.panTranslationFields.Controls.Add(this.txtNoUpdateTitleT);
            this.panTranslationFields.Controls.Add(this.txtNoUpdateTitle);
            this.panTranslationFields.Controls.Add(this.txtNoUpdateContentT);
            this.panTranslationFields.Controls.Add(this.txtNoUpdateContent);
            this.panTranslationFields.Controls.Add(this.lblLangNoUpdate);
            this.panTranslationFields.Controls.Add(this.txtErrorSelfUpdateT);
            this.panTranslationFields.Controls.Add(this.txtErrorSelfUpdate);
            this.panTranslationFields.Controls.Add(this.txtErrorAdminT);
            this.panTranslationFields.Controls.Add(this.txtErrorAdmin);
            this.panTranslationFields.Controls.Add(this.txtErrorGeneralT);
            this.panTranslationFields.Controls.Add(this.txtErrorGeneral);
            this.panTranslationFields.Controls.Add(this.txtErrorDownloadT);
            this.panTranslationFields.Controls.Add(this.txtErrorDownload);
            this.panTranslationFields.Controls.Add(this.txtErrorServerT);
            this.panTranslationFields.Controls.Add(this.txtErrorServer);
            this.panTranslationFields.Controls.Add(this.txtCancelTitleT);
            this.panTranslationFields.Controls.Add(this.txtCancelTitle);
            this.panTranslationFields.Controls.Add(this.txtLangNextT);
            this.panTranslationFields.Controls.Add(this.txtLangNext);
            this.panTranslationFields.Controls.Add(this.txtSelfUpdateT);
            this.panTranslationFields.Controls.Add(this.txtSelfUpdate);
            this.panTranslationFields.Controls.Add(this.txtDownSelfUpdateT);
            this.panTranslationFields.Controls.Add(this.txtDownSelfUpdate);
            this.panTranslationFields.Controls.Add(this.txtUninstallRegistryT);
            this.panTranslationFields.Controls.Add(this.txtUninstallRegistry);
            this.panTranslationFields.Controls.Add(this.txtUninstallFilesT);
            this.panTranslationFields.Controls.Add(this.txtUninstallFiles);
            this.panTranslationFields.Controls.Add(this.txtUninstallSubtitleT);
            this.panTranslationFields.Controls.Add(this.txtUninstallSubtitle);
            this.panTranslationFields.Controls.Add(this.txtUninstallTitleT);
            this.panTranslationFields.Controls.Add(this.txtUninstallTitle);
            this.panTranslationFields.Controls.Add(this.txtUninstallContentT);
            this.panTranslationFields.Controls.Add(this.txtUninstallContent);
            this.panTranslationFields.Controls.Add(this.lblLangUninstall);
            this.panTranslationFields.Controls.Add(this.txtErrorTitleT);
            this.panTranslationFields.Controls.Add(this.txtErrorTitle);
            this.panTranslationFields.Controls.Add(this.lblLangError);
            this.panTranslationFields.Controls.Add(this.txtAlreadyTitleT);
            this.panTranslationFields.Controls.Add(this.txtAlreadyTitle);
            this.panTranslationFields.Controls.Add(this.txtAlreadyContentT);
            this.panTranslationFields.Controls.Add(this.txtAlreadyContent);
            this.panTranslationFields.Controls.Add(this.lblLangAlready);
            this.panTranslationFields.Controls.Add(this.txtFinishBottomT);
            this.panTranslationFields.Controls.Add(this.txtFinishBottom);
            this.panTranslationFields.Controls.Add(this.txtSuccessTitleT);
            this.panTranslationFields.Controls.Add(this.txtSuccessTitle);
            this.panTranslationFields.Controls.Add(this.txtSuccessContentT);
            this.panTranslationFields.Controls.Add(this.txtSuccessContent);
            this.panTranslationFields.Controls.Add(this.lblLangSuccess);
            this.panTranslationFields.Controls.Add(this.txtRemovingTempFilesT);
            this.panTranslationFields.Controls.Add(this.txtRemovingTempFiles);
            this.panTranslationFields.Controls.Add(this.txtOptimizingT);
            this.panTranslationFields.Controls.Add(this.txtOptimizing);
            this.panTranslationFields.Controls.Add(this.txtUpdatingRegistryT);
            this.panTranslationFields.Controls.Add(this.txtUpdatingRegistry);
            this.panTranslationFields.Controls.Add(this.txtUpdatingFilesT);
            this.panTranslationFields.Controls.Add(this.txtUpdatingFiles);
            this.panTranslationFields.Controls.Add(this.txtExecutingT);
            this.panTranslationFields.Controls.Add(this.txtExecuting);
            this.panTranslationFields.Controls.Add(this.txtClosingProcessesT);
            this.panTranslationFields.Controls.Add(this.txtClosingProcesses);
            this.panTranslationFields.Controls.Add(this.txtExtractingT);
            this.panTranslationFields.Controls.Add(this.txtExtracting);
            this.panTranslationFields.Controls.Add(this.txtDownloadingT);
            this.panTranslationFields.Controls.Add(this.txtDownloading);
            this.panTranslationFields.Controls.Add(this.txtUpdatingSubtitleT);
            this.panTranslationFields.Controls.Add(this.txtUpdatingSubtitle);
            this.panTranslationFields.Controls.Add(this.txtUpdatingTitleT);
            this.panTranslationFields.Controls.Add(this.txtUpdatingTitle);
            this.panTranslationFields.Controls.Add(this.txtUpdatingContentT);
            this.panTranslationFields.Controls.Add(this.txtUpdatingContent);
            this.panTranslationFields.Controls.Add(this.lblLangDown);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoBottT);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoBott);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoSubtitleT);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoSubtitle);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoTitleT);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoTitle);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoContentT);
            this.panTranslationFields.Controls.Add(this.txtUpdateInfoContent);
            this.panTranslationFields.Controls.Add(this.lblLangUpdateInf);
            this.panTranslationFields.Controls.Add(this.txtCheckingSubtitleT);
            this.panTranslationFields.Controls.Add(this.txtCheckingSubtitle);
            this.panTranslationFields.Controls.Add(this.txtCheckingTitleT);
            this.panTranslationFields.Controls.Add(this.txtCheckingTitle);
            this.panTranslationFields.Controls.Add(this.txtCheckingContentT);
            this.panTranslationFields.Controls.Add(this.txtCheckingContent);
            this.panTranslationFields.Controls.Add(this.lblLangChecking);
            this.panTranslationFields.Controls.Add(this.txtProcCancelT);
            this.panTranslationFields.Controls.Add(this.txtProcCancel);
            this.panTranslationFields.Controls.Add(this.txtProcCloseAllT);
            this.panTranslationFields.Controls.Add(this.txtProcCloseAll);
            this.panTranslationFields.Controls.Add(this.txtProcCloseT);
            this.panTranslationFields.Controls.Add(this.txtProcClose);
            this.panTranslationFields.Controls.Add(this.txtProcessTitleT);
            this.panTranslationFields.Controls.Add(this.txtProcessTitle);
            this.panTranslationFields.Controls.Add(this.txtProcessContentT);
            this.panTranslationFields.Controls.Add(this.txtProcessContent);
            this.panTranslationFields.Controls.Add(this.lblLangProcesses);
            this.panTranslationFields.Controls.Add(this.lblLangCancel);
            this.panTranslationFields.Controls.Add(this.txtLangCancelT);
            this.panTranslationFields.Controls.Add(this.txtLangCancel);
            this.panTranslationFields.Controls.Add(this.txtLangFinishT);
            this.panTranslationFields.Controls.Add(this.txtLangFinish);
            this.panTranslationFields.Controls.Add(this.txtLangUpdateBtnT);
            this.panTranslationFields.Controls.Add(this.txtLangUpdateBtn);
            this.panTranslationFields.Controls.Add(this.lblLangButtons);
            this.panTranslationFields.Controls.Add(this.txtCancelContentT);
            this.panTranslationFields.Controls.Add(this.txtCancelContent);
            this.panTranslationFields.Controls.Add(this.lblBottoms);
            this.panTranslationFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panTranslationFields.Location = new System.Drawing.Point(0, 87);
            this.panTranslationFields.Name = "panTranslationFields";
            this.panTranslationFields.Size = new System.Drawing.Size(19, 100);
            this.panTranslationFields.TabIndex = 2;
            this.panTranslationFields.Visible = false;
            this.panTranslationFields.Layout += new System.Windows.Forms.LayoutEventHandler(this.panTranslationFields_Layout);
            // 
            // txtFilesInUseSubtitleT
            // 
            this.txtFilesInUseSubtitleT.Location = new System.Drawing.Point(170, 2452);
            this.txtFilesInUseSubtitleT.Multiline = true;
            this.txtFilesInUseSubtitleT.Name = "txtFilesInUseSubtitleT";
            this.txtFilesInUseSubtitleT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtFilesInUseSubtitleT.Size = new System.Drawing.Size(149, 80);
            this.txtFilesInUseSubtitleT.TabIndex = 108;
            // 
            // txtFilesInUseSubtitle
            // 
            this.txtFilesInUseSubtitle.Location = new System.Drawing.Point(16, 2452);
            this.txtFilesInUseSubtitle.Multiline = true;
            this.txtFilesInUseSubtitle.Name = "txtFilesInUseSubtitle";
            this.txtFilesInUseSubtitle.ReadOnly = true;
            this.txtFilesInUseSubtitle.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtFilesInUseSubtitle.Size = new System.Drawing.Size(149, 80);
            this.txtFilesInUseSubtitle.TabIndex = 109;
            // 
            // txtFilesInUseTitleT
            // 
            this.txtFilesInUseTitleT.Location = new System.Drawing.Point(170, 2426);
            this.txtFilesInUseTitleT.Name = "txtFilesInUseTitleT";
            this.txtFilesInUseTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtFilesInUseTitleT.TabIndex = 106;
            // 
            // txtFilesInUseTitle
            // 
            this.txtFilesInUseTitle.Location = new System.Drawing.Point(16, 2426);
            this.txtFilesInUseTitle.Name = "txtFilesInUseTitle";
            this.txtFilesInUseTitle.ReadOnly = true;
            this.txtFilesInUseTitle.Size = new System.Drawing.Size(149, 20);
            this.txtFilesInUseTitle.TabIndex = 107;
            // 
            // txtFilesInUseContentT
            // 
            this.txtFilesInUseContentT.Location = new System.Drawing.Point(170, 2539);
            this.txtFilesInUseContentT.Multiline = true;
            this.txtFilesInUseContentT.Name = "txtFilesInUseContentT";
            this.txtFilesInUseContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtFilesInUseContentT.Size = new System.Drawing.Size(149, 80);
            this.txtFilesInUseContentT.TabIndex = 110;
            // 
            // txtFilesInUseContent
            // 
            this.txtFilesInUseContent.Location = new System.Drawing.Point(16, 2539);
            this.txtFilesInUseContent.Multiline = true;
            this.txtFilesInUseContent.Name = "txtFilesInUseContent";
            this.txtFilesInUseContent.ReadOnly = true;
            this.txtFilesInUseContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtFilesInUseContent.Size = new System.Drawing.Size(149, 80);
            this.txtFilesInUseContent.TabIndex = 111;
            // 
            // lblLangFilesInUse
            // 
            this.lblLangFilesInUse.AutoSize = true;
            this.lblLangFilesInUse.Location = new System.Drawing.Point(14, 2408);
            this.lblLangFilesInUse.Name = "lblLangFilesInUse";
            this.lblLangFilesInUse.Size = new System.Drawing.Size(115, 13);
            this.lblLangFilesInUse.TabIndex = 227;
            this.lblLangFilesInUse.Text = "Files in use dialog:";
            // 
            // txtLangShowDetailsT
            // 
            this.txtLangShowDetailsT.Location = new System.Drawing.Point(170, 132);
            this.txtLangShowDetailsT.Name = "txtLangShowDetailsT";
            this.txtLangShowDetailsT.Size = new System.Drawing.Size(149, 20);
            this.txtLangShowDetailsT.TabIndex = 8;
            // 
            // txtLangShowDetails
            // 
            this.txtLangShowDetails.Location = new System.Drawing.Point(16, 132);
            this.txtLangShowDetails.Name = "txtLangShowDetails";
            this.txtLangShowDetails.ReadOnly = true;
            this.txtLangShowDetails.Size = new System.Drawing.Size(149, 20);
            this.txtLangShowDetails.TabIndex = 9;
            // 
            // txtRollbackRegT
            // 
            this.txtRollbackRegT.Location = new System.Drawing.Point(170, 1009);
            this.txtRollbackRegT.Name = "txtRollbackRegT";
            this.txtRollbackRegT.Size = new System.Drawing.Size(149, 20);
            this.txtRollbackRegT.TabIndex = 54;
            // 
            // txtRollbackReg
            // 
            this.txtRollbackReg.Location = new System.Drawing.Point(16, 1009);
            this.txtRollbackReg.Name = "txtRollbackReg";
            this.txtRollbackReg.ReadOnly = true;
            this.txtRollbackReg.Size = new System.Drawing.Size(149, 20);
            this.txtRollbackReg.TabIndex = 55;
            // 
            // txtRollbackFilesT
            // 
            this.txtRollbackFilesT.Location = new System.Drawing.Point(170, 983);
            this.txtRollbackFilesT.Name = "txtRollbackFilesT";
            this.txtRollbackFilesT.Size = new System.Drawing.Size(149, 20);
            this.txtRollbackFilesT.TabIndex = 52;
            // 
            // txtRollbackFiles
            // 
            this.txtRollbackFiles.Location = new System.Drawing.Point(16, 983);
            this.txtRollbackFiles.Name = "txtRollbackFiles";
            this.txtRollbackFiles.ReadOnly = true;
            this.txtRollbackFiles.Size = new System.Drawing.Size(149, 20);
            this.txtRollbackFiles.TabIndex = 53;
            // 
            // txtErrorLogOffT
            // 
            this.txtErrorLogOffT.Location = new System.Drawing.Point(170, 1748);
            this.txtErrorLogOffT.Multiline = true;
            this.txtErrorLogOffT.Name = "txtErrorLogOffT";
            this.txtErrorLogOffT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrorLogOffT.Size = new System.Drawing.Size(149, 80);
            this.txtErrorLogOffT.TabIndex = 80;
            // 
            // txtErrorLogOff
            // 
            this.txtErrorLogOff.Location = new System.Drawing.Point(16, 1748);
            this.txtErrorLogOff.Multiline = true;
            this.txtErrorLogOff.Name = "txtErrorLogOff";
            this.txtErrorLogOff.ReadOnly = true;
            this.txtErrorLogOff.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrorLogOff.Size = new System.Drawing.Size(149, 80);
            this.txtErrorLogOff.TabIndex = 81;
            // 
            // txtNoUpdateTitleT
            // 
            this.txtNoUpdateTitleT.Location = new System.Drawing.Point(170, 1333);
            this.txtNoUpdateTitleT.Name = "txtNoUpdateTitleT";
            this.txtNoUpdateTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtNoUpdateTitleT.TabIndex = 64;
            // 
            // txtNoUpdateTitle
            // 
            this.txtNoUpdateTitle.Location = new System.Drawing.Point(16, 1333);
            this.txtNoUpdateTitle.Name = "txtNoUpdateTitle";
            this.txtNoUpdateTitle.ReadOnly = true;
            this.txtNoUpdateTitle.Size = new System.Drawing.Size(149, 20);
            this.txtNoUpdateTitle.TabIndex = 65;
            // 
            // txtNoUpdateContentT
            // 
            this.txtNoUpdateContentT.Location = new System.Drawing.Point(170, 1359);
            this.txtNoUpdateContentT.Multiline = true;
            this.txtNoUpdateContentT.Name = "txtNoUpdateContentT";
            this.txtNoUpdateContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtNoUpdateContentT.Size = new System.Drawing.Size(149, 80);
            this.txtNoUpdateContentT.TabIndex = 66;
            // 
            // txtNoUpdateContent
            // 
            this.txtNoUpdateContent.Location = new System.Drawing.Point(16, 1359);
            this.txtNoUpdateContent.Multiline = true;
            this.txtNoUpdateContent.Name = "txtNoUpdateContent";
            this.txtNoUpdateContent.ReadOnly = true;
            this.txtNoUpdateContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtNoUpdateContent.Size = new System.Drawing.Size(149, 80);
            this.txtNoUpdateContent.TabIndex = 67;
            // 
            // lblLangNoUpdate
            // 
            this.lblLangNoUpdate.AutoSize = true;
            this.lblLangNoUpdate.Location = new System.Drawing.Point(14, 1315);
            this.lblLangNoUpdate.Name = "lblLangNoUpdate";
            this.lblLangNoUpdate.Size = new System.Drawing.Size(182, 13);
            this.lblLangNoUpdate.TabIndex = 222;
            this.lblLangNoUpdate.Text = "No update to the latest version:";
            // 
            // txtErrorSelfUpdateT
            // 
            this.txtErrorSelfUpdateT.Location = new System.Drawing.Point(170, 1661);
            this.txtErrorSelfUpdateT.Multiline = true;
            this.txtErrorSelfUpdateT.Name = "txtErrorSelfUpdateT";
            this.txtErrorSelfUpdateT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrorSelfUpdateT.Size = new System.Drawing.Size(149, 80);
            this.txtErrorSelfUpdateT.TabIndex = 78;
            // 
            // txtErrorSelfUpdate
            // 
            this.txtErrorSelfUpdate.Location = new System.Drawing.Point(16, 1661);
            this.txtErrorSelfUpdate.Multiline = true;
            this.txtErrorSelfUpdate.Name = "txtErrorSelfUpdate";
            this.txtErrorSelfUpdate.ReadOnly = true;
            this.txtErrorSelfUpdate.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrorSelfUpdate.Size = new System.Drawing.Size(149, 80);
            this.txtErrorSelfUpdate.TabIndex = 79;
            // 
            // txtErrorAdminT
            // 
            this.txtErrorAdminT.Location = new System.Drawing.Point(170, 1574);
            this.txtErrorAdminT.Multiline = true;
            this.txtErrorAdminT.Name = "txtErrorAdminT";
            this.txtErrorAdminT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrorAdminT.Size = new System.Drawing.Size(149, 80);
            this.txtErrorAdminT.TabIndex = 76;
            // 
            // txtErrorAdmin
            // 
            this.txtErrorAdmin.Location = new System.Drawing.Point(16, 1574);
            this.txtErrorAdmin.Multiline = true;
            this.txtErrorAdmin.Name = "txtErrorAdmin";
            this.txtErrorAdmin.ReadOnly = true;
            this.txtErrorAdmin.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrorAdmin.Size = new System.Drawing.Size(149, 80);
            this.txtErrorAdmin.TabIndex = 77;
            // 
            // txtErrorGeneralT
            // 
            this.txtErrorGeneralT.Location = new System.Drawing.Point(170, 1548);
            this.txtErrorGeneralT.Name = "txtErrorGeneralT";
            this.txtErrorGeneralT.Size = new System.Drawing.Size(149, 20);
            this.txtErrorGeneralT.TabIndex = 74;
            // 
            // txtErrorGeneral
            // 
            this.txtErrorGeneral.Location = new System.Drawing.Point(16, 1548);
            this.txtErrorGeneral.Name = "txtErrorGeneral";
            this.txtErrorGeneral.ReadOnly = true;
            this.txtErrorGeneral.Size = new System.Drawing.Size(149, 20);
            this.txtErrorGeneral.TabIndex = 75;
            // 
            // txtErrorDownloadT
            // 
            this.txtErrorDownloadT.Location = new System.Drawing.Point(170, 1522);
            this.txtErrorDownloadT.Name = "txtErrorDownloadT";
            this.txtErrorDownloadT.Size = new System.Drawing.Size(149, 20);
            this.txtErrorDownloadT.TabIndex = 72;
            // 
            // txtErrorDownload
            // 
            this.txtErrorDownload.Location = new System.Drawing.Point(16, 1522);
            this.txtErrorDownload.Name = "txtErrorDownload";
            this.txtErrorDownload.ReadOnly = true;
            this.txtErrorDownload.Size = new System.Drawing.Size(149, 20);
            this.txtErrorDownload.TabIndex = 73;
            // 
            // txtErrorServerT
            // 
            this.txtErrorServerT.Location = new System.Drawing.Point(170, 1496);
            this.txtErrorServerT.Name = "txtErrorServerT";
            this.txtErrorServerT.Size = new System.Drawing.Size(149, 20);
            this.txtErrorServerT.TabIndex = 70;
            // 
            // txtErrorServer
            // 
            this.txtErrorServer.Location = new System.Drawing.Point(16, 1496);
            this.txtErrorServer.Name = "txtErrorServer";
            this.txtErrorServer.ReadOnly = true;
            this.txtErrorServer.Size = new System.Drawing.Size(149, 20);
            this.txtErrorServer.TabIndex = 71;
            // 
            // txtCancelTitleT
            // 
            this.txtCancelTitleT.Location = new System.Drawing.Point(170, 2074);
            this.txtCancelTitleT.Name = "txtCancelTitleT";
            this.txtCancelTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtCancelTitleT.TabIndex = 92;
            // 
            // txtCancelTitle
            // 
            this.txtCancelTitle.Location = new System.Drawing.Point(16, 2074);
            this.txtCancelTitle.Name = "txtCancelTitle";
            this.txtCancelTitle.ReadOnly = true;
            this.txtCancelTitle.Size = new System.Drawing.Size(149, 20);
            this.txtCancelTitle.TabIndex = 93;
            // 
            // txtLangNextT
            // 
            this.txtLangNextT.Location = new System.Drawing.Point(170, 28);
            this.txtLangNextT.Name = "txtLangNextT";
            this.txtLangNextT.Size = new System.Drawing.Size(149, 20);
            this.txtLangNextT.TabIndex = 0;
            // 
            // txtLangNext
            // 
            this.txtLangNext.Location = new System.Drawing.Point(16, 28);
            this.txtLangNext.Name = "txtLangNext";
            this.txtLangNext.ReadOnly = true;
            this.txtLangNext.Size = new System.Drawing.Size(149, 20);
            this.txtLangNext.TabIndex = 1;
            // 
            // txtSelfUpdateT
            // 
            this.txtSelfUpdateT.Location = new System.Drawing.Point(170, 931);
            this.txtSelfUpdateT.Name = "txtSelfUpdateT";
            this.txtSelfUpdateT.Size = new System.Drawing.Size(149, 20);
            this.txtSelfUpdateT.TabIndex = 48;
            // 
            // txtSelfUpdate
            // 
            this.txtSelfUpdate.Location = new System.Drawing.Point(16, 931);
            this.txtSelfUpdate.Name = "txtSelfUpdate";
            this.txtSelfUpdate.ReadOnly = true;
            this.txtSelfUpdate.Size = new System.Drawing.Size(149, 20);
            this.txtSelfUpdate.TabIndex = 49;
            // 
            // txtDownSelfUpdateT
            // 
            this.txtDownSelfUpdateT.Location = new System.Drawing.Point(170, 957);
            this.txtDownSelfUpdateT.Name = "txtDownSelfUpdateT";
            this.txtDownSelfUpdateT.Size = new System.Drawing.Size(149, 20);
            this.txtDownSelfUpdateT.TabIndex = 50;
            // 
            // txtDownSelfUpdate
            // 
            this.txtDownSelfUpdate.Location = new System.Drawing.Point(16, 957);
            this.txtDownSelfUpdate.Name = "txtDownSelfUpdate";
            this.txtDownSelfUpdate.ReadOnly = true;
            this.txtDownSelfUpdate.Size = new System.Drawing.Size(149, 20);
            this.txtDownSelfUpdate.TabIndex = 51;
            // 
            // txtUninstallRegistryT
            // 
            this.txtUninstallRegistryT.Location = new System.Drawing.Point(170, 2024);
            this.txtUninstallRegistryT.Name = "txtUninstallRegistryT";
            this.txtUninstallRegistryT.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallRegistryT.TabIndex = 90;
            // 
            // txtUninstallRegistry
            // 
            this.txtUninstallRegistry.Location = new System.Drawing.Point(16, 2024);
            this.txtUninstallRegistry.Name = "txtUninstallRegistry";
            this.txtUninstallRegistry.ReadOnly = true;
            this.txtUninstallRegistry.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallRegistry.TabIndex = 91;
            // 
            // txtUninstallFilesT
            // 
            this.txtUninstallFilesT.Location = new System.Drawing.Point(170, 1998);
            this.txtUninstallFilesT.Name = "txtUninstallFilesT";
            this.txtUninstallFilesT.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallFilesT.TabIndex = 88;
            // 
            // txtUninstallFiles
            // 
            this.txtUninstallFiles.Location = new System.Drawing.Point(16, 1998);
            this.txtUninstallFiles.Name = "txtUninstallFiles";
            this.txtUninstallFiles.ReadOnly = true;
            this.txtUninstallFiles.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallFiles.TabIndex = 89;
            // 
            // txtUninstallSubtitleT
            // 
            this.txtUninstallSubtitleT.Location = new System.Drawing.Point(170, 1885);
            this.txtUninstallSubtitleT.Name = "txtUninstallSubtitleT";
            this.txtUninstallSubtitleT.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallSubtitleT.TabIndex = 84;
            // 
            // txtUninstallSubtitle
            // 
            this.txtUninstallSubtitle.Location = new System.Drawing.Point(16, 1885);
            this.txtUninstallSubtitle.Name = "txtUninstallSubtitle";
            this.txtUninstallSubtitle.ReadOnly = true;
            this.txtUninstallSubtitle.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallSubtitle.TabIndex = 85;
            // 
            // txtUninstallTitleT
            // 
            this.txtUninstallTitleT.Location = new System.Drawing.Point(170, 1859);
            this.txtUninstallTitleT.Name = "txtUninstallTitleT";
            this.txtUninstallTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallTitleT.TabIndex = 82;
            // 
            // txtUninstallTitle
            // 
            this.txtUninstallTitle.Location = new System.Drawing.Point(16, 1859);
            this.txtUninstallTitle.Name = "txtUninstallTitle";
            this.txtUninstallTitle.ReadOnly = true;
            this.txtUninstallTitle.Size = new System.Drawing.Size(149, 20);
            this.txtUninstallTitle.TabIndex = 83;
            // 
            // txtUninstallContentT
            // 
            this.txtUninstallContentT.Location = new System.Drawing.Point(170, 1911);
            this.txtUninstallContentT.Multiline = true;
            this.txtUninstallContentT.Name = "txtUninstallContentT";
            this.txtUninstallContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtUninstallContentT.Size = new System.Drawing.Size(149, 80);
            this.txtUninstallContentT.TabIndex = 86;
            // 
            // txtUninstallContent
            // 
            this.txtUninstallContent.Location = new System.Drawing.Point(16, 1911);
            this.txtUninstallContent.Multiline = true;
            this.txtUninstallContent.Name = "txtUninstallContent";
            this.txtUninstallContent.ReadOnly = true;
            this.txtUninstallContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtUninstallContent.Size = new System.Drawing.Size(149, 80);
            this.txtUninstallContent.TabIndex = 87;
            // 
            // lblLangUninstall
            // 
            this.lblLangUninstall.AutoSize = true;
            this.lblLangUninstall.Location = new System.Drawing.Point(14, 1841);
            this.lblLangUninstall.Name = "lblLangUninstall";
            this.lblLangUninstall.Size = new System.Drawing.Size(75, 13);
            this.lblLangUninstall.TabIndex = 224;
            this.lblLangUninstall.Text = "Uninstalling:";
            // 
            // txtErrorTitleT
            // 
            this.txtErrorTitleT.Location = new System.Drawing.Point(170, 1470);
            this.txtErrorTitleT.Name = "txtErrorTitleT";
            this.txtErrorTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtErrorTitleT.TabIndex = 68;
            // 
            // txtErrorTitle
            // 
            this.txtErrorTitle.Location = new System.Drawing.Point(16, 1470);
            this.txtErrorTitle.Name = "txtErrorTitle";
            this.txtErrorTitle.ReadOnly = true;
            this.txtErrorTitle.Size = new System.Drawing.Size(149, 20);
            this.txtErrorTitle.TabIndex = 69;
            // 
            // lblLangError
            // 
            this.lblLangError.AutoSize = true;
            this.lblLangError.Location = new System.Drawing.Point(14, 1452);
            this.lblLangError.Name = "lblLangError";
            this.lblLangError.Size = new System.Drawing.Size(42, 13);
            this.lblLangError.TabIndex = 223;
            this.lblLangError.Text = "Errors:";
            // 
            // txtAlreadyTitleT
            // 
            this.txtAlreadyTitleT.Location = new System.Drawing.Point(170, 1196);
            this.txtAlreadyTitleT.Name = "txtAlreadyTitleT";
            this.txtAlreadyTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtAlreadyTitleT.TabIndex = 60;
            // 
            // txtAlreadyTitle
            // 
            this.txtAlreadyTitle.Location = new System.Drawing.Point(16, 1196);
            this.txtAlreadyTitle.Name = "txtAlreadyTitle";
            this.txtAlreadyTitle.ReadOnly = true;
            this.txtAlreadyTitle.Size = new System.Drawing.Size(149, 20);
            this.txtAlreadyTitle.TabIndex = 61;
            // 
            // txtAlreadyContentT
            // 
            this.txtAlreadyContentT.Location = new System.Drawing.Point(170, 1222);
            this.txtAlreadyContentT.Multiline = true;
            this.txtAlreadyContentT.Name = "txtAlreadyContentT";
            this.txtAlreadyContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtAlreadyContentT.Size = new System.Drawing.Size(149, 80);
            this.txtAlreadyContentT.TabIndex = 62;
            // 
            // txtAlreadyContent
            // 
            this.txtAlreadyContent.Location = new System.Drawing.Point(16, 1222);
            this.txtAlreadyContent.Multiline = true;
            this.txtAlreadyContent.Name = "txtAlreadyContent";
            this.txtAlreadyContent.ReadOnly = true;
            this.txtAlreadyContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtAlreadyContent.Size = new System.Drawing.Size(149, 80);
            this.txtAlreadyContent.TabIndex = 63;
            // 
            // lblLangAlready
            // 
            this.lblLangAlready.AutoSize = true;
            this.lblLangAlready.Location = new System.Drawing.Point(14, 1178);
            this.lblLangAlready.Name = "lblLangAlready";
            this.lblLangAlready.Size = new System.Drawing.Size(109, 13);
            this.lblLangAlready.TabIndex = 221;
            this.lblLangAlready.Text = "Already up to date:";
            // 
            // txtFinishBottomT
            // 
            this.txtFinishBottomT.Location = new System.Drawing.Point(170, 208);
            this.txtFinishBottomT.Name = "txtFinishBottomT";
            this.txtFinishBottomT.Size = new System.Drawing.Size(149, 20);
            this.txtFinishBottomT.TabIndex = 12;
            // 
            // txtFinishBottom
            // 
            this.txtFinishBottom.Location = new System.Drawing.Point(16, 208);
            this.txtFinishBottom.Name = "txtFinishBottom";
            this.txtFinishBottom.ReadOnly = true;
            this.txtFinishBottom.Size = new System.Drawing.Size(149, 20);
            this.txtFinishBottom.TabIndex = 13;
            // 
            // txtSuccessTitleT
            // 
            this.txtSuccessTitleT.Location = new System.Drawing.Point(170, 1059);
            this.txtSuccessTitleT.Name = "txtSuccessTitleT";
            this.txtSuccessTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtSuccessTitleT.TabIndex = 56;
            // 
            // txtSuccessTitle
            // 
            this.txtSuccessTitle.Location = new System.Drawing.Point(16, 1059);
            this.txtSuccessTitle.Name = "txtSuccessTitle";
            this.txtSuccessTitle.ReadOnly = true;
            this.txtSuccessTitle.Size = new System.Drawing.Size(149, 20);
            this.txtSuccessTitle.TabIndex = 57;
            // 
            // txtSuccessContentT
            // 
            this.txtSuccessContentT.Location = new System.Drawing.Point(170, 1085);
            this.txtSuccessContentT.Multiline = true;
            this.txtSuccessContentT.Name = "txtSuccessContentT";
            this.txtSuccessContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSuccessContentT.Size = new System.Drawing.Size(149, 80);
            this.txtSuccessContentT.TabIndex = 58;
            // 
            // txtSuccessContent
            // 
            this.txtSuccessContent.Location = new System.Drawing.Point(16, 1085);
            this.txtSuccessContent.Multiline = true;
            this.txtSuccessContent.Name = "txtSuccessContent";
            this.txtSuccessContent.ReadOnly = true;
            this.txtSuccessContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSuccessContent.Size = new System.Drawing.Size(149, 80);
            this.txtSuccessContent.TabIndex = 59;
            // 
            // lblLangSuccess
            // 
            this.lblLangSuccess.AutoSize = true;
            this.lblLangSuccess.Location = new System.Drawing.Point(14, 1041);
            this.lblLangSuccess.Name = "lblLangSuccess";
            this.lblLangSuccess.Size = new System.Drawing.Size(103, 13);
            this.lblLangSuccess.TabIndex = 220;
            this.lblLangSuccess.Text = "Update successful:";
            // 
            // txtRemovingTempFilesT
            // 
            this.txtRemovingTempFilesT.Location = new System.Drawing.Point(170, 905);
            this.txtRemovingTempFilesT.Name = "txtRemovingTempFilesT";
            this.txtRemovingTempFilesT.Size = new System.Drawing.Size(149, 20);
            this.txtRemovingTempFilesT.TabIndex = 46;
            // 
            // txtRemovingTempFiles
            // 
            this.txtRemovingTempFiles.Location = new System.Drawing.Point(16, 905);
            this.txtRemovingTempFiles.Name = "txtRemovingTempFiles";
            this.txtRemovingTempFiles.ReadOnly = true;
            this.txtRemovingTempFiles.Size = new System.Drawing.Size(149, 20);
            this.txtRemovingTempFiles.TabIndex = 47;
            // 
            // txtOptimizingT
            // 
            this.txtOptimizingT.Location = new System.Drawing.Point(170, 879);
            this.txtOptimizingT.Name = "txtOptimizingT";
            this.txtOptimizingT.Size = new System.Drawing.Size(149, 20);
            this.txtOptimizingT.TabIndex = 44;
            // 
            // txtOptimizing
            // 
            this.txtOptimizing.Location = new System.Drawing.Point(16, 879);
            this.txtOptimizing.Name = "txtOptimizing";
            this.txtOptimizing.ReadOnly = true;
            this.txtOptimizing.Size = new System.Drawing.Size(149, 20);
            this.txtOptimizing.TabIndex = 45;
            // 
            // txtUpdatingRegistryT
            // 
            this.txtUpdatingRegistryT.Location = new System.Drawing.Point(170, 853);
            this.txtUpdatingRegistryT.Name = "txtUpdatingRegistryT";
            this.txtUpdatingRegistryT.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingRegistryT.TabIndex = 42;
            // 
            // txtUpdatingRegistry
            // 
            this.txtUpdatingRegistry.Location = new System.Drawing.Point(16, 853);
            this.txtUpdatingRegistry.Name = "txtUpdatingRegistry";
            this.txtUpdatingRegistry.ReadOnly = true;
            this.txtUpdatingRegistry.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingRegistry.TabIndex = 43;
            // 
            // txtUpdatingFilesT
            // 
            this.txtUpdatingFilesT.Location = new System.Drawing.Point(170, 827);
            this.txtUpdatingFilesT.Name = "txtUpdatingFilesT";
            this.txtUpdatingFilesT.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingFilesT.TabIndex = 40;
            // 
            // txtUpdatingFiles
            // 
            this.txtUpdatingFiles.Location = new System.Drawing.Point(16, 827);
            this.txtUpdatingFiles.Name = "txtUpdatingFiles";
            this.txtUpdatingFiles.ReadOnly = true;
            this.txtUpdatingFiles.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingFiles.TabIndex = 41;
            // 
            // txtExecutingT
            // 
            this.txtExecutingT.Location = new System.Drawing.Point(170, 801);
            this.txtExecutingT.Name = "txtExecutingT";
            this.txtExecutingT.Size = new System.Drawing.Size(149, 20);
            this.txtExecutingT.TabIndex = 38;
            // 
            // txtExecuting
            // 
            this.txtExecuting.Location = new System.Drawing.Point(16, 801);
            this.txtExecuting.Name = "txtExecuting";
            this.txtExecuting.ReadOnly = true;
            this.txtExecuting.Size = new System.Drawing.Size(149, 20);
            this.txtExecuting.TabIndex = 39;
            // 
            // txtClosingProcessesT
            // 
            this.txtClosingProcessesT.Location = new System.Drawing.Point(170, 775);
            this.txtClosingProcessesT.Name = "txtClosingProcessesT";
            this.txtClosingProcessesT.Size = new System.Drawing.Size(149, 20);
            this.txtClosingProcessesT.TabIndex = 36;
            // 
            // txtClosingProcesses
            // 
            this.txtClosingProcesses.Location = new System.Drawing.Point(16, 775);
            this.txtClosingProcesses.Name = "txtClosingProcesses";
            this.txtClosingProcesses.ReadOnly = true;
            this.txtClosingProcesses.Size = new System.Drawing.Size(149, 20);
            this.txtClosingProcesses.TabIndex = 37;
            // 
            // txtExtractingT
            // 
            this.txtExtractingT.Location = new System.Drawing.Point(170, 749);
            this.txtExtractingT.Name = "txtExtractingT";
            this.txtExtractingT.Size = new System.Drawing.Size(149, 20);
            this.txtExtractingT.TabIndex = 34;
            // 
            // txtExtracting
            // 
            this.txtExtracting.Location = new System.Drawing.Point(16, 749);
            this.txtExtracting.Name = "txtExtracting";
            this.txtExtracting.ReadOnly = true;
            this.txtExtracting.Size = new System.Drawing.Size(149, 20);
            this.txtExtracting.TabIndex = 35;
            // 
            // txtDownloadingT
            // 
            this.txtDownloadingT.Location = new System.Drawing.Point(170, 723);
            this.txtDownloadingT.Name = "txtDownloadingT";
            this.txtDownloadingT.Size = new System.Drawing.Size(149, 20);
            this.txtDownloadingT.TabIndex = 32;
            // 
            // txtDownloading
            // 
            this.txtDownloading.Location = new System.Drawing.Point(16, 723);
            this.txtDownloading.Name = "txtDownloading";
            this.txtDownloading.ReadOnly = true;
            this.txtDownloading.Size = new System.Drawing.Size(149, 20);
            this.txtDownloading.TabIndex = 33;
            // 
            // txtUpdatingSubtitleT
            // 
            this.txtUpdatingSubtitleT.Location = new System.Drawing.Point(170, 610);
            this.txtUpdatingSubtitleT.Name = "txtUpdatingSubtitleT";
            this.txtUpdatingSubtitleT.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingSubtitleT.TabIndex = 28;
            // 
            // txtUpdatingSubtitle
            // 
            this.txtUpdatingSubtitle.Location = new System.Drawing.Point(16, 610);
            this.txtUpdatingSubtitle.Name = "txtUpdatingSubtitle";
            this.txtUpdatingSubtitle.ReadOnly = true;
            this.txtUpdatingSubtitle.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingSubtitle.TabIndex = 29;
            // 
            // txtUpdatingTitleT
            // 
            this.txtUpdatingTitleT.Location = new System.Drawing.Point(170, 584);
            this.txtUpdatingTitleT.Name = "txtUpdatingTitleT";
            this.txtUpdatingTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingTitleT.TabIndex = 26;
            // 
            // txtUpdatingTitle
            // 
            this.txtUpdatingTitle.Location = new System.Drawing.Point(16, 584);
            this.txtUpdatingTitle.Name = "txtUpdatingTitle";
            this.txtUpdatingTitle.ReadOnly = true;
            this.txtUpdatingTitle.Size = new System.Drawing.Size(149, 20);
            this.txtUpdatingTitle.TabIndex = 27;
            // 
            // txtUpdatingContentT
            // 
            this.txtUpdatingContentT.Location = new System.Drawing.Point(170, 636);
            this.txtUpdatingContentT.Multiline = true;
            this.txtUpdatingContentT.Name = "txtUpdatingContentT";
            this.txtUpdatingContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtUpdatingContentT.Size = new System.Drawing.Size(149, 80);
            this.txtUpdatingContentT.TabIndex = 30;
            // 
            // txtUpdatingContent
            // 
            this.txtUpdatingContent.Location = new System.Drawing.Point(16, 636);
            this.txtUpdatingContent.Multiline = true;
            this.txtUpdatingContent.Name = "txtUpdatingContent";
            this.txtUpdatingContent.ReadOnly = true;
            this.txtUpdatingContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtUpdatingContent.Size = new System.Drawing.Size(149, 80);
            this.txtUpdatingContent.TabIndex = 31;
            // 
            // lblLangDown
            // 
            this.lblLangDown.AutoSize = true;
            this.lblLangDown.Location = new System.Drawing.Point(14, 566);
            this.lblLangDown.Name = "lblLangDown";
            this.lblLangDown.Size = new System.Drawing.Size(154, 13);
            this.lblLangDown.TabIndex = 219;
            this.lblLangDown.Text = "Downloading and installing:";
            // 
            // txtUpdateInfoBottT
            // 
            this.txtUpdateInfoBottT.Location = new System.Drawing.Point(170, 182);
            this.txtUpdateInfoBottT.Name = "txtUpdateInfoBottT";
            this.txtUpdateInfoBottT.Size = new System.Drawing.Size(149, 20);
            this.txtUpdateInfoBottT.TabIndex = 10;
            // 
            // txtUpdateInfoBott
            // 
            this.txtUpdateInfoBott.Location = new System.Drawing.Point(16, 182);
            this.txtUpdateInfoBott.Name = "txtUpdateInfoBott";
            this.txtUpdateInfoBott.ReadOnly = true;
            this.txtUpdateInfoBott.Size = new System.Drawing.Size(149, 20);
            this.txtUpdateInfoBott.TabIndex = 11;
            // 
            // txtUpdateInfoSubtitleT
            // 
            this.txtUpdateInfoSubtitleT.Location = new System.Drawing.Point(170, 447);
            this.txtUpdateInfoSubtitleT.Name = "txtUpdateInfoSubtitleT";
            this.txtUpdateInfoSubtitleT.Size = new System.Drawing.Size(149, 20);
            this.txtUpdateInfoSubtitleT.TabIndex = 22;
            // 
            // txtUpdateInfoSubtitle
            // 
            this.txtUpdateInfoSubtitle.Location = new System.Drawing.Point(16, 447);
            this.txtUpdateInfoSubtitle.Name = "txtUpdateInfoSubtitle";
            this.txtUpdateInfoSubtitle.ReadOnly = true;
            this.txtUpdateInfoSubtitle.Size = new System.Drawing.Size(149, 20);
            this.txtUpdateInfoSubtitle.TabIndex = 23;
            // 
            // txtUpdateInfoTitleT
            // 
            this.txtUpdateInfoTitleT.Location = new System.Drawing.Point(170, 421);
            this.txtUpdateInfoTitleT.Name = "txtUpdateInfoTitleT";
            this.txtUpdateInfoTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtUpdateInfoTitleT.TabIndex = 20;
            // 
            // txtUpdateInfoTitle
            // 
            this.txtUpdateInfoTitle.Location = new System.Drawing.Point(16, 421);
            this.txtUpdateInfoTitle.Name = "txtUpdateInfoTitle";
            this.txtUpdateInfoTitle.ReadOnly = true;
            this.txtUpdateInfoTitle.Size = new System.Drawing.Size(149, 20);
            this.txtUpdateInfoTitle.TabIndex = 21;
            // 
            // txtUpdateInfoContentT
            // 
            this.txtUpdateInfoContentT.Location = new System.Drawing.Point(170, 473);
            this.txtUpdateInfoContentT.Multiline = true;
            this.txtUpdateInfoContentT.Name = "txtUpdateInfoContentT";
            this.txtUpdateInfoContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtUpdateInfoContentT.Size = new System.Drawing.Size(149, 80);
            this.txtUpdateInfoContentT.TabIndex = 24;
            // 
            // txtUpdateInfoContent
            // 
            this.txtUpdateInfoContent.Location = new System.Drawing.Point(16, 473);
            this.txtUpdateInfoContent.Multiline = true;
            this.txtUpdateInfoContent.Name = "txtUpdateInfoContent";
            this.txtUpdateInfoContent.ReadOnly = true;
            this.txtUpdateInfoContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtUpdateInfoContent.Size = new System.Drawing.Size(149, 80);
            this.txtUpdateInfoContent.TabIndex = 25;
            // 
            // lblLangUpdateInf
            // 
            this.lblLangUpdateInf.AutoSize = true;
            this.lblLangUpdateInf.Location = new System.Drawing.Point(14, 403);
            this.lblLangUpdateInf.Name = "lblLangUpdateInf";
            this.lblLangUpdateInf.Size = new System.Drawing.Size(109, 13);
            this.lblLangUpdateInf.TabIndex = 218;
            this.lblLangUpdateInf.Text = "Update information:";
            // 
            // txtCheckingSubtitleT
            // 
            this.txtCheckingSubtitleT.Location = new System.Drawing.Point(170, 284);
            this.txtCheckingSubtitleT.Name = "txtCheckingSubtitleT";
            this.txtCheckingSubtitleT.Size = new System.Drawing.Size(149, 20);
            this.txtCheckingSubtitleT.TabIndex = 16;
            // 
            // txtCheckingSubtitle
            // 
            this.txtCheckingSubtitle.Location = new System.Drawing.Point(16, 284);
            this.txtCheckingSubtitle.Name = "txtCheckingSubtitle";
            this.txtCheckingSubtitle.ReadOnly = true;
            this.txtCheckingSubtitle.Size = new System.Drawing.Size(149, 20);
            this.txtCheckingSubtitle.TabIndex = 17;
            // 
            // txtCheckingTitleT
            // 
            this.txtCheckingTitleT.Location = new System.Drawing.Point(170, 258);
            this.txtCheckingTitleT.Name = "txtCheckingTitleT";
            this.txtCheckingTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtCheckingTitleT.TabIndex = 14;
            // 
            // txtCheckingTitle
            // 
            this.txtCheckingTitle.Location = new System.Drawing.Point(16, 258);
            this.txtCheckingTitle.Name = "txtCheckingTitle";
            this.txtCheckingTitle.ReadOnly = true;
            this.txtCheckingTitle.Size = new System.Drawing.Size(149, 20);
            this.txtCheckingTitle.TabIndex = 15;
            // 
            // txtCheckingContentT
            // 
            this.txtCheckingContentT.Location = new System.Drawing.Point(170, 310);
            this.txtCheckingContentT.Multiline = true;
            this.txtCheckingContentT.Name = "txtCheckingContentT";
            this.txtCheckingContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCheckingContentT.Size = new System.Drawing.Size(149, 80);
            this.txtCheckingContentT.TabIndex = 18;
            // 
            // txtCheckingContent
            // 
            this.txtCheckingContent.Location = new System.Drawing.Point(16, 310);
            this.txtCheckingContent.Multiline = true;
            this.txtCheckingContent.Name = "txtCheckingContent";
            this.txtCheckingContent.ReadOnly = true;
            this.txtCheckingContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCheckingContent.Size = new System.Drawing.Size(149, 80);
            this.txtCheckingContent.TabIndex = 19;
            // 
            // lblLangChecking
            // 
            this.lblLangChecking.AutoSize = true;
            this.lblLangChecking.Location = new System.Drawing.Point(14, 240);
            this.lblLangChecking.Name = "lblLangChecking";
            this.lblLangChecking.Size = new System.Drawing.Size(120, 13);
            this.lblLangChecking.TabIndex = 217;
            this.lblLangChecking.Text = "Checking for updates:";
            // 
            // txtProcCancelT
            // 
            this.txtProcCancelT.Location = new System.Drawing.Point(170, 2376);
            this.txtProcCancelT.Name = "txtProcCancelT";
            this.txtProcCancelT.Size = new System.Drawing.Size(149, 20);
            this.txtProcCancelT.TabIndex = 104;
            // 
            // txtProcCancel
            // 
            this.txtProcCancel.Location = new System.Drawing.Point(16, 2376);
            this.txtProcCancel.Name = "txtProcCancel";
            this.txtProcCancel.ReadOnly = true;
            this.txtProcCancel.Size = new System.Drawing.Size(149, 20);
            this.txtProcCancel.TabIndex = 105;
            // 
            // txtProcCloseAllT
            // 
            this.txtProcCloseAllT.Location = new System.Drawing.Point(170, 2350);
            this.txtProcCloseAllT.Name = "txtProcCloseAllT";
            this.txtProcCloseAllT.Size = new System.Drawing.Size(149, 20);
            this.txtProcCloseAllT.TabIndex = 102;
            // 
            // txtProcCloseAll
            // 
            this.txtProcCloseAll.Location = new System.Drawing.Point(16, 2350);
            this.txtProcCloseAll.Name = "txtProcCloseAll";
            this.txtProcCloseAll.ReadOnly = true;
            this.txtProcCloseAll.Size = new System.Drawing.Size(149, 20);
            this.txtProcCloseAll.TabIndex = 103;
            // 
            // txtProcCloseT
            // 
            this.txtProcCloseT.Location = new System.Drawing.Point(170, 2324);
            this.txtProcCloseT.Name = "txtProcCloseT";
            this.txtProcCloseT.Size = new System.Drawing.Size(149, 20);
            this.txtProcCloseT.TabIndex = 100;
            // 
            // txtProcClose
            // 
            this.txtProcClose.Location = new System.Drawing.Point(16, 2324);
            this.txtProcClose.Name = "txtProcClose";
            this.txtProcClose.ReadOnly = true;
            this.txtProcClose.Size = new System.Drawing.Size(149, 20);
            this.txtProcClose.TabIndex = 101;
            // 
            // txtProcessTitleT
            // 
            this.txtProcessTitleT.Location = new System.Drawing.Point(170, 2211);
            this.txtProcessTitleT.Name = "txtProcessTitleT";
            this.txtProcessTitleT.Size = new System.Drawing.Size(149, 20);
            this.txtProcessTitleT.TabIndex = 96;
            // 
            // txtProcessTitle
            // 
            this.txtProcessTitle.Location = new System.Drawing.Point(16, 2211);
            this.txtProcessTitle.Name = "txtProcessTitle";
            this.txtProcessTitle.ReadOnly = true;
            this.txtProcessTitle.Size = new System.Drawing.Size(149, 20);
            this.txtProcessTitle.TabIndex = 97;
            // 
            // txtProcessContentT
            // 
            this.txtProcessContentT.Location = new System.Drawing.Point(170, 2237);
            this.txtProcessContentT.Multiline = true;
            this.txtProcessContentT.Name = "txtProcessContentT";
            this.txtProcessContentT.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtProcessContentT.Size = new System.Drawing.Size(149, 80);
            this.txtProcessContentT.TabIndex = 98;
            // 
            // txtProcessContent
            // 
            this.txtProcessContent.Location = new System.Drawing.Point(16, 2237);
            this.txtProcessContent.Multiline = true;
            this.txtProcessContent.Name = "txtProcessContent";
            this.txtProcessContent.ReadOnly = true;
            this.txtProcessContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtProcessContent.Size = new System.Drawing.Size(149, 80);
            this.txtProcessContent.TabIndex = 99;
            // 
            // lblLangProcesses
            // 
            this.lblLangProcesses.AutoSize = true;
            this.lblLangProcesses.Location = new System.Drawing.Point(14, 2193);
            this.lblLangProcesses.Name = "lblLangProcesses";
            this.lblLangProcesses.Size = new System.Drawing.Size(131, 13);
            this.lblLangProcesses.TabIndex = 226;
            this.lblLangProcesses.Text = "Close processes dialog:";
            // 
            // lblLangCancel
            // 
            this.lblLangCancel.AutoSize = true;
            this.lblLangCancel.Location = new System.Drawing.Point(14, 2056);
            this.lblLangCancel.Name = "lblLangCancel";
            this.lblLangCancel.Size = new System.Drawing.Size(81, 13);
            this.lblLangCancel.TabIndex = 225;
            this.lblLangCancel.Text = "Cancel dialog:";
            // 
            // txtLangCancelT
            // 
            this.txtLangCancelT.Location = new System.Drawing.Point(170, 106);
            this.txtLangCancelT.Name = "txtLangCancelT";
            this.txtLangCancelT.Size = new System.Drawing.Size(149, 20);
            this.txtLangCancelT.TabIndex = 6;
            // 
            // txtLangCancel
            // 
            this.txtLangCancel.Location = new System.Drawing.Point(16, 106);
            this.txtLangCancel.Name = "txtLangCancel";
            this.txtLangCancel.ReadOnly = true;
            this.txtLangCancel.Size = new System.Drawing.Size(149, 20);
            this.txtLangCancel.TabIndex = 7;
            // 
            // txtLangFinishT
            // 
            this.txtLangFinishT.Location = new System.Drawing.Point(170, 80);
            this.txtLangFinishT.Name = "txtLangFinishT";
            this.txtLangFinishT.Size = new System.Drawing.Size(149, 20);
            this.txtLangFinishT.TabIndex = 4;
            // 
            // txtLangFinish
            // 
            this.txtLangFinish.Location = new System.Drawing.Point(16, 80);
            this.txtLangFinish.Name = "txtLangFinish";
            this.txtLangFinish.ReadOnly = true;
            this.txtLangFinish.Size = new System.Drawing.Size(149, 20);
            this.txtLangFinish.TabIndex = 5;
            // 
            // txtLangUpdateBtnT
            // 
            this.txtLangUpdateBtnT.Location = new System.Drawing.Point(170, 54);
            this.txtLangUpdateBtnT.Name = "txtLangUpdateBtnT";
            this.txtLangUpdateBtnT.Size = new System.Drawing.Size(149, 20);
            this.txtLangUpdateBtnT.TabIndex = 2;
            // 
            // txtLangUpdateBtn
            // 
            this.txtLangUpdateBtn.Location = new System.Drawing.Point(16, 54);
            this.txtLangUpdateBtn.Name = "txtLangUpdateBtn";
            this.txtLangUpdateBtn.ReadOnly = true;
            this.txtLangUpdateBtn.Size = new System.Drawing.Size(149, 20);
            this.txtLangUpdateBtn.TabIndex = 3;
            // 
            // lblLangButtons
            // 
            this.lblLangButtons.AutoSize = true;
            this.lblLangButtons.Location = new System.Drawing.Point(14, 10);
            this.lblLangButtons.Name = "lblLangButtons";
            this.lblLangButtons.Size = new System.Drawing.Size(47, 13);
            this.lblLangButtons.TabIndex = 215;
            this.lblLangButtons.Text = "Buttons:";
            // 
            // txtCancelContentT
            // 
            this.txtCancelContentT.Location = new System.Drawing.Point(170, 2100);
        }
    }
}
