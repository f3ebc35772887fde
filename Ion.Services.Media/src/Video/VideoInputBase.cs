/*
 * Holds the configuration and attached sub-components of one video input. Every setting lives in
 * an IConfiguration keyed by name, and the properties only convert values into and out of it. Each
 * constructor first obtains or builds that configuration, may copy settings from a template input,
 * and then calls Resolve, which reads BoardId and BoardInput to fill the board media location.
 * Sub-components such as sensor, text, PTZ, privacy, sources, motion regions and point-to-point
 * connections are attached afterwards through the Set and Add methods, and the list properties
 * hand out copies taken under a lock on the instance. New ids come from a static counter shared by
 * all instances.
 */
namespace Ion.Services.Media.Video
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    using Ion.Framework;
    using com = Ion.Services.Media.Common;
    using cfgData = Ion.Services.Media.Data;
    using Ion.Framework.Point_to_Point;
    using Ion.Framework.Service;
    using System.Reflection;

    public class VideoInputBase : IVideoInputBase
    {
        /// <summary>
        /// Backing store for every setting. The properties read it through Convert, so a null
        /// stored value comes back as 0, false or an empty string.
        /// </summary>
        protected IConfiguration m_Configuration;
        /// <summary>
        /// These single-slot sub-components stay null until their setter runs, so their list
        /// properties return zero or one item.
        /// </summary>
        protected IVideoSensor m_VideoSensor;
        protected IVideoText m_VideoText;
        protected IVideoPtz m_VideoPtz;
        protected IVideoPrivacy m_VideoPrivacy;
        protected IVideoInputIveMarking m_VideoInputIveMarking;
        /// <summary>
        /// Filled by Resolve through a ref call from the board and input numbers; RemoteCpu reads
        /// its Cpu.
        /// </summary>
        protected BoardInfoMediaIoLocation m_MediaLocation;
        /// <summary>
        /// The dictionaries here are keyed by each item's InstanceName, so adding a second item
        /// with the same name replaces the first. The constructor arguments are starting
        /// capacities, not limits.
        /// </summary>
        protected Dictionary<string, IVideoSensorText> m_VideoSensorText = new Dictionary<string, IVideoSensorText>(11);
        /// <summary>
        /// AddVideoSource keeps at most one source per VideoSourceIndex in this list.
        /// </summary>
        protected List<IVideoSource> m_VideoSources = new List<IVideoSource>(3);
        protected Dictionary<string, IVideoMotionRoi> m_VideoMotionRois = new Dictionary<string, IVideoMotionRoi>(4);
        protected Dictionary<string, IP2PMediaInputConnection> m_P2PVideoConnections = new Dictionary<string, IP2PMediaInputConnection>(3);
        protected Dictionary<string, IVideoPtzPrivacy> m_VideoPtzPrivacies = new Dictionary<string, IVideoPtzPrivacy>(24);
        protected Dictionary<string, IVideoPtzCustomCommand> m_VideoPtzCustomCommands = new Dictionary<string, IVideoPtzCustomCommand>(16);

        /// <summary>
        /// Loads an existing configuration whose key is the decimal text of id; for example, id 7
        /// looks up key "7" under "VideoInput". The explicit cast throws InvalidCastException if
        /// Retrieve returns an object of another type.
        /// </summary>
        public VideoInputBase(int id) : base()
        {
            string key = Convert.ToString(id);
            this.m_Configuration = (cfgData.VideoInputConfiguration)
                Configuration.Retrieve(key, "VideoInput", typeof(cfgData.VideoInputConfiguration), false);
            // Resolve must come after the configuration is assigned, because it reads BoardId and
            // BoardInput from it.
            this.Resolve();
        }

        /// <summary>
        /// Wraps a configuration the caller has already built; no settings are copied from
        /// anywhere.
        /// </summary>
        public VideoInputBase(cfgData.VideoInputConfiguration vic) : base()
        {
            this.m_Configuration = vic;
            this.Resolve();
        }

        /// <summary>
        /// Creates a fresh configuration under the next id from the shared counter and copies the
        /// template's settings into it. LocalBoardInput then overwrites the copied BoardInput, so
        /// BoardId stays that of defaultVI.
        /// </summary>
        public VideoInputBase(int LocalBoardInput, VideoInputBase defaultVI) : base()
        {
            int id;

            // The counter is read and incremented under the static lock, so two inputs built at
            // once never get the same id; with s_Id at 4, this input gets 4 and the next gets 5.
            lock (s_LockObject)
            {
                id = s_Id++;
            }

            // With as, a result of another type becomes null, and the writes in
            // InitializeConfiguration would then throw NullReferenceException.
            this.m_Configuration = Configuration.CreateNew(id.ToString(), "VideoInput",
                typeof(cfgData.VideoInputConfiguration)) as cfgData.VideoInputConfiguration;
            // Order matters: the template copy also writes BoardInput, so the explicit assignment
            // on the next line must follow it to take effect.
            this.InitializeConfiguration(defaultVI);
            this.m_Configuration["BoardInput"] = LocalBoardInput;
            this.Resolve();
        }

        /// <summary>
        /// Fills a configuration supplied by the caller from defaultVI, then sets both board
        /// numbers explicitly. Only the other copied settings come from the template.
        /// </summary>
        public VideoInputBase(int boardInput, int boardId, IConfiguration configuration, VideoInputBase defaultVI)
            : base()
        {
            this.m_Configuration = configuration;
            this.InitializeConfiguration(defaultVI);
            this.m_Configuration["BoardInput"] = boardInput;
            this.m_Configuration["BoardId"] = boardId;
            this.Resolve();
        }

        private void Resolve()
        {
            BoardInfoWrapper.ResolveVideoInput((BoardInfoBoard)this.BoardId, (uint)this.BoardInput,
                ref this.m_MediaLocation);
        }

        /// <summary>
        /// Copies the template's current values key by key through its property getters, so a
        /// derived template with overriding getters supplies those values. CustomName,
        /// DewarpingEnabled and DistortionRatio are not among the copied keys and keep whatever the
        /// target configuration already holds. defaultConfiguration must not be null.
        /// </summary>
        private void InitializeConfiguration(VideoInputBase defaultConfiguration)
        {
            this.m_Configuration["BoardId"] = defaultConfiguration.BoardId;
            this.m_Configuration["BoardInput"] = defaultConfiguration.BoardInput;
            this.m_Configuration["MediaAssociation"] = defaultConfiguration.MediaAssociation;
            this.m_Configuration["Brightness"] = defaultConfiguration.Brightness;
            this.m_Configuration["Contrast"] = defaultConfiguration.Contrast;
            this.m_Configuration["Deinterlacing"] = defaultConfiguration.Deinterlacing;
            this.m_Configuration["Enabled"] = defaultConfiguration.Enabled;
            this.m_Configuration["Hue"] = defaultConfiguration.Hue;
            this.m_Configuration["Saturation"] = defaultConfiguration.Saturation;
            this.m_Configuration["Standard"] = defaultConfiguration.Standard;
            this.m_Configuration["MotionEncoder"] = defaultConfiguration.MotionEncoder;
            this.m_Configuration["IsInternal"] = defaultConfiguration.IsInternal;
            this.m_Configuration["WidescreenConversion"] = defaultConfiguration.WidescreenConversion;
            this.m_Configuration["SecondEncoderSelect"] = defaultConfiguration.SecondEncoderSelect;
            this.m_Configuration["DigitalInputFormat"] = defaultConfiguration.DigitalInputFormat;
            this.m_Configuration["DigitalInputAspectRatio"] = defaultConfiguration.DigitalInputAspectRatio;
            this.m_Configuration["InputSelect"] = defaultConfiguration.InputSelect;
            this.m_Configuration["HdSensor"] = defaultConfiguration.HdSensor;
            this.m_Configuration["HorizontalOffset"] = defaultConfiguration.HorizontalOffset;
            this.m_Configuration["VerticalOffset"] = defaultConfiguration.VerticalOffset;
            this.m_Configuration["North"] = defaultConfiguration.North;
            this.m_Configuration["NoiseReduction"] = defaultConfiguration.NoiseReduction;
            this.m_Configuration["NoiseReductionStrength"] = defaultConfiguration.NoiseReductionStrength;
            this.m_Configuration["EdgeEnhance"] = defaultConfiguration.EdgeEnhance;
            this.m_Configuration["EdgeEnhanceStrength"] = defaultConfiguration.EdgeEnhanceStrength;
            this.m_Configuration["LoopbackEnable"] = defaultConfiguration.LoopbackEnable;
            this.m_Configuration["AnalogConnector"] = defaultConfiguration.AnalogConnector;
            this.m_Configuration["TargetLuminance"] = defaultConfiguration.TargetLuminance;
            this.m_Configuration["WhiteBalance"] = defaultConfiguration.WhiteBalance;
            this.m_Configuration["UseSensorMotionDetection"] = defaultConfiguration.UseSensorMotionDetection;
            this.m_Configuration["EncoderMirror"] = defaultConfiguration.EncoderMirror;
        }

        public IConfiguration DataConfiguration
        {
            get { return this.m_Configuration; }
        }

        public int Id
        {
            get { return Convert.ToInt32(this.m_Configuration.UniqueId); }
        }

        /// <summary>
        /// Numbers the input from one, followed by the board; for example, BoardInput 0 on BoardId
        /// 2 gives "1:2".
        /// </summary>
        public string VideoInputId
        {
            get { return Convert.ToString(this.BoardInput + 1) + ":" + Convert.ToString(this.BoardId); }
        }

        public int BoardId
        {
            get { return Convert.ToInt32(this.m_Configuration["BoardId"]); }
        }

        public int BoardInput
        {
            get { return Convert.ToInt32(this.m_Configuration["BoardInput"]); }
        }

        public bool Enabled
        {
            get { return Convert.ToBoolean(this.m_Configuration["Enabled"]); }
            set { this.m_Configuration["Enabled"] = value; }
        }

        public bool IsInternal
        {
            get { return Convert.ToBoolean(this.m_Configuration["IsInternal"]); }
            set { this.m_Configuration["IsInternal"] = value; }
        }

        /// <summary>
        /// Each list property builds a new list under a lock on this instance, so callers can keep
        /// or change the result without affecting the stored container. Single-slot members give an
        /// empty list when unset and one item otherwise.
        /// </summary>
        public List<IVideoSensor> VideoSensorList
        {
            get
            {
                List<IVideoSensor> list = new List<IVideoSensor>();

                lock (this)
                {
                    if (this.m_VideoSensor != null)
                    {
                        list.Add(this.m_VideoSensor);
                    }
                }

                return list;
            }
        }

        public List<IVideoText> VideoTextList
        {
            get
            {
                List<IVideoText> list = new List<IVideoText>();

                lock (this)
                {
                    if (this.m_VideoText != null)
                    {
                        list.Add(this.m_VideoText);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Items come out in Dictionary enumeration order, which Dictionary does not guarantee.
        /// </summary>
        public List<IVideoSensorText> VideoSensorTextList
        {
            get
            {
                List<IVideoSensorText> list = new List<IVideoSensorText>();
                lock (this)
                {
                    foreach (IVideoSensorText videoSensorText in this.m_VideoSensorText.Values)
                    {
                        list.Add(videoSensorText);
                    }
                }

                return list;
            }
        }

        public List<IVideoPtz> VideoPtzList
        {
            get
            {
                List<IVideoPtz> list = new List<IVideoPtz>();

                lock (this)
                {
                    if (this.m_VideoPtz != null)
                    {
                        list.Add(this.m_VideoPtz);
                    }
                }

                return list;
            }
        }

        public List<IVideoPrivacy> VideoPrivacyList
        {
            get
            {
                List<IVideoPrivacy> list = new List<IVideoPrivacy>();

                lock (this)
                {
                    if (this.m_VideoPrivacy != null)
                    {
                        list.Add(this.m_VideoPrivacy);
                    }
                }

                return list;
            }
        }

        public List<IVideoPtzPrivacy> VideoPtzPrivacyList
        {
            get
            {               
                List<IVideoPtzPrivacy> list = new List<IVideoPtzPrivacy>();

                lock (this)
                {
                    foreach (IVideoPtzPrivacy videoPtzPrivacy in m_VideoPtzPrivacies.Values)
                    {
                        list.Add(videoPtzPrivacy);
                    }
                }

                return list;
            }
        }

        public List<IVideoPtzCustomCommand> VideoPtzCustomCommandList
        {
            get
            {
                List<IVideoPtzCustomCommand> list = new List<IVideoPtzCustomCommand>();

                lock (this)
                {
                    foreach (IVideoPtzCustomCommand videoPtzCustomCommand in m_VideoPtzCustomCommands.Values)
                    {
                        list.Add(videoPtzCustomCommand);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Copies in list order; a source replaced through AddVideoSource appears at the end.
        /// </summary>
        public List<IVideoSource> VideoSourceList
        {
            get
            {
                List<IVideoSource> list = new List<IVideoSource>();

                lock (this)
                {
                    foreach (IVideoSource iVideoSource in this.m_VideoSources)
                    {
                        list.Add(iVideoSource);
                    }
                }

                return list;
            }
        }

        public List<IVideoMotionRoi> VideoMotionRoiList
        {
            get
            {
                List<IVideoMotionRoi> list = new List<IVideoMotionRoi>();

                lock (this)
                {
                    foreach (IVideoMotionRoi videoMotionRoi in this.m_VideoMotionRois.Values)
                    {
                        list.Add(videoMotionRoi);
                    }
                }

                return list;
            }
        }

        public List<IP2PMediaInputConnection> P2PConnectionList
        {
            get
            {
                List<IP2PMediaInputConnection> list = new List<IP2PMediaInputConnection>();

                lock (this)
                {
                    foreach (IP2PMediaInputConnection p2pConnection in this.m_P2PVideoConnections.Values)
                    {
                        list.Add(p2pConnection);
                    }
                }

                return list;
            }
        }

        public List<IVideoInputIveMarking> VideoInputIveMarkingList
        {
            get
            {
                List<IVideoInputIveMarking> list = new List<IVideoInputIveMarking>();

                lock (this)
                {
                    if (this.m_VideoInputIveMarking != null)
                    {
                        list.Add(this.m_VideoInputIveMarking);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Raises the shared counter past an id already in use, so the counter constructor won't
        /// hand it out again; it never lowers the counter. For example, with s_Id 1 and
        /// NewMaxUniqId 5 the counter becomes 6, and with s_Id 6 and NewMaxUniqId 3 nothing
        /// changes.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_LockObject)
            {
                if (NewMaxUniqId >= VideoInputBase.s_Id)
                {
                    VideoInputBase.s_Id = NewMaxUniqId + 1;
                }
            }
        }

        /// <summary>
        /// Virtual setters let derived classes act on a change, and Refresh relies on this by
        /// writing each refreshed value back through its setter.
        /// </summary>
        public virtual string CustomName
        {
            get { return Convert.ToString(this.m_Configuration["CustomName"]); }
            set { this.m_Configuration["CustomName"] = value; }
        }

        /// <summary>
        /// Reads with as string, so a stored non-string value reads as null instead of being
        /// converted as in the other properties.
        /// </summary>
        public string MediaAssociation
        {
            get { return this.m_Configuration["MediaAssociation"] as string; }
            set 
            {
                 this.m_Configuration["MediaAssociation"] = value; 
            }
        }

        public virtual int Brightness
        {
            get { return Convert.ToInt32(this.m_Configuration["Brightness"]); }
            set { this.m_Configuration["Brightness"] = value; }
        }

        public virtual int Contrast
        {
            get { return Convert.ToInt32(this.m_Configuration["Contrast"]); }
            set { this.m_Configuration["Contrast"] = value; }
        }

        public virtual int Saturation
        {
            get { return Convert.ToInt32(this.m_Configuration["Saturation"]); }
            set { this.m_Configuration["Saturation"] = value; }
        }

        public virtual int Hue
        {
            get { return Convert.ToInt32(this.m_Configuration["Hue"]); }
            set { this.m_Configuration["Hue"] = value; }
        }

        /// <summary>
        /// The attribute declares the expected values; the setter itself stores the string as
        /// given.
        /// </summary>
        [PropertyAttribute(PossibleValues="NTSC,PAL")]
        public virtual string Standard
        {
            get { return Convert.ToString(this.m_Configuration["Standard"]); }
            set { this.m_Configuration["Standard"] = value; }
        }

        [PropertyAttribute(PossibleValues = "none,deinterlaced")]
        public virtual string Deinterlacing
        {
            get { return Convert.ToString(this.m_Configuration["Deinterlacing"]); }
            set { this.m_Configuration["Deinterlacing"] = value; }
        }

        public virtual string MotionEncoder
        {
            get { return Convert.ToString(this.m_Configuration["MotionEncoder"]); }
            set { this.m_Configuration["MotionEncoder"] = value; }
        }

        public virtual string WidescreenConversion
        {
            get { return Convert.ToString(this.m_Configuration["WidescreenConversion"]); }
            set { this.m_Configuration["WidescreenConversion"] = value; }
        }

        public virtual string SecondEncoderSelect
        {
            get { return Convert.ToString(this.m_Configuration["SecondEncoderSelect"]); }
            set { this.m_Configuration["SecondEncoderSelect"] = value; }
        }

        public virtual string DigitalInputFormat
        {
            get { return Convert.ToString(this.m_Configuration["DigitalInputFormat"]); }
            set { this.m_Configuration["DigitalInputFormat"] = value; }
        }

        public virtual string DigitalInputAspectRatio
        {
            get { return Convert.ToString(this.m_Configuration["DigitalInputAspectRatio"]); }
            set { this.m_Configuration["DigitalInputAspectRatio"] = value; }
        }

        public virtual string InputSelect
        {
            get { return Convert.ToString(this.m_Configuration["InputSelect"]); }
            set { this.m_Configuration["InputSelect"] = value; }
        }

        public virtual string HdSensor
        {
            get { return Convert.ToString(this.m_Configuration["HdSensor"]); }
            set { this.m_Configuration["HdSensor"] = value; }
        }

        public virtual int HorizontalOffset
        {
            get { return Convert.ToInt32(this.m_Configuration["HorizontalOffset"]); }
            set { this.m_Configuration["HorizontalOffset"] = value; }
        }

        public virtual int VerticalOffset
        {
            get { return Convert.ToInt32(this.m_Configuration["VerticalOffset"]); }
            set { this.m_Configuration["VerticalOffset"] = value; }
        }

        public virtual int North
        {
            get { return Convert.ToInt32(this.m_Configuration["North"]); }
            set { this.m_Configuration["North"] = value; }
        }

        public virtual string NoiseReduction
        {
            get { return Convert.ToString(this.m_Configuration["NoiseReduction"]); }
            set { this.m_Configuration["NoiseReduction"] = value; }
        }

        public virtual int NoiseReductionStrength
        {
            get { return Convert.ToInt32(this.m_Configuration["NoiseReductionStrength"]); }
            set { this.m_Configuration["NoiseReductionStrength"] = value; }
        }

        public virtual bool EdgeEnhance
        {
            get { return Convert.ToBoolean(this.m_Configuration["EdgeEnhance"]); }
            set { this.m_Configuration["EdgeEnhance"] = value; }
        }

        public virtual int EdgeEnhanceStrength
        {
            get { return Convert.ToInt32(this.m_Configuration["EdgeEnhanceStrength"]); }
            set { this.m_Configuration["EdgeEnhanceStrength"] = value; }
        }

        public virtual bool LoopbackEnable
        {
            get { return Convert.ToBoolean(this.m_Configuration["LoopbackEnable"]); }
            set { this.m_Configuration["LoopbackEnable"] = value; }
        }

        public virtual string AnalogConnector
        {
            get { return Convert.ToString(this.m_Configuration["AnalogConnector"]); }
            set { this.m_Configuration["AnalogConnector"] = value; }
        }

        public virtual int TargetLuminance
        {
            get { return Convert.ToInt32(this.m_Configuration["TargetLuminance"]); }
            set { this.m_Configuration["TargetLuminance"] = value; }
        }

        public virtual string WhiteBalance
        {
            get { return Convert.ToString(this.m_Configuration["WhiteBalance"]); }
            set { this.m_Configuration["WhiteBalance"] = value; }
        }

        public virtual string EncoderMirror
        {
            get { return Convert.ToString(this.m_Configuration["EncoderMirror"]); }
            set { this.m_Configuration["EncoderMirror"] = value; }
        }

        public virtual bool DewarpingEnabled
        {
            get { return Convert.ToBoolean(this.m_Configuration["DewarpingEnabled"]); }
            set { this.m_Configuration["DewarpingEnabled"] = value; }
        }

        public virtual int DistortionRatio
        {
            get { return Convert.ToInt32(this.m_Configuration["DistortionRatio"]); }
            set { this.m_Configuration["DistortionRatio"] = value; }
        }

        public virtual bool UseSensorMotionDetection
        {
            get { return Convert.ToBoolean(this.m_Configuration["UseSensorMotionDetection"]); }
            set { this.m_Configuration["UseSensorMotionDetection"] = value; }
        }

        /// <summary>
        /// Valid once Resolve has filled the media location, which every constructor does.
        /// </summary>
        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get { return this.m_MediaLocation.Cpu; }
        }

        /// <summary>
        /// Reads straight from the sensor, so SetVideoSensor must have stored a non-null sensor
        /// first or this throws NullReferenceException.
        /// </summary>
        public bool Force25Fps
        {
            get { return this.m_VideoSensor.Force25Fps; }
        }

        /// <summary>
        /// Replaces any source with the same VideoSourceIndex: the first match is removed and the
        /// new source is appended, so a replaced source moves to the end. Sources with indices 0,
        /// 1, 2 plus a new index 1 leave the order 0, 2, 1.
        /// </summary>
        public virtual void AddVideoSource(IVideoSource videoSource)
        {
            // Only a derived class can null this protected field; the list is recreated so that
            // adding still works.
            if (this.m_VideoSources == null)
            {
                this.m_VideoSources = new List<IVideoSource>(3);
            }

            IVideoSource iVideoSourceToRemove = null;
            foreach (IVideoSource iVideoSource in this.m_VideoSources)
            {
                if (iVideoSource.VideoSourceIndex == videoSource.VideoSourceIndex)
                {
                    iVideoSourceToRemove = iVideoSource;
                    break;
                }
            }

            if (iVideoSourceToRemove != null)
                this.m_VideoSources.Remove(iVideoSourceToRemove);

            this.m_VideoSources.Add(videoSource);
        }

        /// <summary>
        /// Returns the first source with that index, or null if none matches.
        /// </summary>
        public IVideoSource GetVideoSource(uint videoSourceIndex)
        {
            foreach (IVideoSource iVideoSource in this.m_VideoSources)
            {
                if (iVideoSource.VideoSourceIndex == videoSourceIndex)
                {
                    return iVideoSource;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on SubComponentName rather than on a dictionary key; returns null when no source
        /// matches.
        /// </summary>
        public IVideoSource GetVideoSource(string instanceName)
        {
            foreach (IVideoSource iVideoSource in this.m_VideoSources)
            {
                if (iVideoSource.SubComponentName == instanceName)
                {
                    return iVideoSource;
                }
            }

            return null;
        }

        public int VideoSourceCount
        {
            get { return this.m_VideoSources.Count; }
        }

        /// <summary>
        /// Iterates the stored list itself lazily rather than a copy, so adding a source while a
        /// caller is still iterating makes List throw InvalidOperationException. VideoSourceList
        /// returns a copy instead.
        /// </summary>
        public IEnumerable<IVideoSource> GetVideoSources()
        {
            foreach (IVideoSource iVideoSource in this.m_VideoSources)
            {
                yield return iVideoSource;
            }
        }

        public virtual void SetVideoSensor(IVideoSensor sensor)
        {
            this.m_VideoSensor = sensor;
        }

        public IVideoSensor GetVideoSensor()
        {
            return this.m_VideoSensor;
        }

        public virtual void SetVideoText(IVideoText text)
        {
            this.m_VideoText = text;
        }

        /// <summary>
        /// The name argument isn't used: there is a single text slot, and its content is returned,
        /// or null if unset.
        /// </summary>
        public IVideoText GetVideoText(string instanceName)
        {
            return this.m_VideoText;
        }

        /// <summary>
        /// Keyed by the text's InstanceName; a second text with the same name replaces the first.
        /// </summary>
        public virtual void SetVideoSensorText(IVideoSensorText text)
        {
            if (this.m_VideoSensorText == null)
            {
                this.m_VideoSensorText = new Dictionary<string, IVideoSensorText>(11);
            }

            this.m_VideoSensorText[text.InstanceName] = text;
        }

        /// <summary>
        /// Returns null when no text has that name; a null name makes Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public IVideoSensorText GetVideoSensorText(string instanceName)
        {
            if (this.m_VideoSensorText.ContainsKey(instanceName))
            {
                return this.m_VideoSensorText[instanceName];
            }

            return null;
        }

        public virtual void SetVideoPtz(IVideoPtz ptz)
        {
            this.m_VideoPtz = ptz;
        }

        /// <summary>
        /// As with GetVideoText, the name is not used and the one stored PTZ is returned.
        /// </summary>
        public IVideoPtz GetVideoPtz(string instanceName)
        {
            return this.m_VideoPtz;
        }

        public virtual void SetVideoPrivacy(IVideoPrivacy privacy)
        {
            this.m_VideoPrivacy = privacy;
        }

        /// <summary>
        /// The name is not used; the single stored privacy component is returned, or null.
        /// </summary>
        public IVideoPrivacy GetVideoPrivacy(string instanceName)
        {
            return this.m_VideoPrivacy;
        }

        /// <summary>
        /// Swaps in a new empty dictionary; copies already handed out by VideoPtzPrivacyList are
        /// unaffected.
        /// </summary>
        public virtual void ClearVideoPtzPrivacy()
        {
            this.m_VideoPtzPrivacies = new Dictionary<string, IVideoPtzPrivacy>(24);
        }

        /// <summary>
        /// Stores the item under its InstanceName, replacing any item with the same name.
        /// </summary>
        public virtual void AddVideoPtzPrivacy(IVideoPtzPrivacy videoMotionRoi)
        {
            if (this.m_VideoPtzPrivacies == null)
            {
                this.m_VideoPtzPrivacies = new Dictionary<string, IVideoPtzPrivacy>(24);
            }

            this.m_VideoPtzPrivacies[videoMotionRoi.InstanceName] = videoMotionRoi;
        }

        /// <summary>
        /// Returns null when the name is absent.
        /// </summary>
        public IVideoPtzPrivacy GetVideoPtzPrivacy(string instanceName)
        {
            if (this.m_VideoPtzPrivacies.ContainsKey(instanceName))
            {
                return this.m_VideoPtzPrivacies[instanceName];
            }

            return null;
        }

        /// <summary>
        /// Stores the command under its InstanceName, replacing any command with the same name.
        /// </summary>
        public virtual void AddVideoPtzCustomCommand(IVideoPtzCustomCommand videoPtzCustomCommand)
        {
            if (this.m_VideoPtzCustomCommands == null)
            {
                this.m_VideoPtzCustomCommands = new Dictionary<string, IVideoPtzCustomCommand>(16);
            }

            this.m_VideoPtzCustomCommands[videoPtzCustomCommand.InstanceName] = videoPtzCustomCommand;
        }

        public IVideoPtzCustomCommand GetVideoPtzCustomCommand(string instanceName)
        {
            if (this.m_VideoPtzCustomCommands.ContainsKey(instanceName))
            {
                return this.m_VideoPtzCustomCommands[instanceName];
            }

            return null;
        }

        /// <summary>
        /// Stores the region under its InstanceName, replacing any region with the same name.
        /// </summary>
        public virtual void AddVideoMotionRoi(IVideoMotionRoi videoMotionRoi)
        {
            if (this.m_VideoMotionRois == null)
            {
                this.m_VideoMotionRois = new Dictionary<string, IVideoMotionRoi>(4);
            }

            this.m_VideoMotionRois[videoMotionRoi.InstanceName] = videoMotionRoi;
        }

        public IVideoMotionRoi GetVideoMotionRoi(string instanceName)
        {
            if (this.m_VideoMotionRois.ContainsKey(instanceName))
            {
                return this.m_VideoMotionRois[instanceName];
            }

            return null;
        }

        /// <summary>
        /// Counts distinct instance names, since an add with a repeated name replaces the existing
        /// item.
        /// </summary>
        public int GetVideoMotionRoiCount()
        {
            return this.m_VideoMotionRois.Count;
        }

        /// <summary>
        /// Stores the connection under its InstanceName, replacing any connection with the same
        /// name.
        /// </summary>
        public virtual void AddP2PConnection(IP2PMediaInputConnection conn)
        {
            if (this.m_P2PVideoConnections == null)
            {
                this.m_P2PVideoConnections = new Dictionary<string, IP2PMediaInputConnection>(3);
            }

            this.m_P2PVideoConnections[conn.InstanceName] = conn;
        }

        /// <summary>
        /// Returns null when no connection has that name.
        /// </summary>
        public IP2PMediaInputConnection GetP2PConnection(string instanceName)
        {
            if (this.m_P2PVideoConnections.ContainsKey(instanceName))
            {
                return this.m_P2PVideoConnections[instanceName];
            }

            return null;
        }

        public int GetP2PConnectionCount()
        {
            return this.m_P2PVideoConnections.Count;
        }

        public virtual void SetVideoInputIveMarking(IVideoInputIveMarking videoInputIveMarking)
        {
            this.m_VideoInputIveMarking = videoInputIveMarking;
        }

        /// <summary>
        /// The name is not used; the single stored marking is returned, or null.
        /// </summary>
        public IVideoInputIveMarking GetVideoInputIveMarking(string instanceName)
        {
            return this.m_VideoInputIveMarking;
        }

        /// <summary>
        /// Returns true when at least one stored PTZ privacy item is enabled, and false when none
        /// is or the dictionary is empty; for example, three items with only the second enabled
        /// give true. The values are copied into a list first, and null entries are skipped.
        /// </summary>
        public bool HighSpeedPositionQuery()
        {
            bool highSpeedPositionQuery = false;

            List<IVideoPtzPrivacy> list = new List<IVideoPtzPrivacy>(this.m_VideoPtzPrivacies.Values);
            for (int i = 0; i < list.Count; i++)
            {
                IVideoPtzPrivacy videoPtzPrivacy = list[i];

                if (videoPtzPrivacy != null)
                {
                    highSpeedPositionQuery |= videoPtzPrivacy.Enabled;
                }
            }

            return highSpeedPositionQuery;
        }

        /// <summary>
        /// Writes only the configuration; this method writes nothing for the attached
        /// sub-components.
        /// </summary>
        public void Export(StreamWriter writer, bool memory)
        {
            this.m_Configuration.Export(writer, memory);
        }

        /// <summary>
        /// Reloads the named properties in the configuration, then, for each one whose status is
        /// ok, finds a public property of the runtime type with the same name and assigns it its
        /// own current value. The getter reads the refreshed configuration value and the setter
        /// writes it back, which runs any override in a derived class so it can apply the new
        /// value. Names with no such property, or with no setter, are skipped.
        /// </summary>
        public List<Ion.Framework.Service.PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            List<Ion.Framework.Service.PropertyDescription> list = this.m_Configuration.Refresh(propertyNames);

            int i = 0; // list and propertyNames are one-to-one correspondance
            foreach (Ion.Framework.PropertyName pn in propertyNames)
            {
                // If the returned list is shorter than propertyNames, list[i] throws
                // ArgumentOutOfRangeException.
                if (list[i].Status == AttributeStatus.ok)
                {
                    // GetType gives the derived type, so properties that subclasses add are found
                    // too.
                    PropertyInfo propertyInfo = this.GetType().GetProperty(pn.Name);

                    if (propertyInfo != null && propertyInfo.CanWrite)
                    {
                        propertyInfo.SetValue(this, propertyInfo.GetValue(this, null), null);
                    }
                }
                ++i; // move to the next member of list
            }

            return list;
        }

        /// <summary>
        /// Writes the named values through the configuration, without the reflection step that
        /// Refresh uses.
        /// </summary>
        public List<Ion.Framework.Service.PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return this.m_Configuration.Persist(propertyNames);
        }

        /// <summary>
        /// Guards s_Id for all instances; it is protected so derived classes can take the same
        /// lock.
        /// </summary>
        protected static readonly object s_LockObject = new object();
        /// <summary>
        /// Next id for the counter constructor; it starts at 1 and only UpdateMaxUniqueId or that
        /// constructor changes it.
        /// </summary>
        private static int s_Id = 1;
    }
}
