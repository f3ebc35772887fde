/*
 * Defines the audio source data object that the media service exposes for an audio input. It is a
 * DataObject keyed by its configuration Id, and its properties carry PropertyAttribute metadata
 * that maps each one to a "#."-prefixed component attribute of AudioInputManagerService on the
 * "media" HTTP service, with access level, exportability and value limits. Constructors pass the
 * Id to the base class; the configuration-based ones then run Initialize, and the one taking an
 * AudioInput rejects a null input first. Get-only auto properties are never assigned here, so they
 * report their type defaults; computed members return fixed 0 or null, and the void methods return
 * with no effect.
 */
using System;

using Ion.Common;
using Ion.Framework.Service;
using Ion.Framework;
using Ion.Framework.Directory;
using Ion.Framework.Utilities;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Core;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    /// Audio Source data object definition 
    /// </summary>
    public class AudioSource : DataObject, Ion.Services.Media.IAudioSource
    {
        #region Constructors
        /// <summary>
        /// Builds the object from a bare Id only; unlike the other two constructors it does not
        /// call Initialize.
        /// </summary>
        public AudioSource(int id)
            : base(id)
        {
        }

        /// <summary>
        /// asConfiguration is dereferenced in the base call, so a null configuration throws
        /// NullReferenceException before this body runs; Initialize runs after the base constructor
        /// has set the Id.
        /// </summary>
        public AudioSource(AudioSourceConfiguration asConfiguration)
            : base(asConfiguration.Id)
        {
            Initialize();
        }

        public AudioSource(AudioInput ai, AudioSourceConfiguration asConfiguration, bool IsFromDefault)
            : base(asConfiguration.Id)
        {
            // This check runs after base(asConfiguration.Id), so a null configuration fails
            // earlier with NullReferenceException; only a null AudioInput reaches this
            // BaseAppException, and Initialize is then skipped.
            if (ai == null)
                throw new BaseAppException("Failed to create audio source object - AudioInput is null");
            Initialize();
        }

        /// <summary>
        /// Adds this object to the shared registry under its Id unless an entry with that Id
        /// already exists, so repeated calls for one Id register it once.
        /// </summary>
        private void RegisterDataObject()
        {
            // The null test comes first and short-circuits, so IsDataObjectExist is never called
            // on a missing table; a missing table counts as not registered and registration goes
            // ahead.
            if (UniqueIdToDataObjectTable == null ||
                UniqueIdToDataObjectTable.IsDataObjectExist(Id) == false)
            {
                RegisterDataObject(this);
            }
        }

        #endregion Constructors


        #region Private members

        /// <summary>
        /// Private method containing initialization code. Used by constructor.
        /// </summary>
        private void Initialize()
        {
        }

        /// <summary>
        /// Creates stream monitor object for the audio source object
        /// </summary>
        private void CreateStreamMonitor()
        {
        }

        /// <summary>
        /// Removes stream monitor object for the audio source object
        /// </summary>
        private void DeleteStreamMonitor()
        {
        }

        #endregion Private members

        /// <summary>
        /// Returns immediately; it releases nothing and changes no state.
        /// </summary>
        public void Shutdown()
        {
        }

        #region Properties

        /// <summary>
        /// ID of audio input used by audio source (not configuration id of audio input)
        /// </summary>
        public int AudioInputUniqueId
        {
            // Fixed at 0; nothing here derives it from an audio input.
            get { return 0; }
        }

        /// <summary>
        /// Audio Input ID
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.audioinputid", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public int AudioInputId
        {
            get { return 0; }
        }

       
        /// <summary>
        /// Get-only auto property never assigned in this class, so it reads false; the attribute
        /// marks it non-public and non-exportable.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public override bool Enabled
        {
            get;
        }

        /// <summary>
        /// Get secured full name of audio input that is used by audio source
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name", IsPublic = false, ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string FullName
        {
            // Never assigned here, so it reads null, as do Uri, BitRateList, Samplings,
            // CfgSdpField and AudioSourceConnectionType.
            get;
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtspabsolutepath", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string Uri
        {
            get;
        }

 
        /// <summary>
        /// Unique Id of stream, which is used by streaming component
        /// </summary>
        public uint StreamId
        {
            get
            {
                // Always 0 for every instance, so no two sources are told apart by this value.
                return 0;
            }
        }


        
        /// <summary>
        /// Compression used in audio stream (enabled or disabled). This property depends on G711Law property. If G711Law is set to null or ULaw then real Compression is ULaw. If G711Law is set to ALaw then real Compression is ALaw.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.codectype", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public AudioSourceType AudioSourceType
        {
            // No value is ever assigned, so it returns the enum's default (its zero value) rather
            // than anything worked out from G711Law.
            get;
        }

         /// <summary>
         /// Allowed values are the literal list "ulaw,alaw" in the attribute; the auto setter
         /// itself stores any string, including null, without checking that list.
         /// </summary>
         [PropertyAttribute(ComponentAttributeName = "#.law", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = true, PossibleValues = "ulaw,alaw", HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public string G711Law
        {
            get;
            set;
        }
        
         /// <summary>
         /// The attribute bounds the value to 9000 to 256000 bps, so 64000 is inside and 8000
         /// outside; the auto setter itself enforces no range.
         /// </summary>
         [PropertyAttribute(ComponentAttributeName = "#.bitrate", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = true, MinValue = 9000, MaxValue = 256000, MeasuringUnit = "bps", HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public int BitRate
        {
            get;
            set;
        }

        
        [PropertyAttribute(ComponentAttributeName = "#.bitratelist", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string BitRateList
        {
            get;
        }

        
        /// <summary>
        /// Read access is Internal while write access is Onvif, so the attribute lets Onvif clients
        /// set this value but limits reads to internal access; allowed values are Low, Medium and
        /// High.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.bitratequality", ReadAccess = AttributeAccess.Internal, WriteAccess = AttributeAccess.Onvif, IsCodeDefined = true, PossibleValues = "Low,Medium,High", HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public BitRateQualities BitRateQuality
        {
            get;
            set;
            
        }

        
        /// <summary>
        /// Type of AAC used in audio stream (enabled or disabled). This property depends on Compression property. If Compression is set to G.711 then AudioCodecAACType is ignored. AACType has only LC type.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.aactype", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = true, PossibleValues = "LC", HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public AudioCodecAACType AacType
        {
            // The setter stores any enum value; the restriction to LC exists only in the
            // attribute's PossibleValues.
            get;
          
            set;
           
        }

       
        /// <summary>
        /// Possible values are dynamic: the attribute names the private ChannelTypePossibleValues
        /// property by string, so renaming that property means changing this string as well.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.channeltype", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = true, PossibleValues = "ChannelTypePossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public AudioChannelType ChannelType
        {
            get;
            set;
        }

        private string ChannelTypePossibleValues
        {
            // Never assigned, so the dynamic value list it supplies is null.
            get;
        }

        
        [PropertyAttribute(ComponentAttributeName = "#.alwayson", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = true, HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public virtual bool AlwaysOn
        {
            get;
            set;
        }

        
        [PropertyAttribute(ComponentAttributeName = "#.sampling", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = false, MeasuringUnit = "Hz", HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public int Sampling
        {
            // Reads always yield 0 and the setter discards its value, so an assigned sampling rate
            // is not kept.
            get
            { return 0; }
            set
            {}
        }

        [PropertyAttribute(ComponentAttributeName = "#.samplings", ReadAccess = AttributeAccess.Onvif, IsPublic = false, MeasuringUnit = "Hz", HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsCodeDefined = true, IsExportable = false)]
        public string Samplings
        {
            get;
        }

        [PropertyAttribute(ComponentAttributeName = "#.compression", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public AudioCodecType Codec
        {
            get;
            set;
        }

        public string CfgSdpField
        {
            get;
        }

        /// <summary>
        /// Read and write access are both Onvif and it is exportable, unlike the other multicast
        /// settings, which are marked non-exportable.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastauto", IsExportable = true, ReadAccess = AttributeAccess.Onvif, WriteAccess = AttributeAccess.Onvif, IsCodeDefined = true, HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public virtual bool MulticastAuto
        {
            get;
            set;
        }


        [PropertyAttribute(ComponentAttributeName = "#.multicastipaddress", ReadAccess = AttributeAccess.Onvif,
                                                                                   IsCodeDefined = true, MinSize = 0, MaxSize = 15, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
		public string MulticastIPAddress
        {
            get;
            set;
        }
  
        /// <summary>
        /// MaxSize 39 fits the longest full IPv6 text: eight 4-digit hex groups plus seven colons,
        /// 32 + 7 = 39; unlike its neighbours this attribute sets no access level or service names.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastipv6address", MinSize = 0, MaxSize = 39)]
        public string MulticastIPv6Address
        {
            get;
            set;
        }    

        [PropertyAttribute(ComponentAttributeName = "#.multicastport", ReadAccess = AttributeAccess.Onvif,
                                                                           IsCodeDefined = true, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
		public int MulticastPort
        {
            // Plain storage; the attribute declares no port range, so any int is kept.
            get;
            set;
        }

        /// <summary>
        /// Returns without touching MulticastPort or any other state.
        /// </summary>
        public void RefreshMulticastPort()
        {
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastttl", ReadAccess = AttributeAccess.Onvif,
                                                                          IsCodeDefined = true, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
		public int MulticastTTL
        {
            get;
            set;
        }

        [PropertyAttribute(ComponentAttributeName = "#.connectiontype", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public string AudioSourceConnectionType
        {
            get;
        }

      
        [PropertyAttribute(ComponentAttributeName = "#.rtptransporttype", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public StreamingMode RtpTransport
        {
            // Never assigned, so it reports the StreamingMode default value.
            get;
        }


        /// <summary>
        /// One property backs two component attributes, multicast and unicast transport enabled, so
        /// both always report the same value, which is false since it is never assigned.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rtpmulticasttransportenabled", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        [PropertyAttribute(ComponentAttributeName = "#.rtpunicasttransportenabled", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = false, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
          public bool RtpTransportEnabled
        {
            get;    
        }


        #endregion Properties
        #region Public methods


        /// <summary>
        /// Update the maximum unique id, only works if new id is larger than current
        /// </summary>
        /// <param name="NewMaxUniqId">The new max unique key</param>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
        }


        /// <summary>
        /// Length is limited to 0 to 32 characters by the attribute; reads are Internal, writes
        /// Onvif, and the value is both public and exportable.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.customname", ReadAccess = AttributeAccess.Internal, WriteAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = true, IsExportable = true, MinSize = 0, MaxSize = 32, HttpServiceName = "media", ServiceName = "AudioInputManagerService")]
        public string CustomName
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Returns null instead of a description, so string concatenation renders the object as
            // empty text.
            return null;
        }

        /// <summary>
        /// Sets config to folder
        /// </summary>
        /// <param name="propNameList">PropertyNameList object</param>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Neither argument is read; the call returns without pushing anything.
        /// </summary>
        public void PushConfigToDestination(string propertyName, object propertyValue)
        {
        }

        /// <summary>
        /// Neither cfgItem nor value is read, so no configuration item changes.
        /// </summary>
        public void DirectConfigurationUpdate(string cfgItem, object value)
        {
        }

        /// <summary>
        /// Gets reference to audio input object.
        /// Output: Object of type IAudioInput.
        /// </summary>
        public IAudioInput ReferencedAudioInput()
        {
            // Always null, so callers must handle a missing audio input.
            return null;
        }

        #endregion Public methods
    }
}
