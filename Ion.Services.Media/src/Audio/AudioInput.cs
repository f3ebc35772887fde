/*
 * Models one audio input of a board as a registered data object whose settings live in an
 * AudioInputConfiguration record, and pushes those settings to the media provider as a VariantList
 * of (value, identifier) pairs. Each constructor gets or builds the configuration record and then
 * calls Initialize. Initialize caches the board type, family and major version, registers the
 * published attributes, resolves the input's media location and reads the current PTT pin state.
 * Property setters only change the configuration record; SetConfigToDestination turns the chosen
 * properties into provider codes, and DoConfigureInput sends them, raising an
 * InvalidRangeException for any per-parameter error it gets back. PTT pin changes reach the board
 * through UpdateInputPinState and SendCommandsToDestination, and changes to the HDMI properties
 * are raised as events.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Framework.Core;
using Ion.Framework.Data;


using Ion.Framework.Helpers;

#endregion //Using Directives

namespace Ion.Services.Media.Audio
{
    public class AudioInput : DataObject, IAudioInput
    {
        /// <summary>
        /// Next id handed out by the constructor that creates new configurations. It starts at 1
        /// and is read or changed only under s_UniqueIdLockObject, both there and in
        /// UpdateMaxUniqueId.
        /// </summary>
        static int s_Id = 1;

        /// <summary>
        /// Loads an existing configuration record stored under the decimal text of id. For example,
        /// id 5 looks up key "5" in the "AudioInput" section. The result is cast straight to
        /// AudioInputConfiguration before Initialize reads it.
        /// </summary>
        public AudioInput(int id)
        {
            m_AIConfiguration = (Data.AudioInputConfiguration)Configuration.Retrieve(
                System.Convert.ToString(id), "AudioInput", typeof(Ion.Services.Media.Data.AudioInputConfiguration),
                false);

            Initialize();
        }

        /// <summary>
        /// Wraps a configuration record the caller already holds, so every later read and write
        /// goes to that same record.
        /// </summary>
        public AudioInput(Ion.Services.Media.Data.AudioInputConfiguration aic)
        {
            m_AIConfiguration = aic;

            Initialize();
        }

        /// <summary>
        /// Creates a fresh configuration under the next unique id and fills it from defaultAI,
        /// except that BoardInput comes from LocalBoardInput. CustomName is not copied, so the new
        /// record keeps whatever CreateNew gives it.
        /// </summary>
        public AudioInput(int LocalBoardInput, Ion.Services.Media.Data.AudioInputConfiguration defaultAI)
        {
            int id;
            // The read and the increment must be atomic against UpdateMaxUniqueId; otherwise two
            // inputs could get the same id, or an id below a raised maximum.
            lock (s_UniqueIdLockObject)
            {
                id = s_Id++;
            }
            // The as cast gives null if CreateNew returns another type, and the indexer writes
            // below would then throw NullReferenceException.
            m_AIConfiguration = Configuration.CreateNew(System.Convert.ToString(id), "AudioInput",
                typeof(Ion.Services.Media.Data.AudioInputConfiguration)) as Data.AudioInputConfiguration;

            // Keys are copied one at a time with no conversion, so each value keeps whatever type
            // the default record stores.
            m_AIConfiguration["BoardId"] = defaultAI["BoardId"];
            m_AIConfiguration["BoardInput"] = LocalBoardInput;
            m_AIConfiguration["Sampling"] = defaultAI["Sampling"];
            m_AIConfiguration["Gain"] = defaultAI["Gain"];
            m_AIConfiguration["MicBoost"] = defaultAI["MicBoost"];
            m_AIConfiguration["Preprocessing"] = defaultAI["Preprocessing"];
            m_AIConfiguration["Postprocessing"] = defaultAI["Postprocessing"];
            m_AIConfiguration["Codec"] = defaultAI["Codec"];
            m_AIConfiguration["Source"] = defaultAI["Source"];
            m_AIConfiguration["Enabled"] = defaultAI["Enabled"];
            m_AIConfiguration["Ptt"] = defaultAI["Ptt"];
            m_AIConfiguration["PttIo"] = defaultAI["PttIo"];
            m_AIConfiguration["PttPushedState"] = defaultAI["PttPushedState"];
            m_AIConfiguration["Loopback"] = defaultAI["Loopback"];

            Initialize();
        }

        /// <summary>
        /// The order matters. The service manager is fetched first because registration and the pin
        /// lookup both use it. The board caches are filled before RegisterDataObject, because the
        /// Has* and PttAvailable predicates passed there read m_BoardType, m_BoardFamily and
        /// m_BoardMajor. Resolve fills the media location that RemoteCpu later needs.
        /// </summary>
        private void Initialize()
        {
            m_ServiceMgr = Ion.Framework.Core.ServiceManager.GetInstance();

            // BoardId goes through Convert.ToInt32 before the enum cast. A null value becomes
            // board 0, and non-numeric text throws FormatException here, during construction.
            Ion.Framework.BoardInfoBoard board_id = (Ion.Framework.BoardInfoBoard)Convert.ToInt32(m_AIConfiguration["BoardId"]);
            m_BoardType = BoardInfoWrapper.GetBoardType(board_id);
            m_BoardFamily = BoardInfoWrapper.GetBoardFamily(board_id);
            IonVersion version = BoardInfoWrapper.GetBoardVersion(board_id);
            // Only the major part of the version is kept, narrowed to a byte. HasGain and
            // HasPreProcessing compare it with 3.
            m_BoardMajor = (byte)version.Major;

            RegisterDataObject();

            // Fills m_MediaLocation, which RemoteCpu reads. DoConfigureInput takes the board and
            // CPU ids from it, so no configuration can be sent before this step.
            Resolve();

            m_InputPinManager = m_ServiceMgr.GetService("InputPinManager");

            // Seeds m_CurrentInputState from the pin cache. UpdateInputPinState then only reacts
            // to states that differ from the real starting one.
            GetInputPinStateFromCache(PttIo);
        }

        /// <summary>
        /// Points the base DataObject at the configuration record, names the component from
        /// AudioInputId and lists the attributes to publish. Entries given a predicate are tied to
        /// it, for example Gain to HasGain and the four PTT attributes to PttAvailable. The service
        /// manager receives the component once the list is complete.
        /// </summary>
        private void RegisterDataObject()
        {
            DataConfiguration = m_AIConfiguration;

            // With BoardInput 0 and BoardId 2, AudioInputId is "1:2", so the component name is
            // "audioinput_1:2", the same text ToString returns.
            ComponentName = String.Format("audioinput_{0}", AudioInputId);
            IncludeBoardId = true;

            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Id");
            AddPropertyRegInfo("Sampling");
            AddPropertyRegInfo("Samplings");
            AddPropertyRegInfo("AllSamplings");
            AddPropertyRegInfo("Gain", HasGain);
            AddPropertyRegInfo("MicBoost", HasMicBoost);
            AddPropertyRegInfo("Codec");
            AddPropertyRegInfo("Source", HasHdmiInput);
            AddPropertyRegInfo("HdmiStatus", HasHdmiInput);
            AddPropertyRegInfo("InputTypeList");
            AddPropertyRegInfo("InputType");
            AddPropertyRegInfo("Codecs");
            AddPropertyRegInfo("ConnectionType");
            AddPropertyRegInfo("AudioMode", PttAvailable);
            AddPropertyRegInfo("Ptt", PttAvailable);
            AddPropertyRegInfo("PttIo", PttAvailable);
            AddPropertyRegInfo("PttPushedState", PttAvailable);
            AddPropertyRegInfo("Loopback");
            AddPropertyRegInfo("CustomName");
            AddPropertyRegInfo("Preprocessing", HasPreProcessing);
            AddPropertyRegInfo("Mute", HasMute);

            m_ServiceMgr.RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Asks the board layer where this board input lives and writes the answer into
        /// m_MediaLocation by ref. BoardInput is narrowed to a byte for the call.
        /// </summary>
        private void Resolve()
        {
            Ion.Framework.BoardInfoWrapper.ResolveAudioInput((Ion.Framework.BoardInfoBoard)BoardId, (byte)this.BoardInput,
                ref m_MediaLocation);
        }

        /// <summary>
        /// Fires an "AudioInput/HdmiState" event carrying the current HdmiStatus text. The three
        /// HDMI setters call it only when their value really changes, so writing the same value
        /// twice sends one event.
        /// </summary>
        private void UpdateHdmiStatus()
        {
            EventManagerArgs ea = new EventManagerArgs(this.ToString());
            ea["status"] = HdmiStatus;
            EventManager.GetInstance().Fire(this, "AudioInput/HdmiState", ea);
        }

        /// <summary>
        /// Moves the id counter past an id already in use. With s_Id at 4 and NewMaxUniqId 9, s_Id
        /// becomes 10. With NewMaxUniqId 2 nothing changes, so the counter never moves down.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                {
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }


        #region properties

        /// <summary>
        /// Returns a new list on each call, so adding to or clearing it leaves m_AudioSources
        /// unchanged.
        /// </summary>
        public List<IAudioSource> AudioSourceList
        {
            get
            {
                List<IAudioSource> list = new List<IAudioSource>();

                // The copy is made under the lock so callers can iterate it while sources are
                // added. AddAudioSource takes the same lock.
                lock (this)
                {
                    foreach (IAudioSource elem in m_AudioSources)
                        list.Add(elem);
                }

                return (list);
            }
        }

        /// <summary>
        /// Same snapshot pattern as AudioSourceList, under the lock that AddP2PConnection also
        /// takes. Item order follows the dictionary's enumeration.
        /// </summary>
        public List<P2PAudioInputConnection> P2PConnectionList
        {
            get
            {
                List<P2PAudioInputConnection> list = new List<P2PAudioInputConnection>();

                lock (this)
                {
                    foreach (P2PAudioInputConnection conn in m_P2PAudioConnections.Values)
                    {
                        list.Add(conn);
                    }
                }

                return (list);
            }
        }
        #endregion

        /// <summary>
        /// Connections are keyed by InstanceName, so a second connection with the same name
        /// replaces the first instead of adding a duplicate. The null check only matters if the
        /// dictionary was set to null, since the field initializer creates it at construction.
        /// </summary>
        public virtual void AddP2PConnection(P2PAudioInputConnection conn)
        {
            lock (this)
            {
                if (m_P2PAudioConnections == null)
                {
                    m_P2PAudioConnections = new Dictionary<String, P2PAudioInputConnection>(3);
                }
                m_P2PAudioConnections[conn.InstanceName] = conn;
            }
        }

        /// <summary>
        /// Returns null for an unknown instance name instead of throwing. A null instanceName makes
        /// ContainsKey throw ArgumentNullException.
        /// </summary>
        public P2PAudioInputConnection GetP2PConnection(String instanceName)
        {
            if (m_P2PAudioConnections.ContainsKey(instanceName))
            {
                return m_P2PAudioConnections[instanceName];
            }
            return null;
        }

        /// <summary>
        /// Counts connections by distinct instance name, because a reused name overwrites its
        /// entry.
        /// </summary>
        public int GetP2PConnectionCount()
        {
            return m_P2PAudioConnections.Count;
        }

        /// <summary>
        /// Called with the pin's new state as text. Only the exact, case-sensitive "on" counts as
        /// On; anything else, null included, counts as Off. Nothing is sent unless the state
        /// differs from the cached one, so repeated reports of the same state are ignored.
        /// </summary>
        public void UpdateInputPinState(String state)
        {
            InputState state_begin = AudioInput.InputState.Off;

            if (0 == string.Compare(state, "on"))
            {
                state_begin = AudioInput.InputState.On;
            }

            if (state_begin != m_CurrentInputState)
            {
                m_CurrentInputState = state_begin;

                var commandes = new Dictionary<string, object>();

                int pushState = 0;

                // pushState is 1 when the pin matches the configured pushed state. For example,
                // with PttPushedState "off", the pin going Off gives 1 and the pin going On gives
                // 0. Because && binds tighter than ||, each line is one full case.
                if ((m_CurrentInputState == AudioInput.InputState.On) && String.Compare("on", PttPushedState) == 0 ||
                   (m_CurrentInputState == AudioInput.InputState.Off) && String.Compare("off", PttPushedState) == 0)
                {
                    pushState = 1;
                }

                commandes.Add("PttCurrentPushState", pushState);

                // The push state travels as a one-off command rather than a stored setting,
                // through the same provider call as configuration.
                SendCommandsToDestination(commandes);
            }
        }

        /// <summary>
        /// Adjusts a pending set of property descriptions before they are applied. For an input, a
        /// G711 codec (requested, or current if none is requested) together with a sampling other
        /// than 8000 replaces the requested sampling with the current Sampling and marks it ok. For
        /// a source, the bit rate pair is marked ok when either value differs from the source's.
        /// </summary>
        public void ValidateProperties(IAudioInputObjects audioInputObjects)
        {
            // a_source is null when ASInstance is not an AudioSource. It is used only in the
            // IsAudioSource branch below.
            var a_source = audioInputObjects.ASInstance as AudioSource;
            if (audioInputObjects.IsAudioInput)
            {
                PropertyDescription sampl_desc = audioInputObjects.GetPropDesc("Sampling");
                PropertyDescription codec_desc = audioInputObjects.GetPropDesc("Codec");
                if (sampl_desc != null)
                {
                    // Convert.ChangeType turns a text value such as "16000" into an int;
                    // non-numeric text throws FormatException.
                    int sampl = (int)Convert.ChangeType(sampl_desc.Value, typeof(int));
                    if (codec_desc != null)
                    {
                        // This Enum.Parse overload is case-sensitive, so the requested codec text
                        // must match an AudioCodecType name exactly, for example "G711".
                        AudioCodecType codec = (AudioCodecType)Enum.Parse(typeof(AudioCodecType), (string)codec_desc.Value);
                        if (codec == AudioCodecType.G711)
                        {
                            if (8000 != sampl)
                            {
                                sampl_desc.Status = AttributeStatus.ok;
                                // The replacement value comes from the Sampling getter, which
                                // itself gives 8000 whenever the current codec is G711.
                                sampl_desc.Value = this.Sampling.ToString();
                            }
                        }
                    }
                    else
                    {
                        // With no codec in the request, the object's current codec decides whether
                        // the requested sampling is replaced.
                        if (this.Codec == AudioCodecType.G711)
                        {
                            if (8000 != sampl)
                            {
                                sampl_desc.Status = AttributeStatus.ok;
                                sampl_desc.Value = this.Sampling.ToString();
                            }
                        }
                    }

                }
                // Unlike the steps above, this writes the object itself: a requested G711 codec
                // sets Sampling to 8000 on every board family except DigitalQ, through the
                // Sampling setter and its validation.
                if (codec_desc != null)
                {
                    BoardInfoBoardType board_type = BoardInfoWrapper.GetBoardType((Ion.Framework.BoardInfoBoard)this.BoardId);
                    AudioCodecType codec = (AudioCodecType)Enum.Parse(typeof(AudioCodecType), (string)codec_desc.Value);
                    if (codec == AudioCodecType.G711
                        && Ion.Framework.BoardInfoWrapper.GetBoardFamily((Ion.Framework.BoardInfoBoard)this.BoardId) != Ion.Framework.BoardInfoBoardFamily.DigitalQ)
                    {
                        this.Sampling = 8000;
                    }
                }
            }

            // A change in either the bit rate or the bit rate quality, compared with the source's
            // current values, marks both descriptions ok together. Nothing happens unless both
            // descriptions are present.
            if (audioInputObjects.IsAudioSource)
            {
                var br_desc = audioInputObjects.GetPropDesc("BitRate");
                var br_q_desc = audioInputObjects.GetPropDesc("BitRateQuality");

                if (br_desc != null && br_q_desc != null)
                {
                    if (Convert.ToInt32(br_desc.Value) != a_source.BitRate
                        || Convert.ToString(br_q_desc.Value) != a_source.BitRateQuality.ToString())
                    {
                        br_desc.Status = AttributeStatus.ok;
                        br_q_desc.Status = AttributeStatus.ok;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one VariantList of (value, identifier) pairs for the named properties and sends
        /// it in a single DoConfigureInput call. A null list means all standard properties: the
        /// method fills a default list and calls itself once with it. Some entries depend on the
        /// board and are skipped without notice, for example Source only on Ozone, and
        /// Preprocessing, Postprocessing and Mute only on DigitalQ.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            if (propNameList == null)
            {
                // BusFrequency is not in the default list, so BUS_SAMPLING is sent only when a
                // caller names it explicitly.
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("Sampling");
                propNameList.AddPropertyName("Gain");
                propNameList.AddPropertyName("MicBoost");
                propNameList.AddPropertyName("Codec");
                propNameList.AddPropertyName("Source");
                propNameList.AddPropertyName("Ptt");
                propNameList.AddPropertyName("PttIo");
                propNameList.AddPropertyName("PttPushedState");
                propNameList.AddPropertyName("Loopback");
                propNameList.AddPropertyName("Preprocessing");
                propNameList.AddPropertyName("Postprocessing");
                propNameList.AddPropertyName("Mute");
                this.SetConfigToDestination(propNameList);
            }
            else
            {
                VariantList config_list = new VariantList();

                if (propNameList["Sampling"] != null)
                {
                    // Values are sent as uint. Through its getter, Sampling is already 8000 for
                    // G711.
                    config_list.Insert((uint)Sampling, (uint)MediaProviderRpcAudioInputConfig.SAMPLING);
                }

                if (propNameList["Gain"] != null)
                {
                    config_list.Insert((uint)Gain, (uint)MediaProviderRpcAudioInputConfig.GAIN);
                }
                if (propNameList["MicBoost"] != null)
                {
                    config_list.Insert((uint)MicBoost, (uint)MediaProviderRpcAudioInputConfig.MICBOOST);
                }
                if (propNameList["Codec"] != null)
                {
                    // Maps the stored codec to the provider's code. Any AudioCodecType other than
                    // AAC, PCM and G711 falls back to PCM.
                    MediaProviderRpcAudioCodec codec = MediaProviderRpcAudioCodec.PCM;;
                    if (Codec == AudioCodecType.AAC)
                    {
                        codec = MediaProviderRpcAudioCodec.AAC;;
                    }
                    else if (Codec == AudioCodecType.PCM)
                    {
                        codec = MediaProviderRpcAudioCodec.PCM;;
                    }
                    else if (Codec == AudioCodecType.G711)
                    {
                        codec = MediaProviderRpcAudioCodec.G711;;
                    }
                    config_list.Insert((uint)codec, (uint)MediaProviderRpcAudioInputConfig.CODEC);
                }

                // Source is sent as one packed word: the bus frequency from bit 8 upward, the side
                // in bits 6 and 7, and the ADC reference in bits 0 to 5.
                if (propNameList["Source"] != null && Framework.BoardInfoBoardType.Ozone == m_BoardType)
                {
                    // Analog always uses 44100 Hz, side 0 and reference 0. Any other text uses
                    // reference 1 and the measured bus frequency, or 44100 when none is known yet.
                    // Compared without case, "hdmileft" picks side 0 and every other non-analog
                    // text picks side 1.
                    UInt32 busFreq = 44100, adcRef = 0, side = 0;
                    if (0 == string.Compare(Source, "analog", true))
                    {
                        busFreq = 44100;
                        adcRef = 0;
                        side = 0;
                    }
                    else
                    {
                        if (0 == string.Compare(Source, "hdmileft", true))
                        {
                            side = 0;
                        }
                        else
                        {
                            side = 1;
                        }

                        if (0 != m_BusFrequency)
                        {
                            busFreq = (uint)m_BusFrequency;
                        }
                        else
                        {
                            busFreq = 44100;
                        }

                        adcRef = 1;
                    }

                    // Example: Source "hdmiright" with m_BusFrequency 48000 gives (48000 << 8) |
                    // (1 << 6) | 1 = 12288000 + 64 + 1 = 12288065. Frequencies up to 2^24 - 1 fit
                    // above the shift.
                    UInt32 source_cfg = (busFreq << 8) | ((side & 0x03) << 6) | (adcRef & 0x3F);

                    config_list.Insert(source_cfg, (uint)MediaProviderRpcAudioInputConfig.SELECT_INPUT);
                }
                // Only the two HDMI sources send a bus sampling entry; an analog Source sends
                // nothing here even when BusFrequency is named.
                if (propNameList["BusFrequency"] != null && Framework.BoardInfoBoardType.Ozone == m_BoardType)
                {
                    UInt32 busFreq = 44100;
                    if ((0 == string.Compare(Source, "hdmileft", true)) || (0 == string.Compare(Source, "hdmiright", true)))
                    {
                        if (0 != m_BusFrequency)
                        {
                            busFreq = (uint)m_BusFrequency;
                        }

                        config_list.Insert(busFreq, (uint)MediaProviderRpcAudioInputConfig.BUS_SAMPLING);
                    }
                }
                // PTT settings are never sent for the Server family. The comparisons are exact and
                // case-sensitive, so any unknown Ptt text is sent as PTT_MODE_NONE.
                if (propNameList["Ptt"] != null && m_BoardFamily != Framework.BoardInfoBoardFamily.Server)
                {
                    MediaProviderRpcAudioPttMode ptt_mode = MediaProviderRpcAudioPttMode.PTT_MODE_NONE;
                    if (0 == String.Compare("none", Ptt))
                    {
                        ptt_mode = MediaProviderRpcAudioPttMode.PTT_MODE_NONE;
                    }
                    else if (0 == String.Compare("ptt_loopback", Ptt))
                    {
                        ptt_mode = MediaProviderRpcAudioPttMode.PTT_MODE_PTT_LOOP;
                    }
                    else if (0 == String.Compare("ptt", Ptt))
                    {
                        ptt_mode = MediaProviderRpcAudioPttMode.PTT_MODE_PTT;
                    }

                    config_list.Insert((uint)ptt_mode, (uint)MediaProviderRpcAudioInputConfig.PTT_MODE);
                }
                // When PttIo is named, the pin state is first read again from the new pin, so the
                // emission state below reflects that pin rather than the previous one.
                if (propNameList["PttIo"] != null || propNameList["PttPushedState"] != null)
                {
                    if (m_BoardFamily != Framework.BoardInfoBoardFamily.Server)
                    {
                        if (propNameList["PttIo"] != null)
                        {
                            GetInputPinStateFromCache(PttIo);
                        }
                        // EmissionState is 1 when the cached pin state equals PttPushedState, the
                        // same rule as in UpdateInputPinState. Here any PttPushedState other than
                        // exact "on" is treated as "off".
                        int EmissionState = 0;
                        if (0 == String.Compare(PttPushedState, "on"))
                        {
                            if (m_CurrentInputState == AudioInput.InputState.On)
                            {
                                EmissionState = 1;
                            }
                        }
                        else
                        {
                            if (AudioInput.InputState.Off == m_CurrentInputState)
                            {
                                EmissionState = 1;
                            }
                        }

                        config_list.Insert((uint)EmissionState, (uint)MediaProviderRpcAudioInputConfig.PTT_PUSH_STATE);
                    }
                }
                // Loopback is sent as 1 or 0 for every family except Server.
                if (null != propNameList["Loopback"] && m_BoardFamily != Framework.BoardInfoBoardFamily.Server)
                {
                    config_list.Insert((uint)(Loopback ? 1 : 0), (uint)MediaProviderRpcAudioInputConfig.LOOPBACK);
                }

                if (propNameList["Preprocessing"] != null && Ion.Framework.BoardInfoBoardFamily.DigitalQ == m_BoardFamily)
                {
                    config_list.Insert((uint)(Preprocessing ? 1 : 0), (uint)MediaProviderRpcAudioInputConfig.PREPROCESSING);
                }
                if (null != propNameList["Postprocessing"] && Ion.Framework.BoardInfoBoardFamily.DigitalQ == m_BoardFamily)
                {
                    config_list.Insert((uint)(Postprocessing ? 1 : 0), (uint)MediaProviderRpcAudioInputConfig.POSTPROCESSING);
                }

                if (propNameList["Mute"] != null && Ion.Framework.BoardInfoBoardFamily.DigitalQ == m_BoardFamily)
                {
                    config_list.Insert(Mute ? 1u : 0u, (uint)MediaProviderRpcAudioInputConfig.MUTE);
                }

                // An empty list, for example when only Source is named on a board that is not
                // Ozone, makes no provider call at all.
                if (config_list.Count > 0)
                {
                    this.DoConfigureInput(config_list);
                }
            }

        }

        /// <summary>
        /// Handles one-off commands rather than stored settings. Only the "PttCurrentPushState" key
        /// is read; other keys are ignored. The value goes through Convert.ToUInt32, so an int 1
        /// and the text "1" both work, while a negative number throws OverflowException. Nothing is
        /// sent for the Server family.
        /// </summary>
        public void SendCommandsToDestination(Dictionary<string, object> Commands)
        {
            if (Commands != null)
            {
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((Ion.Framework.BoardInfoBoard)this.BoardId);
                VariantList CommandList = new VariantList();

                object value;
                if (Commands.TryGetValue("PttCurrentPushState", out value) && boardFamily != Framework.BoardInfoBoardFamily.Server)
                {
                    CommandList.Insert(Convert.ToUInt32(value), (uint)MediaProviderRpcAudioInputConfig.PTT_PUSH_STATE);
                }
                if (CommandList.Count > 0)
                {
                    this.DoConfigureInput(CommandList);
                }
            }
        }

        /// <summary>
        /// While enabled, CodecPossibleValues and CurrentEncodedingCodec offer only codecType.
        /// Disabling brings back the board-based list and the value last stored in m_CurrentCodec.
        /// </summary>
        public void ForceCodecType(bool enabled, AudioCodecType codecType)
        {
            m_ForceCodecEnabled = enabled;
            m_ForceCodecType = codecType;
        }
        #region data members

        private enum InputState { On, Off };

        /// <summary>
        /// Last known PTT pin state. It is set from the pin cache at start and when PttIo is sent,
        /// and from UpdateInputPinState reports.
        /// </summary>
        private AudioInput.InputState m_CurrentInputState = AudioInput.InputState.Off;

        /// <summary>
        /// Written under lock(this) in AddAudioSource and copied under the same lock by
        /// AudioSourceList.
        /// </summary>
        private List<AudioSource> m_AudioSources = new List<AudioSource>();

        /// <summary>
        /// Starts with room for 3 entries. Written and copied under lock(this).
        /// </summary>
        private Dictionary<String, P2PAudioInputConnection> m_P2PAudioConnections = new Dictionary<String, P2PAudioInputConnection>(3);

        #endregion

        /// <summary>
        /// Sends a configuration list to the board and CPU given by RemoteCpu, for this BoardInput;
        /// on the emulator it returns without sending. A nonzero result means the provider returned
        /// a list in OldConfigList. Its first entry is skipped, and each later entry names a failed
        /// identifier and its code. The text built from them is thrown as InvalidRangeException
        /// only after both unmanaged buffers have been released.
        /// </summary>
        private void DoConfigureInput(VariantList ConfigList)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            // OldConfigList is filled by the provider call. Like newConfigList, it is released
            // through VariantListReleaseStream once, on every path.
            IntPtr OldConfigList = IntPtr.Zero;
            string results = String.Empty;

            IntPtr newConfigList;
            ConfigList.SerializeToUnmanaged(out newConfigList);
            int nRes = LibWrap.AudioInputManagerConfigureInput(RemoteCpu.BoardId, RemoteCpu.CpuId,
                this.BoardInput, newConfigList, ref OldConfigList);
            if (0 != nRes)
            {
                VariantList OldConfigVarList = new VariantList();
                // The managed copy is taken before the unmanaged buffer is released, while the
                // buffer is still valid.
                OldConfigVarList.DeserializeFromUnmanaged(OldConfigList);
                if (IntPtr.Zero != newConfigList)
                {
                    LibWrap.VariantListReleaseStream(newConfigList);
                    // Pointers are set to zero after release, so the shared cleanup below skips
                    // them.
                    newConfigList = IntPtr.Zero;
                }
                if (IntPtr.Zero != OldConfigList)
                {
                    LibWrap.VariantListReleaseStream(OldConfigList);
                    OldConfigList = IntPtr.Zero;
                }
                // A single returned entry is reported as a parsing error instead of a list of
                // parameters.
                if (1 == OldConfigVarList.Count)
                {
                    results = "AudioInputManagerConfigureInput: Error in parsing data";
                }
                else if (OldConfigVarList.Count > 1)
                {
                    StringBuilder errorBuilder = new StringBuilder();
                    errorBuilder.AppendLine($"Error on Parameters for AudioInput {Id} :");

                    // Example: a returned list of a header entry and a GAIN entry with code 3
                    // gives the title line followed by a tab and "GAIN Code 3".
                    foreach (var v in OldConfigVarList.Skip(1))
                    {
                        string strid = ((MediaProviderRpcAudioInputConfig)v.Identifier).ToString();
                        errorBuilder.AppendLine($"\t{strid} Code {v.Result}");
                    }

                    results += errorBuilder.ToString();
                }
            }

            // Also runs on success, so the request buffer is freed whether or not the provider
            // reported an error.
            if (IntPtr.Zero != newConfigList)
            {
                LibWrap.VariantListReleaseStream(newConfigList);
            }
            if (IntPtr.Zero != OldConfigList)
            {
                LibWrap.VariantListReleaseStream(OldConfigList);
                OldConfigList = IntPtr.Zero;
            }

            // The exception is thrown only when some error text was built. A nonzero result with
            // an empty returned list throws nothing.
            if (string.Empty != results)
            {
                throw new Framework.InvalidRangeException(results);
            }
        }

        /// <summary>
        /// Reads the cached state of the named pin from the service manager property
        /// "&lt;pin&gt;.state"; for pin "X" that is "X.state". The "none" check reads the PttIo
        /// property rather than PinName, and both callers pass PttIo, so the two agree. A missing
        /// property, or any value other than exact "on", gives Off.
        /// </summary>
        void GetInputPinStateFromCache(String PinName)
        {
            if (0 == String.Compare("none", this.PttIo))
            {
                m_CurrentInputState = InputState.Off;
            }
            else
            {
                PropertyDescription state = m_ServiceMgr.GetPropertyDescription(String.Format("{0}.state", PinName));
                if (null == state)
                {
                    m_CurrentInputState = InputState.Off;
                }
                else
                {
                    string node_state = Convert.ToString(state.Value);
                    if (0 == String.Compare("on", node_state))
                    {
                        m_CurrentInputState = InputState.On;
                    }
                    else
                    {
                        m_CurrentInputState = InputState.Off;
                    }
                }
            }
        }

        #region Properties
        /// <summary>
        /// Valid only after Resolve has filled m_MediaLocation during Initialize.
        /// </summary>
        public Ion.Framework.BoardInfoBoardCpuInfo RemoteCpu
        {
            get
            {
                return m_MediaLocation.Cpu;
            }
        }

        /// <summary>
        /// Zero means no bus frequency is known; the Source and BusFrequency entries then fall back
        /// to 44100.
        /// </summary>
        int m_BusFrequency;
        /// <summary>
        /// The setter fires the HDMI status event only when the value really changes.
        /// </summary>
        public int BusFrequency
        {
            get { return m_BusFrequency; }
            set
            {
                int oldvalue = m_BusFrequency;

                m_BusFrequency = value;

                if (oldvalue != m_BusFrequency)
                {
                    UpdateHdmiStatus();
                }
            }
        }

        /// <summary>
        /// Starts false, so with m_HdmiLock starting true a new input reports "invalidcoding" until
        /// coding is marked valid.
        /// </summary>
        bool m_HdmiCodingOk;
        public bool HdmiCodingOk
        {
            get
            {
                return m_HdmiCodingOk;
            }
            set
            {
                bool oldvalue = m_HdmiCodingOk;

                m_HdmiCodingOk = value;

                if (oldvalue != m_HdmiCodingOk)
                {
                    UpdateHdmiStatus();
                }
            }
        }

        /// <summary>
        /// Starts true; while it stays true, HdmiStatus depends only on HdmiCodingOk.
        /// </summary>
        bool m_HdmiLock = true;
        public bool HdmiLock
        {
            get
            {
                return m_HdmiLock;
            }
            set
            {
                bool oldvalue = m_HdmiLock;

                m_HdmiLock = value;

                if (oldvalue != m_HdmiLock)
                {
                    UpdateHdmiStatus();
                }
            }
        }


        public bool Created
        {
            get
            {
                return m_Created;
            }
            set
            {
                m_Created = value;
            }
        }

        #endregion

        #region DataObject Properties

        /// <summary>
        /// One-based input number, then the board id. For example, BoardInput 0 on board 3 gives
        /// "1:3".
        /// </summary>
        public string AudioInputId
        {
            get
            {
                return Convert.ToString(this.BoardInput + 1) + ":" + Convert.ToString(this.BoardId);
            }
        }

        /// <summary>
        /// Read from the configuration on every access; a null value converts to 0, the first
        /// input.
        /// </summary>
        public int BoardInput
        {
            get
            {
                return Convert.ToInt32(m_AIConfiguration["BoardInput"]);
            }
        }


        /// <summary>
        /// Overrides only to carry the "#.enabled" attribute; the value itself stays in the base
        /// class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled",
           IsPublic = true, ReadAccess = 4,
           HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Read-only override that carries the "#.id" attribute and returns the base value.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.id",
            ReadOnly = true, IsPublic = false,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public override int Id
        {
            get
            {
                return base.Id;
            }
        }

        /// <summary>
        /// Kept in a field, not in the configuration record, so each new object starts unmuted.
        /// </summary>
        private bool m_Muted = false;

        [Property(ComponentAttributeName = "#.mute",
            IsPublic = true, ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public bool Mute
        {
            get { return m_Muted; }
            set
            {
                // Validation runs before the field changes.
                AttributeValidation.Validate(this, this.ComponentName + ".mute", value);
                m_Muted = value;
            }
        }

        /// <summary>
        /// True only on DigitalQ boards that are not of type DigitalQvocal, matching where
        /// SetConfigToDestination sends MUTE.
        /// </summary>
        public bool HasMute()
        {
            return BoardInfoBoardFamily.DigitalQ == m_BoardFamily && BoardInfoBoardType.DigitalQvocal != this.m_BoardType;
        }

        /// <summary>
        /// The getter reports 8000 whenever the codec is G711, whatever is stored. The stored value
        /// is kept, so switching to another codec brings it back.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sampling",
            PossibleValues = "SamplingPossibleValues", IsPossibleValuesDynamic = true,
            MeasuringUnit = "Hz",
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public int Sampling
        {
            get
            {
                if (AudioCodecType.G711 == this.Codec)
                {
                    return 8000;
                }
                else
                {
                    return Convert.ToInt32(m_AIConfiguration["Sampling"]);
                }
            }
            set
            {
                AttributeValidation.Validate(this, this.ComponentName + ".sampling", value);
                m_AIConfiguration["Sampling"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.samplings",
            MeasuringUnit = "Hz",
            IsPublic = true,
            ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public string Samplings
        {
            get
            {
                return this.SamplingPossibleValues;
            }
        }

        [Property(ComponentAttributeName = "#.allsamplings",
            MeasuringUnit = "Hz",
            IsPublic = false,
            ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public string AllSamplings
        {
            get
            {
                return this.BaseSamplingPossibleValues;
            }
        }

        /// <summary>
        /// Lists the supported rates in Hz, separated by commas, chosen by board: four rates up to
        /// 44100 for the listed types and the DigitalQ family, 8000 and 16000 for ISD boards and
        /// Mobility, and three rates up to 32000 otherwise. The first branch that matches, in
        /// order, wins.
        /// </summary>
        private string BaseSamplingPossibleValues
        {
            get
            {
                int boardid = this.BoardId;
                BoardInfoBoardType board_type = BoardInfoWrapper.GetBoardType((BoardInfoBoard)boardid);
                BoardInfoBoardFamily board_family = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)boardid);
                IonVersion version = BoardInfoWrapper.GetBoardVersion((BoardInfoBoard)boardid);
                version.Revision = 0;

                if (BoardInfoBoardType.Regie == board_type ||
                    BoardInfoBoardType.RegieV2 == board_type ||
                    BoardInfoBoardType.Ozone == board_type ||
                    BoardInfoBoardType.VideoEncoderV2 == board_type ||
                    BoardInfoBoardType.ImageCatcherNotHD == board_type ||
                    BoardInfoBoardType.ProVideo == board_type ||
                    BoardInfoBoardFamily.DigitalQ == board_family)
                {
                    return "8000,16000,32000,44100";
                }
                else if (BoardInfoBoardType.IsdBoard == board_type ||
                         BoardInfoBoardType.IsdLiteBoard == board_type ||
                         BoardInfoBoardFamily.Mobility == board_family)
                {
                    return "8000,16000";
                }
                else if (BoardInfoBoardFamily.Client == board_family)
                {
                    return "8000,16000,32000";
                }
                else if (BoardInfoBoardFamily.BassDeluxe == board_family)
                {
                    return "8000,16000,32000";
                }
                else
                {
                    return "8000,16000,32000";
                }
            }
        }
        /// <summary>
        /// Narrows the offered sampling rates to 8000 for G711, in step with the Sampling getter.
        /// </summary>
        private string SamplingPossibleValues
        {
            get
            {
                if (AudioCodecType.G711 == this.Codec)
                {
                    return "8000";
                }
                else
                {
                    return this.BaseSamplingPossibleValues;
                }
            }
        }

        /// <summary>
        /// Uses the major version cached in Initialize. A DigitalQmicroT board of major 2 still
        /// allows gain, while major 3 or above locks it, and the same holds for
        /// DigitalQvocalPodium.
        /// </summary>
        public bool HasGain()
        {
            //On ne peut pas modifier le gain sur Q Micro T 3 et T4
            if ((Ion.Framework.BoardInfoBoardType.DigitalQmicroT == this.m_BoardType && m_BoardMajor >= 3) ||
                (Ion.Framework.BoardInfoBoardType.DigitalQvocalPodium == this.m_BoardType && m_BoardMajor >= 3))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the DigitalQ family offers preprocessing, and within it the same type and version
        /// cases that lock Gain exclude it.
        /// </summary>
        public bool HasPreProcessing()
        {
            if (BoardInfoBoardFamily.DigitalQ != m_BoardFamily)
            {
                return false;
            }

            //On ne peut pas sélectionner le préprocessing sur Q Micro T 3 et T4
            return !(
                (Ion.Framework.BoardInfoBoardType.DigitalQmicroT == this.m_BoardType && m_BoardMajor >= 3) ||
                (Ion.Framework.BoardInfoBoardType.DigitalQvocalPodium == this.m_BoardType && m_BoardMajor >= 3));
        }

        /// <summary>
        /// The 0 to 20 range is declared on the attribute. The setter passes each value to
        /// AttributeValidation under "&lt;component&gt;.gain" before storing it.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.gain", MinValue = 0, MaxValue = 20,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsAttributeActiveProperty = "HasGain")]
        public int Gain
        {
            get
            {
                return Convert.ToInt32(this.m_AIConfiguration["Gain"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ComponentName + ".gain", value);
                m_AIConfiguration["Gain"] = value;
            }
        }

        /// <summary>
        /// Only DigitalQvocalTouch boards publish MicBoost. The board type is looked up again here
        /// instead of read from m_BoardType.
        /// </summary>
        public bool HasMicBoost()
        {
            BoardInfoBoardType boardType = Ion.Framework.BoardInfoWrapper.GetBoardType(
                (Ion.Framework.BoardInfoBoard)this.BoardId);

            return boardType == BoardInfoBoardType.DigitalQvocalTouch;
        }

        [PropertyAttribute(ComponentAttributeName = "#.micboost",
            PossibleValues = "MicBoostPossibleValues", IsPossibleValuesDynamic = true,
            MeasuringUnit = "dB",
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public int MicBoost
        {
            get
            {
                return Convert.ToInt32(m_AIConfiguration["MicBoost"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ComponentName + ".micboost", value);
                m_AIConfiguration["MicBoost"] = value;
            }
        }

        /// <summary>
        /// Offers 0 to 30 dB in steps of 10 on BassDeluxe boards; every other family gets an empty
        /// list.
        /// </summary>
        private string MicBoostPossibleValues
        {
            get
            {
                string micBoostPossibleValues = string.Empty;

                int boardid = this.BoardId;
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((Ion.Framework.BoardInfoBoard)boardid);
                IonVersion version = BoardInfoWrapper.GetBoardVersion((BoardInfoBoard)boardid);
                version.Revision = 0;

                if (BoardInfoBoardFamily.BassDeluxe == boardFamily)
                {
                    micBoostPossibleValues = "0,10,20,30";
                }
                else
                {
                    micBoostPossibleValues = "";
                }
                return micBoostPossibleValues;
            }
        }

        /// <summary>
        /// Stored as upper-case text and read back with a case-sensitive Enum.Parse, so a value
        /// reads back only if its AudioCodecType name is already upper-case, as PCM, G711 and AAC
        /// are.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.compression",
            PossibleValues = "CodecPossibleValues", IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public AudioCodecType Codec
        {
            get
            {
                return (AudioCodecType)Enum.Parse(typeof(AudioCodecType), Convert.ToString(m_AIConfiguration["Codec"]));
            }
            set
            {
                m_AIConfiguration["Codec"] = Convert.ToString(value).ToUpper();
            }
        }

        /// <summary>
        /// Mobility and Client boards drop AAC. ForceCodecType, when enabled, replaces either list
        /// with its single codec name.
        /// </summary>
        private string CodecPossibleValues
        {
            get
            {
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((Ion.Framework.BoardInfoBoard)this.BoardId);

                String result = "PCM,G711,AAC";

                if (boardFamily == Ion.Framework.BoardInfoBoardFamily.Mobility || boardFamily == Ion.Framework.BoardInfoBoardFamily.Client)
                {
                    result = "PCM,G711";
                }

                if (m_ForceCodecEnabled)
                {
                    result = m_ForceCodecType.ToString();
                }
                
                return result;
            }
        }

        AudioCodecType m_ForceCodecType;

        bool m_ForceCodecEnabled = false;

        /// <summary>
        /// The setter checks the value against CodecPossibleValues, so while a codec is forced only
        /// that codec is accepted. The getter returns the forced codec even if m_CurrentCodec holds
        /// another one.
        /// </summary>
        public AudioCodecType CurrentEncodedingCodec
        {
            get
            {
                if (m_ForceCodecEnabled)
                {
                    return m_ForceCodecType;
                }

                return m_CurrentCodec;
            }
            set
            {
                String[] representation = this.CodecPossibleValues.Split(',');
                if (!representation.Contains(value.ToString()))
                {
                    throw new InvalidRangeException(String.Format("invalid value {0} in possible values {1}", value, representation));
                }

                m_CurrentCodec = value;
            }
        }

        /// <summary>
        /// SetConfigToDestination compares the stored text without case, so "HdmiLeft" and
        /// "hdmileft" behave the same there.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.source",
            PossibleValues = "SourcePossibleValues", IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsAttributeActiveProperty = "HasHdmiInput")]
        public string Source
        {
            get
            {
                return Convert.ToString(this.m_AIConfiguration["Source"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ComponentName + ".source", value);
                m_AIConfiguration["Source"] = value;
            }
        }

        /// <summary>
        /// Only Ozone boards can pick an HDMI side; all others offer analog alone.
        /// </summary>
        private string SourcePossibleValues
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((Ion.Framework.BoardInfoBoard)this.BoardId);
                if (BoardInfoBoardType.Ozone == boardType)
                {
                    return "analog,hdmileft,hdmiright";
                }
                else
                {
                    return "analog";
                }
            }
        }

        /// <summary>
        /// Reports the bus frequency in kHz when HDMI is locked and coding is valid. For example,
        /// 48000 gives "48" and 44100 gives "44.1", written with the current culture's decimal
        /// separator. Locked without valid coding gives "invalidcoding"; unlocked gives "notlock".
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.hdmistatus",
            IsPublic = true,
            ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsAttributeActiveProperty = "HasHdmiInput")]
        public string HdmiStatus
        {
            get
            {
                if (HdmiLock)
                {
                    if (HdmiCodingOk)
                    {
                        return (this.BusFrequency / 1000f).ToString();
                    }

                    return "invalidcoding";

                }
                return "notlock";
            }
        }

        /// <summary>
        /// True only for Ozone boards, the same test that gates Source in SetConfigToDestination.
        /// </summary>
        public bool HasHdmiInput()
        {
            return BoardInfoBoardType.Ozone == BoardInfoWrapper.GetBoardType((Ion.Framework.BoardInfoBoard)this.BoardId);
        }

        [PropertyAttribute(ComponentAttributeName = "#.inputtypelist",
            IsPublic = false,
            ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string InputTypeList
        {
            get
            {
                return "line";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.inputtype",
            IsPublic = false,
            ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string InputType
        {
            get
            {
                return "line";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.codecs",
            IsPublic = false,
            ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string Codecs
        {
            get
            {
                return this.CodecPossibleValues;
            }
        }

        /// <summary>
        /// Offers all four connection types, joined by commas, unless board 0 is a
        /// DigitalQvocalMobileApp and the product is VocalQ, in which case only P2P is offered. The
        /// check looks at board 0, not at this input's BoardId.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.connectiontype",
            IsPublic = false,
            ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string ConnectionType
        {
            get
            {
                String convList =  string.Join(",", new List<StreamingConnectionType>
                {
                    StreamingConnectionType.Conference,
                    StreamingConnectionType.P2P,
                    StreamingConnectionType.Server,
                    StreamingConnectionType.Streaming
                });

                if (BoardInfoBoardType.DigitalQvocalMobileApp == BoardInfoWrapper.GetBoardType((Ion.Framework.BoardInfoBoard)0) &&
                    BoardInfoProductId.VocalQ == BoardInfoWrapper.GetProductId())
                {
                    return StreamingConnectionType.P2P.ToString();
                }


                return convList;
            }
        }

        /// <summary>
        /// Always talkonly, the single declared possible value.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.audiomode",
            PossibleValues = "talkonly", IsPublic = false, ReadOnly = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService",
            IsAttributeActiveProperty = "PttAvailable")]
        public AudioMode AudioMode
        {
            get
            {
                return AudioMode.talkonly;
            }
        }

        /// <summary>
        /// Stored as given. SetConfigToDestination recognizes only "none", "ptt" and
        /// "ptt_loopback", matched exactly.
        /// </summary>
        [Property(ComponentAttributeName = "#.ptt",
            PossibleValues = "PttPossibleValues", IsPossibleValuesDynamic = true, IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService",
            IsAttributeActiveProperty = "PttAvailable")]
        public string Ptt
        {
            get
            {
                return Convert.ToString(m_AIConfiguration["Ptt"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ComponentName + ".ptt", value);
                m_AIConfiguration["Ptt"] = value;
            }
        }

        /// <summary>
        /// These strings must stay the same as the ones compared in SetConfigToDestination; any
        /// other text would be sent as PTT_MODE_NONE.
        /// </summary>
        public string PttPossibleValues
        {
            get
            {
                return "none,ptt,ptt_loopback";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.pttio", PossibleValues = "PttIoPossibleValues",
            IsPossibleValuesDynamic = true, IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService",
            IsAttributeActiveProperty = "PttAvailable")]
        public string PttIo
        {
            get
            {
                return Convert.ToString(m_AIConfiguration["PttIo"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ComponentName + ".pttio", value);
                m_AIConfiguration["PttIo"] = value;
            }
        }

        /// <summary>
        /// Starts with "none" and adds every inputpin instance name from the pin manager, so two
        /// pins A and B give "none,A,B". Without a pin manager, only "none" is offered.
        /// </summary>
        public string PttIoPossibleValues
        {
            get
            {
                string noneValue = "none";

                if (m_InputPinManager != null)
                {
                    StringBuilder sb = new StringBuilder(noneValue);

                    string[] inst_names = m_InputPinManager.GetInstanceNames("inputpin");
                    for (int i = 0; i < inst_names.Length; ++i)
                    {
                        sb.AppendFormat(",{0}", inst_names[i]);
                    }

                    return sb.ToString();
                }

                return noneValue;
            }
        }

        /// <summary>
        /// Compared exactly with "on" and "off" by UpdateInputPinState and SetConfigToDestination
        /// to decide whether the pin counts as pushed.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.pttpushedstate",
            PossibleValues = "on,off", IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService",
            IsAttributeActiveProperty = "PttAvailable")]
        public string PttPushedState
        {
            get
            {
                return Convert.ToString(m_AIConfiguration["PttPushedState"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.ComponentName + ".pttpushedstate", value);
                m_AIConfiguration["PttPushedState"] = value;
            }
        }

        /// <summary>
        /// Needs a family other than Server and the product feature "audio.ptt". A null answer from
        /// IsFeatureSupported counts as not supported.
        /// </summary>
        public bool PttAvailable()
        {
            bool enable = BoardInfoWrapper.GetBoardFamily((Ion.Framework.BoardInfoBoard)this.BoardId) != Ion.Framework.BoardInfoBoardFamily.Server;

            if (enable)
            {
                bool? available = Ion.Framework.Core.ProductManager.GetInstance().IsFeatureSupported("audio.ptt");
                if (available == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Convert.ToBoolean accepts a bool or the text "True" or "False"; a null record value
        /// reads as false.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.loopback", IsPublic = false,
            ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public bool Loopback
        {
            get
            {
                return Convert.ToBoolean(m_AIConfiguration["Loopback"]);
            }
            set
            {
                m_AIConfiguration["Loopback"] = value;
            }
        }

        /// <summary>
        /// Readable at access level 1 but writable only at level 4, and limited to 32 characters on
        /// the attribute. Validation uses ToString(), which gives the same "audioinput_..." text as
        /// ComponentName.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.customname",
            ReadAccess = 1,
            WriteAccess = 4,
            MaxSize = 32, MinSize = 0,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsPublic = true, IsExportable = true)]
        public string CustomName
        {
            get { return Convert.ToString(m_AIConfiguration["CustomName"]); }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".customname", value);
                m_AIConfiguration["CustomName"] = value;
            }
        }

        /// <summary>
        /// Sent to the board only on the DigitalQ family, and registered as active only when
        /// HasPreProcessing is true.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.preprocessing",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public bool Preprocessing
        {
            get
            {
                return Convert.ToBoolean(m_AIConfiguration["Preprocessing"]);
            }
            set
            {
                m_AIConfiguration["Preprocessing"] = value;
            }
        }

        /// <summary>
        /// Sent to the board only on the DigitalQ family; it reads false when the record holds
        /// null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.postprocessing",
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public bool Postprocessing
        {
            get
            {
                return Convert.ToBoolean(m_AIConfiguration["Postprocessing"]);
            }
            set
            {
                m_AIConfiguration["Postprocessing"] = value;
            }
        }

        #endregion

        /// <summary>
        /// Appends under the same lock that AudioSourceList takes. Duplicates are not checked, and
        /// a repeated source makes GetAudioSource return null.
        /// </summary>
        public void AddAudioSource(AudioSource AudioSource)
        {
            lock (this)
            {
                if (m_AudioSources == null)
                {
                    m_AudioSources = new List<AudioSource>(1);
                }
                m_AudioSources.Add(AudioSource);
            }
        }

        /// <summary>
        /// Returns the source only when exactly one is attached; none or several give null.
        /// </summary>
        public AudioSource GetAudioSource()
        {
            AudioSource audSource = null;

            if (m_AudioSources.Count == 1)
            {
                audSource = m_AudioSources[0];
            }
            return audSource;
        }

        /// <summary>
        /// Matches ComponentName, so events and validation keys built from either name line up.
        /// </summary>
        public override string ToString()
        {
            return "audioinput_" + AudioInputId;
        }

        #region Private Data Members
        /// <summary>
        /// The reference chosen by the constructor stays for the object's lifetime; setters change
        /// the record's contents, not which record is used.
        /// </summary>
        readonly Data.AudioInputConfiguration m_AIConfiguration;
        AudioCodecType m_CurrentCodec;
        private BoardInfoMediaIoLocation m_MediaLocation;
        /// <summary>
        /// -1 marks the type and family as unknown until Initialize fills them in.
        /// </summary>
        private Ion.Framework.BoardInfoBoardType m_BoardType = unchecked((Ion.Framework.BoardInfoBoardType)(-1));
        private Ion.Framework.BoardInfoBoardFamily m_BoardFamily = unchecked((Ion.Framework.BoardInfoBoardFamily)(-1));

        bool m_Created = false;

        private Ion.Framework.Core.IServiceManager m_ServiceMgr = null;

        /// <summary>
        /// May be null; PttIoPossibleValues then offers only "none".
        /// </summary>
        private Ion.Framework.IService m_InputPinManager;

        /// <summary>
        /// Major board version narrowed to a byte in Initialize, compared with 3 by HasGain and
        /// HasPreProcessing.
        /// </summary>
        private byte m_BoardMajor;
        #endregion
    }
}
