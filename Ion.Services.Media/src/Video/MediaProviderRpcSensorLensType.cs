namespace Ion.Services.Media.Video
{
    //! \brief supported lens-control types
    public enum MediaProviderRpcSensorLensType
    {
        /// <summary>
        /// Explicit values 0 and 1 are the wire codes.
        /// </summary>
        MANUAL      = 0,    //!< Controls lens' focus, iris, and zoom at the same time.
        AUTO_DC     =1      //!< Controls the focus separately (for auto focus).
    };
}
