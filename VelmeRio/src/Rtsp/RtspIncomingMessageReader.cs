using System;
using System.Text;

namespace VelmeRio
{
    /// <summary>
    /// Splits what an RTSP connection receives into whole items: RTSP replies (headers and
    /// Content-Length body) and interleaved RTP/RTCP packets ('$', channel, 16-bit length, data;
    /// RFC 2326 10.12). Bytes beyond the item returned stay buffered for the next call.
    /// </summary>
    internal class RtspIncomingMessageReader
    {
        private const int INITIAL_BUFFER_SIZE = 64 * 1024;

        /// <summary>
        /// Largest reply header accepted before the data is taken as corrupt.
        /// </summary>
        private const int MAX_HEADER_SIZE = 64 * 1024;

        private byte[] m_Buffer = new byte[INITIAL_BUFFER_SIZE];
        private int m_Count;

        /// <summary>
        /// True when the buffer already holds a whole item.
        /// </summary>
        public bool HasCompleteItem
        {
            get { return GetItemLength() > 0; }
        }

        public void Reset()
        {
            m_Count = 0;
        }

        /// <summary>
        /// Returns the next whole item, reading from <paramref name="transport"/> as needed; false
        /// when none is complete within <paramref name="timeoutMs"/>. Throws IOException when the
        /// connection has closed.
        /// </summary>
        public bool TryReadNext(IRtspClientTransport transport, int timeoutMs, out RtspIncomingItem item)
        {
            item = null;
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(Math.Max(0, timeoutMs));
            int length;
            while ((length = GetItemLength()) <= 0)
            {
                if (length < 0)
                {
                    // Garbage before a reply: drop one byte and look again.
                    Consume(1);
                    continue;
                }

                int remaining = (int)Math.Ceiling((deadline - DateTime.UtcNow).TotalMilliseconds);
                if (remaining <= 0)
                {
                    return false;
                }
                EnsureSpace();
                int read = transport.Read(m_Buffer, m_Count, m_Buffer.Length - m_Count, remaining);
                if (read < 0)
                {
                    return false;
                }
                if (read == 0)
                {
                    throw new System.IO.IOException("The RTSP connection was closed by the server.");
                }
                m_Count += read;
            }

            if (m_Buffer[0] == (byte)'$')
            {
                byte[] data = new byte[length - 4];
                Buffer.BlockCopy(m_Buffer, 4, data, 0, data.Length);
                item = new RtspIncomingItem { Type = RtspIncomingItemType.InterleavedPacket, Channel = m_Buffer[1], Data = data };
            }
            else
            {
                byte[] data = new byte[length];
                Buffer.BlockCopy(m_Buffer, 0, data, 0, length);
                item = new RtspIncomingItem { Type = RtspIncomingItemType.Response, Data = data };
            }
            Consume(length);
            return true;
        }

        /// <summary>
        /// Length of the whole item at the start of the buffer; 0 when more bytes are needed, -1
        /// when the buffer does not start with an item.
        /// </summary>
        private int GetItemLength()
        {
            if (m_Count == 0)
            {
                return 0;
            }

            if (m_Buffer[0] == (byte)'$')
            {
                if (m_Count < 4)
                {
                    return 0;
                }
                int length = 4 + ((m_Buffer[2] << 8) | m_Buffer[3]);
                return m_Count >= length ? length : 0;
            }

            if (m_Buffer[0] != (byte)'R')
            {
                return -1;
            }

            int headerEnd = IndexOfHeaderEnd();
            if (headerEnd < 0)
            {
                return m_Count > MAX_HEADER_SIZE ? -1 : 0;
            }

            int contentLength = 0;
            string headers = Encoding.ASCII.GetString(m_Buffer, 0, headerEnd);
            foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    int.TryParse(line.Substring("Content-Length:".Length).Trim(), out contentLength);
                }
            }
            int total = headerEnd + 4 + contentLength;
            return m_Count >= total ? total : 0;
        }

        private int IndexOfHeaderEnd()
        {
            for (int i = 0; i + 3 < m_Count; i++)
            {
                if (m_Buffer[i] == '\r' && m_Buffer[i + 1] == '\n' && m_Buffer[i + 2] == '\r' && m_Buffer[i + 3] == '\n')
                {
                    return i;
                }
            }
            return -1;
        }

        private void Consume(int length)
        {
            m_Count -= length;
            Buffer.BlockCopy(m_Buffer, length, m_Buffer, 0, m_Count);
        }

        private void EnsureSpace()
        {
            if (m_Count == m_Buffer.Length)
            {
                Array.Resize(ref m_Buffer, m_Buffer.Length * 2);
            }
        }
    }
}
