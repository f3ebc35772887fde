namespace Ion.Framework.Core
{
	/// <summary>
	/// Auto low light changed.
	/// </summary>
	public delegate void AutoLowLightChanged (bool FrameRateChange);
}
