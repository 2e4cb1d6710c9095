/*
 * Tests frmMain's version designer by calling its private handlers through Gui and reading its
 * private fields. Each test builds a project, then changes versions, files, folders, shortcuts,
 * registry changes or service actions. It checks the tree or tab captions, the Project's data, and
 * the undo and redo steps those changes leave. The helpers below play the parts a user would:
 * label edits, drops of outside files, drags between nodes and answers to the replace dialog.
 * Timers answer modal dialogs while the handler that opened them is still running. The last tests
 * save through the save dialog, then reopen the file in a second Gui.Run and check what was kept.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using wyUpdate.Common;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>
    /// The designer's version jobs, driven through frmMain's own handlers: versions, their files
    /// and folders, registry changes and service actions, undo and redo, save and open.
    /// </summary>
    public class DesignerVersionTests
    {
        static Project Proj(frmMain form)
        {
            // The last project in the form's list is the one the test made or opened.
            return Gui.Field<List<Project>>(form, "Projects").Last();
        }

        static string[] Versions(frmMain form)
        {
            return Proj(form).Revisions.Select(r => r.Version).ToArray();
        }

        static string[] Tabs(frmMain form)
        {
            // Tab captions in the order the strip shows them.
            return Gui.Field<wyDay.Controls.TabStrip>(form, "RevisionsTabStrip").Tabs.Cast<Control>().Select(t => t.Text).ToArray();
        }

        static void Set(object target, string field, object value)
        {
            // Sets a private instance field by reflection. It is used to pick which version the
            // context menu acts on through RevisionContextOver.
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }

        static void Show(frmMain form, int item)
        {
            // Selects item `item` in the toolbox's group 1. As used here, 0 shows versions, 1
            // files, 2 registry and 3 update actions. DoEvents lets the newly shown panel load.
            Gui.Field<wyDay.Controls.IupToolbox>(form, "designerToolbox").Select(1, item);
            Application.DoEvents();
        }

        [Fact]
        public void VersionsAreAddedRenumberedInOrderRemovedAndUndone()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 0);

                    Gui.Click(form, "RevisionsTabStrip_NewTabClick");
                    Gui.Click(form, "RevisionsTabStrip_NewTabClick");
                    // A new project starts with version 1.0, and each new tab adds the next minor
                    // version.
                    Assert.Equal(new[] { "1.0", "1.1", "1.2" }, Versions(form));

                    Gui.Field<TextBox>(form, "txtChanges").Text = "Fixed the thing";
                    Assert.Equal("Fixed the thing", Proj(form).Revisions[2].Changes);

                    Gui.Field<wyDay.Controls.TabStrip>(form, "RevisionsTabStrip").Select(0);
                    Application.DoEvents();
                    Gui.Field<TextBox>(form, "txtCurrentVersion").Text = "1.5";
                    // Versions stay sorted. Changing 1.0 to 1.5 moves it to the end, giving 1.1,
                    // 1.2 and 1.5.
                    Assert.Equal(new[] { "1.1", "1.2", "1.5" }, Versions(form));

                    Set(form, "RevisionContextOver", 1);
                    // RevisionContextOver set to 1 makes the menu remove 1.2, the version at index
                    // 1.
                    Gui.Click(form, "mnuRemoveVersion_Click");
                    Assert.Equal(new[] { "1.1", "1.5" }, Versions(form));
                    Assert.Equal(new[] { "1.1", "1.5" }, Tabs(form));

                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "1.1", "1.2", "1.5" }, Versions(form));
                    // Undoing the removal brings 1.2 back with its changes text, now at index 1
                    // because 1.5 sorts after it.
                    Assert.Equal("Fixed the thing", Proj(form).Revisions[1].Changes);
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "1.0", "1.1", "1.2" }, Versions(form));
                    Assert.Equal(new[] { "1.0", "1.1", "1.2" }, Tabs(form));
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.True(string.IsNullOrEmpty(Proj(form).Revisions[2].Changes));
                    // Four undos take back, in order: the removal, the renumbering, the changes
                    // text and the second new tab.
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "1.0", "1.1" }, Versions(form));

                    Gui.Click(form, "mnuRedo_Click");
                    Gui.Click(form, "mnuRedo_Click");
                    Gui.Click(form, "mnuRedo_Click");
                    Gui.Click(form, "mnuRedo_Click");
                    // Four redos reapply all of them, and the tabs follow the data.
                    Assert.Equal(new[] { "1.1", "1.5" }, Versions(form));
                    Assert.Equal(new[] { "1.1", "1.5" }, Tabs(form));
                });
        }

        [Fact]
        public void RemovingTheSelectedVersionLeavesTheOtherTabsTheirCaptionsThroughUndoAndRedo()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 0);
                    Gui.Click(form, "RevisionsTabStrip_NewTabClick");
                    Gui.Click(form, "RevisionsTabStrip_NewTabClick");
                    var strip = Gui.Field<wyDay.Controls.TabStrip>(form, "RevisionsTabStrip");
                    strip.Select(0);
                    Application.DoEvents();

                    Set(form, "RevisionContextOver", 0);
                    Gui.Click(form, "mnuRemoveVersion_Click");
                    Assert.Equal(new[] { "1.1", "1.2" }, Tabs(form));
                    // After the selected first version is removed, the version box shows the
                    // version of the tab now selected.
                    Assert.Equal("1.1", Gui.Field<TextBox>(form, "txtCurrentVersion").Text);

                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "1.0", "1.1", "1.2" }, Tabs(form));
                    // Undo puts the version back and renumbers RevisionIndex to match the
                    // positions again.
                    Assert.Equal(new[] { 0, 1, 2 }, Proj(form).Revisions.Select(r => r.RevisionIndex).ToArray());

                    Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal(new[] { "1.1", "1.2" }, Tabs(form));
                    Assert.Equal(new[] { "1.1", "1.2" }, Versions(form));
                    // After redo, the version box still matches the selected tab's caption.
                    Assert.Equal(strip.Tabs[strip.SelectedIndex].Text, Gui.Field<TextBox>(form, "txtCurrentVersion").Text);
                });
        }

        [Fact]
        public void FilesChosenInTheFileDialogAreAddedAndUndone()
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/a.txt", "a");
                box.Write("v1/b.txt", "b");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 1);
                    Gui.Answering("DialogForm", f =>
                    {
                        // The first combo with empty text is taken as the dialog's file name box.
                        // Two quoted paths in it choose both files at once.
                        Find<ComboBox>(f, c => c.Text == "").Text = "\"" + dir + "/v1/a.txt\" \"" + dir + "/v1/b.txt\"";
                        Find<Button>(f, b => b.Text == "Open").PerformClick();
                    }, () => Gui.Click(form, "btnAddFiles_Click"));

                    TreeNode root = Gui.Field<TreeView>(form, "treeFiles").Nodes[0];
                    Assert.Equal(new[] { "a.txt", "b.txt" }, Names(root));
                    // CompletePath keeps the full path of the file as it was chosen.
                    Assert.Equal(System.IO.Path.Combine(dir, "v1/b.txt"), ((FileFolderInfo)root.Nodes[1].Tag).CompletePath);

                    Gui.Click(form, "mnuUndo_Click");
                    // Both files came in one step, so one undo removes both.
                    Assert.Empty(Names(root));
                    Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal(new[] { "a.txt", "b.txt" }, Names(root));
                });
            }
        }

        [Theory]
        [InlineData(new[] { "&Replace", "&Replace" }, "v2", true)]
        [InlineData(new[] { "&Replace", "&Skip" }, "v1", true)]
        [InlineData(new[] { "&Skip" }, "v1", false)]
        public void AFolderDroppedWithItsContentsAsksBeforeReplacing(string[] answers, string appFrom, bool newAdded)
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/bin/app.exe", "1");
                box.Write("v1/bin/lib/x.dll", "1");
                box.Write("v2/bin/app.exe", "2");
                box.Write("v2/bin/new.txt", "2");
                // The case is passed in as lines: each answer to the replace dialog, then which
                // version's app.exe should remain, then whether new.txt should be added.
                box.Write("case.txt", string.Join("\n", answers) + "\n" + appFrom + "\n" + newAdded);
                Gui.Run(box, (form, dir) =>
                {
                    string[] c = System.IO.File.ReadAllLines(dir + "/case.txt");
                    Gui.Click(form, "NewProject");
                    Show(form, 1);
                    TreeNode root = Gui.Field<TreeView>(form, "treeFiles").Nodes[0];

                    DropFiles(form, root, dir + "/v1/bin");
                    TreeNode bin = root.Nodes[0];
                    // The dropped folder arrives with its contents; "lib" is listed before
                    // "app.exe".
                    Assert.Equal(new[] { "lib", "app.exe" }, Names(bin));
                    Assert.Equal(new[] { "x.dll" }, Names(bin.Nodes[0]));

                    bool added = bool.Parse(c[c.Length - 1]);
                    // The answers are every line except the last two. Dropping v2/bin onto the
                    // root, where bin already exists, opens the replace dialog.
                    Replying(c.Take(c.Length - 2).ToArray(), () => DropFiles(form, root, dir + "/v2/bin"));
                    Assert.Single(root.Nodes);
                    // Only bin stays under the root. The second drop merges into it, so lib
                    // remains in every case. With a single Skip nothing is added; in the other
                    // cases new.txt joins.
                    Assert.Equal(added ? new[] { "lib", "app.exe", "new.txt" } : new[] { "lib", "app.exe" }, Names(bin));
                    // app.exe points into v2 after two Replace answers, and stays with v1 when the
                    // second answer is Skip.
                    Assert.Equal(dir + "/" + c[c.Length - 2] + "/bin/app.exe", Path(bin, "app.exe"));
                    // a drop that added nothing leaves no undo step
                    Assert.Equal(added ? 2 : 1, Proj(form).UndoStack.Count);

                    if (added)
                        Gui.Click(form, "mnuUndo_Click");
                    // Undoing the second drop keeps the same bin node under the root and restores
                    // its v1 contents.
                    Assert.Same(root, bin.Parent);
                    Assert.Equal(new[] { "lib", "app.exe" }, Names(bin));
                    Assert.Equal(dir + "/v1/bin/app.exe", Path(bin, "app.exe"));
                    // The next undo takes back the first drop.
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Empty(root.Nodes);
                });
            }
        }

        [Fact]
        public void ConflictsAreNamesTakenByAnItemOfTheSameTypeWhateverTheCase()
        {
            var folder = new TreeNode();
            foreach (var item in new[] { new FileFolderInfo("Bin", FileFolderType.Folder), new FileFolderInfo("App.exe", FileFolderType.File), new FileFolderInfo("readme.txt", FileFolderType.File) })
                folder.Nodes.Add(new TreeNode(item.Name) { Tag = item });
            // NumberOfConflicts is private and static, so it is called through reflection.
            var count = typeof(frmMain).GetMethod("NumberOfConflicts", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

            var conflicts = new List<TreeNode>();
            var files = new List<string> { "/x/app.EXE", "/x/new.txt", "/x/bin", "/y/README.txt" };
            // It returns the indexes of the paths whose file name matches a child of the same
            // type, ignoring case; the folder part of the path does not count. Files: "app.EXE"
            // matches App.exe (0), "README.txt" matches readme.txt (3), and "bin" is skipped
            // because Bin is a folder. Result: [0, 3].
            Assert.Equal(new[] { 0, 3 }, (List<int>)count.Invoke(null, new object[] { folder, FileFolderType.File, files, conflicts }));
            // The matching nodes are appended to conflicts in the same order.
            Assert.Equal(new[] { "App.exe", "readme.txt" }, conflicts.Select(n => n.Text).ToArray());

            conflicts.Clear();
            var dirs = new List<string> { "/x/app.exe", "/x/BIN", "/x/bin2" };
            // For folders, "app.exe" is skipped because that node is a file, "BIN" matches Bin
            // (1), and "bin2" matches nothing.
            Assert.Equal(new[] { 1 }, (List<int>)count.Invoke(null, new object[] { folder, FileFolderType.Folder, dirs, conflicts }));
            Assert.Equal(new[] { "Bin" }, conflicts.Select(n => n.Text).ToArray());
        }

        [Fact]
        public void NewFoldersGetFreeNamesAndAreRenamedInTheTree()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 1);
                    var tree = Gui.Field<TreeView>(form, "treeFiles");
                    TreeNode root = tree.Nodes[0];

                    Gui.Click(form, "btnNewFolder_Click");
                    // The first new folder is renamed to Docs. The second keeps its proposed name,
                    // because EndEdit is given null.
                    EndEdit(tree, "Docs");
                    tree.SelectedNode = root;
                    Gui.Click(form, "btnNewFolder_Click");
                    EndEdit(tree, null);
                    Assert.Equal(new[] { "Docs", "New Folder" }, Names(root));
                    Assert.Equal("New Folder", ((FileFolderInfo)root.Nodes[1].Tag).Name);

                    // a taken name is refused unless the numbered one is accepted
                    Gui.Answering("Form", f => Find<Button>(f, b => b.Text == "Yes").PerformClick(), () => EndEditOf(tree, root.Nodes[1], "docs"));
                    Assert.Equal(new[] { "Docs", "docs (2)" }, Names(root));

                    // Each creation and each rename that changed a name is its own step: create,
                    // rename to Docs, create, rename to "docs (2)". Keeping the proposed name
                    // added no step.
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "Docs", "New Folder" }, Names(root));
                    Gui.Click(form, "mnuUndo_Click");
                    Gui.Click(form, "mnuUndo_Click");
                    // The second and third undos remove the second folder and then the Docs
                    // rename.
                    Assert.Equal(new[] { "New Folder" }, Names(root));
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Empty(Names(root));
                    for (int i = 0; i < 4; i++)
                        Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal(new[] { "Docs", "docs (2)" }, Names(root));
                    // After the redos, the node captions and the names stored in FileFolderInfo
                    // agree.
                    Assert.Equal(new[] { "Docs", "docs (2)" }, root.Nodes.Cast<TreeNode>().Select(n => ((FileFolderInfo)n.Tag).Name).ToArray());
                });
        }

        [Fact]
        public void TheDeleteKeyRemovesAnItemAndUndoBringsItBack()
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/bin/app.exe", "1");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 1);
                    var tree = Gui.Field<TreeView>(form, "treeFiles");
                    TreeNode root = tree.Nodes[0];
                    DropFiles(form, root, dir + "/v1/bin");
                    TreeNode bin = root.Nodes[0];

                    tree.SelectedNode = bin;
                    // Both key events are raised; the item is gone once they have run.
                    Gui.Call(form, "treeFiles_KeyDown", tree, new KeyEventArgs(Keys.Delete));
                    Gui.Call(form, "treeFiles_KeyUp", tree, new KeyEventArgs(Keys.Delete));
                    Assert.Empty(root.Nodes);

                    // the predefined folders stay
                    tree.SelectedNode = root;
                    // Delete on the root folder leaves it in the tree.
                    Gui.Call(form, "treeFiles_KeyDown", tree, new KeyEventArgs(Keys.Delete));
                    Assert.Same(tree, root.TreeView);

                    Gui.Click(form, "mnuUndo_Click");
                    // Undo puts back the same node object, with its children.
                    Assert.Same(bin, root.Nodes.Cast<TreeNode>().Single());
                    Assert.Equal(new[] { "app.exe" }, Names(bin));
                    Gui.Click(form, "mnuRedo_Click");
                    Assert.Empty(root.Nodes);
                });
            }
        }

        [Fact]
        public void ItemsDraggedOntoAFolderMoveThereAndBack()
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/bin/lib/x.dll", "1");
                box.Write("v1/bin/app.exe", "1");
                box.Write("v1/docs/app.exe", "2");
                box.Write("v1/docs/readme.txt", "2");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 1);
                    var tree = Gui.Field<TreeView>(form, "treeFiles");
                    TreeNode root = tree.Nodes[0];
                    DropFiles(form, root, dir + "/v1/bin", dir + "/v1/docs");
                    TreeNode bin = root.Nodes[0], docs = root.Nodes[1];
                    // The nodes are expanded so that their bounds are valid when Drop computes the
                    // point to drop on.
                    bin.ExpandAll();
                    docs.Expand();
                    TreeNode readme = docs.Nodes[1];

                    // readme.txt moves from docs into bin.
                    DragNode(form, readme, bin);
                    Assert.Equal(new[] { "lib", "app.exe", "readme.txt" }, Names(bin));
                    Assert.Equal(new[] { "app.exe" }, Names(docs));

                    // into its own subtree or where it already is: nothing moves, nothing to undo
                    DragNode(form, bin, bin.Nodes[0]);
                    DragNode(form, readme, bin);
                    Assert.Same(root, bin.Parent);

                    // a name taken in the target asks, and Skip leaves both where they are
                    Replying(new[] { "&Skip" }, () => DragNode(form, docs.Nodes[0], bin));
                    Assert.Equal(new[] { "app.exe" }, Names(docs));
                    Replying(new[] { "&Replace" }, () => DragNode(form, docs.Nodes[0], bin));
                    Assert.Empty(docs.Nodes);
                    // With Replace, docs' app.exe takes the place of bin's.
                    Assert.Equal(dir + "/v1/docs/app.exe", Path(bin, "app.exe"));

                    Gui.Click(form, "mnuUndo_Click");
                    // The first undo restores both app.exe files. The second undo takes readme
                    // back to docs.
                    Assert.Equal(dir + "/v1/bin/app.exe", Path(bin, "app.exe"));
                    Assert.Equal(dir + "/v1/docs/app.exe", Path(docs, "app.exe"));
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "lib", "app.exe" }, Names(bin));
                    Assert.Equal(new[] { "app.exe", "readme.txt" }, Names(docs));
                    Gui.Click(form, "mnuRedo_Click");
                    Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal(new[] { "lib", "app.exe", "readme.txt" }, Names(bin));
                    Assert.Empty(docs.Nodes);
                });
            }
        }

        [Fact]
        public void FilePropertiesAreSetAndUndone()
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/app.exe", "1");
                box.Write("v1/com.dll", "1");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 1);
                    var tree = Gui.Field<TreeView>(form, "treeFiles");
                    TreeNode root = tree.Nodes[0];
                    DropFiles(form, root, dir + "/v1/app.exe", dir + "/v1/com.dll");

                    tree.SelectedNode = root.Nodes[0];
                    // DoEvents lets the properties panel load for the selected file before its
                    // controls are set.
                    Application.DoEvents();
                    Gui.Field<CheckBox>(form, "chkExecuteFile").Checked = true;
                    Gui.Field<TextBox>(form, "txtCommandLineSwitches").Text = "-quiet";
                    Gui.Field<ComboBox>(form, "cmbElevation").SelectedIndex = 1;
                    var app = (FileFolderInfo)root.Nodes[0].Tag;
                    // Each control change is written straight into the file's FileFolderInfo.
                    Assert.Equal(new object[] { true, "-quiet", ElevationType.Elevated }, new object[] { app.ExecuteFile, app.CommandLineSwitch, app.ElevationType });

                    tree.SelectedNode = root.Nodes[1];
                    Application.DoEvents();
                    Gui.Field<CheckBox>(form, "chkRegisterCOMDll").Checked = true;
                    Assert.True(((FileFolderInfo)root.Nodes[1].Tag).RegisterCOM);

                    Gui.Click(form, "mnuUndo_Click");
                    // Each of the four property changes is a separate step, undone newest first.
                    // The nodes are looked up by name again after each undo.
                    Assert.False(((FileFolderInfo)Node(root, "com.dll").Tag).RegisterCOM);
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(ElevationType.SameAswyUpdate, ((FileFolderInfo)Node(root, "app.exe").Tag).ElevationType);
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.True(string.IsNullOrEmpty(((FileFolderInfo)Node(root, "app.exe").Tag).CommandLineSwitch));
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.False(((FileFolderInfo)Node(root, "app.exe").Tag).ExecuteFile);
                    // The last undo also clears the checkbox shown for the selected file.
                    Assert.False(Gui.Field<CheckBox>(form, "chkExecuteFile").Checked);

                    for (int i = 0; i < 4; i++)
                        Gui.Click(form, "mnuRedo_Click");
                    app = (FileFolderInfo)Node(root, "app.exe").Tag;
                    Assert.Equal(new object[] { true, "-quiet", ElevationType.Elevated }, new object[] { app.ExecuteFile, app.CommandLineSwitch, app.ElevationType });
                    Assert.True(((FileFolderInfo)Node(root, "com.dll").Tag).RegisterCOM);
                });
            }
        }

        [Fact]
        public void AShortcutIsMadeToAFileRenamedEditedAndUndone()
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/bin/app.exe", "1");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 1);
                    var tree = Gui.Field<TreeView>(form, "treeFiles");
                    TreeNode root = tree.Nodes[0];
                    DropFiles(form, root, dir + "/v1/bin");
                    TreeNode bin = root.Nodes[0];
                    bin.Expand();
                    tree.SelectedNode = bin.Nodes[0];

                    // The shortcut is made beside the selected file, and a label edit is opened
                    // for its name.
                    Gui.Click(form, "mnuCreateShortcut_Click");
                    EndEdit(tree, "Start app.lnk");
                    var lnk = (FileFolderInfo)Node(bin, "Start app.lnk").Tag;
                    // The shortcut points at the file through %basedir%, with the file's folder as
                    // its working directory.
                    Assert.Equal(@"%basedir%\bin\app.exe", lnk.ShortcutInfo.Path);
                    Assert.Equal(@"%basedir%\bin", lnk.ShortcutInfo.WorkingDirectory);
                    Assert.True(Gui.Field<Control>(form, "panShortcutInfo").Visible);
                    Gui.Field<TextBox>(form, "txtShortcutDescription").Text = "Starts the app";
                    Assert.Equal("Starts the app", ((FileFolderInfo)Node(bin, "Start app.lnk").Tag).ShortcutInfo.Description);

                    Gui.Click(form, "mnuUndo_Click");
                    Assert.True(string.IsNullOrEmpty(((FileFolderInfo)Node(bin, "Start app.lnk").Tag).ShortcutInfo.Description));
                    Gui.Click(form, "mnuUndo_Click");
                    // Undo steps go back through the description, the rename (the proposed name is
                    // "app.lnk") and then the creation.
                    Assert.Equal(new[] { "app.exe", "app.lnk" }, Names(bin));
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "app.exe" }, Names(bin));
                    for (int i = 0; i < 3; i++)
                        Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal("Starts the app", ((FileFolderInfo)Node(bin, "Start app.lnk").Tag).ShortcutInfo.Description);

                    // with nothing selected, the shortcut goes into the first folder and points at it
                    tree.SelectedNode = null;
                    // With nothing selected, the shortcut goes into the root folder, points at
                    // %basedir% and takes its default name.
                    Gui.Click(form, "mnuCreateShortcut_Click");
                    EndEdit(tree, null);
                    Assert.Equal("%basedir%", ((FileFolderInfo)Node(root, "Your program's folder.lnk").Tag).ShortcutInfo.Path);
                });
            }
        }

        [Fact]
        public void RegistryChangesAreAddedEditedDeletedAndUndone()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 2);
                    var tree = Gui.Field<TreeView>(form, "treeRegistry");
                    // the editor beside the tree gets at least its minimum width from the start
                    Assert.True(Gui.Field<SplitContainer>(form, "regSplit").Panel2.Width >= 270);

                    // As used here, action 2 creates a key and shows as "[CreateKey]", and action
                    // 0 sets a value. Base key 2 shows as HKEY_CURRENT_USER and 3 as
                    // HKEY_LOCAL_MACHINE.
                    AddReg(form, 2, 2, @"Software\Demo", null, 0, null);
                    AddReg(form, 0, 3, @"Software\Demo", "Level", 4, "42");
                    // Regs returns each change's FullPath: the base key, the subkey folders and
                    // the node text, joined by the tree's separator.
                    Assert.Equal(new[] { @"HKEY_CURRENT_USER\Software\Demo\[CreateKey]", @"HKEY_LOCAL_MACHINE\Software\Demo\Level: 42" }, Regs(tree));
                    // Value type 4 stores the text "42" as the number 42.
                    Assert.Equal(42, ((RegChange)Reg(tree, "Level: 42").Tag).ValueData);

                    tree.SelectedNode = Reg(tree, "Level: 42");
                    Gui.Click(form, "btnEditRegMod_Click");
                    Assert.Equal("42", Gui.Field<Control>(form, "txtRegValueData").Text);
                    Gui.Field<Control>(form, "txtRegValueData").Text = "7";
                    // Apply replaces the edited change in place, and its caption changes from
                    // "Level: 42" to "Level: 7".
                    Gui.Click(form, "btnApplyRegChange_Click");
                    Assert.Equal(new[] { @"HKEY_CURRENT_USER\Software\Demo\[CreateKey]", @"HKEY_LOCAL_MACHINE\Software\Demo\Level: 7" }, Regs(tree));

                    tree.SelectedNode = Reg(tree, "[CreateKey]");
                    Gui.Click(form, "btnRemoveRegMod_Click");
                    Assert.Equal(new[] { @"HKEY_LOCAL_MACHINE\Software\Demo\Level: 7" }, Regs(tree));

                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { @"HKEY_CURRENT_USER\Software\Demo\[CreateKey]", @"HKEY_LOCAL_MACHINE\Software\Demo\Level: 7" }, Regs(tree));
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { @"HKEY_CURRENT_USER\Software\Demo\[CreateKey]", @"HKEY_LOCAL_MACHINE\Software\Demo\Level: 42" }, Regs(tree));
                    Gui.Click(form, "mnuUndo_Click");
                    Gui.Click(form, "mnuUndo_Click");
                    // Four steps in all: the removal, the edit and the two additions, undone
                    // newest first.
                    Assert.Empty(Regs(tree));
                    for (int i = 0; i < 4; i++)
                        Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal(new[] { @"HKEY_LOCAL_MACHINE\Software\Demo\Level: 7" }, Regs(tree));

                    // an edit left by selecting another change lands on the change edited, and its
                    // undo finds that change beside a subkey of its key
                    AddReg(form, 0, 3, @"Software\Demo\Sub", "Name", 0, "x");
                    tree.SelectedNode = Reg(tree, "Level: 7");
                    Gui.Click(form, "btnEditRegMod_Click");
                    Gui.Field<Control>(form, "txtRegValueName").Text = "Depth";
                    // Selecting another node ends the edit and commits the rename to "Depth".
                    tree.SelectedNode = Reg(tree, "Name: x");
                    Application.DoEvents();
                    Assert.Equal(new[] { @"HKEY_LOCAL_MACHINE\Software\Demo\Sub\Name: x", @"HKEY_LOCAL_MACHINE\Software\Demo\Depth: 7" }, Regs(tree));
                    Gui.Click(form, "mnuUndo_Click");
                    // One undo finds that change, which now sits beside the Sub key node, and
                    // restores the name Level.
                    Assert.Equal(new[] { @"HKEY_LOCAL_MACHINE\Software\Demo\Sub\Name: x", @"HKEY_LOCAL_MACHINE\Software\Demo\Level: 7" }, Regs(tree));
                });
        }

        [Fact]
        public void ServiceActionsAreAddedEditedDeletedAndUndone()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 3);
                    var list = Gui.Field<TreeView>(form, "lstUpdateActions");

                    // Type index 1 is added first with arguments. Type index 0, added second, is
                    // shown above it.
                    AddAction(form, "btnNewAction_Click", 1, "svc", "-a \"b c\"");
                    AddAction(form, "btnNewAction_Click", 0, "svc", "");
                    // the services stopped before the update are listed above those started after it
                    Assert.Equal(new[] { UpdateActionType.StopService, UpdateActionType.StartService }, Actions(list).Select(a => a.UpdateActionType).ToArray());
                    // The arguments belong to the action now at index 1, which is the StartService
                    // action.
                    Assert.Equal("-a \"b c\"", Actions(list)[1].StartServiceArgs);

                    list.SelectedNode = list.Nodes[0];
                    // Editing the selected StopService action changes only its service name.
                    AddAction(form, "btnEditAction_Click", 0, "other", "");
                    Assert.Equal(new[] { "other", "svc" }, Actions(list).Select(a => a.ServiceName).ToArray());

                    list.SelectedNode = list.Nodes[1];
                    Gui.Click(form, "btnDeleteAction_Click");
                    Assert.Equal(new[] { "other" }, Actions(list).Select(a => a.ServiceName).ToArray());
                    // The tree and the revision's list of update actions stay the same size.
                    Assert.Equal(list.Nodes.Count, Proj(form).Revisions[0].UpdateActions.Count);

                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal(new[] { "other", "svc" }, Actions(list).Select(a => a.ServiceName).ToArray());
                    Gui.Click(form, "mnuUndo_Click");
                    // The undos take back, in turn, the delete, the rename and both additions.
                    Assert.Equal(new[] { "svc", "svc" }, Actions(list).Select(a => a.ServiceName).ToArray());
                    Gui.Click(form, "mnuUndo_Click");
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Empty(list.Nodes);
                    Assert.Empty(Proj(form).Revisions[0].UpdateActions);
                    for (int i = 0; i < 4; i++)
                        Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal(new[] { "other" }, Actions(list).Select(a => a.ServiceName).ToArray());
                    Assert.Equal(list.Nodes.Count, Proj(form).Revisions[0].UpdateActions.Count);
                });
        }

        [Fact]
        public void WhatTheDesignerMadeIsThereWhenTheProjectIsOpenedAgain()
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/bin/app.exe", "1");
                box.Write("v1/bin/lib/x.dll", "1");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Show(form, 0);
                    Gui.Click(form, "RevisionsTabStrip_NewTabClick");
                    // The changes text goes to 1.1, the tab that was just added.
                    Gui.Field<TextBox>(form, "txtChanges").Text = "Second";

                    Show(form, 1);
                    var tree = Gui.Field<TreeView>(form, "treeFiles");
                    DropFiles(form, tree.Nodes[0], dir + "/v1/bin");
                    TreeNode bin = tree.Nodes[0].Nodes[0];
                    bin.Expand();
                    tree.SelectedNode = Node(bin, "app.exe");
                    Application.DoEvents();
                    Gui.Field<CheckBox>(form, "chkExecuteFile").Checked = true;
                    Gui.Field<TextBox>(form, "txtCommandLineSwitches").Text = "-quiet";
                    // The shortcut is made for the selected app.exe and keeps its proposed name,
                    // "app.lnk".
                    Gui.Click(form, "mnuCreateShortcut_Click");
                    EndEdit(tree, null);
                    tree.SelectedNode = bin;
                    Gui.Click(form, "btnNewFolder_Click");
                    EndEdit(tree, "Empty");

                    Show(form, 2);
                    AddReg(form, 0, 2, @"Software\Demo", "Level", 4, "42");
                    Show(form, 3);
                    AddAction(form, "btnNewAction_Click", 0, "svc", "");

                    // Saving to the sandbox lets the second Gui.Run open the same file.
                    SaveAs(form, dir + "/demo.wyp");
                });

                Gui.Run(box, (form, dir) =>
                {
                    // The second run is given demo.wyp, and the project it opens keeps that file
                    // name.
                    Assert.Equal(dir + "/demo.wyp", Proj(form).Filename);
                    Assert.Equal(new[] { "1.0", "1.1" }, Versions(form));
                    Revision r = Proj(form).Revisions[1];
                    Assert.Equal("Second", r.Changes);

                    TreeNode bin = r.FilesFolders[0].Nodes[0];
                    // When reloaded, the folders come before the files, and the empty folder is
                    // kept.
                    Assert.Equal(new[] { "Empty", "lib", "app.exe", "app.lnk" }, Names(bin));
                    Assert.Equal(new[] { "x.dll" }, Names(Node(bin, "lib")));
                    var app = (FileFolderInfo)Node(bin, "app.exe").Tag;
                    // The file's path is stored relative to the project's folder, with
                    // backslashes.
                    Assert.Equal(new object[] { @"v1\bin\app.exe", true, "-quiet" }, new object[] { app.CompletePath, app.ExecuteFile, app.CommandLineSwitch });
                    Assert.Equal(@"%basedir%\bin\app.exe", ((FileFolderInfo)Node(bin, "app.lnk").Tag).ShortcutInfo.Path);

                    UpdateAction stop = (UpdateAction)r.UpdateActions.Single().Tag;
                    Assert.Equal(new object[] { UpdateActionType.StopService, "svc" }, new object[] { stop.UpdateActionType, stop.ServiceName });

                    // and the designer shows it
                    Gui.Field<wyDay.Controls.TabStrip>(form, "RevisionsTabStrip").Select(1);
                    Show(form, 1);
                    // Showing the files panel puts the revision's own root node into the tree.
                    Assert.Same(r.FilesFolders[0], Gui.Field<TreeView>(form, "treeFiles").Nodes[0]);
                    Show(form, 2);
                    // The change was added with base key 2, so it shows under HKEY_CURRENT_USER.
                    Assert.Equal(new[] { @"HKEY_CURRENT_USER\Software\Demo\Level: 42" }, Regs(Gui.Field<TreeView>(form, "treeRegistry")));
                }, box["demo.wyp"]);
            }
        }

        [Fact]
        public void ARegistryValueOfEachKindIsSavedAndLoaded()
        {
            using (var box = new Sandbox())
            {
                box.Write("v1/data.bin", "binary");
                string[] data = { "text", "%PATH%;x", "a\r\nb", "v1\\data.bin", "123456", "1099511627776" };
                // Line breaks in a value are written as "|", so ReadAllLines in the callback
                // returns one line per value. The callback turns "|" back into line breaks.
                box.Write("data.txt", string.Join("\n", data.Select(d => d.Replace("\r\n", "|"))));
                Gui.Run(box, (form, dir) =>
                {
                    string[] d = System.IO.File.ReadAllLines(dir + "/data.txt");
                    Gui.Click(form, "NewProject");
                    Show(form, 2);
                    for (int kind = 0; kind < 6; kind++)
                        AddReg(form, 0, 2, @"Software\Kinds", "k" + kind, kind, d[kind].Replace("|", "\r\n"));
                    SaveAs(form, dir + "/kinds.wyp");
                });

                Gui.Run(box, (form, dir) =>
                {
                    string[] d = System.IO.File.ReadAllLines(dir + "/data.txt");
                    Show(form, 2);
                    var tree = Gui.Field<TreeView>(form, "treeRegistry");
                    // the editor beside the tree gets at least its minimum width from the start
                    Assert.True(Gui.Field<SplitContainer>(form, "regSplit").Panel2.Width >= 270);
                    for (int kind = 0; kind < 6; kind++)
                    {
                        tree.SelectedNode = All(tree.Nodes).Single(n => n.Tag is RegChange && ((RegChange)n.Tag).ValueName == "k" + kind);
                        Gui.Click(form, "btnEditRegMod_Click");
                        // Opening each reloaded change for editing must show the same type index
                        // and the same text that was typed in.
                        Assert.Equal(kind, Gui.Field<ComboBox>(form, "comboRegValueType").SelectedIndex);
                        Assert.Equal(d[kind].Replace("|", "\r\n"), Gui.Field<Control>(form, "txtRegValueData").Text);
                        // Cancel closes the editor without making a change, before the next value
                        // is opened.
                        Gui.Click(form, "btnCancelRegChange_Click");
                    }
                }, box["kinds.wyp"]);
            }
        }

        /// <summary>Saves the new project through the save dialog; a failed save's message is closed and fails the test.</summary>
        static void SaveAs(frmMain form, string path)
        {
            string error = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Looks for a visible modal form other than the designer itself.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && x != form);
                if (f == null)
                    return;
                // The save dialog gets the path in its name box and is confirmed with Save. Any
                // other modal form is taken as an error box.
                if (f.GetType().Name.Contains("DialogForm"))
                {
                    Find<ComboBox>(f, c => c.Text == "").Text = path;
                    Find<Button>(f, b => b.Text == "Save").PerformClick();
                }
                else
                {
                    var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    // The error's message is read from the private msgbox_text field when the form
                    // has one.
                    error = f.Text + ": " + (text == null ? "" : text.GetValue(f));
                    f.Close();
                }
            };
            timer.Start();
            try
            {
                Gui.Click(form, "SaveProject_Click");
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Null(error);
            // A successful save leaves the project marked as not changed.
            Assert.False(Proj(form).IsDirty);
        }

        static void AddAction(frmMain form, string open, int type, string service, string args)
        {
            // The open handler is either btnNewAction_Click or btnEditAction_Click, so the same
            // steps add an action or edit the selected one.
            Gui.Click(form, open);
            Gui.Field<ComboBox>(form, "cmbUpdateActions").SelectedIndex = type;
            Gui.Field<TextBox>(form, "txtServiceName").Text = service;
            Gui.Field<TextBox>(form, "txtServiceStartArgs").Text = args;
            Gui.Click(form, "btnAddAction_Click");
        }

        static UpdateAction[] Actions(TreeView list)
        {
            // Each node's Tag holds its UpdateAction.
            return list.Nodes.Cast<TreeNode>().Select(n => (UpdateAction)n.Tag).ToArray();
        }

        static void AddReg(frmMain form, int action, int baseKey, string subKey, string name, int kind, string data)
        {
            // All fields are set before the Add click, which reads them.
            Gui.Field<ComboBox>(form, "comboRegAction").SelectedIndex = action;
            Gui.Field<ComboBox>(form, "comboRegBaseKey").SelectedIndex = baseKey;
            Gui.Field<Control>(form, "txtRegSubKey").Text = subKey;
            Gui.Field<Control>(form, "txtRegValueName").Text = name;
            Gui.Field<ComboBox>(form, "comboRegValueType").SelectedIndex = kind;
            Gui.Field<Control>(form, "txtRegValueData").Text = data;
            Gui.Click(form, "btnAddRegMod_Click");
        }

        /// <summary>Every registry change in the tree as its full path.</summary>
        static string[] Regs(TreeView tree)
        {
            return All(tree.Nodes).Where(n => n.Tag is RegChange).Select(n => n.FullPath).ToArray();
        }

        static TreeNode Reg(TreeView tree, string text)
        {
            // Exactly one registry change node must carry that caption, or Single throws.
            return All(tree.Nodes).Single(n => n.Tag is RegChange && n.Text == text);
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            // Walks the whole tree depth first, yielding each node before its children.
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes))
                    yield return c;
            }
        }

        static TreeNode Node(TreeNode folder, string name)
        {
            // A direct child with that caption; exactly one must exist.
            return folder.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
        }

        static void DragNode(frmMain form, TreeNode node, TreeNode target)
        {
            // ItemDrag is raised first with the node, then the node itself is dropped on the
            // target as the drag data.
            Gui.Call(form, "treeFiles_ItemDrag", node.TreeView, new ItemDragEventArgs(MouseButtons.None, node));
            Drop(form, target, new DataObject(node));
        }

        /// <summary>Types text into the label edit the tree has open (null: keeps the text) and ends it.</summary>
        static void EndEdit(TreeView tree, string text)
        {
            if (text != null)
                Find<TextBox>(tree, t => t.Visible).Text = text;
            // EndEdit(false) commits the label, and DoEvents lets the after-edit handler finish
            // before the caller checks the result.
            tree.SelectedNode.EndEdit(false);
            Application.DoEvents();
        }

        static void EndEditOf(TreeView tree, TreeNode node, string text)
        {
            tree.SelectedNode = node;
            // LabelEdit must be on before BeginEdit opens a box for a node that is not new.
            tree.LabelEdit = true;
            node.BeginEdit();
            EndEdit(tree, text);
        }

        /// <summary>Drops files or folders from outside the program onto a node of treeFiles.</summary>
        static void DropFiles(frmMain form, TreeNode target, params string[] paths)
        {
            // Outside files and folders are dropped as a FileDrop list of their paths.
            Drop(form, target, new DataObject(DataFormats.FileDrop, paths));
        }

        static void Drop(frmMain form, TreeNode target, IDataObject data)
        {
            TreeView tree = target.TreeView;
            // The target is scrolled into view so its bounds give a point within the tree.
            target.EnsureVisible();
            Application.DoEvents();
            var r = target.Bounds;
            // The drop point is the target's centre in screen coordinates, which is what
            // DragEventArgs carries.
            var pt = tree.PointToScreen(new System.Drawing.Point(r.Left + r.Width / 2, r.Top + r.Height / 2));
            var e = new DragEventArgs(data, 0, pt.X, pt.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
            Gui.Call(form, "treeFiles_DragEnter", tree, e);
            Gui.Call(form, "treeFiles_DragOver", tree, e);
            // The same args go through DragEnter, DragOver and DragDrop in the order Windows
            // raises them.
            Gui.Call(form, "treeFiles_DragDrop", tree, e);
        }

        /// <summary>Answers each ReplaceDialog that opens while action runs with the next button.</summary>
        static void Replying(string[] buttons, System.Action action)
        {
            int answered = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && x is ReplaceDialog);
                // Once every button has been used, no further dialog is answered.
                if (f == null || answered == buttons.Length)
                    return;
                string text = buttons[answered++];
                // Each dialog gets the next button in the list; the first dialog gets buttons[0].
                Find<Button>(f, b => b.Text == text).PerformClick();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            // Fewer dialogs than buttons fails the test.
            Assert.Equal(buttons.Length, answered);
        }

        static string Path(TreeNode folder, string name)
        {
            // The CompletePath of the child with that caption; exactly one must exist.
            return ((FileFolderInfo)folder.Nodes.Cast<TreeNode>().Single(n => n.Text == name).Tag).CompletePath;
        }

        static string[] Names(TreeNode folder)
        {
            // Child captions in tree order.
            return folder.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        static T Find<T>(Control parent, System.Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                // Searches depth first: a control of type T that matches is returned, and any
                // other control is searched inside. The first match in that order wins, and null
                // means none was found.
                T found = c as T != null && match((T)c) ? (T)c : Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
