using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Services.Media.Data;
using System.IO;
using System.Reflection;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Implements IveMarking data but does not register it with the 
    /// Service Manager.
    /// </summary>
    public class VideoInputIveMarkingBase : IVideoInputIveMarkingBase
    {
        /// <summary>
        /// IveMarking configuration.
        /// </summary>
        protected VideoInputIveMarkingConfiguration m_VIIMConfiguration;

        /// <summary>
        /// Store the associated VideoInput.
        /// </summary>
        protected IVideoInput m_VideoInput;

        /// <summary>
        /// Logger for this service.
        /// </summary>
        protected ILogger ms_Logger = IonLogger.GetInstance();

        /// <summary>
        /// IveMarking constructor.
        /// </summary>
        /// <param name="id">Unique id of configuration</param>
        public VideoInputIveMarkingBase(int id)
        {
            // This loads an existing stored configuration by id. m_VideoInput stays null until
            // ReferencedVideoInput resolves it.
            m_VIIMConfiguration = (VideoInputIveMarkingConfiguration)Configuration.Retrieve(Convert.ToString(id), "VideoInputIveMarking", typeof(VideoInputIveMarkingConfiguration), false);
        }

        /// <summary>
        /// IveMarking constructor.
        /// </summary>
        /// <param name="vtConfiguration">The IveMarking configuration</param>
        public VideoInputIveMarkingBase(VideoInputIveMarkingConfiguration vtConfiguration)
        {
            m_VIIMConfiguration = vtConfiguration;
        }

        /// <summary>
        /// Initializes a new instance of the VideoInputIveMarkingBase class... Used when a new VideoInput is created.
        /// </summary>
        /// <param name="vi">The video input.</param>
        /// <param name="vtConfiguration">The IveMarking configuration.</param>
        public VideoInputIveMarkingBase(IVideoInput vi, VideoInputIveMarkingConfiguration vtConfiguration)
        {
            m_VideoInput = vi;
            m_VIIMConfiguration = vtConfiguration;
        }

        /// <summary>
        /// Initializes a new instance of the VideoInputIveMarkingBase class... Used when a new VideoInput is created, we want to override the defaults
        /// </summary>
        /// <param name="vi">The video input.</param>
        /// <param name="defaultVIIM">The IveMarking data providing the default values.</param>
        public VideoInputIveMarkingBase( IVideoInput vi, VideoInputIveMarkingBase defaultVIIM )
        {
            // The id is reserved under the lock so that concurrent creations never share an id.
            int id;
            lock (s_LockObject)
            {
                id = s_Id++;
            }
            m_VideoInput = vi;
            m_VIIMConfiguration = Configuration.CreateNew(id.ToString(), "VideoInputIveMarking", typeof(VideoInputIveMarkingConfiguration)) as VideoInputIveMarkingConfiguration;

            // Every field is copied from the template. The template's own id is not copied.
            m_VIIMConfiguration["VideoInputUniqueId"] = m_VideoInput.Id;
            m_VIIMConfiguration["Enabled"] = defaultVIIM.Enabled;
            m_VIIMConfiguration["DefaultOrientation"] = defaultVIIM.DefaultOrientation;
            m_VIIMConfiguration["LensRPL"] = defaultVIIM.LensRPL;
            m_VIIMConfiguration["ACS"] = defaultVIIM.ACS;
            m_VIIMConfiguration["LensRPL_1"] = defaultVIIM.LensRPL_1;
            m_VIIMConfiguration["ACS_1"] = defaultVIIM.ACS_1;
            m_VIIMConfiguration["OrientationEnabled"] = defaultVIIM.OrientationEnabled;
            m_VIIMConfiguration["CalibrationRotation"] = defaultVIIM.CalibrationRotation;
            m_VIIMConfiguration["CalibrationRotation_1"] = defaultVIIM.CalibrationRotation_1;
            m_VIIMConfiguration["CalibrationTranslation"] = defaultVIIM.CalibrationTranslation;
            m_VIIMConfiguration["CalibrationTranslation_1"] = defaultVIIM.CalibrationTranslation_1;
        }

        /// <summary>
        /// Initializes the VideoInputIveMarkingBase data.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Ensures that the next ID defined in this class will always stricly higher
        /// than the given maximum ID.
        /// </summary>
        /// <param name="NewMaxUniqId">The maximum ID</param>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // The check and update happen under the same lock as id allocation, so an id handed
            // out after this call is always greater than NewMaxUniqId. A smaller value never
            // lowers the counter.
            lock (s_LockObject)
            {
                if (NewMaxUniqId >= s_Id)
                {
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }

        /// <summary>
        /// Returns data stored in configuration Property from attribute name
        /// </summary>
        /// <param name="name">Attribute Name</param>
        /// <returns>Object.</returns>
        public object this[string name]
        {
            get
            {
                return m_VIIMConfiguration[name];
            }
            set
            {
                m_VIIMConfiguration[name] = value;
            }
        }

        /// <summary>
        /// Returns the configuration object
        /// </summary>
        public IConfiguration DataConfiguration
        {
            get
            {
                return m_VIIMConfiguration;
            }
        }

        /// <summary>
        /// Gets the unique id.
        /// </summary>
        /// <value>The id.</value>
        public virtual int Id
        {
            get
            {
                return Convert.ToInt32(m_VIIMConfiguration.UniqueId);
            }
        }

        /// <summary>
        /// Gets the video input id.
        /// </summary>
        /// <value>The video input.</value>
        public virtual int VideoInputUniqueId
        {
            get
            {
                // This throws if the stored value is missing or not numeric.
                return Convert.ToInt32(m_VIIMConfiguration["VideoInputUniqueId"]);
            }
        }

        /// <summary>
        /// Returns the VideoInputId
        /// </summary>
        /// <value>The VideoInputId/GenericId.</value>
        public virtual string VideoInputId
        {
            get
            {
                return ReferencedVideoInput().ToString();
            }
        }

        /// <summary>
        /// Enabled 
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                return Convert.ToBoolean(m_VIIMConfiguration["Enabled"]);
            }
            set
            {
                m_VIIMConfiguration["Enabled"] = value;
            }
        }

        /// <summary>
        /// Default Orientation 
        /// </summary>
        public virtual string DefaultOrientation
        {
            get
            {
                // Using "as string" returns null instead of throwing when the stored value is
                // missing or not a string. The string getters below behave the same way.
                return m_VIIMConfiguration["DefaultOrientation"] as string;
            }
            set
            {
                m_VIIMConfiguration["DefaultOrientation"] = value;
            }
        }

        /// <summary>
        /// Lens RPL
        /// </summary>
        public virtual string LensRPL
        {
            get
            {
                return m_VIIMConfiguration["LensRPL"] as string;
            }
            set
            {
                m_VIIMConfiguration["LensRPL"] = value;
            }
        }

        /// <summary>
        /// Lens RPL for Camera 1
        /// </summary>
        public virtual string LensRPL_1
        {
            get
            {
                return m_VIIMConfiguration["LensRPL_1"] as string;
            }
            set
            {
                m_VIIMConfiguration["LensRPL_1"] = value;
            }
        }

        /// <summary>
        /// ACS array
        /// </summary>
        public virtual string ACS
        {
            get
            {
                return m_VIIMConfiguration["ACS"] as string;
            }
            set
            {
                m_VIIMConfiguration["ACS"] = value;
            }
        }

        /// <summary>
        /// ACS array
        /// </summary>
        public virtual string ACS_1
        {
            get
            {
                return m_VIIMConfiguration["ACS_1"] as string;
            }
            set
            {
                m_VIIMConfiguration["ACS_1"] = value;
            }
        }

        /// <summary>
        /// Orientation Enabled
        /// </summary>
        public virtual bool OrientationEnabled
        {
            get
            {
                return Convert.ToBoolean(m_VIIMConfiguration["OrientationEnabled"]);
            }
            set
            {
                m_VIIMConfiguration["OrientationEnabled"] = value;
            }
        }

        /// <summary>
        /// Calibration Rotation
        /// </summary>
        public virtual string CalibrationRotation
        {
            get
            {
                return m_VIIMConfiguration["CalibrationRotation"] as string;
            }
            set
            {
                m_VIIMConfiguration["CalibrationRotation"] = value;
            }
        }

        /// <summary>
        /// Calibration Rotation for Camera 1
        /// </summary>
        public virtual string CalibrationRotation_1
        {
            get
            {
                return m_VIIMConfiguration["CalibrationRotation_1"] as string;
            }
            set
            {
                m_VIIMConfiguration["CalibrationRotation_1"] = value;
            }
        }       

        /// <summary>
        /// Calibration Translation
        /// </summary>
        public virtual string CalibrationTranslation
        {
            get
            {
                return m_VIIMConfiguration["CalibrationTranslation"] as string;
            }
            set
            {
                m_VIIMConfiguration["CalibrationTranslation"] = value;
            }
        }

        /// <summary>
        /// Calibration Translation for Camera 1
        /// </summary>
        public virtual string CalibrationTranslation_1
        {
            get
            {
                return m_VIIMConfiguration["CalibrationTranslation_1"] as string;
            }
            set
            {
                m_VIIMConfiguration["CalibrationTranslation_1"] = value;
            }
        }
        /// <summary>
        /// Exports the configuration of all attributes.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="memory">The memory.</param>
        public void Export(StreamWriter writer, bool memory)
        {
            m_VIIMConfiguration.Export(writer, memory);
        }

        /// <summary>
        /// Refresh.
        /// </summary>
        /// <param name="propertyNames">Attribute Name List</param>
        /// <returns>Attribute Description List</returns>
        public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // The result is assumed to hold one description per requested name, in the same order.
            // The index i pairs each name with its status.
            List<PropertyDescription> pd = m_VIIMConfiguration.Refresh(propertyNames);
            int i = 0;
            foreach (var pn in propertyNames)
            {
                if (pd[i++].Status == AttributeStatus.ok)
                {
                    // For a successful refresh, the value is written back through the property's
                    // own setter. This lets any overriding setter in a subclass react to the
                    // reloaded value.
                    PropertyInfo p = this.GetType().GetProperty(pn.Name);
                    if (p != null && p.CanWrite)
                    {
                        p.SetValue(this, (p.GetValue(this, null)), null);
                    }
                }
            }

            return pd;
        }

        /// <summary>
        /// Persist.
        /// </summary>
        /// <param name="propertyNames">Names of attributes to persist</param>
        /// <returns>Attribute Description List</returns>
        public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return m_VIIMConfiguration.Persist(propertyNames);
        }

        /// <summary>
        /// Returns the VideoInput object
        /// </summary>
        /// <returns></returns>
        public IVideoInput ReferencedVideoInput()
        {
            // The input is resolved lazily through the service, and the result is cached once it
            // is found. It stays null if the service or the input is missing.
            if (m_VideoInput == null)
            {
                // The direct cast throws if the registered service is of another type.
                VideoInputManagerService vim = (VideoInputManagerService)ServiceManager.GetInstance().GetService("VideoInputManagerService");
                if (vim != null)
                {
                    m_VideoInput = vim.GetVideoInput(VideoInputUniqueId);
                }
            }
            return m_VideoInput;
        }

        /// <summary>Critical section lock object.</summary>
        protected static object s_LockObject = new object();

        /// <summary>Unique id Counter.</summary>
        private static int s_Id = 0;
    }
}
