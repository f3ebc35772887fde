using System;
using System.Text;

using Ion.Common;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Framework;
using Ion.Framework.Utilities;

using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    /// Audio Decoder data object definition 
    /// </summary>
    public class AudioDecoder : DataObject, IAudioDecoder
    {
        #region Constructors

        /// <summary>
        /// s_Id is set to 1 once, before the first instance is created or any static member is
        /// used.
        /// </summary>
        static AudioDecoder()
        {
            s_Id = 1;
        }

        public AudioDecoder(IntPtr unmanagedInst, int id)
            : base(id)
        {

        }
        
        /// <summary>
        /// adConfiguration must be non-null because its Id is read in the base call.
        /// </summary>
        public AudioDecoder(IntPtr unmanagedInst, AudioDecoderConfiguration adConfiguration)
            : base(adConfiguration.Id)
        {
            
        }

        /// <summary>
        /// adConfiguration must be non-null because its Id is read in the base call. The output ao
        /// is not checked here.
        /// </summary>
        public AudioDecoder(IntPtr unmanagedInst, IAudioOutput ao, AudioDecoderConfiguration adConfiguration)
            : base(adConfiguration.Id)
        {
            
        }

        /// <summary>
        /// The internalId argument is not stored in this body, so InternalId still reads 0
        /// afterwards.
        /// </summary>
        public AudioDecoder(IntPtr unmanagedInst, IAudioOutput ao, AudioDecoderConfiguration adConfiguration, int internalId)
            : base(adConfiguration.Id)
        {
            
        }

        private void RegisterDataObject()
        {
            // As in AudioSource, the object is added only when the table is missing or does not
            // yet hold this Id.
            if (UniqueIdToDataObjectTable == null ||
                UniqueIdToDataObjectTable.IsDataObjectExist(Id) == false)
            {
                RegisterDataObject(this);
            }
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Get full name of audio decoder (full path in Id space)
        /// </summary>
        public string FullName
        {
            get;
        }

        /// <summary>
        /// ID of audio output used by audio decoder (not configuration id of audio output)
        /// </summary>
        public int AudioOutputUniqueId
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Id used by VideoManagerService in Video for Linux.
        /// </summary>
        public int InternalId
        {
            // The getter always returns 0 and the setter discards the value, so assignments have
            // no visible effect.
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Unlike AudioSource.Enabled, this property is public and has a setter.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", IsCodeDefined = true, ReadAccess = AttributeAccess.Onvif, IsPublic = true, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public override bool Enabled
        {
            get;
            set;
        }

     
        /// <summary>
        /// Sampling Frequency
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sampling", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = true, MeasuringUnit = "Hz", PossibleValues = "SamplingPossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public int Sampling
        {
           
            // The allowed rates are resolved at run time from the property named
            // "SamplingPossibleValues". Renaming it breaks that lookup without a compile error.
            get;
           
            set;
           
        }

        public string SamplingPossibleValues
        {
            get;
        }

    
        
        /// <summary>
        /// The name may be empty and has a 32-character limit. Unlike AudioSource.CustomName, it
        /// has no WriteAccess and no export setting.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.customname", ReadAccess = AttributeAccess.Onvif, IsCodeDefined = true, IsPublic = true, MinSize = 0, MaxSize = 32, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string CustomName
        {
            get;
            set;
        }

        #endregion Properties

        #region Public methods

        
        /// <summary>
        /// Update the maximum unique id, only works if new id is larger than current
        /// </summary>
        /// <param name="newMaxUniqId">The new max unique key</param>
        public static void UpdateMaxUniqueId(int newMaxUniqId)
        {
        }

        /// <summary>
        /// Gets referenced audio output. If connection is done in Standalone server audio decoder is included in audio stream and this function returns null.
        /// </summary>
        public IAudioOutput ReferencedAudioOutput
        {
            get
            {
                // This always returns null, which the summary above also describes for the
                // standalone server case. Callers must handle null.
                return null;
            }
        }

        /// <summary>
        /// Sets config to folder
        /// </summary>
        /// <param name="propNameList">PropertyNameList object</param>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        public override String ToString()
        {
            return null;
        }

         #endregion Public methods
    }
}
