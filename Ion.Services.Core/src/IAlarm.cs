using System;

namespace Ion.Services.Core
{
    /// <summary>
    /// Alarm interface
    /// </summary>
    public interface IAlarm
    {
        /// <summary>
        /// Gets the title.
        /// </summary>
        string Title { get; }
        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        DateTime Timestamp { get; }
        
    }
}
