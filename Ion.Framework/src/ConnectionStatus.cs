/*
 * Connection outcomes as single sequential values, not combinable flags.
 */
namespace Ion.Framework
{
    public enum ConnectionStatus
    {
        Unknown = 0,
        /// <summary>
        /// Counted up from Unknown, NotStarted is 1 and PartialSync 12, so the explicit values from
        /// 13 continue without a gap.
        /// </summary>
        NotStarted,
        Starting,
        Connected,
        ConnectionError,
        ServerError,
        NotSupported,
        Unauthorized,
        ConnectionClosed,
        ProtocolError,
        InitializationError,
        StreamingError,
        PartialSync,
        // Members other parts name.
        BadRecord = 13,
        ConnectedWithIssue = 14,
        InvalidUri = 15,
        Disabled = 16,
        ErrorPolicy = 17,
        PARAMS_GOOD = 18,
        TLSCertificateNotTrusted = 19,
    }
}
