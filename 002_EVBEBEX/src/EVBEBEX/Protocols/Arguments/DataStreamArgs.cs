using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols.Arguments
{
    /// <summary>
    /// Provides data regarding a data stream.
    /// </summary>
    public class DataStreamArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the type of data stream that this is.
        /// </summary>
        public DataStreamType StreamType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] internal set; }

        /// <summary>
        /// Gets or sets the data of this transmission/receipt.
        /// </summary>
        public byte[] Data { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] internal set; }

        /// <summary>
        /// Gets the data contents of this transmission/receipt as the hex representation.
        /// </summary>
        public string DataHex
        {
            // Computed on each read from the current Data, so it follows any later change to Data.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return HelpersMain.BytesToHex(Data);
            }
        }
        /// <summary>
        /// Gets the data contents of this transmission/receipt as the string representation.
        /// </summary>
        public string DataString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Decoded as UTF-8, while outgoing messages are encoded as ASCII; the two agree
                // only for 7-bit text.
                return System.Text.Encoding.UTF8.GetString(Data);
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataStreamArgs()
        {
            // The parameterless form defaults to a write stream with an empty array, so the
            // properties above have bytes to read.
            StreamType = DataStreamType.Write;
            Data = new byte[0];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataStreamArgs(byte[] data, DataStreamType type)
        {
            StreamType = type;
            // Stores the caller's array itself, so later changes by the caller show up in Data.
            Data = data;
        }
    }
}
