using wyUpdate.Common;
using Xunit;

namespace obteNix.Tests
{
    public class ArgumentsTests
    {
        [Fact]
        public void SwitchesOfTheConsoleBuilderAreParsed()
        {
            // Switches start with /, - or --, a value follows = or :, and names ignore case.
            var args = new Arguments(new[] { "demo.wyp", "/bu", "-vs=1.0", "--ve:2.0", "-add", "file.xml" });

            Assert.Equal("", args["bu"]);
            Assert.Equal("1.0", args["VS"]);
            Assert.Equal("2.0", args["ve"]);
            // a value standing apart belongs to the switch before it
            Assert.Equal("file.xml", args["add"]);
            Assert.Null(args["upload"]);
        }
    }
}
