using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Services.Extensions.Common;

/// <summary>
/// Controller for extensions hosted in a virtual machine, driven by the VM's address and state
/// changes.
/// </summary>
public interface IVMExtensionController : IExtensionController
{
    /// <summary>
    ///     Asynchronously starts the operation using the specified IP address.
    /// </summary>
    /// <param name="ipAddress">
    ///     The IP address to be used to establish a connection or start the operation.
    /// </param>
    /// <param name="token">
    ///     A cancellation token that can be used to observe and handle task cancellation requests.
    /// </param>
    /// <returns>
    ///     A task that represents the asynchronous operation.
    /// </returns>
    Task StartAsync(IPAddress ipAddress, CancellationToken token = default);

    /// <summary>
    ///     Stops the extension process asynchronously.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation of stopping the extension process.</returns>
    Task StopAsync();

    /// <summary>
    ///     Notifies the controller of a virtual machine (VM) state change and processes the required actions asynchronously.
    /// </summary>
    /// <param name="state">The new state of the virtual machine.</param>
    /// <param name="token">Cancellation token to propagate notification for task cancellation.</param>
    /// <returns>A task that represents the asynchronous operation of processing the state change.</returns>
    Task NotifyVmStateChange(VmState state, CancellationToken token = default);
}
