/*
 * Exposes PTZ control and query operations for registered sources, keyed by source name in
 * m_ProcessorInfoIndex, whose PtzProcessorInfo entries hold the driver, video sensor and serial
 * port. Control calls never talk to a device directly: each checks a PtzCommand out of
 * m_PtzCommandPool, fills it with a command type and an argument array, and enqueues it on
 * m_PtzCommandQueue under m_CommandQueueLockObject for later processing. Move and
 * ZoomQueryResponse also merge with or replace commands already queued so the queue stays short.
 * The three payload query methods enqueue a request and then block on a MessageWaitObject fed by a
 * SerialDataProcessor until the matching answer arrives or the wait ends.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Timers;

using Timer = System.Timers.Timer;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Data;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;


using Ion.Services.Ports.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Ptz.PtzDrivers;


namespace Ion.Services.Ports.Ptz
{
    public partial class PtzManager : BaseService, IPtzManager
    {
        /// <summary>
        /// Builds a throwaway driver for the protocol only to read its static capabilities; the
        /// empty source means it is bound to no device. For DranetiaD the OEM flags are checked in the
        /// order shown and the first match wins, with plain DranetiaD as the fallback.
        /// </summary>
        public PtzAttibuteInfo GetPtzAttributeInfo(PtzProtocol protocol)
        {
            IPtzControlDriver driver = null;
            if (protocol == PtzProtocol.dranetiad)
            {
                if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorDranetiaD))
                {
                    driver = new ValrolorDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorNBDranetiaD))
                {
                    driver = new ValrolorNBDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorE100HdDranetiaD))
                {
                    driver = new ValrolorE100HDDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValnoLiaDranetiaD))
                {
                    driver = new ValnoLiaDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValladexDranetiaD))
                {
                    driver = new ValladexDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.CytalinDranetiaD))
                {
                    driver = new CytalinDranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else
                {
                    driver = new DranetiaD(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
            }
            else if (protocol == PtzProtocol.ptl11)
            {
                // Ptl11 and Ptcr1000 are the only drivers here that also receive m_OnlyCamera in
                // their constructor.
                driver = new Ptl11(string.Empty, m_OnlyCamera, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (protocol == PtzProtocol.ptcr1000)
            {
                driver = new Ptcr1000(string.Empty, m_OnlyCamera, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (protocol == PtzProtocol.kalatelascii)
            {
                driver = new KalatelAscii(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (protocol == PtzProtocol.privaren)
            {
                driver = new PrivaRen(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (protocol == PtzProtocol.sony)
            {
                driver = new SonySensor(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (protocol == PtzProtocol.zenvoniacan)
            {
                // The trailing null is passed as-is, because this instance is only read for its
                // capability values below.
                driver = new ZenvoniaCanPtzDriver(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool, null);
            }
            else if (protocol == PtzProtocol.ophir)
            {
                driver = new Ophir(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (protocol == PtzProtocol.virtualptz)
            {
                // The four trailing nulls are passed as-is, because this instance is only read for
                // its capability values below.
                driver = new PtzDrivers.VirtualPtz(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool, null, null, null, null);
            }
            else if (protocol == PtzProtocol.czm007)
            {
                driver = new CzM007(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (protocol == PtzProtocol.flirgige)
            {
                // The flirgige protocol maps to DefaultSensor rather than to a driver of its own.
                driver = new DefaultSensor(string.Empty, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }

            // Both bounds start at 0, so a driver whose PresetRange leaves them untouched reports
            // a preset range of 0 to 0.
            int presetLowerId = 0, presetHigherId = 0;
            driver.PresetRange(ref presetLowerId, ref presetHigherId);

            // Every value is copied out of the temporary driver into a new PtzAttibuteInfo, and
            // the driver itself is then dropped.
            return new PtzAttibuteInfo()
            {
                HomeSupported = driver.HomePositionSupported,
                MaximumNumberOfPresets = driver.MaximumNumberOfPresets,
                MaximumNumberOfPresetTours = driver.MaximumNumberOfPresetTours,
                MaxPanSpeed = driver.MaxPanSpeed,
                MaxTiltSpeed = driver.MaxTiltSpeed,
                MaxZoomSpeed = driver.MaxZoomSpeed,
                MaxFocusSpeed = driver.MaxFocusSpeed,
                PresetLowerId = presetLowerId,
                PresetHigherId = presetHigherId,
                EFlipSupported = driver.EFlipSupported,
                ReverseSupported = driver.ReverseSupported,
                AuxiliarySupported = driver.AuxiliarySupported,
                MaximumNumberOfAuxiliary = driver.MaximumNumberOfAuxiliary,
                HighestProgrammablePresetId = driver.HighestProgrammablePresetId
            };
        }

        /// <summary>
        /// Features come from the registered driver only when it implements IPtzFeatures; an
        /// unknown source, or a driver without that interface, yields PtzFeatures.None.
        /// </summary>
        public PtzFeatures SupportedPtzFeatures(string source)
        {
            if (m_ProcessorInfoIndex.ContainsKey(source))
            {
                IPtzFeatures features = m_ProcessorInfoIndex[source].PtzControlDriver as IPtzFeatures;
                if (features != null)
                {
                    return features.SupportedPtzFeatures;
                }
            }

            return PtzFeatures.None;
        }

        /// <summary>
        /// Uses the same lookup as SupportedPtzFeatures, falling back to PtzMoveOptions.None for an
        /// unknown source or a driver without IPtzFeatures.
        /// </summary>
        public PtzMoveOptions SupportedPtzMoveOptions(string source)
        {
            if (m_ProcessorInfoIndex.ContainsKey(source))
            {
                IPtzFeatures features = m_ProcessorInfoIndex[source].PtzControlDriver as IPtzFeatures;
                if (features != null)
                {
                    return features.SupportedPtzMoveOptions;
                }
            }

            return PtzMoveOptions.None;
        }

        /// <summary>
        /// Returns null for a source that is not registered; a registered entry may also return a
        /// null VideoSensor.
        /// </summary>
        public ICommonVideoSensor GetVideoSensor(string source)
        {
            lock (m_ProcessorIndexLockObject)
            {
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    return m_ProcessorInfoIndex[source].VideoSensor;
                }
            }

            return null;
        }

        /// <summary>
        /// The index key is the component name derived from the PTZ full name, not the full name
        /// itself. An unregistered source or a null driver makes this call do nothing.
        /// </summary>
        public void OverrideMaximumNumberOfProgrammablePresets(ICommonVideoPtz videoPtz)
        {
            String source = AltetixProtocolHandler.GetComponentName(videoPtz.FullName);
            lock (m_ProcessorIndexLockObject)
            {
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    PtzProcessorInfo ppi = m_ProcessorInfoIndex[source];
                    if (ppi.PtzControlDriver != null)
                    {
                        if (videoPtz.OverrideMaximumNumberOfProgrammablePresets)
                        {
                            ppi.PtzControlDriver.OverrideMaximumNumberOfProgrammablePresets(videoPtz.OverridedMaximumNumberOfProgrammablePresets);
                        }
                        else
                        {
                            // When the override flag is off, -1 is sent in place of a count; how
                            // that value is treated is up to the driver.
                            ppi.PtzControlDriver.OverrideMaximumNumberOfProgrammablePresets(-1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false both for an unknown source and for a registered source with no control
        /// driver.
        /// </summary>
        public bool SupportPositionQuerying(string source)
        {
            lock (m_ProcessorIndexLockObject)
            {
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    PtzProcessorInfo ppi = m_ProcessorInfoIndex[source];
                    if (ppi.PtzControlDriver != null)
                    {
                        return ppi.PtzControlDriver.SupportsPositionQuerying;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This only tests registration, and a registered entry can still carry a null
        /// PtzControlDriver, which the other queries here check for separately.
        /// </summary>
        public bool IsPtzRegistered(string Source)
        {
            return m_ProcessorInfoIndex.ContainsKey(Source);
        }

        /// <summary>
        /// The call only queues the command, with the source name as its single argument, and
        /// returns before it runs; whether the source is registered is not checked.
        /// </summary>
        public void SetHomePosition(String source)
        {
            lock (m_CommandQueueLockObject)
            {
                PtzCommand command = m_PtzCommandPool.Checkout();
                command.Initialize(PtzCommandType.SetHomePosition, new object[] { source });
                m_PtzCommandQueue.Enqueue(command);
            }
        }

        public void MoveToHomePosition(String source)
        {
            lock (m_CommandQueueLockObject)
            {
                PtzCommand command = m_PtzCommandPool.Checkout();
                command.Initialize(PtzCommandType.MoveToHomePosition, new object[] { source });
                m_PtzCommandQueue.Enqueue(command);
            }
        }

        /// <summary>
        /// Keeps at most two pending Move commands per source, side by side: the first queued one
        /// stays untouched and the one right after it is overwritten by each newer request.
        /// Example: the queue holds [Move(camA, MoveLeft), Move(camA, StopLeft)] and Move(camA,
        /// MoveUp) arrives. The second entry becomes MoveUp|StopLeft with the new pan, tilt and
        /// zoom values, so the pending stop is not lost.
        /// </summary>
        public void Move(String source, PtzMoveCommand moveCommands, Int32 pan, Int32 tilt, Int32 duration, PtzZoomCommand zoomCommand, Int32 zoom)
        {
            try
            {
                lock (m_CommandQueueLockObject)
                {
                    // With an empty queue, the else branch simply enqueues a new command.
                    if (m_PtzCommandQueue.Count > 0)
                    {
                        bool found = false;
                        // Only the first queued Move for this source, compared case-insensitively,
                        // is looked at, since both paths inside break after handling it.
                        for (int i = 0; i < m_PtzCommandQueue.Count; i++)
                        {
                            if (m_PtzCommandQueue[i].m_CommandType == PtzCommandType.Move)
                            {
                                if (string.Compare((String)m_PtzCommandQueue[i].m_Args[0], source, true) == 0)
                                {
                                    // stop becomes true when the slot after the match is not a
                                    // Move for the same source. In that case the new command is
                                    // inserted there instead of being merged.
                                    bool stop = false;
                                    int j = i + 1;
                                    if (j < m_PtzCommandQueue.Count)
                                    {
                                        if (m_PtzCommandQueue[j].m_CommandType == PtzCommandType.Move)
                                        {
                                            if (string.Compare((String)m_PtzCommandQueue[j].m_Args[0], source, true) == 0)
                                            {
                                                // A stop flag from the command being replaced is
                                                // carried over unless the new request moves in that
                                                // same direction. Example: queued StopLeft plus new
                                                // MoveLeft drops StopLeft, while queued StopLeft
                                                // plus new MoveUp keeps it.
                                                if ((((PtzMoveCommand)m_PtzCommandQueue[j].m_Args[1]) & PtzMoveCommand.StopLeft) > 0 && ((moveCommands & PtzMoveCommand.MoveLeft) == 0))
                                                {
                                                    moveCommands = moveCommands | PtzMoveCommand.StopLeft;
                                                }
                                                if ((((PtzMoveCommand)m_PtzCommandQueue[j].m_Args[1]) & PtzMoveCommand.StopRight) > 0 && ((moveCommands & PtzMoveCommand.MoveRight) == 0))
                                                {
                                                    moveCommands = moveCommands | PtzMoveCommand.StopRight;
                                                }
                                                if ((((PtzMoveCommand)m_PtzCommandQueue[j].m_Args[1]) & PtzMoveCommand.StopDown) > 0 && ((moveCommands & PtzMoveCommand.MoveDown) == 0))
                                                {
                                                    moveCommands = moveCommands | PtzMoveCommand.StopDown;
                                                }
                                                if ((((PtzMoveCommand)m_PtzCommandQueue[j].m_Args[1]) & PtzMoveCommand.StopUp) > 0 && ((moveCommands & PtzMoveCommand.MoveUp) == 0))
                                                {
                                                    moveCommands = moveCommands | PtzMoveCommand.StopUp;
                                                }

                                                // Zoom stop flags sit in argument slot 5 and follow
                                                // the same rule: a queued StopZoomIn survives unless
                                                // the new request zooms in.
                                                if ((((PtzZoomCommand)m_PtzCommandQueue[j].m_Args[5]) & PtzZoomCommand.StopZoomIn) > 0 && ((zoomCommand & PtzZoomCommand.ZoomIn) == 0))
                                                {
                                                    zoomCommand = zoomCommand | PtzZoomCommand.StopZoomIn;
                                                }

                                                if ((((PtzZoomCommand)m_PtzCommandQueue[j].m_Args[5]) & PtzZoomCommand.StopZoomOut) > 0 && ((zoomCommand & PtzZoomCommand.ZoomOut) == 0))
                                                {
                                                    zoomCommand = zoomCommand | PtzZoomCommand.StopZoomOut;
                                                }

                                                if (m_LogsActive)
                                                    m_Logger.Log(TraceModule.PTZ, TraceLevel.Debug, "PtzManager:Move - Replace Move command: {0} - {1} : {2}", moveCommands, zoomCommand, m_PtzCommandQueue.Count);
                                                found = true;
                                                // The queued command's argument array is overwritten
                                                // in place, so the latest request wins and no pooled
                                                // command is checked out on this path.
                                                m_PtzCommandQueue[j].m_Args[1] = moveCommands;
                                                m_PtzCommandQueue[j].m_Args[2] = pan;
                                                m_PtzCommandQueue[j].m_Args[3] = tilt;
                                                m_PtzCommandQueue[j].m_Args[4] = duration;
                                                m_PtzCommandQueue[j].m_Args[5] = zoomCommand;
                                                m_PtzCommandQueue[j].m_Args[6] = zoom;
                                            }
                                            else
                                            {
                                                stop = true;
                                            }
                                        }
                                        else
                                        {
                                            stop = true;
                                        }
                                    }
                                    else
                                    {
                                        stop = true;
                                    }
                                    // After a merge the search ends; the insertion below runs only
                                    // when there was nothing to merge into.
                                    if (!stop)
                                    {
                                        break;
                                    }
                                    // The new command goes directly after the first pending Move
                                    // for this source. Later calls then find it at j and merge
                                    // into it rather than growing the queue.
                                    PtzCommand command = m_PtzCommandPool.Checkout();
                                    command.Initialize(PtzCommandType.Move, new object[] { source, moveCommands, pan, tilt, duration, zoomCommand, zoom });
                                    if (m_LogsActive)
                                        m_Logger.Log(TraceModule.PTZ, TraceLevel.Debug, "PtzManager:Move - Enqueue second Move command: {0} - {1}: {2}", moveCommands, zoomCommand, m_PtzCommandQueue.Count);
                                    found = true;
                                    m_PtzCommandQueue.Insert(j, command);
                                    break;
                                }
                            }
                        }
                        // No Move for this source is pending, so the command joins the end of the
                        // queue.
                        if (!found)
                        {
                            PtzCommand command = m_PtzCommandPool.Checkout();
                            command.Initialize(PtzCommandType.Move, new object[] { source, moveCommands, pan, tilt, duration, zoomCommand, zoom });
                            // This log is gated on m_LogsLevel being at least 10, unlike the
                            // m_LogsActive checks used elsewhere in the method.
                            if (m_LogsLevel >= 10) m_Logger.Log(TraceModule.PTZ, TraceLevel.Debug, "PtzManager:Move - Enqueue new Move command: {0} - {1}: {2}", moveCommands, zoomCommand, m_PtzCommandQueue.Count);
                            m_PtzCommandQueue.Enqueue(command);
                        }
                    }
                    else
                    {
                        PtzCommand command = m_PtzCommandPool.Checkout();
                        command.Initialize(PtzCommandType.Move, new object[] { source, moveCommands, pan, tilt, duration, zoomCommand, zoom });
                        if (m_LogsActive) m_Logger.Log(TraceModule.PTZ, TraceLevel.Debug, "PtzManager:Move - Enqueue new Move command: {0} - {1}: {2}", moveCommands, zoomCommand, m_PtzCommandQueue.Count);
                        m_PtzCommandQueue.Enqueue(command);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a queued argument that fails one of the casts above, is
                // logged at Debug level and swallowed; the caller gets no signal that the move was
                // not queued.
                m_Logger.Log(TraceModule.PTZ, TraceLevel.Debug, "PtzManager:Move - Move exception occurred - {0} - {1} - {2}", moveCommands, zoomCommand, e.ToString());
            }

        }

        /// <summary>
        /// CheckSensorCommand runs before the command is queued and outside the queue lock.
        /// </summary>
        public void Zoom(String source, PtzZoomCommand zoomCommands, Int32 zoom)
        {
            CheckSensorCommand(source, PtzCommandType.Zoom);

            lock (m_CommandQueueLockObject)
            {
                PtzCommand command = m_PtzCommandPool.Checkout();
                command.Initialize(PtzCommandType.Zoom, new object[] { source, zoomCommands, zoom });
                m_PtzCommandQueue.Enqueue(command);
            }
        }

        /// <summary>
        /// Only one ZoomQueryResponse is kept in the queue: an existing one, from any source, is
        /// swapped for the new command at the same position. The new command is enqueued at the end
        /// only when none is pending.
        /// </summary>
        public void ZoomQueryResponse(String source, Int32 zoom)
        {
            lock (m_CommandQueueLockObject)
            {
                PtzCommand command = m_PtzCommandPool.Checkout();
                command.Initialize(PtzCommandType.ZoomQueryResponse, new object[] { source, zoom });
                for (int i = 0; i < m_PtzCommandQueue.Count ; i++)
                {
                    if (m_PtzCommandQueue[i].m_CommandType == PtzCommandType.ZoomQueryResponse)
                    {
                        if (m_LogsActive)
                            m_Logger.Log(TraceModule.PTZ, TraceLevel.Verbose, "PtzManager::ZoomQueryResponse: new zoom query response found, replacing the old one.");
                        m_PtzCommandQueue.ReplaceItem(i, command);
                        return;
                    }
                }
                m_PtzCommandQueue.Enqueue(command);
            }
        }

        /// <summary>
        /// The raw command string is stored unaltered as the second argument, next to the source
        /// name.
        /// </summary>
        public void SendRawCommand(String source, String command)
        {
            lock (m_CommandQueueLockObject)
            {
                PtzCommand ptzCommand = m_PtzCommandPool.Checkout();
                ptzCommand.Initialize(PtzCommandType.SendRawCommand, new object[] { source, command });
                m_PtzCommandQueue.Enqueue(ptzCommand);
            }
        }

        /// <summary>
        /// For an unregistered source this logs an error and returns, leaving both ref values as
        /// the caller set them.
        /// </summary>
        public void PresetRange(String source, ref int lowerPresetId, ref int higherPresetId)
        {
            PtzProcessorInfo ppi;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ppi))
            {
                m_Logger.Log(TraceModule.PTZ, TraceLevel.Error, "PtzManager::PresetRange: could not fetch ppi");
                return;
            }

            // Unlike HighestProgrammablePresetId, this does not check whether the driver is null
            // before calling it.
            ppi.PtzControlDriver.PresetRange(ref lowerPresetId, ref higherPresetId);
        }

        /// <summary>
        /// Returns -1 both for an unknown source and for a registered source without a control
        /// driver.
        /// </summary>
        public int HighestProgrammablePresetId(string source)
        {
            PtzProcessorInfo ppi;

            if (!m_ProcessorInfoIndex.TryGetValue(source, out ppi))
            {
                return -1;
            }

            if (ppi.PtzControlDriver == null)
            {
                return -1;
            }

            return ppi.PtzControlDriver.HighestProgrammablePresetId;
        }

        /// <summary>
        /// Get the list of presets for a given ptz
        /// </summary>
        /// <param name="source">name of the ptz, or * for all ptz</param>
        /// <returns>the list of presets IPtzPreset</returns>
        public List<IPtzPreset> GetPresets(string source)
        {
            // The result is always a new list, which is empty when nothing matches, so callers
            // never receive null.
            List<IPtzPreset> presets = new List<IPtzPreset>();
            lock (m_PresetIndexLockObject)
            {
                // The literal "*" gathers every PTZ preset from m_PresetIndex and then every
                // payload's presets. Other names starting with "payload_" in any case go to the
                // payload manager, and anything else is looked up in m_PresetIndex.
                if (string.Compare(source, "*") == 0) //all payload and ptz
                {
                    if (m_PresetIndex.Count > 0)
                    {
                        foreach (KeyValuePair<string, Dictionary<int, IPtzPreset>> entry in m_PresetIndex)
                        {
                            presets.AddRange(entry.Value.Values);
                        }
                    }
                    //get presets on payloads
                    IPayloadManager pm = ServiceManager.GetInstance().GetService("PayloadManager") as IPayloadManager;
                    // If no PayloadManager service is found, or it is not an IPayloadManager, only
                    // the PTZ presets from the index are returned.
                    if (pm != null)
                    {
                        IList<IPayload> payloads = pm.GetPayloads();
                        foreach (IPayload payload in payloads)
                        {
                            // Payloads reporting zero presets are skipped without calling
                            // GetPresets on them.
                            if (payload.PresetsCount > 0)
                            {
                                presets.AddRange(payload.GetPresets());
                            }
                        }
                    }
                }
                else if (source.StartsWith("payload_", StringComparison.InvariantCultureIgnoreCase)) //specific payload
                {
                    // The full source string, prefix included, is passed as the payload name to
                    // GetPayload.
                    IPayloadManager pm = ServiceManager.GetInstance().GetService("PayloadManager") as IPayloadManager;
                    if (pm != null)
                    {
                        IPayload payload = pm.GetPayload(source);
                        if (payload != null)
                        {
                            presets.AddRange(payload.GetPresets());
                        }
                    }
                }
                else
                {
                    Dictionary<int, IPtzPreset> presetlist;
                    // An unknown PTZ source leaves the list empty.
                    if (m_PresetIndex.TryGetValue(source, out presetlist))
                    {
                        presets.AddRange(presetlist.Values);
                    }
                }
            }
            return presets;
        }

        /// <summary>
        /// Asks the payload for the label of a preset over its serial link and waits for the
        /// answer. The key is built as "payload_{id}:0", so payloadId 3 looks up "payload_3:0".
        /// m_ProcessorIndexLockObject is held for the whole exchange, including the wait, so other
        /// callers that take that lock block until it ends.
        /// </summary>
        public string GetPresetLabel(int payloadId, int presetId)
        {
            lock (m_ProcessorIndexLockObject)
            {
                PtzProcessorInfo ppi = null;
                String source = string.Format("payload_{0}:0", payloadId);
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    // This inner lock re-enters the monitor that this thread already holds.
                    lock(m_ProcessorIndexLockObject)
                    {
                        ppi = m_ProcessorInfoIndex[source];
                    }
                }

                if (ppi != null)
                {
                    SerialDataProcessor sdp = null;

                    bool bSdp = false;
                    // An existing SerialDataProcessor for the source is reused. Otherwise a
                    // temporary one is created and attached to the serial port's data event only
                    // for this call.
                    if (!m_DataProcessorIndex.ContainsKey(ppi.Source))
                    {
                        sdp = new SerialDataProcessor
                        {
                            ControlDriver = ppi.PtzControlDriver,
                            Source = source,
                            LogLevel = m_LogsLevel
                        };
                        if (ppi.SerialPort != null)
                            ppi.SerialPort.NewSerialPortData += sdp.SerialDataProcessing;
                        bSdp = true;
                    }
                    else
                    {
                        sdp = m_DataProcessorIndex[ppi.Source];
                    }

                    // The waiter is subscribed to NewMessages before the request is queued, so an
                    // answer that arrives straight after enqueueing can still reach it.
                    var pt = new MessageWaitObject
                    {
                        ItemsToWait = new List<IPtzControlDriverMessageType> { IPtzControlDriverMessageType.GetPresetNameAnswer } // List of messages to wait for
                    };
                    sdp.NewMessages += pt.OnNewMessages;

                    IPtzControlDriverMessage answer = null;
                    try
                    {
                        lock (m_CommandQueueLockObject)
                        {
                            PtzCommand command = m_PtzCommandPool.Checkout();
                            // The request carries payloadId - 1 and presetId % 1000. Example:
                            // payloadId 3 and presetId 2005 send {2, 5}.
                            command.Initialize(PtzCommandType.GetPresetName, new object[] { payloadId - 1, presetId % 1000 });
                            m_PtzCommandQueue.Enqueue(command);
                        }
                        // In emulator mode there is no wait, and the code goes straight to the
                        // emulator fallback below.
                        if (!ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            pt.Wait(2000);
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.PTZ, TraceLevel.Warning, e.ToString());
                    }
                    finally
                    {
                        // Unsubscribing in finally detaches the waiter even if queuing or waiting
                        // threw.
                        sdp.NewMessages -= pt.OnNewMessages;
                    }
                    // Only a processor created by this call is detached from the serial port; a
                    // shared one from m_DataProcessorIndex stays attached.
                    if (bSdp && ppi.SerialPort != null)
                        ppi.SerialPort.NewSerialPortData -= sdp.SerialDataProcessing;

                    if (pt.WaitMessage != null)
                    {
                        answer = pt.WaitMessage;
                    }
                    else if (ConfigurationSettings.GetInstance().IsEmulator)
                    {
                        return String.Format("emul_{0}", presetId);
                    }
                    if (answer != null)
                    {
                        List<object> msgvalue = answer.Value as List<object>;
                        // The answer list holds the preset index at position 1 and the label at
                        // position 2. An answer for another preset index yields null.
                        if ((int)msgvalue[1] == presetId % 1000)
                        {
                            // The matched answer is removed by its message type from the
                            // processor's CurrentMessages before the label is returned.
                            sdp.CurrentMessages.Remove(answer.MessageType);
                            return (string)msgvalue[2];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same request-and-wait exchange as GetPresetLabel, under the same index lock
        /// held across the wait, but asks for a payload parameter name. The request carries
        /// payloadId and parameterId unchanged.
        /// </summary>
        public string GetPayloadParameterLabel(int payloadId, int parameterId)
        {
            lock (m_ProcessorIndexLockObject)
            {
                PtzProcessorInfo ppi = null;
                String source = string.Format("payload_{0}:0", payloadId);
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    lock (m_ProcessorIndexLockObject)
                    {
                        ppi = m_ProcessorInfoIndex[source];
                    }
                }

                if (ppi != null)
                {
                    SerialDataProcessor sdp = null;

                    bool bSdp = false;
                    // A shared SerialDataProcessor from m_DataProcessorIndex is reused when
                    // present; otherwise a temporary one is attached to the serial port for this
                    // call.
                    if (!m_DataProcessorIndex.ContainsKey(ppi.Source))
                    {
                        sdp = new SerialDataProcessor
                        {
                            ControlDriver = ppi.PtzControlDriver,
                            Source = source,
                            LogLevel = m_LogsLevel
                        };
                        if (ppi.SerialPort != null)
                            ppi.SerialPort.NewSerialPortData += sdp.SerialDataProcessing;
                        bSdp = true;
                    }
                    else
                    {
                        sdp = m_DataProcessorIndex[ppi.Source];
                    }

                    var pt = new MessageWaitObject
                    {
                        ItemsToWait = new List<IPtzControlDriverMessageType> { IPtzControlDriverMessageType.GetPayloadParameterNameAnswer } // List of messages to wait for
                    };
                    // The waiter listens only for GetPayloadParameterNameAnswer and is subscribed
                    // before the request is queued.
                    sdp.NewMessages += pt.OnNewMessages;

                    IPtzControlDriverMessage answer = null;
                    try
                    {
                        lock (m_CommandQueueLockObject)
                        {
                            PtzCommand command = m_PtzCommandPool.Checkout();
                            command.Initialize(PtzCommandType.GetPayloadParameterName, new object[] { payloadId, parameterId });
                            m_PtzCommandQueue.Enqueue(command);
                        }
                        if (!ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            pt.Wait(2000);
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.PTZ, TraceLevel.Warning, e.ToString());
                    }
                    finally
                    {
                        sdp.NewMessages -= pt.OnNewMessages;
                    }
                    // Only a processor created in this call is detached from the serial port.
                    if (bSdp && ppi.SerialPort != null)
                        ppi.SerialPort.NewSerialPortData -= sdp.SerialDataProcessing;

                    if (pt.WaitMessage != null)
                    {
                        answer = pt.WaitMessage;
                    }
                    else if (ConfigurationSettings.GetInstance().IsEmulator)
                    {
                        // With no answer in emulator mode, the label is "emul_" plus the parameter
                        // id, for example "emul_4".
                        return String.Format("emul_{0}", parameterId);
                    }
                    if (answer != null)
                    {
                        List<object> msgvalue = answer.Value as List<object>;
                        // The answer indexes parameters from zero, so parameterId 4 expects 3 at
                        // position 1. A mismatch, a timeout or an unknown payload all give null.
                        if ((int)msgvalue[1] == parameterId - 1)
                        {
                            sdp.CurrentMessages.Remove(answer.MessageType);
                            return (string)msgvalue[2];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same request-and-wait exchange as the label methods, returning the parameter's
        /// current value and reporting its maximum through maxValue. The result is 0, with maxValue
        /// also 0, for an unknown payload, a missing answer or an answer for another parameter.
        /// </summary>
        public ushort GetPayloadParameterValue(int payloadId, int parameterId, out ushort maxValue)
        {
            maxValue = 0;
            lock (m_ProcessorIndexLockObject)
            {
                PtzProcessorInfo ppi = null;
                String source = string.Format("payload_{0}:0", payloadId);
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    lock (m_ProcessorIndexLockObject)
                    {
                        ppi = m_ProcessorInfoIndex[source];
                    }
                }

                if (ppi != null)
                {
                    SerialDataProcessor sdp = null;

                    bool bSdp = false;
                    // A shared processor is reused when present; otherwise a temporary one is
                    // wired to the serial port for this call only.
                    if (!m_DataProcessorIndex.ContainsKey(ppi.Source))
                    {
                        sdp = new SerialDataProcessor
                        {
                            ControlDriver = ppi.PtzControlDriver,
                            Source = source,
                            LogLevel = m_LogsLevel
                        };
                        if (ppi.SerialPort != null)
                            ppi.SerialPort.NewSerialPortData += sdp.SerialDataProcessing;
                        bSdp = true;
                    }
                    else
                    {
                        sdp = m_DataProcessorIndex[ppi.Source];
                    }

                    var pt = new MessageWaitObject
                    {
                        ItemsToWait = new List<IPtzControlDriverMessageType> { IPtzControlDriverMessageType.GetPayloadParameterValueAnswer } // List of messages to wait for
                    };
                    // The waiter listens for GetPayloadParameterValueAnswer and is subscribed
                    // before the request is queued.
                    sdp.NewMessages += pt.OnNewMessages;

                    IPtzControlDriverMessage answer = null;
                    try
                    {
                        lock (m_CommandQueueLockObject)
                        {
                            PtzCommand command = m_PtzCommandPool.Checkout();
                            command.Initialize(PtzCommandType.GetPayloadParameterValue, new object[] { payloadId, parameterId });
                            m_PtzCommandQueue.Enqueue(command);
                        }
                        if (!ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            pt.Wait(2000);
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.PTZ, TraceLevel.Warning, e.ToString());
                    }
                    finally
                    {
                        sdp.NewMessages -= pt.OnNewMessages;
                    }
                    // Only a processor created in this call is detached from the serial port.
                    if (bSdp && ppi.SerialPort != null)
                        ppi.SerialPort.NewSerialPortData -= sdp.SerialDataProcessing;

                    if (pt.WaitMessage != null)
                    {
                        answer = pt.WaitMessage;
                    }
                    else if (ConfigurationSettings.GetInstance().IsEmulator)
                    {
                        // In emulator mode without an answer, a random value from 0 to 65535 is
                        // returned and also used as maxValue, so the value never exceeds its
                        // maximum.
                        ushort ret = (ushort)(new Random()).Next(0, 65536);
                        maxValue = ret;
                        return ret;
                    }
                    if (answer != null)
                    {
                        List<object> msgvalue = answer.Value as List<object>;
                        // As with the label query, position 1 holds the zero-based parameter
                        // index, so parameterId 4 must match 3.
                        if ((int)msgvalue[1] == parameterId - 1)
                        {
                            sdp.CurrentMessages.Remove(answer.MessageType);
                            // Position 3 is the maximum and position 2 the value. Convert.ToUInt16
                            // throws OverflowException for numbers outside 0 to 65535, and this
                            // part is not inside the try block.
                            maxValue = Convert.ToUInt16(msgvalue[3]);
                            return Convert.ToUInt16(msgvalue[2]);
                        }
                    }
                }
            }

            return 0;
        }
    }
}
