/*
 * Docker state and mode enums; members number from 0 in declaration order, so reordering changes
 * values.
 */
namespace Ion.Services.Core.Common
{
    public enum DockerState
    {
        INITIAL_STATE,
        CHARGING_STATE,
        OFFLOAD_STATE,
        INVALID_STATE
    }

    public enum DockerStateMode
    {
        Automatic,
        Manual_Charging,
        Manual_Offload
    }
}
