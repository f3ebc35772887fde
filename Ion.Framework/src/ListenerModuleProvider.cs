using Ion.Framework.Service;

namespace Ion.Framework
{
    /// <summary>
    /// The provider chosen for a listener in IListenerBindingInfo.
    /// </summary>
    public enum ListenerModuleProvider {
        Altetix,
        Lantedor,
        PSIA,
        // Members other parts name.
        External = 3,
        AMS2 = 4,
        None = 5,
        Onvif = 6,
        PlayBack = 7,
        Files = 8,
        Http_SOLRONIXService = 9,
        LISTENER_MODULE_SPS = 10,
        ONVIF = 11,
        Udp = 12,
        WebServer = 13,
        // Other spellings of the members above, used by other parts (same values).
        Psia = PSIA,
    }
}
