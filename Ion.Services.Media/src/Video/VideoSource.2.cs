/*
 * Models one encoder stream of a video input as a DataObject. Its public properties carry
 * PropertyAttribute metadata that binds each one to a "#."-prefixed component attribute under the
 * "media" HTTP service and VideoInputManagerService, with access levels, size limits and value
 * bounds. Many attributes refer to sibling members by nameof: PossibleValues with
 * IsPossibleValuesDynamic names a string member that supplies the allowed values, and
 * IsAttributeActiveProperty names a bool method that gates the attribute. Every gating method here
 * returns true, and the constructor assigns nothing, so each get-only property keeps its type
 * default (null, 0 or false). The configuration, status and health-condition methods either return
 * constants or do nothing.
 */
namespace Ion.Services.Media.Video
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Ion.Common;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Point_to_Point;
    using Ion.Framework.Service;
    using Ion.Services.Core;
    using Ion.Services.Media.Common;
    using Ion.Services.Media.Data;

    /// <summary>
    /// Enabled and Dispose override DataObject members, so code that holds the object as a
    /// DataObject reaches these versions. Each method is marked NoInlining, so the JIT never
    /// inlines it and every call keeps its own frame in stack traces.
    /// </summary>
    public class VideoSource : DataObject, IVideoSource, IDisposable
    {
        /// <summary>
        /// The videoSourceBase argument is not stored anywhere. Base therefore reads null after
        /// construction, and every other get-only property keeps its default because none is
        /// assigned here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public VideoSource(VideoSourceBase videoSourceBase)
        {
        }

        /// <summary>
        /// Overrides DataObject.Dispose with an empty body. Disposing releases nothing held by this
        /// object, and calling it again has the same effect.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
        }

        /// <summary>
        /// Returns true for every instance, whatever the stored configuration is.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool IsH265()
        {
            return true;
        }

        /// <summary>
        /// Named by the Profile attribute as its IsAttributeActiveProperty. Because it returns
        /// true, that gate reports true for every source.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool IsH264()
        {
            return true;
        }

        /// <summary>
        /// Acts as the gate for the KeyFrameInterval, ManagedIntraInterval, IntraInterval and
        /// VbrAggressiveness attributes. It returns true, so all four gates report true.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool IsH26x()
        {
            return true;
        }

        /// <summary>
        /// Acts as the gate for ManagedQuality, Quality, MultipartCompliant and both multipart
        /// boundary strings. Its constant true result applies to all five.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool IsMjpeg()
        {
            return true;
        }

        /// <summary>
        /// Returns true in every case, independent of any property value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool IsManagedAttribute()
        {
            return true;
        }

        /// <summary>
        /// Typed as the IVideoSourceBase interface while the constructor takes the concrete
        /// VideoSourceBase. With no assignment, it reads null.
        /// </summary>
        public IVideoSourceBase Base { get; }

        public int EncoderNo { get; }

        public int VideoInputUniqueId { get; }

        /// <summary>
        /// IsPublic and IsExportable are false and both access levels are Internal. As an
        /// unassigned get-only int, the property reads 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videoinputid", IsPublic = false, IsExportable = false,  WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int VideoInputId { get; }

        public uint StreamManagerStreamId { get; }

        [PropertyAttribute(ComponentAttributeName = "#.name", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string FullName { get; }

        /// <summary>
        /// Has no PropertyAttribute, so no component attribute name is bound to it. It is a plain
        /// settable flag that starts as false.
        /// </summary>
        public bool FtpJpegMode { get; set; }

        /// <summary>
        /// MaxSize 1024 limits the "#.rtspabsolutepath" value. Only ReadAccess is given, and the
        /// property has no setter.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rtspabsolutepath", IsExportable = false, MaxSize = 1024, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string Uri { get; }

        /// <summary>
        /// Overrides the base Enabled with an auto-property, so reads return the last value set on
        /// this object, and false before any set.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public override bool Enabled { get; set; }

        /// <summary>
        /// Marked ReadOnly with logged-in read scope. It has no setter, so it reads null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.managedresolution", ReadOnly = true, ReadAccess = PropertyAccessLevel.scopeLoggedIn, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string ManagedResolution { get; }

        /// <summary>
        /// Private, with a NoInlining getter and no initializer, so it yields null.
        /// </summary>
        private string ResolutionPossibleValuesBaseString { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Its allowed values are taken from ResolutionPossibleValues by name, and that getter
        /// returns null. The setter stores any string without comparing it to a list.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.resolution", PossibleValues = nameof(ResolutionPossibleValues), IsPossibleValuesDynamic = true, ReadAccess = PropertyAccessLevel.scopeLoggedIn, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string Resolution { get; set; }

        /// <summary>
        /// Has an empty body, so calling it changes no state and raises nothing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RefreshSkiprateEvent()
        {
        }

        /// <summary>
        /// Referenced by name from the Resolution attribute. It returns null for every instance.
        /// </summary>
        public string ResolutionPossibleValues
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Holds its own value, separate from the Resolution string. Because nothing assigns it, it
        /// reads 0, and the same applies to ResolutionHeight.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.resolutionwidth", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public uint ResolutionWidth { get; }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionheight", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public uint ResolutionHeight { get; }

        /// <summary>
        /// The X and Y position values are unsigned and internal-only. Both read 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videopositionx", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public uint VideoPositionX { get; }

        [PropertyAttribute(ComponentAttributeName = "#.videopositiony", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public uint VideoPositionY { get; }

        /// <summary>
        /// As an unassigned enum property, it reads the StreamingMode value whose underlying number
        /// is 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rtptransporttype", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public Ion.Services.Media.Common.StreamingMode RtpTransport { get; }

        /// <summary>
        /// Two PropertyAttribute entries map both the unicast and the multicast "enabled" attribute
        /// names onto this one bool. Applying the attribute twice compiles only because
        /// PropertyAttribute allows multiple use.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rtpunicasttransportenabled", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        [PropertyAttribute(ComponentAttributeName = "#.rtpmulticasttransportenabled", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public bool RtpTransportEnabled { get; }

        /// <summary>
        /// Supplies the allowed values for SkipRate by name. The getter is NoInlining, and the
        /// property has no initializer, so it returns null.
        /// </summary>
        public string SkipRateRange { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// The setter does no range check, so any int, including a negative one, is stored as
        /// given.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.skiprate", PossibleValues = nameof(SkipRateRange), IsPossibleValuesDynamic = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int SkipRate { get; set; }

        /// <summary>
        /// ReadOnly, with no WriteAccess listed. The double reads 0.0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sourceframerate", ReadOnly = true, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public double SourceFrameRate { get; }

        /// <summary>
        /// Read-only with Internal access. Like the other Managed* properties, it has no setter
        /// here, so it reads 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.managedskiprate", ReadOnly = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int ManagedSkipRate { get; }

        /// <summary>
        /// The only frame-rate attribute that is both public and read-only. Its unit is "fps", and
        /// it reads 0.0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.managedframerate", ReadOnly = true, IsPublic = true, IsExportable = false, MeasuringUnit = "fps", WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.scopeLoggedIn, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public double ManagedFrameRate { get; }

        /// <summary>
        /// Its possible values come from FrameRateList, which is itself bound to "#.frameratelist".
        /// One bound attribute thus feeds the allowed list of another.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.framerate", PossibleValues = nameof(FrameRateList), IsPossibleValuesDynamic = true, IsPublic = true, IsExportable = false, MeasuringUnit = "fps", ReadAccess = PropertyAccessLevel.scopeLoggedIn, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public double FrameRate { get; set; }

        /// <summary>
        /// As an unassigned string, it is null. FrameRate therefore receives a null list source.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.frameratelist", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string FrameRateList { get; }

        /// <summary>
        /// MinBitrate and MaxBitrate both read 0. BitrateRange is a separate getter and does not
        /// derive its value from them.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.minbitrate", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int MinBitrate { get; }

        [PropertyAttribute(ComponentAttributeName = "#.maxbitrate", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int MaxBitrate { get; }

        [PropertyAttribute(ComponentAttributeName = "#.resolutionlist", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string ResolutionList { get; }

        /// <summary>
        /// Gated by IsMjpeg and ReadOnly. It reads 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.managedquality", ReadOnly = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsMjpeg))]
        public int ManagedQuality { get; }

        /// <summary>
        /// MinValue 0 and MaxValue 100 exist only as attribute metadata. The auto-property setter
        /// stores a value such as 150 without checking it.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.quality", MinValue = 0, MaxValue = 100, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsMjpeg))]
        public int Quality { get; set; }

        /// <summary>
        /// Gates MinQp and MaxQp, and it returns true for every instance.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool QpAvailable()
        {
            return true;
        }

        /// <summary>
        /// The attribute bounds are 16 to 51. MinQp and MaxQp are independent setters, so nothing
        /// here keeps MinQp at or below MaxQp. Setting MinQp = 40 and MaxQp = 20 stores both.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.minqp", MinValue = 16, MaxValue = 51, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(QpAvailable))]
        public int MinQp { get; set; }

        /// <summary>
        /// Shares the 16 to 51 metadata bounds and the QpAvailable gate with MinQp.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.maxqp", MinValue = 16, MaxValue = 51, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(QpAvailable))]
        public int MaxQp { get; set; }

        /// <summary>
        /// ReadOnly with logged-in read scope. It reads 0 because it has no setter.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.managedbitrate", ReadOnly = true, ReadAccess = PropertyAccessLevel.scopeLoggedIn, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int ManagedBitRate { get; }

        /// <summary>
        /// Its allowed values come from BitrateRange by name. The setter stores any int as given.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.bitrate", PossibleValues = nameof(BitrateRange), IsPossibleValuesDynamic = true, ReadAccess = PropertyAccessLevel.scopeLoggedIn, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int BitRate { get; set; }

        /// <summary>
        /// Public with a NoInlining getter and no initializer, so it returns null.
        /// </summary>
        public string BitrateRange { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Its allowed values come from the private RateControlPossibleValues. nameof can name a
        /// private member of the same class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ratecontrol", PossibleValues = nameof(RateControlPossibleValues), IsPossibleValuesDynamic = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string RateControl { get; set; }

        /// <summary>
        /// Private and never assigned, so it returns null.
        /// </summary>
        private string RateControlPossibleValues { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// MinValue 33 and MaxValue 1000000 appear only in metadata, and the attribute is gated by
        /// IsH26x. The setter checks neither bound, so 0 is stored as given.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.keyframeinterval", MinValue = 33,  MaxValue = 1000000, IsPublic = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsH26x))]
        public int KeyFrameInterval { get; set; }

        /// <summary>
        /// Read-only and gated by IsH26x. It reads 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.managedintrainterval", ReadOnly = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsH26x))]
        public int ManagedIntraInterval { get; }

        /// <summary>
        /// Its unit is "frame", and its allowed values come from IntraIntervalRange, which returns
        /// null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.intrainterval", PossibleValues = nameof(IntraIntervalRange), IsPossibleValuesDynamic = true, MeasuringUnit = "frame", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsH26x))]
        public int IntraInterval { get; set; }

        /// <summary>
        /// Has no initializer or setter, so it returns null.
        /// </summary>
        public string IntraIntervalRange { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; }


        /// <summary>
        /// Unlike most list-bound attributes here, PossibleValues is a fixed literal of five
        /// comma-separated entries, with no IsPossibleValuesDynamic and no
        /// IsAttributeActiveProperty. The setter still accepts any string.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.gopstructure", PossibleValues = "I,IP,IBP,IBBP,IBBrBP", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string GopStructure { get; set; }

        /// <summary>
        /// Also uses a fixed literal list, this one with four entries and no activity gate.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.frameformat", PossibleValues = "FRAME,FIELD,PAFF,MBAFF", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string FrameFormat { get; set; }

        /// <summary>
        /// Gated by IsH26x. Its allowed values come from the private
        /// VbrAggressivenessPossibleValues.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.vbraggressiveness", PossibleValues = nameof(VbrAggressivenessPossibleValues), IsPossibleValuesDynamic = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsH26x))]
        public string VbrAggressiveness { get; set; }

        /// <summary>
        /// Private and never assigned, so it returns null.
        /// </summary>
        private string VbrAggressivenessPossibleValues { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// The only attribute gated by IsH264. Its list comes from ProfilePossibleValues, declared
        /// just below StreamPresent.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.profile", PossibleValues = nameof(ProfilePossibleValues), IsPossibleValuesDynamic = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsH264))]
        public string Profile { get; set; }

        /// <summary>
        /// Public, read-only and get-only, so it reads false. It is separate from the settable
        /// SourcePresent and from both IsSourcePresent methods.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.streampresent", IsPublic = true, IsExportable = false, ReadOnly = true, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public bool StreamPresent { get; }

        /// <summary>
        /// Returns null because nothing assigns it.
        /// </summary>
        private string ProfilePossibleValues { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Gated by AlwaysOnAvailable, which returns true. The bool starts false until it is set.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.alwayson", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(AlwaysOnAvailable))]
        public bool AlwaysOn { get; set; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AlwaysOnAvailable()
        {
            return true;
        }

        /// <summary>
        /// Gated by Mg3500EncFeatureAvailable and shares that gate with LowLatency.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.motionbitmapenable", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(Mg3500EncFeatureAvailable))]
        public bool MotionBitMapEnable { get; set; }

        /// <summary>
        /// Returns true, so the gate on MotionBitMapEnable and LowLatency reports true for every
        /// source.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool Mg3500EncFeatureAvailable()
        {
            return true;
        }

        [PropertyAttribute(ComponentAttributeName = "#.lowlatency", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(Mg3500EncFeatureAvailable))]
        public bool LowLatency { get; set; }

        /// <summary>
        /// Get-only and internal-only, so it reads null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.connectiontype", IsPublic = false, IsExportable = false, WriteAccess = PropertyAccessLevel.Internal, ReadAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string VideoSourceConnectionType { get; }

        /// <summary>
        /// The only attribute in the class that sets IsExportable = true. The property is virtual,
        /// so a subclass can replace both its getter and its setter.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastauto", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, IsExportable = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual bool MulticastAuto { get; set; }

        [PropertyAttribute(ComponentAttributeName = "#.multicastipaddress", IsExportable = false, MaxSize = 15, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string MulticastIPAddress { get; set; }

        /// <summary>
        /// MaxSize 39 matches the longest uncompressed IPv6 text: 8 groups of 4 hex digits plus 7
        /// colons. This attribute sets only the name and size and gives no service or access
        /// fields, unlike its siblings.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastipv6address", MaxSize = 39)]
        public string MulticastIPv6Address { get; set; }

        /// <summary>
        /// The bounds 1 to 65535 cover the valid non-zero UDP and TCP port numbers. They are only
        /// metadata, so the default stored value is 0, which is outside that range.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastport", IsExportable = false, MinValue = 1, MaxValue = 65535, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int MulticastPort { get; set; }

        /// <summary>
        /// Has an empty body, so MulticastPort keeps whatever value was last set.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RefreshMulticastPort()
        {
        }

        /// <summary>
        /// No MinValue or MaxValue is declared, so any int is accepted.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastttl", IsPublic = false, IsExportable = false, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int MulticastTTL { get; set; }

        /// <summary>
        /// This flag and the two boundary strings below are all gated by IsMjpeg.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multipartcompliant", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsMjpeg))]
        public bool MultipartCompliant { get; set; }

        /// <summary>
        /// MaxSize 32 limits the boundary string. The member name is used exactly as spelled.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multipartheaderboundry", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsMjpeg), MaxSize = 32)]
        public string MultipartHeaderBoundry { get; set; }

        [PropertyAttribute(ComponentAttributeName = "#.multipartbodyboundry", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = nameof(IsMjpeg), MaxSize = 32)]
        public string MultipartBodyBoundry { get; set; }

        /// <summary>
        /// MaxSize 32. The attribute has no activity gate, so the name applies whatever the codec
        /// is.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.customname", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string CustomName { get; set; }

        /// <summary>
        /// The only attribute in the class with IsRebootRequired = true. Its allowed values come
        /// from VideoSourceTypePossibleValues, which returns null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videosourcetype", PossibleValues = nameof(VideoSourceTypePossibleValues), IsPossibleValuesDynamic = true, ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsRebootRequired = true)]
        public VideoSourceType VideoSourceType { get; set; }

        /// <summary>
        /// Public, and referenced by name from the VideoSourceType attribute. It returns null in
        /// every case.
        /// </summary>
        public string VideoSourceTypePossibleValues
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Settable and unsigned, so negative indexes cannot be stored. It is passed separately to
        /// the static IsSourcePresent and to UpdateDefaultValues.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videosourceindex", ReadAccess = PropertyAccessLevel.Internal, WriteAccess = PropertyAccessLevel.Internal, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public uint VideoSourceIndex { get; set; }

        /// <summary>
        /// Has no attribute binding. No method in this class reads or writes it.
        /// </summary>
        public bool SourcePresent { get; set; }

        /// <summary>
        /// ClientUri and SubComponentName are get-only and unassigned, so both read null.
        /// </summary>
        public string ClientUri { get; }

        public string SubComponentName { get; }

        /// <summary>
        /// This static overload and the private parameterless instance IsSourcePresent share a name
        /// but have different signatures. This one returns true for any combination of its eight
        /// arguments, including null strings.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsSourcePresent(VideoSourceType Source, uint videoSourceIndex, int BoardId, string Deinterlacing, string InputSelect, string InputFormat, string SecondEncoder, bool UseOnlyOneInput)
        {
            return true;
        }

        /// <summary>
        /// Returns null. String concatenation or interpolation with an instance therefore adds an
        /// empty string, while a direct ToString() call yields null.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }

        /// <summary>
        /// Virtual, so subclasses can override it. The shown body ignores propNameList and changes
        /// no property.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Takes the dictionary by ref, which would let it replace the caller's instance. The empty
        /// body leaves both the reference and its contents unchanged.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void GetStatusFromDestination(ref Dictionary<MediaProviderRpcEncoderStatus, object> ValuesList)
        {
        }

        /// <summary>
        /// Ignores propNameList and sends nothing, so property values stay only in this object.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Returns null for every combination of health-condition type and condition.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private string GetComputedResolution(HealthConditionType type, HealthCondition condition)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 whatever the type and condition are.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private int GetComputedIntraInterval(HealthConditionType type, HealthCondition condition)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 for every input.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private int GetComputedBitRate(HealthConditionType type, HealthCondition condition)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 whether the list is empty, null or full.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private int GetComputedSkipRate(List<HealthConditionType> types)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 for every HealthConditionType.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private int GetComputedQuality(HealthConditionType type)
        {
            return 0;
        }

        /// <summary>
        /// Returns true whether Enable is true or false, so callers cannot tell a start from a stop
        /// by the result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool StreamRequest(bool Enable)
        {
            return true;
        }

        /// <summary>
        /// Returns true on every call.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool RequestIFrame()
        {
            return true;
        }

        /// <summary>
        /// Returns null rather than an empty array, so callers must check for null before reading
        /// Length.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public byte[] RequestJpeg()
        {
            return null;
        }

        /// <summary>
        /// Leaves seList unchanged and ignores pathBase, so no statistics are added.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void GetSourceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        /// <summary>
        /// Has an empty body. Neither condition argument nor args affects any state.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
        }

        /// <summary>
        /// Static and internal. The empty body leaves cfg unchanged for every board, product,
        /// family, OEM, version, input and index.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void UpdateDefaultValues(VideoSourceConfiguration cfg, BoardInfoBoardType boardType, BoardInfoProductId product, BoardInfoBoardFamily boardFamily, BoardInfoOemId oem, IonVersion boardVer, IVideoInput vin, uint videoSourceIndex)
        {
        }

        /// <summary>
        /// Takes the same inputs as UpdateDefaultValues except videoSourceIndex. It also leaves cfg
        /// unchanged.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void ForceValues(VideoSourceConfiguration cfg, BoardInfoBoardType boardType, BoardInfoProductId product, BoardInfoBoardFamily boardFamily, BoardInfoOemId oem, IonVersion boardVer, IVideoInput vin)
        {
        }

        /// <summary>
        /// Has an empty body, so FullName and the other name properties keep their defaults.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void UpdateComponentName()
        {
        }

        /// <summary>
        /// Returns true even when Resolution is null or empty.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool IsCurrentResolutionValid()
        {
            return true;
        }

        /// <summary>
        /// Takes width and height by ref but writes neither, so the caller's values come back
        /// unchanged.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ProcessResolution(ref uint width, ref uint height)
        {
        }

        /// <summary>
        /// This parameterless instance overload returns true and does not read SourcePresent or
        /// StreamPresent.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool IsSourcePresent()
        {
            return true;
        }

        /// <summary>
        /// Has an empty body, so no status property changes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void RefreshStatus()
        {
        }

        /// <summary>
        /// Returns true for any connection argument, including null.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool IsConnectionForSource(IP2PMediaInputConnection c)
        {
            return true;
        }
    }
}
