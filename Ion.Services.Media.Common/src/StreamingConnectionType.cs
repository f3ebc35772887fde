/*
 * Lists streaming connection types. The first five take 0 to 4 implicitly, and the rest run from
 * ANY at 5 through UDP at 18.
 */
namespace Ion.Services.Media.Common
{
    public enum StreamingConnectionType
    {
        http,
        multicast_udp,
        unicast_udp,
        rtsp_tcp,
        rtsp_http,

        // Values that callers name and no member above holds.
        ANY = 5,
        Conference = 6,
        FeatureRich = 7,
        InterleavedMulticast = 8,
        Legacy = 9,
        P2P = 10,
        PointToPoint = 11,
        RPC = 12,
        RTP = 13,
        SCT_CloudService = 14,
        Server = 15,
        Streaming = 16,
        TCP = 17,
        UDP = 18,
    }
}
