/*
 * Holds one RTSP session's ID, presentation URL and track ID, fixed at construction, with a list
 * of per-stream state.
 */
using System.Collections.Generic;

namespace Ion.Services.Media.Rtsp
{
    internal class SessionState
    {
        string m_SessionId = string.Empty;
        string m_PresentationUrl = string.Empty;
        string m_TrackId = string.Empty;
        /// <summary>
        /// Never replaced after construction, so callers add StreamState entries through the list
        /// StreamStateList returns.
        /// </summary>
        List<StreamState> m_StreamStateList = new  List<StreamState>();

        /// <summary>
        /// Stores the arguments unchecked; a null argument replaces the empty-string default.
        /// </summary>
        internal SessionState(string sessionId, string presentationUrl, string trackId)
        {
            m_SessionId = sessionId;
            m_PresentationUrl = presentationUrl;
            m_TrackId = trackId;
        }

        internal string SessionId
        {
            get { return m_SessionId; }
        }

        internal string PresentationUrl
        {
            get { return m_PresentationUrl; }
        }

        internal string TrackId
        {
            get { return m_TrackId; }
        }
        internal List<StreamState> StreamStateList
        {
            get { return m_StreamStateList; }
        }
    }
}
