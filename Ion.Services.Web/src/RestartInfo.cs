/*
 * Holds plain mutable flags and settings for a server restart and for one board's listener
 * bindings and current ports.
 */
using Ion.Services.Core;

namespace Ion.Services.Web
{
    internal class RestartServerInfo
    {
        public bool RegisterDiscovery = true;
        public bool RestartAuthentication;
        public bool DelayedStart;
        public bool IpChanged;

    }

    internal class BoardListenerInfo
    {
        /// <summary>
        /// -1 means no board is assigned yet.
        /// </summary>
        public int BoardId = -1;

        public ListenerBindingInfo BindingInfo;
        public ListenerBindingInfo BindingInfoSsl;

        public bool Started;
        public int CurrentPort;
        public int CurrentSslPort;
    }
}
