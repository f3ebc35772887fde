/*
 * Models one audio input channel of the audio input manager service and exposes its settings as
 * framework properties such as sampling, gain, compression, source and the push-to-talk set. Most
 * getters and setters act on m_audioCodecsHandler only when the parent's ExecutingContext is
 * Remote and the handler exists; otherwise they return a fallback value (0, null, an empty string
 * or a parsed possible value) and ignore writes. The Source setter is the main control path: it
 * switches the encoder source, picks a codec for the new source, restarts the HDMI bypass routine
 * and writes source, compression, sampling and gain back through UpdateConfigProperties.
 * UpdateInputPinState finds the pin that feeds this input and passes its owner's audio objects to
 * ValidateProperties, which refreshes the audio mode and the possible-value lists. P2P connection
 * lookups scan every input held by the parent service.
 */
using System;
using Ion.Framework;
using Ion.Framework.Actions;
using Ion.Framework.Collections;
using Ion.Framework.Generic;
using Ion.Framework.Library.SharedMemoryCommunication;
using Ion.Framework.Model;
using ION.SDK.Common;
using System.Collections.Generic;
using Ion.Framework.Onvif;
using Ion.Framework.Xml;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Onvif;
using Ion.Services.Ports.Common.Data;
using ION.Services.Media.Data;
using ION.Services.Media.Common;
using System.Linq;
using ION.SDK.Common.Helpers;
using Ion.Framework.Service;

namespace Ion.Services.Media.Audio
{
    public partial class AudioInput : DataObject, IAudioInput
    {
        /// <summary>
        /// Runs once before the type is first used and sets the shared static counter s_Id to 1, so
        /// all instances start from the same value.
        /// </summary>
        static AudioInput()
        {
            s_Id = 1;
        }

        public List<IAudioSource> AudioSourceList
        {
            get
            {
                // Returns the field itself rather than a copy, so callers that add or remove
                // sources change this input's list directly.
                return m_audioSourceList;
            }
        }

        public List<P2PAudioInputConnection> P2PConnectionList
        {
            get
            {
                return m_p2pConnectionList;
            }
        }

        public AudioInput(int id)
        {
            // The board input number is stored before Initialize runs, so Initialize and
            // RegisterDataObject can already see it.
            m_LocalBoardInput = id;

            Initialize();

            RegisterDataObject();
        }

        public AudioInput(AudioInputConfiguration aic)
        {
            // Sampling, Codec and Source are assigned through their property setters. That setter
            // logic therefore runs before Initialize and RegisterDataObject, and Sampling and
            // Codec only take effect when the parent is in the Remote context and a codecs handler
            // exists.
            m_LocalBoardInput = aic.LocalBoardInput;
            Sampling = aic.Sampling;
            Codec = aic.Codec;
            Source = aic.Source;

            Initialize();

            RegisterDataObject();
        }

        /// <summary>
        /// Appends without checking for duplicates, so adding the same connection twice makes it
        /// count twice in GetP2PConnectionCount.
        /// </summary>
        public virtual void AddP2PConnection(P2PAudioInputConnection conn)
        {
            m_p2pConnectionList.Add(conn);
        }

