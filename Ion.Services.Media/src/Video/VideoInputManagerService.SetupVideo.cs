/*
 * Builds, or rebuilds, every video component of one board and pushes its configuration down to the
 * unmanaged media layer. SetupVideo takes a board object and an isNew flag. New boards get freshly
 * created inputs plus child components gated by product features. For an existing board, inputs
 * are taken from m_VideoInputs and their sensors, texts and privacy masks are recreated. Under
 * m_StandardChangeLock it corrects invalid formats, resolutions and P2P source indices, creates
 * the unmanaged inputs and encoders through LibWrap, pushes each component's config, starts the
 * inputs and merges new components into the shared manager lists. After the lock it fires
 * registration events, refreshes P2P and PTZ links and recomputes managed video attributes.
 */
using System;
using System.Timers;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Reflection;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using System.Collections.Generic;
using System.IO;
using Ion.Framework.Helpers;
using Ion.Framework.AsfFileParser;
using System.ComponentModel;
using Ion.Services.Ports.Common;
using FluentFTP;
using FluentFTP.Helpers;
using Ion.Framework;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager
    {
        /// <summary>
        /// Sets up the video for the specified BoardId. Based on the board we would have different
        /// possible ways of instantiating video inputs. Also the number of video inputs would differ
        /// based on board type.
        /// </summary>
        /// <param name="context">The board id used to create the video inputs</param>
        private void SetupVideo(object context, bool isNew)
        {
            // Every later phase is timed with a Start/Stop pair under this same "SetupVideo"
            // profiler name, so the name created here must match the one the phases use; the
            // "Total" timer opened next is stopped as the last statement of the method.
            ProfilerHelper.Create("SetupVideo", "VideoInputManager.SetupVideo");
            ProfilerHelper.Start("SetupVideo", "Total");

            // isSuccessful is set to FAIL only when an unmanaged input or encoder creation returns
            // non-zero. It later gates the standard pass, starting the inputs, merging into the
            // shared lists, merging hardware controls and firing the registration events.
            bool isSuccessful = VideoInputManagerConstants.SUCCEED;
            // The context argument is cast straight to BoardInfoBoard, so any other type throws
            // InvalidCastException here. The same value is later cast to int to compare with each
            // component's BoardId.
            BoardInfoBoard boardId = (BoardInfoBoard)context;
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(boardId);

            // tempVideoInputList collects the inputs this call works on. On the new path it is
            // whatever CreateVideoInput returns. On the existing path it is a fresh list holding
            // only this board's inputs taken from m_VideoInputs.
            List<IVideoInput> tempVideoInputList = null;
            // Maps each input to the creation mode it was given in the unmanaged layer. The SD
            // standard pass reads it back to skip encoders that the chosen mode cannot carry.
            Dictionary<IVideoInput, MediaProviderRpcInputCreationMode> creationMode = new Dictionary<IVideoInput, MediaProviderRpcInputCreationMode>();
            // Stays null on the new path unless the "video.hwctrl" feature is supported, which is
            // why the final hardware-control merge checks for null before counting.
            List<IVideoInputHwCtrl> tempVideoInputHwCtrlList = null;
            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_VERBOSE, "SetupVideo for board: {0}", new object[] { boardId.ToString() });

            // The TryParse result is discarded, so an unparsable VideoStandard string leaves
            // videoStandard at the enum's default value instead of failing.
            Enum.TryParse(VideoStandard, out MediaProviderRpcStandard videoStandard);
            // We shouldn't configure anything while the board isn't ready (board is coming up)
            // otherwise we would get loads of storage update and would cause timeout and cause
            // the service to be re-initialized
            lock (m_StandardChangeLock)
            {
                // isNew picks between building all components from scratch for the board and
                // reusing the inputs already registered for it.
                if (isNew)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_VERBOSE, "create new videoInput.", new object[] { } );
                    ProfilerHelper.Start("SetupVideo", "CreateVideoInput");
                    // A null return from CreateVideoInput is the only case that aborts: it is
                    // logged and the method returns at once. An empty list is not an error; it
                    // skips child creation, and every later per-input loop then runs zero times.
                    tempVideoInputList = CreateVideoInput(boardId);
                    ProfilerHelper.Stop("SetupVideo", "CreateVideoInput");

                    if (tempVideoInputList != null)
                    {
                        if (tempVideoInputList.Count > 0)
                        {
                            // Sensors are created before sources and before every optional family,
                            // and each Create* helper receives the whole list, so every input of
                            // the board is handled in one call per family.
                            ProfilerHelper.Start("SetupVideo", "CreateVideoSensor");
                            CreateVideoSensor(tempVideoInputList);
                            ProfilerHelper.Stop("SetupVideo", "CreateVideoSensor");

                            ProfilerHelper.Start("SetupVideo", "CreateVideoSource");
                            CreateVideoSource(tempVideoInputList);
                            ProfilerHelper.Stop("SetupVideo", "CreateVideoSource");

                            // Each optional component family is created here only when
                            // ProductManager reports its named feature as supported; an
                            // unsupported feature simply means that family is not created on this
                            // path.
                            if (ProductManager.GetInstance().IsFeatureSupported("video.motion") == true)
                            {
                                ProfilerHelper.Start("SetupVideo", "CreateVideoMotionRoi");
                                CreateVideoMotionRoi(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoMotionRoi");
                            }
                            if (ProductManager.GetInstance().IsFeatureSupported("video.encoder.overlay") == true)
                            {
                                // The encoder overlay feature covers two families: the encoder
                                // text overlays and the sensor text overlays are both created
                                // under it.
                                ProfilerHelper.Start("SetupVideo", "CreateVideoText");
                                CreateVideoText(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoText");

                                ProfilerHelper.Start("SetupVideo", "CreateVideoSensorText");
                                CreateVideoSensorText(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoSensorText");
                            }
                            if (ProductManager.GetInstance().IsFeatureSupported("video.privacy") == true)
                            {
                                // The privacy feature covers both the fixed privacy masks and the
                                // PTZ privacy masks, created one after the other.
                                ProfilerHelper.Start("SetupVideo", "CreateVideoPrivacy");
                                CreateVideoPrivacy(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoPrivacy");

                                ProfilerHelper.Start("SetupVideo", "CreateVideoPtzPrivacy");
                                CreateVideoPtzPrivacy(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoPtzPrivacy");
                            }

                            if (ProductManager.GetInstance().IsFeatureSupported("video.encoder.p2p") == true)
                            {
                                ProfilerHelper.Start("SetupVideo", "CreateP2PVideoConnection");
                                CreateP2PVideoConnection(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateP2PVideoConnection");
                            }

                            if (ProductManager.GetInstance().IsFeatureSupported("video.ptz") == true)
                            {
                                ProfilerHelper.Start("SetupVideo", "CreateVideoPtz");
                                CreateVideoPtz(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoPtz");
                            }

                            if (ProductManager.GetInstance().IsFeatureSupported("video.ptz.custom.commands") == true)
                            {
                                ProfilerHelper.Start("SetupVideo", "CreateVideoPtzCustomCommand");
                                CreateVideoPtzCustomCommand(tempVideoInputList);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoPtzCustomCommand");
                                
                            }

                            if (ProductManager.GetInstance().IsFeatureSupported("video.marking.immeprivaren") == true)
                            {
                                ProfilerHelper.Start("SetupVideo", "CreateVideoInputIveMarking");
                                // IVE marking creation is the only optional family that also
                                // receives the board, in addition to the input list.
                                CreateVideoInputIveMarking(tempVideoInputList, boardId);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoInputIveMarking");
                            }

                            if (ProductManager.GetInstance().IsFeatureSupported("video.hwctrl") == true)
                            {
                                ProfilerHelper.Start("SetupVideo", "CreateVideoInputHwCtrl");
                                // Hardware controls are created from the board rather than from
                                // the input list, and their list is kept apart from the inputs
                                // until the final merge.
                                tempVideoInputHwCtrlList = CreateVideoInputHwCtrl(boardId);
                                ProfilerHelper.Stop("SetupVideo", "CreateVideoInputHwCtrl");
                            }

                        }
                    }
                    else
                    {
                        // Both this error and the early return happen while the lock is held; the
                        // lock statement releases it on return.
                        m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_ERROR, "SetupVideo: Error Creating Video Inputs", new object[] { } );
                        return;
                    }
                }
                else
                {
                    // Existing path: every known input is scanned and only those whose BoardId
                    // equals the board's int value are reused for this setup.
                    tempVideoInputList = new List<IVideoInput>();
                    foreach (IVideoInput input in m_VideoInputs.Values)
                    {
                        // A one-element list lets the list-based Create* helpers rebuild
                        // components for just this input, not for the whole board.
                        List<IVideoInput> inputList = new List<IVideoInput>() { input };
                        if (input.BoardId == (int)boardId)
                        {
                            (input as VideoInput).CreationInputSelect = input.InputSelect;
                            tempVideoInputList.Add(input);
                            // The input stays in m_VinDoNotChangeStandard until the standard pass
                            // removes it, and that pass runs only when setup succeeds with at
                            // least one input.
                            m_VinDoNotChangeStandard.Add(input);

                            if ((input as DataObject)!= null)
                            {
                                // Reused components are registered again with the service manager.
                                // The as-cast check skips any component that is not a DataObject
                                // instead of passing null.
                                m_SvcMgr.RegisterComponentAttributes(input as DataObject);
                            }

                            // Each sensor is fully torn down in this order: its components are
                            // cleaned up, it is unlinked from the input, it is removed from
                            // m_VideoSensors and then shut down. CreateVideoSensor then builds a
                            // new sensor for this input alone.
                            foreach (IVideoSensor sensor in input.Base.VideoSensorList)
                            {
                                sensor.CleanUpComponents();
                                input.Base.SetVideoSensor(null);
                                m_VideoSensors.Remove(sensor);
                                sensor.Base.Shutdown();
                            }
                            CreateVideoSensor(inputList);

                            // Sources, motion ROIs, PTZ custom commands and IVE markings are kept
                            // as they are and only re-registered; they are not recreated like
                            // sensors and overlays.
                            foreach (IVideoSource source in input.Base.VideoSourceList)
                            {
                                if ((source as DataObject) != null)
                                {
                                    m_SvcMgr.RegisterComponentAttributes(source as DataObject);
                                }
                            }

                            foreach (IVideoMotionRoi roi in input.Base.VideoMotionRoiList)
                            {
                                if ((roi as DataObject) != null)
                                {
                                    m_SvcMgr.RegisterComponentAttributes(roi as DataObject);
                                }
                            }

                            // Video texts, privacy masks, PTZ privacy masks and sensor texts each
                            // follow the same steps: unlink from the input, remove from the
                            // manager list, then call the matching Create* helper for this single
                            // input.
                            foreach (IVideoText text in input.Base.VideoTextList)
                            {
                                input.Base.SetVideoText(null);
                                m_VideoTexts.Remove(text);
                                CreateVideoText(inputList);
                            }

                            foreach (IVideoPrivacy privacy in input.Base.VideoPrivacyList)
                            {
                                input.Base.SetVideoPrivacy(null);
                                m_VideoPrivacys.Remove(privacy);
                                CreateVideoPrivacy(inputList);
                            }

                            foreach (IVideoPtzPrivacy privacy in input.Base.VideoPtzPrivacyList)
                            {
                                input.Base.ClearVideoPtzPrivacy();
                                m_VideoPtzPrivacies.Remove(privacy);
                                CreateVideoPtzPrivacy(inputList);
                            }

                            foreach (IVideoSensorText text in input.Base.VideoSensorTextList)
                            {
                                input.Base.SetVideoSensorText(null);
                                m_VideoSensorTexts.Remove(text);
                                CreateVideoSensorText(inputList);
                            }

                            foreach (IVideoPtzCustomCommand command in input.Base.VideoPtzCustomCommandList)
                            {
                                if ((command as DataObject) != null)
                                {
                                    m_SvcMgr.RegisterComponentAttributes(command as DataObject);
                                }
                            }

                            foreach (IVideoInputIveMarking ive in input.Base.VideoInputIveMarkingList)
                            {
                                if ((ive as DataObject) != null)
                                {
                                    m_SvcMgr.RegisterComponentAttributes(ive as DataObject);
                                }
                            }
                        }
                    }
                    // On the existing path, hardware controls are taken from m_VideoInputHwCtrl by
                    // board and re-registered. Because they are already in that list, the merge at
                    // the end skips each of them.
                    tempVideoInputHwCtrlList = new List<IVideoInputHwCtrl>();
                    foreach (IVideoInputHwCtrl ctrl in m_VideoInputHwCtrl.Where(x => x.BoardId == (int)boardId))
                    {
                        tempVideoInputHwCtrlList.Add(ctrl);
                        if ((ctrl as DataObject) != null)
                        {
                            m_SvcMgr.RegisterComponentAttributes(ctrl as DataObject);
                        }
                    }
                }
                // The encoder profile is created on both paths whenever the global encoder profile
                // feature is present, independent of the board type.
                if (ProductManager.GetInstance().IsFeatureSupported("global.encoder.profile") == true)
                {
                    CreateEncoderProfile();
                }
                   
                // Board-specific preparation is chosen by board type. This first branch matches
                // the raw type value 9, and it writes EDID data for index 0 from the first input
                // only for one product id with a board version of at least 1.0.1.0. The Count > 0
                // test guards the [0] access.
                if ((int)boardType == 9 && tempVideoInputList.Count > 0)
                {
                    if (m_ProductId == BoardInfoProductId.ION_PRODUCT_RENNEDOR && m_BoardVersion >= new IonVersion(1, 0, 1, 0))
                    {
                        SetEdidData(boardId, 0, tempVideoInputList[0]);
                    }
                }
                else if (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR && tempVideoInputList.Count > 0)
                {
                    BoardInfoCarrierType carrierType = (BoardInfoCarrierType)(-1);
                    BoardInfoWrapper.GetBoardCarrierType(boardId, ref carrierType);
                    // On standard Rennedor boards, EDID is written only for the standard chassis
                    // carrier. The carrier type starts at -1 so an unfilled value never matches.
                    if (carrierType == BoardInfoCarrierType.ION_CHASSIS_STANDARD)
                    {
                        // Unlike the first branch, this EDID call passes only the board and index
                        // 0, no input object.
                        SetEdidDataA300(boardId, 0);
                    }
                }
                else if (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_IOT_DUAL)
                {
                    //Disable Second Sensor Feature: 
                    //Only one camera is supported in Rennedor IOT Dual due to HW limitation
                    int enabledVideoInputCount = 0;
                    // Inputs are walked in list order while counting the enabled ones; the first
                    // enabled input stays on and every later input is forced off. Example: Enabled
                    // flags [true, true, false] give counts 1, 2, 2, so index 1 is disabled and
                    // index 2, though already off, is set false again and also logged.
                    for (int i = 0; i < tempVideoInputList.Count; i++)
                    {
                        if (tempVideoInputList[i].Enabled)
                        {
                            enabledVideoInputCount++;
                        }
                        if (enabledVideoInputCount > 1)
                        {
                            tempVideoInputList[i].Enabled = false;
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_WARNING, "VideoInputManagerService::SetupVideo Rennedor IOT Dual: Too many video Inputs enabled. Input {0} status is forced to Disabled", new object[] { i });
                        }
                    }
                }
                else if (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_IOT_MICRO)
                {
                    if (tempVideoInputList.Count > 0)
                    {
                        // With at least one input on this board type, the image type selection
                        // options are set to "None"; with none, only an information message is
                        // logged.
                        m_ImgTypeSelectionOptions = "None";
                        m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_VERBOSE, "VideoInputManagerService::SetupVideo Rennedor IOT Micro: Video Inputs detected = {0}.", new object[] { tempVideoInputList.Count });
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_INFORMATION, "VideoInputManagerService::SetupVideo Rennedor IOT Micro: No Video Inputs detected.", new object[] { });
                    }
                }
                ProfilerHelper.Start("SetupVideo", "CheckResolution");
                for (int i = 0; i < tempVideoInputList.Count; i++)
                {
                    // useXyRatio is true only for the compact medium board type at major version
                    // 2. It allows a resolution with width and height swapped to stand in for an
                    // invalid one.
                    bool useXyRatio = ((boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_COMPACT_MEDIUM) && (m_BoardVersion.Major == 2));
                    IVideoInput input = tempVideoInputList[i];
                    // string.Compare here is case-sensitive, so only a CreationInputSelect of
                    // exactly "HD" gets its digital input format checked.
                    if (string.Compare(input.CreationInputSelect, "HD") == 0)
                    {
                        // If the current DigitalInputFormat is not among the comma-separated
                        // DigitalInputFormatValues, the first listed value becomes the default
                        // correction.
                        if (!AttributeValidation.CheckStringPossibleValue(input.DigitalInputFormat, input.DigitalInputFormatValues))
                        {
                            string correctValue = input.DigitalInputFormatValues.Split(',')[0];
                            if (useXyRatio)
                            {
                                // On boards where useXyRatio is true, the current format's
                                // resolution is split on 'x', its two parts swapped and turned
                                // back into a format at 30 fps. Example: "1920x1080" becomes the
                                // format for "1080x1920" at 30.
                                string[] resolutionParts = VideoHelper.GetResolutionFromDigitalInputFormat(input.DigitalInputFormat).Split('x');
                                correctValue = VideoHelper.GetDigitalInputFormatFromResolution(resolutionParts[1] + "x" + resolutionParts[0], 30);   // xy input format is using same possible values as standard one, there is only fps difference
                            }
                            string log = input.DigitalInputFormat;
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_WARNING, "Invalid digital format ({0} -> {1}) ({2})", new object[] { log, correctValue, input.DigitalInputFormatValues });
                            // Without format auto-detect, the input property gets the first listed
                            // value and the swapped correctValue is not used. With auto-detect,
                            // correctValue is written to the VideoInputBase object directly
                            // instead of through the input.
                            if (!input.FormatAutoDetect)
                                input.DigitalInputFormat = input.DigitalInputFormatValues.Split(',')[0];
                            else
                                (input.Base as VideoInputBase).DigitalInputFormat = correctValue;
                        }
                        else
                        {
                            input.DigitalInputFormat = input.DigitalInputFormat;
                        }
                    }
                    foreach (IVideoSource source in input.Base.VideoSourceList)
                    {
                        // Each source whose resolution fails the validity check is corrected.
                        // Example: "720x1280" is invalid with possible values "1280x720,640x360";
                        // on such a board the swap "1280x720" is in the list and is used,
                        // otherwise the first value "1280x720" is taken.
                        if (!source.IsCurrentResolutionValid())
                        {
                            bool invalidResolution = true;
                            if (useXyRatio && source.Resolution.Contains("x"))
                            {
                                string[] resolutionParts = source.Resolution.Split('x');
                                string swappedResolution = resolutionParts[1] + "x" + resolutionParts[0];
                                List<string> validResolutionsList = new List<string>(source.ResolutionPossibleValues.Split(','));
                                if (validResolutionsList.Contains(swappedResolution))
                                {
                                    invalidResolution = false;
                                    source.Base.Resolution = swappedResolution;
                                }
                            }
                            if (invalidResolution)
                            {
                                source.Base.Resolution = source.ResolutionPossibleValues.Split(',')[0];
                            }
                        }
                    }
                }

                ProfilerHelper.Stop("SetupVideo", "CheckResolution");
                ProfilerHelper.Start("SetupVideo", "CheckP2PSource");
                for (int i = 0; i < tempVideoInputList.Count; i++)
                {
                    IVideoInput input = tempVideoInputList[i];
                    // For each P2P connection the input's source with the same index is looked up.
                    // If none matches, srcType stays SOURCE_PICTURE and is still tested for
                    // presence. An undefined type, or a source absent under the input's current
                    // settings, redirects the connection to source index 1.
                    foreach (IP2PMediaInputConnection c in input.Base.P2PConnectionList)
                    {
                        bool changeSrc = false;
                        VideoSourceType srcType = VideoSourceType.SOURCE_PICTURE;
                        foreach (IVideoSource lvs in input.VideoSourceList)
                        {
                            if (lvs.VideoSourceIndex == c.SrcVideoSourceIndex)
                            {
                                srcType = lvs.VideoSourceType;
                                break;
                            }
                        }
                        if (Enum.IsDefined(typeof(VideoSourceType), srcType))
                        {
                            if (!VideoSource.IsSourcePresent(srcType, c.SrcVideoSourceIndex, input.BoardId, input.Deinterlacing, input.InputSelect, input.DigitalInputFormat, input.SecondEncoderSelect, input.UseOnlyOneInput))
                            {
                                changeSrc = true;
                            }
                        }
                        else
                        {
                            changeSrc = true;
                        }

                        if (changeSrc)
                        {
                            c.SrcVideoSourceIndex = 1;
                        }
                    }
                }
                ProfilerHelper.Stop("SetupVideo", "CheckP2PSource");
                // Called once per setup, after all managed-side corrections and before any
                // unmanaged input is created for the board.
                LibWrap.VideoInputManagerIsAlive(boardId, 0);

                // Setup the video input. To do so, create the video input structure
                // thru the video input mgr. Then for each video source, create the
                // appropriate video encoder.

                bool IsEmulator = ConfigurationSettings.GetInstance().IsEmulator;

                // When the disable-watchdog option is active, its current setting is applied
                // before any input is built.
                if (IsActiveDisableVideoWatchdog())
                    UpdateDisableWatchdog(DisableVideoWatchdog);

                // The main per-input loop follows a fixed order: sensor config first, then the
                // unmanaged input, its config, the sources with their encoders, and finally every
                // child family. Encoders and config need the unmanaged input to exist first.
                for (int i = 0; i < tempVideoInputList.Count; i++)
                {
                    IVideoInput input = tempVideoInputList[i];
                    #region Set Video Sensor Config

                    ProfilerHelper.Start("SetupVideo", "VS SetConfigToDestination 1");
                    foreach (IVideoSensor sensor in input.Base.VideoSensorList)
                    {
                        // CreateSensor runs before the sensor config is pushed. Any exception is
                        // logged and swallowed so one failing sensor does not stop the rest of the
                        // setup; every later try/catch here follows the same rule.
                        try
                        {
                            sensor.Base.CreateSensor();
                            sensor.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);

                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "VS SetConfigToDestination 1");

                    #endregion Set Video Sensor Config

                    #region Create unmanaged input
                    ProfilerHelper.Start("SetupVideo", "Create unmanaged input");
                    m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_VERBOSE, "VideoInputManager::SetupVideo: Create input.", new object[] { });
                    // With an input mode setting available, VideoInputMode is parsed, and a parse
                    // failure logs an error and keeps NORMAL. Otherwise
                    // VideoInput.GetInputCreationMode derives the mode from the input, board type,
                    // board version, product id and UseOnlyOneInput.
                    MediaProviderRpcInputCreationMode modeCreationVideoInput = MediaProviderRpcInputCreationMode.NORMAL;
                    if (IsVideoInputModeAvailable())
                    {
                        VideoInputModeEnum videoModeEnum;
                        if (Enum.TryParse(this.VideoInputMode, out videoModeEnum))
                            modeCreationVideoInput = ConvertVideoInputToRpc(videoModeEnum);
                        else
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_ERROR, "VideoInputManager::SetupVideo: couldn't parse the video input mode: " + this.VideoInputMode + ".", new object[] { });
                    }
                    else
                        modeCreationVideoInput = VideoInput.GetInputCreationMode(input, boardType, m_BoardVersion, m_ProductId, UseOnlyOneInput);
                    // This check runs after CreateSensor above. A missing sensor, or one that is
                    // not alive, replaces whatever mode was chosen with STILL_IMAGE.
                    if (input.Base.GetVideoSensor() == null || !input.Base.GetVideoSensor().Base.IsAlive)
                        modeCreationVideoInput = MediaProviderRpcInputCreationMode.STILL_IMAGE;
                    //the creation is done for each VI with different mode : keep track of it to create encoders with comrespondings param
                    creationMode.Add(input, modeCreationVideoInput);

                    // The RPC format comes from DigitalInputFormat, but SD inputs ignore it: a PAL
                    // standard, compared without case, gives 576i, and any other standard gives
                    // 480i.
                    MediaProviderRpcDigitalInputFormat dif = VideoInput.ConvertDigitalInputFormat(input.DigitalInputFormat);
                    if (input.InputSelect == "SD")
                    {
                        if (string.Compare(input.Standard, "PAL", true) == 0)
                        {
                            dif = MediaProviderRpcDigitalInputFormat.FORMAT_576i;
                        }
                        else
                        {
                            dif = MediaProviderRpcDigitalInputFormat.FORMAT_480i;
                        }
                    }
                    // Encoder mirroring is used only when a sensor exists and cannot mirror by
                    // itself. EncoderMirror is matched against exact lowercase strings, and any
                    // other value, or a missing sensor, leaves NONE.
                    MediaProviderRpcEncoderMirror emMirror = MediaProviderRpcEncoderMirror.NONE;
                    IVideoSensor lVs = input.Base.GetVideoSensor();
                    if ((lVs != null) && (!lVs.SupportedImagingFeatures.HasFlag(ImagingFeatures.IMAGING_FEATURE_SENSOR_MIRROR)))
                    {
                        switch (input.EncoderMirror)
                        {
                            case "none": emMirror = MediaProviderRpcEncoderMirror.NONE;
                                break;
                            case "vertical": emMirror = MediaProviderRpcEncoderMirror.VERTICAL;
                                break;
                            case "horizontal": emMirror = MediaProviderRpcEncoderMirror.HORIZONTAL;
                                break;
                            case "both": emMirror = MediaProviderRpcEncoderMirror.BOTH;
                                break;
                        }
                    }

                    // Any non-zero return counts as failure. The board is sent for reboot, the
                    // error is logged, isSuccessful becomes FAIL, and break leaves the per-input
                    // loop so later inputs are not created.
                    if (LibWrap.VideoInputManagerCreateInput(input.RemoteCpu.BoardId, input.RemoteCpu.CpuId, input.BoardInput, modeCreationVideoInput, dif, emMirror) != 0)
                    {
                        CpuManager.GetInstance().RebootBoard((int)input.RemoteCpu.BoardId, RebootInfo.VideoInputOutputError);
                        m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_ERROR, "Creation of input {0} on board:cpu {1}:{2} failed, Board rebooted", new object[] { input.BoardInput, input.RemoteCpu.BoardId, input.RemoteCpu.CpuId });
                        isSuccessful = VideoInputManagerConstants.FAIL;
                        break;
                    }
                    ProfilerHelper.Stop("SetupVideo", "Create unmanaged input");

                    #endregion Create unmanaged input

                    #region Set Video Input Config

                    ProfilerHelper.Start("SetupVideo", "VI SetConfigToDestination");
                    try
                    {
                        // Pushing the input's config comes after its unmanaged creation; an
                        // exception is logged and setup goes on with the sources.
                        input.SetConfigToDestination(null);
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                    }
                    ProfilerHelper.Stop("SetupVideo", "VI SetConfigToDestination");

                    #endregion Set Video Input Config

                    #region Setup Video Source

                    ProfilerHelper.Start("SetupVideo", "VS SetConfigToDestination 2");
                    foreach (IVideoSource lvs in input.Base.VideoSourceList)
                    {
                        // Presence is computed from the source's type and index plus the board and
                        // the input's current settings. It is stored on the source, and absent
                        // sources get neither an encoder nor a config push.
                        bool sourcePresent = VideoSource.IsSourcePresent(lvs.VideoSourceType, lvs.VideoSourceIndex,
                            (int)boardId, input.Deinterlacing, input.InputSelect, input.DigitalInputFormat, input.SecondEncoderSelect, input.UseOnlyOneInput);


                        lvs.SourcePresent = sourcePresent;

                        if (sourcePresent)
                        {//NO FAIL - source may still be used for later unused video source when changing standard
                            #region Create encoder

                            // Encoders are created only for the listed board types, the raw type
                            // values 62 and 63, or when running as emulator. Other boards log a
                            // warning and skip creation, but the source config below is still
                            // pushed.
                            if (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR ||
                                ((int)boardType == 62) ||
                                ((int)boardType == 63) ||
                                (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_COMPACT_MEDIUM) ||
                                (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_4K) ||
                                (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_IOT_DUAL) ||
                                (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_IOT_MICRO) ||
                                (IsEmulator == true))
                            {
                                // Width and height come from the input's digital input format
                                // rather than the source resolution. Example: a format resolving
                                // to "1920x1080" gives width 1920 and height 1080 for every
                                // encoder of this input.
                                string[] resolution = VideoHelper.GetResolutionFromDigitalInputFormat(input.DigitalInputFormat).Split('x');
                                uint width = Convert.ToUInt32(resolution[0]);
                                uint height = Convert.ToUInt32(resolution[1]);

                                if (LibWrap.VideoInputManagerCreateEncoder(input.RemoteCpu.BoardId, input.RemoteCpu.CpuId, input.BoardInput, lvs.EncoderNo, (uint)lvs.VideoSourceType, width, height) != 0)
                                {
                                    m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_ERROR, "Creation of encoder {0} of type {1} on video input {2} on board:cpu {3}:{4} failed", new object[] { lvs.VideoSourceIndex, lvs.VideoSourceType, input.BoardInput, input.RemoteCpu.BoardId, input.RemoteCpu.CpuId });
                                    // This break leaves only the source loop. The child families
                                    // of this input and the remaining inputs are still configured,
                                    // while every success-gated step after the loop is skipped.
                                    isSuccessful = VideoInputManagerConstants.FAIL;
                                    break;
                                }
                            }
                            else
                            {
                                IonLogger.GetInstance().Log (TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_WARNING, "VideoInputManagerService::SetupVideo: no board was specified for the encoder creation");
                            }

                            #endregion Create encoder

                            #region Set Video Source Config

                            try
                            {
                                // The source config is pushed whether or not an encoder was
                                // created for this board type, as long as the source is present.
                                lvs.SetConfigToDestination(null);
                            }
                            catch (Exception ex)
                            {
                                m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                            }

                            #endregion Set Video Source Config
                        }

                    }
                    ProfilerHelper.Stop("SetupVideo", "VS SetConfigToDestination 2");

                    #endregion Setup Video Source

                    #region Video Motion RoI

                    ProfilerHelper.Start("SetupVideo", "ROI SetConfigToDestination");
                    // Motion ROIs, texts, privacy masks, PTZ privacy masks, sensor texts, custom
                    // commands and IVE markings are pushed in this fixed order, each one in its
                    // own try/catch.
                    foreach (IVideoMotionRoi lvr in input.Base.VideoMotionRoiList)
                    {
                        try
                        {
                            lvr.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "ROI SetConfigToDestination");

                    #endregion Video Motion RoI

                    #region Video Text

                    ProfilerHelper.Start("SetupVideo", "VideoText SetConfigToDestination");
                    foreach (IVideoText vt in input.Base.VideoTextList)
                    {
                        try
                        {
                            vt.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "VideoText SetConfigToDestination");

                    #endregion Video Text
                    #region Video Privacy

                    ProfilerHelper.Start("SetupVideo", "Privacy SetConfigToDestination");
                    foreach (IVideoPrivacy lvp in input.Base.VideoPrivacyList)
                    {
                        try
                        {
                            lvp.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "Privacy SetConfigToDestination");
                    #endregion Video Privacy

                    #region Video Ptz Privacy

                    ProfilerHelper.Start("SetupVideo", "Ptz Privacy SetConfigToDestination");
                    foreach (IVideoPtzPrivacy vp in input.Base.VideoPtzPrivacyList)
                    {
                        try
                        {
                            vp.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "Ptz Privacy SetConfigToDestination");
                    #endregion Video Ptz Privacy

                    #region Video Text

                    ProfilerHelper.Start("SetupVideo", "VideoSensorTextList SetConfigToDestination");
                    foreach (IVideoSensorText vt in input.Base.VideoSensorTextList)
                    {
                        try
                        {
                            vt.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "VideoSensorTextList SetConfigToDestination");

                    #endregion Video Text

                    #region Video Custom Commands

                    ProfilerHelper.Start("SetupVideo", "CustomCommands SetConfigToDestination");
                    foreach (IVideoPtzCustomCommand vt in input.Base.VideoPtzCustomCommandList)
                    {
                        try
                        {
                            vt.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "CustomCommands SetConfigToDestination");

                    #endregion Video Custom Commands

                    #region Ive Marking

                    ProfilerHelper.Start("SetupVideo", "Ive Marking SetConfigToDestination");
                    foreach (IVideoInputIveMarking vt in input.Base.VideoInputIveMarkingList)
                    {
                        try
                        {
                            vt.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, ex);
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "Ive Marking SetConfigToDestination");

                    #endregion Ive Marking
                }

                ProfilerHelper.Start("SetupVideo", "CheckStandard SetConfigToDestination");
                // The standard pass and the input start run only when no creation failed and the
                // board has at least one input.
                if (isSuccessful == VideoInputManagerConstants.SUCCEED && tempVideoInputList.Count > 0)
                {
                    // Configure encoders
                    // From this point, every encoder can be configured regardless of the encoder type
                    PropertyNameList PNLExcludeAll = new PropertyNameList();
                    // PNLExcludeAll holds only the "Standard" name and is passed when pushing SD
                    // input config. PNLExcludeResolution holds only "Resolution" and is passed
                    // when pushing source config.
                    PropertyNameList PNLExcludeResolution = new PropertyNameList();

                    PNLExcludeAll.AddPropertyName("Standard");
                    PNLExcludeResolution.AddPropertyName("Resolution");

                    // Should the standard be changed?
                    foreach (IVideoInput input in tempVideoInputList)
                    {
                        // Inputs of this setup leave m_VinDoNotChangeStandard here. This happens
                        // only on success, so after a failure the reused inputs remain in that
                        // set.
                        if (m_VinDoNotChangeStandard.Contains(input)) m_VinDoNotChangeStandard.Remove(input);
                    }
                    foreach (IVideoInput input in tempVideoInputList)
                    {
                        // Only SD inputs get this second config push.
                        if (input.InputSelect == "SD")
                        {
                            input.SetConfigToDestination(PNLExcludeAll);
                            // Because this pass runs only when no creation failed, the per-input
                            // loop finished for every input, so each one has a creationMode entry
                            // and this lookup cannot miss.
                            MediaProviderRpcInputCreationMode lMode = creationMode[input];
                            foreach (IVideoSource lvs in input.Base.VideoSourceList)
                            {
                                bool setConfig = true;
                                // An h264 source at index 1 is skipped under the *_H264_2 creation
                                // modes, just as an mpeg source at index 2 is skipped under the
                                // listed MJPEG and deinterlaced modes; every other source gets its
                                // config pushed.
                                if (lvs.VideoSourceType == VideoSourceType.mpeg && lvs.VideoSourceIndex == 2)
                                {
                                    switch (lMode)
                                    {
                                        case MediaProviderRpcInputCreationMode.AVENC4_DEINTERLACED_MJPEG:
                                        case MediaProviderRpcInputCreationMode.E400_DEINTERLACED:
                                        case MediaProviderRpcInputCreationMode.E400_NORMAL_MJPEG:
                                        case MediaProviderRpcInputCreationMode.E100_MINI_HD_1080i_MJPEG:
                                        case MediaProviderRpcInputCreationMode.E100_MINI_HD_1080p_MJPEG:
                                            setConfig = false;//MPEG2 not supported mode
                                            break;
                                    }
                                }
                                else if (lvs.VideoSourceType == VideoSourceType.h264 && lvs.VideoSourceIndex == 1)
                                {
                                    switch (lMode)
                                    {
                                        case MediaProviderRpcInputCreationMode.AVENC4_DEINTERLACED_H264_2:
                                        case MediaProviderRpcInputCreationMode.E400_NORMAL_H264_2:
                                        case MediaProviderRpcInputCreationMode.E100_MINI_HD_1080i_H264_2:
                                        case MediaProviderRpcInputCreationMode.E100_MINI_HD_1080p_H264_2:
                                            setConfig = false;
                                            break;
                                    }
                                }
                                if (setConfig)
                                    lvs.SetConfigToDestination(PNLExcludeResolution);
                            }
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "CheckStandard SetConfigToDestination");

                    // Start all the encoders in the right order
                    ProfilerHelper.Start("SetupVideo", "Start Unmanaged VI");
                    foreach (IVideoInput input in tempVideoInputList)
                    {
                        // Inputs are started in list order and the return value is not checked. On
                        // the compact medium and 4K board types every sensor's full config is
                        // pushed again after the start.
                        LibWrap.VideoInputManagerStartInput(input.RemoteCpu.BoardId, input.RemoteCpu.CpuId, input.BoardInput);
                        if (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_COMPACT_MEDIUM || boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_4K)
                        {
                            foreach (IVideoSensor sensor in input.Base.VideoSensorList)
                            {
                                m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_INFORMATION, "HACK: reconfiguring all parameters of VideoSensor {0}", new object[] { sensor.GetType().ToString() });
                                sensor.SetConfigToDestination(null);
                            }
                        }
                        else if (boardType == BoardInfoBoardType.ION_BOARD_TYPE_RENNEDOR_IOT_DUAL)
                        {
                            foreach (IVideoSensor sensor in input.Base.VideoSensorList)
                            {
                                // On the IOT dual board type only a sensor whose runtime type name
                                // equals this exact full class name is reconfigured after the
                                // start.
                                if ((sensor.GetType().ToString().Equals("Ion.Services.Media.Video.VideoSensorOmnivisionOv12a10")))
                                {
                                    m_Logger.Log(TraceModule.TRACEMODULE_USERAPI, TraceLevel.TRACELEVEL_INFORMATION, "AID HACK: reconfiguring all parameters of VideoSensor {0}", new object[] { sensor.GetType().ToString() });
                                    sensor.SetConfigToDestination(null);
                                }
                            }
                        }
                    }
                    ProfilerHelper.Stop("SetupVideo", "Start Unmanaged VI");

                    foreach (IVideoInput input in tempVideoInputList)
                    {
                        // Merging is keyed on input.Id. Inputs already present, which are all
                        // reused ones, are skipped so their components are not added twice; new
                        // inputs append every component family to the manager lists.
                        if (!m_VideoInputsUID.ContainsKey(input.Id))
                        {
                            m_VideoInputsUID.Add(input.Id, input);
                            m_VideoInputs.Add(input.VideoInputId, input);
                            m_VideoSources.AddRange(input.Base.VideoSourceList);
                            m_VideoMotionRois.AddRange(input.Base.VideoMotionRoiList);
                            m_VideoTexts.AddRange(input.Base.VideoTextList);
                            m_VideoPrivacys.AddRange(input.Base.VideoPrivacyList);
                            m_P2PVideoConnections.AddRange(input.Base.P2PConnectionList);
                            m_VideoSensors.AddRange(input.Base.VideoSensorList);
                            m_VideoPtzs.AddRange(input.Base.VideoPtzList);
                            m_VideoPtzPrivacies.AddRange(input.Base.VideoPtzPrivacyList);
                            m_VideoSensorTexts.AddRange(input.Base.VideoSensorTextList);
                            m_VideoPtzCustomCommands.AddRange(input.Base.VideoPtzCustomCommandList);
                            m_VideoInputIveMarking.AddRange(input.Base.VideoInputIveMarkingList);
                        }
                    }
                }
                // Hardware controls are merged only on success. Controls already listed are
                // skipped, and the rest are also indexed in the dictionary by their ToString
                // value.
                if (isSuccessful == VideoInputManagerConstants.SUCCEED && tempVideoInputHwCtrlList != null &&
                    tempVideoInputHwCtrlList.Count > 0)
                {
                    foreach (IVideoInputHwCtrl ctrl in tempVideoInputHwCtrlList)
                    {
                        if (m_VideoInputHwCtrl.Contains(ctrl))
                            continue;
                        m_VideoInputHwCtrl.Add(ctrl);
                        m_VideoInputHwCtrlDict.Add(ctrl.ToString(), ctrl);
                    }
                }
            }

            // This part runs after the lock is released. tempVideoInputList cannot be null here
            // because the null case returned early.
            if (isSuccessful == VideoInputManagerConstants.SUCCEED && tempVideoInputList.Count > 0)
            {
                // Signal that video inputs are registered
                ProfilerHelper.Start("SetupVideo", "Fire RegisterVS event");
                foreach (IVideoInput input in tempVideoInputList)
                {
                    // RegisterVideoSource fires only for newly created inputs, one event per
                    // input. The input is passed under the "videoinput" key and its ToString value
                    // names the event arguments.
                    if (isNew)
                    {
                        EventManagerArgs managerArgs = new EventManagerArgs(input.ToString());
                        managerArgs.Args.Add("videoinput", input);	// key is description component name
                        EventManager.GetInstance().Fire(this, "VideoInput/RegisterVideoSource", managerArgs);
                    }
                }
                ProfilerHelper.Stop("SetupVideo", "Fire RegisterVS event");
                ProfilerHelper.Start("SetupVideo", "UpdateP2PConnections");
                // P2P connections are refreshed with the NEWBOARD reason on both the new and the
                // existing path.
                UpdateP2PConnections(boardId, P2PUpdateReason.NEWBOARD);
                ProfilerHelper.Stop("SetupVideo", "UpdateP2PConnections");
                ProfilerHelper.Start("SetupVideo", "RegisterPtzVideoInput");
                // PTZ objects are selected by whether their referenced video input lies on this
                // board, and RegisterPtzVideoInput is applied to them.
                PtzUpdateForReason(x => x.Base.ReferencedVideoInput().BoardId == (int)boardId, RegisterPtzVideoInput);

                // All inputs in m_VideoInputs are recomputed, not just this board's. Cast throws
                // InvalidCastException if any input does not implement IManagedVideoAttribute.
                foreach (IManagedVideoAttribute managedInput in m_VideoInputs.Values.Cast<IManagedVideoAttribute>())
                    managedInput.ComputeOptimalManagedVideoAttributes();
                ProfilerHelper.Stop("SetupVideo", "RegisterPtzVideoInput");
            }

            ProfilerHelper.Stop("SetupVideo", "Total");
            
        }
    }
}
