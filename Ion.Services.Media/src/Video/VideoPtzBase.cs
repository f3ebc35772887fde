/*
 * Holds the settings of one PTZ entry tied to a video input in a VideoPtzConfiguration, which
 * every property reads and writes by string key. An instance loads its configuration by id, takes
 * one ready-made, or copies a template into a new configuration under the next id from a static
 * counter. Getters convert the stored objects with Convert, so a null stored value reads as 0,
 * false or an empty string. Refresh reloads values from the configuration and Persist saves them.
 * ReferencedVideoInput finds the owning video input through the service manager on first use and
 * caches it.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using System.IO;
using Ion.Framework.Helpers;
using System.Reflection;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// Virtual class to be used as the base class for ptz
	/// </summary>
	internal class VideoPtzBase : IVideoPtzBase
	{
		#region Members

		/// <summary>
		/// Guards s_Id, so concurrent template-based construction and UpdateMaxUniqueId never hand
		/// out the same id or lose an update.
		/// </summary>
		protected static object s_LockObject = new object();
		/// <summary>
		/// Next id for a configuration created from a template; it only rises, by one per such
		/// constructor call or through UpdateMaxUniqueId.
		/// </summary>
		private static int s_Id = 0;
		protected Data.VideoPtzConfiguration m_VPConfiguration;
		/// <summary>
		/// Owning video input; it may stay null until ReferencedVideoInput resolves it from
		/// VideoInputUniqueId.
		/// </summary>
		protected IVideoInput m_VideoInput;
		protected ILogger ms_Logger = IonLogger.GetInstance();

		#endregion

		# region Constructors
		/// <summary>
		/// VideoPtz (Constructor).
		/// </summary>
		/// <param name="id">The Unique Id of the videoPtz.</param>
		public  VideoPtzBase(int id)
		{	
			// Loads the stored configuration whose unique id is the decimal text of id, under the
			// "VideoPtz" section; the direct cast throws if Retrieve returns another type.
			m_VPConfiguration = (Data.VideoPtzConfiguration)Configuration.Retrieve(Convert.ToString(id), "VideoPtz", typeof(Ion.Services.Media.Data.VideoPtzConfiguration), false);
		}
        /// <summary>
        /// VideoPtz Constructor.
        /// </summary>
        /// <param name="vpConfiguration">The configuration.</param>
        public VideoPtzBase(Data.VideoPtzConfiguration vpConfiguration)
        {
            m_VPConfiguration = vpConfiguration;
        }

        public VideoPtzBase(IVideoInput vi, Data.VideoPtzConfiguration vpConfiguration)
		{
			m_VideoInput = vi;
			m_VPConfiguration = vpConfiguration;
		}

        /// <summary>
        /// Creates a new PTZ entry for vi by cloning defaultVP's settings into a fresh
        /// configuration; the entry stores vi's id as its VideoInputUniqueId but gets its own
        /// unique id.
        /// </summary>
        public VideoPtzBase(IVideoInput vi, VideoPtzBase defaultVP)
        {
            int nxtId;
            // Reserve the id inside the lock; the post-increment returns the current value, so
            // with s_Id at 4 this entry gets 4 and the counter moves to 5.
            lock (s_LockObject)
            {
                nxtId = s_Id++;
            }
            m_VideoInput = vi;
			m_VPConfiguration = Configuration.CreateNew(nxtId.ToString(), "VideoPtz", typeof(Data.VideoPtzConfiguration)) as Data.VideoPtzConfiguration;
			// Each setting from here on is read through defaultVP's typed properties, so values
			// arrive already converted to int, bool, string or PtzProtocol.
			m_VPConfiguration["VideoInputUniqueId"] = vi.Id;
			m_VPConfiguration["InternalId"] = defaultVP.InternalId;
			m_VPConfiguration["Enabled"] = defaultVP.Enabled;
			m_VPConfiguration["ControlProtocol"] = defaultVP.ControlProtocol;
			m_VPConfiguration["DefaultPreset"] = defaultVP.DefaultPreset;
			m_VPConfiguration["SerialPortId"] = defaultVP.SerialPortId;
			m_VPConfiguration["PtzId"] = defaultVP.PtzId;
			m_VPConfiguration["PtzSubId"] = defaultVP.PtzSubId;
			m_VPConfiguration["MaxPanSpeed"] = defaultVP.MaxPanSpeed;
			m_VPConfiguration["MaxTiltSpeed"] = defaultVP.MaxTiltSpeed;
			m_VPConfiguration["MaxZoomSpeed"] = defaultVP.MaxZoomSpeed;
			m_VPConfiguration["MaxFocusSpeed"] = defaultVP.MaxFocusSpeed;
			m_VPConfiguration["AutoPatrolSpeed"] = defaultVP.AutoPatrolSpeed;
			m_VPConfiguration["Tour1"] = defaultVP.Tour1;
			m_VPConfiguration["Tour2"] = defaultVP.Tour2;
			m_VPConfiguration["Tour3"] = defaultVP.Tour3;
			m_VPConfiguration["Tour4"] = defaultVP.Tour4;
			m_VPConfiguration["Tour5"] = defaultVP.Tour5;
			m_VPConfiguration["Tour6"] = defaultVP.Tour6;
			m_VPConfiguration["Tour7"] = defaultVP.Tour7;
			m_VPConfiguration["Tour8"] = defaultVP.Tour8;
			m_VPConfiguration["OverrideDefaultSpeed"] = defaultVP.OverrideDefaultSpeed;
			// The key written here is "BypassPresetConfiguration", the key the property reads and
			// writes.
			m_VPConfiguration["BypassPresetConfiguration"] = defaultVP.BypassPresetCreation;
			// BuiltIn is not among the keys copied from the template.
			m_VPConfiguration["EnableProportionalSpeed"] = defaultVP.EnableProportionalSpeed;
			m_VPConfiguration["ProportionalSpeedRatio"] = defaultVP.ProportionalSpeedRatio;
            m_VPConfiguration["MinPanSpeed"] = defaultVP.MinPanSpeed;
            m_VPConfiguration["MinTiltSpeed"] = defaultVP.MinTiltSpeed;
		}

		#endregion

		#region Methods
		public void Initialize()
		{
		}

		/// <summary>
		/// Raises the id counter past an id already in use: with s_Id at 3, passing 7 sets it to 8,
		/// while passing 2 leaves it at 3, so the counter never moves back.
		/// </summary>
		public static void UpdateMaxUniqueId(int NewMaxUniqId)
		{
			lock (s_LockObject)
			{
				if (NewMaxUniqId >= s_Id)
				{
					s_Id = NewMaxUniqId + 1;
				}
			}
		}
		#endregion

		# region IPropertyContainer Members

		/// <summary>
		/// Raw access to any configuration key, without the typed conversions the properties below
		/// apply.
		/// </summary>
		public object this[string name]
		{
			get { return m_VPConfiguration[name]; }
			set { m_VPConfiguration[name] = value; }
		}
        public IConfiguration DataConfiguration
        {
            get { return m_VPConfiguration; }
        }

		# endregion

		#region IVideoPtzBase Members / Properties

		public virtual int Id
		{
			// The configuration's UniqueId is decimal text; non-numeric text would make
			// Convert.ToInt32 throw FormatException.
			get { return Convert.ToInt32(m_VPConfiguration.UniqueId); }
		}
		/// <summary>
		/// Read-only here; it is written by the template-based constructor or through the indexer.
		/// </summary>
		public virtual int VideoInputUniqueId
		{
			get { return Convert.ToInt32(m_VPConfiguration["VideoInputUniqueId"]); }
		}
		public int InternalId
		{
            get { return Convert.ToInt32(m_VPConfiguration["InternalId"]); }
            set { m_VPConfiguration["InternalId"] = value; }
		}

		public virtual bool Enabled
		{
			get { return Convert.ToBoolean(m_VPConfiguration["Enabled"]); }
			set { m_VPConfiguration["Enabled"] = value; }
        }


        public int MaxPanSpeed
        {
            get { return Convert.ToInt32(m_VPConfiguration["MaxPanSpeed"]); }
            set { m_VPConfiguration["MaxPanSpeed"] = value; }
        }

		public int MaxTiltSpeed
		{
			get { return Convert.ToInt32(m_VPConfiguration["MaxTiltSpeed"]); }
			set { m_VPConfiguration["MaxTiltSpeed"] = value; }
		}

        public bool OverrideDefaultSpeed
        {
            get { return Convert.ToBoolean(m_VPConfiguration["OverrideDefaultSpeed"]); }
            set { m_VPConfiguration["OverrideDefaultSpeed"] = value; }
        }

        /// <summary>
        /// PTZ speed when moving between/among presets during a tour.  Protocol-specific values.
        /// </summary>
		public int AutoPatrolSpeed
		{
			get { return Convert.ToInt32(m_VPConfiguration["AutoPatrolSpeed"]); }
			set { m_VPConfiguration["AutoPatrolSpeed"] = value; }
		}

		public int MaxZoomSpeed
		{
			get { return Convert.ToInt32(m_VPConfiguration["MaxZoomSpeed"]); }
			set { m_VPConfiguration["MaxZoomSpeed"] = value; }
		}

		public int MaxFocusSpeed
		{
			get { return Convert.ToInt32(m_VPConfiguration["MaxFocusSpeed"]); }
			set { m_VPConfiguration["MaxFocusSpeed"] = value; }
		}

		public virtual PtzProtocol ControlProtocol
		{
			// The setter stores the enum value itself, and Convert.ToString turns it back into its
			// member name for Enum.Parse; an empty or unknown stored name makes Enum.Parse throw
			// ArgumentException.
			get { return (PtzProtocol)Enum.Parse(typeof(PtzProtocol), Convert.ToString(m_VPConfiguration["ControlProtocol"])); }
			set { m_VPConfiguration["ControlProtocol"] = value; }
		}

		public virtual string SerialPortId
		{
			get { return Convert.ToString(m_VPConfiguration["SerialPortId"]); }
			set { m_VPConfiguration["SerialPortId"] = value; }
		}

		public virtual int PtzId
		{
			get { return Convert.ToInt32(m_VPConfiguration["PtzId"]); }
			set { m_VPConfiguration["PtzId"] = value; }
		}

		public virtual int PtzSubId
		{
			get { return Convert.ToInt32(m_VPConfiguration["PtzSubId"]); }
			set { m_VPConfiguration["PtzSubId"] = value; }
		}

		public virtual string DefaultPreset
		{
			get { return Convert.ToString(m_VPConfiguration["DefaultPreset"]); }
			set { m_VPConfiguration["DefaultPreset"] = value; }
		}

		/// <summary>
		/// Text form of the referenced video input, so it needs ReferencedVideoInput to return a
		/// non-null input.
		/// </summary>
		public virtual string VideoInputId
        {
            get { return this.ReferencedVideoInput().ToString(); }
		}

		public virtual bool BuiltIn
		{
			get { return Convert.ToBoolean(m_VPConfiguration["BuiltIn"]); }
			set { m_VPConfiguration["BuiltIn"] = value; }
		}

		/// <summary>
		/// Tour1 to Tour8 are eight independent string slots, each stored under its own key and
		/// each copied by the template-based constructor.
		/// </summary>
		public virtual String Tour1
		{
			get { return Convert.ToString(m_VPConfiguration["Tour1"]); }
			set { m_VPConfiguration["Tour1"] = value; }
		}
		public virtual String Tour2
		{
			get { return Convert.ToString(m_VPConfiguration["Tour2"]); }
			set { m_VPConfiguration["Tour2"] = value; }
		}
		public virtual String Tour3
		{
			get { return Convert.ToString(m_VPConfiguration["Tour3"]); }
			set { m_VPConfiguration["Tour3"] = value; }
		}
		public virtual String Tour4
		{
			get { return Convert.ToString(m_VPConfiguration["Tour4"]); }
			set { m_VPConfiguration["Tour4"] = value; }
		}
		public virtual String Tour5
		{
			get { return Convert.ToString(m_VPConfiguration["Tour5"]); }
			set { m_VPConfiguration["Tour5"] = value; }
		}
		public virtual String Tour6
		{
			get { return Convert.ToString(m_VPConfiguration["Tour6"]); }
			set { m_VPConfiguration["Tour6"] = value; }
		}
		public virtual String Tour7
		{
			get { return Convert.ToString(m_VPConfiguration["Tour7"]); }
			set { m_VPConfiguration["Tour7"] = value; }
		}
		public virtual String Tour8
		{
			get { return Convert.ToString(m_VPConfiguration["Tour8"]); }
			set { m_VPConfiguration["Tour8"] = value; }
		}
        
        /// <summary>
        /// Indicates whether preset creation is bypassed or not.
        /// </summary>
		public virtual bool BypassPresetCreation
		{
			get { return Convert.ToBoolean(m_VPConfiguration["BypassPresetConfiguration"]); }
			set { m_VPConfiguration["BypassPresetConfiguration"] = value; }
        }

        /// <summary>
        /// Indicate whether the hardware supports absolute move proportional to the video pipeline output.
        /// </summary>
        public virtual bool EnableProportionalSpeed
        {
            get { return Convert.ToBoolean(m_VPConfiguration["EnableProportionalSpeed"]); }
            set { m_VPConfiguration["EnableProportionalSpeed"] = value; }
        }

        /// <summary>
        /// Multiplier for converting ONVIF's absolute movement coordinates to and from proportional speed. 
        /// </summary>
        public virtual int ProportionalSpeedRatio
        {
            get { return Convert.ToInt32(m_VPConfiguration["ProportionalSpeedRatio"]); }
            set { m_VPConfiguration["ProportionalSpeedRatio"] = value; }
        }

        public int MinPanSpeed
        {
            get { return Convert.ToInt32(m_VPConfiguration["MinPanSpeed"]); }
            set { m_VPConfiguration["MinPanSpeed"] = value; }
        }

        public int MinTiltSpeed
        {
            get { return Convert.ToInt32(m_VPConfiguration["MinTiltSpeed"]); }
            set { m_VPConfiguration["MinTiltSpeed"] = value; }
        }
        # endregion

        /// <summary>
        /// Writes this entry's configuration to writer; the memory flag is passed through
        /// unchanged.
        /// </summary>
        public void Export(StreamWriter writer, bool memory)
        {
            m_VPConfiguration.Export(writer, memory);
        }

		/// <summary>
		/// Reloads the named values from the configuration. Then, for each name whose status is ok,
		/// it reads the property of that name and assigns the value back to itself, so the setter,
		/// including one overridden in a subclass, runs with the refreshed value. The returned list
		/// is matched to propertyNames by position through nCount, so it must hold one entry per
		/// name in the same order.
		/// </summary>
		public virtual System.Collections.Generic.List<Ion.Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames)
		{
            List<PropertyDescription> propDescList = m_VPConfiguration.Refresh(propertyNames);

			int nCount = 0;
			foreach (PropertyName name in propertyNames)
			{
				if (propDescList[nCount].Status == AttributeStatus.ok)
				{
                    // Lookup uses the runtime type, so properties added by a subclass are found;
                    // names with no property or only a getter, such as Id, are skipped.
                    PropertyInfo propertyInfo = this.GetType().GetProperty(name.Name);
                    if (propertyInfo != null && propertyInfo.CanWrite)
                        propertyInfo.SetValue(this, propertyInfo.GetValue(this, null), null);
				}
				nCount++;
			}
			return propDescList;
        }
        /// <summary>
        /// Set Properties those are dirty, depending on specified PropertyNameList
        /// otherwise sets all dirty properties
        /// </summary>
        /// <param name="propertyNames"></param>
        /// <returns></returns>
        public virtual System.Collections.Generic.List<Ion.Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames)
		{
            // All saving is done by the configuration object; this class adds no checks of its
            // own.
            return m_VPConfiguration.Persist(propertyNames);
		}

        /// <summary>
        /// Resolves the owning video input on first use by asking the VideoInputManagerService for
        /// VideoInputUniqueId, then caches it. If the service is absent or the lookup yields null,
        /// null is returned and the lookup runs again on the next call.
        /// </summary>
        public IVideoInput ReferencedVideoInput()
        {
            if (m_VideoInput == null)
            {
                VideoInputManagerService videoInputMgr = ServiceManager.GetInstance().GetService("VideoInputManagerService") as VideoInputManagerService;
                if (videoInputMgr != null)
                {
                    m_VideoInput = videoInputMgr.GetVideoInput(VideoInputUniqueId);
                }
            }
            return m_VideoInput;
        }
	}
}
