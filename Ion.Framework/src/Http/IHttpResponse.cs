using System;
using System.IO;
using System.Net;
using System.Text;

namespace Ion.Framework.Http
{
    /// <summary>
    /// The answer to an HTTP request as the web server hands it to its modules. It is either
    /// buffered in Body and sent at once (Send), or streamed: SendHeaders, then SendBody as often
    /// as needed.
    /// </summary>
    public interface IHttpResponse
    {
        HttpStatusCode Status { get; set; }

        string ContentType { get; set; }

        /// <summary>
        /// The Content-Length to send; negative while unknown.
        /// </summary>
        long ContentLength { get; set; }

        /// <summary>
        /// The encoding of the strings written to the body.
        /// </summary>
        Encoding Encoding { get; set; }

        /// <summary>
        /// How long, in seconds, the connection is kept open for further requests.
        /// </summary>
        int KeepAlive { get; set; }

        /// <summary>
        /// Whether the body is sent with the chunked transfer encoding.
        /// </summary>
        bool Chunked { get; set; }

        /// <summary>
        /// The buffered body, sent by Send.
        /// </summary>
        Stream Body { get; }

        /// <summary>
        /// The stream of the connection the response is written to.
        /// </summary>
        Stream ResponseStream { get; }

        /// <summary>
        /// Whether the whole response has been sent.
        /// </summary>
        bool Sent { get; }

        /// <summary>
        /// Whether the client is still connected.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Adds a header, or replaces the value of one already there.
        /// </summary>
        void AddHeader(string name, string value);

        /// <summary>
        /// Sends the status line and the headers; the body follows with SendBody.
        /// </summary>
        void SendHeaders();

        void SendBody(byte[] buffer);

        void SendBody(byte[] buffer, int offset, int count);

        void SendBody(string text);

        /// <summary>
        /// Sends what is left in the stream, from its current position.
        /// </summary>
        void SendBody(Stream stream);

        /// <summary>
        /// Sends the headers (when not sent yet) and the buffered body, ending the response.
        /// </summary>
        void Send();

        /// <summary>
        /// Adds the text to the buffered body and sends the response.
        /// </summary>
        void Send(string text);

        /// <summary>
        /// Sends the header, the content of the payload file and the footer as the body, ending the response.
        /// </summary>
        void SendMultipart(string header, string payloadPath, string footer);

        /// <summary>
        /// Sends the header, what is left in the payload stream and the footer as the body,
        /// ending the response.
        /// </summary>
        void SendMultipart(string header, Stream payload, string footer);

        /// <summary>
        /// Sends the content of the file as the body, ending the response.
        /// </summary>
        void WriteFile(string path);

        /// <summary>
        /// Answers 302 Found with a Location header; terminateConnection closes the connection
        /// afterwards.
        /// </summary>
        void Redirect(Uri uri, bool terminateConnection);

        /// <summary>
        /// Closes the connection.
        /// </summary>
        void Disconnect();
    }
}
