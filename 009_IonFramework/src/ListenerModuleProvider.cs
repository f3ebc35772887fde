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
    }
}
