/*
 * Lists SIM card states with explicit values 0 through 11, so each name keeps a fixed integer.
 */
namespace Ion.Framework.Android
{
	/// <summary>
	/// Sim state.
	/// </summary>
	public enum SimState
	{
		Unknown = 0,
		Absent = 1,
		PinRequired = 2,
		PukRequired = 3,
		NetworkLock = 4,
		Ready = 5,
		NotReady = 6,
		PermDisabled = 7,
		CardIoError = 8,
		CardRestricted = 9,
		Loaded = 10,
		Present = 11,
	}
}
