namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Device connection info
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// ONVIF camera information, used for connection to Network Cameras.
        /// </summary>
        public OnvifCamera OnvifCamera { get; internal set; }
    }
}
