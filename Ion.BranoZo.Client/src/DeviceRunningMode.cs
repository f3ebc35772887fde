namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Enumeration to request Device Start or Device Stop
    /// </summary>
    public enum DeviceRunningMode
    {
        /// <summary>
        /// Start is the zero value, so a default-initialized field means Start.
        /// </summary>
        Start,
        Stop
    }
}
