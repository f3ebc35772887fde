// Ignore Spelling: Sps

namespace Ion.Services.ThirdParties.SpsProtocol
{
    /// <summary>
    /// Contains constants for all known SPS commands
    /// </summary>
    public class SpsCommands
    {
        /// <summary>
        /// Read access
        /// </summary>
        public const string READ_REQUEST = "MO";

        /// <summary>
        /// Write access
        /// </summary>
        public const string WRITE_REQUEST = "MS";

        /// <summary>
        /// Answer a read request
        /// </summary>
        public const string READ_RESPONSE = "mo";

        /// <summary>
        /// Answer a write request
        /// </summary>
        public const string WRITE_RESPONSE = "ms";
    }
}
