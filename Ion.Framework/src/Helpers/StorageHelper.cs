namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Gives the storage statistics sampler of the platform the agent runs on: WindowsStorageHelper on
    /// Windows, LinuxStorageHelper elsewhere.
    /// </summary>
    public static class StorageHelper
    {
        public static IStatisticResources GetInstance()
        {
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                return WindowsStorageHelper.GetInstance();
            }

            return LinuxStorageHelper.GetInstance();
        }
    }
}
