/*
 * Sends preset, keypad, status, query, focus and iris commands to the PTZ unit that a source key
 * selects. Each method first resolves the source to its PtzProcessorInfo in m_ProcessorInfoIndex,
 * and logs and returns if it is absent. Where a VideoSensor is wired in, the preset, focus and
 * iris methods hand the command to it when it reports support for that command type. The serial
 * path needs a valid interface and a PtzId other than -1; PtzControlDriver then builds the byte
 * buffers, SendDataToSerial writes them and the buffers go back to their pools. Lists of several
 * frames are paced with a sleep between consecutive frames, and CurrentPreset is updated as a side
 * effect.
 */
namespace Ion.Services.Ports.Ptz
{
    using System;
    using System.Collections.Generic;
    using Framework;
    using Framework.Service;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Services.Media.Common;
    using Ion.Services.Ports.Common;
    using Common;
    using System.Linq;
    using System.Threading;
    using Media;

    public partial class PtzManager : BaseService, IPtzManager
    {
        #region Methods
        /// <summary>
        /// Sends a go-to-preset for a source, using any configured override id for the serial path
        /// and the caller's id for the sensor. The driver may include speed values.
        /// PositionChangedEvent is set and MoveStop is called on every path past the lookup, even
        /// when the interface check fails and nothing is written to serial.
        /// </summary>
        private void InternalGotoPreset(string source, int presetId, Dictionary<PtzPositionElement, int> Values)
        {
            // Kept because presetId may be replaced by an override below, and the sensor must
            // still receive the id the caller asked for.
            var origPreset = presetId;
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalGotoPreset: could not fetch ptzInfo");
                return;
            }

            // A PtzId of -1 marks the unit as having no usable PTZ id. In that case no serial
            // message is built, but the code after this block still runs.
            if (IsInterfaceValid(ptzInfo) && ptzInfo.VideoPtz.PtzId != -1)
            {
                // CurrentPreset holds the preset id plus one, which leaves 0 free for "no preset";
                // the focus, iris and clear methods set 0. Example: presetId 4 stores 5. It is set
                // before the override lookup, so it reflects the requested preset and not the
                // substituted one.
                ptzInfo.CurrentPreset = presetId + 1;

                //Get preset override, if present
                lock (m_PresetIndexLockObject)
                {
                    // m_PresetIndex maps source to an inner table of preset id to IPtzPreset.
                    // Reading it under m_PresetIndexLockObject keeps the lookup consistent with
                    // other code that takes the same lock.
                    Dictionary<int, IPtzPreset> innerDictionary;
                    if (m_PresetIndex.TryGetValue(source, out innerDictionary))
                    {
                        IPtzPreset ptzPreset;
                        if (innerDictionary.TryGetValue(presetId, out ptzPreset))
                        {
                            // An OverridePresetId of -1 means no override. Example: preset 3
                            // configured with override 12 makes the driver receive 12, while the
                            // sensor still gets 3. Missing source or preset entries leave presetId
                            // unchanged.
                            if (ptzPreset.OverridePresetId != -1)
                            {
                                presetId = ptzPreset.OverridePresetId;
                            }
                        }
                    }
                }

                //check if we have to send a goto preset with speed values or not
                if (Values != null)
                {
                    // Any one of the X, Y or Z velocity keys selects the speed path; a dictionary
                    // holding only other elements is sent as a plain goto.
                    if (Values.ContainsKey(PtzPositionElement.XVelocity) || Values.ContainsKey(PtzPositionElement.YVelocity) || Values.ContainsKey(PtzPositionElement.ZVelocity))
                    {
                        // The final flag is true only when the driver supports instantaneous
                        // movement. Otherwise the speeds are still passed in Values with the flag
                        // false, after a warning.
                        if (ptzInfo.PtzControlDriver.SupportsInstantaneousMovement)
                        {
                            SendGotoPresetMessage(ptzInfo, presetId, Values, true);
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.ServiceCommand, TraceLevel.Warning, "PtzManager::InternalGotoPreset: Trying to send a speed, but the current protocol does not support instantaneous movement");
                            SendGotoPresetMessage(ptzInfo, presetId, Values, false);
                        }

                    }
                    else
                    {
                        // Values is non-null here but has no velocity keys, so the flag is false.
                        SendGotoPresetMessage(ptzInfo, presetId, Values, false);
                    }
                }
                else
                {
                    // Values is null on this branch and is passed through as null with the flag
                    // false.
                    SendGotoPresetMessage(ptzInfo, presetId, Values, false);
                }
            }

            // The event is set whether or not a message was sent, including when the interface
            // check above failed.
            ptzInfo.PositionChangedEvent.Set();

