/*
 * Starts an asynchronous read of an HTTP response into a 512 KiB buffer. The per-read state
 * (buffer, boundary bytes, stream, content-length mode, request and scan positions) is kept in an
 * EventReadContext that is passed to the EventReadCB callback. Stop sets a flag and closes the
 * stream. ByteArrayUtils compares and searches byte sequences within a buffer.
 */
using System;
using System.Net;
using System.Text;
using System.IO;

namespace Ion.Framework.Helpers
{
    public partial class MultipartReader
    {
        //---Attributes---
        private bool m_ShouldStop = false;

        private EventReadContext m_Context;

        //---Events---
        public event MultipartHandler PartResult;

        public void Stop()
        {
            // The flag is set before the stream is closed. Any exception from Close is swallowed,
            // so Stop does not throw even when the stream is null or already closed.
            m_ShouldStop = true;

            if (m_Context != null)
            {
                try
                {
                    m_Context.DataStream.Close();
                }
                catch
                {

                }
            }
        }

        public void ReadParts(string boundary, Stream responseStream, bool useContentLen, HttpWebRequest request)
        {
            UTF8Encoding utf8Encoding = new UTF8Encoding();
            // Each call replaces the previous context, so Stop affects only the most recent read.
            m_Context = new EventReadContext();
            m_Context.ResetBuffer();
            m_Context.Buffer = null;
            m_Context.DataStream = null;
            // The boundary is kept as UTF-8 bytes for byte-level matching; "--frame" becomes 7
            // bytes.
            m_Context.Boundary = utf8Encoding.GetBytes(boundary);
            m_Context.UseContentLen = useContentLen;
            m_Context.Request = request;

            byte[] buffer = new byte[1024 * 512];
            m_Context.Buffer = buffer;
            m_Context.DataStream = responseStream;
            // BeginRead returns at once, and the context is passed as the async state for
            // EventReadCB.
            m_Context.DataStream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(EventReadCB), m_Context);
        }
    }

    internal class EventReadContext
    {
        public byte[] Buffer { get; set; }

        public byte[] Boundary { get; set; }

        public Stream DataStream { get; set; }

        public bool UseContentLen { get; set; }

        public uint DataSize { get; set; }

        public bool FoundStart { get; set; }

        public bool FoundEnd { get; set; }

        public uint StartIndex { get; set; }

        public uint EndIndex { get; set; }

        public int ContentLen { get; set; }

        public HttpWebRequest Request { get; set; }

        /// <summary>
        /// Clears the sizes, positions and flags, but keeps Buffer, Boundary, DataStream,
        /// UseContentLen and Request.
        /// </summary>
        public void ResetBuffer()
        {
            DataSize = 0;
            FoundEnd = false;
            FoundStart = false;
            StartIndex = 0;
            EndIndex = 0;
            ContentLen = 0;
        }
    }

    internal class ByteArrayUtils
    {
        /// <summary>
        /// Returns true when needle occurs at startIndex. The caller must keep startIndex +
        /// needle.Length within array.Length, otherwise indexing throws. An empty needle always
        /// matches.
        /// </summary>
        public static bool Compare(byte[] array, byte[] needle, int startIndex)
        {
            int test_length = needle.Length;
            int i = 0;
            int arrayIndex = startIndex;
            while (i < test_length)
            {
                if (array[arrayIndex] != needle[i])
                {
                    return false;
                }
                i++;
                arrayIndex++;
            }

            return true;
        }
        /// <summary>
        /// Finds needle within sourceLength bytes starting at startIndex and returns its absolute
        /// index, or -1 when it is absent. The needle must not be empty, because needle[0] is read.
        /// </summary>
        public static int Find(byte[] array, byte[] needle, int startIndex, int sourceLength)
        {
            int test_length = needle.Length;

            while (sourceLength >= test_length)
            {
                // The search count stops where the needle can no longer fit: with startIndex 0,
                // sourceLength 10 and a 3-byte needle, the candidates are indexes 0 to 7.
                int index = Array.IndexOf(array, needle[0], startIndex, sourceLength - test_length + 1);

                if (index == -1)
                {
                    return -1;
                }

                int i = 0;
                int arrayIndex = index;
                while (i < test_length)
                {
                    if (array[arrayIndex] != needle[i])
                    {
                        break;
                    }
                    i++;
                    arrayIndex++;
                }

                if (i == test_length)
                {
                    return index;
                }

                // Shrinks the window past the failed candidate: a miss at index 4 from start 0
                // with sourceLength 10 leaves sourceLength 5 and startIndex 5.
                sourceLength -= index - startIndex + 1;
                startIndex = index + 1;

            }
            return -1;
        }
    }
}
