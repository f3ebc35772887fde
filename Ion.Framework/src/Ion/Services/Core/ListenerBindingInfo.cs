using System.Net;
using Ion.Framework;

namespace Ion.Services.Core
{
    /// <summary>
    /// The address, port and board of one listener of the web server. Each request runs with a
    /// copy of it in AltetixCallContext["tid"]; a service that must act after the response was
    /// sent adds a handler to CallComplete, which the HTTP module calls and clears at the end of
    /// the request.
    /// </summary>
    public class ListenerBindingInfo : IListenerBindingInfo
    {
        /// <summary>
        /// Called once the response of the current request was submitted.
        /// </summary>
        public CallCompleteDelegate CallComplete;

        public ListenerBindingInfo(IPAddress ipBind, int port, int boardId)
        {
            IpBind = ipBind;
            Port = port;
            BoardId = boardId;
        }

        /// <summary>
        /// Copies the binding of a listener for one request; the CallComplete handlers are not copied.
        /// </summary>
        public ListenerBindingInfo(ListenerBindingInfo other)
        {
            IpBind = other.IpBind;
            Port = other.Port;
            BoardId = other.BoardId;
            ModuleProvider = other.ModuleProvider;
        }

        /// <summary>
        /// The address the listener binds to.
        /// </summary>
        public IPAddress IpBind { get; set; }

        /// <summary>
        /// The port of the listener; the web server moves a binding to its new port when the port setting changes.
        /// </summary>
        public int Port { get; set; }

        public int BoardId { get; private set; }

        public ListenerModuleProvider ModuleProvider { get; set; }
    }
}
