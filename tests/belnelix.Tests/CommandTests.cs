using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using belnelix.Helper;
using Xunit;

namespace belnelix.Tests
{
    public class CommandTests
    {
        [Fact]
        public void ScriptsAndCommandLinesRunAndReturnTheirExitStatus()
        {
            using (var dir = new TempDir())
            {
                string script = dir.File("job.sh");
                File.WriteAllText(script, "#!/bin/sh\necho started\nexit 3\n");
                CommandExecuteHelper.ExcuteCommandLine(new List<string> { $"chmod +x {script}", $"touch {dir.File("a")}" });
                Assert.True(File.Exists(dir.File("a")));

                Assert.Equal(3, CommandExecuteHelper.ExcuteScriptApp(script, "", dir.Path, true));
                Assert.Equal(0, CommandExecuteHelper.ExcuteCommandLine($"touch {dir.File("b")}"));
                Assert.True(File.Exists(dir.File("b")));
                Assert.Equal(1, CommandExecuteHelper.ExcuteCommandLine($"test -e {dir.File("c")}", 5000));
            }
        }

        [Fact]
        public void UwpAppsAndExploreReachExplorerWithTheirArguments()
        {
            using (var dir = new TempDir())
            {
                string log = dir.File("explorer.log");
                Environment.SetEnvironmentVariable("BELNELIX_EXPLORER_LOG", log);
                try
                {
                    CommandExecuteHelper.ExcuteUwpApp("ms-settings:display");
                    WaitForLines(log, 1);
                    AppHelper.ExploreFile("/tmp/report.txt");
                    WaitForLines(log, 2);
                    AppHelper.ExplorePath("/tmp");
                    Assert.Equal(new[] { "ms-settings:display", "/select,/tmp/report.txt", "/tmp" }, WaitForLines(log, 3));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("BELNELIX_EXPLORER_LOG", null);
                }
            }
        }

        private static string[] WaitForLines(string file, int count)
        {
            for (int i = 0; i < 100; i++)
            {
                if (File.Exists(file) && File.ReadAllLines(file).Length >= count) break;
                Thread.Sleep(50);
            }
            return File.ReadAllLines(file);
        }
    }
}
