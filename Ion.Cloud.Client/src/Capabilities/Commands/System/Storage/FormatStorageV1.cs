using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Storage
{
    /// <summary>
    /// Formats (cleans) a recording storage of the device.
    ///
    /// Version 1
    /// </summary>
    public sealed class FormatStorageV1Command : ICommand<FormatStorageV1CommandPayload, FormatStorageV1Response>
    {
        public string CommandName { get; } = "system.storage.formatStorage.v1";

        [CloudFunc(Name = "system.storage.formatStorage.v1")]
        internal FormatStorageV1Response CommandCalled(FormatStorageV1CommandPayload payload)
        {
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }

            return null;
        }

        public event CommandCalledHandler<FormatStorageV1CommandPayload, FormatStorageV1Response>? OnCommandCalled;
    }

    /// <summary>
    /// The available payload properties.
    /// </summary>
    public sealed class FormatStorageV1CommandPayload : ICommandPayload
    {
        /// <summary>
        /// Id of the storage to format, as the storage twin property reports it.
        /// </summary>
        public string StorageId { set; get; }

        public override string ToString() => $"Payload: ( StorageId: {StorageId} )";
    }

    /// <summary>
    /// The available response.
    /// </summary>
    public sealed class FormatStorageV1Response : BaseCommandResponse<FormatStorageV1ResponsePayload>
    {
    }

    /// <summary>
    /// The available response payload.
    /// </summary>
    public sealed class FormatStorageV1ResponsePayload : ICommandResponsePayload
    {
        public override string ToString() => "Response Payload: ( no params )";
    }

    /// <summary>
    /// The format of the storage started.
    /// </summary>
    public class FormatStorageV1FormatStartedMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow;

        public string MessageCode { private set; get; } = "Info.system.storage.formatStorage.v1.messages.formatStarted";

        public IContextMessageParameters? MessageParameters { set; get; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    /// <summary>
    /// No recording storage has the given id.
    /// </summary>
    public class FormatStorageV1InvalidStorageIdMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow;

        public string MessageCode { private set; get; } = "Error.system.storage.formatStorage.v1.messages.invalidStorageId";

        public IContextMessageParameters? MessageParameters { set; get; } = new FormatStorageV1InvalidStorageIdParams();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    public class FormatStorageV1InvalidStorageIdParams : IContextMessageParameters
    {
        public string StorageId { get; set; } = string.Empty;

        public override string ToString() => $"( StorageId: {StorageId} )";
    }
}
