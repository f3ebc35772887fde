/*
 * Turns preset, payload, position, status, version, north, tour and custom-command requests for
 * PTZ sources into PtzCommand objects. Each command is checked out of m_PtzCommandPool,
 * initialized with a type and arguments, and appended to m_PtzCommandQueue under
 * m_CommandQueueLockObject. Preset ids of 1000 and above address payload presets, which go through
 * the PayloadManager service as a zero-based payload index and the id modulo 1000. The position
 * and version queries read cached driver messages from the source's SerialDataProcessor. When
 * those are missing or stale, they queue a query and block until a reply arrives or a timeout
 * passes. Whenever the preset-index lock is held together with another lock, it is taken first.
 */
using System;
using System.Collections.Generic;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using System.IO.Ports;
using System.Transactions;

namespace Ion.Services.Ports.Ptz
{
    public partial class PtzManager : BaseService, IPtzManager
    {
        #region IPayloadControl Members
        /// <summary>
        /// Queues a label change only when a processor is registered under the payload's synthetic
        /// source key; otherwise the request is silently dropped. The processor-index lock is
        /// released before the queue lock is taken, so the two are never held together here.
        /// </summary>
        public void SetPayloadParameterLabel(int payloadId, int parameterId, string label)
        {
            PtzProcessorInfo proc = null;
            // The key is built from the payload id with a fixed ":0" suffix; for example,
            // payloadId 3 gives "payload_3:0".
            string source = string.Format("payload_{0}:0", payloadId);

            lock (m_ProcessorIndexLockObject)
            {
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    proc = m_ProcessorInfoIndex[source];
                }
            }

            if (proc != null)
            {
                lock (m_CommandQueueLockObject)
                {
                    PtzCommand cmd = m_PtzCommandPool.Checkout();
                    cmd.Initialize(PtzCommandType.SetPayloadParameterLabel, payloadId, parameterId, label);
                    m_PtzCommandQueue.Enqueue(cmd);
                }
            }
        }

        /// <summary>
        /// Works like SetPayloadParameterLabel, but queues a 16-bit value instead of a label. An
        /// unregistered payload drops the request without any error.
        /// </summary>
        public void SetPayloadParameterValue(int payloadId, int parameterId, ushort value)
        {
            PtzProcessorInfo proc = null;
            string source = string.Format("payload_{0}:0", payloadId);
            lock (m_ProcessorIndexLockObject)
            {
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    proc = m_ProcessorInfoIndex[source];
                }
            }

