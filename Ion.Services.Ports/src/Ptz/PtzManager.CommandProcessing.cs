/*
 * Runs queued PTZ commands on a worker loop and turns each one into serial frames, video-sensor
 * calls or both, and starts and stops the per-board position-update, keep-alive and heartbeat
 * threads. ProcessPtzCommand peeks the head of m_PtzCommandQueue, casts the command's m_Args to
 * the arguments of the matching Internal* handler, then removes the command under
 * m_CommandQueueLockObject and returns it to m_PtzCommandPool. Each handler looks up the source's
 * PtzProcessorInfo in m_ProcessorInfoIndex. Frames built by the control driver come from
 * m_PtzCmdBufferListPool or m_PtzCmdBufferPool and go back to the pool they came from after
 * sending.
 */
using Ion.Framework;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Ion;
using Ion.Framework.Service;
using System.Threading;
using Ion.Services.Ports.Common;
using Ion.Framework.Logging;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel.Channels;
using System.Security.Permissions;
using Ion.Framework.Helpers;
using System.Linq;
using Ion.Framework.Core;
using Ion.Services.Media.Common;

namespace Ion.Services.Ports.Ptz
{
    public partial class PtzManager : BaseService, IPtzManager, IPtzControl, IImagingControl, IEventSubscribers, IStatisticProviders, IPayloadControl
    {
        /// <summary>
        /// Fonction qui envoi une commande de changement de position sur le port série
        /// </summary>
        private void InternalGotoPosition(string source, PtzPositionType Type, Dictionary<PtzPositionElement, int> Values)
        {
            // Scratch values for the conversion from relative to absolute; each one holds the
            // requested offset first and then the computed target.
            int existingPTZPanVal, existingPTZTiltVal, existingPTZZoomVal;
            // Keeps the caller's original type, because Type may be rewritten to absolute below,
            // while the video sensor still needs to know whether the request was relative.
            PtzPositionType requestedType = Type;

            // Stays -1 unless the wavecontroller or cbm zoom mapping runs below; a value of 0 or
            // more then replaces the zoom value sent to the video sensor.
            int newZoomVal = -1;
            PtzProcessorInfo ppi;
            // An unknown source ends the command here with an error log, before any state is
            // changed or any frame is sent.
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ppi))
            {
                m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.ERROR, "PtzManager::InternalGotoPosition: ptz info not found!");
                return;
            }

            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.INFO, "Execute GotoPosition...");
            }


            // The video sensor takes part only if one exists and supports GOTO_POSITION. When it
            // does, the serial path leaves zoom, focus and iris alone, so the sensor receives them
            // unchanged.
            bool isSupportCommandSensor = ppi.VideoSensor != null;
            if (isSupportCommandSensor)
            {
                isSupportCommandSensor = isSupportCommandSensor && ppi.VideoSensor.SupportPtzCommand(PtzCommandType.PTZ_CMD_GOTO_POSITION);
            }

            // Any move to a position clears the preset the PTZ was last sent to.
            ppi.CurrentPreset = 0;
            // A PtzId of -1 skips every serial step; the sensor part, the event and MoveStop below
            // still run.
            if (ppi.VideoPtz.PtzId != -1)
            {
                SerialDataProcessor dataProcessor = null;

                // Si on travaille en position relative alors on récupère les positions courantes
                if (Type == PtzPositionType.PTZ_POSITION_RELATIVE && ppi.PtzControlDriver.SupportsPositionQuerying)
                {
                    // Si on communique en DVP alors on retourne utiliser les valeurs internes
                    if (ppi.PtzControlDriver.InterfaceUsed == PtzInterface.dvp)
                    {
                        // In DVP mode the current position comes from VideoPtz, not from serial
                        // replies. An element missing from Values reads as 0 here, so the current
                        // value is kept for it.
                        Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_PAN, out existingPTZPanVal);
                        Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_TILT, out existingPTZTiltVal);
                        Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM, out existingPTZZoomVal);

                        // Reads the current pan/tilt and zoom from the video PTZ. The offsets are
                        // added to these, and the results are written back into Values so the
                        // request becomes absolute.
                        ppi.VideoPtz.GetPtzPosition(out int existingVideoPTZpan, out int existingVideoPTZtilt);
                        ppi.VideoPtz.GetPtzZoom(out int existingVideoPTZZoom);

                        // On recalcule le pan
                        existingPTZPanVal = existingVideoPTZpan + existingPTZPanVal;
                        // On borne la valeur
                        if (existingPTZPanVal > 35999)
                        {
                            // Pan wraps within 0..35999 by a single turn. For example a current
                            // 35000 plus an offset of 2000 gives 37000, which becomes 1000, and
                            // 500 minus 1200 gives -700, which becomes 35300.
                            existingPTZPanVal -= 36000;
                        }
                        else if (existingPTZPanVal < 0)
                        {
                            existingPTZPanVal += 36000;
                        }
                        Values[PtzPositionElement.PTZ_POSITION_ELEMENT_PAN] = existingPTZPanVal;

                        // On recalcule le tilt
                        existingPTZTiltVal = existingVideoPTZtilt + existingPTZTiltVal;
                        // On borne la valeur
                        if (existingPTZTiltVal > 35999)
                        {
                            // Tilt wraps the same way as pan, within 0..35999.
                            existingPTZTiltVal -= 36000;
                        }
                        else if (existingPTZTiltVal < 0)
                        {
                            existingPTZTiltVal += 36000;
                        }
                        Values[PtzPositionElement.PTZ_POSITION_ELEMENT_TILT] = existingPTZTiltVal;

                        // On recalcule le zoom
                        existingPTZZoomVal = existingVideoPTZZoom + existingPTZZoomVal;
                        // On borne la valeur
                        if (existingPTZZoomVal > 65535)
                        {
                            // Zoom does not wrap; it is clamped to 0..65535. For example 60000
                            // plus 10000 becomes 65535, and 300 minus 1000 becomes 0.
                            existingPTZZoomVal = 65535;
                        }
                        else if (existingPTZZoomVal < 0)
                        {
                            existingPTZZoomVal = 0;
                        }
                        Values[PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM] = existingPTZZoomVal;

                        // Focus and iris are forced to 0 in Values on the DVP path. Any focus or
                        // iris offset the caller supplied is replaced.
                        Values[PtzPositionElement.PTZ_POSITION_ELEMENT_FOCUS] = 0;
                        Values[PtzPositionElement.PTZ_POSITION_ELEMENT_IRIS] = 0;

                        // From here on the request is handled as absolute, so the send block below
                        // runs.
                        Type = PtzPositionType.PTZ_POSITION_ABSOLUTE;
                    }
                    else // Sinon on utilise les messages provenant du port série
                    {
                        // Without a data processor for this source, no current values are known.
                        // Type then stays relative and the absolute send block below is skipped.
                        if (m_DataProcessorIndex.TryGetValue(source, out dataProcessor))
                        {
                            // Each element is converted only when the caller asked for it and the
                            // serial side has reported a current value for it. Otherwise that
                            // entry in Values keeps its raw offset.
                            if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_PAN, out existingPTZPanVal) &&
                                dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.PTZ_MESSAGE_POSITION_PAN, out var ptzControlDriverMessage))
                            {
                                // On recalcule le pan
                                existingPTZPanVal = Convert.ToInt32(ptzControlDriverMessage.Value) + existingPTZPanVal;
                                // On borne la valeur
                                if (existingPTZPanVal > 35999)
                                {
                                    existingPTZPanVal -= 36000;
                                }
                                else if (existingPTZPanVal < 0)
                                {
                                    existingPTZPanVal += 36000;
                                }
                                Values[PtzPositionElement.PTZ_POSITION_ELEMENT_PAN] = existingPTZPanVal;
                            }

                            if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_TILT, out existingPTZTiltVal) &&
                                dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.PTZ_MESSAGE_POSITION_TILT, out ptzControlDriverMessage))
                            {
                                // On recalcule le tilt
                                existingPTZTiltVal = Convert.ToInt32(ptzControlDriverMessage.Value) + existingPTZTiltVal;
                                // On borne la valeur
                                if (existingPTZTiltVal > 35999)
                                {
                                    existingPTZTiltVal -= 36000;
                                }
                                else if (existingPTZTiltVal < 0)
                                {
                                    existingPTZTiltVal += 36000;
                                }
                                Values[PtzPositionElement.PTZ_POSITION_ELEMENT_TILT] = existingPTZTiltVal;
                            }

                            // Zoom, focus and iris are left for the video sensor when it handles
                            // GOTO_POSITION itself. They are clamped to 0..65535, while pan and
                            // tilt wrap.
                            if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM, out existingPTZZoomVal) &&
                                dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.PTZ_MESSAGE_POSITION_CAM_1_ZOOM, out ptzControlDriverMessage) &&
                                !isSupportCommandSensor)
                            {
                                // On recalcule le zoom
                                existingPTZZoomVal = Convert.ToInt32(ptzControlDriverMessage.Value) + existingPTZZoomVal;
                                // On borne la valeur
                                if (existingPTZZoomVal > 65535)
                                {
                                    existingPTZZoomVal = 65535;
                                }
                                else if (existingPTZZoomVal < 0)
                                {
                                    existingPTZZoomVal = 0;
                                }
                                Values[PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM] = existingPTZZoomVal;
                            }

                            if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_FOCUS, out int existingPTZFocusVal) &&
                                dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.PTZ_MESSAGE_POSITION_CAM_1_FOCUS, out ptzControlDriverMessage) &&
                                !isSupportCommandSensor)
                            {
                                // On recalcule le focus
                                existingPTZFocusVal = Convert.ToInt32(ptzControlDriverMessage.Value) + existingPTZFocusVal;
                                // On borne la valeur
                                if (existingPTZFocusVal > 65535)
                                {
                                    existingPTZFocusVal = 65535;
                                }
                                else if (existingPTZFocusVal < 0)
                                {
                                    existingPTZFocusVal = 0;
                                }
                                Values[PtzPositionElement.PTZ_POSITION_ELEMENT_FOCUS] = existingPTZFocusVal;
                            }

                            if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_IRIS, out int existingPTZIrisVal) &&
                                dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.PTZ_MESSAGE_POSITION_CAM_1_IRIS, out ptzControlDriverMessage) &&
                                !isSupportCommandSensor)
                            {
                                // On recalcule l'iris
                                existingPTZIrisVal = Convert.ToInt32(ptzControlDriverMessage.Value) + existingPTZIrisVal;
                                // On borne la valeur
                                if (existingPTZIrisVal > 65535)
                                {
                                    existingPTZIrisVal = 65535;
                                }
                                else if (existingPTZIrisVal < 0)
                                {
                                    existingPTZIrisVal = 0;
                                }
                                Values[PtzPositionElement.PTZ_POSITION_ELEMENT_IRIS] = existingPTZIrisVal;
                            }
                            // The request is marked absolute once a data processor exists, even
                            // when none of the elements matched a current message.
                            Type = PtzPositionType.PTZ_POSITION_ABSOLUTE;
                        }
                    }
                }
                else if (Type == PtzPositionType.PTZ_POSITION_RELATIVE && !ppi.PtzControlDriver.SupportsPositionQuerying)
                {
                    // This relative request is neither converted nor sent to the driver, because
                    // Type stays relative and the absolute block below is skipped.
                    m_Logger.Log(TraceModule.TMODULE_PTZCONTROLDRIVERS, TraceLevel.INFO, "PtzManager::InternalGotoPosition: Trying to send a relative position while the current protocol does not support PositionQuerying");
                }

                // Reached for absolute requests and for relative ones converted above.
                if (Type == PtzPositionType.PTZ_POSITION_ABSOLUTE)
                {
                    int zoom;

                    // wavecontroller zoom: inputs 0..32767 are scaled linearly onto
                    // Ophir.MinZoomValue..Ophir.MaxZoomValue. Anything above 32767 is sent as
                    // 65535.
                    if (ppi.PtzControlDriver.Protocol == PtzProtocol.wavecontroller && Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM, out zoom))
                    {
                        Values[PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM] = zoom > 32767 ? ushort.MaxValue : (zoom * (Ophir.MaxZoomValue - Ophir.MinZoomValue) / 32767) + Ophir.MinZoomValue;
                        // The top half of the zoom input drives the video sensor. For example zoom
                        // 40000 gives (40000 - 32767) * 2 = 14466, and any zoom of 32767 or less
                        // gives 0.
                        newZoomVal = zoom <= 32767 ? 0 : (zoom - 32767) * 2;
                    }
                    else if (ppi.PtzControlDriver.Protocol == PtzProtocol.cbm && Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM, out int zoomVal))
                    {
                        // cbm zoom is doubled and capped. For example 20000 becomes 40000, 40000
                        // becomes 65535, and newZoomVal for 40000 is 14466, the same as for
                        // wavecontroller.
                        Values[PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM] = Math.Min(zoomVal * 2, ushort.MaxValue);
                        newZoomVal = zoomVal <= 32767 ? 0 : (zoomVal - 32767) * 2;
                    }

                    PtzCommandBufferList bufList;
                    // If any pan, tilt or zoom speed key is present, the request uses the
                    // instantaneous-movement path instead of the frame loop below.
                    if (Values != null &&
                           (Values.ContainsKey(PtzPositionElement.PTZ_POSITION_ELEMENT_TILT_SPEED)
                           || Values.ContainsKey(PtzPositionElement.PTZ_POSITION_ELEMENT_PAN_SPEED)
                           || Values.ContainsKey(PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM_SPEED)))
                    {
                        if (ppi.PtzControlDriver.SupportsInstantaneousMovement)
                        {
                            // On utilise le bon callback pour envoyer les données sur le port série
                            bufList = ppi.PtzControlDriver.GotoPositionInstantaneous(Values);
                            // The list from GotoPositionInstantaneous is returned to the list pool
                            // straight away; this method does not iterate it.
                            m_PtzCmdBufferListPool.Checkin(bufList);
                        }
                        else
                        {
                            // A speed request to a driver without instantaneous movement sends
                            // nothing on the serial port.
                            m_Logger.Log(TraceModule.TMODULE_PTZCONTROLDRIVERS, TraceLevel.INFO, "PtzManager::InternalGotoPosition: Trying to send a speed, but the current protocol does not support instantaneous movement");
                        }
                    }
                    else
                    {
                        //Get Where to Go
                        bufList = ppi.PtzControlDriver.GotoPosition(Values);
                        // With no serial port the frames are built but not written; the list is
                        // still returned to the pool below.
                        if (ppi.SerialPort != null)
                        {
                            // The mode string is compared case-insensitively with the two-wire
                            // RS-485 value to choose the pause between frames.
                            bool isRs485 = string.Compare(ppi.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                            int loopCnt = 0;
                            foreach (var item in bufList)
                            {
                                //Wait
                                if (item.Delay > 0)
                                {
                                    // A frame can ask for a pause before it is written, on top of
                                    // the pause between frames.
                                    Thread.Sleep(item.Delay);
                                }
                                //Send
                                if (m_LogsActive)
                                {
                                    // The hex dump covers only the ValidSize bytes actually sent,
                                    // not the whole pooled buffer.
                                    m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.DEBUG, "Send message: " + BitConverter.ToString(item.Buffer, 0, item.ValidSize));
                                }
                                SendDataToSerial(ppi, item.Buffer, item.ValidSize);

                                loopCnt++;

                                // The pause between frames is skipped after the last one. For a
                                // list of 3 frames there are two pauses, after frames 1 and 2.
                                if (loopCnt < bufList.Count)
                                {
                                    if (isRs485)
                                        Thread.Sleep(TwoWireCommandDelay);
                                    else
                                        Thread.Sleep(m_SerialSendCommandShortDelay); ;
                                }
                            }
                        }
                        // Returned after sending, because the buffers in the list are pooled and
                        // must not be used again here.
                        m_PtzCmdBufferListPool.Checkin(bufList);
                    }
                }
            }


            // Sensor values are taken from Values after the changes above. In a relative request
            // they are sent as offsets, with the relative flag taken from requestedType.
            if (isSupportCommandSensor)
            {
                Dictionary<VideoSensorCommand, int> internalValues = new Dictionary<VideoSensorCommand, int>();
                if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_ZOOM, out int value))
                {
                    // newZoomVal is 0 or more only when the wavecontroller or cbm mapping ran. It
                    // then replaces the already-rescaled serial zoom value.
                    if (newZoomVal >= 0)
                    {
                        value = newZoomVal;
                    }
                    internalValues.Add(VideoSensorCommand.VIDEO_SENSOR_COMMAND_ZOOM, value);
                }
                if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_FOCUS, out value))
                {
                    internalValues.Add(VideoSensorCommand.VIDEO_SENSOR_COMMAND_FOCUS, value);
                }
                if (Values.TryGetValue(PtzPositionElement.PTZ_POSITION_ELEMENT_IRIS, out value))
                {
                    internalValues.Add(VideoSensorCommand.VIDEO_SENSOR_COMMAND_IRIS, value);
                }
                // The sensor is called only if at least one of zoom, focus or iris was present in
                // Values.
                if (internalValues.Count > 0)
                {
                    ppi.VideoSensor.GotoPosition(requestedType == PtzPositionType.PTZ_POSITION_RELATIVE, internalValues);
                }
            }


            // Signalled on every path that gets past the source lookup, whether or not a frame or
            // sensor call was made.
            ppi.PositionChangedEvent.Set();

            // The video PTZ is told to stop after every GOTO_POSITION, after the event has been
            // signalled.
            ppi.VideoPtz.MoveStop();
            if (m_LogsActive)
            {
                m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.INFO, "PtzManager::InternalGotoPosition: ...Execute GotoPosition");
            }
        }

        /// <summary>
        /// Makes the current pan the north reference. When the driver can report its position, the
        /// last reported pan value is passed to VideoPtz.SetNorth. The driver's SetNorth frame is
        /// then sent if the driver produces one.
        /// </summary>
        private void InternalSetNorth(string source)
        {
            PtzProcessorInfo ppi;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ppi))
            {
                m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.ERROR, "PtzManager::InternalSetNorth: ptz info not found!");
                return;
            }
            // Also stops when the interface check fails, unlike InternalGotoPosition, which does
            // not call IsInterfaceValid.
            if (!IsInterfaceValid(ppi) || ppi.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.ERROR, "PtzManager::InternalSetNorth: no valid interface found or no ptzId");
                return;
            }

            // The VideoPtz north is updated only when a current pan message exists; otherwise only
            // the driver frame, if any, is sent.
            if (ppi.PtzControlDriver.SupportsPositionQuerying)
            {
                if (m_DataProcessorIndex.TryGetValue(source, out SerialDataProcessor dataProcessor))
                {
                    if (dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.PTZ_MESSAGE_POSITION_PAN, out var ptzControlDriverMessage))
                    {
                        ppi.VideoPtz.SetNorth(Convert.ToInt32(ptzControlDriverMessage.Value));
                    }
                }
            }

            // A single pooled buffer rather than a list; a null result means the driver has no
            // SetNorth frame and nothing is sent.
            IPtzCommandBuffer bufList = ppi.PtzControlDriver.SetNorth();
            if (bufList != null)
            {
                //Send
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.DEBUG, "Send SetNorth message: " + BitConverter.ToString(bufList.Buffer, 0, bufList.ValidSize));
                }
                SendDataToSerial(ppi, bufList.Buffer, bufList.ValidSize);
                // Goes back to m_PtzCmdBufferPool, the single-buffer pool, not the list pool used
                // by GotoPosition.
                m_PtzCmdBufferPool.Checkin(bufList);
            }
        }

        /// <summary>
        /// Undoes the north reference: VideoPtz north goes back to 0 and the driver's ClearNorth
        /// frame, if any, is sent. The lookup and the checks are the same as in InternalSetNorth.
        /// </summary>
        private void InternalClearNorth(string source)
        {
            PtzProcessorInfo ppi;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ppi))
            {
                m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.ERROR, "PtzManager::InternalClearNorth: ptz info not found!");
                return;
            }
            if (!IsInterfaceValid(ppi) || ppi.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.ERROR, "PtzManager::InternalClearNorth: no valid interface found or no ptzId");
                return;
            }

            // Reset before the frame is built, so VideoPtz is cleared even when the driver returns
            // no frame.
            ppi.VideoPtz.SetNorth(0);
            IPtzCommandBuffer bufList = ppi.PtzControlDriver.ClearNorth();
            if (bufList != null)
            {
                //Send
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.DEBUG, "Send ClearNorth message: " + BitConverter.ToString(bufList.Buffer, 0, bufList.ValidSize));
                }
                SendDataToSerial(ppi, bufList.Buffer, bufList.ValidSize);
                m_PtzCmdBufferPool.Checkin(bufList);
            }
        }

        /// <summary>
        /// Thread de gestion des commandes à envoyer au PTZ
        /// </summary>
        private void ProcessPtzCommand()
        {
            // Runs until m_StopProcessPtzCommand is set and executes one command per pass, in
            // queue order.
            PtzCommand command = null;
            while (!m_StopProcessPtzCommand)
            {
                try
                {
                    // Peeks rather than dequeues, so the command stays at the head while it runs.
                    // The bounded wait lets the loop check the stop flag again when the queue
                    // stays empty.
                    command = m_PtzCommandQueue.PeekBlock(200);
                    if (command != null)
                    {
                        // On log les commandes ?
                        if (command.m_CommandType != PtzCommandType.PTZ_CMD_QUERY_POSITION && command.m_CommandType != PtzCommandType.PTZ_CMD_QUERY_VERSION
                                && command.m_CommandType != PtzCommandType.PTZ_CMD_QUERY_STATUS && command.m_CommandType != PtzCommandType.PTZ_CMD_QUERY_ZOOM)
                        {
                            // Custom queries are logged only when m_LogsLevel is 25 or more; every
                            // other non-query command is always logged.
                            if (command.m_CommandType != PtzCommandType.PTZ_CMD_CUSTOM_QUERY || m_LogsLevel >= 25)
                            {
                                IonLogger.GetInstance().Log(TraceModule.TMODULE_PTZ, TraceLevel.INFO, "ProcessPtzCommand {0}", command.m_CommandType);
                            }
                        }

                        // On va sur la fonction correspondant au bon type de commande
                        switch (command.m_CommandType)
                        {
                            case PtzCommandType.PTZ_CMD_CLEAR_PRESET:
                                InternalClearPreset((string)command.m_Args[0], (int)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_FOCUS:
                                InternalFocus((string)command.m_Args[0], (PtzFocusCommand)command.m_Args[1], (int)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_GOTO_PRESET:
                                InternalGotoPreset((string)command.m_Args[0], (int)command.m_Args[1], (Dictionary<PtzPositionElement, int>)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_IRIS:
                                InternalIris((string)command.m_Args[0], (PtzIrisCommand)command.m_Args[1], (int)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_MOVE:
                                InternalMove((string)command.m_Args[0], (PtzMoveCommand)command.m_Args[1], (int)command.m_Args[2], (int)command.m_Args[3], (int)command.m_Args[4], (PtzZoomCommand)command.m_Args[5], (int)command.m_Args[6]);
                                break;
                            case PtzCommandType.PTZ_CMD_MOVE_TO_HOME_POSITION:
                                InternalMoveToHomePosition((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_SEND_KEYPAD_COMMAND:
                                InternalSendKeyPadCommand((string)command.m_Args[0], (List<PtzKeyPadCommand>)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_SEND_RAW_COMMAND:
                                InternalSendRawCommand((string)command.m_Args[0], (string)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_SET_HOME_POSITION:
                                InternalSetHomePosition((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_SET_PRESET:
                                InternalSetPreset((string)command.m_Args[0], (int)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_ZOOM:
                                InternalZoom((string)command.m_Args[0], (PtzZoomCommand)command.m_Args[1], (int)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_QUERY_ZOOM:
                                InternalQueryZoomResponse((string)command.m_Args[0], (int)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_QUERY_POSITION:
                                InternalQueryPosition((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_QUERY_STATUS:
                                InternalGetStatus((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_QUERY_SENSOR_POSITION:
                                InternalQuerySensorPosition((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_QUERY_VERSION:
                                InternalQueryVersion((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_AUTO_FOCUS_ON:
                                InternalAutoFocusOn((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_AUTO_FOCUS_OFF:
                                InternalAutoFocusOff((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_TRIGGER_AUTO_FOCUS:
                                InternalTriggerFocus((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_AUTO_IRIS_ON:
                                InternalAutoIrisOn((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_AUTO_IRIS_OFF:
                                InternalAutoIrisOff((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_GOTO_POSITION:
                                InternalGotoPosition((string)command.m_Args[0], (PtzPositionType)command.m_Args[1],
                                     (Dictionary<PtzPositionElement, int>)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_SET_NORTH:
                                InternalSetNorth((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_CLEAR_NORTH:
                                InternalClearNorth((string)command.m_Args[0]);
                                break;
                            case PtzCommandType.PTZ_CMD_ANALOG:
                                InternalAnalog((string)command.m_Args[0], (int)command.m_Args[1], (PtzAnalogDirection)command.m_Args[2], (int)command.m_Args[3]);
                                break;
                            case PtzCommandType.PTZ_CMD_CUSTOM_COMMAND:
                                InternalCustomCommand((string)command.m_Args[0], (string)command.m_Args[1], (Dictionary<string, string>)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_CUSTOM_QUERY:
                                InternalCustomQuery((string)command.m_Args[0], (string)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_AUXILIARY_ON:
                                // AUXILIARY_ON and AUXILIARY_OFF share one handler and differ only
                                // in the bool passed third.
                                InternalAuxiliary((string)command.m_Args[0], (int)command.m_Args[1], true, (bool)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_AUXILIARY_OFF:
                                InternalAuxiliary((string)command.m_Args[0], (int)command.m_Args[1], false, (bool)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_GET_PRESET_LABEL:
                                // Payload label, parameter and preset commands take two ints first
                                // instead of a source name.
                                InternalGetPayloadPresetLabel((int)command.m_Args[0], (int)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_SET_PRESET_LABEL:
                                InternalSetPayloadPresetLabel((int)command.m_Args[0], (int)command.m_Args[1], (string)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_GET_CUSTOM_LABEL:
                                InternalGetPayloadParameterLabel((int)command.m_Args[0], (int)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_SET_CUSTOM_LABEL:
                                InternalSetPayloadParameterLabel((int)command.m_Args[0], (int)command.m_Args[1], (string)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_GET_CUSTOM_VALUE:
                                InternalGetPayloadParameterValue((int)command.m_Args[0], (int)command.m_Args[1]);
                                break;
                            case PtzCommandType.PTZ_CMD_SET_CUSTOM_VALUE:
                                InternalSetPayloadParameterValue((int)command.m_Args[0], (int)command.m_Args[1], (ushort)command.m_Args[2]);
                                break;
                            case PtzCommandType.PTZ_CMD_GOTO_PAYLOAD_PRESET:
                                InternalCallPayloadPreset((int)command.m_Args[0], (int)command.m_Args[1]);
                                break;
                        }
                    }
                    else
                    {
                        // An empty wait goes back to the loop condition; the finally block does
                        // nothing because command is null.
                        continue;
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure in a handler is logged at DEBUG and does not stop the loop.
                    m_Logger.Log(TraceModule.TMODULE_PTZ, TraceLevel.DEBUG, ex.ToString());
                }
                finally
                {
                    // Removal happens here, so the command leaves the queue after success and
                    // after an exception alike.
                    if (command != null)
                    {
                        if (m_PtzCommandQueue.Count > 0)
                        {
                            lock (m_CommandQueueLockObject)
                            {
                                // Removes the head, which is the peeked command only as long as
                                // nothing else dequeues between the peek and this point.
                                m_PtzCommandQueue.Dequeue();
                            }
                            // Reports the backlog once more than m_PtzWarnLevel commands remain
                            // queued.
                            if (m_PtzCommandQueue.Count > m_PtzWarnLevel)
                            {
                                IonLogger.GetInstance().Log(TraceModule.TMODULE_PTZ, TraceLevel.DEBUG, "ProcessPtzCommand - Queued items: {0}", m_PtzCommandQueue.Count);
                            }
                        }
                        // Returned to the pool only after it is off the queue, and the local is
                        // cleared so the next pass cannot check it in twice.
                        m_PtzCommandPool.Checkin(command);
                        command = null;
                    }
                }
            }
        }

        /// <summary>
        /// Méthode pour vérifier que la source gère un élément bien défini
        /// </summary>
        /// <param name="source">Id de la transacton</param>
        /// <param name="command">Id de la commande</param>
        private void CheckSensorCommand(string source, PtzCommandType Command)
        {
            // Uses the indexer, not TryGetValue, so the source is expected to be registered
            // already.
            PtzProcessorInfo ppi = m_ProcessorInfoIndex[source];
            if (ppi != null)
            {
                if (ppi.VideoSensor != null)
                {
                    if (CheckCommandSupportOnSensor(ppi.VideoSensor, Command) && !ppi.VideoSensor.PtzCommandValid(Command))
                    {
                        throw new IonException("E_INVALID_ARGUMENT");
                    }
                }
            }
        }

        /// <summary>
        /// True only when the sensor is marked for PTZ use and also supports the command; both
        /// conditions are required.
        /// </summary>
        private bool CheckCommandSupportOnSensor(ICommonVideoSensor Sensor, PtzCommandType Command)
        {
            return Sensor.UseForPtz && Sensor.SupportPtzCommand(Command);
        }

        /// <summary>
        /// Méthode servant à démarrer le thread servant à envoyer la position du PTZ par le port série
        /// </summary>
        private bool StartPtzPosUpdateThread(PtzProcessorInfo ppi)
        {
            // Returns the result of the last StartThread call, so a failed heartbeat start makes
            // the whole call return false.
            bool bSuccess = true;

            BoardInfoBoardType boarType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.SerialPortProtocolForPanTilt);
            BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
            // The PM40 board in a WCS_D60_XL product gets a keep-alive thread that receives ppi
            // and can be woken through m_KeepAliveResetEvent. Every other board gets the plain
            // position-update thread.
            if (boarType == BoardInfoBoardType.BBOARD_PM40 && productId == BoardInfoProductId.WCS_D60_XL)
            {
                m_KeepAliveResetEvent = new ManualResetEvent(false);
                // Both variants share m_PtzPosUpdateThreadId, the running flag and the stop
                // handler, so StopPtzPosUpdateSendThread stops either one.
                m_PtzPosUpdateThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "PtzKeepAliveThread", new ParameterizedThreadStart(PtzKeepAliveThread), false, new ThreadManagerStopHandler(StopPtzPosUpdatepHandler));
                // Set before StartThread so the flag is already true when the thread first checks
                // it.
                m_PtzPosUpdateThreadRunning = true;
                bSuccess = m_ThreadManager.StartThread(m_PtzPosUpdateThreadId, ppi);
            }
            else
            {
                m_PtzPosUpdateThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "PtzPosUpdateThread", new ThreadStart(PtzPosUpdateThread), false, new ThreadManagerStopHandler(StopPtzPosUpdatepHandler));
                m_PtzPosUpdateThreadRunning = true;
                bSuccess = m_ThreadManager.StartThread(m_PtzPosUpdateThreadId);
            }

            // The heartbeat thread starts only after the first thread started, only on an AHP
            // board in a LITENING_AT product, and only with the canbus feature enabled.
            if (bSuccess && (boarType == BoardInfoBoardType.BBOARD_AHP && productId == BoardInfoProductId.LITENING_AT))
            {
                if (ProductManager.GetInstance().IsFeatureSupported("canbus") == true) // canbus ON for Lightning AT
                {
                    m_PtzHeartbeatThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "PtzHeartbeatThread", new ThreadStart(PtzHeartbeatThread), false, new ThreadManagerStopHandler(StopPtzHeartbeatpHandler));
                    m_PtzHeartbeatThreadRunning = true;
                    bSuccess = m_ThreadManager.StartThread(m_PtzHeartbeatThreadId);
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Stops the position-update or keep-alive thread and then the heartbeat thread, each with
        /// a 5000 timeout. An id of -1 means the thread is not running, so a second call does
        /// nothing.
        /// </summary>
        private void StopPtzPosUpdateSendThread()
        {
            if (-1 != m_PtzPosUpdateThreadId)
            {
                m_PtzPosUpdateThreadRunning = false;
                // Clears the running flag and sets the event before StopThread, so a keep-alive
                // thread blocked on the event wakes and sees the flag.
                m_KeepAliveResetEvent?.Set();
                m_ThreadManager.StopThread(m_PtzPosUpdateThreadId, 5000);
                m_PtzPosUpdateThreadId = -1;

                if (m_KeepAliveResetEvent != null)
                {
                    // The event is closed only after StopThread has returned, so the keep-alive
                    // thread is no longer waiting on it.
                    m_KeepAliveResetEvent.Close();
                    m_KeepAliveResetEvent = null;
                }

            }
            if (-1 != m_PtzHeartbeatThreadId)
            {
                m_PtzHeartbeatThreadRunning = false;
                m_ThreadManager.StopThread(m_PtzHeartbeatThreadId, 5000);
                m_PtzHeartbeatThreadId = -1;
            }
        }

        /// <summary>
        /// Returns true only once m_PtzPosUpdateThreadRunning has been cleared, which happens in
        /// StopPtzPosUpdateSendThread; while the thread is meant to run it returns false.
        /// </summary>
        private bool StopPtzPosUpdatepHandler(int threadId, System.Exception exception)
        {
            if (!m_PtzPosUpdateThreadRunning)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rule for the heartbeat thread: true only after m_PtzHeartbeatThreadRunning has been
        /// cleared by StopPtzPosUpdateSendThread.
        /// </summary>
        private bool StopPtzHeartbeatpHandler(int threadId, System.Exception exception)
        {
            if (!m_PtzHeartbeatThreadRunning)
            {
                return true;
            }

            return false;
        }

    }
}
