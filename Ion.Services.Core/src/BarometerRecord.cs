using Newtonsoft.Json;

namespace Ion.Services.Core
{
    /// <summary>
    /// Barometer sensor record
    /// </summary>
    public class BarometerRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// Pressure
        /// </summary>
        public double Pressure { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Method that converts the data to JSON format
        /// </summary>
        /// <returns></returns>
        public override string ToJson()
        {
            // Built by hand like the other records. Pressure is written as a bare number whose
            // unit is given by BarometerRecordUnits.
            return
                $"{{ \"timestamp\": \"{Timestamp:o}\", \"pressure\": {Pressure.ToString(System.Globalization.CultureInfo.InvariantCulture)} }}";
        }

        #endregion
    }

    /// <summary>
    /// Units used in barometer sensor record
    /// </summary>
    public class BarometerRecordUnits
    {
        /// <summary>
        /// Pressure value
        /// </summary>
        [JsonProperty]
        public static string Pressure
        {
            // Pressure in BarometerRecord is in this unit.
            get { return "hPa"; }
        }
    }
}
