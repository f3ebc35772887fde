namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Cloud Environment to which to connect
    /// </summary>
    public enum CloudEnvironment
    {
        /// <summary>
        /// Dev is an alias with the same value as Development, so the two names compare equal.
        /// </summary>
        Development,
        DevelopmentOld,
        QA,
        QAOld,
        Staging,
        Production,
        // Member other parts name.
        Dev = Development
    }
}
