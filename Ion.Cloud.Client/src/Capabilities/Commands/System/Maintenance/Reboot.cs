/*
 * Defines the reboot command. CommandCalled passes a payload with no fields to the OnCommandCalled
 * handler and returns whatever response it builds. It returns null when no handler is attached or
 * the handler throws. The payload and the response payload both print as "no params".
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public sealed class RebootV1Command : Interfaces.ICommand<RebootV1CommandPayload, RebootV1Response>
    {
        public event Interfaces.CommandCalledHandler<RebootV1CommandPayload, RebootV1Response>? OnCommandCalled;
        [CloudFuncAttribute(Name = "system.maintenance.reboot.v1")]
        internal RebootV1Response? CommandCalled(RebootV1CommandPayload payload)
        {
            try
            {
                // A multicast event returns only the last subscriber's response, though earlier
                // subscribers still run.
                return this.OnCommandCalled?.Invoke(payload);
            }
            catch
            {
            }

            return null;
        }
        public string CommandName { get; } = "system.maintenance.reboot.v1";
    }
    public sealed class RebootV1CommandPayload : Interfaces.ICommandPayload
    {
        public override string ToString()
        {
            return $"Payload: ( no params )";
        }
    }
    public sealed class RebootV1Response : BaseCommandResponse<RebootV1ResponsePayload>
    {
    }
    public sealed class RebootV1ResponsePayload : Interfaces.ICommandResponsePayload
    {
        public override string ToString()
        {
            return $"Response Payload: ( no params )";
        }
    }
}
