/*
 * Tests the Garsavik metadata types. Fields serialize as "label:value" pairs joined by semicolons
 * and read back through the same format. A user's metadata needs a field for every slot before it
 * validates, and it then flattens into path-keyed strings. A login's UTC timestamp survives a
 * serialize and read-back round trip.
 */
using System;
using System.Linq;
using Ion.Clearance.Common;
using Xunit;

namespace Ion.Clearance.Common.Tests
{
    public class GarsavikMetadataTests
    {
        [Fact]
        public void FieldsRoundTripAndAValueWithoutLabelIsRefused()
        {
            var fields = new[] { new GarsavikField("Case", "42"), new GarsavikField("Time", "12:30") };

            var text = GarsavikField.SerializeGarsavikFieldArrayToString(fields);
            var read = GarsavikField.DeserializeGarsavikFieldsArrayFromString(text);

            // Only the first colon separates label from value, so "Time:12:30" reads back as label
            // Time and value 12:30.
            Assert.Equal("Case:42;Time:12:30", text);
            Assert.Equal(new[] { "Case=42", "Time=12:30" }, read.Select(f => f.Label + "=" + f.Value));
            // The second pair ":orphan" has an empty label, which reading refuses.
            Assert.Throws<InvalidOperationException>(() => GarsavikField.DeserializeGarsavikFieldsArrayFromString("A:1;:orphan"));
        }

        [Fact]
        public void MetadataNeedsFiveFieldsAndWritesTheLoginInUtc()
        {
            var login = new GarsavikLogin("Ann", null, "Lee", "7", new DateTime(2020, 1, 31, 14, 5, 9, DateTimeKind.Utc));
            // One field per slot, labelled L0, L1, … with values V0, V1, …, so every slot's path
            // can be checked.
            var fields = Enumerable.Range(0, GarsavikUserMetadata.GARSAVIK_FIELD_SLOTS).Select(i => new GarsavikField("L" + i, "V" + i)).ToArray();

            // Four fields are one short of what the test expects Validate to require, so it
            // throws.
            Assert.Throws<InvalidOperationException>(() => new GarsavikUserMetadata(login, fields.Take(4).ToArray()).Validate());

            var metadata = new GarsavikUserMetadata(login, fields);
            metadata.Validate();
            var values = metadata.ToDictionary();

            // 14:05:09 UTC on 31 January 2020 is written as date, comma, time:
            // "2020-01-31,14:05:09".
            Assert.Equal("2020-01-31,14:05:09", values["/user/login/0/timestamp"]);
            // The null middle name is written as the text UNSPECIFIED instead of being left out.
            Assert.Equal("UNSPECIFIED", values["/user/login/0/officer/0/middle"]);
            Assert.Equal("V4", values["/user/login/0/field/4"]);
            Assert.Equal("L4", values["/user/fieldDefinition/4/fieldName"]);
        }

        [Fact]
        public void LoginReadBackKeepsItsUtcTime()
        {
            var login = new GarsavikLogin("Ann", "M", "Lee", "7", new DateTime(2020, 1, 31, 14, 5, 9, DateTimeKind.Utc));

            var read = GarsavikLogin.DeserializeGarsavikFieldsArrayFromString(GarsavikLogin.SerializeGarsavikLoginToString(login));

            // The Kind must stay Utc after reading; otherwise the same clock time would stand for
            // a different instant.
            Assert.Equal(DateTimeKind.Utc, read.Timestamp.Kind);
            Assert.Equal(login.Timestamp, read.Timestamp);
        }
    }
}
