/*
 * Holds one video encoder profile's settings in a keyed configuration object and exposes each
 * setting as a property. Each property's attribute gives its component name, access roles, service
 * and declared limits. A profile is built in one of three ways: by loading a stored configuration
 * by number, by wrapping a given configuration, or by creating a fresh configuration under the
 * next value of a shared static counter and copying every setting from a default profile. Each
 * constructor ends by registering the properties under a component name taken from ToString.
 * UpdateMaxUniqueId moves the counter past numbers already in use.
 */
using Ion.Services.Core.Common;
using System;
using System.IO;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class EncoderProfile : DataObject, IEncoderProfile
    {
        /// <summary>
        /// Next number handed out by the copying constructor; it starts at 1, and it is read,
        /// incremented and raised only under s_UniqueIdLockObject.
        /// </summary>
        private static int s_Id = 1;

        /// <summary>
        /// Loads the configuration stored under the number's decimal string (7 becomes "7") in the
        /// "EncoderProfile" section, then registers; nothing is copied or defaulted here.
        /// </summary>
        public EncoderProfile(int id)
        {
            m_Configuration = (EncoderProfileConfiguration)Configuration.Retrieve(System.Convert.ToString(id), "EncoderProfile", typeof(EncoderProfileConfiguration), false);
            RegisterDataObject();
        }

        /// <summary>
        /// Keeps the supplied configuration object itself, so later property sets write into that
        /// same object.
        /// </summary>
        public EncoderProfile(EncoderProfileConfiguration epc)
        {
            m_Configuration = epc;
            RegisterDataObject();
        }

        /// <summary>
        /// Taking and incrementing the counter inside one lock means two threads never get the same
        /// number; with s_Id at 4 this profile gets 4 and s_Id becomes 5. InstanceId is stored
        /// before registration because ToString, and so the component name, reads it.
        /// </summary>
        public EncoderProfile(int instanceId, EncoderProfile defaultEP)
        {
            int id;

            lock (s_UniqueIdLockObject)
                id = s_Id++;

            m_Configuration = Configuration.CreateNew(id.ToString(), "EncoderProfile", typeof(EncoderProfileConfiguration)) as EncoderProfileConfiguration;
            m_Configuration["InstanceId"] = instanceId;

            // Defaults are copied before registering so the registered properties already hold
            // defaultEP's values; defaultEP must not be null, since each of its getters is read.
            InitializeConfiguration(defaultEP);

            RegisterDataObject();
        }

        /// <summary>
        /// Sets the component name from ToString and, unless Id is -1, adds the ten properties and
        /// registers them with the service manager; each constructor calls this last, once the
        /// configuration is in place.
        /// </summary>
        private void RegisterDataObject()
        {
            ComponentName = ToString();
            IncludeBoardId = false;

            if (Id != -1)
            {
                AddPropertyRegInfo("Name");
                AddPropertyRegInfo("Description");
                AddPropertyRegInfo("FixedCodec");
                AddPropertyRegInfo("Codec");
                AddPropertyRegInfo("Resolution");
                AddPropertyRegInfo("SkipRate");
                AddPropertyRegInfo("Quality");
                AddPropertyRegInfo("BitRate");
                AddPropertyRegInfo("IntraInterval");
                AddPropertyRegInfo("Profile");
                ServiceManager.GetInstance().RegisterComponentAttributes(this);
            }
        }

        /// <summary>
        /// Values arrive through defaultEP's getters, already converted by Convert, so a null
        /// numeric entry arrives as 0, a null string as an empty string and a null flag as false.
        /// </summary>
        private void InitializeConfiguration(EncoderProfile defaultEP)
        {
            m_Configuration["Name"] = defaultEP.Name;
            m_Configuration["Description"] = defaultEP.Description;
            m_Configuration["FixedCodec"] = defaultEP.FixedCodec;
            m_Configuration["Codec"] = defaultEP.Codec;
            m_Configuration["Resolution"] = defaultEP.Resolution;
            m_Configuration["SkipRate"] = defaultEP.SkipRate;
            m_Configuration["Quality"] = defaultEP.Quality;
            m_Configuration["BitRate"] = defaultEP.BitRate;
            m_Configuration["IntraInterval"] = defaultEP.IntraInterval;
            m_Configuration["Profile"] = defaultEP.Profile;
        }

        /// <summary>
        /// Only ever raises the counter, so the next new profile gets a number above NewMaxUniqId:
        /// with s_Id at 5, passing 7 sets it to 8, while passing 3 leaves it at 5.
        /// </summary>
        static public void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                    s_Id = NewMaxUniqId + 1;
            }

        }

        /// <summary>
        /// Owning instance number; it is also the number that appears in ToString.
        /// </summary>
        public int InstanceId { get { return System.Convert.ToInt32(m_Configuration["InstanceId"]); } }

        [PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName="VideoInputManagerService", MaxSize = 32)]
        public string Name
        {
            get
            {
                return System.Convert.ToString(m_Configuration["Name"]);
            }

            set
            {
                m_Configuration["Name"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.description", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 255)]
        public string Description
        {
            get
            {
                return System.Convert.ToString(m_Configuration["Description"]);
            }

            set
            {
                m_Configuration["Description"] = value;
            }
        }
        [PropertyAttribute(ComponentAttributeName = "#.fixedcodec", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool FixedCodec
        {
            get
            {
                return System.Convert.ToBoolean(m_Configuration["FixedCodec"]);
            }
            set
            {
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.codec", PossibleValues= "H264,MJPEG", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Codec
        {
            get
            {
                return System.Convert.ToString(m_Configuration["Codec"]);
            }

            // Throws InvalidDataException while FixedCodec is true; otherwise it stores the value
            // without checking it against the listed H264 and MJPEG.
            set
            {
                if (FixedCodec == true)
                {
                    throw new InvalidDataException();
                }

                m_Configuration["Codec"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolution", PossibleValues = "1920x1080,1280x720,1024x768,800x600,720x480,704x480,640x480,704x240,352x240", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        virtual public string Resolution
        {
            get
            {
                return System.Convert.ToString(m_Configuration["Resolution"]); ;
            }

            set
            {
                m_Configuration["Resolution"] = value;
            }
        }

        /// <summary>
        /// The 1 to 250 range is declared only in the attribute; the setter stores whatever it is
        /// given, as do the other numeric setters.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.skiprate", MinValue = 1, MaxValue = 250, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        virtual public int SkipRate
        {
            get
            {
                return System.Convert.ToInt32(m_Configuration["SkipRate"]); ;
            }

            set
            {
                m_Configuration["SkipRate"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.quality", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        virtual public int Quality
        {
            get
            {
                return System.Convert.ToInt32(m_Configuration["Quality"]); ;
            }

            set
            {
                m_Configuration["Quality"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.bitrate", PossibleValues= "10000 - 10000000", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        virtual public int BitRate
        {
            get
            {
                return System.Convert.ToInt32(m_Configuration["BitRate"]); ;
            }

            set
            {
                m_Configuration["BitRate"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.intrainterval", MinValue = 0, MaxValue = 1000, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        virtual public int IntraInterval
        {
            get
            {
                return System.Convert.ToInt32(m_Configuration["IntraInterval"]); ;
            }

            set
            {
                m_Configuration["IntraInterval"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.profile", PossibleValues="baseline,main,high", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        virtual public string Profile
        {
            get
            {
                return System.Convert.ToString(m_Configuration["Profile"]); ;
            }

            set
            {
                m_Configuration["Profile"] = value;
            }
        }
        /// <summary>
        /// Produces the component name used at registration; InstanceId 3 gives
        /// "encoderprofile_3:0".
        /// </summary>
        public override string ToString()
        {
            return string.Format("encoderprofile_{0}:0", InstanceId);
        }
    }
}
