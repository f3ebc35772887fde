namespace Ion.Services.Core;

/// <summary>
/// Public Interface of the Power Facade that allows other layer
/// to interact with the hardware and River Drivers Thru HTTP,
/// </summary>
public interface IPowerControlFacade
{
    /// <summary>
    /// Ask to disable or enable the Shutdown
    /// </summary>
    bool SetShutdownDisable(bool disable);
}
