using Ion.Framework;

namespace Ion.Services.Ports
{
	/// <summary>
	/// PTZ keyboard manager (service "PtzKeyboardManager"). Callers reach it through ServiceManager
	/// and subscribe to its OnEventFired.
	/// </summary>
	public interface IPtzKeyboardManager : IService
	{
	}
}
