namespace Ion.Framework
{
	/// <summary>
	/// Serial port physical on new data callback.
	/// </summary>
	public delegate void SerialPortPhysicalOnNewDataCallback(byte[] data, uint dataLen);
}
