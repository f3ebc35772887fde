/*
 * Pulls one frame from the inherited sink into the media buffer, waiting up to 3000 ms, then
 * copies each native chunk of that frame into a reusable managed array and writes it to an HTTP
 * stream or a WebSocket. Both send methods share m_Buffer and m_InternalBufferSize, which only
 * grow to fit the largest chunk seen so far. Each call returns the bytes written, which is zero
 * when the buffer holds no chunks.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Ion.Framework.AsfFileParser;
using Ion.Services.Media.Video;

namespace Ion.Services.Web
{
    /// <summary>
    /// Represents one Http Jpeg client session for streaming media data.
    /// </summary>
    public class HttpJpegClientSession : JpegClientSession
    {
        /// <summary>
        /// Header byte arrays are encoded once in the constructor and reused for every frame.
        /// </summary>
        private byte[] m_ContentType;
        private byte[] m_ContentLength;
        private byte[] m_LineFeed;

        public HttpJpegClientSession (int frameQueueLength, uint frameSize) : base (frameQueueLength, frameSize)
        {
            m_ContentLength = Encoding.ASCII.GetBytes("Content-Length: ");
            m_ContentType = Encoding.ASCII.GetBytes ("Content-Type: image/jpeg\r\n");
            m_LineFeed = Encoding.ASCII.GetBytes ("\r\n");
        }

        public int SendOneFrame(Stream outputStream, bool sendHeader)
        {
            int sendCount = 0;
            // return value: sendCount = 0; means timed-out.
            m_Sink.GetFrame(m_MediaBuffer, 3000);
            // m_MediaBuffer is disposed at the end of every call, even if a write throws.
            using (m_MediaBuffer)
            {
                if (m_MediaBuffer.Count > 0)
                {
                    // With sendHeader false only the body goes out (a single image ends at its
                    // end marker), so the caller writes any part headers and separator itself.
                    if (sendHeader)
                    {
                        outputStream.Write(m_ContentType, 0, m_ContentType.Length);
                        sendCount += m_ContentType.Length;
                        // The extra 2 matches the two-byte CRLF written after the body, so the
                        // declared length includes it; e.g. TotalSize 1000 gives "1002\r\n\r\n",
                        // whose blank line ends the part headers.
                        var contentLength = Encoding.ASCII.GetBytes(string.Format("{0}\r\n\r\n", m_MediaBuffer.TotalSize + 2));
                        // write content length as a CRLF line
                        outputStream.Write(m_ContentLength, 0, m_ContentLength.Length);
                        sendCount += m_ContentLength.Length;
                        outputStream.Write(contentLength, 0, contentLength.Length);
                        sendCount += contentLength.Length;
                    }
                    for (uint i=0; i<m_MediaBuffer.Count; i++)
                    {
                        IntPtr ptr = IntPtr.Zero;
                        uint length = 0;
                        // A chunk for which GetBuffer returns false is skipped and not counted.
                        if (m_MediaBuffer.GetBuffer(i, ref ptr, ref length))
                        {
                            // The array only grows: a 4096-byte chunk replaces a 2048-byte array,
                            // while later smaller chunks reuse it, leaving stale bytes past length
                            // unsent.
                            if (length > m_InternalBufferSize)
                            {
                                m_InternalBufferSize = length;
                                m_Buffer = new byte[m_InternalBufferSize];
                            }
                            Marshal.Copy(ptr, m_Buffer, 0, (int)length);
                            outputStream.Write(m_Buffer, 0, (int)length);
                            sendCount += (int)length;
                        }
                    }
                    // The trailing CRLF is sent and counted only when headers were sent.
                    if (sendHeader)
                    {
                        outputStream.Write(m_LineFeed, 0, m_LineFeed.Length);
                        sendCount += m_LineFeed.Length;
                    }
                }
            }
            return sendCount;
        }

        /// <summary>
        /// Sends no headers or trailing CRLF, and passes each chunk to its own Send call.
        /// </summary>
        public int SendOneFrame(WebSocketSharp.WebSocket outputStream)
        {
            int sendCount = 0;
            // return value: sendCount = 0; means timed-out.
            m_Sink.GetFrame(m_MediaBuffer, 3000);
            using (m_MediaBuffer)
            {
                if (m_MediaBuffer.Count > 0)
                {
                    for (uint i = 0; i < m_MediaBuffer.Count; i++)
                    {
                        IntPtr ptr = IntPtr.Zero;
                        uint length = 0;
                        if (m_MediaBuffer.GetBuffer(i, ref ptr, ref length))
                        {
                            if (length > m_InternalBufferSize)
                            {
                                m_InternalBufferSize = length;
                                m_Buffer = new byte[m_InternalBufferSize];
                            }
                            Marshal.Copy(ptr, m_Buffer, 0, (int)length);
                            outputStream.Send(m_Buffer, 0, (int)length);
                            sendCount += (int)length;
                        }
                    }
                }
            }
            return sendCount;
        }
    }
}
