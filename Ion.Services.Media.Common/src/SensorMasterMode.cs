namespace Ion.Services.Media.Common
{
	public enum SensorMasterMode
	{
		/// <summary>
		/// masternone is 0, so master0 through master9 have values 1 to 10.
		/// </summary>
		masternone,
		master0,
		master1,
		master2,
		master3,
		master4,
		master5,
		master6,
		master7,
		master8,
		master9,

		// Values that callers name and no member above holds.
		BASIC_OPERATIONAL = 11,
		ADVANCED_OPERATIONAL = 12,
		HIGH_FRAMERATE_OPERATIONAL = 13,
	}
}
