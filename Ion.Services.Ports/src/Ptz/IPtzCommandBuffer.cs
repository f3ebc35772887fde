/*
 * Holds one command as a fixed-length byte array, with a count of meaningful bytes and a delay
 * value. Reset clears only the count and the delay, so the array and its bytes stay in place for
 * reuse.
 */
using Ion.Framework;

namespace Ion.Services.Ports.Ptz
{
    public interface IPtzCommandBuffer : IResettable
    {
        byte[] Buffer { get; }
        int ValidSize { get; set; }
        int Delay { get; set; }
    }

    public class PtzCommandBuffer : IPtzCommandBuffer, IResettable
    {
        private byte[] m_Buffer;
        private int m_ValidSize;
        private int m_Delay;

        #region Constructors
        public PtzCommandBuffer(int size)
        {
            m_Buffer = new byte[size];
        }
        #endregion

        #region IPtzCommandBuffer Members

        public byte[] Buffer
        {
            get { return m_Buffer; }
        }

        public int ValidSize
        {
            get { return m_ValidSize; }
            set
            {
                // A size equal to the array length is accepted: with size 8, a ValidSize of 8
                // passes and 9 throws.
                if (value > m_Buffer.Length)
                {
                    throw new System.Exception("Invalid ValidSize");
                }

                m_ValidSize = value;
            }
        }

        public int Delay
        {
            get { return m_Delay; }
            set { m_Delay = value; }
        }
        #endregion

        #region IResettable Members

        public void Reset()
        {
            m_ValidSize = 0;
            m_Delay = 0;
        }

        #endregion
    }
}
