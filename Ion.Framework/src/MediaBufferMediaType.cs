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
		VIDEO_H265,
		// Members other parts name.
		RAW_UNCOMPRESSED = 11,
		MEDIA_TYPE_SVG_UNCOMPRESSED = 12,
		NA_Serial = 13,
		// Other spellings of the members above, used by other parts (same values).
		H264 = VIDEO_H264,
		H265 = VIDEO_H265,
		MEDIA_TYPE_NONE = UNKNOWN,
		None = UNKNOWN,
		Raw = RAW_UNCOMPRESSED,
		Unknown = UNKNOWN,
		AUDIO = AUDIO_PCM,
		H264Compression = VIDEO_H264,
		INVALID = UNKNOWN,
		MEDIA_TYPE_H264 = VIDEO_H264,
		MEDIA_TYPE_RAW_UNCOMPRESSED = RAW_UNCOMPRESSED,
		MJpegCompression = VIDEO_MJPEG,
		VIDEO = VIDEO_H264,
		VideoCapture = VIDEO_H264,
		eH264 = VIDEO_H264,
		eH265 = VIDEO_H265,
		eMDAT_Video = VIDEO_H264,
		h264v = VIDEO_H264,
		h265v = VIDEO_H265,
	}
}
