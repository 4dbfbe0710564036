/*
 * Covers three helpers. Http_RegisterHelper registers a unit with a local test web server and
 * reads it back. Log4NetHelper writes info and error lines to separate files in a folder it can be
 * redirected to. ResourceHelper copies an embedded resource out to disk. Each test works inside
 * its own TempDir, and the log test points log4net back at the system temp folder before that
 * folder is removed.
 */
using System;
using System.IO;
using belnelix;
using belnelix.Helper;
using belnelix.Resource;
using TestMachineWebServer;
using Xunit;

namespace belnelix.Tests
{
    public class RegisterAndLogTests
    {
        [Fact]
        public void RegisteredUnitIsFoundAgainAndAnUnknownOneIsNot()
        {
            // The server listens on a port the OS reported as free, so parallel or leftover
            // servers do not clash on a fixed number.
            int port = Ports.Free();
            var helper = new Http_RegisterHelper();
            using (new WebServer(port))
            {
                // The numeric SKU 42 is sent as an int and comes back in the response as the
                // string "42".
                Assert.True(helper.Register("127.0.0.1", port, "api", "unit-1", "r-1", "mb-1", "SHIP-1", "MB-SN-1", "FG-SN-1", 42, "EVT", "10.0.0.5", "127.0.0.1", out var registered));
                Assert.Equal(1, registered.data.hasRegister);
                Assert.Equal("42", registered.data.skuShortName);

                // A lookup by unit id returns the stored fields, plus the raw JSON text in
                // dataFromMes. The test matches that text with a space after each colon.
                Assert.True(helper.GetRegisterInfo("127.0.0.1", port, "api", "unit-1", "r-1", "mb-1", "", "", "", "10.0.0.5", "127.0.0.1", out var found, out string dataFromMes));
                Assert.Equal(1, found.data.hasRegister);
                Assert.Equal("SHIP-1", found.data.shippingSn);
                Assert.Equal("EVT", found.data.projectPhase);
                Assert.Contains("\"fgSn\": \"FG-SN-1\"", dataFromMes);
                Assert.Contains("\"mbSn\": \"MB-SN-1\"", dataFromMes);

                // An unknown unit is not a failure: the call returns true, with hasRegister 0 and
                // null fields.
                Assert.True(helper.GetRegisterInfo("127.0.0.1", port, "", "unit-2", "", "", "", "", "", "", "", out var unknown, out _));
                Assert.Equal(0, unknown.data.hasRegister);
                Assert.Null(unknown.data.fgSn);
            }
            // Once the server is disposed nothing answers, so the call returns false and leaves
            // the result null.
            Assert.False(helper.GetRegisterInfo("127.0.0.1", port, "", "unit-1", "", "", "", "", "", "", "", out var down, out _));
            Assert.Null(down);
        }

        /// <summary>
        /// Opens with FileShare.ReadWrite because log4net may still hold the log files open for
        /// writing, and a read that allows no other writer would then fail.
        /// </summary>
        private static string ReadShared(string file)
        {
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return new StreamReader(stream).ReadToEnd();
            }
        }

        [Fact]
        public void LogLinesLandInTheInfoAndExceptionFiles()
        {
            using (var dir = new TempDir())
            {
                Log4NetHelper.ChangeLog4NetOutputPath(dir.Path);
                Log4NetHelper.WriteLog(LogTypeEnum.INFO, "station started");
                Log4NetHelper.WriteLog(LogTypeEnum.ERROR, "upload failed", new InvalidOperationException("disk full"));
                // AsModel returns null on JSON it cannot parse, and logs that failure to the
                // exception file, which is checked below.
                Assert.Null("{not json".AsModel<TestUnitClientVO>());

                string info = ReadShared(Path.Combine(dir.Path, "garvera-tool-info.log"));
                string errors = ReadShared(Path.Combine(dir.Path, "garvera-tool-exception.log"));
                Assert.Contains("INFO  [", info);
                Assert.Contains("station started", info);
                // Lines are split by level: the INFO line appears only in the info file, while the
                // error and its exception text go to the exception file.
                Assert.DoesNotContain("station started", errors);
                Assert.Contains("upload failed", errors);
                Assert.Contains("disk full", errors);
                Assert.Contains("[GARVERA.Client.Connect] JsonToModel  error {not json", errors);
                // Points log4net back at the temp folder before the using block deletes dir, so
                // later logging does not target a removed folder.
                Log4NetHelper.ChangeLog4NetOutputPath(Path.GetTempPath());
            }
        }

        [Fact]
        public void ExtractResourceFileWritesTheEmbeddedBytes()
        {
            using (var dir = new TempDir())
            {
                // The "new" subfolder does not exist yet, so the extraction has to create it.
                string output = Path.Combine(dir.Path, "new", "log4net.config");
                ResourceHelper.ExtractResourceFile("belnelix.log4net.config", output);
                using (var embedded = typeof(ResourceHelper).Assembly.GetManifestResourceStream("belnelix.log4net.config"))
                {
                    var expected = new MemoryStream();
                    embedded.CopyTo(expected);
                    Assert.Equal(expected.ToArray(), File.ReadAllBytes(output));
                }
                // An unknown resource name throws ArgumentException or a subclass of it.
                Assert.ThrowsAny<ArgumentException>(() => ResourceHelper.ExtractResourceFile("belnelix.nothing", dir.File("x")));

                string current = Directory.GetCurrentDirectory();
                // A bare file name resolves against the current directory. That directory is
                // process-wide, so it is restored in finally.
                Directory.SetCurrentDirectory(dir.Path);
                try
                {
                    ResourceHelper.ExtractResourceFile("belnelix.log4net.config", "bare.config");
                }
                finally
                {
                    Directory.SetCurrentDirectory(current);
                }
                Assert.Equal(File.ReadAllBytes(output), File.ReadAllBytes(dir.File("bare.config")));
            }
        }
    }
}
