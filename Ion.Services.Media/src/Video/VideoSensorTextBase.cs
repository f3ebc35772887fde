using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Stored settings for one text line of a video input, backed by a
    /// VideoSensorTextConfiguration.
    /// </summary>
    public class VideoSensorTextBase : IVideoSensorTextBase
	{
		protected ILogger ms_Logger = IonLogger.GetInstance();

		/// <summary>Load the stored configuration with the given id.</summary>
        public VideoSensorTextBase(int id)
        {
            // Load data
            m_VSTConfiguration = (VideoSensorTextConfiguration)Configuration.Retrieve(Convert.ToString(id),
                "VideoSensorText", typeof(VideoSensorTextConfiguration), false);
        }

        //create dynamically from configuration
		public VideoSensorTextBase(VideoSensorTextConfiguration vstConfiguration)
        {
			m_VSTConfiguration = vstConfiguration;
        }

        //create dynamically from configuration
        public VideoSensorTextBase(IVideoInput vi, VideoSensorTextConfiguration vstConfiguration)
        {
            m_VideoInput = vi;
            m_VSTConfiguration = vstConfiguration;
        }

        /// <summary>Create a new configuration with the values of a default VideoSensorText.</summary>
		/// <param name="vi">The containing VideoInput.</param>
        public VideoSensorTextBase(IVideoInput vi, VideoSensorTextBase defaultVST)
        {
            int defaultlId;
			// The id is taken under the lock so that concurrent creations never share a
			// configuration key.
			lock (s_LockObject)
			{
				defaultlId = s_Id++;
			}

            m_VideoInput = vi;
            m_VSTConfiguration = Configuration.CreateNew(defaultlId.ToString(), "VideoSensorText", typeof(VideoSensorTextConfiguration)) as VideoSensorTextConfiguration;
            // Copies the default line's settings but binds the copy to this video input.
            m_VSTConfiguration["VideoInputId"] = vi.Id;
            m_VSTConfiguration["LineId"] = defaultVST.LineId;
            m_VSTConfiguration["Enabled"] = defaultVST.Enabled;
            m_VSTConfiguration["HorizontalOffset"] = defaultVST.HorizontalOffset;
            m_VSTConfiguration["String"] = defaultVST.String;
        }

        public void Initialize()
        {
        }

		/// <summary>Update the next available unique id.</summary>
		/// <remarks>Deserialization can occur after the creation of new content.</remarks>
		public static void UpdateMaxUniqueId(int NewMaxUniqId)
		{
			lock (s_LockObject)
			{
				// Only raises the counter, so that ids loaded later never collide with ones
				// already handed out; e.g. a max of 7 makes the next id 8.
				if (NewMaxUniqId >= s_Id)
				{
					s_Id = NewMaxUniqId + 1;
				}
			}
		}

		/// <summary>
		/// WARNING: This is provided as a migration aid only. Accessing configuration resources directly may result in unexpected behaviors.
		/// </summary>
		public IConfiguration DataConfiguration
		{
			get { return m_VSTConfiguration; }
		}

		#region IVideoSensorTextBase Members
		/// <summary>
		/// Key name uniquely identifying the VideoSensorText.
		/// </summary>
		public virtual int Id
		{
			get { return Convert.ToInt32(m_VSTConfiguration.UniqueId); }
			
		}

        /// <summary>
        /// Unique id for VideoInput which scopes membership of the VideoSensorText set
        /// </summary>
        public virtual int VideoInputId
        {
            get { return Convert.ToInt32(m_VSTConfiguration["VideoInputId"]); }
        }

        /// <summary>
        /// Unique id for LineId
        /// </summary>
        public int LineId
        {
            get { return Convert.ToInt32(m_VSTConfiguration["LineId"]); }
            set { m_VSTConfiguration["LineId"] = value; }
        }

        public virtual bool Enabled
        {
            get { return Convert.ToBoolean(m_VSTConfiguration["Enabled"]); }
            set { m_VSTConfiguration["Enabled"] = value; }
        }

        public virtual int HorizontalOffset
        {
            get { return Convert.ToInt32(m_VSTConfiguration["HorizontalOffset"]); }
            set { m_VSTConfiguration["HorizontalOffset"] = value; }
        }

        public virtual string String
        {
            get { return Convert.ToString(m_VSTConfiguration["String"]); }
            set { m_VSTConfiguration["String"] = value; }
        }

        /// <summary>
        /// Export serialized content to an open stream. The stream is assumed to be prepared for content.
        /// </summary>
        /// <param name="writer">An open writable stream to write the data to.</param>
        /// <param name="memory">Flag indicating whether the output stream represents IPC shared memory.</param>
        public void Export(System.IO.StreamWriter writer, bool memory)
        {
            m_VSTConfiguration.Export(writer, memory);
        }

		/// <summary>
		/// Refresh the values for the provided properties from the underlying store.
		/// If the attribute status is "OK", set the Property.
		/// </summary>
		/// <param name="propertyNames">The names of the properties to be refreshed.</param>
		/// <returns>The property descriptions returned by the refresh.</returns>
		public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
		{
			// retList is assumed to hold one entry per requested name, in the same order.
			List<PropertyDescription> retList = m_VSTConfiguration.Refresh(propertyNames);
			int i = 0;
			foreach (PropertyName PropName in propertyNames)
			{
				if (retList[i].Status == AttributeStatus.ok)
				{
					System.Reflection.PropertyInfo pi = this.GetType().GetProperty(PropName.Name);
					if ((null != pi) && (pi.CanWrite))
					{
						// Writing each property its own value pushes the refreshed stored value
						// through any setter a subclass overrides.
						pi.SetValue(this, pi.GetValue(this, null), null);
					}
				}
				i++;
			}
			return retList;
		}

		/// <summary>
		/// Persist the values of the provided properties to the underlying store.
		/// </summary>
		/// <param name="propertyNames">The names of the properties to be persisted.</param>
		public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
		{
			return m_VSTConfiguration.Persist(propertyNames);
		}

		/// <summary>
		/// Return the referenced VideoInput. If it has not been evaluated, first search the
		/// VideoInputManagerService for it, and cache the result. If a member of the collection,
		/// return the member; otherwise return null.
		/// </summary>
		public IVideoInput ReferencedVideoInput()
		{
			if (null == m_VideoInput)
			{
				VideoInputManagerService videoInmgr = (VideoInputManagerService)ServiceManager.GetInstance().GetService("VideoInputManagerService");
				if (null != videoInmgr)
				{
					// Stays null while the service or input is missing and is looked up again on
					// the next call.
					m_VideoInput = videoInmgr.GetVideoInput(VideoInputId);
				}
			}
			return m_VideoInput;
		}
		#endregion

		/// <summary>
		/// Member data
		/// </summary>
		protected static object s_LockObject = new object();
		private static int s_Id = 0;
		protected VideoSensorTextConfiguration m_VSTConfiguration = null;
		protected IVideoInput m_VideoInput = null;
    }
}
