using System;
using System.Text;

namespace VelmeRio
{
    /// <summary>
    /// The read side of HttpMultipartHelper: each completed read appends to the context buffer,
    /// whole parts (boundary, headers, then Content-Length bytes or the data up to the next
    /// boundary) are raised as Multipart, and the next read is started.
    /// </summary>
    partial class HttpMultipartHelper
    {
        private static readonly byte[] s_HeaderEnd = { 13, 10, 13, 10 };

        private void ReadPartsAsyncCallback(IAsyncResult result)
        {
            var context = (ReadPartsContext)result.AsyncState;
            int read;
            try
            {
                read = context.DataStream.EndRead(result);
            }
            catch (Exception)
            {
                if (!m_ShouldStop)
                {
                    ReadPartResult?.Invoke(HttpMultipartStatus.Error, null);
                }
                return;
            }

            if (m_ShouldStop)
            {
                return;
            }

            if (read <= 0)
            {
                // The server ended the stream.
                lock (m_KeepAliveLock)
                {
                    m_KeepAliveTimer?.Stop();
                    m_KeepAliveTimer = null;
                }
                ReadPartResult?.Invoke(HttpMultipartStatus.Completed, null);
                return;
            }

            // Data arrived, so the stream is alive: restart the keep-alive countdown.
            lock (m_KeepAliveLock)
            {
                if (m_KeepAliveTimer != null)
                {
                    m_KeepAliveTimer.Stop();
                    m_KeepAliveTimer.Start();
                }
            }

            context.DataSize += (uint)read;
            ExtractParts(context);

            if (context.DataSize == context.Buffer.Length)
            {
                // A part larger than the buffer cannot be held; drop it and look for the next one.
                context.ResetBuffer();
            }

            try
            {
                context.DataStream.BeginRead(context.Buffer, (int)context.DataSize, context.Buffer.Length - (int)context.DataSize,
                                             new AsyncCallback(ReadPartsAsyncCallback), context);
            }
            catch (Exception)
            {
                if (!m_ShouldStop)
                {
                    ReadPartResult?.Invoke(HttpMultipartStatus.Error, null);
                }
            }
        }

        /// <summary>
        /// Raises every whole part in the buffer and keeps the rest at its start.
        /// </summary>
        private void ExtractParts(ReadPartsContext context)
        {
            byte[] buffer = context.Buffer;
            while (!m_ShouldStop)
            {
                int size = (int)context.DataSize;
                if (!context.FoundStart)
                {
                    int partStart = 0;
                    if (context.Boundary.Length > 0)
                    {
                        partStart = ByteArrayUtils.Find(buffer, context.Boundary, 0, size);
                        if (partStart < 0)
                        {
                            // Keep only what could be the start of a boundary.
                            Consume(context, Math.Max(0, size - context.Boundary.Length + 1));
                            return;
                        }
                    }
                    int headerEnd = ByteArrayUtils.Find(buffer, s_HeaderEnd, partStart, size - partStart);
                    if (headerEnd < 0)
                    {
                        Consume(context, partStart);
                        return;
                    }

                    context.ContentLen = 0;
                    if (context.UseContentLen)
                    {
                        string headers = Encoding.ASCII.GetString(buffer, partStart, headerEnd - partStart);
                        foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase) &&
                                int.TryParse(line.Substring("Content-Length:".Length).Trim(), out int contentLength))
                            {
                                context.ContentLen = contentLength;
                            }
                        }
                    }
                    context.StartIndex = (uint)(headerEnd + s_HeaderEnd.Length);
                    context.FoundStart = true;
                }

                int start = (int)context.StartIndex;
                int end;
                int consumed;
                if (context.UseContentLen && context.ContentLen > 0)
                {
                    if (size - start < context.ContentLen)
                    {
                        return;
                    }
                    end = start + context.ContentLen;
                    consumed = end;
                }
                else
                {
                    if (context.Boundary.Length == 0)
                    {
                        // Without a boundary or a length, a part cannot be delimited.
                        context.ResetBuffer();
                        return;
                    }
                    end = ByteArrayUtils.Find(buffer, context.Boundary, start, size - start);
                    if (end < 0)
                    {
                        return;
                    }
                    consumed = end;
                    // The "--" and CRLF in front of the next boundary are not part of the data.
                    while (end > start && (buffer[end - 1] == '-' || buffer[end - 1] == '\n' || buffer[end - 1] == '\r'))
                    {
                        end--;
                    }
                }

                byte[] part = new byte[end - start];
                Buffer.BlockCopy(buffer, start, part, 0, part.Length);
                context.EndIndex = (uint)end;
                context.FoundEnd = true;
                ReadPartResult?.Invoke(HttpMultipartStatus.Multipart, part);

                Consume(context, consumed);
                context.FoundStart = false;
                context.FoundEnd = false;
                context.StartIndex = 0;
                context.EndIndex = 0;
                context.ContentLen = 0;
            }
        }

        /// <summary>
        /// Drops the first <paramref name="count"/> bytes of the buffer.
        /// </summary>
        private static void Consume(ReadPartsContext context, int count)
        {
            if (count <= 0)
            {
                return;
            }
            int remaining = (int)context.DataSize - count;
            Buffer.BlockCopy(context.Buffer, count, context.Buffer, 0, remaining);
            context.DataSize = (uint)remaining;
        }
    }
}
