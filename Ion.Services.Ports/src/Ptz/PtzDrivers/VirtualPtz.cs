/*
 * Simulates a pan-tilt-zoom camera in software. Move, zoom, preset and absolute-position requests
 * do not produce device command buffers; instead they become VirtualPtzMoveCommand values queued
 * on m_MoveCommandQueue. A single pool thread, started by Initialize and stopped by Shutdown,
 * drains that queue. Every 10 ms it reads pan, tilt and zoom through the getter delegates given to
 * the constructor, steps them toward the active command, normalizes them into range and writes
 * them back through the setter delegates. Presets are eight PtzPresetPosition records per source,
 * loaded or created in configuration storage on first use, and a zoom of -1 marks an unset preset.
 */
using System;
using System.Threading;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Ion.Services.Media.Common;
using Ion.Framework;
using Ion.Framework.Data;
using Ion.Framework.Database;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using System.Transactions;
using Ion.Services.Core.Common;
using Service = Ion.Framework.Service;


namespace Ion.Services.Ports.Ptz.PtzDrivers
{
    /// <summary>
    /// Most command methods return null or a pooled list with nothing added, because no bytes go to
    /// any device; the observable effect of a request is the entry queued for the movement thread.
    /// </summary>
    public class VirtualPtz : BasePtzControlDriver, IPtzControlDriver, IImagingFeatures
    {
        /// <summary>
        /// The out-parameter delegates let the owner of the virtual position return pan and tilt in
        /// one call; the movement thread and the query methods call them each time they need the
        /// current state instead of caching it.
        /// </summary>
        public delegate void GetPositionDelegate<T1, T2>(out T1 pan, out T2 tilt);
        public delegate void GetZoomDelegate<T1>(out T1 zoom);

        /// <summary>
        /// Stores the four callbacks that read and write the simulated position. None of them is
        /// checked for null, and every movement step, SetPreset and GotoPosition call them, so all
        /// four must be supplied.
        /// </summary>
        public VirtualPtz(string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool,
                          GetZoomDelegate<int> getZoom, GetPositionDelegate<int, int> getPosition, Action<int> setZoom, Action<int, int> setPosition)
            : base("ptz.virtualptz", source, BufferListPool, BufferPool)
        {
            // The same thread manager instance is used later by Initialize to create and start the
            // movement thread and by Shutdown to stop it.
            m_ThreadManager = ThreadManager.GetInstance();
            m_SetPosition = setPosition;
            m_SetZoom = setZoom;
            m_GetPosition = getPosition;
            m_GetZoom = getZoom;

            // Registers these property names with the base driver once per instance; the list
            // includes properties defined here, such as HighestProgrammablePresetId and
            // InterfaceUsed.
            AddPropertyRegInfo("HighestProgrammablePresetId");
            AddPropertyRegInfo("MaximumNumberOfPresets");
            AddPropertyRegInfo("MaximumNumberOfPresetTours");
            AddPropertyRegInfo("MaxPanSpeed");
            AddPropertyRegInfo("MaxTiltSpeed");
            AddPropertyRegInfo("MaxZoomSpeed");
            AddPropertyRegInfo("MaxFocusSpeed");
            AddPropertyRegInfo("LowerPresetId");
            AddPropertyRegInfo("HigherPresetId");
            AddPropertyRegInfo("HomePositionSupported");
            AddPropertyRegInfo("EFlipSupported");
            AddPropertyRegInfo("ReverseSupported");
            AddPropertyRegInfo("AuxiliarySupported");
            AddPropertyRegInfo("MaximumNumberOfAuxiliary");
            AddPropertyRegInfo("AnalogTypes");
            AddPropertyRegInfo("SupportsPositionQuerying");
            AddPropertyRegInfo("SupportsInstantaneousMovement");
            AddPropertyRegInfo("InterfaceUsed");
        }

        /// <summary>
        /// Flags are combined with bitwise OR, so callers test individual bits; zoom, focus and
        /// iris flags are not among them.
        /// </summary>
        public override PtzFeatures SupportedPtzFeatures
        {
            get
            {
                return PtzFeatures.Position     | 
                       PtzFeatures.Preset       | 
                       PtzFeatures.Setup        |
                       PtzFeatures.InternalState;
            }
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return ImagingFeatures.TDN;
            }
        }

