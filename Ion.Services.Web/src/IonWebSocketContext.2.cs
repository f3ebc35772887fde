/*
 * A TCP-listener WebSocket context that also implements IWebContext. It adds a settable event
 * dispatcher and a Principal property that returns null.
 */
#pragma warning disable 1591

using System.Security.Principal;

namespace Ion.Services.Web
{
	public class IonWebSocketContext : WebSocketSharp.Net.WebSockets.TcpListenerWebSocketContext, IWebContext
	{
		public IHttpEventDispatcher EventDispatcher
		{
			get;
			set;
		}

		public IPrincipal Principal
		{
			get { return null; }
		}
	}
}
