namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// The subsession is fixed at construction, while the destination is filled in later.
    /// </summary>
    internal class StreamState
    {
        MediaSubsession m_Subsession;
        /// <summary>
        /// Stays null until DestInfo is set, so readers must allow for no destination yet.
        /// </summary>
        Destination m_DestInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamState"/> class.
        /// </summary>
        internal StreamState(MediaSubsession subsession)
        {
            // Stored as given; a null subsession is not rejected.
            m_Subsession = subsession;
        }

        /// <summary>
        /// Gets the subsession.
        /// </summary>
        /// <value>
        /// The subsession.
        /// </value>
        internal MediaSubsession Subsession
        {
            get { return m_Subsession; }
        }

        /// <summary>
        /// Gets or sets the destination information.
        /// </summary>
        /// <value>
        /// The destination information.
        /// </value>
        internal Destination DestInfo
        {
            get { return m_DestInfo; }
            set { m_DestInfo = value; }
        }
    }
}
