/*
 * Holds the parts of one SOAP exchange over HTTP: request and response text, the WebRequest and
 * WebResponse objects, and a general and a SOAP-specific exception, all read-write.
 * HttpCallContext keeps them in auto-properties, and its Reset sets all six back to null.
 * SoapCallHelper calls Reset on any context passed to its constructor.
 */
using System;
using System.Net;

namespace Ion.Soap.Common
{
    public interface IHttpCallContext
    {
        string Request { get; set; }

        string Response { get; set; }

        WebRequest WebRequest { get; set; }

        WebResponse WebResponse { get; set; }

        Exception Exception { get; set; }

        Exception SoapException { get; set; }

        void Reset();
    }

    public class HttpCallContext : IHttpCallContext
    {
        public string Request { get; set; }

        public string Response { get; set; }

        public Exception Exception { get; set; }

        public Exception SoapException { get; set; }

        public WebRequest WebRequest { get; set; }

        public WebResponse WebResponse { get; set; }

        public void Reset()
        {
            Request = null;
            Response = null;
            Exception = null;
            SoapException = null;
            WebRequest = null;
            WebResponse = null;
        }
    }
}
