/*
 * Plain holder that pairs a request URI and payload with parsed HttpRequestArgs and a timeout.
 */
using System;

namespace Ion.Services.Web.Core
{
    internal class HttpRequestCache
    {
        public string RequestUri;
        public string Payload;
        public DateTime Timeout;
        public HttpRequestArgs RequestArgs;
    }
}
