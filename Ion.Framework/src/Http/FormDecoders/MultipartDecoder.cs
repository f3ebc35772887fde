/*
 * Turns a multipart/form-data body into an HttpForm by streaming it through a PartReader with a
 * fixed 64 KiB buffer. Decode takes the boundary from the content type and skips everything up to
 * the first boundary. It then loops over the parts: it reads the rest of the boundary line and the
 * part's header lines up to the blank line. It copies the content up to the next
 * CRLF-plus-boundary delimiter, into memory for a field or into a new temporary file for an
 * upload. When the body ends before a delimiter, decoding stops, keeps the parts already added and
 * deletes the unfinished file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

using Ion.Framework.Helpers;

namespace Ion.Framework.Http.FormDecoders
{
    /// <summary>
    /// Decodes a multipart/form-data body (RFC 7578): each part with a file name is stored in a
    /// temporary file of the repository and becomes an HttpFile of the form, the other parts
    /// become fields. The body is read as a stream, so uploads of any size are handled.
    /// </summary>
    public class MultipartDecoder : IFormDecoder
    {
        #region Member Variables

        /// <summary>
        /// Directory for temporary uploads; when null, CreateFilePath falls back to
        /// OSHelper.TempDir on each file.
        /// </summary>
        private readonly String m_Repository;

        #endregion

        #region Contructors

        /// <param name="repository">Directory of the temporary files; the system's temporary
        /// directory when null.</param>
        public MultipartDecoder(String repository)
        {
            m_Repository = repository;
        }

        #endregion Contructors

        #region Public Const, Static Readonly And Enum Members

        public const String MimeType = "multipart/form-data";

        #endregion Public Const, Static Readonly And Enum Members

        #region Public Properties Methods Functions

        public HttpForm Decode(Stream stream, String contentType, Encoding encoding)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            // For "multipart/form-data; boundary=xyz" this gives xyz. Without a boundary the
            // shared read-only EmptyForm is returned, which throws if anything is added to it.
            String boundary = GetParameter(contentType, "boundary");
            if (String.IsNullOrEmpty(boundary))
            {
                return HttpForm.EmptyForm;
            }

            // A seekable body is rewound in case it was read before; a non-seekable one is decoded
            // from its current position.
            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }

            PartReader reader = new PartReader(stream);

            // Everything before the first boundary is a preamble to skip.
            if (!reader.CopyUntil(Encoding.ASCII.GetBytes("--" + boundary), null))
            {
                return HttpForm.EmptyForm;
            }

            // The CRLF before each later boundary belongs to the delimiter, so it never ends up in
            // a field value or file. The first boundary is searched without it because it may open
            // the body.
            byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary);
            HttpForm form = new HttpForm();
            while (true)
            {
                // The rest of the boundary line: empty before a part, "--" after the last one.
                String tail = reader.ReadLine(Encoding.ASCII);
                // Null means the body ended; "--" marks the closing boundary; any other text is
                // taken as the line ending a boundary before a part.
                if (tail == null || tail.StartsWith("--"))
                {
                    break;
                }

                String name = null;
                String fileName = null;
                String partType = null;
                String line;
                // Header lines end at the blank line (empty string) or at the end of the body
                // (null). They are decoded with the form encoding, so non-ASCII file names keep
                // it.
                while (!String.IsNullOrEmpty(line = reader.ReadLine(encoding)))
                {
                    int colon = line.IndexOf(':');
                    if (colon <= 0)
                    {
                        continue;
                    }

                    String headerName = line.Substring(0, colon).Trim();
                    String headerValue = line.Substring(colon + 1).Trim();
                    if (String.Compare(headerName, "Content-Disposition", true, CultureInfo.InvariantCulture) == 0)
                    {
                        name = GetParameter(headerValue, "name");
                        fileName = GetParameter(headerValue, "filename");
                    }
                    else if (String.Compare(headerName, "Content-Type", true, CultureInfo.InvariantCulture) == 0)
                    {
                        partType = headerValue;
                    }
                }

                // The body ended inside the headers, so this part adds nothing.
                if (line == null)
                {
                    break;
                }

                // A part without a filename parameter is a field. A field without a name is still
                // read, to move past it, but it is dropped.
                if (fileName == null)
                {
                    using (MemoryStream value = new MemoryStream())
                    {
                        if (!reader.CopyUntil(delimiter, value))
                        {
                            break;
                        }

                        if (name != null)
                        {
                            form.Add(name, encoding.GetString(value.ToArray()));
                        }
                    }
                }
                else if (fileName.Length == 0 || String.IsNullOrEmpty(name))
                {
                    // An empty file input of a browser form: nothing to keep.
                    if (!reader.CopyUntil(delimiter, null))
                    {
                        break;
                    }
                }
                else
                {
                    // The random GUID name makes a clash unlikely, and CreateNew then fails rather
                    // than overwrite an existing file.
                    String filePath = CreateFilePath();
                    bool complete;
                    using (FileStream file = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
                    {
                        // The result is kept so that the file is closed before the delete below
                        // can run.
                        complete = reader.CopyUntil(delimiter, file);
                    }

                    if (!complete)
                    {
                        File.Delete(filePath);
                        break;
                    }

                    // The HttpFile now owns the temporary file and deletes it when disposed.
                    // AddFile keys by field name, so a later file of the same name replaces this
                    // one in the form.
                    form.AddFile(new HttpFile(name, filePath, partType, fileName));
                }
            }

            return form;
        }

        public bool CanParse(string contentType)
        {
            // Prefix match ignoring case, so parameters such as the boundary may follow.
            return contentType != null && contentType.StartsWith(MimeType, true, CultureInfo.InvariantCulture);
        }

        #endregion Public Properties Methods Functions

        #region Private Properties Methods Functions

        private String CreateFilePath()
        {
            String repository = m_Repository ?? OSHelper.TempDir;
            if (!Directory.Exists(repository))
            {
                Directory.CreateDirectory(repository);
            }

            // The repository is created on demand, so a missing directory does not fail the
            // upload.
            return Path.Combine(repository, Guid.NewGuid().ToString("N") + ".tmp");
        }

        /// <summary>
        /// The value of a parameter of a header value such as: form-data; name="a"; filename="b".
        /// </summary>
        private static String GetParameter(String headerValue, String parameter)
        {
            if (headerValue == null)
            {
                return null;
            }

            // Example: for form-data; name="a"; filename="b.txt" and parameter filename, the item
            // without '=' is skipped. The key of " name" does not match. Then " filename" matches
            // and "\"b.txt\"" is trimmed to b.txt.
            foreach (String item in headerValue.Split(';'))
            {
                int equal = item.IndexOf('=');
                if (equal > 0 && String.Compare(item.Substring(0, equal).Trim(), parameter, true, CultureInfo.InvariantCulture) == 0)
                {
                    return item.Substring(equal + 1).Trim().Trim('"');
                }
            }
            // Null when absent; filename="" gives an empty string, which Decode treats as an empty
            // file input.
            return null;
        }

        #endregion Private Properties Methods Functions

        #region PartReader

        /// <summary>
        /// Reads the body through a buffer: lines for the part headers, and content up to a
        /// delimiter.
        /// </summary>
        private sealed class PartReader
        {
            private readonly Stream m_Stream;
            /// <summary>
            /// Besides buffering, its size caps a header line, and the delimiter must fit in it.
            /// </summary>
            private readonly byte[] m_Buffer = new byte[0x10000];
            /// <summary>
            /// The unread bytes are m_Buffer[m_Start..m_End); both reads consume from m_Start.
            /// </summary>
            private int m_Start;
            private int m_End;

            public PartReader(Stream stream)
            {
                m_Stream = stream;
            }

            /// <summary>
            /// The next line without its CRLF; null at the end of the body.
            /// </summary>
            public String ReadLine(Encoding encoding)
            {
                while (true)
                {
                    // Stops one byte early so that i + 1 stays inside the read data.
                    for (int i = m_Start; i < m_End - 1; i++)
                    {
                        if (m_Buffer[i] == '\r' && m_Buffer[i + 1] == '\n')
                        {
                            String line = encoding.GetString(m_Buffer, m_Start, i - m_Start);
                            m_Start = i + 2;
                            return line;
                        }
                    }

                    // Without a CRLF in the buffer, more is read. At the end of the body the
                    // leftover bytes are returned as the last line, or null if there are none.
                    if (!Fill())
                    {
                        if (m_Start == m_End)
                        {
                            return null;
                        }

                        String rest = encoding.GetString(m_Buffer, m_Start, m_End - m_Start);
                        m_Start = m_End;
                        return rest;
                    }
                }
            }

            /// <summary>
            /// Writes the bytes up to the delimiter to output (dropped when null) and skips the
            /// delimiter; false when the body ends first.
            /// </summary>
            public bool CopyUntil(byte[] delimiter, Stream output)
            {
                while (true)
                {
                    int index = IndexOf(delimiter);
                    if (index >= 0)
                    {
                        // The bytes before the delimiter go to output, and m_Start moves past the
                        // delimiter, so the next ReadLine starts on the rest of the boundary line.
                        output?.Write(m_Buffer, m_Start, index - m_Start);
                        m_Start = index + delimiter.Length;
                        return true;
                    }

                    // The last bytes may be the start of the delimiter: they stay in the buffer.
                    int safe = m_End - m_Start - (delimiter.Length - 1);
                    // Example: with a 10-byte delimiter and 100 unread bytes holding no match,
                    // safe is 100 - 9 = 91. Those 91 bytes are written and 9 are kept, in case the
                    // delimiter spans the next read.
                    if (safe > 0)
                    {
                        output?.Write(m_Buffer, m_Start, safe);
                        m_Start += safe;
                    }

                    // The bytes already written stay in output; Decode deletes an unfinished file
                    // itself.
                    if (!Fill())
                    {
                        return false;
                    }
                }
            }

            private int IndexOf(byte[] pattern)
            {
                // Plain byte-by-byte search; the bound keeps i + j below m_End.
                for (int i = m_Start; i <= m_End - pattern.Length; i++)
                {
                    int j = 0;
                    while (j < pattern.Length && m_Buffer[i + j] == pattern[j])
                    {
                        j++;
                    }

                    if (j == pattern.Length)
                    {
                        return i;
                    }
                }
                return -1;
            }

            private bool Fill()
            {
                if (m_Start > 0)
                {
                    // Compaction moves the unread bytes to the front, so the read below can use
                    // the rest of the buffer.
                    Buffer.BlockCopy(m_Buffer, m_Start, m_Buffer, 0, m_End - m_Start);
                    m_End -= m_Start;
                    m_Start = 0;
                }

                // A full buffer means ReadLine found no CRLF in 64 KiB. In CopyUntil, at most
                // delimiter.Length - 1 bytes stay behind, so this needs a delimiter about as long
                // as the buffer. The exception leaves Decode.
                if (m_End == m_Buffer.Length)
                {
                    throw new InvalidDataException("Multipart header line too long.");
                }

                // Read may return fewer bytes than asked; zero means the body has ended.
                int read = m_Stream.Read(m_Buffer, m_End, m_Buffer.Length - m_End);
                if (read <= 0)
                {
                    return false;
                }

                m_End += read;
                return true;
            }
        }

        #endregion PartReader
    }
}
