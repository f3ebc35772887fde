/*
 * Holds PTZ axis readings, and sends payload and analog move commands to serial ports.
 * PtzPositionInformationElement scales one raw value by its base and clamps it to a range when
 * printed. PtzPositionInformation groups up to four such elements and keeps a flag set of which
 * were supplied. The PtzManager part finds a PtzProcessorInfo by key in m_ProcessorInfoIndex, asks
 * its control driver for pooled command buffers, writes them through SendDataToSerial, and then
 * checks the buffers back into their pool. A background loop scans the same index under
 * m_ProcessorIndexLockObject, stops any processor whose last command is older than the move
 * timeout, and raises OnMotionTimeout for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections;

using Ion.Framework;
using Ion.Framework.Data;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Framework.Core;
using System.Diagnostics.CodeAnalysis;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Data;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Plain holder of five raw integer axis positions; unlike PtzPositionInformationElement it
    /// carries no base or range, so its values are not normalized.
    /// </summary>
    public class PtzPositionInfo
    {
        public int PanPosition;
        public int TiltPosition;
        public int ZoomPosition;
        public int FocusPosition;
        public int IrisPosition;
    }

    /// <summary>
    /// One axis reading, kept as a raw integer plus the divisor and clamp range needed to turn it
    /// into a normalized number in ToString.
    /// </summary>
    public class PtzPositionInformationElement : IPtzPositionInformationElement
    {
        private int m_Value;
        private double m_RangeMin;
        private double m_RangeMax;
        /// <summary>
        /// The default of 100 never survives, because the only constructor always overwrites it
        /// with valueBase.
        /// </summary>
        private int m_Base = 100;


        /// <summary>
        /// valueBase is the divisor used by ToString, and rangeMin and rangeMax are the clamp
        /// bounds, by default 0.0 to 1.0.
        /// </summary>
        public PtzPositionInformationElement(int value, int valueBase, double rangeMin = 0.0, double rangeMax = 1.0)
        {
            m_Value = value;
            m_Base = valueBase;
            m_RangeMin = rangeMin;
            m_RangeMax = rangeMax;
        }

        public int Value
        {
            get
            {
                return m_Value;
            }
        }

        public int Base
        {
            get
            {
                return m_Base;
            }
        }
        public double RangeMin
        {
            get
            {
                return m_RangeMin;
            }
        }
        public double RangeMax
        {
            get
            {
                return m_RangeMax;
            }
        }
        public override string ToString()
        {
            // Divides as doubles and then clamps, for example Value 45 with Base 100 gives 0.45
            // and prints "0.45", Value 150 gives 1.5 and clamps to "1.00", and Value -20 clamps to
            // "0.00". With Base 0 a nonzero value becomes an infinity that is clamped to a bound,
            // while 0/0 is NaN and Math.Max and Math.Min pass NaN through. The "0.00" format
            // rounds to two decimals and uses the current culture's decimal separator.
            double normalized = Math.Min(RangeMax, Math.Max(RangeMin, ((double)Value / (double)Base)));
            return normalized.ToString("0.00");
        }
    }

    public class PtzPositionInformation : IPtzPositionInformation
    {
        /// <summary>
        /// Starts with no flags set, and each non-null constructor argument adds exactly one flag.
        /// </summary>
        private PtzPositionInformationElements m_Present = 0;
        private PtzPositionInformationElement m_Pan;
        private PtzPositionInformationElement m_Tilt;
        private PtzPositionInformationElement m_Focus;
        private PtzPositionInformationElement m_Zoom;

        /// <summary>
        /// The parameter order is pan, tilt, zoom, focus, which differs from the field order, so
        /// callers must pass arguments by position in this order. A null argument leaves both its
        /// field and its flag unset. For example, passing only pan and zoom gives Present = PAN |
        /// ZOOM, and the Tilt and Focus properties return null.
        /// </summary>
        public PtzPositionInformation(PtzPositionInformationElement pan, PtzPositionInformationElement tilt, PtzPositionInformationElement zoom, PtzPositionInformationElement focus)
        {
            if(pan != null)
            {
                m_Present |= PtzPositionInformationElements.PAN;
                m_Pan = pan;
            }
            if(tilt != null)
            {
                m_Present |= PtzPositionInformationElements.TILT;
                m_Tilt = tilt;
            }
            if(zoom != null)
            {
                m_Present |= PtzPositionInformationElements.ZOOM;
                m_Zoom = zoom;
            }
            if(focus != null)
            {
                m_Present |= PtzPositionInformationElements.FOCUS;
                m_Focus = focus;
            }
        }

        /// <summary>
        /// Callers should test this flag set before reading an axis property, because the
        /// properties of axes that were not supplied return null.
        /// </summary>
        public PtzPositionInformationElements Present
        {
            get
            {
                return m_Present;
            }
        }
        public IPtzPositionInformationElement Pan
        {
            get
            {
                return m_Pan;
            }
        }
        public IPtzPositionInformationElement Tilt
        {
            get
            {
                return m_Tilt;
            }
        }
        public IPtzPositionInformationElement Zoom
        {
            get
            {
                return m_Zoom;
            }
        }
        public IPtzPositionInformationElement Focus
        {
            get
            {
                return m_Focus;
            }
        }
    }

    /// <summary>
    /// Ptz manager class. This class controls and monitors all ptz devices connected to the ion system
    /// </summary>
    public partial class PtzManager : BaseService, IPtzManager, IPtzControl, IImagingControl, IEventSubscribers, IPayloadControl, IStatisticProviders
    {
        /// <summary>
        /// Bit flags that can be combined, for example pan | zoom = 5. They are stored in
        /// PtzProcessorInfo.CurrentMotion, and MoveTimeoutCheckThread reads them to decide which
        /// stop commands to send.
        /// </summary>
        [Flags]
        internal enum MotionType
        {
            none = 0,
            pan = 1,
            tilt = 2,
            zoom = 4,
        }

        /// <summary>
        /// This enumarator declares flags used by the DranetiaD Generic Driver.
        /// </summary>
        [FlagsAttribute]
        internal enum DranetiaDOem
        {
            /// <summary>
            /// Generic DranetiaD. This is used to say that no particular driver is used. DranetiaD driver will be used in this case.
            /// </summary>
            DranetiaD = 0,
            /// <summary>
            /// TMYTEK VALROLOR D protocol
            /// </summary>
            ValrolorDranetiaD = 0x0001,
            /// <summary>
            /// TMYTEK VALROLOR ND protocol
            /// </summary>
            ValrolorNBDranetiaD = 0x0002,
            /// <summary>
            /// TMYTEK VALROLOR E100HD protocol
            /// </summary>
            ValrolorE100HdDranetiaD = 0x0003,
            /// <summary>
            /// SILENTSTENTINEL DranetiaD protocol
            /// </summary>
            ValnoLiaDranetiaD = 0x0008,
            /// <summary>
            /// VALLADEX DranetiaD protocol
            /// </summary>
            ValladexDranetiaD = 0x0010,
            /// <summary>
            /// CYTALIN GENERIC PTZ
            /// </summary>
            CytalinDranetiaD = 0x0020,
        }

        #region IPayloadControl Methods

        /// <summary>
        /// This method initializes payload.
        /// </summary>
        /// <remarks>
        /// If no interface on PTZ control is valid code just return.
        /// </remarks>
        /// <param name="payloadId">The payload id.</param>
        /// <param name="parameterId">The parameter id.</param>
        private void InternalGetPayloadParameterValue(int payloadId, int parameterId)
        {
            // The key must match the format of the keys in m_ProcessorInfoIndex, for example
            // payloadId 3 gives "payload_3:0".
            string videoInputId = string.Format("payload_{0}:0", payloadId);

            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(videoInputId, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PTZ, TraceLevel.WARNING, "PtzManager::InternalGetPayloadParameterValue: ptz info not found!");
                return;
            }

            // A PtzId of -1 causes the method to return without building or sending anything.
            if (IsInterfaceValid(ptzInfo) == false || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.PTZ, TraceLevel.WARNING, "PtzManager::InternalGetPayloadParameterValue: no valid interface found or no ptzId");
                return;
            }

            // The driver must implement IPtzPayloadControlDriver, otherwise this cast throws
            // InvalidCastException. Both ids are passed reduced by one, so payloadId 3 and
            // parameterId 1 reach the driver as 2 and 0.
            IPtzCommandBuffer sendBuff = ((IPtzPayloadControlDriver)ptzInfo.PtzControlDriver).GetPayloadParameterValue(payloadId - 1, parameterId - 1);
            // A null buffer means the driver had nothing to send, so nothing is written and
            // nothing is checked in.
            if (sendBuff != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.PTZ,
                                TraceLevel.VERBOSE,
                                "Send Get Payload Parameter Value message: " + BitConverter.ToString(sendBuff.Buffer, 0, sendBuff.ValidSize));
                }
                SendDataToSerial(ptzInfo, sendBuff.Buffer, sendBuff.ValidSize, false);
                // The buffer is returned to the pool only after the serial write has returned, and
                // it must not be touched after Checkin.
                m_PtzCmdBufferPool.Checkin(sendBuff);
            }
        }

        /// <summary>
        /// This method sets payload parameters
        /// </summary>
        /// <param name="payloadId">The payload Id</param>
        /// <param name="parameterId">The parameter Id</param>
        /// <param name="value">The parameter value</param>
        private void InternalSetPayloadParameterValue(int payloadId, int parameterId, UInt16 value)
        {
            // Builds the lookup key the same way as InternalGetPayloadParameterValue, for example
            // payloadId 2 gives "payload_2:0".
            string videoInputId = string.Format("payload_{0}:0", payloadId);

            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(videoInputId, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PTZ, TraceLevel.WARNING, "PtzManager::InternalSetPayloadParameterValue: ptz info not found!");
                return;
            }

            if (IsInterfaceValid(ptzInfo) == false || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.PTZ, TraceLevel.WARNING, "PtzManager::InternalSetPayloadParameterValue: no valid interface found or no ptzId");
                return;
            }

            // The same cast precondition and the same minus-one shift of both ids apply as for the
            // get request, and the UInt16 value is passed to the driver unchanged.
            IPtzCommandBuffer sendBuff = ((IPtzPayloadControlDriver)ptzInfo.PtzControlDriver).SetPayloadParameterValue(payloadId - 1, parameterId - 1, value);
            if (sendBuff != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.PTZ,
                                TraceLevel.VERBOSE,
                                "Send Set Payload Parameter Value message: " + BitConverter.ToString(sendBuff.Buffer, 0, sendBuff.ValidSize));
                }
                SendDataToSerial(ptzInfo, sendBuff.Buffer, sendBuff.ValidSize, false);
                m_PtzCmdBufferPool.Checkin(sendBuff);
            }
        }

        #endregion



        #region IPtzControl Methods

        /// <summary>
        /// This method initiates a pan and tilt move for analog ptz
        /// </summary>
        /// <param name="source">Specifies the source id</param>
        /// <param name="direction">Specifies the movement direction</param>
        /// <param name="speed">Specifies the speed for the PTZ control parameter</param>
        /// <exception cref="Exception">This exception is thrown when an error occurs</exception>
        private void InternalAnalog(string source, int id, PtzAnalogDirection direction, int speed)
        {
            // Looks up the processor directly by source. An unknown source is logged and ignored,
            // while an invalid interface further down is skipped without any log.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PTZ, TraceLevel.WARNING, "PtzManager::InternalAnalog: ptz info not found!");
                return;
            }

            if (IsInterfaceValid(ptzInfo))
            {
                int ptzControlSpeed = speed;

                // The speed is rescaled only when all three hold: the configuration overrides the
                // default speed, the driver implements IPtzControlAnalogDriver, and the control id
                // maps to Focus or Zoom. Any other analog type keeps the caller's speed.
                if (ptzInfo.VideoPtz.OverrideDefaultSpeed)
                {
                    IPtzControlAnalogDriver analogDrive = ptzInfo.PtzControlDriver as IPtzControlAnalogDriver;
                    if (analogDrive != null)
                    {
                        AnalogType at = analogDrive.GetAnalogType(id);
                        if (at == AnalogType.Focus)
                        {
                            if (ptzInfo.PtzControlDriver.MaxFocusSpeed != ptzInfo.VideoPtz.MaxFocusSpeed)
                            {
                                // Scales the speed by the configured maximum over the driver
                                // maximum. For example, a configured maximum of 50 and a driver
                                // maximum of 100 give a factor of 0.5. A speed of 7 then becomes
                                // 3.5, which rounds to 4, and a speed of 5 becomes 2.5, which
                                // rounds to 2, because Math.Round rounds to even by default. A
                                // driver maximum of 0 makes the factor infinite, and
                                // Convert.ToInt32 then throws OverflowException.
                                double ptzFocusSpeedConversion = ((double)ptzInfo.VideoPtz.MaxFocusSpeed / (double)ptzInfo.PtzControlDriver.MaxFocusSpeed);
                                ptzControlSpeed = Convert.ToInt32(Math.Round(ptzControlSpeed * ptzFocusSpeedConversion));
                            }
                        }
                        else if (at == AnalogType.Zoom)
                        {
                            if (ptzInfo.PtzControlDriver.MaxZoomSpeed != ptzInfo.VideoPtz.MaxZoomSpeed)
                            {
                                // Uses the same scaling and rounding as the focus branch, but with
                                // the zoom maxima.
                                double ptzZoomSpeedConversion = ((double)ptzInfo.VideoPtz.MaxZoomSpeed / (double)ptzInfo.PtzControlDriver.MaxZoomSpeed);
                                ptzControlSpeed = Convert.ToInt32(Math.Round(ptzControlSpeed * ptzZoomSpeedConversion));
                            }
                        }
                    }
                }

                // Build move analog
                PtzCommandBufferList tourBuffs = ptzInfo.PtzControlDriver.MoveAnalog(id, direction, ptzControlSpeed);

                // Counts the buffers already sent, so that the gap delay is applied only between
                // buffers and never after the last one.
                int moveIndex = 0;

                // Two-wire mode is detected by a case-insensitive comparison of the port's Mode
                // string with the name of ModeSupportedValues.Rs485_2.
                bool isTwoWireMode = (String.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0);

                foreach (IPtzCommandBuffer sendBuff in tourBuffs)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.PTZ,
                            TraceLevel.VERBOSE,
                            "Send Move message: " +
                            BitConverter.ToString(sendBuff.Buffer, 0, sendBuff.ValidSize));
                    }

                    // Sleep for two wire commands after each move to provide a delay
                    // after sending the pan command
                    if (isTwoWireMode)
                    {
                        // In two-wire mode each buffer is preceded by a delay, and every buffer
                        // except the last is also followed by one. Three buffers therefore cost
                        // five TwoWireCommandDelay sleeps in two-wire mode, but only two
                        // m_SerialSendCommandShortDelay sleeps in other modes.
                        Thread.Sleep(TwoWireCommandDelay);
                    }

                    // forceLog is true, so the port and the driver log these move bytes even when
                    // their logging is off.
                    SendDataToSerial(ptzInfo, sendBuff.Buffer, sendBuff.ValidSize, true);

                    moveIndex++;
                    if (moveIndex < tourBuffs.Count)
                    {
                        if (isTwoWireMode)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(m_SerialSendCommandShortDelay);
                        }
                    }

                } // end foreach send buffer

                // Signal the position changed event to let monitoring thread check camera position and speed immidiately.
                ptzInfo.PositionChangedEvent.Set();

                // The whole buffer list is checked back in only after every buffer has been sent
                // and the position event has been set.
                m_PtzCmdBufferListPool.Checkin(tourBuffs);

            } // end if interface valid

        }// end InternalAnalog()

        /// <summary>
        /// Command names are matched case-insensitively, and commands that match neither branch are
        /// ignored. The featuretype value must equal "payloadpresetlabels" exactly, because == on
        /// strings is an ordinal, case-sensitive comparison.
        /// </summary>
        private void OnCustomCommandExecuted(PtzProcessorInfo ppi, string customCommand, Dictionary<string, string> args)
        {
            if (String.Compare(customCommand, "InitializePresetTable", true) == 0)
            {
                // Reloads the presets for this source with the third argument set to true, and
                // then raises Ptz/DataChanged with datatype "ptzpreset".
                LoadOrCreatePresets(ppi.Source, ppi.PtzControlDriver, true);
                EventManagerArgs emArgs = new EventManagerArgs("system");
                emArgs["datatype"] = "ptzpreset";
                RaiseOnEventFired("system", "Ptz/DataChanged", emArgs);
            }
            else if (String.Compare(customCommand, "InitializePTZFeature", true) == 0 && args.ContainsKey("featuretype") && args["featuretype"] == "payloadpresetlabels")
            {
                // When "featuretype" is missing, this branch is skipped even if the command name
                // matches.
                IPayloadManager serv = ServiceManager.GetInstance().GetService("PayloadManager") as IPayloadManager;

                // If no service named PayloadManager is registered as IPayloadManager, nothing is
                // reset and no event is raised.
                if (serv != null)
                {
                    // Call Payload manager method to complete the initialization
                    serv.ResetPayloadPresets();

                    // Fire an event to let UX refresh accordingly
                    EventManagerArgs emArgs = new EventManagerArgs("System");
                    emArgs["datatype"] = "payloadpreset";
                    RaiseOnEventFired("system", "Ptz/DataChanged", emArgs);
                }
            }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// This method sends data to the serial port
        /// </summary>
        /// <param name="buffer">The buffer</param>
        /// <param name="size">The size of the data to be sent in bytes</param>
        private void SendDataToSerial(PtzProcessorInfo ppi, byte[] buffer, int size, bool forceLog = false)
        {
            // only if serial port is valid
            if (ppi.SerialPort != null)
            {
                // Saves the port's LogActive and the driver's LogLevel, so that forced logging
                // lasts only for this single send. The driver must derive from
                // BasePtzControlDriver, because it is cast even when forceLog is false.
                bool origVal = ppi.SerialPort.LogActive;
                int origDriverLogLevel = ((BasePtzControlDriver)ppi.PtzControlDriver).LogLevel;
                if (forceLog)
                {
                    ppi.SerialPort.LogActive = true;
                    ((BasePtzControlDriver)ppi.PtzControlDriver).LogLevel = 100;
                }
                // Both logging settings are restored right after SendData returns, whether or not
                // they were forced.
                ppi.SerialPort.SendData(buffer, (uint)size);
                ppi.SerialPort.LogActive = origVal;
                ((BasePtzControlDriver)ppi.PtzControlDriver).LogLevel = origDriverLogLevel;
            }
            else
            {
                // Without a serial port the data is dropped, and only this error is logged.
                m_Logger.Log(TraceModule.PTZ, TraceLevel.ERROR, "PtzManager::SendDataToSerial: tried to sent data to the serial port when no serial port was specified!");
            }
        }


        /// <summary>
        /// A convenience overload keyed by source. An unknown source returns silently, with no log,
        /// and the data is sent without forced logging.
        /// </summary>
        private void SendDataToSerial(string source, byte[] buffer, int size)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                return;
            }

            SendDataToSerial(ptzInfo, buffer, size, false);
        }

        #region Continous move timeout handling

        /// <summary>
        /// Repeats until m_MoveTimeoutCheckThreadRunning is cleared. While EnableMoveCommandTimeout
        /// is false, it only waits out each cycle.
        /// </summary>
        private void MoveTimeoutCheckThread()
        {
            while (m_MoveTimeoutCheckThreadRunning)
            {
                if (EnableMoveCommandTimeout)
                {
                    // Environment.TickCount is in milliseconds and MoveCommandTimeout is in
                    // seconds, hence the multiplication by 1000. For example, with a timeout of 5,
                    // a last command at 10000 and a current count of 15001, the gap of 5001
                    // exceeds 5000 and the processor times out. The int subtraction stays correct
                    // across a TickCount wraparound because C# arithmetic is unchecked by default.
                    var tickCount = Environment.TickCount;
                    // Matches are collected under the lock and handled afterwards, so Move and
                    // OnMotionTimeout run without m_ProcessorIndexLockObject held.
                    List<KeyValuePair<string, PtzProcessorInfo>> processorsToTimeout = new List<KeyValuePair<string, PtzProcessorInfo>>();
                    lock (m_ProcessorIndexLockObject)
                    {
                        foreach (KeyValuePair<string, PtzProcessorInfo> ptzInfoKV in m_ProcessorInfoIndex)
                        {
                            // A LastCommandReceivedTicks of 0 excludes the processor from the
                            // check.
                            if (ptzInfoKV.Value.LastCommandReceivedTicks != 0 && (tickCount - ptzInfoKV.Value.LastCommandReceivedTicks) > MoveCommandTimeout * 1000)
                            {
                                processorsToTimeout.Add(ptzInfoKV);
                            }
                        }
                    }

                    foreach (KeyValuePair<string, PtzProcessorInfo> ptzInfoKV in processorsToTimeout)
                    {
                        m_Logger.Log(TraceModule.PTZ, TraceLevel.INFO, "PTZ {0} continous move timeout", ptzInfoKV.Key);

                        // Motion flags are mapped to stop commands: pan to CENTER, tilt to STEADY
                        // and zoom to STOP. For example, a CurrentMotion of pan | zoom yields
                        // CENTER and STOP, and an axis that is not moving leaves its command at 0.
                        PtzMoveCommand panTiltCommand = 0;
                        if (ptzInfoKV.Value.CurrentMotion.HasFlag(MotionType.pan))
                        {
                            panTiltCommand |= PtzMoveCommand.CENTER;
                        }
                        if (ptzInfoKV.Value.CurrentMotion.HasFlag(MotionType.tilt))
                        {
                            panTiltCommand |= PtzMoveCommand.STEADY;
                        }

                        PtzZoomCommand zoomCommand = 0;
                        if (ptzInfoKV.Value.CurrentMotion.HasFlag(MotionType.zoom))
                        {
                            zoomCommand |= PtzZoomCommand.STOP;
                        }

                        // Sends the stop commands with every speed argument set to 0.
                        Move(ptzInfoKV.Key, panTiltCommand, 0, 0, 0, zoomCommand, 0);
                        // Reports the timed-out source key, and does nothing when no handler is
                        // attached.
                        OnMotionTimeout?.Invoke(ptzInfoKV.Key);
                    }
                }

                // Sleeps 250 ms between scans, or less when m_MoveTimeoutCheckEvent is signalled.
                m_MoveTimeoutCheckEvent.WaitOne(250, true);
            }
        }

        /// <summary>
        /// Returns true only after m_MoveTimeoutCheckThreadRunning has been cleared.
        /// </summary>
        private bool MoveTimeoutCheckThreadStopHandler(int threadId, Exception exception)
        {
            // This thread should ALWAYS end.
            return (!m_MoveTimeoutCheckThreadRunning);
        }

        #endregion

        #endregion

        #region IEventSubscriber

        /// <summary>
        /// Maps three event names to their handlers, and a new list is built on every call.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/ActivateLog", OnActivateLog),
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigChanged),
                new EventSubscriberAttribute("Ptz/CommandProgress", PtzCommandProgress)
            }.GetEnumerator();
        }
        #endregion

        #region IStatisticProviders Methods

        /// <summary>
        /// Registers one provider named "ptz". The lambda reads Statistics each time it is invoked,
        /// so every query returns the value current at that moment.
        /// </summary>
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            return new List<StatisticAttribute>
            {
                new StatisticAttribute("ptz", true, () => { return Statistics; })
            }.GetEnumerator();
        }

        #endregion

    }



}
