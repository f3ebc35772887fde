namespace Ion.Cloud.Client
{
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Cloud.Client.Interfaces;

    /// <summary>
    /// Answer to a cloud command: the outcome, the context messages that explain it and the
    /// payload. The payload starts as a new instance, so handlers fill in its fields directly.
    /// </summary>
    public abstract class BaseCommandResponse<TPayload> : ICommandResponse<TPayload>
        where TPayload : ICommandResponsePayload, new()
    {
        public bool IsSuccess { get; set; }

        public IEnumerable<IContextMessage> Messages { get; set; } = new List<IContextMessage>();

        public TPayload Payload { get; set; } = new TPayload();

        public override string ToString() => $"Response: ( IsSuccess: {IsSuccess}, Messages: [{string.Join(", ", (Messages ?? Enumerable.Empty<IContextMessage>()).Select(m => m?.ToString()))}], {Payload} )";
    }
}
