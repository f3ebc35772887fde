using Ion.Framework;

namespace Ion.Services.Ports
{
	/// <summary>
	/// Output relay manager (service "IOManager"). Callers reach it through ServiceManager and
	/// subscribe to its OnEventFired.
	/// </summary>
	public interface IIOManager : IService
	{
	}
}
