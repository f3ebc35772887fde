using Newtonsoft.Json;

namespace Ion.Services.Core
{
    /// <summary>
    /// Gyroscope sensor record
    /// </summary>
    public class GyroscopeRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// X rate
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y rate
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Z rate
        /// </summary>
        public double Z { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Method that converts the data to JSON format
        /// </summary>
        /// <returns></returns>
        public override string ToJson()
        {
            // Same layout as the accelerometer record. X, Y and Z are rates in the units given by
            // GyroscopeRecordUnits.
            return
                System.FormattableString.Invariant($"{{ \"timestamp\": \"{Timestamp:o}\", \"x\": {X}, \"y\": {Y}, \"z\": {Z} }}");
        }

        #endregion
    }

    /// <summary>
    /// Units used in gyroscope sensor record
    /// </summary>
    public class GyroscopeRecordUnits
    {
        /// <summary>
        /// X value
        /// </summary>
        [JsonProperty]
        public static string X
        {
            // X, Y and Z in GyroscopeRecord are in this unit.
            get { return "rad/s"; }
        }

        /// <summary>
        /// Y value
        /// </summary>
        [JsonProperty]
        public static string Y
        {
            get { return "rad/s"; }
        }

        /// <summary>
        /// Z value
        /// </summary>
        [JsonProperty]
        public static string Z
        {
            get { return "rad/s"; }
        }
    }
}
