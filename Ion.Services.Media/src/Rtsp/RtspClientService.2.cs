namespace Ion.Services.Media.Rtsp
{
    using System.ComponentModel;

    using Ion.Framework;
    using Ion.Framework.Http;
    using Ion.Framework.Http.Header;
    using Ion.Framework.Service;
    using Ion.Framework.Data;
    using Ion.Framework.DirectoryServices;
    using Ion.Framework.Helpers;

    using System.Runtime.CompilerServices;

    /// <summary>
    /// Unlike the media services, this service declares no ServiceCategory.
    /// </summary>
    [ServiceIdentifier("RtspClientService")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.RtspClientServiceConfiguration, Ion.Services.Media")]
    [DisplayName("Rtsp Client Service")]
    [Description("This is the Rtsp Client Service")]
    [HealthCheck("RtspClientService", "RTSP Client Service", "internalservice", "Internal Services")]
    public sealed class RtspClientService : BaseService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RtspClientService()
        {
        }

        /// <summary>
        /// Send the Rtcp report command every 2s
        /// </summary>
        [Property(ComponentAttributeName = "#.sendrtcpreports", IsPublic = true, ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "RtspClientService", IsCodeDefined = true)]
        public bool SendRtcpReports
        {
            // Always reads true, and writes are discarded. ReadAccess and WriteAccess are both 4.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        #region Method implementation (public)

        /// <summary>
        /// Called when initializing a service. This method initializes the DAL.
        /// </summary>
        /// <param name="resetConfiguration">Reset the service configuration</param>
        /// <param name="toDefault">To the default service configuration</param>
        /// <returns>On if any input parameter was changed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            // Always reports a change, whatever the reset flags are.
            return true;
        }

        /// <summary>
        /// Initialize the service. 
        /// This method is called AFTER InitializeDatabase. It is used to perform tasks BEFORE 
        /// the service is registered with the engine. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Initialize()
        {
            // Always succeeds, so the service goes on to Validate and registration.
            return true;
        }

        /// <summary>
        /// Called before service is disposed. This method ends and shutdowns the service.
        /// Allows for final clean up, work, and saving volatile data to configuration before shutdown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Shutdown() 
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate()
        {
            // Always succeeds, so nothing here ever blocks registration.
            return true;
        }

        #endregion
    }
}
