using System;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Invalid is 0 and so the value of an unset field, though a new client starts as NotConnected.
    /// Values are implicit, so add new states only at the end.
    /// </summary>
    public enum P2PActiveClientStatus
    {
        /// <summary>
        /// The Client is invalid.
        /// This value should be used if the client does not exist.
        /// </summary>
        Invalid,

        /// <summary>
        /// The Client is not bound.
        /// This is the initial state.
        /// </summary>
        NotConnected,

        /// <summary>
        /// The client is currently connecting.
        /// </summary>
        Connecting,

        /// <summary>
        /// The client is connected.
        /// </summary>
        Connected,
        /// <summary>
        /// This is used mainly by Http, when the server (not found) is supplied.
        /// </summary>
        ServerNotFound,

        /// <summary>
        /// The client is not authorized on the server.
        /// </summary>
        Unauthorized,

        /// <summary>
        /// The Uri was not found on the server.
        /// </summary>
        UriNotFound,

        /// <summary>
        /// The Http request has unsupported compression encoding; for example, the server does not support
        /// compression encoding provided in the HTTP request.
        /// </summary>
        UnsupportedCompression,

        /// <summary>
        /// The server has no resources left for the stream.
        /// </summary>
        ResourcesUnavailable,
        // Members other parts name.
        Active = 9,
        ConnectionRefused = 10,
        EncodingSizeChanged = 11,
        INACTIVE = 12,
        Initializing = 13,
        Stopping = 14,
    }
}
