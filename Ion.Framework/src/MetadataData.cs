namespace Ion.Framework
{
	/// <summary>
	/// Metadata data.
	/// </summary>
	public delegate void MetadataData (string id, long timestamp, string data);
}
