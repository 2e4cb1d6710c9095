/*
 * Tests the designer's upload panel by driving frmMain through its private handlers and fields.
 * The panel fields are filled for one site per kind, and tests check what the site list, the
 * project file, the server browser and the upload status show. NoMessage wraps each step that must
 * not show a message box. Each test writes its inputs into the sandbox directory, and the callback
 * given to Gui.Run reads them back from there. Local servers are started before the form runs. The
 * project the form opens is prepared on the command line beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>The designer's upload panel: upload sites, the server browser, and Upload.</summary>
    public class DesignerUploadTests
    {
        /// <summary>Runs action; a message box that opens meanwhile is closed and fails the test with its text.</summary>
        static void NoMessage(Action action)
        {
            string message = null;
            // A Windows Forms timer ticks on the UI thread only while a message loop is pumping. A
            // message box shown by action runs its own modal loop, so the tick fires while action
            // is still blocked inside that box.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (f == null)
                    return;
                // The text is read from the dialog's private msgbox_text field by reflection. If
                // the form has no such field, the null-conditional call gives null and only the
                // caption is kept.
                message = f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
                // Closing the box lets action return, so the test fails with the message instead
                // of waiting on a dialog nobody answers.
                f.Close();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposed in finally so that, even when action throws, no timer keeps closing
                // dialogs in later steps.
                timer.Dispose();
            }
            // When a box was seen, the failure text is its caption followed by its message.
            Assert.True(message == null, message);
        }

        /// <summary>Shows the upload panel and the site fields (Add new site), filled in for the site.</summary>
        static void FillSite(frmMain form, UploadSite site)
        {
            Gui.Call(form, "ShowRegularPanel", "Upload the Updates", null, Gui.Field<Control>(form, "panUploadFiles"));
            Gui.Click(form, "btnAddNewUploadSite_Click");
            // The combo index is cast straight from the site's type, so the combo's items must
            // follow the UploadSiteType order.
            Gui.Field<ComboBox>(form, "cmbUploadServerType").SelectedIndex = (int)site.Type;
            Gui.Field<Control>(form, "txtUploadHost").Text = site.HostAddress;
            Gui.Field<Control>(form, "txtUploadPort").Text = site.Port.ToString();
            Gui.Field<Control>(form, "txtUploadUser").Text = site.Username;
            Gui.Field<Control>(form, "txtUploadPass").Text = site.Password;
            Gui.Field<Control>(form, "txtUploadDir").Text = site.Path;
            Gui.Field<Control>(form, "txtUploadBucket").Text = site.Bucket;
            // Lets the handlers queued by these field changes run before the caller clicks
            // anything.
            Application.DoEvents();
        }

        /// <summary>
        /// Returns the browser's items in display order, adding "/" to each item whose Tag is true;
        /// folder "sub" becomes "sub/". Every item's Tag must be a bool or the cast throws.
        /// </summary>
        static string[] Listing(frmMain form)
        {
            return Gui.Field<ListView>(form, "lstUploadBrowser").Items.Cast<ListViewItem>().Select(i => i.Text + ((bool)i.Tag ? "/" : "")).ToArray();
        }

        /// <summary>
        /// Selects just the item named item and runs the double-click handler, with no message box
        /// allowed. Exactly one item must carry that text, and folders are named without the "/"
        /// that Listing adds.
        /// </summary>
        static void DoubleClick(frmMain form, string item)
        {
            var list = Gui.Field<ListView>(form, "lstUploadBrowser");
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().Single(i => i.Text == item).Selected = true;
            NoMessage(() => Gui.Click(form, "lstUploadBrowser_DoubleClick"));
        }

        /// <summary>
        /// Add an upload site (first without the field its kind needs, which is refused with a message),
        /// edit it, save the project, delete it: the project file keeps what each kind of site stores.
        /// </summary>
        [Theory]
        [InlineData("FTP")]
        [InlineData("SFTP")]
        [InlineData("S3")]
        [InlineData("share")]
        public void AnUploadSiteIsAddedEditedSavedAndDeleted(string kind)
        {
            using (var box = new Sandbox())
            {
                ConsoleAddTests.NewProject(box);
                box.Write("kind", kind);
                Gui.Run(box, (form, dir) =>
                {
                    // The kind comes from the file written before Gui.Run, not from the test's
                    // parameter.
                    string kind = File.ReadAllText(Path.Combine(dir, "kind"));
                    // The type is the kind's position in this array (FTP 0, SFTP 1, S3 2, share
                    // 3), which must match UploadSiteType.
                    var site = new UploadSite { Type = (UploadSiteType)Array.IndexOf(new[] { "FTP", "SFTP", "S3", "share" }, kind), Username = "me", Password = "pw" };
                    if (kind == "FTP" || kind == "SFTP")
                    {
                        // FTP and SFTP sites get a port and an absolute path. S3 gets a path
                        // inside the bucket, and a share gets a UNC path.
                        site.Port = 2222;
                        site.Path = "/updates";
                    }
                    else
                        site.Path = kind == "S3" ? "updates" : @"\\server\share\updates";
                    FillSite(form, site);

                    // the field each kind needs is left out first
                    var needed = Gui.Field<Control>(form, kind == "S3" ? "txtUploadBucket" : kind == "share" ? "txtUploadDir" : "txtUploadHost");
                    needed.Text = "";
                    // Adding with the required field blank must open a box captioned "Upload site
                    // error...". The handler closes it, and no site is added.
                    Gui.Answering("MessageBox", f => { Assert.Equal("Upload site error...", f.Text); f.Close(); }, () => Gui.Click(form, "btnAddUploadSite_Click"));
                    // The share's required field is the directory itself, so the site's own path
                    // is put back into it.
                    needed.Text = kind == "S3" ? "bucket" : kind == "share" ? site.Path : "ftp://example.test/";
                    NoMessage(() => Gui.Click(form, "btnAddUploadSite_Click"));

                    var tree = Gui.Field<TreeView>(form, "lstUploadSites");
                    var project = Gui.Field<List<Project>>(form, "Projects").Single();
                    // Each entry of UploadSites carries its UploadSite in Tag, and the site tree
                    // shows that site's ToString as the node text.
                    UploadSite added = (UploadSite)project.UploadSites.Single().Tag;
                    Assert.Equal(added.ToString(), tree.Nodes.Cast<TreeNode>().Single().Text);
                    Assert.Equal(kind == "S3" ? "[S3, me] bucket/updates" : kind == "share" ? @"[File share, me] \\server\share\updates"
                                 : kind.ToLower() + "://me:<pass>@example.test:2222/updates", added.ToString());

                    // edit: the fields show the site, the change replaces it
                    tree.SelectedNode = tree.Nodes[0];
                    Gui.Click(form, "btnEditUploadSite_Click");
                    // In edit mode the Add button reads "Apply changes", and clicking it replaces
                    // the selected site instead of adding a second one.
                    Assert.Equal("Apply changes", Gui.Field<Control>(form, "btnAddUploadSite").Text);
                    Assert.Equal("pw", Gui.Field<Control>(form, "txtUploadPass").Text);
                    Assert.Equal(site.Path, Gui.Field<Control>(form, "txtUploadDir").Text);
                    Gui.Field<ComboBox>(form, "cmbUploadACL").SelectedIndex = (int)S3_ACL.Private;
                    Gui.Field<Control>(form, "txtUploadDir").Text += kind == "share" ? @"\v2\" : "/v2/";
                    NoMessage(() => Gui.Click(form, "btnAddUploadSite_Click"));
                    UploadSite edited = (UploadSite)project.UploadSites.Single().Tag;
                    // The trailing separator typed here is dropped from the stored path:
                    // "/updates" plus "/v2/" is kept as "/updates/v2".
                    Assert.Equal(site.Path + (kind == "share" ? @"\v2" : "/v2"), edited.Path);
                    Assert.Equal(edited.ToString(), tree.Nodes[0].Text);

                    // saved and read back, each kind keeps its own fields
                    Gui.Click(form, "SaveProject_Click");
                    // A new Project reads the saved file on its own, so this checks the file and
                    // not the form's objects.
                    UploadSite loaded = (UploadSite)new Project(null, Path.Combine(dir, "demo.wyp")).UploadSites.Single().Tag;
                    Assert.Equal(edited.ToString(), loaded.ToString());
                    Assert.Equal(edited.Password, loaded.Password);
                    // Every kind is given the Private ACL, but only S3 keeps it. The other kinds
                    // load with PublicRead.
                    Assert.Equal(kind == "S3" ? S3_ACL.Private : S3_ACL.PublicRead, loaded.ACLOfUploadedFiles);

                    tree.SelectedNode = tree.Nodes[0];
                    Gui.Click(form, "btnRemoveUploadSite_Click");
                    // Removing the selected node removes both the project's entry and the tree
                    // node.
                    Assert.Empty(project.UploadSites);
                    Assert.Empty(tree.Nodes);
                }, box["demo.wyp"]);
            }
        }

        /// <summary>
        /// Connect lists the site's folder (directories first, ".." above a folder that has a parent);
        /// double-clicking a folder enters it, ".." goes back; a new folder is made on the server.
        /// </summary>
        [Theory]
        [InlineData("FTP")]
        [InlineData("SFTP")]
        [InlineData("S3")]
        [InlineData("share")]
        public void TheServerBrowserListsEntersAndMakesFolders(string kind)
        {
            using (var box = new Sandbox())
            {
                ConsoleAddTests.NewProject(box);
                box.Write("kind", kind);
                Servers.For(kind, box.Dir); // started here, not in the designer's domain
                // For S3, the endpoint is given through this environment variable so the upload
                // code reaches the local S3 server.
                if (kind == "S3")
                    Environment.SetEnvironmentVariable("OBTENIX_S3_ENDPOINT", Servers.S3.Endpoint);
                try
                {
                    Gui.Run(box, (form, dir) =>
                    {
                        string kind = File.ReadAllText(Path.Combine(dir, "kind"));
                        // Site returns the site settings for the kind, together with the local
                        // folder and the server they point at. The two files are put on the server
                        // through that handle.
                        UploadSite site = ConsoleUploadTests.Site(kind, dir, out string local, out Server server);
                        server.Write(local, "a.txt", "a");
                        server.Write(local, "sub/b.txt", "b");
                        FillSite(form, site);

                        NoMessage(() => Gui.Click(form, "btnUploadConnect_Click"));
                        var txtDir = Gui.Field<Control>(form, "txtUploadDir");
                        Assert.True(Gui.Field<Control>(form, "lstUploadBrowser").Visible);
                        // The listing shows ".." first, then folders, then files, and the
                        // directory field shows the folder that was opened.
                        Assert.Equal(new[] { "../", "sub/", "a.txt" }, Listing(form));
                        Assert.Equal(site.Path, txtDir.Text);

                        DoubleClick(form, "sub");
                        Assert.Equal(new[] { "../", "b.txt" }, Listing(form));
                        // The path grows with the kind's separator: a backslash for a share, "/"
                        // for the others.
                        Assert.Equal(site.Path + (kind == "share" ? @"\sub" : "/sub"), txtDir.Text);

                        DoubleClick(form, "..");
                        Assert.Equal(new[] { "../", "sub/", "a.txt" }, Listing(form));
                        Assert.Equal(site.Path, txtDir.Text);

                        // a new folder is named as its label is edited
                        var list = Gui.Field<ListView>(form, "lstUploadBrowser");
                        Gui.Click(form, "btnUploadNewDir_Click");
                        int index = list.Items.Cast<ListViewItem>().Single(i => i.Text == "New folder").Index;
                        // The label-edit handler is called directly with the new item's index and
                        // the label "made". This is the step that creates the folder on the
                        // server.
                        NoMessage(() => Gui.Call(form, "lstUploadBrowser_AfterLabelEdit", list, new LabelEditEventArgs(index, "made")));
                        // On S3 the folder exists as a key ending in "/".
                        Assert.True(server.Has(local, kind == "S3" ? "made/" : "made"));

                        Gui.Click(form, "btnUploadDisconnect_Click");
                        // After disconnecting, the browser reports no connection and the Connect
                        // button is shown again.
                        Assert.Equal(ConnectedTo.Nothing, Gui.Field<ServerBrowser>(form, "sBrowser").ConnectedTo);
                        Assert.True(Gui.Field<Control>(form, "btnUploadConnect").Visible);
                    }, box["demo.wyp"]);
                }
                finally
                {
                    // Cleared in finally so later tests in the process do not reach a server that
                    // has already gone.
                    Environment.SetEnvironmentVariable("OBTENIX_S3_ENDPOINT", null);
                }
            }
        }

        /// <summary>
        /// Upload runs on its own thread and reports into the status panel; a site that can't be reached
        /// ends in its error in the error list while the next site still gets the files.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UploadShowsItsProgressAndThePerSiteErrors(bool badSiteFirst)
        {
            using (var box = new Sandbox())
            {
                UploadSite good = ConsoleUploadTests.Site("SFTP", box.Dir, out string local, out Server sftp);
                UploadSite bad = ConsoleUploadTests.Site("FTP", box.Dir, out _, out _);
                // The failing site uses a free port, so the connection is refused.
                bad.Port = (ushort)Servers.FreePort();
                if (badSiteFirst)
                {
                    ConsoleUploadTests.Project(box, bad, good);
                    // An empty marker file tells the callback which case it runs in.
                    box.Write("bad", "");
                }
                else
                    ConsoleUploadTests.Project(box, good);
                // The project is first run on the command line with /bu, which must exit with 0
                // before the designer opens it.
                Assert.Equal(0, box.RunCmd(out _, "demo.wyp", "/bu"));

                Gui.Run(box, (form, dir) =>
                {
                    var status = Gui.Field<Control>(form, "statusPanel");
                    var progress = Gui.Field<ProgressBar>(form, "progress");
                    Gui.Inside(form, status);
                    var texts = new List<string>();
                    // Each status change is recorded together with the progress bar's value at
                    // that moment; the percent checked below is read from this record.
                    status.TextChanged += (s, e) => texts.Add(status.Text + " " + progress.Value + "%");
                    bool bad = File.Exists(Path.Combine(dir, "bad"));

                    void Wait()
                    {
                        // Polls for up to 30 seconds, pumping messages so the upload thread's
                        // reports reach the form. When the time runs out it returns anyway, and
                        // the next assertion fails.
                        var until = DateTime.Now.AddSeconds(30);
                        while (Gui.Field<AsyncStepOn>(form, "asyncStepOn") != AsyncStepOn.Idle && DateTime.Now < until)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(10);
                        }
                    }

                    Gui.Call(form, "ShowRegularPanel", "Upload the Updates", null, Gui.Field<Control>(form, "panUploadFiles"));
                    if (!bad)
                    {
                        // an upload cancelled at once tells of no success
                        Gui.Click(form, "btnUploadUpdates_Click");
                        // Cancel is clicked straight after Upload, and only in the case with the
                        // good site alone.
                        Gui.Click(form, "btnCancelWorkQue_Click");
                        Wait();
                        Assert.DoesNotContain("success", status.Text);
                    }
                    Gui.Click(form, "btnUploadUpdates_Click");
                    Wait();

                    Assert.Equal(AsyncStepOn.Idle, Gui.Field<AsyncStepOn>(form, "asyncStepOn"));
                    Assert.True(Gui.Field<Control>(form, "btnUploadUpdates").Enabled);
                    // the third file starts with two of three (66%), or with the bad site's three counted as done too (5 of 6)
                    Assert.True(texts.Contains("Uploading file 3 of 3 to 127.0.0.1... " + (bad ? 83 : 66) + "%"), string.Join("|", texts));
                    // Collects the second column of each row in the error list, which holds the
                    // error text.
                    var errors = Gui.Field<ListView>(Gui.Field<object>(form, "errorContainer"), "list").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                    if (bad)
                    {
                        Assert.Equal("Failed to upload updates.", status.Text);
                        // The failing site leaves exactly one error, and the status reports the
                        // whole upload as failed.
                        Assert.StartsWith("Failed to connect to the site '127.0.0.1/t-", Assert.Single(errors));
                    }
                    else
                    {
                        Assert.Equal("Uploaded updates successfully.", status.Text);
                        Assert.Equal("Successfully uploaded updates for version 1.1 of Demo.", Gui.Field<Control>(form, "lblSuccessfullyUploaded").Text);
                    }
                }, box["demo.wyp"]);

                // The files must still have reached the SFTP site, even after the other site
                // failed.
                ConsoleUploadTests.AssertArrived(box, sftp, local);
            }
        }
    }
}
