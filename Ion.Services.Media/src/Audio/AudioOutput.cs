/*
 * Represents one audio output of a board as a registered data object whose settings live in a
 * keyed configuration record, and sends those settings to the native media provider. Each
 * constructor obtains that record, which is loaded by id, supplied by the caller, or newly created
 * under a fresh id and copied from a default. Initialize then registers the public attributes,
 * resolves the output's media location and reads the cached state of the input pin chosen for PTL.
 * Stored settings go out through SetConfigToDestination and pin events through UpdateInputPinState
 * and SendCommandsToDestination; both paths end in DoConfigureOutput, which serializes a
 * VariantList to unmanaged memory and calls the native configure function.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Text;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Point_to_Point;

using Ion.Services.Media.Common;

namespace Ion.Services.Media.Audio
{
    public class AudioOutput : DataObject, IAudioOutput
    {
        /// <summary>
        /// Keyed settings record read and written by every configurable property; each constructor
        /// sets it before Initialize runs, because registration and resolution read BoardInput from
        /// it.
        /// </summary>
        protected Services.Media.Data.AudioOutputConfiguration m_AOConfiguration = null;

        // P2P Audio connection for this output.
        protected IP2PMediaOutputConnection m_P2PAudioConnection = null;

        /// <summary>
        /// Filled by Resolve during initialization; RemoteCpu reads its Cpu so that
        /// DoConfigureOutput can address the right board and CPU.
        /// </summary>
        protected BoardInfoMediaIoLocation m_MediaLocation;

        /// <summary>
        /// Decoders attached to this output, holding at most one entry per decoder Id when filled
        /// through AddAudioDecoder; access is guarded by lock(this).
        /// </summary>
        protected List<IAudioDecoder> m_AudioDecoders = new List<IAudioDecoder>(4);
        /// <summary>
        /// In-memory codec reported by Decoder and Codec; it is not read from or written to the
        /// configuration record, so it starts at PCM for every new instance.
        /// </summary>
        private string m_DecoderCodec = "PCM";

        /// <summary>
        /// Static variable for generation of the unique ID.
        /// </summary>
        static private int s_Id = 1;

        /// <summary>
        /// DigitalGainDb must be a multiple of this step, so within the attribute range 0 to 30 the
        /// accepted values are 0, 3, 6, and so on up to 30.
        /// </summary>
        private const int DIGITAL_GAIN_INCREMENT = 3; // 3 dB per increment

        /// <summary>
        /// Set first in Initialize, because RegisterDataObject and GetInputPinStateFromCache both
        /// call through it.
        /// </summary>
        private IServiceManager m_ServiceMgr;
        /// <summary>
        /// Input pin manager
        /// </summary>
        private IService m_InputPinManager;

        /// <summary>
        /// Last known level of the PTL input pin; together with PtlPushedState it decides whether
        /// the output is muted.
        /// </summary>
        private enum InputState
        {
            On,
            Off
        }

        /// <summary>
        /// Starts Off and is refreshed from the pin cache in Initialize, when PtlIo is resent, and
        /// on each UpdateInputPinState call.
        /// </summary>
        private InputState m_CurrentInputState = InputState.Off;

        /// <summary>
        /// Pointer to unmanaged object of the this class.
        /// Passed by the caller.
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;

        /// <summary>
        /// When true, Gain reads as 0 without changing the stored gain, so clearing the flag
        /// restores the configured value.
        /// </summary>
        private bool m_SilentMode;

        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="id">unique id</param>
        public AudioOutput(IntPtr unmanagedInst, int id)
        {
            // Kept for DoConfigureOutput, which passes it as the first argument of the native
            // configure call.
            m_UnmanagedInst = unmanagedInst;

            // Loads the existing record stored under this id in the AudioOutput section, so a
            // persisted output keeps its settings.
            m_AOConfiguration = (Services.Media.Data.AudioOutputConfiguration)Ion.Framework.Service.Configuration.Retrieve(
                Convert.ToString(id), "AudioOutput", typeof(Services.Media.Data.AudioOutputConfiguration), false);

            Initialize();
        }

        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="aoc">configuration</param>
        public AudioOutput( IntPtr unmanagedInst, Services.Media.Data.AudioOutputConfiguration aoc )
        {
            // The caller owns the supplied configuration record; this instance reads and writes it
            // directly.
            m_UnmanagedInst = unmanagedInst;

            m_AOConfiguration = aoc;

            Initialize();
        }

        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="LocalBoardInput">The Local Board's (this board) Media input number</param>
        public AudioOutput( IntPtr unmanagedInst, int LocalBoardInput, Services.Media.Data.AudioOutputConfiguration defaultAO )
        {
            // Creates a new persisted output for a local board input and takes its other settings
            // from defaultAO.
            m_UnmanagedInst = unmanagedInst;

            int id;
            // The counter is shared by all instances, so the increment runs under a lock to keep
            // two outputs created at the same time from receiving the same id.
            lock( s_UniqueIdLockObject )
            {
                id = s_Id++;
            }

            // Creates a fresh record under the new id; UpdateMaxUniqueId should already have moved
            // s_Id past persisted ids, so the new id does not collide with one loaded from
            // storage.
            m_AOConfiguration = Ion.Framework.Service.Configuration.CreateNew(
                id.ToString(), "AudioOutput", typeof(Services.Media.Data.AudioOutputConfiguration)) 
                as Services.Media.Data.AudioOutputConfiguration;

            // Copies each default setting except BoardInput, which comes from the caller and gives
            // this output its own position on the board.
            m_AOConfiguration["BoardId"] = defaultAO["BoardId"];
            m_AOConfiguration["BoardInput"] = LocalBoardInput;
            m_AOConfiguration["Enabled"] = defaultAO["Enabled"];
            m_AOConfiguration["Gain"] = defaultAO["Gain"];
            m_AOConfiguration["DigitalGainDb"] = defaultAO["DigitalGainDb"];
            m_AOConfiguration["Decoder"] = defaultAO["Decoder"];
            m_AOConfiguration["Ptl"] = defaultAO["Ptl"];
            m_AOConfiguration["PtlIo"] = defaultAO["PtlIo"];
            m_AOConfiguration["PtlPushedState"] = defaultAO["PtlPushedState"];
            m_AOConfiguration["CustomName"] = defaultAO["CustomName"];

            Initialize();
        }

        /// <summary>
        /// Converts the 0-based BoardInput to a 1-based number followed by the board id; for
        /// example, BoardInput 0 on board 5 yields "1:5", which ComponentName, FullName, Uri and
        /// ToString all build on.
        /// </summary>
        public string AudioOutputId
        {
            get
            {
                // We use the same 1-based naming scheme that we use for the video overlays.
                return Convert.ToString(BoardInput + 1) + ":" + Convert.ToString(this.BoardId);
            }
        }

        public int BoardInput
        {
            get
            {
                // Convert.ToInt32 turns the stored object into an int, so a record holding the
                // input as a string or another numeric type still reads correctly.
                return Convert.ToInt32(m_AOConfiguration["BoardInput"]);
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.enabled",
            IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsExportable = false)]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.gain",
            MinValue=0, MaxValue=20,
            IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService")]
        public int Gain
        {
            get
            {
                int gain = Convert.ToInt32( m_AOConfiguration["Gain"] );
                // Silent mode applies only on read, so SetConfigToDestination sends 0 while the
                // mode is on and leaves the persisted gain untouched.
                if (m_SilentMode)
                {
                    gain = 0; // turn off output
                }
                return gain;
            }
            set
            {
                // Validates against the attribute registered as "<ToString()>.gain" before
                // storing; the value is written only if Validate does not throw.
                AttributeValidation.Validate(this, this.ToString() + ".gain", value);

                m_AOConfiguration["Gain"] = value;
            }
        }

        public bool HasDigitalGain()
        {
            // Digital gain exists only on MPX board types; RegisterDataObject and the
            // DigitalGainDb attribute use this method as their activation test, and
            // SetConfigToDestination checks it before sending.
            return (BoardInfoWrapper.GetBoardType(this.BoardId) == BoardInfoBoardType.BOARD_TYPE_MPX);
        }

        [PropertyAttribute(ComponentAttributeName = "#.digitalgaindb",
            MinValue = 0, MaxValue = 30,
            IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsAttributeActiveProperty="HasDigitalGain")]
        public int DigitalGainDb
        {
            get
            {
                return Convert.ToInt32(m_AOConfiguration["DigitalGainDb"]);
            }
            set
            {
                // Range validation runs first; the step check below then rejects values between
                // the steps, so 9 is stored while 10 raises InvalidRangeException.
                AttributeValidation.Validate(this, this.ToString() + ".digitalgaindb", value);
                
                if ((value % DIGITAL_GAIN_INCREMENT) != 0)
                    throw new InvalidRangeException();

                m_AOConfiguration["DigitalGainDb"] = value;
            }
        }
  
        [PropertyAttribute(ComponentAttributeName = "#.decoder",
            IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService")]
        public string Decoder
        {
            // Returns the in-memory codec chosen through Codec, starting at PCM, and not the
            // Decoder entry copied into the configuration.
            get { return m_DecoderCodec; }
        }

        public string Codec
        {
            set {
                // The comparison is case-insensitive for the caller because the value is
                // upper-cased first; for example, "aac" becomes "AAC", which is accepted on a G4X
                // board and rejected on any other family, leaving the codec unchanged.
                string val = value.ToUpper();
                List<string> options = new List<string>(CodecPossibleValues.Split(new char[] { ',' }));
                if (!options.Contains(val))
                    throw new InvalidRangeException();
                else
                    m_DecoderCodec = val;
            } 

            get { return m_DecoderCodec; }
        }

        public string CodecPossibleValues
        {
            get
            {
                // The third codec choice depends on the board family: G4X boards offer AAC and all
                // other families offer MP3.
                if (BoardInfoWrapper.GetBoardFamily(this.BoardId) == BoardInfoBoardFamily.BOARD_FAMILY_G4X)
                    return "PCM,G711,AAC";
                else
                    return "PCM,G711,MP3";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptl",
            PossibleValues = "PtlPossibleValues", IsPossibleValuesDynamic=true,
            IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsAttributeActiveProperty = "PtlAvailable")]
        public string Ptl
        {
            get
            {
                return Convert.ToString( m_AOConfiguration["Ptl"] );
            }
            set
            {
                // Rejects any value outside the list; the record keeps its previous value when the
                // exception is thrown.
                if( !AttributeValidation.CheckStringPossibleValue( value, this.PtlPossibleValues ) )
                // throw exception if value is not legal
                {
                    throw new InvalidRangeException();
                }
                m_AOConfiguration["Ptl"] = value;
            }
        }


        public string PtlPossibleValues
        {
            get
            {
                return "none,ptl";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptlio",
            PossibleValues = "PttIoPossibleValues", IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsAttributeActiveProperty = "PtlAvailable")]
        public string PtlIo
        {
            get 
            {
                return Convert.ToString(m_AOConfiguration["PtlIo"]);
            }
            set
            {
                // Only "none" or the name of an existing input pin instance is accepted; without
                // an input pin manager, only "none" is accepted.
                if (!AttributeValidation.CheckStringPossibleValue(value, this.PttIoPossibleValues))
                // throw exception if value is not legal
                {
                    throw new InvalidRangeException();
                }
                m_AOConfiguration["PtlIo"] = value;
            }
        }

        public string PttIoPossibleValues
        {
            get
            {
                // Falls back to "none" alone when no InputPinManager service was found during
                // Initialize.
                string retString = "none";

                
                //Retreieve the input pin information if the bnc connectors are connected instead of .
                if (m_InputPinManager != null)
                {
                    StringBuilder b = new StringBuilder("none");

                    // Appends each instance name of type "inputpin" after "none"; for example,
                    // pins "bnc1" and "bnc2" give "none,bnc1,bnc2".
                    string[] BncInputPins = m_InputPinManager.GetInstanceNames("inputpin");
                    foreach (string pin in BncInputPins)
                    {
                        // Get all user-created instance names.
                        b.AppendFormat(",{0}", pin);
                    }
                    retString = b.ToString();
                }
                return retString;
            }
        }
        [PropertyAttribute(ComponentAttributeName = "#.ptlpushedstate",
            PossibleValues = "on,off",
            IsPublic = true,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsAttributeActiveProperty = "PtlAvailable")]
        public string PtlPushedState
        {
            get
            {
                return Convert.ToString(m_AOConfiguration["PtlPushedState"]);
            }
            set
            {
                // Same list as the PossibleValues in the attribute above; the stored value decides
                // which pin level unmutes the output in UpdateInputPinState and
                // SetConfigToDestination.
                if (!AttributeValidation.CheckStringPossibleValue(value, "on,off"))
                    // throw exception if value is not legal
                {
                    throw new InvalidRangeException();
                }
                m_AOConfiguration["PtlPushedState"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.codecs",
            IsPublic = false,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService")]
        public string Codecs
        {
            // Exposes the family-dependent codec list as a registered, non-public attribute.
            get { return CodecPossibleValues; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.connectiontype",
            IsPublic = false,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService")]
        public string ConnectionType
        {
            // Enum ToString yields the member names, so the value reads "RPC,PointToPoint".
            get { return StreamingConnectionType.RPC.ToString()
                        + "," + StreamingConnectionType.PointToPoint.ToString(); }
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtspabsolutepath",
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsExportable = false,
            MaxSize = 1024)]
        public string Uri
        {
            // Lower-cased as a whole; for example, output "1:5" gives
            // "/audiooutput_1:5/audio.stm".
            get { return string.Format("/audiooutput_{0}/{1}", AudioOutputId, "audio.stm").ToLower(); }
        }

        [PropertyAttribute(ComponentAttributeName = "#.customname",
            IsPublic = true,
            MinSize = 0, MaxSize = 32,
            ReadAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService")]
        public string CustomName
        {
            get
            {
                return Convert.ToString( m_AOConfiguration["CustomName"] );
            }
            set
            {
                // Validated against the attribute registered as "<ToString()>.customname" before
                // storing.
                AttributeValidation.Validate(this, this.ToString() + ".customname", value);
                m_AOConfiguration["CustomName"] = value;
            }
        }

        public string FullName
        {
            get
            {
                return string.Format("audiooutput_{0}", AudioOutputId);
            }
        }

        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get
            {
                // Valid only after Resolve has filled m_MediaLocation, which Initialize does in
                // every constructor.
                return m_MediaLocation.Cpu;
            }
        }

        public bool PtlAvailable()
        {
            // PTL applies only when the board family is not G4S and the product supports the
            // "audio.ptl" feature; both conditions must hold. The Ptl, PtlIo and PtlPushedState
            // attributes and their registrations use this as their activation test.
            if ((BoardInfoWrapper.GetBoardFamily(this.BoardId) != BoardInfoBoardFamily.BOARD_FAMILY_G4S)
                && (ProductManager.GetInstance().IsFeatureSupported("audio.ptl") == true))
                return true;
            return false;
        }

        /// <summary>
        /// property controls whether outputs are to be returning
        /// silence in place of actual CMd audio
        /// </summary>
        public bool SilentMode
        {
            set { m_SilentMode = value; }
            get { return m_SilentMode;}
        }

        private void Initialize()
        {
            // The order of these steps matters: m_ServiceMgr is needed by RegisterDataObject and
            // GetInputPinStateFromCache, and Resolve must fill the media location before any
            // configuration reaches DoConfigureOutput.
            m_ServiceMgr = ServiceManager.GetInstance();
            RegisterDataObject();
            Resolve();
            m_InputPinManager = m_ServiceMgr.GetService("InputPinManager");
            // Sets the starting pin state, so that the first UpdateInputPinState call sends a
            // command only when the pin level actually differs.
            GetInputPinStateFromCache(PtlIo);
        }

        private void RegisterDataObject()
        {
            // The configuration record and ComponentName must be set before
            // RegisterComponentAttributes, because the service manager registers attributes under
            // this component.
            this.DataConfiguration = m_AOConfiguration;

            this.ComponentName = string.Format("audiooutput_{0}", AudioOutputId);
            this.IncludeBoardId = true;

            this.AddPropertyRegInfo("Enabled");
            this.AddPropertyRegInfo("Gain");
            // Attributes registered with a predicate are tied to board capability: digital gain to
            // MPX boards, and the three PTL attributes to PtlAvailable.
            this.AddPropertyRegInfo("DigitalGainDb", this.HasDigitalGain);
            this.AddPropertyRegInfo("Decoder");
            this.AddPropertyRegInfo("Ptl", this.PtlAvailable);
            this.AddPropertyRegInfo("PtlIo", this.PtlAvailable);
            this.AddPropertyRegInfo("PtlPushedState", this.PtlAvailable);
            this.AddPropertyRegInfo("Codecs");
            this.AddPropertyRegInfo("ConnectionType");
            this.AddPropertyRegInfo("CustomName");

            m_ServiceMgr.RegisterComponentAttributes(this);
        }

        private void Resolve()
        {
            //assert board is local (can't set rcp on other board)
            //assert board has input of this BoardInput
            BoardInfoWrapper.ResolveAudioOutput(this.BoardId, (uint)this.BoardInput, out m_MediaLocation);
        }

        /// <summary>
        /// Get input pin state from cache (corresponding service).
        /// </summary>
        private void GetInputPinStateFromCache(string PinName)
        {
            // check if input pin is disabled
            if (string.Compare("none", PtlIo) == 0)
            {
                // A disabled pin counts as Off, so with PtlPushedState "off" the output computes
                // as unmuted.
                m_CurrentInputState = InputState.Off;
                return;
            }

            // Reads the pin's cached "<pin>.state" property from the service manager; an unknown
            // pin also counts as Off.
            PropertyDescription propDesc = m_ServiceMgr.GetPropertyDescription(string.Format("{0}.state", PinName));
            if (propDesc == null)
            {
                m_CurrentInputState = InputState.Off;
                return;
            }

            string currentState = Convert.ToString(propDesc.Value);
            // The comparison is case-sensitive: only the exact text "on" gives On, and any other
            // value gives Off.
            if (string.Compare("on", currentState) == 0)
            {
                m_CurrentInputState = InputState.On;
            }
            else
            {
                m_CurrentInputState = InputState.Off;
            }
        }

        /// <summary>
        /// Updates the max unique id seen in persistence if the given parameter is greater.
        /// The unique id is used for element ids in the ion doc file.
        /// This method should only be called once by the manager.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                // Only moves the counter forward; for example, with s_Id at 1 and a persisted
                // maximum of 7, s_Id becomes 8, while a later call with 3 leaves it at 8.
                if (NewMaxUniqId >= s_Id)
                {
                    // Set to next available unique id.
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }

        public void AddAudioDecoder(IAudioDecoder audioDecoder)
        {
            // Uses the same lock as AudioDecoderList, so readers never see the list while it is
            // being changed.
            lock (this)
            {
            if (m_AudioDecoders == null)
            {
                m_AudioDecoders = new List<IAudioDecoder>(4);
            }

            IAudioDecoder itemToRemove = null;
            // Finds any decoder with the same Id and removes it, so a re-added decoder replaces
            // the old entry and moves to the end of the list.
            foreach (IAudioDecoder decoder in m_AudioDecoders)
            {
                if (decoder.Id == audioDecoder.Id)
                {
                    itemToRemove = decoder;
                    break;
                }
            }
            if (itemToRemove != null)
            {
                m_AudioDecoders.Remove(itemToRemove);
            }

            m_AudioDecoders.Add(audioDecoder);
            }
        }

        /// <summary>
        /// P2P Outgoing UDP connection used by this audio output.
        /// </summary>
        public IP2PMediaOutputConnection P2PConnection
        {
            get
            {
                return m_P2PAudioConnection;
            }
            set
            {
                // The connection can be set only once; after that, any further assignment throws,
                // including an assignment of null.
                if (m_P2PAudioConnection != null)
                {
                    throw new Exception("Audio output cannot use more than one point-to-point connection.");
                }
                m_P2PAudioConnection = value;
            }
        }

        /// <summary>
        /// Callback method (registered in audio manager) called when input pin is triggered.
        /// Checks if PTL bnc input pin sense matches with the assigned pin sense from configuration. 
        /// If matches then sends a command to unmute the audio output
        /// If does not match then sends a command to mute the audio output
        /// </summary>
        /// <param name="state">on/off state of bnc pin</param>
        public void UpdateInputPinState(string state)
        {
            InputState newInputState = InputState.Off;

            if (string.Compare(state, "on") == 0)
            {
                newInputState = InputState.On;
            }

            // A repeated report of the same level sends nothing, so only real transitions reach
            // the board.
            if (newInputState != m_CurrentInputState)
            {
                m_CurrentInputState = newInputState;

                int pushState = 0; // 0mute 1unmute
                // && binds tighter than ||, so the output is unmuted exactly when the pin level
                // matches PtlPushedState; for example, with PtlPushedState "off", the pin turning
                // on gives pushState 0 (mute).
                if ((m_CurrentInputState == InputState.On) && (string.Compare("on", PtlPushedState) == 0) ||
                    (m_CurrentInputState == InputState.Off) && (string.Compare("off", PtlPushedState) == 0))
                {
                     pushState = 1; // unmute
                }

                Dictionary<string, object> commands = new Dictionary<string, object>();
                commands.Add("PtlCurrentPushState", pushState);
                SendCommandsToDestination(commands);
            }
        }

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                // A null list means every setting that applies to the destination is sent; the
                // method rebuilds the list and calls itself once, and that call takes the else
                // branch.
                if (propNameList == null)
                {
                    // This constitutes all attributes applicable to the destination board

                    // lets rebuild the attribute list from scratch,
                    // let's do it in the same order as the elements are listed in the
                    // ListAttribute function (for convinience only)
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("Gain");
                    propNameList.AddPropertyName("DigitalGainDb");
                    propNameList.AddPropertyName("Ptl");
                    propNameList.AddPropertyName("PtlIo");
                    propNameList.AddPropertyName("PtlPushedState");
                    this.SetConfigToDestination(propNameList);
                }
                else
                {
                    // The family is read once and used to skip the PTL settings on G4S boards.
                    BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(this.BoardId);

                    VariantList ConfigList = new VariantList();

                    if (propNameList["Gain"] != null)
                    {
                        // Uses the Gain getter, so silent mode sends 0 instead of the stored gain.
                        ConfigList.Insert((uint)this.Gain, (uint)MediaProviderRpcAudioOutputConfig.GAIN);
                    }

                    if (this.HasDigitalGain() && propNameList["DigitalGainDb"] != null)
                    {
                        ConfigList.Insert((uint)this.DigitalGainDb, (uint)MediaProviderRpcAudioOutputConfig.DIGITAL_GAIN_DB);
                    }

                    if (propNameList["Ptl"] != null && family != BoardInfoBoardFamily.BOARD_FAMILY_G4S)
                    {
                        MediaProviderRpcAudioPtlMode ptl = MediaProviderRpcAudioPtlMode.PTL_MODE_NONE;
                        // "none" and "ptl" map to their modes; any other stored text leaves the
                        // mode at PTL_MODE_NONE.
                        if (string.Compare("none", this.Ptl) == 0)
                        {
                            ptl = MediaProviderRpcAudioPtlMode.PTL_MODE_NONE;
                        }
                        else if (string.Compare("ptl", this.Ptl) == 0)
                        {
                            ptl = MediaProviderRpcAudioPtlMode.PTL_MODE_PTL;
                        }
                        ConfigList.Insert((uint)ptl, (uint)MediaProviderRpcAudioOutputConfig.PTL_MODE);
                    }

                    // The push state depends on both PtlIo and PtlPushedState, so a change to
                    // either one resends it.
                    if ((propNameList["PtlIo"] != null) || (propNameList["PtlPushedState"] != null))
                    {
                        if (family != BoardInfoBoardFamily.BOARD_FAMILY_G4S)
                        {
                            if (propNameList["PtlIo"] != null)
                            {
                                // update input pin state
                                GetInputPinStateFromCache(this.PtlIo);
                            }

                            // Same rule as UpdateInputPinState, worked out from the cached level:
                            // On with "on" or Off with "off" gives 1 (unmute), and every other
                            // combination gives 0.
                            int pushState = 0; // Mute | output is off.
                            if (string.Compare(this.PtlPushedState, "on") == 0)
                            {
                                if (m_CurrentInputState == InputState.On)
                                {
                                    pushState = 1; // Input is on | output is on.
                                }
                            }
                            else if (m_CurrentInputState == InputState.Off)
                            {
                                pushState = 1; // Input is off | output is on.
                            }

                            ConfigList.Insert((uint)pushState, (uint)MediaProviderRpcAudioOutputConfig.PTL_PUSH_STATE);
                        }
                    }

                    // Nothing is sent when no listed setting applies to this board, for example
                    // when only DigitalGainDb is listed on a board without digital gain.
                    if (ConfigList.Count > 0)
                    {
                        this.DoConfigureOutput(ConfigList);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SendCommandsToDestination(Dictionary<string, object> Commands)
        {
            try
            {
                // Only the "PtlCurrentPushState" key is read; other keys are ignored, and a null
                // dictionary does nothing.
                if (Commands != null)
                {
                    BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(this.BoardId);

                    VariantList ConfigList = new VariantList();

                    // Update PTL push state.
                    object val;
                    bool isPushStateValid = Commands.TryGetValue("PtlCurrentPushState", out val);

                    if (isPushStateValid && (family != BoardInfoBoardFamily.BOARD_FAMILY_G4S))
                    {
                        // Convert.ToUInt32 accepts the boxed int 0 or 1 that UpdateInputPinState
                        // stores.
                        ConfigList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcAudioOutputConfig.PTL_PUSH_STATE);
                    }

                    if (ConfigList.Count > 0)
                    {
                        this.DoConfigureOutput(ConfigList);
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void DoConfigureOutput(VariantList ConfigList)
        {
            IntPtr pParam = IntPtr.Zero;
            IntPtr pResult = IntPtr.Zero;

            string errMessage = string.Empty;

            // check if this is an emulator board
            ConfigurationSettings configSettings = ConfigurationSettings.GetInstance();

            // On an emulator board no native call is made, and the method returns without error.
            if (configSettings.IsEmulator == false)
            {
                // Allocates a native stream for the parameters; every path below releases it
                // before the method ends.
                ConfigList.SerializeToUnmanaged(out pParam);


                // A non-zero return means the call failed; the result stream, when present, then
                // describes the failure.
                if (0 != OutputLibWrap.AudioOutputManagerConfigureOutput(this.m_UnmanagedInst,
                    this.RemoteCpu.BoardId,
                    this.RemoteCpu.CpuId,
                    this.BoardInput,
                    pParam,
                    ref pResult))
                {
                    if (IntPtr.Zero != pResult)
                    {
                        VariantList resultList = new VariantList();
                        resultList.DeserializeFromUnmanaged(pResult);

                        // Both streams are released right after the result is read, and the
                        // pointers are zeroed so that the cleanup below does not release them a
                        // second time.
                        if (pParam != IntPtr.Zero)
                        {
                            // Free the native stream
                            LibWrap.VariantListReleaseStream(pParam);
                            pParam = IntPtr.Zero;
                        }
                        if (pResult != IntPtr.Zero)
                        {
                            // Free the native stream
                            LibWrap.VariantListReleaseStream(pResult);
                            pResult = IntPtr.Zero;
                        }

                        // A single entry means the data could not be parsed; an empty result list
                        // leaves errMessage empty, and no exception is thrown.
                        if (1 == resultList.Count) // Error of some sort.
                        {
                            errMessage = "AudioOutputManagerConfigureOutput: Error in parsing data";
                        }
                        else if (resultList.Count > 1)
                        {
                            StringBuilder msg = new StringBuilder();
                            msg.AppendLine("Error on Parameters for AudioOutput " + this.Id  .ToString()+ " :");

                            // Each entry after the first names a failing parameter.
                            for (int i = 1; i < resultList.Count; i++)
                            {
                                Variant item = resultList[i];
                                // Each entry's Identifier is cast back to the configuration enum,
                                // so the message names the failing parameter, such as GAIN,
                                // together with its result code.
                                MediaProviderRpcAudioOutputConfig param = (MediaProviderRpcAudioOutputConfig)item.Identifier;
                                string paramName = param.ToString();

                                msg.AppendLine("\t" + paramName + " Code " + item.Result);
                            }

                            errMessage = msg.ToString();
                        }
                    }
                    else
                    {
                        errMessage = "AudioOutputManagerConfigureOutput: Error, did not make RPC call";
                    }
                }

                // Releases the streams on the paths that skipped the block above, including a zero
                // (success) return.
                if (pParam != IntPtr.Zero)
                {
                    // Free the native stream
                    LibWrap.VariantListReleaseStream(pParam);
                    pParam = IntPtr.Zero;
                }
                if (pResult != IntPtr.Zero)
                {
                    // Free the native stream
                    LibWrap.VariantListReleaseStream(pResult);
                    pResult = IntPtr.Zero;
                }

                // The error is thrown only after both native streams have been released.
                if (errMessage != string.Empty)
                {
                    throw new InvalidRangeException(errMessage);
                }
            }
        }

        public List<IAudioDecoder> AudioDecoderList
        {
            get
            {
                // Returns a snapshot copy taken under the lock, so callers can iterate it without
                // holding the lock, and changes to the copy do not affect the internal list.
                List<IAudioDecoder> tempAudioDecoderList = new List<IAudioDecoder>();
                lock (this)
                {
                    foreach (IAudioDecoder decoder in m_AudioDecoders)
                    {
                        tempAudioDecoderList.Add(decoder);
                    }
                }
                return tempAudioDecoderList;
            }
        }

        //
        // Overrides
        //

        public override string ToString()
        {
            // Matches ComponentName and FullName; the Gain, DigitalGainDb and CustomName setters
            // use it as the prefix for their validation attribute names.
            return "audiooutput_" + AudioOutputId;
        }
    }
}