        /// <summary>
        /// Only the eight pan/tilt directions are advertised as move options, matching the
        /// directional flags handled by ConvertCommandToVirtualCommand.
        /// </summary>
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                return PtzMoveOptions.PanLeft        |
                       PtzMoveOptions.PanRight       |
                       PtzMoveOptions.TiltUp         |
                       PtzMoveOptions.TiltDown       |
                       PtzMoveOptions.TiltUpPanLeft  |
                       PtzMoveOptions.TiltUpPanRight |
                       PtzMoveOptions.TiltDownPanLeft|
                       PtzMoveOptions.TiltDownPanRight;
            }
        }

        /// <summary>
        /// ptzSubId is not used, and PtzSubId always reports 0. The preset index is replaced with
        /// an empty one, so the next preset call reloads presets from configuration.
        /// </summary>
        public void Initialize(int ptzId, int ptzSubId)
        {
            m_PtzId = Convert.ToUInt32(ptzId);
            m_PresetPositionIndex = new Dictionary<string, Dictionary<int, IPtzPresetPosition>>();
 
            // The running flag prevents a second movement thread when Initialize is called again
            // without a Shutdown in between; in that case only a warning is logged, but the preset
            // index above is still reset.
            if(!m_VirtualPtzMovementThreadRunning)
            {
                // The thread runs VirtualPtzMovementThread, and StopVirtualPtzMovementpHandler is
                // handed over with it.
                m_VirtualPtzMovementThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "VirtualPtzMovementThread", VirtualPtzMovementThread, false,
                                                                             StopVirtualPtzMovementpHandler);

                // Set before StartThread so the loop condition in VirtualPtzMovementThread is
                // already true when the thread begins; setting it afterwards could let the loop
                // end on its first check.
                m_VirtualPtzMovementThreadRunning = true;

                if(!m_ThreadManager.StartThread(m_VirtualPtzMovementThreadId))
                {
                    IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelError,
                                                "VirtualPtz::Initialize: Failed to start the Virtual Ptz Thread");
                } else
                {
                    IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelInfo,
                                                "VirtualPtz::Initialize: Virtual Ptz Thread successfully launched");
                }
            } else
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelWarning,
                                            "VirtualPtz::Initialize: m_VirtualPtzMovementThreadRunning wasn't false");
            }
        }

        public override void Shutdown()
        {
            if(m_VirtualPtzMovementThreadRunning)
            {
                // Clearing the flag first makes the movement loop exit the next time it checks its
                // condition.
                m_VirtualPtzMovementThreadRunning = false;
                // The worker may be parked in a blocking Take on an empty queue. This NONE command
                // wakes it: an idle NONE is skipped with continue, the loop condition is
                // rechecked, and the thread leaves its loop.
                m_MoveCommandQueue.Add(new VirtualPtzMoveCommand(PtzMoveType.NONE, 0, 0, 0));
                m_ThreadManager.StopThread(m_VirtualPtzMovementThreadId, 5000);
                
                // -1 is the same "no thread" value the field starts with.
                m_VirtualPtzMovementThreadId = -1;

                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelInfo,
                                            "VirtualPtz::Shutdown: Virtual Ptz Thread successfully stopped");
            } else
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelWarning,
                                            "VirtualPtz::Shutdown: m_VirtualPtzMovementThreadRunning wasn't true");
            }
        }

        #region Properties
        public PtzProtocol Protocol
        {
            get { return PtzProtocol.virtualptz; }
        }

        public int PtzId
        {
            // m_PtzId is 1 until Initialize converts the given id.
            get { return (int)m_PtzId; }
        }

        public int PtzSubId
        {
            get { return 0; }
        }

        public String Addon
        {
            get { return String.Empty; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public int HighestProgrammablePresetId
        {
            // A value in m_OverridedNumberOfProgrammablePresets other than -1 takes precedence.
            // Otherwise the highest preset id, 7, is reported, which is MaximumNumberOfPresets
            // minus one because ids start at 0.
            get
            {
                if(m_OverridedNumberOfProgrammablePresets != -1)
                {
                    return m_OverridedNumberOfProgrammablePresets;
                }

                return m_HigherPresetId;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public int MaximumNumberOfPresets
        {
            // Eight is also the count that LoadOrCreatePresetPositions creates and expects per
            // source. A stored set of any other nonzero size is deleted and recreated, so changing
            // this value discards existing presets at the next load.
            get { return 8; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public int MaximumNumberOfPresetTours
        {
            get { return 0; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxpanspeed",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false,
                            ReadOnly = true)]
        public int MaxPanSpeed
        {
            get { return 100; }
            // The setter discards its value, so the reported maximum stays 100.
            set { }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false,
                            ReadOnly = true)]
        public int MaxTiltSpeed
        {
            get { return 100; }
            // The setter discards its value, so the reported maximum stays 100.
            set { }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false,
                            ReadOnly = true)]
        public int MaxZoomSpeed
        {
            get { return 100; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public int MaxFocusSpeed
        {
            get { return 100; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.lowerpresetid",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public int LowerPresetId
        {
            // Together with HigherPresetId this gives the id range 0..7 that PresetRange also
            // reports.
            get { return m_LowerPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.higherpresetid",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public int HigherPresetId
        {
            get { return m_HigherPresetId; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.homesupported",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public bool HomePositionSupported
        {
            get { return true; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eflipsupported",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public bool EFlipSupported
        {
            get { return true; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.reversesupported",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public bool ReverseSupported
        {
            get { return false; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public bool AuxiliarySupported
        {
            get { return false; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.auxiliarycount",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public int MaximumNumberOfAuxiliary
        {
            get { return 0; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying",
                            IsPublic = true,
                            ReadAccess = IonRole.User,
                            HttpServiceName = "io",
                            ServiceName = "PtzManager",
                            IsExportable = false)]
        public virtual bool SupportsPositionQuerying
        {
            // Position is always answerable, because QueryPosition falls back to the getter
            // callbacks whenever no jump target is held.
            get { return true; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.interfaceused",
                   IsPublic = true,
                   ReadAccess = IonRole.User,
                   HttpServiceName = "io",
                   ServiceName = "PtzManager",
                   IsExportable = false)]
        public virtual PtzInterface InterfaceUsed
        {
            // Reported as a serial port, although ProcessIncomingData ignores any bytes handed to
            // it.
            get { return PtzInterface.serialport; }
        }
        #endregion

        #region  PTZ  functions
        /// <summary>
        /// Home position requests have no effect on the simulated position and produce no buffer.
        /// </summary>
        public IPtzCommandBuffer SetHomePosition()
        {
            return null;
        }

        public IPtzCommandBuffer MoveToHomePosition()
        {
            return null;
        }

        /// <summary>
        /// Pan, tilt and zoom are speeds here, not positions. After conversion they become per-step
        /// deltas that the movement thread adds on every tick until another command arrives.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands,
                                         int pan,
                                         int tilt,
                                         PtzZoomCommand zoomCommands,
                                         int zoom)
        {
            // Clears any jump target left by a zero-speed instantaneous move, so QueryPosition
            // goes back to reading the live position through the callbacks.
            ResetImmediateMovement();

            // Ask for an comparible virtual command 

            ConvertCommandToVirtualCommand(ref pan,
                                           ref tilt,
                                           ref zoom,
                                           moveCommands, zoomCommands);
            // A CONTINUOUS command replaces whatever the thread is executing as soon as it is
            // dequeued, including a preset move still in progress.
            m_MoveCommandQueue.Add(new VirtualPtzMoveCommand(PtzMoveType.CONTINUOUS, pan, tilt, zoom));

            // No device bytes exist for a virtual camera, so the caller gets a list checked out of
            // m_CmdListPool with nothing added here.
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Focus and iris arguments are dropped; only the pan, tilt and zoom part of the request is
        /// simulated.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            return Move(moveCommands, pan, tilt, zoomCommands, zoom);
        }

        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
        {
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Pan and tilt are queued as 0, so a zoom request also stops any pan or tilt motion left
        /// from an earlier continuous command.
        /// </summary>
        public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
        {
            ResetImmediateMovement();

            ConvertCommandToVirtualCommand(ref zoom, zoomCommand);

            m_MoveCommandQueue.Add(new VirtualPtzMoveCommand(PtzMoveType.CONTINUOUS, 0, 0, zoom));

            return m_CmdListPool.Checkout();
        }

        public IPtzCommandBuffer ZoomQueryResponse(int position)
        {
            return null;
        }

        public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
        {
            return m_CmdListPool.Checkout();
        }

        /// <summary>
        /// Both references are overwritten with 0 and 7 whatever values they held on entry.
        /// </summary>
        public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
        {
            lowerPresetId = m_LowerPresetId;
            higherPresetId = m_HigherPresetId;
        }

        public IPtzCommandBuffer GotoPreset(int presetId)
        {
            // The index is empty after Initialize, so the first preset call loads the presets for
            // m_Source, creating them if needed. The index is null before Initialize, so preset
            // methods require Initialize to have run.
            if(m_PresetPositionIndex.Count == 0)
            {
                LoadOrCreatePresetPositions(m_Source);
            }

            // Both the source entry and the preset id must exist. An id outside 0..7, or a load
            // that failed, ends here with an error log and nothing queued.
            if(!m_PresetPositionIndex.ContainsKey(m_Source) || !m_PresetPositionIndex[m_Source].ContainsKey(presetId))
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelError,
                                            "VirtualPtz::GotoPreset: Something went wrong with the load of preset position.");
                return null;
            }

            // A zoom of -1 marks a preset that was created empty or cleared by ClearPreset, so
            // going to it is refused.
            if(m_PresetPositionIndex[m_Source][presetId].Zoom == -1)
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelInfo,
                                            String.Format("VirtualPtz::GotoPreset: Preset {0} isn't set", presetId));
                return null;
            }

            ResetImmediateMovement();
            // Queued as PRESET, so the thread walks toward the stored values at the fixed motor
            // increments, taking the shorter way round for pan and tilt.
            m_MoveCommandQueue.Add(new VirtualPtzMoveCommand(PtzMoveType.PRESET,
                                                             m_PresetPositionIndex[m_Source][presetId].Pan,
                                                             m_PresetPositionIndex[m_Source][presetId].Tilt,
                                                             m_PresetPositionIndex[m_Source][presetId].Zoom));
            // Success and the refusals above all return null, so the return value does not tell
            // them apart; only the log does.
            return null;
        }

        /// <summary>
        /// Same lookups and checks as GotoPreset. The move is handed to SendInstantaneousMovement,
        /// where the speeds in Values choose between a jump and a stepped move.
        /// </summary>
        public override IPtzCommandBuffer GotoPresetInstantaneous(int presetId, Dictionary<PtzPositionElement, Int32> Values)
        {
            if(m_PresetPositionIndex.Count == 0)
            {
                LoadOrCreatePresetPositions(m_Source);
            }

            if(!m_PresetPositionIndex.ContainsKey(m_Source) || !m_PresetPositionIndex[m_Source].ContainsKey(presetId))
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelError,
                                            "VirtualPtz::GotoPresetInstantaneous: Something went wrong with the load of preset position.");
                return null;
            }

            if(m_PresetPositionIndex[m_Source][presetId].Zoom == -1)
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelInfo,
                                            String.Format("VirtualPtz::GotoPresetInstantaneous: Preset {0} isn't set", presetId));
                return null;
            }

            SendInstantaneousMovement(m_PresetPositionIndex[m_Source][presetId].Pan,
                                      m_PresetPositionIndex[m_Source][presetId].Tilt,
                                      m_PresetPositionIndex[m_Source][presetId].Zoom,
                                      Values);

            return null;
        }

        public IPtzCommandBuffer SetPreset(int presetId)
        {
            if(m_PresetPositionIndex.Count == 0)
            {
                LoadOrCreatePresetPositions(m_Source);
            }

            if(!m_PresetPositionIndex.ContainsKey(m_Source) || !m_PresetPositionIndex[m_Source].ContainsKey(presetId))
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelError,
                                            "VirtualPtz::SetPreset: Something went wrong with the load of preset position.");
                return null;
            }

            int pan, tilt, zoom;

            // The preset captures wherever the callbacks report the camera at this moment, even in
            // the middle of a move.
            m_GetPosition(out pan, out tilt);
            m_GetZoom(out zoom);

            // Normalized before storing, so a saved preset never holds a tilt strictly inside
            // 9000..27000 or a zoom outside 0..65535. The clamped zoom is never -1, so a saved
            // preset always counts as set.
            pan = CorrectPanForRange(pan);
            tilt = CorrectTiltForRange(tilt);
            zoom = CorrectZoomForRange(zoom);

            m_PresetPositionIndex[m_Source][presetId].Pan = pan;
            m_PresetPositionIndex[m_Source][presetId].Tilt = tilt;
            m_PresetPositionIndex[m_Source][presetId].Zoom = zoom;

            // Writes the changed record back through the preset's own Persist, keeping storage in
            // step with the in-memory index.
            m_PresetPositionIndex[m_Source][presetId].Persist(null);

            return null;
        }

        public IPtzCommandBuffer ClearPreset(int presetId)
        {
            if(m_PresetPositionIndex.Count == 0)
            {
                LoadOrCreatePresetPositions(m_Source);
            }

            if(!m_PresetPositionIndex.ContainsKey(m_Source) || !m_PresetPositionIndex[m_Source].ContainsKey(presetId))
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelError,
                                            "VirtualPtz::ClearPreset: Something went wrong with the load of preset position.");
                return null;
            }

            // Clearing keeps the record and its stored entry. It resets pan and tilt to 0 and zoom
            // to the -1 unset marker, so GotoPreset and GotoPresetInstantaneous refuse the preset
            // afterwards.
            m_PresetPositionIndex[m_Source][presetId].Pan = 0;
            m_PresetPositionIndex[m_Source][presetId].Tilt = 0;
            m_PresetPositionIndex[m_Source][presetId].Zoom = -1;

            m_PresetPositionIndex[m_Source][presetId].Persist(null);

            return null;
        }

        /// <summary>
        /// Keypad, raw, camera-type, focus and iris automation and status requests have no virtual
        /// counterpart; each returns null and changes nothing.
        /// </summary>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
        {
            return null;
        }

        public IPtzCommandBuffer RawCommand(string command)
        {
            return null;
        }

        public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
        {
            return null;
        }

        public PtzCommandBufferList TriggerAutoFocus()
        {
            return null;
        }

        public PtzCommandBufferList AutoFocus()
        {
            return null;
        }

        public PtzCommandBufferList AutoIris()
        {
            return null;
        }

        public PtzCommandBufferList AutoFocusOff()
        {
            return null;
        }

        public PtzCommandBufferList AutoIrisOff()
        {
            return null;
        }

        public IPtzCommandBuffer GetStatus()
        {
            return null;
        }

        public virtual PtzCommandBufferList QueryPosition()
        {
            // Starts from the jump target stored by a zero-speed instantaneous request;
            // Int32.MinValue in any of the three means no such target is in force.
            int virtualPanPosition = m_ImmediatePan, virtualTiltPosition = m_ImmediateTilt, virtualZoomPosition = m_ImmediateZoom;

            // Pan and tilt come from one callback, so if either stored value is unset both are
            // read back together; zoom is decided on its own.
            if(m_ImmediatePan == Int32.MinValue || m_ImmediateTilt == Int32.MinValue)
            {
                m_GetPosition(out virtualPanPosition, out virtualTiltPosition);
            }

            if(m_ImmediateZoom == Int32.MinValue)
            {
                m_GetZoom(out virtualZoomPosition);
            }

            // Example: after GotoPositionInstantaneous to pan 1000, tilt 500, zoom 300 with a zero
            // speed, these messages carry 1000, 500 and 300 at once, even before the thread has
            // applied the jump.
            BaseControlerMessage panMsg = new BaseControlerMessage()
            {
                m_MessageType = IPtzControlDriverMessageType.PAN,
                m_Timestamp = System.DateTime.UtcNow,
                m_Value = virtualPanPosition
            };

            BaseControlerMessage tiltMsg = new BaseControlerMessage()
            {
                m_MessageType = IPtzControlDriverMessageType.TILT,
                m_Timestamp = System.DateTime.UtcNow,
                m_Value = virtualTiltPosition
            };

            // The three messages are delivered together through OnNewVirtualMessages. The event is
            // raised with no null check, so a handler must be attached before QueryPosition is
            // called.
            BaseControlerMessage zoomMsg = new BaseControlerMessage()
            {
                m_MessageType = IPtzControlDriverMessageType.ZOOM,
                m_Timestamp = System.DateTime.UtcNow,
                m_Value = virtualZoomPosition
            };

            // Send a new message to the manager in order to emulate a position feedback

            OnNewVirtualMessages(new List<IPtzControlDriverMessage>() { panMsg, tiltMsg, zoomMsg });

            return m_CmdListPool.Checkout();
        }

        public IPtzCommandBuffer QuerySensorPosition()
        {
            return null;
        }
        /// <summary>
        /// Both spellings of the incoming-data hook exist. A virtual camera receives no bytes, so
        /// each one sets the decoded list to null.
        /// </summary>
        public virtual void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            decodedMessages = null;
        }

        public virtual void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
        {
            decodedMessages = null;
        }

        #endregion

        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, Int32> Values)
        {
            int pan, tilt, zoom;

            // The current position fills in any element that Values omits, so passing only PAN
            // keeps tilt and zoom where they are.
            m_GetPosition(out pan, out tilt);
            m_GetZoom(out zoom);

            int virtualPanPosition, virtualTiltPosition, virtualZoomPosition;

            if(!Values.TryGetValue(PtzPositionElement.PAN, out virtualPanPosition))
            {
                virtualPanPosition = pan;
            }

            if(!Values.TryGetValue(PtzPositionElement.TILT, out virtualTiltPosition))
            {
                virtualTiltPosition = tilt;
            }

            if(!Values.TryGetValue(PtzPositionElement.ZOOM, out virtualZoomPosition))
            {
                virtualZoomPosition = zoom;
            }

            // Targets are normalized like every step: for example PAN 36100 becomes 101, and TILT
            // 15000 is pushed to 9000.
            virtualPanPosition = CorrectPanForRange(virtualPanPosition);
            virtualTiltPosition = CorrectTiltForRange(virtualTiltPosition);
            virtualZoomPosition = CorrectZoomForRange(virtualZoomPosition);

            ResetImmediateMovement();

            // Queued as PRESET, so the move is stepped at the fixed increments. Speed entries in
            // Values are ignored here, unlike in GotoPositionInstantaneous.
            m_MoveCommandQueue.Add(new VirtualPtzMoveCommand(PtzMoveType.PRESET, virtualPanPosition, virtualTiltPosition, virtualZoomPosition));

            return m_CmdListPool.Checkout();
        }

        public override PtzCommandBufferList GotoPositionInstantaneous(Dictionary<PtzPositionElement, Int32> Values)
        {
            int pan, tilt, zoom;

            m_GetPosition(out pan, out tilt);
            m_GetZoom(out zoom);

            int virtualPanPosition, virtualTiltPosition, virtualZoomPosition;

            if(!Values.TryGetValue(PtzPositionElement.PAN, out virtualPanPosition))
            {
                virtualPanPosition = pan;
            }

            if(!Values.TryGetValue(PtzPositionElement.TILT, out virtualTiltPosition))
            {
                virtualTiltPosition = tilt;
            }

            if(!Values.TryGetValue(PtzPositionElement.ZOOM, out virtualZoomPosition))
            {
                virtualZoomPosition = zoom;
            }

            virtualPanPosition = CorrectPanForRange(virtualPanPosition);
            virtualTiltPosition = CorrectTiltForRange(virtualTiltPosition);
            virtualZoomPosition = CorrectZoomForRange(virtualZoomPosition);

            // Targets are filled and normalized exactly as in GotoPosition; only the hand-off
            // differs, letting speed entries in Values pick a jump or a stepped move.
            SendInstantaneousMovement(virtualPanPosition, virtualTiltPosition, virtualZoomPosition, Values);

            return m_CmdListPool.Checkout();
        }

        public virtual PtzCommandBufferList QueryVersion()
        {
            return null;
        }

        public IPtzCommandBuffer SetNorth()
        {
            return null;
        }

        public IPtzCommandBuffer ClearNorth()
        {
            return null;
        }

        /// <summary>
        /// No pan or tilt limits or step angles exist for the virtual camera; these getters report
        /// false with zeroed outputs.
        /// </summary>
        public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            LeftLimit = 0;
            RigthLimit = 0;

            return false;
        }

        public bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            UpLimit = 0;
            DownLimit = 0;

            return false;
        }

        public bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            PanStep = 0;
            TiltStep = 0;

            return false;
        }

        public int GetIrisTimeout()
        {
            return 0;
        }

        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return null;
        }

        #region Private/Protected methods
        private void ClearPresetPositionsFromDatabase(List<IPtzPresetPosition> presets)
        {
            // All removals share one ambient transaction. If any Remove throws, the exception is
            // swallowed, Complete is skipped, and disposing the scope aborts the transaction.
            using(var txScope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    foreach(var preset in presets)
                    {
                        // Each record is addressed by its Id as a string within the
                        // "PtzPresetPosition" section.
                        Service.Configuration.Remove(preset.Id.ToString(), "PtzPresetPosition", typeof(PtzPresetPositionConfiguration));
                    }

                    txScope.Complete();
                } catch
                {
                    // PROBLEM IN TRANSACTION, ROLLBACK
                }
            }
        }

        private void LoadOrCreatePresetPositions(string source)
        {
            // Reads stored presets for every source; the filter below keeps only those of the
            // requested source.
            var PresetConfiguration = Service.Configuration.RetrieveList<PtzPresetPositionConfiguration>("PtzPresetPosition");
            var knowPresets = new List<IPtzPresetPosition>();
            // New storage ids continue after the highest unique id across all sources. For
            // example, existing ids up to 40 give new records 41 through 48; with nothing stored
            // they start at 1.
            int newPresetId = PresetConfiguration.Count > 0 ? PresetConfiguration.Max(x => x.GetUniqueIdInt()) : 0;
            PtzPositionInfo ptzPositionInfo = new PtzPositionInfo{ ZoomPosition = -1 };

            // Source names compare case-insensitively, so the same source stored with a different
            // letter case shares one preset set.
            knowPresets.AddRange(PresetConfiguration.Where(x => String.Compare(source, Convert.ToString(x["Source"]), true) == 0)
                                                    .Select(x => new PtzPresetPosition(x)));

            // A source with stored presets, but not exactly MaximumNumberOfPresets of them, is
            // wiped and rebuilt. For example, 5 stored records are removed and 8 fresh empty ones
            // are created, while exactly 8 are kept as they are.
            if(knowPresets.Count > 0 && knowPresets.Count != MaximumNumberOfPresets)
            {
                ClearPresetPositionsFromDatabase(knowPresets);
                knowPresets.Clear();
                if(m_PresetPositionIndex.ContainsKey(source))
                {
                    m_PresetPositionIndex.Remove(source);
                }
            }

            // A fresh inner dictionary replaces any previous one for this source, so a reload
            // never mixes old and new entries.
            m_PresetPositionIndex[source] = new Dictionary<int, IPtzPresetPosition>();

            if(knowPresets.Count == 0)
            {
                using(var txScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        // Presets go straight into the index, so entries built before an exception
                        // stay in memory even though the transaction scope is not completed.
                        var createdPresets = m_PresetPositionIndex[source];

                        // Pre-incremented so the first new id is one past the highest existing
                        // one.
                        ++newPresetId;

                        // Each preset position is stored by its constructor as it is built, inside
                        // the transaction scope.
                        for(int i = 0; i < MaximumNumberOfPresets; ++i)
                        {
                            // The second argument is the loop index 0 through 7, and
                            // ptzPositionInfo carries zoom -1, so every created preset starts
                            // unset.
                            var preset = new PtzPresetPosition(newPresetId, i, source, ptzPositionInfo);

                            ++newPresetId;
                            // Add throws on a repeated PresetId; that exception is caught below
                            // together with storage errors.
                            createdPresets.Add(preset.PresetId, preset);
                        }

                        txScope.Complete();
                    } catch
                    {
                        // PROBLEM IN TRANSACTION, ROLLBACK
                    }
                }

                // Freshly created presets are already indexed, so there is nothing left to copy.
                return;
            }

            var newPresets = m_PresetPositionIndex[source];
            
            // Stored presets are indexed by their PresetId. A repeated PresetId among them makes
            // Add throw, and that exception reaches the caller.
            knowPresets.ForEach(x => { newPresets.Add(x.PresetId, x); });
        }

        private void SendInstantaneousMovement(int pan, int tilt, int zoom, Dictionary<PtzPositionElement, Int32> Values)
        {
            int panSpeed, tiltSpeed, zoomSpeed;

            // Missing speed entries default to the motor increments: 25 for pan and tilt, 200 for
            // zoom.
            if(!Values.TryGetValue(PtzPositionElement.PANSPEED, out panSpeed))
            {
                panSpeed = SIMULATE_MOTOR_PAN_INCREMENT;
            }

            if(!Values.TryGetValue(PtzPositionElement.TILTSPEED, out tiltSpeed))
            {
                tiltSpeed = SIMULATE_MOTOR_TILT_INCREMENT;
            }

            if(!Values.TryGetValue(PtzPositionElement.ZOOMSPEED, out zoomSpeed))
            {
                zoomSpeed = SIMULATE_MOTOR_ZOOM_INCREMENT;
            }

            // A zero in any one speed turns the whole request into a jump. For example, PANSPEED 0
            // with TILTSPEED 10 still moves pan, tilt and zoom in a single step.
            if(panSpeed == 0 || tiltSpeed == 0 || zoomSpeed == 0)
            {
                // These stored values let QueryPosition report the target before the thread has
                // applied it. They stay in force until the next movement request resets them.
                m_ImmediatePan = pan;
                m_ImmediateTilt = tilt;
                m_ImmediateZoom = zoom;
                m_MoveCommandQueue.Add(new VirtualPtzMoveCommand(PtzMoveType.ABSOLUTEINSTANT, pan, tilt, zoom));
            } else
            {
                // A stepped move clears any earlier jump target, so QueryPosition reads live
                // values while the steps are in progress.
                ResetImmediateMovement();
                // The speeds become the per-step sizes the thread passes to the increment helpers
                // for INSTANT commands.
                m_MoveCommandQueue.Add(new VirtualPtzMoveCommand(PtzMoveType.INSTANT, pan, tilt, zoom, panSpeed, tiltSpeed, zoomSpeed));
            }
        }

        private void ResetImmediateMovement()
        {
            // Int32.MinValue is the unset sentinel QueryPosition checks. Every movement request
            // calls this first, except a zero-speed jump, which sets the values instead.
            m_ImmediatePan = Int32.MinValue;
            m_ImmediateTilt = Int32.MinValue;
            m_ImmediateZoom = Int32.MinValue;
        }

        /// <summary>
        /// Answers true only once Shutdown has cleared the running flag, and false while the driver
        /// still expects the thread to run; the thread id and exception are not used.
        /// </summary>
        private bool StopVirtualPtzMovementpHandler(int threadId, Exception exception)
        {
            if(!m_VirtualPtzMovementThreadRunning)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the signed step toward the target, capped at increment in size. From 1000 to
        /// 1150 with increment 200 it gives +150 and arrives; from 1000 to 500 it gives -200. Zoom
        /// does not wrap, and equal positions give 0.
        /// </summary>
        static private int MoveVirtualZoomIncrement(int initialPosition, int targetPosition, int increment)
        {
            if(initialPosition > targetPosition)
            {
                if(initialPosition - targetPosition > increment)
                {
                    return -increment;
                } else
                {
                    return -(initialPosition - targetPosition);
                }
            } else if(initialPosition < targetPosition)
            {
                if(targetPosition - initialPosition > increment)
                {
                    return increment;
                } else
                {
                    return (targetPosition - initialPosition);
                }
            }

            return 0;
        }

        /// <summary>
        /// Steps along a circle of maxPosition + 1 positions in the shorter direction. With
        /// maxPosition 35999 and increment 25, going from 100 toward 35900 the direct gap is 35800
        /// and the wrapped gap is 36000 - 35900 + 100 = 200, so it returns -25. Going from 35900
        /// toward 100 it returns +25. Ties take the wrapped direction, and equal positions return
        /// 0.
        /// </summary>
        static private int MoveVirtualPanTiltIncrement(int initialPosition, int targetPosition, int maxPosition, int increment)
        {
            if(targetPosition > initialPosition)
            {
                // Determine best way to get to target
                int positiveSpin = targetPosition - initialPosition;
                // NegativeSpin is the distance going the other way round, through the wrap point.
                int NegativeSpin = (maxPosition + 1) - targetPosition + initialPosition;

                if(positiveSpin < NegativeSpin)
                {
                    // Positive simpler way
                    if(positiveSpin > increment)
                    {
                        return increment;
                    } else
                    {
                        return positiveSpin;
                    }
                }

                // Negative simpler way
                if(NegativeSpin > increment)
                {
                    return -increment;
                } else
                {
                    return -NegativeSpin;
                }
            } else
            {
                // Determine best way to get to target
                int positiveSpin = initialPosition - targetPosition;
                // Mirror of the branch above: here the direct route lowers the value and the
                // wrapped route raises it, so the signs of the returns are swapped.
                int NegativeSpin = (maxPosition + 1) - initialPosition + targetPosition;

                if(positiveSpin < NegativeSpin)
                {
                    // Positive simpler way
                    if(positiveSpin > increment)
                    {
                        return -increment;
                    } else
                    {
                        return -positiveSpin;
                    }
                }

                // negative simpler way
                if(NegativeSpin > increment)
                {
                    return increment;
                } else
                {
                    return NegativeSpin;
                }
            }
        }

        private void VirtualPtzMovementThread()
        {
            // Reused on every step and refreshed from the callbacks before use, so changes made to
            // the virtual camera from elsewhere are picked up.
            PtzPositionInfo position = new PtzPositionInfo();

            bool movementPending = false;

            // Holds the command being executed across iterations; it stays in force until a newer
            // command is dequeued or the movement completes.
            VirtualPtzMoveCommand currentMoveCommand = default(VirtualPtzMoveCommand);

            while(m_VirtualPtzMovementThreadRunning)
            {
                VirtualPtzMoveCommand moveCommand;
                bool receivedNewMessage;

                // if a movement is pending we want to wait a bit but we don't want to block
                // because we need to consider the possibility of an urgent cancel command
                if(movementPending)
                {
                    // While moving, TryTake returns at once. A waiting command replaces the
                    // current one immediately; otherwise the current one gets another step.
                    receivedNewMessage = m_MoveCommandQueue.TryTake(out moveCommand);
                } else
                {
                    // When idle, the thread blocks until a request or Shutdown's wake-up NONE
                    // arrives.
                    moveCommand = m_MoveCommandQueue.Take();
                    receivedNewMessage = true;
                }

                // If it s a none command which is mostly used for stopping the thread
                // Let s ignore
                if(moveCommand.PtzMoveType == PtzMoveType.NONE && !movementPending)
                {
                    // Only an idle NONE is skipped. When TryTake finds nothing, moveCommand is the
                    // default struct, but receivedNewMessage is false, so it never replaces
                    // currentMoveCommand.
                    continue;
                }

                // If there is a new command we want to store the new command
                if(receivedNewMessage)
                {
                    // m_LogsActive is false, so this trace and the two below are not written.
                    if (m_LogsActive)
                        IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelDebug,
                                                    String.Format("PtzManager::VirtualPtzMovementThread: Received new data! ptz move type: {0}/Zoom: {1}/Pan: {2}/Tilt: {3}",
                                                                  moveCommand.PtzMoveType, moveCommand.Zoom, moveCommand.Pan, moveCommand.Tilt));

                    // Save this movement until completion of the movement
                    currentMoveCommand = moveCommand;
                }

                // Cleared on every step; the second switch sets it again only if the current
                // command still has work, so the |= there act as plain assignments.
                movementPending = false;

                // Get the current position and zoom of the camera

                m_GetZoom(out position.ZoomPosition);
                m_GetPosition(out position.PanPosition, out position.TiltPosition);

                if(m_LogsActive)
                    IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelDebug,
                                                String.Format("PtzManager::VirtualPtzMovementThread: Executing a new increment: ptz move type: {0}/Zoom: {1}/Pan: {2}/Tilt: {3}",
                                                                  currentMoveCommand.PtzMoveType, currentMoveCommand.Zoom, currentMoveCommand.Pan, currentMoveCommand.Tilt));

                // NONE has no case. A NONE dequeued mid-movement becomes the current command,
                // reaches default, logs a warning and continues with movementPending false, so
                // motion stops and the thread returns to a blocking wait without sleeping.
                switch(currentMoveCommand.PtzMoveType)
                {
                    // Fixed increments of 200 for zoom and 25 for pan and tilt per step; for
                    // example, zoom from 0 to 1000 takes 5 steps.
                    case PtzMoveType.PRESET:    // Simulate a continuous move with normal increment
                        position.ZoomPosition += MoveVirtualZoomIncrement(position.ZoomPosition, currentMoveCommand.Zoom, SIMULATE_MOTOR_ZOOM_INCREMENT);
                        position.TiltPosition += MoveVirtualPanTiltIncrement(position.TiltPosition, currentMoveCommand.Tilt, 35999, SIMULATE_MOTOR_PAN_INCREMENT);
                        position.PanPosition += MoveVirtualPanTiltIncrement(position.PanPosition, currentMoveCommand.Pan, 35999, SIMULATE_MOTOR_TILT_INCREMENT);
                        break;
                    // The command values are per-step deltas. A pan speed of 40 with RightMove,
                    // converted to -20, moves pan by -20 on every tick.
                    case PtzMoveType.CONTINUOUS:                        
                        // Simulate a step movement
                        position.ZoomPosition += currentMoveCommand.Zoom;
                        position.PanPosition += currentMoveCommand.Pan;
                        position.TiltPosition += currentMoveCommand.Tilt;
                        break;
                    // The jump target is applied in a single step.
                    case PtzMoveType.ABSOLUTEINSTANT:
                        position.ZoomPosition = currentMoveCommand.Zoom;
                        position.PanPosition = currentMoveCommand.Pan;
                        position.TiltPosition = currentMoveCommand.Tilt;
                        break;
                    // Like PRESET, but the step sizes come from the speeds carried in the command.
                    case PtzMoveType.INSTANT:                        
                        // Simulate a continuous move with normal increment
                        position.ZoomPosition += MoveVirtualZoomIncrement(position.ZoomPosition, currentMoveCommand.Zoom, currentMoveCommand.ZoomSpeed);
                        position.TiltPosition += MoveVirtualPanTiltIncrement(position.TiltPosition, currentMoveCommand.Tilt, 35999, currentMoveCommand.TiltSpeed);
                        position.PanPosition += MoveVirtualPanTiltIncrement(position.PanPosition, currentMoveCommand.Pan, 35999, currentMoveCommand.PanSpeed);
                        break;
                    default:
                        IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelWarning,
                                                String.Format("PtzManager::VirtualPtzMovementThread: unsuported ptz move type: {0}", currentMoveCommand.PtzMoveType));
                        continue;
                }

                // The range correction after each step wraps pan and tilt, keeps tilt out of the
                // blocked band and clamps zoom; without it a continuous pan would run past 35999.
                position.ZoomPosition = CorrectZoomForRange(position.ZoomPosition);
                position.PanPosition = CorrectPanForRange(position.PanPosition);
                position.TiltPosition = CorrectTiltForRange(position.TiltPosition);

                if(m_LogsActive)
                    IonLogger.GetInstance().Log(TraceModule.TraceModulePtzManager, TraceLevel.TraceLevelDebug,
                                                String.Format("PtzManager::VirtualPtzMovementThread: Updated Cmd Zoom: {0}/Pan: {1}/Tilt: {2}",
                                                                  position.ZoomPosition, position.PanPosition, position.TiltPosition));
    
                // Send the new movement
                m_SetZoom(position.ZoomPosition);
                m_SetPosition(position.PanPosition, position.TiltPosition);                

                // Ask for a new simulated movement
                switch(currentMoveCommand.PtzMoveType)
                {
                    case PtzMoveType.PRESET:
                        // A preset move keeps stepping until all three values equal the target
                        // exactly.
                        movementPending |= position.ZoomPosition != currentMoveCommand.Zoom || position.PanPosition != currentMoveCommand.Pan ||
                                           position.TiltPosition != currentMoveCommand.Tilt;
                        break;
                    case PtzMoveType.CONTINUOUS:
                        // A continuous zoom goes on until it is clamped at 0 or 65535. Pan and
                        // tilt never finish on their own, because they wrap, so they run until a
                        // new command arrives, for example a stop that converts to 0.
                        movementPending |= position.ZoomPosition != UInt16.MaxValue && position.ZoomPosition != 0 && currentMoveCommand.Zoom != 0;
                        movementPending |= currentMoveCommand.Pan != 0;
                        movementPending |= currentMoveCommand.Tilt != 0;
                        break;
                    case PtzMoveType.ABSOLUTEINSTANT:
                        // A jump is finished after its one step.
                        movementPending = false;
                        break;
                    case PtzMoveType.INSTANT:
                        // Same completion rule as PRESET, so an INSTANT move ends only when every
                        // value reaches its target.
                        movementPending |= position.ZoomPosition != currentMoveCommand.Zoom || position.PanPosition != currentMoveCommand.Pan ||
                                           position.TiltPosition != currentMoveCommand.Tilt;
                        break;
                }

                // The sleep sets the step rate at about 100 steps per second at most, so a preset
                // pan at 25 per step covers roughly 2500 units a second.
                Thread.Sleep(VIRTUAL_MOVEMENT_TIME_UNIT);
            }
        }
        /// <summary>
        /// Zoom-only form: pan and tilt start at 0 with PtzMoveCommand.None, so only the zoom flags
        /// and the zoom divider matter.
        /// </summary>
        static public void ConvertCommandToVirtualCommand(ref int zoom, PtzZoomCommand zoomCommand)
        {
            int pan = 0;
            int tilt = 0;

            ConvertCommandToVirtualCommand(ref pan, ref tilt, ref zoom, PtzMoveCommand.None, zoomCommand);
        }

        /// <summary>
        /// Turns a speed plus direction flags into a signed per-step delta. RightMove negates pan,
        /// then HorizontalStop or LeftMove forces it to 0; DownMove negates tilt, then VerticalStop
        /// or UpMove forces 0; WideZoom negates zoom, then ZoomStop or TeleZoom forces 0.
        /// </summary>
        static public void ConvertCommandToVirtualCommand(ref int pan, ref int tilt, ref int zoom, PtzMoveCommand moveCommand, PtzZoomCommand zoomCommand)
        {
            if(moveCommand.HasFlag(PtzMoveCommand.RightMove))
            {
                pan = -pan;
            }

            // This check comes after the negation, so a zeroing flag wins when both kinds are set.
            if(moveCommand.HasFlag(PtzMoveCommand.HorizontalStop) || moveCommand.HasFlag(PtzMoveCommand.LeftMove))
            {
                pan = 0;
            }

            if(moveCommand.HasFlag(PtzMoveCommand.DownMove))
            {
                tilt = -tilt;
            }

            if(moveCommand.HasFlag(PtzMoveCommand.VerticalStop) || moveCommand.HasFlag(PtzMoveCommand.UpMove))
            {
                tilt = 0;
            }

            if(zoomCommand.HasFlag(PtzZoomCommand.WideZoom))
            {
                zoom = -zoom;
            }

            if(zoomCommand.HasFlag(PtzZoomCommand.ZoomStop) || zoomCommand.HasFlag(PtzZoomCommand.TeleZoom))
            {
                zoom = 0;
            }

            // Integer division truncates toward zero, so a pan or tilt speed of 1 or -1 becomes 0
            // and produces no movement, while 40 becomes 20. The zoom divider of 1 leaves zoom
            // unchanged.
            pan /= CONTINOUS_MOVEMENT_PAN_DIVIDER;
            tilt /= CONTINOUS_MOVEMENT_TILT_DIVIDER;
            zoom /= CONTINOUS_MOVEMENT_ZOOM_DIVIDER;
        }

        /// <summary>
        /// Clamps to 0..65535: 70000 becomes 65535 and -5 becomes 0. The CONTINUOUS completion
        /// check compares against the same upper bound.
        /// </summary>
        private int CorrectZoomForRange(int zoom)
        {
            if(zoom > UInt16.MaxValue)
            {
                zoom = UInt16.MaxValue;
            } else if(zoom < 0)
            {
                zoom = 0;
            }

            return zoom;
        }

        /// <summary>
        /// Wraps once by 35999: 36010 becomes 11 and -10 becomes 35989. Only a single correction is
        /// applied, so a value more than 35999 outside the range is still outside afterwards.
        /// </summary>
        private int CorrectPanForRange(int pan)
        {
            if(pan > 35999)
            {
                pan = pan - 35999;
            } else if(pan < 0)
            {
                pan = pan + 35999;
            }

            return pan;
        }

        /// <summary>
        /// Wraps like pan, then moves any value strictly between 9000 and 27000 to an edge of that
        /// band. For example, 12000 becomes 9000 and 18000 becomes 27000, while 9000 and 27000
        /// themselves are kept.
        /// </summary>
        private int CorrectTiltForRange(int tilt)
        {
            if(tilt > 35999)
            {
                tilt = tilt - 35999;
            } else if(tilt < 0)
            {
                tilt = tilt + 35999;
            }

            if(tilt > LOWER_BLOCK_TILT && tilt < UPPER_BLOCK_TILT)
            {
                if(tilt < MIDDLE_TILT)
                    tilt = LOWER_BLOCK_TILT;
                else
                    tilt = UPPER_BLOCK_TILT;
            }

            return tilt;
        }
        #endregion

        #region Event Declaration
        /// <summary>
        /// Raised only by QueryPosition, with pan, tilt and zoom messages standing in for the
        /// position replies a real device would send.
        /// </summary>
        public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;
        #endregion

        #region Private/Protected structures
        /// <summary>
        /// Immutable request record carried through the queue. Being a struct, each queued value is
        /// a copy, so later requests cannot alter one already queued.
        /// </summary>
        private struct VirtualPtzMoveCommand
        {
            /// <summary>
            /// This form sets the speeds to -1. Only INSTANT reads them, and INSTANT is always
            /// queued through the seven-argument form.
            /// </summary>
            public VirtualPtzMoveCommand(PtzMoveType ptzMoveType, int pan, int tilt, int zoom)
            {
                m_PtzMoveType = ptzMoveType;
                m_Pan = pan;
                m_Tilt = tilt;
                m_Zoom = zoom;
                m_PanSpeed = -1;
                m_TiltSpeed = -1;
                m_ZoomSpeed = -1;
            }

            public VirtualPtzMoveCommand(PtzMoveType ptzMoveType, int pan, int tilt, int zoom, int panSpeed, int tiltSpeed, int zoomSpeed)
            {
                m_PtzMoveType = ptzMoveType;
                m_Pan = pan;
                m_Tilt = tilt;
                m_Zoom = zoom;
                m_PanSpeed = panSpeed;
                m_TiltSpeed = tiltSpeed;
                m_ZoomSpeed = zoomSpeed;
            }

            private readonly PtzMoveType m_PtzMoveType;
            private readonly int m_Pan;
            private readonly int m_Tilt;
            private readonly int m_Zoom;
            private readonly int m_PanSpeed;
            private readonly int m_TiltSpeed;
            private readonly int m_ZoomSpeed;

            public PtzMoveType PtzMoveType { get { return m_PtzMoveType; } }
            public int Pan { get { return m_Pan; } }
            public int Tilt { get { return m_Tilt; } }
            public int Zoom { get { return m_Zoom; } }
            public int PanSpeed { get { return m_PanSpeed; } }
            public int TiltSpeed { get { return m_TiltSpeed; } }
            public int ZoomSpeed { get { return m_ZoomSpeed; } }
        }
        #endregion

        #region Private/Protected members
        protected uint m_PtzId = 1;

        /// <summary>
        /// Milliseconds the movement thread sleeps after each step.
        /// </summary>
        public const int VIRTUAL_MOVEMENT_TIME_UNIT    = 10; // mS

        /// <summary>
        /// Per-step sizes used by PRESET moves and as default INSTANT speeds. Pan and tilt share
        /// the 0..35999 scale used by the range corrections.
        /// </summary>
        public const int SIMULATE_MOTOR_PAN_INCREMENT  = 25;
        public const int SIMULATE_MOTOR_TILT_INCREMENT = 25;
        public const int SIMULATE_MOTOR_ZOOM_INCREMENT = 200;     

        /// <summary>
        /// Applied by ConvertCommandToVirtualCommand with integer division, halving continuous pan
        /// and tilt speeds.
        /// </summary>
        public const int CONTINOUS_MOVEMENT_PAN_DIVIDER  = 2;
        public const int CONTINOUS_MOVEMENT_TILT_DIVIDER = 2;
        public const int CONTINOUS_MOVEMENT_ZOOM_DIVIDER = 1;

        /// <summary>
        /// Tilt values strictly between LOWER_BLOCK_TILT and UPPER_BLOCK_TILT are blocked by
        /// CorrectTiltForRange, and MIDDLE_TILT decides which edge they snap to.
        /// </summary>
        public const int UPPER_BLOCK_TILT = 27000;
        public const int LOWER_BLOCK_TILT = 9000;
        public const int MIDDLE_TILT      = 18000;

        /// <summary>
        /// Together with m_HigherPresetId this bounds the eight preset ids 0..7.
        /// </summary>
        private int m_LowerPresetId = 0;

        private int m_HigherPresetId = 7;

        /// <summary>
        /// Unbounded producer-consumer queue: request methods add from caller threads, and the
        /// movement thread is the only taker. BlockingCollection defaults to a ConcurrentQueue, so
        /// commands are taken in arrival order.
        /// </summary>
        private BlockingCollection<VirtualPtzMoveCommand> m_MoveCommandQueue = new BlockingCollection<VirtualPtzMoveCommand>();

        private int m_VirtualPtzMovementThreadId = -1;

        // Thread/Stream Management
        private IThreadManager m_ThreadManager;

        /// <summary>
        /// Written by Initialize and Shutdown and read by the movement thread; Shutdown's queued
        /// NONE is what lets a thread blocked in Take see the change.
        /// </summary>
        private bool m_VirtualPtzMovementThreadRunning = false;

        /// <summary>
        /// Delegates that read the simulated position and zoom, supplied to the constructor.
        /// </summary>
        private GetZoomDelegate<Int32> m_GetZoom;
        private GetPositionDelegate<Int32, Int32> m_GetPosition;

        /// <summary>
        /// Delegates that write the simulated position and zoom, supplied to the constructor.
        /// </summary>
        private Action<Int32> m_SetZoom;
        private Action<Int32, Int32> m_SetPosition;

        /// <summary>
        /// Keyed by source name, then by PresetId. It is null until Initialize creates it, and each
        /// Initialize empties it so presets reload on the next preset call.
        /// </summary>
        Dictionary<String, Dictionary<int, IPtzPresetPosition>> m_PresetPositionIndex;

        /// <summary>
        /// Jump target held for QueryPosition; Int32.MinValue means unset.
        /// </summary>
        private int m_ImmediatePan = Int32.MinValue;
        private int m_ImmediateTilt = Int32.MinValue;
        private int m_ImmediateZoom = Int32.MinValue;
        /// <summary>
        /// Nothing in the class sets this to true, so the debug traces in the movement thread stay
        /// off.
        /// </summary>
        private bool m_LogsActive = false;
        #endregion
    }
}
