namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Longitude and latitude location of the device.
    /// </summary>
    public class Position
    {
        /// <summary>
        /// Latitude (different natural units; originally calculations were in radians units, must be converted to degrees when sending request).
        /// </summary>
        public double Latitude { get; internal set; }

        /// <summary>
        /// Longitude (different natural units; originally calculations were in radians units, must be converted to degrees when sending request).
        /// </summary>
        public double Longitude { get; internal set; }
    }
}
