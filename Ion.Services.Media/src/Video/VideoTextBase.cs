/*
 * Holds one video text overlay's settings in a VideoTextConfiguration and exposes them as typed
 * properties read and written by string key. Constructors either load a stored configuration by
 * id, wrap a given one, or create a new configuration and copy another overlay's values into it.
 * Ids for new configurations come from a static counter that UpdateMaxUniqueId raises above ids
 * already in use. The owning video input is looked up lazily through VideoInputManagerService by
 * VideoInputUniqueId and cached.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Services.Media;
using Ion.Services.Media.Data;
using Ion.Framework;
using Ion.Framework.Core;

namespace Ion.Services.Media.Video
{
    public class VideoTextBase : IVideoTextBase
    {
        /// <summary>
        /// Shared by every instance; it guards s_Id in both the copying constructor and
        /// UpdateMaxUniqueId.
        /// </summary>
        protected static object s_LockObject = new object();
        private static int s_Id = 0;

        protected VideoTextConfiguration m_VTConfiguration;
        protected IVideoInput m_VideoInput;
        protected ILogger ms_Logger = IonLogger.GetInstance();

        /// <summary>
        /// m_VideoInput stays null here, so the input is resolved later by ReferencedVideoInput
        /// from the stored VideoInputUniqueId.
        /// </summary>
        public VideoTextBase(int id)
        {
            // load data from config file
            m_VTConfiguration = (VideoTextConfiguration)Configuration.Retrieve(Convert.ToString(id), "VideoText", typeof(VideoTextConfiguration), false);
        }

        public VideoTextBase(VideoTextConfiguration vtConfiguration)
        {
            m_VTConfiguration = vtConfiguration;
        }

        public VideoTextBase(IVideoInput vi, VideoTextConfiguration vtConfiguration)
        {
            m_VideoInput = vi;
            m_VTConfiguration = vtConfiguration;
        }

        public VideoTextBase(IVideoInput vi, VideoTextBase defaultVT)
        {
            int id;
            lock (s_LockObject)
            {
                // Takes the current counter value and then increments it: with s_Id at 4 this
                // configuration is named "4" and the next one gets 5.
                id = s_Id++;
            }

            m_VideoInput = vi;
            // create from scratch.
            m_VTConfiguration = Configuration.CreateNew(id.ToString(), "VideoText", typeof(VideoTextConfiguration)) as VideoTextConfiguration;

            // Every value is copied from defaultVT except the input id, which comes from vi so the
            // copy belongs to the new input.
            m_VTConfiguration["VideoInputUniqueId"] = vi.Id;
            m_VTConfiguration["InternalId"] = defaultVT.InternalId;
            m_VTConfiguration["Enabled"] = defaultVT.Enabled;
            m_VTConfiguration["String1Position"] = defaultVT.String1Position;
            m_VTConfiguration["String1Size"] = defaultVT.String1Size;
            m_VTConfiguration["String1"] = defaultVT.String1;
            m_VTConfiguration["String2Position"] = defaultVT.String2Position;
            m_VTConfiguration["String2Size"] = defaultVT.String2Size;
            m_VTConfiguration["String2"] = defaultVT.String2;
            m_VTConfiguration["StringColor"] = defaultVT.StringColor;
        }
        public void Initialize()
        {
        }
        /// <summary>
        /// Keeps the next unique id above the given one.
        /// </summary>
        /// <param name="NewMaxUniqId"></param>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // With s_Id at 3, passing 7 raises it to 8, while passing 2 leaves it at 3, so new ids
            // never reuse one already loaded.
            lock (s_LockObject)
            {
                if (NewMaxUniqId >= s_Id)
                    s_Id = NewMaxUniqId + 1;
            }
        }
        /// <summary>
        /// Raw access with no conversion or validation, unlike the typed properties below.
        /// </summary>
        public object this[string name]
        {
            get { return m_VTConfiguration[name]; }
            set { m_VTConfiguration[name] = value; }
        }




        #region IVideoInputBase

        public IConfiguration DataConfiguration
        {
            get { return m_VTConfiguration; }
        }

        public virtual int Id
        {
            get { return Convert.ToInt32(m_VTConfiguration.UniqueId); }
        }

        public virtual int VideoInputUniqueId
        {
            get { return Convert.ToInt32(m_VTConfiguration["VideoInputUniqueId"]); }
        }

        public int InternalId
        {
            // Convert.ToInt32 and Convert.ToBoolean turn a missing null entry into 0 or false,
            // while the string getters below use "as" and yield null for a missing or non-string
            // entry.
            get { return Convert.ToInt32(m_VTConfiguration["InternalId"]); }
            set { m_VTConfiguration["InternalId"] = value; }
        }

        public virtual string VideoInputId
        {
            // Throws a NullReferenceException when the input cannot be resolved.
            get { return ReferencedVideoInput().ToString(); }
        }
        public virtual bool Enabled
        {
            get { return Convert.ToBoolean(m_VTConfiguration["Enabled"]); }
            set { m_VTConfiguration["Enabled"] = value; }
        }
        public virtual string String1Position
        {
            get { return m_VTConfiguration["String1Position"] as string; }
            set { m_VTConfiguration["String1Position"] = value; }
        }
        public virtual string String1Size
        {
            get { return m_VTConfiguration["String1Size"] as string; }
            set { m_VTConfiguration["String1Size"] = value; }
        }
        public virtual string String1
        {
            get { return m_VTConfiguration["String1"] as string; }
            set { m_VTConfiguration["String1"] = value; }
        }
        public virtual string String2Position
        {
            get { return m_VTConfiguration["String2Position"] as string; }
            set { m_VTConfiguration["String2Position"] = value; }
        }
        public virtual string String2Size
        {
            get { return m_VTConfiguration["String2Size"] as string; }
            set { m_VTConfiguration["String2Size"] = value; }
        }
        public virtual string String2
        {
            get { return m_VTConfiguration["String2"] as string; }
            set { m_VTConfiguration["String2"] = value; }
        }
        public virtual string StringColor
        {
            get { return m_VTConfiguration["StringColor"] as string; }
            set { m_VTConfiguration["StringColor"] = value; }
        }
        public void Export(System.IO.StreamWriter writer, bool memory)
        {
            m_VTConfiguration.Export(writer, memory);
        }
        #region Used by Configurations
        public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // The descriptions are assumed to line up with propertyNames by position, with at
            // least as many entries.
            List<PropertyDescription> descriptions;
            descriptions = m_VTConfiguration.Refresh(propertyNames);
            int i = 0;
            foreach (PropertyName pname in propertyNames)
            {
                // A property whose refresh reports rebootrequired is written back to itself
                // through reflection so its setter runs with the current value; unknown or
                // read-only names are skipped.
                if (descriptions[i].Status == AttributeStatus.rebootrequired)
                {
                    System.Reflection.PropertyInfo info = this.GetType().GetProperty(pname.Name);
                    if (info != null && info.CanWrite)
                    {
                        info.SetValue(this, info.GetValue(this, null), null);
                    }
                }
                i++;
            }
            return descriptions;
        }

        public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return m_VTConfiguration.Persist(propertyNames);
        }

        #endregion
        #endregion

        public IVideoInput ReferencedVideoInput()
        {
            // Resolved on first use and cached; if the service is missing, null is returned and
            // the lookup is retried on the next call.
            if (m_VideoInput == null)
            {
                var vi = (VideoInputManagerService)ServiceManager.GetInstance().GetService("VideoInputManagerService");
                if (vi != null)
                {
                    m_VideoInput = vi.GetVideoInput(VideoInputUniqueId);
                }
            }
            return m_VideoInput;
        }
    }

}
