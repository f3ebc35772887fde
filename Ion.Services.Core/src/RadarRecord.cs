using Newtonsoft.Json;

namespace Ion.Services.Core
{
    /// <summary>
    /// Radar sensor record
    /// </summary>
    public class RadarRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// Distance
        /// </summary>
        public int Distance { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Method that converts the data to JSON format
        /// </summary>
        /// <returns></returns>
        public override string ToJson()
        {
            // Distance is an integer, written without decimals, in the unit given by
            // RadarRecordUnits.
            return
                $"{{ \"timestamp\": \"{Timestamp:o}\", \"distance\": {Distance} }}";
        }

        #endregion
    }

    /// <summary>
    /// Units used in radar sensor record
    /// </summary>
    public class RadarRecordUnits
    {
        /// <summary>
        /// Distance value
        /// </summary>
        [JsonProperty]
        public static string Distance
        {
            // Distance in RadarRecord is in this unit.
            get { return "mm"; }
        }
    }
}
