using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Security.Principal;

namespace Ion.Framework.Http
{
    /// <summary>
    /// An HTTP request as the web server hands it to its modules and authentication modules.
    /// </summary>
    public interface IHttpRequest
    {
        /// <summary>
        /// The requested URI, with the query string.
        /// </summary>
        Uri Uri { get; set; }

        string Method { get; set; }

        /// <summary>
        /// The path segments of the URI, without the empty ones.
        /// </summary>
        string[] UriParts { get; }

        /// <summary>
        /// The request headers; the server adds "remote_addr" and "remote_port" with the client's
        /// address, "local_endpoint" with the address the request came in on and "listener_port"
        /// with the port of the listener that took it.
        /// </summary>
        NameValueCollection Headers { get; }

        /// <summary>
        /// Adds a header, or replaces the value of one already there.
        /// </summary>
        void AddHeader(string name, string value);

        /// <summary>
        /// The content types of the Accept header; null when it has none.
        /// </summary>
        IList<string> AcceptTypes { get; }

        /// <summary>
        /// Whether the request came over TLS.
        /// </summary>
        bool Secure { get; }

        string ContentType { get; set; }

        /// <summary>
        /// The length of the body, as the Content-Length header gives it.
        /// </summary>
        int ContentLength { get; set; }

        /// <summary>
        /// The request body, positioned at its start once complete.
        /// </summary>
        Stream Body { get; set; }

        /// <summary>
        /// Whether the whole body has been received.
        /// </summary>
        bool BodyIsComplete { get; }

        /// <summary>
        /// Whether the request must be authenticated; modules may clear it for public resources.
        /// </summary>
        bool AuthenticationRequired { get; set; }

        /// <summary>
        /// The user the authentication modules accepted; null when the request is not
        /// authenticated.
        /// </summary>
        IPrincipal Principal { get; }

        /// <summary>
        /// The query string fields.
        /// </summary>
        IHttpInput QueryString { get; }

        /// <summary>
        /// The decoded form of the body.
        /// </summary>
        HttpForm Form { get; }
    }
}
