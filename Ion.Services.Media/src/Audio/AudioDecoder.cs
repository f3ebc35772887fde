/*
 * Holds one audio decoder's stored settings and sends its sampling rate to the decoder hardware
 * through the unmanaged output library. Each constructor fills m_ADConfiguration (loaded by id,
 * passed in, or created fresh from a template) and then calls RegisterDataObject, which publishes
 * the properties only when the decoder is linked to an audio output. That audio output is looked
 * up lazily from AudioOutputManagerService. It supplies the component name, the G711 sampling
 * override, and the board and CPU used for the native call. SetConfigToDestination serializes the
 * chosen properties, calls the native configure function, frees both unmanaged buffers and turns a
 * failure into an InvalidRangeException.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Audio
{
    public class AudioDecoder : DataObject, IAudioDecoder
    {
        /// <summary>
        /// Next id handed out by the constructor that creates a new configuration; it is shared by
        /// all instances, guarded by s_UniqueIdLockObject and raised by UpdateMaxUniqueId.
        /// </summary>
        private static Int32 s_Id = 1;

        // Board families whose decoders do not support 44.1 kHz
        private const BoardInfoBoardFamily LimitedSamplingFamilyA = BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR;
        private const BoardInfoBoardFamily LimitedSamplingFamilyB = BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM;

        protected AudioDecoderConfiguration m_ADConfiguration;
        protected IAudioOutput m_AudioOutput;
        /// <summary>
        /// Native handle passed through unchanged to
        /// OutputLibWrap.AudioOutputManagerConfigureDecoder; this class stores it but never frees
        /// it.
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;

        #region Constructors

        public AudioDecoder(IntPtr unmanagedInst, Int32 id)
        {
            m_UnmanagedInst = unmanagedInst;

            // Loads the stored configuration keyed by the id as text under the "AudioDecoder"
            // section; no audio output is set here, so it is found later through
            // AudioOutputUniqueId.
            m_ADConfiguration = (AudioDecoderConfiguration)Configuration.Retrieve(Convert.ToString(id), "AudioDecoder",
                typeof(AudioDecoderConfiguration), false);

            RegisterDataObject();
        }

        public AudioDecoder(IntPtr unmanagedInst, AudioDecoderConfiguration adConfiguration)
        {
            m_UnmanagedInst = unmanagedInst;
            m_ADConfiguration = adConfiguration;

            RegisterDataObject();
        }

        public AudioDecoder(IntPtr unmanagedInst, IAudioOutput ao, AudioDecoderConfiguration adConfiguration)
        {
            m_UnmanagedInst = unmanagedInst;
            m_AudioOutput = ao;
            m_ADConfiguration = adConfiguration;

            RegisterDataObject();
        }

        /// <summary>
        /// Builds a fresh configuration under a newly allocated id and links it to ao and
        /// internalId, copying only Sampling, Enabled and CustomName from adConfiguration; ao must
        /// not be null because its Id is read.
        /// </summary>
        public AudioDecoder(IntPtr unmanagedInst, IAudioOutput ao, AudioDecoderConfiguration adConfiguration, Int32 internalId)
        {
            m_UnmanagedInst = unmanagedInst;
            Int32 id;
            // Taking the id under the lock keeps two concurrent constructions, or a concurrent
            // UpdateMaxUniqueId, from ending up with the same value.
            lock (s_UniqueIdLockObject)
                id = s_Id++;

            m_AudioOutput = ao;
            m_ADConfiguration = Configuration.CreateNew(id.ToString(), "AudioDecoder",
                typeof(AudioDecoderConfiguration)) as AudioDecoderConfiguration;
            m_ADConfiguration["AudioOutputUniqueId"] = ao.Id;
            m_ADConfiguration["InternalId"] = internalId;
            m_ADConfiguration["Sampling"] = adConfiguration["Sampling"];
            m_ADConfiguration["Enabled"] = adConfiguration["Enabled"];
            m_ADConfiguration["CustomName"] = adConfiguration["CustomName"];

            RegisterDataObject();
        }

        private void RegisterDataObject()
        {
            // Set before the check below so the base data object has its backing configuration
            // whether or not the component gets registered.
            DataConfiguration = m_ADConfiguration;

            // Only a decoder whose stored AudioOutputUniqueId converts to a positive number is
            // registered; registration also reads FullName, which needs ReferencedAudioOutput to
            // resolve.
            if(this.AudioOutputUniqueId > 0)
            { 
                ComponentName = this.FullName;
                IncludeBoardId = true;
                AddPropertyRegInfo("Enabled");
                AddPropertyRegInfo("Sampling");
                AddPropertyRegInfo("Samplings");
                AddPropertyRegInfo("CustomName");
                ServiceManager.GetInstance().RegisterComponentAttributes(this);
            }
        }

        #endregion
        #region public properties

        public String FullName
        {
            get
            {
                // For an audio output whose AudioOutputId is 3 this yields "audiooutput_3.codec",
                // the same text ToString returns.
                return String.Format("audiooutput_{0}.codec", ReferencedAudioOutput.AudioOutputId);
            }
        }

        // Audio Output Unique Id
        public Int32 AudioOutputUniqueId { get { return Convert.ToInt32(m_ADConfiguration["AudioOutputUniqueId"]); } }

        // Track Id inside each Output
        public Int32 InternalId
        {
            get { return Convert.ToInt32(m_ADConfiguration["InternalId"]); }
            set { m_ADConfiguration["InternalId"] = value; }
        }

        [PropertyAttribute( ComponentAttributeName = "#.enabled",
            IsPublic = true,
            ReadAccess=IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = "AudioOutputManagerService")]
        public override Boolean Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sampling",
            PossibleValues = "SamplingPossibleValues", IsPossibleValuesDynamic = true,
            MeasuringUnit = "Hz",
            IsPublic = true,
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = "AudioOutputManagerService")]
        public Int32 Sampling
        {
            get
            {
                // This check overrides the stored value, so a decoder saved with 44100 still reads
                // 8000 on a G711 output, and SetConfigToDestination sends 8000 too.
                if (ReferencedAudioOutput.Codec.Equals("G711"))
                    return 8000; // otherwise, the trigged tone will be off-pitch 

                return Convert.ToInt32(m_ADConfiguration["Sampling"]);
            }
            set
            {
                // The value is compared as decimal text against the comma list: 16000 passes on
                // every board, 44100 throws on the two limited families, and 22050 always throws;
                // the G711 override does not apply to writes.
                String sampling = value.ToString();
                List<string> samplingList = new List<string>(SamplingPossibleValues.Split(','));

                if (!samplingList.Contains(sampling))
                    throw new Framework.InvalidRangeException();

                m_ADConfiguration["Sampling"] = value;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.samplings", MeasuringUnit = "Hz",
            IsPublic = false,
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = "AudioOutputManagerService",
            IsExportable = false)]
        public String Samplings
        {
            get { return SamplingPossibleValues; }
        }

        public String SamplingPossibleValues
        {
            get
            {
                String samplings = "8000,16000,32000,44100";
                // BoardId comes from the data object and is cast to the board enum to look up its
                // family.
                BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
                if (LimitedSamplingFamilyA == family || LimitedSamplingFamilyB == family)
                    samplings = "8000,16000,32000";

                return samplings;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.customname",
            MinSize = 0, MaxSize = 32,
            IsPublic = true,
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = "AudioOutputManagerService")]
        public String CustomName
        {
            get { return Convert.ToString(m_ADConfiguration["CustomName"]); }

            set
            {
                // The validation key is the ToString name plus ".customname", for example
                // "audiooutput_3.codec.customname".
                AttributeValidation.Validate(this, this.ToString()+ ".customname", value);
                m_ADConfiguration["CustomName"] = value;
            }
        }

        /// <summary>
        /// Moves the shared counter past an id already in use: with s_Id at 5, passing 7 sets it to
        /// 8, while passing 3 leaves it at 5, so later allocations do not repeat that id.
        /// </summary>
        static public void UpdateMaxUniqueId(Int32 newMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                if (newMaxUniqId >= s_Id)
                    s_Id = newMaxUniqId + 1;
            }
        }

        public IAudioOutput ReferencedAudioOutput
        {
            get
            {
                // The output is looked up once and then cached. If the service is unavailable, the
                // property returns null and the lookup is tried again on the next read; FullName,
                // Sampling and ToString dereference the result directly.
                if (m_AudioOutput == null)
                {
                    AudioOutputManagerService ms = (AudioOutputManagerService)ServiceManager.GetInstance().GetService(MediaServiceIdentifiers.AudioOutputManagerService);
                    if(ms != null)
                        m_AudioOutput = ms.GetAudioOutput(this.AudioOutputUniqueId);
                }
                
                return m_AudioOutput;
            }
        }
        #endregion
        #region public methods

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                // A null list is replaced by a list holding only Sampling, and the method calls
                // itself once with that list.
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("Sampling");
                    SetConfigToDestination(propNameList);
                }
                else
                {
                    VariantList inVariantList = new VariantList();

                    // Sampling is the only property forwarded; a list without it leaves
                    // inVariantList empty, and the native call is skipped.
                    if (propNameList["Sampling"] != null)
                        inVariantList.Insert((UInt32)Sampling);

                    if (inVariantList.Count > 0)
                    {
                        IntPtr pVariantList;
                        IntPtr pResultVariantList = IntPtr.Zero;
                        String exceptionDetails = String.Empty;

                        // On the emulator nothing is serialized or sent and no error is raised.
                        if (!ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            BoardInfoBoardCpuInfo boardInfo = ReferencedAudioOutput.RemoteCpu;
                            // The serialized buffer is unmanaged memory that is returned with
                            // LibWrap.VariantListReleaseStream further down.
                            inVariantList.SerializeToUnmanaged(out pVariantList);
                            if (OutputLibWrap.AudioOutputManagerConfigureDecoder(m_UnmanagedInst,
                                boardInfo.BoardId, boardInfo.CpuId,
                                ReferencedAudioOutput.BoardInput,
                                0,
                                pVariantList, ref pResultVariantList)
                                != (int) BoardInfoBoardError.BOARDINFO_BOARD_ERROR_SUCCEEDED)
                            {

                                // A failure without a result list is reported as the RPC not being
                                // made; with a result list, its entries are read into managed
                                // memory before both buffers are freed.
                                if (IntPtr.Zero != pResultVariantList)
                                {
                                    VariantList resultVariantList = new VariantList();
                                    resultVariantList.DeserializeFromUnmanaged(pResultVariantList);

                                    // Each pointer is zeroed right after release so the general
                                    // release after this block skips it and no buffer is freed
                                    // twice.
                                    if (pVariantList != IntPtr.Zero)
                                    {
                                        LibWrap.VariantListReleaseStream(pVariantList);
                                        pVariantList = IntPtr.Zero;
                                    }

                                    if (pResultVariantList != IntPtr.Zero)
                                    {
                                        LibWrap.VariantListReleaseStream(pResultVariantList);
                                        pResultVariantList = IntPtr.Zero;
                                    }

                                    // A single result entry is reported as a parsing error; with
                                    // more entries, every entry after the first is listed with its
                                    // decoder config identifier and result code.
                                    if(1 == resultVariantList.Count)
                                    {
                                        exceptionDetails = "AudioOutputManagerConfigureDecoder: Error in parsing data";
                                    }
                                    else if (resultVariantList.Count > 1)
                                    {
                                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                        sb.AppendLine("Error on Parameters for AudioDecoder " + this.Id.ToString() + " :");
                                        //detailed error

                                        using (var result = resultVariantList.GetEnumerator())
                                        {
                                            // Steps past the first entry, so only the following
                                            // entries appear in the detail message.
                                            result.MoveNext();
                                            while (result.MoveNext())
                                            {
                                                string decoderConfigValue = ((MediaProviderRpcAudioDecoderConfig)result.Current.Identifier).ToString();
                                                sb.AppendLine("\t" + decoderConfigValue + " Code " + result.Current.Result.ToString());
                                            }
                                        }

                                        exceptionDetails += sb.ToString();
                                    }
                                }
                                else
                                {
                                    exceptionDetails = "AudioOutputManagerConfigureDecoder: Error, did not make RPC call";
                                }
                            }

                            // Reached on success as well as on failure; these releases free
                            // whatever the failure branch above did not already free and zero.
                            if (pVariantList != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(pVariantList);
                                pVariantList = IntPtr.Zero;
                            }

                            if (pResultVariantList != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(pResultVariantList);
                                pResultVariantList = IntPtr.Zero;
                            }

                            // Detail text is only built on the failure paths; it is thrown here,
                            // after both buffers have been released.
                            if (exceptionDetails != String.Empty)
                            {
                                throw new Framework.InvalidRangeException(exceptionDetails);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Returns the same text as FullName; CustomName validation builds its key from this.
        /// </summary>
        public override string ToString()
        {
            return String.Format("audiooutput_{0}.codec", ReferencedAudioOutput.AudioOutputId);
        }
    }
}
