using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace obteNix.Tests
{
    /// <summary>The designer's start: its window, the start page, New project and About.</summary>
    public class DesignerStartTests
    {
        [Fact]
        public void TheDesignerStartsAtTheStartPageAndMakesANewProject()
        {
            using (var box = new Sandbox())
                Gui.Run(box, (form, dir) =>
                {
                    Assert.Equal("obteNix", form.Text);
                    Assert.Contains("21 days left", Gui.Field<Control>(form, "boxProfInfo").Text);

                    Gui.Click(form, "NewProject");
                    var project = Gui.Field<System.Collections.Generic.List<Project>>(form, "Projects").Single();
                    Assert.Equal("1.0", project.Revisions.Single().Version);

                    Gui.Answering("frmAbout", f => f.Close(), () => Gui.Click(form, "aboutMenuItem_Click"));
                });
        }
    }
}
