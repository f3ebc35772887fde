namespace Ion.Services.Ports
{
    /// <summary>
    /// HTTP service names that publish the port attributes (/services/io.ion).
    /// </summary>
    public static class WebServiceName
    {
        public const string IO = "io";
    }
}
