namespace Ion.Services.Media.Video
{
    /** @brief Camera protocol used for camera autodetection.   */
    public enum MediaProviderRpcSensorAutoDetectProtocol
    {
        /// <summary>
        /// Values are implicit from VISCA = 0; append new protocols at the end.
        /// </summary>
        VISCA = 0,
        AFP,
        SONY_I2C_MICRO,
        FLIR_BOSON,
        TENUM,
        ALVIUM
    }
}
