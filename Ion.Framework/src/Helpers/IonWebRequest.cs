using System;
using System.IO;
using System.Net;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Creates HTTP requests to other units and cameras with their credentials, and reads the
    /// whole answer into an <see cref="IonWebResponse"/>.
    /// </summary>
    public static class IonWebRequest
    {
        /// <summary>
        /// The user name and password a request is sent with.
        /// </summary>
        public class ConnectionInfo
        {
            /// <summary>The user name; null or empty sends no credentials.</summary>
            public string m_Username;

            /// <summary>The password.</summary>
            public string m_Password;

            /// <summary>
            /// Creates connection information without credentials.
            /// </summary>
            public ConnectionInfo()
            {
            }

            /// <summary>
            /// Creates connection information with the given credentials.
            /// </summary>
            public ConnectionInfo(string username, string password)
            {
                m_Username = username;
                m_Password = password;
            }
        }

        /// <summary>
        /// Creates a request to uri that answers a basic or digest challenge with the credentials of info.
        /// </summary>
        public static WebRequest GetWebRequest(string uri, ConnectionInfo info)
        {
            return GetWebRequest(uri, info, false);
        }

        /// <summary>
        /// Creates a request to uri with the credentials of info; with preAuthenticate the credentials
        /// are sent with the first request instead of after the server's challenge.
        /// </summary>
        public static WebRequest GetWebRequest(string uri, ConnectionInfo info, bool preAuthenticate)
        {
            WebRequest request = WebRequest.Create(uri);
            if (info != null && !String.IsNullOrEmpty(info.m_Username))
            {
                request.Credentials = new NetworkCredential(info.m_Username, info.m_Password ?? String.Empty);
                request.PreAuthenticate = preAuthenticate;
            }
            return request;
        }

        /// <summary>
        /// Sends request and reads the whole answer. An answer with an error status gives a response
        /// marked <see cref="IonWebResponse.Failed"/>; a request that gets no answer throws its WebException.
        /// </summary>
        public static IonWebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response;
            bool failed = false;
            try
            {
                response = request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = ex.Response;
                failed = true;
            }

            using (response)
            {
                HttpWebResponse httpResponse = response as HttpWebResponse;
                MemoryStream body = new MemoryStream();
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream != null)
                    {
                        stream.CopyTo(body);
                    }
                }
                body.Position = 0;
                return new IonWebResponse(httpResponse != null ? httpResponse.StatusCode : (failed ? HttpStatusCode.InternalServerError : HttpStatusCode.OK),
                                          failed, response.ContentType, httpResponse != null ? httpResponse.CharacterSet : null, body);
            }
        }
    }
}
