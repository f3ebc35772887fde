// Stand-in for the embedded web-server library: the XML body of the errors the server answers.
using System.Net;
using System.Security;

namespace HttpServer.Representations.Integrators.Xml
{
    /// <summary>
    /// Writes an error the server answers itself as a small XML document, the format of the
    /// device's HTTP API: &lt;error status="404"&gt;Not Found&lt;/error&gt;.
    /// </summary>
    public static class XmlErrorRepresentation
    {
        public static string Create(HttpStatusCode status, string message)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<error status=\"" + (int)status + "\">" +
                SecurityElement.Escape(message ?? string.Empty) + "</error>\r\n";
        }
    }
}
