namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Gives the cpu statistics sampler of the platform the agent runs on: WindowsCpuHelper on
    /// Windows, LinuxCpuHelper elsewhere.
    /// </summary>
    public static class CpuHelper
    {
        public static IStatisticResources GetInstance()
        {
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                return WindowsCpuHelper.GetInstance();
            }

            return LinuxCpuHelper.GetInstance();
        }
    }
}
