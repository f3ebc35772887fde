/*
 * Diagnostic action codes for the Rinno protocol, kept as string constants: "1", "3" and the
 * letter-prefixed codes "F1" through "F8".
 */
namespace Ion.Services.Core.RinnoProtocol
{
    static class DiagnosticAction
    {
        public const string GetAllData = "1";
        public const string RebootByReset = "3";
        public const string TestSequence1 = "F1";
        public const string TestSequence2 = "F2";
        public const string LightsOnMode1 = "F3";
        public const string LightsOnMode3 = "F4";
        public const string LightsOff = "F5";
        public const string TestButtons = "F6";
        public const string ToggleBatteryLed = "F7";
        public const string GetSummaryData = "F8";
    }
}