        /// <summary>
        /// Returns the first P2P connection held by any input of the parent service whose
        /// controlling board instance equals instanceName and whose controlling pin id equals the
        /// current state of one of that input's input pins. It returns null when the
        /// P2PConnectionData "Data" property is not a List of VariantList, or when nothing matches.
        /// </summary>
        public P2PAudioInputConnection GetP2PConnection(string instanceName)
        {
            var AudioInputConnectionsData = GetDataObject(Ion.Services.Media.ServicesNameList.AudioInputManagerService, "P2PConnectionData");

            List<Ion.Framework.Helpers.VariantList> Records = AudioInputConnectionsData.GetProperty("Data") as List<Ion.Framework.Helpers.VariantList>;
            if (Records != null)
            {

                // The scan covers every AudioInput in the parent's AudioInputList, not only this
                // one, so a connection can be returned from a sibling input.
                foreach (AudioInput Input in m_parent.AudioInputList)
                {
                    if (Input.P2PConnectionList.Count > 0)
                    {

                        for (int i = 0; i < Input.P2PConnectionList.Count; i++)
                        {

                            // Check for matching Input Pins
                            List<string> inputPinNames = Input.GetInputPinNames() as List<string>;
                            foreach (string inputPinName in inputPinNames)
                            {
                                // GetInputPin is checked for null before its CurrentState is read.
                                // A pin name with no pin object is skipped, not treated as a
                                // mismatch.
                                if ((string)Input.P2PConnectionList[i].ControllingBoard.Instance == instanceName && Input.GetInputPin(inputPinName) != null && Input.P2PConnectionList[i].ControllingBoard.AudioInputPinID == Input.GetInputPin(inputPinName).CurrentState)
                                {
                                    return Input.P2PConnectionList[i]; ;
                                }
                            }
                        }
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Counts only the connections controlled from another instance. For example, with three
        /// connections of which one has ControllingBoard.Instance equal to
        /// Owner.Owner.InstanceName, the result is 2.
        /// </summary>
        public int GetP2PConnectionCount()
        {
            return P2PConnectionList.FindAll(delegate(P2PAudioInputConnection connection)
            {
                return (string)connection.ControllingBoard.Instance != this.Owner.Owner.InstanceName;
            }).Count;
        }

        /// <summary>
        /// For each user collection on the input pin, it refreshes the cached pin state. When the
        /// input is enabled, it also finds the source pin wired to that collection's input pin and
        /// validates this input against the audio objects of that pin's owner.
        /// base.UpdateInputPinState always runs last, even when there is no collection list.
        /// </summary>
        public void UpdateInputPinState(string state)
        {
            List<Ion.Services.Ports.Common.Data.UserCollectionInfo> uciList = GetInputPinUCInfo() as List<Ion.Services.Ports.Common.Data.UserCollectionInfo>;
            if (uciList != null)
            {
                foreach (Ion.Services.Ports.Common.Data.UserCollectionInfo uci in uciList)
                {
                    // The cache is read for every collection, even when the input is disabled and
                    // no validation follows.
                    GetInputPinStateFromCache(uci.CollectionName);

                    if (this.Enabled)
                    {
                        SourcePin source = Owner.Owner.Owner.Owner.AudioSourcePins.FindByRemoteDestinationPin(uci.InputPin) as SourcePin;
                        if (source == null)
                        {
                            // Local source pins are searched first. Only when none matches are the
                            // P2P source pins of all boards searched, and the first match found is
                            // used.
                            List<P2PSourcePin> p2pSource = Owner.Owner.Owner.Owner.P2PAudioSourcePins.AudioFindByRemoteDestinationPinForAllBoards(uci.InputPin) as List<P2PSourcePin>;

                            if ((p2pSource != null) && (p2pSource.Count > 0))
                                source = p2pSource[0];
                        }

                        if (source != null)
                        {
                            // Only sources owned by an IAudioOutput have audio objects to validate
                            // against. Any other kind of owner is passed over without action.
                            IAudioOutput Owner = source.Owner as IAudioOutput;
                            if (Owner != null)
                            {
                                ValidateProperties(Owner.AudioObjects);
                            }
                        }
                    }
                }
            }

            base.UpdateInputPinState(state);
        }

        /// <summary>
        /// Updates the audio mode from the source document and, if any of the five possible-value
        /// lists in the document differs from the matching audio input object, rewrites all five.
        /// It does nothing when the input is disabled, when audioInputObjects is null, or when no
        /// object matches this input's AudioInputId.
        /// </summary>
        public void ValidateProperties(IAudioInputObjects audioInputObjects)
        {
            if (this.Enabled && audioInputObjects != null)
            {

                // The XML document is built from the whole Data payload, and every XPath test
                // below runs against it.
                Ion.Framework.XmlDoc doc = new Ion.Framework.XmlDoc(audioInputObjects.Data);

                // Retrieve all audio input objects indexed by their audio input pin ids
                IAudioInputObject atm = audioInputObjects.FindByInputPinID(this.AudioInputId) as IAudioInputObject;

                if (atm != null)
                {
                    try
                    {

                        // Activate this link (AudioInput audiomode property) if the pin state of the source is talkonly
                        if (doc.XPathExists("/data/" + ServicesNameList.AudioInputManagerService + "/property[@name=\"audiomode\"]" + "[@value=\"talkonly\"]"))
                        {
                            // In talk-only mode the push-to-talk state is forced to "off". That
                            // setter only pushes the change to the codecs handler when the value
                            // actually changes.
                            m_audioMode = Ion.Framework.Helpers.PropertyHelper.ToPropertyValue<Ion.Services.Media.Common.AudioMode>(ServicesNameList.AudioInputManagerService, "audiomode", "talkonly").Value as Ion.Services.Media.Common.AudioMode;
                            // Since PTT Push State is false, the PTT stuff will be turned off
                            PttPushedState = "off";
                        }
                        else
                        {
                            // The audio mode is updated on every call, even when the early return
                            // below skips the possible-value refresh.
                            m_audioMode = Ion.Framework.Helpers.PropertyHelper.ToPropertyValue<Ion.Services.Media.Common.AudioMode>(ServicesNameList.AudioInputManagerService, "audiomode", "default").Value as Ion.Services.Media.Common.AudioMode;
                        }

                        // Get out here if there are no changes and the audio input source is enabled.
                        if (!
                            (
                                // Find out if the possible values of the audio source doc are different from those of the audio input object
                                doc.XPathExists("/data/audioinputmanager/property[@name=\"samplingpossiblevalues\"]" + "[@value!=\"" + atm.Samplings + "\"]") ||
                                doc.XPathExists("/data/audioinputmanager/property[@name=\"codecpossiblevalues\"]" + "[@value!=\"" + atm.Codecs + "\"]") ||
                                doc.XPathExists("/data/audioinputmanager/property[@name=\"sourcepossiblevalues\"]" + "[@value!=\"" + atm.InputTypeList + "\"]") ||
                                doc.XPathExists("/data/audioinputmanager/property[@name=\"pttpossiblevalues\"]" + "[@value!=\"" + atm.PttPossibleValues + "\"]") ||
                                doc.XPathExists("/data/audioinputmanager/property[@name=\"pttiopossiblevalues\"]" + "[@value!=\"" + atm.PttIoPossibleValues + "\"]")
                            )
                        )
                        {
                            return;
                        }

                        // Set audio possible values with updated settings

                        SetProperty(ServicesNameList.AudioInputManagerService, "samplingpossiblevalues", atm.Samplings, 2, null, null, false);
                        // All five lists are rewritten together once any one of them differs, so
                        // they stay consistent with the same audio input object.
                        SetProperty(ServicesNameList.AudioInputManagerService, "codecpossiblevalues", atm.Codecs, 2, null, null, false);
                        SetProperty(ServicesNameList.AudioInputManagerService, "sourcepossiblevalues", atm.InputTypeList, 2, null, null, false);
                        SetProperty(ServicesNameList.AudioInputManagerService, "pttpossiblevalues", atm.PttPossibleValues, 2, null, null, false);
                        SetProperty(ServicesNameList.AudioInputManagerService, "pttiopossiblevalues", atm.PttIoPossibleValues, 2, null, null, false);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Forwards the property names to UpdateConfigProperties under the audio input manager
        /// service name, so callers do not need to supply the service themselves.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            UpdateConfigProperties(ServicesNameList.AudioInputManagerService, propNameList);
        }

        /// <summary>
        /// Sends the command dictionary to the audio input manager service through SendCommands.
        /// </summary>
        public void SendCommandsToDestination(Dictionary<string, object> Commands)
        {
            SendCommands(ServicesNameList.AudioInputManagerService, Commands);
        }

        /// <summary>
        /// Converts ConfigList into component properties and sends a ConfigureAudioInput remote
        /// call for each matching entry in m_AudioInputList. An entry matches when it is supported,
        /// its BoardInput equals this input's board input, and its instance name is the audio input
        /// manager service. The loop stops at the first call that returns a non-null reply.
        /// </summary>
        private void DoConfigureInput(Ion.Framework.Helpers.VariantList ConfigList)
        {
            Ion.Services.Media.Data.AudioInputInfo AudioInputManagerConfig = new Ion.Services.Media.Data.AudioInputInfo();

            // The properties are built once before the loop, and the same array is sent with every
            // remote call.
            Ion.Framework.Components.ComponentProperty[] audioInputProperties = AudioInputManagerConfig.RecordsProperties(ConfigList);

            Ion.Framework.Comm.MessageClient AudioMessageClient;
            try
            {
                AudioMessageClient = new Ion.Framework.Comm.MessageClient();
                for (int c = 0; c < m_AudioInputList.Count; c++)
                {
                    Ion.Services.Media.Data.AudioInputInfo tempAudioInput = m_AudioInputList[c] as Ion.Services.Media.Data.AudioInputInfo;
                    if (tempAudioInput.SupportedAudioInput && 
                        tempAudioInput.BoardInput == m_LocalBoardInput && 
                        tempAudioInput.InstanceName == Ion.Services.Media.ServicesNameList.AudioInputManagerService)
                    {

                        UInt32 timeout = 100000;
                        // The timeout starts at 100000 and is raised only when property 29 exceeds
                        // it. For example, a value of 150000 gives a timeout of 150100, while a
                        // value of 5000 leaves it at 100000.
                        if (timeout < Convert.ToUInt32(audioInputProperties[29].Value)) timeout = (uint)(Convert.ToUInt32(audioInputProperties[29].Value) + 100);
                        // The call targets the local full name of the audio input manager service.
                        // A null reply lets the loop try the next matching entry.
                        Ion.Services.Media.Data.AudioInputInfo audioInputInfo = (Ion.Services.Media.Data.AudioInputInfo)AudioMessageClient.RemoteCall(Ion.Framework.Helpers.ComponentHelper.MakeFullName(ServicesNameList.AudioInputManagerService, "local"), Ion.Services.Media.Actions.ActionNameList.ConfigureAudioInput, audioInputProperties, timeout);
                        if (audioInputInfo != null)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public bool Created { get; set; }

        /// <summary>
        /// Read-only here. This type exposes no setter for the value.
        /// </summary>
        public String AudioInputId
        {
            get
            {
                return m_audioInputId;
            }
        }

        public int BoardInput
        {
            get
            {
                return m_LocalBoardInput;
            }
        }

        [Property(ComponentAttributeName = "#.enabled", IsPublic = true, IsExportable = false)]
        public override bool Enabled
        {
            get
            {
                // Enabled is held by the parent AudioInputManagerService, not by this object.
                // Every AudioInput with the same parent reads and writes the same flag.
                return ((AudioInputManagerService)m_parent).Enabled.Value;
            }
            set
            {
                ((AudioInputManagerService)m_parent).Enabled.Value = value;
            }
        }

        [Property(ComponentAttributeName = "#.id", IsPublic = false, ReadOnly = true)]
        public override int Id
        {
            get
            {
                return m_Id;
            }
        }

        [Property(ComponentAttributeName = "#.sampling",
            IsPublic = true,
            MeasuringUnit = "Hz",
            PossibleValues = "SamplingPossibleValues",
            IsPossibleValuesDynamic = true)]
        public int Sampling
        {
            // Returns the codecs handler's sampling rate only in the Remote context. Otherwise it
            // returns 0, and the setter ignores the value.
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                        return this.m_audioCodecsHandler.CodecsHandlerSamplingRate;
                }

                return 0;
            }

            set
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                        this.m_audioCodecsHandler.CodecsHandlerSamplingRate = value;
                }
            }
        }

        [Property(ComponentAttributeName = "#.samplings",
            IsPublic = true,
            MeasuringUnit = "Hz",
            ReadOnly = true)]
        public string Samplings
        {
            // Lists the handler's sampling rates in the Remote context and returns null otherwise.
            // ValidateProperties compares this kind of list with the samplingpossiblevalues
            // property.
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                        return this.m_audioCodecsHandler.CodecsHandlerSamplingRates;
                }

                return null;
            }
        }

        /// <summary>
        /// This is the member named by the PossibleValues setting on Sampling. It returns null
        /// outside the Remote context or when the handler has no rate list.
        /// </summary>
        private string SamplingPossibleValues
        {
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                    {
                        if (this.m_audioCodecsHandler.CodecsHandlerSamplingRates != null)
                        {
                            return this.m_audioCodecsHandler.CodecsHandlerSamplingRates;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Named by the Gain attribute's IsAttributeActiveProperty. It is true only when the input
        /// is enabled, the context is Remote, and a handler exists that reports gain support.
        /// </summary>
        public bool HasGain()
        {
            return this.Enabled && (m_parent.ExecutingContext == MethodContext.Remote) && m_audioCodecsHandler != null && m_audioCodecsHandler.HasGain;
        }

        /// <summary>
        /// The attribute limits gain to the range 0 through 20. Outside the Remote context the
        /// getter returns 0, and writes are dropped.
        /// </summary>
        [Property(ComponentAttributeName = "#.gain", MinValue = 0, MaxValue = 20, IsPublic = true, IsAttributeActiveProperty = "HasGain")]
        public int Gain
        {
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                        return this.m_audioCodecsHandler.CodecsHandlerGain;
                }

                return 0;
            }

            set
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                        this.m_audioCodecsHandler.CodecsHandlerGain = value;
                }
            }
        }

        [Property(ComponentAttributeName = "#.compression",
            IsPublic = true,
            IsPossibleValuesDynamic = true,
            PossibleValues = "CodecPossibleValues")]
        public AudioCodecType Codec
        {
            // Outside the Remote context, or without a handler, the codec is parsed with
            // EnumHelper.Parse from the value array of the service's codecpossiblevalues property
            // instead of being read from the handler.
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (m_audioCodecsHandler != null)
                        return m_audioCodecsHandler.CodecsHandlerType;
                }

                return (AudioCodecType)Ion.Framework.Helpers.EnumHelper.Parse(
                    Ion.Framework.Helpers.ComponentHelper.MakeFullName(Ion.Services.Media.ServicesNameList.AudioInputManagerService, "compression"),
                    Ion.Framework.Helpers.PropertyHelper.GetProperty(Ion.Framework.Helpers.ComponentHelper.MakeFullName(Ion.Services.Media.ServicesNameList.AudioInputManagerService, "codecpossiblevalues"), "value").Value as string[], 0);
            }

            set
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                    {
                        this.m_audioCodecsHandler.CodecsHandlerType = value;
                    }
                }
            }
        }
        /// <summary>
        /// This is the member named by Codec's PossibleValues setting. It returns null unless a
        /// handler in the Remote context has a codec type list.
        /// </summary>
        private string CodecPossibleValues
        {
            get
            {

                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                    {
                        if (this.m_audioCodecsHandler.CodecsHandlerCodecTypes != null)
                        {
                            return this.m_audioCodecsHandler.CodecsHandlerCodecTypes;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Separate from Codec: this reads and writes the handler's CurrentCodec, while Codec reads
        /// and writes CodecsHandlerType. The Source setter compares the two to decide whether the
        /// codec must be re-chosen.
        /// </summary>
        public AudioCodecType CurrentEncodedingCodec
        {
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (m_audioCodecsHandler != null)
                        return m_audioCodecsHandler.CurrentCodec;
                }

                return (AudioCodecType)Ion.Framework.Helpers.EnumHelper.Parse(
                    Ion.Framework.Helpers.ComponentHelper.MakeFullName(Ion.Services.Media.ServicesNameList.AudioInputManagerService, "compression"),
                    Ion.Framework.Helpers.PropertyHelper.GetProperty(Ion.Framework.Helpers.ComponentHelper.MakeFullName(Ion.Services.Media.ServicesNameList.AudioInputManagerService, "codecpossiblevalues"), "value").Value as string[], 0);
            }
            set
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.m_audioCodecsHandler != null)
                    {
                        this.m_audioCodecsHandler.CurrentCodec = value;
                    }
                }
            }
        }

