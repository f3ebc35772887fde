namespace Ion.Services.Media.Common
{
    public enum StreamingConnectionType
    {
        /// <summary>
        /// Values are implicit, so http is 0 and rtsp_http is 4.
        /// </summary>
        http,
        multicast_udp,
        unicast_udp,
        rtsp_tcp,
        rtsp_http
    }
}
