/*
 * Describes a metadata source that can be started and stopped, reports its endpoint, session and
 * RTP channel, sends text, and raises OnMetadataData for each item.
 */
using System.Net;

namespace Ion.Framework
{
	/// <summary>
	/// Metadata streaming source.
	/// </summary>
	public interface IMetadataStreamingSource
	{
		event MetadataData OnMetadataData;

		string Id { get; }

		MetadataProvider Provider { get; }

		IPEndPoint Endpoint { get; }

		string SessionId { get; }

		byte RtpChannel { get; }

		bool IsStarted { get; }

		uint GetNextSeqNumber { get; }

		void Start();

		void Stop();

		void SendData(string data);
	}
}
