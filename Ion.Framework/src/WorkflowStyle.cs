namespace Ion.Framework
{
    /// <summary>
    /// RunOnce is 0, so it is the value of an unset field.
    /// </summary>
    public enum WorkflowStyle
    {
        RunOnce,
        Continuous,
        /// <summary>
        /// Driven by the software (started and stopped by its owner).
        /// </summary>
        Software,
        // Members other parts name.
        EventDriven = 3,
    }
}
