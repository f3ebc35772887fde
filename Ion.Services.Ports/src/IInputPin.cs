using Ion.Framework;

namespace Ion.Services.Ports
{
	
	/// <summary>
	/// Represents an input pin.
	/// </summary>
    public interface IInputPin : IDatabase
	{
		/// <summary>
		/// Id is the database id. InternalId and BoardId locate the pin on the hardware.
		/// </summary>
		int Id { get; }

		string InputPinId { get; }

        int BoardId { get; }
			
        int InternalId { get; }
			
        /// <summary>
        /// Pin state.
        /// </summary>
        string State { get; set; }

		IOType IOType { get; }

        InputPinTriggeringType TriggeringType { get; }

        /// <summary>
        /// Removes the pin's stored settings.
        /// </summary>
        bool Remove();
	}
}
