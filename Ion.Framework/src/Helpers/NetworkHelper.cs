namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Gives the network statistics sampler of the platform the agent runs on: WindowsNetworkHelper on
    /// Windows, LinuxNetworkHelper elsewhere.
    /// </summary>
    public static class NetworkHelper
    {
        public static IStatisticResources GetInstance()
        {
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                return WindowsNetworkHelper.GetInstance();
            }

            return LinuxNetworkHelper.GetInstance();
        }
    }
}
