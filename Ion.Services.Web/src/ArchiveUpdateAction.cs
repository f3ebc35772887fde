namespace Ion.Services.Web
{
    using System;

    /// <summary>
    /// Archive update action
    /// </summary>
    internal class ArchiveUpdateAction
    {
        /// <summary>
        /// Update enum
        /// </summary>
        public enum UpdateAction
        {
            /// <summary>
            /// No change
            /// </summary>
            NoChange,

            /// <summary>
            /// add object
            /// </summary>
            Added,

            /// <summary>
            /// remove object
            /// </summary>
            Removed,

            /// <summary>
            /// initialization
            /// </summary>
            Initialized
        }

        /// <summary>
        /// Get or set Update action
        /// </summary>
        public UpdateAction Action { get; set; }
    }
}
