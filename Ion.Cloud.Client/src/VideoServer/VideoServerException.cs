using System;
using System.Linq;

namespace Ion.Cloud.Client.VideoServer
{
    // video server exceptions ////////////////////////////////////////////////

    public class VideoServerException : Exception
    {
        /// <summary>
        /// Base type for all video server errors; none of them carry a message or inner exception.
        /// </summary>
        public VideoServerException()
        {

        }
    }

    // errors from various create APIs which require a non-empty and valid id (device, accessor, server, source)
    public class InvalidVideoSourceException : VideoServerException
    {
        public InvalidVideoSourceException()
        {

        }
    }

    // errors from various create APIs which require a non-empty and valid id (source)
    public class InvalidVideoProfileException : VideoServerException
    {
        public InvalidVideoProfileException()
        {

        }
    }
    
    // error when creating connecting or sinking to a disabled media source
    public class VideoSourceDisabledException : VideoServerException
    {
        public VideoSourceDisabledException()
        {

        }
    }
    
    // errors from the underlying media server infrastructure
    public class MediaServerConnectionException : VideoServerException
    {
        public MediaServerConnectionException()
        {

        }
    }

    // errors for the underlying libwebrtc infrastructure: sdp offer and answer, etc.
    public class RtcClientConnectionException : VideoServerException
    {
        public RtcClientConnectionException()
        {

        }
    }

    // errors related to stream counts
    public class TooManyStreamsException : VideoServerException
    {
        public TooManyStreamsException()
        {

        }
    }

    // errors related to stream profiles (resolution, quality, fps)
    public class InvalidProfileException : VideoServerException
    {
        public InvalidProfileException()
        {

        }
    }

    // some video server arbitrary error happened
    public class VideoServerFailedException : VideoServerException
    {
        public VideoServerFailedException()
        {

        }
    }

    // this server instance has too many active video sources
    public class TooManyVideoSourcesException : VideoServerException
    {
        public TooManyVideoSourcesException()
        {

        }
    }

    /// <summary>
    /// Raised when a video source conflicts with one already known to the server.
    /// </summary>
    public class VideoSourceConflictException : VideoServerException
    {
        public VideoSourceConflictException()
        {

        }
    }

    // no playback data in the database for this stream
    public class NoPlaybackVideoException : VideoServerException
    {
        public NoPlaybackVideoException()
        {

        }
    }

    // no stream available for the specified session ID
    public class InvalidSessionVideoException : VideoServerException
    {
        public InvalidSessionVideoException()
        {

        }
    }

    /// <summary>
    /// Raised when a requested playback speed is not accepted.
    /// </summary>
    public class InvalidSpeedException : VideoServerException
    {
        public InvalidSpeedException()
        {

        }
    }

    // the RTSP camera refused the credentials
    public class RtspInvalidCredentialsException : VideoServerException
    {
    }

    // the RTSP address is not a valid stream address
    public class RtspInvalidUriException : VideoServerException
    {
    }

    // the RTSP stream uses a codec the device cannot handle
    public class RtspUnsupportedCodecException : VideoServerException
    {
    }

    // the RTSP camera cannot be reached
    public class RtspEndpointNotReachableException : VideoServerException
    {
    }
}
