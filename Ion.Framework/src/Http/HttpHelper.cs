using System;
using System.IO;
using System.Net;
using Ion.Framework.Logging;

namespace Ion.Framework.Http
{
    /// <summary>
    /// Small HTTP client helpers for requests the services make to each other over loopback.
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// Sends a GET to url and returns the whole response body as a seekable stream, or null
        /// when the request fails, times out (timeoutMs) or answers with an error status.
        /// </summary>
        public static Stream ExecuteGetRequest(string url, int timeoutMs)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.Timeout = timeoutMs;
                request.ReadWriteTimeout = timeoutMs;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream body = response.GetResponseStream())
                {
                    MemoryStream result = new MemoryStream();
                    body.CopyTo(result);
                    result.Position = 0;
                    return result;
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "GET {0} failed: {1}", url, ex.Message);
                return null;
            }
        }
    }
}
