using System;
using System.IO;
using System.Net;
using System.Text;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// The answer to an <see cref="IonWebRequest"/>: its status and the whole body.
    /// </summary>
    public class IonWebResponse
    {
        private readonly MemoryStream m_Body;
        private readonly string m_CharacterSet;

        /// <summary>
        /// Creates a response from the status and the body that was read.
        /// </summary>
        public IonWebResponse(HttpStatusCode statusCode, bool failed, string contentType, string characterSet, MemoryStream body)
        {
            StatusCode = statusCode;
            Failed = failed;
            ContentType = contentType;
            m_CharacterSet = characterSet;
            m_Body = body;
        }

        /// <summary>The HTTP status of the answer.</summary>
        public HttpStatusCode StatusCode { get; private set; }

        /// <summary>True when the server answered with an error status.</summary>
        public bool Failed { get; private set; }

        /// <summary>The content type of the answer.</summary>
        public string ContentType { get; private set; }

        /// <summary>
        /// The body as text, decoded with the answer's character set (UTF-8 when it names none).
        /// </summary>
        public string Payload
        {
            get
            {
                Encoding encoding = Encoding.UTF8;
                if (!String.IsNullOrEmpty(m_CharacterSet))
                {
                    try
                    {
                        encoding = Encoding.GetEncoding(m_CharacterSet);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                return encoding.GetString(m_Body.GetBuffer(), 0, (int)m_Body.Length);
            }
        }

        /// <summary>
        /// The body as a new stream positioned at its start.
        /// </summary>
        public MemoryStream BinaryPayload
        {
            get
            {
                return new MemoryStream(m_Body.GetBuffer(), 0, (int)m_Body.Length, false, true);
            }
        }
    }
}
