/*
 * Reported display state: Frequency 900 and a list of outputs.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System
{
    public sealed class SystemDisplayV1Reported : BaseReportedProperty<SystemDisplayV1Reported>
    {
        public override int Frequency { get; set; } = 900;

        /// <summary>
        /// Starts empty, and the private setter means callers edit this list in place.
        /// </summary>
        public List<SystemDisplayV1Display> Displays { get; private set; } = new List<SystemDisplayV1Display>();
    }
}
