namespace Ion.Services.Devices
{
    /// <summary>
    /// Default configuration files of the device services (Resource.resx), written by CreateDatabase on first start.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager s_ResourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (s_ResourceManager == null)
                {
                    s_ResourceManager = new global::System.Resources.ResourceManager("Ion.Services.Devices.Resource", typeof(Resource).Assembly);
                }
                return s_ResourceManager;
            }
        }
    }
}
