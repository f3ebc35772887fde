// Stand-in for the embedded web-server library: the diagnostics the server reports to its host.
using System;

namespace HttpServer
{
    /// <summary>
    /// What the server reports through HttpServer.HttpServerDiagnosticThrown.
    /// </summary>
    public enum HttpServerDiagnosticCode
    {
        /// <summary>A listener could not bind its address and port; the source is the port.</summary>
        StartListenerFailed,

        /// <summary>A listener started and accepts connections; the source is the port.</summary>
        ListenerActive,

        /// <summary>A listener stopped accepting connections on an error; the source is the port.</summary>
        AcceptFailed,

        /// <summary>A connection was refused because MaxConcurrentClients are connected; the source is the port.</summary>
        MaximumConcurrentClients
    }

    /// <summary>
    /// Receives a diagnostic of the server.
    /// </summary>
    public delegate void HttpServerDiagnosticHandler(object source, HttpServerDiagnosticCode diagnosticCode, Exception exception);
}
