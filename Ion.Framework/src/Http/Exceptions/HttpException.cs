using System;
using System.Net;

namespace Ion.Framework.Http.Exceptions
{
    /// <summary>
    /// Thrown while a request is handled to answer it with the given status.
    /// </summary>
    public class HttpException : Exception
    {
        private readonly HttpStatusCode m_Code;

        public HttpException(HttpStatusCode code, string message)
            : base(message)
        {
            m_Code = code;
        }

        public HttpStatusCode Code
        {
            get { return m_Code; }
        }
    }
}
