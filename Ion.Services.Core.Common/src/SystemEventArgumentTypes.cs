using System;


namespace Ion.Services.Core.Common
{
	/// <summary>
	/// Contains shortcut strings for reference system event types.
	/// </summary>
	public sealed class SystemEventArgumentTypes
	{
		// Constructors
		public SystemEventArgumentTypes() { }

        /// <summary>
        /// Event Type for AlarmOccuredEvent.
        /// </summary>
        public const string AlarmOccuredEventArgument = "AlarmOccuredEventArgument";
	}
}
