/*
 * Holds one custom PTZ raw command for a video input in a VideoPtzCustomCommandConfiguration,
 * which each property reads and writes by string key; the command has a name, command text, and
 * enabled and confirmation flags. Instances load a configuration by id, take one ready-made, or
 * copy a template into a new configuration under the next id of a static counter guarded by
 * s_LockObject. Refresh and Persist hand loading and saving to the configuration.
 * ReferencedVideoInput resolves and caches the owning video input through the service manager.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System.IO;
using System.Reflection;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// Virtual class to be used as the base class for ptz commands
	/// </summary>
	public class VideoPtzCustomCommandBase : IVideoPtzCustomCommandBase
	{
		#region Members

		/// <summary>
		/// Guards s_Id; this counter is private to this class and separate from the one in
		/// VideoPtzBase, so the two kinds of entry are numbered independently.
		/// </summary>
		protected static object s_LockObject = new object();
		private static int s_Id = 0;
		protected Data.VideoPtzCustomCommandConfiguration m_VPConfiguration;
		protected IVideoInput m_VideoInput;
		protected ILogger ms_Logger = IonLogger.GetInstance();

		#endregion

		# region Constructors
		/// <summary>
		/// VideoPtzCustomCommand (Constructor).
		/// </summary>
		/// <param name="id">The Unique Id of the videoPtzCustomCommand.</param>
		public VideoPtzCustomCommandBase(int id)
		{
			// Loads the stored configuration under the "VideoPtzCustomCommand" section whose
			// unique id is the decimal text of id.
			m_VPConfiguration = (Data.VideoPtzCustomCommandConfiguration)Configuration.Retrieve(Convert.ToString(id), "VideoPtzCustomCommand", typeof(Ion.Services.Media.Data.VideoPtzCustomCommandConfiguration), false);
        }
        /// <summary>
        /// VideoPtzCustomCommand Constructor.
        /// </summary>
        /// <param name="vpConfiguration">The configuration.</param>
        public VideoPtzCustomCommandBase(Data.VideoPtzCustomCommandConfiguration vpConfiguration)
        {
            m_VPConfiguration = vpConfiguration;
        }

        public VideoPtzCustomCommandBase(IVideoInput vi, Data.VideoPtzCustomCommandConfiguration vpConfiguration)
        {
            m_VideoInput = vi;
            m_VPConfiguration = vpConfiguration;
        }

        /// <summary>
        /// Clones defaultVP's InternalId, name, command and flags into a new configuration bound to
        /// vi. The reserved id comes from the post-increment, so a counter at 0 gives id 0 and
        /// moves to 1.
        /// </summary>
        public VideoPtzCustomCommandBase(IVideoInput vi, VideoPtzCustomCommandBase defaultVP)
		{
			int nxtId;
			lock (s_LockObject)
			{
				nxtId = s_Id++;
			}
			m_VideoInput = vi;
			m_VPConfiguration = Configuration.CreateNew(nxtId.ToString(), "VideoPtzCustomCommand", typeof(Data.VideoPtzCustomCommandConfiguration)) as Data.VideoPtzCustomCommandConfiguration;
			m_VPConfiguration["VideoInputUniqueId"] = vi.Id;
			m_VPConfiguration["InternalId"] = defaultVP.InternalId;
			m_VPConfiguration["Enabled"] = defaultVP.Enabled;
			m_VPConfiguration["Name"] = defaultVP.Name;
			m_VPConfiguration["RawCommand"] = defaultVP.RawCommand;
			m_VPConfiguration["NeedConfirmation"] = defaultVP.NeedConfirmation;
		}

		#endregion

		#region Methods
		public void Initialize()
		{
		}

		/// <summary>
		/// Moves the counter past a known id without ever lowering it: a counter of 5 and an
		/// argument of 5 give 6, while an argument of 4 leaves it at 5.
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

		#region IVideoPtzCustomCommandBase Members / Properties

		public virtual int Id
		{
			get { return Convert.ToInt32(m_VPConfiguration.UniqueId); }
		}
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

		public virtual string Name
		{
			get { return Convert.ToString(m_VPConfiguration["Name"]); }
			set { m_VPConfiguration["Name"] = value; }
		}

		public virtual string RawCommand
		{
			// No format check here; VideoPtzCustomCommand's setter checks hex format before
			// assigning this property.
			get { return Convert.ToString(m_VPConfiguration["RawCommand"]); }
			set { m_VPConfiguration["RawCommand"] = value; }
		}

		public virtual bool NeedConfirmation
		{
			get { return Convert.ToBoolean(m_VPConfiguration["NeedConfirmation"]); }
			set { m_VPConfiguration["NeedConfirmation"] = value; }
        }
        # endregion

        public void Export(StreamWriter writer, bool memory)
        {
            m_VPConfiguration.Export(writer, memory);
        }

        /// <summary>
        /// Reloads the named values, then reassigns each one whose status is ok to its own property
        /// through reflection so that its setter runs. Entries in the returned list are matched to
        /// names by position.
        /// </summary>
        public virtual System.Collections.Generic.List<Ion.Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames)
		{
            List<PropertyDescription> propDescList = m_VPConfiguration.Refresh(propertyNames);

			int nCount = 0;
			foreach (Ion.Framework.PropertyName name in propertyNames)
			{
				if (propDescList[nCount].Status == AttributeStatus.ok)
				{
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
            return m_VPConfiguration.Persist(propertyNames);
		}

		#region IVideoPtzCustomCommand Base Method

		/// <summary>
		/// Fills m_VideoInput on first use from the VideoInputManagerService by VideoInputUniqueId.
		/// A null result is not cached, so the next call looks it up again.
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

		#endregion

	}
}
