/*
 * Checks the port argument and routes the library's log and HTTP events to the console. It then
 * registers a unit under a fresh uuid and asks the server for that same uuid. Exit code 2 means
 * bad arguments, 1 means either server call returned false, and 0 means the answer was saved, read
 * back and printed.
 */
using System;
using belnelix;

namespace RegisterUnit
{
    /// <summary>
    /// Registers a unit with the test-machine web server, finds it again, keeps the answer in
    /// unit.json and prints it. Usage: RegisterUnit.exe &lt;server ip&gt; &lt;port&gt;
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[1], out int port))
            {
                Console.WriteLine("usage: RegisterUnit.exe <server ip> <port>");
                return 2;
            }
            string server = args[0];
            GARVERALog.Event_Log += (msg, level) => Console.WriteLine($"[log {level}] {msg}");
            GARVERALog.Event_Http += (msg, level) => Console.WriteLine($"[http {level}] {msg}");

            var helper = new Http_RegisterHelper();
            string unitUuid = Guid.NewGuid().ToString();
            // Because of ||, GetRegisterInfo runs only when Register returned true.
            if (!helper.Register(server, port, "", unitUuid, "ralsazo-1", "mb-1", "SHIP-0001", "MB-0001", "FG-0001", 1, "EVT", "127.0.0.1", server, out _)
                || !helper.GetRegisterInfo(server, port, "", unitUuid, "ralsazo-1", "mb-1", "", "", "", "127.0.0.1", server, out var found, out _))
            {
                Console.WriteLine("the web server did not answer");
                return 1;
            }

            var store = new TXTJsonHelper<HttpResBase<TestUnitClientVO>>("unit.json", false);
            store.Save(found);
            // What is printed is the text the store gives back after Save, not found serialised
            // again.
            store.Get(out string kept);
            Console.WriteLine($"registered unit found again (kept in {store.FilePath}):");
            Console.WriteLine(kept.FormatJson());
            return 0;
        }
    }
}
