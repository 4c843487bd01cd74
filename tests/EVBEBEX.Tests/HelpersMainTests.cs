/*
 * Pins down the results of the HelpersMain string and number helpers, including the values they
 * return when input is bad. It also checks that Cipher.TeaCipher decryption returns the original
 * bytes.
 */
using System;
using EVBEBEX.Protocols;
using Xunit;

namespace EVBEBEX.Tests
{
    public class HelpersMainTests
    {
        [Fact]
        public void ZerosAreDroppedAndAddedToWidth()
        {
            Assert.Equal("12", HelpersMain.NullDelete("0012"));
            Assert.Equal("0", HelpersMain.NullDelete("000"));
            Assert.Equal("0012", HelpersMain.NullAdd("12", 4));
            // NullAdd also shortens: it keeps the leading characters up to the width, so "12345"
            // becomes "123".
            Assert.Equal("123", HelpersMain.NullAdd("12345", 3));
        }

        [Fact]
        public void HexConversionsAndTheirFailureValues()
        {
            Assert.Equal(Tuple.Create(true, "255"), HelpersMain.NumIsHex("FF"));
            Assert.Equal(Tuple.Create(true, "42949672"), HelpersMain.NumIsHex("FFFFFFFF"));
            // A string that is not hex yields false along with the input unchanged.
            Assert.Equal(Tuple.Create(false, "XYZ"), HelpersMain.NumIsHex("XYZ"));
            Assert.Equal(new byte[] { 0x0A, 0x1F }, HelpersMain.HextToBytes("0A1F"));
            Assert.Equal("0AFF", HelpersMain.BytesToHex(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("ff", HelpersMain.IntToHex("255"));
            // Text that is not a number comes back unchanged, while HexToInt reports bad input as
            // -1.
            Assert.Equal("abc", HelpersMain.IntToHex("abc"));
            Assert.Equal(26, HelpersMain.HexToInt("1a"));
            Assert.Equal(-1, HelpersMain.HexToInt("zz"));
        }

        [Fact]
        public void AdemcoCodeReplacesItsTwoCharacterPrefix()
        {
            // A leading "X1" turns into "F" and "XX" into "S"; codes without either prefix are
            // left alone.
            Assert.Equal("F30", HelpersMain.AdemcoCodeReplace("X130"));
            Assert.Equal("S30", HelpersMain.AdemcoCodeReplace("XX30"));
            Assert.Equal("E130", HelpersMain.AdemcoCodeReplace("E130"));
        }

        [Fact]
        public void DecryptGivesBackExactlyWhatEncryptWasGiven()
        {
            var data = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            var encrypted = Cipher.TeaCipher.Encrypt(data, 0x12345678);
            // The 9 input bytes are padded out to two 8-byte TEA blocks, giving 16. Decrypt drops
            // the padding and gives back exactly the 9 bytes.
            Assert.Equal(16, encrypted.Length);
            Assert.Equal(data, Cipher.TeaCipher.Decrypt(encrypted, 0x12345678));
        }
    }
}
