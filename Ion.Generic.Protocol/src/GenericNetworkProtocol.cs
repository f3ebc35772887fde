/*
 * Checks whether a generic device's RTSP stream is reachable and builds the streaming address it
 * uses. GetConnectionStatus runs three stages in order: it validates the streaming URI, pings the
 * host, then opens a short-lived RTSP client and maps the client's textual result to a
 * ConnectionStatus. Credentials from the device record are inserted into the URI, and a failed
 * attempt with credentials is retried without them to tell an authorization failure from an
 * unreachable stream. RTSP tests on one instance are serialized by a lock.
 */
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.Helpers;
using System;

namespace Ion.Generic.Protocol
{
    public class GenericNetworkProtocol
    {
        private IDeviceInfo m_Device = null;
        /// <summary>
        /// Defaults to 554, the standard RTSP port.
        /// </summary>
        private int m_RTSPPort = 554;
        private object m_LockObject = new object();

        public GenericNetworkProtocol(IDevice device)
        {
            m_Device = device;
        }

        public IDeviceInfo Device
        {
            set
            {
                // The device can be assigned only while none is set; later assignments are
                // ignored.
                if (m_Device == null)
                {
                    m_Device = value;
                }
            }
            get
            {
                return m_Device;
            }
        }

        public virtual int RtspPort
        {
            set
            {
                m_RTSPPort = value;
            }
            get
            {
                return m_RTSPPort;
            }
        }

        public string StreamingUri(string videoInput)
        {
            // The primary query path wins unless it is null or empty, in which case the secondary
            // path is used.
            string streamingUri = string.IsNullOrEmpty(m_Device.PrimaryStreamingQueryPath) ? m_Device.SecondaryStreamingQueryPath : m_Device.PrimaryStreamingQueryPath;

            if (!string.IsNullOrEmpty(m_Device.Username))
            {
                var cred = $"{m_Device.Username}:{m_Device.Password}@";
                int insertAt = streamingUri.IndexOf("://");
                // A path without "://" is returned without credentials; a null path combined with
                // a username makes IndexOf throw, which TryGetValidatedStreamingUri reports as an
                // invalid URI.
                if (insertAt >= 0 && streamingUri.IndexOf(cred) != insertAt + 3)
                {
                    streamingUri = streamingUri.Insert(insertAt + 3, cred);
                }
            }

            return streamingUri;
        }

        public string GetDeviceSerialNumber()
        {
            return m_Device.SerialNumber;
        }

        public ConnectionStatus Ping(int timeout)
        {
            ConnectionStatus connectionStatus = ConnectionStatus.ConnectionError;

            try
            {
                // One ping to the device host; a false result leaves ConnectionError and an
                // exception gives BadRecord.
                if (IonPinger.PingHost(m_Device.Host, 1, timeout))
                {
                    connectionStatus = ConnectionStatus.Connected;
                }
            }
            catch (Exception)
            {
                connectionStatus = ConnectionStatus.BadRecord;
            }

            return connectionStatus;
        }

        public ConnectionStatus GetConnectionStatus(int timeout)
        {
            if (!TryGetValidatedStreamingUri(out var fullUri))
            {
                return ConnectionStatus.InvalidUri;
            }

            // Any ping result other than Connected, including BadRecord, is reported as
            // ConnectionError before any RTSP attempt is made.
            if (Ping(timeout) != ConnectionStatus.Connected)
            {
                return ConnectionStatus.ConnectionError;
            }

            return TestRtspConnection(fullUri);
        }

        private bool TryGetValidatedStreamingUri(out string fullUri)
        {
            fullUri = null;

            try
            {
                // Valid means non-blank, parsable as an absolute URI, and using the rtsp scheme in
                // any letter case; any exception also counts as invalid.
                fullUri = StreamingUri(string.Empty);
                if (string.IsNullOrWhiteSpace(fullUri))
                {
                    return false;
                }

                if (!Uri.TryCreate(fullUri, UriKind.Absolute, out var uri))
                {
                    return false;
                }

                return uri.Scheme.Equals("rtsp", StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        private ConnectionStatus TestRtspConnection(string fullUri)
        {
            lock (m_LockObject)
            {
                var status = TestRtspConnectionInternal(fullUri);

                // A ConnectionError with credentials is retried without them; only an Unauthorized
                // result on that retry replaces the original status, otherwise the first result
                // stands.
                if (status == ConnectionStatus.ConnectionError &&
                    !String.IsNullOrEmpty(m_Device.Username) &&
                    Uri.TryCreate(fullUri, UriKind.Absolute, out var parsedUri))
                {
                    var builder = new UriBuilder(parsedUri) { UserName = string.Empty, Password = string.Empty };
                    var retry = TestRtspConnectionInternal(builder.Uri.AbsoluteUri);
                    if (retry == ConnectionStatus.Unauthorized)
                    {
                        return ConnectionStatus.Unauthorized;
                    }
                }

                return status;
            }
        }

        private ConnectionStatus TestRtspConnectionInternal(string fullUri)
        {
            // The stream id is derived from the device host with input 0.
            uint streamId = StreamIdGenerator.GetExternalVideoInputStreamId(
                StreamIdGenerator.GetExternalDeviceId(m_Device.Host), 0);

            var supportedCodecs = new System.Collections.Generic.List<Ion.Framework.Point_to_Point.P2PActiveClientSupportedCodec>
            {
                Ion.Framework.Point_to_Point.P2PActiveClientSupportedCodec.MPEG2
            };

            Ion.Framework.Point_to_Point.P2PActiveClient baseClient = null;
            Ion.Framework.Point_to_Point.P2PActiveRtspClient client = null;

            try
            {
                baseClient = Ion.Framework.Point_to_Point.P2PActiveClient.CreateP2PActiveClient(
                    fullUri, streamId, string.Empty, supportedCodecs, 5, false);

                client = baseClient as Ion.Framework.Point_to_Point.P2PActiveRtspClient;
                // A client that is not an RTSP client means the URI does not describe an RTSP
                // stream.
                if (client == null)
                {
                    return ConnectionStatus.InvalidUri;
                }

                client.ForceUnicast();

                var result = client.TestConnection(fullUri);
                return MapRtspConnectionResult(result);
            }
            catch
            {
                // Any exception while creating or testing the client is reported as BadRecord.
                return ConnectionStatus.BadRecord;
            }
            finally
            {
                // Only one dispose call is made: the RTSP client when the cast succeeded,
                // otherwise the base client if one was created.
                if (client != null)
                {
                    client.Dispose();
                }
                else
                {
                    baseClient?.Dispose();
                }
            }
        }

        private ConnectionStatus MapRtspConnectionResult(string result)
        {
            // Matching is case-insensitive, so "Unauthorized" maps to Unauthorized; a null or
            // unknown result falls to BadRecord.
            switch (result?.ToLowerInvariant())
            {
                case "connected":
                    return ConnectionStatus.Connected;

                case "unauthorized":
                    return ConnectionStatus.Unauthorized;

                case "unsupportedcompression":
                    return ConnectionStatus.NotSupported;

                case "invalid":
                case "urinotfound":
                    return ConnectionStatus.InvalidUri;

                case "notconnected":
                    return ConnectionStatus.ConnectionError;

                // Transitional and unreachable-server results are treated the same as
                // notconnected.
                case "connecting":
                case "servernotfound":
                case "resourcesunavailable":
                    return ConnectionStatus.ConnectionError;

                default:
                    return ConnectionStatus.BadRecord;
            }
        }
    }
}
