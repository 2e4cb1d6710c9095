/*
 * Configures the form's hidden settings panels, nesting their controls and wiring their event
 * handlers.
 */
using System;
using obteNix.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace obteNix {
	public partial class frmMain : Form {
		/// <summary>
		/// Every control used here must already be created, or the first property assignment
		/// throws.
		/// </summary>
		private void InitializeComponentPart3()
		{
			// txtCancelContentT
			txtCancelContentT.Multiline = true;
			txtCancelContentT.Name = "txtCancelContentT";
			txtCancelContentT.ScrollBars = ScrollBars.Both;
			txtCancelContentT.Size = new Size(149, 80);
			txtCancelContentT.TabIndex = 94;

			// txtCancelContent
			txtCancelContent.Location = new Point(16, 2100);
			txtCancelContent.Multiline = true;
			txtCancelContent.Name = "txtCancelContent";
			txtCancelContent.ReadOnly = true;
			txtCancelContent.ScrollBars = ScrollBars.Both;
			txtCancelContent.Size = new Size(149, 80);
			txtCancelContent.TabIndex = 95;

			// lblBottoms
			lblBottoms.AutoSize = true;
			lblBottoms.Location = new Point(14, 164);
			lblBottoms.Name = "lblBottoms";
			lblBottoms.Size = new Size(99, 13);
			lblBottoms.TabIndex = 216;
			lblBottoms.Text = "Bottom instructions:";

			// panTranslationButtons
			panTranslationButtons.Controls.Add(btnDiscardLangTemp);
			panTranslationButtons.Controls.Add(btnApplyLangTemp);
			panTranslationButtons.Dock = DockStyle.Bottom;
			panTranslationButtons.Location = new Point(0, 2);
			panTranslationButtons.Name = "panTranslationButtons";
			panTranslationButtons.Size = new Size(19, 33);
			panTranslationButtons.TabIndex = 2;
			panTranslationButtons.Visible = false;

			// btnDiscardLangTemp
			btnDiscardLangTemp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnDiscardLangTemp.AutoSize = true;
			btnDiscardLangTemp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnDiscardLangTemp.Image = Resources.discard_changes;
			btnDiscardLangTemp.ImageAlign = ContentAlignment.MiddleLeft;
			btnDiscardLangTemp.Location = new Point(-100, 5);
			btnDiscardLangTemp.Name = "btnDiscardLangTemp";
			btnDiscardLangTemp.Size = new Size(113, 23);
			btnDiscardLangTemp.TabIndex = 1;
			btnDiscardLangTemp.Text = "Discard changes";
			btnDiscardLangTemp.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnDiscardLangTemp.Click += new EventHandler(btnDiscardLangTemp_Click);

			// btnApplyLangTemp
			btnApplyLangTemp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnApplyLangTemp.AutoSize = true;
			btnApplyLangTemp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnApplyLangTemp.Image = Resources.accept_changes;
			btnApplyLangTemp.ImageAlign = ContentAlignment.MiddleLeft;
			btnApplyLangTemp.Location = new Point(-202, 5);
			btnApplyLangTemp.Name = "btnApplyLangTemp";
			btnApplyLangTemp.Size = new Size(99, 23);
			btnApplyLangTemp.TabIndex = 0;
			btnApplyLangTemp.Text = "Add language";
			btnApplyLangTemp.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnApplyLangTemp.Click += new EventHandler(btnApplyLangTemp_Click);

			// panRegistry
			panRegistry.Controls.Add(regSplit);
			panRegistry.Location = new Point(242, 88);
			panRegistry.Name = "panRegistry";
			panRegistry.Size = new Size(440, 15);
			panRegistry.TabIndex = 5;
			panRegistry.Visible = false;
			panRegistry.Layout += new LayoutEventHandler(CurrentPanel_Layout);

			// regSplit
			regSplit.Dock = DockStyle.Fill;
			regSplit.FixedPanel = FixedPanel.Panel2;
			regSplit.Location = new Point(0, 0);
			regSplit.Name = "regSplit";
			regSplit.Panel1.Controls.Add(regPanel1);
			regSplit.Panel2.Controls.Add(slimRegEditor);
			regSplit.Size = new Size(440, 15);
			regSplit.SplitterDistance = 368;
			regSplit.TabIndex = 0;

			// regPanel1
			regPanel1.Controls.Add(treeRegistry);
			regPanel1.Controls.Add(btnRemoveRegMod);
			regPanel1.Controls.Add(btnEditRegMod);
			regPanel1.Dock = DockStyle.Fill;
			regPanel1.Location = new Point(0, 0);
			regPanel1.Name = "regPanel1";
			regPanel1.Size = new Size(368, 15);
			regPanel1.TabIndex = 42;
			regPanel1.Layout += new LayoutEventHandler(regPanel1_Layout);

			// treeRegistry
			treeRegistry.AllowDrop = true;
			treeRegistry.HideSelection = false;
			treeRegistry.HotTracking = true;
			treeRegistry.Indent = 19;
			treeRegistry.Location = new Point(4, 4);
			treeRegistry.Name = "treeRegistry";
			treeRegistry.ShowLines = false;
			treeRegistry.Size = new Size(296, 218);
			treeRegistry.TabIndex = 0;
			treeRegistry.AfterSelect += new TreeViewEventHandler(treeRegistry_AfterSelect);
			treeRegistry.DoubleClick += new EventHandler(treeRegistry_DoubleClick);
			treeRegistry.KeyDown += new KeyEventHandler(treeRegistry_KeyDown);
			treeRegistry.KeyUp += new KeyEventHandler(treeRegistry_KeyUp);
			treeRegistry.MouseUp += new MouseEventHandler(treeRegistry_MouseUp);

			// btnRemoveRegMod
			btnRemoveRegMod.AutoSize = true;
			btnRemoveRegMod.Enabled = false;
			btnRemoveRegMod.Image = Resources.list_remove;
			btnRemoveRegMod.ImageAlign = ContentAlignment.MiddleLeft;
			btnRemoveRegMod.Location = new Point(4, 228);
			btnRemoveRegMod.Name = "btnRemoveRegMod";
			btnRemoveRegMod.Size = new Size(64, 23);
			btnRemoveRegMod.TabIndex = 1;
			btnRemoveRegMod.Text = "Delete";
			btnRemoveRegMod.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnRemoveRegMod.UseVisualStyleBackColor = true;
			btnRemoveRegMod.Click += new EventHandler(btnRemoveRegMod_Click);

			// btnEditRegMod
			btnEditRegMod.AutoSize = true;
			btnEditRegMod.Enabled = false;
			btnEditRegMod.Image = Resources.rename;
			btnEditRegMod.ImageAlign = ContentAlignment.MiddleLeft;
			btnEditRegMod.Location = new Point(249, 228);
			btnEditRegMod.Name = "btnEditRegMod";
			btnEditRegMod.Size = new Size(51, 23);
			btnEditRegMod.TabIndex = 2;
			btnEditRegMod.Text = "Edit";
			btnEditRegMod.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnEditRegMod.UseVisualStyleBackColor = true;
			btnEditRegMod.Click += new EventHandler(btnEditRegMod_Click);

			// slimRegEditor
			slimRegEditor.BackColor = SystemColors.Control;
			slimRegEditor.Controls.Add(chkRegIs32Bit);
			slimRegEditor.Controls.Add(label12);
			slimRegEditor.Controls.Add(lblRegAction);
			slimRegEditor.Controls.Add(lblValueName);
			slimRegEditor.Controls.Add(btnRegBrowse);
			slimRegEditor.Controls.Add(comboRegValueType);
			slimRegEditor.Controls.Add(btnCancelRegChange);
			slimRegEditor.Controls.Add(txtRegValueName);
			slimRegEditor.Controls.Add(btnApplyRegChange);
			slimRegEditor.Controls.Add(lblValueType);
			slimRegEditor.Controls.Add(lblBaseKey);
			slimRegEditor.Controls.Add(lblValueData);
			slimRegEditor.Controls.Add(comboRegBaseKey);
			slimRegEditor.Controls.Add(comboRegAction);
			slimRegEditor.Controls.Add(lblSubKey);
			slimRegEditor.Controls.Add(txtRegValueData);
			slimRegEditor.Controls.Add(txtRegSubKey);
			slimRegEditor.Controls.Add(btnAddRegMod);
			slimRegEditor.Dock = DockStyle.Fill;
			slimRegEditor.HeaderTopPad = 5;
			slimRegEditor.Location = new Point(0, 0);
			slimRegEditor.Name = "slimRegEditor";
			slimRegEditor.Size = new Size(68, 15);
			slimRegEditor.TabIndex = 69;
			slimRegEditor.Layout += new LayoutEventHandler(slimRegEditor_Layout);

			// chkRegIs32Bit
			chkRegIs32Bit.AutoSize = true;
			chkRegIs32Bit.FlatStyle = FlatStyle.System;
			chkRegIs32Bit.Location = new Point(4, 118);
			chkRegIs32Bit.Name = "chkRegIs32Bit";
			chkRegIs32Bit.Size = new Size(252, 18);
			chkRegIs32Bit.TabIndex = 3;
			chkRegIs32Bit.Text = "Only used by 32-bit apps (use WoW64 on x64)";
			chkRegIs32Bit.UseVisualStyleBackColor = true;
			chkRegIs32Bit.CheckedChanged += new EventHandler(chkRegIs32Bit_CheckedChanged);
			chkRegIs32Bit.KeyUp += new KeyEventHandler(chkRegIs32Bit_KeyUp);

			// label12
			label12.AutoSize = true;
			label12.Location = new Point(0, 36);
			label12.Name = "label12";
			label12.Size = new Size(0, 13);
			label12.TabIndex = 17;

			// lblRegAction
			lblRegAction.AutoSize = true;
			lblRegAction.Location = new Point(0, 32);
			lblRegAction.Name = "lblRegAction";
			lblRegAction.Size = new Size(40, 13);
			lblRegAction.TabIndex = 62;
			lblRegAction.Text = "Action:";

			// lblValueName
			lblValueName.AutoSize = true;
			lblValueName.Location = new Point(0, 159);
			lblValueName.Name = "lblValueName";
			lblValueName.Size = new Size(66, 13);
			lblValueName.TabIndex = 64;
			lblValueName.Text = "Value name:";

			// btnRegBrowse
			btnRegBrowse.AutoSize = true;
			btnRegBrowse.FlatStyle = FlatStyle.System;
			btnRegBrowse.Location = new Point(189, 235);
			btnRegBrowse.Name = "btnRegBrowse";
			btnRegBrowse.Size = new Size(68, 23);
			btnRegBrowse.TabIndex = 10;
			btnRegBrowse.Text = "Browse...";
			btnRegBrowse.UseVisualStyleBackColor = true;
			btnRegBrowse.Click += new EventHandler(btnRegBrowse_Click);

			// comboRegValueType
			comboRegValueType.DropDownStyle = ComboBoxStyle.DropDownList;
			comboRegValueType.FormattingEnabled = true;
			comboRegValueType.Items.AddRange(new object[] {
				"String (REG_SZ)",
				"ExpandString (REG_EXPAND_SZ)",
				"MultiString (REG_MULTI_SZ)",
				"Binary (REG_BINARY)",
				"32-bit Integer (REG_DWORD)",
				"64-bit Integer (REG_QWORD)"});
			comboRegValueType.Location = new Point(70, 184);
			comboRegValueType.Name = "comboRegValueType";
			comboRegValueType.Size = new Size(178, 21);
			comboRegValueType.TabIndex = 5;
			comboRegValueType.SelectedIndexChanged += new EventHandler(comboRegValueType_SelectedIndexChanged);
			comboRegValueType.KeyUp += new KeyEventHandler(comboRegValueType_KeyUp);

			// btnCancelRegChange
			btnCancelRegChange.AutoSize = true;
			btnCancelRegChange.Image = Resources.discard_changes;
			btnCancelRegChange.ImageAlign = ContentAlignment.MiddleLeft;
			btnCancelRegChange.Location = new Point(144, 263);
			btnCancelRegChange.Name = "btnCancelRegChange";
			btnCancelRegChange.Size = new Size(114, 25);
			btnCancelRegChange.TabIndex = 8;
			btnCancelRegChange.Text = "Discard changes";
			btnCancelRegChange.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnCancelRegChange.Visible = false;
			btnCancelRegChange.Click += new EventHandler(btnCancelRegChange_Click);

			// txtRegValueName
			txtRegValueName.Location = new Point(70, 157);
			txtRegValueName.Name = "txtRegValueName";
			txtRegValueName.Size = new Size(178, 20);
			txtRegValueName.TabIndex = 4;
			txtRegValueName.TextChanged += new EventHandler(txtReg_TextChanged);
			txtRegValueName.KeyUp += new KeyEventHandler(txtRegValueName_KeyUp);

			// btnApplyRegChange
			btnApplyRegChange.AutoSize = true;
			btnApplyRegChange.Image = Resources.accept_changes;
			btnApplyRegChange.ImageAlign = ContentAlignment.MiddleLeft;
			btnApplyRegChange.Location = new Point(144, 235);
			btnApplyRegChange.Name = "btnApplyRegChange";
			btnApplyRegChange.Size = new Size(113, 25);
			btnApplyRegChange.TabIndex = 7;
			btnApplyRegChange.Text = "Apply changes";
			btnApplyRegChange.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnApplyRegChange.Visible = false;
			btnApplyRegChange.Click += new EventHandler(btnApplyRegChange_Click);

			// lblValueType
			lblValueType.AutoSize = true;
			lblValueType.Location = new Point(0, 186);
			lblValueType.Name = "lblValueType";
			lblValueType.Size = new Size(60, 13);
			lblValueType.TabIndex = 63;
			lblValueType.Text = "Value type:";

			// lblBaseKey
			lblBaseKey.AutoSize = true;
			lblBaseKey.Location = new Point(1, 67);
			lblBaseKey.Name = "lblBaseKey";
			lblBaseKey.Size = new Size(54, 13);
			lblBaseKey.TabIndex = 60;
			lblBaseKey.Text = "Base key:";

			// lblValueData
			lblValueData.AutoSize = true;
			lblValueData.Location = new Point(1, 213);
			lblValueData.Name = "lblValueData";
			lblValueData.Size = new Size(61, 13);
			lblValueData.TabIndex = 65;
			lblValueData.Text = "Value data:";

			// comboRegBaseKey
			comboRegBaseKey.DropDownStyle = ComboBoxStyle.DropDownList;
			comboRegBaseKey.FormattingEnabled = true;
			comboRegBaseKey.Items.AddRange(new object[] {
				"HKEY_CLASSES_ROOT",
				"HKEY_CURRENT_CONFIG",
				"HKEY_CURRENT_USER",
				"HKEY_LOCAL_MACHINE",
				"HKEY_USERS"});
			comboRegBaseKey.Location = new Point(70, 65);
			comboRegBaseKey.Name = "comboRegBaseKey";
			comboRegBaseKey.Size = new Size(178, 21);
			comboRegBaseKey.TabIndex = 1;
			comboRegBaseKey.SelectedIndexChanged += new EventHandler(comboRegBaseKey_SelectedIndexChanged);
			comboRegBaseKey.KeyUp += new KeyEventHandler(comboRegBaseKey_KeyUp);

			// comboRegAction
			comboRegAction.DropDownStyle = ComboBoxStyle.DropDownList;
			comboRegAction.FormattingEnabled = true;
			comboRegAction.Items.AddRange(new object[] {
				"Create value",
				"Remove value",
				"Create key",
				"Remove key"});
			comboRegAction.Location = new Point(70, 30);
			comboRegAction.Name = "comboRegAction";
			comboRegAction.Size = new Size(178, 21);
			comboRegAction.TabIndex = 0;
			comboRegAction.SelectedIndexChanged += new EventHandler(comboRegAction_SelectedIndexChanged);
			comboRegAction.KeyUp += new KeyEventHandler(comboRegAction_KeyUp);

			// lblSubKey
			lblSubKey.AutoSize = true;
			lblSubKey.Location = new Point(0, 94);
			lblSubKey.Name = "lblSubKey";
			lblSubKey.Size = new Size(49, 13);
			lblSubKey.TabIndex = 61;
			lblSubKey.Text = "Sub key:";

			// txtRegValueData
			txtRegValueData.Location = new Point(70, 211);
			txtRegValueData.Name = "txtRegValueData";
			txtRegValueData.ScrollBars = ScrollBars.Both;
			txtRegValueData.Size = new Size(178, 20);
			txtRegValueData.TabIndex = 6;
			txtRegValueData.WordWrap = false;
			txtRegValueData.TextChanged += new EventHandler(txtReg_TextChanged);
			txtRegValueData.KeyUp += new KeyEventHandler(txtRegValueData_KeyUp);

			// txtRegSubKey
			txtRegSubKey.Location = new Point(70, 92);
			txtRegSubKey.Name = "txtRegSubKey";
			txtRegSubKey.PromptText = "e.g. SOFTWARE\\%product%";
			txtRegSubKey.Size = new Size(178, 20);
			txtRegSubKey.TabIndex = 2;
			txtRegSubKey.TextChanged += new EventHandler(txtReg_TextChanged);
			txtRegSubKey.KeyUp += new KeyEventHandler(txtRegSubKey_KeyUp);

			// btnAddRegMod
			btnAddRegMod.AutoSize = true;
			btnAddRegMod.Enabled = false;
			btnAddRegMod.Image = Resources.list_add;
			btnAddRegMod.ImageAlign = ContentAlignment.MiddleLeft;
			btnAddRegMod.Location = new Point(127, 235);
			btnAddRegMod.Name = "btnAddRegMod";
			btnAddRegMod.Size = new Size(130, 25);
			btnAddRegMod.TabIndex = 9;
			btnAddRegMod.Text = "Add registry change";
			btnAddRegMod.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnAddRegMod.Click += new EventHandler(btnAddRegMod_Click);

			// panGeneralInfo
			panGeneralInfo.Controls.Add(txtProductName);
			panGeneralInfo.Controls.Add(txtCompanyName);
			panGeneralInfo.Controls.Add(label2);
			panGeneralInfo.Controls.Add(label1);
			panGeneralInfo.Location = new Point(96, 249);
			panGeneralInfo.Name = "panGeneralInfo";
			panGeneralInfo.Size = new Size(54, 26);
			panGeneralInfo.TabIndex = 0;
			panGeneralInfo.Visible = false;
			panGeneralInfo.Layout += new LayoutEventHandler(CurrentPanel_Layout);

			// txtProductName
			txtProductName.Location = new Point(106, 35);
			txtProductName.Name = "txtProductName";
			txtProductName.Size = new Size(195, 20);
			txtProductName.TabIndex = 12;
			txtProductName.TextChanged += new EventHandler(txtProductName_TextChanged);

			// txtCompanyName
			txtCompanyName.Location = new Point(106, 5);
			txtCompanyName.Name = "txtCompanyName";
			txtCompanyName.Size = new Size(195, 20);
			txtCompanyName.TabIndex = 9;
			txtCompanyName.TextChanged += new EventHandler(txtCompanyName_TextChanged);

			// label2
			label2.AutoSize = true;
			label2.Location = new Point(15, 7);
			label2.Name = "label2";
			label2.Size = new Size(83, 13);
			label2.TabIndex = 11;
			label2.Text = "Company name:";

			// label1
			label1.AutoSize = true;
			label1.Location = new Point(15, 37);
			label1.Name = "label1";
			label1.Size = new Size(76, 13);
			label1.TabIndex = 10;
			label1.Text = "Product name:";

			// panUpdateFilesFolders
			panUpdateFilesFolders.Controls.Add(panCOMReg);
			panUpdateFilesFolders.Controls.Add(txtFandF_LocalPath);
			panUpdateFilesFolders.Controls.Add(panShortcutInfo);
			panUpdateFilesFolders.Controls.Add(btnRemoveFileFolder);
			panUpdateFilesFolders.Controls.Add(treeFiles);
			panUpdateFilesFolders.Controls.Add(btnNewFolder);
			panUpdateFilesFolders.Controls.Add(btnAddFiles);
			panUpdateFilesFolders.Controls.Add(panFileExtended);
			panUpdateFilesFolders.Controls.Add(btnAddFolder);
			panUpdateFilesFolders.Controls.Add(lblFandF_Filename);
			panUpdateFilesFolders.Controls.Add(txtFandF_Filename);
			panUpdateFilesFolders.Controls.Add(lblFandF_LocalPath);
			panUpdateFilesFolders.Location = new Point(81, 125);
			panUpdateFilesFolders.Name = "panUpdateFilesFolders";
			panUpdateFilesFolders.Size = new Size(43, 42);
			panUpdateFilesFolders.TabIndex = 4;
			panUpdateFilesFolders.Visible = false;
			panUpdateFilesFolders.Layout += new LayoutEventHandler(CurrentPanel_Layout);

			// panCOMReg
			panCOMReg.Controls.Add(chkRegisterCOMDll);
			panCOMReg.Dock = DockStyle.Bottom;
			panCOMReg.Location = new Point(0, -162);
			panCOMReg.Name = "panCOMReg";
			panCOMReg.Size = new Size(43, 26);
			panCOMReg.TabIndex = 38;
			panCOMReg.Visible = false;

			// chkRegisterCOMDll
			chkRegisterCOMDll.AutoSize = true;
			chkRegisterCOMDll.FlatStyle = FlatStyle.System;
			chkRegisterCOMDll.Location = new Point(9, 0);
			chkRegisterCOMDll.Name = "chkRegisterCOMDll";
			chkRegisterCOMDll.Size = new Size(114, 18);
			chkRegisterCOMDll.TabIndex = 4;
			chkRegisterCOMDll.Text = "Register COM dll.";
			chkRegisterCOMDll.CheckedChanged += new EventHandler(chkRegisterCOMDll_CheckedChanged);

			// txtFandF_LocalPath
			txtFandF_LocalPath.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			txtFandF_LocalPath.AutoCompleteSource = AutoCompleteSource.FileSystem;
			txtFandF_LocalPath.Location = new Point(95, 212);
			txtFandF_LocalPath.Name = "txtFandF_LocalPath";
			txtFandF_LocalPath.Size = new Size(248, 20);
			txtFandF_LocalPath.TabIndex = 6;
			txtFandF_LocalPath.TextChanged += new EventHandler(txtFandF_TextChanged);

			// panShortcutInfo
			panShortcutInfo.Controls.Add(cmbShortcutWindowStyle);
			panShortcutInfo.Controls.Add(txtShortcutDescription);
			panShortcutInfo.Controls.Add(txtShortcutWorkingDir);
			panShortcutInfo.Controls.Add(lblShortcutDescription);
			panShortcutInfo.Controls.Add(lblShortcutWindowStyle);
			panShortcutInfo.Controls.Add(lblShortcutWorkingDir);
			panShortcutInfo.Controls.Add(btnShortcutMoreLess);
			panShortcutInfo.Dock = DockStyle.Bottom;
			panShortcutInfo.Location = new Point(0, -136);
			panShortcutInfo.Name = "panShortcutInfo";
			panShortcutInfo.Size = new Size(43, 42);
			panShortcutInfo.TabIndex = 37;
			panShortcutInfo.Visible = false;

			// cmbShortcutWindowStyle
			cmbShortcutWindowStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbShortcutWindowStyle.FormattingEnabled = true;
			cmbShortcutWindowStyle.Items.AddRange(new object[] {
				"Normal window",
				"Minimized",
				"Maximized"});
			cmbShortcutWindowStyle.Location = new Point(95, 27);
			cmbShortcutWindowStyle.Name = "cmbShortcutWindowStyle";
			cmbShortcutWindowStyle.Size = new Size(138, 21);
			cmbShortcutWindowStyle.TabIndex = 40;
			cmbShortcutWindowStyle.SelectedIndexChanged += new EventHandler(cmbShortcutWindowStyle_SelectedIndexChanged);

			// txtShortcutDescription
			txtShortcutDescription.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			txtShortcutDescription.AutoCompleteSource = AutoCompleteSource.FileSystem;
			txtShortcutDescription.Location = new Point(95, 54);
			txtShortcutDescription.Name = "txtShortcutDescription";
			txtShortcutDescription.Size = new Size(248, 20);
			txtShortcutDescription.TabIndex = 39;
			txtShortcutDescription.TextChanged += new EventHandler(txtShortcutDescription_TextChanged);

			// txtShortcutWorkingDir
			txtShortcutWorkingDir.Location = new Point(95, 0);
			txtShortcutWorkingDir.Name = "txtShortcutWorkingDir";
			txtShortcutWorkingDir.Size = new Size(248, 20);
			txtShortcutWorkingDir.TabIndex = 38;
			txtShortcutWorkingDir.TextChanged += new EventHandler(txtShortcutWorkingDir_TextChanged);

			// lblShortcutDescription
			lblShortcutDescription.AutoSize = true;
			lblShortcutDescription.Location = new Point(9, 57);
			lblShortcutDescription.Name = "lblShortcutDescription";
			lblShortcutDescription.Size = new Size(54, 13);
			lblShortcutDescription.TabIndex = 31;
			lblShortcutDescription.Text = "Comment:";

			// lblShortcutWindowStyle
			lblShortcutWindowStyle.AutoSize = true;
			lblShortcutWindowStyle.Location = new Point(9, 30);
			lblShortcutWindowStyle.Name = "lblShortcutWindowStyle";
			lblShortcutWindowStyle.Size = new Size(30, 13);
			lblShortcutWindowStyle.TabIndex = 30;
			lblShortcutWindowStyle.Text = "Run:";

			// lblShortcutWorkingDir
			lblShortcutWorkingDir.AutoSize = true;
			lblShortcutWorkingDir.Location = new Point(9, 3);
			lblShortcutWorkingDir.Name = "lblShortcutWorkingDir";
			lblShortcutWorkingDir.Size = new Size(43, 13);
			lblShortcutWorkingDir.TabIndex = 29;
			lblShortcutWorkingDir.Text = "Start in:";

			// btnShortcutMoreLess
			btnShortcutMoreLess.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnShortcutMoreLess.FlatStyle = FlatStyle.System;
			btnShortcutMoreLess.Location = new Point(11, 13);
			btnShortcutMoreLess.Name = "btnShortcutMoreLess";
			btnShortcutMoreLess.Size = new Size(53, 21);
			btnShortcutMoreLess.TabIndex = 0;
			btnShortcutMoreLess.Text = "More";
			btnShortcutMoreLess.UseVisualStyleBackColor = true;
			btnShortcutMoreLess.Click += new EventHandler(btnShortcutMoreLess_Click);

			// btnRemoveFileFolder
			btnRemoveFileFolder.AutoSize = true;
			btnRemoveFileFolder.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnRemoveFileFolder.Image = Resources.list_remove;
			btnRemoveFileFolder.ImageAlign = ContentAlignment.MiddleLeft;
			btnRemoveFileFolder.Location = new Point(306, 151);
			btnRemoveFileFolder.Name = "btnRemoveFileFolder";
			btnRemoveFileFolder.Size = new Size(64, 23);
			btnRemoveFileFolder.TabIndex = 4;
			btnRemoveFileFolder.Text = "Delete";
			btnRemoveFileFolder.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnRemoveFileFolder.Click += new EventHandler(btnRemoveFileFolder_Click);

			// treeFiles
			treeFiles.AllowDrop = true;
			treeFiles.FileNodeValidation = true;
			treeFiles.HideSelection = false;
			treeFiles.HotTracking = true;
			treeFiles.Indent = 19;
			treeFiles.LabelEdit = true;
			treeFiles.Location = new Point(4, 4);
			treeFiles.Name = "treeFiles";
			treeFiles.ShowLines = false;
			treeFiles.Size = new Size(297, 170);
			treeFiles.TabIndex = 0;
			treeFiles.BeforeLabelEdit += new NodeLabelEditEventHandler(treeFiles_BeforeLabelEdit);
			treeFiles.AfterLabelEdit += new NodeLabelEditEventHandler(treeFiles_AfterLabelEdit);
			treeFiles.ItemDrag += new ItemDragEventHandler(treeFiles_ItemDrag);
			treeFiles.BeforeSelect += new TreeViewCancelEventHandler(treeFiles_BeforeSelect);
			treeFiles.AfterSelect += new TreeViewEventHandler(treeFiles_AfterSelect);
			treeFiles.DragDrop += new DragEventHandler(treeFiles_DragDrop);
			treeFiles.DragEnter += new DragEventHandler(treeFiles_DragEnter);
			treeFiles.DragOver += new DragEventHandler(treeFiles_DragOver);
			treeFiles.DragLeave += new EventHandler(treeFiles_DragLeave);
			treeFiles.DoubleClick += new EventHandler(treeFiles_DoubleClick);
			treeFiles.KeyDown += new KeyEventHandler(treeFiles_KeyDown);
			treeFiles.KeyUp += new KeyEventHandler(treeFiles_KeyUp);
			treeFiles.MouseDown += new MouseEventHandler(treeFiles_MouseDown);
			treeFiles.MouseUp += new MouseEventHandler(treeFiles_MouseUp);

			// btnNewFolder
			btnNewFolder.AutoSize = true;
			btnNewFolder.Image = Resources.new_folder;
			btnNewFolder.ImageAlign = ContentAlignment.MiddleLeft;
			btnNewFolder.Location = new Point(306, 58);
			btnNewFolder.Name = "btnNewFolder";
			btnNewFolder.Size = new Size(87, 24);
			btnNewFolder.TabIndex = 3;
			btnNewFolder.Text = "New folder";
			btnNewFolder.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnNewFolder.Click += new EventHandler(btnNewFolder_Click);

			// btnAddFiles
			btnAddFiles.AutoSize = true;
			btnAddFiles.Image = Resources.add_files;
			btnAddFiles.ImageAlign = ContentAlignment.MiddleLeft;
			btnAddFiles.Location = new Point(306, 4);
			btnAddFiles.Name = "btnAddFiles";
			btnAddFiles.Size = new Size(87, 24);
			btnAddFiles.TabIndex = 1;
			btnAddFiles.Text = "Add files";
			btnAddFiles.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnAddFiles.Click += new EventHandler(btnAddFiles_Click);

			// panFileExtended
			panFileExtended.Controls.Add(cmbElevation);
			panFileExtended.Controls.Add(lblElevation);
			panFileExtended.Controls.Add(txtRollbackExceptions);
			panFileExtended.Controls.Add(chkRollbackOnExecFailure);
			panFileExtended.Controls.Add(cmbExecuteStartStyle);
			panFileExtended.Controls.Add(lblExecuteStartStyle);
			panFileExtended.Controls.Add(txtCommandLineSwitches);
			panFileExtended.Controls.Add(chkWaitForExecution);
			panFileExtended.Controls.Add(radioAfterUpdate);
			panFileExtended.Controls.Add(radioBeforeUpdate);
			panFileExtended.Controls.Add(chkExecuteFile);
			panFileExtended.Controls.Add(lblCommandLineSwitches);
			panFileExtended.Dock = DockStyle.Bottom;
			panFileExtended.Location = new Point(0, -94);
			panFileExtended.Name = "panFileExtended";
			panFileExtended.Size = new Size(43, 136);
			panFileExtended.TabIndex = 36;
			panFileExtended.Visible = false;

			// cmbElevation
			cmbElevation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmbElevation.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbElevation.FormattingEnabled = true;
			cmbElevation.Items.AddRange(new object[] {
				"Same as wyUpdate",
				"Elevated",
				"Not elevated"});
			cmbElevation.Location = new Point(-66, 0);
			cmbElevation.Name = "cmbElevation";
			cmbElevation.Size = new Size(107, 21);
			cmbElevation.TabIndex = 42;
			cmbElevation.SelectedIndexChanged += new EventHandler(cmbElevation_SelectedIndexChanged);

			// lblElevation
			lblElevation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblElevation.AutoSize = true;
			lblElevation.Location = new Point(-118, 2);
			lblElevation.Name = "lblElevation";
			lblElevation.Size = new Size(54, 13);
			lblElevation.TabIndex = 43;
			lblElevation.Text = "Elevation:";

			// txtRollbackExceptions
			txtRollbackExceptions.Location = new Point(269, 84);
			txtRollbackExceptions.Name = "txtRollbackExceptions";
			txtRollbackExceptions.PromptText = "comma separated list (e.g. 5, 12, 34)";
			txtRollbackExceptions.Size = new Size(186, 20);
			txtRollbackExceptions.TabIndex = 6;
			txtRollbackExceptions.TextChanged += new EventHandler(txtRollbackExceptions_TextChanged);

			// chkRollbackOnExecFailure
			chkRollbackOnExecFailure.AutoSize = true;
			chkRollbackOnExecFailure.FlatStyle = FlatStyle.System;
			chkRollbackOnExecFailure.Location = new Point(9, 85);
			chkRollbackOnExecFailure.Name = "chkRollbackOnExecFailure";
			chkRollbackOnExecFailure.Size = new Size(272, 18);
			chkRollbackOnExecFailure.TabIndex = 5;
			chkRollbackOnExecFailure.Text = "Rollback update on non-zero return codes, except:";
			chkRollbackOnExecFailure.CheckedChanged += new EventHandler(chkRollbackOnExecFailure_CheckedChanged);

			// cmbExecuteStartStyle
			cmbExecuteStartStyle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmbExecuteStartStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbExecuteStartStyle.FormattingEnabled = true;
			cmbExecuteStartStyle.Items.AddRange(new object[] {
				"Normal",
				"Hidden",
				"Minimized",
				"Maximized"});
			cmbExecuteStartStyle.Location = new Point(-193, 0);
			cmbExecuteStartStyle.Name = "cmbExecuteStartStyle";
			cmbExecuteStartStyle.Size = new Size(72, 21);
			cmbExecuteStartStyle.TabIndex = 1;
			cmbExecuteStartStyle.SelectedIndexChanged += new EventHandler(cmbExecuteStartStyle_SelectedIndexChanged);

			// lblExecuteStartStyle
			lblExecuteStartStyle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblExecuteStartStyle.AutoSize = true;
			lblExecuteStartStyle.Location = new Point(-247, 2);
			lblExecuteStartStyle.Name = "lblExecuteStartStyle";
			lblExecuteStartStyle.Size = new Size(56, 13);
			lblExecuteStartStyle.TabIndex = 41;
			lblExecuteStartStyle.Text = "Start style:";

			// txtCommandLineSwitches
			txtCommandLineSwitches.Location = new Point(140, 109);
			txtCommandLineSwitches.Name = "txtCommandLineSwitches";
			txtCommandLineSwitches.Size = new Size(248, 20);
			txtCommandLineSwitches.TabIndex = 7;
			txtCommandLineSwitches.TextChanged += new EventHandler(txtCommandLineSwitches_TextChanged);

			// chkWaitForExecution
			chkWaitForExecution.AutoSize = true;
			chkWaitForExecution.FlatStyle = FlatStyle.System;
			chkWaitForExecution.Location = new Point(9, 65);
			chkWaitForExecution.Name = "chkWaitForExecution";
			chkWaitForExecution.Size = new Size(245, 18);
			chkWaitForExecution.TabIndex = 4;
			chkWaitForExecution.Text = "Wait for execution to finish before continuing.";
			chkWaitForExecution.CheckedChanged += new EventHandler(chkWaitForExecution_CheckedChanged);

			// radioAfterUpdate
			radioAfterUpdate.AutoSize = true;
			radioAfterUpdate.FlatStyle = FlatStyle.System;
			radioAfterUpdate.Location = new Point(27, 42);
			radioAfterUpdate.Name = "radioAfterUpdate";
			radioAfterUpdate.Size = new Size(155, 18);
			radioAfterUpdate.TabIndex = 3;
			radioAfterUpdate.Text = "after updating is complete.";

			// radioBeforeUpdate
			radioBeforeUpdate.AutoSize = true;
			radioBeforeUpdate.Checked = true;
			radioBeforeUpdate.FlatStyle = FlatStyle.System;
			radioBeforeUpdate.Location = new Point(27, 21);
			radioBeforeUpdate.Name = "radioBeforeUpdate";
			radioBeforeUpdate.Size = new Size(161, 18);
			radioBeforeUpdate.TabIndex = 2;
			radioBeforeUpdate.TabStop = true;
			radioBeforeUpdate.Text = "before updating has begun.";
			radioBeforeUpdate.CheckedChanged += new EventHandler(radioBeforeUpdate_CheckedChanged);

			// chkExecuteFile
			chkExecuteFile.AutoSize = true;
			chkExecuteFile.FlatStyle = FlatStyle.System;
			chkExecuteFile.Location = new Point(9, 0);
			chkExecuteFile.Name = "chkExecuteFile";
			chkExecuteFile.Size = new Size(87, 18);
			chkExecuteFile.TabIndex = 0;
			chkExecuteFile.Text = "Execute file";
			chkExecuteFile.CheckedChanged += new EventHandler(chkExecuteFile_CheckedChanged);

			// lblCommandLineSwitches
			lblCommandLineSwitches.AutoSize = true;
			lblCommandLineSwitches.Location = new Point(9, 112);
			lblCommandLineSwitches.Name = "lblCommandLineSwitches";
			lblCommandLineSwitches.Size = new Size(120, 13);
			lblCommandLineSwitches.TabIndex = 29;
			lblCommandLineSwitches.Text = "Command line switches:";

			// btnAddFolder
			btnAddFolder.AutoSize = true;
			btnAddFolder.Image = Resources.add_folder;
			btnAddFolder.ImageAlign = ContentAlignment.MiddleLeft;
			btnAddFolder.Location = new Point(306, 31);
			btnAddFolder.Name = "btnAddFolder";
			btnAddFolder.Size = new Size(87, 24);
			btnAddFolder.TabIndex = 2;
			btnAddFolder.Text = "Add folder";
			btnAddFolder.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnAddFolder.Click += new EventHandler(btnAddFolder_Click);

			// lblFandF_Filename
			lblFandF_Filename.AutoSize = true;
			lblFandF_Filename.Location = new Point(9, 188);
			lblFandF_Filename.Name = "lblFandF_Filename";
			lblFandF_Filename.Size = new Size(55, 13);
			lblFandF_Filename.TabIndex = 28;
			lblFandF_Filename.Text = "File name:";

			// txtFandF_Filename
			txtFandF_Filename.Location = new Point(95, 185);
			txtFandF_Filename.Name = "txtFandF_Filename";
			txtFandF_Filename.Size = new Size(248, 20);
			txtFandF_Filename.TabIndex = 5;
			txtFandF_Filename.KeyDown += new KeyEventHandler(txtFandF_Filename_KeyDown);
			txtFandF_Filename.Leave += new EventHandler(txtFandF_Filename_Leave);

			// lblFandF_LocalPath
			lblFandF_LocalPath.AutoSize = true;
			lblFandF_LocalPath.Location = new Point(9, 215);
			lblFandF_LocalPath.Name = "lblFandF_LocalPath";
			lblFandF_LocalPath.Size = new Size(69, 13);
			lblFandF_LocalPath.TabIndex = 30;
			lblFandF_LocalPath.Text = "Path on disk:";

			// panClientTheme
			panClientTheme.Controls.Add(grpNewTheme);
			panClientTheme.Controls.Add(btnRemoveTheme);
			panClientTheme.Controls.Add(overlayHeader);
			panClientTheme.Controls.Add(btnEditTheme);
			panClientTheme.Controls.Add(cmbThemes);
			panClientTheme.Controls.Add(overlayWelcome);
			panClientTheme.Controls.Add(lblThemeChoose);
			panClientTheme.Controls.Add(btnNewTheme);
			panClientTheme.Location = new Point(147, 134);
			panClientTheme.Name = "panClientTheme";
			panClientTheme.Size = new Size(29, 26);
			panClientTheme.TabIndex = 1;
			panClientTheme.Visible = false;
			panClientTheme.Layout += new LayoutEventHandler(CurrentPanel_Layout);

			// grpNewTheme
			grpNewTheme.BackColor = SystemColors.Control;
			grpNewTheme.Controls.Add(chkThemeHideHeaderDiv);
			grpNewTheme.Controls.Add(lblHeaderTitle);
			grpNewTheme.Controls.Add(lblHeaderTextColor);
			grpNewTheme.Controls.Add(cmbHeaderTextColor);
			grpNewTheme.Controls.Add(lblHeaderTextIndent);
			grpNewTheme.Controls.Add(txtHeaderTextIndent);
			grpNewTheme.Controls.Add(lblThemeName);
			grpNewTheme.Controls.Add(btnDiscardTheme);
			grpNewTheme.Controls.Add(lblHeaderAlign);
			grpNewTheme.Controls.Add(lblSideImg);
			grpNewTheme.Controls.Add(txtThemeName);
			grpNewTheme.Controls.Add(btnAddApplyTheme);
			grpNewTheme.Controls.Add(cmbHeaderAlign);
			grpNewTheme.Controls.Add(lblTopImg);
			grpNewTheme.Controls.Add(btnBrowseTopImg);
			grpNewTheme.Controls.Add(txtTopImg);
			grpNewTheme.Controls.Add(txtSideImg);
			grpNewTheme.Controls.Add(btnBrowseSideImg);
			grpNewTheme.Location = new Point(15, 250);
			grpNewTheme.Name = "grpNewTheme";
			grpNewTheme.Size = new Size(536, 198);
			grpNewTheme.TabIndex = 5;
			grpNewTheme.Visible = false;

			// chkThemeHideHeaderDiv
			chkThemeHideHeaderDiv.AutoSize = true;
			chkThemeHideHeaderDiv.FlatStyle = FlatStyle.System;
			chkThemeHideHeaderDiv.Location = new Point(290, 149);
			chkThemeHideHeaderDiv.Name = "chkThemeHideHeaderDiv";
			chkThemeHideHeaderDiv.Size = new Size(123, 18);
			chkThemeHideHeaderDiv.TabIndex = 28;
			chkThemeHideHeaderDiv.Text = "Hide bottom divider";
			chkThemeHideHeaderDiv.UseVisualStyleBackColor = true;
			chkThemeHideHeaderDiv.CheckedChanged += new EventHandler(chkThemeHideHeaderDiv_CheckedChanged);

			// lblHeaderTitle
			lblHeaderTitle.AutoSize = true;
			lblHeaderTitle.Location = new Point(0, 118);
			lblHeaderTitle.Name = "lblHeaderTitle";
			lblHeaderTitle.Size = new Size(84, 13);
			lblHeaderTitle.TabIndex = 27;
			lblHeaderTitle.Text = "Header settings:";

			// lblHeaderTextColor
			lblHeaderTextColor.AutoSize = true;
			lblHeaderTextColor.Location = new Point(102, 151);
			lblHeaderTextColor.Name = "lblHeaderTextColor";
			lblHeaderTextColor.Size = new Size(57, 13);
			lblHeaderTextColor.TabIndex = 26;
			lblHeaderTextColor.Text = "Text color:";

			// cmbHeaderTextColor
			cmbHeaderTextColor.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbHeaderTextColor.FormattingEnabled = true;
			cmbHeaderTextColor.Items.AddRange(new object[] {
				"Black",
				"White"});
			cmbHeaderTextColor.Location = new Point(198, 148);
			cmbHeaderTextColor.Name = "cmbHeaderTextColor";
			cmbHeaderTextColor.Size = new Size(71, 21);
			cmbHeaderTextColor.TabIndex = 7;
			cmbHeaderTextColor.SelectedIndexChanged += new EventHandler(cmbHeaderTextColor_SelectedIndexChanged);

			// lblHeaderTextIndent
			lblHeaderTextIndent.AutoSize = true;
			lblHeaderTextIndent.Location = new Point(287, 117);
			lblHeaderTextIndent.Name = "lblHeaderTextIndent";
			lblHeaderTextIndent.Size = new Size(63, 13);
			lblHeaderTextIndent.TabIndex = 24;
			lblHeaderTextIndent.Text = "Text indent:";

			// txtHeaderTextIndent
			txtHeaderTextIndent.EnableFiltering = true;
			txtHeaderTextIndent.Location = new Point(359, 115);
			txtHeaderTextIndent.Name = "txtHeaderTextIndent";
			txtHeaderTextIndent.PositiveNumbersOnly = true;
			txtHeaderTextIndent.Size = new Size(61, 20);
			txtHeaderTextIndent.TabIndex = 6;
			txtHeaderTextIndent.TextChanged += new EventHandler(txtHeaderTextIndent_TextChanged);

			// lblThemeName
			lblThemeName.AutoSize = true;
			lblThemeName.Location = new Point(0, 32);
			lblThemeName.Name = "lblThemeName";
			lblThemeName.Size = new Size(72, 13);
			lblThemeName.TabIndex = 16;
			lblThemeName.Text = "Theme name:";

			// btnDiscardTheme
			btnDiscardTheme.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnDiscardTheme.AutoSize = true;
			btnDiscardTheme.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnDiscardTheme.Image = Resources.discard_changes;
			btnDiscardTheme.ImageAlign = ContentAlignment.MiddleLeft;
			btnDiscardTheme.Location = new Point(423, 173);
			btnDiscardTheme.Name = "btnDiscardTheme";
			btnDiscardTheme.Size = new Size(113, 23);
			btnDiscardTheme.TabIndex = 9;
			btnDiscardTheme.Text = "Discard changes";
			btnDiscardTheme.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnDiscardTheme.Click += new EventHandler(btnDiscardTheme_Click);

			// lblHeaderAlign
			lblHeaderAlign.AutoSize = true;
			lblHeaderAlign.Location = new Point(102, 118);
			lblHeaderAlign.Name = "lblHeaderAlign";
			lblHeaderAlign.Size = new Size(87, 13);
			lblHeaderAlign.TabIndex = 14;
			lblHeaderAlign.Text = "Image alignment:";

			// lblSideImg
			lblSideImg.AutoSize = true;
			lblSideImg.Location = new Point(0, 59);
			lblSideImg.Name = "lblSideImg";
			lblSideImg.Size = new Size(68, 13);
			lblSideImg.TabIndex = 0;
			lblSideImg.Text = "Finish image:";

			// txtThemeName
			txtThemeName.ForeColor = SystemColors.ControlText;
			txtThemeName.Location = new Point(84, 30);
			txtThemeName.Name = "txtThemeName";
			txtThemeName.Size = new Size(164, 20);
			txtThemeName.TabIndex = 0;
			txtThemeName.TextChanged += new EventHandler(txtTemplateName_TextChanged);

			// btnAddApplyTheme
			btnAddApplyTheme.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnAddApplyTheme.AutoSize = true;
			btnAddApplyTheme.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnAddApplyTheme.Image = Resources.accept_changes;
			btnAddApplyTheme.ImageAlign = ContentAlignment.MiddleLeft;
			btnAddApplyTheme.Location = new Point(338, 173);
			btnAddApplyTheme.Name = "btnAddApplyTheme";
			btnAddApplyTheme.Size = new Size(84, 23);
			btnAddApplyTheme.TabIndex = 8;
			btnAddApplyTheme.Text = "Add theme";
			btnAddApplyTheme.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnAddApplyTheme.Click += new EventHandler(btnAddApplyTheme_Click);

			// cmbHeaderAlign
			cmbHeaderAlign.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbHeaderAlign.FormattingEnabled = true;
			cmbHeaderAlign.Items.AddRange(new object[] {
				"Left",
				"Right",
				"Fill"});
			cmbHeaderAlign.Location = new Point(198, 115);
			cmbHeaderAlign.Name = "cmbHeaderAlign";
			cmbHeaderAlign.Size = new Size(71, 21);
			cmbHeaderAlign.TabIndex = 5;
			cmbHeaderAlign.SelectedIndexChanged += new EventHandler(cmbHeaderAlign_SelectedIndexChanged);

			// lblTopImg
			lblTopImg.AutoSize = true;
			lblTopImg.Location = new Point(0, 87);
			lblTopImg.Name = "lblTopImg";
			lblTopImg.Size = new Size(76, 13);
			lblTopImg.TabIndex = 1;
			lblTopImg.Text = "Header image:";

			// btnBrowseTopImg
			btnBrowseTopImg.FlatStyle = FlatStyle.System;
			btnBrowseTopImg.Location = new Point(255, 84);
			btnBrowseTopImg.Name = "btnBrowseTopImg";
			btnBrowseTopImg.Size = new Size(66, 21);
			btnBrowseTopImg.TabIndex = 4;
			btnBrowseTopImg.Text = "Browse...";
			btnBrowseTopImg.UseVisualStyleBackColor = true;
			btnBrowseTopImg.Click += new EventHandler(btnBrowseTopImg_Click);

			// txtTopImg
			txtTopImg.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			txtTopImg.AutoCompleteSource = AutoCompleteSource.FileSystem;
			txtTopImg.Location = new Point(85, 85);
			txtTopImg.Name = "txtTopImg";
			txtTopImg.PromptText = "Width: ≤ 500, Height: 57 pixels";
			txtTopImg.Size = new Size(164, 20);
			txtTopImg.TabIndex = 3;
			txtTopImg.TextChanged += new EventHandler(txtTopImg_TextChanged);

			// txtSideImg
			txtSideImg.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			txtSideImg.AutoCompleteSource = AutoCompleteSource.FileSystem;
			txtSideImg.Location = new Point(85, 57);
			txtSideImg.Name = "txtSideImg";
			txtSideImg.PromptText = "Width: 164, Height: 314 pixels";
			txtSideImg.Size = new Size(164, 20);
			txtSideImg.TabIndex = 1;
			txtSideImg.TextChanged += new EventHandler(txtSideImg_TextChanged);

			// btnBrowseSideImg
			btnBrowseSideImg.FlatStyle = FlatStyle.System;
			btnBrowseSideImg.Location = new Point(255, 56);
			btnBrowseSideImg.Name = "btnBrowseSideImg";
			btnBrowseSideImg.Size = new Size(66, 21);
			btnBrowseSideImg.TabIndex = 2;
			btnBrowseSideImg.Text = "Browse...";
			btnBrowseSideImg.UseVisualStyleBackColor = true;
			btnBrowseSideImg.Click += new EventHandler(btnBrowseSideImg_Click);

			// btnRemoveTheme
			btnRemoveTheme.AutoSize = true;
		}
	}
}
