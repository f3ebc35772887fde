/*
 * Holds the settings of one media source, by default an ONVIF camera, as attribute-described
 * properties, and binds it to camera profiles through the client that OnvifManager returns for
 * this instance. Initialize fills in defaults. Bind, which ValidateConfiguration also runs, takes
 * one of two paths: when ProfilesManaged is true it creates and saves its own SD profile and an
 * optional HD profile; otherwise it looks up an existing profile by ProfileToken. Unbind deletes
 * those profiles and clears the profile fields. IsBound, SDProfileToken and the stream-detail
 * properties read the same fields, so they reflect the last Bind or Unbind. The Test* methods
 * probe SourceUri over RTSP, RTP or HTTP and map the result to a status string.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Media.Protocol;
using Ion.OnVif;
using Ion.OnVif.Client;

namespace Ion.Services.Media.Common
{
  public partial class DataSource : DataObject, IDataSourceOnvif, IDataSource, IDataSourceRtsp, IDataSourceRtp,
    IDataSourceHttp, IDataSourceImageCarousel, IDataSourceWebContent, IDataSourceVideoFile, ICloudDataSource,
    IDeviceInfo
  {
    /// <summary>
    /// Name given to the profile that ConfigureSDProfile creates on the camera when no SD profile
    /// is held yet.
    /// </summary>
    private static readonly string c_SDProfileName =
      "ION_ManagedSDProfile";

    /// <summary>
    /// Name given to the profile that ConfigureHDProfile creates on the camera for a managed HD
    /// stream.
    /// </summary>
    private static readonly string c_HDProfileName =
      "ION_ManagedHDProfile";

    /// <summary>
    /// Set to the ONVIF default in Initialize and exposed read-only through ProtocolVersion.
    /// </summary>
    private string m_ProtocolVersion;

    /// <summary>
    /// Backs CameraConnectionStatus; UpdateStatus sets it to Failed when the camera is offline.
    /// </summary>
    private OnvifConnectionStatus m_CameraConnectionStatus;
    
    /// <summary>
    /// Resets connection, credential, transport, multicast, carousel and decoding settings to their
    /// defaults, with both RTSP and stream transport set to TCP. Name, SourceUri and the profile
    /// tokens are left as they are. The source type is set to "Onvif", so a fresh object is treated
    /// as an ONVIF camera until DataType is changed.
    /// </summary>
    private void Initialize()
    {

       Host = DeviceListDefaults.GetHostNameAndIPAddress();
       HttpPort = HttpPortDefaults.DefaultPort;
       StreamingPort = StreamingPortPort.DefaultPort;
       Username = UsernameDefaults.GetDefaultUsername();
       Password = PasswordDefaults.DefaultValue;

       m_ProtocolVersion = OnvifDefaults.c_DefaultVersion;
       EventProtocolVersion = OnvifDefaults.c_DefaultEventVersion;
       DataType = "Onvif";

       RtspStreamMode = RtspStreamModeHelper.Option.TCP;
       StreamMode = StreamModeHelper.Option.TCP;

       StreamMulticastGroup = DefaultMulticastGroup;
       StreamMulticastSource = DefaultMulticastSource;
       StreamPort = StreamPortPortDefaults.DefaultPort;

       ImageCarouselInterval = ImageCarouselIntervalDefaults.DefaultValue;
       StretchCarouselImages = StretchCarouselImagesDefaults.DefaultValue;

       DecodingPriority = DecodingPriorityDefaults.DefaultValue;
    }
    

    [Property(
      ComponentAttributeName = "#.name",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 32,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string Name { get; set; }

    [Property(
      ComponentAttributeName = "#.enabled",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public override bool Enabled { get; set; }

    /// <summary>
    /// When IsPossibleValuesDynamic is true, PossibleValues holds the name of a member that
    /// supplies the list, here DataTypePossibleValues below. Entries such as DecodingPriority
    /// instead give a literal comma-separated list.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.datatype",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      PossibleValues = "DataTypePossibleValues",
      IsPossibleValuesDynamic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string DataType { get; set; }
    private string DataTypePossibleValues => DataTypeHelper.Type.GetPossibleValues();
    
    [Property(
      ComponentAttributeName = "#.sourceuri",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SourceUri { get; set; }

    [Property(
      ComponentAttributeName = "#.sourceconnectionstatus",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      RaiseConfigChanged = false,
      PossibleValues = "SourceConnectionStatusPossibleValues",
      IsPossibleValuesDynamic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SourceConnectionStatus { get; set; }
    private string SourceConnectionStatusPossibleValues => SourceConnectionStatusHelper.Option.GetPossibleValues();

    [Property(
      ComponentAttributeName = "#.username",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 32,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string Username { get; set; }

    /// <summary>
    /// Marked in its attribute as a password and as not exportable. It is still combined in plain
    /// form with Username when ConfigureSelectedProfiles builds the cloud streaming info.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.password",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 32,
      IsPassword = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true,
      IsExportable = false
    )]
    public string Password { get; set; }

    [Property(
      ComponentAttributeName = "#.rtspstreammode",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      PossibleValues = "RtspStreamModePossibleValues",
      IsPossibleValuesDynamic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string RtspStreamMode { get; set; }
    private string RtspStreamModePossibleValues => RtspStreamModeHelper.Option.GetPossibleValues();
    
    [Property(
      ComponentAttributeName = "#.streammode",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      PossibleValues = "StreamModePossibleValues",
      IsPossibleValuesDynamic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string StreamMode { get; set; }
    private string StreamModePossibleValues => StreamModeHelper.Option.GetPossibleValues();

    [Property(
      ComponentAttributeName = "#.streammulticastgroup",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 16,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string StreamMulticastGroup { get; set; }

    [Property(
      ComponentAttributeName = "#.streammulticastsource",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 16,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string StreamMulticastSource { get; set; }

    [Property(
      ComponentAttributeName = "#.streamport",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MinValue = 1,
      MaxValue = 65535,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public int StreamPort { get; set; }

    [Property(
      ComponentAttributeName = "#.decodingpriority",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      PossibleValues = "1,2,3",
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public int DecodingPriority { get; set; }

    /// <summary>
    /// Attribute metadata only; no code here fills or reads the PTZ capabilities.
    /// ConfigureSDProfile and ConfigureHDProfile clear the PTZ configuration of the profiles they
    /// build.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.ptzcapabilities",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public DatasourcePtzCapabilities PtzCapabilities { get; set; }

    [Property(
      ComponentAttributeName = "#.ptzenabled",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public bool PtzEnabled { get; set; }

    [Property(
      ComponentAttributeName = "#.ptztoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      IsPublic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string PtzToken { get; set; }

   [Property(
      ComponentAttributeName = "#.imagecarousel",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 10240,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string ImageCarousel { get; set; }

    [Property(
      ComponentAttributeName = "#.imagecarouselinterval",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MinValue = 1,
      MaxValue = 60,
      MeasuringUnit = "sec",
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public int ImageCarouselInterval { get; set; }

    [Property(
      ComponentAttributeName = "#.stretchcarouselimages",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      IsPossibleValuesDynamic = false,
      PossibleValues = "true,false",
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public bool StretchCarouselImages { get; set; }

    /// <summary>
    /// The limit of 15 characters fits a dotted IPv4 address up to 255.255.255.255. Initialize
    /// fills it from the local host name and address lookup.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.host",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 15,
      IsPublic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string Host { get; set; }

    [Property(
      ComponentAttributeName = "#.httpport",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MinValue = 1,
      MaxValue = 65535,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public int HttpPort { get; set; }

    /// <summary>
    /// Used only when ProfilesManaged is false: Bind fetches this profile from the camera, and
    /// Unbind deletes it if the camera still lists it.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.profiletoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      IsPublic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string ProfileToken { get; set; }

    [Property(
      ComponentAttributeName = "#.cloudenabled",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public bool CloudEnabled { get; set; }
   
    [Property(
      ComponentAttributeName = "#.manufacturer",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      ReadOnly = true,
      MaxSize = 32,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string Manufacturer { get; }
    
    [Property(
      ComponentAttributeName = "#.model",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      ReadOnly = true,
      MaxSize = 32,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string Model { get; }
    
    [Property(
      ComponentAttributeName = "#.serialnumber",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      ReadOnly = true,
      MaxSize = 32,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SerialNumber { get; }
    
    [Property(
      ComponentAttributeName = "#.url",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      ReadOnly = true,
      MaxSize = 32,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string Url { get; }
    
    [Property(
      ComponentAttributeName = "#.streamingport",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MinValue = 1,
      MaxValue = 65535,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public int StreamingPort { get; set; }

    /// <summary>
    /// If set while profiles are managed, Bind uses this existing camera profile as HD instead of
    /// creating one. Unbind deletes the profile with this token whenever an HD profile is held.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.hdprofiletoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string HDProfileToken { get; set; }

    [Property(
      ComponentAttributeName = "#.hdvideosourcetoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string HDVideoSourceConfigurationToken { get; set; }

    [Property(
      ComponentAttributeName = "#.hdvideoencodertoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string HDVideoEncoderConfigurationToken { get; set; }

    [Property(
      ComponentAttributeName = "#.hdstreamingmode",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      PossibleValues = "StreamModePossibleValues",
      IsPossibleValuesDynamic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string HDStreamingMode { get; set; }

    /// <summary>
    /// Computed from the held SD profile rather than stored, so it stays null until
    /// ConfigureSDProfile succeeds and becomes null again after Unbind.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.sdprofiletoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      ReadOnly = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SDProfileToken => m_SDOnVifProfile?.ProfileToken;

    [Property(
      ComponentAttributeName = "#.sdvideosourcetoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SDVideoSourceConfigurationToken { get; set; }

    [Property(
      ComponentAttributeName = "#.sdvideoencodertoken",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      MaxSize = 1024,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SDVideoEncoderConfigurationToken { get; set; }

    [Property(
      ComponentAttributeName = "#.sdstreamingmode",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      PossibleValues = "StreamModePossibleValues",
      IsPossibleValuesDynamic = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SDStreamingMode { get; set; }

    /// <summary>
    /// Each read calls the camera for an RTSP unicast URI through GetStreamDetails. It yields null
    /// when no HD profile is held or when the call fails.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.hdstreamdetails",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      ReadOnly = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string HDStreamDetails => HDOnVifProfile != null ? GetStreamDetails(HDOnVifProfile) : null;

    [Property(
      ComponentAttributeName = "#.sdstreamdetails",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      ReadOnly = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string SDStreamDetails => SDOnVifProfile != null ? GetStreamDetails(SDOnVifProfile) : null;

    [Property(
      ComponentAttributeName = "#.cameraconnectionstatus",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      ReadOnly = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public OnvifConnectionStatus CameraConnectionStatus => m_CameraConnectionStatus;

    /// <summary>
    /// Read-only for settings, but its write access names the cloud gateway role rather than Admin,
    /// unlike the other properties.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.cloudconnectionstatus",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.MediaGatewayCloud,
      ReadOnly = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public CloudConnectionStatus CloudConnectionStatus { get; set; }

    [Property(
      ComponentAttributeName = "#.cloudrecordingstatus",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.MediaGatewayCloud,
      ReadOnly = true,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public CloudRecordingStatus CloudRecordingStatus { get; set; }

    /// <summary>
    /// Defaults to true, so Bind creates and saves its own profiles unless this is turned off.
    /// IsBound also switches on this flag.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.profilesmanaged",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public bool ProfilesManaged { get; set; } = true;

    [Property(
      ComponentAttributeName = "#.codeclist",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      IsPublic = false,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string CodecList { get; }

    [Property(
      ComponentAttributeName = "#.connectiontypelist",
      ReadAccess = PropertyAccess.Admin,
      WriteAccess = PropertyAccess.Admin,
      IsPublic = false,
      HttpServiceName = "media",
      ServiceName = "DisplayManagerService",
      IsCodeDefined = true
    )]
    public string ConnectionTypeList { get; }

    /// <summary>
    /// The public test path only checks the RTSP source.
    /// </summary>
    public string TestConnection()
    {
      return TestVideoRtspConnection();
    }
    
    /// <summary>
    /// Returns a status without writing SourceConnectionStatus, unlike the other Test* methods. An
    /// empty or invalid SourceUri yields ConfigError. A Validate failure on the ONVIF URI, or any
    /// exception during the RTSP test, yields Failed.
    /// </summary>
    string TestVideoRtspConnection()
    {
      string sourceConnectionStatus = SourceConnectionStatusHelper.Option.ConfigError;

      try
      {
        if (SourceOnvifUri != null)
          SourceOnvifUri.Validate();

        if (SourceUri.IsNullOrEmptyOrInvalid())
          return sourceConnectionStatus;

        using (var conn = new RtspConnection())
        {
          // The transport mode is taken from StreamModeHelper.Option, not from this instance's
          // RtspStreamMode value.
          sourceConnectionStatus = conn.TestConnection(SourceUri, StreamModeHelper.Option.ConvertToTransportModeHelper(), Username, Password)
            ? SourceConnectionStatusHelper.Option.Connected
            : SourceConnectionStatusHelper.Option.Failed;
        }
      }
      catch
      {
        sourceConnectionStatus = SourceConnectionStatusHelper.Option.Failed;
      }

      return sourceConnectionStatus;
    }

    /// <summary>
    /// Writes SourceConnectionStatus as well as returning it. It starts at ConfigError, so an empty
    /// or invalid SourceUri is reported as ConfigError rather than Failed.
    /// </summary>
    string TestVideoRtpConnection()
    {
      SourceConnectionStatus = SourceConnectionStatusHelper.Option.ConfigError;

      try
      {
        if (SourceUri.IsNullOrEmptyOrInvalid())
          return SourceConnectionStatus;

        using (var conn = new RtpConnection())
        {
          try
          {
            SourceConnectionStatus = conn.TestConnection(SourceUri)
              ? SourceConnectionStatusHelper.Option.Connected
              : SourceConnectionStatusHelper.Option.Failed;
          }
          finally
          {
            // Transient configuration changes are dropped after the test whether it passes, fails
            // or throws. This runs before the outer catch can set Failed.
            ConfigurationManager.DropTransientChanges();
          }
        }
      }
      catch
      {
        SourceConnectionStatus = SourceConnectionStatusHelper.Option.Failed;
      }

      return SourceConnectionStatus;
    }

    /// <summary>
    /// Same flow as the RTP test but over an HTTP client connection, and without dropping transient
    /// changes.
    /// </summary>
    string TestVideoHttpConnection()
    {
      SourceConnectionStatus = SourceConnectionStatusHelper.Option.ConfigError;

      try
      {
        if (SourceUri.IsNullOrEmptyOrInvalid())
          return SourceConnectionStatus;

        using (var conn = new HttpConnection(ConnectionRole.Client))
        {
          SourceConnectionStatus = conn.TestConnection(SourceUri)
            ? SourceConnectionStatusHelper.Option.Connected
            : SourceConnectionStatusHelper.Option.Failed;
        }
      }
      catch
      {
        SourceConnectionStatus = SourceConnectionStatusHelper.Option.Failed;
      }

      return SourceConnectionStatus;
    }

    /// <summary>
    /// Identical to the HTTP test; a web content source is probed with the same HTTP client
    /// connection.
    /// </summary>
    string TestVideoWebContentConnection()
    {
      SourceConnectionStatus = SourceConnectionStatusHelper.Option.ConfigError;

      try
      {
        if (SourceUri.IsNullOrEmptyOrInvalid())
          return SourceConnectionStatus;

        using (var conn = new HttpConnection(ConnectionRole.Client))
        {
          SourceConnectionStatus = conn.TestConnection(SourceUri)
            ? SourceConnectionStatusHelper.Option.Connected
            : SourceConnectionStatusHelper.Option.Failed;
        }
      }
      catch
      {
        SourceConnectionStatus = SourceConnectionStatusHelper.Option.Failed;
      }

      return SourceConnectionStatus;
    }

    /// <summary>
    /// Always returns an empty string and does not touch the status property.
    /// </summary>
    string TestPtzConnection()
    {
      return string.Empty;
    }

    /// <summary>
    /// Any exception, including the one GetOnvifClient throws when no client exists, becomes false.
    /// A failed Bind can still have created or saved profiles on the camera before the failure.
    /// </summary>
    public bool Bind()
    {
      try
      {
        if (ProfilesManaged)
        {
          return ConfigureSelectedProfiles();
        }
        else
        {
          // The fetched profile is stored before it is checked, so IsBound reports true even when
          // IsDataValid then fails.
          m_UnmanagedOnVifProfile = GetOnvifClient().GetProfile(ProfileToken);

          return m_UnmanagedOnVifProfile.IsDataValid();
        }
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Validating runs the full Bind, so it can create and save profiles on the camera as a side
    /// effect.
    /// </summary>
    public bool ValidateConfiguration()
    {
      return Bind();
    }

    /// <summary>
    /// Only an offline camera changes anything; when IsCameraOnline is not false, both statuses
    /// keep their current values.
    /// </summary>
    public void UpdateStatus()
    {
      if (IsCameraOnline == false)
      {
        SourceConnectionStatus = SourceConnectionStatusHelper.Option.Failed;
        m_CameraConnectionStatus = OnvifConnectionStatus.Failed;
      }
    }

    public string PrimaryStreamingQueryPath { get; set; }

    public string SecondaryStreamingQueryPath { get; set; }

    public DeviceProtocol Protocol => DeviceProtocol.OnVif;

    public string ProtocolVersion => m_ProtocolVersion;

    public int UID { get; set; }

    public int DeviceId { get; set; }

    public Profile HDOnVifProfile => m_HDOnVifProfile;

    public Profile SDOnVifProfile => m_SDOnVifProfile;

    /// <summary>
    /// The HD profile plays no part here: a managed source counts as bound once it holds an SD
    /// profile.
    /// </summary>
    public bool IsBound => ProfilesManaged ? m_SDOnVifProfile != null : m_UnmanagedOnVifProfile != null;

    /// <summary>
    /// Any failure, including a missing client, is reported as an unsupported topic.
    /// </summary>
    public bool IsEventTopicSupported(string topic)
    {
      try
      {
        return GetOnvifClient().IsEventTopicSupported(topic);
      }
      catch
      {
        return false;
      }
    }

    public ICloudStreamingInfo CloudStreamingInfo => m_CloudStreamingInfo;

    /// <summary>
    /// Profiles are removed from the camera first, and the four fields are cleared afterwards even
    /// when a delete fails, since failed deletes are only logged. An exception from GetOnvifClient
    /// ends the method before the fields are cleared.
    /// </summary>
    void Unbind()
    {
      Profile tmpProfile;
      if (ProfilesManaged)
      {
        if (m_SDOnVifProfile != null)
        {
          // SDProfileToken reads the held SD profile, so this deletes exactly the profile that
          // ConfigureSDProfile created or saved.
          if (GetOnvifClient().DeleteProfile(SDProfileToken, out tmpProfile) == false)
            Logger.Error(ClassName, $"Failed to delete Profile (name:{m_SDOnVifProfile.Name}, profileToken:{m_SDOnVifProfile.ProfileToken})");
        }
      }
      else
      {
        //if there was no unmanaged profile on camera, so we had to create one just for streaming, we need to delete it
        Profile profile;
        // TryGetValue leaves profile null when the camera no longer lists ProfileToken, so nothing
        // is deleted in that case.
        GetOnvifClient().GetProfiles().TryGetValue(ProfileToken, out profile);

        if (profile != null)
        {
          if (GetOnvifClient().DeleteProfile(profile.ProfileToken, out tmpProfile) == false)
            Logger.Error(ClassName, $"Failed to delete Profile (name:{profile.Name}, profileToken:{profile.ProfileToken})");
        } 
      }
      
      // Runs in both modes. The delete uses the configured HDProfileToken property, not the token
      // of the held HD profile.
      if (m_HDOnVifProfile != null)
      {
        if (GetOnvifClient().DeleteProfile(HDProfileToken, out tmpProfile) == false)
          Logger.Error(ClassName,
            $"Failed to delete Profile (name:{m_HDOnVifProfile.Name}, profileToken:{m_HDOnVifProfile.ProfileToken})");
      }

      m_HDOnVifProfile = null;
      m_SDOnVifProfile = null;
      m_UnmanagedOnVifProfile = null;
      m_CloudStreamingInfo = null;
    }

    /// <summary>
    /// Builds a Camera element with an empty Streams child and adds no data from this source. Null
    /// is returned only if building the document throws.
    /// </summary>
    XDocument GetCameraDetails()
    {
      try
      {
        XDocument doc = new XDocument(
          new XElement(StreamsConst.Messages.Elements.Camera,
            new XElement(StreamsConst.Messages.Elements.Streams))
        );
        return doc;
      }
      catch (Exception ex)
      {
        Logger.Error(ClassName + ".GetCameraDetails", ex.Message);
        return null;
      }
    }

    /// <summary>
    /// Asks the camera for the RTSP URI of the given profile with RTP unicast setup. Errors are
    /// logged and returned as null, so a stream-detail property read never throws from here.
    /// </summary>
    string GetStreamDetails(Profile profile)
    {
      try
      { 
        var streamUri = GetOnvifClient().GetStreamUri(profile, StreamingProtocol.RTSP, StreamSetup.RTP_UNICAST);

        return streamUri.UriString;
        
      }
      catch (Exception ex)
      {
        Logger.Error(ClassName + ".GetStreamDetails", ex.Message);
        return null;
      }
    }

    /// <summary>
    /// The SD profile must succeed first, because the managed HD path takes its candidate
    /// resolutions from the SD profile. There are three HD cases. If an HD token is configured,
    /// that camera profile is fetched and must hold valid data. Otherwise, if IsManagedHDProfile is
    /// true, an HD profile is created when none is held and is then configured and saved. Otherwise
    /// no HD profile is set up. Cloud streaming info is built only when every step succeeds.
    /// </summary>
    bool ConfigureSelectedProfiles()
    {
      if (!ConfigureSDProfile())
        return false;

      if (SDOnVifProfile != null && !string.IsNullOrEmpty(HDProfileToken))
      {
        m_HDOnVifProfile = GetOnvifClient().GetProfile(HDProfileToken);

        if (!m_HDOnVifProfile.IsDataValid())
          return false;
      }
      else if (IsManagedHDProfile())
      {
        if (HDOnVifProfile == null && !ConfigureHDProfile())
          return false;

        if (!ConfigureManagedHDProfile())
          return false;
      }
      
      // The credential argument is "username:password" joined with a colon; for example, user "a"
      // and password "b" give "a:b".
      m_CloudStreamingInfo =
        Ion.Services.Media.Common.CloudStreamingInfo.GetStreamingInfo(Host, StreamingPort, (Username + ":" + Password));
      
      return true;
    }

    /// <summary>
    /// A profile is created only when none is held; later Binds reuse it and only re-apply the
    /// settings below before saving again. If creation fails, the field stays null and false is
    /// returned.
    /// </summary>
    bool ConfigureSDProfile()
    {
      if (SDOnVifProfile == null)
      {
        Profile sd;
        if (!GetOnvifClient().CreateProfile(c_SDProfileName, out sd))
          return false;

        m_SDOnVifProfile = sd;

        // Sorting by width and then height, both descending, and taking the last item picks the
        // smallest resolution. Example: 1920x1080, 640x480 and 640x360 sort in that order, so
        // 640x360 is chosen. With no matching resolutions the encoder keeps its current
        // resolution.
        var selectedVideoResolution = SDOnVifProfile.GetMatchingResolutions()
          .OrderByDescending(r => r.Width)
          .ThenByDescending(r => r.Height)
          .LastOrDefault();

        if (selectedVideoResolution != null)
          SDOnVifProfile.VideoEncoderConfiguration.Resolution = selectedVideoResolution.Clone();
      }

      // These settings are applied on every call, so changes to the SD source token reach the
      // camera on the next Bind.
      SDOnVifProfile.VideoSourceConfiguration.VideoSourceToken = SDVideoSourceConfigurationToken;

      SDOnVifProfile.VideoEncoderConfiguration.SessionTimeout = Constants.SessionTimeout;

      SDOnVifProfile.VideoAnalyticsConfiguration = null;
      SDOnVifProfile.PTZConfiguration = null;

      if (GetOnvifClient().SaveProfile(out var error, SDOnVifProfile) == false)
      {
        Logger.Error(ClassName, $"Failed to save managed SD profile: {error}");
        // Clearing the field makes the next Bind create a fresh SD profile instead of retrying the
        // one that failed to save.
        m_SDOnVifProfile = null;

        return false;
      }

      return true;
    }

    /// <summary>
    /// Creates the HD profile and sets its fields, but does not save it. ConfigureManagedHDProfile,
    /// which ConfigureSelectedProfiles always calls next, does the save. Like the SD path, it
    /// starts from the smallest matching resolution.
    /// </summary>
    bool ConfigureHDProfile()
    {
      Profile hd;

      if (!GetOnvifClient().CreateProfile(c_HDProfileName, out hd))
        return false;

      m_HDOnVifProfile = hd;

      var selectedVideoResolution = HDOnVifProfile.GetMatchingResolutions()
        .OrderByDescending(r => r.Width)
        .ThenByDescending(r => r.Height)
        .LastOrDefault();

      if (selectedVideoResolution != null)
        m_HDOnVifProfile.VideoEncoderConfiguration.Resolution = selectedVideoResolution.Clone();

      m_HDOnVifProfile.VideoSourceConfiguration.VideoSourceToken = HDVideoSourceConfigurationToken;
      m_HDOnVifProfile.VideoEncoderConfiguration.SessionTimeout = Constants.SessionTimeout;

      m_HDOnVifProfile.VideoAnalyticsConfiguration = null;
      m_HDOnVifProfile.PTZConfiguration = null;

      return true;
    }

    /// <summary>
    /// Requires HDOnVifProfile to be set, either by ConfigureHDProfile or by an earlier Bind. The
    /// candidate resolutions come from the SD profile. If the save fails, the HD profile stays
    /// held, so the next Bind skips creation and only retries this step.
    /// </summary>
    bool ConfigureManagedHDProfile()
    {
      // The float cast keeps the width-to-height ratio fractional. In integer math 1280/720 would
      // be 1, whereas as a float it is about 1.778, which is then compared with c_VideoAspectRatio
      // within c_FloatEpsilon. Candidates are ordered by ascending width and filtered through Run.
      // The first remaining one, if any, is copied into the HD encoder; otherwise the HD encoder
      // keeps its resolution.
      SDOnVifProfile.GetMatchingResolutions()
        .Where(
          y => Math.Abs((float)y.Width/y.Height - OnvifManager.c_VideoAspectRatio) < OnvifManager.c_FloatEpsilon).OrderBy(r => r.Width)
        .Run(y => y.Width >= 1920 && y.Height >= 1080)
        .Take(1).ForEach(r => HDOnVifProfile.VideoEncoderConfiguration.Resolution = r.Clone());

      HDOnVifProfile.VideoSourceConfiguration.VideoSourceToken = HDVideoSourceConfigurationToken;
      m_HDOnVifProfile.VideoAnalyticsConfiguration = null;
      m_HDOnVifProfile.PTZConfiguration = null;

      if (GetOnvifClient().SaveProfile(out var error, m_HDOnVifProfile) == false)
      {
        Logger.Error(ClassName,
          $"Failed to save managed HD profile: {error} name:{m_HDOnVifProfile.Name}, profileToken:{m_HDOnVifProfile.ProfileToken}");

        return false;
      }

      return true;
    }
    
    /// <summary>
    /// Returns the gateway service only when it is registered and not registered as a ServicePoint;
    /// in every other case it returns null. Exceptions are logged at info level and also give null.
    /// </summary>
    private ICloudMediaGatewayManager GetCloudMediaGatewayService()
    {
      try
      {
        if (ServiceLocator.IsAvailable(MediaServiceGlobals.MediaGatewayServiceName)
          && !ServiceLocator.IsType<System.Net.ServicePoint>(MediaServiceGlobals.MediaGatewayServiceName))
          return ServiceLocator.CheckOut(MediaServiceGlobals.MediaGatewayServiceName) as ICloudMediaGatewayManager;
        else
          return null;
      }
      catch (Exception ex)
      {
        Logger.Info("DataSource.GetCloudMediaGatewayService", "Not Cloud Media Gateway Service registered.");
        return null;
      }
    }
    
    /// <summary>
    /// Fetches the client bound to this data source from the OnvifManager singleton and throws when
    /// there is none. Callers such as Bind and IsEventTopicSupported turn that exception into
    /// false, while Unbind lets it propagate.
    /// </summary>
    OnVifClientHelper GetOnvifClient()
    {
      return Manager<OnvifManager>.Instance.GetClient(this).ThrowIfNull();
    }
  }
}
