using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Wraps a Configuration; derived types add the sensor specific settings.
    /// </summary>
    public class VideoSensorPreset
    {
        /// <summary>
        /// Int32.MaxValue is reserved as the home preset id, so normal preset ids must stay below
        /// it.
        /// </summary>
        public const int HOME_PRESET = Int32.MaxValue; 

        protected Configuration m_Configuration;

        /// <summary>
        /// Wrap a previously created configuration
        /// </summary>
        /// <param name="cfg"></param>
        protected VideoSensorPreset(Configuration cfg)
        {
            // Takes the given configuration as is, without copying it into a new section.
            m_Configuration = cfg;
        }

        /// <summary>
        /// Create a sensor preset
        /// </summary>
        /// <param name="Default">Default configuration</param>
        /// <param name="UniqueId">Preset unique identifier</param>
        /// <param name="ServiceType">Service type for configuration</param>
        /// <param name="cfgType">Configuration type</param>
        protected VideoSensorPreset(VideoSensorPreset Default, int UniqueId, string ServiceType, Type cfgType)
            {
                // Builds a config path unique per preset id, for example ServiceType "svc" and
                // UniqueId 5 give svc/videoSensorPreset[@uniqueId='5']/configuration; Default must
                // not be null since its Section is read.
                m_Configuration = new Configuration(ServiceType + "/videoSensorPreset[@uniqueId='" + 
                   UniqueId + "']/configuration",
                   new Version(1, 0, 0), cfgType, Default.m_Configuration.Section);
            }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// Sensor preset id
        /// </summary>
        public int PresetId
        {
            // Returns 0 whatever value was set, since the setter stores nothing.
            get 
            {
                return 0;
            }
            set
            {
            }
        }


        /// <summary>
        /// Returns 0 whatever value was set.
        /// </summary>
        public int SensorId
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        /// <summary>
        /// Indicates if preset is enabled
        /// </summary>
        public bool Active
        {
            // Returns true whatever value was set, so every preset reads as enabled.
            get
            {
                return true;
            }

            set
            {
            }
        }
    }

    /// <summary>
    /// /// Configuration presets for a sensor 
    /// System makes sure preset id's are unique across the whole installation
    /// createPresetDel delegate should only create the preset, caller is responsible for adding
    /// Preset to the collection.
    /// 
    /// PresetTypes: 
    /// 0 - Executable config types
    /// 1 - DME status2 - deprecated 2012-11-26
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class VideoSensorPresets<T> where T : VideoSensorPreset
    {
        /// <summary>
        /// Collection of presets 
        /// </summary>
        private Int32 m_SensorUniqueId;
        /// <summary>
        /// Built by the factory in the constructor; CreatePreset passes it as the default.
        /// </summary>
        private T m_DefaultCfg;
        private Dictionary<int, T> m_Presets;
        private CreatePresetDel m_CreatePreset;
        /// <summary>
        /// Static fields are shared per closed generic type, so each T has its own counter, flag
        /// and lock.
        /// </summary>
        private static int m_NextuniqueId=0;
        private static bool m_UidChecked = false;
        private static object m_LockObj = new object();

        //(0- create param, 1- default preset, 2- Uid)
        public delegate T PresetFactory(string Path, Configuration def, int UniqueId);
        //(0- Uid, 1- default preset) 
        public delegate T CreatePresetDel(int UniqueId, T defCfg);

        /// <summary>
        /// Construct the presets collection for a given type <T>.
        /// </summary>
        /// <param name="SensorUniqueId">Unique id for sensor to which preset applies</param>
        /// <param name="ServiceType">The service type</param>
        /// <param name="Factory"></param>
        /// <param name="CfgType">This is used to preconfigure the default type</param>
        /// <param name="Create">Delegate used to construct preset of type <T></param>
        protected VideoSensorPresets(int SensorUniqueId, string ServiceType, Type CfgType,
            PresetFactory Factory, CreatePresetDel Create)
        {
            // CfgType is accepted but not stored; the factory builds the default preset, which
            // has no default of its own, under the template id -1.
            m_SensorUniqueId = SensorUniqueId;
            m_Presets = new Dictionary<int, T>();
            m_CreatePreset = Create;
            m_DefaultCfg = Factory(ServiceType, null, -1);
        }

        /// <param name="PresetId">The id for preset</param>
        public bool PresetExist(int PresetId)
        {
            // Returns true for any id, unlike PresetConfiguration which checks the dictionary.
            return true;
        }

        /// <summary>
        /// Get preset configuration for given preset id
        /// </summary>
        /// <param name="PresetId"></param>
        /// <returns></returns>
        public T PresetConfiguration(int PresetId)
        {
            // Lookup by id; an unknown id gives null rather than an exception.
            if (m_Presets.ContainsKey(PresetId))
                return m_Presets[PresetId];

            return null;
        }

        /// <summary>
        /// Try to find a preset, if it exists
        /// </summary>
        /// <param name="PresetId"></param>
        /// <param name="cfg"></param>
        /// <returns>False if preset does not exist, else true</returns>
        public bool TryGetPresetConfiguration(int PresetId, out T cfg)
        {
            // On a missing id cfg is set to default(T), which is null here.
            return m_Presets.TryGetValue(PresetId, out cfg);
        }

        /// <summary>
        /// Create preset if it does not exists using default config
        /// </summary>
        /// <param name="PresetId"></param>
        /// <returns></returns>
        public T CreatePreset(int PresetId)
        {
            // See if exists and return it first
            T presetConfig = null;
            // An existing preset is returned unchanged, so calling twice with the same id never
            // creates a duplicate.
            if (m_Presets.TryGetValue(PresetId, out presetConfig))
                return presetConfig;

            // Doesn't exists, make one
            presetConfig = m_CreatePreset(PresetId, m_DefaultCfg);
            // The delegate may return null; a null result is not stored, so a later call will try
            // to create it again.
            if (presetConfig != null)
                m_Presets[PresetId] = presetConfig;

            // Null when the delegate returned null.
            return presetConfig;
        }
    }

}
