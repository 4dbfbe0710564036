/*
 * Exercises several helpers one after another: DES string encryption with and without an explicit
 * key, an MD5 text hash, drawing text into an image file, command-line option parsing into
 * GarveraOptionEntity, and a named-pipe server and client pair. Each test calls a helper through
 * its public methods and checks the results from outside. Scratch files live in a TempDir, and the
 * pipe name carries a fresh GUID so that runs do not collide.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using belnelix.Entity;
using belnelix.Helper;
using belnelix.Helper.ProcessCommunication.NamedPipe;
using SharedGarveraEntity.Enum;
using Xunit;

namespace belnelix.Tests
{
    public class CryptoImageOptionsTests
    {
        [Fact]
        public void DesRoundTripsAndGivesTheInputBackWhenItCannotDecrypt()
        {
            string secret = DES.EncryptDES("station 7 password", "key-1");
            Assert.NotEqual("station 7 password", secret);
            // The second call gives the same ciphertext, so encryption with a given key has no
            // per-call randomness and encrypted text can be compared directly.
            Assert.Equal(secret, DES.EncryptDES("station 7 password", "key-1"));
            Assert.Equal("station 7 password", DES.DecryptDES(secret, "key-1"));
            // The one-argument overloads still round-trip, so encrypting and decrypting without a
            // key both use the same built-in key.
            Assert.Equal("station 7 password", DES.DecryptDES(DES.EncryptDES("station 7 password")));
            // A wrong key does not throw; it only yields some other string.
            Assert.NotEqual("station 7 password", DES.DecryptDES(secret, "key-2"));
            // Input that is not valid Base64 cannot be decrypted, and the helper returns it
            // unchanged instead of throwing.
            Assert.Equal("not base64!", DES.DecryptDES("not base64!", "key-1"));

            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.Md5Hash("abc"));
            // Empty input gives null rather than a digest of the empty string.
            Assert.Null(MD5Helper.Md5Hash(""));
        }

        [Fact]
        public void AddTextDrawsInsideTheGivenArea()
        {
            using (var dir = new TempDir())
            {
                string input = dir.File("in.png"), output = dir.File("out.bmp");
                // A plain white 200x100 canvas means any non-white pixel afterwards must come from
                // the drawn text.
                using (var bitmap = new Bitmap(200, 100))
                {
                    using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
                    bitmap.Save(input);
                }

                // Points are passed as "x,y" strings; the loops below scan x 20 to 179 and y 20 to
                // 59, the area these two points span.
                Assert.True(ImageHelper.AddText(input, output, "20,20", "180,60", "PASS", Color.Black));
                using (var result = new Bitmap(output))
                {
                    bool drawn = false;
                    // Both loops test drawn, so finding the first non-white pixel ends the whole
                    // scan.
                    for (int x = 20; x < 180 && !drawn; x++)
                        for (int y = 20; y < 60 && !drawn; y++)
                            drawn = result.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
                    Assert.True(drawn);
                    // Pixel (5,95) lies outside the text area, so it must still be white.
                    Assert.Equal(Color.White.ToArgb(), result.GetPixel(5, 95).ToArgb());
                }
                // A point string with only one number cannot be parsed, and AddText reports false
                // instead of throwing.
                Assert.False(ImageHelper.AddText(input, dir.File("bad.bmp"), "20", "180,60", "PASS", Color.Black));
                // Empty text runs on a worker with a 30-second limit, so a hang fails the test
                // instead of blocking it; the call must still succeed.
                var emptyText = Task.Run(() => ImageHelper.AddText(input, dir.File("empty.bmp"), "20,20", "180,60", "", Color.Black));
                Assert.True(emptyText.Wait(TimeSpan.FromSeconds(30)) && emptyText.Result);
            }
        }

        /// <summary>
        /// Returns the parsed entity on success and null on any parse error; the help text writer
        /// is discarded.
        /// </summary>
        private static GarveraOptionEntity Parse(params string[] args)
        {
            return CommandLineParserHelper.ParseArgumentsEx<GarveraOptionEntity, GarveraOptionEntity>(args, o => o, errors => null, out StringWriter _);
        }

        [Fact]
        public void OptionsParseInBothFormsWithDefaultsAndReportBadValues()
        {
            // Slash-prefixed names work, a semicolon-separated value fills a list, enum values
            // parse by name, and the unknown --UNKNOWN option does not stop parsing.
            var slash = Parse("/MOUTPUT", "out", "/MINPUT", "a.yml;b.yml", "/MCTRL", "PAUSE", "--UNKNOWN", "1");
            Assert.Equal("out", slash.MOUTPUT);
            Assert.Equal(new[] { "a.yml", "b.yml" }, slash.MINPUT);
            Assert.Equal(GarveraControlCodeEnum.PAUSE, slash.MCTRL);

            var dashes = Parse("--MOUTPUT", "out2", "--MDEVICETYPE", "HOST_MACHINE");
            Assert.Equal("out2", dashes.MOUTPUT);
            Assert.Equal(DeviceTypeEnum.HOST_MACHINE, dashes.MDEVICETYPE);
            // Options that were not given keep their defaults: EXECUTE, Ready, STOPANDFREEZE, one
            // run and an empty task id.
            Assert.Equal(GarveraControlCodeEnum.EXECUTE, dashes.MCTRL);
            Assert.Equal(GarveraTaskStatusEnum.Ready, dashes.MSTATE);
            Assert.Equal(FailureActionEnum.STOPANDFREEZE, dashes.MFAILUREACT);
            Assert.Equal(1, dashes.MTIMES);
            Assert.Equal("", dashes.MTASKID);

            // A non-numeric MTIMES makes parsing fail, so the error callback's result is returned
            // and the help writer names the bad option.
            bool notParsed = CommandLineParserHelper.ParseArgumentsEx<GarveraOptionEntity, bool>(new[] { "--MTIMES", "abc" }, o => false, errors => errors.Any(), out StringWriter help);
            Assert.True(notParsed);
            Assert.Contains("MTIMES", help.ToString());

            // This overload hands back the MOUTPUT value through its out parameter.
            CommandLineParserHelper.ParseArgumentsEx<GarveraOptionEntity>(new[] { "/MOUTPUT", "results", "/MTIMES", "3" }, out StringWriter _, out string outputDir);
            Assert.Equal("results", outputDir);
            Assert.Equal(3, CommandLineParserHelper.ParseToOption<GarveraOptionEntity>(new[] { "/MTIMES", "3" }).MTIMES);
            // ParseToOption gives null when parsing fails.
            Assert.Null(CommandLineParserHelper.ParseToOption<GarveraOptionEntity>(new[] { "--MTIMES", "abc" }));
        }

        [Fact]
        public void PipeMessagesReachTheServerAndSendingWithoutOneIsQuiet()
        {
            string pipe = "belnelix-" + Guid.NewGuid().ToString("N");
            var received = new List<string>();
            var got = new ManualResetEventSlim();
            // The handler runs on the listener thread, so the list is locked and the event wakes
            // the waiting test thread.
            var server = new NamedPipeServer(message => { lock (received) received.Add(message); got.Set(); }, pipe);
            // Listen blocks, so it runs on a background thread that ends with the process; any
            // exception it throws is swallowed there.
            new Thread(() => { try { server.Listen(); } catch { } }) { IsBackground = true }.Start();

            var client = new NamedPipeClient(null, pipe);
            // The server may not be listening yet, so the message is resent up to 50 times with a
            // 100 ms wait each, about 5 seconds in all.
            for (int i = 0; i < 50 && !got.IsSet; i++)
            {
                client.SendMessage("unit ready", "ignored");
                got.Wait(100);
            }
            Assert.True(got.IsSet);
            // Resending can deliver the message more than once, so only the first message received
            // is checked.
            lock (received) Assert.Equal("unit ready", received[0]);

            // Sending to a pipe that nobody serves, and sending with no message, must both return
            // quietly and within 5 seconds.
            var started = DateTime.Now;
            new NamedPipeClient(null, "belnelix-nobody-" + Guid.NewGuid().ToString("N")).SendMessage("lost");
            new NamedPipeClient(null, pipe).SendMessage();
            Assert.True(DateTime.Now - started < TimeSpan.FromSeconds(5));
        }
    }
}
