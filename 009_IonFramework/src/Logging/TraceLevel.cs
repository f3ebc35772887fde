namespace Ion.Framework.Logging
{
    /// <summary>
    /// Order matters. Values run by severity from Critical = 0 to Verbose = 5, and Internal is
    /// fixed at 6. Inserting a level in between renumbers every level after it.
    /// </summary>
    public enum TraceLevel
    {
        /// <summary>
        /// Critical messages
        /// </summary>
        Critical = 0,

        /// <summary>
        /// Error messages
        /// </summary>
        Error,

        /// <summary>
        /// Warnings
        /// </summary>
        Warn,

        /// <summary>
        /// Rudimentary information (configuration values etc.)
        /// </summary>
        Info,  

        /// <summary>
        /// Information of interest only to the developer.
        /// </summary>
        Debug,  

        /// <summary>
        /// Informational messages, may be very detailed - in performance critical regions, messages using trace verbose must not be built. 
        /// </summary>
        Verbose,

        /// <summary>
        /// Internal Logs which will be used by Logger and processes while the system is starting-up
        /// </summary>
        Internal = 6,

        /// <summary>
        /// Diagnostic traces, below verbose (the finest level a remote logger can be forced to)
        /// </summary>
        Diagnostic = 7
    }
}
