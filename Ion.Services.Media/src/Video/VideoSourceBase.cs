/*
 * Holds one video source's encoder and streaming settings in a configuration object and exposes
 * each setting as a typed property that reads and writes through the configuration's string-keyed
 * indexer. Constructors either load an existing configuration by id, take one as given, or create
 * a new one and seed it from a default source through InitializeConfiguration, drawing new ids
 * from a static counter under a shared lock. Initialize starts an RTP stream monitor picked by the
 * source type, whose E64Sps, E64Pps and E64Vps values feed the Sdp*Field properties, and Shutdown
 * stops it. The VideoSourceType getter caches its parsed value, and Refresh clears that cache and
 * rebuilds it after reloading properties. ReferencedVideoInput looks up the video input through
 * the service manager when none was given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework.Core;
using Ion.Framework.Data;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Services.Media.Rtsp;
using Ion.Services.Core.Common;
namespace Ion.Services.Media.Video
{
    public class VideoSourceBase : IVideoSourceBase
    {
        /// <summary>
        /// Shared by all instances; guards s_Id both in the id-generating constructor and in
        /// UpdateMaxUniqueId.
        /// </summary>
        protected static object s_LockObject = new Object();
        /// <summary>
        /// Next id for a newly created configuration; it is post-incremented, so the first
        /// generated source gets id 0 unless UpdateMaxUniqueId raised it first.
        /// </summary>
        private static int s_Id = 0;
        
        protected ILogger ms_Logger = IonLogger.GetInstance();

        protected IConfiguration m_Configuration;
        
        protected IVideoInput m_VideoInput = null;
        
        private string m_RTSPClientUri = String.Empty;
        private RtpStreamMonitor m_StreamMonitor;

        /// <summary>
        /// Cache flag and value for VideoSourceType, so the enum is parsed from the configuration
        /// only once; Refresh clears the flag.
        /// </summary>
        private bool m_vsTypeCachedNew;
        private VideoSourceType m_vsTypeCacheNew;

        public VideoSourceBase(int id)
        {           
            // Loads the stored configuration for this id from the "VideoSource" section; the
            // direct cast throws InvalidCastException if the returned object is of another type.
            m_Configuration = (Ion.Services.Media.Data.VideoSourceConfiguration)Ion.Framework.Service.Configuration.Retrieve(Convert.ToString(id), "VideoSource", typeof(Ion.Services.Media.Data.VideoSourceConfiguration), false); 
        }

        public VideoSourceBase(Ion.Framework.IConfiguration vsConfiguration)
        {
            m_Configuration = vsConfiguration;           
        }
        
        public VideoSourceBase(IVideoInput vi, IConfiguration vsConfiguration)
        {
            m_VideoInput = vi;
            m_Configuration = vsConfiguration;
        }

        public VideoSourceBase(IVideoInput vi, IConfiguration vsConfiguration, VideoSourceBase defaultVS)
        {
            // m_VideoInput must be assigned before InitializeConfiguration, which reads its Id and
            // BoardId.
            m_VideoInput = vi;
            m_Configuration = vsConfiguration;
            
            InitializeConfiguration(defaultVS);

            m_Configuration["VideoInputUniqueId"] = vi.Id;
        }

        public VideoSourceBase(IVideoInput vi, VideoSourceBase defaultVS)
        {
            int id;
            lock (s_LockObject)
            {
                // Post-increment under the lock: with s_Id at 5 this source takes id 5 and the
                // counter moves to 6, so two threads never get the same id.
                id = s_Id++;
            }

            m_VideoInput = vi;

            // Uses "as", so m_Configuration becomes null if CreateNew returns another type, and
            // the writes in InitializeConfiguration would then fail.
            m_Configuration = Ion.Framework.Service.Configuration.CreateNew(id.ToString(), "VideoSource", typeof(Ion.Services.Media.Data.VideoSourceConfiguration)) as Ion.Services.Media.Data.VideoSourceConfiguration;

            InitializeConfiguration(defaultVS);
        }
        
        /// <summary>
        /// Copies every setting from defaultVS through its property getters, so stored values are
        /// the getters' converted results; for example BrightnessFilterFrameKeep is always copied
        /// as 1, and VideoSourceType is stored as the enum value rather than its name, which the
        /// getter still parses through Convert.ToString.
        /// </summary>
        private void InitializeConfiguration(VideoSourceBase defaultVS)
        {
            m_Configuration["Enabled"] = defaultVS.Enabled;
            m_Configuration["Resolution"] = defaultVS.Resolution;
            m_Configuration["SkipRate"] = defaultVS.SkipRate;
            m_Configuration["Quality"] = defaultVS.Quality;
            m_Configuration["MinQp"] = defaultVS.MinQp;
            m_Configuration["MaxQp"] = defaultVS.MaxQp;
            m_Configuration["BitRate"] = defaultVS.BitRate;
            m_Configuration["RateControl"] = defaultVS.RateControl;
            m_Configuration["IntraInterval"] = defaultVS.IntraInterval;
            m_Configuration["GopStructure"] = defaultVS.GopStructure;
            m_Configuration["FrameFormat"] = defaultVS.FrameFormat;
            m_Configuration["MulticastAuto"] = defaultVS.MulticastAuto;
            m_Configuration["MulticastIPAddress"] = defaultVS.MulticastIPAddress;
            m_Configuration["MulticastIPv6Address"] = defaultVS.MulticastIPv6Address;
            m_Configuration["MulticastPort"] = defaultVS.MulticastPort;
            m_Configuration["MulticastTTL"] = defaultVS.MulticastTTL;
            m_Configuration["VbrAggressiveness"] = defaultVS.VbrAggressiveness;
            m_Configuration["Profile"] = defaultVS.Profile;
            m_Configuration["AlwaysOn"] = defaultVS.AlwaysOn;
            m_Configuration["MotionBitMapEnable"] = defaultVS.MotionBitMapEnable;
            m_Configuration["LowLatency"] = defaultVS.LowLatency;
            m_Configuration["MultipartCompliant"] = defaultVS.MultipartCompliant;
            m_Configuration["MultipartHeaderBoundry"] = defaultVS.MultipartHeaderBoundry;
            m_Configuration["MultipartBodyBoundry"] = defaultVS.MultipartBodyBoundry;
            m_Configuration["CustomName"] = defaultVS.CustomName;
            m_Configuration["VideoSourceType"] = defaultVS.VideoSourceType;
            m_Configuration["VideoSourceIndex"] = defaultVS.VideoSourceIndex;
            m_Configuration["BrightnessFilterEnable"] = defaultVS.BrightnessFilterEnable;
            m_Configuration["BrightnessFilterRoi"] = defaultVS.BrightnessFilterRoi;
            m_Configuration["BrightnessFilterThreshold"] = defaultVS.BrightnessFilterThreshold;
            m_Configuration["BrightnessFilterFrameSkip"] = defaultVS.BrightnessFilterFrameSkip;
            m_Configuration["BrightnessFilterFrameKeep"] = defaultVS.BrightnessFilterFrameKeep;

            m_Configuration["VideoInputUniqueId"] = m_VideoInput.Id;

            //adjust initial resolution and bit rate if quad
            if (BoardInfoWrapper.GetBoardType(m_VideoInput.BoardId) == BoardInfoBoardType.Quad)
            {
                IonVersion ver = BoardInfoWrapper.GetBoardVersion(m_VideoInput.BoardId);

                // Only revision 2 boards and only the h264 source with index 1 are changed; other
                // sources keep the defaults.
                if (ver.Revision == 2 && defaultVS.VideoSourceType == VideoSourceType.h264 && defaultVS.VideoSourceIndex == 1)
                {
                    m_Configuration["Resolution"] = "1280x960";
                    // Triples the BitRate already copied from defaultVS: a default of 2000 becomes
                    // 6000.
                    m_Configuration["BitRate"] = Convert.ToInt32(m_Configuration["BitRate"]) * 3;
                }
            }          
        }

        /// <summary>
        /// VideoSourceType must already be set, since it decides which monitor is created; StreamId
        /// is passed to the monitor's Start.
        /// </summary>
        public void Initialize(uint StreamId)
        {
            CreateStreamMonitor(StreamId);
        }

        public void Shutdown()
        {
            DeleteStreamMonitor();
        }

        public Ion.Framework.IConfiguration DataConfiguration
        {
            get
            {
                return m_Configuration;
            }
        }

        private void CreateStreamMonitor(uint StreamId)
        {
            // Source types other than h265 and h264 leave m_StreamMonitor null, so no monitor runs
            // and the Sdp fields return empty strings.
            if (VideoSourceType == VideoSourceType.h265)
            {
                m_StreamMonitor = new H265RtpStreamMonitor();
            }
            else if (VideoSourceType == VideoSourceType.h264)
            {
                m_StreamMonitor = new H264RtpStreamMonitor();
            }

            if (m_StreamMonitor != null)
            {
                m_StreamMonitor.Start(StreamId);
            }
        }

        private void DeleteStreamMonitor()
        {
            if (m_StreamMonitor != null)
            {
                m_StreamMonitor.Stop();
                // Clearing the field makes the Sdp fields return empty after Shutdown and lets a
                // later Initialize create a new monitor.
                m_StreamMonitor = null;
            }
        }

        /// <summary>
        /// Returns the monitor's E64Sps value, or an empty string when no monitor is running.
        /// </summary>
        public string SdpSpropField
        {
            get 
            {
                string result = String.Empty;

                if (m_StreamMonitor != null)
                {
                    result = m_StreamMonitor.E64Sps;
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the monitor's E64Pps value, or an empty string when no monitor is running.
        /// </summary>
        public string SdpPpropField
        {
            get 
            {
                string result = String.Empty;

                if (m_StreamMonitor != null)
                {
                    result = m_StreamMonitor.E64Pps;
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the monitor's E64Vps value, or an empty string when no monitor is running; only
        /// the h265 monitor is created with this source type.
        /// </summary>
        public string SdpVpropField
        {
            get
            {
                string result = String.Empty;

                if (m_StreamMonitor != null)
                {
                    result = m_StreamMonitor.E64Vps;
                }

                return result;
            }
        }

        /// <summary>
        /// Forwards to the monitor's SetDirty; does nothing while no monitor is running.
        /// </summary>
        public void SetDirtySdp()
        {
            if (m_StreamMonitor != null)
            {
                m_StreamMonitor.SetDirty();
            }
        }

        /// <summary>
        /// Keeps generated ids above ids already in use: with s_Id at 3, passing 7 moves it to 8,
        /// while passing 2 leaves it at 3.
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

        //
        // IVideoSourceBase
        //
        public object this[string name]
        {
            // Reads the configuration directly, bypassing the typed properties and their
            // conversions.
            get
            {
                return m_Configuration[name];
            }
            set
            {
                // Writing "VideoSourceType" here skips the typed setter, so the cached
                // VideoSourceType keeps its old value until Refresh or the setter runs.
                m_Configuration[name] = value;
            }
        }


        public virtual int Id
        {
            get
            {
                // The configuration's UniqueId is converted to int; a non-numeric id makes
                // Convert.ToInt32 throw FormatException.
                return Convert.ToInt32(m_Configuration.UniqueId);
            }
        }
        public virtual int VideoInputUniqueId
        {
            get
            {
                return Convert.ToInt32(m_Configuration["VideoInputUniqueId"]);
            }
        }
        public virtual string StreamUri
        {
            get
            {
                // Derived sources override this; the base class has no stream URI and returns an
                // empty string.
                return String.Empty;
            }
        }

        public virtual VideoSourceType VideoSourceType
        {
            get
            {
                // Parses on first read only; Enum.Parse throws ArgumentException if the stored
                // name is not a VideoSourceType member.
                if (!m_vsTypeCachedNew)
                {
                    m_vsTypeCacheNew = (VideoSourceType)Enum.Parse(typeof(VideoSourceType), Convert.ToString(m_Configuration["VideoSourceType"]));
                    m_vsTypeCachedNew = true;
                }
                return m_vsTypeCacheNew;
            }
            set
            {
                // Stored as the member name so the getter's Enum.Parse round-trips it; the cache
                // is filled at once so the next read needs no parse.
                string typeName = value.ToString();
                m_Configuration["VideoSourceType"] = typeName;
                m_vsTypeCacheNew = value;
                m_vsTypeCachedNew = true;
            }
        }

        public virtual bool MulticastAuto
        {
            get { return Convert.ToBoolean(m_Configuration["MulticastAuto"]); }
            set { m_Configuration["MulticastAuto"] = value; }
        }

        public virtual string MulticastIPAddress
        {
            get { return m_Configuration["MulticastIPAddress"] as string; }
            set { m_Configuration["MulticastIPAddress"] = value; }
        }

        public virtual string MulticastIPv6Address
        {
            get { return m_Configuration["MulticastIPv6Address"] as string; }
            set { m_Configuration["MulticastIPv6Address"] = value; }
        }

        public virtual int MulticastPort
        {
            // A direct unboxing cast, unlike the Convert calls elsewhere: the stored value must be
            // a boxed int, or InvalidCastException is thrown.
            get { return (int)m_Configuration["MulticastPort"]; }
            set { m_Configuration["MulticastPort"] = value; }
        }

        
        public virtual int MulticastTTL
        {
            // Same unboxing rule as MulticastPort: only a boxed int can be read back.
            get { return (int)m_Configuration["MulticastTTL"]; }
            set { m_Configuration["MulticastTTL"] = value; }
        }

        public virtual bool Enabled
        {
            get { return Convert.ToBoolean(m_Configuration["Enabled"]); }
            set { m_Configuration["Enabled"] = value; }
        }

        public virtual string Resolution
        {
            get { return Convert.ToString(m_Configuration["Resolution"]); }
            set { m_Configuration["Resolution"] = value; }
        }

        public virtual int SkipRate
        {
            get { return Convert.ToInt32(m_Configuration["SkipRate"]); }
            set { m_Configuration["SkipRate"] = value; }
        }

        public virtual int Quality
        {
            get { return Convert.ToInt32(m_Configuration["Quality"]); }
            set { m_Configuration["Quality"] = value; }
        }

        public virtual int MinQp
        {
            get { return Convert.ToInt32(m_Configuration["MinQp"]); }
            set { m_Configuration["MinQp"] = value; }
        }

        public virtual int MaxQp
        {
            get { return Convert.ToInt32(m_Configuration["MaxQp"]); }
            set { m_Configuration["MaxQp"] = value; }
        }


        public virtual int BitRate
        {
            get { return Convert.ToInt32(m_Configuration["BitRate"]); }
            set { m_Configuration["BitRate"] = value; }
        }

        public virtual string RateControl
        {
            get { return Convert.ToString(m_Configuration["RateControl"]); }
            set { m_Configuration["RateControl"] = value; }
        }

        public virtual int IntraInterval
        {
            get { return Convert.ToInt32(m_Configuration["IntraInterval"]); }
            set { m_Configuration["IntraInterval"] = value; }
        }

        public virtual string GopStructure
        {
            get { return Convert.ToString(m_Configuration["GopStructure"]); }
            set { m_Configuration["GopStructure"] = value; }
        }

        public virtual string FrameFormat
        {
            get { return Convert.ToString(m_Configuration["FrameFormat"]); }
            set { m_Configuration["FrameFormat"] = value; }
        }

        public virtual string VbrAggressiveness
        {
            get { return Convert.ToString(m_Configuration["VbrAggressiveness"]); }
            set { m_Configuration["VbrAggressiveness"] = value; }
        }
        
        public virtual string Profile
        {
            get { return Convert.ToString(m_Configuration["Profile"]); }
            set { m_Configuration["Profile"] = value; }
        }

        public virtual bool AlwaysOn
        {
            get { return Convert.ToBoolean(m_Configuration["AlwaysOn"]); }
            set { m_Configuration["AlwaysOn"] = value; }
        }

        public virtual bool MotionBitMapEnable
        {
            get { return Convert.ToBoolean(m_Configuration["MotionBitMapEnable"]); }
            set { m_Configuration["MotionBitMapEnable"] = value; }
        }

        public virtual bool LowLatency
        {
            get { return Convert.ToBoolean(m_Configuration["LowLatency"]); }
            set { m_Configuration["LowLatency"] = value; }
        }

        public virtual bool MultipartCompliant
        {
            get { return Convert.ToBoolean(m_Configuration["MultipartCompliant"]); }
            set { m_Configuration["MultipartCompliant"] = value; }
        }

        public virtual string MultipartHeaderBoundry
        {
            get { return Convert.ToString(m_Configuration["MultipartHeaderBoundry"]); }
            set { m_Configuration["MultipartHeaderBoundry"] = value; }
        }

        public virtual string MultipartBodyBoundry
        {
            get { return Convert.ToString(m_Configuration["MultipartBodyBoundry"]); }
            set { m_Configuration["MultipartBodyBoundry"] = value; }
        }

        public virtual string CustomName
        {
            get { return Convert.ToString(m_Configuration["CustomName"]); }
            set { m_Configuration["CustomName"] = value; }
        }

        public virtual uint VideoSourceIndex
        {
            // Converted to uint, so a negative stored value makes Convert.ToUInt32 throw
            // OverflowException.
            get { return Convert.ToUInt32(m_Configuration["VideoSourceIndex"]); }
            set { m_Configuration["VideoSourceIndex"] = value; }
        }

        public string RTSPClientUri
        {
            get { return m_RTSPClientUri; }            
        }

        public string SubComponentName
        {
            // Joins type and index, for example h264 with index 1 gives "h264_1".
            get { return VideoSourceType.ToString() + "_" + VideoSourceIndex.ToString(); }
        }

        public virtual bool BrightnessFilterEnable
        {
            get { return Convert.ToBoolean(m_Configuration["BrightnessFilterEnable"]); }
            set { m_Configuration["BrightnessFilterEnable"] = value; }
        }

        public virtual string BrightnessFilterRoi
        {
            get { return Convert.ToString(m_Configuration["BrightnessFilterRoi"]); }
            set { m_Configuration["BrightnessFilterRoi"] = value; }
        }

        public virtual byte BrightnessFilterThreshold
        {
            get { return Convert.ToByte(m_Configuration["BrightnessFilterThreshold"]); }
            set { m_Configuration["BrightnessFilterThreshold"] = value; }
        }

        public virtual int BrightnessFilterFrameSkip
        {
            get { return Convert.ToInt32(m_Configuration["BrightnessFilterFrameSkip"]); }
            set { m_Configuration["BrightnessFilterFrameSkip"] = value; }
        }

        public virtual int BrightnessFilterFrameKeep
        {
            // The getter returns 1 whatever is stored, while the setter still writes the given
            // value to the configuration.
            get { return 1; }
            set { m_Configuration["BrightnessFilterFrameKeep"] = value;}
        }

        public void Export(StreamWriter writer, bool memory)
        {
            // Delegates to the configuration, which writes its own settings to the writer.
            m_Configuration.Export(writer, memory);
        }

        public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // Reloads the named properties into the configuration; the resulting descriptions are
            // read in the same order as propertyNames below.
            List<PropertyDescription> descriptions = m_Configuration.Refresh(propertyNames);
            // Clearing the flag forces the next VideoSourceType read to parse the freshly loaded
            // value.
            m_vsTypeCachedNew = false;

            //refresh cache (i.e. properties defined and cached in this class)
            int ndx = 0;
            foreach (PropertyName property in propertyNames)
            {
                // Only properties that reloaded with status ok are pushed through this class's
                // setters; failed ones are left as they are.
                if (descriptions[ndx].Status == AttributeStatus.ok)
                {
                    //set the property - only effects the cache
                    System.Reflection.PropertyInfo info = this.GetType().GetProperty(property.Name);
                    if (info != null && info.CanWrite)
                    {
                        // Reading and writing back the same value runs the setter: for
                        // VideoSourceType the getter reparses the new value and the setter refills
                        // the cache, while for plain properties the value is written back to the
                        // configuration unchanged.
                        info.SetValue(this, info.GetValue(this, null), null); 
                    }
                }
                ndx++;
            }

            return descriptions;
        }

        public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            // Delegates to the configuration; no cached value changes here.
            return m_Configuration.Persist(propertyNames);
        }


        public IVideoInput ReferencedVideoInput()
        {
            // Sources built without an input look it up on first use, by the id stored in the
            // configuration.
            if (m_VideoInput == null)
            {
                VideoInputManagerService srv = (VideoInputManagerService)ServiceManager.GetInstance().GetService("VideoInputManagerService");
                // If the service is not registered, m_VideoInput stays null, null is returned, and
                // the lookup is tried again on the next call.
                if (srv != null)
                {
                    m_VideoInput = srv.GetVideoInput(this.VideoInputUniqueId);
                }
            }
            return m_VideoInput;
        }
    }
}
