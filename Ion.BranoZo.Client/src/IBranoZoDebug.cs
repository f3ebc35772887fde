/*
 * Declares a settable debug flag plus endpoint listing and per-source streaming endpoint lookup.
 */
using System.Collections.Generic;

namespace Ion.BranoZo.Client
{
    public interface IBranoZoDebug
    {
        bool IsDebugEnabled { get; set; }

        List<string> GetEndpoints();

        string GetStreamingEndpoint(string deviceId, string videoSourceId, string profileId);
    }
}
