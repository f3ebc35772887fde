using System;


namespace Ion.Services.Core.Common
{
	/// <summary>
	/// Contains shortcut strings for reference system event types.
	/// </summary>
	public sealed class SystemEventTypes
	{
		// Constructors
		public SystemEventTypes() { }

        /// <summary>
        /// Event Type for AlarmOccuredEvent.
        /// </summary>
        public const string AlarmOccuredEvent = "AlarmManagement/AlarmOccured";
	}
}
