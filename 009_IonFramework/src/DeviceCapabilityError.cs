namespace Ion.Framework
{
    public enum DeviceCapabilityError
    {
        /// <summary>
        /// NoError is 0 and UnknownError is last at 17; the order sets every number.
        /// </summary>
        NoError = 0,
        DnsResolutionFailed,
        DestinationHostNotReachable,
        HttpAuthenticationFailed,
        HttpDigestAuthenticationAlgorithmNotSupported,
        HttpTimedOut,
        OnvifCapabilityDiscoveryFailed,
        NoProfileWithCompatibleEncoderFound,
        NoProfileWithCompatibleTransportFound,
        UnsupportedAuthenticationProtocol,
        RtspAuthenticationFailed,
        RtspDigestAuthenticationNotSupported,
        RtspDigestAuthenticationAlgorithmNotSupported,
        RtspNegotiationFailed,
        StreamingSpsPpsDataMissing,
        StreamingInvalidEncodingFormat,
        StreamingFrameSizeTooLarge,
        UnknownError
    }
}
