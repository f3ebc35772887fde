using Ion.Framework;
using System.Net;
using System.Diagnostics;

namespace Ion.Services.Core
{
    /// <summary>
    /// Metadata streaming source class
    /// </summary>
    public class MetadataStreamSource : IMetadataStreamingSource
    {
        #region Variables

        /// <summary>
        /// Variable that indicates if this is the first message
        /// </summary>
        private bool _firstMessage = true;

        /// <summary>
        /// Variable that holds the stop watch 
        /// </summary>
        private Stopwatch _stopWatch = new Stopwatch();

        /// <summary>
        /// Variable that holds the sequence number
        /// </summary>
        private int _sequenceNumber = -1;

        /// <summary>
        /// Lock object
        /// </summary>
        private object _lockObject = new object();

        #endregion

        #region Properties

        /// <summary>
        /// Property that holds the source id
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// Property that holds the source provider
        /// </summary>
        public MetadataProvider Provider { get; internal set; }

        /// <summary>
        /// Property that holds the endpoint
        /// </summary>
        public IPEndPoint Endpoint { get; internal set; }

        /// <summary>
        /// Property that holds the video input
        /// </summary>
        public string VideoInput { get; internal set; }

        /// <summary>
        /// Property that holds the session id
        /// </summary>
        public string SessionId { get; internal set; }

        /// <summary>
        /// Property that holds the RTP interleaved channel id
        /// </summary>
        public byte RtpChannel { get; internal set; }

        /// <summary>
        /// Property that indicates if the source is started
        /// </summary>
        public bool IsStarted
        {
            get;
            set;
        }

        /// <summary>
        /// Event delegate for metadata
        /// </summary>
        public event MetadataData OnMetadataData;

        /// <summary>
        /// Get next sequence number
        /// </summary>
        public uint GetNextSeqNumber
        {
            get
            {
                // Sequence numbers run from 0 to 32767 and then wrap to 0. The first read returns
                // 0. This getter takes no lock.
                if(_sequenceNumber == 32767)
                {
                    _sequenceNumber = -1;
                }

                return (uint)++_sequenceNumber;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The id</param>
        /// <param name="provider">The provider</param>
        /// <param name="videoInput">The video input</param>
        /// <param name="endpoint">The endpoint</param>
        public MetadataStreamSource(string id, MetadataProvider provider, string videoInput, IPEndPoint endpoint)
        {
            // Endpoint form of the source. SessionId stays null and RtpChannel stays 0.
            Id = id;
            Provider = provider;
            Endpoint = endpoint;
            VideoInput = videoInput;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The id</param>
        /// <param name="provider">The provider</param>
        /// <param name="videoInput">The video input</param>
        /// <param name="sessionId">The session id</param>
        /// <param name="rtpChannel">The RTP interleaved channel id</param>
        public MetadataStreamSource(string id, MetadataProvider provider, string videoInput, string sessionId, byte rtpChannel)
        {
            // Session form of the source, using an RTP interleaved channel. Endpoint stays null.
            Id = id;
            Provider = provider;
            SessionId = sessionId;
            RtpChannel = rtpChannel;
            VideoInput = videoInput;
        }

        /// <summary>
        /// Method that starts the source
        /// </summary>
        public void Start()
        {
            // Start and Stop only set the flag. SendData does not check it.
            IsStarted = true;
        }

        /// <summary>
        /// Method that stops the source
        /// </summary>
        public void Stop()
        {
            IsStarted = false;
        }

        /// <summary>
        /// Method that sends metadata data
        /// </summary>
        /// <param name="data">The data</param>
        public void SendData(string data)
        {
            // The first message always carries time 0 and starts the stopwatch. Later messages
            // carry milliseconds since that first message, e.g. a send 250 ms later carries 250.
            var currentTime = 0L;

            // The handler is invoked while the lock is held, so one source delivers one message at
            // a time, in timestamp order.
            lock (_lockObject)
            {
                // First time to call this 
                if (_firstMessage)
                {
                    _firstMessage = false;
                    _stopWatch.Start();
                }
                else
                {
                    // Get timestamp
                    currentTime = _stopWatch.ElapsedMilliseconds;
                }

                // Notify
                if (OnMetadataData != null)
                    OnMetadataData(Id, currentTime, data);
            }
        }
    }
 
    #endregion
}
