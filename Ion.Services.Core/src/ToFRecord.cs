using Newtonsoft.Json;

namespace Ion.Services.Core
{
    /// <summary>
    /// ToF sensor record
    /// </summary>
    public class ToFRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// X + direction value
        /// </summary>
        public int XPos { get; set; }

        /// <summary>
        /// X - direction value
        /// </summary>
        public int XNeg { get; set; }

        /// <summary>
        /// Y + direction value
        /// </summary>
        public int YPos { get; set; }

        /// <summary>
        /// Y - direction value
        /// </summary>
        public int YNeg { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Method that converts the data to JSON format
        /// </summary>
        /// <returns></returns>
        public override string ToJson()
        {
            // The four directional integers are written with camelCase keys, in the units given by
            // ToFRecordUnits.
            return
                $"{{ \"timestamp\": \"{Timestamp:o}\", \"xPos\": {XPos}, \"xNeg\": {XNeg}, \"yPos\": {YPos}, \"yNeg\": {YNeg} }}";
        }

        #endregion
    }

    /// <summary>
    /// Units used in ToF sensor record
    /// </summary>
    public class ToFRecordUnits
    {
        /// <summary>
        /// XPos value
        /// </summary>
        [JsonProperty]
        public static string XPos
        {
            // All four ToFRecord directions use this unit.
            get { return "mm"; }
        }

        /// <summary>
        /// XNeg value
        /// </summary>
        [JsonProperty]
        public static string XNeg
        {
            get { return "mm"; }
        }

        /// <summary>
        /// YPos value
        /// </summary>
        [JsonProperty]
        public static string YPos
        {
            get { return "mm"; }
        }

        /// <summary>
        /// YNeg value
        /// </summary>
        [JsonProperty]
        public static string YNeg
        {
            get { return "mm"; }
        }
    }
}
