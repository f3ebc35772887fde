/*
 * Declares a single method that takes an upload file path and returns a bool.
 */
namespace Ion.Services.ThirdParties.Common
{
    public interface ILantedorBWCRoleIntegration
    {
        bool DeviceJsonConfiguration(string uploadFilePath);
    }
}
