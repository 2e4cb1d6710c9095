/*
 * Sets up the main form's start page, theme picker, status panel and context menus, then resumes
 * layout for its containers.
 */
using System.ComponentModel;
using System.Windows.Forms;
using wyDay.Controls;

namespace obteNix
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Layout resumes only at the end, after every property is set.
        /// </summary>
        private void InitializeComponentPart4()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnRemoveTheme.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveTheme.Image = global::obteNix.Properties.Resources.list_remove;
            this.btnRemoveTheme.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemoveTheme.Location = new System.Drawing.Point(510, 216);
            this.btnRemoveTheme.Name = "btnRemoveTheme";
            this.btnRemoveTheme.Size = new System.Drawing.Size(64, 23);
            this.btnRemoveTheme.TabIndex = 4;
            this.btnRemoveTheme.Text = "Delete";
            this.btnRemoveTheme.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveTheme.UseVisualStyleBackColor = true;
            this.btnRemoveTheme.Click += new System.EventHandler(this.btnRemoveTheme_Click);
            // 
            // overlayHeader
            // 
            this.overlayHeader.BackImage = global::obteNix.Properties.Resources.hpage;
            this.overlayHeader.HeaderTextColor = "Black";
            this.overlayHeader.HideHeaderDivider = false;
            this.overlayHeader.Location = new System.Drawing.Point(18, 0);
            this.overlayHeader.Name = "overlayHeader";
            this.overlayHeader.OverlayImageAlign = wyUpdate.Common.ImageAlign.Left;
            this.overlayHeader.OverlayImageFilename = null;
            this.overlayHeader.OverlayText = global::obteNix.Properties.Resources.htext;
            this.overlayHeader.OverlayTextOffset = -1;
            this.overlayHeader.Size = new System.Drawing.Size(274, 215);
            this.overlayHeader.TabIndex = 9;
            this.overlayHeader.TabStop = false;
            // 
            // btnEditTheme
            // 
            this.btnEditTheme.AutoSize = true;
            this.btnEditTheme.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnEditTheme.Image = global::obteNix.Properties.Resources.rename;
            this.btnEditTheme.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEditTheme.Location = new System.Drawing.Point(336, 216);
            this.btnEditTheme.Name = "btnEditTheme";
            this.btnEditTheme.Size = new System.Drawing.Size(83, 23);
            this.btnEditTheme.TabIndex = 2;
            this.btnEditTheme.Text = "Edit theme";
            this.btnEditTheme.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEditTheme.UseVisualStyleBackColor = true;
            this.btnEditTheme.Click += new System.EventHandler(this.btnEditTheme_Click);
            // 
            // cmbThemes
            // 
            this.cmbThemes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbThemes.FormattingEnabled = true;
            this.cmbThemes.Location = new System.Drawing.Point(100, 218);
            this.cmbThemes.Name = "cmbThemes";
            this.cmbThemes.Size = new System.Drawing.Size(196, 21);
            this.cmbThemes.TabIndex = 1;
            this.cmbThemes.SelectedIndexChanged += new System.EventHandler(this.cmbThemes_SelectedIndexChanged);
            // 
            // overlayWelcome
            //
            this.overlayWelcome.BackImage = global::obteNix.Properties.Resources.wpage;
            this.overlayWelcome.HeaderTextColor = "Black";
            this.overlayWelcome.HideHeaderDivider = false;
            this.overlayWelcome.Location = new System.Drawing.Point(299, 0);
            this.overlayWelcome.Name = "overlayWelcome";
            this.overlayWelcome.OverlayImageAlign = wyUpdate.Common.ImageAlign.Left;
            this.overlayWelcome.OverlayImageFilename = null;
            this.overlayWelcome.OverlayText = null;
            this.overlayWelcome.OverlayTextOffset = -1;
            this.overlayWelcome.Size = new System.Drawing.Size(274, 215);
            this.overlayWelcome.TabIndex = 8;
            this.overlayWelcome.TabStop = false;
            // 
            // lblThemeChoose
            // 
            this.lblThemeChoose.AutoSize = true;
            this.lblThemeChoose.Location = new System.Drawing.Point(15, 221);
            this.lblThemeChoose.Name = "lblThemeChoose";
            this.lblThemeChoose.Size = new System.Drawing.Size(87, 13);
            this.lblThemeChoose.TabIndex = 10;
            this.lblThemeChoose.Text = "Choose a theme:";
            // 
            // btnNewTheme
            // 
            this.btnNewTheme.AutoSize = true;
            this.btnNewTheme.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNewTheme.Image = global::obteNix.Properties.Resources.list_add;
            this.btnNewTheme.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNewTheme.Location = new System.Drawing.Point(421, 216);
            this.btnNewTheme.Name = "btnNewTheme";
            this.btnNewTheme.Size = new System.Drawing.Size(87, 23);
            this.btnNewTheme.TabIndex = 3;
            this.btnNewTheme.Text = "Create new";
            this.btnNewTheme.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNewTheme.UseVisualStyleBackColor = true;
            this.btnNewTheme.Click += new System.EventHandler(this.btnNewTheme_Click);
            // 
            // RevisionsTabStrip
            // 
            this.RevisionsTabStrip.DefaultPage = null;
            this.RevisionsTabStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.RevisionsTabStrip.Location = new System.Drawing.Point(75, 55);
            this.RevisionsTabStrip.Name = "RevisionsTabStrip";
            this.RevisionsTabStrip.NewTabImage = global::obteNix.Properties.Resources.new_version;
            this.RevisionsTabStrip.SelectedIndex = -1;
            this.RevisionsTabStrip.SingleBorder = true;
            this.RevisionsTabStrip.Size = new System.Drawing.Size(653, 27);
            this.RevisionsTabStrip.TabIndex = 32;
            // 
            // lblUpdateDesignerTitle
            // 
            this.lblUpdateDesignerTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblUpdateDesignerTitle.GradientBackground = true;
            this.lblUpdateDesignerTitle.Image = null;
            this.lblUpdateDesignerTitle.Location = new System.Drawing.Point(75, 0);
            this.lblUpdateDesignerTitle.Name = "lblUpdateDesignerTitle";
            this.lblUpdateDesignerTitle.Size = new System.Drawing.Size(653, 55);
            this.lblUpdateDesignerTitle.TabIndex = 29;
            this.lblUpdateDesignerTitle.TabStop = false;
            // 
            // designerToolbox
            // 
            this.designerToolbox.Collapsed = false;
            this.designerToolbox.Dock = System.Windows.Forms.DockStyle.Left;
            this.designerToolbox.Location = new System.Drawing.Point(0, 0);
            this.designerToolbox.Name = "designerToolbox";
            this.designerToolbox.Size = new System.Drawing.Size(75, 567);
            this.designerToolbox.TabIndex = 31;
            this.designerToolbox.Text = "iupToolbox1";
            this.designerToolbox.CollapseChanged += new ChangeHandler(this.designerToolbox_CollapseChanged);
            // 
            // pageStart
            // 
            this.pageStart.BackColor = System.Drawing.Color.White;
            this.pageStart.Controls.Add(this.mlLabel1);
            this.pageStart.Controls.Add(this.linkVideoTutorial);
            this.pageStart.Controls.Add(this.linkWalkthrough);
            this.pageStart.Controls.Add(this.pictureBox3);
            this.pageStart.Controls.Add(this.pictureBox2);
            this.pageStart.Controls.Add(this.pictureBox1);
            this.pageStart.Controls.Add(this.label10);
            this.pageStart.Controls.Add(this.label9);
            this.pageStart.Controls.Add(this.label7);
            this.pageStart.Controls.Add(this.linkWatchVideoNow);
            this.pageStart.Controls.Add(this.boxProfInfo);
            this.pageStart.Controls.Add(this.ProjectHistoryList);
            this.pageStart.Location = new System.Drawing.Point(19, 61);
            this.pageStart.Name = "pageStart";
            this.pageStart.Size = new System.Drawing.Size(581, 305);
            this.pageStart.TabIndex = 0;
            this.pageStart.Visible = false;
            // 
            // mlLabel1
            // 
            this.mlLabel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.mlLabel1.Location = new System.Drawing.Point(321, 34);
            this.mlLabel1.Name = "mlLabel1";
            this.mlLabel1.Size = new System.Drawing.Size(250, 26);
            this.mlLabel1.TabIndex = 39;
            this.mlLabel1.Text = "Watch the video or read the walkthrough to learn how to...";
            // 
            // linkVideoTutorial
            // 
            this.linkVideoTutorial.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.linkVideoTutorial.AutoSize = true;
            this.linkVideoTutorial.ForeColor = System.Drawing.Color.Black;
            this.linkVideoTutorial.Location = new System.Drawing.Point(318, 3);
            this.linkVideoTutorial.Name = "linkVideoTutorial";
            this.linkVideoTutorial.Size = new System.Drawing.Size(76, 13);
            this.linkVideoTutorial.TabIndex = 38;
            this.linkVideoTutorial.Text = "Getting started";
            // 
            // linkWalkthrough
            // 
            this.linkWalkthrough.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.linkWalkthrough.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkWalkthrough.HoverColor = System.Drawing.Color.Empty;
            this.linkWalkthrough.Image = global::obteNix.Properties.Resources.walkthrough;
            this.linkWalkthrough.ImageRightPad = 6;
            this.linkWalkthrough.Location = new System.Drawing.Point(318, 152);
            this.linkWalkthrough.Name = "linkWalkthrough";
            this.linkWalkthrough.RegularColor = System.Drawing.Color.Empty;
            this.linkWalkthrough.Size = new System.Drawing.Size(195, 17);
            this.linkWalkthrough.TabIndex = 37;
            this.linkWalkthrough.Text = "Read the step-by-step walkthrough";
            this.linkWalkthrough.Click += new System.EventHandler(this.linkWalkthrough_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBox3.Image = global::obteNix.Properties.Resources.bullet_yellow;
            this.pictureBox3.Location = new System.Drawing.Point(328, 105);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.TabIndex = 36;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBox2.Image = global::obteNix.Properties.Resources.bullet_yellow;
            this.pictureBox2.Location = new System.Drawing.Point(328, 84);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 35;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBox1.Image = global::obteNix.Properties.Resources.bullet_yellow;
            this.pictureBox1.Location = new System.Drawing.Point(328, 64);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(343, 105);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(216, 13);
            this.label10.TabIndex = 34;
            this.label10.Text = "Add the AutomaticUpdater to your .NET app";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(343, 85);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(126, 13);
            this.label9.TabIndex = 33;
            this.label9.Text = "Build tiny update patches";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(343, 65);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(153, 13);
            this.label7.TabIndex = 32;
            this.label7.Text = "Add wyUpdate to your program";
            // 
            // linkWatchVideoNow
            // 
            this.linkWatchVideoNow.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.linkWatchVideoNow.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkWatchVideoNow.HoverColor = System.Drawing.Color.Empty;
            this.linkWatchVideoNow.Image = global::obteNix.Properties.Resources.video;
            this.linkWatchVideoNow.ImageRightPad = 6;
            this.linkWatchVideoNow.Location = new System.Drawing.Point(318, 131);
            this.linkWatchVideoNow.Name = "linkWatchVideoNow";
            this.linkWatchVideoNow.RegularColor = System.Drawing.Color.Empty;
            this.linkWatchVideoNow.Size = new System.Drawing.Size(162, 17);
            this.linkWatchVideoNow.TabIndex = 2;
            this.linkWatchVideoNow.Text = "Watch the video now (5:35)";
            this.linkWatchVideoNow.Click += new System.EventHandler(this.linkVideoTutorial_Click);
            // 
            // boxProfInfo
            // 
            this.boxProfInfo.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.boxProfInfo.BackColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.boxProfInfo.Controls.Add(this.linkLearnwyUpdate);
            this.boxProfInfo.Controls.Add(this.linkBuywyUpdate);
            this.boxProfInfo.Controls.Add(this.linkEnterProductKey);
            this.boxProfInfo.Location = new System.Drawing.Point(456, 174);
            this.boxProfInfo.Name = "boxProfInfo";
            this.boxProfInfo.Size = new System.Drawing.Size(115, 121);
            this.boxProfInfo.TabIndex = 3;
            this.boxProfInfo.Visible = false;
            // 
            // linkLearnwyUpdate
            // 
            this.linkLearnwyUpdate.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.linkLearnwyUpdate.HoverColor = System.Drawing.Color.Empty;
            this.linkLearnwyUpdate.Image = global::obteNix.Properties.Resources.bullet_yellow;
            this.linkLearnwyUpdate.Location = new System.Drawing.Point(10, 93);
            this.linkLearnwyUpdate.Name = "linkLearnwyUpdate";
            this.linkLearnwyUpdate.RegularColor = System.Drawing.Color.Empty;
            this.linkLearnwyUpdate.Size = new System.Drawing.Size(154, 17);
            this.linkLearnwyUpdate.TabIndex = 21;
            this.linkLearnwyUpdate.Text = "Learn more about obteNix";
            this.linkLearnwyUpdate.Click += new System.EventHandler(this.linkLearnwyUpdate_Click);
            // 
            // linkBuywyUpdate
            // 
            this.linkBuywyUpdate.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.linkBuywyUpdate.HoverColor = System.Drawing.Color.Empty;
            this.linkBuywyUpdate.Image = global::obteNix.Properties.Resources.bullet_go;
            this.linkBuywyUpdate.Location = new System.Drawing.Point(10, 67);
            this.linkBuywyUpdate.Name = "linkBuywyUpdate";
            this.linkBuywyUpdate.RegularColor = System.Drawing.Color.Empty;
            this.linkBuywyUpdate.Size = new System.Drawing.Size(89, 17);
            this.linkBuywyUpdate.TabIndex = 20;
            this.linkBuywyUpdate.Text = "Buy obteNix";
            this.linkBuywyUpdate.Click += new System.EventHandler(this.linkBuywyUpdate_Click);
            // 
            // linkEnterProductKey
            // 
            this.linkEnterProductKey.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.linkEnterProductKey.HoverColor = System.Drawing.Color.Empty;
            this.linkEnterProductKey.Image = global::obteNix.Properties.Resources.register_16;
            this.linkEnterProductKey.Location = new System.Drawing.Point(10, 41);
            this.linkEnterProductKey.Name = "linkEnterProductKey";
            this.linkEnterProductKey.RegularColor = System.Drawing.Color.Empty;
            this.linkEnterProductKey.Size = new System.Drawing.Size(141, 17);
            this.linkEnterProductKey.TabIndex = 19;
            this.linkEnterProductKey.Text = "Enter your Product Key";
            this.linkEnterProductKey.Click += new System.EventHandler(this.mnuSerialNumber_Click);
            // 
            // ProjectHistoryList
            // 
            this.ProjectHistoryList.Controls.Add(this.btnOpenProject);
            this.ProjectHistoryList.Controls.Add(this.btnNewProject);
            this.ProjectHistoryList.Dock = System.Windows.Forms.DockStyle.Left;
            this.ProjectHistoryList.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.ProjectHistoryList.Location = new System.Drawing.Point(0, 0);
            this.ProjectHistoryList.Name = "ProjectHistoryList";
            this.ProjectHistoryList.NewProjectButton = this.btnNewProject;
            this.ProjectHistoryList.OpenProjectButton = this.btnOpenProject;
            this.ProjectHistoryList.ProjectImage = global::obteNix.Properties.Resources.wb_project;
            this.ProjectHistoryList.Size = new System.Drawing.Size(269, 305);
            this.ProjectHistoryList.TabIndex = 0;
            this.ProjectHistoryList.Text = "Welcome...";
            this.ProjectHistoryList.HistoryClicked += new SelectHandler(this.ProjectHistoryList_HistoryClicked);
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.DateModified = null;
            this.btnOpenProject.FileName = null;
            this.btnOpenProject.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnOpenProject.Image = global::obteNix.Properties.Resources.open_48;
            this.btnOpenProject.Location = new System.Drawing.Point(12, 145);
            this.btnOpenProject.MinimumSize = new System.Drawing.Size(0, 60);
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.Size = new System.Drawing.Size(245, 76);
            this.btnOpenProject.TabIndex = 21;
            this.btnOpenProject.Text = "Open an existing project and continue where you left off.";
            this.btnOpenProject.TitleText = "Open Existing Project";
            this.btnOpenProject.UseVisualStyleBackColor = false;
            this.btnOpenProject.Click += new System.EventHandler(this.OpenProject_Click);
            // 
            // btnNewProject
            // 
            this.btnNewProject.DateModified = null;
            this.btnNewProject.FileName = null;
            this.btnNewProject.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnNewProject.Image = global::obteNix.Properties.Resources.new_48;
            this.btnNewProject.Location = new System.Drawing.Point(12, 79);
            this.btnNewProject.MinimumSize = new System.Drawing.Size(0, 60);
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.Size = new System.Drawing.Size(245, 76);
            this.btnNewProject.TabIndex = 20;
            this.btnNewProject.Text = "Start a new obteNix project.";
            this.btnNewProject.TitleText = "Create New Project";
            this.btnNewProject.UseVisualStyleBackColor = false;
            this.btnNewProject.Click += new System.EventHandler(this.NewProject);
            // 
            // ProjectsTabStrip
            // 
            this.ProjectsTabStrip.DefaultPage = null;
            this.ProjectsTabStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.ProjectsTabStrip.Location = new System.Drawing.Point(0, 25);
            this.ProjectsTabStrip.Name = "ProjectsTabStrip";
            this.ProjectsTabStrip.SelectedIndex = -1;
            this.ProjectsTabStrip.Size = new System.Drawing.Size(789, 30);
            this.ProjectsTabStrip.TabIndex = 3;
            this.ProjectsTabStrip.SelectedIndexChanged += new TabChangeHandler(this.ProjectsTabStrip_SelectedIndexChanged);
            this.ProjectsTabStrip.TabClosing += new TabChangeHandler(this.ProjectTabStrip_TabClosing);
            this.mnuRevision.MenuItems.AddRange(
                new MenuItem[] { this.mnuAddNewVersion, this.mnuRemoveVersion });
            this.mnuRevision.Popup += new System.EventHandler(this.mnuRevision_Popup);
            // 
            // mnuAddNewVersion
            // 
            this.mnuAddNewVersion.Index = 0;
            this.mnuAddNewVersion.Text = "Add a new version";
            this.mnuAddNewVersion.Click += new System.EventHandler(this.RevisionsTabStrip_NewTabClick);
            // 
            // mnuRemoveVersion
            // 
            this.mnuRemoveVersion.Index = 1;
            this.mnuRemoveVersion.Text = "Remove version";
            this.mnuRemoveVersion.Click += new System.EventHandler(this.mnuRemoveVersion_Click);
            // 
            // mnuAddLanguage
            // 
            this.vistaMenu.SetImage(this.mnuAddLanguage, global::obteNix.Properties.Resources.list_add);
            this.mnuAddLanguage.Index = 0;
            this.mnuAddLanguage.Text = "Create new language";
            this.mnuAddLanguage.Click += new System.EventHandler(this.btnNewLanguage_Click);
            // 
            // mnuEditLanguage
            // 
            this.mnuEditLanguage.Enabled = false;
            this.vistaMenu.SetImage(this.mnuEditLanguage, global::obteNix.Properties.Resources.rename);
            this.mnuEditLanguage.Index = 1;
            this.mnuEditLanguage.Text = "Edit";
            this.mnuEditLanguage.Click += new System.EventHandler(this.btnEditLanguage_Click);
            // 
            // mnuDeleteLanguage
            // 
            this.mnuDeleteLanguage.Enabled = false;
            this.vistaMenu.SetImage(this.mnuDeleteLanguage, global::obteNix.Properties.Resources.list_remove);
            this.mnuDeleteLanguage.Index = 3;
            this.mnuDeleteLanguage.Text = "Delete";
            this.mnuDeleteLanguage.Click += new System.EventHandler(this.btnRemoveLanguage_Click);
            this.mnuLanguages.MenuItems.AddRange(
                new MenuItem[] { this.mnuAddLanguage,
                                this.mnuEditLanguage,
                                this.menuItem1,
                                this.mnuDeleteLanguage });
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // statusPanel
            // 
            this.statusPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.statusPanel.BackColor = System.Drawing.Color.Black;
            this.statusPanel.Controls.Add(this.progress);
            this.statusPanel.Controls.Add(this.btnCancelWorkQue);
            this.statusPanel.Controls.Add(this.btnStatusHide);
            this.statusPanel.Controls.Add(this.btnStatusDetails);
            this.statusPanel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.statusPanel.ForeColor = System.Drawing.Color.White;
            this.statusPanel.Location = new System.Drawing.Point(512, 677);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(273, 55);
            this.statusPanel.TabIndex = 2;
            this.statusPanel.Visible = false;
            // 
            // progress
            // 
            this.progress.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.progress.ContainerControl = this;
            this.progress.Location = new System.Drawing.Point(10, 31);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(196, 10);
            this.progress.TabIndex = 0;
            this.progress.VisibleChanged += new System.EventHandler(this.progress_VisibleChanged);
            // 
            // btnCancelWorkQue
            // 
            this.btnCancelWorkQue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelWorkQue.AutoSize = true;
            this.btnCancelWorkQue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancelWorkQue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancelWorkQue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancelWorkQue.Location = new System.Drawing.Point(210, 23);
            this.btnCancelWorkQue.Name = "btnCancelWorkQue";
            this.btnCancelWorkQue.Size = new System.Drawing.Size(57, 24);
            this.btnCancelWorkQue.TabIndex = 7;
            this.btnCancelWorkQue.Text = "Cancel";
            this.btnCancelWorkQue.UseVisualStyleBackColor = true;
            this.btnCancelWorkQue.Click += new System.EventHandler(this.btnCancelWorkQue_Click);
            // 
            // btnStatusHide
            // 
            this.btnStatusHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStatusHide.AutoSize = true;
            this.btnStatusHide.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnStatusHide.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnStatusHide.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStatusHide.Location = new System.Drawing.Point(221, 27);
            this.btnStatusHide.Name = "btnStatusHide";
            this.btnStatusHide.Size = new System.Drawing.Size(46, 24);
            this.btnStatusHide.TabIndex = 6;
            this.btnStatusHide.Text = "Hide";
            this.btnStatusHide.UseVisualStyleBackColor = true;
            this.btnStatusHide.Visible = false;
            this.btnStatusHide.Click += new System.EventHandler(this.btnStatusHide_Click);
            // 
            // btnStatusDetails
            // 
            this.btnStatusDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStatusDetails.AutoSize = true;
            this.btnStatusDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnStatusDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnStatusDetails.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStatusDetails.Location = new System.Drawing.Point(4, 27);
            this.btnStatusDetails.Name = "btnStatusDetails";
            this.btnStatusDetails.Size = new System.Drawing.Size(93, 24);
            this.btnStatusDetails.TabIndex = 5;
            this.btnStatusDetails.Text = "View Details...";
            this.btnStatusDetails.UseVisualStyleBackColor = true;
            this.btnStatusDetails.Visible = false;
            this.btnStatusDetails.Click += new System.EventHandler(this.btnStatusDetails_Click);
            // 
            // mnuAddNewAction
            // 
            this.vistaMenu.ContainerControl = this;
            this.vistaMenu.SetImage(this.mnuAddNewAction, global::obteNix.Properties.Resources.list_add);
            this.mnuAddNewAction.Index = 0;
            this.mnuAddNewAction.Text = "Add new action";
            this.mnuAddNewAction.Click += new System.EventHandler(this.btnNewAction_Click);
            // 
            // mnuEditAction
            // 
            this.vistaMenu.SetImage(this.mnuEditAction, global::obteNix.Properties.Resources.rename);
            this.mnuEditAction.Index = 1;
            this.mnuEditAction.Text = "Edit action";
            this.mnuEditAction.Click += new System.EventHandler(this.btnEditAction_Click);
            // 
            // mnuDeleteAction
            // 
            this.vistaMenu.SetImage(this.mnuDeleteAction, global::obteNix.Properties.Resources.list_remove);
            this.mnuDeleteAction.Index = 3;
            this.mnuDeleteAction.Text = "Delete action";
            this.mnuDeleteAction.Click += new System.EventHandler(this.btnDeleteAction_Click);
            // 
            // mnuActions
            // 
            this.mnuActions.MenuItems.AddRange(
                new MenuItem[] { this.mnuAddNewAction,
                                this.mnuEditAction,
                                this.menuItem17,
                                this.mnuDeleteAction});
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 2;
            this.menuItem17.Text = "-";
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 738);
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.pageContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(550, 530);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pageContainer.ResumeLayout(false);
            this.panelContainsAll.ResumeLayout(false);
            this.panelContainsAll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticUpdater)).EndInit();
            this.pageDesigner.ResumeLayout(false);
            this.panUpdateActions.ResumeLayout(false);
            this.panUpdateActions.PerformLayout();
            this.grpAction.ResumeLayout(false);
            this.grpAction.PerformLayout();
            this.panUploadFiles.ResumeLayout(false);
            this.panUploadFiles.PerformLayout();
            this.grpFTP.ResumeLayout(false);
            this.grpFTP.PerformLayout();
            this.panBuild.ResumeLayout(false);
            this.panBuild.PerformLayout();
            this.panSites.ResumeLayout(false);
            this.panSites.PerformLayout();
            this.panNewUpdateInfo.ResumeLayout(false);
            this.panNewUpdateInfo.PerformLayout();
            this.panClientLanguage.ResumeLayout(false);
            this.panTranslationTop.ResumeLayout(false);
            this.panTranslationTop.PerformLayout();
            this.panTranslationName.ResumeLayout(false);
            this.panTranslationName.PerformLayout();
            this.panTranslationFields.ResumeLayout(false);
            this.panTranslationFields.PerformLayout();
            this.panTranslationButtons.ResumeLayout(false);
            this.panTranslationButtons.PerformLayout();
            this.panRegistry.ResumeLayout(false);
            this.regSplit.Panel1.ResumeLayout(false);
            this.regSplit.Panel2.ResumeLayout(false);
            this.regSplit.ResumeLayout(false);
            this.regPanel1.ResumeLayout(false);
            this.regPanel1.PerformLayout();
            this.slimRegEditor.ResumeLayout(false);
            this.slimRegEditor.PerformLayout();
            this.panGeneralInfo.ResumeLayout(false);
            this.panGeneralInfo.PerformLayout();
            this.panUpdateFilesFolders.ResumeLayout(false);
            this.panUpdateFilesFolders.PerformLayout();
            this.panCOMReg.ResumeLayout(false);
            this.panCOMReg.PerformLayout();
            this.panShortcutInfo.ResumeLayout(false);
            this.panShortcutInfo.PerformLayout();
            this.panFileExtended.ResumeLayout(false);
            this.panFileExtended.PerformLayout();
            this.panClientTheme.ResumeLayout(false);
            this.panClientTheme.PerformLayout();
            this.grpNewTheme.ResumeLayout(false);
            this.grpNewTheme.PerformLayout();
            this.pageStart.ResumeLayout(false);
            this.pageStart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.boxProfInfo.ResumeLayout(false);
            this.ProjectHistoryList.ResumeLayout(false);
            this.statusPanel.ResumeLayout(false);
            this.statusPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vistaMenu)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
