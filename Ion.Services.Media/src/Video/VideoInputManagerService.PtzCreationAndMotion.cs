/*
 * Sets up per-input PTZ control and IVE marking objects for newly created video inputs, lists
 * hardware input controllers, loads encoder profiles, runs two background loops for motion alarms,
 * and exposes statistics. The PTZ and marking builders work the same way: they check a product
 * feature flag, read the stored configurations and a template stored under the id "-1", and attach
 * one object per input through the input's Base. Board type, OEM id and product id fields decide
 * board-specific defaults and overrides. The alarm thread and the code that fills m_AlarmsInfo
 * share that collection through m_AlarmLockObject, and each background loop ends when its stop
 * flag or reset event is set.
 */
namespace Ion.Services.Media.Video
{
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Core;
    using Ion.Services.Media.Common;
    using Ion.Services.Media.Data;
    using Ion.Services.Ports.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IBaseVideoInputManager
    {
        /// <summary>
        /// Returns true when there is nothing to do, false when the default template is missing or
        /// any step throws, and true once every input has a VideoPtz attached. Settings are applied
        /// in layers. A stored configuration matched by input id wins over the "-1" template. Only
        /// the template path gets the OEM-specific defaults. The later board and product overrides
        /// apply whichever path built the object. For example, on a GSX board with product GSX4CH,
        /// even an input with its own stored configuration ends up with kedacom on serialport_1:0
        /// and PtzId 0.
        /// </summary>
        private bool CreateVideoPtz(List<IVideoInput> newInputs)
        {
            // If productpermits, return true to not raise any alarm
            if (!ProductManager.GetInstance().IsFeatureSupported(@"ptz").GetValueOrDefault())
            {
                return true;
            }

            try
            {
                // The service lookup runs only while the field is null, and the result is kept for
                // later calls.
                if (m_SerialManager == null)
                {
                    m_SerialManager = m_SvcMgr.GetService("SerialPortManager") as ISerialPortManager;
                }
                // TSXNVR and TSX_PRO boards go on without a serial manager, so null is passed to
                // every VideoPtz built below.
                if (m_SerialManager == null && m_BoardType != BoardInfoBoardType.TSXNVR && m_BoardType != BoardInfoBoardType.TSX_PRO)
                {
                    return true;
                }

                // TSX boards stop here after the serial manager lookup, and no PTZ object is
                // attached to any input.
                if (m_BoardType == BoardInfoBoardType.TSX)
                {
                    return true;
                }

                // The record stored under id "-1" is the template for inputs that have no
                // configuration of their own. Without it the method reports failure.
                VideoPtzConfiguration defaultVideoPtzConfig = Framework.Service.Configuration.Retrieve<VideoPtzConfiguration>("-1", "VideoPtz", false);

                if (defaultVideoPtzConfig == null)
                {
                    return false;
                }

                VideoPtzBase defaultVideoPtz = new VideoPtzBase(defaultVideoPtzConfig);

                List<VideoPtzConfiguration> videoptzConfigs = Framework.Service.Configuration.RetrieveList<VideoPtzConfiguration>("VideoPtz");

                // The highest stored unique id is pushed to VideoPtzBase once per service
                // instance. The flag is set only after the update succeeds, so an exception here
                // leaves it to be retried on the next call.
                if (!m_UpdatedPtzUniqueId)
                {
                    VideoPtzBase.UpdateMaxUniqueId(videoptzConfigs.Max(x => x.GetUniqueIdInt()));
                    m_UpdatedPtzUniqueId = true;
                }
                // Complete is reached only after every input has been handled. An exception inside
                // the loop logs, returns false and disposes the scope without completing it.
                using (var transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    try
                    {
                        // VideoInputMode is held as a string. Any value that does not parse as a
                        // VideoInputModeEnum name is treated as Normal.
                        if (!Enum.TryParse<VideoInputModeEnum>(VideoInputMode, out var videoInputModeEnum))
                        {
                            videoInputModeEnum = VideoInputModeEnum.Normal;
                        }

                        for (int i = 0; i < newInputs.Count; ++i)
                        {
                            IVideoInput vi = newInputs[i];
                            VideoPtzBase videoPtzBase = null;
                            VideoPtz videoPtz = null;
                            // Stored records are matched by their VideoInputUniqueId converted to
                            // int. With duplicates the first match wins, and a non-numeric value
                            // throws into the inner catch.
                            VideoPtzConfiguration videoptzConfig = videoptzConfigs.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == vi.Id).FirstOrDefault();
                            if (videoptzConfig != null)
                            {
                                videoPtzBase = new VideoPtzBase(vi, videoptzConfig);
                                videoPtz = new VideoPtz(videoPtzBase, m_SerialManager, videoInputModeEnum);
                            }

                            if (videoPtz == null)
                            {
                                // The shared template's InternalId is reset to 0 before each copy,
                                // so every input built from it starts from the same id.
                                defaultVideoPtz.InternalId = 0;
                                videoPtzBase = new VideoPtzBase(vi, defaultVideoPtz);
                                // At most one of these OEM and board branches runs. Any property a
                                // branch leaves unset keeps the template's value.
                                if (m_BoardType == BoardInfoBoardType.EXTREME_IO && m_OemId == BoardInfoOemId.OEM_VISTA_ABT)
                                {
                                    videoPtzBase.Enabled = false;
                                    videoPtzBase.ControlProtocol = PtzProtocol.dranetiad;
                                    videoPtzBase.SerialPortId = "serialport_1:0";
                                }
                                else if (m_OemId == BoardInfoOemId.OEM_VISTA_KES && (m_BoardType == BoardInfoBoardType.GSX || m_BoardType == BoardInfoBoardType.GSXFUSIONM))
                                {
                                    videoPtzBase.Enabled = true;
                                    videoPtzBase.ControlProtocol = PtzProtocol.dranetiad;
                                    videoPtzBase.SerialPortId = "serialport_1:0";
                                    videoPtzBase.PtzId = 1;
                                    videoPtzBase.BuiltIn = true;
                                }
                                else if (m_OemId == BoardInfoOemId.OEM_VISTA_KES && (m_BoardType == BoardInfoBoardType.TSXNVR || m_BoardType == BoardInfoBoardType.TSXNVRM))
                                {
                                    // On these boards only board input 0 becomes the built-in
                                    // dranetiad PTZ. Every other input keeps the plain template
                                    // settings.
                                    if (vi.BoardInput == 0)
                                    {
                                        videoPtzBase.Enabled = true;
                                        videoPtzBase.ControlProtocol = PtzProtocol.dranetiad;
                                        videoPtzBase.SerialPortId = "serialport_1:0";
                                        videoPtzBase.PtzId = 1;
                                        videoPtzBase.BuiltIn = true;
                                    }
                                }
                                else if (m_BoardType == BoardInfoBoardType.GSXFUSION)
                                {
                                    if (m_ProductId == BoardInfoProductId.GSXFUSION_4CH)
                                    {
                                        videoPtzBase.PtzId = 0;
                                        videoPtzBase.PtzSubId = 0;
                                        videoPtzBase.OverrideDefaultSpeed = true;
                                    }
                                }
                                else if (m_BoardType == BoardInfoBoardType.TSX_PRO && VideoInputMode == VideoInputModeEnum.InCameraDewarping.ToString())
                                {
                                    videoPtzBase.Enabled = false;
                                    videoPtzBase.ControlProtocol = PtzProtocol.dewarpingovertcp;
                                    videoPtzBase.SerialPortId = "none";
                                    videoPtzBase.PtzId = 0;
                                    videoPtzBase.BuiltIn = true;
                                }
                                videoPtz = new VideoPtz(videoPtzBase, m_SerialManager, videoInputModeEnum);
                            }

                            // Both paths above construct a VideoPtz, so this block runs for every
                            // input.
                            if (videoPtz != null)
                            {
                                // These overrides come after the stored-or-default choice, so on
                                // the listed products they replace the protocol and port, and
                                // sometimes PtzId and PtzSubId, even when a stored configuration
                                // exists.
                                if (m_BoardType == BoardInfoBoardType.GSX)
                                {
                                    if (m_ProductId == BoardInfoProductId.GSX16CH || m_ProductId == BoardInfoProductId.GSX8CH)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.dranetiad;
                                        videoPtz.SerialPortId = "serialport_1:0";
                                    }
                                    else if (m_ProductId == BoardInfoProductId.GSX16CHHQ || m_ProductId == BoardInfoProductId.GSX12CHHQ)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.kedacom;
                                        videoPtz.SerialPortId = "serialport_1:0";
                                        // The two HQ products share protocol and port and differ
                                        // only in PtzSubId: 0 for GSX16CHHQ and 1 for GSX12CHHQ.
                                        if (m_ProductId == BoardInfoProductId.GSX16CHHQ)
                                        {
                                            videoPtz.PtzId = 1;
                                            videoPtz.PtzSubId = 0;
                                        }
                                        else
                                        {
                                            videoPtz.PtzId = 1;
                                            videoPtz.PtzSubId = 1;
                                        }
                                    }
                                    else if (m_ProductId == BoardInfoProductId.GSX4CH)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.kedacom;
                                        videoPtz.SerialPortId = "serialport_1:0";
                                        videoPtz.PtzId = 0;
                                        videoPtz.PtzSubId = 0;
                                    }
                                    else if (m_ProductId == BoardInfoProductId.GSX4CHI)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.kedacom;
                                        videoPtz.SerialPortId = "serialport_1:0";
                                        videoPtz.PtzId = 1;
                                        videoPtz.PtzSubId = 1;
                                    }
                                    else if (m_ProductId == BoardInfoProductId.GSX16CHCMVI)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.onvifcontinuous;
                                        videoPtz.SerialPortId = "none";
                                    }
                                    else if (m_ProductId == BoardInfoProductId.GSX4CHHI)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.onvifcontinuous;
                                        videoPtz.SerialPortId = "none";
                                    }
                                }
                                else if (m_BoardType == BoardInfoBoardType.GSXFUSIONM)
                                {
                                    if (m_ProductId == BoardInfoProductId.TSX_PRO_16CH)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.kedacom;
                                        videoPtz.SerialPortId = "serialport_1:0";
                                        videoPtz.PtzId = 1;
                                        videoPtz.PtzSubId = 0;
                                    }
                                }
                                else if (m_BoardType == BoardInfoBoardType.GSXFUSION)
                                {
                                    if (m_ProductId == BoardInfoProductId.GSXFUSION_4CH)
                                    {
                                        videoPtz.Enabled = true;
                                        videoPtz.ControlProtocol = PtzProtocol.kedacomhd;
                                        videoPtz.SerialPortId = "serialport_1:0";
                                    }
                                }
                                else if (m_BoardType == BoardInfoBoardType.TSXNVR)
                                {
                                    // Only the protocol is changed here. Input 0 uses zenvoniacan
                                    // when the "canbus" feature is supported and onvifcontinuous
                                    // otherwise, and every other input uses onvifcontinuous.
                                    if (m_ProductId == BoardInfoProductId.TSXNVR)
                                    {
                                        if (vi.BoardInput == 0)
                                        {
                                            if (ProductManager.GetInstance().IsFeatureSupported("canbus").GetValueOrDefault())
                                            {
                                                videoPtz.ControlProtocol = PtzProtocol.zenvoniacan;
                                            }
                                            else
                                            {
                                                videoPtz.ControlProtocol = PtzProtocol.onvifcontinuous;
                                            }
                                        }
                                        else
                                        {
                                            videoPtz.ControlProtocol = PtzProtocol.onvifcontinuous;
                                        }
                                    }
                                }
                                else if (m_BoardType == BoardInfoBoardType.TSX_PRO && VideoInputMode == VideoInputModeEnum.InCameraDewarping.ToString())
                                {
                                    videoPtz.ControlProtocol = PtzProtocol.dewarpingovertcp;
                                    videoPtz.SerialPortId = "none";
                                }

                                // The finished object is handed to the input's Base, and later
                                // calls on the input go to it.
                                vi.Base.SetVideoPtz(videoPtz);
                            }
                        }

                        transaction.Complete();
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.TARMOD_VIDEOINPUT, ex);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the transaction, such as the service lookup or the
                // configuration reads, are logged the same way and also return false.
                m_Logger.Log(TraceModule.TARMOD_VIDEOINPUT, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like the PTZ builder, but it reads board identity for boardId directly from
        /// BoardInfoWrapper into an IdentityInfo. Stored configurations go through ForceValues, and
        /// template copies go through UpdateDefaultValues, both using that identity. It returns
        /// true when the feature is off or the mode is not supported. It returns false when the
        /// template is missing or any step throws.
        /// </summary>
        private bool CreateVideoInputIveMarking(List<IVideoInput> newInputs, BoardInfoBoard boardId)
        {
            // If productpermits, return true to not raise any alarm
            if (!ProductManager.GetInstance().IsFeatureSupported("video.marking.immeprivaren").GetValueOrDefault())
            {
                return true;
            }

            try
            {
                // Both struct fields are assigned before use, and only BoardId is read afterwards.
                BoardInfoBoardCpuInfo boardCpuInfo;
                boardCpuInfo.BoardId = boardId;
                boardCpuInfo.CpuId = BoardInfoCpu.BOARDINFO_CPU_UNKNOWN;
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(boardCpuInfo.BoardId);
                IonVersion boardVersion = BoardInfoWrapper.GetBoardVersion(boardCpuInfo.BoardId);
                // The carrier type and version start as UNAVAILABLE and 0, and IdentityInfo gets
                // these values unless the ref calls overwrite them.
                BoardInfoCarrierType carrierType = BoardInfoCarrierType.UNAVAILABLE;
                BoardInfoWrapper.GetBoardCarrierType(boardCpuInfo.BoardId, ref carrierType);
                IonVersion carrierVersion = new IonVersion(0u);
                BoardInfoWrapper.GetBoardCarrierVersion(boardCpuInfo.BoardId, ref carrierVersion);

                // This board type comes from the boardId argument, not m_BoardType. On TSX_PRO
                // only the InCameraDewarping and SideBySideCamera modes create markings, and every
                // other mode returns true with nothing attached.
                if (boardType == BoardInfoBoardType.TSX_PRO && (VideoInputMode != VideoInputModeEnum.InCameraDewarping.ToString() && VideoInputMode != VideoInputModeEnum.SideBySideCamera.ToString()))
                {
                    return true;
                }

                VideoInputIveMarkingConfiguration defaultVideoInputIveMarkingConfig = Ion.Framework.Service.Configuration.Retrieve<VideoInputIveMarkingConfiguration>("-1", "VideoInputIveMarking", false);

                VideoInput.IdentityInfo identityInfo = new VideoInput.IdentityInfo()
                {
                    BoardType = boardType,
                    BoardVersion = boardVersion,
                    CarrierType = carrierType,
                    CarrierVersion = carrierVersion,
                    Oem = m_OemId,
                    ProductId = m_ProductId
                };

                // The identity is gathered before this check, but a missing "-1" template still
                // makes the method report failure.
                if (defaultVideoInputIveMarkingConfig == null)
                {
                    return false;
                }
                VideoInputIveMarkingBase defaultVideoInputIveMarking = new VideoInputIveMarkingBase(defaultVideoInputIveMarkingConfig);

                List<VideoInputIveMarkingConfiguration> videoInputIveMarkingConfigs = Ion.Framework.Service.Configuration.RetrieveList<VideoInputIveMarkingConfiguration>("VideoInputIveMarking");

                // As with PTZ, the highest stored unique id is pushed once per instance, and the
                // flag is set only after the update succeeds.
                if (!m_UpdatedVideoInputIveMArkingUniqueId)
                {
                    VideoInputIveMarkingBase.UpdateMaxUniqueId(videoInputIveMarkingConfigs.Max(x => x.GetUniqueIdInt()));
                    m_UpdatedVideoInputIveMArkingUniqueId = true;
                }
                using (var transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    try
                    {
                        for (int i = 0; i < newInputs.Count; ++i)
                        {
                            int includeMarking = 1;
                            IVideoInput vi = newInputs[i];
                            if (includeMarking == 1)
                            {
                                VideoInputIveMarking videoInputIveMarking = null;
                                // Records are matched on VideoInputUniqueId as an int, and the
                                // first match wins.
                                VideoInputIveMarkingConfiguration videoInputIveMarkingConfig = videoInputIveMarkingConfigs.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == vi.Id).FirstOrDefault();
                                if (videoInputIveMarkingConfig != null)
                                {
                                    VideoInputIveMarkingBase videoInputIveMarkingBase = new VideoInputIveMarkingBase(vi, videoInputIveMarkingConfig);
                                    // A stored record has identity-based values forced onto it
                                    // before the marking object is built from it.
                                    VideoInputIveMarking.ForceValues(videoInputIveMarkingBase, identityInfo);
                                    videoInputIveMarking = new VideoInputIveMarking(videoInputIveMarkingBase);
                                }
                                if (videoInputIveMarking == null)
                                {
                                    VideoInputIveMarkingBase videoInputIveMarkingBase = new VideoInputIveMarkingBase(vi, defaultVideoInputIveMarking);
                                    // A template copy instead gets identity-based default values
                                    // through UpdateDefaultValues.
                                    VideoInputIveMarking.UpdateDefaultValues(videoInputIveMarkingBase, identityInfo);
                                    videoInputIveMarking = new VideoInputIveMarking(videoInputIveMarkingBase);
                                }

                                if (videoInputIveMarking != null)
                                {
                                    // The marking object is attached through the input's Base.
                                    vi.Base.SetVideoInputIveMarking(videoInputIveMarking);
                                }
                            }
                        }

                        transaction.Complete();
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.TARMOD_VIDEOINPUT, ex);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TARMOD_VIDEOINPUT, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns one VideoInputHwCtrl per board input index that GetInputCfgInfo accepts,
        /// counting up from 0 until the first index it rejects. For example, if indices 0 to 2
        /// succeed and 3 fails, three controllers are returned. The feature flag being off, or any
        /// exception, gives an empty list.
        /// </summary>
        private List<IVideoInputHwCtrl> CreateVideoInputHwCtrl(BoardInfoBoard BoardId)
        {
            List<IVideoInputHwCtrl> listInputHwCtrl = new List<IVideoInputHwCtrl>();
            List<IVideoInputHwCtrl> videoInputHwCtrl = new List<IVideoInputHwCtrl>();

            if (ProductManager.GetInstance().IsFeatureSupported("video.hwctrl").GetValueOrDefault() == false)
            {
                return listInputHwCtrl;
            }

            // Controllers are bound to the board CPU, not to the unknown CPU id used for the
            // marking identity.
            BoardInfoBoardCpuInfo boardCpuInfo = new BoardInfoBoardCpuInfo()
            {
                BoardId = BoardId,
                CpuId = BoardInfoCpu.BOARDCPU
            };

            try
            {
                using (var transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    try
                    {
                        int i = 0;
                        InputCfgInfo inputCfgInfo = new InputCfgInfo();
                        bool bRet = true;
                        // Indices are tried in order, and one rejected index ends the scan, so any
                        // input after a gap is never reached. The same inputCfgInfo variable is
                        // refilled on each pass.
                        do
                        {
                            bRet = BoardInfoWrapper.GetInputCfgInfo(BoardId, (uint)i, ref inputCfgInfo);
                            if (bRet)
                            {
                                VideoInputHwCtrl videoInputHwCtrlObject = null;
                                videoInputHwCtrlObject = new VideoInputHwCtrl(boardCpuInfo, i, inputCfgInfo);
                                videoInputHwCtrl.Add(videoInputHwCtrlObject);
                            }
                            i++;
                        }
                        while (bRet);

                        transaction.Complete();
                        // The collected list replaces the empty one only after Complete, so a
                        // failure part way through returns nothing rather than a partial list.
                        listInputHwCtrl = videoInputHwCtrl;
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.TARMOD_VIDEOINPUT, ex);
                        return listInputHwCtrl;
                    }
                }

                return listInputHwCtrl;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TARMOD_VIDEOINPUT, ex);
                return listInputHwCtrl;
            }
        }

        /// <summary>
        /// Loads every stored encoder profile into m_EncoderProfiles, keyed by the profile's
        /// ToString text. If the collection already has entries the method returns true at once, so
        /// repeated calls load only once. Exceptions are not logged here, only turned into a false
        /// result.
        /// </summary>
        private bool CreateEncoderProfile()
        {
            try
            {
                if (m_EncoderProfiles.Count > 0)
                {
                    return true;
                }
                List<EncoderProfileConfiguration> encoderProfileConfigs = Ion.Framework.Service.Configuration.RetrieveList<EncoderProfileConfiguration>("EncoderProfile");
                using (var transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    try
                    {
                        // Every configuration returned becomes a profile. With zero records the
                        // dictionary stays empty and the method still returns true.
                        for (int i = 0; i < encoderProfileConfigs.Count; ++i)
                        {
                            EncoderProfile encoderProfile = new EncoderProfile(encoderProfileConfigs[i]);
                            // Adding a second profile under the same key throws into the catch
                            // below. Entries added before that point stay in the collection, so a
                            // later call sees a non-zero count and returns true.
                            m_EncoderProfiles.Add(encoderProfile.ToString(), encoderProfile);
                        }

                        transaction.Complete();
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Alarms the motion event trigger thread.
        /// </summary>
        private void AlarmMotionEventTriggerThread()
        {
            // The poll interval is 100 ms while alarms are pending and 1000 ms when none are.
            int delay = 1000;

            while (!m_StopAlarmThread)
            {
                try
                {
                    // The whole pass, including the event firing, runs under the alarm lock, so
                    // code that takes the same lock waits until the pass ends.
                    lock (this.m_AlarmLockObject)
                    {
                        if (this.m_AlarmsInfo.Count > 0)
                        {
                            delay = 100;
                            List<string> alarmsId = new List<string>();
                            foreach (KeyValuePair<string, AlarmInfo> keyValuePair in this.m_AlarmsInfo)
                            {
                                // An alarm that is On fires once when more than DelayOn ms have
                                // passed since EventTime. For example, with DelayOn 500 and a 100
                                // ms poll, it fires on the first poll after 500 ms, around 600 ms.
                                if (keyValuePair.Value.State == AlarmState.On)
                                {
                                    if (!keyValuePair.Value.IsTriggered)
                                    {
                                        if (DateTime.UtcNow.Subtract(keyValuePair.Value.EventTime).TotalMilliseconds > keyValuePair.Value.DelayOn)
                                        {
                                            keyValuePair.Value.IsTriggered = true;
                                            Ion.Framework.Core.EventManager.GetInstance().Fire(keyValuePair.Value.Args.Source, keyValuePair.Value.Args.TopicName, keyValuePair.Value.Args);
                                            this.RaiseOnEventFired(keyValuePair.Value.Args.Source, keyValuePair.Value.Args.TopicName, keyValuePair.Value.Args);
                                        }
                                    }
                                }
                                else if (keyValuePair.Value.IsTriggered)
                                {
                                    if (DateTime.UtcNow.Subtract(keyValuePair.Value.EventTime).TotalMilliseconds > keyValuePair.Value.DelayOff)
                                    {
                                        alarmsId.Add(keyValuePair.Key);
                                        keyValuePair.Value.IsTriggered = true;
                                        EventManager.GetInstance().Fire(keyValuePair.Value.Args.Source, keyValuePair.Value.Args.TopicName, keyValuePair.Value.Args);
                                        this.RaiseOnEventFired(keyValuePair.Value.Args.Source, keyValuePair.Value.Args.TopicName, keyValuePair.Value.Args);
                                    }
                                }
                                else
                                {
                                    alarmsId.Add(keyValuePair.Key);
                                }
                            }
                            // Removal waits until the enumeration ends, because removing entries
                            // during a foreach would throw.
                            alarmsId.ForEach(x => { this.m_AlarmsInfo.Remove(x); });
                        }
                        else
                        {
                            delay = 1000;
                        }
                    }
                }
                catch
                {
                }

                // The wait happens outside the lock, and a signal on the reset event ends it
                // early.
                this.m_AlarmMotionEventResetEvent.WaitOne(delay);
            }
            // The thread id is set to -1 only after the stop flag ends the loop.
            m_AlarmMotionEventThreadId = -1;
        }

        /// <summary>
        /// Fakes motion events for the one fixed id "videoinput_1" until m_MotionEventResetEvent is
        /// signalled, ticking every 2 seconds. Each id has a countdown, and when it reaches zero or
        /// below the on/off state flips and an event is fired. For example, with a 5 s countdown
        /// the ticks leave 3, then 1, then -1, so "on" fires on the third tick.
        /// </summary>
        private void MotionEventGenerator()
        {
            Dictionary<string, TimeSpan> videoInputs = new Dictionary<string, TimeSpan>();
            Dictionary<string, bool> videoInputMotionStatus = new Dictionary<string, bool>();

            Random rndMotionStartTimes = new Random();
            int motionStatusStartTimeInSeconds = 20;

            Random rndMotionLevel = new Random();

            List<string> videoDevicesIds = new List<string> { "videoinput_1" };

            lock (m_LockObject)
            {
                foreach (string vd in videoDevicesIds)
                {
                    if (!videoInputs.ContainsKey(vd))
                    {
                        // The first countdown is a random whole number of seconds from 0 to 19.
                        int motionSt = rndMotionStartTimes.Next(motionStatusStartTimeInSeconds);
                        videoInputs[vd] = new TimeSpan(0, 0, motionSt);
                        videoInputMotionStatus[vd] = false;
                    }
                }
            }

            TimeSpan waitTimeSpan = new TimeSpan(0, 0, 2);
            // WaitOne returns false on timeout, which runs one tick. A signal makes it return true
            // and ends the loop.
            while (!m_MotionEventResetEvent.WaitOne(waitTimeSpan, true))
            {
                lock (m_LockObject)
                {
                    foreach (string vd in videoDevicesIds)
                    {
                        if (!videoInputs.ContainsKey(vd))
                        {
                            int motionSt = rndMotionStartTimes.Next(motionStatusStartTimeInSeconds);
                            videoInputs[vd] = new TimeSpan(0, 0, motionSt);
                            videoInputMotionStatus[vd] = false;
                        }
                    }
                }

                // A copy of the keys is iterated so the countdown can be written back into the
                // dictionary inside the loop.
                foreach (string vd in new List<string>(videoInputs.Keys))
                {
                    TimeSpan motionSt = videoInputs[vd];
                    TimeSpan motionStRemaining = motionSt.Subtract(waitTimeSpan);

                    if (motionStRemaining.TotalSeconds <= 0)
                    {
                        bool currentMotionStatus = videoInputMotionStatus[vd];
                        // Every event uses the same fixed source path and gets a random level from
                        // 1 to 99, since the upper bound of Next is exclusive.
                        EventManagerArgs args = new EventManagerArgs(@"board_0/videoinput_1/roi_0");
                        args.Args.Add("level", rndMotionLevel.Next(1, 100));
                        if (currentMotionStatus) // was true (on)
                        {
                            args.Args.Add("motion", @"off");
                            // After "off", the next "on" comes after 0 to 19 seconds.
                            int motionStatusStartTime = rndMotionStartTimes.Next(motionStatusStartTimeInSeconds);
                            motionStRemaining = new TimeSpan(0, 0, motionStatusStartTime);
                            videoInputMotionStatus[vd] = false;
                        }
                        else
                        {
                            args.Args.Add("motion", @"on");
                            // After "on", the motion lasts only 0 to 4 seconds before "off".
                            int motionStatusStartTime = rndMotionStartTimes.Next(5);
                            motionStRemaining = motionStRemaining = new TimeSpan(0, 0, motionStatusStartTime);
                            videoInputMotionStatus[vd] = true;
                        }

                        EventManager.GetInstance().Fire(@"VideoInput", @"VideoInput/MotionEventInternal", args);
                    }

                    // When no event fired, this stores the countdown reduced by 2 seconds. When an
                    // event fired, it stores the new random countdown.
                    videoInputs[vd] = motionStRemaining;
                }
            }
        }

        #region Statistics
        /// <summary>
        /// Gets the codec statistics.
        /// </summary>
        /// <value>The codec statistics.</value>
        [Statistic("codec", true)]
        public System.Collections.Generic.List<Ion.Framework.Core.StatisticElement> CodecStatistics
        {
            get
            {
                System.Collections.Generic.List<Ion.Framework.Core.StatisticElement> result = new System.Collections.Generic.List<Ion.Framework.Core.StatisticElement>();
                string myServiceName = "codec";

                // The getter depends on the service manager returning a SystemService for this
                // name, because its BoardInfos are read without a check.
                Ion.Services.Core.SystemService systemService
                    = m_SvcMgr.GetService(typeof(Ion.Services.Core.SystemService).Name) as Ion.Services.Core.SystemService;

                foreach (BoardInfoBoard boardId in systemService.BoardInfos)
                {
                    uint cpuCount = BoardInfoWrapper.GetBoardCpuCount(boardId);
                    // Each CPU index from 0 up to the count is cast straight to BoardInfoCpu. For
                    // example, two CPUs with three codecs each lead to six GetCodecStatistics
                    // calls, each adding to the shared result list.
                    for (uint cpuId = 0; cpuId < cpuCount; cpuId++)
                    {
                        BoardInfoCpu boardCpuId = (BoardInfoCpu)cpuId;
                        BoardInfoBoardCpuInfo cpuInfo = new BoardInfoBoardCpuInfo(boardId, boardCpuId);

                        uint codecCount = BoardInfoWrapper.GetNbCodecsForCpu(cpuInfo);
                        for (uint codecId = 0; codecId < codecCount; codecId++)
                        {
                            // Identifiers take the form "codec/<board>/<cpu>/codecN", using the
                            // enum names of the board and CPU.
                            string codecIdentifier = myServiceName + "/" + boardId.ToString() + "/" + boardCpuId.ToString() + "/codec" + codecId.ToString();
                            GetCodecStatistics(result, codecIdentifier, cpuInfo, cpuId);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the video input manager service statistics.
        /// </summary>
        /// <value>The video input manager service statistics.</value>
        [Statistic("video", true)]
        public System.Collections.Generic.List<Ion.Framework.Core.StatisticElement> VideoInputManagerServiceStatistics
        {
            get
            {
                System.Collections.Generic.List<Ion.Framework.Core.StatisticElement> result = new System.Collections.Generic.List<Ion.Framework.Core.StatisticElement>();
                string myServiceName = "video";

                // One block of statistics is added per registered input, in dictionary order, into
                // the same result list.
                Dictionary<string, IVideoInput>.Enumerator videoInputEnumerator = m_VideoInputs.GetEnumerator();
                while (videoInputEnumerator.MoveNext())
                {
                    IVideoInput videoInput = videoInputEnumerator.Current.Value;
                    // Only the text of the input's ToString before the first ':' is used, so
                    // inputs whose text differs only after the colon share one identifier.
                    string videoInputIdentifier = myServiceName + "/" + ((BoardInfoBoard)videoInput.BoardId).ToString() + "/" + videoInput.ToString().Split(':')[0];
                    videoInput.GetInputStatistics(ref result, videoInputIdentifier);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the video input manager service advance statistics.
        /// </summary>
        /// <value>The video input manager service advance statistics.</value>
        [Statistic("advance_video", true)]
        public System.Collections.Generic.List<Ion.Framework.Core.StatisticElement> VideoInputManagerServiceAdvanceStatistics
        {
            get
            {
                System.Collections.Generic.List<Ion.Framework.Core.StatisticElement> result = new System.Collections.Generic.List<Ion.Framework.Core.StatisticElement>();
                string myServiceName = "advance_video";

                Dictionary<string, IVideoInput>.Enumerator videoInputEnumerator = m_VideoInputs.GetEnumerator();
                while (videoInputEnumerator.MoveNext())
                {
                    IVideoInput videoInput = videoInputEnumerator.Current.Value;
                    // Unlike the basic statistics, the whole ToString text is kept in the
                    // identifier.
                    string videoInputIdentifier = myServiceName + "/" + ((BoardInfoBoard)videoInput.BoardId).ToString() + "/" + videoInput.ToString();
                    videoInput.GetInputAdvanceStatistics(ref result, videoInputIdentifier);
                }

                return result;
            }
        }
        #endregion
    }
}
