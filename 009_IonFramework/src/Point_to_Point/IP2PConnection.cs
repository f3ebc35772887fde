namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// UNKNOWN is -1 and the others count up from 0, so VIDEO_H264 is 0. Append new types to keep
    /// existing values stable.
    /// </summary>
    public enum MediaBufferMediaType
    {
        UNKNOWN = -1,

        VIDEO_H264,
        VIDEO_MJPEG,
        VIDEO_MVECTORS,
        VIDEO_OBJECTS,

        AUDIO_PCM,
        AUDIO_AAC_LC,
        AUDIO_AAC_LD,
        AUDIO_G711_U,
        AUDIO_G711_A,
    }

    public interface IP2PConnection
    {
        bool IsInputConnection { get; }

        bool IsOutputConnection { get; }

        bool Connected { get; set; }

        bool Modified { get; set; }

        int ConnectionUnamangedId { get; set; }

        MediaBufferMediaType StreamMediaType { get; set; }

        uint StreamId { get; set; }
    }
}
