/*
 * Serves one keyboard over TCP. A listener on port 7001 accepts only the peer whose IP equals
 * Address. STX/ETX-framed packets are cut out of a receive buffer and dispatched by their type
 * byte. Push-switch packets drive a small key state machine (typed digits, tile and camera
 * stepping, preset load and save, AUX and wiper) whose actions go through the decoder UI
 * controller service and are echoed on the keyboard's two 16-character LCD lines. Joystick packets
 * are reduced to the latest pan/tilt/zoom reading and handed to a second thread that forwards it.
 * Start creates both threads, Stop ends the PTZ thread before the communication thread, and after
 * five seconds without an LCD write the entry modes are reset and the status screen is redrawn.
 */
namespace Ion.Services.Ports.PtzKeyboard
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Services.Media.Common;

    /// <summary>
    /// The key-state fields are read and written by the communication thread; joystick readings
    /// reach the PTZ thread only through m_LastPtzCommand under m_PtzCommandLock.
    /// </summary>
    public class PtzKeyboard_WVCU980 : IPtzKeyboard
    {
        #region Constants

        /// <summary>
        /// The listener binds to every local interface (SERVER_ADDR) and filters the peer by
        /// Address only after accepting it.
        /// </summary>
        const int SERVER_PORT = 7001;
        readonly IPAddress SERVER_ADDR = IPAddress.Any;
        /// <summary>
        /// Used both as the poll interval of the stop event in CommThread and as the wait passed to
        /// ThreadManager.StopThread.
        /// </summary>
        const int STOP_TIMEOUT = 100;  //In ms
        /// <summary>
        /// Serves as the socket receive timeout and as the per-iteration stop-event wait in
        /// ProcessKeyboardComm, so an idle connection loops roughly every 200 ms.
        /// </summary>
        const int RX_TIMEOUT = 100;  //In ms
        /// <summary>
        /// Once more than this has passed since the last LCD write, ProcessIdle clears the entry
        /// modes and redraws the status screen.
        /// </summary>
        const int REFRESH_STATUS_TIMEOUT = 5000;  //In ms
        /// <summary>
        /// Sixteen spaces, appended and then cut back to 16 characters in SendLcdInfo to pad each
        /// LCD line.
        /// </summary>
        readonly string LCD_BLANK_LINE = "                ";
        #endregion Constants

        #region Private Fields
        /// <summary>
        /// Held as dotted text and compared verbatim against the accepted peer's address, so with
        /// this default no peer matches until Address is set.
        /// </summary>
        string m_Address = "0.0.0.0";
        string m_CommunicationKey = "";
        bool m_Connected;
        bool m_Started;
        ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Thread ids from ThreadManager; -1 means no thread is owned, which Stop checks before
        /// stopping one.
        /// </summary>
        int m_CommThreadId = -1;
        /// <summary>
        /// Set by Stop and polled by both loops of CommThread and by ProcessKeyboardComm; Start
        /// resets it so that a restart runs again.
        /// </summary>
        ManualResetEvent m_StopRequested = new ManualResetEvent(false);
        /// <summary>
        /// Resolved from ServiceManager on the first CommThread run; every wrapper below returns
        /// false or 0 while it is null.
        /// </summary>
        IDecoderUIController m_DecoderUIController = null;
        /// <summary>
        /// True only while the MENU key is held; most push-switch actions do nothing meanwhile.
        /// </summary>
        bool m_IsMenuMode = false;
        /// <summary>
        /// Follows SHIFT press and release; it selects the alternate action of PAGE DOWN, AUX,
        /// wiper and ENTER.
        /// </summary>
        bool m_ShiftPressed = false;
        /// <summary>
        /// Toggled by CAM ID with an empty buffer; while set, UP and RIGHT step through tiles and
        /// digits are ignored.
        /// </summary>
        bool m_SelectMonitorMode = false;
        /// <summary>
        /// Toggled by CAM NAME with an empty buffer; while set, UP and RIGHT step through the data
        /// sources of the selected tile.
        /// </summary>
        bool m_SelectCameraMode = false;
        /// <summary>
        /// Entered by PAGE DOWN without SHIFT; digits form a preset number clamped to 1..255, and
        /// CAM NAME then loads it.
        /// </summary>
        bool m_SelectPresetMode = false;
        /// <summary>
        /// Entered by SHIFT+PAGE DOWN; CAM NAME saves the typed number as a preset. PAGE DOWN sets
        /// one preset mode and clears the other, and every other path clears both, so at most one
        /// is true.
        /// </summary>
        bool m_SetPresetMode = false;
        /// <summary>
        /// Holds the digits (and '-' from UP) typed so far; it is cleared after each consumed
        /// command, by CAMERA/MONITOR and by ProcessIdle.
        /// </summary>
        string m_PtzCommandBuffer = "";
        /// <summary>
        /// Holds the tile string as last returned by the controller; "" or "0" counts as no
        /// selection for CAM NAME, PAGE DOWN and the idle screen, while the joystick checks only
        /// "".
        /// </summary>
        string m_PtzSelectedTile = "";
        /// <summary>
        /// Holds the camera shown on the LCD; "" makes ProcessIdle fetch it again from the
        /// controller.
        /// </summary>
        string m_PtzSelectedDatasource = "";
        /// <summary>
        /// Time of the last SendLcdInfo; MinValue forces an idle refresh on the first loop pass of
        /// a connection.
        /// </summary>
        DateTime m_LastTxTime = DateTime.MinValue;

        /// <summary>
        /// One joystick reading passed from the communication thread to PtzCommandThreadProc;
        /// Stream lets the worker report a failed send on the LCD.
        /// </summary>
        class PtzCommand
        {
            public string Tile;
            public NetworkStream Stream;
            public double PanSpeed;
            public double TiltSpeed;
            public double ZoomSpeed;
        }

        /// <summary>
        /// Latest command not yet taken by the worker; a newer reading replaces it, so readings
        /// that arrive before the worker runs are dropped rather than queued.
        /// </summary>
        PtzCommand m_LastPtzCommand;
        object m_PtzCommandLock = new object();
        /// <summary>
        /// Stop clears this before setting m_PtzCommandEvent, so the woken worker sees false and
        /// exits.
        /// </summary>
        bool m_PtzCommandThreadRunning;
        /// <summary>
        /// Manual-reset event signalling a pending command; the worker clears it under the lock
        /// when it takes the command.
        /// </summary>
        ManualResetEvent m_PtzCommandEvent = new ManualResetEvent(false);
        int m_PtzCommandThreadId = -1;
        #endregion Private Fields

        #region Properties

        #region Public Properties
        public string Address
        {
            get { return m_Address; }
            // Parsed and checked only when the text changes; a value that is neither IPv4 unicast
            // nor the IPv4 wildcard throws and keeps the old address. CommThread reads it on each
            // accepted connection, so a change applies from the next connection.
            set
            {
                if (value != m_Address)
                {
                    IPAddressEx ipAddress = IPAddressEx.Parse(value);
                    if (!ipAddress.IsIPv4Unicast && !ipAddress.IsIPv4Wildcard)
                    {
                        throw new Exception("Invalid PtzKeyboard IP address '" + value + "'");
                    }
                    
                    m_Address = value;
                }
            }
        }

        public string CommunicationKey
        {
            get { return m_CommunicationKey; }
            set { m_CommunicationKey = value; }
        }

        public bool Connected
        {
            get { return m_Connected; }
            // Raises OnConnectionChanged synchronously on the setting thread and only on an actual
            // change, so the repeated false assignments during teardown fire at most once.
            protected set
            {
                if (value != m_Connected)
                {
                    m_Connected = value;

                    if (OnConnectionChanged != null)
                    {
                        OnConnectionChanged(this, m_Connected);
                    }
                }
            }
        }
        #endregion Public Properties

        #endregion Properties

        #region Events

        #region Public Events

        public event PtzKeyboardConnectionChangedHandler OnConnectionChanged;

        #endregion Public Events

        #endregion Events

        #region Constructors

        public PtzKeyboard_WVCU980()
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// A second call only logs. The stop event is reset before the threads are created, because
        /// a prior Stop left it set and the communication loops would otherwise exit at once.
        /// </summary>
        public void Start()
        {
            if (!m_Started)
            {
                // Reset stop event
                m_StopRequested.Reset();

                // Set before the worker is created so that its loop condition holds when it first
                // runs.
                m_PtzCommandThreadRunning = true;
                m_PtzCommandThreadId = ThreadManager.GetInstance().CreateThread("PtzCommand", PtzCommandThreadProc, true);

                // Create communication thread
                m_CommThreadId = ThreadManager.GetInstance().CreateThread("PtzKeyboard", CommThread, true);

                m_Logger.Log(TraceModule.PORTS, TraceLevel.VERBOSE, "PtzKeyboard communication thread started.");

                m_Started = true;
            }
            else
            {
                m_Logger.Log(TraceModule.PORTS, TraceLevel.VERBOSE, "PtzKeyboard communication thread already started.");
            }
        }

        /// <summary>
        /// Stops the PTZ worker first: clearing the flag and setting the event wakes it out of
        /// WaitOne before StopThread waits for it. Then it sets the stop event that the
        /// communication loops poll between reads and between accepts.
        /// </summary>
        public void Stop()
        {
            if (m_Started)
            {
                m_PtzCommandThreadRunning = false;
                m_PtzCommandEvent.Set();
                if (m_PtzCommandThreadId != -1)
                {
                    ThreadManager.GetInstance().StopThread(m_PtzCommandThreadId, STOP_TIMEOUT);
                    m_PtzCommandThreadId = -1;
                }

                // Notify the thread a stop request has been fired
                m_StopRequested.Set();
                if (m_CommThreadId != -1)
                {
                    ThreadManager.GetInstance().StopThread(m_CommThreadId, STOP_TIMEOUT);
                    m_CommThreadId = -1;
                }

                m_Logger.Log(TraceModule.PORTS, TraceLevel.VERBOSE, "PtzKeyboard communication thread stopped.");

                m_Started = false;
            }
            else
            {
                m_Logger.Log(TraceModule.PORTS, TraceLevel.VERBOSE, "PtzKeyboard communication thread already stopped.");
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Runs on the communication thread. The outer loop keeps a listener alive across errors:
        /// any exception is logged, the finally block stops the listener and clears Connected, and
        /// after a STOP_TIMEOUT wait the listener starts again. The inner loop serves one keyboard
        /// connection at a time.
        /// </summary>
        void CommThread()
        {
            if (m_DecoderUIController == null)
            {
                m_DecoderUIController = (IDecoderUIController)ServiceManager.GetInstance().GetService("DecoderUIControllerService");
            }
            IPAddress address = IPAddress.Parse(m_Address);
            // ExclusiveAddressUse stops other sockets from binding the same port while this
            // listener holds it.
            TcpListener server = new TcpListener(SERVER_ADDR, SERVER_PORT);
            server.ExclusiveAddressUse = true;

            // Wait until a stop is requested
            while (!m_StopRequested.WaitOne(STOP_TIMEOUT))
            {
                try
                {
                    // Started again on each outer pass because the finally block stops it.
                    // AcceptTcpClient below blocks, so the inner stop check runs only between
                    // connections.
                    server.Start();
                    // Wait for a connection until a stop is requested
                    while (!m_StopRequested.WaitOne(STOP_TIMEOUT))
                    {
                        // Accept connection
                        TcpClient clientSocket = server.AcceptTcpClient();

                        // Only the peer whose endpoint text before ':' equals Address is served;
                        // any other peer is closed and the listener waits for the next one.
                        if (string.Compare(clientSocket.Client.RemoteEndPoint.ToString().Split(':')[0], m_Address) != 0)
                        {
                            m_Logger.Log(TraceModule.PORTS, TraceLevel.WARNING, "Connection attempt from a remote not matching the PTZ keyboard address, ignoring.");
                            clientSocket.Close();
                            continue;
                        }

                        m_Logger.Log(TraceModule.PORTS, TraceLevel.VERBOSE, "PTZ keyboard connecting...");

                        // Initialize internal states
                        m_IsMenuMode = false;
                        // Key state starts fresh for each connection. The selection-mode flags are
                        // not reset here, but the MinValue stamp forces ProcessIdle, which clears
                        // them, at the end of the first read pass.
                        m_ShiftPressed = false;
                        m_PtzCommandBuffer = "";
                        m_PtzSelectedTile = "";
                        m_PtzSelectedDatasource = "";
                        m_LastTxTime = DateTime.MinValue;

                        // Makes Read in ProcessKeyboardComm throw a TimedOut socket error after
                        // 100 ms without data, and that error is what drives the idle refresh.
                        clientSocket.ReceiveTimeout = RX_TIMEOUT;

                        // Process PTZ keyboard port until a communication error occurs or a stop is requested
                        ProcessKeyboardComm(clientSocket.GetStream());

                        m_Logger.Log(TraceModule.PORTS, TraceLevel.VERBOSE, "PTZ keyboard disconnected.");
                        // Reached when ProcessKeyboardComm returns after a protocol error, a
                        // rejected packet, SHIFT+ENTER, a read or write error, or a stop request.
                        Connected = false;

                        // Close client connection
                        clientSocket.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Ignore errors and log them
                    m_Logger.Log(TraceModule.PORTS, TraceLevel.ERROR, "Unexpected error in the PtzKeyboard communication thread:");
                    m_Logger.Log(TraceModule.PORTS, ex);
                }
                finally
                {
                    m_Logger.Log(TraceModule.PORTS, TraceLevel.INFO, "PtzKeyboard communication thread terminating.");

                    // Runs whenever the inner loop ends, normally or by exception, releasing the
                    // port before the outer loop retries or exits.
                    server.Stop();
                    Connected = false;
                }
            }
        }

        /// <summary>
        /// Reassembles frames in a 256-byte buffer. Bytes are appended at rxLength, and each
        /// complete STX..ETX frame at index 0 goes to ProcessPacket and is then shifted out.
        /// Returning ends the connection. Example: 12 bytes hold an 8-byte frame and 4 bytes of the
        /// next. The first frame is processed, the buffer shifts by 8 and rxLength becomes 4; the
        /// next pass finds STX at 0 but no ETX and waits for more data.
        /// </summary>
        void ProcessKeyboardComm(NetworkStream stream)
        {
            byte[] inBuffer = new byte[256];
            int rxLength = 0;
            int rxBytes = 0;

            // Zeroes the buffer: with the offset equal to the length, MoveLeft copies nothing and
            // clears every byte.
            MoveLeft(inBuffer, inBuffer.Length);

            // Wait until a stop is request, process any packets received otherwise
            while (!m_StopRequested.WaitOne(RX_TIMEOUT))
            {
                try
                {
                    // Read until a stop is requested
                    rxBytes = stream.Read(inBuffer, rxLength, inBuffer.Length - rxLength);
                    if (rxBytes > 0)
                    {
                        rxLength += rxBytes;

                        bool endOfPacketLoop = false;
                        while (!endOfPacketLoop)
                        {
                            // Both markers are searched over all 256 bytes; the zeroed tail cannot
                            // match because neither marker is 0. Received data must begin with STX
                            // at index 0, and any leading bytes disconnect the keyboard.
                            int startIndex = Array.IndexOf(inBuffer, WVCU980Markers.StartCode);
                            int endIndex = Array.IndexOf(inBuffer, WVCU980Markers.EndCode);

                            if (startIndex != 0)
                            {
                                m_Logger.Log(TraceModule.PORTS, TraceLevel.WARNING, "PtzKeyboard protocol error, disconnecting keyboard.");
                                return;
                            }

                            if (endIndex == -1)
                            {
                                // If the buffer contains more than 2 occurences of the STX character, we cannot 
                                // sync anymore and we skip the buffer                            
                                if (Array.IndexOf(inBuffer, WVCU980Markers.StartCode, startIndex + 1) != -1)
                                {
                                    m_Logger.Log(TraceModule.PORTS, TraceLevel.WARNING, "PtzKeyboard protocol error, disconnecting keyboard.");
                                    return;
                                }

                                // If STX and ETX were not found in the buffer, we need to skip all data in the RX
                                // buffer since we cannot synchronize any more, unless we are not still receiving a
                                // packet (rxLength < buffer.Length)
                                if (rxLength == inBuffer.Length)
                                {
                                    m_Logger.Log(TraceModule.PORTS, TraceLevel.WARNING, "PtzKeyboard protocol error, disconnecting keyboard.");
                                    return;
                                }
                            }

                            // Process if packets are found and if end is after start
                            if (startIndex == 0 && endIndex > startIndex)
                            {
                                // Process packet if signature is valid
                                if (!ProcessPacket(stream, inBuffer, startIndex + 1, endIndex - startIndex - 1))
                                {
                                    // ProcessPacket gets the bytes after STX up to but excluding
                                    // ETX; if its handler rejects them, the connection ends.
                                    return;
                                }

                                // Drops the frame with both markers: STX at 0 and ETX at 7 give a
                                // shift of 8, leaving any following frame at index 0.
                                MoveLeft(inBuffer, endIndex - startIndex + 1);
                                rxLength -= endIndex - startIndex + 1;

                                if (rxLength == 0)
                                {
                                    endOfPacketLoop = true;
                                }
                            }
                            else
                            {
                                endOfPacketLoop = true;
                            }

                            // Checked after each frame as well, so continuous input does not hold
                            // off the five-second refresh.
                            if ((DateTime.Now - m_LastTxTime).TotalMilliseconds > REFRESH_STATUS_TIMEOUT)
                            {
                                ProcessIdle(stream);
                            }
                        }
                    }
                    else if (rxBytes == 0)
                    {
                        // A zero-byte read is handled like a timeout: only the idle refresh may
                        // run, and the loop continues.
                        if ((DateTime.Now - m_LastTxTime).TotalMilliseconds > REFRESH_STATUS_TIMEOUT)
                        {
                            ProcessIdle(stream);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                catch (System.IO.IOException ex)
                {
                    //If socket errorcode is a timeout. This is not an error, just continue
                    var socketEx = ex.InnerException as System.Net.Sockets.SocketException;
                    // A receive timeout arrives as an IOException wrapping SocketError.TimedOut
                    // and is the normal idle tick. Any other I/O error, including a failed LCD
                    // write, leaves the loop and ends the connection.
                    if (socketEx != null && socketEx.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut)
                    {
                        if ((DateTime.Now - m_LastTxTime).TotalMilliseconds > REFRESH_STATUS_TIMEOUT)
                        {
                            ProcessIdle(stream);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every entry mode and the typed buffer, then redraws. The LCD is blank before the
        /// link handshake, shows "Tile n" and "Cam m" when a tile is selected, and shows "No
        /// Selection" otherwise. SendLcdInfo stamps m_LastTxTime, so this repeats after each
        /// further five seconds of LCD silence.
        /// </summary>
        void ProcessIdle(NetworkStream stream)
        {
            m_SelectMonitorMode = false;
            m_SelectCameraMode = false;
            m_SelectPresetMode = false;
            m_SetPresetMode = false;
            m_PtzCommandBuffer = "";

            // Show default message if keyboard is not connected
            if (!Connected)
            {
                SendLcdInfo(stream, "", "");
            }
            else if (!string.IsNullOrEmpty(m_PtzSelectedTile) && m_PtzSelectedTile != "0")
            {
                if (string.IsNullOrEmpty(m_PtzSelectedDatasource))
                {
                    // Fetched again only after the camera was cleared, for example by a tile
                    // change; a missing controller yields 0, shown as "Cam 0".
                    m_PtzSelectedDatasource = GetDataSourceForTile(m_PtzSelectedTile).ToString();
                }
                SendLcdInfo(stream, "Tile " + m_PtzSelectedTile, "Cam " + m_PtzSelectedDatasource);
            }
            else
            {
                SendLcdInfo(stream, "No Selection", "");
            }
        }


        /// <summary>
        /// Dispatches on the first byte after STX. True keeps the connection, and false makes
        /// ProcessKeyboardComm return. An empty frame (STX directly followed by ETX) or an unknown
        /// type therefore disconnects. Abnormality notifications are accepted and ignored.
        /// </summary>
        bool ProcessPacket(NetworkStream stream, byte[] buffer, int startIndex, int length)
        {
            bool status = true;

            if (length == 0)
            {
                return false;
            }

            switch (buffer[startIndex])
            {
                case WVCU980Markers.LinkCode:
                    status = ProcessLinkCodePacket(stream, buffer, startIndex, length);
                    break;
                case WVCU980Markers.PushSwitch:
                    status = ProcessPushSwitchPacket(stream, buffer, startIndex, length);
                    break;
                case WVCU980Markers.Joystick:
                    status = ProcessJoystickPacket(stream, buffer, startIndex, length);
                    break;
                case WVCU980Markers.SpecialPlaybackSwitch:
                    status = ProcessSpecialPlaybackPacket(stream, buffer, startIndex, length);
                    break;
                case WVCU980Markers.AbnormalityNotif:
                    break;
                default:
                    // Skip invalid packet type
                    status = false;
                    break;
            }

            return status;
        }


        /// <summary>
        /// The handshake frame is 6 bytes: the type byte plus five ASCII characters that must read
        /// "CU650". Only the first valid frame shows the greeting and sets Connected; later ones
        /// just return true. Any other length or text disconnects.
        /// </summary>
        bool ProcessLinkCodePacket(NetworkStream stream, byte[] buffer, int startIndex, int length)
        {
            bool status = false;

            if (length == 6 && string.Compare(ASCIIEncoding.ASCII.GetString(buffer, startIndex + 1, length - 1), "CU650") == 0)
            {
                status = true;

                if (!Connected)
                {
                    m_Logger.Log(TraceModule.PORTS, TraceLevel.VERBOSE, "PTZ keyboard connected.");

                    SendLcdInfo(stream, "Connected to SDS", "");
                    Connected = true;
                }
            }

            return status;
        }

        /// <summary>
        /// The frame is exactly 3 bytes: type, switch code, and '+' for a press (any other byte
        /// counts as a release). Other lengths return false and disconnect; besides that, only
        /// SHIFT+ENTER outside menu mode returns false.
        /// </summary>
        bool ProcessPushSwitchPacket(NetworkStream stream, byte[] buffer, int startIndex, int length)
        {
            bool status = false;

            if (length == 3)
            {
                status = true;

                char pushedSwitch = (char)buffer[startIndex + 1];
                bool pressed = buffer[startIndex + 2] == '+';

                switch (pushedSwitch)
                {
                    case '0':   // 0-9 pressed
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        // Digits are taken only in plain entry or a preset mode; the tile and
                        // camera stepping modes and a held MENU ignore them.
                        if (pressed && !m_IsMenuMode && !m_SelectMonitorMode && !m_SelectCameraMode)
                        {
                            m_PtzCommandBuffer += pushedSwitch;

                            if (m_SelectPresetMode || m_SetPresetMode)
                            {
                                int presetValue;
                                // The clamped value replaces the buffer, so the next digit appends
                                // to it. Typing 2, 5, 6 gives "256", clamped to 255; another 5
                                // gives "2555", again 255; "0" alone becomes 1. The buffer
                                // therefore never exceeds four digits when parsed.
                                if (!int.TryParse(m_PtzCommandBuffer, out presetValue) || presetValue < 1)
                                {
                                    // Integer junk or zero values
                                    presetValue = 1;
                                }
                                else if (presetValue > 255)
                                {
                                    // Maximum value supported by the SPECTRA PTZ dome cameras
                                    presetValue = 255;
                                }

                                m_PtzCommandBuffer = presetValue.ToString();

                                string title = "";
                                if (m_SelectPresetMode)
                                {
                                    title = "Load preset #";
                                }
                                else if (m_SetPresetMode)
                                {
                                    title = "Set preset #";
                                }
                                SendLcdInfo(stream, title, m_PtzCommandBuffer);
                            }
                            else
                            {
                                SendLcdInfo(stream, m_PtzCommandBuffer, "");
                            }
                        }
                        break;

                    case 'A':   // CAM ID (key 1)
                        // CAM ID first cancels a preset entry. Otherwise a typed number selects
                        // that tile, and with nothing typed it toggles tile stepping.
                        if (pressed && !m_IsMenuMode)
                        {
                            // If SET or SELECT preset is in progress, simply cancel actions
                            if (m_SetPresetMode || m_SelectPresetMode)
                            {
                                m_SetPresetMode = false;
                                m_SelectPresetMode = false;
                                m_PtzCommandBuffer = "";
                                SendLcdInfo(stream, "Cancel preset", "");
                                break;
                            }

                            // If tile number have been entered in the buffer, move to Select monitor mode
                            if (m_PtzCommandBuffer != "")
                            {
                                SendLcdInfo(stream, "Select tile", m_PtzCommandBuffer);

                                // If configuration is valid, update internal variables
                                if (SelectTile(ref m_PtzCommandBuffer))
                                {
                                    // SelectTile may rewrite the buffer through ref, so the stored
                                    // tile is the controller's form of the typed number. The
                                    // camera is cleared so that the idle screen fetches it again.
                                    m_PtzSelectedTile = m_PtzCommandBuffer;
                                    m_PtzSelectedDatasource = "";
                                }
                                else
                                {
                                    SendLcdInfo(stream, "", "Invalid tile");

                                    // Internal variables are not assigned until a valid tile list is found
                                    m_PtzSelectedTile = "";
                                    m_PtzSelectedDatasource = "";
                                }

                                m_PtzCommandBuffer = "";
                            }
                            else
                            {
                                // Toggling here always ends camera stepping, so at most one
                                // stepping mode is active.
                                m_SelectMonitorMode = !m_SelectMonitorMode;
                                m_SelectCameraMode = false;

                                if (m_SelectMonitorMode)
                                {
                                    // Entering the mode first reselects the current tile on the
                                    // controller, which may rewrite m_PtzSelectedTile before it is
                                    // shown.
                                    SelectTile(ref m_PtzSelectedTile);
                                    SendLcdInfo(stream, "Select tile +/-", "Tile " + m_PtzSelectedTile);
                                }
                                else
                                {
                                    SendLcdInfo(stream, "Select tile", m_PtzSelectedTile);
                                }
                            }
                        }
                        break;

                    case 'B':   // CAM NAME (key 2)
                        // CAM NAME needs a selected tile. With a typed number it saves or loads
                        // that preset, or selects that camera on the tile. With nothing typed it
                        // cancels a preset entry or toggles camera stepping.
                        if (pressed && !m_IsMenuMode)
                        {
                            // If no tile is selected, show an error message
                            if (string.IsNullOrEmpty(m_PtzSelectedTile) || m_PtzSelectedTile == "0")
                            {
                                SendLcdInfo(stream, "", "No tile selected");
                                m_PtzCommandBuffer = "";
                            }
                            else if (m_PtzCommandBuffer != "")
                            {
                                if (m_SetPresetMode)
                                {
                                    // The typed number serves as both preset name and token. The
                                    // preset mode stays set afterwards, so further digits start
                                    // another number until idle, CAM ID, UP or CAMERA/MONITOR
                                    // clears it.
                                    string presetToken = m_PtzCommandBuffer;
                                    string presetName = m_PtzCommandBuffer;

                                    SendLcdInfo(stream, "Saving...", "preset " + presetName);

                                    // A preset value was entered
                                    if (!SetPresetForTile(m_PtzSelectedTile, presetName, presetToken))
                                    {
                                        SendLcdInfo(stream, "Save failed", "preset " + presetName);
                                    }
                                }
                                else if (m_SelectPresetMode)
                                {
                                    // Loading is attempted only if the controller reports the
                                    // token as available for the tile; otherwise "Not found" is
                                    // shown and nothing is sent.
                                    string presetToken = m_PtzCommandBuffer;
                                    string presetName = m_PtzCommandBuffer;
                                    
                                    // Check if the preset name exist in the VMS database.
                                    if (!m_DecoderUIController.IsPresetAvailable(m_PtzSelectedTile, presetToken))
                                    {
                                        SendLcdInfo(stream, "Not found", "preset " + presetName);
                                    }
                                    else
                                    {
                                        SendLcdInfo(stream, "Applying...", "preset " + presetName);

                                        // A preset value was entered
                                        if (!GoToPresetForTile(m_PtzSelectedTile, presetToken))
                                        {
                                            SendLcdInfo(stream, "Apply failed", "preset " + presetName);
                                        }
                                    }
                                }
                                else
                                {
                                    SendLcdInfo(stream, "Select camera", m_PtzCommandBuffer);

                                    // The tile is reselected on the controller before the camera
                                    // is set, and an invalid tile clears the whole selection.
                                    if (SelectTile(ref m_PtzSelectedTile))
                                    {
                                        // If a camera name was entered, send proper request to the VMS
                                        if (SelectDataSource(m_PtzSelectedTile, m_PtzCommandBuffer))
                                        {
                                            // The typed number becomes the shown camera only after
                                            // the controller accepts it.
                                            m_PtzSelectedDatasource = m_PtzCommandBuffer;
                                            // This is a very bad fix to the problem where the client does not display the correct ptz
                                            // credentials. There is no real time to wait for the selected datasource to change in the 
                                            // UI before updating the ptz credentials. Must be fixed by the client.
                                            Thread.Sleep(250);
                                            SelectTile(ref m_PtzSelectedTile);
                                        }
                                        else
                                        {
                                            SendLcdInfo(stream, "", "Invalid camera");
                                        }
                                    }
                                    else
                                    {
                                        SendLcdInfo(stream, "", "Invalid tile");

                                        // Internal variables are assigned only until a valid tile list is set
                                        m_PtzSelectedTile = "";
                                        m_PtzSelectedDatasource = "";
                                    }
                                }

                                // The typed number is consumed whichever branch ran, whether it
                                // succeeded or failed.
                                m_PtzCommandBuffer = "";
                            }
                            else
                            {
                                // If SET/SELECT preset action are in progress, 
                                // simply cancel actions.
                                if (m_SetPresetMode || m_SelectPresetMode)
                                {
                                    m_SetPresetMode = false;
                                    m_SelectPresetMode = false;
                                    SendLcdInfo(stream, "Action canceled", "No preset");
                                    break;
                                }

                                m_SelectMonitorMode = false;
                                m_SelectCameraMode = !m_SelectCameraMode;

                                if (m_SelectCameraMode)
                                {
                                    // Entering camera stepping reads the tile's current camera as
                                    // the starting point for UP and RIGHT; the tile is then
                                    // reselected.
                                    m_PtzSelectedDatasource = GetDataSourceForTile(m_PtzSelectedTile).ToString();
                                    SelectTile(ref m_PtzSelectedTile);
                                    SendLcdInfo(stream, "Select cam +/-", "Tile " + m_PtzSelectedTile + " Cam " + m_PtzSelectedDatasource);
                                }
                                else
                                {
                                    SendLcdInfo(stream, "Select camera", m_PtzSelectedDatasource);
                                }
                            }
                        }
                        break;

                    case 'G':   // UP (key 3)
                        // UP steps back in either stepping mode. Otherwise it cancels any preset
                        // entry and appends '-' to the typed text, which CAM ID or CAM NAME may
                        // later pass on.
                        if (pressed && !m_IsMenuMode)
                        {
                            if (m_SelectMonitorMode)
                            {
                                SelectPreviousTile(ref m_PtzSelectedTile);
                                SendLcdInfo(stream, "Select tile +/-", "Tile " + m_PtzSelectedTile);
                                // Changing the tile makes the shown camera stale, so it is cleared
                                // and ProcessIdle fetches it again.
                                m_PtzSelectedDatasource = "";
                            }
                            else if (m_SelectCameraMode)
                            {
                                SelectPreviousDataSource(m_PtzSelectedTile, ref m_PtzSelectedDatasource);
                                SendLcdInfo(stream, "Select cam +/-", "Tile " + m_PtzSelectedTile + " Cam " + m_PtzSelectedDatasource);
                                // This is a very bad fix to the problem where the client does not display the correct ptz
                                // credentials. There is no real time to wait for the selected datasource to change in the 
                                // UI before updating the ptz credentials. Must be fixed by the client.
                                Thread.Sleep(250);
                                SelectTile(ref m_PtzSelectedTile);
                            }
                            else
                            {
                                m_SetPresetMode = false;
                                m_SelectPresetMode = false;

                                m_PtzCommandBuffer += "-";
                                SendLcdInfo(stream, m_PtzCommandBuffer, "");
                            }
                        }
                        break;

                    case 'H':   // RIGHT (key 4)
                        // RIGHT steps forward in either stepping mode and does nothing otherwise.
                        if (pressed && !m_IsMenuMode)
                        {
                            if (m_SelectMonitorMode)
                            {
                                SelectNextTile(ref m_PtzSelectedTile);
                                SendLcdInfo(stream, "Select tile +/-", "Tile " + m_PtzSelectedTile);
                                m_PtzSelectedDatasource = "";
                            }
                            else if (m_SelectCameraMode)
                            {
                                SelectNextDataSource(m_PtzSelectedTile, ref m_PtzSelectedDatasource);
                                SendLcdInfo(stream, "Select cam +/-", "Tile " + m_PtzSelectedTile + " Cam " + m_PtzSelectedDatasource);
                                // This is a very bad fix to the problem where the client does not display the correct ptz
                                // credentials. There is no real time to wait for the selected datasource to change in the 
                                // UI before updating the ptz credentials. Must be fixed by the client.
                                Thread.Sleep(250);
                                SelectTile(ref m_PtzSelectedTile);
                            }
                        }
                        break;

                    case 'M':   // SHIFT
                        // SHIFT is tracked on both press and release, so it acts as a held
                        // modifier for the next key.
                        if (!m_IsMenuMode)
                        {
                            m_ShiftPressed = pressed;
                        }
                        break;

                    case 'N':   // CAMERA/MONITOR
                        if (pressed && !m_IsMenuMode)
                        {
                            // Clear internal state variables
                            m_SetPresetMode = false;
                            m_SelectPresetMode = false;
                            m_PtzCommandBuffer = "";
                            SendLcdInfo(stream, "", "");
                        }
                        break;

                    case 'h':   // MENU
                        // MENU is handled even in menu mode, so releasing it ends the mode; most
                        // other keys check m_IsMenuMode and do nothing while it is held.
                        m_IsMenuMode = pressed;
                        break;

                    case 'n':   // ENTER
                        // SHIFT+ENTER outside menu mode returns false, which makes
                        // ProcessKeyboardComm end the connection.
                        if (pressed && m_ShiftPressed)
                        {
                            // If both ENTER and SHIFT are pressed, the keyboard connection is dropped
                            if (!m_IsMenuMode)
                            {
                                status = false;
                            }
                        }
                        break;

                    case 'D':   // PAGE DOWN
                        // With a tile selected, PAGE DOWN leaves the stepping modes and starts
                        // preset entry, with SHIFT choosing save over load. The LCD shows the
                        // 1..255 range that digit entry clamps to.
                        if (pressed && !m_IsMenuMode)
                        {
                            if (string.IsNullOrEmpty(m_PtzSelectedTile) || m_PtzSelectedTile == "0")
                            {
                                SendLcdInfo(stream, "", "No tile selected");
                                m_PtzCommandBuffer = "";
                            }
                            else
                            {
                                m_PtzCommandBuffer = "";
                                m_SelectCameraMode = false;
                                m_SelectMonitorMode = false;

                                if (m_ShiftPressed)
                                {
                                    // Move to "Set preset mode"
                                    SendLcdInfo(stream, "Set preset #", "Range: 1 - 255");
                                    m_SetPresetMode = true;
                                    m_SelectPresetMode = false;
                                }
                                else
                                {
                                    // Move to "Select preset mode"
                                    SendLcdInfo(stream, "Load preset #", "Range: 1 - 255");
                                    m_SelectPresetMode = true;
                                    m_SetPresetMode = false;
                                }
                            }
                        }
                        break;

                    case 'R':   // AUX 1
                        // SHIFT turns the auxiliary output off and a plain press turns it on. The
                        // LCD echo is sent even when no tile is selected and the wrapper refuses
                        // the command; the wiper key below works the same way.
                        if (pressed && !m_IsMenuMode)
                        {
                            if (m_ShiftPressed)
                            {
                                SendLcdInfo(stream, "AUX 1 command", "Off");
                                SendAuxiliaryCommandForTile(m_PtzSelectedTile, AuxiliaryCommand.Aux1Off);
                            }
                            else
                            {
                                SendLcdInfo(stream, "AUX 1 command", "On");
                                SendAuxiliaryCommandForTile(m_PtzSelectedTile, AuxiliaryCommand.Aux1On);
                            }
                        }
                        break;

                    case 'S':   // AUX 2
                        if (pressed && !m_IsMenuMode)
                        {
                            if (m_ShiftPressed)
                            {
                                SendLcdInfo(stream, "AUX 2 command", "Off");
                                SendAuxiliaryCommandForTile(m_PtzSelectedTile, AuxiliaryCommand.Aux2Off);
                            }
                            else
                            {
                                SendLcdInfo(stream, "AUX 2 command", "On");
                                SendAuxiliaryCommandForTile(m_PtzSelectedTile, AuxiliaryCommand.Aux2On);
                            }
                        }
                        break;

                    case 'O':   // FOCUS (wiper)
                        if (pressed && !m_IsMenuMode)
                        {
                            if (m_ShiftPressed)
                            {
                                SendLcdInfo(stream, "Wiper", "Off");
                                SendAuxiliaryCommandForTile(m_PtzSelectedTile, AuxiliaryCommand.WiperOff);
                            }
                            else
                            {
                                SendLcdInfo(stream, "Wiper", "On");
                                SendAuxiliaryCommandForTile(m_PtzSelectedTile, AuxiliaryCommand.WiperOn);
                            }
                        }
                        break;
                }
            }

            return status;
        }

        /// <summary>
        /// The tile check comes before the length check, so with no tile selected any joystick
        /// frame is answered on the LCD and accepted. Otherwise a 7-byte frame carries type,
        /// direction, pan and tilt as two bytes each, and one zoom byte. WVCU980Joystick decodes
        /// the speeds, which are then signed by direction. Other lengths disconnect.
        /// </summary>
        bool ProcessJoystickPacket(NetworkStream stream, byte[] buffer, int startIndex, int length)
        {
            bool status = false;

            if (m_PtzSelectedTile == "")
            {
                SendLcdInfo(stream, "", "No tile selected");
                return true;
            }

            if (length == 7)
            {
                byte joystickMove = buffer[startIndex + 1];

                // Decode pan/tilt/zoom speeds
                double panSpeed = WVCU980Joystick.PanTiltStepToSpeed(buffer[startIndex + 2], buffer[startIndex + 3]);
                double tiltSpeed = WVCU980Joystick.PanTiltStepToSpeed(buffer[startIndex + 4], buffer[startIndex + 5]);
                double zoomSpeed = WVCU980Joystick.ZoomStepToSpeed(buffer[startIndex + 6]);

                // Direction sets the signs: left and down are negative, right and up keep the
                // decoded value, and an axis absent from the direction is zeroed. Zoom is left as
                // decoded, and an unlisted direction byte passes both speeds unchanged.
                switch (joystickMove)
                {
                    case (byte)'@':
                        // Stop
                        panSpeed = 0;
                        tiltSpeed = 0;
                        break;

                    case (byte)'a':
                        // Left
                        panSpeed = -panSpeed;
                        tiltSpeed = 0;
                        break;

                    case (byte)'b':
                        // Left-Up
                        panSpeed = -panSpeed;
                        break;

                    case (byte)'c':
                        // Up
                        panSpeed = 0;
                        break;

                    case (byte)'e':
                        // Right
                        tiltSpeed = 0;
                        break;

                    case (byte)'f':
                        // Right-Down
                        tiltSpeed = -tiltSpeed;
                        break;

                    case (byte)'g':
                        // Down
                        panSpeed = 0;
                        tiltSpeed = -tiltSpeed;
                        break;

                    case (byte)'h':
                        // Left-Down
                        panSpeed = -panSpeed;
                        tiltSpeed = -tiltSpeed;
                        break;

                    case (byte)'d':
                        // Right-Up
                        break;
                }

                // Overwrites any command the worker has not taken yet. Setting the event inside
                // the lock pairs with the worker's reset under the same lock.
                lock (m_PtzCommandLock)
                {
                    m_LastPtzCommand = new PtzCommand() { Tile = m_PtzSelectedTile, Stream = stream, PanSpeed = panSpeed, TiltSpeed = tiltSpeed, ZoomSpeed = zoomSpeed };
                    m_PtzCommandEvent.Set();
                }

                status = true;
            }

            return status;
        }

        /// <summary>
        /// PTZ worker thread. It waits on the event, then takes the latest command and clears the
        /// event in one locked step, and sends outside the lock so a slow controller call does not
        /// hold up the communication thread. Because the reset happens under the lock, a command
        /// posted after the take sets the event again and is not lost.
        /// </summary>
        private void PtzCommandThreadProc()
        {
            while (m_PtzCommandThreadRunning)
            {
                m_PtzCommandEvent.WaitOne();
                // Stop sets the event after clearing the flag; this check makes the worker exit
                // without sending.
                if (!m_PtzCommandThreadRunning)
                {
                    break;
                }

                PtzCommand ptzCommand = null;
                lock (m_PtzCommandLock)
                {
                    if (m_LastPtzCommand != null)
                    {
                        ptzCommand = m_LastPtzCommand;
                        m_LastPtzCommand = null;
                    }
                    m_PtzCommandEvent.Reset();
                }

                if (ptzCommand != null && !SendPtzCommand(ptzCommand.Tile, ptzCommand.PanSpeed, ptzCommand.TiltSpeed, ptzCommand.ZoomSpeed))
                {
                    // A failed send is reported on the LCD from this thread, using the stream
                    // captured with the command.
                    SendLcdInfo(ptzCommand.Stream, "", "Invalid");
                }
            }
        }

        /// <summary>
        /// Playback-switch frames are accepted when 4 bytes long and disconnect otherwise; their
        /// content is not acted on.
        /// </summary>
        bool ProcessSpecialPlaybackPacket(NetworkStream stream, byte[] buffer, int startIndex, int length)
        {
            bool status = false;

            if (length == 4)
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Writes two 29-byte frames, one per LCD line: STX, the line code ('a' or 'b'), 16
        /// characters, four BlankCode bytes, six NoFlicker bytes, ETX. A null line is treated as
        /// empty, and each character is cast to a byte.
        /// </summary>
        void SendLcdInfo(NetworkStream stream, string line1, string line2)
        {
            if (line1 == null)
            {
                line1 = "";
            }
            if (line2 == null)
            {
                line2 = "";
            }

            // Pads with 16 spaces, then cuts to 16: "Tile 3" becomes "Tile 3" plus 10 spaces, and
            // "Tile 12 Cam 1234567" (19 characters) loses its last 3.
            line1 = (line1 + this.LCD_BLANK_LINE).Substring(0, 16);
            line2 = (line2 + this.LCD_BLANK_LINE).Substring(0, 16);

            char[] charLineArray1 = line1.ToCharArray();
            char[] charLineArray2 = line2.ToCharArray();

            byte[] buffer = new byte[29];

            // Zeroes the frame before every byte is filled in below.
            MoveLeft(buffer, buffer.Length);

            buffer[0] = WVCU980Markers.StartCode;
            buffer[1] = WVCU980Markers.LcdInfo1;

            for (int i = 0; i < 16; i++)
            {
                buffer[i + 2] = (byte)charLineArray1[i];
            }

            buffer[18] = WVCU980Markers.BlankCode;
            buffer[19] = WVCU980Markers.BlankCode;
            buffer[20] = WVCU980Markers.BlankCode;
            buffer[21] = WVCU980Markers.BlankCode;
            buffer[22] = WVCU980Markers.NoFlicker;
            buffer[23] = WVCU980Markers.NoFlicker;
            buffer[24] = WVCU980Markers.NoFlicker;
            buffer[25] = WVCU980Markers.NoFlicker;
            buffer[26] = WVCU980Markers.NoFlicker;
            buffer[27] = WVCU980Markers.NoFlicker;
            buffer[28] = WVCU980Markers.EndCode;
            
            stream.Write(buffer, 0, buffer.Length);

            MoveLeft(buffer, buffer.Length);

            buffer[0] = WVCU980Markers.StartCode;
            buffer[1] = WVCU980Markers.LcdInfo2;

            for (int i = 0; i < 16; i++)
            {
                buffer[i + 2] = (byte)charLineArray2[i];
            }

            buffer[18] = WVCU980Markers.BlankCode;
            buffer[19] = WVCU980Markers.BlankCode;
            buffer[20] = WVCU980Markers.BlankCode;
            buffer[21] = WVCU980Markers.BlankCode;
            buffer[22] = WVCU980Markers.NoFlicker;
            buffer[23] = WVCU980Markers.NoFlicker;
            buffer[24] = WVCU980Markers.NoFlicker;
            buffer[25] = WVCU980Markers.NoFlicker;
            buffer[26] = WVCU980Markers.NoFlicker;
            buffer[27] = WVCU980Markers.NoFlicker;
            buffer[28] = WVCU980Markers.EndCode;

            stream.Write(buffer, 0, buffer.Length);

            // Stamped after both writes; it postpones the next idle refresh by
            // REFRESH_STATUS_TIMEOUT.
            m_LastTxTime = DateTime.Now;
        }

        /// <summary>
        /// The wrappers below guard the controller service: each returns false (or 0) while it is
        /// not resolved, and several also refuse an empty tile before calling it. The ref variants
        /// let the controller replace the caller's tile or camera string.
        /// </summary>
        bool SelectTile(ref string tile)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            return m_DecoderUIController.SelectTile(ref tile);
        }

        bool SelectPreviousTile(ref string tile)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            return m_DecoderUIController.SelectPreviousTile(ref tile);
        }

        bool SelectNextTile(ref string tile)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            return m_DecoderUIController.SelectNextTile(ref tile);
        }

        /// <summary>
        /// 0 stands for no controller or no tile; callers turn it into the text "0".
        /// </summary>
        int GetDataSourceForTile(string tile)
        {
            if (m_DecoderUIController == null)
            {
                return 0;
            }
            if (string.IsNullOrEmpty(tile))
            {
                return 0;
            }
            return m_DecoderUIController.GetDataSourceForTile(tile);
        }

        /// <summary>
        /// Also refuses an empty camera string.
        /// </summary>
        bool SelectDataSource(string tile, string datasource)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(tile))
            {
                return false;
            }
            if (string.IsNullOrEmpty(datasource))
            {
                return false;
            }
            return m_DecoderUIController.SelectDataSource(tile, datasource);
        }

        bool SelectPreviousDataSource(string tile, ref string datasource)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            return m_DecoderUIController.SelectPreviousDataSource(tile, ref datasource);
        }

        bool SelectNextDataSource(string tile, ref string datasource)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            return m_DecoderUIController.SelectNextDataSource(tile, ref datasource);
        }

        bool SendPtzCommand(string tile, double panSpeed, double tiltSpeed, double zoomSpeed)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(tile))
            {
                return false;
            }
            return m_DecoderUIController.SendPtzCommand(tile, panSpeed, tiltSpeed, zoomSpeed);
        }

        bool GoToPresetForTile(string tile, string presetToken)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(tile))
            {
                return false;
            }
            return m_DecoderUIController.GoToPresetForTile(tile, presetToken);
        }

        /// <summary>
        /// Requires a non-empty name but passes the token through unchecked.
        /// </summary>
        bool SetPresetForTile(string tile, string presetName, string presetToken)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(tile))
            {
                return false;
            }
            if (string.IsNullOrEmpty(presetName))
            {
                return false;
            }
            return m_DecoderUIController.SetPresetForTile(tile, presetName, presetToken);
        }

        bool SendAuxiliaryCommandForTile(string tile, AuxiliaryCommand auxCommand)
        {
            if (m_DecoderUIController == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(tile))
            {
                return false;
            }

            return m_DecoderUIController.SendAuxiliaryCommandForTile(tile, auxCommand);
        }


        /// <summary>
        /// Shifts the bytes from offset onward to the front and zeroes the last offset bytes. With
        /// 10 bytes and offset 4, bytes 4..9 move to 0..5 and bytes 6..9 become 0. An offset equal
        /// to the length clears the whole buffer.
        /// </summary>
        void MoveLeft(byte[] buffer, int offset)
        {
            int i = offset;
            for (; i < buffer.Length; i++)
            {
                buffer[i - offset] = buffer[i];
            }

            i = buffer.Length - offset;
            for (; i < buffer.Length; i++)
            {
                buffer[i] = 0;
            }
        }
        #endregion Private Methods
    }
}
