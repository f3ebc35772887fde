/*
 * Holds the outcome of a JPEG upload as a success flag, a string error code and an accompanying
 * parameter string.
 */
namespace Ion.Services.Media.JpegUpload
{
    public class JpegUploadResult
    {
        public const string ErrorSuccess = "E_SUCCESS";
        public const string ErrorNoVideoInput = "E_NOVIDEOINPUT";
        public const string ErrorJpegEncodedNotEnabled = "E_JPEGENCODERNOTENABLED";
        public const string ErrorJpegFrameNotAvailable = "E_JPEGFRAMENOTAVAIL";
        public const string ErrorServerNotFound = "E_SERVERNOTFOUND";
        public const string ErrorLoginFailed = "E_LOGINFAILED";
        public const string ErrorPathNotFound = "E_PATHNOTFOUND";
        public const string ErrorFtpStatusCode = "E_FTPSTATUSCODE";

        /// <summary>
        /// Nothing here keeps this flag consistent with ErrorCode being ErrorSuccess.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// A plain string, so values are not limited to the constants above.
        /// </summary>
        public string ErrorCode { get; set; }

        public string ErrorParam { get; set; }
    }
}
