/*
 * Starts an ObjectNameServer that serves a temporary "number;name" file and asks it for names
 * through Kobra8Sdk. A listed number returns its number and name, an unlisted one returns null,
 * and once the server is disposed TestConnection reports false.
 */
using System.IO;
using EVBEBEX.Kobra8NetSdk;
using Kobra8Server;
using Xunit;

namespace EVBEBEX.Tests
{
    public class Kobra8SdkTests
    {
        [Fact]
        public void ListedNumberGivesItsNameUnlistedNoneAndAStoppedServerNoConnection()
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "030023;Склад на Лесной", "040001;Office" });
            var port = Loopback.FreePort();
            var sdk = new Kobra8Sdk();
            // The SDK is set up before the server exists; nothing connects until TestConnection or
            // GetObject is called.
            sdk.SetNewConfig("127.0.0.1", port.ToString());
            using (var server = new ObjectNameServer(port, file))
            {
                server.Start();
                Assert.True(sdk.TestConnection());
                var found = sdk.GetObject("030023");
                Assert.Equal(("030023", "Склад на Лесной"), (found.number, found.name));
                Assert.Null(sdk.GetObject("999999"));
            }
            // Disposing the server at the end of the using block closes the port, so this check
            // runs against nothing listening.
            Assert.False(sdk.TestConnection());
            File.Delete(file);
        }
    }
}
