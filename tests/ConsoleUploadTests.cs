/*
 * Tests for the console builder's /upload job, run through Sandbox.RunCmd. Project writes two
 * versions of a small app, saves a project with one download mirror and the given upload sites,
 * and imports the versions with -add. Site asks Servers for a server of the wanted kind and a
 * fresh folder on it, then returns an UploadSite pointed there. A test then runs /bu /upload and
 * checks the exit code, the printed status and error lines, and the server folder through
 * AssertArrived. Some tests break a site by port, password or path, or put a relay in front of the
 * FTP server that resets its first connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>The console builder's /upload job to FTP, SFTP, S3 and a file share, and the rules it rests on.</summary>
    public class ConsoleUploadTests
    {
        /// <summary>
        /// A project with a download site, the given upload sites and versions 1.0 and 1.1 (app.exe changes,
        /// new.dll comes), so that /bu builds a step, a catch-all and the server file.
        /// </summary>
        internal static void Project(Sandbox box, params UploadSite[] sites)
        {
            var app = new byte[40000];
            // The fixed seed gives the same 40000 bytes on every run, so the builds can be
            // repeated.
            new Random(2).NextBytes(app);
            Directory.CreateDirectory(box["v1.0"]);
            Directory.CreateDirectory(box["v1.1"]);
            File.WriteAllBytes(box["v1.0/app.exe"], app);
            // Flipping one bit of byte 100 makes 1.1's app.exe differ from 1.0's by that single
            // byte, so the file counts as changed between the versions.
            app[100] ^= 1;
            File.WriteAllBytes(box["v1.1/app.exe"], app);
            box.Write("v1.1/new.dll", "new");
            // Sources are absolute sandbox paths. Version 1.0 carries overwrite='true', and 1.1
            // lists the changed app.exe plus new.dll.
            box.Write("add.xml", "<Versions><AddVersion overwrite='true'><Version>1.0</Version><Files dir='basedir'><File source='" + box["v1.0/app.exe"] +
                                 "' /></Files></AddVersion><AddVersion><Version>1.1</Version><Files dir='basedir'><File source='" + box["v1.1/app.exe"] +
                                 "' /><File source='" + box["v1.1/new.dll"] + "' /></Files></AddVersion></Versions>");

            var p = new Project(null) { ProductName = "Demo", CompanyName = "Example Co", Filename = box["demo.wyp"], ClientTheme = "Blank" };
            // The single download mirror uses the %file% placeholder and serves both roles.
            p.SiteMirrors.Add(new TreeNode("http://127.0.0.1:8000/updates/%file%") { Tag = MirrorType.Both });
            foreach (UploadSite site in sites)
                p.UploadSites.Add(new TreeNode(site.ToString()) { Tag = site });
            // demo.wyp has to be on disk before the console run can open it.
            p.SaveProject(false);
            // The import must exit with 0, or every later /bu would build from a project with no
            // versions.
            Assert.Equal(0, box.RunCmd(out _, "demo.wyp", "-add=add.xml"));
        }

        /// <summary>A site of the kind ("FTP", "SFTP", "S3", "share") in a new folder on its server (a share in dir); local: where its files land.</summary>
        internal static UploadSite Site(string kind, string dir, out string local, out Server server)
        {
            server = Servers.For(kind, dir);
            // path is the folder as the site addresses it. local is where the same files can be
            // read back on disk.
            string path = server.NewFolder(out local);
            switch (kind)
            {
                case "share":
                    // A share site is reached by path alone, with empty credentials.
                    return new UploadSite { Type = UploadSiteType.WindowsFileShare, Username = "", Password = "", Path = path };
                case "S3":
                    return new UploadSite { Type = UploadSiteType.S3, Username = "AKIDTEST", Password = "secret", Bucket = Servers.Bucket, Path = path };
                default:
                    // Every kind other than "share" and "S3" ends up here: "FTP" becomes an FTP
                    // site and anything else an SFTP site, both on loopback at the server's port.
                    return new UploadSite { Type = kind == "FTP" ? UploadSiteType.FTP : UploadSiteType.SFTP, HostAddress = "127.0.0.1", Port = (ushort)server.Port,
                                            Username = Servers.User, Password = Servers.Password, Path = path };
            }
        }

        /// <summary>Asserts that the folder on the server holds the built updates and server file, whole, and nothing else.</summary>
        internal static void AssertArrived(Sandbox box, Server server, string local)
        {
            // The built names are sorted so the comparisons below do not depend on directory
            // order.
            string[] built = Directory.GetFiles(box["Updates"]).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            // Exactly three outputs are expected: the 1.0 to 1.1 step, the catch-all from any
            // version to 1.1, and the server file.
            Assert.Equal(new[] { "demo.1.0.to.1.1.wyu", "demo.all.to.1.1.wyu", "wyserver.wys" }, built);
            // The comparison is ordered, so the server listing must hold exactly these names in
            // this order, with no extra files.
            Assert.Equal(built, server.Files(local));
            // Each file is compared byte for byte, so a truncated or altered upload fails.
            foreach (string name in built)
                Assert.Equal(File.ReadAllBytes(box["Updates/" + name]), server.Read(local, name));
        }

        [Theory]
        [InlineData("FTP")]
        [InlineData("SFTP")]
        [InlineData("S3")]
        [InlineData("share")]
        public void UploadSendsTheBuiltFilesToTheSite(string kind)
        {
            using (var box = new Sandbox())
            {
                // The endpoint is set for every kind. Only the S3 site goes through it.
                box.Env["OBTENIX_S3_ENDPOINT"] = Servers.S3.Endpoint;
                Project(box, Site(kind, box.Dir, out string local, out Server server));

                int rc = box.RunCmd(out string output, "demo.wyp", "/bu", "/upload");
                // Passing the output as the message shows what the builder printed when the exit
                // code is not 0.
                Assert.True(rc == 0, output);
                Assert.Contains("Uploading updates: Succeeded", output);
                AssertArrived(box, server, local);
            }
        }

        /// <summary>Each bad site ends in its own error, and the good site after it still gets every file.</summary>
        [Theory]
        [InlineData("FTP", "port", "Failed to connect to the site '127.0.0.1/t-")]
        [InlineData("FTP", "password", "Failed to connect to the site '127.0.0.1/t-")]
        [InlineData("SFTP", "port", "Failed to connect to the site '127.0.0.1/")]
        [InlineData("SFTP", "password", "Failed to connect to the site '127.0.0.1/")]
        [InlineData("S3", "port", "Failed to upload file 'demo.1.0.to.1.1.wyu': ")]
        [InlineData("share", "folder", "Failed to connect to the File Share '\\")]
        public void AnUnreachableSiteEndsInItsOwnErrorAndTheNextSiteStillGetsTheFiles(string kind, string fault, string error)
        {
            using (var box = new Sandbox())
            {
                // The broken site comes first. Its server is kept so the FTP log can be read
                // afterwards.
                UploadSite bad = Site(kind, box.Dir, out _, out Server badServer);
                // "port" points at a free port where nothing listens, "password" sends a wrong
                // one, and any other fault, here "folder", appends a missing subfolder to the
                // path.
                if (fault == "port")
                    bad.Port = (ushort)Servers.FreePort();
                else if (fault == "password")
                    bad.Password = "wrong";
                else
                    bad.Path += "\\missing";
                if (kind == "S3")
                {
                    // For S3 the port fault is made by moving the endpoint to a free port, because
                    // the site itself names only a bucket and path.
                    box.Env["OBTENIX_S3_ENDPOINT"] = "http://127.0.0.1:" + Servers.FreePort();
                    // the SDK's own settings: one attempt, not five over half a minute
                    box.Env["AWS_RETRY_MODE"] = "standard";
                    box.Env["AWS_MAX_ATTEMPTS"] = "1";
                }
                // The working share site follows the bad one. local and share refer to that share,
                // which must still receive every file.
                Project(box, bad, Site("share", box.Dir, out string local, out Server share));
                // The FTP log length is taken before the run, so only lines from this run are
                // counted. For other kinds the value stays 0 and is not used.
                int logStart = kind == "FTP" ? badServer.Log().Length : 0;

                int rc = box.RunCmd(out string output, "demo.wyp", "/bu", "/upload");
                // One failed site makes the whole run exit with 1, even though the share succeeds.
                Assert.True(rc == 1, output);
                Assert.Contains("Uploading updates: Failed", output);
                Assert.Contains("[Error]: " + error, output);
                // Only the bad site's error may appear: exactly one output line starts with
                // "[Error]".
                Assert.Single(output.Split('\n'), l => l.StartsWith("[Error]"));
                AssertArrived(box, share, local);
                if (kind == "FTP" && fault == "password") // a refused login is not tried again in the other mode
                    Assert.Single(badServer.Log().Substring(logStart).Split('\n'), l => l.Contains("failed login"));
            }
        }

        /// <summary>
        /// The first connection to the site fails before the server answers: with fallback the uploader
        /// tries once more in the other mode (the settings say active, so passive), without it the site fails.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AFailedFtpConnectionIsTriedOnceMoreInTheOtherModeWhenFallbackIsAllowed(bool fallback)
        {
            using (var box = new Sandbox())
            {
                // XDG_CONFIG_HOME points into the sandbox only while SaveSettings runs, and the
                // finally block clears it again even if saving throws.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", box[".config"]);
                try
                {
                    // Active mode is saved as the configured mode, with fallback on or off
                    // depending on the case.
                    new Settings { FTPConnectMode = FTPConnectMode.ACTIVE, AllowFTPConnectionFallback = fallback }.SaveSettings();
                }
                finally
                {
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                }

                // a port that drops its first connection and passes the later ones on to the FTP server
                var listener = new TcpListener(IPAddress.Loopback, 0);
                // Port 0 lets the system pick a free port. The site is given that port later.
                listener.Start();
                // accepted is incremented on the relay thread and read by the test once RunCmd has
                // returned.
                int accepted = 0;
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            TcpClient client = listener.AcceptTcpClient();
                            // Only the first connection, with accepted going from 0 to 1, is
                            // dropped. Later ones are relayed.
                            if (accepted++ == 0)
                            {
                                // A zero linger time makes Close send a reset instead of a normal
                                // close, so the client fails before any greeting arrives.
                                client.LingerState = new LingerOption(true, 0); // reset, not a closed greeting
                                client.Close();
                                continue;
                            }
                            // Each later connection gets its own link to the real FTP server. Two
                            // tasks copy in each direction, and each closes the far side when its
                            // direction ends.
                            var server = new TcpClient();
                            server.Connect(IPAddress.Loopback, Servers.Ftp.Port);
                            Task.Run(() => { try { client.GetStream().CopyTo(server.GetStream()); } catch { } server.Close(); });
                            Task.Run(() => { try { server.GetStream().CopyTo(client.GetStream()); } catch { } client.Close(); });
                        }
                    }
                    catch (SocketException) { }
                }) { IsBackground = true }.Start();

                try
                {
                    UploadSite site = Site("FTP", box.Dir, out string local, out Server ftp);
                    // Only the port is swapped to the relay's. Folder and server stay those of the
                    // real FTP server, so its log and files can be checked.
                    site.Port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
                    Project(box, site);
                    int logStart = ftp.Log().Length;

                    int rc = box.RunCmd(out string output, "demo.wyp", "/bu", "/upload");
                    string log = ftp.Log().Substring(logStart);
                    if (fallback)
                    {
                        Assert.True(rc == 0, output);
                        // Two connections are expected: the one that was reset and the single
                        // retry.
                        Assert.Equal(2, accepted);
                        // Lines marked "<- " are commands the server received. EPSV without EPRT
                        // shows that the retry ran in passive mode only.
                        Assert.Contains("<- EPSV", log);
                        Assert.DoesNotContain("<- EPRT", log);
                        AssertArrived(box, ftp, local);
                    }
                    else
                    {
                        Assert.True(rc == 1, output);
                        // Without fallback the reset connection is the only one, and nothing
                        // reaches the folder.
                        Assert.Equal(1, accepted);
                        Assert.Contains("[Error]: Failed to connect to the site '127.0.0.1/t-", output);
                        Assert.Empty(ftp.Files(local));
                    }
                }
                finally
                {
                    listener.Stop();
                }
            }
        }

        /// <summary>The SFTP client that was cancelled once sends every file when it uploads again.</summary>
        [Fact]
        public void AnSftpUploadAfterACancelledOneSendsTheFiles()
        {
            using (var box = new Sandbox())
            {
                UploadSite site = Site("SFTP", box.Dir, out string local, out Server server);
                var sftp = new SFTP();
                // Cancel is called on a fresh client before any upload, and the following Upload
                // must still send both files.
                sftp.Cancel();
                // box.Write returns the path of the file it wrote, so the list holds the two local
                // file paths.
                sftp.Upload(new System.Collections.Generic.List<string> { box.Write("a.txt", "a"), box.Write("b.txt", "b") },
                            site.Username, site.Password, site.HostAddress, site.Port, site.Path, true);
                Assert.Equal(new[] { "a.txt", "b.txt" }, server.Files(local));
            }
        }

        [Theory]
        [InlineData("/upload", "You must build your update before anything can be uploaded.")]
        [InlineData("/bu|/upload|nosite", "You need to add at least one FTP site before you can upload your update.")]
        [InlineData("/bu|/upload|deleted", "The update file 'demo.1.0.to.1.1.wyu' doesn't exist. Rebuild your update.")]
        public void NothingIsUploadedWithoutBuiltFilesOrASite(string run, string error)
        {
            using (var box = new Sandbox())
            {
                // Entries starting with "/" are command-line switches. "nosite" and "deleted" are
                // markers that choose how the project is prepared.
                string[] args = run.Split('|');
                if (args.Contains("nosite"))
                    Project(box);
                else
                    Project(box, Site("share", box.Dir, out _, out _));
                // For "deleted", the updates are built first and the step file is removed, and
                // then only /upload is run.
                if (args.Contains("deleted"))
                {
                    Assert.Equal(0, box.RunCmd(out _, "demo.wyp", "/bu"));
                    File.Delete(box["Updates/demo.1.0.to.1.1.wyu"]);
                    args = new[] { "/upload" };
                }

                // Only the switches are passed after demo.wyp, so the markers never reach the
                // builder.
                int rc = box.RunCmd(out string output, new[] { "demo.wyp" }.Concat(args.Where(a => a.StartsWith("/"))).ToArray());
                Assert.Equal(1, rc);
                // Carriage returns are stripped so the Failed line and the error line match as
                // adjacent lines whatever the line endings are.
                Assert.Contains("Uploading updates: Failed\n[Error]: " + error, output.Replace("\r", ""));
            }
        }
    }
}
