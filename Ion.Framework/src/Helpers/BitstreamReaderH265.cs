/*
 * Reads an H.265 byte buffer one bit at a time, high bit of each byte first, using a single cursor
 * that every read moves forward. ReadBits and the Exp-Golomb readers ReadUe and ReadSe are built
 * from ReadBit, which is the only method that touches the buffer; SkipBits only moves the cursor.
 */
using System;

namespace Ion.Framework.Helpers
{
    public class BitstreamReaderH265
    {
        private readonly byte[] _data;
        private int _position;

        public BitstreamReaderH265(byte[] data)
        {
            _data = data;
            _position = 0;
        }

        public bool ReadBit()
        {
            if (_position >= _data.Length * 8)
            {
                throw new InvalidOperationException("End of bitstream reached.");
            }

            int byteIndex = _position / 8;
            int bitOffset = _position % 8;

            _position++;

            // Cursor 10 gives byte 1 at offset 2, so the mask is 0x20.
            return (_data[byteIndex] & (1 << (7 - bitOffset))) != 0;
        }

        public uint ReadBits(int numBits)
        {
            if (numBits > 32)
            {
                throw new ArgumentOutOfRangeException(nameof(numBits));
            }

            // The whole span is checked first, so a request that runs past the end throws before
            // the cursor moves.
            if (_position + numBits > _data.Length * 8)
            {
                throw new InvalidOperationException("End of bitstream reached.");
            }

            uint value = 0;

            for (int i = 0; i < numBits; i++)
            {
                if (ReadBit())
                {
                    value |= (uint)(1 << (numBits - 1 - i));
                }
            }

            return value;
        }

        public uint ReadUe()
        {
            int leadingZeroBits = 0;
            while (!ReadBit() && _position < _data.Length * 8)
            {
                leadingZeroBits++;
            }

            if (leadingZeroBits == 0)
            {
                return 0;
            }

            // Example: for bits 00101, the loop counts two zeros and consumes the 1, then 01 = 1
            // is read, giving 3 + 1 = 4.
            return (1u << leadingZeroBits) - 1u + ReadBits(leadingZeroBits);
        }

        public int ReadSe()
        {
            uint value = ReadUe();

            // Codes 1, 2, 3 and 4 become 1, -1, 2 and -2, and code 0 stays 0.
            if (value % 2 == 0)
            {
                return -(int)(value / 2);
            }

            return (int)((value / 2) + 1);
        }

        public void SkipBits(int numBits)
        {
            _position += numBits;
        }


        public void SkipBitsWhile(Func<bool> condition)
        {
            while (condition())
            {
                SkipBits(1);
            }
        }
    }
}
