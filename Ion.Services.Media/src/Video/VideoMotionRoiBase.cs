/*
 * Holds the persisted settings of one motion region as a configuration record and resolves the
 * video input it belongs to. Instances either load or wrap an existing record, or copy a template
 * region into a new record whose id comes from a static counter. UpdateMaxUniqueId keeps that
 * counter above ids already in use, and the counter is shared under a static lock. Typed
 * properties convert raw configuration entries on each read. Refresh reloads named entries and
 * then reassigns them through the runtime type's own setters, which may be overridden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Ion.Framework.Logging;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Media.Data;

#pragma warning disable 1591

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// VideoMotionRoiBase.
    /// </summary>
    public class VideoMotionRoiBase
    {
        /// <summary>
        /// Every property below reads from and writes to this record on each access; nothing is
        /// cached.
        /// </summary>
        protected VideoMotionRoiConfiguration m_VMConfiguration;

        /// <summary>
        /// Null until supplied by a constructor or resolved on first ReferencedVideoInput call.
        /// </summary>
        protected IVideoInput m_VideoInput;

        protected ILogger ms_Logger = IonLogger.GetInstance();

        protected static object s_LockObject = new object();
        /// <summary>
        /// Next id handed out by the copying constructor; shared across all instances and read or
        /// changed only under s_LockObject.
        /// </summary>
        private static int s_Id = 0;

        public VideoMotionRoiBase(int id)
        {
            // Loads an existing stored record by its id under the "VideoMotionRoi" section.
            m_VMConfiguration = (VideoMotionRoiConfiguration)Configuration.Retrieve(Convert.ToString(id), "VideoMotionRoi", typeof(VideoMotionRoiConfiguration), false);
        }

        public VideoMotionRoiBase(VideoMotionRoiConfiguration vmConfiguration)
        {
            m_VMConfiguration = vmConfiguration;
        }

        public VideoMotionRoiBase(IVideoInput vi, VideoMotionRoiConfiguration vmConfiguration)
        {
            m_VideoInput = vi;
            m_VMConfiguration = vmConfiguration;
        }

        public VideoMotionRoiBase(IVideoInput vi, VideoMotionRoiBase defaultVM)
        {
            int id;

            lock (s_LockObject)
            {
                // Takes the current counter value and advances it atomically, so two concurrent
                // copies cannot receive the same id.
                id = s_Id++;
            }

            m_VideoInput = vi;
            // A new record is created and filled from the template. Only the video input's Id is
            // taken from vi; the region's InternalId and all its settings come from defaultVM.
            m_VMConfiguration = Configuration.CreateNew(id.ToString(), "VideoMotionRoi", typeof(VideoMotionRoiConfiguration)) as VideoMotionRoiConfiguration;
            m_VMConfiguration["VideoInputUniqueId"] = vi.Id;
            m_VMConfiguration["InternalId"] = defaultVM.InternalId;
            m_VMConfiguration["Enabled"] = defaultVM.Enabled;
            m_VMConfiguration["Position"] = defaultVM.Position;
            m_VMConfiguration["MotionOnThreshold"] = defaultVM.MotionOnThreshold;
            m_VMConfiguration["MotionOffThreshold"] = defaultVM.MotionOffThreshold;
            m_VMConfiguration["Sensitivity"] = defaultVM.Sensitivity;
            m_VMConfiguration["FrameCount"] = defaultVM.FrameCount;
            m_VMConfiguration["AlarmOnDelay"] = defaultVM.AlarmOnDelay;
            m_VMConfiguration["AlarmOffDelay"] = defaultVM.AlarmOffDelay;
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Raises the counter past an id already in use: with s_Id 3, passing 7 makes it 8, while
        /// passing 2 leaves it at 3.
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

        public object this[string name]
        {
            get
            {
                return m_VMConfiguration[name];
            }

            set
            {
                m_VMConfiguration[name] = value;
            }
        }

        public IConfiguration DataConfiguration
        {
            get
            {
                return m_VMConfiguration;
            }
        }

        public virtual int Id
        {
            get
            {
                // The record's UniqueId is stored as text, so this conversion throws if it is not
                // numeric.
                return Convert.ToInt32(m_VMConfiguration.UniqueId);
            }
        }

        public virtual int VideoInputUniqueId
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["VideoInputUniqueId"]);
            }
        }

        public int InternalId
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["InternalId"]);
            }
            set
            {
                m_VMConfiguration["InternalId"] = value;
            }
        }

        public virtual bool Enabled
        {
            get
            {
                return Convert.ToBoolean(m_VMConfiguration["Enabled"]);
            }

            set
            {
                m_VMConfiguration["Enabled"] = value;
            }
        }

        public virtual string Position
        {
            get
            {
                // Unlike the other properties, a missing or non-string entry yields null instead
                // of a conversion result.
                return m_VMConfiguration["Position"] as string;
            }

            set
            {
                m_VMConfiguration["Position"] = value;
            }
        }

        public virtual int FrameCount
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["FrameCount"]);
            }

            set
            {
                m_VMConfiguration["FrameCount"] = value;
            }
        }

        public virtual int MotionOnThreshold
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["MotionOnThreshold"]);
            }

            set
            {
                m_VMConfiguration["MotionOnThreshold"] = value;
            }
        }

        public virtual int MotionOffThreshold
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["MotionOffThreshold"]);
            }

            set
            {
                m_VMConfiguration["MotionOffThreshold"] = value;
            }
        }

        public virtual int Sensitivity
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["Sensitivity"]);
            }

            set
            {
                m_VMConfiguration["Sensitivity"] = value;
            }
        }

        public virtual int AlarmOnDelay
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["AlarmOnDelay"]);
            }

            set
            {
                m_VMConfiguration["AlarmOnDelay"] = value;
            }
        }

        public virtual int AlarmOffDelay
        {
            get
            {
                return Convert.ToInt32(m_VMConfiguration["AlarmOffDelay"]);
            }

            set
            {
                m_VMConfiguration["AlarmOffDelay"] = value;
            }
        }

        /// <summary>
        /// Method used to export the roi configuration
        /// </summary>
        /// <param name="writer">Stream</param>
        /// <param name="memory">Export memory only (True)</param>
        public void Export(StreamWriter writer, bool memory)
        {
            this.m_VMConfiguration.Export(writer, memory);
        }

        public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // propDescList is indexed in step with propertyNames, so it must return one
            // description per name, in order.
            List<PropertyDescription> propDescList = m_VMConfiguration.Refresh(propertyNames);

            int i = 0;

            foreach (PropertyName name in propertyNames)
            {
                if (propDescList[i].Status == AttributeStatus.ok)
                {
                    // GetType returns the runtime type, so a derived class's setter runs and its
                    // checks and side effects apply to the reloaded value.
                    PropertyInfo p = this.GetType().GetProperty(name.Name);

                    if (p != null && p.CanWrite)
                    {
                        // Assigns each reloaded value back to itself; names that are not writable
                        // properties are skipped silently.
                        p.SetValue(this, p.GetValue(this, null), null);
                    }
                }

                i++;
            }

            return propDescList;
        }

        public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return m_VMConfiguration.Persist(propertyNames);
        }

        public IVideoInput ReferencedVideoInput()
        {
            // Resolved from the VideoInputManagerService by VideoInputUniqueId and cached; if the
            // service is missing, null is returned and the lookup is tried again on the next call.
            if (m_VideoInput == null)
            {
                VideoInputManagerService vims = (VideoInputManagerService)ServiceManager.GetInstance().GetService("VideoInputManagerService");

                if (vims != null)
                {
                    m_VideoInput = vims.GetVideoInput(this.VideoInputUniqueId);
                }
            }

            return m_VideoInput;
        }
    }
}
