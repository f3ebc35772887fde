/*
 * Keeps per-sensor camera presets as stored Configuration records, one record per preset named by
 * a unique id. VideoSensorPreset wraps a record and reads or writes its PresetId, SensorId and
 * Active values by name, and the Hitachi and SonyFcb subclasses add lens and exposure settings.
 * VideoSensorPresets loads every record of a service type and wraps the one with a negative unique
 * id as the default. It indexes one sensor's records by PresetId and creates new presets by
 * copying the default. The concrete collections pass static Factory and Create methods that build
 * the matching preset class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Base for a preset whose values live in a Configuration record. Every property converts the
    /// stored object on each get, so the record holds all the state.
    /// </summary>
    public class VideoSensorPreset<T> where T : Configuration
    {
        public const int HOME_PRESET = int.MaxValue;
        protected Configuration m_Configuration = null;

        protected VideoSensorPreset(Configuration cfg)
        {
            m_Configuration = cfg;
        }

        /// <summary>
        /// Creates a new record named by UniqueId under ServiceType with type T. The Default
        /// argument is not read here; the subclass constructors copy its settings after this runs.
        /// </summary>
        protected VideoSensorPreset(VideoSensorPreset<T> Default, int UniqueId, string ServiceType)
        {
            m_Configuration = Configuration.CreateNew(UniqueId.ToString(), ServiceType, typeof(T));
        }

        /// <summary>
        /// Writes the wrapped record to the store through Configuration.Persist.
        /// </summary>
        public void Save()
        {
            m_Configuration.Persist();
        }

        public int PresetId
        {
            // Convert.ToInt32 turns a null stored value into 0, and Convert.ToBoolean turns it
            // into false for Active.
            get { return Convert.ToInt32(m_Configuration["PresetId"]); }
            set { m_Configuration["PresetId"] = value; }
        }

        public int SensorId
        {
            get { return Convert.ToInt32(m_Configuration["SensorId"]); }
            set { m_Configuration["SensorId"] = value; }
        }

        public bool Active
        {
            get { return Convert.ToBoolean(m_Configuration["Active"]); }
            set { m_Configuration["Active"] = value; }
        }
    }
    
    /// <summary>
    /// Collection of one sensor's presets; T is the preset wrapper and U the stored configuration
    /// type it wraps.
    /// </summary>
    public class VideoSensorPresets<T, U> where T : VideoSensorPreset<U> where U : Configuration
    {
        /// <summary>
        /// Static fields of a generic class exist once per constructed type. Each concrete
        /// collection, Hitachi or SonyFcb, therefore has its own counter, flag and lock, shared by
        /// all its sensors.
        /// </summary>
        private static int m_NextuniqueId = 0;
        /// <summary>
        /// Set by the first constructor to run even when no records exist, so later constructors
        /// never recompute the counter from the store.
        /// </summary>
        private static bool m_UidChecked = false;
        private static object m_LockObj = new object();

		public delegate T PresetFactory(Configuration cfg);
        public delegate T CreatePresetDel(T Default, int PresetId);
        
        /// <summary>
        /// This sensor's presets keyed by PresetId. Dictionary.Add throws on a PresetId that is
        /// already present, both while loading and in CreatePreset.
        /// </summary>
        private Dictionary<int, T> m_Presets = new Dictionary<int, T>();
        /// <summary>
        /// The wrapped record with a negative unique id, from which new presets copy their
        /// settings; it stays null when no such record is stored.
        /// </summary>
        private T m_DefaultCfg = null;
        private int m_SensorUniqueId = -1;
        private CreatePresetDel m_CreatePreset = null;

        /// <summary>
        /// Runs under the family lock so that the counter check, the store scan and CreatePreset do
        /// not interleave across instances.
        /// </summary>
        protected VideoSensorPresets(int SensorUniqueId, string ServiceType, PresetFactory Factory, CreatePresetDel Create)
		{
            m_SensorUniqueId = SensorUniqueId;
            m_CreatePreset = Create;
            
            lock (m_LockObj)
            {
                try
                {
                    List<U> presets = Configuration.RetrieveList<U>(ServiceType);
                    // Only the first collection of a family sets the counter to max stored id + 1,
                    // e.g. ids 0..4 give 5.
                    if (!m_UidChecked && presets.Count > 0)
                    {
                        m_NextuniqueId = presets.Max(x => x.GetUniqueIdInt()) + 1;
                    }
                    m_UidChecked = true;
                    
                    // When several records have a negative unique id, the first in the returned
                    // list becomes the default.
                    U cfg1 = presets.Where(x => x.GetUniqueIdInt() < 0).FirstOrDefault();
                    if (null == m_DefaultCfg && null != cfg1)
                    {
                        m_DefaultCfg = Factory(cfg1);
                    }
                    
                    // Keeps only records whose SensorId equals this sensor's id, each keyed by its
                    // stored PresetId. For example, records (SensorId 2, PresetId 1) and (SensorId
                    // 3, PresetId 1) give only the first to sensor 2.
                    presets.Where(x => Convert.ToInt32(x["SensorId"]) == SensorUniqueId).ToList().ForEach(x =>
                    {
                            int PresetId = Convert.ToInt32(x["PresetId"]);
                            m_Presets.Add(PresetId, Factory(x));
                    });
                }
                catch (Exception e)
                {
                	// Any failure, such as a duplicate PresetId, ends loading. Presets added
                	// before it stay in the dictionary, and the exception is only written to the
                	// console.
                	System.Console.WriteLine(e.ToString());
                }
            }
        }
        
        public bool PresetExist(int PresetId)
        {
            return m_Presets.ContainsKey(PresetId);    
        }
        
        /// <summary>
        /// Returns null instead of throwing when the id is unknown.
        /// </summary>
        public T PresetConfiguration(int PresetId)
        {
            T pres;
            if (!m_Presets.TryGetValue(PresetId, out pres))
                pres = null;
            return pres;
        }

        public bool TryGetPresetConfiguration(int PresetId, out T cfg)
        {
            return m_Presets.TryGetValue(PresetId, out cfg);
        }

        
        /// <summary>
        /// Returns null when no creation delegate was supplied. Otherwise the preset takes the next
        /// unique id under the lock and is tagged with this sensor and PresetId before it is
        /// indexed.
        /// </summary>
        public T CreatePreset(int PresetId)
        {
            T result = null;

            if (null != m_CreatePreset) 
            {
                lock (m_LockObj)
                {
                    // The Create methods read every setting from the default passed here, so a
                    // default record must have been loaded.
                    T cfgPts = m_CreatePreset(m_DefaultCfg, m_NextuniqueId);
                    // The counter advances before Add, so a duplicate PresetId that makes Add
                    // throw still uses up one id.
                    m_NextuniqueId++;
                    
                    cfgPts.SensorId = m_SensorUniqueId;
                    cfgPts.PresetId = PresetId;
                    m_Presets.Add(PresetId, cfgPts);
                    result = cfgPts;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Hitachi preset, adding zoom, focus, exposure and shutter settings to the base values.
    /// </summary>
    public class VideoSensorPresetHitachi : VideoSensorPreset<VideoSensorHitachiPresetConfiguration>
    {
        public VideoSensorPresetHitachi(Configuration cfg) : base(cfg)
		{
        }

        /// <summary>
        /// Copies the six lens and exposure settings from defaultCfg into the new record. PresetId,
        /// SensorId and Active are not copied; CreatePreset sets the first two.
        /// </summary>
        public VideoSensorPresetHitachi(VideoSensorPresetHitachi defaultCfg, int UniqueId)
            : base(defaultCfg, UniqueId, "VideoSensorHitachiPreset")
        {
            ZoomLevel = defaultCfg.ZoomLevel;
            AutoFocus = defaultCfg.AutoFocus;
            FocusLevel = defaultCfg.FocusLevel;
            AutomaticExposure = defaultCfg.AutomaticExposure;
            ShutterSpeed = defaultCfg.ShutterSpeed;
            Exposure = defaultCfg.Exposure;
        }

        public int ZoomLevel
        {
            get { return Convert.ToInt32(m_Configuration["ZoomLevel"]); }
            set { m_Configuration["ZoomLevel"] = value; }
        }

        public bool AutoFocus
        {
            get { return Convert.ToBoolean(m_Configuration["AutoFocus"]); }
            set { m_Configuration["AutoFocus"] = value; }
        }

        public int FocusLevel
        {
            get { return Convert.ToInt32(m_Configuration["FocusLevel"]); }
            set { m_Configuration["FocusLevel"] = value; }
        }

        public int AutomaticExposure
        {
            get { return Convert.ToInt32(m_Configuration["AutomaticExposure"]); }
            set { m_Configuration["AutomaticExposure"] = value; }
        }

        public int ShutterSpeed
        {
            get { return Convert.ToInt32(m_Configuration["ShutterSpeed"]); }
            set { m_Configuration["ShutterSpeed"] = value; }
        }

        public int Exposure
        {
            get { return Convert.ToInt32(m_Configuration["Exposure"]); }
            set { m_Configuration["Exposure"] = value; }
        }
    }
    
    /// <summary>
    /// Binds the collection to the VideoSensorHitachiPreset service type and the Hitachi wrappers.
    /// </summary>
    public class VideoSensorPresetsHitachi : VideoSensorPresets<VideoSensorPresetHitachi, VideoSensorHitachiPresetConfiguration>
	{
        public VideoSensorPresetsHitachi(int SensorUniqueId)
            : base(SensorUniqueId, "VideoSensorHitachiPreset", Factory, Create)
        {
        }
        
        public static VideoSensorPresetHitachi Factory(Configuration cfg)
        {
            return new VideoSensorPresetHitachi(cfg);
        }
        
        /// <summary>
        /// The value received as PresetId is the collection's next unique id, and it becomes the
        /// new record's name.
        /// </summary>
        public static VideoSensorPresetHitachi Create(VideoSensorPresetHitachi Default, int PresetId)
        {
            return new VideoSensorPresetHitachi(Default, PresetId);
        }
    }
    
    
    public class VideoSensorPresetSonyFcb : VideoSensorPreset<VideoSensorSonyFcbPresetConfiguration>
    {
        public VideoSensorPresetSonyFcb(Configuration cfg)
            : base(cfg)
        {
        }

        /// <summary>
        /// Copies eight settings, including iris, gain and brightness, from defaultCfg; the ids and
        /// Active are left to the caller.
        /// </summary>
        public VideoSensorPresetSonyFcb(VideoSensorPresetSonyFcb defaultCfg, int UniqueId)
            : base(defaultCfg, UniqueId, "VideoSensorSonyFcbPreset")
		{
            ZoomLevel = defaultCfg.ZoomLevel;
            AutoFocus = defaultCfg.AutoFocus;
            FocusLevel = defaultCfg.FocusLevel;
            AutomaticExposure = defaultCfg.AutomaticExposure;
            IrisLevel = defaultCfg.IrisLevel;
            ShutterSpeed = defaultCfg.ShutterSpeed;
            GainLevel = defaultCfg.GainLevel;
            BrightLevel = defaultCfg.BrightLevel;
		}



        public int ZoomLevel
        {
            get { return Convert.ToInt32(m_Configuration["ZoomLevel"]); }
            set { m_Configuration["ZoomLevel"] = value; }
        }

        public bool AutoFocus
        {
            get { return Convert.ToBoolean(m_Configuration["AutoFocus"]); }
            set { m_Configuration["AutoFocus"] = value; }
        }

        public int FocusLevel
        {
            get { return Convert.ToInt32(m_Configuration["FocusLevel"]); }
            set { m_Configuration["FocusLevel"] = value; }
        }

        public int AutomaticExposure
        {
            get { return Convert.ToInt32(m_Configuration["AutomaticExposure"]); }
            set { m_Configuration["AutomaticExposure"] = value; }
        }

        public int IrisLevel
        {
            get { return Convert.ToInt32(m_Configuration["IrisLevel"]); }
            set { m_Configuration["IrisLevel"] = value; }
        }

        public int ShutterSpeed
        {
            get { return Convert.ToInt32(m_Configuration["ShutterSpeed"]); }
            set { m_Configuration["ShutterSpeed"] = value; }
        }

        public int GainLevel
        {
            get { return Convert.ToInt32(m_Configuration["GainLevel"]); }
            set { m_Configuration["GainLevel"] = value; }
        }

        public int BrightLevel
        {
            get { return Convert.ToInt32(m_Configuration["BrightLevel"]); }
            set { m_Configuration["BrightLevel"] = value; }
        }
    }
    
    /// <summary>
    /// Binds the collection to the VideoSensorSonyFcbPreset service type and the SonyFcb wrappers.
    /// </summary>
    public class VideoSensorPresetsSonyFcb : VideoSensorPresets<VideoSensorPresetSonyFcb, VideoSensorSonyFcbPresetConfiguration>
	{
        public VideoSensorPresetsSonyFcb(int SensorUniqueId)
            : base(SensorUniqueId, "VideoSensorSonyFcbPreset", Factory, Create)
        {
        }
        
        public static VideoSensorPresetSonyFcb Factory(Configuration cfg)
        {
            return new VideoSensorPresetSonyFcb(cfg);
        }
        
        public static VideoSensorPresetSonyFcb Create(VideoSensorPresetSonyFcb Default, int PresetId)
        {
            return new VideoSensorPresetSonyFcb(Default, PresetId);
        }
    }
}
