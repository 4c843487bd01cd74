/*
 * Checks BufferManager's queue kept in a fresh temporary folder. Entries go out once each, in the
 * order they were added. A new manager on the same folder hands out again only what was never
 * acknowledged.
 */
using System.IO;
using EVBEBEX.Buffers;
using Xunit;

namespace EVBEBEX.Tests
{
    public class BufferTests
    {
        [Fact]
        public void EntriesGoOutInOrderOnceAndWhatWasNotAcknowledgedGoesOutAgainAfterARestart()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var buffer = new BufferManager(folder, "data");
            // The arguments map to ThreadIndex, Index, Number, Code, Section and Zone, as the
            // check on the last entry shows.
            buffer.Add(new BufferData(1, 11, "0001", "E130", "01", "001"));
            buffer.Add(new BufferData(1, -1, "0001", "R602", "0000", "0000"));
            buffer.Add(new BufferData(2, 12, "0002", "E131", "02", "002"));

            Assert.Equal(11, buffer.GetToSend().Index);
            var notice = buffer.GetToSend();
            Assert.Equal((-1, "R602"), (notice.Index, notice.Code));
            var last = buffer.GetToSend();
            Assert.Equal((2, 12, "0002", "E131", "02", "002"), (last.ThreadIndex, last.Index, last.Number, last.Code, last.Section, last.Zone));
            // With every entry handed out, the next call gives null instead of starting over.
            Assert.Null(buffer.GetToSend());

            buffer.Successed(11);
            // After a restart the unacknowledged entry comes back; the notice, which nothing can
            // acknowledge, and the acknowledged entry do not.
            var restarted = new BufferManager(folder, "data");
            // Entry 12 was handed out but never acknowledged, so it returns; entry 11 was
            // acknowledged and stays gone.
            Assert.Equal(12, restarted.GetToSend().Index);
            Assert.Null(restarted.GetToSend());
            Directory.Delete(folder, true);
        }
    }
}
