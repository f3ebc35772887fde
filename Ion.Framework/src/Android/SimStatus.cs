namespace Ion.Framework.Android
{
	/// <summary>
	/// Sim status.
	/// </summary>
	public struct SimStatus
	{
		/// <summary>
		/// A struct, so it is copied by value and its strings default to null. Mnc is a string, so
		/// leading zeros are kept.
		/// </summary>
		public int SimIndex;
		public string Imei;
		public SimState State;
		public int Mcc; // mobile country code
		public string Mnc; // mobile network code
		public string SimNumber;
		public string Imsi;
		public string Carrier;
		public DataState DataState;
		public bool IsDataRoamingEnabled;
	}
}
