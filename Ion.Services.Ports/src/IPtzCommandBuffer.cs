using Ion.Framework;

namespace Ion.Services.Ports
{
	/// <summary>
	/// A byte buffer together with the number of bytes to send and a delay to apply before sending.
	/// IResettable allows an instance to be reused.
	/// </summary>
	public interface IPtzCommandBuffer : IResettable
	{
		/// <summary>
		/// the command buffer that will be sent to the device
		/// </summary>
		byte[] Buffer { get; }

		/// <summary>
		/// number of bytes of the Buffer that are valid and need to be sent
		/// to the device.
		/// </summary>
		int ValidSize { get; set; }

		/// <summary>
		/// delay to be used before sending this buffer to the device
		/// </summary>
		int Delay { get; set; }
	}
}
