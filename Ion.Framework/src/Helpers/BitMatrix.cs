/*
 * Treats a byte array as a row-major grid of bits, most significant bit first in each byte. The
 * array is kept by reference, so writes change the caller's bytes.
 */
using System;

namespace Ion.Framework.Helpers
{
    public class BitMatrix
    {
        private Byte[] m_Data;
        private Int32 m_RowCount;
        private Int32 m_ColumnCount;

        public BitMatrix(Int32 rowCount, Int32 columnCount, Byte[] data)
        {
            m_RowCount = rowCount;
            m_ColumnCount = columnCount;
            // Neither size is checked against the array length, so indexes beyond the data surface
            // only as the array's own range errors.
            m_Data = data;
        }

        public Int32 RowCount
        {
            get
            {
                return m_RowCount;
            }
        }

        public Int32 ColumnCount
        {
            get
            {
                return m_ColumnCount;
            }
        }

        public Boolean this[Int32 row, Int32 column]
        {
            get
            {
                // For example, in a 10-column matrix row 1, column 3 is bit 13: byte 1, bit
                // position 5, mask 1 << 2, which is 0x04.
                Int32 index = (row * m_ColumnCount) + column;
                Int32 bitpos = index % 8;

                index = index / 8;

                return ((m_Data[index] & (1 << (7 - bitpos))) != 0);
            }
            set
            {
                Int32 index = (row * m_ColumnCount) + column;

                Int32 bitpos = index % 8;

                index = index / 8;

                if (value)
                { 
                    // Set the bit                    
                    m_Data[index] = m_Data[index].SetBit(7 - bitpos);
                }
                else
                {
                    m_Data[index] = m_Data[index].UnsetBit(7 - bitpos);
                }
            }
        }
    }
}
