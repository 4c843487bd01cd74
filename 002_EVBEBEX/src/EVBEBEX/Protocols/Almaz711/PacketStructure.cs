using CYSANIX.Sockets;
using System;
using System.Collections;

namespace EVBEBEX.Protocols.Almaz711
{
    public class PacketStructure
    {
        /// <summary>
        /// Ham dəyər
        /// Raw value
        /// </summary>
        public string RawValue { get; private set; }
        /// <summary>
        /// Yeni paketdirmi?
        /// Is new packet?
        /// </summary>
        public bool IsNewPacket { get; private set; }
        /// <summary>
        /// Echo mesajıdırmı?
        /// Is Echo?
        /// </summary>
        public bool Echo { get; private set; }
        /// <summary>
        /// Kanal
        /// Channel
        /// </summary>
        public string Kanal { get; private set; }
        /// <summary>
        /// Başlanğıc kodu (Qır, Qol, Qavadan, Qmhyc, Qmkyc)
        /// </summary>
        public string StartCode { get; private set; }
        /// <summary>
        /// Paket nömrəsi
        /// </summary>
        public string Number { get; private set; }
        /// <summary>
        /// Kodlar siyahısı
        /// Codes list
        /// </summary>
        public System.Collections.Generic.List<string> Codes { get; private set; }

        public PacketStructure(string value)
        {
            this.RawValue = value;
            // Odd length means a status nibble follows the number; even length means the codes
            // start right after it. Either way the codes take whole pairs of hex digits.
            bool isEven = value.Length % 2 == 0;
            this.IsNewPacket = !isEven;

            #region Number
            // The first two bytes hold the number; bit 7 of the BitArray is the top bit of the
            // first byte.
            byte[] numberBytes = HelpersMain.HextToBytes(value.Substring(0, 4));
            BitArray numberBits = new BitArray(numberBytes);
            this.Kanal = Convert.ToInt32(numberBits.Get(7)).ToString();
            // Clears the channel bit so it is not counted in the packet number.
            numberBits.Set(7, false);
            numberBits.CopyTo(numberBytes, 0);
            this.Number = HelpersMain.HexToInt(HelpersMain.BytesToHex(numberBytes)).ToString();
            #endregion

            #region Start Code
            string codes;
            if (!isEven)
            {
                // Pads the single status nibble to a full byte; bit 3 is the echo flag and the
                // remaining three bits form the start code.
                byte[] statusBytes = HelpersMain.HextToBytes("0" + value.Substring(4, 1));
                BitArray statusBits = new BitArray(statusBytes);
                this.Echo = statusBits.Get(3);
                statusBits.Set(3, false);
                statusBits.CopyTo(statusBytes, 0);
                this.StartCode = HelpersMain.HexToInt(HelpersMain.BytesToHex(statusBytes)).ToString();
                codes = value.Substring(5);
            }
            else
            {
                this.Echo = false;
                this.StartCode = string.Empty;
                codes = value.Substring(4);
            }
            #endregion

            #region Codes 
            this.Codes = new System.Collections.Generic.List<string>();
            for (var p = 0; p < codes.Length; p += 2)
            {
                // A trailing odd hex digit is ignored rather than parsed as half a code.
                if (p + 2 > codes.Length) break;
                Codes.Add(HelpersMain.HexToInt(codes.Substring(p, 2)).ToString());
            }
            #endregion 
        }

        public static PacketStructure Build(string value)
        {
            try
            {
                return new PacketStructure(value);
            }
            catch
            {
                return null;
            }
        }
    }
}
