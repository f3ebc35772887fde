using Newtonsoft.Json;

namespace Ion.Services.Core
{
    /// <summary>
    /// Orientation sensor record
    /// </summary>
    public class OrientationRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// Pan value
        /// </summary>
        public double Pan { get; set; }

        /// <summary>
        /// Tilt value
        /// </summary>
        public double Tilt { get; set; }

        /// <summary>
        /// Roll value
        /// </summary>
        public double Roll { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Method that converts the data to JSON format
        /// </summary>
        /// <returns></returns>
        public override string ToJson()
        {
            // Pan, tilt and roll are written as bare numbers in the units given by
            // OrientationRecordUnits.
            return
                System.FormattableString.Invariant($"{{ \"timestamp\": \"{Timestamp:o}\", \"pan\": {Pan}, \"tilt\": {Tilt}, \"roll\": {Roll} }}");
        }

        #endregion
    }

    /// <summary>
    /// Units used in orientation sensor record
    /// </summary>
    public class OrientationRecordUnits
    {
        /// <summary>
        /// Pan value
        /// </summary>
        [JsonProperty]
        public static string Pan
        {
            // Pan, Tilt and Roll in OrientationRecord are in this unit.
            get { return "deg"; }
        }

        /// <summary>
        /// Tilt value
        /// </summary>
        [JsonProperty]
        public static string Tilt
        {
            get { return "deg"; }
        }

        /// <summary>
        /// Roll value
        /// </summary>
        [JsonProperty]
        public static string Roll
        {
            get { return "deg"; }
        }
    }
}
