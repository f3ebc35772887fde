namespace Ion.Services.ThirdParties.SpsProtocol
{
    /// <summary>
    /// Contains constants for all known SPS variables
    /// </summary>
    public class SpsVariables
    {
        /// <summary>
        /// Represents the 'APPLICATION_VERSION' variable
        /// </summary>
        public const string APPLICATIONVERSION = "APPLICATION_VERSION";

        /// <summary>
        /// Represents the 'ARTICLE_CODE' variable
        /// </summary>
        public const string ARTICLECODE = "ARTICLE_CODE";

        /// <summary>
        /// Represents the 'CAMERA_SET_IP' variable
        /// </summary>
        public const string CAMERASETIP = "CAMERA_SET_IP";

        /// <summary>
        /// Represents the 'CAMERA_SINGLE_SHOT' variable
        /// </summary>
        public const string CAMERASINGLESHOT = "CAMERA_SINGLE_SHOT";

        /// <summary>
        /// Represents the 'CAMERA_STREAMING' variable
        /// </summary>
        public const string CAMERASTREAMING = "CAMERA_STREAMING";

        /// <summary>
        /// Represents the 'CAMERA_STREAMING_IP' variable
        /// </summary>
        public const string CAMERASTREAMINGIP = "CAMERA_STREAMING_IP";

        /// <summary>
        /// Represents the 'STREAMING_PORT' variable
        /// </summary>
        public const string CAMERASTREAMINGPORT = "STREAMING_PORT";

        /// <summary>
        /// Represents the 'CONTRAST' variable
        /// </summary>
        public const string CONTRAST = "CONTRAST";

        /// <summary>
        /// Represents the 'JPEG_QUALITY' variable
        /// </summary>
        public const string JPEGQUALITY = "JPEG_QUALITY";

        /// <summary>
        /// Represents the 'PICTURE_SIZE_X' variable
        /// </summary>
        public const string PICTURESIZEX = "PICTURE_SIZE_X";

        /// <summary>
        /// Represents the 'PICTURE_SIZE_Y' variable
        /// </summary>
        public const string PICTURESIZEY = "PICTURE_SIZE_Y";
    }
}
