using Ion.Framework;

namespace Ion.Services.Ports
{
	/// <summary>
	/// PWM output manager (service "PwmManager"). Callers reach it through ServiceManager.
	/// </summary>
	public interface IPwmManager : IService
	{
	}
}
