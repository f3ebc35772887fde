/*
 * Docking states passed, with the docking mode, to IBodyCamDisplayScreens.RefreshDockerStatus.
 */
namespace Ion.Services.Core
{
    public enum DockerState
    {
        INITIAL_STATE = 0,
        CHARGING_STATE = 1,
        OFFLOAD_STATE = 2,
        INVALID_STATE = 3,
    }
}
