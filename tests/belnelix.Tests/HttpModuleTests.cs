/*
 * Runs HTTPModule against a local HttpListener on a free port. ServeOnce answers one request in
 * the background with the given status, and its reply echoes the method, path, content type and
 * body. That lets each assertion see exactly what the module sent. A status other than 200, or a
 * refused connection, must make Excute return false with empty output.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using belnelix;
using Xunit;

namespace belnelix.Tests
{
    public class HttpModuleTests
    {
        /// <summary>
        /// Answers one request with the status given and a body naming the method, path and body it got.
        /// </summary>
        private static Task<string> ServeOnce(HttpListener listener, int status)
        {
            return Task.Run(() =>
            {
                var context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                string answer = $"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {context.Request.ContentType} {body}";
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                return answer;
            });
        }

        [Fact]
        public async Task GetAndPostReachTheServerAndOnlyOkSucceeds()
        {
            int port = Ports.Free();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();

                var served = ServeOnce(listener, 200);
                // Prefix and url join into /api/units, and application/json is sent as the content
                // type even on a GET.
                Assert.True(new HTTPModule().SetBaseUri("127.0.0.1", port).SetPrefix("api").SetUrl("/units").SetGet().Excute(out string got));
                Assert.Equal("GET /api/units application/json ", got);

                served = ServeOnce(listener, 200);
                // SetData with a string sends it as the POST body.
                Assert.True(new HTTPModule().SetBaseUri("127.0.0.1", port).SetUrl("units").SetData("{\"a\":1}").SetPost().Excute(out string posted));
                Assert.Equal("POST /units application/json {\"a\":1}", posted);

                served = ServeOnce(listener, 200);
                // Setting ContentType replaces the default, and byte data is sent unchanged.
                var module = new HTTPModule { ContentType = "text/plain" };
                Assert.True(module.SetBaseUri("127.0.0.1", port).SetUrl("units").SetData(Encoding.UTF8.GetBytes("b=2")).SetPost().Excute(out string bytes));
                Assert.Equal("POST /units text/plain b=2", bytes);

                served = ServeOnce(listener, 500);
                // A 500 answer makes Excute return false and leaves the output empty, even though
                // the server did send a body.
                Assert.False(new HTTPModule().SetBaseUri("127.0.0.1", port).SetUrl("units").Excute(out string failed));
                Assert.Equal("", failed);
                await served;
            }

            // Nothing listens on a fresh free port, so the connection fails; SetOutTime(2000)
            // bounds how long the call can wait.
            Assert.False(new HTTPModule().SetBaseUri("127.0.0.1", Ports.Free()).SetUrl("units").SetOutTime(2000).Excute(out string refused));
            Assert.Equal("", refused);
        }
    }
}
