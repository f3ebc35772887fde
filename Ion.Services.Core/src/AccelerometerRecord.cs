using Newtonsoft.Json;

namespace Ion.Services.Core
{
    /// <summary>
    /// Accelerometer sensor record
    /// </summary>
    public class AccelerometerRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// X acceleration
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y acceleration
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Z acceleration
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
            // The JSON is built by hand, not by Newtonsoft, so attributes on this class do not
            // affect it. The "o" format writes an ISO 8601 round-trip timestamp.
            return System.FormattableString.Invariant(
                $"{{ \"timestamp\": \"{Timestamp:o}\", \"x\": {X}, \"y\": {Y}, \"z\": {Z} }}");
        }

        #endregion
    }

    /// <summary>
    /// Units used in accelerometer sensor record
    /// </summary>
    public class AccelerometerRecordUnits
    {
        /// <summary>
        /// X value
        /// </summary>
        [JsonProperty]
        public static string X
        {
            // The unit string for the matching X, Y and Z values written by AccelerometerRecord,
            // as static members marked for Newtonsoft output.
            get { return "m/s²"; }
        }

        /// <summary>
        /// Y value
        /// </summary>
        [JsonProperty]
        public static string Y
        {
            get { return "m/s²"; }
        }

        /// <summary>
        /// Z value
        /// </summary>
        [JsonProperty]
        public static string Z
        {
            get { return "m/s²"; }
        }
    }
}
