/*
 * Drives the designer form through its private controls and handlers to check the languages page,
 * custom translation files, client themes, and a client built with both. Pages are chosen by
 * toolbox group and item: group 0 item 2 is languages, group 0 item 1 is themes, and group 2 item
 * 1 builds the client. Helpers write the fixtures first (translation XML files and small
 * solid-colour PNGs), so the form finds them when it starts. Each test then runs inside Gui.Run,
 * invokes handlers by name, and reads results back through Gui.Field or reflection. The last three
 * tests call the Settings language list directly and delete every language they add in finally
 * blocks, so the entries go away even when an assert fails.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>
    /// The designer's languages and themes pages: which languages the client includes, custom
    /// translations made, edited and deleted, client themes, and the client built with them.
    /// </summary>
    public class DesignerLanguageTests
    {
        /// <summary>A custom translation in the user's settings folder, as the designer saves one.</summary>
        static string UserLanguage(Sandbox box, string english, string culture, string next)
        {
            // The file name is the English name, the same place the new-language test expects the
            // designer to save a translation.
            string file = box[".config/wyUpdate/Languages/" + english + ".xml"];
            // Creates the Languages folder in case it is missing; CreateDirectory does nothing
            // when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The native name repeats the English name, and only the Next button text differs
            // between fixtures, so tests can tell translations apart by that text (for example
            // "Suivant" and "Continuer") and find it again inside a built client.
            new wyUpdate.ClientLanguage { EnglishName = english, Name = english, Culture = culture, NextButton = next }.Save(file);
            return file;
        }

        /// <summary>Shows a page of the designer as a click in its toolbox does.</summary>
        static void Page(frmMain form, int group, int item)
        {
            // Selecting the toolbox entry runs the same page switch as a click; DoEvents lets
            // queued layout and change messages finish before the caller asserts on that page.
            Gui.Field<wyDay.Controls.IupToolbox>(form, "designerToolbox").Select(group, item);
            Application.DoEvents();
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has this text, so each lookup also
        /// asserts that the name is listed exactly once.
        /// </summary>
        static ListViewItem Item(frmMain form, string english)
        {
            return Gui.Field<ListView>(form, "listLanguages").Items.Cast<ListViewItem>().Single(i => i.Text == english);
        }

        /// <summary>
        /// Reads CurrentProject by reflection with both public and non-public flags, so it works
        /// whatever that property's visibility is; if the property is not found, GetProperty
        /// returns null and the call throws.
        /// </summary>
        static Project Current(frmMain form)
        {
            return (Project)typeof(frmMain).GetProperty("CurrentProject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(form);
        }

        /// <summary>
        /// Setting Text raises the control's change handlers as typing would; DoEvents then drains
        /// whatever the form queued in response before the next step.
        /// </summary>
        static void Type(frmMain form, string field, string text)
        {
            Gui.Field<Control>(form, field).Text = text;
            Application.DoEvents();
        }

        /// <summary>
        /// Writes an 8×8 PNG filled with one colour; different colours give files with different
        /// bytes, so an image found inside a built client can be matched to its source file.
        /// </summary>
        static void Image(string path, Color color)
        {
            // The Graphics is disposed before Save, so all drawing is finished when the bitmap is
            // written.
            using (var bmp = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        /// <summary>Answers the file dialog: types the file name and clicks Open.</summary>
        static void OpenFile(Form dialog, string file)
        {
            // Local recursive walk that yields every descendant control, each one before its own
            // children.
            IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(all(k)));
            // The editable (DropDown style) combo box is taken as the file-name box; the first one
            // found in walk order is used.
            all(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            // Ampersands are stripped because a mnemonic "&Open" caption should still match
            // "Open".
            all(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
        }

        /// <summary>
        /// The user's themes file, which the designer writes when it closes.
        /// </summary>
        static string ThemeFile(string dir)
        {
            return File.ReadAllText(Path.Combine(dir, ".config/wyUpdate/ImageTemplates.xml"));
        }

        /// <summary>
        /// Checks which translations the list offers, and that two languages whose cultures differ
        /// only in letter case cannot both be included.
        /// </summary>
        [Fact]
        public void CheckingALanguageIncludesItAndDeselectsTheOtherOfItsCulture()
        {
            using (var box = new Sandbox())
            {
                // These two cultures differ only in case, so the test also shows that culture
                // comparison ignores case.
                UserLanguage(box, "French", "fr-FR", "Suivant");
                UserLanguage(box, "French (mine)", "FR-fr", "Continuer");
                // a file without a culture, and one cut short, are no languages
                box.Write(".config/wyUpdate/Languages/German.xml", "<Translation><Lang>Deutsch</Lang><LangEn>German</LangEn></Translation>");
                box.Write(".config/wyUpdate/Languages/Broken.xml", "<Translation><Lang>Fr");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Page(form, 0, 2);
                    Project p = Current(form);
                    // Sorted because list order is not under test here; German (no culture) and
                    // Broken (malformed XML) are absent, and the built-in English is present.
                    Assert.Equal(new[] { "English", "French", "French (mine)" }, Gui.Field<ListView>(form, "listLanguages").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray());
                    // A new project starts with English included.
                    Assert.True(Item(form, "English").Checked);

                    Item(form, "French").Checked = true;
                    // Checking appends to the project's languages after English, in the order
                    // checked.
                    Assert.Equal(new[] { "English", "French" }, p.Languages.Select(l => l.EnglishName).ToArray());

                    // Checking the second French entry unchecks the first, because their cultures
                    // match once case is ignored.
                    Item(form, "French (mine)").Checked = true;
                    Assert.False(Item(form, "French").Checked);
                    Item(form, "English").Checked = false;
                    // Unchecking English leaves only the custom French, and every change marks the
                    // project as modified.
                    Assert.Equal(new[] { "French (mine)" }, p.Languages.Select(l => l.EnglishName).ToArray());
                    Assert.True(p.IsDirty);
                });
            }
        }

        /// <summary>
        /// Creates a translation in the editor, checks that the culture is required, then reads the
        /// saved file and the new list row back.
        /// </summary>
        [Fact]
        public void ANewLanguageIsTranslatedFieldByFieldAndSavedInTheUsersFolder()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Page(form, 0, 2);
                    Gui.Click(form, "btnNewLanguage_Click");
                    Assert.True(Gui.Field<Control>(form, "panTranslationFields").Visible);
                    // The English column of the editor is prefilled with the default English text.
                    Assert.Equal("Next", Gui.Field<Control>(form, "txtLangNext").Text);

                    // The surrounding spaces are trimmed: the file is later found as German.xml
                    // and the row as "German".
                    Type(form, "txtLangEngName", " German ");
                    Type(form, "txtLangNativeName", "Deutsch");
                    Type(form, "txtLangNextT", "Weiter");
                    // Multi-line text is typed to check that the line break survives the save.
                    Type(form, "txtCheckingContentT", "Zeile eins\r\nZeile zwei");
                    Type(form, "txtFilesInUseSubtitleT", "Dateien in Gebrauch");

                    // the culture is required: a warning, nothing saved, the editor stays
                    Gui.Answering("MessageBox", f => f.Close(), () => Gui.Click(form, "btnApplyLangTemp_Click"));
                    // The file is named after the trimmed English name, inside the user's
                    // Languages folder.
                    string file = Path.Combine(dir, ".config/wyUpdate/Languages/German.xml");
                    Assert.False(File.Exists(file));

                    Type(form, "txtLangCultureName", "de-DE");
                    Gui.Click(form, "btnApplyLangTemp_Click");
                    // A successful apply hides the editor panel.
                    Assert.False(Gui.Field<Control>(form, "panTranslationFields").Visible);

                    var saved = new wyUpdate.ClientLanguage();
                    saved.Open(file);
                    // UpdateButton was never typed, so it keeps its English default "Update" in
                    // the saved file.
                    Assert.Equal(new[] { "German", "Deutsch", "de-DE", "Weiter", "Update" }, new[] { saved.EnglishName, saved.Name, saved.Culture, saved.NextButton, saved.UpdateButton });
                    Assert.Equal("Zeile eins\r\nZeile zwei", saved.Checking.Content);
                    Assert.Equal("Dateien in Gebrauch", saved.FilesInUseDialog.SubTitle);

                    ListViewItem item = Item(form, "German");
                    // The row's columns are English name, native name and culture, in that order.
                    Assert.Equal(new[] { "German", "Deutsch", "de-DE" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
                    // A new translation is checked at once and filed under the custom group.
                    Assert.True(item.Checked && item.Group.Name == "listLanguagesCustom");
                    // The project entry carries the file location, so the language can be found
                    // again by its path.
                    Assert.Contains(Current(form).Languages, l => l.EnglishName == "German" && l.FileLocation != null);
                });
        }

        /// <summary>
        /// Edits a custom translation, checks that an unusable name changes nothing, then renames
        /// it, which moves its file, and finally deletes it.
        /// </summary>
        [Fact]
        public void ACustomLanguageIsEditedRenamedAndDeleted()
        {
            using (var box = new Sandbox())
            {
                string old = UserLanguage(box, "German", "de-DE", "Weiter");
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Page(form, 0, 2);
                    // German is included first so the rename can be seen to carry through to the
                    // project's own language list.
                    Item(form, "German").Checked = true;

                    // the built-in language can be neither edited nor deleted
                    Item(form, "English").Selected = true;
                    Application.DoEvents();
                    // Both buttons must be disabled while the built-in row is selected.
                    Assert.False(Gui.Field<Control>(form, "btnEditLanguage").Enabled || Gui.Field<Control>(form, "btnRemoveLanguage").Enabled);
                    // Deselected so that only German is selected when Edit is clicked.
                    Item(form, "English").Selected = false;

                    Item(form, "German").Selected = true;
                    Application.DoEvents();
                    Gui.Click(form, "btnEditLanguage_Click");
                    Assert.Equal("Weiter", Gui.Field<Control>(form, "txtLangNextT").Text);
                    // In edit mode the apply button reads "Apply changes" rather than its add
                    // caption.
                    Assert.Equal("Apply changes", Gui.Field<Control>(form, "btnApplyLangTemp").Text);

                    // a name the file system refuses leaves the language and its file as they were
                    Type(form, "txtLangEngName", "German/Austria");
                    // The warning is closed, and the file and list are then checked for no change.
                    Gui.Answering("MessageBox", f => f.Close(), () => Gui.Click(form, "btnApplyLangTemp_Click"));
                    Assert.True(File.Exists(Path.Combine(dir, ".config/wyUpdate/Languages/German.xml")));
                    // The list keeps its order and names after the refused rename.
                    Assert.Equal(new[] { "English", "German" }, Gui.Field<ListView>(form, "listLanguages").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

                    Type(form, "txtLangEngName", "German (Austria)");
                    Type(form, "txtLangCultureName", "de-AT");
                    Type(form, "txtLangNextT", "Nächste");
                    // Rename, new culture and new Next text are applied together in one apply.
                    Gui.Click(form, "btnApplyLangTemp_Click");

                    string renamed = Path.Combine(dir, ".config/wyUpdate/Languages/German (Austria).xml");
                    // The old file is gone; the translation now lives under the new English name.
                    Assert.False(File.Exists(Path.Combine(dir, ".config/wyUpdate/Languages/German.xml")));
                    var saved = new wyUpdate.ClientLanguage();
                    saved.Open(renamed);
                    Assert.Equal(new[] { "de-AT", "Nächste" }, new[] { saved.Culture, saved.NextButton });
                    Assert.Equal(new[] { "English", "German (Austria)" }, Gui.Field<ListView>(form, "listLanguages").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                    // Both the list row and the project's included language take the new name.
                    Assert.Equal(new[] { "English", "German (Austria)" }, Current(form).Languages.Select(l => l.EnglishName).ToArray());

                    ListViewItem item = Item(form, "German (Austria)");
                    item.Selected = true;
                    Application.DoEvents();
                    // Answering Yes confirms the deletion, which removes the file, the row and the
                    // project's entry.
                    Gui.Answering("MessageBox", f => f.DialogResult = DialogResult.Yes, () => Gui.Click(form, "btnRemoveLanguage_Click"));
                    Assert.False(File.Exists(renamed));
                    Assert.Single(Gui.Field<ListView>(form, "listLanguages").Items);
                    Assert.Equal(new[] { "English" }, Current(form).Languages.Select(l => l.EnglishName).ToArray());
                });
            }
        }

        /// <summary>
        /// Adds a theme, checks that duplicate names are refused, edits it through the browse
        /// dialog, and then checks what a close writes and what a second start reads back.
        /// </summary>
        [Fact]
        public void AThemeIsMadeEditedSavedAndDeleted()
        {
            using (var box = new Sandbox())
            {
                Image(box["top.png"], Color.Red);
                // The green image replaces the top image during the edit step.
                Image(box["top2.png"], Color.Green);
                Image(box["side.png"], Color.Blue);
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Page(form, 0, 1);
                    var themes = Gui.Field<ComboBox>(form, "cmbThemes");
                    // Before any user theme exists, only the built-in Blank is offered.
                    Assert.Equal(new[] { "Blank" }, themes.Items.Cast<string>().ToArray());

                    Gui.Click(form, "btnNewTheme_Click");
                    Assert.True(Gui.Field<Control>(form, "grpNewTheme").Visible);
                    // "blank " differs from the built-in "Blank" only by case and a trailing
                    // space, so the add is refused with a message.
                    Type(form, "txtThemeName", "blank ");
                    Type(form, "txtTopImg", Path.Combine(dir, "top.png"));
                    Type(form, "txtSideImg", Path.Combine(dir, "side.png"));
                    Gui.Field<ComboBox>(form, "cmbHeaderAlign").SelectedItem = "Fill";

                    // a theme's name is its own, whatever the case
                    Gui.Answering("MessageBox", f => f.Close(), () => Gui.Click(form, "btnAddApplyTheme_Click"));
                    Type(form, "txtThemeName", "Mine");
                    Gui.Click(form, "btnAddApplyTheme_Click");
                    Assert.False(Gui.Field<Control>(form, "grpNewTheme").Visible);
                    // After adding, the new theme is selected and becomes the project's client
                    // theme.
                    Assert.Equal("Mine", themes.Text);
                    Assert.Equal("Mine", Current(form).ClientTheme);

                    Gui.Click(form, "btnEditTheme_Click");
                    // Edit loads the theme's stored image paths back into the fields.
                    Assert.Equal(Path.Combine(dir, "side.png"), Gui.Field<Control>(form, "txtSideImg").Text);
                    // The browse button opens a file dialog, which OpenFile answers with the path
                    // of the green image.
                    Gui.Answering("DialogForm", f => OpenFile(f, Path.Combine(dir, "top2.png")), () => Gui.Click(form, "btnBrowseTopImg_Click"));
                    Assert.Equal(Path.Combine(dir, "top2.png"), Gui.Field<Control>(form, "txtTopImg").Text);
                    Type(form, "txtHeaderTextIndent", "40");
                    Gui.Click(form, "btnAddApplyTheme_Click");
                    // Applying an edit updates the existing entry rather than adding a second
                    // "Mine".
                    Assert.Equal(new[] { "Blank", "Mine" }, themes.Items.Cast<string>().ToArray());

                    // closing the designer saves the user's themes
                    Gui.Answering("MessageBox", f => f.DialogResult = DialogResult.No, () => form.Close());
                    string xml = ThemeFile(dir);
                    Assert.Contains("<Name>Mine</Name>", xml);
                    // The file holds the edited top image and indent; the built-in Blank is never
                    // written there.
                    Assert.Contains("top2.png</Filename>", xml);
                    Assert.Contains("<Indent>40</Indent>", xml);
                    Assert.DoesNotContain("Blank", xml);
                });

                // the next start reads it back; a deleted theme leaves the file
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    Page(form, 0, 1);
                    var themes = Gui.Field<ComboBox>(form, "cmbThemes");
                    // Remove is disabled while the built-in theme is selected, and enabled once
                    // the user theme is.
                    Assert.False(Gui.Field<Control>(form, "btnRemoveTheme").Enabled);
                    themes.SelectedItem = "Mine";
                    Assert.True(Gui.Field<Control>(form, "btnRemoveTheme").Enabled);
                    // Yes confirms the deletion; the combo box then falls back to Blank.
                    Gui.Answering("MessageBox", f => f.DialogResult = DialogResult.Yes, () => Gui.Click(form, "btnRemoveTheme_Click"));
                    Assert.Equal(new[] { "Blank" }, themes.Items.Cast<string>().ToArray());
                    Assert.Equal("Blank", themes.Text);

                    form.Close();
                    // The close rewrites the file without the deleted theme.
                    Assert.DoesNotContain("Mine", ThemeFile(dir));
                });
            }
        }

        /// <summary>
        /// Checks that a new-theme editor left open on one project tab comes back in its "new"
        /// state when that tab is shown again.
        /// </summary>
        [Fact]
        public void ANewThemeStaysNewAcrossProjectTabs()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Gui.Click(form, "NewProject");
                    // Renaming makes this project a changed one, so the second New opens another
                    // project instead of returning to it.
                    Type(form, "txtProductName", "First");
                    Page(form, 0, 1);
                    Gui.Click(form, "btnNewTheme_Click");

                    // another project, then back to the first: its theme is still a new one
                    Gui.Click(form, "NewProject");
                    // The second project shows no theme editor.
                    Assert.False(Gui.Field<Control>(form, "grpNewTheme").Visible);
                    // Tab 1 is the first project; tab 0 is the start page.
                    Gui.Field<wyDay.Controls.TabStrip>(form, "ProjectsTabStrip").Select(1);
                    Application.DoEvents();
                    Assert.True(Gui.Field<Control>(form, "grpNewTheme").Visible);
                    // The button still reads "Add theme", so the editor was not switched to edit
                    // mode by the tab changes.
                    Assert.Equal("Add theme", Gui.Field<Control>(form, "btnAddApplyTheme").Text);
                    Gui.Answering("MessageBox", f => f.DialogResult = DialogResult.No, () => form.Close());
                });
        }

        /// <summary>
        /// Builds the client from the designer after choosing French only and a new theme, then
        /// builds it again from the console using the saved project, and compares the contents of
        /// both archives.
        /// </summary>
        [Fact]
        public void TheClientBuiltAfterwardsCarriesTheChosenLanguageAndTheme()
        {
            using (var box = new Sandbox())
            {
                UserLanguage(box, "French", "fr-FR", "Suivant");
                Image(box["top.png"], Color.Red);
                Image(box["side.png"], Color.Blue);
                // The project is saved before start and passed to Gui.Run, so the designer opens
                // it without New.
                var p = new Project(null) { ProductName = "Demo", Filename = box["demo.wyp"], ClientTheme = "Blank" };
                p.SiteMirrors.Add(new TreeNode("http://127.0.0.1:8000/updates/%file%") { Tag = MirrorType.Both });
                p.SaveProject(false);

                Gui.Run(box, (form, dir) =>
                {
                    // The language and theme choices below are made on the opened project.
                    Page(form, 0, 2);
                    Item(form, "French").Checked = true;
                    Item(form, "English").Checked = false;

                    Page(form, 0, 1);
                    Gui.Click(form, "btnNewTheme_Click");
                    Type(form, "txtThemeName", "Mine");
                    Type(form, "txtTopImg", Path.Combine(dir, "top.png"));
                    Type(form, "txtSideImg", Path.Combine(dir, "side.png"));
                    Gui.Click(form, "btnAddApplyTheme_Click");

                    Page(form, 2, 1);
                    Gui.Click(form, "BuildClient");
                    // On failure, the status text is shown as the assert message.
                    Assert.True(Gui.Field<Control>(form, "linkOpenClientFolder").Visible, Gui.Field<Control>(form, "statusPanel").Text);
                    // The designer's client is moved aside so the console build can write its own
                    // to the same path, and both can be checked afterwards.
                    File.Move(Path.Combine(dir, "wyUpdate/client.wyc"), Path.Combine(dir, "designer.wyc"));

                    // Saving writes the chosen languages and theme into demo.wyp for the console
                    // run.
                    Gui.Click(form, "SaveProject_Click");
                    form.Close();
                }, box["demo.wyp"]);

                // the console builds the same client from the saved project and the saved theme
                Assert.Equal(0, box.RunCmd(out string output, "demo.wyp", "/bwu"));
                foreach (string wyc in new[] { "designer.wyc", "wyUpdate/client.wyc" })
                    using (var zip = Ionic.Zip.ZipFile.Read(box[wyc]))
                    {
                        // Exactly four entries: the French translation under its culture, the
                        // client file, and the side and top images; English is absent because it
                        // was unchecked.
                        Assert.Equal(new[] { "fr-FR", "iuclient.iuc", "s", "t" }, zip.Select(e => e.FileName).OrderBy(n => n).ToArray());
                        var t = new MemoryStream();
                        zip["t"].Extract(t);
                        // The top image is stored byte for byte as the source PNG.
                        Assert.Equal(File.ReadAllBytes(box["top.png"]), t.ToArray());
                        var fr = new MemoryStream();
                        zip["fr-FR"].Extract(fr);
                        // The French entry carries the custom Next text.
                        Assert.Contains("Suivant", System.Text.Encoding.UTF8.GetString(fr.ToArray()));
                    }
            }
        }

        /// <summary>
        /// Rows: a case-only difference counts as the same culture; a different region does not;
        /// and two empty cultures do not conflict.
        /// </summary>
        [Theory]
        [InlineData("fr-FR", "FR-fr", true)]
        [InlineData("fr-FR", "fr-CA", false)]
        [InlineData("", "", false)]
        public void CheckingALanguageDeselectsOnlyThoseOfTheSameCulture(string first, string second, bool deselected)
        {
            using (var box = new Sandbox())
            {
                var settings = new Settings();
                // Both languages are registered from files in the sandbox, outside any form.
                LanguageInfo a = settings.AddLanguage(UserLanguage(box, "A", first, "a"), false);
                LanguageInfo b = settings.AddLanguage(UserLanguage(box, "B", second, "b"), false);
                try
                {
                    // Rows are attached by hand, so only the check state is exercised, with no
                    // list view involved.
                    a.ListViewItem = new ListViewItem("A") { Checked = true };
                    b.ListViewItem = new ListViewItem("B") { Checked = true };
                    // DeselectConflicts unchecks the other languages that share b's culture, and
                    // leaves b itself checked.
                    Settings.DeselectConflicts(b);
                    Assert.Equal(!deselected, a.ListViewItem.Checked);
                    Assert.True(b.ListViewItem.Checked);
                }
                finally
                {
                    Settings.DeleteLanguage(a);
                    Settings.DeleteLanguage(b);
                }
            }
        }

        /// <summary>
        /// Moves a language to another culture and checks that the lookup by culture follows it and
        /// that the old holder of that culture is unchecked.
        /// </summary>
        [Fact]
        public void ALanguageMovedToAnotherCultureDeselectsThatCulturesLanguage()
        {
            using (var box = new Sandbox())
            {
                var settings = new Settings();
                LanguageInfo a = settings.AddLanguage(UserLanguage(box, "A", "fr-FR", "a"), false);
                LanguageInfo b = settings.AddLanguage(UserLanguage(box, "B", "fr-CA", "b"), false);
                try
                {
                    a.ListViewItem = new ListViewItem("A") { Checked = true };
                    b.ListViewItem = new ListViewItem("B") { Checked = true };
                    // ChangeCulture runs while b still has its old culture, and the field is
                    // updated only afterwards; the asserts below depend on this order.
                    Settings.ChangeCulture(b, "FR-FR");
                    b.Culture = "FR-FR";
                    Assert.False(a.ListViewItem.Checked);
                    // Nothing is found under the old culture any more.
                    Assert.Null(Settings.FindLanguageCulture("fr-CA", true));
                    // The lookup ignores case and returns a, not b, now that both share the
                    // culture.
                    Assert.Equal(a, Settings.FindLanguageCulture("fr-fr", true));
                }
                finally
                {
                    Settings.DeleteLanguage(a);
                    Settings.DeleteLanguage(b);
                }
            }
        }

        /// <summary>
        /// Saves a translation with every field set to its own text, reads it back field by field,
        /// and then reads its names through the language list.
        /// </summary>
        [Fact]
        public void ATranslationSavedIsReadBackWhole()
        {
            using (var box = new Sandbox())
            {
                // every text its own, with line breaks and markup characters; some dialog parts left out
                var lang = new wyUpdate.ClientLanguage();
                int n = 0;
                // Every public field is either a string or a ScreenDialog; n numbers the fields so
                // that each value is unique.
                foreach (var f in typeof(wyUpdate.ClientLanguage).GetFields())
                {
                    n++;
                    if (f.FieldType == typeof(string))
                        f.SetValue(lang, f.Name + " <&> " + n + "\r\nline");
                    else
                        f.SetValue(lang, new wyUpdate.ScreenDialog("t" + n, n % 2 == 0 ? null : "s" + n, n % 3 == 0 ? null : "c\r\n" + n));
                }
                // An empty native name is included to check that an empty value survives the round
                // trip.
                lang.Name = "";
                string file = box["lang.xml"];
                lang.Save(file);

                var back = new wyUpdate.ClientLanguage();
                back.Open(file);
                foreach (var f in typeof(wyUpdate.ClientLanguage).GetFields())
                {
                    object x = f.GetValue(lang), y = f.GetValue(back);
                    if (x is wyUpdate.ScreenDialog d)
                    {
                        var e = (wyUpdate.ScreenDialog)y;
                        // Null parts are compared too, so a left-out subtitle or content must read
                        // back as null.
                        Assert.Equal(new[] { d.Title, d.SubTitle, d.Content }, new[] { e.Title, e.SubTitle, e.Content });
                    }
                    else
                        Assert.Equal(x, y);
                }

                // the list of languages reads its names from the same file
                var settings = new Settings();
                // The language list reads the names from the same file, including the empty native
                // name.
                LanguageInfo info = settings.AddLanguage(file, true);
                try
                {
                    Assert.Equal(new[] { lang.EnglishName, "", lang.Culture }, new[] { info.EnglishName, info.NativeName, info.Culture });
                    // A file added this way counts as a custom language.
                    Assert.True(info.IsCustom);
                }
                finally
                {
                    Settings.DeleteLanguage(info);
                }
            }
        }
    }
}
