using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ion.Services.Core.Tests
{
    public class GpsRecordTests
    {
        [Fact]
        public void RecordWithoutFixIsValidJson()
        {
            // While the receiver searches, the position values are not known yet.
            GpsRecord record = new GpsRecord { Timestamp = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc), Status = GpsStatus.Searching };

            JObject json = JObject.Parse(record.ToJson());

            Assert.Equal(JTokenType.Null, json["latitude"].Type);
            Assert.Equal("Searching", (string)json["status"]);
        }

        [Fact]
        public void EmulatedTrackIsReadAlikeOnACommaDecimalLocale()
        {
            // The emulator reads the track of the working folder: it looks for the Windows path,
            // which here is a file name, and loads it as a URI, which here is gps.coord.gpx.
            const string track = "<gpx><trk><trkseg><trkpt lat=\"45.5\" lon=\"-73.25\"><magvar>12.5</magvar></trkpt></trkseg></trk></gpx>";
            File.WriteAllText(".\\gps.coord.gpx", track);
            File.WriteAllText("gps.coord.gpx", track);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            ConfigurationSettings.GetInstance().SetGlobalArgument("-gps", string.Empty);
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                GpsManager manager = (GpsManager)Activator.CreateInstance(typeof(GpsManager), true);
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                // With the stop already signalled, the sampling reads the first point and returns.
                ((ManualResetEvent)typeof(GpsManager).GetField("m_GpsPollResetEvent", flags).GetValue(manager)).Set();
                typeof(GpsManager).GetMethod("GpsSamplingThread", flags).Invoke(manager, null);

                IGpsPosition position = manager.GpsPosition;
                Assert.Equal("45.5 -73.25 12.5", string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", position.Latitude, position.Longitude, position.Heading));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                ConfigurationSettings.GetInstance().SetGlobalArgument("-gps", null);
                File.Delete(".\\gps.coord.gpx");
                File.Delete("gps.coord.gpx");
            }
        }
    }
}
