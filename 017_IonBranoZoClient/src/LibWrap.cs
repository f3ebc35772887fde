using System.Net.NetworkInformation;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Native entry points used by the client.
    /// </summary>
    internal static class LibWrap
    {
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern ulong GetTickCount64();
    }
}
