/*
 * Checks the project-file and helper rules that the build and upload jobs depend on. The main test
 * fills a Project with one entry of each kind (file actions, a shortcut, registry changes, update
 * actions, mirrors, upload sites), saves it into a sandbox folder, loads a second Project from
 * that file and compares the two part by part. The smaller tests check version ordering, the
 * parent-folder rule for share paths, and that loading a file that is not a project throws. Each
 * Sandbox is a fresh temporary folder, deleted when it is disposed.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using wyUpdate.Common;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>The rules the jobs rest on: the project file, version order, the switches.</summary>
    public class ProjectFileTests
    {
        /// <summary>
        /// Every change sits under HKEY_CURRENT_USER\Software\Demo; "wow" is the only name for
        /// which the fourth constructor argument is true, so exactly one entry differs there, and
        /// the round trip later compares Is32BitKey.
        /// </summary>
        static RegChange Reg(RegOperations op, string name, object data, RegistryValueKind kind)
        {
            return new RegChange(op, RegBasekeys.HKEY_CURRENT_USER, @"Software\Demo", name == "wow", name, data, kind);
        }

        [Fact]
        public void EveryKindOfEntrySurvivesSaveAndLoad()
        {
            using (var box = new Sandbox())
            {
                // Each scalar setting gets a value here, so a field lost on save or load shows up
                // in the reflection comparison below.
                var p = new Project(null)
                {
                    ProductName = "Demo", CompanyName = "Example Co", Filename = box["demo.wyp"], ClientTheme = "Blank",
                    CloseWyUpdateOnSuccess = true, CustomWyUpdateTitle = "Updater", wyUpdateNET4Version = true,
                    DeltaCompressionEnabled = false, ZipCompressionLevel = 5, CreateCatchAllUpdate = false,
                    EncryptUpdatesWithPass = true, EncryptPassword = "secret", PasswordInClient = false, NoUpdateToLatestLinkText = "Get it",
                    NoUpdateToLatestLinkURL = "http://127.0.0.1/get", UpdatesOutputDir = "out"
                };
                // A new Project already holds Revisions[0], which reads back as version "1.0";
                // only the second revision is added by hand.
                p.Revisions[0].Changes = "First";
                var r = new Revision(p, 1) { Version = "1.1", Changes = "Second" };
                p.Revisions.Add(r);

                // app.exe is nested under a "bin" folder node, so loading must rebuild the tree:
                // it is read back as FilesFolders[0].Nodes[0].Nodes[0].
                TreeNode bin = r.AddFileObjectInfo(r.FilesFolders[0], new FileFolderInfo("bin", FileFolderType.Folder), false);
                r.AddFileObjectInfo(bin, new FileFolderInfo("app.exe", FileFolderType.File)
                {
                    CompletePath = @"v1.1\app.exe", ExecuteFile = true, CommandLineSwitch = "-x", WaitForExecution = true,
                    RollbackOnNonZeroRet = true, ReturnCodeExceptions = "1, 2", StartStyle = ProcessWindowStyle.Minimized,
                    ElevationType = ElevationType.Elevated
                }, false);
                // The entries go under root folders 13, 10 and 1 and are read back at the same
                // indices, so the order of the root folders must survive the save.
                r.AddFileObjectInfo(r.FilesFolders[13], new FileFolderInfo("pre.exe", FileFolderType.File)
                { CompletePath = @"v1.1\pre.exe", ExecuteFile = true, ExecuteBefore = true, WaitForExecution = false }, false);
                r.AddFileObjectInfo(r.FilesFolders[10], new FileFolderInfo("com.dll", FileFolderType.File)
                { CompletePath = @"v1.1\com.dll", RegisterCOM = true }, false);
                r.AddFileObjectInfo(r.FilesFolders[1], new FileFolderInfo("Demo.lnk", FileFolderType.File)
                {
                    ShortcutInfo = new ShortcutInfo { Path = @"%basedir%\bin\app.exe", WorkingDirectory = "%basedir%", Description = "Demo", WindowStyle = WindowStyle.ShowMaximized }
                }, false);

                // One entry per value kind and one per remove or key operation; the Binary entry's
                // data is a path string, not bytes.
                var regs = new[]
                {
                    Reg(RegOperations.CreateValue, "sz", "text", RegistryValueKind.String),
                    Reg(RegOperations.CreateValue, "expand", "%PATH%", RegistryValueKind.ExpandString),
                    Reg(RegOperations.CreateValue, "multi", "a\r\nb", RegistryValueKind.MultiString),
                    Reg(RegOperations.CreateValue, "dword", 42, RegistryValueKind.DWord),
                    Reg(RegOperations.CreateValue, "qword", 1L << 40, RegistryValueKind.QWord),
                    Reg(RegOperations.CreateValue, "bin", @"v1.1\data.bin", RegistryValueKind.Binary),
                    Reg(RegOperations.CreateValue, "wow", "32", RegistryValueKind.String),
                    Reg(RegOperations.RemoveValue, "gone", null, RegistryValueKind.String),
                    new RegChange(RegOperations.CreateKey, RegBasekeys.HKEY_LOCAL_MACHINE, @"Software\New", false, null, null, RegistryValueKind.String),
                    new RegChange(RegOperations.RemoveKey, RegBasekeys.HKEY_USERS, @"Software\Old", false, null, null, RegistryValueKind.String)
                };
                foreach (RegChange rc in regs)
                    r.AddRegistryMod(rc, null, false);

                r.UpdateActions.Add(new TreeNode { Tag = new UpdateAction(UpdateActionType.StopService, "svc") });
                r.UpdateActions.Add(new TreeNode { Tag = new UpdateAction(UpdateActionType.StartService, "svc") { StartServiceArgs = "-a \"b c\"" } });

                p.SiteMirrors.Add(new TreeNode("http://127.0.0.1:8000/%file%") { Tag = MirrorType.Update });
                p.SiteMirrors.Add(new TreeNode("http://127.0.0.1:8000/wyserver.wys") { Tag = MirrorType.Server });
                // each kind keeps the fields it uses: host and port for FTP and SFTP, bucket and ACL for S3
                foreach (var site in new[]
                {
                    new UploadSite { Type = UploadSiteType.FTP, HostAddress = "127.0.0.1", Port = 2121, Username = "u", Password = "p", Path = "/up" },
                    new UploadSite { Type = UploadSiteType.SFTP, HostAddress = "127.0.0.1", Port = 40000, Username = "u", Password = "p", Path = "up" },
                    new UploadSite { Type = UploadSiteType.S3, Username = "key", Password = "secret", Path = "dir", Bucket = "bk", ACLOfUploadedFiles = S3_ACL.AuthenticatedRead },
                    new UploadSite { Type = UploadSiteType.WindowsFileShare, Username = "u", Password = "p", Path = @"\\host\share" }
                })
                    p.UploadSites.Add(new TreeNode(site.Type.ToString()) { Tag = site });

                // p is saved to its Filename, and q is a separate Project built from that path;
                // every assertion below compares q (loaded) with p or its parts (in memory).
                p.SaveProject(false);
                var q = new Project(null, box["demo.wyp"]);

                Assert.Equal(new[] { "1.0", "1.1" }, q.Revisions.Select(v => v.Version).ToArray());
                Assert.Equal(new[] { "First", "Second" }, q.Revisions.Select(v => v.Changes).ToArray());
                // Each name must be a public field of Project, or GetField returns null and
                // GetValue throws. GUID is never set above, so whatever value p got at
                // construction must come back unchanged.
                foreach (var f in new[] { "ProductName", "CompanyName", "ClientTheme", "CustomWyUpdateTitle", "EncryptPassword", "NoUpdateToLatestLinkText", "NoUpdateToLatestLinkURL", "UpdatesOutputDir", "GUID",
                                          "CloseWyUpdateOnSuccess", "wyUpdateNET4Version", "DeltaCompressionEnabled", "ZipCompressionLevel", "CreateCatchAllUpdate", "EncryptUpdatesWithPass", "PasswordInClient" })
                {
                    var field = typeof(Project).GetField(f);
                    Assert.Equal(field.GetValue(p), field.GetValue(q));
                }

                Revision s = q.Revisions[1];
                var app = (FileFolderInfo)s.FilesFolders[0].Nodes[0].Nodes[0].Tag;
                // The two arrays line up item by item; ExecuteBefore and RegisterCOM are expected
                // false because they were left unset on app.exe.
                Assert.Equal(new object[] { "app.exe", @"v1.1\app.exe", true, false, "-x", true, true, "1, 2", ProcessWindowStyle.Minimized, ElevationType.Elevated, false },
                             new object[] { app.Name, app.CompletePath, app.ExecuteFile, app.ExecuteBefore, app.CommandLineSwitch, app.WaitForExecution, app.RollbackOnNonZeroRet, app.ReturnCodeExceptions, app.StartStyle, app.ElevationType, app.RegisterCOM });
                var pre = (FileFolderInfo)s.FilesFolders[13].Nodes[0].Tag;
                Assert.True(pre.ExecuteBefore && !pre.WaitForExecution);
                Assert.True(((FileFolderInfo)s.FilesFolders[10].Nodes[0].Tag).RegisterCOM);
                ShortcutInfo sc = ((FileFolderInfo)s.FilesFolders[1].Nodes[0].Tag).ShortcutInfo;
                Assert.Equal(new object[] { @"%basedir%\bin\app.exe", "%basedir%", "Demo", WindowStyle.ShowMaximized },
                             new object[] { sc.Path, sc.WorkingDirectory, sc.Description, sc.WindowStyle });

                // Changes may sit under nested tree nodes, so the loaded tree is flattened first
                // and the count must equal the ten entries added.
                var loaded = new List<RegChange>();
                Collect(s.RegistryChanges, loaded);
                Assert.Equal(regs.Length, loaded.Count);
                foreach (RegChange rc in regs)
                    Assert.Contains(loaded, l => l.RegOperation == rc.RegOperation && l.RegBasekey == rc.RegBasekey && l.SubKey == rc.SubKey
                                                 && l.ValueName == rc.ValueName && Equals(l.ValueData, rc.ValueData)
                                                 && (rc.RegOperation != RegOperations.CreateValue || l.RegValueKind == rc.RegValueKind) && l.Is32BitKey == rc.Is32BitKey);

                var actions = s.UpdateActions.Select(n => (UpdateAction)n.Tag).ToList();
                Assert.Equal(2, actions.Count);
                // Both actions are counted, but only the StartService one, with its quoted
                // arguments, is compared in full through AreEqual.
                Assert.True(UpdateAction.AreEqual((UpdateAction)r.UpdateActions[1].Tag, actions[1]));

                Assert.Equal(new[] { "http://127.0.0.1:8000/%file%", "http://127.0.0.1:8000/wyserver.wys" }, q.SiteMirrors.Select(n => n.Text).ToArray());
                Assert.Equal(new[] { MirrorType.Update, MirrorType.Server }, q.SiteMirrors.Select(n => (MirrorType)n.Tag).ToArray());
                Assert.Equal(4, q.UploadSites.Count);
                for (int i = 0; i < 4; i++)
                {
                    // Sites are paired by index, so load must keep their order. The ACL is
                    // asserted separately in addition to AreEqual.
                    var a = (UploadSite)p.UploadSites[i].Tag;
                    var b = (UploadSite)q.UploadSites[i].Tag;
                    Assert.True(a.AreEqual(b), a.Type.ToString());
                    Assert.Equal(a.ACLOfUploadedFiles, b.ACLOfUploadedFiles);
                }
            }
        }

        /// <summary>
        /// Depth-first walk: each node's own RegChange is added before those of its children, and
        /// nodes with other tags are only descended into.
        /// </summary>
        static void Collect(IEnumerable<TreeNode> nodes, List<RegChange> found)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag is RegChange rc)
                    found.Add(rc);
                Collect(n.Nodes.Cast<TreeNode>(), found);
            }
        }

        [Fact]
        public void VersionsCompareInReleaseOrder()
        {
            // The list is in ascending release order, so for every pair (the diagonal included)
            // the sign of Compare must match the sign of i.CompareTo(j). For example "1.0 alpha"
            // (0) against "1.0" (3) must give a negative result, and "1.1" (6) against "1.10" (7)
            // as well, so version parts compare as numbers.
            string[] ordered = { "1.0 alpha", "1.0 beta 2", "1.0 RC 1", "1.0", "1.0.1", "1.1 beta 1", "1.1", "1.10", "2" };
            for (int i = 0; i < ordered.Length; i++)
                for (int j = 0; j < ordered.Length; j++)
                    Assert.Equal(i.CompareTo(j), System.Math.Sign(VersionTools.Compare(ordered[i], ordered[j])));
            // A leading zero does not count: "1.01" and "1.1" compare equal.
            Assert.Equal(0, VersionTools.Compare("1.01", "1.1"));
        }

        [Fact]
        public void AShareFolderNamedWithoutABackslashHasNoFolderAbove()
        {
            // The trailing backslash is dropped before going up one level: "\\srv\a\b\" gives
            // "\\srv\a". A name with no backslash at all is returned unchanged.
            Assert.Equal(@"\\srv\a", SFTP.GetUpDirectory(@"\\srv\a\b\", UploadSiteType.WindowsFileShare));
            Assert.Equal("updates", SFTP.GetUpDirectory("updates", UploadSiteType.WindowsFileShare));
        }

        [Fact]
        public void AFileThatIsNoProjectIsRefused()
        {
            using (var box = new Sandbox())
            {
                // The text starts with the string shown, then goes on as plain text that does not
                // make a project.
                box.Write("bad.wyp", "IUPDFV2 not a project");
                // ThrowsAny accepts any exception type; only the message text is checked.
                var ex = Assert.ThrowsAny<System.Exception>(() => new Project(null, box["bad.wyp"]));
                Assert.Contains("not a proper obteNix project file", ex.Message);
            }
        }
    }
}
