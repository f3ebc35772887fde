/*
 * Round-trips time zone names. An Olson id gives a display name, and that name maps back to the id
 * and to the POSIX TZ rule in short and expanded form. A POSIX offset, with optional transition
 * rules, is matched to a zone with the same rule. Unknown names and unmatched rules give null.
 */
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class IonTimeZoneInfoTests
    {
        [Fact]
        public void ZoneNameGivesItsOlsonIdAndPosixRule()
        {
            string name = IonTimeZoneInfo.OlsonToDisplayName("America/New_York", false);

            Assert.Equal("America/New_York", IonTimeZoneInfo.DisplayNameToOlson(name));
            // EST5EDT is five hours west of UTC, with daylight time from the second Sunday of
            // March (M3.2.0) to the first Sunday of November (M11.1.0).
            Assert.Equal("EST5EDT,M3.2.0,M11.1.0", IonTimeZoneInfo.DisplayNameToPosix(name));
            Assert.Equal("EST+05:00:00EDT+04:00:00,M3.2.0/02:00:00,M11.1.0/02:00:00", IonTimeZoneInfo.DisplayNameToPosixExpanded(name));
            Assert.Null(IonTimeZoneInfo.DisplayNameToPosix("No/Such_Zone"));
        }

        [Fact]
        public void PosixOffsetAndTransitionsFindAZoneWithTheSameRule()
        {
            // PSIA sends "+04:00:00,M3.5.0/3,M10.5.0" with the '+' removed: hours west of UTC.
            string central = IonTimeZoneInfo.PosixToDisplayName("-01:00:00", "M3.5.0", "M10.5.0/3");
            // With no transitions the offset alone picks a fixed zone; "-04:00:00" here yields a
            // zone four hours east of UTC, written <+04>-4.
            string fixedOffset = IonTimeZoneInfo.PosixToDisplayName("-04:00:00");

            Assert.StartsWith("CET-1CEST,M3.5.0,M10.5.0/3", IonTimeZoneInfo.DisplayNameToPosix(central));
            Assert.Equal("<+04>-4", IonTimeZoneInfo.DisplayNameToPosix(fixedOffset));
            // No zone has these April and September transitions with this offset, so null comes
            // back.
            Assert.Null(IonTimeZoneInfo.PosixToDisplayName("-01:00:00", "M4.1.0", "M9.1.0"));
        }
    }
}
