/*
 * Starts the designer form in a sandbox and works it as a user would: it invokes menu and button
 * handlers by name, answers each dialog through Gui.Answering, and then reads projects, tabs, the
 * recent list and saved settings through private fields. Fixtures are project files written before
 * start, through ConsoleAddTests.NewProject and SecondProject. Some tests pass values into and out
 * of the Gui.Run callback through small files in the sandbox, such as answer, handler and open.
 * Several tests start the designer twice to see what the first run left in the settings and the
 * recent list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using wyDay.Controls;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>
    /// The designer's basic jobs, driven through its own handlers: the start page, New, Open,
    /// Save, Close, the names, the theme, the dialogs, the trial and About.
    /// </summary>
    public class DesignerStartTests
    {
        /// <summary>
        /// The form's list of open projects, read through its private field.
        /// </summary>
        static List<Project> Projects(frmMain form)
        {
            return Gui.Field<List<Project>>(form, "Projects");
        }

        /// <summary>The recent projects as the start page lists them, top first.</summary>
        static string[] Recent(frmMain form)
        {
            // Items without a file name are skipped; sorting by Top gives the on-screen order, and
            // each entry is formatted as "title|file name".
            return Gui.Field<HistoryList>(form, "ProjectHistoryList").Controls.OfType<HistoryItem>()
                      .Where(i => i.FileName != null).OrderBy(i => i.Top).Select(i => i.TitleText + "|" + Path.GetFileName(i.FileName)).ToArray();
        }

        /// <summary>
        /// A second saved project, told apart from Demo by its name and its single revision "2.0".
        /// </summary>
        static void SecondProject(Sandbox box)
        {
            var other = new Project(null) { ProductName = "Other", Filename = box["other.wyp"] };
            other.Revisions.Add(new Revision(other, 1) { Version = "2.0" });
            other.SaveProject(false);
        }

        /// <summary>
        /// Checks the first start: title, trial text and window placement; then that New makes one
        /// project, a repeated New reuses it, and About opens and closes.
        /// </summary>
        [Fact]
        public void TheDesignerStartsAtTheStartPageAndMakesANewProject()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Assert.Equal("obteNix", form.Text);
                    // A first run shows the full trial.
                    Assert.Contains("21 days left", Gui.Field<Control>(form, "boxProfInfo").Text);
                    // the window (scaled up by Mono's larger message-box font) is kept on the screen
                    System.Drawing.Rectangle screen = Screen.GetWorkingArea(form);
                    Assert.True(form.Top >= screen.Top && form.Bottom <= screen.Bottom, form.Bounds + " is off " + screen);

                    Gui.Click(form, "NewProject");
                    var project = Projects(form).Single();
                    // A new project starts with one revision, 1.0.
                    Assert.Equal("1.0", project.Revisions.Single().Version);
                    // Tab 0 is the start page, so the first project is tab 1.
                    Assert.Equal("Untitled project", Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs[1].Text);

                    // a second New goes back to the untouched new project
                    Gui.Click(form, "NewProject");
                    // The project is untouched, so no second project is made.
                    Assert.Single(Projects(form));

                    Gui.Answering("frmAbout", f => f.Close(), () => Gui.Click(form, "aboutMenuItem_Click"));
                });
        }

        /// <summary>
        /// Opens one project from the command line and one through the Open dialog, checks the
        /// versions page after closing a tab, and then checks that a restart lists both as recent.
        /// </summary>
        [Fact]
        public void AProjectOpensFromTheCommandLineTheOpenDialogAndTheRecentList()
        {
            using (var box = new Sandbox())
            {
                ConsoleAddTests.NewProject(box);
                SecondProject(box);

                Gui.Run(box, (form, dir) =>
                {
                    // The project passed as an argument to Gui.Run is open at start.
                    Assert.Equal("Demo", Projects(form).Single().ProductName);
                    // The tab's extra text is the project's full path.
                    Assert.Equal(Path.Combine(dir, "demo.wyp"), Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs[1].ExtraText);

                    Gui.Answering("DialogForm", f => Gui.ChooseFile(f, Path.Combine(dir, "other.wyp")), () => Gui.Click(form, "OpenProject_Click"));
                    Assert.Equal(new[] { "Demo", "Other" }, Projects(form).Select(p => p.ProductName));
                    // The newly opened project's tab is selected.
                    Assert.Equal(2, Gui.Field<TabStrip>(form, "ProjectsTabStrip").SelectedIndex);

                    // after the tab before it closes, a project then opened shows its own versions
                    var toolbox = Gui.Field<IupToolbox>(form, "designerToolbox");
                    // Showing the versions page while Demo is current, then leaving it, sets up
                    // the case checked after the tab closes.
                    toolbox.Select(1, 0);
                    toolbox.Select(0, 0);
                    // Closing tab 1 (Demo) shifts Other down to tab 1.
                    Gui.Field<TabStrip>(form, "ProjectsTabStrip").CloseTab(1);
                    Gui.Click(form, "NewProject");
                    toolbox.Select(1, 0);
                    Application.DoEvents();
                    // The versions page shows only the new project's 1.0, not Other's 2.0.
                    Assert.Equal(new[] { "1.0" }, Gui.Field<TabStrip>(form, "RevisionsTabStrip").Tabs.Select(t => t.Text));

                    form.Close();
                }, box["demo.wyp"]);

                // the next start lists both on the start page; a click opens one
                Gui.Run(box, (form, dir) =>
                {
                    // A start without an argument opens nothing.
                    Assert.Empty(Projects(form));
                    // Other was opened last, so it is listed first.
                    Assert.Equal(new[] { "Other|other.wyp", "Demo|demo.wyp" }, Recent(form));

                    Gui.Field<HistoryList>(form, "ProjectHistoryList").Controls.OfType<HistoryItem>().Single(i => i.TitleText == "Demo").PerformClick();
                    Application.DoEvents();
                    Assert.Equal(Path.Combine(dir, "demo.wyp"), Projects(form).Single().Filename);
                });
            }
        }

        /// <summary>
        /// Checks the recent list's order, what reopening does, and that an entry whose file was
        /// deleted is dropped when clicked.
        /// </summary>
        [Fact]
        public void RecentProjectsAreNewestFirstAReopenedOneMovesUpAndAMissingOneIsDropped()
        {
            using (var box = new Sandbox())
            {
                ConsoleAddTests.NewProject(box);
                SecondProject(box);

                Gui.Run(box, (form, dir) =>
                {
                    Gui.Call(form, "OpenProjectFile", Path.Combine(dir, "demo.wyp"), true);
                    Gui.Call(form, "OpenProjectFile", Path.Combine(dir, "other.wyp"), true);
                    // The newest open is on top.
                    Assert.Equal(new[] { "Other|other.wyp", "Demo|demo.wyp" }, Recent(form));

                    // opening an open project only shows its tab
                    Gui.Call(form, "OpenProjectFile", Path.Combine(dir, "demo.wyp"), true);
                    Assert.Equal(2, Projects(form).Count);
                    // Reopening an open project adds no project and does not reorder the list.
                    Assert.Equal(new[] { "Other|other.wyp", "Demo|demo.wyp" }, Recent(form));

                    // Closes the current project, Demo, whose tab the reopen selected.
                    Gui.Click(form, "closeMenuItem_Click");
                    Gui.Call(form, "OpenProjectFile", Path.Combine(dir, "demo.wyp"), true);
                    // Reopening after a close moves Demo to the top.
                    Assert.Equal(new[] { "Demo|demo.wyp", "Other|other.wyp" }, Recent(form));

                    // a recent project whose file is gone fails to open and leaves the list
                    File.Delete(Path.Combine(dir, "other.wyp"));
                    Gui.Click(form, "closeMenuItem_Click");
                    Gui.Click(form, "closeMenuItem_Click");
                    Assert.Empty(Projects(form));
                    // OK dismisses the error about the missing file.
                    Gui.Answering("MessageBox", f => Gui.Press(f, "OK"),
                        () => Gui.Field<HistoryList>(form, "ProjectHistoryList").Controls.OfType<HistoryItem>().Single(i => i.TitleText == "Other").PerformClick());
                    Assert.Equal(new[] { "Demo|demo.wyp" }, Recent(form));
                    Assert.Empty(Projects(form));
                });
            }
        }

        /// <summary>
        /// Checks that the first save asks for a name and the second writes in place, reading the
        /// file from disk each time.
        /// </summary>
        [Fact]
        public void ANewProjectIsSavedUnderAChosenNameAndThenInPlace()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Gui.Field<TextBox>(form, "txtProductName").Text = "Demo";
                    string path = Path.Combine(dir, "demo.wyp");

                    // An unsaved project has no file, so the save asks for one through the file
                    // dialog.
                    Gui.Answering("DialogForm", f => Gui.ChooseFile(f, path), () => Gui.Click(form, "SaveProject_Click"));
                    Project project = Projects(form).Single();
                    Assert.Equal(path, project.Filename);
                    Assert.False(project.IsDirty);
                    // The file is read from disk, not from the project in memory.
                    Assert.Equal("Demo", new Project(null, path).ProductName);
                    Assert.Equal(new[] { "Demo|demo.wyp" }, Recent(form));
                    Assert.Equal(path, Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs[1].ExtraText);

                    Gui.Field<TextBox>(form, "txtCompanyName").Text = "Example Co";
                    Assert.True(project.IsDirty);
                    // NoWindow asserts that this second save opens no dialog.
                    Gui.NoWindow(() => Gui.Click(form, "SaveProject_Click"));
                    Assert.False(project.IsDirty);
                    Assert.Equal("Example Co", new Project(null, path).CompanyName);
                });
        }

        /// <summary>
        /// Rows: Yes saves the rename and closes; No closes and keeps the file as it was; Cancel
        /// keeps the changed project open.
        /// </summary>
        [Theory]
        [InlineData("Yes", "Renamed", false)]
        [InlineData("No", "Demo", false)]
        [InlineData("Cancel", "Demo", true)]
        public void ClosingAChangedProjectAsksToSaveIt(string answer, string savedName, bool stillOpen)
        {
            using (var box = new Sandbox())
            {
                ConsoleAddTests.NewProject(box);
                // The answer reaches the callback through this file.
                box.Write("answer", answer);
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Field<TextBox>(form, "txtProductName").Text = "Renamed";
                    Gui.Answering("MessageBox", f => Gui.Press(f, File.ReadAllText(Path.Combine(dir, "answer"))),
                                  () => Gui.Click(form, "closeMenuItem_Click"));
                    // Records the open count and whether the first project is still modified; with
                    // no project left, FirstOrDefault gives false, so the text reads "0 False".
                    File.WriteAllText(Path.Combine(dir, "open"), Projects(form).Count + " " + Projects(form).Select(p => p.IsDirty).FirstOrDefault());

                    // a project without changes closes without a question
                    if (Projects(form).Count == 0)
                    {
                        Gui.Call(form, "OpenProjectFile", Path.Combine(dir, "demo.wyp"), true);
                        // NoWindow asserts that no save question appears.
                        Gui.NoWindow(() => Gui.Click(form, "closeMenuItem_Click"));
                        Assert.Empty(Projects(form));
                    }
                }, box["demo.wyp"]);

                Assert.Equal(stillOpen ? "1 True" : "0 False", File.ReadAllText(box["open"]));
                Assert.Equal(savedName, new Project(null, box["demo.wyp"]).ProductName);
            }
        }

        /// <summary>
        /// Checks that cancelling the save dialog, after answering Yes to save, stops both a close
        /// and a quit.
        /// </summary>
        [Theory]
        [InlineData("closeMenuItem_Click")]
        [InlineData("exitMenuItem_Click")]
        public void ANewProjectWhoseSaveIsCancelledOnCloseOrQuitStaysOpen(string handler)
        {
            using (var box = new Sandbox())
            {
                box.Write("handler", handler);
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Gui.Field<TextBox>(form, "txtProductName").Text = "Demo";

                    // The inner handler answers the file dialog that the Yes opens; the outer one
                    // answers the save question.
                    Gui.Answering("MessageBox", f => Gui.Press(f, "Yes"), () => Gui.Answering("DialogForm", f => Gui.Press(f, "Cancel"),
                        () => Gui.Click(form, File.ReadAllText(Path.Combine(dir, "handler")))));
                    Assert.True(Projects(form).Single().IsDirty);
                    Assert.Equal(2, Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs.Count);
                    Assert.True(form.Visible);
                    // The form is still shown and its closing flag is cleared after a cancelled
                    // quit.
                    Assert.False(Gui.Field<bool>(form, "formIsClosing"));
                });
            }
        }

        /// <summary>
        /// Checks that the name boxes update the project and tab, and that undo and redo walk the
        /// edits in order.
        /// </summary>
        [Fact]
        public void ProductAndCompanyNamesAreSetAndUndone()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Project project = Projects(form).Single();
                    Gui.Field<TextBox>(form, "txtProductName").Text = "Demo";
                    Gui.Field<TextBox>(form, "txtCompanyName").Text = "Example Co";
                    Assert.Equal("Demo", project.ProductName);
                    Assert.Equal("Example Co", project.CompanyName);
                    Assert.Equal("Demo", Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs[1].Text);

                    // Undo reverses the last edit first: company, then product.
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.True(string.IsNullOrEmpty(project.CompanyName));
                    Assert.Equal("", Gui.Field<TextBox>(form, "txtCompanyName").Text);
                    Gui.Click(form, "mnuUndo_Click");
                    Assert.True(string.IsNullOrEmpty(project.ProductName));
                    Assert.Equal("Untitled project", Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs[1].Text);
                    // With every edit undone, the project is no longer marked as modified.
                    Assert.False(project.IsDirty);

                    // Redo brings back the product name, and the box shows it again.
                    Gui.Click(form, "mnuRedo_Click");
                    Assert.Equal("Demo", project.ProductName);
                    Assert.Equal("Demo", Gui.Field<TextBox>(form, "txtProductName").Text);
                });
        }

        /// <summary>
        /// Checks that a user theme read from the settings folder can be chosen, and that undo
        /// restores Blank.
        /// </summary>
        [Fact]
        public void AThemeIsChosenForTheClient()
        {
            using (var box = new Sandbox())
            {
                // A user theme whose side image is given only by file name.
                box.Write(".config/wyUpdate/ImageTemplates.xml",
                    "<Templates><Template><Name>Night</Name><SideImage><Filename>side.png</Filename></SideImage></Template></Templates>");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Gui.Field<IupToolbox>(form, "designerToolbox").Select(0, 1);
                    Application.DoEvents();

                    var themes = Gui.Field<ComboBox>(form, "cmbThemes");
                    // The built-in Blank comes first, then the user's themes.
                    Assert.Equal(new[] { "Blank", "Night" }, themes.Items.Cast<string>());
                    Project project = Projects(form).Single();
                    Assert.Equal("Blank", project.ClientTheme);

                    themes.SelectedIndex = 1;
                    Application.DoEvents();
                    Assert.Equal("Night", project.ClientTheme);
                    // The relative image name is resolved against the settings folder that holds
                    // the templates file.
                    Assert.Equal(Path.Combine(dir, ".config/wyUpdate/side.png"), Gui.Field<wyUpdate.Common.OverlayPreview>(form, "overlayWelcome").OverlayImageFilename);

                    Gui.Click(form, "mnuUndo_Click");
                    Assert.Equal("Blank", project.ClientTheme);
                    Assert.Equal(0, themes.SelectedIndex);
                    // Undo returns the selection to index 0 and clears the modified mark.
                    Assert.False(project.IsDirty);
                    Gui.NoWindow(() => form.Close());
                });
            }
        }

        /// <summary>
        /// Checks that OK in the properties dialog writes its fields into the project, and that
        /// Cancel leaves them as they were.
        /// </summary>
        [Fact]
        public void ProjectPropertiesChangedInTheirDialogLandInTheProject()
        {
            using (var box = new Sandbox())
            {
                ConsoleAddTests.NewProject(box);
                Gui.Run(box, (form, dir) =>
                {
                    Project project = Projects(form).Single();
                    // The current value is flipped, so the change shows whatever the default is.
                    bool catchAll = project.CreateCatchAllUpdate;
                    Gui.Answering("frmProperties", f =>
                    {
                        Gui.Field<TextBox>(f, "txtwyUpdateTitle").Text = "Demo updater";
                        Gui.Field<TextBox>(f, "txtUpdateDirectory").Text = "out";
                        Gui.Field<CheckBox>(f, "chkCatchAllUpdate").Checked = !catchAll;
                        Gui.Press(f, "OK");
                    }, () => Gui.Click(form, "mnuProperties_Click"));

                    Assert.Equal("Demo updater", project.CustomWyUpdateTitle);
                    Assert.Equal("out", project.UpdatesOutputDir);
                    Assert.Equal(!catchAll, project.CreateCatchAllUpdate);
                    Assert.True(project.IsDirty);

                    // Cancel closes the dialog as cancelled and leaves the project as it was
                    Form cancelled = null;
                    Gui.Answering("frmProperties", f =>
                    {
                        cancelled = f;
                        Gui.Field<TextBox>(f, "txtwyUpdateTitle").Text = "Other";
                        Gui.Press(f, "Cancel");
                    }, () => Gui.Click(form, "mnuProperties_Click"));
                    // The captured dialog shows that Cancel closed it as cancelled.
                    Assert.Equal(DialogResult.Cancel, cancelled.DialogResult);
                    Assert.Equal("Demo updater", project.CustomWyUpdateTitle);
                }, box["demo.wyp"]);
            }
        }

        /// <summary>
        /// Sets proxy and FTP options, changes them again, and then reads the settings saved on
        /// close.
        /// </summary>
        [Fact]
        public void DesignerOptionsAreKeptInTheSettings()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Answering("frmDesignerOptions", f =>
                    {
                        Gui.Field<TextBox>(f, "txtProxyAddr").Text = "http://127.0.0.1";
                        Gui.Field<TextBox>(f, "txtProxyPort").Text = "3128";
                        Gui.Field<RadioButton>(f, "radActive").Checked = true;
                        Gui.Field<CheckBox>(f, "chkAllowFTPFallback").Checked = false;
                        Gui.Press(f, "OK");
                    }, () => Gui.Click(form, "mnuDesignerOptions_Click"));

                    // Address and port are combined into the proxy argument of the updater command
                    // line.
                    Assert.Equal("/proxy:\"http://127.0.0.1:3128\"", Gui.Field<AutomaticUpdater>(form, "automaticUpdater").wyUpdateCommandline);

                    // an emptied port box doesn't stop another proxy choice from being kept
                    Gui.Answering("frmDesignerOptions", f =>
                    {
                        Gui.Field<TextBox>(f, "txtProxyPort").Text = "";
                        Gui.Field<RadioButton>(f, "radDisableProxy").Checked = true;
                        Gui.Press(f, "OK");
                    }, () => Gui.Click(form, "mnuDesignerOptions_Click"));
                    form.Close();

                    var saved = new Settings();
                    saved.LoadSettings();
                    // The proxy is disabled, but the address and port from the first dialog are
                    // kept, and the address is stored without its scheme.
                    Assert.Equal(ProxyType.NoProxy, saved.ProxyType);
                    Assert.Equal("127.0.0.1", saved.ProxyAddress);
                    Assert.Equal(3128, saved.ProxyPort);
                    // Active mode and the fallback choice from the first dialog persist.
                    Assert.Equal(EnterpriseDT.Net.Ftp.FTPConnectMode.ACTIVE, saved.FTPConnectMode);
                    Assert.False(saved.AllowFTPConnectionFallback);
                });
        }

        /// <summary>
        /// Checks that a product key is refused, the trial text remains, and New still works.
        /// </summary>
        [Fact]
        public void EveryProductKeyIsRefusedAndTheTrialGoesOn()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Answering("frmProductKey", f =>
                    {
                        Gui.Field<TextBox>(f, "txtProductKey").Text = "NOT-A-KEY-NOT-A-KEY-NOT-A-KEY";
                        // No check mark is shown for the key.
                        Assert.False(Gui.Field<PictureBox>(f, "picCheck").Visible);
                        Gui.Press(f, "OK");
                    }, () => Gui.Click(form, "mnuSerialNumber_Click"));

                    // The form keeps no key type after the refusal.
                    Assert.Equal(ProductKeyType.Nothing, form.ProductKeyType);
                    Assert.Contains("21 days left", Gui.Field<Control>(form, "boxProfInfo").Text);
                    Assert.True(Gui.Field<Control>(form, "boxProfInfo").Visible);

                    Gui.Click(form, "NewProject");
                    Assert.Single(Projects(form));
                });
        }

        /// <summary>
        /// Backdates the trial's first use and checks that New and Open both show the expired
        /// dialog and open nothing.
        /// </summary>
        [Fact]
        public void AnExpiredTrialRefusesNewAndOpen()
        {
            using (var box = new Sandbox())
            {
                ConsoleAddTests.NewProject(box);
                // the trial's first use, 22 days ago (the console records it before it loads the project)
                Assert.NotEqual(0, box.RunCmdAt("-22d", out _, "missing.wyp", "/bu"));

                Gui.Run(box, (form, dir) =>
                {
                    // The start page reports the expiry instead of the days left.
                    Assert.Equal("obteNix trial has expired", Gui.Field<Control>(form, "boxProfInfo").Text);

                    Gui.Answering("frmTrialExpired", f => Gui.Press(f, "OK"), () => Gui.Click(form, "NewProject"));
                    // The Open dialog is answered first; the expired dialog follows when the
                    // chosen file would be opened.
                    Gui.Answering("frmTrialExpired", f => Gui.Press(f, "OK"),
                        () => Gui.Answering("DialogForm", f => Gui.ChooseFile(f, Path.Combine(dir, "demo.wyp")), () => Gui.Click(form, "OpenProject_Click")));

                    Assert.Empty(Projects(form));
                    Assert.Empty(Recent(form));
                    // Only the start page tab remains, and the refused open adds nothing to the
                    // recent list.
                    Assert.Single(Gui.Field<TabStrip>(form, "ProjectsTabStrip").Tabs);
                });
            }
        }
    }
}
