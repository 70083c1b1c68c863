/*
 * Computes the standard reflected CRC-32 through the HashAlgorithm pipeline. One static lookup
 * table serves every instance, HashCore folds each byte into the running register, and HashFinal
 * inverts the register and returns it big-endian.
 */
using System.Security.Cryptography;

namespace Common
{
    /// <summary>
    /// CRC-32 (polynomial 0xEDB88320, as in zip) as a HashAlgorithm; the hash is the four bytes of
    /// the checksum, most significant first.
    /// </summary>
    public class CRC32 : HashAlgorithm
    {
        /// <summary>
        /// Entry n is the register after byte n is shifted through eight bit steps, so HashCore
        /// needs one lookup per byte.
        /// </summary>
        private static readonly uint[] table = CreateTable();
        private uint crc;

        public CRC32()
        {
            HashSizeValue = 32;
            // Starts the register at all ones, as the standard requires for the first hash.
            Initialize();
        }

        private static uint[] CreateTable()
        {
            var t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public override void Initialize()
        {
            crc = 0xFFFFFFFFu;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
                crc = table[(crc ^ array[i]) & 0xFF] ^ (crc >> 8);
        }

        protected override byte[] HashFinal()
        {
            uint value = ~crc;
            // Most significant byte first, e.g. 0x12345678 gives 12 34 56 78.
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
