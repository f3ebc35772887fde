/*
 * Presents one encoder stream of a video input as a set of registered component properties, with
 * m_base (a VideoSourceBase) holding every stored value. Getters and setters check writes against
 * lists and ranges that depend on the board type, board family, input format and codec.
 * SetConfigToDestination turns a list of property names into one VariantList and sends it to the
 * native encoder through LibWrap. Before sending, it lowers resolution, skip rate, bit rate, intra
 * interval and quality according to the current temperature, network-overload or
 * resolution-throttle condition, and caches the values actually sent for the Managed* properties.
 * The constructor subscribes UpdateThreatLevel to health-condition changes, and Dispose removes
 * that subscription; UpdateThreatLevel resends those five settings. The static UpdateDefaultValues
 * and ForceValues correct a stored configuration for each board before any instance uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;
using Ion.Services.Core;
using Ion.Services.Media.Data;
using Ion.Services.Media.Common;
using Ion.Services.Media.Rtsp;
using Ion.Framework.Point_to_Point;
using System.Text.RegularExpressions;

namespace Ion.Services.Media.Video
{
    public class VideoSource : DataObject, IVideoSource, IBrightnessFilter
    {
        /// <summary>
        /// Anchored pattern for exactly two parenthesised tuples of four signed decimals joined by
        /// ';', with whitespace allowed around each number. "(0, 0, 0.5, 0.5);(0.5,0.5,1,1)"
        /// matches. ".5" and "1e-3" do not, because each number needs digits before any decimal
        /// point. The 0 to 1 range is checked separately in the BrightnessFilterRoi setter.
        /// </summary>
        const string ROI_REGEX = @"^\(\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*\);\(\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*\)$";
        /// <summary>
        /// Holds every persisted setting of this stream. Most properties below read or write it
        /// directly, and the setters add only validation. It is set once in the constructor.
        /// </summary>
        private readonly VideoSourceBase m_base = null;
        /// <summary>
        /// Filled only by RequestIFrame, the first time it runs. The constructor and the multicast
        /// code fetch SystemService through ServiceManager each time and do not use this field.
        /// </summary>
        private ISystemService m_SystemService = null;
        /// <summary>
        /// Kept only in memory, not in m_base. It changes what SkipRate returns, and the
        /// FtpJpegMode getter reports it only while the type is MJPEG.
        /// </summary>
        private bool m_FtpJpegMode = false;
        /// <summary>
        /// The port reported while MulticastAuto is on. -1 means none was obtained. The constructor
        /// and RefreshMulticastPort fill it, and both keep asking until they get an even port or
        /// -1.
        /// </summary>
        private Int32 m_AutomaticMulticastPort = -1;

        /// <summary>
        /// Board type, OEM and family of the local board, read once. Many getters below read the
        /// board of the referenced input instead, so the two sources can differ on a multi-board
        /// system. IsManagedAttribute and GetComputedResolution use these fields, and m_BoardFamily
        /// also gates the brightness-filter properties.
        /// </summary>
        private readonly BoardInfoBoardType m_BoardType;
        private readonly BoardInfoOemId m_OemId;
        private readonly BoardInfoBoardFamily m_BoardFamily;

        /// <summary>
        /// Sensor formats that GetComputedResolution falls back to under throttling: the first two
        /// for one sensor type at the milder and the stronger levels, the third for another sensor
        /// type at every level.
        /// </summary>
        const string m_DefCon_2_3_DegradedFormat_ov12a10 = "1536x1536";
        const string m_DefCon_0_1_DegradedFormat_ov12a10 = "1024x1024";
        const string m_DefConDegradedSensorFormat_imx675 = "1296x972";
        /// <summary>
        /// The intra interval, bit rate and quality from the last SetConfigToDestination call that
        /// included them, after any health reduction. They stay 0 until that first send.
        /// ManagedIntraInterval, ManagedBitRate and ManagedQuality return them.
        /// </summary>
        private int m_LatestIntraInterval = 0;
        private int m_LatestBitRate = 0;
        private int m_LatestQuality = 0;

        /// <summary>
        /// The last resolution sent to the encoder. Besides feeding ManagedResolution, these fields
        /// let SetConfigToDestination skip resending a size that has not changed. Starting at 0
        /// makes the first send always include the resolution, unless the size itself parses to
        /// 0x0.
        /// </summary>
        private uint m_LatestWidth = 0;
        private uint m_LatestHeight = 0;

        /// <summary>
        /// Read only by the Mercury2 branch of the resolution list, where side-by-side and
        /// in-camera dewarping modes get fixed lists.
        /// </summary>
        readonly VideoInputModeEnum m_InputMode;

        /// <summary>
        /// Built once for each instance from ROI_REGEX and used by the BrightnessFilterRoi setter.
        /// </summary>
        private readonly Regex m_RoiRegex = new Regex(ROI_REGEX);

        /// <summary>
        /// A plain public flag, separate from IsSourcePresent(). While it is false,
        /// SetConfigToDestination returns before building any configuration, so nothing reaches the
        /// encoder.
        /// </summary>
        public bool SourcePresent { get; set; } = true;

        /// <summary>
        /// The component name is "&lt;input&gt;.&lt;subcomponent in lowercase&gt;". Missing
        /// multicast addresses are filled from SystemService before the properties are registered.
        /// </summary>
        public VideoSource(VideoSourceBase videoSourceBase, VideoInputModeEnum inputMode)
            : base(string.Format("{0}.{1}", videoSourceBase.ReferencedVideoInput().ToString(), videoSourceBase.SubComponentName.ToLower()), videoSourceBase.ReferencedVideoInput().BoardId, videoSourceBase.DataConfiguration, false)
        {
            // All three values come from BoardInfoBoard.Local, not from the board of the
            // referenced input.
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
            m_OemId = BoardInfoWrapper.GetOemId();
            m_BoardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Local);
            m_base = videoSourceBase;
            m_InputMode = inputMode;

            // ServiceManager is fetched only when one of the three blocks below needs it.
            // SystemService is looked up again in each block, so only the blocks that run cost a
            // lookup.
            ServiceManager serviceManager = null;
            SystemService systemService = null;

            // An empty or null stored IPv4 multicast address is replaced by one from
            // SystemService. A stored address is left alone, whether or not auto mode is on.
            if (string.IsNullOrEmpty(this.m_base.MulticastIPAddress))
            {
                if (serviceManager == null)
                {
                    serviceManager = ServiceManager.GetInstance();
                }
                systemService = serviceManager.GetService("SystemService") as SystemService;
                this.m_base.MulticastIPAddress = systemService.GetMulticastIPAddress();
            }

            if (string.IsNullOrEmpty(this.m_base.MulticastIPv6Address))
            {
                if (serviceManager == null)
                {
                    serviceManager = ServiceManager.GetInstance();
                }
                systemService = serviceManager.GetService("SystemService") as SystemService;
                // The IPv6 address is derived from StreamManagerStreamId, which reads
                // VideoSourceType and VideoSourceIndex from m_base. Those must therefore already
                // be set in the configuration before the constructor runs.
                this.m_base.MulticastIPv6Address = systemService.GetMulticastIPv6Address(this.StreamManagerStreamId);
            }

            // Only auto mode needs a generated port. In manual mode MulticastPort reads
            // m_base.MulticastPort, so m_AutomaticMulticastPort stays -1.
            if (this.MulticastAuto == true)
            {
                if (serviceManager == null)
                {
                    serviceManager = ServiceManager.GetInstance();
                }
                systemService = serviceManager.GetService("SystemService") as SystemService;
                // Set directly to avoid setting MulticastAuto to false
                do
                {
                    // SystemService is polled until it returns an even port or -1. For example,
                    // 5001 is discarded and the next value, 5002, is kept.
                    this.m_AutomaticMulticastPort = systemService.GetMulticastPort();
                } while ((this.m_AutomaticMulticastPort != -1) && (this.m_AutomaticMulticastPort % 2 != 0));
            }

            // Entries are plain strings naming the properties of this class, so renaming a
            // property means changing its entry here as well.
            AddPropertyRegInfo("VideoInputId");
            AddPropertyRegInfo("FullName");
            AddPropertyRegInfo("Uri");
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Resolution");
            AddPropertyRegInfo("ResolutionWidth");
            AddPropertyRegInfo("ResolutionHeight");
            AddPropertyRegInfo("VideoPositionX");
            AddPropertyRegInfo("VideoPositionY");
            AddPropertyRegInfo("RtpTransport");
            AddPropertyRegInfo("RtpTransportEnabled");
            AddPropertyRegInfo("SkipRate");
            AddPropertyRegInfo("SourceFrameRate");
            AddPropertyRegInfo("FrameRate");
            AddPropertyRegInfo("FrameRateList");
            AddPropertyRegInfo("MinBitrate");
            AddPropertyRegInfo("MaxBitrate");
            AddPropertyRegInfo("ResolutionList");
            // Properties registered with a predicate are active only while that predicate holds,
            // for example Quality only for MJPEG.
            AddPropertyRegInfo("Quality", IsMjpeg);
            // ManagedQuality follows the same MJPEG predicate as Quality, so both appear and
            // disappear together when VideoSourceType changes.
            AddPropertyRegInfo("ManagedQuality", IsMjpeg);
            // QP bounds are active for H.264 and H.265 only. For MJPEG, SetConfigToDestination
            // also leaves them out.
            AddPropertyRegInfo("MinQp", QpAvailable);
            AddPropertyRegInfo("MaxQp", QpAvailable);
            AddPropertyRegInfo("BitRate");
            AddPropertyRegInfo("RateControl");
            // KeyFrameInterval and IntraInterval describe the same setting in milliseconds and in
            // frames, and both are active only for H.26x.
            AddPropertyRegInfo("KeyFrameInterval", IsH26x);
            AddPropertyRegInfo("IntraInterval", IsH26x);
            AddPropertyRegInfo("GopStructure");
            AddPropertyRegInfo("FrameFormat");
            AddPropertyRegInfo("VbrAggressiveness", IsH26x);
            // Profile is active for H.264 only, although SetConfigToDestination sends it for any
            // non-MJPEG type, H.265 included.
            AddPropertyRegInfo("Profile", IsH264);
            // AlwaysOn is active on Hercules boards only. The predicate reads the family of this
            // object's BoardId.
            AddPropertyRegInfo("AlwaysOn", AlwaysOnAvailable);
            // Both encoder features are active only for H.264 on a Hercules board, so an H.265
            // stream on the same board hides them.
            AddPropertyRegInfo("MotionBitMapEnable", Mg3500EncFeatureAvailable);
            AddPropertyRegInfo("LowLatency", Mg3500EncFeatureAvailable);
            AddPropertyRegInfo("VideoSourceConnectionType");
            AddPropertyRegInfo("MulticastAuto");
            AddPropertyRegInfo("MulticastIPAddress");
            AddPropertyRegInfo("MulticastIPv6Address");
            AddPropertyRegInfo("MulticastPort");
            AddPropertyRegInfo("MulticastTTL");
            AddPropertyRegInfo("MultipartCompliant", IsMjpeg);
            AddPropertyRegInfo("MultipartHeaderBoundry", IsMjpeg);
            AddPropertyRegInfo("MultipartBodyBoundry", IsMjpeg);
            AddPropertyRegInfo("CustomName");
            AddPropertyRegInfo("VideoSourceType");
            AddPropertyRegInfo("VideoSourceIndex");
            // Managed* properties are active only when the local board is an mg3500, whatever
            // board the referenced input sits on.
            AddPropertyRegInfo("ManagedBitRate", IsManagedAttribute);
            AddPropertyRegInfo("ManagedIntraInterval", IsManagedAttribute);
            AddPropertyRegInfo("ManagedResolution", IsManagedAttribute);
            AddPropertyRegInfo("ManagedSkipRate", IsManagedAttribute);
            AddPropertyRegInfo("ManagedFrameRate", IsManagedAttribute);
            AddPropertyRegInfo("StreamPresent");
            // Each brightness-filter property is active only when the local board family, read
            // once in the constructor, is Mercury2. SetConfigToDestination uses the same family
            // test when it expands a null list.
            AddPropertyRegInfo("BrightnessFilterEnable", () => this.m_BoardFamily == BoardInfoBoardFamily.Mercury2);
            AddPropertyRegInfo("BrightnessFilterRoi", () => this.m_BoardFamily == BoardInfoBoardFamily.Mercury2);
            AddPropertyRegInfo("BrightnessFilterThreshold", () => this.m_BoardFamily == BoardInfoBoardFamily.Mercury2);
            AddPropertyRegInfo("BrightnessFilterFrameSkip", () => this.m_BoardFamily == BoardInfoBoardFamily.Mercury2);
            AddPropertyRegInfo("BrightnessFilterFrameKeep", () => this.m_BoardFamily == BoardInfoBoardFamily.Mercury2);

            // Registration comes after every AddPropertyRegInfo call above. Right after it, the
            // instance subscribes to HealthCheckManager, whose singleton then holds a reference to
            // this object until Dispose unsubscribes.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);

            // Register to Overheat
            HealthCheckManager.GetInstance().HealthCheckConditionChanged += UpdateThreatLevel;
        }

        /// <summary>
        /// Without the unsubscription, a health-condition change would still call
        /// UpdateThreatLevel, and through it SetConfigToDestination, on the disposed object.
        /// </summary>
        public override void Dispose()
        {
            // Unregister from Overheat
            base.Dispose();
            HealthCheckManager.GetInstance().HealthCheckConditionChanged -= UpdateThreatLevel;
        }

        [PropertyAttribute(ComponentAttributeName = "#.videoinputid", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int VideoInputId
        {
            get
            {
                // A VideoInputId such as "3:x" keeps only the part before the colon. The remainder
                // must be numeric, or Convert throws.
                string id = this.m_base.ReferencedVideoInput().VideoInputId;
                // pos > 0 requires the colon to come after at least one character. "3:x" becomes
                // "3", and an id with no colon is converted as it is.
                int pos = this.m_base.ReferencedVideoInput().VideoInputId.IndexOf(':');
                if (pos > 0)
                {
                    id = id.Substring(0, pos);
                }
                return Convert.ToInt32(id);
            }
        }

        /// <summary>
        /// IsH265, IsH264, IsH26x and IsMjpeg read the current VideoSourceType each time. They
        /// serve as the activity predicates given to AddPropertyRegInfo and named in
        /// IsAttributeActiveProperty.
        /// </summary>
        public bool IsH265()
        {
            return Common.VideoSourceType.h265 == VideoSourceType;
        }

        public bool IsH264()
        {
            return Common.VideoSourceType.h264 == VideoSourceType;
        }

        public bool IsH26x()
        {
            return Common.VideoSourceType.h264 == VideoSourceType || Common.VideoSourceType.h265 == VideoSourceType;
        }

        public bool IsMjpeg()
        {
            return Common.VideoSourceType.mjpeg == VideoSourceType;
        }

        /// <summary>
        /// Uses the local board type cached in the constructor, so the answer never changes during
        /// the object's life.
        /// </summary>
        public bool IsManagedAttribute()
        {
            return this.m_BoardType == BoardInfoBoardType.mg3500;
        }

        /// <summary>
        /// Exposes the same m_base through the IVideoSourceBase interface. StreamManagerStreamId
        /// and several helpers read it through this property.
        /// </summary>
        public IVideoSourceBase Base
        {
            get
            {
                return this.m_base;
            }
        }

        /// <summary>
        /// This is the zero-based encoder number. It is -1 when VideoSourceIndex is 0, and that
        /// value is then passed to the native calls.
        /// </summary>
        public int EncoderNo
        {
            get
            {
                // Index 1 gives encoder 0 and index 2 gives encoder 1. Index 0 keeps -1, which
                // StreamManagerStreamId casts to uint and the native calls receive as an int.
                int encoderNo = -1;

                if (this.VideoSourceIndex >= 1)
                {
                    encoderNo = (int)this.VideoSourceIndex - 1;
                }

                return encoderNo;
            }
        }

        public int VideoInputUniqueId
        {
            get
            {
                return this.m_base.VideoInputUniqueId;
            }
        }

        /// <summary>
        /// The flag is kept after the call, so a later full configuration on Mercury2, which
        /// includes BrightnessFilterTrigger, sends the same value again until the next call changes
        /// it.
        /// </summary>
        public void BrightnessFilterTrigger(bool trigger)
        {
            PropertyNameList propList = new PropertyNameList();
            propList.AddPropertyName("BrightnessFilterTrigger");
            this.BrightnessFilterTriggerInternal = trigger;
            // Only the trigger identifier is sent. The call still goes through
            // SetConfigToDestination, so an absent or external source sends nothing.
            this.SetConfigToDestination(propList);
        }

        /// <summary>
        /// Computed on each read from the board, board input, encoder number and codec. A change of
        /// VideoSourceType or VideoSourceIndex therefore changes the id that StreamPresent and the
        /// IPv6 multicast address use.
        /// </summary>
        public uint StreamManagerStreamId
        {
            get
            {
                StreamIdGeneratorVideoCompression videoComp;

                if (this.Base.VideoSourceType == Common.VideoSourceType.mjpeg)
                {
                    videoComp = StreamIdGeneratorVideoCompression.Jpeg;
                }
                else if (this.Base.VideoSourceType == Common.VideoSourceType.h265)
                {
                    videoComp = StreamIdGeneratorVideoCompression.H265;
                }
                else
                {
                    videoComp = StreamIdGeneratorVideoCompression.H264;
                }

                // MJPEG maps to Jpeg and H.265 to H265. Every other type is treated as H264 for
                // the stream id.
                return StreamIdGenerator.GetVideoInputStreamId((BoardInfoBoard)(this.Base.ReferencedVideoInput().BoardId), (uint)this.Base.ReferencedVideoInput().BoardInput, (uint)this.EncoderNo, videoComp, StreamIdGeneratorVideoDataType.Encoder);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.name", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string FullName
        {
            get
            {
                // Uses the raw VideoInputId string, including any part after a colon, unlike the
                // VideoInputId property. Input "3" with subcomponent "Enc" gives
                // "videoinput_3.enc". ToString returns this name, and validation keys are built
                // from it.
                return string.Format("videoinput_{0}.{1}", this.m_base.ReferencedVideoInput().VideoInputId, this.SubComponentName.ToLower());
            }
        }

        public bool FtpJpegMode
        {
            get
            {
                // Non-MJPEG types always read false, even if the field was set while the type was
                // MJPEG.
                bool ftpJpegMode = false;
                if (this.VideoSourceType == Common.VideoSourceType.mjpeg)
                {
                    ftpJpegMode = this.m_FtpJpegMode;
                }
    
                return ftpJpegMode;
            }
            set
            {
                // FTP JPEG mode applies only to MJPEG. On other types the write is silently
                // ignored. The skip rate is resent because SkipRate reads differently in this
                // mode.
                if (this.VideoSourceType == Common.VideoSourceType.mjpeg)
                {
                    this.m_FtpJpegMode = value;
                    PropertyNameList propList = new PropertyNameList();
                    propList.AddPropertyName("SkipRate");
                    this.SetConfigToDestination(propList);
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtspabsolutepath", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false, MaxSize = 1024)]
        public string Uri
        {
            get
            {
                // The whole path is lower-cased, so input "3" and subcomponent "Enc" give
                // "/videoinput_3/enc/media.stm".
                return string.Format("/videoinput_{0}/{1}/{2}", this.m_base.ReferencedVideoInput().VideoInputId, this.m_base.SubComponentName, "media.stm").ToLower();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsRebootRequired = true)]
        public override bool Enabled
        {
            get
            {
                // The stored flag is only the starting point. Absence and the Antares rules below
                // can still turn it off, so reading false does not mean m_base.Enabled is false.
                bool enabled = this.m_base.Enabled;
                if (!IsSourcePresent())
                {
                    enabled = false;
                }

                // The family comes from the referenced input's board, not from the local board
                // cached in the constructor.
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.m_base.ReferencedVideoInput().BoardId);
                // Antares cannot run H.264 at these large sensor formats, nor a second H.264
                // stream at 1080p. Those sources read as disabled.
                if (boardFamily == BoardInfoBoardFamily.Antares)
                {
                    // string.Compare is an exact, case-sensitive match, so "1080p25" or any format
                    // outside these three falls through to the next test.
                    if (string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "2592x1944") == 0 ||
                        string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "3264x2448") == 0 ||
                        string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "4128x3096") == 0)
                    {
                        if (VideoSourceType == Common.VideoSourceType.h264)
                            enabled = false;
                    }
                    else if (string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "1080p") == 0 ||
                             string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "1080p50") == 0)
                    {
                        // Only "1080p" and "1080p50" are matched. A second H.264 stream on other
                        // 1080 formats stays enabled.
                        if (VideoSourceType == Common.VideoSourceType.h264 &&
                            VideoSourceIndex == 2)
                        {
                            enabled = false;
                        }
                    }
                }

                return enabled;
            }

            // The setter repeats the getter's Antares rules, so a change to one block must be
            // copied to the other, or reads and writes would disagree.
            set
            {
                bool bUnauthorized = false;
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.m_base.ReferencedVideoInput().BoardId);
                if (boardFamily == BoardInfoBoardFamily.Antares)
                {
                    if (string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "2592x1944") == 0 ||
                        string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "3264x2448") == 0 ||
                        string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "4128x3096") == 0)
                    {
                        if (VideoSourceType == Common.VideoSourceType.h264)
                            bUnauthorized = true;
                    }
                    else if (string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "1080p") == 0 ||
                             string.Compare(m_base.ReferencedVideoInput().DigitalInputFormat, "1080p50") == 0)
                    {
                        if (VideoSourceType == Common.VideoSourceType.h264 &&
                            VideoSourceIndex == 2)
                        {
                            bUnauthorized = true;
                        }
                    }
                }

                // Absent or disallowed sources reject every write, including false.
                if (!IsSourcePresent() || bUnauthorized)
                {
                    IonLogger.GetInstance().Log(TraceModule.TRACE_MODULE_MEDIA, TraceLevel.TRACE_LEVEL_WARNING, "Failed setting source Enabled property (maybe JPEG while deinterlaced enabled)");
                    // The stored flag is left untouched when the write is rejected.
                    throw new InvalidRangeException();
                }

                // Only the requested flag is stored. The getter still applies absence and Antares
                // rules on every read.
                this.m_base.Enabled = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.managedresolution", ReadOnly = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string ManagedResolution
        {
            get
            {
                // Reads "0x0" until SetConfigToDestination first sends a resolution.
                return $"{this.m_LatestWidth}x{this.m_LatestHeight}";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolution", PossibleValues = "ResolutionPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Resolution
        {
            get
            {
                return this.m_base.Resolution;
            }

            set
            {
                // The value is normalised before the lookup: a digital input format is converted
                // to its resolution, and a name whose second character is not a digit (such as
                // "cif") is upper-cased. A value shorter than two characters makes value[1] throw.
                List<string> possibleResolutions = System.Linq.Enumerable.ToList(this.ResolutionPossibleValues.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                // A digital input format such as one starting "1080" may be turned into a plain
                // resolution. When the helper returns null or empty, the raw value is used.
                string strResolution = VideoHelper.GetResolutionFromDigitalInputFormat(value);
                string strResValue = (string.IsNullOrEmpty(strResolution)) ? value : strResolution;
                // "1280x720" has a digit at index 1 and keeps its converted form. "cif" does not,
                // so it becomes "CIF". This upper-casing replaces any conversion made just above.
                if (true != char.IsDigit(value[1])) {
                    strResValue = value.ToUpper();
                }
                // The list lookup is exact and case-sensitive, so the value must match an entry
                // character for character after normalisation.
                if (possibleResolutions.Contains(strResValue) == false)
                {
                    // As a last try, the value is converted to a literal resolution for the
                    // current standard. Both a null result and a resolution outside the list are
                    // rejected.
                    strResValue = VideoHelper.GetLitteralResolution(value, this.m_base.ReferencedVideoInput().Standard);
                    if (strResValue != null) {
                        if (possibleResolutions.Contains(strResValue) == false) {
                            throw new InvalidRangeException();
                        }
                    } else {
                        throw new InvalidRangeException();
                    }
                }
                // The normalised string is stored, not the value the caller passed, so a read can
                // return "CIF" after a write of "cif".
                this.m_base.Resolution = strResValue;
                // On Dioxis, a new resolution can raise the minimum MJPEG skip rate, so it is
                // checked again here.
                UpdateSkiprate();
            }
        }

        // updating skiprate acc. to maxfr
        public void UpdateSkiprate()
        {
            // Uses the referenced input's board family, and does nothing for non-MJPEG types,
            // other families or the emulator.
            var boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.Base.ReferencedVideoInput().BoardId);
            if (VideoSourceType == Common.VideoSourceType.mjpeg && boardFamily == BoardInfoBoardFamily.Dioxis && ConfigurationSettings.GetInstance().IsEmulator == false)
            {
                int maxfr;
                // The minimum skip rate is the first number in SkipRateRange. For example, from "2
                // - 250" it is 2, and a lower skip rate is raised to that value.
                if (Int32.TryParse(SkipRateRange.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0], out maxfr))
                {
                    // When the minimum does not parse, no clamp is applied, but
                    // RefreshSkiprateEvent below still runs.
                    if (SkipRate < maxfr)
                    {
                        // Writing SkipRate goes through its setter and its validation and stores
                        // into m_base. Nothing is sent to the encoder here.
                        SkipRate = maxfr;
                    }
                }
                // The change event is raised for every Dioxis MJPEG call, even when the skip rate
                // was already at or above the minimum.
                RefreshSkiprateEvent();
            }
        }

        public void RefreshSkiprateEvent()
        {
            // The change event fires from a background thread after a one-second delay.
            ThreadStart skipRateEventThreadEntry = new ThreadStart(() =>
            {
                // The property is looked up as "<component name>.skiprate" inside the thread, when
                // it runs, rather than when this method is called.
                PropertyDescription skipRateProp = ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.skiprate", base.ComponentName));
                EventManagerArgs cmea = new EventManagerArgs(this.ToString());
                cmea["ChangedList"] = new List<ConfigurationChangedInfo>()
                {
                    new ConfigurationChangedInfo()
                    {
                        // The change names m_base as the instance, not this wrapper, together with
                        // the skip-rate property description.
                        Instance = this.m_base,
                            PropInfo = skipRateProp.PropertyInfo,
                            AttributeName = skipRateProp.AlternateName,
                            PropertyName = skipRateProp.PropertyInfo.Name,
                    }
                };

                // The delay comes before the event, so listeners see the configuration after the
                // setter has returned.
                Thread.Sleep(1000);

                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", cmea);
            });

            // The thread is created through ThreadManager, and the method returns at once, before
            // the delay and the event.
            ThreadManager.GetInstance().CreateThread("Refresh Skiprate", skipRateEventThreadEntry, true, null);
        }

        /// <summary>
        /// Same pattern as RefreshSkiprateEvent, but for the "&lt;component name&gt;.framerate"
        /// property, with a two-second delay. No code in this class calls it.
        /// </summary>
        public void RefreshFramerateEvent()
        {
            ThreadStart skipRateEventThreadEntry = new ThreadStart(() =>
            {
                PropertyDescription skipRateProp = ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.framerate", base.ComponentName));
                EventManagerArgs cmea = new EventManagerArgs(this.ToString());
                cmea["ChangedList"] = new List<ConfigurationChangedInfo>()
                {
                    new ConfigurationChangedInfo()
                    {
                        Instance = this.m_base,
                            PropInfo = skipRateProp.PropertyInfo,
                            AttributeName = skipRateProp.AlternateName,
                            PropertyName = skipRateProp.PropertyInfo.Name,
                    }
                };

                // Twice the skip-rate delay, so when both are started together, the skip-rate
                // change event goes out first.
                Thread.Sleep(2000);

                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", cmea);
            });

            ThreadManager.GetInstance().CreateThread("Refresh Framerate", skipRateEventThreadEntry, true, null);
        }

        /// <summary>
        /// Builds the comma-separated list of resolutions allowed for this board model, input
        /// format and codec. Every resolution listed elsewhere must be present here, or the
        /// Resolution setter rejects it.
        /// </summary>
        private string ResolutionPossibleValuesBaseString
        {
            get
            {
                // Board type, family, version and product come from the referenced input's board,
                // except the product id, which has no board argument.
                int brdId = this.m_base.ReferencedVideoInput().BoardId;
                string strRes = "";
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)brdId);
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)brdId);
                BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
                IonVersion boardVer = BoardInfoWrapper.GetBoardVersion((BoardInfoBoard)brdId);

                // The branches are tested in order. Board-type tests come before family tests, so
                // an mg3420 product-B board takes its own branch even if its family also matches a
                // later test.
                if (boardType == BoardInfoBoardType.mg3402 && boardVer.Revision == 2)
                {
                    // On this revision, an H.264 stream or a second stream gets only the standard
                    // names, while any other stream also gets the 4:3 sizes up to 1280x960.
                    if (VideoSourceType == Common.VideoSourceType.h264 || VideoSourceIndex == 2)
                    {
                        strRes = "4CIF,VGA,2CIF,CIF";
                    }
                    else
                    {
                        strRes = "1280x960,1024x768,960x720,800x600,4CIF,VGA,2CIF,CIF";
                    }
                }
                else if (boardType == BoardInfoBoardType.ahdvu2)
                {
                    strRes = String.Empty;
                    // The && operators bind tighter than ||. So H.264 index 1 on any "1080…"
                    // format, or MJPEG on "1080p…", adds 1920x1080.
                    if (VideoSourceType == Common.VideoSourceType.h264 && VideoSourceIndex == 1 && m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1080") ||
                        VideoSourceType == Common.VideoSourceType.mjpeg && m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1080p"))
                    {
                        strRes = "1920x1080,";
                    }
                    // The HD sizes and the standard names are appended in every ahdvu2 case, so
                    // 1920x1080 is the only entry that depends on codec and format.
                    strRes += "1280x720,640x360,4CIF,VGA,2CIF,CIF";
                }
                else if (boardType == BoardInfoBoardType.mg3101)
                {
                    strRes = "1280x720,640x360,4CIF,VGA,2CIF,CIF";
                }
                else if (boardType == BoardInfoBoardType.mg3202)
                {
                    // D1 is listed only when a single input is used or when no rule below applies.
                    // Deinterlacing trims MJPEG to 2CIF and CIF; without it, the second H.264
                    // stream is trimmed instead.
                    strRes = "D1,4CIF,VGA,2CIF,CIF";
                    if (((VideoInput)m_base.ReferencedVideoInput()).UseOnlyOneInput == false)
                    {
                        if (m_base.ReferencedVideoInput().Deinterlacing.CompareTo("none") != 0)
                        {
                            if (VideoSourceType == Common.VideoSourceType.mjpeg)
                                strRes = "2CIF,CIF";
                        }
                        else
                        {
                            if (VideoSourceType == Common.VideoSourceType.h264 && VideoSourceIndex == 2)
                                strRes = "2CIF,CIF";
                        }
                    }
                }
                else if (boardType == BoardInfoBoardType.ahdvu)
                {
                    // The match on "SD" ignores case. Any other input selection takes the HD list,
                    // which still ends with the SD names.
                    if (string.Compare(m_base.ReferencedVideoInput().CreationInputSelect, "SD", true) != 0)
                    {
                        strRes = string.Empty;
                        if (VideoSourceType == Common.VideoSourceType.h264 && VideoSourceIndex == 1 && m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1080") ||
                            VideoSourceType == Common.VideoSourceType.mjpeg && m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1080p"))
                        {
                            strRes = "1920x1080,";
                        }
                        strRes += "1280x720,640x360,";

                        strRes += "D1,4CIF,VGA,2CIF,CIF";
                    }
                    else
                    {
                        // An SD selection lists the standard-definition names only.
                        strRes = "D1,4CIF,VGA,2CIF,CIF";
                    }
                }
                else if (boardType == BoardInfoBoardType.mg3420 && productId == BoardInfoProductId.IP_PRODUCT_B)
                {
                    strRes = String.Empty;
                    // "640x512" and "640x480" formats list their own size plus CIF and skip the
                    // standard names.
                    if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("640x512"))
                    {
                        strRes = "640x512,CIF";
                    }
                    else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("640x480"))
                    {
                        strRes = "VGA,CIF";
                    }
                    else
                    {
                        // For the other formats, the prefix picks the high sizes. "2592x1944"
                        // gives "2592x1944,1600x1200,1280x960,1024x768,800x600,4CIF,VGA,2CIF,CIF".
                        // A prefix matching none of the tests leaves only the standard names.
                        if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1080"))
                        {
                            strRes = "1920x1080,1280x720,640x360,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1600"))
                        {
                            strRes = "1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("720"))
                        {
                            strRes = "1280x720,640x360,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("2592"))
                        {
                            strRes = "2592x1944,1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("3264"))
                        {
                            strRes = "3264x2448,2592x1944,1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("4128"))
                        {
                            strRes = "4128x3096,3264x2448,2592x1944,1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("2096"))
                        {
                            strRes = "2096x1744,";
                        }
                        strRes += "4CIF,VGA,2CIF,CIF";
                    }
                }
                else if (boardFamily == BoardInfoBoardFamily.Antares)
                {
                    strRes = String.Empty;
                    // Cleared for the small "320x" and "640x" formats, which list only their own
                    // sizes, without the standard names.
                    bool addStd = true;
                    if (string.Compare(m_base.ReferencedVideoInput().CreationInputSelect, "SD", true) != 0)
                    {
                        if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1080"))
                        {
                            strRes = "1920x1080,1280x720,640x360,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1600"))
                        {
                            strRes = "1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("720"))
                        {
                            strRes = "1280x720,640x360,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("2592x"))
                        {
                            strRes = "2592x1944,1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("3264x"))
                        {
                            strRes = "3264x2448,2592x1944,1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("4128x"))
                        {
                            strRes = "4128x3096,3264x2448,2592x1944,1600x1200,1280x960,1024x768,800x600,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("2096x"))
                        {
                            strRes = "2096x1744,";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("320x"))
                        {
                            strRes = "320x256";
                            addStd = false;
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("640x"))
                        {
                            strRes = "640x512,320x256";
                            addStd = false;
                        }
                        //Special case for DMS-0015438
                        if (VideoSourceType == Common.VideoSourceType.mjpeg && strRes.Contains("1920x1080"))
                        {
                            // This keeps the Antares MJPEG list in step with ForceValues, which
                            // rewrites a stored 1920x1080 the same way, and with
                            // SetConfigToDestination, which sends height 1088 as 1080.
                            strRes = strRes.Replace("1920x1080", "1920x1088");
                        }
                    }
                    else
                    {
                        // An SD selection gives D1 followed by the standard names.
                        strRes = "D1,";
                    }
                    if (addStd)
                    {
                        strRes += "4CIF,VGA,2CIF,CIF";
                    }
                }
                else if (boardFamily == BoardInfoBoardFamily.Kepler)
                {
                    // The first stream lists only the resolution of its own input format, or D1
                    // for SD, so it cannot be scaled. ResolutionPossibleValues then drops sizes
                    // larger than the input.
                    if (VideoSourceIndex == 1)
                    {
                        if (string.Compare(m_base.ReferencedVideoInput().CreationInputSelect, "SD", true) != 0)
                        {
                            strRes = VideoHelper.GetResolutionFromDigitalInputFormat(m_base.ReferencedVideoInput().DigitalInputFormat);
                        }
                        else
                        {
                            strRes = "D1";
                        }
                    }
                    else
                    {
                        if (string.Compare(m_base.ReferencedVideoInput().CreationInputSelect, "SD", true) != 0)
                        {
                            // This test uses Contains, not StartsWith, so any format with "3840x"
                            // anywhere in it takes the 3840x2160 list.
                            if (m_base.ReferencedVideoInput().DigitalInputFormat.Contains("3840x"))
                            {
                                strRes = "3840x2160,1920x1080,1280x720,640x360,";
                            }
                            else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("640x"))
                            {
                                strRes = "640x512,320x256,";
                            }
                            else
                            {
                                // Every other non-SD format, including those not tested above,
                                // gets this three-size list.
                                strRes = "3040x2528,2096x1744,960x720,";
                            }
                        }
                        else
                        {
                            strRes = "D1,";
                        }

                        strRes += "4CIF,VGA,2CIF,CIF";
                    }
                }
                else if (boardFamily == BoardInfoBoardFamily.Dioxis)
                {
                    // Dioxis lists depend on the input resolution derived from the digital input
                    // format, and on the video standard used for size comparison.
                    string inputResolution = VideoHelper.GetResolutionFromDigitalInputFormat(m_base.ReferencedVideoInput().DigitalInputFormat);
                    string standard = m_base.ReferencedVideoInput().Standard;
                    strRes = String.Empty;
                    // Only these two input resolutions give a list here. Any other input leaves it
                    // empty, and the Resolution setter then rejects every value.
                    if (boardType == BoardInfoBoardType.mg3600 && productId != BoardInfoProductId.IP_PRODUCT_B)
                    {
                        if ("2096x1936".Equals(inputResolution))
                        {
                            strRes = "3872x2096,3088x1672,1936x1048,1544x836";
                        }
                        else if ("1680x1544".Equals(inputResolution))
                        {
                            strRes = "3088x1680,1920x1050,1544x840";
                        }
                    }
                    else if (boardType == BoardInfoBoardType.mg3600 && productId == BoardInfoProductId.IP_PRODUCT_B)
                    {
                        strRes = "2880x2880,2448x2448,2048x2048,1536x1536";
                    }
                    else if (boardType == BoardInfoBoardType.mg2500 && this.m_base.ReferencedVideoInput().BoardInput == 1)
                    {
                        if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("2096x1936"))
                        {
                            strRes = "2096x1936,1816x1680,1680x1544,1400x1296,840x776";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1680x1544"))
                        {
                            strRes = "1680x1544,1400x1296,840x776";
                        }
                    }
                    else if (boardType == BoardInfoBoardType.mg3500 && boardVer.Major == 3)
                    {
                        string strAspectRatio = m_base.ReferencedVideoInput().DigitalInputAspectRatio;
                        if (strAspectRatio == "4_3")
                        {
                            strRes = "2592x1944,2048x1536,1600x1200,";
                            strRes += "1296x972,1024x768,800x600";
                        }
                        else if (strAspectRatio == "16_9")
                        {
                            strRes = "2592x1458,";
                            strRes += "2048x1152,1600x900,1296x729,1024x576,800x450";
                        }
                        else
                        {
                            strRes = "2592x1944,2048x1536,1600x1200,1296x972,1024x768,800x600,";
                            strRes += "2592x1458,2048x1152,1600x900,1296x729,1024x576,800x450";
                        }
                    }
                    else
                    {
                        // Each square size is listed only when it is not larger than the input.
                        // From 1536x1536 downward, 1024x1024 and 800x800 are always added, and any
                        // else-if branch below overwrites the accumulated list.
                        if (VideoHelper.IsResolutionBigger(standard, "3072x3072", inputResolution) == false)
                        {
                            strRes += "3072x3072,";
                        }
                        if (VideoHelper.IsResolutionBigger(standard, "2880x2880", inputResolution) == false)
                        {
                            strRes += "2880x2880,";
                        }
                        if (VideoHelper.IsResolutionBigger(standard, "2448x2448", inputResolution) == false)
                        {
                            strRes += "2448x2448,";
                        }
                        if (VideoHelper.IsResolutionBigger(standard, "2048x2048", inputResolution) == false)
                        {
                            strRes += "2048x2048,";
                        }
                        if (VideoHelper.IsResolutionBigger(standard, "1536x1536", inputResolution) == false)
                        {
                            strRes += "1536x1536,";
                            strRes += "1024x1024,";
                            strRes += "800x800";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1936x1472"))
                        {
                            strRes = "1936x1472,1408x1056,1280x960,640x480";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1408x1056"))
                        {
                            strRes = "1408x1056,1280x960,640x480";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1280x960"))
                        {
                            strRes = "1280x960,640x480";
                        }
                        else if (string.Compare(m_base.ReferencedVideoInput().CreationInputSelect, "SD", true) == 0)
                        {
                            strRes = "D1,4CIF,VGA,2CIF,CIF";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1080"))
                        {
                            strRes = "1920x1080,1280x720,640x360,4CIF,VGA,2CIF,CIF";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("720"))
                        {
                            strRes = "1280x720,640x360,4CIF,VGA,2CIF,CIF";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("1280x1024"))
                        {
                            strRes = "1280x1024,640x512,320x256";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("640x"))
                        {
                            strRes = "640x512,320x256";
                        }
                        else if (m_base.ReferencedVideoInput().DigitalInputFormat.StartsWith("320x"))
                        {
                            strRes = "320x256";
                        }
                        else
                        {
                            // Any other format falls back to the standard-definition names.
                            strRes = "D1,4CIF,VGA,2CIF,CIF";
                        }
                    }
                }
                else if (boardFamily == BoardInfoBoardFamily.Mercury2)
                {
                    strRes = String.Empty;
                    string inputResolution = VideoHelper.GetResolutionFromDigitalInputFormat(m_base.ReferencedVideoInput().DigitalInputFormat);
                    string standard = m_base.ReferencedVideoInput().Standard;
                    bool addStd = true;
                    // An SD selection skips this block entirely, leaving an empty list on
                    // Mercury2.
                    if (string.Compare(m_base.ReferencedVideoInput().CreationInputSelect, "SD", true) != 0)
                    {
                        if (m_InputMode == VideoInputModeEnum.SideBySideCamera)
                        {
                            // Side-by-side mode lists only this one size. The standard names are
                            // appended in the else branch only, so none are added here.
                            strRes = "3840x1440";
                        }
                        else
                        {
                            if (m_InputMode == VideoInputModeEnum.InCameraDewarping)
                            {
                                // Dewarping uses a fixed list, whatever the input size or codec,
                                // followed by the standard names.
                                strRes = "1280x720,1024x768,800x600,640x360,D1,";
                            }
                            else if (VideoSourceType == Common.VideoSourceType.mjpeg)
                            {
                                // MJPEG uses a fixed list that does not depend on the input size.
                                strRes = "3264x2448,1600x1200,1280x960,1024x768,800x600,";
                            }
                            else
                            {
                                // For H.26x, each large size is listed only when
                                // IsResolutionBigger does not report it as larger than the input.
                                if (VideoHelper.IsResolutionBigger(standard, "3840x2160", inputResolution) == false)
                                {
                                    strRes += "3840x2160,";
                                }
                                if (VideoHelper.IsResolutionBigger(standard, "3264x2448", inputResolution) == false)
                                {
                                    strRes += "3264x2448,";
                                }
                                if (VideoHelper.IsResolutionBigger(standard, "2592x1944", inputResolution) == false)
                                {
                                    strRes += "2592x1944,";
                                }
                                if (VideoHelper.IsResolutionBigger(standard, "2048x1536", inputResolution) == false)
                                {
                                    strRes += "2048x1536,";
                                }
                                if (VideoHelper.IsResolutionBigger(standard, "1920x1080", inputResolution) == false)
                                {
                                    strRes += "1920x1080,";
                                }
                                if (VideoHelper.IsResolutionBigger(standard, "1600x1200", inputResolution) == false)
                                {
                                    strRes += "1600x1200,";
                                }
                                // These sizes are added whatever the input size.
                                strRes += "1280x720,1024x768,800x600,640x360,"; //non BW formats
                                strRes += "D1,";
                            }

                            // addStd is never cleared in this branch, so every non-side-by-side
                            // Mercury2 list ends with the standard names.
                            if (addStd)
                            {
                                strRes += "4CIF,VGA,2CIF,CIF";
                            }
                        }
                    }
                }
                else
                {
                    // Boards matching no branch above get the SD names only.
                    strRes = "D1,4CIF,VGA,2CIF,CIF";
                }

                return strRes;
            }
        }

        public string ResolutionPossibleValues
        {
            get
            {
                // build string from reference
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.m_base.ReferencedVideoInput().BoardId);
                // The base list is built first. The Hercules and Kepler filters below then narrow
                // it, and other families return it unchanged.
                string strRes = ResolutionPossibleValuesBaseString;
                // Hercules: a non-H.264 stream at index 1 is limited to sizes no larger than the
                // H.264 index-1 stream. If that stream is missing, the comparison uses an empty
                // resolution.
                if(boardFamily == BoardInfoBoardFamily.Hercules)
                {
                    string[] strTempResArray;
                    StringBuilder sb = new StringBuilder();
                    strTempResArray = strRes.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    string strResVideo1 = string.Empty;
                    // Looks for the first sibling stream of the same input that is H.264 with
                    // index 1. Its stored resolution is the limit.
                    for (int d = 0; d < m_base.ReferencedVideoInput().VideoSourceList.Count; d++)
                    {
                        if (m_base.ReferencedVideoInput().VideoSourceList[d].VideoSourceType == Common.VideoSourceType.h264 &&
                            m_base.ReferencedVideoInput().VideoSourceList[d].VideoSourceIndex == 1)
                        {
                            strResVideo1 = m_base.ReferencedVideoInput().VideoSourceList[d].Resolution;
                            break;
                        }
                    }

                    for (int j = 0; j < strTempResArray.Length; j++)
                    {
                        // Keep only resolutions equivalent or smaller than video1
                        if (VideoSourceType != Common.VideoSourceType.h264 && VideoSourceIndex == 1)
                        {
                            // IsResolutionBigger is given the input's standard, so named sizes
                            // such as 4CIF are compared at that standard's dimensions.
                            if (VideoHelper.IsResolutionBigger(m_base.ReferencedVideoInput().Standard, strTempResArray[j], strResVideo1) == false)
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append(",");
                                }

                                sb.Append(strTempResArray[j]);
                            }
                        }
                        else
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append(",");
                            }

                            sb.Append(strTempResArray[j]);
                        }
                    }

                    strRes = sb.ToString();
                }
                // Kepler: the list is limited to sizes no larger than the input. SD inputs use
                // 720x480 for NTSC and 720x576 otherwise.
                if (boardFamily == BoardInfoBoardFamily.Kepler)
                {
                    string[] strTempResArray;
                    StringBuilder sb = new StringBuilder();
                    strTempResArray = strRes.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    string strResizedResolution;
                    // An SD selection compares against a full SD frame for the standard, because
                    // the input has no digital format to derive from.
                    if (string.Compare(m_base.ReferencedVideoInput().CreationInputSelect, "SD", true) == 0)
                    {
                        if (string.Compare(m_base.ReferencedVideoInput().Standard, "NTSC", true) == 0)
                            strResizedResolution = "720x480";
                        else
                            strResizedResolution = "720x576";
                    }
                    else
                    {
                        strResizedResolution = VideoHelper.GetResolutionFromDigitalInputFormat(m_base.ReferencedVideoInput().DigitalInputFormat);
                    }

                    // For example, a Kepler 3840x2160 input keeps its whole list, while a
                    // 1920x1080 input would lose 3840x2160 if IsResolutionBigger reports it as
                    // larger.
                    for (int j = 0; j < strTempResArray.Length; j++)
                    {
                        // Keep only resolutions equivalent or smaller than resized
                        if (VideoHelper.IsResolutionBigger(m_base.ReferencedVideoInput().Standard, strTempResArray[j], strResizedResolution) == false)
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append(",");
                            }

                            sb.Append(strTempResArray[j]);
                        }
                    }

                    strRes = sb.ToString();
                }

                return strRes;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionwidth", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint ResolutionWidth
        {
            // Parses the current Resolution on each read, using the input's standard, so a named
            // size such as CIF gives different numbers under different standards.
            get
            {
                uint width = 0;
                uint height = 0;
                ProcessResolution(ref width, ref height);

                return width;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionheight", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint ResolutionHeight
        {
            get
            {
                uint width = 0;
                uint height = 0;
                ProcessResolution(ref width, ref height);

                return height;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.videopositionx", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint VideoPositionX
        {
            get
            {
                // Always 0. The stream is never offset.
                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.videopositiony", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint VideoPositionY
        {
            get
            {
                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtptransporttype", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public StreamingMode RtpTransport
        {
            get
            {
                // Always reports RTP over UDP, whatever the connection types listed elsewhere.
                return StreamingMode.RtpUdp;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtpunicasttransportenabled", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        [PropertyAttribute(ComponentAttributeName = "#.rtpmulticasttransportenabled", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool RtpTransportEnabled
        {
            get
            {
                // Both attribute names read this same constant.
                return true;
            }
        }

        public string SkipRateRange
        {
            get
            {
                // Uses the local board type, unlike most getters, which read the referenced
                // input's board.
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);

                if (VideoSourceType == Common.VideoSourceType.mjpeg && (boardType == BoardInfoBoardType.mg3500 || boardType == BoardInfoBoardType.mg3600))
                {
                    // The minimum MJPEG skip rate is the source rate divided by the maximum fps
                    // for the resolution, rounded down. For example, 30 / 15 gives "2 - 250".
                    return string.Format("{0} - 250", Math.Floor(SourceFrameRate/this.MaxFramerate));
                }
                else
                {
                    // Every other board or codec allows skips from 1 to 250.
                    return "1 - 250";
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.skiprate", PossibleValues = "SkipRateRange", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int SkipRate
        {
            get
            {
                // In FTP JPEG mode, skipping the full source rate produces about one frame per
                // second.
                if (m_FtpJpegMode)
                {
                    // The cast drops any fraction, so a source rate of 29.97 reads as 29. A write
                    // to SkipRate still updates m_base, but that value stays hidden while the mode
                    // is on.
                    return (int)this.m_base.ReferencedVideoInput().SourceFrameRate;
                }

                return this.m_base.SkipRate;
            }

            set
            {
                // Validation runs under the attribute name "<FullName>.skiprate" before m_base is
                // touched.
                AttributeValidation.Validate(this, this.ToString() + ".skiprate", value);
                // FTP JPEG mode is not cleared here, so after this write the getter can still
                // return the source rate instead of this value.
                this.m_base.SkipRate = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sourceframerate", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public double SourceFrameRate
        {
            get
            {
                // Comes straight from the referenced input. FrameRate, KeyFrameInterval and the
                // frame-rate list all depend on it.
                return this.m_base.ReferencedVideoInput().SourceFrameRate;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.managedskiprate", ReadOnly = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int ManagedSkipRate
        {
            get
            {
                // The health-condition list given here decides the path in GetComputedSkipRate,
                // which tests temperature before network overload.
                return this.GetComputedSkipRate(HealthCheckManager.ALL_HEALTH_COND_LIST);
            }
        }

        /// <summary>
        /// Maximum encoder fps, chosen by width: 25 or 30 fps up to 1536, 13 or 15 up to 2448, and
        /// 8 or 10 up to 2880. Widths above 2880 keep the first value.
        /// </summary>
        public double MaxFramerate
        {
            get
            {
                uint width = 0;
                uint height = 0;
                // The width comes from the current Resolution string, parsed with the input's
                // standard. A resolution that does not parse leaves width 0 and takes the top
                // value.
                string resolution = this.Resolution;
                VideoHelper.GetNumericResolution(resolution, this.Base.ReferencedVideoInput().Standard, ref width, ref height);
                double retVal;
                
                // With Force25Fps, a 1920-wide resolution gives 13 and a 2880-wide one gives 8.
                // Without it, the same widths give 15 and 10.
                if (this.m_base.ReferencedVideoInput().Force25Fps)
                {
                    retVal = 25;
                    if (width <= 768)   /*768P*/
                    {
                        retVal = 25;
                    }
                    else if (width <= 1080)  /*1080P*/
                    {
                        retVal = 25;
                    }
                    else if (width <= 1536)   /*1536P*/
                    {
                        retVal = 25;
                    }
                    else if (width <= 1944)  /*20M*/
                    {
                        retVal = 13;
                    }
                    else if (width <= 2448)   /*24M*/
                    {
                        retVal = 13;
                    }
                    else if (width <= 2880)   /*29M*/
                    {
                        // DMS-0011296 - Fix computation of skiprate
                        retVal = 8;
                    }
                }
                else
                {
                    retVal = 30;
                    if (width <= 768)   /*768P*/
                    {
                        retVal = 30;
                    }
                    else if (width <= 1080)  /*1080P*/
                    {
                        retVal = 30;
                    }
                    else if (width <= 1536)   /*1536P*/
                    {
                        retVal = 30;
                    }
                    else if (width <= 1944)  /*20M*/
                    {
                        retVal = 15;
                    }
                    else if (width <= 2448)   /*24M*/
                    {
                        retVal = 15;
                    }
                    else if (width <= 2880)   /*29M*/
                    {
                        // DMS-0011296 - Fix computation of skiprate
                        retVal = 10;
                    }
                }
                return retVal;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.managedframerate", ReadOnly = true, MeasuringUnit = "fps", IsPublic = true, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public double ManagedFrameRate
        {
            get
            {
                // Streams with a sensor report the managed capture rate divided by
                // ManagedSkipRate. For example, a capture rate of 30 and a managed skip of 4 give
                // 7.5, which rounds to 8.
                if (this.m_base.ReferencedVideoInput().Base.GetVideoSensor() != null)
                {
                    double managedFramerate = this.m_base.ReferencedVideoInput().Base.GetVideoSensor().Base.ManagedCaptureRate;
                    // Managed fps is the managed capture rate divided by the managed skip rate,
                    // rounded half away from zero.
                    return Math.Round((double)managedFramerate / this.ManagedSkipRate, MidpointRounding.AwayFromZero);
                }

                // Without a sensor the configured FrameRate is reported, with no health reduction
                // applied.
                return this.FrameRate;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.framerate", PossibleValues = "FrameRateList", IsPossibleValuesDynamic = true, MeasuringUnit = "fps", IsPublic = true, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public double FrameRate
        {
            get
            {
                // FrameRate is the source rate divided by the skip rate, rounded. For example, 30
                // / 4 = 7.5 gives 8. A skip rate of 0 would yield infinity.
                return Math.Round(this.m_base.ReferencedVideoInput().SourceFrameRate / (this.SkipRate), MidpointRounding.AwayFromZero);
            }

            set
            {
                double framerate = value;
                // The upper bound uses the source rate truncated to an int. At 29.97 the limit is
                // 29, so 29.5 is rejected.
                int sourceFramerate = (int)this.m_base.ReferencedVideoInput().SourceFrameRate;

                if (framerate < 0 || framerate > sourceFramerate)
                {
                    throw new InvalidRangeException();
                }

                double skipRate;

                // An fps of 0 is stored as skip rate 1, which means full rate.
                if (framerate == 0)
                {
                    skipRate = 1;
                }
                else
                {
                    // For example, source 30 at 7 fps gives 4.29, which is stored as skip rate 4.
                    skipRate = this.m_base.ReferencedVideoInput().SourceFrameRate * (1 / framerate);
                }

                // Only the skip rate is stored, through the SkipRate setter and its validation, so
                // a read does not always give back the fps written. Writing 7 at source 30 stores
                // skip 4, and FrameRate then reads 8.
                this.SkipRate = Convert.ToInt32(Math.Round(skipRate, MidpointRounding.AwayFromZero));
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.frameratelist", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string FrameRateList
        {
            get
            {
                // Three paths: a fixed list for mg3402 revision 2, width-based lists on Dioxis,
                // and otherwise a list computed from the source rate and the minimum skip rate.
                string strFramerates = string.Empty;
                BoardInfoBoard brd = (BoardInfoBoard)this.m_base.ReferencedVideoInput().BoardId;
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(brd);
                IonVersion boardVer = BoardInfoWrapper.GetBoardVersion(brd);
                if (boardType == BoardInfoBoardType.mg3402 && boardVer.Revision == 2)
                {
                    strFramerates = "1,2,3,4,5,6,8,11,22";
                }
                else if (BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId) == BoardInfoBoardFamily.Dioxis)
                {

                    if (m_base.ReferencedVideoInput().Force25Fps)
                    {
                        if (VideoSourceType == Common.VideoSourceType.mjpeg)
                        {
                            uint width = 0, height = 0;
                            VideoHelper.GetNumericResolution(this.Resolution, this.Base.ReferencedVideoInput().Standard, ref width, ref height);

                            // The width thresholds match those of MaxFramerate. A width above 2880
                            // matches none of them and leaves the list empty.
                            if (width <= 768)   /*768P*/
                            {
                                strFramerates = "1,2,3,4,5,6,8,13,25";
                            }
                            else if (width <= 1080)  /*1080P*/
                            {
                                strFramerates = "1,2,3,4,5,6,8,13,25";
                            }
                            else if (width <= 1536)   /*1536P*/
                            {
                                strFramerates = "1,2,3,4,5,6,8,13,25";
                            }
                            else if (width <= 1944)  /*20M*/
                            {
                                strFramerates = "1,2,3,4,5,6,8,13";
                            }
                            else if (width <= 2448)   /*24M*/
                            {
                                strFramerates = "1,2,3,4,5,6,8,13";
                            }
                            else if (width <= 2880)   /*29M*/
                            {
                                strFramerates = "1,2,3,4,5,6,8";
                            }

                        }
                        else
                        {
                            // Non-MJPEG types on Dioxis get the full list at any resolution.
                            strFramerates = "1,2,3,4,5,6,8,13,25";
                        }
                    }
                    else
                    {
                        // The same width thresholds as above, with the 30 fps lists.
                        if (VideoSourceType == Common.VideoSourceType.mjpeg)
                        {
                            uint width = 0, height = 0;
                            VideoHelper.GetNumericResolution(this.Resolution, this.Base.ReferencedVideoInput().Standard, ref width, ref height);

                            if (width <= 768)   /*768P*/
                            {
                                strFramerates = "1,2,3,5,6,10,15,30";
                            }
                            else if (width <= 1080)  /*1080P*/
                            {
                                strFramerates = "1,2,3,5,6,10,15,30";
                            }
                            else if (width <= 1536)   /*1536P*/
                            {
                                strFramerates = "1,2,3,5,6,10,15,30";
                            }
                            else if (width <= 1944)  /*20M*/
                            {
                                strFramerates = "1,2,3,5,6,10,15";
                            }
                            else if (width <= 2448)   /*24M*/
                            {
                                strFramerates = "1,2,3,5,6,10,15";
                            }
                            else if (width <= 2880)   /*29M*/
                            {
                                strFramerates = "1,2,3,5,6,10";
                            }
                        }
                        else
                        {
                            // As with the 25 fps case, non-MJPEG types get the full 30 fps list.
                            strFramerates = "1,2,3,5,6,10,15,30";
                        }
                    }
                }
                else
                {
                    /**	
                     *  SourceFrameRate / maxfr = Min SkipRate Value (1) 
                     *  SourceFrameRate / 1 = Max SkipRate Value
                     **/
                    double actualFPS = this.m_base.ReferencedVideoInput().SourceFrameRate;
                    int minSkipRate;
                    // Each distinct rounded value of SourceFrameRate / skip, for skips from the
                    // minimum up to the rounded source rate, is listed in ascending order. For
                    // example, 30 fps with minimum 1 gives 1, 2, 3, 4, 5, 6, 8, 10, 15, 30.
                    Int32.TryParse(SkipRateRange.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0], out minSkipRate);
                    var frameRates = new List<int>();
                    // The first entry uses the minimum skip. The loop then starts at the same skip
                    // and moves minSkipRate up itself, stopping one short of the rounded source
                    // rate.
                    frameRates.Add((Int32)Math.Round(actualFPS / minSkipRate));
                    for (int v = (Int32)Math.Round(actualFPS); minSkipRate < v; ++minSkipRate)
                    {
                        // Math.Round here uses banker's rounding, while the FrameRate getter
                        // rounds half away from zero. At source 25 the list holds 12 for skip 2,
                        // but FrameRate at skip 2 reads 13.
                        int frequency = (Int32)Math.Round(actualFPS / minSkipRate);
                        if (!frameRates.Contains(frequency))
                        {
                            frameRates.Add(frequency);
                        }
                    }

                    // Sorting puts the rates in ascending order. At source 25 and minimum 1 the
                    // result is "1,2,3,4,5,6,8,12,25".
                    frameRates.Sort();
                    strFramerates = string.Join(",", frameRates);
                }
                return strFramerates;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.minbitrate", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MinBitrate
        {
            get
            {
                // BitrateRange is given in bits per second, and this reports it in thousands:
                // "10000 - …" gives 10.
                return (Convert.ToInt32(this.BitrateRange.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0]) / 1000);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxbitrate", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MaxBitrate
        {
            get
            {
                // The second number of BitrateRange in thousands, so "10000 - 30000000" gives
                // 30000.
                return (Convert.ToInt32(this.BitrateRange.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[1]) / 1000);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionlist", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string ResolutionList
        {
            get
            {
                // Starts from ResolutionPossibleValues, so Hercules and Kepler filtering is
                // already applied before names are added.
                string strRes = this.ResolutionPossibleValues;

                BoardInfoBoard brd = (BoardInfoBoard)this.m_base.ReferencedVideoInput().BoardId;
                if (BoardInfoBoardFamily.Hercules == BoardInfoWrapper.GetBoardFamily(brd))
                {
                    // Extra names are added on Hercules for MJPEG and for the second H.264 stream
                    // only. The Resolution setter checks ResolutionPossibleValues, so it can
                    // reject a name listed only here.
                    if (VideoSourceType == Common.VideoSourceType.mjpeg ||
                        (VideoSourceType == Common.VideoSourceType.h264 && VideoSourceIndex == 2))
                    {
                        BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(brd);
                        IonVersion boardVer = BoardInfoWrapper.GetBoardVersion(brd);
                        string[] addResolutionArray;
                        // Version 4 of this board adds HD sizes, both for MJPEG and only 640x360
                        // for the second H.264 stream.
                        if (boardType == BoardInfoBoardType.mg3101 && 4 == boardVer.Major)
                        {
                            if (VideoSourceType == Common.VideoSourceType.mjpeg)
                            {
                                addResolutionArray = new string[2]{
                                    "1280x720", "640x360"};
                            }
                            else
                            {
                                addResolutionArray = new string[1]{
                                    "640x360"};
                            }
                        }
                        else if (boardType == BoardInfoBoardType.mg3202)
                        {
                            // With deinterlacing on, only 2CIF is added.
                            if (m_base.ReferencedVideoInput().Deinterlacing.CompareTo("none") != 0)
                            {
                                addResolutionArray = new string[1] { "2CIF" };
                            }
                            else
                            {
                                if (VideoSourceType == Common.VideoSourceType.h264 && VideoSourceIndex == 2)
                                {
                                    addResolutionArray = new string[1] { "2CIF" };
                                }

                                else
                                {
                                    addResolutionArray = new string[3] { "4CIF", "VGA", "2CIF" };
                                }
                            }
                        }
                        else
                        {
                            addResolutionArray = new string[3] { "4CIF", "VGA", "2CIF" };
                        }

                        // Each candidate is compared against the list before any additions and
                        // appended with a leading comma only if missing.
                        List<string> resList = new List<string>(strRes.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));

                        for (int i = 0; i < addResolutionArray.Length; i++)
                        {
                            if (!resList.Contains(addResolutionArray[i]))
                            {
                                strRes += string.Format(",{0}", addResolutionArray[i]);
                            }
                        }
                    }
                }

                return strRes;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.managedquality", ReadOnly = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsMjpeg")]
        public int ManagedQuality
        {
            get
            {
                // The MJPEG quality last sent after any health reduction, or 0 before the first
                // send.
                return this.m_LatestQuality;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.quality", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsMjpeg")]
        public int Quality
        {
            get
            {
                return this.m_base.Quality;
            }

            set
            {
                // Validation runs under "<FullName>.quality" before m_base is touched.
                AttributeValidation.Validate(this, this.ToString() + ".quality", value);
                this.m_base.Quality = value;
            }
        }

        public bool QpAvailable()
        {
            // The same test as IsH26x, given its own name so attributes can refer to it.
            return this.IsH26x();
        }

        public Int32Range QpRange
        {
            get
            {
                // Dioxis and Mercury2 allow QP from 2, and every other family from 16. The upper
                // bound is 51 everywhere.
                if (BoardInfoBoardFamily.Dioxis == BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)BoardId)
                    || BoardInfoBoardFamily.Mercury2 == BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)BoardId))
                {
                    return new Int32Range { Min = 2, Max = 51 };
                }

                return new Int32Range { Min = 16, Max = 51 };
            }
        }

        public string QpRangeStr
        {
            get
            {
                var range = QpRange;
                // Gives text such as "2 - 51" for the attributes' dynamic PossibleValues.
                return string.Format("{0} - {1}", range.Min, range.Max);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.minqp", PossibleValues = "QpRangeStr", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "QpAvailable")]
        public int MinQp
        {
            get
            {
                var range = QpRange;
                // A stored QP below the board minimum is raised to the minimum and written back
                // during the get.
                if (this.m_base.MinQp < range.Min)
                {
                    // A read can therefore change stored data. A MinQp of 10 on a board whose
                    // minimum is 16 reads, and is saved, as 16.
                    this.m_base.MinQp = range.Min;
                }

                return this.m_base.MinQp;
            }

            set
            {
                var range = QpRange;
                // The range check reads MaxQp. Lowering both values requires setting MinQp first,
                // and raising both requires setting MaxQp first.
                if (value < range.Min || value > range.Max || value > MaxQp)
                {
                    throw new InvalidRangeException();
                }

                this.m_base.MinQp = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.maxqp", PossibleValues = "QpRangeStr", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "QpAvailable")]
        public int MaxQp
        {
            get
            {
                var range = QpRange;
                // Only the lower bound is enforced on read. A stored value above the maximum is
                // returned as it is.
                if (this.m_base.MaxQp < range.Min)
                {
                    this.m_base.MaxQp = range.Min;
                }

                return this.m_base.MaxQp;
            }

            set
            {
                var range = QpRange;
                if (value < range.Min || value > range.Max || value < MinQp)
                {
                    throw new InvalidRangeException();
                }

                this.m_base.MaxQp = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.managedbitrate", ReadOnly = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int ManagedBitRate
        {
            get
            {
                // The bit rate last sent to the encoder after any health reduction, or 0 before
                // the first send.
                return this.m_LatestBitRate;
            }
        }
        
        [PropertyAttribute(ComponentAttributeName = "#.bitrate", PossibleValues = "BitrateRange", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int BitRate
        {
            get
            {
                return this.m_base.BitRate;
            }

            set
            {
                // Both '-' and spaces are separators, so "10000 - 20000000" becomes [10000,
                // 20000000]. A leading '-' is turned back into a negative minimum.
                string[] arrRange = BitrateRange.Split("- ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Each piece is parsed with Convert.ToInt32, so BitrateRange must hold exactly two
                // integer parts.
                int[] bitrateRange = new int[arrRange.Length];
                for (int i = 0; i < arrRange.Length; i++)
                {
                    bitrateRange[i] = Convert.ToInt32(arrRange[i]);
                    if (i == 0 && (('-' == BitrateRange[0])))
                    {
                        bitrateRange[i] = -bitrateRange[i];
                    }
                }

                // Both bounds are inclusive. On a "10000 - 20000000" range, 20000000 is accepted
                // and 20000001 is rejected.
                if (value < bitrateRange[0] || value > bitrateRange[1])
                {
                    throw new InvalidRangeException();
                }

                this.m_base.BitRate = value;
            }
        }

        public string BitrateRange
        {
            get
            {
                // Get board family
                var boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.Base.ReferencedVideoInput().BoardId);

                // MJPEG ranges depend on family alone and are chosen before any board-type case
                // below.
                if (this.VideoSourceType == Common.VideoSourceType.mjpeg)
                {
                    switch (boardFamily)
                    {
                        case BoardInfoBoardFamily.Kepler:
                        case BoardInfoBoardFamily.Dioxis:
                        case BoardInfoBoardFamily.Mercury2:
                            return "10000 - 30000000";
                        default:
                            return "10000 - 10000000";
                    }
                }

                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)Base.ReferencedVideoInput().BoardId);
                BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();
                // Other mg3402 revisions fall through to the family tests.
                if (boardType == BoardInfoBoardType.mg3402)
                {
                    if (BoardInfoWrapper.GetBoardVersion((BoardInfoBoard)Base.ReferencedVideoInput().BoardId).Revision == 2)
                    {
                        return "10000 - 10000000";
                    }
                }

                if (boardType == BoardInfoBoardType.ahdvu2)
                {
                    return "10000 - 10000000";
                }
                if (boardType == BoardInfoBoardType.ahdvu)
                {
                    // The ahdvu check uses InputSelect, not CreationInputSelect, and ignores case.
                    // Non-HD selections fall through to the family tests.
                    if (string.Compare(m_base.ReferencedVideoInput().InputSelect, "HD", true) == 0)
                    {
                        return "10000 - 10000000";
                    }
                }

                if (boardFamily == BoardInfoBoardFamily.Antares)
                {
                    return "10000 - 10000000";
                }
                else if (boardFamily == BoardInfoBoardFamily.Kepler)
                {
                    return "10000 - 20000000";
                }
                else if (boardFamily == BoardInfoBoardFamily.Dioxis)
                {
                    // The widest range is limited to the mg3600 with one particular OEM. Every
                    // other Dioxis board gets 20 Mbit/s.
                    if (boardType == BoardInfoBoardType.mg3600 && oemId == BoardInfoOemId.Syritra)
                        return "10000 - 60000000";
                    else
                        return "10000 - 20000000";
                }
                else if (boardFamily == BoardInfoBoardFamily.Mercury2)
                {
                    return "10000 - 20000000";
                }
                else
                {
                    // Families not named above default to 4 Mbit/s.
                    return "10000 - 4000000";
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ratecontrol", PossibleValues = "RateControlPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string RateControl
        {
            get
            {
                return this.m_base.RateControl;
            }

            set
            {
                // The match is exact and case-sensitive, unlike the case-tolerant setters of
                // GopStructure, FrameFormat, VbrAggressiveness and Profile.
                List<string> availableRateControl = System.Linq.Enumerable.ToList(this.RateControlPossibleValues.Split(new[] { ',' }));
                if (!availableRateControl.Contains(value))
                {
                    throw new InvalidRangeException();
                }

                this.m_base.RateControl = value;
            }
        }

        private string RateControlPossibleValues
        {
            get
            {
                // Get board family
                var boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.m_base.ReferencedVideoInput().BoardId);
                StringBuilder sb = new StringBuilder();
                // Antares and Kepler give MJPEG all three modes, and give H.26x the two bitrate
                // modes.
                if (boardFamily == BoardInfoBoardFamily.Antares || boardFamily == BoardInfoBoardFamily.Kepler)
                {
                    if (this.VideoSourceType != Common.VideoSourceType.h264 && this.VideoSourceType != Common.VideoSourceType.h265)
                    {
                        sb.Append("fixedquality,variablebitrate,constantbitrate");
                    }
                    else
                    {
                        sb.Append("variablebitrate,constantbitrate");
                    }
                }
                else if (boardFamily == BoardInfoBoardFamily.Dioxis)
                {
                    // Dioxis MJPEG allows fixed quality only.
                    if (this.VideoSourceType != Common.VideoSourceType.h264 && this.VideoSourceType != Common.VideoSourceType.h265)
                    {
                        sb.Append("fixedquality");
                    }
                    else
                    {
                        sb.Append("variablebitrate,constantbitrate");
                    }
                }
                else
                {
                    // Other families start with variablebitrate and add one more by codec, for
                    // example "variablebitrate,fixedquality" for MJPEG.
                    sb.Append("variablebitrate");
                    if (this.VideoSourceType != Common.VideoSourceType.h264 && this.VideoSourceType != Common.VideoSourceType.h265)
                    {
                        sb.Append(",fixedquality");
                    }
                    else
                    {
                        sb.Append(",constantbitrate");
                    }
                }

                return sb.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.keyframeinterval", MinValue = 33, MaxValue = 1000000, IsPublic = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsH26x")]
        public int KeyFrameInterval
        {
            get
            {
                // Converts frames to milliseconds using the unrounded rate of source rate divided
                // by skip rate. For example, 60 frames at 30 fps gives 2000, and 45 frames at 30
                // fps gives 1500.
                return Convert.ToInt32((this.IntraInterval * 1000.0 * this.SkipRate) / this.m_base.ReferencedVideoInput().SourceFrameRate);
            }
            set
            {
                // These bounds match MinValue and MaxValue in the attribute.
                if (value < 33 || value > 1000000)
                {
                    throw new InvalidRangeException();
                }
                else
                {
                    // The setter uses the rounded FrameRate, while the getter uses the unrounded
                    // rate, so the value can drift. At source 30 and skip 4, 2000 ms stores 16
                    // frames, which then reads back as 2133 ms.
                    double res = Convert.ToDouble(value);
                    // Milliseconds are converted back to frames. For example, 2000 ms at 30 fps
                    // gives 60.
                    this.IntraInterval = Convert.ToInt32((res / 1000.0) * this.FrameRate);
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.managedintrainterval", ReadOnly = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsH26x")]
        public int ManagedIntraInterval
        {
            get
            {
                // The intra interval last sent after any health reduction, or 0 before the first
                // send.
                return this.m_LatestIntraInterval;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.intrainterval", PossibleValues = "IntraIntervalRange", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsH26x", MeasuringUnit = "frame")]
        public int IntraInterval
        {
            get
            {
                return this.m_base.IntraInterval;
            }

            set
            {
                // Get board family
                var boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.Base.ReferencedVideoInput().BoardId);

                // The same bounds as IntraIntervalRange, and the check does not look at the codec.
                // A large KeyFrameInterval, such as 1000000 ms at 30 fps, gives 30000 frames and
                // is rejected here.
                int min = 0;
                if (boardFamily == BoardInfoBoardFamily.Antares)
                {
                    min = 1;
                }

                // Antares rejects 0, which would mean no I-frame interval, so its range starts at
                // 1.
                if (value < min || value > 1000)
                {
                    throw new InvalidRangeException();
                }

                this.m_base.IntraInterval = value;
            }
        }

        public string IntraIntervalRange
        {
            get
            {
                // Text form of the bounds used by the setter, exposed as the attribute's dynamic
                // PossibleValues.
                var range = "0 - 1000";

                // Get board family
                var boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.Base.ReferencedVideoInput().BoardId);
                if (boardFamily == BoardInfoBoardFamily.Antares)
                {
                    range = "1 - 1000";
                }

                return range;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.gopstructure", PossibleValues = "GopStructurePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string GopStructure
        {
            get
            {
                return this.m_base.GopStructure;
            }

            set
            {
                // The list is split without removing empty entries, and the comparison is exact
                // apart from the upper-case retry.
                List<string> availableGopStructure = System.Linq.Enumerable.ToList(this.GopStructurePossibleValues.Split(new[] { ',' }));

                // The value must match a listed structure as given or upper-cased, and is stored as
                // given. SetConfigToDestination compares case-sensitively, so a lowercase value is
                // sent as IP.
                if (!availableGopStructure.Contains(value) && !availableGopStructure.Contains(value.ToUpper()))
                {
                    throw new InvalidRangeException();
                }

                this.m_base.GopStructure = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.frameformat", PossibleValues = "FrameFormatPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string FrameFormat
        {
            get
            {
                return this.m_base.FrameFormat;
            }

            set
            {
                // "FRAME" is the only format. Because the value is upper-cased for the check,
                // "frame" is accepted and stored as given.
                List<string> availableFrameFormat = System.Linq.Enumerable.ToList(this.FrameFormatPossibleValues.Split(new[] { ',' }));

                if (!availableFrameFormat.Contains(value.ToUpper()))
                {
                    throw new InvalidRangeException();
                }

                this.m_base.FrameFormat = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.vbraggressiveness", PossibleValues = "VbrAggressivenessPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsH26x")]
        public string VbrAggressiveness
        {
            get
            {
                return this.m_base.VbrAggressiveness;
            }

            set
            {
                List<string> availableVbrAggressiveness = System.Linq.Enumerable.ToList(this.VbrAggressivenessPossibleValues.Split(new[] { ',' }));

                // Same as above: the value is matched in lowercase but stored as given, and the
                // mapping later compares exact strings.
                if (!availableVbrAggressiveness.Contains(value.ToLower()))
                {
                    throw new InvalidRangeException();
                }

                this.m_base.VbrAggressiveness = value;
            }
        }

        private string VbrAggressivenessPossibleValues
        {
            get
            {
                // All four values are lowercase, so any mix of case is accepted by the setter
                // after ToLower.
                return "disabled,conservative,moderate,aggressive";
            }
        }

        private string FrameFormatPossibleValues
        {
            get
            {
                return "FRAME";
            }
        }

        private string GopStructurePossibleValues
        {
            get
            {
                // All structures are offered except on Mercury2, which allows IP only.
                string gopStructure = "I,IP,IBP,IBBP,IBBrBP";

                // Get board family
                var boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.Base.ReferencedVideoInput().BoardId);
                if (boardFamily == BoardInfoBoardFamily.Mercury2)
                {
                    gopStructure = "IP";
                }

                return gopStructure;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.profile", PossibleValues = "ProfilePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsH264")]
        public string Profile
        {
            get
            {
                return this.m_base.Profile;
            }

            set
            {
                List<string> availableProfile = System.Linq.Enumerable.ToList(this.ProfilePossibleValues.Split(new[] { ',' }));

                // Matched in lowercase but stored as given. When the sent value is chosen,
                // anything not exactly lowercase falls through to PROFILE_MAIN.
                if (!availableProfile.Contains(value.ToLower()))
                {
                    throw new InvalidRangeException();
                }

                this.m_base.Profile = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streampresent", IsPublic = true, IsExportable = false, ReadOnly = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool StreamPresent
        {
            get
            {
                // Three checks in order: an RTSP client on this stream id, an enabled and
                // connected point-to-point link from this source index, then MJPEG web clients on
                // the input.
                RtspServerService p = ServiceManager.GetInstance().GetService("RtspServerService") as RtspServerService;
                if (p.HaveClientMediaStreamId(this.StreamManagerStreamId)) return true;

                // Links are matched on VideoSourceIndex only, so a link counts for whichever codec
                // holds that index.
                if (this.m_base.ReferencedVideoInput().Base.P2PConnectionList.Any(c => c.Enabled && c.SrcVideoSourceIndex == this.VideoSourceIndex && c.Connected)) return true;

                if (this.IsMjpeg())
                {
                    IWebServer webServer = (IWebServer)ServiceManager.GetInstance().GetService("WebServerService");
                    // MJPEG clients are counted per input name, "videoinput_<id>", not per stream.
                    if ((webServer != null) && (webServer.GetMjpegClientCount(string.Format("videoinput_{0}", this.VideoInputId)) > 0))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.brightnessfilterenable", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool BrightnessFilterEnable
        {
            get
            {
                // The brightness-filter properties are stored in m_base without checks here,
                // except the ROI and the frame-skip range.
                return m_base.BrightnessFilterEnable;
            }
            set
            {
                m_base.BrightnessFilterEnable = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.brightnessfilterroi", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string BrightnessFilterRoi
        {
            get
            {
                return m_base.BrightnessFilterRoi;
            }
            set
            {
                // The value must be two four-number tuples. Every number must lie between 0 and 1
                // inclusive. Whitespace is removed before storing.
                if (!m_RoiRegex.IsMatch(value))
                {
                    throw new InvalidRangeException();
                }

                // Spaces allowed by the pattern are removed before parsing and storing, which
                // ConvertRoiStringToDoubleArray needs.
                var cleanValue = Regex.Replace(value, @"\s+", "");
                // "(0,0,1.5,1);(0,0,1,1)" passes the pattern but is rejected here, because 1.5 is
                // above 1.
                if (ConvertRoiStringToDoubleArray(cleanValue).Any(v => v < 0.0 || v > 1.0))
                {
                    throw new InvalidRangeException();
                }

                m_base.BrightnessFilterRoi = cleanValue;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.brightnessfilterthreshold", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public byte BrightnessFilterThreshold
        {
            get
            {
                return m_base.BrightnessFilterThreshold;
            }
            set
            {
                // The byte type bounds the threshold to 0 to 255, and no other check is made.
                m_base.BrightnessFilterThreshold = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.brightnessfilterframeskip", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MinValue = 0, MaxValue = 100)]
        public int BrightnessFilterFrameSkip
        {
            get
            {
                return m_base.BrightnessFilterFrameSkip;
            }
            set
            {
                // Validated under "<FullName>.brightnessfilterframeskip", whose attribute declares
                // 0 to 100.
                AttributeValidation.Validate(this, this.ToString() + ".brightnessfilterframeskip", value);
                m_base.BrightnessFilterFrameSkip = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.brightnessfilterframekeep", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ReadOnly = true)]
        public int BrightnessFilterFrameKeep
        {
            get
            {
                // The attribute marks this property ReadOnly, yet the setter below still writes
                // straight to m_base.
                return m_base.BrightnessFilterFrameKeep;
            }
            set
            {
                m_base.BrightnessFilterFrameKeep = value;
            }
        }

        /// <summary>
        /// Set only through BrightnessFilterTrigger. It is not registered as a component property
        /// and is not stored in m_base.
        /// </summary>
        public bool BrightnessFilterTriggerInternal { get; private set; }

        private string ProfilePossibleValues
        {
            get
            {
                // Lowercase names, matched by the Profile setter after ToLower.
                return "baseline,main,high";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.alwayson", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "AlwaysOnAvailable")]
        public bool AlwaysOn
        {
            get
            {
                // Stored without any check. SetConfigToDestination sends it for every codec, even
                // where AlwaysOnAvailable is false.
                return this.m_base.AlwaysOn;
            }

            set
            {
                this.m_base.AlwaysOn = value;
            }
        }

        public bool AlwaysOnAvailable()
        {
            // Reads the family of this object's BoardId, the referenced input's board.
            return BoardInfoBoardFamily.Hercules == BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
        }

        [PropertyAttribute(ComponentAttributeName = "#.motionbitmapenable", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "Mg3500EncFeatureAvailable")]
        public bool MotionBitMapEnable
        {
            get
            {
                return this.m_base.MotionBitMapEnable;
            }

            set
            {
                this.m_base.MotionBitMapEnable = value;
            }
        }

        public bool Mg3500EncFeatureAvailable()
        {
            // Requires H.264 specifically. H.265 on a Hercules board does not qualify.
            return Common.VideoSourceType.h264 == this.VideoSourceType && BoardInfoBoardFamily.Hercules == BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
        }

        [PropertyAttribute(ComponentAttributeName = "#.lowlatency", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "Mg3500EncFeatureAvailable")]
        public bool LowLatency
        {
            get
            {
                return this.m_base.LowLatency;
            }

            set
            {
                this.m_base.LowLatency = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.connectiontype", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string VideoSourceConnectionType
        {
            get
            {
                // H.26x streams list their connection types as enum names joined by commas, for
                // example "unicast_udp,multicast_udp,rtsp_http,rtsp_tcp".
                if (this.VideoSourceType == Common.VideoSourceType.h264 || this.VideoSourceType == Common.VideoSourceType.h265)
                {
                    // This test reads the main board's type and the product id, not the referenced
                    // input's board.
                    if ((BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main) == BoardInfoBoardType.mg3403 &&
                        BoardInfoWrapper.GetProductId() == BoardInfoProductId.IP_PRODUCT_A))
                    {
                        // This board and product combination offers multicast RTP only.
                        return StreamingConnectionType.multicast_udp.ToString();
                    }

                    List<StreamingConnectionType> connTypes = new List<StreamingConnectionType>
                    {
                        StreamingConnectionType.unicast_udp,
                        StreamingConnectionType.multicast_udp,
                        StreamingConnectionType.rtsp_http,
                        StreamingConnectionType.rtsp_tcp
                    };

                    return string.Join(",", connTypes);
                }
                if (this.VideoSourceType == Common.VideoSourceType.mjpeg)
                {
                    // MJPEG adds plain HTTP to the four RTP-based types.
                    List<StreamingConnectionType> connTypes = new List<StreamingConnectionType>
                    {
                        StreamingConnectionType.unicast_udp,
                        StreamingConnectionType.multicast_udp,
                        StreamingConnectionType.rtsp_http,
                        StreamingConnectionType.rtsp_tcp,
                        StreamingConnectionType.http
                    };
                    return string.Join(",", connTypes);
                }

                // Any other codec is offered multicast only.
                return StreamingConnectionType.multicast_udp.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastauto", ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        virtual public bool MulticastAuto
        {
            get
            {
                return this.m_base.MulticastAuto;
            }

            set
            {
                // Enabling auto mode regenerates the addresses and the port. Setting any of the
                // multicast fields explicitly clears auto mode.
                this.m_base.MulticastAuto = value;

                // Only enabling regenerates the addresses. Disabling leaves the last generated
                // values in m_base, and MulticastPort then reads m_base.MulticastPort instead of
                // the automatic port.
                if (value == true)
                {
                    var systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
                    this.m_base.MulticastIPAddress = systemService.GetMulticastIPAddress();
                    this.m_base.MulticastIPv6Address = systemService.GetMulticastIPv6Address(this.StreamManagerStreamId);
                    // RefreshMulticastPort reads MulticastAuto, so the flag has to be stored
                    // first, as above, or no port would be generated.
                    this.RefreshMulticastPort();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastipaddress", ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = false, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 15)]
        public string MulticastIPAddress
        {
            get
            {
                return this.m_base.MulticastIPAddress;
            }

            set
            {
                // The validation key uses FullName, the same string ToString returns.
                AttributeValidation.Validate(this, this.FullName + ".multicastipaddress", value);

                // Auto mode is cleared before the address is stored, so the next MulticastAuto =
                // true replaces this address.
                this.m_base.MulticastAuto = false;
                this.m_base.MulticastIPAddress = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastipv6address", MaxSize = 39)]
        public string MulticastIPv6Address
        {
            get
            {
                return this.m_base.MulticastIPv6Address;
            }

            set
            {
                AttributeValidation.Validate(this, this.FullName + ".multicastipv6address", value);

                this.m_base.MulticastAuto = false;
                this.m_base.MulticastIPv6Address = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastport", IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MinValue = 1, MaxValue = 65535)]
        public int MulticastPort
        {
            get
            {
                Int32 retValue;
                if (this.MulticastAuto == true)
                {
                    // In auto mode the port comes from the in-memory automatic port, which is not
                    // saved in m_base.
                    retValue = this.m_AutomaticMulticastPort;
                }
                else
                {
                    retValue = this.m_base.MulticastPort;
                }

                // -1 means no port was allocated and is reported as 65535.
                if (retValue == -1)
                {
                    retValue = 65535;
                }

                return retValue;
            }

            set
            {
                // As with the addresses, an explicit port turns auto mode off, so the getter reads
                // m_base.MulticastPort from then on.
                AttributeValidation.Validate(this, this.FullName + ".multicastport", value);

                this.m_base.MulticastAuto = false;
                this.m_base.MulticastPort = value;
            }
        }

        /// <summary>
        /// Called when auto mode is enabled. It does nothing in manual mode, so the stored port is
        /// unaffected.
        /// </summary>
        public void RefreshMulticastPort()
        {
            if (this.MulticastAuto == true)
            {
                var systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
                do
                {
                    // The same polling as in the constructor: an odd port is discarded, and an
                    // even port or -1 is kept.
                    this.m_AutomaticMulticastPort = systemService.GetMulticastPort();
                } while ((this.m_AutomaticMulticastPort != -1) && (this.m_AutomaticMulticastPort % 2 != 0));
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multicastttl", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int MulticastTTL
        {
            get
            {
                // UpdateDefaultValues seeds this from SystemService. Writes are stored without
                // checks.
                return this.m_base.MulticastTTL;
            }

            set
            {
                this.m_base.MulticastTTL = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multipartcompliant", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsMjpeg")]
        public bool MultipartCompliant
        {
            get
            {
                // The multipart settings are stored without checks, apart from the attribute's
                // MaxSize on the two boundary strings.
                return this.m_base.MultipartCompliant;
            }

            set
            {
                this.m_base.MultipartCompliant = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multipartheaderboundry", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsMjpeg", MaxSize = 32)]
        public string MultipartHeaderBoundry
        {
            get
            {
                return this.m_base.MultipartHeaderBoundry;
            }

            set
            {
                this.m_base.MultipartHeaderBoundry = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.multipartbodyboundry", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "IsMjpeg", MaxSize = 32)]
        public string MultipartBodyBoundry
        {
            get
            {
                return this.m_base.MultipartBodyBoundry;
            }

            set
            {
                this.m_base.MultipartBodyBoundry = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.customname", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string CustomName
        {
            get
            {
                return this.m_base.CustomName;
            }

            set
            {
                this.m_base.CustomName = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.videosourcetype", PossibleValues = "VideoSourceTypePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsRebootRequired = true)]
        public Common.VideoSourceType VideoSourceType
        {
            get
            {
                // Most activity predicates and possible-value lists depend on this value, and the
                // attribute marks a change as needing a reboot.
                return this.m_base.VideoSourceType;
            }

            set
            {
                this.m_base.VideoSourceType = value;
            }
        }

        public string VideoSourceTypePossibleValues
        {
            get
            {
                // The listed board types may switch among all three codecs. Other boards list only
                // the current type, which effectively fixes it.
                BoardInfoBoardType type = BoardInfoWrapper.GetBoardType((BoardInfoBoard)this.BoardId);
                switch (type)
                {
                    case BoardInfoBoardType.sd6408:
                    case BoardInfoBoardType.sd6418:
                    case BoardInfoBoardType.manticore:
                    case BoardInfoBoardType.mg3500:
                    case BoardInfoBoardType.mg3600:
                    case BoardInfoBoardType.mg2500:
                        return "h264,h265,mjpeg";
                    default:
                        return m_base.VideoSourceType.ToString();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.videosourceindex", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public uint VideoSourceIndex
        {
            get
            {
                // Expected to start at 1. EncoderNo subtracts 1, and GetComputedSkipRate uses it
                // minus 1 as an array index.
                return this.m_base.VideoSourceIndex;
            }

            set
            {
                this.m_base.VideoSourceIndex = value;
            }
        }

        public string ClientUri
        {
            get
            {
                // Passes through the client URI stored in m_base.
                return this.m_base.RTSPClientUri;
            }
        }

        public string SubComponentName
        {
            get
            {
                return this.m_base.SubComponentName;
            }
        }



        public bool IsCurrentResolutionValid()
        {
            bool retVal = true;
            // Checks against ResolutionPossibleValues, not ResolutionList. A name added only by
            // ResolutionList counts as invalid.
            List<string> availableResolution = System.Linq.Enumerable.ToList(this.ResolutionPossibleValues.Split(new[] { ',' }));
            if (!availableResolution.Contains(this.Resolution))
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Encoders that the board cannot run alongside the other stream for the given
        /// deinterlacing and second-encoder settings are reported as absent. Every other board type
        /// is always present.
        /// </summary>
        public static bool IsSourcePresent(Common.VideoSourceType Source, uint videoSourceIndex, int BoardId, string Deinterlacing, string InputSelect, string InputFormat, string SecondEncoder, bool UseOnlyOneInput)
        {
            // Absence is decided per board type. Any type not tested below is always present.
            bool bRetVal = true;

            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType((BoardInfoBoard)BoardId);
            // On mg3100 with deinterlacing on, a second encoder of "h264_1" hides MJPEG at index
            // 1, and "mjpeg_1" hides H.264 at index 2. The legacy enum names come from ToString.
            if (BoardInfoBoardType.mg3100 == type)
            {
                if (Deinterlacing.CompareTo("none") != 0)
                {
                    if (SecondEncoder.CompareTo(Common.VideoSourceTypeLegacy.h264_1.ToString()) == 0 &&
                        Source == Common.VideoSourceType.mjpeg && videoSourceIndex == 1)
                    {
                        bRetVal = false;
                    }
                    else if (SecondEncoder.CompareTo(Common.VideoSourceTypeLegacy.mjpeg_1.ToString()) == 0 &&
                        Source == Common.VideoSourceType.h264 && videoSourceIndex == 2)
                    {
                        bRetVal = false;
                    }
                }
            }
            else if (BoardInfoBoardType.mg3202 == type)
            {
                // mg3202 applies its rules only when both inputs are used. With deinterlacing on,
                // H.264 at index 2 is hidden whatever the second-encoder setting.
                if (UseOnlyOneInput == false)
                {
                    if (Deinterlacing.CompareTo("none") != 0)
                    {
                        if (Source == Common.VideoSourceType.h264 && videoSourceIndex == 2)
                            bRetVal = false;
                    }
                    else
                    {
                        if (SecondEncoder.CompareTo(Common.VideoSourceTypeLegacy.h264_1.ToString()) == 0 &&
                            Source == Common.VideoSourceType.mjpeg && videoSourceIndex == 1)
                        {
                            bRetVal = false;
                        }
                        else if (SecondEncoder.CompareTo(Common.VideoSourceTypeLegacy.mjpeg_1.ToString()) == 0 &&
                            Source == Common.VideoSourceType.h264 && videoSourceIndex == 2)
                        {
                            bRetVal = false;
                        }
                    }
                }
            }
            else if ((BoardInfoBoardType.ahdvu == type) || (BoardInfoBoardType.ahdvu2 == type))
            {
                // On ahdvu boards the rules apply only to an "HD" selection, matched with case,
                // and formats starting "1080".
                if (InputSelect.CompareTo("HD") == 0 && InputFormat.StartsWith("1080"))
                {
                    if (SecondEncoder.CompareTo(Common.VideoSourceTypeLegacy.h264_1.ToString()) == 0 &&
                       Source == Common.VideoSourceType.mjpeg && videoSourceIndex == 1)
                    {
                        bRetVal = false;
                    }
                    else if (SecondEncoder.CompareTo(Common.VideoSourceTypeLegacy.mjpeg_1.ToString()) == 0 &&
                        Source == Common.VideoSourceType.h264 && videoSourceIndex == 2)
                    {
                        bRetVal = false;
                    }
                }
            }
            return bRetVal;
        }

        public override string ToString()
        {
            // FullName doubles as the validation prefix for attribute checks and as the event
            // source name in the refresh events.
            return this.FullName;
        }

        /// <summary>
        /// Does nothing in this class. Being virtual, a subclass can override it.
        /// </summary>
        public virtual void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// A null list asks for every status value. The list is filled in through one recursive
        /// call.
        /// </summary>
        public void GetStatusFromDestination(ref Dictionary<MediaProviderRpcEncoderStatus, Object> ValuesList)
        {
            // Verify if Values is specified or if the whole list as to be retreived
            if (ValuesList == null)
            {
                // Fill the dictionary with all possible values to get
                ValuesList = new Dictionary<MediaProviderRpcEncoderStatus, Object>();
                // These six identifiers form the full set requested when the caller passes null.
                // The caller receives the new dictionary through the ref parameter.
                ValuesList.Add(MediaProviderRpcEncoderStatus.FRAMES_ENCODED, null);
                ValuesList.Add(MediaProviderRpcEncoderStatus.SHORT_FRAME_RATE, null);
                ValuesList.Add(MediaProviderRpcEncoderStatus.SHORT_BITRATE, null);
                ValuesList.Add(MediaProviderRpcEncoderStatus.LONG_FRAME_RATE, null);
                ValuesList.Add(MediaProviderRpcEncoderStatus.LONG_BITRATE, null);
                ValuesList.Add(MediaProviderRpcEncoderStatus.FRAMES_STREAMED, null);

                // Build a recursive call to request them all
                this.GetStatusFromDestination(ref ValuesList);
            }
            else
            {
                // Only the keys are sent. Existing values in the dictionary are replaced only when
                // the native call succeeds.
                VariantList stlValues = new VariantList();

                // We must send a list (uint notation)
                foreach (KeyValuePair<MediaProviderRpcEncoderStatus, Object> config in ValuesList)
                {
                    // Each identifier is inserted at position 0, so the requested list ends up in
                    // reverse order.
                    stlValues.Insert(0u, (uint)config.Key);
                }
                // An empty dictionary sends nothing and returns without error.
                if (stlValues.Count > 0)
                {
                    IntPtr pValueList = IntPtr.Zero;
                    string strError = string.Empty;
                    IntPtr pNeededVariants;

                    // Serialize
                    stlValues.SerializeToUnmanaged(out pNeededVariants);

                    // A return of 0 means success. Any other value throws
                    // InvalidOperationException in the else branch.
                    if (LibWrap.VideoInputManagerGetEncoderStatus(m_base.ReferencedVideoInput().RemoteCpu.BoardId, m_base.ReferencedVideoInput().RemoteCpu.CpuId, this.m_base.ReferencedVideoInput().BoardInput, this.EncoderNo, pNeededVariants, ref pValueList) == 0)
                    {

                        VariantList listValues = new VariantList();
                        listValues.DeserializeFromUnmanaged(pValueList);

                        // Both streams are freed and zeroed here, so the cleanup after the if
                        // block only frees them on the failure path.
                        if (pNeededVariants != IntPtr.Zero) { LibWrap.VariantListReleaseStream(pNeededVariants); pNeededVariants = IntPtr.Zero; }
                        if (pValueList != IntPtr.Zero) { LibWrap.VariantListReleaseStream(pValueList); pValueList = IntPtr.Zero; }
                        // return value verification
                        if (stlValues.Count != listValues.Count)
                            strError = "VideoInputManagerGetEncoderStatus: Bad List Count";
                        else
                        {
                            // transfert results to ValeursLues
                            foreach (Variant value in listValues)
                            {
                                // Identifiers are matched back by key, so the reversed order of
                                // the request does not matter.
                                MediaProviderRpcEncoderStatus ID = (MediaProviderRpcEncoderStatus)value.Identifier;

                                // A returned identifier that was not requested throws.
                                if (ValuesList.ContainsKey(ID))
                                    ValuesList[ID] = value.Value;

                                else
                                    throw new MissingFieldException("Identifier not present in request" + value.Identifier.ToString());
                            }
                        }
                    }
                    else
                        throw new InvalidOperationException("Error in LibWrap.VideoInputManagerGetEncoderStatus ");

                    if (pNeededVariants != IntPtr.Zero) LibWrap.VariantListReleaseStream(pNeededVariants);
                    if (pValueList != IntPtr.Zero) LibWrap.VariantListReleaseStream(pValueList);

                    // A count mismatch is raised only after the stream cleanup, so the exception
                    // comes last.
                    if (!string.IsNullOrEmpty(strError))
                        throw new InvalidOperationException(strError);
                }
            }
        }

        /// <summary>
        /// Pushes the named settings to the encoder as one variant list. A null list is expanded to
        /// the full set and handled by a single recursive call. Before anything is sent, the
        /// outgoing resolution, skip rate, bit rate, intra interval and quality are reduced
        /// according to the current overheat or network-overload level.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // The three health levels are read once and used by every branch below.
            // GetComputedSkipRate and GetComputedQuality still read the current levels again on
            // their own.
            HealthCondition overHeatLevel = HealthCheckManager.GetInstance().CurrentHealthCondition(HealthConditionType.Temperature);
            HealthCondition networkOverloadLevel = HealthCheckManager.GetInstance().CurrentHealthCondition(HealthConditionType.NetworkOverload);
            HealthCondition videoResolutionThrottleStatus = HealthCheckManager.GetInstance().CurrentHealthCondition(HealthConditionType.VideoResolutionThrottle);
            // The local board type picks which health conditions affect the skip rate.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);

            // Encoders ruled out by the interlacing or second-encoder rules get no configuration
            // at all, not even the Enabled flag.
            if (!IsSourcePresent())
            {
                return;
            }

            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("Enabled");
                propNameList.AddPropertyName("Resolution");
                propNameList.AddPropertyName("SkipRate");
                propNameList.AddPropertyName("BitRate");
                propNameList.AddPropertyName("RateControl");
                propNameList.AddPropertyName("MinQp");
                propNameList.AddPropertyName("MaxQp");
                propNameList.AddPropertyName("IntraInterval");
                propNameList.AddPropertyName("GopStructure");
                propNameList.AddPropertyName("FrameFormat");
                propNameList.AddPropertyName("Quality");
                propNameList.AddPropertyName("VbrAggressiveness");
                propNameList.AddPropertyName("Profile");
                propNameList.AddPropertyName("AlwaysOn");
                propNameList.AddPropertyName("MotionBitMapEnable");
                propNameList.AddPropertyName("LowLatency");
                // The entry order in the encoder list follows the order of the blocks below, not
                // the order of names added here.
                propNameList.AddPropertyName("VideoSourceType");

                // The brightness-filter names are added only when the local board is Mercury2,
                // matching the predicates used at registration.
                var boardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Local);
                if (boardFamily == BoardInfoBoardFamily.Mercury2)
                {
                    propNameList.AddPropertyName("BrightnessFilterEnable");
                    propNameList.AddPropertyName("BrightnessFilterRoi");
                    propNameList.AddPropertyName("BrightnessFilterThreshold");
                    propNameList.AddPropertyName("BrightnessFilterFrameSkip");
                    propNameList.AddPropertyName("BrightnessFilterFrameKeep");
                    propNameList.AddPropertyName("BrightnessFilterTrigger");
                }

                this.SetConfigToDestination(propNameList);
                return;
            }

            // Entries are added as value and identifier pairs. An identifier can appear more than
            // once, as the resolution, QP and ROI blocks do.
            VariantList configList = new VariantList();

            // Only internal inputs are configured here, and the check comes after the null-list
            // recursion, so a null list still leads to exactly one recursive call.
            if (m_base.ReferencedVideoInput().IsInternal == false)
                return;

            // This flag is checked after the IsInternal test and before anything is built, so an
            // absent source sends nothing.
            if (this.SourcePresent == false)
            {
                return;
            }

            //------------------------------

            if (propNameList["Enabled"] != null)
            {
                // Uses the Enabled getter, which already applies absence and the Antares rules,
                // together with the parent input's own flag.
                uint value = 0;

                // The stream is reported enabled only when both the source and its parent input
                // are enabled.
                if (this.Enabled && this.Base.ReferencedVideoInput().Enabled)
                {
                    value = 1;
                }
                else
                {
                    value = 0;
                }

                configList.Insert(value, (uint)MediaProviderRpcEncoderConfig.ENABLE);
            }
            if (propNameList["VideoSourceType"] != null)
            {
                // The enum value is sent as a number, so the encoder sees the same ordinal as
                // VideoSourceType.
                configList.Insert((uint)this.VideoSourceType, (uint)MediaProviderRpcEncoderConfig.TYPE);
            }

            if (propNameList["Resolution"] != null)
            {
                uint width = 0, height = 0;
                // A device-wide property, looked up by its full name on each send.
                PropertyDescription resolutionThrottlingProp = ServiceManager.GetInstance().GetPropertyDescription("videoinputmanager.resolutionthrottling");
                bool resolutionThrottling = false;

                if (resolutionThrottlingProp != null)
                {
                    resolutionThrottling = Convert.ToBoolean(resolutionThrottlingProp.Value);
                }

                // Throttled resolution is used only when the resolutionthrottling setting is true.
                // If that property is absent, throttling stays off even while the device is
                // overheated.
                if ((overHeatLevel != HealthCondition.Nothreat || videoResolutionThrottleStatus != HealthCondition.Nothreat) && resolutionThrottling)
                {
                    HealthConditionType overHeatOrThermal = HealthConditionType.Temperature;
                    HealthCondition maxCondition = overHeatLevel;
                    // The worse of the overheat and resolution-throttle conditions is chosen by
                    // comparing the enum values. This relies on the declaration order of
                    // HealthCondition, so reordering that enum would change which condition wins.
                    if (videoResolutionThrottleStatus > overHeatLevel)
                    {
                        overHeatOrThermal = HealthConditionType.VideoResolutionThrottle;
                        maxCondition = videoResolutionThrottleStatus;
                    }
                    string strResolution = GetComputedResolution(overHeatOrThermal, maxCondition);
                    string standard = this.m_base.ReferencedVideoInput().Standard;
                    VideoHelper.GetNumericResolution(strResolution, standard, ref width, ref height);
                }
                else
                {
                    // Without throttling, the configured Resolution is parsed with the input's
                    // standard.
                    ProcessResolution(ref width, ref height);
                }

                BoardInfoBoard brd = (BoardInfoBoard)this.Base.ReferencedVideoInput().BoardId;
                // Height measured on video is actually 1088
                if (this.VideoSourceType == Common.VideoSourceType.mjpeg &&
                    BoardInfoWrapper.GetBoardFamily(brd) == BoardInfoBoardFamily.Antares &&
                    height == 1088)
                {
                    // On Antares, MJPEG 1080p is configured as 1920x1088 (see ForceValues). The
                    // height is reported to the encoder as 1080.
                    height = 1080;
                }

                // Width and height are inserted only when they differ from the last values sent. A
                // repeated Resolution request with an unchanged size sends nothing for identifier
                // 1, and ManagedResolution keeps showing the last sent size.
                if (m_LatestHeight != height || m_LatestWidth != width)
                {
                    m_LatestHeight = height;
                    m_LatestWidth = width;
                    // Width and height share identifier 1 and must be inserted in this order,
                    // width first.
                    configList.Insert(width, (uint)MediaProviderRpcEncoderConfig.RESOLUTION);
                    configList.Insert(height, (uint)MediaProviderRpcEncoderConfig.RESOLUTION);
                }
            }



            if ((propNameList["SkipRate"] != null) || (propNameList["FrameRate"] != null))
            {
                // The configured skip rate is only a starting value. Both branches replace it with
                // GetComputedSkipRate, which returns it unchanged when nothing applies.
                int skipRate = SkipRate;
                // mg3500 and mg3600 take every health condition into account for the skip rate.
                // Other boards only react to network overload.
                if (boardType == BoardInfoBoardType.mg3500 || boardType == BoardInfoBoardType.mg3600)
                {
                    skipRate = GetComputedSkipRate(HealthCheckManager.ALL_HEALTH_COND_LIST);
                }
                else
                {
                    skipRate = GetComputedSkipRate(new List<HealthConditionType>() { HealthConditionType.NetworkOverload });
                }
                // The computed skip rate is sent but not cached, unlike bit rate, intra interval
                // and quality.
                configList.Insert((uint)skipRate, (uint)MediaProviderRpcEncoderConfig.SKIPRATE);
            }

            if (propNameList["BitRate"] != null)
            {
                // The configured bit rate is sent unchanged when neither temperature nor network
                // overload is active.
                int value = this.BitRate;

                // Overheat takes priority over network overload. The two reductions are never
                // stacked.
                if (overHeatLevel != HealthCondition.Nothreat)
                {
                    value = GetComputedBitRate(HealthConditionType.Temperature, overHeatLevel);
                }
                else if (networkOverloadLevel != HealthCondition.Nothreat)
                {
                    value = GetComputedBitRate(HealthConditionType.NetworkOverload, networkOverloadLevel);
                }

                // The value actually sent is cached so that ManagedBitRate can report it.
                m_LatestBitRate = value;
                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.BITRATE);
            }

            if (propNameList["RateControl"] != null)
            {
                // Any unrecognised string falls back to FIXED_BITRATE. "variablebitrate" maps to
                // FIXED_FRAMERATE.
                MediaProviderRpcRateControl value = MediaProviderRpcRateControl.FIXED_BITRATE;
                // CompareTo is culture-sensitive, while the two tests below use ==. For these
                // lowercase ASCII names both give the same answer.
                if (this.RateControl.CompareTo("variablebitrate") == 0)
                {
                    value = MediaProviderRpcRateControl.FIXED_FRAMERATE;
                }
                else if (this.RateControl == "constantbitrate")
                {
                    value = MediaProviderRpcRateControl.FIXED_BITRATE;
                }
                else if (this.RateControl == "fixedquality")
                {
                    value = MediaProviderRpcRateControl.FIXED_QUALITY;
                }

                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.RATECONTROL);
            }

            if (propNameList["MinQp"] != null || propNameList["MaxQp"] != null)
            {
                // Both bounds are sent whenever either name is requested, and only for non-MJPEG
                // types.
                if (this.VideoSourceType != Common.VideoSourceType.mjpeg)
                {
                    // MinQp and MaxQp share identifier 5, with min inserted before max. Reading
                    // them through the getters can also lift stored values that are below the
                    // board minimum.
                    configList.Insert((uint)this.MinQp, (uint)MediaProviderRpcEncoderConfig.QP);
                    configList.Insert((uint)this.MaxQp, (uint)MediaProviderRpcEncoderConfig.QP);
                }
            }

            if (propNameList["IntraInterval"] != null && this.VideoSourceType != Common.VideoSourceType.mjpeg)
            {
                // The configured interval is used unless a health condition applies. Temperature
                // takes priority, the same as for bit rate.
                int value = this.IntraInterval;

                if (overHeatLevel != HealthCondition.Nothreat)
                {
                    value = GetComputedIntraInterval(HealthConditionType.Temperature, overHeatLevel);
                }
                else if (networkOverloadLevel != HealthCondition.Nothreat)
                {
                    value = GetComputedIntraInterval(HealthConditionType.NetworkOverload, networkOverloadLevel);
                }

                // Cached for ManagedIntraInterval, after any reduction.
                m_LatestIntraInterval = value;
                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.INTRAINTERVAL);
            }

            if (propNameList["GopStructure"] != null && this.VideoSourceType != Common.VideoSourceType.mjpeg)
            {
                // IP is the fallback. A stored value that matches no name exactly, such as "ip",
                // is sent as IP.
                MediaProviderRpcGopStructure value = MediaProviderRpcGopStructure.IP;
                if (this.GopStructure.CompareTo("I") == 0)
                {
                    value = MediaProviderRpcGopStructure.I;
                }
                else if (this.GopStructure.CompareTo("IP") == 0)
                {
                    value = MediaProviderRpcGopStructure.IP;
                }
                else if (this.GopStructure.CompareTo("IBP") == 0)
                {
                    value = MediaProviderRpcGopStructure.IBP;
                }
                else if (this.GopStructure.CompareTo("IBBP") == 0)
                {
                    value = MediaProviderRpcGopStructure.IBBP;
                }
                else if (this.GopStructure.CompareTo("IBBrBP") == 0)
                {
                    value = MediaProviderRpcGopStructure.IBBrBP;
                }

                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.GOP_STRUCTURE);
            }

            if (propNameList["FrameFormat"] != null && this.VideoSourceType != Common.VideoSourceType.mjpeg)
            {
                // Sent only for non-MJPEG types, whatever FrameFormat or deinterlacing holds.
                MediaProviderRpcEncoderPictureMode value = MediaProviderRpcEncoderPictureMode.FRAME;
                // FRAME is the only picture mode ever sent, whatever the branch.
                if (this.FrameFormat.CompareTo("FRAME") == 0 || m_base.ReferencedVideoInput().Deinterlacing.CompareTo("none") != 0)
                {
                    value = MediaProviderRpcEncoderPictureMode.FRAME;
                }

                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.FRAME_FORMAT);
            }

            if (propNameList["Quality"] != null && this.VideoSourceType == Common.VideoSourceType.mjpeg)
            {
                // Quality is sent only for MJPEG. H.26x streams never send or cache it.
                int value = this.Quality;

                if (overHeatLevel != HealthCondition.Nothreat)
                {
                    // GetComputedQuality reads the level of the given type itself, so only the
                    // type is passed here.
                    value = GetComputedQuality(HealthConditionType.Temperature);
                }
                else if (networkOverloadLevel != HealthCondition.Nothreat)
                {
                    value = GetComputedQuality(HealthConditionType.NetworkOverload);
                }

                // Cached for ManagedQuality, after any reduction.
                m_LatestQuality = value;
                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.QUALITY);
            }

            if (propNameList["VbrAggressiveness"] != null && this.VideoSourceType != Common.VideoSourceType.mjpeg)
            {
                // An unmatched value is sent as VBR_DISABLED.
                MediaProviderRpcVbrAggressiveness value = MediaProviderRpcVbrAggressiveness.VBR_DISABLED;
                if (this.VbrAggressiveness.CompareTo("disabled") == 0)
                {
                    value = MediaProviderRpcVbrAggressiveness.VBR_DISABLED;
                }
                else if (this.VbrAggressiveness.CompareTo("conservative") == 0)
                {
                    value = MediaProviderRpcVbrAggressiveness.VBR_CONSERVATIVE;
                }
                else if (this.VbrAggressiveness.CompareTo("moderate") == 0)
                {
                    value = MediaProviderRpcVbrAggressiveness.VBR_MODERATE;
                }
                else if (this.VbrAggressiveness.CompareTo("aggressive") == 0)
                {
                    value = MediaProviderRpcVbrAggressiveness.VBR_AGGRESSIVE;
                }

                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.VBR_AGGRESSIVENESS);
            }

            if (propNameList["Profile"] != null && this.VideoSourceType != Common.VideoSourceType.mjpeg)
            {
                // Sent for every non-MJPEG type, H.265 included. Values that do not match exactly
                // fall back to PROFILE_MAIN.
                MediaProviderRpcProfile value = MediaProviderRpcProfile.PROFILE_MAIN;
                if (this.Profile.CompareTo("baseline") == 0)
                {
                    value = MediaProviderRpcProfile.PROFILE_BASELINE;
                }
                else if (this.Profile.CompareTo("main") == 0)
                {
                    value = MediaProviderRpcProfile.PROFILE_MAIN;
                }
                else if (this.Profile.CompareTo("high") == 0)
                {
                    value = MediaProviderRpcProfile.PROFILE_HIGH;
                }

                configList.Insert((uint)value, (uint)MediaProviderRpcEncoderConfig.PROFILE);
            }

            if (propNameList["AlwaysOn"] != null)
            {
                // AlwaysOn is sent for every codec and board, regardless of AlwaysOnAvailable.
                uint value = 0;
                if (this.AlwaysOn == true)
                {
                    value = 1;
                }
                else
                {
                    value = 0;
                }

                configList.Insert(value, (uint)MediaProviderRpcEncoderConfig.ALWAYS_ON);
            }

            if (propNameList["MotionBitMapEnable"] != null && this.VideoSourceType != Common.VideoSourceType.mjpeg)
            {
                // Motion map and low latency are sent for every non-MJPEG type, even where
                // Mg3500EncFeatureAvailable is false.
                uint value = 0;
                if (this.MotionBitMapEnable == true)
                {
                    value = 1;
                }
                else
                {
                    value = 0;
                }

                configList.Insert(value, (uint)MediaProviderRpcEncoderConfig.MOTION_MAP_ENABLE);
            }

            if (propNameList["LowLatency"] != null && this.VideoSourceType != Common.VideoSourceType.mjpeg)
            {
                uint value = 0;
                if (this.LowLatency == true)
                {
                    value = 1;
                }
                else
                {
                    value = 0;
                }

                configList.Insert(value, (uint)MediaProviderRpcEncoderConfig.LOW_LATENCY);
            }

            if (propNameList["BrightnessFilterEnable"] != null)
            {
                // A bool converts to 1 for true and 0 for false.
                configList.Insert(Convert.ToUInt32(BrightnessFilterEnable), (uint)MediaProviderRpcEncoderConfig.BRIGHTNESS_FILTER_ENABLE);
            }
            if (propNameList["BrightnessFilterRoi"] != null)
            {
                // The stored ROI is parsed again here. It was checked on write, so it already has
                // no spaces.
                var roi = ConvertRoiStringToDoubleArray(BrightnessFilterRoi);

                // The ROI is always padded or truncated to exactly 8 values, meaning two
                // four-number tuples. Missing values are sent as 0.
                roi = roi.Take(8).Concat(Enumerable.Repeat((double)0f, 8 - roi.Count())).ToArray();

                foreach (var v in roi)
                {
                    // ROI fractions in the range 0 to 1 are sent as integers scaled by 10000, e.g.
                    // 0.25 becomes 2500. Any digits beyond four decimals are truncated.
                    var valueToSend = (long)(v * 10000.0);
                    configList.Insert(valueToSend, (uint)MediaProviderRpcEncoderConfig.BRIGHTNESS_FILTER_ROI);
                }
            }
            if (propNameList["BrightnessFilterThreshold"] != null)
            {
                // Threshold, frame skip and frame keep are sent as they are stored, with no health
                // reduction.
                configList.Insert(BrightnessFilterThreshold, (uint)MediaProviderRpcEncoderConfig.BRIGHTNESS_FILTER_BRIGHTNESS_THRESHOLD);
            }
            if (propNameList["BrightnessFilterFrameSkip"] != null)
            {
                configList.Insert(BrightnessFilterFrameSkip, (uint)MediaProviderRpcEncoderConfig.BRIGHTNESS_FILTER_FRAME_SKIP);
            }
            if (propNameList["BrightnessFilterFrameKeep"] != null)
            {
                configList.Insert(BrightnessFilterFrameKeep, (uint)MediaProviderRpcEncoderConfig.BRIGHTNESS_FILTER_FRAME_KEEP);
            }
            if (propNameList["BrightnessFilterTrigger"] != null)
            {
                // The last value passed to BrightnessFilterTrigger, or false if it was never
                // called.
                configList.Insert(Convert.ToUInt32(BrightnessFilterTriggerInternal), (uint)MediaProviderRpcEncoderConfig.BRIGHTNESS_FILTER_TRIGGER);
            }
            //--send change to MG3500

        {
                // Nothing is sent when the list is empty. For example, a Resolution-only request
                // with an unchanged size makes no native call at all.
                if (configList.Count > 0)
                {
                    IntPtr pConfigList = IntPtr.Zero;
                    IntPtr pInvalidConfigList = IntPtr.Zero;
                    string strError = string.Empty;
                    // Every entry is logged with its identifier name and value before sending,
                    // which lets a trace show what was requested even when the encoder rejects it.
                    foreach (Variant config in configList)
                    {
                        IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.TRACE_MODULE_MEDIA, Ion.Framework.Logging.TraceLevel.TRACE_LEVEL_INFO, string.Format("SetConfigToDestination:VideoSource: Configuration: {0} : {1} for: {2}", (MediaProviderRpcEncoderConfig)config.Identifier, config.Value, this.ComponentName));
                    }

                    // The unmanaged stream is owned here and released below, either in the failure
                    // branch or after it.
                    configList.SerializeToUnmanaged(out pConfigList);

                    // A non-zero return means the encoder rejected something. The invalid-list
                    // element at index 0 is treated as a header, and per-parameter results start
                    // at index 1.
                    if (LibWrap.VideoInputManagerConfigureEncoder(m_base.ReferencedVideoInput().RemoteCpu.BoardId, m_base.ReferencedVideoInput().RemoteCpu.CpuId, this.m_base.ReferencedVideoInput().BoardInput, this.EncoderNo, pConfigList, ref pInvalidConfigList) != 0)
                    {
                        VariantList invalidConfigList = new VariantList();
                        invalidConfigList.DeserializeFromUnmanaged(pInvalidConfigList);
                        // Streams released here are zeroed so that the release block after the if
                        // statement does not free them a second time.
                        if (pConfigList != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(pConfigList);
                            pConfigList = IntPtr.Zero;
                        }
                        if (pInvalidConfigList != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(pInvalidConfigList);
                            pInvalidConfigList = IntPtr.Zero;
                        }

                        // A single element is reported as one error, with its type and value and
                        // the board, CPU, input and encoder address.
                        if (1 == invalidConfigList.Count)
                        {
                            strError = string.Format("VideoInputManagerConfigureEncoder: Error, returned element of type {0} and value {1} on {2}.{3}.{4}.{5}", invalidConfigList[0].VariantType, invalidConfigList[0].Value.ToString(), (int)m_base.ReferencedVideoInput().RemoteCpu.BoardId, (int)m_base.ReferencedVideoInput().RemoteCpu.CpuId, m_base.ReferencedVideoInput().BoardInput, this.EncoderNo);
                        }
                        else if (1 < invalidConfigList.Count)
                        {
                            // With more than one element, each entry after the header is listed by
                            // identifier name and result code.
                            StringBuilder sb = new StringBuilder();

                            sb.AppendLine("Error on Parameters VideoSource " + this.SubComponentName + " on VideoInput " + this.m_base.ReferencedVideoInput().VideoInputId + " :");
                            foreach (Variant value in invalidConfigList.Skip(1))
                            {
                                string configName = ((MediaProviderRpcEncoderConfig)value.Identifier).ToString();
                                sb.AppendLine("\t" + configName + " Code " + value.Result);
                            }

                            strError += sb.ToString();
                        }
                    }

                    // Release stream
                    if (pConfigList != IntPtr.Zero) LibWrap.VariantListReleaseStream(pConfigList);
                    // On success these streams were never zeroed, so they are released here. In
                    // the failure branch both are already zero.
                    if (pInvalidConfigList != IntPtr.Zero) LibWrap.VariantListReleaseStream(pInvalidConfigList);

                    // Encoder rejections are only logged; the caller sees no exception.
                    if (strError != string.Empty)
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.TRACE_MODULE_MEDIA, Ion.Framework.Logging.TraceLevel.TRACE_LEVEL_ERROR, strError);
                }
            }
        }

        /// <summary>
        /// Picks a smaller sensor format when overheating or resolution-throttling is in effect,
        /// but only if the configured resolution is larger than that format. Resolutions already
        /// smaller are kept as they are.
        /// </summary>
        private String GetComputedResolution(HealthConditionType type, HealthCondition condition)
        {
            // The configured resolution is kept unless a temperature or resolution-throttle
            // condition calls for a smaller format.
            String resolution = this.Resolution;
            string origResolution = resolution;
            if (type == HealthConditionType.Temperature || type == HealthConditionType.VideoResolutionThrottle)
            {
                if (condition != HealthCondition.Nothreat)
                {
                    string standard = this.m_base.ReferencedVideoInput().Standard;
                    // The sensor type of the referenced input decides which degraded format
                    // applies.
                    var sensor = m_base.ReferencedVideoInput().Base.GetVideoSensor();
                    string degradedResolution = resolution;
                    // The mg3600 with this OEM never has its resolution degraded.
                    if (m_BoardType == BoardInfoBoardType.mg3600 && m_OemId == BoardInfoOemId.Syritra)
                    {
                        //Do not degrade resolution on a25a
                    }
                    else
                    {
                        // Only these four levels change the candidate. Any other level leaves it
                        // equal to the configured resolution.
                        switch (condition)
                        {
                            // Levels 2 and 3 use the milder OV12A10 format. Levels 4 and 5 use the
                            // smaller one. IMX675 uses the same format at every level.
                            case HealthCondition.Defcon_4:
                            case HealthCondition.Defcon_3:
                                {
                                    if (sensor.SensorType == Common.VideoSensorType.omnivision_ov12a10)
                                    {
                                        degradedResolution = m_DefCon_2_3_DegradedFormat_ov12a10;
                                    }
                                    else if (sensor.SensorType == Common.VideoSensorType.sony_imx675)
                                    {
                                        degradedResolution = m_DefConDegradedSensorFormat_imx675;
                                    }
                                }
                                break;
                            case HealthCondition.Defcon_2:
                            case HealthCondition.Defcon_1:
                                {
                                    if (sensor.SensorType == Common.VideoSensorType.omnivision_ov12a10)
                                    {
                                        degradedResolution = m_DefCon_0_1_DegradedFormat_ov12a10;
                                    }
                                    else if (sensor.SensorType == Common.VideoSensorType.sony_imx675)
                                    {
                                        degradedResolution = m_DefConDegradedSensorFormat_imx675;
                                    }
                                }
                                break;
                            default:
                                {
                                    //Nothing to do
                                }
                                break;
                        }

                        // For example, a configured 3072x3072 with the first sensor type at
                        // Defcon_3 is replaced by 1536x1536 if IsResolutionBigger reports it as
                        // larger. A configured 1024x1024 would stay.
                        if (VideoHelper.IsResolutionBigger(standard, resolution, degradedResolution))
                        {
                            resolution = degradedResolution;
                        }
                    }

                    // Logged at every non-Nothreat level, including when the resolution is kept,
                    // with the original, degraded and selected values.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_MODULE_MEDIA, TraceLevel.TRACE_LEVEL_INFO, String.Format("GetComputedResolution: ({0}) original:{1} degraded:{2} selected:{3}", condition, origResolution, degradedResolution, resolution));
                }
            }

            return resolution;
        }

        /// <summary>
        /// Rebuilds the I-frame spacing from seconds between key frames: numOfFrames is interval
        /// divided by frame rate, then multiplied per level. For example, interval 60 at 30 fps
        /// gives 2, and OverHeat_2 gives 10 × 2 = 20.
        /// </summary>
        private Int32 GetComputedIntraInterval(HealthConditionType type, HealthCondition condition)
        {
            // The configured interval is returned unchanged for any type other than these two, and
            // for levels not listed.
            int intraInterval = IntraInterval;
            // A FrameRate of 0 would make this division produce infinity or NaN, so this path
            // assumes a non-zero frame rate.
            double numOfFrames = Math.Round(intraInterval / this.FrameRate);
            if (type == HealthConditionType.Temperature || type == HealthConditionType.NetworkOverload)
            {
                switch (condition)
                {
                    // The multiplier falls with the level: 15, 10, 8, 6, 4 and 1. Interval 60 at
                    // 30 fps gives 2 frames, so Defcon_5 sends 30 and Defcon_0 sends 2.
                    case HealthCondition.Defcon_5:
                        intraInterval = Convert.ToInt32(Math.Round(15.0 * numOfFrames));
                        break;
                    case HealthCondition.Defcon_4:
                        intraInterval = Convert.ToInt32(Math.Round(10.0 * numOfFrames));
                        break;
                    case HealthCondition.Defcon_3:
                        intraInterval = Convert.ToInt32(Math.Round(8.0 * numOfFrames));
                        break;
                    case HealthCondition.Defcon_2:
                        intraInterval = Convert.ToInt32(Math.Round(6.0 * numOfFrames));
                        break;
                    case HealthCondition.Defcon_1:
                        intraInterval = Convert.ToInt32(Math.Round(4.0 * numOfFrames));
                        break;
                    case HealthCondition.Defcon_0:
                        intraInterval = Convert.ToInt32(Math.Round(1.0 * numOfFrames));
                        break;

                }
            }

            return intraInterval;
        }

        /// <summary>
        /// Scales the configured bit rate down in steps. For example, 3,000,000 becomes 2,000,000
        /// at level 1, 600,000 at level 3 and 300,000 at levels 5 and 6. Integer division truncates
        /// the result.
        /// </summary>
        private Int32 GetComputedBitRate(HealthConditionType type, HealthCondition condition)
        {
            // All steps use integer arithmetic. Even at the largest configured range, 60,000,000 ×
            // 2 stays well within Int32.
            Int32 result = BitRate;
            Int32 bitRate = result;
            // Only the OverHeat_n cases are matched, even when the type is NetworkOverload. Any
            // other condition value leaves the bit rate unchanged.
            if (type == HealthConditionType.Temperature || type == HealthConditionType.NetworkOverload)
            {
                // For 3,000,000: Defcon_5 gives 2,000,000, Defcon_4 1,000,000, Defcon_3 600,000,
                // Defcon_2 400,000, and Defcon_1 and Defcon_0 300,000.
                switch (condition)
                {
                    case HealthCondition.Defcon_5:
                        bitRate = ((result * 2) / 3);
                        break;
                    case HealthCondition.Defcon_4:
                        bitRate = (result / 3);
                        break;
                    case HealthCondition.Defcon_3:
                        bitRate = (result / 5);
                        break;
                    case HealthCondition.Defcon_2:
                        bitRate = ((result * 2) / 15);
                        break;
                    case HealthCondition.Defcon_1:
                        bitRate = (result / 10);
                        break;
                    case HealthCondition.Defcon_0:
                        bitRate = (result / 10);
                        break;
                }
            }

            return bitRate;
        }

        /// <summary>
        /// Returns the skip rate to send. OverHeat is checked before NetworkOverload, so a list
        /// containing both uses only the optimal-rate path.
        /// </summary>
        private Int32 GetComputedSkipRate(List<HealthConditionType> types)
        {
            // A source that reads as disabled keeps its configured skip rate, whatever the health
            // levels.
            int skipRate = SkipRate;
            if (Enabled == false)
            {
                return skipRate;
            }

            Int32 settingValue = skipRate;

            if (types.Contains(HealthConditionType.Temperature))
            {
                // The referenced input must implement IManagedVideoAttribute. A null optimal rate
                // keeps the configured skip rate.
                var config = ((IManagedVideoAttribute)m_base.ReferencedVideoInput()).GetOptimalVideoRate();
                if (config != null)
                {
                    // FrameRateToApply is indexed by the one-based source index, so
                    // VideoSourceIndex must be at least 1.
                    double frameRate = config.FrameRateToApply[(int)VideoSourceIndex - 1];
                    // Skip rate is the capture rate divided by the target fps, rounded half away
                    // from zero. For example, 30 / 8 = 3.75 gives 4. A non-positive target keeps
                    // the configured skip rate.
                    if (frameRate > 0)
                        settingValue = Convert.ToInt32(Math.Round(config.VideoRateToApply.CaptureRate * (1.0 / frameRate), MidpointRounding.AwayFromZero));
                }
            }
            else if (types.Contains(HealthConditionType.NetworkOverload))
            {
                // The network level is read again here rather than taken from the caller, so a
                // change between the two reads is picked up.
                HealthCondition networkOverload = HealthCheckManager.GetInstance().CurrentHealthCondition(HealthConditionType.NetworkOverload);
                switch (networkOverload)
                {
                    // Network overload multiplies the frame skip. For example, skip 1 at
                    // NetOverload_3 becomes 6.
                    case HealthCondition.Defcon_5: settingValue = skipRate * 2; break;
                    case HealthCondition.Defcon_4: settingValue = skipRate * 4; break;
                    case HealthCondition.Defcon_3: settingValue = skipRate * 6; break;
                    case HealthCondition.Defcon_2: settingValue = skipRate * 8; break;
                    // Defcon_0 and Nothreat match no case, so the configured skip rate is kept.
                    case HealthCondition.Defcon_1: settingValue = skipRate * 15; break;
                }
            }

            return settingValue;
        }

        /// <summary>
        /// Scales MJPEG quality by the level read for the given condition type. For example, 80 at
        /// OverHeat_2 becomes 56 and at OverHeat_6 becomes 20. Math.Round uses banker's rounding
        /// here.
        /// </summary>
        private Int32 GetComputedQuality(HealthConditionType type)
        {
            // A disabled source keeps its configured quality.
            int quality = Quality;
            if (Enabled == false)
            {
                return quality;
            }

            Int32 retQuality = quality;
            // The level is read for the type given, so passing NetworkOverload scales by the
            // network level using the same table.
            HealthCondition overHeatLevel = HealthCheckManager.GetInstance().CurrentHealthCondition(type);
            switch (overHeatLevel)
            {
                case HealthCondition.Defcon_5:
                    retQuality = Convert.ToInt32(Math.Round(quality * 0.8));
                    break;
                case HealthCondition.Defcon_4:
                    retQuality = Convert.ToInt32(Math.Round(quality * 0.7));
                    break;
                case HealthCondition.Defcon_3:
                    retQuality = Convert.ToInt32(Math.Round(quality * 0.6));
                    break;
                case HealthCondition.Defcon_2:
                    retQuality = Convert.ToInt32(Math.Round(quality * 0.5));
                    break;
                case HealthCondition.Defcon_1:
                    retQuality = Convert.ToInt32(Math.Round(quality * 0.4));
                    break;
                case HealthCondition.Defcon_0:
                    // Quarter quality at the lowest level. 50 gives 12.5, which rounds to 12.
                    retQuality = Convert.ToInt32(Math.Round(quality * 0.25));
                    break;
            }

            return retQuality;
        }

        /// <summary>
        /// Starts or stops streaming through config identifier 13. Returns false only when the call
        /// fails and the encoder reports at least one rejected entry.
        /// </summary>
        public bool StreamRequest(bool Enable)
        {
            bool bHasBeenParsed = true;

            // The list carries the single stream-request entry, set to 1 to start and 0 to stop.
            VariantList lConfigList = new VariantList();

            lConfigList.Insert((uint)(Enable ? 1 : 0), (uint)MediaProviderRpcEncoderConfig.STREAM_REQUEST);
            // Check if there is a least one prop to configure
            if (lConfigList.Count == 0)
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_MODULE_MEDIA, TraceLevel.TRACE_LEVEL_WARNING, "PushConfigToDestination: no config to send");
            }

            // Send massive ConfigSetInfo
            IntPtr pConfigList = IntPtr.Zero;

            IVideoInput vin = m_base.ReferencedVideoInput();

            IntPtr pInputList;
            lConfigList.SerializeToUnmanaged(out pInputList);
            // The native call returns the rejected entries through pConfigList, which is read
            // before both streams are released.
            int ret = LibWrap.VideoInputManagerConfigureEncoder(vin.RemoteCpu.BoardId, vin.RemoteCpu.CpuId, vin.BoardInput, this.EncoderNo, pInputList, ref pConfigList);
            VariantList invalidConfig = new VariantList();
            if (IntPtr.Zero != pConfigList) { invalidConfig.DeserializeFromUnmanaged(pConfigList); }
            if (pInputList != IntPtr.Zero) { LibWrap.VariantListReleaseStream(pInputList); }
            if (pConfigList != IntPtr.Zero) { LibWrap.VariantListReleaseStream(pConfigList); }
            if (ret != 0)
            {
                // check if some parameters has not been writen
                bHasBeenParsed = (invalidConfig.Count < 1);
            }

            return bHasBeenParsed;
        }

        /// <summary>
        /// Asks the encoder for an immediate I-frame. It refuses when the inter-CPU link is down on
        /// a multi-CPU system, or when the board is not alive. Exceptions are logged and reported
        /// as false.
        /// </summary>
        public bool RequestIFrame()
        {
            bool bRetVal = false;
            try
            {
                // The board of the remote CPU is used for the checks and in the log messages.
                BoardInfoBoard brd = this.m_base.ReferencedVideoInput().RemoteCpu.BoardId;
                if (m_SystemService == null)
                {
                    // The service is fetched once and reused by later calls.
                    m_SystemService = (ISystemService)ServiceManager.GetInstance().GetService("SystemService");
                }
                // if the receiver is ICC and the ICC link is down, don't request for I-Frame
                if ((m_SystemService.IsIccNetworkConnected() == false) && (false == BoardInfoWrapper.IsSingleCpu()))
                {
                    IonLogger.GetInstance().Log(TraceModule.TRACE_MODULE_MEDIA, TraceLevel.TRACE_LEVEL_WARNING, "Request I-Frame refused for board {0}, because the network is not connected", (int)brd);
                    return false; 
                }
                    
                // if the board is disabled or in ICC fault, don't request I-Frame 
                if (false == CpuManager.GetInstance().IsAlive((int)brd))
                {
                    IonLogger.GetInstance().Log(TraceModule.TRACE_MODULE_MEDIA, TraceLevel.TRACE_LEVEL_WARNING, "Request I-Frame refused, because the board {0} is not alive", (int)brd);   
                    return false; 
                }

                // A return of 0 from the native call counts as success. Any other value is logged
                // with the stream's Uri.
                if (LibWrap.VideoInputManagerRequestIFrame(m_base.ReferencedVideoInput().RemoteCpu.BoardId, m_base.ReferencedVideoInput().RemoteCpu.CpuId, this.m_base.ReferencedVideoInput().BoardInput, this.EncoderNo) == 0)
                {
                    bRetVal = true;
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.TRACE_MODULE_MEDIA, TraceLevel.TRACE_LEVEL_WARNING, "Failed to request I-Frame to \"{0}\"", this.Uri);
                }
            }
            catch
            {
                // Any exception is logged through m_Logger, and the method returns false.
                m_Logger.Log(TraceModule.TRACE_MODULE_MEDIA, TraceLevel.TRACE_LEVEL_ERROR, "Exception caught while requesting I-Frame to \"" + this.Uri + "\"");
            }
            return bRetVal;
        }

        public byte[] RequestJpeg()
        {
            // Always returns null. No JPEG is captured here.
            byte[] BufferArrayBytes = null;

            return (BufferArrayBytes);
        }

        /// <summary>
        /// Leaves the list unchanged. This source adds no statistics.
        /// </summary>
        public void GetSourceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        /// <summary>
        /// Health-condition changes resend only the settings that the degradation logic modifies.
        /// An event flagged "overheat" = true is ignored here.
        /// </summary>
        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            // The type and the old and new conditions are not read. SetConfigToDestination reads
            // the current levels itself.
            bool bOverHeatValue = false;
            if ((args["overheat"] != null))
            {
                bOverHeatValue = Convert.ToBoolean(args["overheat"]);
            }

            if (!bOverHeatValue)
            {
                PropertyNameList propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SkipRate");
                propNameList.AddPropertyName("BitRate");
                propNameList.AddPropertyName("IntraInterval");
                propNameList.AddPropertyName("Resolution");
                propNameList.AddPropertyName("Quality");
                // Goes through the normal send path, so an absent or external source sends
                // nothing, and an unchanged resolution is not resent.
                SetConfigToDestination(propNameList);
            }
        }

        internal static void UpdateDefaultValues(VideoSourceConfiguration cfg, BoardInfoBoardType boardType, BoardInfoProductId product, BoardInfoBoardFamily boardFamily, BoardInfoOemId oem, IonVersion boardVer, IVideoInput vin, uint videoSourceIndex)
        {
            // SystemService supplies the default multicast TTL for new configurations.
            SystemService systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;

            // A stored type "h264" at index 1 gives the custom name "H264 #1" on most boards.
            String type = Convert.ToString(cfg["VideoSourceType"]);

            // The index is written before ForceValues, which reads it back.
            cfg["VideoSourceIndex"] = videoSourceIndex;
            // Special cases
            switch (boardType)
            {
                case BoardInfoBoardType.mg3500:
                case BoardInfoBoardType.mg3600:
                case BoardInfoBoardType.mg2500:
                    // mg3500, mg3600 and mg2500 name streams by profile number instead, for
                    // example "Profile 2".
                    cfg["CustomName"] = $"Profile {videoSourceIndex}";
                    break;
                default:
                    cfg["CustomName"] = type.ToUpper() + " #" + videoSourceIndex.ToString();
                    break;
            }
            cfg["MulticastTTL"] = systemService.MulticastTTL;

            // ForceValues runs last, so its board corrections override any defaults set above.
            ForceValues(cfg, boardType, boardFamily, boardVer);
        }

        /// <summary>
        /// Applies board-specific corrections to a stored configuration. It is also called after
        /// default values are set.
        /// </summary>
        internal static void ForceValues(VideoSourceConfiguration cfg, BoardInfoBoardType boardType, BoardInfoBoardFamily boardFamily, IonVersion boardVer)
        {
            // Special cases
            String type = Convert.ToString(cfg["VideoSourceType"]);
            // Reads back the index written by UpdateDefaultValues, or the stored index when called
            // on its own.
            uint videoSourceIndex = Convert.ToUInt32(cfg["VideoSourceIndex"]);
            // Special on ETO3
            if (boardType == BoardInfoBoardType.mg3402 && boardVer.Revision == 2)
            {
                // On this revision, a second H.264 stream with a numeric resolution such as
                // "1280x960" is forced to "4CIF", matching its SD-only resolution list.
                if (type == Common.VideoSourceType.h264.ToString() && videoSourceIndex == 2 &&
                    Convert.ToString(cfg["Resolution"]).Contains("x"))
                {
                    cfg["Resolution"] = "4CIF";
                }
            }
            else if (boardType == BoardInfoBoardType.mg2501)
            {
                // On mg2501, the first H.264 stream is forced to 4CIF with VBR aggressiveness
                // disabled.
                if ((type == Common.VideoSourceType.h264.ToString()) && (videoSourceIndex == 1))
                {
                    cfg["Resolution"] = "4CIF";
                    cfg["VbrAggressiveness"] = "disabled";
                }
            }

            if (boardFamily == BoardInfoBoardFamily.Antares)
            {
                int intraInterval = Convert.ToInt32(cfg["IntraInterval"]);
                if (intraInterval == 0)
                {
                    // Antares rejects an intra interval of 0 (its minimum is 1), so a stored 0 is
                    // replaced by 90.
                    cfg["IntraInterval"] = 90;
                }

                // Special on ETO3
                string strResolution = Convert.ToString(cfg["Resolution"]);
                Common.VideoSourceType videoSourceType;
                // If the stored type does not parse, the enum default is used, and the MJPEG
                // correction below is skipped unless that default is mjpeg.
                Enum.TryParse<Common.VideoSourceType>(Convert.ToString(cfg["VideoSourceType"]), out videoSourceType);
                if (videoSourceType == Common.VideoSourceType.mjpeg &&
                    string.Compare(strResolution, "1920x1080") == 0)
                {
                    // Antares MJPEG uses 1920x1088 in place of 1920x1080, the same rule as in the
                    // resolution list.
                    cfg["Resolution"] = "1920x1088";
                }
            }
        }

        public void UpdateComponentName()
        {
            // Replaces the name built in the constructor from the input's ToString() with
            // FullName, "videoinput_<id>.<sub>".
            this.ComponentName = this.FullName;
        }

        /// <summary>
        /// Turns "(a,b,c,d);(e,f,g,h)" into eight doubles by stripping the outer brackets and
        /// joining the tuples with commas. Input containing whitespace would not parse, so callers
        /// pass the value with spaces removed. double.Parse uses the current culture.
        /// </summary>
        static double[] ConvertRoiStringToDoubleArray(string roiString)
        {
            const char beginningDelimeter = '(';
            const char endingDelimeter = ')';
            const string pointDelimeter = ");(";
            char[] paramDelimeter = { ',' };

            // "(0,0,0.5,0.5);(0.5,0.5,1,1)" loses its outer brackets, becomes
            // "0,0,0.5,0.5,0.5,0.5,1,1" after the replace, and splits into eight doubles.
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(roiString.Trim(new[] { beginningDelimeter, endingDelimeter }).Replace(pointDelimeter, ",").Split(paramDelimeter), double.Parse));
        }

        private void ProcessResolution(ref uint width, ref uint height)
        {
            // Width and height are derived from the current Resolution with the input's standard.
            // ResolutionWidth, ResolutionHeight and the unthrottled send path share this.
            string standard = this.m_base.ReferencedVideoInput().Standard;
            VideoHelper.GetNumericResolution(Resolution, standard, ref width, ref height);
        }

        /// <summary>
        /// Passes the referenced input's current deinterlacing, input selection, format,
        /// second-encoder selection and single-input flag, so the answer changes whenever those
        /// input settings change.
        /// </summary>
        private bool IsSourcePresent()
        {
            // interlacing constraints
            return IsSourcePresent(this.VideoSourceType, this.VideoSourceIndex, this.m_base.ReferencedVideoInput().BoardId, this.m_base.ReferencedVideoInput().Deinterlacing, this.m_base.ReferencedVideoInput().InputSelect, this.m_base.ReferencedVideoInput().DigitalInputFormat, this.m_base.ReferencedVideoInput().SecondEncoderSelect, this.m_base.ReferencedVideoInput().UseOnlyOneInput);
        }
    }
}
