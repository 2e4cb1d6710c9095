/*
 * Tests for the designer form frmMain, run by Gui.Run inside a sandbox and driven by reaching its
 * private fields and handlers by name through Gui.Field, Gui.Click and Gui.Call.
 * ThreeVersionProject builds a three-version project in-process, with or without a download site,
 * and the form opens that file. Build updates runs asynchronously: WaitForIdle pumps messages
 * until the form's step state is Idle, and PanelState reads the status panel as one string for the
 * asserts. The tests cover editing the site list with undo and redo, building wyUpdate and
 * updates, errors found before a build and the jump to their field, and cancelling a running
 * build.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using wyDay.Controls;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>
    /// The designer's download sites, Build wyUpdate and Build updates, driven through its own
    /// handlers, with the status panel, the error popup and the jump to the field at fault.
    /// </summary>
    public class DesignerBuildTests
    {
        /// <summary>
        /// Source paths are relative. Version 1.2 reuses 1.1's app.exe and new.dll and adds
        /// more.txt.
        /// </summary>
        const string ThreeVersions = @"<Versions>
  <AddVersion overwrite='true'><Version>1.0</Version><Files dir='basedir'><File source='v1.0/app.exe' /><File source='v1.0/old.txt' /></Files></AddVersion>
  <AddVersion><Version>1.1</Version><Files dir='basedir'><File source='v1.1/app.exe' /><File source='v1.1/new.dll' /></Files></AddVersion>
  <AddVersion><Version>1.2</Version><Files dir='basedir'><File source='v1.1/app.exe' /><File source='v1.1/new.dll' /><File source='v1.2/more.txt' /></Files></AddVersion>
</Versions>";

        /// <summary>
        /// demo.wyp, made by the engine in-process: versions 1.0, 1.1 (app.exe changes by one byte,
        /// old.txt goes, new.dll comes) and 1.2 (more.txt comes), and the download site given.
        /// </summary>
        static string ThreeVersionProject(Sandbox box, string site, int appSize = 30000, string productName = "Demo")
        {
            var p = new Project(null) { ProductName = productName, CompanyName = "Example Co", Filename = box["demo.wyp"], ClientTheme = "Blank" };
            // A null site leaves the project with no download site, which is what the first and
            // third error cases need.
            if (site != null)
                p.SiteMirrors.Add(new TreeNode(site) { Tag = MirrorType.Both });

            var app = new byte[appSize];
            new Random(1).NextBytes(app);
            Directory.CreateDirectory(box["v1.0"]);
            Directory.CreateDirectory(box["v1.1"]);
            File.WriteAllBytes(box["v1.0/app.exe"], app);
            // Flipping one bit at the middle byte changes app.exe by a single byte between 1.0 and
            // 1.1. With appSize 30000 that is byte 15000.
            app[appSize / 2] ^= 1;
            File.WriteAllBytes(box["v1.1/app.exe"], app);
            box.Write("v1.0/old.txt", "old");
            box.Write("v1.1/new.dll", "new");
            box.Write("v1.2/more.txt", "more");
            // box.Write returns the path of add.xml, which is then imported in-process.
            p.AddVersionsFromFile(box.Write("add.xml", ThreeVersions));
            p.SaveProject(false);
            return box["demo.wyp"];
        }

        static string Sites(IEnumerable<TreeNode> nodes)
        {
            return string.Join(" ", nodes.Select(n => n.Text.Replace("http://127.0.0.1/", "") + ":" + n.Tag));
        }

        /// <summary>Pumps the designer's messages until the asynchronous job is over (at most 30 s).</summary>
        static void WaitForIdle(frmMain form)
        {
            var sw = Stopwatch.StartNew();
            while (Gui.Field<AsyncStepOn>(form, "asyncStepOn") != AsyncStepOn.Idle)
            {
                // The timeout message includes the panel text, so a stuck build shows how far it
                // got.
                Assert.True(sw.Elapsed.TotalSeconds < 30, "the build didn't end: " + Gui.Field<Control>(form, "statusPanel").Text);
                // Pumping lets the build's callbacks run on the UI thread. The short sleep keeps
                // the loop from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            // One more pump after Idle handles updates that were posted just as the job ended.
            Application.DoEvents();
        }

        static string PanelState(frmMain form)
        {
            var status = Gui.Field<Control>(form, "statusPanel");
            Gui.Inside(form, status);
            // The result has the form "Visible status: Text", for example "True Success: wyUpdate
            // built successfully".
            return status.Visible + " " + Gui.Field<object>(status, "status") + ": " + status.Text;
        }

        [Fact]
        public void DownloadSitesAreAddedRenamedRetypedMovedAndDeletedWithUndo()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Project project = Gui.Field<List<Project>>(form, "Projects").Single();
                    // Group 2, item 0 is the section that holds the download site box and list.
                    Gui.Field<IupToolbox>(form, "designerToolbox").Select(2, 0);
                    var txt = Gui.Field<TextBox>(form, "txtDownloadSite");
                    var list = Gui.Field<TreeView>(form, "lstDownloadSites");

                    // added by the button and by Enter; a site without its scheme gets http://
                    txt.Text = " 127.0.0.1/a/%file% ";
                    Gui.Click(form, "btnAddSite_Click");
                    txt.Text = "http://127.0.0.1/b/%file%";
                    // Enter is sent as KeyDown and then KeyUp. Together they add the site and
                    // empty the box.
                    Gui.Call(form, "txtSite_KeyDown", txt, new KeyEventArgs(Keys.Return));
                    Gui.Call(form, "txtSite_KeyUp", txt, new KeyEventArgs(Keys.Return));
                    Assert.Equal("", txt.Text);
                    Assert.Equal("a/%file%:Both b/%file%:Both", Sites(project.SiteMirrors));

                    // renamed in place: double-click opens the label editor, Enter ends it
                    list.SelectedNode = list.Nodes[0];
                    // The label editor opens only after a MouseDown followed by a double-click on
                    // the selected node.
                    Gui.Call(form, "lstSiteMirrors_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Gui.Call(form, "lstSiteMirrors_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    list.Controls.OfType<TextBox>().Single(t => t.Visible).Text = "127.0.0.1/c/%file%";
                    // EndEdit(false) commits the new text. DoEvents lets the form's after-edit
                    // handling run.
                    list.Nodes[0].EndEdit(false);
                    Application.DoEvents();

                    // The renamed site c is still selected: it becomes server-only, then moves
                    // below b.
                    Gui.Click(form, "mnuJustServer_Click");
                    Gui.Click(form, "btnDownSite_Click");
                    Assert.Equal("b/%file%:Both c/%file%:Server", Sites(project.SiteMirrors));
                    // c is now last, so it can move up but not down.
                    Assert.True(Gui.Field<Button>(form, "btnUpServerSite").Enabled && !Gui.Field<Button>(form, "btnDownServerSite").Enabled);
                    // c, still selected, becomes update-only. Then b is selected and removed.
                    Gui.Click(form, "mnuJustUpdate_Click");
                    list.SelectedNode = list.Nodes[0];
                    Gui.Click(form, "btnRemoveSite_Click");
                    Assert.Equal("c/%file%:Update", Sites(list.Nodes.Cast<TreeNode>()));

                    // every step is undone in turn, list and project alike, and redone
                    string[] before = { "b/%file%:Both c/%file%:Update", "b/%file%:Both c/%file%:Server", "c/%file%:Server b/%file%:Both",
                                        "c/%file%:Both b/%file%:Both", "a/%file%:Both b/%file%:Both", "a/%file%:Both", "" };
                    // The seven expected states undo, in reverse, the remove, the two retypes, the
                    // move, the rename and the two adds, down to an empty list.
                    foreach (string sites in before)
                    {
                        Gui.Click(form, "mnuUndo_Click");
                        Assert.Equal(sites, Sites(project.SiteMirrors));
                        Assert.Equal(sites, Sites(list.Nodes.Cast<TreeNode>()));
                    }
                    // Redoing as many steps as were undone brings the list back to its last state.
                    for (int i = 0; i < before.Length; i++)
                        Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal("c/%file%:Update", Sites(list.Nodes.Cast<TreeNode>()));

                    // renamed to nothing, the site goes
                    Gui.Call(form, "lstSiteMirrors_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    // Renaming a site to only a space removes the site instead of renaming it.
                    list.Controls.OfType<TextBox>().Single(t => t.Visible).Text = " ";
                    list.Nodes[0].EndEdit(false);
                    Application.DoEvents();
                    Assert.Equal("", Sites(project.SiteMirrors));
                    Gui.Click(form, "mnuUndo_Click");

                    // Saving under a new name and reloading shows that c keeps its Update type in
                    // the file.
                    project.Filename = Path.Combine(dir, "sites.wyp");
                    Gui.Click(form, "SaveProject_Click");
                    Assert.Equal("c/%file%:Update", Sites(new Project(null, Path.Combine(dir, "sites.wyp")).SiteMirrors));
                });
        }

        [Fact]
        public void BuildWyUpdateShowsItsSuccessInTheStatusPanel()
        {
            using (var box = new Sandbox())
            {
                string wyp = ThreeVersionProject(box, "http://127.0.0.1/u/%file%");
                Gui.Run(box, (form, dir) =>
                {
                    // Group 2, item 1 is the build section.
                    Gui.Field<IupToolbox>(form, "designerToolbox").Select(2, 1);
                    Gui.Click(form, "BuildClient");

                    Assert.Equal("True Success: wyUpdate built successfully", PanelState(form));
                    Assert.True(Gui.Field<Control>(form, "linkOpenClientFolder").Visible);
                    // Both outputs appear in a wyUpdate folder next to the project.
                    Assert.True(File.Exists(Path.Combine(dir, "wyUpdate/client.wyc")) && File.Exists(Path.Combine(dir, "wyUpdate/wyUpdate.exe")));
                }, wyp);
            }
        }

        [Fact]
        public void BuildUpdatesBuildsTheChosenRangeWithProgress()
        {
            using (var box = new Sandbox())
            {
                string wyp = ThreeVersionProject(box, "http://127.0.0.1/u/%file%");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Field<IupToolbox>(form, "designerToolbox").Select(2, 1);
                    // from "version 1.0 and newer" to "version 1.1" (the lists run newest first)
                    Gui.Field<ChoiceLabel>(form, "cmbVersionUpdateFrom").SelectedIndex = 2;
                    // From 1.0 to 1.1 means 1.2 is left out, so the outputs are one step, one
                    // catch-all and the server file.
                    Gui.Field<ChoiceLabel>(form, "cmbVersionUpdateTo").SelectedIndex = 1;

                    var seen = new List<string>();
                    var status = Gui.Field<Control>(form, "statusPanel");
                    // Every panel text is recorded, because the progress messages are replaced
                    // before the build ends.
                    status.TextChanged += (s, e) => seen.Add(status.Text);
                    Gui.Click(form, "btnBuildUpdate_Click");
                    // The button stays disabled while the build runs.
                    Assert.False(Gui.Field<Button>(form, "btnBuildUpdate").Enabled);
                    WaitForIdle(form);

                    Assert.Contains("Creating patch for app.exe", seen);
                    Assert.Equal("True Success: Updates built successfully", PanelState(form));
                    Assert.True(Gui.Field<Button>(form, "btnBuildUpdate").Enabled && Gui.Field<Control>(form, "linkOpenUpdateFolder").Visible);
                    Assert.Equal(new[] { "demo.1.0.to.1.1.wyu", "demo.all.to.1.1.wyu", "wyserver.wys" },
                                 Directory.GetFiles(Path.Combine(dir, "Updates")).Select(Path.GetFileName).OrderBy(f => f).ToArray());
                    // The project records one local file name for each of the three outputs.
                    Assert.Equal(3, Gui.Field<List<Project>>(form, "Projects").Single().UpdateLocalFilenames.Count);
                }, wyp);
            }
        }

        /// <summary>
        /// Mistakes the checks find before a build: the build stops at once, the status panel
        /// fails, its Details open the error popup, and a double-click on the error shows the
        /// designer section at fault and focuses the field (selecting the site at fault).
        /// </summary>
        [Theory]
        [InlineData(null, "Demo", "btnBuildUpdate_Click", "at least one update site", "2/0 txtDownloadSite")]
        [InlineData("http://127.0.0.1/u/file.wyu", "Demo", "btnBuildUpdate_Click", "%file% or %versionfrom%", "2/0 lstDownloadSites http://127.0.0.1/u/file.wyu")]
        [InlineData(null, "Demo", "BuildClient", "at least one server site", "2/0 txtDownloadSite")]
        [InlineData("http://127.0.0.1/u/%file%", "", "BuildClient", "product name", "0/0 txtProductName")]
        public void AMistakeFoundBeforeABuildLeadsToItsField(string site, string productName, string handler, string message, string fault)
        {
            using (var box = new Sandbox())
            {
                string wyp = ThreeVersionProject(box, site, productName: productName);
                // The handler, message and expected field go to the form's run as three lines of a
                // file in the sandbox, and are read back from dir.
                box.Write("job", handler + "\n" + message + "\n" + fault);
                Gui.Run(box, (form, dir) =>
                {
                    string[] job = File.ReadAllLines(Path.Combine(dir, "job"));
                    var toolbox = Gui.Field<IupToolbox>(form, "designerToolbox");
                    toolbox.Select(2, 1);

                    Gui.Click(form, job[0]);

                    Assert.StartsWith("True Failure: Failed to build", PanelState(form));
                    // A failed check must leave no .wy? output anywhere under the folder. Only the
                    // project file itself may exist.
                    Assert.Empty(Directory.GetFiles(dir, "*.wy?", SearchOption.AllDirectories).Where(f => !f.EndsWith(".wyp")));
                    Assert.True(Gui.Field<Button>(form, "btnBuildUpdate").Enabled);

                    Gui.Click(form, "btnStatusDetails_Click");
                    var popup = Gui.Field<Form>(form, "errorPopup");
                    var errors = Gui.Field<ListView>(Gui.Field<Control>(form, "errorContainer"), "list");
                    Assert.True(popup.Visible);
                    // Exactly one error row must hold the expected message in its second column.
                    ListViewItem row = errors.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text.Contains(job[1]));

                    row.Selected = true;
                    Gui.Call(Gui.Field<Control>(form, "errorContainer"), "list_ItemActivate", errors, EventArgs.Empty);

                    Control focused = form.ActiveControl;
                    // The focus is followed down through nested containers to the innermost active
                    // control.
                    while (focused is ContainerControl c && c.ActiveControl != null)
                        focused = c.ActiveControl;
                    // The result has the form "group/item field", plus the selected node for a
                    // tree, for example "2/0 txtDownloadSite".
                    string at = toolbox.SelectedGroupIndex + "/" + toolbox.SelectedItemIndex + " " + focused.Name;
                    if (focused is TreeView tree)
                        at += " " + tree.SelectedNode.Text;
                    Assert.Equal(job[2], at);
                    Assert.False(popup.Visible);
                }, wyp);
            }
        }

        [Fact]
        public void CancelStopsTheBuildAndLeavesNoOutputs()
        {
            using (var box = new Sandbox())
            {
                // big enough that the build is still making its first patch when Cancel comes
                string wyp = ThreeVersionProject(box, "http://127.0.0.1/u/%file%", 40 << 20);
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Field<IupToolbox>(form, "designerToolbox").Select(2, 1);
                    // as soon as the panel tells of the first patch, closing the project is
                    // answered No (the project and its build go on), then Cancel is clicked
                    bool patching = false, cancelled = false;
                    var status = Gui.Field<Control>(form, "statusPanel");
                    status.TextChanged += (s, e) => patching |= status.Text.StartsWith("Creating patch for");
                    Gui.Click(form, "btnBuildUpdate_Click");
                    var builder = Gui.Field<UpdateBuilder>(form, "updateBuilder");
                    // Messages are pumped until the panel reports the first patch, or the build
                    // has already ended.
                    while (!patching && Gui.Field<AsyncStepOn>(form, "asyncStepOn") != AsyncStepOn.Idle)
                        Application.DoEvents();
                    Gui.Answering("MessageBox", f => Gui.Press(f, "No"), () => Gui.Click(form, "closeMenuItem_Click"));
                    // Answering No keeps the project open: there are still two tabs, and the build
                    // is still running.
                    Assert.Equal(2, Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs.Count);
                    Assert.Equal(AsyncStepOn.BuildingUpdate, Gui.Field<AsyncStepOn>(form, "asyncStepOn"));
                    Gui.Click(form, "btnCancelWorkQue_Click");
                    cancelled = true;
                    WaitForIdle(form);

                    Assert.True(cancelled && builder.IsCancelled());
                    Assert.False(Gui.Field<Control>(form, "statusPanel").Visible);
                    Assert.True(Gui.Field<Button>(form, "btnBuildUpdate").Enabled);
                    // After cancelling, no update files remain, the builder's temporary folder is
                    // gone and the project lists no outputs.
                    Assert.Empty(Directory.GetFiles(Path.Combine(dir, "Updates")));
                    Assert.False(Directory.Exists(Gui.Field<string>(builder, "TempDirectory")));
                    Assert.Empty(Gui.Field<List<Project>>(form, "Projects").Single().UpdateLocalFilenames);
                }, wyp);
            }
        }
    }
}
