/*
 * Connects configured point-to-point connections to native connection objects in the unmanaged
 * library, through one shared manager instance. Each Update method reconciles one connection with
 * its Enabled and Modified flags and the update reason. It runs a teardown pass for a connected
 * entry, then a bring-up pass, then clears Modified. The return value is the net change in active
 * connections (-1, 0 or +1), not a total. Output connections of type "active" are served by a
 * P2PActiveClient rather than a native connection.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Framework.Logging;

namespace Ion.Framework.Point_to_Point
{
    public class P2PConnectionManager : IP2PConnectionManager
    {
        public const int P2PCONNECTION_MAX_PER_INPUT = 3;
        public const int P2PCONNECTION_MAX_PER_OUTPUT = 1;

        /// <summary>
        /// Each create call returns a native connection id. The update methods treat 0 as failure
        /// and keep the id for the matching delete call.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int P2PCreateAudioVideoInputConnection(uint streamId, string dstAddress, ushort dstPort);
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void P2PDeleteAudioVideoInputConnection(int connectionId, uint streamId);
        [DllImport ("Ion.Unmanaged.dll", SetLastError = true)]
		[return: MarshalAs (UnmanagedType.I4)]
		[SuppressUnmanagedCodeSecurity]
        public static extern int P2PCreateAudioVideoOutputConnection(uint streamId, int streamMediaType, string dstAddress, ushort dstPort);
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void P2PDeleteAudioVideoOutputConnection(int connectionId, uint streamId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int P2PCreateSerialConnection();
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void P2PDeleteSerialConnection(int connectionId);

        /// <summary>
        /// The one shared instance, set by the constructor.
        /// </summary>
        private static P2PConnectionManager ms_Instance = null;

        private IonLogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Throws if an instance already exists, so a direct new fails once GetInstance has run.
        /// </summary>
        public P2PConnectionManager()
        {
            if (ms_Instance != null)
            {
                m_Logger.Log(TraceModule.PointToPoint, TraceLevel.Error, "Duplicate P2PConnectionManager instances.");
                throw new Exception("");
            }
            ms_Instance = this;
        }

        /// <summary>
        /// Creates the instance on the first call; later calls return the same object.
        /// </summary>
        public static P2PConnectionManager GetInstance()
        {
            if (ms_Instance == null)
            {
                ms_Instance = new P2PConnectionManager();
            }
            return (ms_Instance);
        }

        public int UpdateConnection(IP2PConnection conn, P2PUpdateReason reason)
        {
            if (conn == null)
            {
                return 0;
            }

            // Tested in this order, so an object implementing several of these interfaces is
            // handled by the first match. Any other type gives 0.
            if (conn is IP2PMediaInputConnection)
            {
                return UpdateMediaInputConnection(conn as IP2PMediaInputConnection, reason);
            }
            else if (conn is IP2PMediaOutputConnection)
            {
                return UpdateMediaOutputConnection(conn as IP2PMediaOutputConnection, reason);
            }
            else if (conn is IP2PSerialConnection)
            {
                return UpdateSerialConnection(conn as IP2PSerialConnection, reason);
            }

            return 0;
        }

        /// <summary>
        /// Update audio/video connection
        /// </summary>
        /// <param name="Conn"></param>
        /// <param name="reason"></param>
        /// <returns>number of active connections</returns>
        public int UpdateMediaInputConnection(IP2PMediaInputConnection conn, P2PUpdateReason reason)
        {
            int activeConn = 0;

            if (conn == null)
            {
                return 0;
            }

            // Shutdown is classified as a modification at the moment
            if ((reason == P2PUpdateReason.HardwareShutdown) || conn.Modified)
            {
                // Teardown runs on hardware shutdown or on any modification, even when the entry
                // is now disabled, so a changed entry is rebuilt below with its new settings.
                if (conn.Connected)
                {
                    P2PDeleteAudioVideoInputConnection(conn.ConnectionUnamangedId, conn.StreamId);
                    conn.ConnectionUnamangedId = 0;
                    conn.Connected = false;
                    activeConn--;
                }
            }

            // With reason None, any enabled, unconnected entry is started; with ConfigChanged,
            // only modified ones are. Example: modified, enabled, connected, ConfigChanged gives
            // delete (-1) then create (+1), returning 0.
            if ((reason == P2PUpdateReason.None && conn.Enabled) ||
                (reason == P2PUpdateReason.ConfigChanged && conn.Modified && conn.Enabled))
            {
                if (!conn.Connected)
                {
					conn.ConnectionUnamangedId = P2PCreateAudioVideoInputConnection (conn.StreamId, conn.DstAddress, conn.DstPort);
                    // A zero id means the native create failed. The entry stays disconnected, and
                    // a later None update tries again.
                    if (conn.ConnectionUnamangedId != 0)
                    {
                        conn.Connected = true;
                        activeConn++;
                    }
                }
            }

            // Cleared last because both passes read it; clearing it earlier would skip the
            // teardown and the ConfigChanged bring-up.
            conn.Modified = false;

            return activeConn;
        }

        /// <summary>
        /// Update audio/video connection
        /// </summary>
        /// <param name="Conn"></param>
        /// <param name="reason"></param>
        /// <returns>number of active connections</returns>
        public int UpdateMediaOutputConnection(IP2PMediaOutputConnection conn, P2PUpdateReason reason)
        {
            int activeConn = 0;

            if (conn == null)
            {
                return 0;
            }

            // Shutdown is classified as a modification at the moment
            if ((reason == P2PUpdateReason.HardwareShutdown) ||
                (((reason == P2PUpdateReason.None && conn.Enabled) || conn.Modified)))
            {
                // Unlike inputs, a None update on an enabled output also tears it down, so each
                // None pass restarts a connected output.
                if (conn.Connected)
                {
                    if (conn.ActiveClient != null)
                    {
                        // The client is always shut down. It is kept for reuse by Activate below
                        // unless the type is no longer "active", the URI's protocol differs from
                        // the client's, or the hardware is shutting down.
                        conn.ActiveClient.Shutdown();
                        if ((String.Compare(conn.CurrentConnectionType, "active", true) != 0) ||
                            (P2PActiveClient.GetProtocolFromUri(conn.ActiveConnectionURI) != conn.ActiveClient.Protocol) ||
                            (reason == P2PUpdateReason.HardwareShutdown))
                        {
                            conn.ActiveClient.Dispose();
                            conn.ActiveClient = null;
                        }
                    }
                    else
                    {
                        // Native outputs are deleted by id; the active path never sets this id.
                        P2PDeleteAudioVideoOutputConnection(conn.ConnectionUnamangedId, conn.StreamId);
                        conn.ConnectionUnamangedId = 0;
                    }
                    conn.Connected = false;
                    activeConn--;
                }
            }

            if ((reason == P2PUpdateReason.None && conn.Enabled) ||
                (reason == P2PUpdateReason.ConfigChanged && conn.Modified && conn.Enabled))
            {
                if (!conn.Connected)
                {
                    if (String.Compare(conn.CurrentConnectionType, "active", true) == 0)
                    {
                        if (conn.ActiveClient == null)
                        {
                            // The factory returns null for stream id 0 or when its thread pool is
                            // missing, and the entry then stays disconnected. A non-null
                            // ActiveConnectionURI is needed, since its prefix is read here and in
                            // the teardown check.
                            conn.ActiveClient = P2PActiveClient.CreateP2PActiveClient(conn.ActiveConnectionURI, conn.StreamId, conn.ClientIp);
                        }
                        if (conn.ActiveClient != null)
                        {
                            // Connected is set before Activate and reset on failure. On failure
                            // the client is disposed, so the next attempt builds a new one.
                            conn.Connected = true;
                            if (conn.ActiveClient.Activate(conn.ActiveConnectionURI))
                            {
                                activeConn++;
                            }
                            else
                            {
                                conn.ActiveClient.Dispose();
                                conn.ActiveClient = null;
                                conn.Connected = false;
                                conn.ActiveClient = null;
                            }
                        }
                    }
                    else
                    {
                        // Other connection types use a native output connection, with the media
                        // type passed as its integer value.
                        conn.ConnectionUnamangedId = P2PCreateAudioVideoOutputConnection(conn.StreamId, (int)conn.StreamMediaType, conn.DstAddress, conn.DstPort);
                        if (conn.ConnectionUnamangedId != 0)
                        {
                            conn.Connected = true;
                            activeConn++;
                        }
                    }
                }
            }

            // Cleared after both passes for the same reason as in the input case.
            conn.Modified = false;

            return activeConn;
        }

        /// <summary>
        /// Update serial connection
        /// </summary>
        /// <param name="Conn"></param>
        /// <param name="reason"></param>
        /// <returns>number of active connections</returns>
        public int UpdateSerialConnection(IP2PSerialConnection conn, P2PUpdateReason reason)
        {
            int activeConn = 0;

            if (conn == null)
            {
                return 0;
            }

            // Shutdown is classified as a modification at the moment
            if ((reason == P2PUpdateReason.HardwareShutdown) || conn.Modified)
            {
                if (conn.Connected)
                {
                    // Serial connections are stopped and started by the connection object's own
                    // methods. The teardown and bring-up rules match the input case.
                    conn.StopConnection();
                    conn.ConnectionUnamangedId = 0;
                    conn.Connected = false;
                    activeConn--;
                }
            }

            if ((reason == P2PUpdateReason.None && conn.Enabled) ||
                (reason == P2PUpdateReason.ConfigChanged && conn.Modified && conn.Enabled))
            {
                if (!conn.Connected)
                {
                    // If StartConnection returns false, the entry stays disconnected until a later
                    // update tries again.
                    if (conn.StartConnection())
                    {
                        conn.Connected = true;
                        activeConn++;
                    }
                }
            }

            conn.Modified = false;

            return activeConn;
        }

    }
}
