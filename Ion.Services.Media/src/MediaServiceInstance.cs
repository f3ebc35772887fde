namespace Ion.Services.Media
{
    /// <summary>
    /// HTTP category (service name) under which the media services publish their properties.
    /// </summary>
    public static class MediaServiceInstance
    {
        public const string CATEGORY = "media";
    }
}