            //check if we need to send the goto preset also to the fake sensor
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.GotoPreset))
            {
                // Restores the caller's id so the sensor never sees the override substitution.
                presetId = origPreset;
                ptzInfo.VideoSensor.GotoPreset(presetId);
            }

            ptzInfo.VideoPtz.MoveStop();
        }

        /// <summary>
        /// Stores a preset on the sensor, when supported, and then on the serial unit.
        /// CurrentPreset is updated before either check, so it changes even when nothing is sent.
        /// </summary>
        private void InternalSetPreset(string source, int presetId)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalSetPreset: could not fetch ptzInfo");
                return;
            }

            ptzInfo.CurrentPreset = presetId + 1;

            // The sensor is updated before the interface check, so a source with a sensor but no
            // usable serial port still stores the preset.
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.SetPreset))
            {
                ptzInfo.VideoSensor.SetPreset(presetId);
            }

            // The sensor call above has already happened when this check fails; only the serial
            // part is skipped.
            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalSetPreset: no serial port found or no ptzId");
                return;
            }

            //Build and send messages
            var ptzCmdBuffer = ptzInfo.PtzControlDriver.SetPreset(presetId);

            // A null buffer means the driver produced no set-preset message, and nothing is sent
            // or checked in.
            if (ptzCmdBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send SetPreset message: ", BitConverter.ToString(ptzCmdBuffer.Buffer, 0, ptzCmdBuffer.ValidSize)));
                }
                //Send message to serial port (no reply check needed)
                SendDataToSerial(ptzInfo, ptzCmdBuffer.Buffer, ptzCmdBuffer.ValidSize, false);
                // The buffer returns to the pool after the write. It must not be touched after
                // Checkin because the pool may hand it out again.
                m_PtzCmdBufferPool.Checkin(ptzCmdBuffer);
            }
        }

        /// <summary>
        /// Clears a preset on the sensor, when supported, and then on the serial unit, following
        /// the same order and checks as InternalSetPreset.
        /// </summary>
        private void InternalClearPreset(string source, int presetId)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalClearPreset: could not fetch ptzInfo");
                return;
            }

            // Any clear resets CurrentPreset to 0, meaning no preset, whichever presetId is being
            // cleared.
            ptzInfo.CurrentPreset = 0;

            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.ClearPreset))
            {
                ptzInfo.VideoSensor.ClearPreset(presetId);
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalClearPreset: no serial port found or no ptzId");
                return;
            }

            //Build and send messages
            var ptzCmdBuffer = ptzInfo.PtzControlDriver.ClearPreset(presetId);
            // A null buffer means the driver has no clear-preset message for this protocol, and
            // the call ends without writing.
            if (ptzCmdBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send ClearPreset message: ", BitConverter.ToString(ptzCmdBuffer.Buffer, 0, ptzCmdBuffer.ValidSize)));
                }
                //Send message to serial port (no reply check needed)
                SendDataToSerial(ptzInfo, ptzCmdBuffer.Buffer, ptzCmdBuffer.ValidSize, false);
                m_PtzCmdBufferPool.Checkin(ptzCmdBuffer);
            }
        }

        /// <summary>
        /// Executes the send keypad command.
        /// </summary>
        /// <param name="keypadCommands">The keypad commands.</param>
        private void InternalSendKeyPadCommand(string source, List<PtzKeyPadCommand> keypadCommands)
        {
            // Unlike the preset methods, keypad commands have no sensor path; they need the serial
            // interface and a PtzId.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalSendKeyPadCommand: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalSendKeyPadCommand: no valid interface found or no ptzId");
                return;
            }

            //Build the serial message
            var ptzCmdBufferList = ptzInfo.PtzControlDriver.SendKeyPadCommand(keypadCommands);

            // The mode string is compared case-insensitively with the name of Rs485_2, and the
            // result chooses which pause is used between frames.
            var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
            var bufferCount = 0;

            // Frames are written in the order the driver returned them, each with fire-and-forget
            // semantics (no reply check).
            foreach (var messBuffer in ptzCmdBufferList)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send Keypad message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                }
                SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                bufferCount++;
                // The pause runs only between frames and never after the last one. Example: 3
                // buffers give 2 sleeps, and a single buffer gives none.
                if (bufferCount < ptzCmdBufferList.Count)
                {
                    if (MessageIsTwoWire)
                    {
                        Thread.Sleep(TwoWireCommandDelay);
                    }
                    else
                    {
                        Thread.Sleep(m_SerialSendCommandShortDelay);
                    }
                }
            }

            // The whole list goes back to the list pool once every frame has been written.
            m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);
        }

        /// <summary>
        /// Executes the get status.
        /// </summary>
        private void InternalGetStatus(string source)
        {
            // Sends a single status-request frame; any reply is not read here.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalGetStatus: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalGetStatus: no valid interface found or no ptzId");
                return;
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "Execute GetStatus...");
            }

            //Build the serial message
            var messageBuffer = ptzInfo.PtzControlDriver.GetStatus();

            // A null buffer means the driver has no status message, and nothing is sent, though
            // the closing log line still appears.
            if (messageBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send message: ", BitConverter.ToString(messageBuffer.Buffer, 0, messageBuffer.ValidSize)));
                }
                SendDataToSerial(ptzInfo, messageBuffer.Buffer, messageBuffer.ValidSize, false);
                // The buffer is returned to the pool only on the non-null path, after the write.
                m_PtzCmdBufferPool.Checkin(messageBuffer);
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "...Execute GetStatus");
            }
        }

        /// <summary>
        /// Executes the query position.
        /// </summary>
        private void InternalQueryPosition(string source)
        {
            // Sends the driver's position-query frames. Unlike its neighbours, it checks only the
            // PtzId and not IsInterfaceValid, and it tests SerialPort for null itself.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalQueryPosition: ptz info not found!");
                return;
            }

            //check if we are in disabled mode by checking the ptz ID, which contains the port idenitification (serial + client)
            if (ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalQueryPosition: no ptzId");
                return;
            }

            //Serial messages are logged when sent - don't log this again
            if (m_LogsLevel >= 25)
            {
                // The start and end lines are gated by m_LogsLevel of at least 25, while each
                // frame dump still follows m_LogsActive.
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "Execute QueryPosition...");
            }

            //Build the serial message
            var ptzCmdBufferList = ptzInfo.PtzControlDriver.QueryPosition();

            //Send the message
            if (ptzInfo.SerialPort != null)
            {

                // The two-wire test sits inside the SerialPort null check because it reads
                // SerialPort.Mode.
                var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                var bufferCount = 0;
                foreach (var messBuffer in ptzCmdBufferList)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                    }
                    // In this loop the pause between frames gives the unit time before the next
                    // query frame.
                    SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                    bufferCount++;
                    //to have lag with 2-way drivers (inverse or not) and camera with no reply (Kalatel StarLight)

                    if (bufferCount < ptzCmdBufferList.Count)
                    {
                        if (MessageIsTwoWire)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(m_SerialSendCommandShortDelay);
                        }
                    }
                }
            }

            // The list is checked in even when SerialPort is null and nothing was sent, so the
            // pool gets it back either way.
            m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);

            //Serial messages are logged when sent - don't log this again
            if (m_LogsLevel >= 25)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "...Execute QueryPosition");
            }
        }

        /// <summary>
        /// Executes the query sensor position.
        /// </summary>
        private void InternalQuerySensorPosition(string source)
        {
            // Sends a single sensor-position query frame when the serial interface and PtzId are
            // valid.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalQuerySensorPosition: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalQueryZoomResponse: no valid interface found or no ptzId");
                return;
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "Execute QuerySensorPosition...");
            }

            //Build the serial message
            var messageBuffer = ptzInfo.PtzControlDriver.QuerySensorPosition();

            // A null buffer skips sending; the begin and end log lines still bracket the call.
            if (messageBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send message: ", BitConverter.ToString(messageBuffer.Buffer, 0, messageBuffer.ValidSize)));
                }
                SendDataToSerial(ptzInfo, messageBuffer.Buffer, messageBuffer.ValidSize, false);
                m_PtzCmdBufferPool.Checkin(messageBuffer);
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "...Execute QuerySensorPosition");
            }
        }

        /// <summary>
        /// Executes the query version.
        /// </summary>
        private void InternalQueryVersion(string source)
        {
            // Sends the driver's version-query frames. This is the one list-based method here that
            // tolerates a null list from the driver.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalQueryVersion: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalQueryVersion: no valid interface found or no ptzId");
                return;
            }

            //Build the serial message
            var ptzCmdBufferList = ptzInfo.PtzControlDriver.QueryVersion();
            // On a null list nothing is sent and nothing is checked in.
            if (ptzCmdBufferList != null)
            {

                var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                var bufferCount = 0;
                foreach (var messBuffer in ptzCmdBufferList)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send QueryVersion message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                    }
                    SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                    bufferCount++;
                    if (bufferCount < ptzCmdBufferList.Count)
                    {
                        if (MessageIsTwoWire)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(m_SerialSendCommandShortDelay);
                        }
                    }
                }

                // The list is returned inside the null check, since a null list was never taken
                // from the pool.
                m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);
                ptzCmdBufferList = null;
            }
        }

        /// <summary>
        /// Executes the auto focus on.
        /// </summary>
        private void InternalAutoFocusOn(string source)
        {
            // Turns autofocus on, preferring the sensor when it supports SetAutoFocus. Otherwise
            // it uses the serial driver, which must advertise AutoFocus in
            // SupportedImagingMoveOptions.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoFocusOn: ptz info not found!");
                return;
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "Execute AutoFocusOn...");
            }

            // Any manual focus command clears the recorded preset. This happens before the
            // capability checks, so it holds even when the method then gives up.
            ptzInfo.CurrentPreset = 0;

            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.SetAutoFocus))
            {
                ptzInfo.VideoSensor.SetAutoFocus(true);
            }
            else
            {
                // The serial path also needs the driver to advertise the AutoFocus option; without
                // it the command is dropped with an error log.
                if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1 || !ptzInfo.PtzControlDriver.SupportedImagingMoveOptions.HasFlag(ImagingMoveOptions.AutoFocus))
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoFocusOn: no valid interface found or no ptzId");
                    return;
                }

                //Build the serial message
                var ptzCmdBufferList = ptzInfo.PtzControlDriver.AutoFocus();
                var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                var bufferCount = 0;

                foreach (var messBuffer in ptzCmdBufferList)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                    }
                    // A frame's own Delay is slept before that frame is written, on top of the
                    // pause between frames. Example in four-wire mode with delays 0 and 100: send
                    // frame 1, sleep the short delay, sleep 100, send frame 2.
                    if (messBuffer.Delay > 0)
                    {
                        Thread.Sleep(messBuffer.Delay);
                    }
                    SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                    bufferCount++;
                    if (bufferCount < ptzCmdBufferList.Count)
                    {
                        if (MessageIsTwoWire)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(m_SerialSendCommandShortDelay);
                        }
                    }
                }

                // The list goes back to the pool only on the serial branch, because the sensor
                // branch never obtains one.
                m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "...Execute AutoFocusOn");
            }
        }

        /// <summary>
        /// Executes the auto focus off.
        /// </summary>
        private void InternalAutoFocusOff(string source)
        {
            // Turns autofocus off. The sensor is chosen when it supports SetManualFocus and is
            // then called with SetAutoFocus(false); otherwise the serial driver's AutoFocusOff
            // frames are sent.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoFocusOff: ptz info not found!");
                return;
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "Execute AutoFocusOff...");
            }

            ptzInfo.CurrentPreset = 0;

            // The capability tested is SetManualFocus, while the call made is SetAutoFocus with
            // false.
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.SetManualFocus))
            {
                ptzInfo.VideoSensor.SetAutoFocus(false);
            }
            else
            {
                // The serial path checks the same AutoFocus option as the "on" command.
                if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1 || !ptzInfo.PtzControlDriver.SupportedImagingMoveOptions.HasFlag(ImagingMoveOptions.AutoFocus))
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoFocusOff: no valid interface found or no ptzId");
                    return;
                }

                //Build the serial message
                var ptzCmdBufferList = ptzInfo.PtzControlDriver.AutoFocusOff();

                var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                var bufferCount = 0;

                foreach (var messBuffer in ptzCmdBufferList)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send  message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                    }
                    // Per-frame Delay is honoured before the write, as in InternalAutoFocusOn.
                    if (messBuffer.Delay > 0)
                    {
                        Thread.Sleep(messBuffer.Delay);
                    }
                    SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                    bufferCount++;
                    if (bufferCount < ptzCmdBufferList.Count)
                    {
                        if (MessageIsTwoWire)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(m_SerialSendCommandShortDelay);
                        }
                    }
                }

                // Returned only on the serial branch, once the last frame has been written.
                m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "...Execute AutoFocusOff");
            }
        }

        /// <summary>
        /// Executes the trigger focus
        /// </summary>
        private void InternalTriggerFocus(string source)
        {
            // Triggers a one-shot focus. The sensor path returns immediately, and the serial path
            // needs no imaging-option flag.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalTriggerFocus: ptz info not found!");
                return;
            }

            // The preset is cleared before the sensor or serial branch is chosen.
            ptzInfo.CurrentPreset = 0;

            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.TriggerFocus))
            {
                // Returning here skips the serial code below, which sits outside the else block.
                ptzInfo.VideoSensor.TriggerFocus();
                return;
            }
            else
            {
                if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalTriggerFocus: no valid interface found or no ptzId");
                    return;
                }
            }

            //Build the serial message
            var ptzCmdBufferList = ptzInfo.PtzControlDriver.TriggerAutoFocus();
            // This point is reached only when the interface and PtzId checks passed.
            var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
            var bufferCount = 0;

            //Send message to serial port (no reply check needed)
            foreach (var messBuffer in ptzCmdBufferList)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send TriggerFocus message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                }
                // Unlike the autofocus and iris loops, per-frame Delay values are not applied
                // here.
                SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                bufferCount++;
                if (bufferCount < ptzCmdBufferList.Count)
                {
                    if (MessageIsTwoWire) { Thread.Sleep(TwoWireCommandDelay); }
                    else { Thread.Sleep(m_SerialSendCommandShortDelay); }
                }
            }

            // The list is checked in after the last frame has been written.
            m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);
        }

        /// <summary>
        /// Executes the auto IRIS on.
        /// </summary>
        private void InternalAutoIrisOn(string source)
        {
            // Turns auto iris on, preferring the sensor when it supports SetAutoIris. Otherwise
            // the serial driver must advertise IrisAutomatic.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoIrisOn: ptz info not found!");
                return;
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "Execute AutoIrisOn...");
            }

            // As with focus, an iris command resets the recorded preset to 0 before any checks.
            ptzInfo.CurrentPreset = 0;

            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.SetAutoIris))
            {
                ptzInfo.VideoSensor.SetAutoIris(true);
            }
            else
            {
                // Without the IrisAutomatic option the serial driver gets nothing and an error is
                // logged.
                if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1 || !ptzInfo.PtzControlDriver.SupportedImagingMoveOptions.HasFlag(ImagingMoveOptions.IrisAutomatic))
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoIrisOn: no valid interface found or no ptzId");
                    return;
                }

                //Build the serial message
                var ptzCmdBufferList = ptzInfo.PtzControlDriver.AutoIris();
                var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                var bufferCount = 0;

                foreach (var messBuffer in ptzCmdBufferList)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                    }
                    // A frame's own Delay is slept before the write, on top of the pause between
                    // frames.
                    if (messBuffer.Delay > 0)
                    {
                        Thread.Sleep(messBuffer.Delay);
                    }
                    SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                    bufferCount++;
                    if (bufferCount < ptzCmdBufferList.Count)
                    {
                        if (MessageIsTwoWire)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(m_SerialSendCommandShortDelay);
                        }
                    }
                }

                // Returned only on the serial branch.
                m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "...Execute AutoIrisOn");
            }
        }

        /// <summary>
        /// Executes the auto IRIS off.
        /// </summary>
        private void InternalAutoIrisOff(string source)
        {
            // Turns auto iris off. It uses the sensor when it supports SetManualIris, calling
            // SetAutoIris(false); otherwise it sends the driver's AutoIrisOff frames.
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoIrisOff: ptz info not found!");
                return;
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "Execute AutoIrisOff...");
            }

            ptzInfo.CurrentPreset = 0;

            // The support test uses SetManualIris, while the call is SetAutoIris with false.
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.SetManualIris))
            {
                ptzInfo.VideoSensor.SetAutoIris(false);
            }
            else
            {
                // The serial path requires the same IrisAutomatic option as the "on" command.
                if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1 || !ptzInfo.PtzControlDriver.SupportedImagingMoveOptions.HasFlag(ImagingMoveOptions.IrisAutomatic))
                {
                    m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Error, "PtzManager::InternalAutoIrisOff: no valid interface found or no ptzId");
                    return;
                }

                //Build the serial message
                var ptzCmdBufferList = ptzInfo.PtzControlDriver.AutoIrisOff();

                var MessageIsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                var bufferCount = 0;

                foreach (var messBuffer in ptzCmdBufferList)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, String.Concat("Send message: ", BitConverter.ToString(messBuffer.Buffer, 0, messBuffer.ValidSize)));
                    }
                    // Per-frame Delay precedes the write, as in the other iris and focus loops.
                    if (messBuffer.Delay > 0)
                    {
                        Thread.Sleep(messBuffer.Delay);
                    }
                    SendDataToSerial(ptzInfo, messBuffer.Buffer, messBuffer.ValidSize, false);
                    bufferCount++;

                    // The pause between frames is skipped after the final frame.
                    if (bufferCount < ptzCmdBufferList.Count)
                    {
                        if (MessageIsTwoWire)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(m_SerialSendCommandShortDelay);
                        }
                    }
                }

                // The list is checked in once the loop ends, on the serial branch only.
                m_PtzCmdBufferListPool.Checkin(ptzCmdBufferList);
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.ServiceMethod, TraceLevel.Info, "...Execute AutoIrisOff");
            }
        }
        #endregion
    }
}
