using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.ThirdParty
{
    /// <summary>
    /// Starts the remote-access tunnel of the device with the token the cloud sends.
    ///
    /// Version 1
    /// </summary>
    public sealed class StartTunnelV1Command : ICommand<StartTunnelV1CommandPayload, StartTunnelV1CommandResponse>
    {
        public string CommandName { get; } = "thirdParty.startTunnel.v1";

        [CloudFunc(Name = "thirdParty.startTunnel.v1")]
        internal StartTunnelV1CommandResponse CommandCalled(StartTunnelV1CommandPayload payload)
        {
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }

            return null;
        }

        public event CommandCalledHandler<StartTunnelV1CommandPayload, StartTunnelV1CommandResponse>? OnCommandCalled;
    }

    /// <summary>
    /// The available payload properties.
    /// </summary>
    public sealed class StartTunnelV1CommandPayload : ICommandPayload
    {
        /// <summary>
        /// Token the tunnel runs with.
        /// </summary>
        public string Token { set; get; }

        public override string ToString() => "Payload: ( Token: *** )";
    }

    /// <summary>
    /// The available response.
    /// </summary>
    public sealed class StartTunnelV1CommandResponse : BaseCommandResponse<StartTunnelV1ResponsePayload>
    {
    }

    /// <summary>
    /// The available response payload.
    /// </summary>
    public sealed class StartTunnelV1ResponsePayload : ICommandResponsePayload
    {
        public override string ToString() => "Response Payload: ( no params )";
    }

    /// <summary>
    /// The tunnel started.
    /// </summary>
    public class StartTunnelV1SuccessMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow;

        public string MessageCode { private set; get; } = "Info.thirdParty.startTunnel.v1.messages.success";

        public IContextMessageParameters? MessageParameters { set; get; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    /// <summary>
    /// The tunnel did not start.
    /// </summary>
    public class StartTunnelV1FailedMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow;

        public string MessageCode { private set; get; } = "Error.thirdParty.startTunnel.v1.messages.failed";

        public IContextMessageParameters? MessageParameters { set; get; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
