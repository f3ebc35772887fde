using Ion.Framework;

namespace Ion.Services.Ports
{
	/// <summary>
	/// IInput pin manager.
	/// </summary>
	public interface IInputPinManager : IService
	{
		/// <summary>
		/// Register input pin to PinManager
		/// </summary>
		/// <param name="inputPin">Input pin.</param>
		void RegisterInputPin(IInputPin inputPin);

		/// <summary>
		/// Unegister input pin from PinManager
		/// </summary>
		/// <param name="inputPin">Input pin.</param>
        /// <param name="Deleted">True if pin was deleted</param>
		void UnregisterInputPin(IInputPin inputPin, bool Deleted);
	}
}
