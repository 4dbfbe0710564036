// Stand-in for the test-machine web server that Http_RegisterHelper posts to. It serves
// http://127.0.0.1:<port>/ and keeps registered units in memory, keyed by testUnitUuid:
//   POST .../testmachine/garveraClient/testUnitRegister  keeps the unit posted and answers it;
//   POST .../testmachine/garveraClient/testUnitFind      answers the unit kept, or hasRegister 0.
// Answers are HttpResBase<TestUnitClientVO> JSON; a POST whose Content-Type is not
// application/json is answered 415. Run: mono TestMachineWebServer.exe <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using belnelix;
using Newtonsoft.Json.Linq;

namespace TestMachineWebServer
{
    public class WebServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, TestUnitClientVO> units = new Dictionary<string, TestUnitClientVO>();

        public WebServer(int port)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (new WebServer(int.Parse(args[0])))
            {
                Console.WriteLine($"test-machine web server on 127.0.0.1:{args[0]}");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                using (var response = context.Response)
                {
                    var request = context.Request;
                    if (request.HttpMethod == "POST" && (request.ContentType ?? "").Split(';')[0].Trim() != "application/json")
                    {
                        response.StatusCode = 415;
                        continue;
                    }
                    string answer = Answer(request);
                    response.StatusCode = answer == null ? 404 : 200;
                    byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
                    response.ContentType = "application/json";
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        private string Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod != "POST") return null;
            var posted = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
            string uuid = (string)posted["testUnitUuid"] ?? "";
            TestUnitClientVO unit;
            lock (units)
            {
                if (path.EndsWith("/testmachine/garveraClient/testUnitRegister"))
                {
                    unit = new TestUnitClientVO
                    {
                        shippingSn = (string)posted["shipingSn"],
                        fgSn = (string)posted["fgSn"],
                        mbSn = (string)posted["mbSn"],
                        skuShortName = (string)posted["skuShortName"],
                        projectPhase = (string)posted["projectPhase"],
                        hasRegister = 1,
                    };
                    units[uuid] = unit;
                }
                else if (path.EndsWith("/testmachine/garveraClient/testUnitFind"))
                {
                    if (!units.TryGetValue(uuid, out unit)) unit = new TestUnitClientVO { hasRegister = 0 };
                }
                else return null;
                unit.serverDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                return new HttpResBase<TestUnitClientVO> { code = 200, msg = "success", data = unit }.JsonAsString();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
