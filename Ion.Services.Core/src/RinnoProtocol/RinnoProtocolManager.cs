using System;
using System.Linq;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.Interfaces;

using System.IO.Ports;
using System.Text;

namespace Ion.Services.Core.RinnoProtocol
{
    /// <summary>
    /// Single shared owner of the serial link to the battery and lighting unit. Every port access
    /// goes through one lock, so commands from different threads never interleave on the wire.
    /// </summary>
    public sealed class RinnoProtocolManager
        :   IRinnoProtocol,
            IRinnoProtocolBattery,
            IRinnoProtocolButton,
            IRinnoProtocolLed,
            IRinnoProtocolLight,
            IRinnoProtocolDiagnostic
    {
        /// <summary>
        /// Created eagerly with the type, so a missing serial port makes the first access to this
        /// class fail rather than a later Connect call.
        /// </summary>
        private static readonly IRinnoProtocol s_Instance = new RinnoProtocolManager();

        private readonly object m_LockObject = new object();
        private readonly ILogger m_Logger;

        private const string SERIAL_PORT_NAME = "/dev/ttyHSL1";
        private const int BAUD_RATE = 9600;
        private const int DATA_BITS = 8;
        private const Parity PARITY = Parity.None;
        private const StopBits STOP_BITS = StopBits.One;
        private const Handshake HANDSHAKE = Handshake.None;

        private const int WRITE_TIMEOUT_MS = 1000;
        /// <summary>
        /// Applies only until the first byte of a reply arrives; after that the shorter timeout
        /// below takes over.
        /// </summary>
        private const int READ_START_TIMEOUT_MS = 5000;  // Start of reception of a message could be way in the future for a lot of event driven protocol
        /// <summary>
        /// After each byte the read waits this long for the next one, and the gap that follows the
        /// last byte is what ends a reply.
        /// </summary>
        private const int READ_NEXT_TIMEOUT_MS = 100;   // Once a message is received, there should be no delay between each byte

        private SerialPort m_SerialPort;

        /// <summary>
        /// Counts Connect calls that have not yet been matched by Disconnect. The port stays open
        /// while this is above zero, and IsConnected reports only this count.
        /// </summary>
        private int m_ConnectedRefCount;

        /// <summary>
        /// Checks that the port exists but does not open it; opening happens in Connect.
        /// </summary>
        private void Initialize()
        {
            //  1. Check your serial port properties: The serial port must supports the bitrate (e.g. 9600). The serial port is named "/dev/ttyHSL1" and has no parity, data bits to 8 and stop bits set to 1.
            string[] portNames = SerialPort.GetPortNames();
            if (!portNames.Contains(SERIAL_PORT_NAME))
            {
                m_Logger.Log(TraceModule.Comms, TraceLevel.Error, "Serial port " + SERIAL_PORT_NAME + " not found.");
                // Propagates out of the constructor, so the static instance cannot be created on a
                // device without this port.
                throw new  PlatformNotSupportedException("Serial port " + SERIAL_PORT_NAME + " not found.");
            }
        }



        private RinnoProtocolManager()
        {
            m_Logger = IonLogger.GetInstance();
            
            Initialize();
        }

        public static IRinnoProtocol GetInstance()
        {
            return s_Instance;
        }

        /// <summary>
        /// Determines if the module is connected.
        ///
        /// A module could be reinitialized after being disconnected, however this is currently not supported.
        /// </summary>
        /// <returns>True if connected, false otherwise.</returns>
        public bool IsConnected()
        {
            bool isConnected;

            lock ( m_LockObject )
            {
                // The read takes the lock so it waits until any Connect, Disconnect or command in
                // progress has finished.
                isConnected = m_ConnectedRefCount > 0;
            }

            return isConnected;
        }



        public bool Connect()
        {
            lock ( m_LockObject )
            {

                // Reference counter going to high usually means Connect / Disconnect not in pairs

                if ( m_ConnectedRefCount > 10 )
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Warning, "RinnoProtocolManager - Reference count too large, code issue !!!");
                }

                // The serial port is already open, so we just increase the reference count

                if ( m_ConnectedRefCount > 0 )
                {
                    m_ConnectedRefCount++;
                    return true;
                }

                try
                {

                    // A new SerialPort object is built on every transition from 0 to 1, replacing
                    // the one left behind by the last close.
                    m_SerialPort = new SerialPort(SERIAL_PORT_NAME)
                    {
                        BaudRate = BAUD_RATE,
                        DataBits = DATA_BITS,
                        Parity = PARITY,
                        StopBits = STOP_BITS,
                        Handshake = HANDSHAKE,
                        ReadTimeout = READ_START_TIMEOUT_MS,
                        WriteTimeout = WRITE_TIMEOUT_MS
                    };
                    
                    m_SerialPort.Open();

                    // The count is raised only after Open succeeds, so a failed open leaves the
                    // manager disconnected.
                    m_ConnectedRefCount++;
                    
                    
                    
                    return true;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Error, e.Message);
                    // An exception occurred while trying to open the serial port. We return to the disconnected state.
                    m_ConnectedRefCount = 0;
                    return false;
                }

            }
        }

        public void Disconnect()
        {
            lock ( m_LockObject )
            {
                // An unmatched Disconnect is logged and ignored, so the count never drops below
                // zero.
                if ( m_ConnectedRefCount <= 0 )
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Warning, "RinnoProtocolManager - Reference count going negative !!!");
                    return;
                }

                // Only the last matching Disconnect actually closes the port.
                if ( m_ConnectedRefCount > 1 )
                {
                    m_ConnectedRefCount--;
                    
                    return;
                }

                try
                {
                    m_SerialPort.Close();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Error, e.Message);
                }
                finally
                {
                    // Reference counting erorrs are handled gracefullt !

                    m_ConnectedRefCount--;
                }
            }
        }

        /// <summary>
        /// Sends every query command in turn and throws the replies away; any log output comes from
        /// SendCommand. It does not check the connection, so when disconnected every call silently
        /// returns null.
        /// </summary>
        public void TestAllGetCommands()
        {
            SendCommand(RinnoProtocolCommand.GetCommandList);
           
            // Battery Command Messages
            SendCommand(RinnoProtocolCommand.GetBatteryManufacture);

            SendCommand(RinnoProtocolCommand.GetBatteryAlarmThreshold);
            SendCommand(RinnoProtocolCommand.GetBatteryAlarmTime);
            SendCommand(RinnoProtocolCommand.GetBatteryMode);
            SendCommand(RinnoProtocolCommand.GetBatteryChargeRate);
            SendCommand(RinnoProtocolCommand.GetBatteryTimeToFullCharge);
            SendCommand(RinnoProtocolCommand.GetBatteryTimeToEmptyCharge);

            SendCommand(RinnoProtocolCommand.GetBatteryRate);

            SendCommand(RinnoProtocolCommand.GetBatteryTemperature);
            SendCommand(RinnoProtocolCommand.GetBatteryVoltage);
            SendCommand(RinnoProtocolCommand.GetBatteryInstantCurrent);
            SendCommand(RinnoProtocolCommand.GetBatteryAverageCurrent);
            SendCommand(RinnoProtocolCommand.GetBatteryErrorMargin);
            
            SendCommand(RinnoProtocolCommand.GetBatteryCapacityPercent);
            SendCommand(RinnoProtocolCommand.GetBatteryCapacityPercentDesign);
            SendCommand(RinnoProtocolCommand.GetBatteryRemaining);
            SendCommand(RinnoProtocolCommand.GetBatteryFullCharge);
            SendCommand(RinnoProtocolCommand.GetBatteryRemainingTimeMinimum);
            SendCommand(RinnoProtocolCommand.GetBatteryRemainingTimeMaximum);
            SendCommand(RinnoProtocolCommand.GetBatteryRemainingTimeToCharge);
            
            SendCommand(RinnoProtocolCommand.GetBatteryChargingCurrent);
            SendCommand(RinnoProtocolCommand.GetBatteryChargingVoltage);
            
            SendCommand(RinnoProtocolCommand.GetBatteryStatusBit);

            SendCommand(RinnoProtocolCommand.GetBatteryFullEmptyCycleCount);

            SendCommand(RinnoProtocolCommand.GetBatteryOriginalCapacity);
            SendCommand(RinnoProtocolCommand.GetBatteryOriginalVoltage);
            SendCommand(RinnoProtocolCommand.GetBatteryChargerSpec);
            SendCommand(RinnoProtocolCommand.GetBatteryProductionDate);
            SendCommand(RinnoProtocolCommand.GetBatterySerialNumber);

            SendCommand(RinnoProtocolCommand.GetAllBatteryInfo);

            SendCommand(RinnoProtocolCommand.GetActiveLightMode);

            SendCommand(RinnoProtocolCommand.GetBatteryChargingState);
            SendCommand(RinnoProtocolCommand.GetBatteryChargingStateRaw);

            SendCommand(RinnoProtocolCommand.GetTemperatureAlarmState);

            SendCommand(RinnoProtocolCommand.GetGroup1LedState);
            SendCommand(RinnoProtocolCommand.GetGroup2LedState);
            SendCommand(RinnoProtocolCommand.GetSpotLedState);
            SendCommand(RinnoProtocolCommand.GetPowerButtonState);
            SendCommand(RinnoProtocolCommand.GetLedStates);

            SendCommand(RinnoProtocolCommand.GetBatteryTemperatureIntyernaL);

            SendCommand(RinnoProtocolCommand.GetRawAD0Output);
            SendCommand(RinnoProtocolCommand.GetRawAD6Output);
            SendCommand(RinnoProtocolCommand.GetModeButtonStateCmd);
            SendCommand(RinnoProtocolCommand.GetRawAD5Output);
            SendCommand(RinnoProtocolCommand.GetAllLedState);
            SendCommand(RinnoProtocolCommand.GetBatteryHealthState);
            SendCommand(RinnoProtocolCommand.GetOvertempAlarmFromBattery);
            SendCommand(RinnoProtocolCommand.GetOvertempAlarmFromSensor);
            SendCommand(RinnoProtocolCommand.GetLoadSharingEnabled);

            SendCommand(RinnoProtocolCommand.GetBatteryChargeLevel1); 
            SendCommand(RinnoProtocolCommand.GetBatteryChargeLevel2);
            SendCommand(RinnoProtocolCommand.GetBatteryChargeLevel3);
            SendCommand(RinnoProtocolCommand.GetBatteryChargeLevel4);
            SendCommand(RinnoProtocolCommand.GetBatteryChargeFull);
             
            SendCommand(RinnoProtocolCommand.GetChargeSharingLevel);
            SendCommand(RinnoProtocolCommand.GetTemperatureFromSensor);

            SendCommand(RinnoProtocolCommand.GetMinChargeForMode100_100);
            SendCommand(RinnoProtocolCommand.GetMaxChargeForMode100_100);
            SendCommand(RinnoProtocolCommand.GetMinChargeForMode200_200);
            SendCommand(RinnoProtocolCommand.GetMaxChargeForMode200_200);

            SendCommand(RinnoProtocolCommand.GetBootCount);

            SendCommand(RinnoProtocolCommand.CheckOvertempFromSensor);
            SendCommand(RinnoProtocolCommand.CheckOvertempFromBattery);

            // The diagnostic parameters "1" and "F8" match the ones used by GetDiagnostic and
            // GetDiagnosticSummary below.
            SendCommand(RinnoProtocolCommand.Diagnostic, "1");
            SendCommand(RinnoProtocolCommand.Diagnostic, "F8");
        }

        /// <summary>
        /// Determines if the battery is charging.
        /// </summary>
        /// <returns>True if the battery is charging, false otherwise.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public bool IsBatteryCharging()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                // When disconnected between the check and the send, this returns null and the
                // Split below throws, which ends up wrapped in RinnoProtocolException.
                string response = SendCommand(RinnoProtocolCommand.GetBatteryChargingState);
                // Charging echoes ON to SendCommand
                string[] substrings = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // The reply's trailing CR LF is split out as separate tokens; empty tokens are
                // dropped so the last element is the state word. The
                // reply format is not shown, so keep this in mind when changing it.
                return substrings[substrings.Length - 1] == "ON";
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
           
        }

        /// <summary>
        /// Determines if the battery is plugged.
        /// </summary>
        /// <returns>True if the battery is plugged, false otherwise.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public bool IsBatteryPlugged()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                // Unlike GetBatteryChargingState, the raw state reports ON whenever power is
                // available, so this means plugged in rather than charging.
                string response = SendCommand(RinnoProtocolCommand.GetBatteryChargingStateRaw);
                // Whether the battery is actually charging, or there's just power available, ON is retuned to SendCommand
                string[] substrings = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                return substrings[substrings.Length - 1] == "ON";
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the battery charge percentage.
        /// </summary>
        /// <returns>The battery charge percentage.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public int GetBatteryLevel()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                string response = SendCommand(RinnoProtocolCommand.GetBatteryCapacityPercent);

                string[] substrings = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // Takes the last non-empty token. For a reply "... 87\r\n" the split drops the
                // empty tokens from CR and LF, leaving "87" last. Convert.ToInt32 on a
                // non-numeric token throws, and that is wrapped below.
                int result = Convert.ToInt32(substrings[substrings.Length - 1]);

                // Values outside 0 to 100 are only logged and are still returned to the caller.
                if (result < 0 || result > 100)
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Error, "RinnoProtocol Sanity - Battery level: " + result + "% ?!");
                }
                
                return result;
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the battery temperature in Celsius degrees.
        /// </summary>
        /// <returns>The battery temperature in Celsius degrees.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public double GetBatteryTemperature()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                string response = SendCommand(RinnoProtocolCommand.GetBatteryTemperature);

                string[] substrings = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                double result = Convert.ToDouble(substrings[substrings.Length - 1]);

                // The range -40 to 85 °C is only a logging sanity check; the value is returned
                // unchanged.
                if (result < -40 || result > 85)
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Error, "RinnoProtocol Sanity - Battery temperature: " + result + " ?!");
                }

                return result;
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the battery current in mA.
        /// </summary>
        /// <returns>The battery current in mA.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public int GetBatteryCurrent()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                string response = SendCommand(RinnoProtocolCommand.GetBatteryInstantCurrent);

                string[] substrings = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                int result = Convert.ToInt32(substrings[substrings.Length - 1]);

                // Readings above 5000 mA in either direction are logged and still returned. A
                // negative sign is kept as sent.
                if (Math.Abs(result) > 5000)
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Error, "RinnoProtocol Sanity - Battery current: " + result + " ?!");
                }

                return result;
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the battery voltage in volts.
        /// </summary>
        /// <returns>The battery voltage in volts.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public double GetBatteryVoltage()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                string response = SendCommand(RinnoProtocolCommand.GetBatteryVoltage);

                string[] substrings = response.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // Example: a reply of 7400 (mV) gives 7.4 V.
                double result = Convert.ToDouble(substrings[substrings.Length - 1]) / 1000; // mV -> V
                
                // Anything over 15 V in magnitude is logged but still returned.
                if (Math.Abs(result) > 15)
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Error, "RinnoProtocol Sanity - Battery voltage: " + result + " ?!");
                }

                return result;
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
           
        }

        /// <summary>
        /// Gets the battery health.
        /// </summary>
        /// <returns>One of values defined by Ion.Framework.BatteryHealth enum.</returns>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public BatteryHealth GetBatteryHealth()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            // Battery health monitoring is not implemented by the Rinno firmware
            return BatteryHealth.Good;
        }

        /// <summary>
        /// Checks only the connection and sends nothing, so maximumBatteryPct is ignored.
        /// </summary>
        public void SetTransportMode(uint maximumBatteryPct)
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            // Not supported by Rinno firmware
        }

        public void EnableBatteryChargeSharing(bool enable)
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                // The argument is sent as "=1" or "=0"; the device's reply is not examined.
                SendCommand(RinnoProtocolCommand.ShareBatteryCharge, enable ? "1" : "0");
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }

        }

        /// <summary>
        /// Gets the LEDs states.
        /// </summary>
        /// <returns>An array of booleans representing the LED states.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Error converting LED state response string.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public bool[] GetLedStates()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            // Unlike the other getters, this one has no try/catch, so raw exceptions and a null
            // reply reach the caller. A null reply throws NullReferenceException at the Split.
            string response = SendCommand(RinnoProtocolCommand.GetLedStates);

            // Every split token becomes an element, including the empty tokens from CR and LF, so
            // the array is longer than the number of LEDs.
            string[] ledStates = response.Split(new[] { ' ', '\r', '\n' });
            
            // Build the result array.
            bool[] result = new bool[ledStates.Length];
            for (int i = 0; i < ledStates.Length; i++)
            {
                result[i] = ledStates[i] == "ON";
            }

            return result;
        }

        /// <summary>
        /// Gets the available commands in protocol order.
        /// The available commands can be viewed in the RinnoProtocolCommand enumeration.
        /// </summary>
        /// <returns>The available commands in protocol order.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public string GetCommandList()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                return SendCommand(RinnoProtocolCommand.GetCommandList);
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the basic diagnostic summary..
        /// </summary>
        /// <returns>The diagnostic summary.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public string GetDiagnosticSummary()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                // "F8" selects the summary; GetDiagnostic sends "1" for the detailed form.
                return SendCommand(RinnoProtocolCommand.Diagnostic, "F8");
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the detailed diagnostic if available.
        /// </summary>
        /// <returns>The detailed diagnostic.</returns>
        /// <exception cref="System.TimeoutException">Command has timed out on protocol manager.</exception>
        /// <exception cref="System.Exception">Convertion has failed.</exception>
        /// <exception cref="RinnoProtocolNotConnectedException">Rinno protocol is not connected.</exception>
        public string GetDiagnostic()
        {
            if (!IsConnected())
            {
                throw new RinnoProtocolNotConnectedException();
            }

            try
            {
                return SendCommand(RinnoProtocolCommand.Diagnostic, "1");
            }
            catch (Exception e)
            {
                // Transform an obscure exception into a more meaningful one.
                throw new RinnoProtocolException("Internal Rinno protocol error: " + e.Message, e);
            }
        }

         

        #region Private members

        /// <summary>
        /// Synchronous serial command sender.
        /// </summary>
        /// <param name="command">Command to send.</param>
        /// <param name="parameter">Command parameter for "SET" and "Diagnosis" commands.</param>
        /// <returns>The serial port response.</returns>
        // Threads competing for the same serial port are blocked until
        // the lock is released by the current owner.
        // It returns null if the serial port is not connected.
        // NOTE: this function is blocking.
        private string SendCommand(RinnoProtocolCommand command, string parameter = null)
        {
            // All public commands go to Device01 with format character 'H'.
            return SendCommand(RinnoProtocolDeviceId.Device01, 'H', command, parameter);
        }



        /// <summary>
        /// Writes one command line and returns whatever bytes arrive until a read timeout. Returns
        /// null when no Connect is outstanding, and never returns null while connected.
        /// </summary>
        private string SendCommand(RinnoProtocolDeviceId id, char format, RinnoProtocolCommand command, string parameter = null)
        {
            lock (m_LockObject)
            {
                // Checked again under the lock, because a Disconnect may have run after the
                // caller's IsConnected check.
                if (m_ConnectedRefCount == 0)
                {
                    return null;
                }

                try
                {
                    StringBuilder sb = new StringBuilder();
                    // Device id as two digits and command as three digits. Example: Device01, 'H',
                    // command 7, parameter "1" gives "U01CMD_H_&007=1\r\n".
                    sb.Append(String.Format("U{0:D2}CMD_{1}_&{2:D3}", (int)id, format, (int)command));

                    // Null and empty parameters both leave out the "=" part.
                    if (!String.IsNullOrEmpty(parameter))
                    {
                        sb.Append("=" + parameter);
                    }

                    sb.Append("\r\n");

                    bool first = true;

                    m_SerialPort.Write(sb.ToString());

                    StringBuilder sb2 = new StringBuilder();

                    // Reset on every command, because the previous reply left the shorter per-byte
                    // timeout on the port.
                    m_SerialPort.ReadTimeout = READ_START_TIMEOUT_MS;

                    try {

                        int charRead = -1;

                        do
                        {
                            // SerialPort.ReadByte throws TimeoutException instead of returning -1,
                            // so in practice this loop ends through the empty catch below.
                            charRead = m_SerialPort.ReadByte();

                            if (first)
                            {
                                // Decrease the read timeout once a message is received
                                m_SerialPort.ReadTimeout = READ_NEXT_TIMEOUT_MS;
                            }

                            if (charRead != -1)
                            {
                                sb2.Append((char)charRead);
                            }

                            first = false;

                            // Hack: this is a temporary fix to deal with Rinno protocol response occasionally cut off by 1/2 byte.
                            //       We used to use a strict termination sequence CR LF but since the driver still activates the
                            //       timeout despite the port being read to completion it is more useful to read and report
                            //       what was received in the hope releasing the serial port for subsequent requests will still work.
                        } while (charRead != -1);

                    }
                    catch
                    {
                    }
                    
                    return sb2.ToString();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.Comms, TraceLevel.Error, "Serial port SendCommand error: " + e.Message);
                    // Write failures are logged and then rethrown to the public method, which
                    // wraps them.
                    throw;
                }
            }
        }

        #endregion
     }
}
