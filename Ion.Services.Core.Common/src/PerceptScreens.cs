/*
 * Device screens numbered upward from Main = 0, so Battery is 1 and Dck is 12.
 */
namespace Ion.Services.Core.Common
{
    public enum PerceptScreens
    {
        Main = 0,
        Battery,
        Wifi,
        WifiAddr,
        WifiMac,
        Ethernet,
        EthernetAddr,
        LTE,
        SDCard,
        GPS,
        Date,
        Vpn,
        Dck
    }
}
