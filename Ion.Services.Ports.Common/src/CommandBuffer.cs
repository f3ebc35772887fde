/*
 * Wraps a fixed-size byte array with a count of the valid bytes at its start, so the same array
 * can carry messages of any length up to its size. Reset and Dispose both only set that count back
 * to zero; the array itself stays.
 */
using Ion.Framework;
using System;

namespace Ion.Services.Ports.Common
{
    public class CommandBuffer : IResettable, IDisposable
    {
        byte[] m_Buffer;
        int    m_ValidSize;

        public CommandBuffer(int size)
        {
            m_Buffer = new byte[size];
        }

        public byte[] Buffer           { get { return m_Buffer; } }
        public int    ValidSize        
        {
            get { return m_ValidSize; }

            set
            {
                // A count equal to Buffer.Length is accepted, and one more throws.
                if (value > m_Buffer.Length)
                {
                    throw new Exception("Invalid ValidSize");
                }
                m_ValidSize = value;
            }
        }

        public void Reset()
        {
            m_ValidSize = 0;
        }

        public void Dispose()
        {
            Reset();
        }
    }
}
