/*
 * Implements the manager's private PTZ operations: loading or regenerating the preset table per
 * source, and the home, move, zoom, iris, focus, raw, query and go-to-preset commands. Each method
 * that takes a source first looks it up in m_ProcessorInfoIndex and logs and returns when it is
 * missing. Zoom, iris and focus prefer the video sensor when it reports support for the command;
 * otherwise, and for home, move, query and raw commands, the PtzControlDriver builds byte buffers
 * that SendDataToSerial writes. Buffers taken from the driver go back to m_PtzCmdBufferPool or
 * m_PtzCmdBufferListPool after sending. Motion commands clear CurrentPreset, and InternalMove also
 * updates CurrentMotion, LastCommandReceivedTicks and PositionChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Services.Ports.Ptz;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;

namespace Ion.Services.Ports.Ptz
{
    public partial class PtzManager : BaseService, IPtzManager, IPtzControl, IImagingControl, IEventSubscribers, IStatisticProviders, IPayloadControl
    {
        #region Presets

        /// <summary>
        /// Builds m_PresetIndex[source] from stored PtzPreset configurations. The stored presets
        /// are thrown away and regenerated when recreate is set, or when they no longer match the
        /// driver's protocol or preset count. New presets get consecutive ids after the highest
        /// UniqueId across every source, and are seeded from the configuration whose UniqueId is -1
        /// when one exists.
        /// </summary>
        void LoadOrCreatePresets(string source, IPtzControlDriver ptzDriver, bool recreate)
        {
            // The whole rebuild runs under m_PresetIndexLockObject. Other code taking the same
            // lock therefore sees either the previous dictionary for source or the finished one,
            // never the empty one installed midway.
            lock (m_PresetIndexLockObject)
            {
                // get configured presets from database
                var configurations = Configuration.RetrieveList<PtzPresetConfiguration>("PtzPreset");

                // fill a configured list of IPzPreset 
                var configuredPresets = new List<IPtzPreset>();

                // find last unique id

                var lastUsedPresetId = configurations.Select(x => x.GetUniqueIdInt()).DefaultIfEmpty(-1).Max();


                // find default preset configuration
                PtzPresetConfiguration defaultPresetConfiguration = null;

                // Every configuration's UniqueId goes through Convert.ToInt32 here. The entry with
                // UniqueId -1 is the template for new presets and is searched across all sources,
                // not just this one.
                var defaultPresetConfigurationList = configurations.Where(x => Convert.ToInt32(x.UniqueId) == -1);

                // A missing template is not an error: creation continues with a null configuration
                // passed to each new PtzPreset.
                if (defaultPresetConfigurationList.Count() == 0)
                {
                    m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "No default PtzPresetConfiguration found (config with UniqueId==-1)");
                } //use null
                else
                {
                    // When several entries carry UniqueId -1, the first in retrieval order is
                    // used.
                    defaultPresetConfiguration = defaultPresetConfigurationList.First();
                }


                // Only configurations whose "Source" value equals source, compared
                // case-insensitively, are loaded; presets belonging to other sources are left
                // untouched.
                configuredPresets.AddRange(configurations
                    .Where(x => string.Compare(source, Convert.ToString(x["Source"]), true) == 0)
                    .Select(x => new PtzPreset(x)));
                // Forced recreation deletes this source's stored presets before the consistency
                // check, so that check then sees an empty list and creation follows.
                if (recreate)
                {
                    ClearPresetsFromDatabase(configuredPresets);
                    configuredPresets.Clear();
                }
                if (configuredPresets.Count > 0)
                {
                    // Only the first preset's protocol is compared, and the count must equal
                    // MaximumNumberOfPresets exactly. For example, 64 stored presets against a
                    // driver offering 128 trigger a full regeneration.
                    if (configuredPresets[0].Protocol != ptzDriver.Protocol || configuredPresets.Count != ptzDriver.MaximumNumberOfPresets)
                    {
                        // recreate
                        ClearPresetsFromDatabase(configuredPresets);
                        configuredPresets.Clear();
                        // The stale index entry is dropped here; the assignment just below
                        // installs a fresh dictionary for source in every case.
                        if (m_PresetIndex.ContainsKey(source))
                        {
                            m_PresetIndex.Remove(source);
                        }
                    }
                }

                // process configured presets
                m_PresetIndex[source] = new Dictionary<int, IPtzPreset>();
                // Both branches fill the dictionary that was just installed, keyed by PresetId.
                if (configuredPresets.Count == 0)
                {
                    // create new presets, if no presets where loaded
                    using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // Creation runs inside the ambient TransactionScope. Work enlisted in it
                        // commits only when Complete is reached; an exception skips Complete, so
                        // the scope rolls back on dispose after the error is logged.
                        try
                        {
                            var newPresets = m_PresetIndex[source];
                            // lastUsedPresetId holds the highest UniqueId over all stored
                            // configurations, or -1 when there are none because of DefaultIfEmpty.
                            // An empty store therefore yields a first new id of 0, while stored
                            // ids 3 and 7 give new presets 8, 9, 10 and so on.
                            lastUsedPresetId++;

                            for (int i = 0; i < ptzDriver.MaximumNumberOfPresets; i++)
                            {
                                // Each preset receives its id, the template configuration
                                // (possibly null), its zero-based index i, the source and the
                                // driver protocol.
                                var newPreset = new PtzPreset(lastUsedPresetId, defaultPresetConfiguration, i, source, ptzDriver.Protocol);
                                lastUsedPresetId++;
                                // Dictionary.Add throws if two presets share a PresetId; that
                                // exception is caught below and ends creation early.
                                newPresets.Add(newPreset.PresetId, newPreset);
                            }
                            transaction.Complete();
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged and swallowed, so the caller gets no failure
                            // signal and keeps whatever m_PresetIndex[source] holds.
                            m_Logger.Log(TraceModule.PortManager, TraceLevel.Error, "PtzManager::LoadOrCreatePresets Exception {0}", ex.ToString());
                        }
                    }
                }
                else
                {
                    var newPresets = m_PresetIndex[source];
                    // Loaded presets are indexed as stored. This branch has no catch, so a
                    // duplicate PresetId makes Add throw out of the method.
                    configuredPresets.ForEach(x => newPresets.Add(x.PresetId, x));
                }
            }
        }

        #endregion
        #region Private Controls

        /// <summary>
        /// Class internals, to be called once to set the home position of the PTZ.
        /// </summary>
        void InternalSetHomePosition(string source)
        {
            PtzProcessorInfo ptzInfo;
            // An unknown source is logged as a warning and the call does nothing.
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalSetHomePosition: ptz info not found!");
                return;
            }
            // first, set Ion Home Position
            if (IsInterfaceValid(ptzInfo) && ptzInfo.VideoPtz.PtzId != -1)
            {
                // The serial path runs only with a valid interface and a PtzId other than -1. A
                // null buffer from the driver means nothing is sent.
                IPtzCommandBuffer cmd = ptzInfo.PtzControlDriver.SetHomePosition();
                if (cmd != null)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send SetHome message: " + BitConverter.ToString(cmd.Buffer, 0, cmd.ValidSize));
                    }
                    SendDataToSerial(ptzInfo, cmd.Buffer, cmd.ValidSize);
                    // The buffer is returned to m_PtzCmdBufferPool only after SendDataToSerial has
                    // returned, so its bytes must not be touched after Checkin.
                    m_PtzCmdBufferPool.Checkin(cmd);
                }
            }
            // The sensor is handled independently of the serial path. A device reachable both ways
            // receives the command through both channels.
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.SetHome))
            {
                ptzInfo.VideoSensor.SetHome();
            }
        }

        /// <summary>
        /// Class internals, to be called to move to the set home position.
        /// </summary>
        void InternalMoveToHomePosition(string source)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalMoveToHomePosition: ptz info not found!");
                return;
            }
            ptzInfo.CurrentPreset = 0;       // no preset
            if (IsInterfaceValid(ptzInfo) && ptzInfo.VideoPtz.PtzId != -1)
            {
                IPtzCommandBuffer cmd = ptzInfo.PtzControlDriver.MoveToHomePosition();
                if (cmd != null)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send MoveToHome message: " + BitConverter.ToString(cmd.Buffer, 0, cmd.ValidSize));
                    }
                    SendDataToSerial(ptzInfo, cmd.Buffer, cmd.ValidSize);
                    m_PtzCmdBufferPool.Checkin(cmd);
                }
            }
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.GotoHome))
            {
                ptzInfo.VideoSensor.GotoHome();
            }
            // PositionChangedEvent is signalled and VideoPtz.MoveStop is called even when neither
            // channel sent anything.
            ptzInfo.PositionChangedEvent.Set();
            ptzInfo.VideoPtz.MoveStop();
        }

        /// <summary>
        /// Class internals, to be called to move the PTZ.
        /// </summary>
        void InternalMove(string source, PtzMoveCommand moveCommands, int pan, int tilt, int duration, PtzZoomCommand zoomCommands, int zoom)
        {
            // "*" fans out to every registered source, matched by an ordinal compare. The keys are
            // enumerated under m_ProcessorIndexLockObject, and each recursive call handles one
            // concrete source. All serial delays of every source accumulate while the lock is
            // held.
            if (string.Compare("*", source) == 0)
            {
                lock (m_ProcessorIndexLockObject)
                {
                    foreach (string ptzSource in m_ProcessorInfoIndex.Keys)
                    {
                        InternalMove(ptzSource, moveCommands, pan, tilt, duration, zoomCommands, zoom);
                    }
                }
                return;
            }

            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalMove: ptz info not found!");
                return;
            }

            ptzInfo.CurrentPreset = 0;       // no preset
            // Start time of the serial phase, reported in the trace below.
            var tMove = DateTime.Now;

            // PanSpeed and TiltSpeed keep the caller's values from before any scaling. They decide
            // below whether the minimum-speed clamp applies, and they appear in the trace.
            int PanSpeed = pan;
            int TiltSpeed = tilt;
            // move using serial port
            // if configuration lower our speed, this needs to be updated;
            if (ptzInfo.VideoPtz.OverrideDefaultSpeed)
            {
                // A configured maximum rescales the caller's range onto the configured one. With
                // driver MaxPanSpeed 63 and configured 40, pan 63 becomes 40 and pan 30 becomes
                // Math.Round(19.05) = 19. Speeds of zero or below pass through unchanged.
                if (pan > 0 && ptzInfo.PtzControlDriver.MaxPanSpeed != ptzInfo.VideoPtz.MaxPanSpeed)
                {
                    double ratio = ((double)ptzInfo.VideoPtz.MaxPanSpeed / (double)ptzInfo.PtzControlDriver.MaxPanSpeed);
                    // Math.Round uses banker's rounding by default, so a product of 2.5 becomes 2.
                    pan = Convert.ToInt32(Math.Round(pan * ratio));
                }
                if (tilt > 0 && ptzInfo.PtzControlDriver.MaxTiltSpeed != ptzInfo.VideoPtz.MaxTiltSpeed)
                {
                    double ratio = ((double)ptzInfo.VideoPtz.MaxTiltSpeed / (double)ptzInfo.PtzControlDriver.MaxTiltSpeed);
                    tilt = Convert.ToInt32(Math.Round(tilt * ratio));
                }
                // Zoom speed is scaled here the same way, but the proportional factor below does
                // not touch it.
                if (zoom > 0 && ptzInfo.PtzControlDriver.MaxZoomSpeed != ptzInfo.VideoPtz.MaxZoomSpeed)
                {
                    double ratio = ((double)ptzInfo.VideoPtz.MaxZoomSpeed / (double)ptzInfo.PtzControlDriver.MaxZoomSpeed);
                    zoom = Convert.ToInt32(Math.Round(zoom * ratio));
                }
            }
            // if camera's driver support proportional speed setting and it's enabled, we need to act !
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoPtz.EnableProportionalSpeed)
            {
                // take our base ratio
                double factorSpeed = ptzInfo.VideoPtz.ProportionalSpeedRatio / 100.0d;
                // current level of zoom is between 0 and 1 (percentage)
                double posZoom = ptzInfo.VideoSensor.ZoomLevel / 100.0d;
                // update the factor with the zoom level;
                factorSpeed = (1.0d - factorSpeed * posZoom);

                // apply factor
                pan = Convert.ToInt32(Math.Round(pan * factorSpeed));
                // The proportional factor reduces pan and tilt as the sensor zooms in. With
                // ProportionalSpeedRatio 50 and ZoomLevel 80 the factor is 1 - 0.5 * 0.8 = 0.6, so
                // a pan of 40 becomes 24; at ZoomLevel 0 the speeds stay as they are.
                tilt = Convert.ToInt32(Math.Round(tilt * factorSpeed));

                // The trace already shows the clamped "real" values that the next statements
                // compute.
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.PortManager, TraceLevel.Error,
                        String.Format("Move: zoom pos: {0}, initial factor: {1}, factor after: {2}, initial pan: {3}, pan after: {4}, real pan: {5}, initial tilt: {6}, tilt after: {7}, real tilt: {8}",
                        posZoom, (ptzInfo.VideoPtz.ProportionalSpeedRatio / 100.0d), factorSpeed, PanSpeed, pan, ((PanSpeed > 0 && pan < ptzInfo.VideoPtz.MinPanSpeed) ? ptzInfo.VideoPtz.MinPanSpeed : pan), TiltSpeed, tilt, ((TiltSpeed > 0 && tilt < ptzInfo.VideoPtz.MinTiltSpeed) ? ptzInfo.VideoPtz.MinTiltSpeed : tilt)));
                }

                // make sure we're not below our ptz config's minimum;
                if (PanSpeed > 0 && pan < ptzInfo.VideoPtz.MinPanSpeed)
                {
                    // The clamp applies only when the caller asked for motion on that axis, that
                    // is, when the original speed was above zero, so a speed of 0 is never raised.
                    // For example, pan 40 scaled down to 3 with MinPanSpeed 5 becomes 5.
                    pan = ptzInfo.VideoPtz.MinPanSpeed;
                }
                if (TiltSpeed > 0 && tilt < ptzInfo.VideoPtz.MinTiltSpeed)
                {
                    tilt = ptzInfo.VideoPtz.MinTiltSpeed;
                }
            }
            // send the message to the ptz
            if (ptzInfo.VideoPtz.PtzId != -1)
            {
                // The driver turns the combined pan, tilt and zoom request into a list of buffers.
                // The list is returned to its pool whether or not a serial port exists.
                PtzCommandBufferList cmd = ptzInfo.PtzControlDriver.Move(moveCommands, pan, tilt, zoomCommands, zoom);
                if (ptzInfo.SerialPort != null)
                {
                    int messageNum = 0;
                    // RS-485 two-wire mode is detected by a case-insensitive comparison of the
                    // port's Mode with Rs485_2.
                    bool IsTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                    foreach (IPtzCommandBuffer cmdBuffer in cmd)
                    {
                        if (m_LogsActive)
                        {
                            m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send Move message: " + BitConverter.ToString(cmdBuffer.Buffer, 0, cmdBuffer.ValidSize));
                        }
                        // add delay to generate a movement with 2 wires interface
                        if (IsTwoWire)
                        {
                            // In two-wire mode each buffer is preceded by TwoWireCommandDelay and
                            // followed by another when more buffers remain. Three buffers
                            // therefore cost five waits, against two waits of
                            // m_SerialSendCommandShortDelay in other modes.
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        SendDataToSerial(ptzInfo, cmdBuffer.Buffer, cmdBuffer.ValidSize);
                        // sleep between 2 commands
                        messageNum++;
                        // No delay follows the last buffer.
                        if (messageNum < cmd.Count)
                        {
                            if (IsTwoWire)
                            {
                                Thread.Sleep(TwoWireCommandDelay);
                            }
                            else
                            {
                                Thread.Sleep(this.m_SerialSendCommandShortDelay);
                            }
                        }
                    }
                }
                m_PtzCmdBufferListPool.Checkin(cmd);
            }

            if (this.m_LogsActive)
            {
                this.m_Logger.Log(
                    TraceModule.PortManager,
                    TraceLevel.Trace,
                    "PtzManager:Move - Time to send on serial port: {0} ms",
                    DateTime.Now.Subtract(tMove).TotalMilliseconds);
            }

            // Timing restarts for the sensor zoom phase.
            tMove = DateTime.Now;
            // Zoom if needed
            if (zoomCommands != PtzZoomCommand.None)
            {
                // The sensor is called only when speed or direction differs from the last values
                // sent, so repeated identical zoom requests are dropped. LastZoomSpeed and
                // LastZoomCommand change only after the sensor call returns.
                if (ptzInfo.LastZoomSpeed != zoom || ptzInfo.LastZoomCommand != zoomCommands)
                {
                    if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.Zoom))
                    {
                        // send the message to the ptz
                        ptzInfo.VideoSensor.Zoom(zoomCommands, zoom);
                        ptzInfo.LastZoomSpeed = zoom;
                        ptzInfo.LastZoomCommand = zoomCommands;

                        if (this.m_LogsActive)
                        {
                            this.m_Logger.Log(
                                TraceModule.PortManager,
                                TraceLevel.Trace,
                                "PtzManager:Move.Zoom - Time to send on video sensor: {0} ms",
                                DateTime.Now.Subtract(tMove).TotalMilliseconds);
                            tMove = DateTime.Now;
                        }
                    }
                }
            }

            // Signalled after every move, including pure stops.
            ptzInfo.PositionChangedEvent.Set();

            // Flags in the first group start motion on VideoPtz and flags in the second group stop
            // it. If both groups are present, start wins because of the else.
            bool moveStart =
                moveCommands.HasFlag(PtzMoveCommand.RangeMoveDown)
                || moveCommands.HasFlag(PtzMoveCommand.RangeMoveUp)
                || moveCommands.HasFlag(PtzMoveCommand.RangeMoveRight)
                || moveCommands.HasFlag(PtzMoveCommand.RangeMoveLeft)
                || zoomCommands.HasFlag(PtzZoomCommand.ZoomRangeMoveTowardMaximum)
                || zoomCommands.HasFlag(PtzZoomCommand.ZoomRangeMoveTowardMinimum);

            bool moveStop =
                moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumUp)
                || moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumDown)
                || moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumRight)
                || moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumLeft)
                || zoomCommands.HasFlag(PtzZoomCommand.ZoomTowardMinimum)
                || zoomCommands.HasFlag(PtzZoomCommand.ZoomTowardMaximum);

            if (moveStart)
            {
                ptzInfo.VideoPtz.MoveStart();
            }
            else if (moveStop)
            {
                ptzInfo.VideoPtz.MoveStop();
            }

            bool eventMove = false;

            // CurrentMotion tracks motion per axis as bit flags. The first flag pair of an axis
            // sets its bit and the second pair clears it; an axis with neither keeps its previous
            // state, and eventMove becomes true only when a bit is set.
            if (moveCommands.HasFlag(PtzMoveCommand.RangeMoveDown) || moveCommands.HasFlag(PtzMoveCommand.RangeMoveUp))
            {
                ptzInfo.CurrentMotion |= MotionType.tilt;
                eventMove = true;
            }
            else if (moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumUp) || moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumDown))
            {
                ptzInfo.CurrentMotion &= ~MotionType.tilt;
            }

            if (moveCommands.HasFlag(PtzMoveCommand.RangeMoveRight) || moveCommands.HasFlag(PtzMoveCommand.RangeMoveLeft))
            {
                ptzInfo.CurrentMotion |= MotionType.pan;
                eventMove = true;
            }
            else if (moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumRight) || moveCommands.HasFlag(PtzMoveCommand.RangeMoveMaximumLeft))
            {
                ptzInfo.CurrentMotion &= ~MotionType.pan;
            }

            if (zoomCommands.HasFlag(PtzZoomCommand.ZoomRangeMoveTowardMaximum) || zoomCommands.HasFlag(PtzZoomCommand.ZoomRangeMoveTowardMinimum))
            {
                ptzInfo.CurrentMotion |= MotionType.zoom;
                eventMove = true;
            }
            else if (zoomCommands.HasFlag(PtzZoomCommand.ZoomTowardMinimum) || zoomCommands.HasFlag(PtzZoomCommand.ZoomTowardMaximum))
            {
                ptzInfo.CurrentMotion &= ~MotionType.zoom;
            }

            // don't eventify a stop command
            if (eventMove)
            {
                // LastCommandReceivedTicks uses 0 to mean no active motion command, so a real
                // TickCount of 0 is moved to 1. TickCount is a signed millisecond counter that
                // wraps and can be negative.
                int tick = Environment.TickCount;
                if (tick == 0)
                {
                    // zero is boot time, needs to be other than 0 at boot, small chance of not being accurate
                    tick = 1;
                }
                ptzInfo.LastCommandReceivedTicks = tick;
            }
            else
            {
                // Commands that set no motion bit, such as stops, clear the timestamp.
                ptzInfo.LastCommandReceivedTicks = 0;
            }

            if (this.m_LogsActive)
            {
                this.m_Logger.Log(
                    TraceModule.PortManager,
                    TraceLevel.Trace,
                    "PtzManager:Move.Start|Stop - Time to send on video ptz: {0} ms",
                    DateTime.Now.Subtract(tMove).TotalMilliseconds);
            }
        }

        /// <summary>
        /// Class internals, to be called to zoom the PTZ.
        /// </summary>
        void InternalZoom(string source, PtzZoomCommand zoomCommands, int zoom)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalZoom: ptz info not found!");
                return;
            }
            ptzInfo.CurrentPreset = 0;       // no preset
            // if configuration lower our speed, this needs to be updated;
            if (ptzInfo.VideoPtz.OverrideDefaultSpeed && zoom > 0 && ptzInfo.PtzControlDriver.MaxZoomSpeed != ptzInfo.VideoPtz.MaxZoomSpeed)
            {
                // Same rescaling as in InternalMove. For example, driver MaxZoomSpeed 7 with
                // configured 4 turns zoom 7 into 4; zoom values of zero or below are left alone.
                double ratio = ((double)ptzInfo.VideoPtz.MaxZoomSpeed / (double)ptzInfo.PtzControlDriver.MaxZoomSpeed);
                zoom = Convert.ToInt32(Math.Round(zoom * ratio));
            }
            // When the sensor supports zoom, the serial path is skipped entirely, even when the
            // repeat check suppresses the sensor call.
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.Zoom))
            {
                // send the message to the ptz
                if (ptzInfo.LastZoomSpeed != zoom || ptzInfo.LastZoomCommand != zoomCommands)
                {
                    ptzInfo.VideoSensor.Zoom(zoomCommands, zoom);
                    ptzInfo.LastZoomSpeed = zoom;
                    ptzInfo.LastZoomCommand = zoomCommands;
                }
                return;
            }
            // move using serial port
            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                // Without a sensor zoom and without a usable serial interface or PtzId, the
                // request is dropped with a warning.
                this.m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalZoom: no serial port found or no ptzId");
                return;
            }
            // send the message to the ptz
            PtzCommandBufferList cmd = ptzInfo.PtzControlDriver.Zoom(zoomCommands, zoom);
            // Unlike InternalMove, two-wire mode adds no delay before each buffer; only the gaps
            // between buffers are added.
            if (ptzInfo.SerialPort != null)
            {
                bool isTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
                int messageNum = 0;
                foreach (IPtzCommandBuffer cmdBuffer in cmd)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send Zoom message: " + BitConverter.ToString(cmdBuffer.Buffer, 0, cmdBuffer.ValidSize));
                    }
                    SendDataToSerial(ptzInfo, cmdBuffer.Buffer, cmdBuffer.ValidSize);
                    // sleep between 2 commands
                    messageNum++;
                    if (messageNum < cmd.Count)
                    {
                        if (isTwoWire)
                        {
                            Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(this.m_SerialSendCommandShortDelay);
                        }
                    }
                }
            }
            m_PtzCmdBufferListPool.Checkin(cmd);
        }
        /// <summary>
        /// Class internals, to be called to query the PTZ for zoom position response.
        /// </summary>
        void InternalQueryZoomResponse(string source, int zoom)
        {
            // move using serial port
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                this.m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalQuerryZoomResponse: ptz info not found!");
                return;
            }
            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                this.m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalQueryZoomResponse: no valid interface found or no ptzId");
                return;
            }
            // send the message to the ptz
            IPtzCommandBuffer cmd = ptzInfo.PtzControlDriver.ZoomQueryResponse(zoom);
            // Serial is the only path here. The driver builds a single buffer from zoom, and a
            // null buffer means nothing is sent.
            if (cmd != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send QueryZoom message: " + BitConverter.ToString(cmd.Buffer, 0, cmd.ValidSize));
                }
                SendDataToSerial(ptzInfo, cmd.Buffer, cmd.ValidSize);
                m_PtzCmdBufferPool.Checkin(cmd);
            }
        }

        /// <summary>
        /// Class internals, to be called to iris the PTZ.
        /// </summary>
        void InternalIris(string source, PtzIrisCommand irisCommand, int speed)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalIris: ptz info not found!");
                return;
            }
            ptzInfo.CurrentPreset = 0;       // no preset
            // The sensor receives only the iris direction; speed is used only by the serial
            // driver. CurrentPreset has already been cleared for either path.
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.Iris))
            {
                // send the message to the ptz
                ptzInfo.VideoSensor.Iris(irisCommand);
                return;
            }
            // move using serial port
            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalIris: no valid interface found or no ptzId");
                return;
            }
            // send the message to the ptz
            PtzCommandBufferList cmd = ptzInfo.PtzControlDriver.Iris(irisCommand, speed);
            int messageNum = 0;
            bool isTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
            // Buffers are sent in list order with the same inter-buffer delays as zoom; the list
            // goes back to its pool afterwards.
            foreach (IPtzCommandBuffer cmdBuffer in cmd)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send Iris message: " + BitConverter.ToString(cmdBuffer.Buffer, 0, cmdBuffer.ValidSize));
                }
                SendDataToSerial(ptzInfo, cmdBuffer.Buffer, cmdBuffer.ValidSize);
                // sleep between 2 commands
                messageNum++;
                if (messageNum < cmd.Count)
                {
                    if (isTwoWire)
                    {
                        Thread.Sleep(TwoWireCommandDelay);
                    }
                    else
                    {
                        Thread.Sleep(this.m_SerialSendCommandShortDelay);
                    }
                }
            }
            m_PtzCmdBufferListPool.Checkin(cmd);
        }

        /// <summary>
        /// Class internals, to be called to focus the PTZ.
        /// </summary>
        void InternalFocus(string source, PtzFocusCommand focusCommand, int speed)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalFocus: ptz info not found!");
                return;
            }
            int Speed = speed;
            // if configuration lower our speed, this needs to be updated;
            if (ptzInfo.VideoPtz.OverrideDefaultSpeed && ptzInfo.PtzControlDriver.MaxFocusSpeed != ptzInfo.VideoPtz.MaxFocusSpeed)
            {
                // Unlike the move and zoom scaling, there is no check for a speed above zero here.
                // With driver MaxFocusSpeed 7 and configured 3, speed 7 becomes 3 and speed 2
                // becomes Math.Round(0.857) = 1.
                double ratio = ((double)ptzInfo.VideoPtz.MaxFocusSpeed / (double)ptzInfo.PtzControlDriver.MaxFocusSpeed);
                Speed = Convert.ToInt32(Math.Round(Speed * ratio));
            }
            ptzInfo.CurrentPreset = 0;       // no preset
            // The scaled Speed is what the sensor receives as well as the serial driver.
            if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.Focus))
            {
                // send the message to the ptz
                ptzInfo.VideoSensor.Focus(focusCommand, Speed);
                return;
            }
            // move using serial port
            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalFocus: no valid interface found or no ptzId");
                return;
            }
            // send the message to the ptz
            PtzCommandBufferList cmd = ptzInfo.PtzControlDriver.Focus(focusCommand, Speed);
            int messageNum = 0;
            bool isTwoWire = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;
            foreach (var cmdBuffer in cmd)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send Focus message: " + BitConverter.ToString(cmdBuffer.Buffer, 0, cmdBuffer.ValidSize));
                }
                SendDataToSerial(ptzInfo, cmdBuffer.Buffer, cmdBuffer.ValidSize);
                // sleep between 2 commands
                messageNum++;
                if (messageNum < cmd.Count)
                {
                    if (isTwoWire)
                    {
                        Thread.Sleep(TwoWireCommandDelay);
                    }
                    else
                    {
                        Thread.Sleep(this.m_SerialSendCommandShortDelay);
                    }
                }
            }
            m_PtzCmdBufferListPool.Checkin(cmd);
        }

        /// <summary>
        /// Class internals, for sending raw commands to the driver.
        /// </summary>
        void InternalSendRawCommand(string source, string command)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalSendRawCommand: ptz info not found!");
                return;
            }
            // move using serial port
            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                this.m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalSendRawCommand: no valid interface found or no ptzId");
                return;
            }
            // send the message to the ptz
            IPtzCommandBuffer cmd = ptzInfo.PtzControlDriver.RawCommand(command);
            if (cmd != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send Raw message: " + BitConverter.ToString(cmd.Buffer, 0, cmd.ValidSize));
                }
                SendDataToSerial(ptzInfo, cmd.Buffer, cmd.ValidSize);
                m_PtzCmdBufferPool.Checkin(cmd);
            }
        }
        /// <summary>
        /// Class internals, to be called to get the driver's preset range
        /// </summary>
        void InternalPresetRange(string source, ref int lowerPresetId, ref int higherPresetId)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.PortManager, TraceLevel.Warning, "PtzManager::InternalPresetRange: ptz info not found!");
                return;
            }
            // When source is unknown, lowerPresetId and higherPresetId keep the values the caller
            // passed in.
            ptzInfo.PtzControlDriver.PresetRange(ref lowerPresetId, ref higherPresetId);
        }



        /// <summary>
        /// Issues a go-to-preset for an already resolved processor. In the instantaneous case the
        /// driver receives the preset id and the position Values, and any buffer it returns is only
        /// handed back to the pool, never written to the serial port.
        /// </summary>
        void SendGotoPresetMessage(PtzProcessorInfo ptzInfo, int presetId, Dictionary<PtzPositionElement, int> Values, bool instantaneous)
        {
            if (instantaneous)
            {
                // resfresh preset id with status values
                var infoBuffer = ptzInfo.PtzControlDriver.GotoPresetInstantaneous(presetId, Values);
                if (infoBuffer != null)
                {
                    m_PtzCmdBufferPool.Checkin(infoBuffer);
                }
            }
            else
            {
                // move to preset id
                IPtzCommandBuffer cmd = ptzInfo.PtzControlDriver.GotoPreset(presetId);
                // A null buffer from GotoPreset means nothing is sent.
                if (cmd != null)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.PortManager, TraceLevel.Trace, "Send GotoPreset message: " + BitConverter.ToString(cmd.Buffer, 0, cmd.ValidSize));
                    }
                    if (ptzInfo.PtzControlDriver.InterfaceUsed == PtzInterface.itvptz)
                    {
                        var tmp_commands = new int[3];
                        Buffer.BlockCopy(cmd.Buffer, 0, tmp_commands, 0, tmp_commands.Length * 4);
                    }
                    else
                    {
                        // For interfaces other than itvptz the command bytes go out over the
                        // serial link.
                        SendDataToSerial(ptzInfo, cmd.Buffer, cmd.ValidSize);
                    }
                    // The buffer returns to the pool after either branch.
                    m_PtzCmdBufferPool.Checkin(cmd);
                }
            }
        }

        #endregion
    }
}
