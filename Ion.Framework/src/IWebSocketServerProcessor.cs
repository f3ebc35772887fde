using System;
using System.IO;
using System.Net.Sockets;
using System.Collections.Specialized;

namespace Ion.Framework
{
	/// <summary>
	/// Web socket server processor.
	/// </summary>
	public interface IWebSocketServerProcessor
	{
		/// <summary>
		/// Processes the request.
		/// </summary>
		/// <param name="socket">Socket.</param>
		/// <param name="stream">Stream.</param>
		/// <param name="headers">Headers.</param>
		/// <param name="method">Method.</param>
		/// <param name="uri">URI.</param>
		/// <param name="version">Version.</param>
		/// <param name="secure">If set to <c>true</c> secure.</param>
		void ProcessRequest(Socket socket, Stream stream, NameValueCollection headers, String method, String uri, String version, bool secure);
	}
}
