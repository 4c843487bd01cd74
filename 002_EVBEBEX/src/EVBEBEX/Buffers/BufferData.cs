namespace EVBEBEX.Buffers
{
    /// <summary>
    /// One event waiting in a buffer to be forwarded: the channel it came from, its own index
    /// (the key its acknowledgement names) and the event itself.
    /// </summary>
    public class BufferData
    {
        public BufferData(int threadIndex, int index, string number, string code, string section, string zone)
        {
            ThreadIndex = threadIndex;
            Index = index;
            Number = number;
            Code = code;
            Section = section;
            Zone = zone;
        }

        public int ThreadIndex { get; }

        public int Index { get; }

        public string Number { get; }

        public string Code { get; }

        public string Section { get; }

        public string Zone { get; }

        /// <summary>
        /// Given out by GetToSend since the buffer was loaded.
        /// </summary>
        internal bool HandedOut { get; set; }
    }
}
