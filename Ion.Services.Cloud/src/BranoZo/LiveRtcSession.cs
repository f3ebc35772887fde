/*
 * Wraps a WebRtcClient for one live session that either sends a local video source or receives an
 * internal stream. The constructor used decides which. Most methods pass straight through to the
 * client. Start and Stop also request or release the video stream and adjust the LED manager's
 * streamer count.
 */
using System;
using System.Collections.Generic;

using Ion.Cloud.Client.VideoServer.Interfaces;
using Ion.Framework;
using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Media.WebRtc;

namespace Ion.Services.Cloud.BranoZo;

class LiveRtcSession : ILiveRtcSession
{
    private readonly string m_SessionId;
    private readonly IVideoSource m_VideoSource;
    private readonly WebRtcClient m_RtcClientSession;
    private readonly uint m_InternalStreamId;
    public string SessionId => m_SessionId;

    public string GetVideoCodec() => m_VideoSource?.VideoSourceType.ToString();

    /// <summary>
    /// A value of -1 means no media type. It stays -1 after the video-source constructor, so Open
    /// must derive the type from the codec name.
    /// </summary>
    private readonly int m_MediaType = -1;

    /// <summary>
    /// Sending session: the client is created with false, and the internal stream id stays 0, so
    /// Open takes the video path.
    /// </summary>
    public LiveRtcSession(string sessionId, IVideoSource videoSource)
    {
        m_SessionId = sessionId;

        m_VideoSource = videoSource;

        m_RtcClientSession = new WebRtcClient(false);
    }

    /// <summary>
    /// Receiving session: internalStreamId names the stream to receive, and Open casts mediaType to
    /// MediaBufferMediaType.
    /// </summary>
    public LiveRtcSession(string sessionId, uint internalStreamId, int mediaType)
    {
        m_SessionId = sessionId;

        m_InternalStreamId = internalStreamId;

        m_MediaType = mediaType;

        m_RtcClientSession = new WebRtcClient(true);
    }

    public string CreateOffer()
    {
        return m_RtcClientSession.CreateOffer();
    }

    public void Dispose()
    {
        m_RtcClientSession.Dispose();
    }

    public void Open(IEnumerable<string> iceServers)
    {
        var mediaType = (MediaBufferMediaType)m_MediaType;

        // Video stream
        if (m_InternalStreamId == 0)
        {
            var videoCodec = GetVideoCodec();
            // The codec name is matched case-insensitively, and only h264 and h265 map to a media
            // type.
            if (videoCodec.Equals("h264", StringComparison.InvariantCultureIgnoreCase))
                mediaType = MediaBufferMediaType.eH264;
            else if (videoCodec.Equals("h265", StringComparison.InvariantCultureIgnoreCase))
                mediaType = MediaBufferMediaType.eH265;

            // For any other codec the type is still -1, so the client is neither opened nor given
            // a stream.
            if (mediaType != (MediaBufferMediaType)(-1))
            {
                m_RtcClientSession.Open(iceServers);
                m_RtcClientSession.AddStream(m_VideoSource.StreamManagerStreamId, mediaType);
            }
        }
        // Audio stream
        else
        {
            // On this path the media type is used unchanged from the constructor argument.
            m_RtcClientSession.Open(iceServers);
            m_RtcClientSession.ReceiveStream(m_InternalStreamId, mediaType);
        }
    }

    public void Close()
    {
        m_RtcClientSession.Close();
    }

    public void RequestIframe()
    {
        m_VideoSource?.RequestIFrame();
    }

    public void SetAnswer(string sdp)
    {
        m_RtcClientSession.SetAnswer(sdp);
    }

    /// <summary>
    /// Asks the video source to start producing frames and adds a streamer to the LED count. The
    /// flag lets Stop release only a request that Start made.
    /// </summary>
    public void Start()
    {
        m_RtcClientSession.Start();
        m_VideoSource?.StreamRequest(true);
        m_StreamRequested = true;
        LedManager.GetInstance().AddStreamer();
    }

    public void Stop()
    {
        // Skips StreamRequest(false) when Start has not run since the last Stop.
        if (m_StreamRequested)
        {
            m_VideoSource?.StreamRequest(false);
            m_StreamRequested = false;
        }
        m_RtcClientSession.Stop();
        // Matches the AddStreamer call made in Start.
        LedManager.GetInstance().RemoveStreamer();
    }

    private bool m_StreamRequested;
}
