namespace Ion.Services.Ports
{
    /// <summary>
    /// Names used in the [Property] attributes of the port services: the HTTP service that
    /// publishes an attribute (/services/io.ion) and the owning service.
    /// </summary>
    public static class ServicesCommon
    {
        public const string Io = "io";
        public const string PtzKeyboardManager = "PtzKeyboardManager";
    }
}
