using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EVBEBEX.Buffers
{
    /// <summary>
    /// A store-and-forward buffer: entries wait in a file of the given folder, one line each, until
    /// the receiver has acknowledged them, so a restart loses none.
    /// </summary>
    public class BufferManager
    {
        readonly string file;

        readonly List<BufferData> entries;

        public BufferManager(string folder, string name)
        {
            file = Path.Combine(folder, name + ".buffer");
            entries = File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Length > 0).Select(Parse).ToList() : new List<BufferData>();
        }

        public void Add(BufferData data)
        {
            lock (entries)
            {
                entries.Add(data);
                File.AppendAllLines(file, new[] { Format(data) });
            }
        }

        /// <summary>
        /// The oldest entry not yet handed out, or null. An entry stays until Successed names its
        /// index, and after a restart it is handed out again. An entry with no index of its own
        /// (EventForwarder's notices, index -1) can never be acknowledged, so it leaves the buffer
        /// as it is handed out.
        /// </summary>
        public BufferData GetToSend()
        {
            lock (entries)
            {
                var next = entries.Find(e => !e.HandedOut);
                if (next == null)
                    return null;
                next.HandedOut = true;
                if (next.Index <= 0)
                {
                    entries.Remove(next);
                    Save();
                }
                return next;
            }
        }

        /// <summary>
        /// The receiver acknowledged the entry with this index: it leaves the buffer.
        /// </summary>
        public void Successed(int index)
        {
            lock (entries)
            {
                if (entries.RemoveAll(e => e.Index == index) > 0)
                    Save();
            }
        }

        void Save()
        {
            File.WriteAllLines(file, entries.Select(Format));
        }

        static string Format(BufferData data)
        {
            return string.Join("\t", data.ThreadIndex, data.Index, data.Number, data.Code, data.Section, data.Zone);
        }

        static BufferData Parse(string line)
        {
            var fields = line.Split('\t');
            return new BufferData(int.Parse(fields[0]), int.Parse(fields[1]), fields[2], fields[3], fields[4], fields[5]);
        }
    }
}
