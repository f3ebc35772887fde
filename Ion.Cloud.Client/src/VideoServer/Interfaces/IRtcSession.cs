/*
 * Contract for an RTC session that is opened with ICE server strings and exchanges an SDP offer
 * and answer as strings.
 */
using System.Collections.Generic;

namespace Ion.Cloud.Client.VideoServer.Interfaces
{
    public interface IRtcSession
    {
        void Open(IEnumerable<string> iceServers);

        void Close();

        string CreateOffer();

        void SetAnswer(string sdp);
    }
}
