namespace Ion.Services.Web
{
    using System;

    /// <summary>
    /// Snapshot uri
    /// </summary>
    internal class SnapshotUri
    {
        /// <summary>
        /// Expiration time
        /// </summary>
        public DateTime Expire
        {
            // When this snapshot URI stops being valid.
            get;
            set;
        }
    }
}
