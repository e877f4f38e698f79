/*
 * ChaCha20 block function (RFC 8439): turns a 256-bit key, a 32-bit block number and a 96-bit nonce
 * into a 64-byte key stream block (16 uints). Used by CSPRNG, whose seed is the key, nonce and block number bytes.
 */
namespace Valrarel.Utilities
{
    public static class ChachaCipher
    {
        #region Constants
        private const int kKeyOffset = 0;       // seed bytes 0-31 are the key
        private const int kKeyLength = 8;       // uints
        private const int kNonceOffset = 32;    // seed bytes 32-43 are the nonce
        private const int kNonceLength = 3;     // uints
        private const int kBlockLength = 16;    // uints
        private const int kDoubleRounds = 10;   // 20 rounds

        // "expand 32-byte k"
        private static readonly uint[] kConstants = { 0x61707865u, 0x3320646eu, 0x79622d32u, 0x6b206574u };
        #endregion

        #region Seed
        /// <summary>
        /// Returns the 32-bit little-endian unsigned integer starting at the given byte offset
        /// </summary>
        public static uint Slice(byte[] bytes, int offset)
        {
            return (uint)bytes[offset]
                | ((uint)bytes[offset + 1] << 8)
                | ((uint)bytes[offset + 2] << 16)
                | ((uint)bytes[offset + 3] << 24);
        }

        /// <summary>
        /// Returns the key (8 uints) held in the seed's bytes 0-31
        /// </summary>
        public static uint[] ExtractKey(byte[] seed)
        {
            return SliceAll(seed, kKeyOffset, kKeyLength);
        }

        /// <summary>
        /// Returns the nonce (3 uints) held in the seed's bytes 32-43
        /// </summary>
        public static uint[] ExtractNonce(byte[] seed)
        {
            return SliceAll(seed, kNonceOffset, kNonceLength);
        }

        private static uint[] SliceAll(byte[] bytes, int offset, int count)
        {
            uint[] result = new uint[count];
            for (int i = 0; i < count; ++i)
            {
                result[i] = Slice(bytes, offset + i * 4);
            }

            return result;
        }
        #endregion

        #region Block function
        /// <summary>
        /// Returns the ChaCha20 key stream block (16 uints) of the given key, block number and nonce
        /// </summary>
        public static uint[] GenStream(uint[] key, uint block_number, uint[] nonce)
        {
            uint[] initial_state = new uint[kBlockLength];
            for (int i = 0; i < kConstants.Length; ++i)
            {
                initial_state[i] = kConstants[i];
            }
            for (int i = 0; i < kKeyLength; ++i)
            {
                initial_state[4 + i] = key[i];
            }
            initial_state[12] = block_number;
            for (int i = 0; i < kNonceLength; ++i)
            {
                initial_state[13 + i] = nonce[i];
            }

            uint[] state = (uint[])initial_state.Clone();
            for (int i = 0; i < kDoubleRounds; ++i)
            {
                // column rounds
                QuarterRound(state, 0, 4, 8, 12);
                QuarterRound(state, 1, 5, 9, 13);
                QuarterRound(state, 2, 6, 10, 14);
                QuarterRound(state, 3, 7, 11, 15);
                // diagonal rounds
                QuarterRound(state, 0, 5, 10, 15);
                QuarterRound(state, 1, 6, 11, 12);
                QuarterRound(state, 2, 7, 8, 13);
                QuarterRound(state, 3, 4, 9, 14);
            }

            for (int i = 0; i < kBlockLength; ++i)
            {
                state[i] += initial_state[i];
            }

            return state;
        }

        private static void QuarterRound(uint[] state, int a, int b, int c, int d)
        {
            state[a] += state[b]; state[d] = RotateLeft(state[d] ^ state[a], 16);
            state[c] += state[d]; state[b] = RotateLeft(state[b] ^ state[c], 12);
            state[a] += state[b]; state[d] = RotateLeft(state[d] ^ state[a], 8);
            state[c] += state[d]; state[b] = RotateLeft(state[b] ^ state[c], 7);
        }

        private static uint RotateLeft(uint value, int count)
        {
            return (value << count) | (value >> (32 - count));
        }
        #endregion
    }
}
