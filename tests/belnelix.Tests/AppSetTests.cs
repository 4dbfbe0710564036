using System.IO;
using belnelix.Helper;
using Xunit;

namespace belnelix.Tests
{
    public class AppSetTests
    {
        [Fact]
        public void CreateShortcutSavesTargetArgumentsAndWorkingDirectory()
        {
            using (var dir = new TempDir())
            {
                string link = dir.File("client.lnk");
                AppSetHelper.CreateShortcut(link, "/opt/app/client.exe", "-silent");

                var lines = File.ReadAllLines(link);
                Assert.Contains("TargetPath=/opt/app/client.exe", lines);
                Assert.Contains("Arguments=-silent", lines);
                Assert.Contains("WorkingDirectory=/opt/app", lines);
                Assert.Contains("WindowStyle=1", lines);
            }
        }
    }
}
