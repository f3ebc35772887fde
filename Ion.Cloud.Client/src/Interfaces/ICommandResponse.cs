namespace Ion.Cloud.Client.Interfaces
{
    using System.Collections.Generic;
    using System.Text.Json;

    /// <summary>
    /// Represents a standardized response to a command invocation.
    /// </summary>
    public interface ICommandResponse<TPayload>
    {
        /// <summary>
        /// Indicates whether the command completed successfully.
        /// </summary>
        bool IsSuccess { get; set; }

        /// <summary>
        /// Collection of context messages generated during command execution.
        /// </summary>
        IEnumerable<IContextMessage> Messages { get; set; }

        /// <summary>
        /// The response payload, or null if no response data is needed.
        /// </summary>
        TPayload Payload { get; set; }

        /// <summary>
        /// Redeclared so that implementers are prompted to give a meaningful text form of the
        /// response.
        /// </summary>
        string ToString();
    }
}
