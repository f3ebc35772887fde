/*
 * Empty parameter set that GetSystemInfoV1NotAllowedOverCellularMessage creates as its default
 * MessageParameters.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public class GetSystemInfoV1NotAllowedOverCellularMessageParams : EmptyMessageParameters
    {
    }
}
