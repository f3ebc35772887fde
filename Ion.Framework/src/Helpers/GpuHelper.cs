namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Gives the gpu statistics sampler of the platform the agent runs on: WindowsGpuHelper on
    /// Windows, LinuxGpuHelper elsewhere.
    /// </summary>
    public static class GpuHelper
    {
        public static IStatisticResources GetInstance()
        {
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                return WindowsGpuHelper.GetInstance();
            }

            return LinuxGpuHelper.GetInstance();
        }
    }
}
