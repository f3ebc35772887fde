using Newtonsoft.Json;

namespace Ion.Services.Core
{
    /// <summary>
    /// Magnetometer sensor record
    /// </summary>
    public class MagnetometerRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// X value
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y value
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Z value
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
            // Same layout as the accelerometer record, in the units given by
            // MagnetometerRecordUnits.
            return
                System.FormattableString.Invariant($"{{ \"timestamp\": \"{Timestamp:o}\", \"x\": {X}, \"y\": {Y}, \"z\": {Z} }}");
        }

        #endregion
    }

    /// <summary>
    /// Units used in magnetometer sensor record
    /// </summary>
    public class MagnetometerRecordUnits
    {
        /// <summary>
        /// X value
        /// </summary>
        [JsonProperty]
        public static string X
        {
            // X, Y and Z in MagnetometerRecord are in this unit.
            get { return "nT"; }
        }

        /// <summary>
        /// Y value
        /// </summary>
        [JsonProperty]
        public static string Y
        {
            get { return "nT"; }
        }

        /// <summary>
        /// Z value
        /// </summary>
        [JsonProperty]
        public static string Z
        {
            get { return "nT"; }
        }
    }
}
