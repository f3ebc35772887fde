using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Security
{
    /// <summary>
    /// Sets the password of the device's main administrator.
    ///
    /// Version 1
    /// </summary>
    public sealed class SetAdminPasswordV1Command : ICommand<SetAdminPasswordV1CommandPayload, SetAdminPasswordV1Response>
    {
        public string CommandName { get; } = "system.security.setAdminPassword.v1";

        [CloudFunc(Name = "system.security.setAdminPassword.v1")]
        internal SetAdminPasswordV1Response CommandCalled(SetAdminPasswordV1CommandPayload payload)
        {
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }

            return null;
        }

        public event CommandCalledHandler<SetAdminPasswordV1CommandPayload, SetAdminPasswordV1Response>? OnCommandCalled;
    }

    /// <summary>
    /// The available payload properties.
    /// </summary>
    public sealed class SetAdminPasswordV1CommandPayload : ICommandPayload
    {
        /// <summary>
        /// The new password of the main administrator.
        /// </summary>
        public string Password { set; get; }

        public override string ToString() => "Payload: ( Password: *** )";
    }

    /// <summary>
    /// The available response.
    /// </summary>
    public sealed class SetAdminPasswordV1Response : BaseCommandResponse<SetAdminPasswordV1ResponsePayload>
    {
    }

    /// <summary>
    /// The available response payload.
    /// </summary>
    public sealed class SetAdminPasswordV1ResponsePayload : ICommandResponsePayload
    {
        public override string ToString() => "Response Payload: ( no params )";
    }

    /// <summary>
    /// The password was set.
    /// </summary>
    public class SetAdminPasswordV1SuccessMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow;

        public string MessageCode { private set; get; } = "Info.system.security.setAdminPassword.v1.messages.success";

        public IContextMessageParameters? MessageParameters { set; get; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    /// <summary>
    /// The password does not meet the password rules of the device.
    /// </summary>
    public class SetAdminPasswordV1InvalidPasswordMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow;

        public string MessageCode { private set; get; } = "Error.system.security.setAdminPassword.v1.messages.invalidPassword";

        public IContextMessageParameters? MessageParameters { set; get; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    /// <summary>
    /// The password could not be set.
    /// </summary>
    public class SetAdminPasswordV1ErrorMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow;

        public string MessageCode { private set; get; } = "Error.system.security.setAdminPassword.v1.messages.error";

        public IContextMessageParameters? MessageParameters { set; get; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
