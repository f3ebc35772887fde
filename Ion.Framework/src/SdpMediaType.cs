namespace Ion.Framework
{
	/// <summary>
	/// Sdp media type.
	/// </summary>
	public enum SdpMediaType
	{
		/// <summary>
		/// Lowercase names give the SDP media tokens directly through ToString.
		/// </summary>
		audio,
		video,
		text,
		application,
		message,
		data,
		control
	}
}