        /// <summary>
        /// The Source setter is the main control path. It updates the encoder state, chooses a
        /// codec for the new source, restarts the HDMI bypass routine, stores the value and pushes
        /// the current audio settings to the server.
        /// </summary>
        [Property(ComponentAttributeName = "#.source",
            IsPublic = true,
            PossibleValues = "SourcePossibleValues",
            IsPossibleValuesDynamic = true,
            IsAttributeActiveProperty = "HasHdmiInput")]
        public String Source
        {
            get
            {
                return m_Source;
            }

            set
            {
                // The sync-state and encoder steps run only when m_m3110_2_enabled is set. They
                // also supply m_audioSampleRate, which is read later in the case 2 branch.
                if (m_m3110_2_enabled == true)
                {

                    // Compares the new value with the five characters starting at index 9 of the
                    // InputTypeList string. An InputTypeList shorter than 14 characters makes
                    // Substring throw before any state changes.
                    if (value == this.GetProperty("InputTypeList").StringValue.Substring(9, 5))
                    {
                        this.Audio_3110_SyncState = 0;
                        // The sync update counter is written under a lock on this instance, so
                        // other code that locks the same object sees a consistent value.
                        lock (this)
                        {
                            this.m_SyncStateUpdateCount = -1;
                        }
                    }
                    else
                    {
                        this.Audio_3110_SyncState = 3;
                        lock (this)
                        {
                            this.m_SyncStateUpdateCount = 0;
                        }
                    }

                    try
                    {
                        // The encoder control switches its source and writes the resulting sample
                        // rate into m_audioSampleRate through the out parameter.
                        if (this.m_encoderControl != null)
                            m_encoderControl.MoxaSwitchAudioEncoderSource(value, out m_audioSampleRate);
                    }
                    catch (Exception MoxaSwitchException)
                    {
                        // A failed switch is recorded in m_MoxaException and logged, but the
                        // setter carries on. The codec selection and the store below still happen.
                        m_MoxaException = true;
                        m_parent.Log("Moxa - AudioInput=" + m_Id + ",Source=" + value + ",Exception=" + MoxaSwitchException.Message);
                    }
                }

                // bHdmiSource decides both the codec branch and whether the bypass routine is
                // restarted.
                bool bHdmiSource = (value == m_possibleInput.H);

                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (this.GetProperty("Codec") != null)
                    {
                        // Codec is re-chosen only for the source equal to m_possibleInput.H, when
                        // m_hdmiCoding is not -1 and Codec differs from CurrentEncodedingCodec.
                        // For example, m_hdmiCoding 1 selects PCM24, and any value other than 0, 1
                        // or 2 falls back to PCM16.
                        if (bHdmiSource && m_hdmiCoding != -1 && Codec != CurrentEncodedingCodec)
                        {
                            switch (m_hdmiCoding)
                            {
                                case 0:
                                    if (Codec != AudioCodecType.PCM16)
                                    {
                                        Codec = AudioCodecType.PCM16;
                                    }
                                    break;
                                case 1:
                                    if (Codec != AudioCodecType.PCM24)
                                    {
                                        Codec = AudioCodecType.PCM24;
                                    }
                                    break;
                                case 2:
                                    // This branch first aligns Sampling with the rate returned by
                                    // the encoder switch. It then picks LPCM when the
                                    // supported-codec string contains "LPCM", and PCM16 otherwise.
                                    if (Sampling != m_audioSampleRate)
                                    {
                                        Sampling = this.m_audioSampleRate;
                                    }
                                    // Codecs is a single string, so Contains here is a substring
                                    // match, not a lookup in a list.
                                    if (Codecs.Contains(AudioCodecType.LPCM.ToString()))
                                    {
                                        if (Codec != AudioCodecType.LPCM)
                                        {
                                            Codec = AudioCodecType.LPCM;
                                        }
                                    }
                                    else
                                    {
                                        if (Codec != AudioCodecType.PCM16)
                                        {
                                            Codec = AudioCodecType.PCM16;
                                        }
                                    }
                                    break;
                                default:
                                    if (Codec != AudioCodecType.PCM16)
                                    {
                                        Codec = AudioCodecType.PCM16;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // For any other source, Codec follows CurrentEncodedingCodec, but only
                            // when that codec appears in the supported string and is not None.
                            if (Codecs.Contains(CurrentEncodedingCodec.ToString()) && CurrentEncodedingCodec != Ion.Services.Media.Common.AudioCodecType.None)
                            {
                                Codec = CurrentEncodedingCodec;
                            }
                        }
                    }


                    if (this.HdmiBypassController != null)
                    {
                        // The bypass routine is always stopped first and is started again only for
                        // the H source. Switching away from that source therefore leaves it
                        // stopped.
                        this.HdmiBypassController.StopRoutine();
                        if (bHdmiSource)
                        {
                            this.HdmiBypassController.StartRoutine();
                        }
                    }
                }

                // The field is assigned after the codec choice, so Source still returns the old
                // value while the steps above run.
                m_Source = value;

                // store data to server
                PropertyList propertyList = new PropertyList();
                propertyList.PropertyInfos.Add(new Ion.Framework.PropertyInfo("source", value));
                // Compression, sampling and gain are read back after the codec choice, so the
                // server receives the values just applied. Outside the Remote context these are
                // the fallback values.
                propertyList.PropertyInfos.Add(new Ion.Framework.PropertyInfo("compression", Codec.ToString()));
                propertyList.PropertyInfos.Add(new Ion.Framework.PropertyInfo("sampling", Sampling));
                propertyList.PropertyInfos.Add(new Ion.Framework.PropertyInfo("gain", Gain));
                UpdateConfigProperties(ServicesNameList.AudioInputManagerService, propertyList.Data);
            }
        }

        /// <summary>
        /// This is the member named by the Source attribute's PossibleValues setting. It reuses the
        /// slash-joined InputTypeList.
        /// </summary>
        private string SourcePossibleValues
        {
            get
            {
                return InputTypeList;
            }
        }

        [Property(ComponentAttributeName = "#.hdmistatus",
            IsPublic = true,
            ReadOnly = true,
            IsAttributeActiveProperty = "HasHdmiInput")]
        public string HdmiStatus
        {
            get
            {
                return m_hdmistatus;
            }
        }

        /// <summary>
        /// Finds the last input in the parent's list whose Source equals m_possibleInput.H. The
        /// result is true only when such an input exists, this input's BoardInput is not 15, the
        /// remote environment's FPGA version is at least 238, and that selected input's HdmiStatus
        /// is "on".
        /// </summary>
        public bool HasHdmiInput()
        {
            AudioInput selected_input = null;
            List<Ion.Framework.Generic.IDataObject> inputList = m_parent.m_AudioInputList;

                foreach (AudioInput input in inputList)
                {
                    // The loop does not stop at a match, so when several inputs use that source,
                    // the last one in list order decides.
                    if (input.Source == m_possibleInput.H) selected_input = input;
                }

                return selected_input != null && this.BoardInput != 15 && IonRemoteEnvironment.FpgaVersion >= 238 && selected_input.HdmiStatus == "on";
            }

        [Property(ComponentAttributeName = "#.inputtypelist",                IsPublic = false,
 ReadOnly = true, IsExportable = false)]
        public string InputTypeList
        {
            get
            {
                // Joins the first three port names for this input's handler, each preceded by "/".
                // For example, the names a, b and c give "/a/b/c". Fewer than three names makes
                // the indexer throw, and names beyond the third are ignored.
                List<string> inputTypeList = m_parent.corePorts.GetInputPortsForHandler(m_InputPortHandlerName);
                string inputTypeString = "/" + inputTypeList[0] + "/" + inputTypeList[1] + "/" + inputTypeList[2];
                return inputTypeString;
            }
        }

        [Property(ComponentAttributeName = "#.inputtype",                IsPublic = false,
 ReadOnly = true, IsExportable = false)]
        public string InputType
        {
            get
            {
                return m_possibleInput.I;
            }
        }

        [Property(ComponentAttributeName = "#.codecs",                IsPublic = false,
 ReadOnly = true, IsExportable = false)]
        public string Codecs
        {
            get
            {
                // Returns the handler's supported codec string in the Remote context and an empty
                // string otherwise. With an empty string, every Contains check in the Source
                // setter fails.
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (m_audioCodecsHandler != null)
                        return m_audioCodecsHandler.CodecsHandlerSupportedCodecsString;
                }

                return "";
            }


        }

