namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Gives the memory statistics sampler of the platform the agent runs on: WindowsMemoryHelper on
    /// Windows, LinuxMemoryHelper elsewhere.
    /// </summary>
    public static class MemoryHelper
    {
        public static IStatisticResources GetInstance()
        {
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                return WindowsMemoryHelper.GetInstance();
            }

            return LinuxMemoryHelper.GetInstance();
        }
    }
}
