namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Visible is 0, so an unset image type reads as visible.
    /// </summary>
    public enum CameraImageType
    {
        Visible,
        Infrared,

        // Other spellings callers use for the members above.
        Thermal = Infrared,
    }
}
