namespace Ion.Services.Core.IlluminationDevices
{
    /// <summary>
    /// Ids of the entries of a configuration request sent to an illuminator addon
    /// (CpuManager.CpuManagerConfigureAddon): the path of the addon's API, then its settings.
    /// </summary>
    public enum ConfigurationVariantId : uint
    {
        PwmPeriodInstall = 0,
        PwmDutyInstall = 1,
        ApiPath = 0xFFFF
    }
}
