namespace Ion.Framework
{
	/// <summary>
	/// Media buffer media type.
	/// </summary>
	public enum MediaBufferMediaType
	{
		/// <summary>
		/// UNKNOWN is -1, so VIDEO_H264 is 0 and VIDEO_H265 is 10. Add new types after the last one
		/// to keep existing numbers.
		/// </summary>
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
		AUDIO_MP3,
		VIDEO_H265
	}
}
