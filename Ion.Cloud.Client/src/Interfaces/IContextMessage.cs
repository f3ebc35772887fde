namespace Ion.Cloud.Client.Interfaces
{
    using System;

    /// <summary>
    /// Represents a context message generated during command execution.
    /// </summary>
    public interface IContextMessage
    {
        DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets a developer-facing message that is not localized.
        /// </summary>
        string MessageCode { get; }

        /// <summary>
        /// Parameters attached to MessageCode, kept apart from the code itself.
        /// </summary>
        IContextMessageParameters MessageParameters { get; }
    }
}
