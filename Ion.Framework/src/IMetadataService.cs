/*
 * Describes a metadata streaming service: its multicast delivery settings, the RTSP and web URI
 * paths, and the registration of stream sources under string ids.
 */
using System.Net;

namespace Ion.Framework
{
	public interface IMetadataService
	{
        /// <summary>
        /// Gets the fully qualified name.
        /// </summary>
        /// <value>
        /// The name of the messages manager name.
        /// </value>
        string FullName { get; }

        uint StreamManagerStreamId { get; }
        bool Enabled { get; }

        /// <summary>
        /// The IPv4 and IPv6 multicast addresses share one port and TTL.
        /// </summary>
        string MulticastIPAddress { get; }
		string MulticastIPv6Address { get; }
        int MulticastPort { get; }
        int MulticastTTL { get; }

        string GetMetadataRtspStreamingUriPath();
        string GetMetadataRtspStreamingUriPath(MetadataProvider provider);
        string GetMetadataWebStreamingUriPath();
        string GetMetadataWebStreamingUriPath(MetadataProvider provider);
        bool IsRtspMetadataStreamingEnabled { get; }
        bool IsWebMetadataStreamingEnabled { get; }

        /// <summary>
        /// One overload binds a source to a network endpoint and the other to a session id and RTP
        /// channel byte; UnregisterStreamSource removes a source by the same id.
        /// </summary>
        IMetadataStreamingSource RegisterStreamSource(string id, MetadataProvider provider, string videoInput, IPEndPoint endpoint);
        IMetadataStreamingSource RegisterStreamSource(string id, MetadataProvider provider, string videoInput, string sessionId, byte rtpChannel);
        void UnregisterStreamSource(string id);
    }
}
