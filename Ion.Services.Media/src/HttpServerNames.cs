namespace Ion.Services.Media
{
    /// <summary>
    /// HTTP service names under which media properties are published.
    /// </summary>
    public static class HttpServerNames
    {
        public const string MEDIA = "media";
    }
}
