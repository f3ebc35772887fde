/*
 * Automatic or manual docking mode, passed with the state to RefreshDockerStatus.
 */
namespace Ion.Services.Core
{
    public enum DockerStateMode
    {
        Automatic = 0,
        Manual_Charging = 1,
        Manual_Offload = 2,
    }
}
