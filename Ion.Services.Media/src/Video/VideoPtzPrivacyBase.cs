using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
	public class VideoPtzPrivacyBase: IVideoPtzPrivacyBase
	{
		protected static object s_LockObject = new object();
		private static int s_Id = 0;

		protected VideoPtzPrivacyConfiguration m_VPConfiguration;
		protected IVideoInput m_VideoInput;
		protected ILogger ms_Logger = IonLogger.GetInstance();

		public VideoPtzPrivacyBase(int id)
		{
			m_VPConfiguration = (VideoPtzPrivacyConfiguration)Configuration.Retrieve(Convert.ToString(id), "VideoPtzPrivacy", typeof(VideoPtzPrivacyConfiguration), false);
		}

		/// <summary>
		/// Initialize
		/// </summary>
		public void Initialize()
		{

		}
		
		/// <summary>
		/// Keeps the next generated id above every id already in use. It only ever raises the
		/// counter: with the counter at 3, passing 7 sets it to 8, and passing 2 leaves it at 3.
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

		public VideoPtzPrivacyBase(VideoPtzPrivacyConfiguration vpConfiguration)
		{
			m_VPConfiguration = vpConfiguration;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VideoPtzPrivacyBase(IVideoInput vi, VideoPtzPrivacyConfiguration vpConfiguration)
		{
			m_VideoInput = vi;
			m_VPConfiguration = vpConfiguration;
		}

		public VideoPtzPrivacyBase(IVideoInput vi, VideoPtzPrivacyBase defaultVP)
		{
			int id;
			// The id is taken under the shared lock so that instances built at the same time never
			// get the same id. The post-increment hands out the current value and moves the
			// counter past it.
			lock (s_LockObject)
			{
				id = s_Id++;
			}

			m_VideoInput = vi;
			m_VPConfiguration = Configuration.CreateNew(id.ToString(), "VideoPtzPrivacy", typeof(VideoPtzPrivacyConfiguration)) as VideoPtzPrivacyConfiguration;
			// vi and defaultVP must not be null; both are dereferenced here and below.
			m_VPConfiguration["VideoInputUniqueId"] = vi.Id;

			m_VPConfiguration["InternalId"] = defaultVP.InternalId;
			m_VPConfiguration["Enabled"] = defaultVP.Enabled;
			m_VPConfiguration["Pan"] = defaultVP.Pan;
			m_VPConfiguration["Tilt"] = defaultVP.Tilt;
			m_VPConfiguration["Zoom"] = defaultVP.Zoom;
			m_VPConfiguration["Width"] = defaultVP.Width;
			m_VPConfiguration["Height"] = defaultVP.Height;
		}

		/// <summary>
		/// Indexer to access the the object data using attribute names
		/// they have to defined in configuration definition section
		/// </summary>
		public object this[string name]
		{
			get { return m_VPConfiguration[name]; }
			set { m_VPConfiguration[name] = value; }
		}

		public Ion.Framework.IConfiguration DataConfiguration
		{
			get { return m_VPConfiguration; }
		}

		/// <summary>
		/// Gets the unique Id for the object
		/// </summary>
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

		/// <summary>
		/// Gets and sets if the video PTZ and privacy is enabled
		/// </summary>
		public virtual bool Enabled
		{
			get { return Convert.ToBoolean(m_VPConfiguration["Enabled"]); }
			set { m_VPConfiguration["Enabled"] = value; }
		}

		/// <summary>
		/// Gets and sets the Pan location in the image
		/// </summary>
		public virtual int Pan
		{
			get { return Convert.ToInt32(m_VPConfiguration["Pan"]); }
			set
			{
				m_VPConfiguration["Pan"] = value;
			}
		}

		/// <summary>
		/// Gets and sets the Tilt location in the image
		/// </summary>
		public virtual int Tilt
		{
			get { return Convert.ToInt32(m_VPConfiguration["Tilt"]); }
			set { m_VPConfiguration["Tilt"] = value; }
		}

		/// <summary>
		/// Gets and sets the Zoom value
		/// </summary>
		public virtual uint Zoom
		{
			get { return Convert.ToUInt32(m_VPConfiguration["Zoom"]); }
			set
			{
				m_VPConfiguration["Zoom"] = value;
			}
		}

		/// <summary>
		/// Gets and sets the Width
		/// </summary>
		public virtual uint Width
		{
			get { return Convert.ToUInt32(m_VPConfiguration["Width"]); }
			set
			{
				m_VPConfiguration["Width"] = value;
			}
		}

		/// <summary>
		/// Gets and sets the Height
		/// </summary>
		public virtual uint Height
		{
			get { return Convert.ToUInt32(m_VPConfiguration["Height"]); }
			set
			{
				m_VPConfiguration["Height"] = value;
			}
		}

		/// <summary>
		/// gets data members in XML
		/// </summary>
		/// <param name="memory">If set to true then xml data will be in memory
		/// xml file name will be the member name
		/// else using the stream create a xml file name
		/// </param>
		/// <param name="writer">XML Stream</param>
		public void Export(StreamWriter writer, bool memory)
		{
			m_VPConfiguration.Export(writer, memory);
		}

		/// <summary>
		/// Statuses are read by position, so the configuration must return one entry per requested
		/// name, in the same order as propertyNames.
		/// </summary>
		public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
		{
			List<PropertyDescription> statuses = m_VPConfiguration.Refresh(propertyNames);
			int i = 0;
			foreach (PropertyName p in propertyNames)
			{
				if (statuses[i].Status == AttributeStatus.ok)
				{
					PropertyInfo pi = GetType().GetProperty(p.Name);
					if (pi != null && pi.CanWrite)
					{
						// Assigning a property its own current value runs its setter, so a derived
						// class that overrides a setter can react to a value refreshed from the
						// store. Properties without a setter are skipped.
						pi.SetValue(this, pi.GetValue(this, null), null);
					}
				}
				i++;
			}
			return statuses;
		}

		public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
		{
			return m_VPConfiguration.Persist(propertyNames);
		}

		/// <summary>
		/// The video input is looked up on first use and cached. If the manager service is not
		/// registered, this returns null and the lookup is tried again on the next call.
		/// </summary>
		public IVideoInput ReferencedVideoInput()
		{
			if (m_VideoInput == null)
			{
				VideoInputManagerService videoInputManagerService  = (VideoInputManagerService)ServiceManager.GetInstance().GetService("VideoInputManagerService");
				if (videoInputManagerService != null)
				{
					m_VideoInput = videoInputManagerService.GetVideoInput(VideoInputUniqueId);
				}
			}
			return m_VideoInput;
		}
	}
}
