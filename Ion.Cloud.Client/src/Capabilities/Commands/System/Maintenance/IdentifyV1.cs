using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    /// <summary>
    /// Causes the device to beep and its LEDs to light up for a specified period of time.
    /// 
    /// Version 1
    /// </summary>
    public sealed class IdentifyV1Command : ICommand<IdentifyV1CommandPayload, IdentifyV1Response>
    {
        /// <summary>
        /// Must match the CloudFunc name on the method below exactly, since both strings are kept
        /// separately.
        /// </summary>
        public string CommandName { get; } = "system.maintenance.identify.v1";

        [CloudFunc(Name = "system.maintenance.identify.v1")] // this is needed to register the 'CloudFunc' for this command
        internal IdentifyV1Response CommandCalled(IdentifyV1CommandPayload payload) // <= THIS IS THE FUNCTION YOU HAVE TO IMPLEMENT IN THE CLIENT APPLICATION (BEHAVIOUR)
        {
            // Any exception from the handler is swallowed, so the caller gets null as if no
            // handler were subscribed.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }

            // A null response means either no subscriber or a failed handler.
            return null;
        }

        /// <summary>
        /// With several subscribers, Invoke returns only the last handler's response.
        /// </summary>
        public event CommandCalledHandler<IdentifyV1CommandPayload, IdentifyV1Response>? OnCommandCalled;
    }

    /// <summary>
    /// The available payload properties.
    /// </summary>
    public sealed class IdentifyV1CommandPayload : ICommandPayload
    {
        /// <summary>
        /// Defaults to 20 seconds when the sender omits it. Nothing here rejects zero or negative
        /// values, so the handler must check them.
        /// </summary>
        public int Duration { set; get; } = 20; // <= DEFINES THE DURATION FOR WHICH THE DEVICE IS IDENTIFIED - IN SECONDS

        public override string ToString() => $"Payload: ( Duration: {Duration} )";
    }

    /// <summary>
    /// The available response.
    /// </summary>
    public sealed class IdentifyV1Response : BaseCommandResponse<IdentifyV1ResponsePayload>
    {
    }

    /// <summary>
    /// The available response payload.
    /// </summary>
    public sealed class IdentifyV1ResponsePayload : ICommandResponsePayload
    {
        /// <summary>
        /// The payload carries no fields, so the outcome travels through the response and the
        /// success message.
        /// </summary>
        public override string ToString() => $"Response Payload: ( no params )";
    }
}
