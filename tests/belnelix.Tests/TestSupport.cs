/*
 * Shared test helpers: TempDir is a throwaway folder, and Ports.Free returns a loopback port the
 * OS reports as free. The assembly attribute turns off parallel test runs, because tests here
 * share static events, environment variables, the current directory, the registry and the log4net
 * output path.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belnelix.Tests
{
    /// <summary>
    /// A fresh folder under the temp folder, removed on dispose.
    /// </summary>
    public sealed class TempDir : IDisposable
    {
        /// <summary>
        /// A GUID suffix gives each instance its own folder, so tests never share files.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "belnelix-" + Guid.NewGuid().ToString("N"));

        public TempDir()
        {
            Directory.CreateDirectory(Path);
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a file still held open does not fail an otherwise
            // passing test. Other exceptions still surface.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }

    public static class Ports
    {
        public static int Free()
        {
            // Binding to port 0 lets the OS choose an unused port, which is read back and then
            // released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
