/*
 * Wraps one audio input as a configurable audio source and exposes its settings as registered
 * component attributes. Settings live in an AudioSourceConfiguration indexed by key name, while
 * Codec and Sampling go to the referenced AudioInput, which ReferencedAudioInput finds lazily
 * through AudioInputManagerService. The constructors set the configuration, and most of them then
 * call Initialize, which fills multicast defaults, picks an even automatic port, starts an RTP
 * stream monitor keyed by StreamId and registers the attributes. SetConfigToDestination and
 * PushConfigToDestination turn chosen settings into a VariantList of encoder identifiers, pass it
 * to LibWrap.AudioInputManagerConfigureEncoder for the input's board, CPU and input, and turn
 * rejected entries into exceptions. Unique ids come from the static s_Id, guarded by a lock that
 * UpdateMaxUniqueId also takes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.Rtsp;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    ///     Implements an audio source. This object is the referenced audio input
    ///     wrapper.
    /// </summary>
    public class AudioSource : DataObject, IAudioSource
    {
        #region private variables

        /// <summary>
        ///     Ion logger instance
        /// </summary>
        ILogger ms_Logger = IonLogger.GetInstance();

        /// <summary>
        ///     Configuration instance that keeps local info related to this
        ///     instance of audio source. This class will have the same unique id
        ///     of its referenced audio input.
        /// </summary>
        AudioSourceConfiguration m_ASConfiguration;

        /// <summary>
        ///     Referenced audio input
        /// </summary>
        AudioInput m_AudioInput = null;

        /// <summary>
        ///     Next unique id
        /// </summary>
        private static int s_Id;

        /// <summary>
        ///     Automatic multicast port
        /// </summary>
        int m_AutomaticMulticastPort = -1;

        /// <summary>
        ///     RTP stream monitor.
        /// </summary>
        private AudioRtpStreamMonitor m_StreamMonitor;

        #endregion private variables

        #region construction/destruction area

        /// <summary>
        ///     AudioSource constructor from unique id
        /// </summary>
        /// <param name="id">Id to be unique among all the AudioSources</param>
        public AudioSource(int id)
        {
            //
            // Retrieve configuration from disk
            //
            m_ASConfiguration =
                Configuration.Retrieve(System.Convert.ToString(id),
                       "AudioSource", typeof(AudioSourceConfiguration), false)
                   as AudioSourceConfiguration;
            // At this point m_AudioInput is still null. StreamId and RegisterDataObject, both
            // reached from Initialize, resolve the input through ReferencedAudioInput, using the
            // AudioInputUniqueId stored in the retrieved configuration.
            Initialize();
        }

        /// <summary>
        ///     Constructor for AudioSource given an AudioSourceConfiguration 
        /// </summary>
        /// <param name="asConfiguration">Configuration for AudioSource.</param>
        public AudioSource(AudioSourceConfiguration asConfiguration)
        {
            // This constructor skips Initialize: no multicast defaults, no automatic port and no
            // stream monitor are set up, so Shutdown and CfgSdpField must cope with no monitor.
            m_ASConfiguration = asConfiguration;
            // Registration still returns early when the configuration holds no positive
            // AudioInputUniqueId, so such a source is built but never registered.
            RegisterDataObject();
        }

        /// <summary>
        ///     AudioSource constructor
        /// </summary>
        /// <param name="ai">Referenced AudioInput</param>
        /// <param name="asConfiguration">Configuration to be used</param>
        /// <param name="IsFromDefault">Should default confi be used</param>
        public AudioSource(AudioInput ai,
                           AudioSourceConfiguration asConfiguration,
                           bool IsFromDefault)
        {
            // When true, asConfiguration acts only as a template: a fresh configuration is created
            // under a new id and the listed keys are copied into it. When false, the given
            // configuration object is adopted directly.
            if (IsFromDefault)
            {
                // Holds the id that names the new configuration. The lock makes read-and-increment
                // atomic against other constructors and against UpdateMaxUniqueId.
                int idToUse;
                //
                // retrieve unique id in a thread safe manner
                //
                lock (s_UniqueIdLockObject)
                {
                    // Post-increment hands out the current value. For example, if s_Id is 5,
                    // idToUse becomes 5 and s_Id becomes 6.
                    idToUse = s_Id++;
                }

                m_AudioInput = ai;
                m_ASConfiguration =
                   Configuration.CreateNew(idToUse.ToString(),
                       "AudioSource",
                       typeof(AudioSourceConfiguration)) as AudioSourceConfiguration;
                // Links the new configuration to its input. AudioInputUniqueId reads this key, and
                // RegisterDataObject and ReferencedAudioInput depend on it.
                m_ASConfiguration["AudioInputUniqueId"] = ai.Id;

                //
                // Copy configuration properties from Audio source
                //
                 m_ASConfiguration["G711Law"] = asConfiguration["G711Law"];
                 // Only the keys copied here come from the template. AlwaysOn is not among them,
                 // so it keeps whatever value CreateNew gives the new configuration.
                 m_ASConfiguration["BitRate"] = asConfiguration["BitRate"];
                 m_ASConfiguration["AacType"] = asConfiguration["AacType"];
                 m_ASConfiguration["ChannelType"] = asConfiguration["ChannelType"];
                 m_ASConfiguration["MulticastAuto"] = asConfiguration["MulticastAuto"];
                 m_ASConfiguration["MulticastIPAddress"] = asConfiguration["MulticastIPAddress"];
                 m_ASConfiguration["MulticastIPv6Address"] = asConfiguration["MulticastIPv6Address"];
                 m_ASConfiguration["MulticastPort"] = asConfiguration["MulticastPort"];
                 m_ASConfiguration["MulticastTTL"] = asConfiguration["MulticastTTL"];
                 m_ASConfiguration["CustomName"] = asConfiguration["CustomName"];
            }
            else
            {
                //
                // Live update of dynamic configuration info.
                //
                m_AudioInput = ai;
                // The caller's configuration instance is used as is, so writes made through this
                // source's properties land in that same object.
                m_ASConfiguration = asConfiguration;
            }
            // Runs for both branches, so an adopted configuration with an empty address or
            // MulticastAuto set is filled in here as well.
            Initialize();
        }

        /// <summary>
        ///     Registers this instance of this AudioSource.
        ///     Selects properties that can be requested on this instance of
        ///     AudioSource and register them.
        /// </summary>
        private void RegisterDataObject()
        {
            // A missing key converts to 0, and any non-positive id means no input can be resolved.
            // Registration needs the input's board id and name, so it is skipped.
            if (AudioInputUniqueId <= 0)
            {
                return;
            }

            // The board family decides below whether ChannelType is exposed.
            BoardInfoBoardFamily bif = BoardInfoWrapper.GetBoardFamily(
                    (BoardInfoBoard)ReferencedAudioInput().BoardId
                    );

            // Configuration and component name are set before any attribute is added.
            // ComponentName becomes, for example, "audioinput_3.codec".
            DataConfiguration = m_ASConfiguration;

            ComponentName = FullName;
            IncludeBoardId = true;

            // Each name must match a property of this class; the PropertyAttribute on that
            // property describes how it is exposed. Only the properties listed here are
            // registered.
            AddPropertyRegInfo("AudioInputId");
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("FullName");
            AddPropertyRegInfo("Uri");
            AddPropertyRegInfo("AudioSourceType");
            AddPropertyRegInfo("G711Law");
            AddPropertyRegInfo("BitRate");
            AddPropertyRegInfo("AacType");
            AddPropertyRegInfo("AlwaysOn");
            AddPropertyRegInfo("Sampling");
            AddPropertyRegInfo("Samplings");
            AddPropertyRegInfo("AacSamplings");
            AddPropertyRegInfo("Codec");
            AddPropertyRegInfo("MulticastAuto");
            AddPropertyRegInfo("MulticastIPAddress");
            AddPropertyRegInfo("MulticastIPv6Address");
            AddPropertyRegInfo("MulticastPort");
            AddPropertyRegInfo("MulticastTTL");
            AddPropertyRegInfo("AudioSourceConnectionType");
            AddPropertyRegInfo("RtpTransport");
            AddPropertyRegInfo("RtpTransportEnabled");
            AddPropertyRegInfo("CustomName");
            AddPropertyRegInfo("BitRateQuality");

            // ChannelType is exposed only on BIF_B1 boards, the same condition
            // SetConfigToDestination uses to add ChannelType to its default list.
            if (BoardInfoBoardFamily.BIF_B1 == bif)
            {
                AddPropertyRegInfo("ChannelType");
            }

            // Runs last, so the registration sees every attribute added above.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        ///     Initialize and register AudioSource
        /// </summary>
        private void Initialize()
        {
            // The system service is looked up at most once, and only if one of the three branches
            // below needs it.
            SystemService mss = null;

            //
            // Set multicast addresses when empty or null
            //
            if(string.IsNullOrEmpty(Convert.ToString(
                m_ASConfiguration["MulticastIPAddress"])))
            {
                if (null == mss)
                {
                    mss = ServiceManager.GetInstance().GetService("SystemService")
                                            as SystemService;
                }

                m_ASConfiguration["MulticastIPAddress"] =
                    mss.GetMulticastIPAddress();
            }
            // Unlike the IPv4 default, the IPv6 default is requested for this StreamId, so it can
            // differ per board input.
            if (string.IsNullOrEmpty(Convert.ToString(
                m_ASConfiguration["MulticastIPv6Address"])))
            {
                if (null == mss)
                {
                    mss = ServiceManager.GetInstance().GetService("SystemService")
                                            as SystemService;
                }

                m_ASConfiguration["MulticastIPv6Address"] =
                    mss.GetMulticastIPv6Address(StreamId);
            }

            //
            // Set multicast port when automatic
            //
            if (Convert.ToBoolean(m_ASConfiguration["MulticastAuto"]))
            {
                // When MulticastAuto is false, m_AutomaticMulticastPort stays -1 and MulticastPort
                // reads the stored port instead.
                if (null == mss)
                {
                    mss = ServiceManager.GetInstance().GetService("SystemService")
                                            as SystemService;
                }

                // Keeps asking until an even port or -1 comes back. For example, 5005 is rejected
                // and the call repeats; 5006 is kept. A -1 ends the loop, and MulticastPort then
                // reports 65535.
                do
                {
                    //get an even multicast port
                    m_AutomaticMulticastPort =
                        mss.GetMulticastPort();
                } while (-1 != m_AutomaticMulticastPort &&
                         0 != m_AutomaticMulticastPort % 2);
            }

            //
            // Create stream monitor for this audio source
            //
            CreateStreamMonitor();

            // Registration follows the defaults, so the registered configuration already holds the
            // filled addresses.
            RegisterDataObject();
        }

        /// <summary>
        ///     Creates stream monitor
        /// </summary>
        private void CreateStreamMonitor()
        {
            // The monitor is keyed by StreamId, which resolves the referenced input. CfgSdpField
            // reads the monitor's Config.
            m_StreamMonitor = new AudioRtpStreamMonitor();
            m_StreamMonitor.Start(StreamId);
        }

        /// <summary>
        ///     Deletes stream monitor
        /// </summary>
        private void DeleteStreamMonitor()
        {
            // Does nothing when no monitor exists, either because none was created or because it
            // was already stopped.
            if (null == m_StreamMonitor)
            {
                return;
            }
            // Stop comes first. Clearing the field afterwards makes a second Shutdown harmless and
            // makes CfgSdpField return an empty string.
            m_StreamMonitor.Stop();
            m_StreamMonitor = null;
        }

        /// <summary>
        ///     Shuts down audio source notifications
        /// </summary>
        public void Shutdown()
        {
            // Only the stream monitor is stopped; the configuration and the attribute registration
            // are left as they are.
            DeleteStreamMonitor();
        }

        #endregion construction/destruction area

        #region public properties

        public int AudioInputUniqueId
        {
            get
            {
                // A missing key gives 0. A value that is not numeric makes the conversion throw.
                return Convert.ToInt32(m_ASConfiguration["AudioInputUniqueId"]);
            }
        }

        /// <summary>
        ///     Gets the id
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.audioinputid",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public int AudioInputId
        {
            get
            {
                // Keeps the part before the first colon. For example, "3:1" becomes 3, and "7"
                // stays 7.
                string idStr = ReferencedAudioInput().AudioInputId;
                int colonpos = idStr.IndexOf(':');
                if (colonpos > 0)
                {
                    idStr = idStr.Substring(0, colonpos);
                }
                return System.Convert.ToInt32(idStr);
            }
        }

        /// <summary>
        ///     Gets dynamic status of this AudioSource
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public override bool Enabled
        {
            get
            {
                // Always true, whatever the configuration holds.
                return true;
            }
        }

        /// <summary>
        ///     Gets fullname of this AudioSource.
        ///     Corresponds to the referenced audio input fullname.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string FullName
        {
            get
            {
                // For input id "3" this gives "audioinput_3.codec". The validators prefix
                // attribute names with it, as in "audioinput_3.codec.bitrate".
                return String.Format("audioinput_{0}.codec", ReferencedAudioInput().AudioInputId);
            }
        }

        /// <summary>
        ///     Gets the absolute RTSP path containing this AudioSource Object
        ///     relative to zenlerex media service.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rtspabsolutepath",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string Uri
        {
            get
            {
                // For input id "3" this gives "/audioinput_3/codec/audio.stm".
                return String.Format("/audioinput_{0}/codec/audio.stm", ReferencedAudioInput().AudioInputId);
            }
        }

        /// <summary>
        ///     Gets the stream id of this AudioSource Object, built from the
        ///     board and the input of the referenced audio input.
        /// </summary>
        public uint StreamId
        {
            get
            {
                // Combines the input's board id with its board input number through
                // StreamIdGenerator. Each read resolves the referenced input twice.
                int boardId = ReferencedAudioInput().BoardId;
                uint audioInputId = (uint)ReferencedAudioInput().BoardInput;
                return StreamIdGenerator.GetAudioInputStreamId(
                    (BoardInfoBoard)boardId,
                    audioInputId);
            }
        }

        /// <summary>
        /// Derived from the input's CurrentEncodedingCodec, not from Codec. Disabled maps to
        /// Disabled, G711 is split by G711Law, and every other codec reports aac. This reads
        /// m_AudioInput directly, with no lazy lookup.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.codectype",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public AudioSourceType AudioSourceType
        {
            get
            {
                AudioSourceType result;
                if (m_AudioInput.CurrentEncodedingCodec == AudioCodecType.Disabled)
                {
                    result = AudioSourceType.Disabled;
                }
                else if (m_AudioInput.CurrentEncodedingCodec == AudioCodecType.G711)
                {
                    // An exact "ulaw" match is required; any other text, including an empty value,
                    // reports alaw.
                    if (G711Law == "ulaw")
                    {
                        result = AudioSourceType.ulaw;
                    }
                    else
                    {
                        result = AudioSourceType.alaw;
                    }
                }
                else
                {
                    result = AudioSourceType.aac;
                }
                return result;
            }
        }

        /// <summary>
        ///     Gets/Sets the G711 type
        ///     Valid values are: ulaw/alaw
        ///     alaw is only valid for codec g711
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.law",
            PossibleValues = "ulaw,alaw",
            IsPublic = true, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public string G711Law
        {
            get
            {
                return Convert.ToString(m_ASConfiguration["G711Law"]);
            }
            set
            {
                // Validation runs against the ".law" attribute before the value is stored. The
                // setter does not push the value to the encoder.
                AttributeValidation.Validate(this, this.FullName + ".law", value);
                m_ASConfiguration["G711Law"] = value;
            }
        }

        /// <summary>
        ///     Gets/Sets the bitrate
        ///     Available range is [9Kb..256Kb] in bits unit of measure
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.bitrate",
            MinValue = 9000, MaxValue = 256000, MeasuringUnit = "bps",
            IsPublic = true, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public int BitRate
        {
            get
            {
                // Stored in bits per second; the attribute declares the range 9000 to 256000.
                return Convert.ToInt32(m_ASConfiguration["BitRate"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".bitrate", value);
                m_ASConfiguration["BitRate"] = value;
            }
        }

        /// <summary>
        ///     Gets a list of the bitrate values [bits] separated by ',' allowed
        ///     for this audio source.
        ///     Configuration AudioInputBitrates MUST be added in the legal values
        ///     when enabling support for a new codec
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.bitratelist",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string BitRateList
        {
            get
            {
                return string.Empty;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.bitratequality",
            PossibleValues = "Low,Medium,High",
            ReadAccess = 1, WriteAccess = 4,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public BitRateQualities BitRateQuality
        {
            get
            {
                // Buckets: up to 18000 is Low, 18001 to 128000 is Medium, anything above is High.
                // For example, 64000 reads as Medium.
                int bitRate = BitRate;
                if (bitRate <= 18000)
                {
                    return BitRateQualities.Low;
                }
                else if (bitRate > 18000 && bitRate <= 128000)
                {
                    return BitRateQualities.Medium;
                }
                else
                {
                    return BitRateQualities.High;
                }
            }
            set
            {
                // Each level is written as the top of its bucket, so reading back returns the same
                // level. Writing goes through the BitRate setter, so bitrate validation applies
                // too.
                if (BitRateQualities.Low == value)
                {
                    BitRate = 18000;
                }
                else if (BitRateQualities.Medium == value)
                {
                    BitRate = 128000;
                }
                else
                {
                    BitRate = 256000;
                }
            }
        }

        /// <summary>
        ///     Gets/Sets the aac type.
        ///     Possible values are: LC
        ///     Configuration AudioInputAacTypes MUST be added in the legal values
        ///     when enabling support for a new codec
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.aactype",
            PossibleValues = "LC",
            IsPublic = true, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public AudioCodecAACType AacType
        {
            get
            {
                // The stored value must be an enum name. A missing key becomes an empty string,
                // and Enum.Parse throws ArgumentException on it. The setter stores
                // value.ToString(), so written values parse back.
                return (AudioCodecAACType)Enum.Parse(typeof(AudioCodecAACType), Convert.ToString(m_ASConfiguration["AacType"]));
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".aactype", value);
                m_ASConfiguration["AacType"] = value.ToString();
            }
        }
        
        /// <summary>
        ///     Gets/Sets the channel type.
        ///     Available configuration values are MONO or STEREO
        ///     Configuration when Board Family is BIF_B1
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.channeltype",
            PossibleValues = "ChannelTypePossibleValues",
            IsPossibleValuesDynamic=true, IsPublic = true,
            ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public AudioChannelType ChannelType
        {
            get
            {
                // When the input's Codec is G711, MONO is reported whatever is stored; the stored
                // value is left unchanged.
                if(ReferencedAudioInput().Codec != AudioCodecType.G711)
                    return (AudioChannelType)Enum.Parse(typeof(AudioChannelType), Convert.ToString(m_ASConfiguration["ChannelType"]));
                else
                    return AudioChannelType.MONO;
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".channeltype", value);
                m_ASConfiguration["ChannelType"] = value.ToString();
            }
        }
        /// <summary>
        /// Its name is the PossibleValues string of ChannelType, which sets
        /// IsPossibleValuesDynamic. STEREO is offered only on BIF_B1 boards whose input codec is
        /// not G711.
        /// </summary>
        private string ChannelTypePossibleValues
        {
            get
            {
                BoardInfoBoardFamily bif = BoardInfoWrapper.GetBoardFamily(
                                                    (BoardInfoBoard)ReferencedAudioInput().BoardId
                                                    );
                if (BoardInfoBoardFamily.BIF_B1 == bif &&
                    ReferencedAudioInput().Codec != AudioCodecType.G711)
                        return "MONO,STEREO";
                else
                        return "MONO";
            }
        }

        /// <summary>
        ///     Gets/Sets the audio always on flag
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.alwayson",
            IsPublic = true, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public virtual bool AlwaysOn
        {
            get
            {
                // A missing key converts to false. ALWAYS_ON reaches the encoder only through
                // SetConfigToDestination.
                return Convert.ToBoolean(m_ASConfiguration["AlwaysOn"]);
            }
            set
            {
                m_ASConfiguration["AlwaysOn"] = value;
            }
        }

        /// <summary>
        ///     Gets/Sets the sampling of the encoder
        ///     Available values are [8k,16k,24k]
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sampling",
            MeasuringUnit = "Hz", IsPublic = false, ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsExportable = false)]
        public int Sampling
        {
            get
            {
                // Sampling, like Codec, lives on the referenced input; reads and writes are
                // forwarded there and not kept in this configuration.
                return ReferencedAudioInput().Sampling;
            }
            set
            {
                ReferencedAudioInput().Sampling = value;
            }
        }

        /// <summary>
        ///     Gets a list of the samplings values [Hz] separated by ',' allowed
        ///     for this audio source.
        ///     Available values are [8k,16k,24k]
        ///     Configuration AudioInputSampling MUST be added in the legal values
        ///     when enabling support for a new codec
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.samplings",
            MeasuringUnit = "Hz", IsPublic = false, ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsExportable = false)]
        public string Samplings
        {
            get
            {
                // Cast to the concrete AudioInput to reach Samplings. Any other IAudioInput
                // implementation makes this throw InvalidCastException.
                AudioInput ai = (AudioInput)ReferencedAudioInput();
                return ai.Samplings;
            }
        }

        /// <summary>
        ///     Gets a list of the aac samplings values [Hz] separated by ',' allowed
        ///     for this audio source.
        ///     Available values AAC codec are [8k,16k,24k]
        ///     Configuration AudioInputSampling MUST be added in the legal values
        ///     when enabling support for a new codec
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.aacsamplings",
            MeasuringUnit = "Hz", IsPublic = false, ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsExportable = false)]
        public string AacSamplings
        {
            get
            {
                AudioInput ai = (AudioInput)ReferencedAudioInput();
                // Same cast as Samplings, but returns the input's AllSamplings list.
                return ai.AllSamplings;
            }
        }

        /// <summary>
        ///     Gets/Sets the codec of the encoder
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.compression",
            IsPublic = false, ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsExportable = false)]
        public AudioCodecType Codec
        {
            get
            {
                return ReferencedAudioInput().Codec;
            }
            set
            {
                ReferencedAudioInput().Codec = value;
            }
        }

        public string CfgSdpField
        {
            get
            {
                // Empty when no monitor exists, for example after Shutdown or on a source built
                // from a configuration alone.
                return (null != m_StreamMonitor) ? m_StreamMonitor.Config : string.Empty;
            }
        }

        /// <summary>
        ///     Gets/Sets the multicast auto status
        /// </summary>
        [PropertyAttribute(ComponentAttributeName="#.multicastauto",
            ReadAccess = 4, WriteAccess = 4, IsExportable = true, 
            HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public virtual bool MulticastAuto
        {
            get
            {
                return Convert.ToBoolean(m_ASConfiguration["MulticastAuto"]);
            }
            set
            {
                // The flag is stored first. Setting it true overwrites both addresses with system
                // defaults, discarding any manual values, and draws a new port. Setting it false
                // leaves the addresses as they are and switches MulticastPort to the stored port.
                m_ASConfiguration["MulticastAuto"] = value;

                //
                // Update audio source IP multicast address and port because they
                // could have changed.
                //
                if (value == true)
                {
                    SystemService mss = ServiceManager.GetInstance().GetService("SystemService")
                                            as SystemService;
                    m_ASConfiguration["MulticastIPAddress"] =
                        mss.GetMulticastIPAddress();

                    m_ASConfiguration["MulticastIPv6Address"] =
                        mss.GetMulticastIPv6Address(StreamId);

                    RefreshMulticastPort();
                }
            }
        }

        /// <summary>
        ///     Gets/Sets the multicast ip address
        /// </summary>
        [PropertyAttribute(ComponentAttributeName="#.multicastipaddress",
            MinSize=0, MaxSize=15,
            ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string MulticastIPAddress
        {
            get
            {
                return Convert.ToString(m_ASConfiguration["MulticastIPAddress"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".multicastipaddress", value);
                // Writing a manual address turns automatic mode off first, so a later
                // MulticastAuto = true is needed to restore the defaults.
                m_ASConfiguration["MulticastAuto"] = false;
                m_ASConfiguration["MulticastIPAddress"] = value;
            }
        }

        /// <summary>
        ///     Gets/Sets the multicast ipv6 address
        /// </summary>
        [PropertyAttribute(ComponentAttributeName="#.multicastipv6address",
            MinSize=0,MaxSize=39)]
        public string MulticastIPv6Address
        {
            get
            {
                return Convert.ToString(m_ASConfiguration["MulticastIPv6Address"]);
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".multicastipv6address", value);
                // Same coupling as the IPv4 setter: a manual IPv6 address switches automatic mode
                // off.
                m_ASConfiguration["MulticastAuto"] = false;
                m_ASConfiguration["MulticastIPv6Address"] = value;
            }
        }

        /// <summary>
        ///     Gets/Sets the multicast port
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastport",
            MinValue = 1, MaxValue = 65535,
            ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public int MulticastPort
        {
            get
            {
                // In automatic mode the drawn port is used; otherwise the stored one. A -1 from
                // either source reads as 65535. For example, with auto on and no port drawn, the
                // result is 65535; with auto off and 5004 stored, it is 5004.
                int multicastPort = -1;

                if (MulticastAuto)
                {
                    multicastPort = m_AutomaticMulticastPort;
                }
                else
                {
                    multicastPort = Convert.ToInt32(m_ASConfiguration["MulticastPort"]);
                }

                if (multicastPort == -1)
                {
                    return 65535;
                }
                else
                {
                    return multicastPort;
                }
            }
            set
            {
                AttributeValidation.Validate(this, this.FullName + ".multicastport", value);
                // Writing a port turns automatic mode off, so the getter returns the stored value
                // from then on.
                m_ASConfiguration["MulticastAuto"] = false;
                m_ASConfiguration["MulticastPort"] = value;
            }
        }

        /// <summary>
        ///     Refreshes the automatic multicast port
        /// </summary>
        public void RefreshMulticastPort()
        {
            // Draws a port only in automatic mode, with the same even-port loop as Initialize.
            // Otherwise m_AutomaticMulticastPort keeps its value.
            if (MulticastAuto)
            {
                SystemService mss = ServiceManager.GetInstance().GetService("SystemService")
                                        as SystemService;
                do
                {
                    //get an even multicast port
                    m_AutomaticMulticastPort =
                        mss.GetMulticastPort();
                } while (-1 != m_AutomaticMulticastPort &&
                        0 != m_AutomaticMulticastPort % 2);
            }
        }

        /// <summary>
        ///     Gets/Sets the TTL value
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastttl",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public int MulticastTTL
        {
            get
            {
                // A direct unboxing cast: the stored object must be a boxed int. A string, a long
                // or null throws.
                return (int)m_ASConfiguration["MulticastTTL"];
            }
            set
            {
                m_ASConfiguration["MulticastTTL"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.connectiontype",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string AudioSourceConnectionType
        {
            get
            {
                // Four fixed connection types. String.Join uses each enum's name, giving
                // "unicast_udp,multicast_udp,rtsp_tcp,InterleavedMulticast".
                List<StreamingConnectionType> streamingConnectionType = new
                    List<StreamingConnectionType>{
                StreamingConnectionType.unicast_udp,
                StreamingConnectionType.multicast_udp,
                StreamingConnectionType.rtsp_tcp,
                StreamingConnectionType.InterleavedMulticast
                };
                return String.Join(",", streamingConnectionType);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtptransporttype",
            IsPublic = false, ReadAccess = 4, HttpServiceName = "media",
            ServiceName = "AudioInputManagerService")]
        public StreamingMode RtpTransport
        {
            get
            {
                // Constant; it does not depend on configuration or input.
                return StreamingMode.RtpUdp;
            }
        }

        /// <summary>
        /// Both attributes map onto this one property, so the unicast and multicast names both read
        /// true.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rtpunicasttransportenabled",
            IsPublic = false, ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsExportable = false)]
        [PropertyAttribute(ComponentAttributeName = "#.rtpmulticasttransportenabled",
            IsPublic = false, ReadAccess = 4,
            HttpServiceName = "media", ServiceName = "AudioInputManagerService",
            IsExportable = false)]
        public bool RtpTransportEnabled
        {
            get
            {
                return true;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.customname",
            ReadAccess = 1, WriteAccess = 4,
            MaxSize = 32, MinSize = 0,
            HttpServiceName = "media",
            ServiceName = "AudioInputManagerService", IsPublic = true,
            IsExportable = true)]
        public string CustomName
        {
            get
            {
                return Convert.ToString( m_ASConfiguration["CustomName"]);
            }
            set
            {
                // ToString returns FullName, so the validation name has the same prefix as the
                // other setters.
                AttributeValidation.Validate(this, this.ToString() + ".customname", value);
                m_ASConfiguration["CustomName"] = value;
            }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Moves s_Id past an id already in use, so later constructions with IsFromDefault do not
        /// reuse it. For example, with s_Id at 4, a value of 9 sets it to 10; a value of 2 leaves
        /// it at 4.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                    s_Id = NewMaxUniqId + 1;
            }
        }

        /// <summary>
        ///     Gets fullname of this Audio Source
        /// </summary>
        /// <returns>String identifying audio source</returns>
        public override string ToString()
        {
            return this.FullName;
        }

        /// <summary>
        ///     Sets configuration parameters referencing the destination
        ///     Inputs/output of Local interface component
        /// </summary>
        /// <param name="propNameList">
        ///     List of properties names to be set in destination
        /// </param>
        /// <exception cref="Ion.Framework.InvalidRangeException"></exception>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // The board family is used only when the default property list is built.
            BoardInfoBoardFamily bif = BoardInfoWrapper.GetBoardFamily(
                                                (BoardInfoBoard)ReferencedAudioInput().BoardId
                                                );
            try
            {
                //
                // if caller calls without parameters the object configuration is set
                // in local cache
                //
                if (null == propNameList)
                {
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("G711Law");
                    propNameList.AddPropertyName("BitRate");
                    propNameList.AddPropertyName("AacType");
                    propNameList.AddPropertyName("AlwaysOn");
                    if (BoardInfoBoardFamily.BIF_B1 == bif)
                    {
                        propNameList.AddPropertyName("ChannelType");
                    }

                    // Recurses once with the built list, which takes the non-null branch.
                    SetConfigToDestination(propNameList);
                }
                else
                {
                    //
                    // Fill variantlist with proper boardmessages
                    //
                    VariantList idList = new VariantList();

                    if (propNameList["G711Law"] != null)
                    {
                        MediaProviderRpcAudioG711Law value;

                        // An exact "ulaw" maps to U_LAW; anything else maps to A_LAW, matching the
                        // AudioSourceType rule.
                        if (0 == G711Law.CompareTo("ulaw"))
                        {
                            value = MediaProviderRpcAudioG711Law.U_LAW;
                        }
                        else
                        {
                            value = MediaProviderRpcAudioG711Law.A_LAW;
                        }
                        idList.Insert((UInt32)value,
                                   (uint)MediaProviderRpcAudioEncoderConfig.G711_LAW);
                    }
                    if (propNameList["BitRate"] != null)
                    {
                        idList.Insert((uint)BitRate,
                            (uint)MediaProviderRpcAudioEncoderConfig.BITRATE);
                    }
                    if (propNameList["AacType"] != null)
                    {
                        MediaProviderRpcAudioAacType value;

                        // LC maps to AAC_LC; any other AAC type maps to AAC_LD.
                        if (AacType == AudioCodecAACType.LC)
                        {
                            value = MediaProviderRpcAudioAacType.AAC_LC;
                        }
                        else
                        {
                            value = MediaProviderRpcAudioAacType.AAC_LD;
                        }
                        idList.Insert((uint)value,
                                    (uint)MediaProviderRpcAudioEncoderConfig.AAC_TYPE);
                    }
                    if (propNameList["ChannelType"] != null)
                    {
                        MediaProviderRpcAudioChannelType value;

                        // Uses the ChannelType getter, so a G711 input always sends MONO, whatever
                        // is stored.
                        if (ChannelType == AudioChannelType.MONO)
                        {
                            value = MediaProviderRpcAudioChannelType.MONO;
                        }
                        else
                        {
                            value = MediaProviderRpcAudioChannelType.STEREO;
                        }
                        idList.Insert((uint)value,
                                    (uint)MediaProviderRpcAudioEncoderConfig.CHANNEL_TYPE);
                    }
                    if (propNameList["AlwaysOn"] != null)
                    {
                        // The flag goes to the encoder as 1 or 0.
                        uint value=0;
                        if (AlwaysOn)
                        {
                            value = 1;
                        }
                        else
                        {
                            value = 0;
                        }
                        idList.Insert(value,
                            (uint)MediaProviderRpcAudioEncoderConfig.ALWAYS_ON);
                    }

                    //
                    // Set AudioInput parameters
                    //
                    PropertyNameList sioPropNameList = new PropertyNameList();
                    // Codec and Sampling are not placed in idList. They go to the input's own
                    // SetConfigToDestination, before the encoder call below.
                    if (propNameList["Codec"] != null)
                    {
                        sioPropNameList.AddPropertyName("Codec");
                    }
                    if (propNameList["Sampling"] != null)
                    {
                        sioPropNameList.AddPropertyName("Sampling");
                    }
                    if (sioPropNameList.Count != 0)
                    {
                        ReferencedAudioInput().SetConfigToDestination(sioPropNameList);
                    }

                    //
                    // Check if transfer to destination unit is needed
                    // At least one parameter was set for configuring
                    //
                    if (idList.Count > 0)
                    {
                        int ret;

                        IntPtr legalStream = new IntPtr();
                        IntPtr illegalStream = new IntPtr();
                        string parmsError = string.Empty;

                        //
                        // Send board messages
                        //
                        ret = 0;

                        //
                        // Transfer list to unmanaged code
                        //
                        idList.SerializeToUnmanaged(out legalStream);
                        ret = LibWrap.AudioInputManagerConfigureEncoder(
                            ReferencedAudioInput().RemoteCpu.BoardId,
                            ReferencedAudioInput().RemoteCpu.CpuId,
                            ReferencedAudioInput().BoardInput,
                            legalStream, ref illegalStream);

                        //
                        // Process return code
                        //
                        if (0 != ret)
                        {
                            // On failure, the rejected entries are read before either stream is
                            // freed. Resetting the handles to zero makes the later release blocks
                            // skip them, so each stream is freed exactly once.
                            VariantList parmsReturnList = new VariantList();
                            parmsReturnList.DeserializeFromUnmanaged(illegalStream);

                            if (IntPtr.Zero != legalStream)
                            {
                                LibWrap.VariantListReleaseStream(legalStream);
                                legalStream = default(IntPtr);
                            }
                            if (IntPtr.Zero != illegalStream)
                            {
                                LibWrap.VariantListReleaseStream(illegalStream);
                                illegalStream = default(IntPtr);
                            }

                            // One entry means a parsing error. With more entries, entry 0 is
                            // skipped and each later one becomes a line with its identifier name
                            // and result code; three entries give two lines. With no entries,
                            // parmsError stays empty and no exception follows.
                            if (1 == parmsReturnList.Count)
                            {
                                //
                                // Parsing error
                                //
                                parmsError = "AudioInputManagerConfigureEncoder: Error in parsing data";
                            }
                            else if (parmsReturnList.Count > 1)
                            {
                                //
                                // Database error
                                //
                                StringBuilder str = new StringBuilder();
                                str.AppendLine("Error on Parameters for AudioSource " +
                                               ReferencedAudioInput().Id.ToString() + " :");
                                for (int index = 1; index < parmsReturnList.Count; index++)
                                {
                                    Variant v = parmsReturnList[index];
                                    MediaProviderRpcAudioEncoderConfig errorValue;

                                    errorValue = (MediaProviderRpcAudioEncoderConfig)v.Identifier;
                                    str.AppendLine("\t" + errorValue.ToString() + " Code " +
                                                   v.Result.ToString());
                                }
                                parmsError += str.ToString();
                            }
                        }
                        // On success, both streams are released here.
                        if (IntPtr.Zero != legalStream)
                        {
                            LibWrap.VariantListReleaseStream(legalStream);
                            legalStream = default(IntPtr);
                        }
                        if (IntPtr.Zero != illegalStream)
                        {
                            LibWrap.VariantListReleaseStream(illegalStream);
                            illegalStream = default(IntPtr);
                        }

                        // The exception is thrown only after both unmanaged streams are released.
                        if (string.Empty != parmsError)
                        {
                            throw new InvalidRangeException(parmsError);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack, so every exception reaches the caller
                // unchanged.
                throw;
            }
        }

        /// <summary>
        ///     Push configuration on single property to destination
        /// </summary>
        /// <param name="propertyName">audio source property to be changed</param>
        /// <param name="propertyValue">value of the property</param>
        public void PushConfigToDestination(string propertyName, object propertyValue)
        {
            
            //
            // Fill variantlist with proper boardmessages
            //
            VariantList idList = new VariantList();

            // Only "StreamRequest" is recognized. propertyValue must be a boxed uint, because the
            // unboxing cast throws for any other type.
            if (propertyName == "StreamRequest")
            {
                idList.Insert((uint)propertyValue,
                            (uint)MediaProviderRpcAudioEncoderConfig.
                            STREAM_REQUEST);
            }
            // An empty list is only logged at debug level; the native call below still runs with
            // it.
            if (0 == idList.Count)
            {
                //
                // log error
                //
                IonLogger.GetInstance().Log(TraceModule.ModuleAllRemotely,
                               TraceLevel.LogDebug,
                               "PushConfigToDestination: no config to send");
            }

            IntPtr legalStream = new IntPtr();
            IntPtr illegalStream = new IntPtr();

            //
            // Referenced audio input
            //
            IAudioInput re = ReferencedAudioInput();

            //
            // Transfer list to unmanaged code
            //
            idList.SerializeToUnmanaged(out legalStream);
            int ret = LibWrap.AudioInputManagerConfigureEncoder(
                re.RemoteCpu.BoardId,
                re.RemoteCpu.CpuId,
                re.BoardInput,
                legalStream, ref illegalStream);

            VariantList parmsReturnList = new VariantList();
            // new IntPtr() equals IntPtr.Zero, so deserialization runs only when a
            // rejected-entries stream came back.
            if (new IntPtr() != illegalStream)
            {
                parmsReturnList.DeserializeFromUnmanaged(illegalStream);
            }

            // Both streams are released before the return code is evaluated, so the exceptions
            // below leave no unmanaged memory behind.
            if (IntPtr.Zero != legalStream)
            {
                LibWrap.VariantListReleaseStream(legalStream);
                legalStream = default(IntPtr);
            }
            if (IntPtr.Zero != illegalStream)
            {
                LibWrap.VariantListReleaseStream(illegalStream);
                illegalStream = default(IntPtr);
            }

            //
            // Process return code
            //
            if (0 != ret)
            {
                // One entry and several entries both raise a ConfigurationException with no
                // details. A nonzero return with no entries returns normally.
                if (1 == parmsReturnList.Count)
                {
                    //
                    // Parsing error
                    //
                    throw new ConfigurationException();
                }
                else if (parmsReturnList.Count > 1)
                {
                    //
                    // Database error
                    //
                    throw (new ConfigurationException());
                }
            }
        }

        public void DirectConfigurationUpdate(string cfgItem, object value)
        {
            // Writes any key directly, skipping attribute validation, the multicast-auto coupling
            // and any push to the encoder.
            m_ASConfiguration[cfgItem] = value; 
        }

        /// <summary>
        ///     Get referenced AudioInput
        /// </summary>
        /// <returns>Referenced audio input</returns>
        public IAudioInput ReferencedAudioInput()
        {
            // Looked up only on first need and cached once found. If the service is not available,
            // null is returned and the lookup runs again on the next call.
            if (null == m_AudioInput)
            {
                AudioInputManagerService aims =
                    (AudioInputManagerService)ServiceManager.GetInstance().GetService("AudioInputManagerService");
                if (null != aims)
                {
                    m_AudioInput = aims.GetAudioInput(
                        AudioInputUniqueId);
                } 
            }
            return m_AudioInput;
        }

        #endregion public methods
    }
}
