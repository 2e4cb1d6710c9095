using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using wyUpdate.Common;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>The console builder's -add job: versions from XML into a project file.</summary>
    public class ConsoleAddTests
    {
        /// <summary>A new project as the designer makes it (version 1.0), saved to demo.wyp.</summary>
        internal static string NewProject(Sandbox box)
        {
            var p = new Project(null) { ProductName = "Demo", CompanyName = "Example Co", Filename = box["demo.wyp"] };
            p.SaveProject(false);
            return p.Filename;
        }

        /// <summary>
        /// Lists every node under root, each before its children, as a path of names joined by "/".
        /// For example "docs" comes before "docs/read me.txt".
        /// </summary>
        internal static List<string> FileNames(TreeNode root)
        {
            var names = new List<string>();
            foreach (TreeNode n in root.Nodes)
            {
                names.Add(((FileFolderInfo)n.Tag).Name);
                names.AddRange(FileNames(n).Select(s => ((FileFolderInfo)n.Tag).Name + "/" + s));
            }
            return names;
        }

        /// <summary>
        /// A File's text renames it (read me.txt), and a Folder brings in everything it holds. In
        /// this verbatim string "" is one quote.
        /// </summary>
        const string AddXml = @"<Versions>
  <AddVersion>
    <Version>1.1</Version>
    <Changes>Second release</Changes>
    <Files dir='basedir'>
      <File source='v1.1/app.exe' execute='after' commandline='-quiet' />
      <Files dir='docs'>
        <File source='v1.1/readme.txt'>read me.txt</File>
      </Files>
      <Folder source='v1.1/lib' />
      <Shortcut source='%basedir%\app.exe' comment='Demo'>Demo.lnk</Shortcut>
    </Files>
    <Registry>
      <Create base='hkey_current_user' subkey='Software\Demo' valname='Count' valtype='reg_dword' valdata='42' />
      <Create base='hkey_current_user' subkey='Software\Demo' valname='Name' valtype='reg_sz' valdata='demo' />
      <Remove base='hkey_local_machine' subkey='Software\Old' />
    </Registry>
    <Actions>
      <Action type='StopService' service='demosvc' />
      <Action type='StartService' service='demosvc'>-a ""b c""</Action>
    </Actions>
  </AddVersion>
  <AddVersion>
    <Version>1.0.5</Version>
    <Files dir='temp'>
      <File source='v1.1/app.exe' execute='before' />
    </Files>
  </AddVersion>
</Versions>";

        [Fact]
        public void AddImportsVersionsInOrderAndSavesThem()
        {
            using (var box = new Sandbox())
            {
                NewProject(box);
                box.Write("v1.1/app.exe", "app 1.1");
                box.Write("v1.1/readme.txt", "readme");
                box.Write("v1.1/lib/x.dll", "lib");
                box.Write("add.xml", AddXml);

                int rc = box.RunCmd(out string output, "demo.wyp", "-add=add.xml");
                Assert.True(rc == 0, output);
                Assert.Contains("Adding versions from file: Succeeded", output);

                var p = new Project(null, box["demo.wyp"]);
                // Versions end up sorted by number, not in XML order, so 1.0.5 lands between 1.0
                // and 1.1.
                Assert.Equal(new[] { "1.0", "1.0.5", "1.1" }, p.Revisions.Select(r => r.Version));

                Revision v11 = p.Revisions[2];
                Assert.Equal("Second release", v11.Changes);
                // Under a folder, subfolders come before files whatever the XML order. So lib is
                // node 1, app.exe node 2 and Demo.lnk node 3.
                Assert.Equal(new[] { "docs", "docs/read me.txt", "lib", "lib/x.dll", "app.exe", "Demo.lnk" }, FileNames(v11.FilesFolders[0]));
                var app = (FileFolderInfo)v11.FilesFolders[0].Nodes[2].Tag;
                // execute='after' sets ExecuteFile and leaves ExecuteBefore off.
                Assert.True(app.ExecuteFile);
                Assert.False(app.ExecuteBefore);
                Assert.Equal("-quiet", app.CommandLineSwitch);
                // CompletePath is kept relative to the project's folder, with backslashes, and
                // GetAbsolutePath resolves it there.
                Assert.Equal(Path.Combine(box.Dir, "v1.1/app.exe"), p.GetAbsolutePath(app.CompletePath));
                Assert.Equal(@"v1.1\lib\x.dll", ((FileFolderInfo)v11.FilesFolders[0].Nodes[1].Nodes[0].Tag).CompletePath);
                Assert.Equal("Demo", ((FileFolderInfo)v11.FilesFolders[0].Nodes[3].Tag).ShortcutInfo.Description);

                var regs = new List<RegChange>();
                // Registry changes can sit at any depth of the tree, so every node is walked.
                CollectRegChanges(v11.RegistryChanges, regs);
                // The value type decides the type of the data: reg_dword gives an int and reg_sz a
                // string.
                Assert.Contains(regs, r => r.RegOperation == RegOperations.CreateValue && r.ValueName == "Count" && (int)r.ValueData == 42);
                Assert.Contains(regs, r => r.RegOperation == RegOperations.CreateValue && r.ValueName == "Name" && (string)r.ValueData == "demo");
                Assert.Contains(regs, r => r.RegOperation == RegOperations.RemoveKey && r.SubKey == @"Software\Old");

                var actions = v11.UpdateActions.Select(n => (UpdateAction)n.Tag).ToList();
                Assert.Equal(new[] { UpdateActionType.StopService, UpdateActionType.StartService }, actions.Select(a => a.UpdateActionType).ToArray());
                // The action's text keeps its inner quotes as given.
                Assert.Equal("-a \"b c\"", actions[1].StartServiceArgs);

                // the version inserted between the two keeps its own files
                var before = (FileFolderInfo)p.Revisions[1].FilesFolders[13].Nodes[0].Tag;
                Assert.True(before.ExecuteBefore);
            }
        }

        static void CollectRegChanges(IEnumerable<TreeNode> nodes, List<RegChange> found)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag is RegChange rc)
                    found.Add(rc);
                CollectRegChanges(n.Nodes.Cast<TreeNode>(), found);
            }
        }

        /// <summary>
        /// A file with any mistake is refused whole. The run exits with 1, prints the general error
        /// plus its own message, and leaves the project file byte for byte as it was. A new project
        /// already holds 1.0, so adding 1.0 again fails. A file run before the update must go to
        /// the temporary folder.
        /// </summary>
        [Theory]
        [InlineData("<Versions><AddVersion><Version>1.0</Version></AddVersion></Versions>", "1.0")]
        [InlineData("<Versions><AddVersion><Version>1.1</Version><Files dir='basedir'><File /></Files></AddVersion></Versions>", "missing a 'source' attribute")]
        [InlineData("<Versions><AddVersion><Version>1.1</Version><Files dir='nowhere'><File source='a.txt' /></Files></AddVersion></Versions>", "correct target")]
        [InlineData("<Versions><AddVersion><Version>1.1</Version><Files dir='basedir'><Folder source='missing' /></Files></AddVersion></Versions>", "doesn't exist")]
        [InlineData("<Versions><AddVersion><Version>1.1</Version><Files dir='basedir'><File source='a.exe' execute='before' /></Files></AddVersion></Versions>", "temporary folder")]
        [InlineData("<Versions><RemoveVersion ver='3.0' hardfail='true' /></Versions>", "doesn't exist")]
        public void AddRefusesAMistakeWithItsErrorAndExitCode1(string xml, string message)
        {
            using (var box = new Sandbox())
            {
                NewProject(box);
                box.Write("add.xml", xml);
                // Read before the run, to show afterwards that nothing was saved.
                byte[] before = File.ReadAllBytes(box["demo.wyp"]);

                int rc = box.RunCmd(out string output, "demo.wyp", "-add=add.xml");

                Assert.Equal(1, rc);
                Assert.Contains("[Error]: An error occurred while trying to add versions from the file \"add.xml\"", output);
                Assert.Contains(message, output);
                Assert.Equal(before, File.ReadAllBytes(box["demo.wyp"]));
            }
        }
    }
}
