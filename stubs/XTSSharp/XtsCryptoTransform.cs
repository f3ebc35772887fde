// Stand-in for the XTSSharp library (not served by any registry): the XTS transform of one data
// unit, with ciphertext stealing for a length that is not a multiple of 16.
using System;
using System.Security.Cryptography;

namespace XTSSharp
{
    /// <summary>
    /// Encrypts or decrypts one data unit (sector) at a time; the sector number is the tweak,
    /// encoded as 16 little-endian bytes.
    /// </summary>
    public sealed class XtsCryptoTransform : IDisposable
    {
        private const int BLOCK_SIZE = 16;

        private readonly ICryptoTransform m_Key1Transform;
        private readonly ICryptoTransform m_Key2Encryptor;
        private readonly bool m_Decrypting;
        private readonly byte[] m_Tweak = new byte[BLOCK_SIZE];
        private readonly byte[] m_Block = new byte[BLOCK_SIZE];

        internal XtsCryptoTransform(ICryptoTransform key1Transform, ICryptoTransform key2Encryptor, bool decrypting)
        {
            m_Key1Transform = key1Transform;
            m_Key2Encryptor = key2Encryptor;
            m_Decrypting = decrypting;
        }

        /// <summary>
        /// Transforms inputCount bytes (at least 16) of the data unit numbered sector. Returns the
        /// number of bytes written.
        /// </summary>
        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset, ulong sector)
        {
            if (inputBuffer == null)
                throw new ArgumentNullException("inputBuffer");
            if (outputBuffer == null)
                throw new ArgumentNullException("outputBuffer");
            if (inputCount < BLOCK_SIZE)
                throw new ArgumentException("XTS needs at least one whole block.", "inputCount");
            if (inputOffset < 0 || inputOffset + inputCount > inputBuffer.Length)
                throw new ArgumentOutOfRangeException("inputOffset");
            if (outputOffset < 0 || outputOffset + inputCount > outputBuffer.Length)
                throw new ArgumentOutOfRangeException("outputOffset");

            // T = E_K2(sector)
            byte[] sectorBytes = new byte[BLOCK_SIZE];
            for (int i = 0; i < 8; i++)
            {
                sectorBytes[i] = (byte)(sector >> (8 * i));
            }
            m_Key2Encryptor.TransformBlock(sectorBytes, 0, BLOCK_SIZE, m_Tweak, 0);

            int fullBlocks = inputCount / BLOCK_SIZE;
            int remainder = inputCount % BLOCK_SIZE;
            // With a partial last block, the last full block takes part in ciphertext stealing.
            int plainBlocks = remainder == 0 ? fullBlocks : fullBlocks - 1;

            for (int j = 0; j < plainBlocks; j++)
            {
                ProcessBlock(inputBuffer, inputOffset + j * BLOCK_SIZE, outputBuffer, outputOffset + j * BLOCK_SIZE, m_Tweak);
                MultiplyByAlpha(m_Tweak);
            }

            if (remainder != 0)
            {
                int lastFull = inputOffset + plainBlocks * BLOCK_SIZE;
                int outLastFull = outputOffset + plainBlocks * BLOCK_SIZE;
                byte[] tweakM = (byte[])m_Tweak.Clone();
                byte[] tweakM1 = (byte[])m_Tweak.Clone();
                MultiplyByAlpha(tweakM1);

                // Encrypting uses T_m then T_m+1; decrypting swaps them.
                byte[] firstTweak = m_Decrypting ? tweakM1 : tweakM;
                byte[] secondTweak = m_Decrypting ? tweakM : tweakM1;

                byte[] cc = new byte[BLOCK_SIZE];
                ProcessBlock(inputBuffer, lastFull, cc, 0, firstTweak);

                byte[] pp = new byte[BLOCK_SIZE];
                Buffer.BlockCopy(inputBuffer, lastFull + BLOCK_SIZE, pp, 0, remainder);
                Buffer.BlockCopy(cc, remainder, pp, remainder, BLOCK_SIZE - remainder);

                // Copy the tail first: input and output may be the same buffer.
                byte[] tail = new byte[remainder];
                Buffer.BlockCopy(cc, 0, tail, 0, remainder);
                ProcessBlock(pp, 0, outputBuffer, outLastFull, secondTweak);
                Buffer.BlockCopy(tail, 0, outputBuffer, outLastFull + BLOCK_SIZE, remainder);
            }

            return inputCount;
        }

        private void ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset, byte[] tweak)
        {
            for (int i = 0; i < BLOCK_SIZE; i++)
            {
                m_Block[i] = (byte)(input[inputOffset + i] ^ tweak[i]);
            }
            m_Key1Transform.TransformBlock(m_Block, 0, BLOCK_SIZE, m_Block, 0);
            for (int i = 0; i < BLOCK_SIZE; i++)
            {
                output[outputOffset + i] = (byte)(m_Block[i] ^ tweak[i]);
            }
        }

        /// <summary>
        /// Multiplies the tweak by x in GF(2^128) (little-endian, reduction polynomial 0x87).
        /// </summary>
        private static void MultiplyByAlpha(byte[] tweak)
        {
            int carry = 0;
            for (int i = 0; i < BLOCK_SIZE; i++)
            {
                int next = tweak[i] >> 7;
                tweak[i] = (byte)((tweak[i] << 1) | carry);
                carry = next;
            }
            if (carry != 0)
            {
                tweak[0] ^= 0x87;
            }
        }

        public void Dispose()
        {
            m_Key1Transform.Dispose();
            m_Key2Encryptor.Dispose();
        }
    }
}
