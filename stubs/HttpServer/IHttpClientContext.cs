// Stand-in for the embedded web-server library: the connection of a client, as modules see it.
using System;

namespace HttpServer
{
    /// <summary>
    /// The connection a request came on.
    /// </summary>
    public interface IHttpClientContext
    {
        /// <summary>
        /// Raised once when the connection closes.
        /// </summary>
        event Action OnClientClose;
    }
}
