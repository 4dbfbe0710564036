/*
 * Runs real /bin/sh scripts and shell commands in a temporary folder, so these tests need a Unix
 * shell with chmod, touch, test, sleep and seq. They judge the helpers from outside: returned exit
 * statuses, files the commands create, lines raised on GARVERALog.Event_Log, and lines written to
 * the file that BELNELIX_EXPLORER_LOG names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using belnelix;
using belnelix.Helper;
using SharedGarveraEntity.Enum;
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

                string talker = dir.File("talk.sh");
                File.WriteAllText(talker, "#!/bin/sh\necho line one\nsleep 0.3\necho line two\nsleep 0.3\n");
                CommandExecuteHelper.ExcuteCommandLine($"chmod +x {talker}");
                var lines = new List<string>();
                Action<string, EnumMessageLevel> log = (m, l) => { lock (lines) lines.Add(m); };
                GARVERALog.Event_Log += log;
                try
                {
                    // The assertions come after the call, so both lines, printed 0.3 s apart, must
                    // be logged before ExcuteScriptApp returns. Only each message's ending, a
                    // colon followed by the text, is checked.
                    Assert.Equal(0, CommandExecuteHelper.ExcuteScriptApp(talker, "", dir.Path, true));
                }
                finally
                {
                    // Removed in finally so that a failed assertion leaves no handler on the
                    // static event for other tests.
                    GARVERALog.Event_Log -= log;
                }
                Assert.Contains(lines, m => m.EndsWith(":line one"));
                Assert.Contains(lines, m => m.EndsWith(":line two"));
                Assert.Equal(1, CommandExecuteHelper.ExcuteCommandLine($"test -e {dir.File("c")}", 5000));
                // seq 1 50000 prints 288894 bytes; the call must drain that much output and still
                // return 0.
                Assert.Equal(0, CommandExecuteHelper.ExcuteCommandLine("seq 1 50000", 10000));
            }
        }

        [Fact]
        public void ShortScriptsRunOneAfterAnotherAllReturn()
        {
            using (var dir = new TempDir())
            {
                string script = dir.File("short.sh");
                File.WriteAllText(script, "#!/bin/sh\necho said\nexit 3\n");
                CommandExecuteHelper.ExcuteCommandLine($"chmod +x {script}");
                var codes = new List<int>();
                // Forty runs of a script that exits at once, on a background thread so that a hang
                // cannot keep the process alive past the Join timeout.
                var runs = new Thread(() => { for (int i = 0; i < 40; i++) codes.Add(CommandExecuteHelper.ExcuteScriptApp(script, "", dir.Path, true)); });
                runs.IsBackground = true;
                runs.Start();
                Assert.True(runs.Join(30000), $"{codes.Count} of 40 calls returned");
                // Every call that returned must report 3, the script's own status.
                Assert.All(codes, code => Assert.Equal(3, code));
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
                    // Waiting for each line before the next call fixes the order of lines in the
                    // log.
                    WaitForLines(log, 1);
                    AppHelper.ExploreFile("/tmp/report.txt");
                    WaitForLines(log, 2);
                    AppHelper.ExplorePath("/tmp");
                    // The URI and the folder arrive unchanged; ExploreFile puts "/select," in
                    // front of its path.
                    Assert.Equal(new[] { "ms-settings:display", "/select,/tmp/report.txt", "/tmp" }, WaitForLines(log, 3));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("BELNELIX_EXPLORER_LOG", null);
                }
            }
        }

        /// <summary>
        /// Polls up to 100 times, 50 ms apart (about 5 s), then reads the file anyway; if the file
        /// never appeared, ReadAllLines throws and the test fails there.
        /// </summary>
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
