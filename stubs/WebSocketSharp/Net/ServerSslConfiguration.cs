// Stand-in for the modified websocket-sharp library: the TLS settings of a server connection.
using System.Security.Cryptography.X509Certificates;

namespace WebSocketSharp.Net
{
    /// <summary>
    /// The certificate a server connection authenticates with.
    /// </summary>
    public class ServerSslConfiguration
    {
        public ServerSslConfiguration(X509Certificate2 serverCertificate)
        {
            ServerCertificate = serverCertificate;
        }

        public X509Certificate2 ServerCertificate { get; set; }
    }
}
