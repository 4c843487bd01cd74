using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace CYSANIX.Sockets.Tcp
{
    static class SocketReader
    {
        /// <summary>
        /// Hands on each chunk the socket receives until the peer closes it, it resets or it is
        /// closed here.
        /// </summary>
        internal static async Task ReadUntilClosed(Socket socket, Action<byte[]> received)
        {
            var buffer = new byte[8192];
            try
            {
                using (var stream = new NetworkStream(socket, false))
                {
                    int count;
                    while ((count = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                        received(buffer.Take(count).ToArray());
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
                // A reset or a local close ends the connection like the peer's close does.
            }
        }
    }
}
