using System.Collections.Generic;

namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// Client state information pertinent to the RTSP client server.
    /// </summary>
    internal sealed class RtspClientState
    {
        #region Members

        /// <summary>
        /// Keys are session ids; Dictionary uses ordinal comparison and refuses a duplicate key on
        /// Add, while the indexer replaces the existing session.
        /// </summary>
        Dictionary<string, SessionState> m_SessionStateDictionary = new Dictionary<string, SessionState>();

        #endregion

        #region Ctor.

        /// <summary>
        /// Initializes a new instance of the <see cref="RtspClientState"/> class.
        /// </summary>
        public RtspClientState()
        {
        }

        #endregion

        /// <summary>
        /// Returns the live dictionary, so callers add and remove sessions directly; there is no
        /// locking here.
        /// </summary>
        internal Dictionary<string, SessionState> SessionStateDictionary
        {
            get { return m_SessionStateDictionary; }
        }
    }
}
