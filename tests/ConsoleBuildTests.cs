using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using wyUpdate.Common;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>The console builder's /bu and /bwu jobs, and the trial gate in front of them.</summary>
    public class ConsoleBuildTests
    {
        /// <summary>
        /// 1.0 needs overwrite='true' because a new project already holds 1.0. The service action's
        /// text spans two lines, which become two arguments.
        /// </summary>
        const string TwoVersions = @"<Versions>
  <AddVersion overwrite='true'><Version>1.0</Version><Changes>First</Changes>
    <Files dir='basedir'><File source='v1.0/app.exe' /><File source='v1.0/readme.txt' /><File source='v1.0/old.txt' /><Files dir='gone'><File source='v1.0/old.txt' /></Files></Files>
  </AddVersion>
  <AddVersion><Version>1.1</Version><Changes>Second</Changes>
    <Files dir='basedir'><File source='v1.1/app.exe' /><File source='v1.1/readme.txt' /><File source='v1.1/new.dll' /></Files>
    <Actions><Action type='StartService' service='svcA'>-a
b c</Action></Actions>
  </AddVersion>
</Versions>";

        /// <summary>
        /// A project with a download site, versions 1.0 and 1.1 added by -add: app.exe changes,
        /// readme.txt stays, new.dll comes, old.txt and the folder gone go.
        /// </summary>
        static void TwoVersionProject(Sandbox box, Action<Project> setup = null)
        {
            var p = new Project(null) { ProductName = "Demo", CompanyName = "Example Co", Filename = box["demo.wyp"], ClientTheme = "Blank" };
            // The address must contain %file%, which each built file's name replaces in the server
            // file.
            p.SiteMirrors.Add(new TreeNode("http://127.0.0.1:8000/updates/%file%") { Tag = MirrorType.Both });
            setup?.Invoke(p);
            p.SaveProject(false);

            // Seeded random bytes give the same app.exe on every run. The 1.1 copy is the same
            // bytes plus three, so it changes and gets patched. readme.txt is equal in both
            // versions and is left out of the step.
            var app = new byte[30000];
            new Random(1).NextBytes(app);
            Directory.CreateDirectory(box["v1.0"]);
            Directory.CreateDirectory(box["v1.1"]);
            File.WriteAllBytes(box["v1.0/app.exe"], app);
            File.WriteAllBytes(box["v1.1/app.exe"], app.Concat(Encoding.ASCII.GetBytes("1.1")).ToArray());
            box.Write("v1.0/readme.txt", "readme");
            box.Write("v1.1/readme.txt", "readme");
            box.Write("v1.0/old.txt", "old");
            box.Write("v1.1/new.dll", "new");
            box.Write("add.xml", TwoVersions);
            Assert.Equal(0, box.RunCmd(out _, "demo.wyp", "-add=add.xml"));
        }

        static Dictionary<string, byte[]> Unzip(string file, string password = null)
        {
            var entries = new Dictionary<string, byte[]>();
            using (ZipFile zip = ZipFile.Read(file))
                foreach (ZipEntry e in zip)
                    using (var ms = new MemoryStream())
                    {
                        if (password != null)
                            e.ExtractWithPassword(ms, password);
                        else
                            e.Extract(ms);
                        entries.Add(e.FileName, ms.ToArray());
                    }
            return entries;
        }

        static bool Holds(byte[] data, string text)
        {
            return Encoding.UTF8.GetString(data).Contains(text);
        }

        /// <summary>An ASCII field of updtdetails.udt, [id][Int32 length][text], one char a byte.</summary>
        static string Field(byte id, string text)
        {
            // For example, Field(0x21, "svcA") is the id, then four length bytes (04 00 00 00 on a
            // little-endian machine), then "svcA". BitConverter follows the machine's byte order.
            return (char)id + new string(BitConverter.GetBytes(text.Length).Select(b => (char)b).ToArray()) + text;
        }

        [Fact]
        public void BuildUpdatesMakesAPatchedStepACatchAllAndTheServerFile()
        {
            using (var box = new Sandbox())
            {
                TwoVersionProject(box);

                int rc = box.RunCmd(out string output, "demo.wyp", "/bu");
                Assert.True(rc == 0, output);
                Assert.Contains("Building updates: Succeeded", output);

                var step = Unzip(box["Updates/demo.1.0.to.1.1.wyu"]);
                // The step carries new.dll whole and app.exe as patch 0. The removal of old.txt
                // and of the folder gone is written only into the details.
                Assert.Equal(new[] { "base/new.dll", "patches/0", "updtdetails.udt" }, step.Keys.OrderBy(k => k).ToArray());
                byte[] details = step["updtdetails.udt"];
                Assert.True(Holds(details, @"base\app.exe") && Holds(details, @"patches\0"));
                Assert.True(Holds(details, @"base\old.txt") && Holds(details, @"base\gone"));
                Assert.False(Holds(details, "readme"));

                // each line of a started service's arguments is one argument
                string bytes = new string(details.Select(b => (char)b).ToArray());
                Assert.Contains(Field(0x21, "svcA") + Field(0x22, "-a") + Field(0x22, "b c") + "\u00FF", bytes);

                // the patch turns the old file into the new one
                File.WriteAllBytes(box["patch"], step["patches/0"]);
                // Needs xdelta3 on PATH; -d decodes the patch with the old file as source.
                var xdelta = Process.Start(new ProcessStartInfo("xdelta3", "-d -s v1.0/app.exe patch app.new") { WorkingDirectory = box.Dir, UseShellExecute = false });
                xdelta.WaitForExit();
                Assert.Equal(File.ReadAllBytes(box["v1.1/app.exe"]), File.ReadAllBytes(box["app.new"]));

                var all = Unzip(box["Updates/demo.all.to.1.1.wyu"]);
                // The catch-all holds every file of 1.1 whole and still lists the removal of
                // old.txt.
                Assert.Equal(new[] { "base/app.exe", "base/new.dll", "base/readme.txt", "updtdetails.udt" }, all.Keys.OrderBy(k => k).ToArray());
                Assert.True(Holds(all["updtdetails.udt"], @"base\old.txt"));

                // The server file is a zip whose entry "0" holds the data.
                byte[] server = Unzip(box["Updates/wyserver.wys"])["0"];
                Assert.True(Holds(server, "IUSDFV2") && Holds(server, "http://127.0.0.1:8000/updates/demo.1.0.to.1.1.wyu"));
                Assert.True(Holds(server, "http://127.0.0.1:8000/updates/demo.all.to.1.1.wyu"));

                // the project remembers what it built, last the server file, for /upload
                var p = new Project(null, box["demo.wyp"]);
                Assert.EndsWith("wyserver.wys", p.UpdateLocalFilenames.Last());
                // Three built files: the step, the catch-all and the server file.
                Assert.Equal(3, p.UpdateLocalFilenames.Count);
            }
        }

        [Fact]
        public void WithoutDeltaCompressionAChangedFileGoesWholeAndCatchAllCanBeSwitchedOff()
        {
            using (var box = new Sandbox())
            {
                TwoVersionProject(box, p => p.DeltaCompressionEnabled = false);

                // -catchall=false leaves out the catch-all, and with delta compression off app.exe
                // goes whole.
                int rc = box.RunCmd(out string output, "demo.wyp", "/bu", "-catchall=false");
                Assert.True(rc == 0, output);

                var step = Unzip(box["Updates/demo.1.0.to.1.1.wyu"]);
                Assert.Equal(new[] { "base/app.exe", "base/new.dll", "updtdetails.udt" }, step.Keys.OrderBy(k => k).ToArray());
                Assert.False(File.Exists(box["Updates/demo.all.to.1.1.wyu"]));
            }
        }

        [Fact]
        public void APasswordEncryptsTheUpdatesAndAKeySignsThem()
        {
            using (var box = new Sandbox())
            {
                string key;
                // The key XML includes the private part, which signing needs.
                using (var rsa = new RSACryptoServiceProvider(2048))
                    key = rsa.ToXmlString(true);
                TwoVersionProject(box, p =>
                {
                    p.EncryptUpdatesWithPass = true;
                    p.EncryptPassword = "s3cret";
                    p.SignUpdates = true;
                    p.PublicPrivateSignKey = key;
                });

                // -vs and -ve name the range of versions to build.
                int rc = box.RunCmd(out string output, "demo.wyp", "/bu", "-vs=1.0", "-ve=1.1", "-catchall=false");
                Assert.True(rc == 0, output);

                string wyu = box["Updates/demo.1.0.to.1.1.wyu"];
                // Without the password the entries can't be extracted.
                Assert.ThrowsAny<Exception>(() => Unzip(wyu));
                Assert.Contains("updtdetails.udt", Unzip(wyu, "s3cret").Keys);

                // the server file carries the RSA signature of the update's SHA-1
                byte[] server = Unzip(box["Updates/wyserver.wys"])["0"];
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(key);
                    byte[] sig = rsa.SignData(File.ReadAllBytes(wyu), new SHA1CryptoServiceProvider());
                    // Both are compared as hex strings like "0A-1B", so Contains finds the
                    // signature's bytes inside the server data.
                    Assert.Contains(BitConverter.ToString(sig), BitConverter.ToString(server));
                }
            }
        }

        [Theory]
        [InlineData("-vs=1.1|-ve=1.0", "must be greater than the start version")]
        [InlineData("-vs=0.9", "The start version (-vs) \"0.9\" doesn't exist")]
        [InlineData("-ve=2.0", "The end version (-ve) \"2.0\" doesn't exist")]
        public void ARangeOutsideTheProjectIsRefused(string switches, string message)
        {
            using (var box = new Sandbox())
            {
                TwoVersionProject(box);
                int rc = box.RunCmd(out string output, new[] { "demo.wyp", "/bu" }.Concat(switches.Split('|')).ToArray());
                Assert.Equal(1, rc);
                Assert.Contains(message, output);
                // A refused range is caught before anything is built, so no Updates folder exists.
                Assert.False(Directory.Exists(box["Updates"]));
            }
        }

        [Fact]
        public void AFailedBuildLeavesNoPartialOutputs()
        {
            using (var box = new Sandbox())
            {
                TwoVersionProject(box);
                Assert.Equal(0, box.RunCmd(out _, "demo.wyp", "/bu"));

                // the patch tool can't be found: the second build fails and removes its outputs,
                // so no mix of old and new files is left to upload
                box.Env["PATH"] = box.Dir;
                int rc = box.RunCmd(out string output, "demo.wyp", "/bu");

                Assert.Equal(1, rc);
                // The error names both the old and the new file of the patch that failed.
                Assert.Contains("[Error]: Error occurred while building the files: Failed to create patch from " + box["v1.0/app.exe"] + " to " + box["v1.1/app.exe"], output);
                // The folder from the first build stays, but it is empty.
                Assert.Empty(Directory.GetFiles(box["Updates"], "*", SearchOption.AllDirectories));
            }
        }

        /// <summary>
        /// /bu needs an update site whose address contains %file%; /bwu needs a server site.
        /// </summary>
        [Theory]
        [InlineData(null, "/bu", "at least one update site")]
        [InlineData("http://127.0.0.1:8000/updates/file.wyu", "/bu", "%file%")]
        [InlineData(null, "/bwu", "at least one server site")]
        public void ADownloadSiteIsRequired(string site, string job, string message)
        {
            using (var box = new Sandbox())
            {
                var p = new Project(null) { ProductName = "Demo", Filename = box["demo.wyp"], ClientTheme = "Blank" };
                if (site != null)
                    p.SiteMirrors.Add(new TreeNode(site) { Tag = MirrorType.Both });
                p.SaveProject(false);

                int rc = box.RunCmd(out string output, "demo.wyp", job);

                Assert.Equal(1, rc);
                Assert.Contains("[Error]: ", output);
                Assert.Contains(message, output);
            }
        }

        [Fact]
        public void BuildClientWritesTheClientFileAndCopiesTheClientProgram()
        {
            using (var box = new Sandbox())
            {
                // a custom translation of the user's, chosen in the project
                var fr = new wyUpdate.ClientLanguage { Name = "Français", EnglishName = "French", Culture = "fr-FR", NextButton = "Suivant" };
                // A custom language file in the sandbox's config folder, which the project
                // references by path.
                string frFile = box[".config/wyUpdate/Languages/French.xml"];
                Directory.CreateDirectory(Path.GetDirectoryName(frFile));
                fr.Save(frFile);
                TwoVersionProject(box, p => p.Languages.Add(new LanguageInfo(frFile) { Culture = "fr-FR", EnglishName = "French", IsCustom = true }));

                int rc = box.RunCmd(out string output, "demo.wyp", "/bwu");
                Assert.True(rc == 0, output);
                Assert.Contains("Building wyUpdate: Succeeded", output);

                var client = Unzip(box["wyUpdate/client.wyc"]);
                // The client file holds the custom language under its culture name, next to
                // iuclient.iuc, s and t.
                Assert.Equal(new[] { "fr-FR", "iuclient.iuc", "s", "t" }, client.Keys.OrderBy(k => k).ToArray());
                byte[] iuc = client["iuclient.iuc"];
                Assert.True(Holds(iuc, "IUCDFV2") && Holds(iuc, "Demo") && Holds(iuc, "1.1") && Holds(iuc, "http://127.0.0.1:8000/updates/wyserver.wys"));
                Assert.True(Holds(client["fr-FR"], "Suivant"));
                // t is the template's top.png, byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Sandbox.BinDir, "Templates/top.png")), client["t"]);
                // The client program is InstantUpdate.exe, copied as wyUpdate.exe.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Sandbox.BinDir, "InstantUpdate.exe")), File.ReadAllBytes(box["wyUpdate/wyUpdate.exe"]));
            }
        }

        [Fact]
        public void TheTrialRecordsItsFirstUseAndRefusesOnceItIsOver()
        {
            using (var box = new Sandbox())
            {
                TwoVersionProject(box);
                // The -add run in setup already went through the trial gate and recorded the first
                // use in settings.bin.
                Assert.True(File.Exists(box[".config/wyUpdate/settings.bin"]));

                // 22 days after the first use, as the clock reads it
                int rc = box.RunCmdAt("+22d", out string output, "demo.wyp", "/bu");

                Assert.Equal(1, rc);
                Assert.Contains("[Error]: The 21-day trial of obteNix has expired", output);
                // The gate refuses before building, so no Updates folder is made.
                Assert.False(Directory.Exists(box["Updates"]));

                // A day inside the 21 still passes.
                Assert.Equal(0, box.RunCmdAt("+20d", out output, "demo.wyp", "/bu"));
            }
        }
    }
}