        [Property(ComponentAttributeName = "#.connectiontype",                IsPublic = false,
 ReadOnly = true, IsExportable = false)]
        public string ConnectionType
        {
            get
            {
                // Returns the handler's connection-type possible values in the Remote context and
                // an empty string otherwise.
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (m_audioCodecsHandler != null)
                        return m_audioCodecsHandler.CodecsHandlerConnectionTypePossibleValues;
                }

                return "";
            }

        }

        [Property(ComponentAttributeName = "#.audiomode",         PossibleValues = "talkonly",
         IsAttributeActiveProperty = "PttAvailable",                IsPublic = false,
 ReadOnly = true)]
        public AudioMode AudioMode
        {
            // m_audioMode is set by ValidateProperties, either to talkonly or to default,
            // depending on the source document.
            get
            {
                return m_audioMode;
            }

        }

        [Property(ComponentAttributeName = "#.ptt",
            IsPublic = true,
            IsAttributeActiveProperty = "PttAvailable",
            IsPossibleValuesDynamic = true,
            PossibleValues = "PttPossibleValues")]
        public string Ptt
        {
            // Ptt reads the same state as PttPushedState.
            get
            {
                return PttPushedState;
            }

            set
            {

            }
        }

        /// <summary>
        /// Exposed publicly so that ValidateProperties can compare the handler's push-to-talk types
        /// with the document. It returns an empty string outside the Remote context or without a
        /// handler.
        /// </summary>
        public string PttPossibleValues
        {
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (m_audioCodecsHandler != null)
                        return m_audioCodecsHandler.CodecsHandlerPttTypesPossibleValues;
                }

                return "";
            }


        }

        [Property(ComponentAttributeName = "#.pttio",
            IsPublic = true,
            IsAttributeActiveProperty = "PttAvailable",
            IsPossibleValuesDynamic = true,
            PossibleValues = "PttIoPossibleValues")]
        public string PttIo
        {
            // Returns the stored polarity held in m_pttPolarity.
            get
            {
                return m_pttPolarity;
            }


            set
            {

            }
        }

        /// <summary>
        /// Works the same way as PttPossibleValues, but returns the handler's polarity values.
        /// </summary>
        public string PttIoPossibleValues
        {
            get
            {
                if (m_parent.ExecutingContext == MethodContext.Remote)
                {
                    if (m_audioCodecsHandler != null)
                        return m_audioCodecsHandler.CodecsHandlerPolPossibleValues;
                }

                return "";
            }


        }

        [Property(ComponentAttributeName = "#.pttpushedstate",
            IsPublic = true,
            PossibleValues = "on,off",
            IsAttributeActiveProperty = "PttAvailable")]
        public string PttPushedState
        {
            get
            {
                return m_pttPushedState;
            }


            set
            {
                // Writing an unchanged value does nothing, so the handler is only written when the
                // state actually changes.
                if (m_pttPushedState != value)
                {
                    // The field is updated before the handler write. If the handler throws, the
                    // new state is kept and the error is only logged.
                    m_pttPushedState = value;

                    try
                    {
                        // Writing PTT IO value based off current state. 

                        if (m_parent.ExecutingContext == MethodContext.Remote)
                        {
                            if (m_audioCodecsHandler != null)
                                m_audioCodecsHandler.CodecsHandlerPttIoState = m_pttPushedState;
                        }
                    }
                    catch (Exception pttex)
                    {
                        m_parent.Log("AudioInput PTT Msg=" + pttex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Named by the IsAttributeActiveProperty setting of the push-to-talk attributes. Unlike
        /// HasGain, it does not check the execution context, only that the input is enabled and the
        /// handler reports push-to-talk support.
        /// </summary>
        public bool PttAvailable()
        {
            return this.Enabled && m_audioCodecsHandler != null && m_audioCodecsHandler.PTTAvailable;
        }

        [Property(ComponentAttributeName = "#.loopback",                IsPublic = false
)]
        public bool Loopback
        {
            get
            {
                return m_loopback;
            }

            set
            {
                m_loopback = value;
            }
        }

        /// <summary>
        /// The attribute allows reads only from the local side, writes from both local and remote,
        /// and a length from 0 to 32 characters.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.customname",
            IsPublic = true,
            ReadAccess = (int)ServiceAccessType.LocalOnly,
            WriteAccess = (int)ServiceAccessType.LocalAndRemote,
            MinSize = 0,
            MaxSize = 32,
            IsExportable = true
            )]
        public string CustomName
        {
            get
            {
                return m_customName;

            }
            set
            {
                m_customName = value;

                // The backing field and the framework property named CustomName are both updated.
                // The property write is wrapped in one data transaction between
                // BeginDataTransaction and EndDataTransaction.
                this.BeginDataTransaction();
                IonProperty<string> CustomName;
                CustomName = (IonProperty<string>)this.GetProperty("CustomName");
                CustomName.Value = value;
                this.EndDataTransaction();
            }
        }

        /// <summary>
        /// Adds to the same list that AudioSourceList returns, with no check for duplicates.
        /// </summary>
        public void AddAudioSource(AudioSource AudioSource)
        {
            this.AudioSourceList.Add(AudioSource);
        }

        /// <summary>
        /// Builds the exported pin name from this input's id. For example, m_Id 3 gives "V_3:0". It
        /// then asks the parent's owner for that pin's exported object. A result of another type
        /// makes the cast throw, while null is returned as null.
        /// </summary>
        public AudioSource GetAudioSource()
        {
            string pinName = String.Format("V_{0}:0", this.m_Id);
            return (AudioSource)m_parent.Owner.GetAudioSourcePinExportedObject(pinName);
        }

        /// <summary>
        /// Formats the id, remote, board and local board input fields. For example, m_Id 2 with
        /// m_LocalBoardInput 5 gives "AudioInput[2] ... Local [5]".
        /// </summary>
        public override string ToString()
        {
            return String.Format("AudioInput[{0}] Remote [{1}] Board [{2}] Local [{3}]",
                                 this.m_Id, this.m_Remote, this.m_Board, this.m_LocalBoardInput);
        }
    }
}
