namespace Ion.Framework
{
	/// <summary>
	/// Read data type.
	/// </summary>
	public enum ReadDataType
	{
		/// <summary>
		/// Unknown is 0, so a default value reads as Unknown.
		/// </summary>
		Unknown,
		StringData,
		BinaryData,
		Base64,
		// Members other parts name.
		HttpTunnel = 4,
	}
}