            if (proc != null)
            {
                lock (m_CommandQueueLockObject)
                {
                    PtzCommand cmd = m_PtzCommandPool.Checkout();
                    cmd.Initialize(PtzCommandType.SetPayloadParameterValue, payloadId, parameterId, value);
                    m_PtzCommandQueue.Enqueue(cmd);
                }
            }
        }
        #endregion

        #region IPtzControl Members

        /// <summary>
        /// Both public overloads pass InTour as false, so a direct request always stops any tour
        /// running on the source before moving.
        /// </summary>
        public void GotoPreset( string source, int presetId )
        {
            GotoPreset( source, presetId, false, null );
        }

        public void GotoPreset( string source, int presetId, Dictionary<PtzPositionElement, int> values )
        {
            GotoPreset( source, presetId, false, values );
        }

        /// <summary>
        /// With InTour set to true, this moves to a preset without stopping the tour that is
        /// running on the source.
        /// </summary>
        private void GotoPreset( string source, int presetId, bool InTour )
        {
            GotoPreset( source, presetId, InTour, null );
        }

        /// <summary>
        /// Routes the request in one of three ways. Ids of 1000 and above go straight to the
        /// payload. Ids below 1000 must exist in m_PresetIndex for this source, or nothing is
        /// queued at all. A preset whose override points at a payload preset calls that preset on
        /// the override source instead. Overrides below 1000 still queue a GotoPreset for this
        /// source.
        /// </summary>
        private void GotoPreset( string source, int presetId, bool InTour, Dictionary<PtzPositionElement, int> values )
        {
            if( !InTour )
            {
                StopTour( source );
            }

            // For example, presetId 1003 is a payload preset and never looks at m_PresetIndex.
            if( presetId >= 1000 )
            {
                CallPayloadPreset( source, presetId );
            }
            else
            {
                // CallPayloadPreset can run while this lock is held, and it then takes the queue
                // lock, which keeps the preset-then-queue ordering.
                lock( m_PresetIndexLockObject )
                {
                    Dictionary<int, IPtzPreset> presetIndex;
                    IPtzPreset preset;

                    if( m_PresetIndex.TryGetValue( source, out presetIndex ) &&
                    presetIndex.TryGetValue( presetId, out preset ) )
                    {
                        // The redirect uses the override's own source and id, and returns before
                        // any command is queued for the original source.
                        if( preset.OverridePresetId != -1 && preset.OverridePresetId >= 1000 )
                        {
                            CallPayloadPreset( preset.OverridePresetSource, preset.OverridePresetId );
                            return;
                        }

                        lock( m_CommandQueueLockObject )
                        {
                            PtzCommand cmd = m_PtzCommandPool.Checkout();
                            cmd.Initialize( PtzCommandType.GotoPreset, source, presetId, values );
                            m_PtzCommandQueue.Enqueue( cmd );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the payload through the "PayloadManager" service. A missing service or payload
        /// returns silently. An unknown preset on an existing payload throws E_INVALID_ARGUMENT
        /// instead. GetPreset receives the full id, while the queued command carries Id - 1 and
        /// presetId % 1000. For example, payload Id 2 with preset 1005 queues the arguments 1 and
        /// 5.
        /// </summary>
        private void CallPayloadPreset( string source, int presetId )
        {
            IPayloadManager payloadManager = ServiceManager.GetInstance( ).GetService( "PayloadManager" ) as IPayloadManager;

            if( payloadManager != null )
            {
                IPayload payload = payloadManager.GetPayload( source );

                if( payload != null )
                {
                    if( payload.GetPreset( presetId ) == null )
                    {
                        throw new IonException( "E_INVALID_ARGUMENT" );
                    }

                    lock( m_CommandQueueLockObject )
                    {
                        PtzCommand cmd = m_PtzCommandPool.Checkout();
                        cmd.Initialize( PtzCommandType.GotoPayloadPreset, payload.Id - 1, presetId % 1000 );
                        m_PtzCommandQueue.Enqueue( cmd );
                    }
                }
            }
        }

        /// <summary>
        /// Stores a preset with no override (-1), an empty override source and an empty name.
        /// </summary>
        public bool SetPreset( string source, int presetId )
        {
            return SetPreset( source, presetId, -1, string.Empty, string.Empty );
        }

        /// <summary>
        /// Same as the two-argument form, but the given name is stored.
        /// </summary>
        public bool SetPreset( string source, int presetId, string name )
        {
            return SetPreset( source, presetId, -1, string.Empty, name );
        }

        /// <summary>
        /// Exceptions are caught inside the TransactionScope, logged, and turned into a false
        /// result. In that case Complete is skipped, so the ambient transaction that Persist runs
        /// in is rolled back when the scope is disposed. An unknown preset or a missing
        /// PayloadManager changes nothing and still returns true.
        /// </summary>
        public bool SetPreset( string source, int presetId, int overridePresetId, string overridePresetSource, string name )
        {
            using( TransactionScope scope = new TransactionScope() )
            {
                try
                {
                    lock( m_PresetIndexLockObject )
                    {
                        // Payload presets only get a new name: it is persisted, then
                        // SetPayloadPreset is queued with the zero-based payload index and id %
                        // 1000. Override arguments are ignored on this path.
                        if( presetId >= 1000 ) // it is a payload preset
                        {
                            IPayloadManager payloadManager = ServiceManager.GetInstance( ).GetService( "PayloadManager" ) as IPayloadManager;

                            if( payloadManager != null )
                            {
                                IPayload payload = payloadManager.GetPayload( source );
                                // The preset must already exist on the payload; an unknown id
                                // becomes E_INVALID_ARGUMENT, which the catch below turns into
                                // false.
                                IPtzPreset payloadPreset = payload.GetPreset( presetId );
                                if( payloadPreset == null ) throw new IonException( "E_INVALID_ARGUMENT" );

                                payloadPreset.PresetName = name;
                                payloadPreset.Persist( null );

                                lock( m_CommandQueueLockObject )
                                {
                                    PtzCommand cmd = m_PtzCommandPool.Checkout();
                                    cmd.Initialize( PtzCommandType.SetPayloadPreset, payload.Id - 1, presetId % 1000, name );
                                    m_PtzCommandQueue.Enqueue( cmd );
                                }
                            }
                        }
                        else
                        {
                            // Local presets follow two rules. The device must allow preset
                            // creation, and the id must not exceed the driver's
                            // HighestProgrammablePresetId. Either failure becomes an exception and
                            // a false result.
                            PtzProcessorInfo procInfo = null;

                            if( m_ProcessorInfoIndex.ContainsKey( source ) )
                            {
                                lock( m_ProcessorIndexLockObject )
                                {
                                    procInfo = m_ProcessorInfoIndex[ source ];
                                }
                            }

                            // do not save if the BypassPresetCreation flag is set on the device
                            if( procInfo != null && procInfo.VideoPtz != null && procInfo.VideoPtz.BypassPresetCreation )
                            {
                                throw new IonException( "E_INVALID_ARGUMENT" );
                            }

                            // check if we are dealing with a non programmable preset
                            if( presetId > procInfo.PtzControlDriver.HighestProgrammablePresetId ) throw new IonException( "E_INVALID_ARGUMENT" );

                            Dictionary<int, IPtzPreset> presetIndex;
                            IPtzPreset preset;

                            // This method never creates entries. Only presets already present in
                            // m_PresetIndex for the source are marked configured and given the
                            // name and override fields.
                            if( m_PresetIndex.TryGetValue( source, out presetIndex ) &&
                            presetIndex.TryGetValue( presetId, out preset ) )
                            {
                                // The record is persisted before any device command is queued, so
                                // a failed Persist leaves the queue untouched.
                                preset.IsConfigured = true;
                                preset.PresetName = name;
                                preset.OverridePresetId = overridePresetId;
                                preset.OverridePresetSource = overridePresetSource;
                                preset.Persist( null );

                                if( preset.OverridePresetId == -1 ) // if it is an override preset is doesn't need to store a preset in vision-z, or another video device. it simply calls the preset on another device
                                {
                                    lock( m_CommandQueueLockObject )
                                    {
                                        PtzCommand cmd = m_PtzCommandPool.Checkout();
                                        cmd.Initialize( PtzCommandType.SetPreset, source, presetId );
                                        m_PtzCommandQueue.Enqueue( cmd );
                                    }
                                }
                            }
                        }
                    }
                    // Complete is reached only when every step above succeeded, which commits the
                    // persisted preset changes.
                    scope.Complete( );
                }
                catch( Exception e )
                {
                    m_Logger.Log( TraceModule.VIDEOPTZMANAGER, TraceLevel.ERROR, e.ToString( ) );
                    // A false result can also mean the preset record was rolled back even though
                    // the request itself was valid.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Auto-allocates a preset slot. It takes the first unconfigured preset in the order the
        /// source's index enumerates, then saves it under the name. Returns -1 when the processor
        /// or preset index is unknown, when no slot is free, or when saving fails. Example: presets
        /// 1, 2 and 3 with 1 and 2 configured and a highest programmable id of 64 returns 3.
        /// </summary>
        public int SetPreset( string source, string name )
        {
            int presetId = -1;
            PtzProcessorInfo procInfo = null;

            lock( m_ProcessorIndexLockObject )
            {
                if( m_ProcessorInfoIndex.ContainsKey( source ) )
                {
                    lock( m_ProcessorIndexLockObject )
                    {
                        procInfo = m_ProcessorInfoIndex[ source ];
                    }
                }
            }

            // An unknown processor skips the search and returns the initial -1.
            if( procInfo != null )
            {
                lock( m_PresetIndexLockObject )
                {
                    Dictionary<int, IPtzPreset> presetIndex;

                    if( m_PresetIndex.TryGetValue( source, out presetIndex ) )
                    {
                        foreach( IPtzPreset preset in presetIndex.Values )
                        {
                            if( !preset.IsConfigured )
                            {
                                // The search stops at the first unconfigured preset even when its
                                // id is above the programmable limit. Later presets are not tried,
                                // and -1 is returned.
                                if( preset.PresetId > procInfo.PtzControlDriver.HighestProgrammablePresetId )
                                    break;
                                presetId = preset.PresetId;
                                break;
                            }
                        }

                        if( presetId == -1 )
                        {
                            return -1;
                        }
                        // This call re-enters m_PresetIndexLockObject on the same thread; Monitor
                        // locks are re-entrant, so it does not block.
                        if( !SetPreset( source, presetId, name ) )
                        {
                            return -1;
                        }
                    }
                }
            }

            return presetId;
        }

        /// <summary>
        /// Rejects payload ids (1000 and above) with E_INVALID_ARGUMENT. A known preset is reset to
        /// unnamed and unconfigured, its override is cleared, and the change is persisted. A
        /// Persist failure is only logged. A ClearPreset device command is still queued for unknown
        /// presets and after a logged failure. It is skipped only for presets that had an override.
        /// </summary>
        public void ClearPreset( string source, int presetId )
        {
            bool resetPresetAssignmentInDriver = false;

            if( presetId >= 1000 ) throw new IonException( "E_INVALID_ARGUMENT" );

            Dictionary<int, IPtzPreset> presetIndex;
            IPtzPreset preset;

            if( m_PresetIndex.TryGetValue( source, out presetIndex ) &&
            presetIndex.TryGetValue( presetId, out preset ) )
            {
                // Start a transaction
                using( TransactionScope scope = new TransactionScope() )
                {
                    try
                    {
                        preset.PresetName = string.Empty;
                        preset.IsConfigured = false;
                        // SetPreset queued no device SetPreset for override presets, so clearing
                        // one needs no device command either. The flag set here suppresses the
                        // ClearPreset below.
                        if( preset.OverridePresetId >= 0 ) // we are clearing an override preset thus removing the preset from the device
                        {
                            resetPresetAssignmentInDriver = true;
                        }
                        // The override state is read into the flag before this reset, since after
                        // it every cleared preset looks like a plain one.
                        preset.OverridePresetId = -1;
                        preset.Persist( null );
                        scope.Complete( );
                    }
                    catch( Exception e )
                    {
                        m_Logger.Log( TraceModule.VIDEOPTZMANAGER, TraceLevel.ERROR, e.ToString( ) );
                    }
                }
            }
            if( !resetPresetAssignmentInDriver )
            {
                lock( m_CommandQueueLockObject )
                {
                    PtzCommand cmd = m_PtzCommandPool.Checkout();
                    cmd.Initialize( PtzCommandType.ClearPreset, source, presetId );
                    m_PtzCommandQueue.Enqueue( cmd );
                }
            }
        }

        /// <summary>
        /// Queues the keypad command list as one command; the list is passed by reference, not
        /// copied here.
        /// </summary>
        public void SendKeyPadCommand( string source, List<PtzKeyPadCommand> keypadCommands )
        {
            lock( m_CommandQueueLockObject )
            {
                PtzCommand cmd = m_PtzCommandPool.Checkout();
                cmd.Initialize( PtzCommandType.SendKeyPadCommand, source, keypadCommands );
                m_PtzCommandQueue.Enqueue( cmd );
            }
        }

        /// <summary>
        /// Queues a camera-type change for the source without checking that the source is known.
        /// </summary>
        public void SetCameraType( string source, PtzCameraType cameraType )
        {
            lock( m_CommandQueueLockObject )
            {
                PtzCommand cmd = m_PtzCommandPool.Checkout();
                cmd.Initialize( PtzCommandType.SetCameraType, source, cameraType );
                m_PtzCommandQueue.Enqueue( cmd );
            }
        }
        #endregion

        #region IPtzManager Members

        /// <summary>
        /// Only one QueryPosition per source is kept in the queue. A newer request replaces the
        /// source's queued one in place, keeping its position in the queue, so continuous polling
        /// cannot make the queue grow.
        /// </summary>
        public void QueryPosition( string source )
        {
            // we don't care if the source already has a QueryPosition in the queue, the device is polled continuously and we always need the latest information
            try
            {
                // The replacement command is checked out before the scan. The source match in
                // m_Args[0] is case-insensitive. Example: with [GotoPreset cam1, QueryPosition
                // CAM1, SetNorth cam1] queued, QueryPosition("cam1") replaces index 1, and the
                // queue length stays at 3.
                lock( m_CommandQueueLockObject )
                {
                    PtzCommand cmd = m_PtzCommandPool.Checkout();
                    cmd.Initialize( PtzCommandType.QueryPosition, source );

                    for( int i = 0; i < m_PtzCommandQueue.Count; i++ )
                    {
                        if( i > m_PtzCommandQueue.Count ) break;

                        if( m_PtzCommandQueue[ i ].m_CommandType == PtzCommandType.QueryPosition && string.Compare( (String)m_PtzCommandQueue[ i ].m_Args[ 0 ], source, true ) == 0 )
                        {
                            if( m_LogsActive )
                                m_Logger.Log( TraceModule.VIDEOPTZMANAGER, TraceLevel.DEBUG, "PtzManager::QueryPosition: new command found, replacing the old QueryPosition command" );
                            m_PtzCommandQueue.ReplaceItem( i, cmd );
                            return;
                        }
                    }
                    m_PtzCommandQueue.Enqueue( cmd );
                }
            }
            catch( Exception e )
            {
                // Any exception while scanning or queueing is logged, and the request is dropped
                // without notifying the caller.
                m_Logger.Log( TraceModule.VIDEOPTZMANAGER, TraceLevel.ERROR, e.ToString( ) );
            }
        }

        /// <summary>
        /// GetStatus is deduplicated the same way. It is also skipped completely when a
        /// QueryPosition of the same source is already queued, because that reply updates the
        /// status. Whichever of the two appears first in the queue decides the outcome.
        /// </summary>
        public void GetStatus( string source )
        {
            // we don't care if the source already has a GetStatus in the queue, the device is polled continuously and we always need the latest information
            try
            {
                // Example: with [QueryPosition cam1, GetStatus cam1] queued, GetStatus("cam1")
                // meets the QueryPosition at index 0 and returns without changes. With the order
                // reversed, index 0 is the GetStatus and is replaced.
                lock( m_CommandQueueLockObject )
                {
                    PtzCommand cmd = m_PtzCommandPool.Checkout();
                    cmd.Initialize( PtzCommandType.GetStatus, source );
                    for( int i = 0; i < m_PtzCommandQueue.Count; i++ )
                    {
                        if( i > m_PtzCommandQueue.Count ) break;

                        if( m_PtzCommandQueue[ i ].m_CommandType == PtzCommandType.GetStatus && string.Compare( (String)m_PtzCommandQueue[ i ].m_Args[ 0 ], source, true ) == 0 )
                        {
                            if( m_LogsActive )
                                m_Logger.Log( TraceModule.VIDEOPTZMANAGER, TraceLevel.DEBUG, "PtzManager::GetStatus: new command found, replacing the old GetStatus command" );
                            m_PtzCommandQueue.ReplaceItem( i, cmd );
                            return;
                        }
                        if( m_PtzCommandQueue[ i ].m_CommandType == PtzCommandType.QueryPosition && string.Compare( (String)m_PtzCommandQueue[ i ].m_Args[ 0 ], source, true ) == 0 )
                        {
                            if( m_LogsActive )
                                m_Logger.Log( TraceModule.VIDEOPTZMANAGER, TraceLevel.DEBUG, "PtzManager::GetStatus: doing nothing, QueryPosition command will update the status" );
                            return;
                        }
                    }
                    m_PtzCommandQueue.Enqueue( cmd );
                }
            }
            catch( Exception e )
            {
                m_Logger.Log( TraceModule.VIDEOPTZMANAGER, TraceLevel.ERROR, e.ToString( ) );
            }
        }

        /// <summary>
        /// Unlike QueryPosition and GetStatus, version queries are not deduplicated; every call
        /// appends a new command.
        /// </summary>
        public void QueryVersion( string source )
        {
            lock( m_CommandQueueLockObject )
            {
                PtzCommand cmd = m_PtzCommandPool.Checkout();
                cmd.Initialize( PtzCommandType.QueryVersion, source );
                m_PtzCommandQueue.Enqueue( cmd );
            }
        }

        /// <summary>
        /// Linear scan under the processor-index lock that returns the Source of the first
        /// processor whose PtzId matches, or null when none does.
        /// </summary>
        public string GetSourceFromPtzId( int ptzId )
        {
            lock( m_ProcessorIndexLockObject )
            {
                foreach( PtzProcessorInfo ptzInfo in m_ProcessorInfoIndex.Values )
                {
                    if( ptzInfo.VideoPtz.PtzId == ptzId )
                    {
                        return ptzInfo.Source;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a snapshot of the pan, tilt, zoom and focus position. ONVIF sources need only a
        /// processor entry; other protocols also need a SerialDataProcessor, or CanOpen is false.
        /// Fresh serial messages are preferred; stale ones trigger a query and a wait of up to
        /// TimeOut ms. If no serial data can be used, zoom and focus come from the video sensor,
        /// and pan and tilt are left null.
        /// </summary>
        public IPtzPositionInformation QueryPtzPosition( string source )
        {
            const int TimeOut = 2000;

            IPtzPositionInformation ptzInformation = null;
            SerialDataProcessor comPort = null;
            bool CanOpen = true;

            PtzProcessorInfo processor;

            if( !m_ProcessorInfoIndex.TryGetValue( source, out processor ) )
            {
                CanOpen = false;
            }
            else
            {
                if( processor.PtzControlDriver.Protocol != PtzProtocol.onvif )
                {
                    if( !m_DataProcessorIndex.TryGetValue( source, out comPort ) )
                    {
                        CanOpen = false;
                    }
                }
            }

            ICommonVideoSensor sensor = null;
            if( processor != null )
            {
                sensor = processor.VideoSensor;
            }

            // The defaults treat zoom and focus as spanning 0 to 0xFFFF; the canon and ophir
            // branches below replace these limits with driver constants.
            int sensorLowestZoomValue = 0;
            int sensorHighestZoomValue = 0xFFFF;
            int sensorLowestFocusValue = 0;
            int sensorHighestFocusValue = 0xFFFF;
            bool usePanTiltMessages = true;

            // Due to an expectancy of values being a specific range for the protocols below, we need to translate the min/max values
            if( processor != null && processor.PtzControlDriver.Protocol == PtzProtocol.canon )
            {
                sensorHighestZoomValue = CzM007.MaxZoomValue;
                sensorLowestZoomValue = CzM007.MinZoomValue;
                sensorHighestFocusValue = CzM007.MaxFocusValue;
                sensorLowestFocusValue = CzM007.MinFocusValue;
                // Canon and ophir do not wait for pan or tilt replies. Ophir takes its zoom limits
                // from Ophir but its focus limits from CzM007.
                usePanTiltMessages = false;
            }
            else if( processor != null && processor.PtzControlDriver.Protocol == PtzProtocol.ophir )
            {
                sensorHighestZoomValue = Ophir.MaxZoomValue;
                sensorLowestZoomValue = Ophir.MinZoomValue;
                sensorHighestFocusValue = CzM007.MaxFocusValue;
                sensorLowestFocusValue = CzM007.MinFocusValue;
                usePanTiltMessages = false;
            }

            if( CanOpen )
            {
                bool foundPan = false;
                bool foundTilt = false;
                bool foundZoom = false;
                bool foundFocus = false;
                IPtzControlDriverMessage panMessage = null;
                IPtzControlDriverMessage tiltMessage = null;
                IPtzControlDriverMessage zoomMessage = null;
                IPtzControlDriverMessage focusMessage = null;
                // ONVIF sources skip this block entirely, so all four flags stay false and only
                // the sensor fallbacks below can fill zoom and focus.
                if( processor.PtzControlDriver.Protocol != PtzProtocol.onvif )
                {
                    foundPan = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Pan, out panMessage );
                    foundTilt = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Tilt, out tiltMessage );
                    foundZoom = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Zoom, out zoomMessage );
                    foundFocus = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Focus, out focusMessage );

                    if( foundPan )
                    {
                        // A cached message counts only if it is younger than 0.05 s (50 ms); older
                        // values force a fresh query.
                        foundPan = ( DateTime.UtcNow - panMessage.TimeStamp ).TotalSeconds < 0.05;
                    }

                    if( foundTilt )
                    {
                        foundTilt = ( DateTime.UtcNow - tiltMessage.TimeStamp ).TotalSeconds < 0.05;
                    }

                    if( foundZoom )
                    {
                        foundZoom = ( DateTime.UtcNow - zoomMessage.TimeStamp ).TotalSeconds < 0.05;
                    }

                    if( foundFocus )
                    {
                        foundFocus = ( DateTime.UtcNow - focusMessage.TimeStamp ).TotalSeconds < 0.05;
                    }

                    if( !foundPan || !foundTilt || !foundZoom || !foundFocus )
                    {
                        MessageWaitObject waitObject = new MessageWaitObject()
                        {
                            ItemsToWait = new List<IPtzControlDriverMessageType>()
                        };

                        // Zoom and focus are awaited only when the driver advertises the precise
                        // feature. A wait list that lacks one of these still lets Wait succeed
                        // without that message arriving.
                        if( processor.PtzControlDriver.SupportedImagingFeatures.HasFlag( ImagingFeatures.PreciseZoom ) )
                        {
                            waitObject.ItemsToWait.Add( IPtzControlDriverMessageType.Zoom );
                        }

                        if( processor.PtzControlDriver.SupportedImagingFeatures.HasFlag( ImagingFeatures.PreciseFocus ) )
                        {
                            waitObject.ItemsToWait.Add( IPtzControlDriverMessageType.Focus );
                        }

                        if( usePanTiltMessages )
                        {
                            waitObject.ItemsToWait.Add( IPtzControlDriverMessageType.Pan );
                            waitObject.ItemsToWait.Add( IPtzControlDriverMessageType.Tilt );
                        }

                        // The handler is attached before QueryPosition queues the request, so a
                        // reply that arrives quickly is not missed. It is detached right after the
                        // wait, whatever the outcome.
                        comPort.NewMessages += waitObject.OnNewMessages;

                        QueryPosition( source );

                        // On timeout, CanOpen turns false and the result falls back to the
                        // sensor-only position built by GetSensorPtzPosition.
                        CanOpen = waitObject.Wait( TimeOut );

                        comPort.NewMessages -= waitObject.OnNewMessages;

                        if( CanOpen )
                        {
                            // After a successful wait, values are re-read without the age check.
                            // For canon and ophir, pan and tilt are not re-read, so any stale ones
                            // found earlier stay excluded and end up null.
                            if( usePanTiltMessages )
                            {
                                foundPan = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Pan, out panMessage );
                                foundTilt = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Tilt, out tiltMessage );
                            }
                            foundZoom = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Zoom, out zoomMessage );
                            foundFocus = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.Focus, out focusMessage );
                        }
                    }
                }

                if( CanOpen )
                {
                    PtzPositionInformationElement panInformation = null;
                    PtzPositionInformationElement tiltInformation = null;
                    PtzPositionInformationElement zoomInformation = null;
                    PtzPositionInformationElement focusInformation = null;

                    if( foundPan )
                    {
                        // Pan and tilt both pass the raw message value with the fixed arguments
                        // 100, 0 and 359.99.
                        panInformation = new PtzPositionInformationElement( Convert.ToInt32( panMessage.Value ), 100, 0, 359.99 );
                    }
                    if( foundTilt )
                    {
                        tiltInformation = new PtzPositionInformationElement( Convert.ToInt32( tiltMessage.Value ), 100, 0, 359.99 );
                    }
                    if( foundZoom )
                    {
                        // Zoom is passed as an offset from the lowest value against the span of
                        // the range. With the defaults, a raw zoom of 32768 gives 32768 against a
                        // span of 65535.
                        zoomInformation = new PtzPositionInformationElement( Convert.ToInt32( zoomMessage.Value ) - sensorLowestZoomValue, sensorHighestZoomValue - sensorLowestZoomValue, 0, 1 );
                    }
                    else if( sensor != null && sensor.SupportedImagingFeatures.HasFlag( ImagingFeatures.PreciseZoom ) )
                    {
                        // Without a usable zoom message, the sensor's PreciseZoom is used against
                        // 0xFFFF, but only if the sensor advertises that feature.
                        zoomInformation = new PtzPositionInformationElement( sensor.PreciseZoom, 0xFFFF, 0, 1 );
                    }
                    if( foundFocus )
                    {
                        // Focus uses the same offset-and-span form as zoom, with the focus limits
                        // chosen above.
                        focusInformation = new PtzPositionInformationElement( Convert.ToInt32( focusMessage.Value ) - sensorLowestFocusValue, sensorHighestFocusValue - sensorLowestFocusValue, 0, 1 );
                    }
                    else if( sensor != null && sensor.SupportedImagingFeatures.HasFlag( ImagingFeatures.PreciseFocus ) )
                    {
                        focusInformation = new PtzPositionInformationElement( sensor.PreciseFocus, 0xFFFF, 0, 1 );
                    }

                    ptzInformation = new PtzPositionInformation( panInformation, tiltInformation, zoomInformation, focusInformation );
                }
                else if( sensor != null )
                {
                    // The wait failed, so only the sensor can supply values; with no sensor, the
                    // method returns null.
                    ptzInformation = GetSensorPtzPosition( sensor );
                }
            }
            else if( sensor != null )
            {
                // Unknown sources and missing serial processors end here. Without a sensor, the
                // method returns null.
                ptzInformation = GetSensorPtzPosition( sensor );
            }

            return ptzInformation;
        }

        /// <summary>
        /// Returns only zoom and focus, read from the sensor against a 0xFFFF range. Pan and tilt
        /// are always null. Each element is present only when the sensor advertises the matching
        /// precise feature.
        /// </summary>
        private PtzPositionInformation GetSensorPtzPosition( ICommonVideoSensor sensor )
        {
            PtzPositionInformationElement zoomInformation = null;
            PtzPositionInformationElement focusInformation = null;

            if( sensor.SupportedImagingFeatures.HasFlag( ImagingFeatures.PreciseZoom ) )
            {
                zoomInformation = new PtzPositionInformationElement( sensor.PreciseZoom, 0xFFFF, 0, 1 );
            }
            if( sensor.SupportedImagingFeatures.HasFlag( ImagingFeatures.PreciseFocus ) )
            {
                focusInformation = new PtzPositionInformationElement( sensor.PreciseFocus, 0xFFFF, 0, 1 );
            }

            return new PtzPositionInformation( null, null, zoomInformation, focusInformation );
        }

        /// <summary>
        /// Fills values with the "pan", "tilt" and "zoom" PCB versions and returns true. values
        /// must be non-null, and existing keys are overwritten. Unlike QueryPtzPosition, this needs
        /// a serial processor for every protocol, and cached version messages never expire. On an
        /// unknown source or a timeout, false is returned and values is left untouched.
        /// </summary>
        public bool GetPtzVersion( string source, ref Dictionary<string, string> values )
        {
            const int TimeOut = 2000;

            bool foundSource = true;
            SerialDataProcessor comPort = null;

            // verify we can connect to the com port and pull the status before we do anything else
            if( !m_ProcessorInfoIndex.ContainsKey( source ) || !m_DataProcessorIndex.TryGetValue( source, out comPort ) )
            {
                foundSource = false;
            }

            if( foundSource )
            {
                bool foundPanVersion;
                bool foundTiltVersion;
                bool foundZoomVersion;
                IPtzControlDriverMessage panVersionMessage;
                IPtzControlDriverMessage tiltVersionMessage;
                IPtzControlDriverMessage zoomVersionMessage;

                foundPanVersion = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.PanPCBVersion, out panVersionMessage );
                foundTiltVersion = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.TiltPCBVersion, out tiltVersionMessage );
                foundZoomVersion = comPort.CurrentMessages.TryGetValue( IPtzControlDriverMessageType.ZoomPCBVersion, out zoomVersionMessage );

                // If any of the three versions is missing, all three are awaited and a single
                // QueryVersion is queued.
                if( !foundPanVersion || !foundTiltVersion || !foundZoomVersion )
                {
                    MessageWaitObject waitObject = new MessageWaitObject()
                    {
                        ItemsToWait = new List<IPtzControlDriverMessageType>
                        {
                            IPtzControlDriverMessageType.PanPCBVersion,
                            IPtzControlDriverMessageType.TiltPCBVersion,
                            IPtzControlDriverMessageType.ZoomPCBVersion
                        }
                    };

                    // Subscribing before queueing the query ensures a fast reply still reaches the
                    // wait object.
                    comPort.NewMessages += waitObject.OnNewMessages;

                    QueryVersion( source );

                    foundSource = waitObject.Wait( TimeOut );

                    comPort.NewMessages -= waitObject.OnNewMessages;

                    // After a successful wait, only the versions that were missing are read;
                    // versions found earlier keep their cached message.
                    if( foundSource )
                    {
                        if( !foundPanVersion )
                        {
                            panVersionMessage = comPort.CurrentMessages[ IPtzControlDriverMessageType.PanPCBVersion ];
                        }
                        if( !foundTiltVersion )
                        {
                            tiltVersionMessage = comPort.CurrentMessages[ IPtzControlDriverMessageType.TiltPCBVersion ];
                        }
                        if( !foundZoomVersion )
                        {
                            zoomVersionMessage = comPort.CurrentMessages[ IPtzControlDriverMessageType.ZoomPCBVersion ];
                        }
                    }
                }

                if( foundSource )
                {
                    values[ "pan" ] = Convert.ToString( panVersionMessage.Value );
                    values[ "tilt" ] = Convert.ToString( tiltVersionMessage.Value );
                    values[ "zoom" ] = Convert.ToString( zoomVersionMessage.Value );
                }
            }

            return foundSource;
        }

        /// <summary>
        /// With on set to true, the method always asks to start the test thread and returns that
        /// call's result. With on set to false, the thread is stopped only if it is running, and
        /// the method returns true.
        /// </summary>
        public bool PtzTest( bool on )
        {
            bool result = true;

            if( m_PtzTestThreadRunning && !on )
            {
                StopPtzTestThread();
            }
            else if( on )
            {
                result = StartPtzTestThread();
            }

            return result;
        }

        /// <summary>
        /// Does nothing when the test thread is not running.
        /// </summary>
        public void StopTest()
        {
            if( m_PtzTestThreadRunning )
            {
                StopPtzTestThread();
            }
        }

        /// <summary>
        /// Holds the queue lock for the whole method, including a wait of up to 250 ms for absolute
        /// moves. Every other caller that takes this lock waits that long too. QueryPosition
        /// re-enters the same lock on this thread. The GotoPosition is queued whether or not the
        /// pan and tilt replies arrived.
        /// </summary>
        public void GotoPosition( string source, PtzPositionType Type, Dictionary<PtzPositionElement, int> Values )
        {
            lock( m_CommandQueueLockObject )
            {
                if( Type == PtzPositionType.Absolute )
                {
                    MessageWaitObject waitObject = new MessageWaitObject()
                    {
                        ItemsToWait = new List<IPtzControlDriverMessageType>
                        {
                            IPtzControlDriverMessageType.Pan,
                            IPtzControlDriverMessageType.Tilt
                        }
                    };

                    SerialDataProcessor comPort;

                    if( m_DataProcessorIndex.TryGetValue( source, out comPort ) )
                    {
                        comPort.NewMessages += waitObject.OnNewMessages;

                        QueryPosition( source );

                        // The wait result is ignored, so this only gives the device up to 250 ms
                        // to report its current pan and tilt before the move is queued.
                        waitObject.Wait( 250 );

                        comPort.NewMessages -= waitObject.OnNewMessages;
                    }
                    else
                    {
                        // Without a serial processor, the position query is still queued but not
                        // awaited.
                        QueryPosition( source );
                    }
                }

                PtzCommand cmd = m_PtzCommandPool.Checkout();
                cmd.Initialize( PtzCommandType.GotoPosition, source, Type, Values );
                m_PtzCommandQueue.Enqueue( cmd );
            }
        }

        /// <summary>
        /// Queues a SetNorth for the source without checking that the source is known.
        /// </summary>
        public void SetNorth( string source )
        {
            lock( m_CommandQueueLockObject )
            {
                PtzCommand cmd = m_PtzCommandPool.Checkout();
                cmd.Initialize( PtzCommandType.SetNorth, source );
                m_PtzCommandQueue.Enqueue( cmd );
            }
        }

        /// <summary>
        /// Queues a ClearNorth for the source without checking that the source is known.
        /// </summary>
        public void ClearNorth( string source )
        {
            lock( m_CommandQueueLockObject )
            {
                PtzCommand cmd = m_PtzCommandPool.Checkout();
                cmd.Initialize( PtzCommandType.ClearNorth, source );
                m_PtzCommandQueue.Enqueue( cmd );
            }
        }

        /// <summary>
        /// Stops any running tour on the source first, so starting a tour that is already running
        /// restarts it.
        /// </summary>
        public void StartTour( string source, int TourId )
        {
            InternalStopTour( source );
            InternalStartTour( source, TourId );
        }

        public void StopTour( string source )
        {
            InternalStopTour( source );
        }

        #endregion

        /// <summary>
        /// This method checks to see if a PTZ driver supports a custom command. 
        /// Without a valid ptz processor or a correct source, this should not be able to succeed
        /// So if the processor cannot be found, the supported flag will return FALSE, and the required arguments will be empty
        /// </summary>
        /// <param name="Source">Device source</param>
        /// <param name="Command">Name of the custom command</param>
        /// <param name="RequiredArgs">List of arguments that are needed to fully formulate this command</param>
        public bool CustomPtzCommandSupported( string Source, string Command, ref List<IPtzCustomCommandArg> RequiredArgs )
        {
            // The processor lookup does not take m_ProcessorIndexLockObject. When the source is
            // unknown, the method returns false and RequiredArgs is left as passed. Otherwise, the
            // driver decides support and fills RequiredArgs.
            bool Supported = false;
            bool CanOpen = true;
            PtzProcessorInfo processor;
            if( !m_ProcessorInfoIndex.TryGetValue( Source, out processor ) )
            {
                CanOpen = false;
            }

            if( CanOpen )
            {
                Supported = processor.PtzControlDriver.CustomCommandSupported( Command, ref RequiredArgs );
            }

            return Supported;
        }

        /// <summary>
        /// Returns true only when a command was queued. The support check must run first, because
        /// it fills LocalRequired. ValidateCustomQueryArguments checks inArgs against
        /// LocalRequired. The ConvertedArgs it produces, not inArgs, are what the queued command
        /// carries.
        /// </summary>
        public bool CustomPtzCommand( string Source, string Command, Dictionary<string, string> inArgs )
        {
            bool QueuedSuccessfully = true;
            List<IPtzCustomCommandArg> LocalRequired = new List<IPtzCustomCommandArg>();
            Dictionary<string, string> ConvertedArgs = null;

            // make sure the command is supported, this must also happen first, because it sets the required args that we need below
            if( CustomPtzCommandSupported( Source, Command, ref LocalRequired ) )
            {
                // verify arguments
                if( !ValidateCustomQueryArguments( inArgs, LocalRequired, out ConvertedArgs ) )
                {
                    QueuedSuccessfully = false;
                }
            }
            else
            {
                // if it isn't supported, exit early
                QueuedSuccessfully = false;
            }

            // An unsupported command or failed validation reaches here with QueuedSuccessfully
            // false, so nothing is queued.
            if( QueuedSuccessfully )
            {
                lock( m_CommandQueueLockObject )
                {
                    PtzCommand cmd = m_PtzCommandPool.Checkout();
                    cmd.Initialize( PtzCommandType.CustomPtzCommand, Source, Command, ConvertedArgs );
                    m_PtzCommandQueue.Enqueue( cmd );
                }
            }

            return QueuedSuccessfully;
        }
    }
}
