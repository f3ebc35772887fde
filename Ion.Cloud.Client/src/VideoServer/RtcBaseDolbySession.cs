/*
 * Runs one WebRTC streaming session against a media server, using a WebSocket as the signaling
 * channel. Start arms a close timer, connects to the first stream URL that opens, and starts a
 * background receive loop. It then opens the RTC peer with ICE URLs that carry escaped credentials
 * and sends the command a subclass builds. Incoming "active" events cancel the timer and
 * "inactive" events rearm it, so the session closes itself after 30 seconds without activity.
 * Close tears everything down once, guarded by a lock and flag. The internal factory supplies the
 * socket's network stream, trying IPv4 addresses under per-attempt and overall timeouts.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Internal.Dolby;
using Ion.Cloud.Client.VideoServer.Interfaces;
using Ion.Cloud.Client.Extensions;
using Microsoft.Extensions.Logging;
using Ninja.WebSockets;
using System.Net.Security;
using System.Net;
using System.Text.RegularExpressions;

namespace Ion.Cloud.Client.VideoServer
{
	/// <summary>
	/// Subclasses supply PrepareStreamCommand and may override OnActive and OnInactive, which run
	/// after the close timer has been cancelled or rearmed.
	/// </summary>
	public abstract class RtcBaseDolbySession<TRtcSession> : IDisposable where TRtcSession : IStreamSession, IRtcSession
	{
		protected string m_StreamName;
		protected Task m_WebSocketTask;
		/// <summary>
		/// Replaced by the socket ConnectToWebSocket returns, and set to null by Close.
		/// </summary>
		protected WebSocket m_WebSocket = new ClientWebSocket();
		protected WebSocketClientFactory m_WsFactory = new WebSocketClientFactoryInternal();
		protected Timer m_CloseTimer;
		protected ILogger m_Logger;
		protected readonly TimeSpan m_StopTimerTimout = TimeSpan.FromSeconds(30);
		protected readonly CancellationTokenSource m_CancellationTokenSource = new CancellationTokenSource();
		protected readonly object m_Lock = new object();
		/// <summary>
		/// Read and written only under m_Lock, so Close's teardown runs at most once.
		/// </summary>
		protected bool m_IsClosing = false;
		protected readonly TimeSpan m_WebSocketTaskCloseTimeout = TimeSpan.FromSeconds(5);
		protected readonly SessionManager<RtcBaseDolbySession<TRtcSession>> m_SessionManager;
		protected TRtcSession m_RtcSession;
		internal RtcBaseDolbySession(SessionManager<RtcBaseDolbySession<TRtcSession>> SessionManager,
			TRtcSession rtcSession, string streamName, IStream stream)
		{
			m_SessionManager = SessionManager;
			m_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger("RtcBaseDolbySession");

			m_RtcSession = rtcSession;
			// The cast throws InvalidCastException when the stream is not a DolbyStream.
			m_DolbyStream = (DolbyStream)stream;
			m_StreamName = streamName;
			// The timer is created disarmed; when it fires, Close runs with removeFromManager left
			// true.
			m_CloseTimer = new Timer(async _ => await Close(), null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
		}
		protected readonly DolbyStream m_DolbyStream;

		internal TRtcSession RtcSession
		{
			get => m_RtcSession;
			set => m_RtcSession = value;
		}

		protected virtual void OnInactive() { }
		protected virtual void OnActive() { }

		/// <summary>
		/// Serializes the command to UTF-8 JSON and sends it as a single complete text frame; any
		/// failure is logged and replaced by MediaServerConnectionException, which does not carry
		/// the original exception.
		/// </summary>
		protected async Task SendStreamCommand(object command, CancellationToken cancellationToken)
		{
			byte[] jsonBytes = JsonSerializer.SerializeToUtf8Bytes(command);
			try
			{
				await m_WebSocket.SendAsync(new ArraySegment<byte>(jsonBytes), WebSocketMessageType.Text, true, cancellationToken);
			}
			catch (Exception ex)
			{
				m_Logger.LogDebug($"Failed to PublishStream : {ex}");
				throw new MediaServerConnectionException();
			}
		}

		public async Task Close(bool removeFromManager = true)
		{
			lock (m_Lock)
			{
				// Later callers return at once, so the timer callback, the end of the receive loop
				// and Dispose can all call Close without tearing down twice.
				if (m_IsClosing)
					return;
				m_IsClosing = true;
			}

			m_Logger.LogInformation($"Closing Live Dolby RTC Session {m_StreamName}.");
			try
			{
				RtcSession?.Stop();
				RtcSession?.Close();

				// Cancelling ends the receive loop's pending ReceiveAsync, along with any linked
				// token still in use by Start.
				m_CancellationTokenSource.Cancel();

				if (m_WebSocket != null)
				{
					m_WebSocket.Abort();
					m_WebSocket.Dispose();
					m_WebSocket = null;
				}

				if (removeFromManager)
					RemoveFromSessionManager();

				// Clean up the close timer
				m_CloseTimer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
				m_CloseTimer.Dispose();
				// With the timer nulled, the null-conditional calls in StartCloseTimer and
				// CancelCloseTimer do nothing if a late event arrives.
				m_CloseTimer = null;

				if (m_WebSocketTask != null)
				{
					// Waits at most five seconds for the receive loop. A timeout is only logged,
					// and the loop's own call to Close returns at once because the flag is already
					// set.
					if (await Task.WhenAny(m_WebSocketTask, Task.Delay(m_WebSocketTaskCloseTimeout)) != m_WebSocketTask)
					{
						m_Logger.LogError("WebSocket task did not complete as expected after cancellation.");
					}
				}
			}
			catch (Exception ex)
			{
				// Teardown errors are logged and swallowed, so Close never throws to its caller.
				m_Logger.LogError(ex, "Session Close Error");
			}
		}

		private void RemoveFromSessionManager()
		{
			m_SessionManager.RemoveSession(this);
		}

		public virtual async Task Start(CancellationToken cancellationToken = default)
		{
			m_Logger.LogInformation($"Starting Live Dolby RTC Session {m_StreamName}.");
			// The linked token cancels on either Close or the caller's token and covers the
			// connect and send steps. The receive loop gets only the session's own token, so
			// cancelling the caller's token after Start does not stop listening.
			CancellationToken token = CancellationTokenSource.CreateLinkedTokenSource(m_CancellationTokenSource.Token, cancellationToken).Token;
			// Armed before connecting, so the session closes itself if no "active" event arrives
			// within 30 seconds.
			StartCloseTimer();

			// Connect to Dolby media server / broadcaster
			await ConnectToWebSocket(token, m_DolbyStream);

			if (m_WebSocket.State == WebSocketState.Open)
			{
				// Not awaited; the task is stored so that Close can wait for the loop to finish.
				m_WebSocketTask = ListenToWebSocket(m_CancellationTokenSource.Token);

				// The peer is opened before the stream command goes out, so the RtcSession that
				// receives SetAnswer is already open when the reply arrives.
				CreatePeerConnection(m_DolbyStream);

				// Let Dolby media server know you are about to broadcast...
				var jsonObject = PrepareStreamCommand();
				await SendStreamCommand(jsonObject, token);
			}
			else
			{
				m_WebSocket.Abort();
				m_Logger.LogError("WebSocket Connection Failed.");
				throw new MediaServerConnectionException();
			}
		}

		protected abstract object PrepareStreamCommand();

		protected void CreatePeerConnection(DolbyStream stream)
		{
			// Flattens the URLs of every ICE server. URLs of a server missing either the username
			// or the credential pass through unchanged.
			var iceUrls = stream.IceServers.SelectMany(iceServer =>
				iceServer.Urls.Select(url =>
				{
					if (string.IsNullOrEmpty(iceServer.Username) || string.IsNullOrEmpty(iceServer.Credential))
						return url;

					// For example, "turn:host:3478?transport=udp" with username "u" and credential
					// "p@ss" becomes "turn:u:p%40ss@host:3478?transport=udp". A URL without a
					// colon does not match and is returned as is.
					Match match = Regex.Match(url, @"^(?<scheme>[^:]+):(?<address>[^?]+)(?<query>.*)$");
					if (match.Success)
					{
						string scheme = match.Groups["scheme"].Value;
						string address = match.Groups["address"].Value;
						string query = match.Groups["query"].Value;

						string encodedUsername = Uri.EscapeDataString(iceServer.Username);
						string encodedCredential = Uri.EscapeDataString(iceServer.Credential);

						return $"{scheme}:{encodedUsername}:{encodedCredential}@{address}{query}";
					}

					return url;
				}));
			// SelectMany is deferred, so the rewriting runs when Open enumerates the sequence.
			RtcSession.Open(iceUrls);
		}

		protected async Task ListenToWebSocket(CancellationToken cancellationToken)
		{
			// Messages longer than 256 bytes are assembled across several ReceiveAsync calls until
			// EndOfMessage is set.
			var buffer = new byte[256];
			var stringBuilder = new StringBuilder();

			try
			{
				while (m_WebSocket.State == WebSocketState.Open && !cancellationToken.IsCancellationRequested)
				{
					WebSocketReceiveResult result;
					do
					{
						result = await m_WebSocket.ReceiveAsync(new ArraySegment<byte>(buffer), cancellationToken);
						string chunk = Encoding.UTF8.GetString(buffer, 0, result.Count);
						stringBuilder.Append(chunk);
					} while (!result.EndOfMessage);

					// Answers a close frame with a normal closure; the socket is then no longer
					// Open, so the loop ends.
					if (result.MessageType == WebSocketMessageType.Close)
					{
						await m_WebSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, cancellationToken);
					}
					else
					{
						var message = stringBuilder.ToString();
						OnWebSocketMessage(message);
						stringBuilder.Clear();
					}
				}
			}
			catch (OperationCanceledException) { /* Expected on cancellation */ }
			catch (ObjectDisposedException) { /* Expected on disposal */ }
			catch (Exception ex)
			{
				m_Logger.LogDebug($"ListenToWebSocket Error {ex.GetType().FullName}");
			}
			// Called without awaiting whenever the loop ends, so a server close, an error or
			// cancellation all tear the session down.
			Close();
		}

		/// <summary>
		/// Parse and dispatch errors are logged here and not rethrown, so one bad message does not
		/// end the receive loop.
		/// </summary>
		private void OnWebSocketMessage(string msg)
		{
			m_Logger.LogDebug($"OnWebSocketMessage Received: {msg}");
			try
			{
				var nodeMessage = JsonNode.Parse(msg);
				// The result is dispatched by its runtime type; a message of any other type is
				// ignored.
				var broadcastMessage = JsonSerializer.Deserialize<BroadcastMessage>(nodeMessage, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

				if (broadcastMessage is BroadcastEvent broadcastEvent)
					OnNewBroadcastEvent(broadcastEvent);
				else if (broadcastMessage is BroadcastResponse broadcastResponse)
					OnNewBroadcastResponse(broadcastResponse);
			}
			catch (Exception ex)
			{
				m_Logger.LogError(ex, "OnWebSocketMessage Error");
			}
		}

		private void OnNewBroadcastResponse(BroadcastResponse broadcastResponse)
		{
			// Only responses with transaction id 1 are used. A missing data object or sdp field
			// leaves the answer unset without any error.
			if (broadcastResponse.TransId == 1)
			{
				string sdp = broadcastResponse.Data?["sdp"]?.GetValue<string>();
				if (sdp != null)
				{
					RtcSession.SetAnswer(sdp);
				}
			}
		}

		private void OnNewBroadcastEvent(BroadcastEvent broadcastEvent)
		{
			// Event names are compared case-sensitively, and other names are ignored. A null name
			// throws, and OnWebSocketMessage catches and logs the exception.
			if (broadcastEvent.Name.Equals("active"))
			{
				OnActiveInternal();
			}
			else if (broadcastEvent.Name.Equals("inactive"))
			{
				OnInactiveInternal();
			}
		}

		private void OnInactiveInternal()
		{
			StartCloseTimer();
			OnInactive();
		}

		private void OnActiveInternal()
		{
			CancelCloseTimer();
			OnActive();
		}

		/// <summary>
		/// Stops the pending countdown by setting both due time and period to infinite.
		/// </summary>
		private void CancelCloseTimer()
		{
			m_CloseTimer?.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
		}
		private void StartCloseTimer()
		{
			// One-shot timer: each call restarts the 30-second countdown from zero.
			m_CloseTimer?.Change(m_StopTimerTimout, Timeout.InfiniteTimeSpan);
		}

		/// <summary>
		/// Tries each URL in order, passing the stream's JWT as the token query parameter. The
		/// first socket that opens is kept; sockets that do not open are aborted, and exceptions
		/// are logged before the next URL is tried. An empty or fully failing list ends in
		/// MediaServerConnectionException.
		/// </summary>
		protected async Task ConnectToWebSocket(CancellationToken cancellationToken, DolbyStream stream)
		{
			foreach (var wsUrl in stream.Urls)
			{
				var uri = new Uri($"{wsUrl}?token={stream.Jwt}");
				try
				{
					m_WebSocket = await m_WsFactory.ConnectAsync(uri, cancellationToken);
					if (m_WebSocket.State == WebSocketState.Open)
						return; // Successfully connected, exit the method
					m_WebSocket.Abort();
				}
				catch (Exception ex)
				{
					m_Logger.LogError($"An error occurred while connecting to WebSocket at {wsUrl}. Exception: {ex}");
				}
			}

			m_Logger.LogError("ConnectToWebSocket Connection Failed.");
			throw new MediaServerConnectionException();
		}

		/// <summary>
		/// Passes false, so the session manager entry is kept.
		/// </summary>
		public void Dispose()
		{
			// This execution does not dispose it just unmatch CA2213
			Close(false).GetAwaiter();
			// Close runs synchronously up to its first await, the wait on the receive task. The
			// RTC session is therefore already stopped and the socket aborted before RtcSession is
			// cleared here; the rest of the teardown finishes later.
			RtcSession = default;
		}
	}

	internal class WebSocketClientFactoryInternal : WebSocketClientFactory
	{
		/// <summary>
		/// Overall budget for DNS resolution plus every address attempt; each single attempt is
		/// further limited to 2.5 seconds by s_ConnectTimeout.
		/// </summary>
		private static readonly TimeSpan s_GetStreamTimeout = TimeSpan.FromSeconds(15);
		private static readonly TimeSpan s_ConnectTimeout = TimeSpan.FromSeconds(2.5);
		private static readonly ILogger s_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger("WebSocketClientFactoryInternal");
		protected override async Task<Stream> GetStream(Guid loggingGuid, bool isSecure, bool noDelay, string host, int port, CancellationToken cancellationToken)
		{
			using (var timeoutCts = new CancellationTokenSource(s_GetStreamTimeout))
			using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token))
			{
				// Resolve the host to one or more IP addresses.
				IPAddress[] addresses = await ResolveHostAsync(host, linkedCts.Token);

				// Iterate over the resolved addresses.
				foreach (var address in addresses.Where(address => address.AddressFamily == AddressFamily.InterNetwork))
				{
					try
					{
						// Attempt to connect and authenticate with the current address.
						return await ConnectAndAuthenticateAsync(address, port, noDelay, isSecure, host, linkedCts.Token);
					}
					catch (OperationCanceledException ex) when (timeoutCts.IsCancellationRequested)
					{
						// We explicitly want to throw a different timeout exception that extends the timeout exception.
						// Only throw if we had our own time out, not if the parent token canceled.
						throw new TimeoutException($"Connection to host '{host}' on port '{port}' timed out.", ex);
					}
					catch (Exception ex)
					{
						// A failed address is logged and the next one is tried. Only after all
						// IPv4 addresses fail, or none were resolved, is InvalidOperationException
						// thrown.
						s_Logger.LogWarning($"Failed to connect to {address}:{port} for host {host}. Exception: {ex}");
					}
				}
			}

			// If all connection attempts fail, throw an exception
			throw new InvalidOperationException($"Unable to connect to any resolved address for host: {host}");
		}

		/// <summary>
		/// Returns the raw network stream, or an SslStream wrapped around it when isSecure is set.
		/// Any failure disposes whatever was created and rethrows.
		/// </summary>
		private async Task<Stream> ConnectAndAuthenticateAsync(IPAddress address, int port, bool noDelay, bool isSecure, string host, CancellationToken cancellationToken)
		{
			TcpClient tcpClient = null;
			Stream stream = null;
			SslStream sslStream = null;

			using (var timeoutCts = new CancellationTokenSource(s_ConnectTimeout))
			using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token))
			{
				try
				{
					// Create and configure the TcpClient
					tcpClient = new TcpClient() { NoDelay = noDelay };
					try
					{
						// This ConnectAsync overload takes no token, so WaitAsync supplies the
						// cancellation by ending the wait.
						await tcpClient.ConnectAsync(address, port).WaitAsync(linkedCts.Token); // Pass the combined token
					}
					catch (OperationCanceledException ex) when (timeoutCts.IsCancellationRequested)
					{
						// Only throw if we had our own time out, not if the parent token canceled.
						throw new TimeoutException("Connection attempt timed out.", ex);
					}
					stream = tcpClient.GetStream();

					if (isSecure)
					{
						// Wrap the stream with SslStream if using TLS
						sslStream = new SslStream(stream, false, (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);

						// The synchronous handshake runs on the thread pool so that WaitAsync can
						// stop waiting when the timeout fires; the catch below then disposes the
						// streams.
						try
						{
							// Authenticate as a client
							await Task.Run(() => TlsAuthenticateAsClient(sslStream, host)).WaitAsync(linkedCts.Token);
						}
						catch (OperationCanceledException ex) when (timeoutCts.IsCancellationRequested)
						{
							// Only throw if we had our own time out, not if the parent token canceled.
							throw new TimeoutException("TLS authentication timed out.", ex);
						}

						// Return the authenticated SslStream
						return sslStream;
					}

					// Return the regular stream if no TLS is required
					return stream;
				}
				catch
				{
					// Clean up resources in case of failure
					sslStream?.Dispose();
					// Disposed from the outermost wrapper inward: the SslStream first, then the
					// network stream, then the client.
					stream?.Dispose();
					tcpClient?.Dispose();
					throw;
				}
			}
		}

		/// <summary>
		/// Runs the TLS handshake as client of the media server, validating its certificate
		/// through the callback the SslStream was created with.
		/// </summary>
		private void TlsAuthenticateAsClient(SslStream sslStream, string host)
		{
			// The host name is the target name that the server certificate is checked against.
			sslStream.AuthenticateAsClient(host);
		}

		private async Task<IPAddress[]> ResolveHostAsync(string host, CancellationToken cancellationToken)
		{
			// If the host is already an IP address, return it as is.
			if (IPAddress.TryParse(host, out var ipAddress))
			{
				// An IP literal skips DNS. An IPv6 literal is returned as well, but GetStream's
				// IPv4 filter leaves it nothing to try.
				return new[] { ipAddress };
			}

			// Asynchronously resolve the hostname to IP addresses.
			IPAddress[] addresses = await Task.Run(() => Dns.GetHostAddresses(host), cancellationToken);
			// The token passed to Task.Run only prevents a lookup that has not yet started; a
			// lookup already running continues.
			if (addresses == null || addresses.Length == 0)
			{
				throw new InvalidOperationException($"DNS resolution for host '{host}' returned no addresses.");
			}

			return addresses;
		}
	}
}
