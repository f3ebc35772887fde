/*
 * Holds one video input's stored privacy settings in a VideoPrivacyConfiguration record and
 * exposes them as typed properties read and written by string key. A record is loaded by id,
 * handed in, or created by copying a default object under a new id taken from a static counter
 * shared by all instances. Export, Refresh and Persist pass through to the record. Refresh also
 * pushes each refreshed value back through its property setter. The video input is either supplied
 * at construction or looked up later through VideoInputManagerService using the stored
 * VideoInputUniqueId.
 */
using System;
using System.Data;
using Ion.Framework;
using Ion.Framework.Service;
using System.IO;
using System.Collections.Generic;
using Ion.Framework.Core;
using System.Reflection;
using Ion.Framework.Logging;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class VideoPrivacyBase : IVideoPrivacyBase
    {
        /// <summary>
        /// Every property reads and writes this record by string key. The keys must match the names
        /// VideoPrivacy registers and requests.
        /// </summary>
        protected VideoPrivacyConfiguration m_VPConfiguration;
        /// <summary>
        /// May be null until ReferencedVideoInput resolves it. The constructors that take no
        /// IVideoInput leave it null.
        /// </summary>
        protected IVideoInput m_VideoInput;
        protected ILogger ms_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Static, so one lock guards s_Id across all instances and threads.
        /// </summary>
        protected static object s_LockObject = new object();
        /// <summary>
        /// The next id to hand out. It starts at 0, and UpdateMaxUniqueId can only raise it.
        /// </summary>
        private static int s_Id = 0;

        /// <summary>
        /// Loads an existing record whose id is the integer converted to a string, under the
        /// "VideoPrivacy" name. The video input is resolved later by ReferencedVideoInput.
        /// </summary>
        public VideoPrivacyBase(int id)
        {
            m_VPConfiguration = (VideoPrivacyConfiguration)Configuration.Retrieve(Convert.ToString(id),
            "VideoPrivacy", typeof(VideoPrivacyConfiguration), false);
        }


        public VideoPrivacyBase(VideoPrivacyConfiguration vpConfiguration)
        {
            m_VPConfiguration = vpConfiguration;
        }

        /// <summary>  Constructor from narrow VI interface </summary>        
        public VideoPrivacyBase(IVideoInput vi, VideoPrivacyConfiguration vpConfiguration)
        {
            m_VideoInput = vi;
            m_VPConfiguration = vpConfiguration;
        }

        /// <summary>  Constructor from narrow VI interface </summary> 
        /// <param name="vi">VideoInput</param>
        /// <param name="defaultVP">Video Privacy</param>
        public VideoPrivacyBase(IVideoInput vi, VideoPrivacyBase defaultVP)
        {
            int Id;
            // Reading and incrementing under the lock gives each concurrent construction a
            // distinct id. For example, with s_Id at 5 this object gets 5 and s_Id becomes 6.
            lock (s_LockObject)
            {
                Id = s_Id++;
            }
            m_VideoInput = vi;
            m_VPConfiguration = Configuration.CreateNew(Id.ToString(), "VideoPrivacy",
                typeof(VideoPrivacyConfiguration)) as VideoPrivacyConfiguration;
            // Only the video input link comes from vi. InternalId, Enabled and all sixteen zones
            // are copied from defaultVP whatever the board family.
            m_VPConfiguration["VideoInputUniqueId"] = vi.Id;
            m_VPConfiguration["InternalId"] = defaultVP.InternalId;
            m_VPConfiguration["Enabled"] = defaultVP.Enabled;
            m_VPConfiguration["Zone1"] = defaultVP.Zone1;
            m_VPConfiguration["Zone2"] = defaultVP.Zone2;
            m_VPConfiguration["Zone3"] = defaultVP.Zone3;
            m_VPConfiguration["Zone4"] = defaultVP.Zone4;
            m_VPConfiguration["Zone5"] = defaultVP.Zone5;
            m_VPConfiguration["Zone6"] = defaultVP.Zone6;
            m_VPConfiguration["Zone7"] = defaultVP.Zone7;
            m_VPConfiguration["Zone8"] = defaultVP.Zone8;
            m_VPConfiguration["Zone9"] = defaultVP.Zone9;
            m_VPConfiguration["Zone10"] = defaultVP.Zone10;
            m_VPConfiguration["Zone11"] = defaultVP.Zone11;
            m_VPConfiguration["Zone12"] = defaultVP.Zone12;
            m_VPConfiguration["Zone13"] = defaultVP.Zone13;
            m_VPConfiguration["Zone14"] = defaultVP.Zone14;
            m_VPConfiguration["Zone15"] = defaultVP.Zone15;
            m_VPConfiguration["Zone16"] = defaultVP.Zone16;
        }

        /// <summary>Initializes dependendent values</summary>
        public void Initialize()
        {

        }

        /// <summary>
        /// Keeps the counter above any id passed in. With s_Id at 0 and NewMaxUniqId 41, s_Id
        /// becomes 42; a value below s_Id is ignored.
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


        /// <summary> Indexer for string to object access </summary>
        public object this[string name]
        {
            get
            {
                // Raw access by key with no validation, so writes here bypass VideoPrivacy's
                // ValidatePosition.
                return m_VPConfiguration[name];
            }
            set
            {
                m_VPConfiguration[name] = value;
            }
        }

        /// <summary> Returns data configuration </summary>
        public IConfiguration DataConfiguration
        {
            get
            {
                return m_VPConfiguration;
            }
        }

        /// <summary> Returns the id of the object </summary>
        public virtual int Id
        {
            get
            {
                // The record's UniqueId is converted with Convert.ToInt32, which throws if it is
                // not numeric text.
                return Convert.ToInt32(m_VPConfiguration.UniqueId);
            }
        }

        /// <summary> Returns the video input this object references </summary>
        public virtual int VideoInputUniqueId
        {
            get
            {
                // Convert.ToInt32 returns 0 for a null value, so a missing key reads as input id
                // 0.
                return Convert.ToInt32(m_VPConfiguration["VideoInputUniqueId"]);
            }
        }

        /// <summary> Returns the id of this privacy on VideoInput.  </summary>
        public int InternalId
        {
            get
            {
                return Convert.ToInt32(m_VPConfiguration["InternalId"]);
            }
            set
            {
                m_VPConfiguration["InternalId"] = value;
            }
        }


        /// <summary> Returns the video input this object represents if found. </summary>
        public virtual string VideoInputId
        {
            get
            {
                // Uses the referenced input's ToString(). If no input can be resolved,
                // ReferencedVideoInput returns null and this line throws.
                return ReferencedVideoInput().ToString();
            }
        }

        /// <summary> Gets/Sets whether the Privacy is Enabled. </summary>
        public virtual bool Enabled
        {
            get
            {
                // Convert.ToBoolean returns false for a null value, so a missing key reads as
                // disabled.
                return Convert.ToBoolean(m_VPConfiguration["Enabled"]);
            }
            set
            {
                m_VPConfiguration["Enabled"] = value;
            }
        }

        /// <summary> Privacy First Zone </summary>        
        public virtual string Zone1
        {
            get
            {
                // The as cast yields null when the key is missing or holds a non-string.
                // VideoPrivacy's zone handling would then fail when it splits the value.
                return m_VPConfiguration["Zone1"] as string;
            }
            set
            {
                m_VPConfiguration["Zone1"] = value;
            }
        }

        public virtual string Zone2
        {
            get
            {
                return m_VPConfiguration["Zone2"] as string;
            }
            set
            {
                m_VPConfiguration["Zone2"] = value;
            }
        }
        public virtual string Zone3
        {
            get
            {
                return m_VPConfiguration["Zone3"] as string;
            }
            set
            {
                m_VPConfiguration["Zone3"] = value;
            }
        }
        public virtual string Zone4
        {
            get
            {
                return m_VPConfiguration["Zone4"] as string;
            }
            set
            {
                m_VPConfiguration["Zone4"] = value;
            }
        }
        public virtual string Zone5
        {
            get
            {
                return m_VPConfiguration["Zone5"] as string;
            }
            set
            {
                m_VPConfiguration["Zone5"] = value;
            }
        }
        public virtual string Zone6
        {
            get
            {
                return m_VPConfiguration["Zone6"] as string;
            }
            set
            {
                m_VPConfiguration["Zone6"] = value;
            }
        }
        public virtual string Zone7
        {
            get
            {
                return m_VPConfiguration["Zone7"] as string;
            }
            set
            {
                m_VPConfiguration["Zone7"] = value;
            }
        }
        public virtual string Zone8
        {
            get
            {
                return m_VPConfiguration["Zone8"] as string;
            }
            set
            {
                m_VPConfiguration["Zone8"] = value;
            }
        }

        public virtual string Zone9
        {
            get
            {
                return m_VPConfiguration["Zone9"] as string;
            }
            set
            {
                m_VPConfiguration["Zone9"] = value;
            }
        }
        public virtual string Zone10
        {
            get
            {
                return m_VPConfiguration["Zone10"] as string;
            }
            set
            {
                m_VPConfiguration["Zone10"] = value;
            }
        }
        public virtual string Zone11
        {
            get
            {
                return m_VPConfiguration["Zone11"] as string;
            }
            set
            {
                m_VPConfiguration["Zone11"] = value;
            }
        }
        public virtual string Zone12
        {
            get
            {
                return m_VPConfiguration["Zone12"] as string;
            }
            set
            {
                m_VPConfiguration["Zone12"] = value;
            }
        }
        public virtual string Zone13
        {
            get
            {
                return m_VPConfiguration["Zone13"] as string;
            }
            set
            {
                m_VPConfiguration["Zone13"] = value;
            }
        }
        public virtual string Zone14
        {
            get
            {
                return m_VPConfiguration["Zone14"] as string;
            }
            set
            {
                m_VPConfiguration["Zone14"] = value;
            }
        }
        public virtual string Zone15
        {
            get
            {
                return m_VPConfiguration["Zone15"] as string;
            }
            set
            {
                m_VPConfiguration["Zone15"] = value;
            }
        }
        public virtual string Zone16
        {
            get
            {
                return m_VPConfiguration["Zone16"] as string;
            }
            set
            {
                m_VPConfiguration["Zone16"] = value;
            }
        }

        /// <summary>  Exports the current values in the configuration </summary>
        public void Export(StreamWriter writer, bool memory)
        {
            m_VPConfiguration.Export(writer, memory);
        }

        /// <summary>  Refreshes the values of the properties supplied from the config </summary>
        public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // descList is read by position alongside propertyNames, so the two must line up entry
            // for entry.
            List<PropertyDescription> descList = m_VPConfiguration.Refresh(propertyNames);
            int i = 0;
            foreach (PropertyName name in propertyNames)
            {
                if (descList[i].Status == AttributeStatus.ok)
                {
                    // For each refreshed name, the property is read and written back through its
                    // own setter, so an override in a derived class sees the new value. Names with
                    // no matching property, and read-only ones such as Id, are skipped.
                    PropertyInfo prop = GetType().GetProperty(name.Name);
                    if (prop != null && prop.CanWrite)
                    {
                        prop.SetValue(this, prop.GetValue(this, null), null);
                    }
                }
                i++;
            }
            return descList;
        }

        /// <summary>  Persists the values of the properties supplied </summary>
        public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            // Writes only the listed properties and returns the record's per-property status.
            return m_VPConfiguration.Persist(propertyNames);
        }


        /// <summary> Returns the referenced video input (if one) </summary>
        public IVideoInput ReferencedVideoInput()
        {
            // Looked up only while no input is cached. If the service or the input is not found,
            // null is returned and the lookup is tried again on the next call.
            if (m_VideoInput == null)
            {
                VideoInputManagerService vis = (VideoInputManagerService)ServiceManager.GetInstance().GetService("VideoInputManagerService");
                if (vis != null)
                {
                    m_VideoInput = vis.GetVideoInput(VideoInputUniqueId);
                }
            }
            return m_VideoInput;
        }

    }
}
