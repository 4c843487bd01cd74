/*
 * Stores a listening channel in Surgard03.dblite and checks that ThreadManager loads it and opens
 * its port. An edit moves the channel to a new port and closes the old one; Delete stops the
 * listener. Ports are checked from outside by trying to connect, and the slower changes are polled
 * with Within.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Common.SqliteWrapper;
using MelvoNix.Database;
using Xunit;

namespace MelvoNix.Tests
{
    public class ChannelTests
    {
        /// <summary>
        /// The port is released before it is used, so another socket could claim it in between.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A refused connection throws SocketException, which is read as not listening.
        /// </summary>
        static bool Accepts(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks every 100 ms, up to seconds × 10 times, then returns one final check. With 5
        /// seconds that means at most 50 sleeps.
        /// </summary>
        static bool Within(int seconds, System.Func<bool> condition)
        {
            for (var i = 0; i < seconds * 10 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void StoredChannelListensAndMovesWithAnEditAndStopsWhenDeleted()
        {
            // Deleting the database file makes the inserted channel the only stored one.
            File.Delete(Path.Combine(PathCheck.PathData, "Surgard03.dblite"));
            var port = FreePort();
            // Insert returns the index that ThreadManager later uses for the channel. The channel
            // is stored before ThreadManager is built, and the test expects it to be listed.
            var index = new DbThread(PathCheck.PathData, "Surgard03.dblite", SynchronousType.NORMAL, JournalMode.Memory, true)
                .Insert(new ItemThread { Name = "Main", Port = port, Prefix = 3 });

            var threads = new ThreadManager();
            Assert.Equal(("Main", port, 3), threads.ListThreads.Select(t => (t.Name, t.Port, t.Prefix)).Single());
            Assert.True(Within(5, () => threads.GetListenStatus(index)));
            Assert.True(Accepts(port));

            var moved = FreePort();
            Assert.True(threads.Edit(index, "Main", moved, 3));
            Assert.True(Within(5, () => threads.GetListenStatus(index) && Accepts(moved)));
            // Once the edit has moved the listener, the old port refuses connections.
            Assert.False(Accepts(port));

            threads.Delete(index);
            // Right after Delete the status is already false and the port refuses, with no
            // polling.
            Assert.False(threads.GetListenStatus(index));
            Assert.False(Accepts(moved));
        }
    }
}
