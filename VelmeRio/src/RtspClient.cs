using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace VelmeRio
{
	public class RtspClient
	{
		#region Public Members

		public delegate void OnNewDataHandler(RtspClient sender, RtpFrame frame);

		public delegate void OnSetParametersChangeHandler(RtspClient sender);

		public delegate void OnPacketLostHandler(RtspClient sender, uint packetsLost);

		public delegate void OnLivenessChangedHandler(RtspClient sender, bool live);

		public delegate void OnRtcpActiveHandler(RtspClient sender, bool active);

		public virtual event OnLivenessChangedHandler LivenessChanged;

		public virtual event OnPacketLostHandler PacketLost;

		public virtual event OnNewDataHandler NewData;

		public virtual event OnSetParametersChangeHandler NewSetParameters;

		public virtual event OnRtcpActiveHandler RtcpActive;

		// Constructor
		public RtspClient()
		{
		}

		// A user-defined display name (not used by this class)
		public string Name
		{
			get => name;
			set => name = value;
		}

		// Stream mode: "normal" | "ssm" | "multicast" | "unicast" | "tcp" | "http" | "https"
		public string StreamMode
		{
			get => m_StreamMode;
			set => m_StreamMode = value;
		}

		// Optional RTSP credentials, used in preference to anonymous access if present.
		public string Username
		{
			get => m_Username;
			set => m_Username = value;
		}

		public string Password
		{
			get => m_Password;
			set => m_Password = value;
		}

		// The RTSP server URI
		public string Uri
		{
			get => m_UriString;
			set
			{
				try
				{
					m_UriString = value;
					if (m_UriString.IndexOf("://", StringComparison.Ordinal) < 0)
					{
						m_UriString = "rtsp://" + m_UriString;
					}

					m_Uri = new Uri(m_UriString);
					if (m_Uri.Scheme != "rtsp" && m_Uri.Scheme != "http" && m_Uri.Scheme != "https")
					{
						throw new Exception();
					}
				}
				catch
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): Cannot set missing or malformed URI: '" + value + "'");
					m_Uri = null;
					m_UriString = null;
				}
			}
		}

		// Multicast default group (if available)
		public IPAddressEx DefaultMulticastGroup
		{
			get => m_DefaultMulticastGroup;
			set => m_DefaultMulticastGroup = value;
		}

		// SSM Multicast source specific group (if available).
		// IPAddressEx.Any selects plain multicast mode.
		public IPAddressEx SSMGroup
		{
			get => m_SSMGroup;
			// Null is stored as Any so the field is never null.
			set => m_SSMGroup = value ?? IPAddressEx.Any;
		}

		// SSM multicast destination port selected from the configured SSM port range.
		// RTCP uses the next port.
		public int SSMPort
		{
			get => m_SSMPort;
			set => m_SSMPort = value;
		}

		// Track the codec data from SDP
		public byte[] Sps
		{
			get
			{
				// The first video track carrying the value wins; all three properties return null
				// when no video track has it.
				foreach (RtspSdpTrack track in m_RtspHelper.Sdp.Tracks.Values)
				{
					if (track != null && track.MediaType == "video" && track.Sps != null)
					{
						return track.Sps;
					}
				}

				return null;
			}
		}

		public byte[] Pps
		{
			get
			{
				foreach (RtspSdpTrack track in m_RtspHelper.Sdp.Tracks.Values)
				{
					if (track != null && track.MediaType == "video" && track.Pps != null)
					{
						return track.Pps;
					}
				}

				return null;
			}
		}

		public byte[] Vps
		{
			get
			{
				foreach (RtspSdpTrack track in m_RtspHelper.Sdp.Tracks.Values)
				{
					if (track != null && track.MediaType == "video" && track.Vps != null)
					{
						return track.Vps;
					}
				}

				return null;
			}
		}

		// The most recent RTSP response error code as a short string
		public string LastRtspError => m_LastRtspError;

		// NETWORK METHODS

		/*
		    Start the RTSP client.
		*/
		public bool Start()
		{
			if (!m_Started)
			{
				// Cleared before the thread starts so a previous Stop does not end the new thread
				// at once.
				m_StopRequested.Reset();
				m_RxThread = new Thread(RtspThread) { Name = "RtspClient.RtspThread" };
				m_RxThread.Start();

				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + ") started.");
				m_Started = true;
			}
			else
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + ") already started.");
			}

			return m_Started;
		}

		/*
		    Stop the RTSP client.
		*/
		public void Stop()
		{
			// Close the network connection
			if (m_Started)
			{
				m_StopRequested.Set();

				try
				{
					// Closing the transport wakes the receive thread if it is blocked in a read,
					// so Join can finish.
					m_Transport?.Close();
				}
				catch
				{
					// The receive thread may already have closed the transport.
				}

				if (m_RxThread != null)
				{
					// If the thread is stuck past 5 s it cannot be aborted safely, so the whole
					// shell is restarted to isolate it.
					if (!m_RxThread.Join(m_StopTimeout))
					{
						// The receive thread failed to stop gracefully, so isolate the decoder by restarting the Shell.
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, " RtspClient(" + Name + ") FAILED TO STOP.");
						ShellContext.GetInstance().RestartShell();
					}

					m_RxThread = null;
				}

				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + ") stopped.");
				m_Started = false;
			}
			else
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + ") already stopped.");
			}
		}

		#endregion

		#region Private Members

		// The name of this client (not used by this class)
		private string name = string.Empty;

		// Stream mode
		private string m_StreamMode;

		// Optional RTSP credentials, used in preference to anonymous access if present.
		private string m_Username;
		private string m_Password;

		// The RTSP server URI
		private string m_UriString;
		private Uri m_Uri;

		// Multicast default group (if available)
		private IPAddressEx m_DefaultMulticastGroup = IPAddressEx.Any;

		// SSM Multicast source specific group (if available).
		private IPAddressEx m_SSMGroup = IPAddressEx.Any;

		// SSM multicast destination port selected from the configured SSM port range.
		private int m_SSMPort;

		// Connection control elements
		private bool m_Started;
		private readonly ManualResetEvent m_StopRequested = new ManualResetEvent(false);
		private readonly int m_StopTimeout = 5000; // Stop timeout in milliseconds
		private readonly int m_DefaultRxTimeout = 2000; // RTSP/Interleaved response timeout in milliseconds (2 seconds)
		private readonly int m_DescribeRxTimeout = 10000; // RTSP describe response timeout in milliseconds (10 seconds)
		private readonly int m_InterleavedTimeout = 100; // Interleaved RTSP/RTP receive polling timeout in milliseconds (0.1 seconds)

		private int m_ConnectAttempt = 1;
		private Thread m_RxThread;
		private IRtspClientTransport m_Transport;

		// Keep-alive controls
		private DateTime m_LastActivity = DateTime.UtcNow;

		// Status controls
		private bool m_Liveness;
		private string m_LastRtspError = string.Empty;

		// The RTSP requests and responses
		private readonly RtspProtocolHelper m_RtspHelper = new RtspProtocolHelper();

		// The RTSP request URI for substitution purposes
		private string m_RtspRequestUri;

		// Interleaved RTSP requests/responses and RTP/RTCP packets arrive on one stream.
		// Keep deferred data across read-timeout polling so the RTSP server cannot misalign our framing.
		private readonly RtspIncomingMessageReader m_IncomingReader = new RtspIncomingMessageReader();

		// The client negotiated RTP sessions
		private readonly List<RtspClientSession> m_ClientSessions = new List<RtspClientSession>();

		private readonly ILogger m_Logger = ShellContext.GetInstance().Logger;

		#endregion

		#region Private Thread

		/*
		    Implements the RTSP client thread (handshaking and RTP data receiver)
		*/
		private void RtspThread()
		{
			int retryDelayAttempt = 0;

			// Loop until an exception occurs or we are told to terminate
			while (!m_StopRequested.WaitOne(0))
			{
				try
				{
					// Do RTSP requests to get things setup

					if (m_Transport == null)
					{
						// Open an RTSP connection
						if (!CreateConnection())
						{
							UpdateLiveness(false);
							// Back-off grows by one second per failure and caps at 10 seconds; the
							// wait returns early if Stop is requested, so shutdown is not delayed
							// by the back-off.
							retryDelayAttempt = Math.Min(retryDelayAttempt + 1, 10);
							m_StopRequested.WaitOne(1000 * retryDelayAttempt);
						}

						continue;
					}

					if (!m_Transport.IsConnected)
					{
						StopSessionsAndConnection();
						retryDelayAttempt = Math.Min(retryDelayAttempt + 1, 10);
						m_StopRequested.WaitOne(1000 * retryDelayAttempt);
						continue;
					}

					switch (m_RtspHelper.State)
					{
						case RtspState.READY:
							{
								// The connection is open, so commence with OPTIONS and DESCRIBE.
								if (InitConnection())
								{
									// The server is ready to go with an RTSP session, so setup each media track found in the SDP.
									foreach (RtspSdpTrack track in m_RtspHelper.Sdp.Tracks.Values)
									{
										if (track.MediaType != "video")
										{
											continue;
										}

										RtspClientSession session = SetupClientSession(track);
										if (session != null)
										{
											// Send codec data (if required by codec).
											if (session.CodecFormat == "JPEG")
											{
												// A zero-length frame tells the decoder the codec
												// type before real data arrives; H.264/H.265 only
												// get it when the SDP supplied both SPS and PPS.
												NewData?.Invoke(this, new RtpFrame(0) { MediaType = RtpMediaType.JPEG });
											}
											else if (Sps != null && Pps != null)
											{
												if (session.CodecFormat == "H265")
												{
													NewData?.Invoke(this, new RtpFrame(0) { MediaType = RtpMediaType.H265 });
												}
												else if (session.CodecFormat == "H264")
												{
													NewData?.Invoke(this, new RtpFrame(0) { MediaType = RtpMediaType.H264 });
												}
											}
										}
										else
										{
											// The session setup failed, so tear down and try again.
											StopSessionsAndConnection();
											retryDelayAttempt = Math.Min(retryDelayAttempt + 1, 10);
											m_StopRequested.WaitOne(1000 * retryDelayAttempt);
										}
									}
								}
								else
								{
									// The initialisation failed, so close the connection and try again.
									StopSessionsAndConnection();
									retryDelayAttempt = Math.Min(retryDelayAttempt + 1, 10);
									m_StopRequested.WaitOne(1000 * retryDelayAttempt);
								}
							}

							break;

						case RtspState.SETUP:
							{
								// All sessions are setup, so start the sessions.
								foreach (RtspClientSession session in m_ClientSessions)
								{
									if (StartClientSession(session))
									{
										// The back-off counter is cleared only once a session
										// starts, so repeated failures across connect,
										// OPTIONS/DESCRIBE and SETUP keep lengthening the wait.
										retryDelayAttempt = 0;
									}
									else
									{
										// The session start failed, so tear down and try again.
										StopClientSession(session);
										TeardownClientSession(session);
										DestroyConnection();
										UpdateLiveness(false);
										retryDelayAttempt = Math.Min(retryDelayAttempt + 1, 10);
										m_StopRequested.WaitOne(1000 * retryDelayAttempt);
										// This break leaves only the foreach; the outer switch
										// break follows, and the next loop pass sees the destroyed
										// transport and reconnects.
										break;
									}
								}
							}

							break;

						case RtspState.PLAY:
							{
								// Process any interleaved data that may have arrived during this wait period (TCP interleaved mode only).
								ProcessInterleavedData();

								// Send a KeepAlive in case the server is firewalling us
								if (DateTime.UtcNow < m_LastActivity)
								{
									// Guard against a temporary clock jump invoking the keep-alive immediately.
									m_LastActivity = DateTime.MinValue;
								}

								TimeSpan tsKeepAlive = DateTime.UtcNow - m_LastActivity;
								// SessionTimeout is halved in integer arithmetic before comparing;
								// e.g. a timeout of 60 sends a keep-alive after 30 seconds of no
								// recorded activity, and a timeout of 1 gives 0, so every pass
								// sends one.
								if (tsKeepAlive.TotalSeconds > (m_RtspHelper.SessionTimeout / 2))
								{
									KeepAlive();
								}
							}

							break;

						default:
							// Reaching here goes to the generic catch, which tears everything down
							// and retries with back-off.
							throw new Exception(string.Format("Unsupported RTSP client state '{0}'.", m_RtspHelper.State.ToString()));
					}
				}
				catch (SocketException sex)
				{
					if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
					{
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): RtspThread - Socket exception ({1}):", Name, sex.SocketErrorCode));
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
					}

					StopSessionsAndConnection();
					retryDelayAttempt = Math.Min(retryDelayAttempt + 1, 10);
					m_StopRequested.WaitOne(1000 * retryDelayAttempt);
				}
				catch (Exception x)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, " RtspClient(" + Name + "): Error while processing RTSP negotiation.");
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, x);
					StopSessionsAndConnection();
					retryDelayAttempt = Math.Min(retryDelayAttempt + 1, 10);
					m_StopRequested.WaitOne(1000 * retryDelayAttempt);
				}
			}

			// Runs once the loop ends on Stop so sessions get TEARDOWN and the transport is closed
			// on this thread.
			StopSessionsAndConnection();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Each TeardownClientSession removes the session from the list, which is what ends this
		/// loop; index 0 is always the next one.
		/// </summary>
		private void StopSessionsAndConnection()
		{
			while (m_ClientSessions.Count > 0)
			{
				RtspClientSession session = m_ClientSessions[0];
				StopClientSession(session);
				TeardownClientSession(session);
			}

			DestroyConnection();
			UpdateLiveness(false);
		}

		/*
		    Create a new RTSP connection
		*/
		private bool CreateConnection()
		{
			bool created = false;

			try
			{
				if (m_Transport == null && m_Uri != null)
				{
					bool tunnelMode = IsTunnelMode;
					Uri transportUri = tunnelMode ? GetTunnelUri() : GetRtspMediaUri();
					// Tunnel defaults are 443 for https and 80 for http; direct RTSP defaults to
					// 554.
					int port = transportUri.IsDefaultPort ? (tunnelMode ? (m_StreamMode == "https" ? 443 : 80) : 554) : transportUri.Port;

					if (tunnelMode)
					{
						m_Transport = new RtspHttpTunnelTransport(transportUri, m_StreamMode == "https", m_Username, m_Password);
					}
					else
					{
						m_Transport = new RtspSocketTransport(transportUri.Host, port);
					}

					// The connect timeout grows with failures: 1 s on the first try, up to 10 s
					// after repeated failures, and drops back to 1 s on success.
					m_Transport.Connect(m_ConnectAttempt * 1000);

					created = m_Transport.IsConnected;
					if (!created)
					{
						// Thrown so the finally block sees created == false and cleans up in the
						// same way as other connect errors.
						throw new SocketException((int)SocketError.NotConnected);
					}

					m_RtspRequestUri = GetRtspMediaUri().AbsoluteUri;
					Uri rtspUriForProtocol = new Uri(m_RtspRequestUri);
					string modeLabel = string.IsNullOrEmpty(m_StreamMode) ? "DIRECT" : m_StreamMode.ToUpperInvariant();
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
						" RtspClient(" + Name + "): RTSP/" + modeLabel + " connection established with " + transportUri.Host + ".");

					// Reset the connection control elements
					m_ConnectAttempt = 1;				// used to scale the wait period on re-connect
					m_IncomingReader.Reset();

					// Reset and seed the RTSP helper for the next request
					m_RtspHelper.Reset();
					m_RtspHelper.Server = rtspUriForProtocol.Host;
					// The helper's port comes from the RTSP URI, not the tunnel port, so a tunnel
					// on 443 still reports 554 here when no port is given.
					m_RtspHelper.Port = (uint)(rtspUriForProtocol.IsDefaultPort ? 554 : rtspUriForProtocol.Port);
					m_RtspHelper.Username = m_Username;
					m_RtspHelper.Password = m_Password;
					m_RtspHelper.UriPath = rtspUriForProtocol.PathAndQuery;
				}
			}
			catch (SocketException sex)
			{
				if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): CreateConnection - Socket exception ({1}):", Name, sex.SocketErrorCode));
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
				}

				created = false;
			}
			catch (FormatException formatException)
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, "RtspClient(" + Name + "): CreateConnection - " + formatException.Message);
				created = false;
			}
			catch (AuthenticationException authenticationException)
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, "RtspClient(" + Name + "): CreateConnection - HTTPS certificate or TLS authentication failed:");
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, authenticationException);
				created = false;
			}
			catch (IOException ioException)
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, "RtspClient(" + Name + "): CreateConnection - HTTP tunnel I/O failure:");
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, ioException);
				created = false;
			}
			catch (InvalidDataException invalidDataException)
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, "RtspClient(" + Name + "): CreateConnection - Invalid HTTP tunnel response:");
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, invalidDataException);
				created = false;
			}
			catch (NotSupportedException notSupportedException)
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, "RtspClient(" + Name + "): CreateConnection - Unsupported HTTP tunnel response:");
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, notSupportedException);
				created = false;
			}
			finally
			{
				// Any failure leaves no half-open transport, clears deferred stream data, and
				// lengthens the next connect timeout by one second (max 10).
				if (!created)
				{
					// The connection was not created, so reset the connection attributes.
					m_RtspHelper.Reset();
					m_Transport?.Close();
					m_Transport = null;
					m_IncomingReader.Reset();
					m_ConnectAttempt = Math.Min(m_ConnectAttempt + 1, 10);
				}
			}

			return created;
		}

		/*
		    Initialise an RTSP connection
		*/
		private bool InitConnection()
		{
			bool initialised;

			try
			{

				// Local working variables
				byte[] rxBuffer;
				int rxLength = 0;

				string uri = m_RtspRequestUri;
				m_LastActivity = DateTime.UtcNow;

				// Do an RTSP OPTIONS first (to ensure the server can respond).
				// NOTE: Some NVT servers (e.g., GeoVision LPC-2500) respond to an OPTIONS request to non-RTSP mount-points (URIs) with a 501 - Not Implemented.
				initialised = SendRtspRequest(m_RtspHelper.BuildOptionsRequest(uri));
				if (initialised)
				{
					// Wait for an RTSP OPTIONS response from the server
					rxLength = WaitForRtspResponse(out rxBuffer);
					initialised = m_RtspHelper.ParseRtspResponse(rxBuffer, 0, rxLength);
				}

				// A 401 makes the helper hold the challenge, so sending the same request once more
				// lets it include credentials; a second 401 counts as an RTSP-level error.
				if (initialised && m_RtspHelper.StatusCode == 401)
				{
					// Retry in case we have not been authenticated using digest authentication
					initialised = SendRtspRequest(m_RtspHelper.BuildOptionsRequest(uri));
					if (initialised)
					{
						// Wait for an RTSP OPTIONS response from the server
						rxLength = WaitForRtspResponse(out rxBuffer);
						initialised = m_RtspHelper.ParseRtspResponse(rxBuffer, 0, rxLength);
					}
				}

				if (initialised && m_RtspHelper.StatusCode == 200)
				{
					// We have received a successful OPTIONS response from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP OPTIONS successful (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
				}
				else if (initialised)
				{
					// We have an RTSP-level error response from the server
					m_LastRtspError = m_RtspHelper.StatusCodeDescription;
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP OPTIONS failed (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
					initialised = false;
				}
				else
				{
					// We have a hard protocol error from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP OPTIONS failed with " + m_Uri.Host + ".");
				}

				// Do an RTSP DESCRIBE
				m_LastActivity = DateTime.UtcNow;

				if (initialised)
				{
					// Send an RTSP DESCRIBE request to the server
					initialised = SendRtspRequest(m_RtspHelper.BuildDescribeRequest(uri));
				}

				if (initialised)
				{
					// Wait for an RTSP DESCRIBE response from the server
					rxLength = WaitForRtspResponse(out rxBuffer, m_DescribeRxTimeout);
					initialised = m_RtspHelper.ParseRtspResponse(rxBuffer, 0, rxLength);
				}

				if (initialised && m_RtspHelper.StatusCode == 401)
				{
					// Retry in case we have not been authenticated using digest authentication
					initialised = SendRtspRequest(m_RtspHelper.BuildDescribeRequest(uri));
					if (initialised)
					{
						// Wait for an RTSP DESCRIBE response from the server
						rxLength = WaitForRtspResponse(out rxBuffer, m_DescribeRxTimeout);
						initialised = m_RtspHelper.ParseRtspResponse(rxBuffer, 0, rxLength);
					}
				}

				if (initialised && m_RtspHelper.StatusCode == 200)
				{
					// We have received a successful DESCRIBE response from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP DESCRIBE successful (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
				}
				else if (initialised)
				{
					// We have an RTSP-level error response from the server
					m_LastRtspError = m_RtspHelper.StatusCodeDescription;
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP DESCRIBE failed (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
					initialised = false;
				}
				else
				{
					// We have a hard protocol error from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP DESCRIBE response could not be parsed with " + m_Uri.Host + " " +
					          string.Format("(received={0}, status={1}, nextCSeq={2}).", rxLength, m_RtspHelper.StatusCode, m_RtspHelper.CSeq));
				}

				// Debug out our SDP
				StringBuilder strSDP = new StringBuilder();
				strSDP.AppendLine(" RtspClient(" + Name + "): SDP reported:");
				foreach (string s in m_RtspHelper.Sdp.GlobalSdpLines)
				{
					strSDP.AppendLine(s);
				}
				foreach (RtspSdpTrack track in m_RtspHelper.Sdp.Tracks.Values)
				{
					foreach (string s in track.SdpLines)
					{
						strSDP.AppendLine(s);
					}
				}

				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_VERBOSE, strSDP.ToString());
			}
			catch (SocketException sex)
			{
				if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): InitConnection - Socket exception ({1}):", Name, sex.SocketErrorCode));
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
				}

				initialised = false;
			}

			return initialised;
		}

		/*
		    Destroy an RTSP connection
		*/
		private void DestroyConnection()
		{
			try
			{
				// m_Uri is dereferenced before the transport check; any exception here still nulls
				// the transport and the finally resets helper and reader state.
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): Closing RTSP connection with " + m_Uri.Host + ".");

				if (m_Transport != null)
				{
					m_Transport.Close();
					m_Transport = null;
				}
			}
			catch (Exception cex)
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): DestroyConnection - Exception " + cex.Message + ".");
				m_Transport = null;
			}
			finally
			{
				// Resetting the helper returns its State to the value that makes the thread start
				// again from OPTIONS after a reconnect.
				m_RtspHelper.Reset();
				m_IncomingReader.Reset();
			}
		}

		/*
		    KeepAlive - Send a repeat OPTIONS (to the server) so we don't seem to have timed out - like a 'ping'.
		*/
		private void KeepAlive()
		{
			try
			{
				// Do an RTSP OPTIONS as a 'ping'
				bool response = SendRtspRequest(m_RtspHelper.BuildOptionsRequest(m_RtspRequestUri));
				if (response)
				{
					m_LastActivity = DateTime.UtcNow;
				}

				// NOTE: Only do the following if in non-interleaved mode
				if (!IsInterleavedMode)
				{
					if (response)
					{
						// Wait for an RTSP request from the RTSP client
						byte[] rxBuffer;
						int rxLength = WaitForRtspResponse(out rxBuffer);

						response = m_RtspHelper.ParseRtspResponse(rxBuffer, 0, rxLength);
					}
				}
			}
			catch (SocketException sex)
			{
				if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): KeepAlive - Socket exception ({1}):", Name, sex.SocketErrorCode));
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
				}
			}
		}

		private void ProcessInterleavedData()
		{
			try
			{
				// Handle the simple/boring situation quickly.
				if (!m_IncomingReader.HasCompleteItem && !m_Transport.HasDataAvailable)
				{
					m_StopRequested.WaitOne(m_InterleavedTimeout);
					return;
				}

				// Stops draining as soon as the state leaves PLAY, so packets are not routed to
				// sessions being torn down.
				while (m_RtspHelper.State == RtspState.PLAY && (m_IncomingReader.HasCompleteItem || m_Transport.HasDataAvailable))
				{
					if (!m_IncomingReader.TryReadNext(m_Transport, m_InterleavedTimeout, out RtspIncomingItem item))
					{
						break;
					}

					if (item.Type == RtspIncomingItemType.InterleavedPacket)
					{
						// We have received an RTP/RTCP packet
						foreach (RtspClientSession session in m_ClientSessions)
						{
							if (item.Channel == session.RtpChannel || item.Channel == session.RtcpChannel)
							{
								session.ProcessDataFromChannel(item.Channel, item.Data);
							}
						}

						continue;
					}

					// We have received a whole response
					if (!ProcessInterleavedResponse(item.Data, item.Data.Length))
					{
						throw new InvalidOperationException("RTSP PLAY response was not successful.");
					}
				}
			}
			catch (SocketException sex)
			{
				if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, "RtspClient(" + Name + "): ProcessInterleavedData - Socket exception:");
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
				}

				throw;
			}
			catch (Exception ex)
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, " RtspClientSession(" + Name + "): ProcessInterleavedData - Unknown error while processing data.");
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, ex);
				throw;
			}
		}

		private bool ProcessInterleavedResponse(byte[] response, int received)
		{
			bool result = true;

			if (m_RtspHelper.LastRequest == RtspMethod.PLAY)
			{
				result = m_RtspHelper.ParseRtspResponse(response, 0, received);
				if (result && m_RtspHelper.StatusCode == 200)
				{
					// We have received a successful PLAY response from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP PLAY successful (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
				}
				else if (result)
				{
					// We have an RTSP-level error response from the server
					m_LastRtspError = m_RtspHelper.StatusCodeDescription;
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP PLAY failed (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
					result = false;
				}
				else
				{
					// We have a hard protocol error from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP PLAY failed with " + m_Uri.Host + ".");
					result = false;
				}
			}

			return result;
		}

		/*
		    Setup RTSP sessions
		*/
		private RtspClientSession SetupClientSession(RtspSdpTrack track)
		{
			// Create a session
			RtspClientSession session = new RtspClientSession(Sps, Pps, Vps);
			// The new parameter sets are written into the SDP tracks so the Sps/Pps/Vps properties
			// and later sessions use the latest values.
			session.SpsChanged += newSps =>
			{
				// Update the SDP parameters (NOTE: propagating to all video tracks)
				foreach (RtspSdpTrack sdpTrack in m_RtspHelper.Sdp.Tracks.Values)
				{
					if (sdpTrack != null && sdpTrack.MediaType == "video")
					{
						sdpTrack.Sps = newSps;
					}
				}
			};

			session.PpsChanged += newPps =>
			{
				// Update the SDP parameters (NOTE: propagating to all video tracks)
				foreach (RtspSdpTrack sdpTrack in m_RtspHelper.Sdp.Tracks.Values)
				{
					if (sdpTrack != null && sdpTrack.MediaType == "video")
					{
						sdpTrack.Pps = newPps;
					}
				}
			};

			session.VpsChanged += newVps =>
			{
				// Update the SDP parameters (NOTE: propagating to all video tracks)
				foreach (RtspSdpTrack sdpTrack in m_RtspHelper.Sdp.Tracks.Values)
				{
					if (sdpTrack != null && sdpTrack.MediaType == "video")
					{
						sdpTrack.Vps = newVps;
					}
				}
			};

			session.Name = Name;
			// Payload type is XORed into a value built from this board's MAC addresses, so tracks
			// with different payload types get different SSRCs.
			session.Ssrc = GenerateSSRC((uint)track.PayloadType);

			// Parse the codec format
			if (track.PayloadType == 26)
			{
				session.CodecFormat = "JPEG";
			}
			else if (track.PayloadInfo.StartsWith("H265"))
			{
				session.CodecFormat = "H265";
			}
			else if (track.PayloadInfo.StartsWith("H264"))
			{
				session.CodecFormat = "H264";
			}

			// Use a DNS lookup, if required, to get the hostname.
			if (m_Uri.Host.Any(x => char.IsLetter(x)))
			{
				IPHostEntry entry = Dns.GetHostEntry(m_Uri.Host);
				if (entry.AddressList.Length > 0)
				{
					session.ServerAddress = new IPAddressEx(entry.AddressList[0]);
				}
				else
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): Unable to resolve DNS name '" + m_Uri.Host + "'.");
					session.ServerAddress = IPAddressEx.Any;
				}
			}
			else
			{
				session.ServerAddress = IPAddressEx.Parse(m_Uri.Host);
			}

			// Determine the transport
			switch (m_StreamMode)
			{
				case "normal":
				case "multicast":
					// Use multicast if DESCRIBE supplied a group address.  Otherwise use
					// the configured default multicast group.
					session.TransportMode = "multicast";
					session.RtpPort = track.RtpPort;
					session.RtcpPort = track.RtcpPort;
					if (track.MulticastGroup != null && track.MulticastGroup.IsIPv4Multicast)
					{
						session.MulticastGroup = track.MulticastGroup;
					}
					else
					{
						session.MulticastGroup = DefaultMulticastGroup;
					}

					break;

				case "unicast":
					session.TransportMode = "unicast";
					break;

				case "ssm":
					session.TransportMode = "ssm";
					session.MulticastGroup = SSMGroup;
					// With no SSM port configured both ports are 0.
					session.RtpPort = SSMPort > 0 ? SSMPort : 0;
					session.RtcpPort = SSMPort > 0 ? SSMPort + 1 : 0;
					break;

				case "tcp":
				case "http":
				case "https":
					// RTP/RTCP is carried in RTSP interleaved frames over TCP (plain RTSP/TCP
					// or RTSP-over-HTTP/HTTPS).
					session.TransportMode = "tcp";
					break;

				default:
					// An unrecognised or null StreamMode returns null, which the thread treats as
					// a setup failure and retries.
					session = null;
					break;
			}

			if (session != null)
			{
				try
				{
					// RTSP SETUP
					m_LastActivity = DateTime.UtcNow;
					bool result = false;
					if (session.TransportMode == "multicast")
					{
						result = TrySetupClientSession(track, session);
						if (result && m_RtspHelper.StatusCode == 200)
						{
							// Check to see if the server overrides our RTP session, which is typical for NVTs that only support multicast on predetermined and fixed ports (e.g., Axis M7104).
							switch (m_RtspHelper.Transport.Cast.ToLower())
							{
								// The server has not specified multicast or unicast in the response (Uniview RTSP issue)
								// The location the RTP data is sent to is a multicast group so we can assume multicast mode.
								case "":
								// The server has supplied a multicast address, so use that explicitly
								case "multicast":
									// The server may answer with its own fixed group and ports;
									// the local sockets are rebuilt to match, or nothing would be
									// received.
									if (m_RtspHelper.Transport.RtpPort != session.RtpPort ||
									    m_RtspHelper.Transport.RtcpPort != session.RtcpPort ||
									    !Equals(m_RtspHelper.Transport.Destination, session.MulticastGroup))
									{
										// Close existing connections
										session.CloseConnections();

										// Overridden
										m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
											" RtspClient(" + Name + "): RTP session overridden by server, updating session connections...");
										session.RtpPort = m_RtspHelper.Transport.RtpPort;
										session.RtcpPort = m_RtspHelper.Transport.RtcpPort;
										session.MulticastGroup = m_RtspHelper.Transport.Destination;

										// Recreate new connections
										result = session.CreateConnections();
										if (result)
										{
											m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
												string.Format(" RtspClient({0}): RTP session: {1}:{2}-{3}", Name, session.MulticastGroup, session.RtpPort, session.RtcpPort));
										}
										else if (m_StreamMode == "normal")
										{
											// Failed to receive server supplied multicast connection so attempt to use pure non-multicast mode (i.e., fallback)
											result = false;
											// result stays false here, so the unicast fallback
											// below must run a fresh SETUP.
											session.TransportMode = "unicast";
										}
									}

									break;

								// The server supplied a unicast address, so use the supplied client ports to receive the multicast.
								// NOTE: This was added to support Samsung Plus/Wisenet devices and RTSP URIs that include a 'profile' parameter.
								case "unicast":
									if (m_StreamMode == "normal")
									{
										// Overridden
										m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
											" RtspClient(" + Name + "): RTP session overridden by server, updating session connections...");
										session.ClientRtpPort = m_RtspHelper.Transport.ClientRtpPort;
										session.ClientRtcpPort = m_RtspHelper.Transport.ClientRtcpPort;
										session.ServerRtpPort = m_RtspHelper.Transport.ServerRtpPort;
										session.ServerRtcpPort = m_RtspHelper.Transport.ServerRtcpPort;

										if (m_RtspHelper.Transport.ClientRtpPort != session.RtpPort ||
										    m_RtspHelper.Transport.ClientRtcpPort != session.RtcpPort)
										{
											// Close connections
											session.CloseConnections();

											// Recreate new connections
											result = session.CreateConnections();
										}

										if (result)
										{
											m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
												string.Format(" RtspClient({0}): RTP session: {1}:{2}-{3} -> (localhost):{4}-{5}", Name,
													m_Uri.Host, session.ServerRtpPort, session.ServerRtcpPort, session.ClientRtpPort, session.ClientRtcpPort));
										}
									}
									else
									{
										result = false;
									}

									break;

								default:
									result = false;
									break;
							}
						}
						else if (m_StreamMode == "normal")
						{
							session.TransportMode = "unicast";
						}
					}

					// This also runs after a multicast-to-unicast fallback, sending a second SETUP
					// on the same connection.
					if (session.TransportMode == "unicast" || session.TransportMode == "tcp" || session.TransportMode == "ssm")
					{
						result = TrySetupClientSession(track, session);
					}

					// StatusCode is read from the last parsed reply, which is the SETUP just sent
					// on each path that gets here.
					if (result && m_RtspHelper.StatusCode == 200)
					{
						// We have setup an RTP session successfully
						m_ClientSessions.Add(session);
					}
					else
					{
						// We have failed to setup an RTP session
						session.CloseConnections();
						session = null;
					}
				}
				catch (SocketException sex)
				{
					if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
					{
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): SetupClientSession - Socket exception ({1}):", Name, sex.SocketErrorCode));
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
					}
				}
			}

			// Return the session (failed or succeeded)
			return session;
		}

		private bool TrySetupClientSession(RtspSdpTrack track, RtspClientSession session)
		{
			// Setup the session networking
			bool result = false;

			// Local ports/channels must exist before SETUP, because the Transport header
			// advertises them.
			if (!session.CreateConnections())
			{
				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTP session ports unavailable.");
				return false;
			}

			// Start building the RTSP SETUP request strings
			string transportString = "";
			switch (session.TransportMode)
			{
				case "ssm":
				case "multicast":
					transportString =
						m_RtspHelper.BuildTransportString(new IPAddressEx(session.MulticastGroup.GetAddressBytes()), session.RtpPort,
							session.RtcpPort);
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
						string.Format(" RtspClient({0}): RTP session: {1}:{2}-{3}", Name, session.MulticastGroup,
							session.RtpPort, session.RtcpPort));
					break;

				case "unicast":
					transportString = m_RtspHelper.BuildTransportString(null, session.ClientRtpPort, session.ClientRtcpPort);
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
						string.Format(" RtspClient({0}): RTP session: {1}:{2}-{3} -> (localhost):{4}-{5}", Name,
							m_Uri.Host, session.ServerRtpPort, session.ServerRtcpPort, session.ClientRtpPort,
							session.ClientRtcpPort));
					break;

				case "tcp":
					transportString = m_RtspHelper.BuildTransportString(session.RtpChannel, session.RtcpChannel);
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO,
						string.Format(" RtspClient({0}): RTP session: Channels {1}-{2}", Name, session.RtpChannel,
							session.RtcpChannel));
					break;
			}

			// Send the RTSP SETUP
			try
			{
				m_LastActivity = DateTime.UtcNow;
				result = SendRtspRequest(m_RtspHelper.BuildSetupRequest(track.ControlUri, transportString));
				if (result)
				{
					// Wait for an RTSP SETUP response from the server
					byte[] rxBuffer;
					int rxLength = WaitForRtspResponse(out rxBuffer);
					result = m_RtspHelper.ParseRtspResponse(rxBuffer, 0, rxLength);
				}

				if (result && m_RtspHelper.StatusCode == 200)
				{
					// We have received a successful RTSP SETUP response from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP SETUP successful (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");

					// Store the session ID for use during PLAY and TEARDOWN
					session.SessionId = m_RtspHelper.SessionId;

					// For Server-side UDP unicast, we need to extract the sever ports for subsequent RR actions
					if (session.TransportMode == "unicast")
					{
						session.ServerRtpPort = m_RtspHelper.Transport.ServerRtpPort;
						session.ServerRtcpPort = m_RtspHelper.Transport.ServerRtcpPort;
					}
				}
				else if (result)
				{
					// We have an RTSP-level error response from the server
					m_LastRtspError = m_RtspHelper.StatusCodeDescription;
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP SETUP failed (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
					// Clearing the local only; the caller still holds the session and sees failure
					// through the non-200 status.
					session = null;
				}
				else
				{
					// We have a hard protocol error from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP SETUP failed with " + m_Uri.Host + ".");
				}
			}
			catch (SocketException sex)
			{
				if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): SetupClientSession - Socket exception ({1}):", Name, sex.SocketErrorCode));
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
				}
			}

			return result;
		}

		/*
		    Start RTSP sessions
		*/
		private bool StartClientSession(RtspClientSession session)
		{
			bool result = false;

			try
			{
				string uri = m_RtspRequestUri;

				m_LastActivity = DateTime.UtcNow;

				// Add session event handlers
				session.NewData += OnSessionNewData;
				session.NewSetParameters += OnNewSetParameters;
				session.LivenessChanged += OnSessionLivenessChanged;
				session.PacketLost += OnSessionPacketLost;
				session.RtcpActive += OnSessionRtcpActiveChanged;

				// Start the RTP receiver
				result = session.Start();
				if (result)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTP session started with " + m_Uri.Host + ".");
				}
				else
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTP session cannot be started with " + m_Uri.Host + ".");
					return false;
				}

				// Send the RTSP PLAY
				if (!string.IsNullOrEmpty(m_RtspHelper.ContentBase))
				{
					result = SendRtspRequest(m_RtspHelper.BuildPlayRequest(m_RtspHelper.ContentBase));
				}
				else
				{
					result = SendRtspRequest(m_RtspHelper.BuildPlayRequest(uri));
				}


				// NOTE: Only do the following if in non-interleaved mode
				if (session.TransportMode == "tcp")
				{
					// With the RTSP server interleaving on the same TCP connection,
					// the socket must remain available for RTP data.
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP PLAY initiated with " + m_Uri.Host + ".");
					// In interleaved modes success is returned before any reply; the PLAY answer
					// is handled later by ProcessInterleavedResponse, and a send failure
					// is not reported here.
					return true;
				}

				if (result)
				{
					// Wait for an RTSP PLAY response from the server
					byte[] rxBuffer;
					int rxLength = WaitForRtspResponse(out rxBuffer);
					result = m_RtspHelper.ParseRtspResponse(rxBuffer, 0, rxLength);
				}

				if (result && m_RtspHelper.StatusCode == 200)
				{
					// We have received a successful PLAY response from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP PLAY successful (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
				}
				else if (result)
				{
					// We have an RTSP-level error response from the server
					m_LastRtspError = m_RtspHelper.StatusCodeDescription;
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP PLAY failed (" + m_RtspHelper.StatusCodeDescription + ") with " + m_Uri.Host + ".");
					result = false;
				}
				else
				{
					// We have a hard protocol error from the server
					m_LastRtspError = "";
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, " RtspClient(" + Name + "): RTSP PLAY failed with " + m_Uri.Host + ".");
				}
			}

			catch (SocketException sex)
			{
				if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): StartClientSession - Socket exception ({1}):", Name, sex.SocketErrorCode));
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
				}

				result = false;
			}

			return result;
		}

		/*
		    Stop an RTSP session
		*/
		private void StopClientSession(RtspClientSession session)
		{
			if (session != null)
			{
				session.Stop();

				// Remove session event handlers
				session.RtcpActive -= OnSessionRtcpActiveChanged;
				session.PacketLost -= OnSessionPacketLost;
				session.LivenessChanged -= OnSessionLivenessChanged;
				session.NewData -= OnSessionNewData;
				session.NewSetParameters -= OnNewSetParameters;

				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTP session stopped with " + m_Uri.Host + ".");
			}
		}

		/*
		    Teardown an RTSP session
		*/
		private void TeardownClientSession(RtspClientSession session)
		{
			if (session != null)
			{
				try
				{
					m_LastActivity = DateTime.UtcNow;

					// Typically no response is required.
					if (SendRtspRequest(m_RtspHelper.BuildTeardownRequest(m_RtspRequestUri, session.SessionId)))
					{
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTSP TEARDOWN sent to " + m_Uri.Host + ", not waiting for a response.");
					}
				}
				catch (SocketException sex)
				{
					if (sex.SocketErrorCode != SocketError.TimedOut && sex.SocketErrorCode != SocketError.Shutdown && sex.SocketErrorCode != SocketError.Interrupted && sex.SocketErrorCode != SocketError.ConnectionAborted)
					{
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_ERROR, string.Format("RtspClient({0}): TeardownClientSession - Socket exception ({1}):", Name, sex.SocketErrorCode));
						m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, sex);
					}
				}
				catch (Exception cex)
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_WARNING, "RtspClient(" + Name + "): TeardownClientSession - Exception " + cex.Message);
				}

				// Close ourside of try block to ensure this is done
				session.CloseConnections();

				// Removal is what lets StopSessionsAndConnection's while loop finish.
				m_ClientSessions.Remove(session);

				m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_INFO, " RtspClient(" + Name + "): RTP session connections closed with " + m_Uri.Host + ".");
			}
		}

		/*
		    Send an RTSP request string
		*/
		private bool SendRtspRequest(string request)
		{
			byte[] requestBytes = Encoding.ASCII.GetBytes(request);
			// Writes straight to the transport; a null transport throws here, and send errors
			// surface as exceptions rather than a false return.
			m_Transport.WriteRtspRequest(requestBytes);
			return true;
		}

		/*
		    Wait for an RTSP response message
		    - We may periodically receive interleaved TCP data prior to the response.
		*/
		private int WaitForRtspResponse(out byte[] response, int? timeoutMs = null)
		{
			// RTP/RTCP that arrives before the reply is routed to sessions rather than dropped; a
			// timeout returns an empty buffer, which the parser then rejects.
			while (true)
			{
				if (!m_IncomingReader.TryReadNext(m_Transport, timeoutMs ?? ResponseTimeout, out RtspIncomingItem item))
				{
					m_Logger.Log(TraceModule.MODULE_RTSPCLIENT, TraceLevel.TRACELEVEL_VERBOSE,
						"RtspClient(" + Name + "): Timed out waiting for a response from the RTSP server.");
					response = Array.Empty<byte>();
					return 0;
				}

				if (item.Type != RtspIncomingItemType.InterleavedPacket)
				{
					// We have received a whole response
					response = item.Data;
					return response.Length;
				}

				foreach (RtspClientSession session in m_ClientSessions)
				{
					if (item.Channel == session.RtpChannel || item.Channel == session.RtcpChannel)
					{
						session.ProcessDataFromChannel(item.Channel, item.Data);
					}
				}
			}
		}

		private bool IsTunnelMode => m_StreamMode == "http" || m_StreamMode == "https";

		private int ResponseTimeout => m_DefaultRxTimeout;

		private bool IsInterleavedMode => m_StreamMode == "tcp" || IsTunnelMode;

		private Uri GetTunnelUri()
		{
			if (m_Uri == null || (m_Uri.Scheme != "rtsp" && m_Uri.Scheme != "http" && m_Uri.Scheme != "https") ||
				string.IsNullOrEmpty(m_Uri.Host) || !string.IsNullOrEmpty(m_Uri.Fragment))
			{
				throw new FormatException("HTTP/HTTPS streaming requires an RTSP or HTTP/HTTPS Connection URI.");
			}

			if (m_Uri.Scheme == "rtsp")
			{
				// An rtsp URI is tunnelled with the same host and path over http/https; a default
				// RTSP port becomes the HTTP default, not 554.
				return new UriBuilder(m_Uri) { Scheme = m_StreamMode, Port = m_Uri.IsDefaultPort ? -1 : m_Uri.Port }.Uri;
			}

			if (!string.Equals(m_Uri.Scheme, m_StreamMode, StringComparison.OrdinalIgnoreCase))
			{
				throw new FormatException("The Connection URI scheme must match the selected HTTP/HTTPS transport.");
			}

			return m_Uri;
		}

		private Uri GetRtspMediaUri()
		{
			if (m_Uri.Scheme == "rtsp")
			{
				return m_Uri;
			}

			// Keeps an explicit HTTP port; a default one maps to that scheme's number (80 or 443),
			// so the RTSP URI names it explicitly.
			return new UriBuilder(m_Uri) { Scheme = "rtsp", Port = m_Uri.Port }.Uri;
		}

		/*
		    This is a horrible little function that accumulates the mac addresses on the hardware and combines them to
		    create an SSRC. It has to be at least unique with respect to all of the SSRC's being created on this box.
		    However, as the VideoDecoder app uses a strictly timer driven mechanism for generating SSRC's it is
		    essentially guaranteed to be unique anyway.

		*/
		private uint GenerateSSRC(uint seed)
		{
			uint ssrc = 0;

			// Need to loop through all of the possible NetIfs - 0 to 102 based on the Boards API.
			for (BoardInfoNetIf netIf = BoardInfoNetIf.Ethernet0; netIf <= BoardInfoNetIf.Ethernet102; netIf++)
			{
				BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
				// Gets the MAC address using the 'VIA_MAC_ADDRESS' to indicate this CPU and board.
				BoardInfoWrapper.GetMacAddress(BoardInfoBoard.VIA_MAC_ADDRESS, BoardInfoCpu.VIA_MAC_ADDRESS, netIf, ref macAddress);
				// Now add this into the new SSRC.
				ssrc ^= ((uint)macAddress.data[0]) << 24 | ((uint)macAddress.data[1]) << 16 | ((uint)macAddress.data[2]) << 8 | ((uint)macAddress.data[3]);
				// Bytes 4 and 5 are put in the top and bottom bytes, so the full MAC spreads over
				// the 32-bit value.
				ssrc ^= ((uint)macAddress.data[4]) << 24 | ((uint)macAddress.data[5]);
			}

			// We include the seed, which is the payloadType, to in essence add a random number to the new SSRC.
			ssrc ^= seed;

			return ssrc;
		}

		private void OnSessionNewData(RtspClientSession sender, RtpFrame frame)
		{
			NewData?.Invoke(this, frame);
		}

		private void OnNewSetParameters(RtspClientSession sender)
		{
			NewSetParameters?.Invoke(this);
		}

		private void OnSessionPacketLost(RtspClientSession sender, uint packetsLost)
		{
			PacketLost?.Invoke(this, packetsLost);
		}

		private void OnSessionLivenessChanged(RtspClientSession sender, bool live)
		{
			UpdateLiveness(live);
		}

		private void UpdateLiveness(bool liveness)
		{
			// Only a transition to live is deduplicated; every false is re-raised, so
			// LivenessChanged(false) fires on each retry, teardown and stop even when already not
			// live.
			if (!liveness || !m_Liveness)
			{
				m_Liveness = liveness;
				LivenessChanged?.Invoke(this, liveness);
			}
		}

		private void OnSessionRtcpActiveChanged(RtspClientSession sender, bool active)
		{
			RtcpActive?.Invoke(this, active);
		}

	#endregion
	}
}
