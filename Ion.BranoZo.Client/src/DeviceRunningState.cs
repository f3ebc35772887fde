namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Device Running State
    /// </summary>
    public enum DeviceRunningState
    {
        /// <summary>
        /// Running is the zero value, so a default-initialized field reads as Running.
        /// </summary>
        Running,
        Stopped
    }
}
