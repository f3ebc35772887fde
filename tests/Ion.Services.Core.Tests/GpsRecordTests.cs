using System;
using Ion.Framework;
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

            // JObject.Parse throws on invalid JSON, so parsing alone checks the record.
            JObject json = JObject.Parse(record.ToJson());

            // While searching, the position is written as a JSON null.
            Assert.Equal(JTokenType.Null, json["latitude"].Type);
            Assert.Equal("Searching", (string)json["status"]);
        }
    }
}
