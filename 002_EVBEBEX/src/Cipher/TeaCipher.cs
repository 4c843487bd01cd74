/*
 * Encrypts and decrypts byte arrays with a 32-round block cipher on 64-bit blocks. The 128-bit key
 * for each call is the static key with keyMask XORed into every word. Encrypt writes a four-byte
 * length prefix, pads to whole 8-byte blocks and enciphers each block in place. Decrypt reverses
 * every block and uses the prefix to drop the padding, so both sides must use the same keyMask.
 */
using System;
using System.Text;
using System.IO;


namespace Cipher
{
    class TeaCipher
    {
        /// <summary>
        /// Shared by every call; neither method changes it, since each builds its own XORed copy as
        /// sessionKey.
        /// </summary>
        private static uint[] key = new uint[] { 0u, 0u, 0u, 0u };

        public static byte[] Encrypt(object data, uint keyMask)
        {
            byte[] input = (byte[])data;
            uint[] sessionKey;
            uint[] block;
            byte[] buffer;
            byte[] lengthBytes;
            int i;
            MemoryStream stream = null;
            sessionKey = new uint[4];
            for(i = 0; i < 4; i++)
            {
                sessionKey[i] = keyMask ^ key[i];
            }
            block = new uint[2];
            // This holds the 4-byte length prefix plus the data, rounded up to 8. For example, 5
            // input bytes need 9, which pads to 16, giving two blocks with the last three bytes
            // left zero.
            buffer = new byte[GetPaddedLength(input.Length + 4)];
            lengthBytes = BitConverter.GetBytes(input.Length);
            Array.Copy(lengthBytes, buffer, lengthBytes.Length);
            Array.Copy(input, 0, buffer, lengthBytes.Length, input.Length);
            try
            {
                // The stream wraps buffer itself and each pass writes exactly 8 bytes, so its
                // position stays equal to j. Each write therefore overwrites the block just read,
                // and buffer ends up holding the ciphertext.
                stream = new MemoryStream(buffer);
                for(int j = 0; j < buffer.Length; j += 8){
                    block[0] = BitConverter.ToUInt32(buffer, j);
                    block[1] = BitConverter.ToUInt32(buffer, j + 4);
                    Encipher(32, block, sessionKey);
                    stream.Write(BitConverter.GetBytes(block[0]), 0, 4);
                    stream.Write(BitConverter.GetBytes(block[1]), 0, 4);
                }
            }
            finally
            {
                if(stream != null){
                    stream.Dispose();
                }
            }
            return buffer;
        }


        public static byte[] Decrypt(object data, uint keyMask)
        {
            byte[] input = (byte[])data;
            uint[] sessionKey;
            uint[] block;
            byte[] buffer;
            byte[] result;
            int i;
            MemoryStream stream = null;
            if(input.Length % 8 != 0){
                throw new ArgumentException(Resources.StringTable.GetString(0x1C4));
            }
            buffer = new byte[input.Length];
            Array.Copy(input, 0, buffer, 0, input.Length);
            sessionKey = new uint[4];
            for(i = 0; i < 4; i++)
            {
                sessionKey[i] = keyMask ^ key[i];
            }
            try
            {
                stream = new MemoryStream(buffer);
                for(int j = 0; j < buffer.Length; j += 8){
                    block = new uint[2];
                    block[0] = BitConverter.ToUInt32(buffer, j);
                    block[1] = BitConverter.ToUInt32(buffer, j + 4);
                    Decipher(32, block, sessionKey);
                    stream.Write(BitConverter.GetBytes(block[0]), 0, 4);
                    stream.Write(BitConverter.GetBytes(block[1]), 0, 4);
                }
            }
            finally
            {
                if(stream != null){
                    stream.Dispose();
                }
            }
            // The first four bytes hold the length of the data that Encrypt padded.
            result = new byte[BitConverter.ToInt32(buffer, 0)];
            Array.Copy(buffer, 4, result, 0, result.Length);
            return result;
        }

        private static int GetPaddedLength(int length)
        {
            // Rounds up by integer division: 9 gives 16 / 8 * 8 = 16, 8 stays 8, and 4 gives 8.
            return ((length + 7) / 8) * 8;
        }

        private static void Encipher(uint rounds, uint[] block, uint[] roundKey)
        {

            uint v0 = block[0];
            uint v1 = block[1];
            uint sum = 0;
            uint delta = 2654435769;
            for(uint i = 0; i < rounds; i++){
                // Because + binds tighter than ^, this adds (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum
                // + key word), wrapping modulo 2^32 in the default unchecked context. v0 picks its
                // key word with sum & 3 before sum advances; v1 uses bits 11 and 12 of the
                // advanced sum.
                v0 += ((v1 << 4) ^ (v1 >> 5)) + v1 ^ sum + roundKey[sum & 3];
                sum += delta;
                v1 += ((v0 << 4) ^ (v0 >> 5)) + v0 ^ sum + roundKey[(sum >> 11) & 3];
            }
            block[0] = v0;
            block[1] = v1;
        }

        private static void Decipher(uint rounds, uint[] block, uint[] roundKey)
        {
            uint v0 = block[0];
            uint v1 = block[1];
            uint delta = 2654435769;
            uint sum = delta * rounds;
            for(uint i = 0; i < rounds; i++){
                // Starting from the final sum of Encipher, this runs its steps in reverse order:
                // v1 first with the sum that step used, then v0 with the decremented sum. The same
                // round count and key therefore restore the block.
                v1 -= ((v0 << 4) ^ (v0 >> 5)) + v0 ^ sum + roundKey[(sum >> 11) & 3];
                sum -= delta;
                v0 -= ((v1 << 4) ^ (v1 >> 5)) + v1 ^ sum + roundKey[sum & 3];
            }
            block[0] = v0;
            block[1] = v1;
        }


        public TeaCipher()
        {
        }
    }
}
