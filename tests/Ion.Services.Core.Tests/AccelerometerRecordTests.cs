/*
 * Checks that AccelerometerRecord.ToJson writes its numbers with a decimal point and its timestamp
 * in round-trip UTC form even when the thread culture uses a comma, then puts the caller's culture
 * back.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The metadata record's JSON, as the metadata recorder hands it out.
    /// </summary>
    public class AccelerometerRecordTests
    {
        [Fact]
        public void JsonKeepsDecimalPointUnderCommaCulture()
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            // fr-FR formats 1.5 as "1,5", so a culture-dependent conversion would break the
            // expected JSON.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                var record = new AccelerometerRecord { Timestamp = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc), X = 1.5, Y = -0.25, Z = 9.81 };
                Assert.Equal("{ \"timestamp\": \"2024-01-02T03:04:05.0000000Z\", \"x\": 1.5, \"y\": -0.25, \"z\": 9.81 }", record.ToJson());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }
    }
}
