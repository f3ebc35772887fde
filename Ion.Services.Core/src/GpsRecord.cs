using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Ion.Framework;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Ion.Services.Core
{
    /// <summary>
    /// GPS sensor record
    /// </summary>
    public class GpsRecord : MetadataRecord
    {
        #region Properties

        /// <summary>
        /// The status
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter), typeof(CamelCaseNamingStrategy))]
        public GpsStatus Status { get; set; }

        /// <summary>
        /// The latitude in degrees
        /// </summary>
        public double? Latitude { get; set; }

        /// <summary>
        /// The longitude in degrees
        /// </summary>
        public double? Longitude { get; set; }

        /// <summary>
        /// The altitude in meters
        /// </summary>
        public double? Altitude { get; set; }

        /// <summary>
        /// The speed in meters per second
        /// </summary>
        public double? Speed { get; set; }

        /// <summary>
        /// The acceleration in meters per second per second
        /// </summary>
        [JsonIgnore]
        public double? Acceleration { get; set; }

        /// <summary>
        /// The accuracy in meters
        /// </summary>
        public double? Accuracy { get; set; }

        /// <summary>
        /// The course in degrees
        /// </summary>
        public double? Course { get; set; }

        /// <summary>
        /// The number of satellites
        /// </summary>
        [JsonIgnore]
        public int? Satellite { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Method that converts the data to JSON format
        /// </summary>
        /// <returns></returns>
        public override string ToJson()
        {
            // Acceleration and Satellite are written here even though JsonIgnore leaves them out
            // of Newtonsoft output. Status is written by its enum name, not the camelCase form the
            // converter gives.
            return
                $"{{ \"timestamp\": \"{Timestamp:o}\", \"status\": \"{Status}\", " +
                $"\"latitude\": {JsonValue(Latitude)}, \"longitude\": {JsonValue(Longitude)}, \"altitude\": {JsonValue(Altitude)}, " +
                $"\"speed\": {JsonValue(Speed)}, \"acceleration\": {JsonValue(Acceleration)}, \"accuracy\": {JsonValue(Accuracy)}, " +
                $"\"course\": {JsonValue(Course)}, \"satellite\": {JsonValue(Satellite)} }}";
        }

        private static string JsonValue(IFormattable value)
        {
            return value == null ? "null" : value.ToString(null, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Method that converts the data to GPX format
        /// </summary>
        /// <returns></returns>
        public string ToGpx()
        {
            // A null nullable value is interpolated as empty text. The ticks element keeps the
            // full timestamp precision, which the text time may not show.
            if (Latitude == null || Longitude == null) return string.Empty;
            return
                FormattableString.Invariant($"<trkpt lat='{Latitude}' lon='{Longitude}'><time>{Timestamp:o}</time>") +
                FormattableString.Invariant($"<magvar>{Course}</magvar><ele>{Altitude}</ele><sat>{Satellite}</sat>") +
                FormattableString.Invariant($"<extension><speed>{Speed}</speed><acc>{Acceleration}</acc><status>{Status}</status>") +
                FormattableString.Invariant($"<ticks>{Timestamp.Ticks}</ticks><accuracy>{Accuracy}</accuracy></extension>") +
                $"</trkpt>";
        }

        /// <summary>
        /// Method that converts the records to GPX file format
        /// </summary>
        /// <returns></returns>
        public static string ToGpxFile(IEnumerable<IMetadataRecord2> records, string deviceName, string authorName)
        {
            // Set filename
            var metadataFolder = "/mnt/media_rw/mmcblk1/IonMetadataArchive/";
            // The file name contains the UTC time in "o" format, so each call creates a new file
            // in the fixed archive folder.
            var filename = Path.Combine(metadataFolder, $"gps.export.{DateTime.UtcNow:o}.gpx");

            // Open file stream
            using (var fs = new StreamWriter(filename, false, Encoding.UTF8))
            {
                // Write header metadata
                fs.WriteLine("<gpx xmlns=\"http://www.topografix.com/GPX/1/1\" version=\"1.1\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
                // These opening elements must stay in step with the closing tags written after the
                // loop.
                fs.WriteLine($"<metadata>");
                fs.WriteLine($"<name>{deviceName}</name>");
                fs.WriteLine($"<author><name>{authorName}</name></author>");
                fs.WriteLine($"<time>{DateTime.UtcNow:o}</time>");
                fs.WriteLine($"</metadata>");
                fs.WriteLine($"<trk>");
                fs.WriteLine($"<trkseg>");
 
                foreach (var record in records)
                {
                    // Check for GPS Record
                    var gps = record as GpsRecord;
                    // Records that are not GpsRecord are skipped. If no records match, the file
                    // still has an empty trkseg.
                    if (gps == null) continue;

                    // Write
                    fs.WriteLine(gps.ToGpx());
                }

                // Write footer metadata
                fs.WriteLine($"</trkseg>");
                fs.WriteLine($"</trk>");
                fs.WriteLine($"</gpx>");
            }

            // Finished
            return filename;
        }

        #endregion
    }

    /// <summary>
    /// Units used in GPS sensor record
    /// </summary>
    public class GpsRecordUnits
    {
        /// <summary>
        /// Latitude value
        /// </summary>
        [JsonProperty]
        public static string Latitude
        {
            // Units for the matching GpsRecord values. Acceleration and Satellite have no entry
            // here.
            get { return "deg"; }
        }

        /// <summary>
        /// Longitude value
        /// </summary>
        [JsonProperty]
        public static string Longitude
        {
            get { return "deg"; }
        }

        /// <summary>
        /// Altitude value
        /// </summary>
        [JsonProperty]
        public static string Altitude
        {
            get { return "m"; }
        }

        /// <summary>
        /// Speed value
        /// </summary>
        [JsonProperty]
        public static string Speed
        {
            get { return "m/s"; }
        }

        /// <summary>
        /// Accuracy value
        /// </summary>
        [JsonProperty]
        public static string Accuracy
        {
            get { return "m"; }
        }

        /// <summary>
        /// Course value
        /// </summary>
        [JsonProperty]
        public static string Course
        {
            get { return "deg"; }
        }
    }
}
