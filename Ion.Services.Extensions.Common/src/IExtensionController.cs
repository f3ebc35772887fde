using System.Threading.Tasks;
using Ion.Framework;

namespace Ion.Services.Extensions.Common;

/// <summary>
///     Defines the interface for an extension controller within the system.
///     Implementations of this interface are responsible for managing extension processes,
///     controlling their lifecycle, and handling user-specific data for extensions.
/// </summary>
public interface IExtensionController : IService
{
    /// <summary>
    ///     Gets a value indicating whether the extension controller is enabled for operation.
    /// </summary>
    bool Enabled { get; }

    /// <summary>
    ///     Performs cleanup operations for user-specific data resulting from the usage of an extension.
    /// </summary>
    /// <returns>A task representing the asynchronous cleanup operation.</returns>
    Task CleanUserDataAsync();
}
