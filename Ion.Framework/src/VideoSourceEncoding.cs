using System;

namespace Ion.Framework
{
	/// <summary>
	/// Video encoding.
	/// </summary>
	[Flags]
	public enum VideoSourceEncoding
	{
		/// <summary>
		/// MJPE G encoding.
		/// </summary>
		MJPEG = 0,
		/// <summary>
		/// MPEG4.
		/// </summary>
		MPEG4 = 0x01,
		/// <summary>
		/// H264.
		/// </summary>
		H264 = 0x02,
		/// <summary>
		/// H265.
		/// </summary>
		H265 = 0x04,
		// Other spellings of the members above, used by other parts (same values).
		JPEG = MJPEG,
	}
}
