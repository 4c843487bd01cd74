/*
 * Serves a one-line "number;name" file over an ObjectNameServer and asks Kobra8Integrator for
 * names by prefix and short number. A known number gives its name and an unknown one gives an
 * empty string. The name is still returned after the server is gone, which is read from the local
 * BaseKobra8NetSDK.sqlite store.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Kobra8Server;
using Xunit;

namespace MelvoNix.Tests
{
    public class ObjectNameTests
    {
        [Fact]
        public void NameIsAskedByFullNumberThenCachedAndAnUnknownNumberHasNone()
        {
            // Deleting the store means the first lookup cannot be answered locally.
            File.Delete(Path.Combine(PathCheck.PathData, "BaseKobra8NetSDK.sqlite"));
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "030023;Склад на Лесной" });
            // The listener only finds a free port and is stopped before the server takes it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var integrator = new Kobra8Integrator();
            integrator.SetConfig("127.0.0.1", port.ToString());

            using (var server = new ObjectNameServer(port, file))
            {
                server.Start();
                // Prefix 3 and "23" make the full number "030023", which matches the file's line.
                Assert.Equal("Склад на Лесной", integrator.GetName("23", 3));
                Assert.Equal("", integrator.GetName("24", 3));
            }
            // The server has been disposed, so this name can only come from the store filled by
            // the first lookup.
            Assert.Equal("Склад на Лесной", integrator.GetName("23", 3));
            File.Delete(file);
        }
    }
}
