namespace Ion.Services.Core.PerceptServices.Bwc2025Menu
{
    /// <summary>
    /// The network interface the status header of the menu shows (IMenuBridge.NetworkSignalGetter
    /// gives its name; MenuPageBase picks the icon from it).
    /// </summary>
    public enum NetworkInterface
    {
        AP,
        Wifi,
        Ethernet,
        Lte
    }
}
