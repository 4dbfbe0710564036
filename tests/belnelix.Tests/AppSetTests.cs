/*
 * Checks helpers by their outputs alone: the shortcut writer through the file its Save leaves, and
 * AppHelper's GUID, single-instance and folder answers together with the LiteDBHelper paths built
 * on that folder. It also checks the data paths of FileDataPathEntity and FileDataPathEntityEx.
 * Every assertion compares exact strings, so changed separators or folder names fail here.
 */
using System;
using System.IO;
using belnelix.Entity;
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
                // Only the target and arguments are passed, yet the working directory must come
                // out as the target's folder and the window style as 1.
                Assert.Contains("WorkingDirectory=/opt/app", lines);
                Assert.Contains("WindowStyle=1", lines);
            }
        }

        [Fact]
        public void AppHelperGivesGuidsTheSingleAppCheckAndItsFolder()
        {
            // Guid text formats: the default has 32 hex digits and 4 hyphens, 36 in all; "N" drops
            // the hyphens, giving 32; "B" adds braces.
            Assert.Equal(36, AppHelper.GUID().Length);
            Assert.Equal(32, AppHelper.GUID("N").Length);
            Assert.StartsWith("{", AppHelper.GUID("B"));
            Assert.NotEqual(AppHelper.GUID(), AppHelper.GUID());
            Assert.True(AppHelper.SingleApp());
            // A backslash is appended on every platform, so "/app/bin" is expected as "/app/bin\".
            Assert.Equal(Path.GetDirectoryName(typeof(AppHelper).Assembly.Location) + "\\", AppHelper.Path());
            Assert.Equal(AppHelper.Path() + "cache.db", LiteDBHelper.GetFileFullPath("cache.db"));
            Assert.Equal(AppHelper.Path(), LiteDBHelper.GetFileFullPath(null));
        }

        [Fact]
        public void DataPathsHangOffTheRootFolder()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            Assert.Equal(Path.Combine(root, "logs"), FileDataPathEntity.LogsDir);
            Assert.Equal(Path.Combine(root, "raw-data", "real-time-data"), FileDataPathEntity.RealTimeDataDir);
            Assert.Equal(Path.Combine(root, "raw-data", "system-error-detect.flag"), FileDataPathEntity.SystemErrorDetectFlagFilePath);
            Assert.Equal(Path.Combine(root, "result.yml"), FileDataPathEntity.ResultFilePath);
            Assert.Equal(Path.Combine(root, "report"), FileDataPathEntity.ReportDir);

            // Name_raw_data renames only the raw-data folder; logs and result.yml stay where they
            // were under the new root.
            var paths = new FileDataPathEntityEx { RootDir = "/data/run1", Name_raw_data = "raw" };
            Assert.Equal("/data/run1/raw/real-time-data", paths.RealTimeDataDir);
            Assert.Equal("/data/run1/logs", paths.LogsDir);
            Assert.Equal("/data/run1/result.yml", paths.ResultFilePath);
        }
    }
}
