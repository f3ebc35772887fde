using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Implementation of a buffered RTSP reader class
    /// </summary>
    public class RtspBufferedNetReader : IDisposable
    {
        /// <summary>
        /// Splits the socket stream into messages. A block starting with '$' is binary: bytes 2-3
        /// give a big-endian length and 4 header bytes are added. Anything else is a text reply
        /// that ends at CR LF CR LF and is extended by a Content-Length body. Received bytes not
        /// yet used sit in m_Buffer between m_CurrOffset and m_CurrSize, and the message being
        /// built goes into m_DataBuffer.
        /// </summary>
        private Socket m_Socket;
        private int m_BufferSize;
        private int m_DataBufferSize;
        private byte[] m_Buffer;
        private byte[] m_DataBuffer;
        private int m_CurrOffset;
        private int m_CurrSize;
        /// <summary>
        /// CR LF CR LF, which ends an RTSP header block.
        /// </summary>
        private byte[] m_MessageEnd = { 0x0D, 0x0A, 0x0D, 0x0A };
        private static int DEFAULT_BUFFER_SIZE = 1024;
        private static int DEFAULT_DATA_BUFFER_SIZE = 2048;

        /// <summary>
        /// RTSP over HTTP: the requests come base64 encoded on this stream (the body of the
        /// client's POST), and m_TunnelText holds the characters not yet decoded.
        /// </summary>
        private Stream m_TunnelStream;
        private StringBuilder m_TunnelText = new StringBuilder();
        private byte[] m_TunnelDecoded = new byte[0];
        private int m_TunnelDecodedOffset;

        /// <summary>
        /// Why ReadData returned false.
        /// </summary>
        public enum ReadFailureType
        {
            NoFailure,
            /// <summary>
            /// No complete message arrived within the socket's receive timeout.
            /// </summary>
            Timeout,
        }

        /// <summary>
        /// State of the data in the reader
        /// </summary>
        private enum ReadyDataType
        {
            /// <summary>
            /// Type is still unknown
            /// </summary>
            Unknown,
            /// <summary>
            /// Data contains a string
            /// </summary>
            StringData,
            /// <summary>
            /// Data contains binary data
            /// </summary>
            BinaryData
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="socket">Socket where data is available for reads</param>
        /// <param name="bufferSize">Size of the buffer</param>
        public RtspBufferedNetReader(Socket socket, int bufferSize)
        {
            m_Socket = socket;
            // The receive buffer always uses the default size; bufferSize only sets the starting
            // size of the message buffer, which can grow later.
            m_BufferSize = DEFAULT_BUFFER_SIZE;
            m_Buffer = new byte[m_BufferSize];
            m_DataBufferSize = bufferSize;
            m_DataBuffer = new byte[m_DataBufferSize];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="socket">Socket where data is available for reads</param>
        public RtspBufferedNetReader(Socket socket) : this(socket, DEFAULT_DATA_BUFFER_SIZE)
        { }

        /// <summary>
        /// Reader of the base64 encoded requests of an RTSP over HTTP tunnel
        /// </summary>
        /// <param name="tunnelStream">Stream that carries the encoded requests</param>
        /// <param name="initialTunnelData">Encoded bytes already read from the tunnel, or null</param>
        public RtspBufferedNetReader(Stream tunnelStream, byte[] initialTunnelData) : this(null, DEFAULT_DATA_BUFFER_SIZE)
        {
            m_TunnelStream = tunnelStream;
            if (initialTunnelData != null)
            {
                m_TunnelText.Append(Encoding.ASCII.GetString(initialTunnelData));
            }
        }

        /// <summary>
        /// Close all open resources for the reader
        /// </summary>
        public void Dispose()
        { }

        /// <summary>
        /// Wait for data until specified timeout
        /// </summary>
        /// <param name="timeoutMs">Number of milliseconds to wait</param>
        public bool WaitForData(int timeoutMs)
        {
            bool wasDisconnected = false;

            // Bytes left from an earlier receive count as ready, so no poll is done. Otherwise
            // Poll also reports readable when the peer has closed, and ReadData then returns a
            // null result.
            if (m_CurrOffset != m_CurrSize)
            {
                // Data is already available in buffer for processing
                wasDisconnected = true;
            }
            else if (m_Socket == null)
            {
                // A tunnel stream has no poll: the read blocks until data comes.
                wasDisconnected = true;
            }
            else
            {
                // Wait for data to be ready
                wasDisconnected = m_Socket.Poll(timeoutMs, SelectMode.SelectRead);
            }

            return wasDisconnected;
        }

        /// <summary>
        /// Read the next set of data
        /// </summary>
        /// <param name="Data">[OUT] The buffer containing the data</param>
        /// <param name="DataSize">[OUT] The size of the data in the buffer</param>
        public void ReadData(out byte[] Data, out int DataSize)
        {
            // Get the data
            bool wasDisconnected = false;
            bool finished = false;
            ReadyDataType readyData = ReadyDataType.Unknown;
            int totalDataSize = 0;
            int currDataSize = 0;

            // Each pass uses bytes from m_Buffer and receives only once they are used up. A
            // message may span several receives, and bytes after the end of a message stay in
            // m_Buffer for the next call.
            while (!finished)
            {
                if (m_CurrOffset == m_CurrSize)
                {
                    // Need more data
                    m_CurrOffset = 0;
                    m_CurrSize = 0;
                    // Receive returns 0 only when the peer has shut down the connection, which
                    // ends the read with a null result.
                    m_CurrSize = Receive();
                    if (0 == m_CurrSize)
                    {
                        finished = true;
                        wasDisconnected = true;
                    }
                }

                if (!finished)
                {
                    // Copy the bytes until the type is known, binary identifier = '$'
                    if (ReadyDataType.Unknown == readyData)
                    {
                        // An earlier pass saw '$' with fewer than 4 bytes left, and those bytes
                        // are held in m_DataBuffer. Header bytes 2 and 3 are read from whichever
                        // buffer holds them; for example, with 2 bytes held, byte 2 is the first
                        // new byte and byte 3 the second.
                        if (0 != currDataSize)
                        {
                            // We didn't have enough bytes in last loop to figure out header
                            if (currDataSize + (m_CurrSize - m_CurrOffset) >= 4)
                            {
                                // Check the first byte
                                if (36 == m_DataBuffer[0])
                                {
                                    // Find the header length
                                    // 4 bytes + reported length

                                    if (currDataSize > 2)
                                    {
                                        totalDataSize |= (m_DataBuffer[2] << 8);
                                    }
                                    else
                                    {
                                        totalDataSize |= (m_Buffer[m_CurrOffset + (2 - currDataSize)] << 8);
                                    }
                                    
                                    if (currDataSize > 3)
                                    {
                                        totalDataSize |= m_DataBuffer[3];
                                    }
                                    else
                                    {
                                        totalDataSize |= m_Buffer[m_CurrOffset + (3 - currDataSize)];
                                    }
                                                                       
                                    readyData = ReadyDataType.BinaryData;

                                    // Account for 4 bytes before the data that holds size and channel id
                                    totalDataSize += 4;
                                }
                            }
                            else
                            {
                                int copySize = m_CurrSize - m_CurrOffset;
                                EnsureDataCapacity(currDataSize + copySize);
                                Array.Copy(m_Buffer, m_CurrOffset, m_DataBuffer, currDataSize, copySize);

                                currDataSize += copySize;
                                m_CurrOffset += copySize;
                            }
                        }
                        else if (36 == m_Buffer[m_CurrOffset])
                        {
                            // All four header bytes must be in this receive, that is at least 4
                            // bytes from m_CurrOffset.
                            if (m_CurrOffset < (m_CurrSize - 3))
                            {
                                // We know size
                                readyData = ReadyDataType.BinaryData;
                                // Length is big-endian in bytes 2-3; for example 0x01 0x2C gives
                                // 300, plus the 4-byte header makes 304 bytes in all.
                                totalDataSize = (m_Buffer[m_CurrOffset + 2] << 8 | m_Buffer[m_CurrOffset + 3]) + 4;
                            }
                            else
                            {
                                // Copy bytes we have to a leftover buffer for next loop
                                int copySize = m_CurrSize - m_CurrOffset;
                                EnsureDataCapacity(currDataSize + copySize);
                                Array.Copy(m_Buffer, m_CurrOffset, m_DataBuffer, currDataSize, copySize);

                                currDataSize += copySize;
                                m_CurrOffset += copySize;
                            }
                        }
                        else
                        {
                            // Any first byte other than '$' is read as a text reply.
                            readyData = ReadyDataType.StringData;
                            totalDataSize = 0;
                        }
                    }

                    // Our type is determined, we now need to make sure we have enough data
                    if (ReadyDataType.BinaryData == readyData)
                    {
                        // Copy as many bytes until we are done
                        int bytesNeeded = totalDataSize - currDataSize;
                        // Copies no more than the rest of this message so any following bytes stay
                        // buffered for the next call.
                        int copySize = Math.Min(bytesNeeded, m_CurrSize - m_CurrOffset);
                        EnsureDataCapacity(currDataSize + copySize);
                        Array.Copy(m_Buffer, m_CurrOffset, m_DataBuffer, currDataSize, copySize);

                        m_CurrOffset += copySize;
                        currDataSize += copySize;

                        if (currDataSize == totalDataSize)
                            finished = true;
                    }
                    else if (ReadyDataType.StringData == readyData)
                    {
                        // Copy the bytes until CRLF,CRLF
                        int copySize = 0;
                        
                        // Special case -- check if we already have first part and current buffer has 
                        // last
                        if (currDataSize >= 3 && (m_CurrSize - m_CurrOffset) >= 1
                            && m_DataBuffer[currDataSize - 3] == m_MessageEnd[0] && m_DataBuffer[currDataSize - 2] == m_MessageEnd[1]
                            && m_DataBuffer[currDataSize - 1] == m_MessageEnd[2] && m_Buffer[m_CurrOffset] == m_MessageEnd[3])
                        {
                            // Done
                            copySize = 1;
                            finished = true;
                        }
                        // Same check with the terminator split 2 and 2 between held data and this
                        // receive.
                        if (copySize == 0 && currDataSize >= 2 && (m_CurrSize - m_CurrOffset) >= 2
                            && m_DataBuffer[currDataSize - 2] == m_MessageEnd[0] && m_DataBuffer[currDataSize - 1] == m_MessageEnd[1]
                            && m_Buffer[m_CurrOffset] == m_MessageEnd[2] && m_Buffer[m_CurrOffset + 1] == m_MessageEnd[3])
                        {
                            // Done
                            copySize = 2;
                            finished = true;
                        }
                        // Same check with the terminator split 1 and 3.
                        if (copySize == 0 && currDataSize >= 1 && (m_CurrSize - m_CurrOffset) >= 3
                            && m_DataBuffer[currDataSize - 1] == m_MessageEnd[0] && m_Buffer[m_CurrOffset] == m_MessageEnd[1]
                            && m_Buffer[m_CurrOffset + 1] == m_MessageEnd[2] && m_Buffer[m_CurrOffset + 2] == m_MessageEnd[3])
                        {
                            // Done
                            copySize = 3;
                            finished = true;
                        }


                        // The terminator does not straddle the receive boundary. Each pass finds
                        // the first CR and LF from startIndex, then the next CR and LF after that
                        // LF. The end is found only when these are four consecutive positions;
                        // otherwise startIndex moves past the LF and the search repeats.
                        if (0 == copySize)
                        {
                            // Need to search for end message
                            int index0 = -1;
                            int index1 = -1;
                            int index2 = -1;
                            int index3 = -1;
                            bool foundIndex = true;
                            int startIndex = m_CurrOffset;

                            int maxRead = 0;
                            while (foundIndex && !finished)
                            {
                                // Find Carrage Returns
                                index0 = Array.FindIndex(m_Buffer, startIndex, (m_CurrSize - startIndex), CarrageReturnMatch);
                                index1 = Array.FindIndex(m_Buffer, startIndex, (m_CurrSize - startIndex), NewLineMatch);

                                if (-1 != index1)
                                {
                                    index2 = Array.FindIndex(m_Buffer, index1, (m_CurrSize - index1), CarrageReturnMatch);
                                    index3 = Array.FindIndex(m_Buffer, (index1 + 1), (m_CurrSize - (index1 + 1)), NewLineMatch);
                                }

                                // Calc how many bytes left when we are done
                                maxRead = (m_CurrSize - m_CurrOffset);

                                // No CR or no LF is left, so the whole rest of this receive is
                                // copied and the next pass keeps reading.
                                if (-1 == index0 || -1 == index1)
                                {
                                    foundIndex = false;
                                }
                                else
                                {
                                    // Increment past the newline
                                    startIndex = index1 + 1;
                                    if (-1 != index0 && -1 != index1 && -1 != index2 && -1 != index3
                                        && (index0 + 3) == index3 && (index1 + 2) == index3 && (index2 + 1) == index3)
                                    {
                                        // We found the end
                                        maxRead = ((index3 - m_CurrOffset) + 1); // +1 to copy until index
                                        finished = true;
                                    }

                                }
                            }

                            copySize = maxRead;
                        }

                        if (0 != copySize)
                        {
                            // Copy the data
                            EnsureDataCapacity(currDataSize + copySize);
                            Array.Copy(m_Buffer, m_CurrOffset, m_DataBuffer, currDataSize, copySize);
                            m_CurrOffset += copySize;
                            currDataSize += copySize;
                        }

                        // Once the header is complete, a Content-Length line switches to the
                        // binary copy path. totalDataSize becomes header plus body length, so the
                        // loop keeps reading until both are in m_DataBuffer.
                        if(finished)
                        {
                            // Check for Content-Length value to know if we need to read more
                            string clString = "Content-Length:";
                            
                            // Splitting on CR and LF with empty entries removed gives one entry
                            // per header line.
                            string[] tempStrings = Encoding.ASCII.GetString(m_DataBuffer, 0, currDataSize).Split("\n\r".ToCharArray(),  StringSplitOptions.RemoveEmptyEntries);

                            // Look for the "Content-Length" string in the message (if exists)
                            for (int i = 0; i < tempStrings.Length; i++)
                            {
                                // The match is case-sensitive and must be at the start of the
                                // line.
                                if (tempStrings[i].StartsWith(clString))
                                {
                                    finished = false;
                                    readyData = ReadyDataType.BinaryData;

                                    // The value is the second token after splitting on both ':'
                                    // and space; Int32.Parse throws on a non-numeric value.
                                    totalDataSize = Int32.Parse(tempStrings[i].Split(": ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1]);
                                    // Rejects negative values and any length whose sum with the
                                    // header would overflow Int32. For example, a 120-byte header
                                    // with Content-Length 500 gives totalDataSize 620.
                                    if (totalDataSize < 0 || totalDataSize > Int32.MaxValue - currDataSize)
                                    {
                                        throw new FormatException("Invalid Content-Length value.");
                                    }

                                    // The body follows the header already read
                                    totalDataSize += currDataSize;
                                    finished = (totalDataSize == currDataSize);
                                }
                            }
                        }
                        
                    }

                }               
            }

            // A disconnect discards any partly read message.
            if (wasDisconnected)
            {
                Data = null;
                DataSize = 0;
            }
            else
            {
                // The array handed out is the reader's own buffer, which can be longer than
                // DataSize and is overwritten by the next call.
                Data = m_DataBuffer;
                DataSize = currDataSize;
            }
        }

        /// <summary>
        /// Reads the next message into Data, as ReadData(out, out) does. Returns true with a null
        /// Data when the peer has closed the connection, and false with failure Timeout when the
        /// socket's receive timeout expired.
        /// </summary>
        public bool ReadData(ref byte[] Data, ref int DataSize, ref ReadFailureType failure)
        {
            failure = ReadFailureType.NoFailure;
            try
            {
                ReadData(out Data, out DataSize);
                return true;
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.WouldBlock)
            {
                failure = ReadFailureType.Timeout;
                Data = null;
                DataSize = 0;
                return false;
            }
        }

        /// <summary>
        /// Reads the next message; the data type says how it comes (HttpTunnel: base64 encoded on
        /// the tunnel stream given to the constructor).
        /// </summary>
        public bool ReadData(ReadDataType dataType, ref byte[] Data, ref int DataSize, ref ReadFailureType failure)
        {
            return ReadData(ref Data, ref DataSize, ref failure);
        }

        /// <summary>
        /// Fills m_Buffer from the socket, or with decoded bytes of the tunnel; 0 when the peer
        /// has closed the connection.
        /// </summary>
        private int Receive()
        {
            if (m_Socket != null)
            {
                return m_Socket.Receive(m_Buffer, m_BufferSize, SocketFlags.None);
            }

            byte[] raw = new byte[m_BufferSize];
            while (m_TunnelDecodedOffset == m_TunnelDecoded.Length)
            {
                // Decode the whole groups of 4 characters received so far (whitespace dropped).
                string text = m_TunnelText.ToString().Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty);
                int usable = text.Length - (text.Length % 4);
                if (usable > 0)
                {
                    m_TunnelDecoded = Convert.FromBase64String(text.Substring(0, usable));
                    m_TunnelDecodedOffset = 0;
                    m_TunnelText.Clear();
                    m_TunnelText.Append(text.Substring(usable));
                    continue;
                }

                int read = m_TunnelStream.Read(raw, 0, raw.Length);
                if (read <= 0)
                {
                    return 0;
                }
                m_TunnelText.Append(Encoding.ASCII.GetString(raw, 0, read));
            }

            int size = Math.Min(m_BufferSize, m_TunnelDecoded.Length - m_TunnelDecodedOffset);
            Array.Copy(m_TunnelDecoded, m_TunnelDecodedOffset, m_Buffer, 0, size);
            m_TunnelDecodedOffset += size;
            return size;
        }

        /// <summary>
        /// Grows the data buffer so that it can hold the given number of bytes
        /// </summary>
        /// <param name="required">Number of bytes the data buffer must hold</param>
        private void EnsureDataCapacity(int required)
        {
            // Grows to at least required, doubling when possible so repeated small growth does not
            // resize each time; for example, length 2048 with required 2100 grows to 4096. When
            // doubling would overflow Int32 it grows to exactly required, and Array.Resize keeps
            // the existing bytes.
            if (required > m_DataBuffer.Length)
            {
                int doubled = (m_DataBuffer.Length <= Int32.MaxValue / 2) ? m_DataBuffer.Length * 2 : required;
                int newSize = Math.Max(required, doubled);
                Array.Resize(ref m_DataBuffer, newSize);
                m_DataBufferSize = newSize;
            }
        }

        /// <summary>
        /// A static instance for CarrageMatchDelegate
        /// </summary>
        /// <param name="character">Character to check</param>
        /// <returns>true if character is \r, false otherwise</returns>
        private static bool CarrageReturnMatch(byte character)
        {
            bool isMatch = false;
            if (0x0D == character)
                isMatch = true;

            return isMatch;
        }

        /// <summary>
        /// A static instance for NewLineMatchDelegate
        /// </summary>
        /// <param name="character">Character to check</param>
        /// <returns>true if character is \n, false otherwise</returns>
        private static bool NewLineMatch(byte character)
        {
            bool isMatch = false;
            if (0x0A == character)
                isMatch = true;

            return isMatch;
        }
    }
}
