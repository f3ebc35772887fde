/*
 * Declares the enumerations for a data source's connection state, decoder errors, media type and
 * source type.
 */
namespace VelmeRio
{
    #region Public Enumerations

    public enum DataSourceConnectionStatus
    {
        Disabled,
        Initialising,
        Connecting,
        Connected,
        ConnectionLost,
        Disconnecting,
        Disconnected,
        Error,
    }




    public enum DataSourceDecoderError
    {
        Ok,
        /// <summary>
        /// These names all equal Ok, so a switch can use only one of them, and ToString on zero may
        /// return any of them.
        /// </summary>
        NERR_NoError = Ok,
        DECODER_NO_ERROR = Ok,
        DSDE_NO_ERROR = Ok,
        DecoderInitializationFailed,
        DecoderNotStarted,
        DecoderError,
        DecoderStalling,
        DecoderStalled,
        DecoderStopping,
        GpuOutOfMemory
    }




    public enum DataSourceMediaType
    {
        /// <summary>
        /// Zero is AUTO, so an unset field reads as AUTO.
        /// </summary>
        AUTO = 0,
        H264 = 1,
        H265 = 2,
        MJPEG = 3,
        HTML = 4,
    }




    public enum DataSourceType
    {
        Unknown,

        VideoOnvif,
        VideoRtsp,
        VideoRtp,
        VideoHttp,
        VideoMilestone,
        VideoFile,

        ImageCarousel,
        WebContent,
    }
    #endregion
}
