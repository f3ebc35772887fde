/*
 * Oled screen identifiers from zero to twelve; IBodyCamDisplayScreens exposes its current and next
 * screen as this type.
 */
namespace Ion.Services.Core
{
    public enum BCScreens
    {
        Main = 0,
        Battery = 1,
        Wifi = 2,
        WifiAddr = 3,
        WifiMac = 4,
        Ethernet = 5,
        EthernetAddr = 6,
        LTE = 7,
        SDCard = 8,
        GPS = 9,
        Date = 10,
        Vpn = 11,
        Dck = 12,
    }
}
