/*
 * Holds the settings and runtime state of one media source (ONVIF, RTSP, RTP or HTTP video, image
 * carousel, web content, video file) and exposes them as component attributes to the media and
 * DisplayManagerService services. Most properties validate a value with AttributeValidation and
 * then read or write a key of a persisted DataSourceConfiguration. A few hold runtime state
 * instead, such as connection status, device identity, bound profiles and cloud statuses, most of
 * it guarded by m_LockObject. TestConnection picks a short-lived RTSP, HTTP or ONVIF PTZ probe
 * from DataType, and the probes of one source run one at a time. For cloud streaming, Bind or
 * ValidateConfiguration reach the camera through its ONVIF client and configure the SD profile
 * before the HD profile, because the HD step may reuse the SD stream path. Changing an HD or SD
 * token calls Unbind, so IsBound stays false until Bind succeeds again.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.OnVif.Client;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common.Data;

#endregion

namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Implements every data-source interface at once; which members matter depends on DataType,
    /// and IsBound drops the binding for any type other than videoonvif.
    /// </summary>
    public class DataSource : DataObject, IDataSourceOnvif, IDataSource, IDataSourceRtsp, IDataSourceRtp, IDataSourceHttp, IDataSourceImageCarousel, IDataSourceWebContent, IDataSourceVideoFile, ICloudDataSource, IDeviceInfo
    {
        #region Constants

        private const string RESOURCE_UNAVAILABLE = "resourcesunavailable";

        #endregion Constants

        #region Members

        /// <summary>
        /// Target service names passed unchanged with every attribute registration in Initialize.
        /// </summary>
        private readonly string m_TargetService;
        private readonly string m_TargetHttpService;

        /// <summary>
        /// Set only by a successful Bind and cleared by Unbind, or by IsBound for non-ONVIF types;
        /// the stream-details getters read it under m_LockObject.
        /// </summary>
        private bool m_Bind = false;
        /// <summary>
        /// This variable is a flag to show that the HD stream is replaced by the SD stream because its bit rate is too high
        /// </summary>
        private bool m_isHDDegraded = false;

        #endregion Members

        #region Constructors and Initializer

        /// <summary>
        /// The component name is the component prefix followed by the numeric id, so prefix P with
        /// id 7 gives P7, and the connection tests later parse the id back out of this name. A
        /// stored configuration for the id is loaded first, and a new one is created from the
        /// template with id -1 only when none exists, so existing settings are reused.
        /// </summary>
        public DataSource(int id, string component, string targetService, string targetHttpService) : base(string.Format("{0}{1}", component, id), false, true)
        {
            m_TargetService = targetService;
            m_TargetHttpService = targetHttpService;

            m_Configuration = Configuration.Retrieve(id.ToString(), "DataSource", typeof (DataSourceConfiguration), false) as DataSourceConfiguration;
            if (m_Configuration == null)
            {
                m_Configuration = Configuration.CreateNewFromTemplate(id.ToString(), "-1", "DataSource", typeof(DataSourceConfiguration)) as DataSourceConfiguration;
            }

            // Runs after m_Configuration is assigned, so any getter reached while the attributes
            // are registered finds a configuration.
            Initialize();
        }

        private void Initialize()
        {
            // Each call registers one of the properties below under the two target services; this
            // first group is registered on every product.
            AddPropertyRegInfo("Name", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("Enabled", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("DataType", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("SourceUri", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("SourceConnectionStatus", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("Username", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("Password", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("RtspStreamMode", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("StreamMode", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("StreamMulticastGroup", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("StreamMulticastSource", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("StreamPort", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("CodecList", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("ConnectionTypeList", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("ImageCarousel", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("ImageCarouselInterval", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("StretchCarouselImages", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("StreamAddress", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("Host", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("HttpPort", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("ProfileToken", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCapabilities", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzEnabled", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzToken", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("DefaultCodec", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCommandAux1On", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCommandAux1Off", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCommandAux2On", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCommandAux2Off", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCommandWiperOn", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCommandWiperOff", m_TargetHttpService, m_TargetService);
            AddPropertyRegInfo("PtzCommandList", m_TargetHttpService, m_TargetService);

            // The cloud attributes are registered only when the product supports the cloud media
            // gateway feature; on other products these properties still exist on the class but are
            // not registered.
            bool cmg = ProductManager.GetInstance().IsFeatureSupported("cloud.media.gateway") == true;
            if (cmg)
            {
                AddPropertyRegInfo("CloudEnabled", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("Manufacturer", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("Model", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("SerialNumber", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("Url", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("HDProfileToken", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("HDVideoSourceConfigurationToken", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("HDVideoEncoderConfigurationToken", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("HDStreamingMode", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("SDProfileToken", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("SDVideoSourceConfigurationToken", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("SDVideoEncoderConfigurationToken", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("SDStreamingMode", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("StreamingPort", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("HDStreamDetails", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("SDStreamDetails", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("CameraConnectionStatus", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("CloudConnectionStatus", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("CloudRecordingStatus", m_TargetHttpService, m_TargetService);
                AddPropertyRegInfo("ProfilesManaged", m_TargetHttpService, m_TargetService);
            }

            // Called once, after every AddPropertyRegInfo, so the service manager receives the
            // complete list.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion Constructors

        #region Methods
        #region Component Attributes

        /// <summary>
        /// Validation runs before the store in this and the other setters, so if Validate throws,
        /// the previous configuration value stays in place.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name",
            MaxSize = 32,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string Name
        {
            get { return (string)m_Configuration["Name"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".name", value);
                m_Configuration["Name"] = value;
            }
        }

        /// <summary>
        /// Overridden only to attach attribute metadata; the value itself is kept by the base
        /// DataObject.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Selects which probe TestConnection runs and whether IsBound can stay true; the allowed
        /// values come from DataTypePossibleValues.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.datatype",
            PossibleValues = "DataTypePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string DataType
        {
            get { return (string)m_Configuration["DataType"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".datatype", value);
                m_Configuration["DataType"] = value;
            }
        }

        /// <summary>
        /// The attribute names this member and sets IsPossibleValuesDynamic, instead of listing the
        /// values inline as StretchCarouselImages does. TestConnection has a probe for five of
        /// these eight types and throws NotSupportedException for imagecarousel, videofile and
        /// videomilestone.
        /// </summary>
        private string DataTypePossibleValues
        {
            get { return "videoonvif,videortsp,videortp,videohttp,imagecarousel,webcontent,videofile,videomilestone"; }
        }

        /// <summary>
        /// Refuses local file paths and loopback web addresses, stores the value, and then resets
        /// SourceConnectionStatus, which also raises an ActiveConnStateChanged event.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sourceuri",
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string SourceUri
        {
            get { return (string)m_Configuration["SourceUri"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".sourceuri", value);
                // A drive prefix is refused before any URI parsing, whatever its case; for example
                // both "C:\page.html" and "c:/x" throw here.
                if (value.ToLower().StartsWith("c:"))
                {
                    // no local access allowed
                    throw new Exception("Displaying local files in a web tile is allowed only in debug.");
                }
                else
                {
                    try
                    {
                        // A parse that succeeds but yields a file or UNC URI, such as a file: URI
                        // or a \\server\share path, is refused in the same way as a drive prefix.
                        Uri uriObject = new Uri(value);
                        if (uriObject.IsFile || uriObject.IsUnc)
                        {
                            // no local access allowed
                            throw new Exception("Displaying local files in a web tile is allowed only in debug.");
                        }
                        if (uriObject.Scheme == "http" || uriObject.Scheme == "https")
                        {
                            // The name localhost, any 127.x host and any other loopback host are
                            // refused, so a web tile cannot show pages served by the appliance itself.
                            if (uriObject.Host.ToLower() == "localhost" || uriObject.Host.StartsWith("127.") || uriObject.IsLoopback)
                            {
                                // no localhost allowed
                                throw new Exception("Displaying localhost in a web tile is allowed only in debug.");
                            }
                        }
                    }
                    catch (UriFormatException)
                    {
                        // no scheme 
                        if (value.ToLower().StartsWith("localhost") || value.ToLower().StartsWith("127.") ||
                            (Uri.TryCreate("http://" + value, UriKind.Absolute, out Uri hostUri) && hostUri.IsLoopback))
                        {
                            // When the value cannot be parsed as a URI (for example
                            // "localhost:8080/x" with no scheme), the loopback check falls back to
                            // a prefix test on the raw text and a loopback test with an http scheme.
                            throw new Exception("Displaying localhost in a web tile is allowed only in debug.");
                        }
                    }
                    // Reached only when no check threw, which includes a value that did not parse
                    // as a URI but is not a loopback name.
                    m_Configuration["SourceUri"] = value;
                }

                // A non-blank URI marks the source as Connecting and a blank one as NotConnected;
                // both go through the SourceConnectionStatus setter, so an event is fired either
                // way.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    SourceConnectionStatus = P2PActiveClientStatus.Connecting.ToString();
                }
                else
                {
                    SourceConnectionStatus = P2PActiveClientStatus.NotConnected.ToString();
                }
            }
        }

        /// <summary>
        /// Starts as Connecting. The getter returns NotConnected whenever SourceUri is blank, so
        /// this stored value shows only while a URI is set. It lives in a field with
        /// RaiseConfigChanged false, not in m_Configuration, so it is not persisted.
        /// </summary>
        private string m_ConnectionStatus = P2PActiveClientStatus.Connecting.ToString();
        [PropertyAttribute(ComponentAttributeName = "#.sourceconnectionstatus",
            PossibleValues = "SourceConnectionStatusPossibleValues",
            IsPossibleValuesDynamic = true,
            RaiseConfigChanged = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
		public string SourceConnectionStatus
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SourceUri))
                {
                    return P2PActiveClientStatus.NotConnected.ToString();
                }
                return m_ConnectionStatus;
            }
            set
            {
                AttributeValidation.Validate(this, this + ".sourceconnectionstatus", value);
                m_ConnectionStatus = value;
                // Every set fires VideoOutput/ActiveConnStateChanged with the component name as
                // both source and stream, even when the state has not changed.
                EventManagerArgs args = new EventManagerArgs(m_ComponentName);
                args["source"] = m_ComponentName;
                args["stream"] = m_ComponentName;
                args["state"] = value;
                EventManager.GetInstance().Fire("DataSource", "VideoOutput/ActiveConnStateChanged", args);
            }
        }

        private string SourceConnectionStatusPossibleValues
        {
            // Offers every name of P2PActiveClientStatus, joined with commas.
            get { return string.Join(",", Enum.GetNames(typeof(P2PActiveClientStatus))); }
        }

        [PropertyAttribute(ComponentAttributeName = "#.username",
            MaxSize = 32,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string Username
        {
            get { return (string)m_Configuration["Username"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".username", value);
                m_Configuration["Username"] = value;
            }
        }

        /// <summary>
        /// Read through this getter by GetOnvifClient and TestPtzConnection, while the RTSP and
        /// HTTP tests read the configuration key directly.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.password",
            MaxSize = 32,
            IsPassword = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService",
            IsExportable = false)]
        public string Password
        {
            get { return (string)m_Configuration["Password"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".password", value);
                m_Configuration["Password"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.rtspstreammode",
            PossibleValues = "RtspStreamModePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string RtspStreamMode
        {
            // An absent value reads as "normal". ConfigureManagedHDProfile treats normal like
            // unicast, maps multicast and ssm to RTP multicast over UDP and tcp to RTP unicast
            // over TCP, and the RTSP test refuses http and https.
            get { return (string)m_Configuration["RtspStreamMode"] ?? "normal"; }
            set
            {
                // The value is trimmed and lower-cased before validation, so " TCP " is validated
                // and stored as "tcp"; a null value is passed on as null.
                var linearVal = value?.Trim().ToLowerInvariant();
                AttributeValidation.Validate(this, this + ".rtspstreammode", linearVal);
                m_Configuration["RtspStreamMode"] = linearVal;
            }
        }

        private string RtspStreamModePossibleValues
        {
            get { return "normal,multicast,unicast,ssm,tcp,http,https"; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streammode",
            PossibleValues = "StreamModePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string StreamMode
        {
            // Reads as "multicast" when nothing is stored; HDStreamingMode and SDStreamingMode
            // share this property's list of allowed values.
            get { return (string)m_Configuration["StreamMode"] ?? "multicast"; }
            set
            {
                AttributeValidation.Validate(this, this + ".streammode", value);
                m_Configuration["StreamMode"] = value;
            }
        }

        private string StreamModePossibleValues
        {
            get { return "unicast,multicast,ssm"; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streammulticastgroup",
            MaxSize = 16,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string StreamMulticastGroup
        {
            get { return (string)m_Configuration["StreamMulticastGroup"] ?? "0.0.0.0"; }
            set
            {
                AttributeValidation.Validate(this, this + ".streammulticastgroup", value);
                m_Configuration["StreamMulticastGroup"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streammulticastsource",
            MaxSize = 16,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string StreamMulticastSource
        {
            get { return (string)m_Configuration["StreamMulticastSource"] ?? "0.0.0.0"; }
            set
            {
                AttributeValidation.Validate(this, this + ".streammulticastsource", value);
                m_Configuration["StreamMulticastSource"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streamport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public int StreamPort
        {
            // Cast straight to int, so the configuration must hold an integer for this key;
            // MinValue and MaxValue give the accepted range, 1 to 65535.
            get { return (int)m_Configuration["StreamPort"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".streamport", value);
                m_Configuration["StreamPort"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzcapabilities",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public DatasourcePtzCapabilities PtzCapabilities
        {
            get { return (DatasourcePtzCapabilities)m_Configuration["PtzCapabilities"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcapabilities", value);
                // Stored as its int value and cast back to the enum on read, so the configuration
                // holds a number rather than a name.
                m_Configuration["PtzCapabilities"] = (int)value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzenabled",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public bool PtzEnabled
        {
            get { return (bool)m_Configuration["PtzEnabled"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzenabled", value);
                // Writes only when the value differs, so setting the current value leaves the
                // configuration untouched.
                if (value == (bool)m_Configuration["PtzEnabled"])
                {
                    // no config change
                    return;
                }
                m_Configuration["PtzEnabled"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptztoken",
            IsPublic = true,
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzToken
        {
            // Convert.ToString turns a missing (null) entry into an empty string, unlike the plain
            // string casts used elsewhere, which return null.
            get { return Convert.ToString(m_Configuration["PtzToken"]); }
            set
            {
                AttributeValidation.Validate(this, this + ".ptztoken", value);
                m_Configuration["PtzToken"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.imagecarousel",
            MaxSize = 10240,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string ImageCarousel
        {
            get { return (string)m_Configuration["ImageCarousel"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".imagecarousel", value);
                m_Configuration["ImageCarousel"] = value;

                // The value is a semicolon-separated list of file names. After storing it, every
                // file in this component's folder that is not in the list is deleted; for example,
                // "a.jpg;b.png" with a.jpg and c.jpg on disk deletes c.jpg. Matching is exact and
                // case-sensitive, and any delete failure is ignored.
                List<string> imageList = new List<string>(value.Split(";".ToCharArray()));
                // The private data store directory is chosen by this fixed GUID; a null result
                // skips the cleanup entirely.
                DirectoryInfo dir = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid("DCE3FF24-05DF-4C91-9C37-9B0017BCB423"), true);
                if (dir != null)
                {
                    // Each component has its own subfolder named after m_ComponentName, so the
                    // cleanup only touches this source's images.
                    String subpath = Path.Combine(dir.FullName, m_ComponentName);
                    if (Directory.Exists(subpath))
                    {
                        foreach (string file in Directory.EnumerateFiles(subpath))
                        {
                            string filename = Path.GetFileName(file);
                            if (!imageList.Contains(filename))
                            {
                                try
                                {
                                    File.Delete(file);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.imagecarouselinterval",
            MinValue = 1,
            MaxValue = 60,
            MeasuringUnit = "sec",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public int ImageCarouselInterval
        {
            // Seconds between carousel images, limited to 1 through 60 by the attribute.
            get { return (int)m_Configuration["ImageCarouselInterval"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".imagecarouselinterval", value);
                m_Configuration["ImageCarouselInterval"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.stretchcarouselimages",
            PossibleValues = "true,false",
            IsPossibleValuesDynamic = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public bool StretchCarouselImages
        {
            get { return (bool)m_Configuration["StretchCarouselImages"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".stretchcarouselimages", value);
                if (value == (bool)m_Configuration["StretchCarouselImages"])
                {
                    // no config change
                    return;
                }
                m_Configuration["StretchCarouselImages"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streamaddress",
            IsPublic = true,
            MaxSize = 256,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string StreamAddress
        {
            get { return Convert.ToString(m_Configuration["StreamAddress"]); }
            set
            {
                AttributeValidation.Validate(this, this + ".streamaddress", value);
                // Accepts anything Uri.CheckHostName recognises as a DNS name or an IPv4 or IPv6
                // address; text such as "my host" or an empty string is Unknown and is refused
                // after validation has passed.
                if (Uri.CheckHostName(value) == UriHostNameType.Unknown)
                {
                    throw new Exception("Invalid streamaddress");
                }
                m_Configuration["StreamAddress"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.host",
            IsPublic = true,
            MaxSize = 15,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string Host
        {
            get { return Convert.ToString(m_Configuration["Host"]); }
            set
            {
                AttributeValidation.Validate(this, this + ".host", value);
                // Must parse as an IP address, so host names are refused here even though
                // StreamAddress accepts them. MaxSize 15 fits the longest dotted IPv4 address,
                // 255.255.255.255.
                if (IPAddressEx.TryParse(value) == null)
                {
                    throw new Exception("Invalid host");
                }
                m_Configuration["Host"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.httpport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public int HttpPort
        {
            get { return (int)m_Configuration["HttpPort"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".httpport", value);
                m_Configuration["HttpPort"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.profiletoken",
            IsPublic = true,
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string ProfileToken
        {
            get { return Convert.ToString(m_Configuration["ProfileToken"]); }
            set
            {
                AttributeValidation.Validate(this, this + ".profiletoken", value);
                m_Configuration["ProfileToken"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.defaultcodec",
            IsPublic = true,
            PossibleValues = "h264,h265",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string DefaultCodec
        {
            get { return Convert.ToString(m_Configuration["DefaultCodec"]); }
            set
            {
                AttributeValidation.Validate(this, this + ".defaultcodec", value);
                m_Configuration["DefaultCodec"] = value;
            }
        }

        /// <summary>
        /// PossibleValues points at PtzCommandList, so the choices offered for this and the other
        /// five PTZ command attributes come from whatever that property holds.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ptzcommandaux1on",
            MaxSize = 255,
            PossibleValues = "PtzCommandList",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzCommandAux1On
        {
            get { return (string)m_Configuration["PtzCommandAux1On"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcommandaux1on", value);
                m_Configuration["PtzCommandAux1On"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzcommandaux1off",
            MaxSize = 255,
            PossibleValues = "PtzCommandList",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzCommandAux1Off
        {
            get { return (string)m_Configuration["PtzCommandAux1Off"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcommandaux1off", value);
                m_Configuration["PtzCommandAux1Off"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzcommandaux2on",
            MaxSize = 255,
            PossibleValues = "PtzCommandList",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzCommandAux2On
        {
            get { return (string)m_Configuration["PtzCommandAux2On"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcommandaux2on", value);
                m_Configuration["PtzCommandAux2On"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzcommandaux2off",
            MaxSize = 255,
            PossibleValues = "PtzCommandList",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzCommandAux2Off
        {
            get { return (string)m_Configuration["PtzCommandAux2Off"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcommandaux2off", value);
                m_Configuration["PtzCommandAux2Off"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzcommandwiperon",
            MaxSize = 255,
            PossibleValues = "PtzCommandList",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzCommandWiperOn
        {
            get { return (string)m_Configuration["PtzCommandWiperOn"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcommandwiperon", value);
                m_Configuration["PtzCommandWiperOn"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzcommandwiperoff",
            MaxSize = 255,
            PossibleValues = "PtzCommandList",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzCommandWiperOff
        {
            get { return (string)m_Configuration["PtzCommandWiperOff"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcommandwiperoff", value);
                m_Configuration["PtzCommandWiperOff"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ptzcommandlist",
            MaxSize = 2048,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string PtzCommandList
        {
            // Holds the choice list used by the Aux1, Aux2 and Wiper on/off attributes; it is
            // stored as a single string of at most 2048 characters.
            get { return (string)m_Configuration["PtzCommandList"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".ptzcommandlist", value);
                m_Configuration["PtzCommandList"] = value;
            }
        }

        #endregion Component Attributes

        #region CMG Component Attributes

        [PropertyAttribute(ComponentAttributeName = "#.cloudenabled",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public bool CloudEnabled
        {
            // Convert.ToBoolean makes a missing entry read as false instead of failing a cast.
            get { return Convert.ToBoolean(m_Configuration["CloudEnabled"]); }
            set
            {
                AttributeValidation.Validate(this, this + ".cloudenabled", value);
                m_Configuration["CloudEnabled"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.manufacturer",
            MaxSize = 32,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ReadOnly = true,
            ServiceName = "DisplayManagerService")]
        public string Manufacturer
        {
            // Filled from the ONVIF client by Bind and reset to n/a by Unbind; Model and
            // SerialNumber work the same way.
            get { return m_Manufacturer; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.model",
            MaxSize = 32,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ReadOnly = true,
            ServiceName = "DisplayManagerService")]
        public string Model
        {
            get { return m_Model; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.serialnumber",
            MaxSize = 32,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ReadOnly = true,
            ServiceName = "DisplayManagerService")]
        public string SerialNumber
        {
            get { return m_SerialNumber; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.url",
            MaxSize = 32,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ReadOnly = true,
            ServiceName = "DisplayManagerService")]
        public string Url
        {
            // Backed by a readonly field initialised to an empty string, so it always reads empty.
            get { return m_Url; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.streamingport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public int StreamingPort
        {
            get { return (int)m_Configuration["StreamingPort"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".streamingport", value);
                m_Configuration["StreamingPort"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.hdprofiletoken",
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string HDProfileToken
        {
            get { return (string)m_Configuration["HDProfileToken"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".hdprofiletoken", value);
                m_Configuration["HDProfileToken"] = value;
                // Changing any HD or SD token calls Unbind, so IsBound is false and both stream
                // details read n/a until Bind runs again with the new token.
                Unbind();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.hdvideosourcetoken",
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string HDVideoSourceConfigurationToken
        {
            get { return (string)m_Configuration["HDVideoSourceConfigurationToken"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".hdvideosourcetoken", value);
                m_Configuration["HDVideoSourceConfigurationToken"] = value;
                Unbind();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.hdvideoencodertoken",
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string HDVideoEncoderConfigurationToken
        {
            get { return (string)m_Configuration["HDVideoEncoderConfigurationToken"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".hdvideoencodertoken", value);
                m_Configuration["HDVideoEncoderConfigurationToken"] = value;
                Unbind();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.hdstreamingmode",
            PossibleValues = "StreamModePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string HDStreamingMode
        {
            get { return (string)m_Configuration["HDStreamingMode"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".hdstreamingmode", value);
                m_Configuration["HDStreamingMode"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sdprofiletoken",
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ReadOnly = true,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string SDProfileToken
        {
            // Always the fixed SD profile name. ConfigureSDProfile passes it both as the token
            // and, through c_SDProfileName, as the name when it creates the profile, so the token
            // and the name are the same string.
            get { return c_SDProfileName; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sdvideosourcetoken",
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string SDVideoSourceConfigurationToken
        {
            get { return (string)m_Configuration["SDVideoSourceConfigurationToken"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".sdvideosourcetoken", value);
                m_Configuration["SDVideoSourceConfigurationToken"] = value;
                Unbind();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sdvideoencodertoken",
            MaxSize = 1024,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string SDVideoEncoderConfigurationToken
        {
            get { return (string)m_Configuration["SDVideoEncoderConfigurationToken"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".sdvideoencodertoken", value);
                m_Configuration["SDVideoEncoderConfigurationToken"] = value;
                Unbind();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sdstreamingmode",
            PossibleValues = "StreamModePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string SDStreamingMode
        {
            get { return (string)m_Configuration["SDStreamingMode"]; }
            set
            {
                AttributeValidation.Validate(this, this + ".sdstreamingmode", value);
                m_Configuration["SDStreamingMode"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.hdstreamdetails",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ReadOnly = true,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string HDStreamDetails
        {
            // Reports the HD profile only while bound, for example "1920x1080; 25 fps; 4096 kbps;
            // (name)", and n/a otherwise. It reads m_HDProfile directly, so it shows the HD
            // profile even while HDOnVifProfile is handing out the SD one.
            get
            {
                lock (m_LockObject)
                {
                    if (m_Bind)
                    {
                        return GetStreamDetails(m_HDProfile);
                    }
                }
                return "n/a";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sdstreamdetails",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ReadOnly = true,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string SDStreamDetails
        {
            get
            {
                lock (m_LockObject)
                {
                    if (m_Bind)
                    {
                        return GetStreamDetails(m_SDProfile);
                    }
                }
                return "n/a";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.cameraconnectionstatus",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            ReadOnly = true,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public OnvifConnectionStatus CameraConnectionStatus
        {
            get
            {
                // Returns None when no client can be obtained, which includes a missing host,
                // username or password.
                var client = GetOnvifClient();
                if (client != null)
                {
                    return client.ConnectionStatus;
                }
                return OnvifConnectionStatus.None;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.cloudconnectionstatus",
            ReadAccess = IonRole.User,
            WriteAccess = 0,
            ReadOnly = true,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public CloudConnectionStatus CloudConnectionStatus
        {
            get
            {
                lock (m_LockObject)
                {
                    // A Connected status is reported as ConnectedDegraded while the HD stream is
                    // replaced by SD; every other status is passed through unchanged.
                    if (m_CloudConnectionStatus == CloudConnectionStatus.Connected)
                    {
                        if(m_isHDDegraded)
                        {
                            return CloudConnectionStatus.ConnectedDegraded;
                        }
                        return CloudConnectionStatus.Connected;
                    }
                    return m_CloudConnectionStatus;
                }
            }
            set
            {
                // Stores the raw value. Degradation is applied only on read, so UpdateStatus can
                // set Connected without checking m_isHDDegraded.
                lock (m_LockObject)
                {
                    m_CloudConnectionStatus = value;
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.cloudrecordingstatus",
            ReadAccess = IonRole.User,
            WriteAccess = 0,
            ReadOnly = true,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public CloudRecordingStatus CloudRecordingStatus
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_CloudRecordingStatus;
                }
            }
            set
            {
                lock (m_LockObject)
                {
                    m_CloudRecordingStatus = value;
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.profilesmanaged",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public bool ProfilesManaged
        {
            // Decides in ConfigureHDProfile between rewriting the camera's HD encoder settings and
            // only checking the HD bitrate; unlike the other setters, this one skips
            // AttributeValidation.
            get { return Convert.ToBoolean(m_Configuration["ProfilesManaged"]); }
            set
            {
                m_Configuration["ProfilesManaged"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.codeclist",
            IsPublic = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string CodecList
        {
            // Fixed list of codecs; DefaultCodec's PossibleValues repeats the same two entries.
            get { return "h264,h265"; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.connectiontypelist",
            IsPublic = false,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "DisplayManagerService")]
        public string ConnectionTypeList
        {
            get { return "unicast_udp,multicast_udp"; }
        }

        #endregion CMG Component Attributes

        /// <summary>
        /// Returns a status string from the probe chosen by DataType. For videoonvif, the PTZ check
        /// runs only when PTZ is enabled and the RTSP probe returned "connected", and its result
        /// then replaces the video result. Types without a probe throw NotSupportedException.
        /// </summary>
        public string TestConnection()
        {
            string result;

            switch (DataType)
            {
                case "videoonvif":
                    result = TestVideoRtspConnection();
                    if (PtzEnabled && result == "connected")
                    {
                        result = TestPtzConnection();
                    }
                    break;

                case "videortsp":
                    result = TestVideoRtspConnection();
                    break;

                case "videortp":
                    result = TestVideoRtpConnection();
                    break;

                case "videohttp":
                    result = TestVideoHttpConnection();
                    break;

                case "webcontent":
                    result = TestVideoWebContentConnection();
                    break;

                default:
                    throw new NotSupportedException();
            }
            return result;
        }
        
        /// <summary>
        /// Builds an RTSP URL with credentials, creates a throwaway client for it and asks that
        /// client to test the connection. All of this runs under m_TestConnectionMutex, so only one
        /// probe of this source runs at a time.
        /// </summary>
        private string TestVideoRtspConnection()
        {
            string status = "unknown";
            lock (m_TestConnectionMutex)
            {
                // Tunnelled modes are not probed; the caller gets "tunneltestunsupported" without
                // any network traffic.
                if (RtspStreamMode == "http" || RtspStreamMode == "https")
                {
                    return "tunneltestunsupported";
                }
                string url = SourceUri;
                if (!url.StartsWith("rtsp://"))
                {
                    url = "rtsp://" + url;
                }

                if (!string.IsNullOrEmpty(Username))
                {
                    string userinfo = string.Format("{0}:{1}@", Username, (string)m_Configuration["Password"]);
                    if (url.IndexOf(userinfo) != 7)
                    {
                        url = url.Insert(7, userinfo);
                    }
                }

                // The instance id is whatever follows the first 11 characters of ComponentName;
                // with an 11-character prefix and id 12, the remainder "12" parses as 12.
                // Convert.ToUInt32 throws if that remainder is not a number.
                uint instanceId = Convert.ToUInt32(ComponentName.Substring(11));
                // The stream id comes from the local board, 0 as the second argument and the
                // parsed instance id.
                uint streamId = StreamIdGenerator.GetVideoOutputStreamId(BoardInfoBoard.Local, 0, instanceId);

                // H264, MJPEG and PixelAspectRatio are the codecs offered to the probe client.
                var codecList = new List<P2PActiveClientSupportedCodec> { P2PActiveClientSupportedCodec.H264, P2PActiveClientSupportedCodec.MJPEG, P2PActiveClientSupportedCodec.PixelAspectRatio };

                const uint sendBufferSize = 5;
                var testClient = P2PActiveClient.CreateP2PActiveClient(url, streamId, string.Empty, codecList, sendBufferSize, false);
                // Any client type other than RTSP from the factory is reported as
                // "unsupportedcompression". An RTSP client is forced to unicast, whatever
                // RtspStreamMode says, and is disposed right after its test.
                if (testClient is P2PActiveRtspClient rtspClient)
                {
                    rtspClient.ForceUnicast();
                    status = rtspClient.TestConnection(url);
                    rtspClient.Dispose();
                }
                else
                {
                    status = "unsupportedcompression";
                }
            }
            return status;
        }

        /// <summary>
        /// pretend no error...
        /// </summary>
        /// <returns></returns>
        private string TestVideoRtpConnection()
        {
            return "unknown";
        }

        /// <summary>
        /// Test an HTTP video stream (eg Motion JPEG)
        /// </summary>
        /// <returns></returns>
        private string TestVideoHttpConnection()
        {
            string status = "unknown";
            lock (m_TestConnectionMutex)
            {
                string url = SourceUri;

                int lengthUrlScheme = 0;
                if (url.StartsWith("http://"))
                {
                    lengthUrlScheme = "http://".Length;
                }
                else if (url.StartsWith("https://"))
                {
                    lengthUrlScheme = "https://".Length;
                }
                else
                {
                    url = "http://" + url;
                    lengthUrlScheme = "http://".Length;
                }

                if (!string.IsNullOrEmpty(Username))
                {
                    string userinfo = string.Format("{0}:{1}@", Username, (string)m_Configuration["Password"]);
                    if (url.IndexOf(userinfo) != lengthUrlScheme)
                    {
                        url = url.Insert(lengthUrlScheme, userinfo);
                    }
                }

                uint instanceId = Convert.ToUInt32(ComponentName.Substring(11));
                uint streamId = StreamIdGenerator.GetVideoOutputStreamId(BoardInfoBoard.Local, 0, instanceId);

                // Only MJPEG is offered. If the factory returns anything other than an HTTP
                // client, the result is "unsupportedcompression".
                var codecList = new List<P2PActiveClientSupportedCodec> { P2PActiveClientSupportedCodec.MJPEG };

                const uint sendBufferSize = 5;
                var testClient = P2PActiveClient.CreateP2PActiveClient(url, streamId, string.Empty, codecList, sendBufferSize, false);
                if (testClient is P2PActiveHttpClient httpClient)
                {
                    status = httpClient.TestConnection(url);
                    httpClient.Dispose();
                }
                else
                {
                    status = "unsupportedcompression";
                }
            }
            return status;
        }

        /// <summary>
        /// pretend no error...
        /// </summary>
        /// <returns></returns>
        private string TestVideoWebContentConnection()
        {
            return "unknown";
        }

        /// <summary>
        /// Reports "connected" as soon as the camera has a PTZ configuration registered for
        /// ProfileToken and PtzToken; otherwise it maps the ONVIF connection status to a status
        /// string. Any exception, and any status the switch does not list, leaves "unknown".
        /// </summary>
        private string TestPtzConnection()
        {
            string status = "unknown";
            lock (m_TestConnectionMutex)
            {
                try
                {
                    var onvifClient = OnVifClientHelper.GetInstance(Host, HttpPort);
                    if (onvifClient != null)
                    {
                        // The credentials are set on the client before the query, so the test
                        // always uses the current Username and Password.
                        onvifClient.Username = Username;
                        onvifClient.Password = Password;

                        if (onvifClient.IsPtzConfigurationRegistered(ProfileToken, PtzToken))
                        {
                            status = "connected";
                            return status;
                        }

                        switch (onvifClient.ConnectionStatus)
                        {
                            case OnvifConnectionStatus.None:
                            case OnvifConnectionStatus.Connecting:
                                status = "unknown";
                                break;

                            case OnvifConnectionStatus.FailedToConnect:
                            case OnvifConnectionStatus.Timeout:
                                status = "onvifnotconnected";
                                break;

                            case OnvifConnectionStatus.WrongPassword:
                                status = "unauthorized";
                                break;

                            case OnvifConnectionStatus.NotAnOnvifDevice:
                            case OnvifConnectionStatus.RestrictedAccount:
                            case OnvifConnectionStatus.NoProfiles:
                                status = "onvifinvalid";
                                break;
                        }
                    }
                }
                catch
                {
                    status = "unknown";
                }
            }
            return status;
        }

        /// <summary>
        /// Returns true without binding when there is no SD token or no real host, so an
        /// unconfigured source is not reported as a failure. Otherwise it needs a connected ONVIF
        /// client, copies the device identity, and sets m_Bind only when both profiles configure.
        /// Any other outcome returns false and leaves m_Bind as it was.
        /// </summary>
        public bool Bind()
        {
            if (string.IsNullOrEmpty(SDProfileToken))
            {
                //test for configuration error
                return true;
            }

            if (string.IsNullOrEmpty(Host) || Host == "0.0.0.0")
            {
                //test for configuration default
                return true;
            }

            var client = GetOnvifClient();
            if (client != null && client.IsConnected)
            {
                // The identity is copied before the profiles are configured, so Manufacturer,
                // Model and SerialNumber are filled even when configuration then fails.
                m_Manufacturer = client.Manufacturer;
                m_SerialNumber = client.SerialNumber;
                m_Model = client.Model;

                if (ConfigureSelectedProfiles())
                {
                    m_Bind = true;
                    return true;
                }
            }
            return false;
        }

        public bool ValidateConfiguration()
        {
            if (string.IsNullOrEmpty(SDProfileToken)|| Host == "0.0.0.0")
            {
                //test for configuration error or Host=0.0.0.0 (to stop checking cloud camera)
                return true;
            }
            return ConfigureSelectedProfiles();
        }

        /// <summary>
        /// Refreshes both cloud statuses: Inactive when disabled, NotRegistered only while UID and
        /// DeviceId are both -1, and otherwise from the camera details reported by the cloud
        /// service. If only one of the two ids is -1, the query still runs. When the details cannot
        /// be fetched, the previous statuses are kept.
        /// </summary>
        public void UpdateStatus()
        {
            if (Enabled == false)
            {
                CloudRecordingStatus = CloudRecordingStatus.Inactive;
                CloudConnectionStatus = CloudConnectionStatus.Inactive;
                return;
            }
            if (UID == -1 && DeviceId == -1)
            {
                CloudRecordingStatus = CloudRecordingStatus.NotRegistered;
                CloudConnectionStatus = CloudConnectionStatus.NotRegistered;
            }
            else
            {
                XDocument cameraDetails = GetCameraDetails();
                if (cameraDetails != null)
                {
                    // The XML must have camera/cloud.recording and camera/cloud.connection
                    // elements holding true or false. For example, recording "true" with
                    // connection "false" gives Recording and Disconnected. A missing element, or
                    // text that is not a boolean, makes this throw.
                    CloudRecordingStatus = Convert.ToBoolean(cameraDetails.Element("camera").Element("cloud.recording").Value) ? CloudRecordingStatus.Recording : CloudRecordingStatus.Disabled;
                    CloudConnectionStatus = Convert.ToBoolean(cameraDetails.Element("camera").Element("cloud.connection").Value) ? CloudConnectionStatus.Connected : CloudConnectionStatus.Disconnected;
                }
            }
        }

        /// <summary>
        /// Path and query of the HD stream URI, set by ConfigureHDProfile or
        /// ConfigureManagedHDProfile; when the HD bitrate is over the limit, it is a copy of
        /// SecondaryStreamingQueryPath.
        /// </summary>
        public string PrimaryStreamingQueryPath
        {
            get;
            set;
        }

        /// <summary>
        /// Path and query of the SD stream URI, set by ConfigureSDProfile, which runs before the HD
        /// step reads this value.
        /// </summary>
        public string SecondaryStreamingQueryPath
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed for every data source: ONVIF, version 2.21, whatever DataType says.
        /// </summary>
        public DeviceProtocol Protocol
        {
            get { return DeviceProtocol.OnVif; }
        }

        public string ProtocolVersion
        {
            get { return "2.21"; }
        }

        /// <summary>
        /// Returns the SD profile while degraded, so callers asking for the HD profile get the
        /// stream that PrimaryStreamingQueryPath then points to.
        /// </summary>
        public Profile HDOnVifProfile
        {
            get
            {
                if (m_isHDDegraded == true)
                {
                    return SDOnVifProfile;
                }
                return m_HDProfile;
            }
        }

        public Profile SDOnVifProfile
        {
            get { return m_SDProfile; }
        }

        /// <summary>
        /// For any DataType other than videoonvif (compared ignoring case), this clears m_Bind
        /// under the lock. A source switched away from ONVIF therefore stays unbound until Bind
        /// sets the flag again.
        /// </summary>
        public bool IsBound
        {
            get
            {
                if (string.Compare(DataType, "videoonvif", true) != 0)
                {
                    //Not supported
                    lock (m_LockObject)
                    {
                        m_Bind = false;
                    }
                }
                return m_Bind;
            }
        }

        /// <summary>
        /// No event topic is supported by a data source, whatever the topic.
        /// </summary>
        public bool IsEventTopicSupported(string topic)
        {
            return false;
        }

        public bool Secured
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Null when the gateway service is missing or its MediaGateway does not implement
        /// ICloudStreamingInfo. The profile configuration methods read their bitrate and frame-rate
        /// limits from here.
        /// </summary>
        public ICloudStreamingInfo CloudStreamingInfo
        {
            get 
            {
                var mediaGatewayManager = GetCloudMediaGatewayService();
                if (mediaGatewayManager == null)
                    return null;
                return mediaGatewayManager.MediaGateway as ICloudStreamingInfo; 
            }
        }


        #region Private Methods

        /// <summary>
        /// Clears the binding and the device identity under the lock, and resets the cloud statuses
        /// to Unknown when enabled or Inactive when disabled. The bound profiles and cached encoder
        /// settings are kept.
        /// </summary>
        private void Unbind()
        {
            lock (m_LockObject)
            {
                m_Bind = false;
                m_Manufacturer = "n/a";
                m_Model = "n/a";
                m_SerialNumber = "n/a";

                if (Enabled == true)
                {
                    m_CloudConnectionStatus = CloudConnectionStatus.Unknown;
                    m_CloudRecordingStatus = CloudRecordingStatus.Unknown;
                }
                else
                {
                    m_CloudConnectionStatus = CloudConnectionStatus.Inactive;
                    m_CloudRecordingStatus = CloudRecordingStatus.Inactive;
                }
            }
        }

        /// <summary>
        /// Asks the local cloud service, over HTTP on its communication port, for the details of
        /// this UID and DeviceId (the query string carries action=cameradetails, uid and deviceid),
        /// with 60000 as the timeout argument, and parses the reply as XML. Returns null when the
        /// gateway, its cloud service interface or the response is missing.
        /// </summary>
        private XDocument GetCameraDetails()
        {
            XDocument xml = null;
            var mediaGatewayManager = GetCloudMediaGatewayService();
            if (mediaGatewayManager != null)
            {
                var cloudService = mediaGatewayManager.MediaGateway as IInternalCloudService;
                if (cloudService != null)
                {
                    var xmlStream = Ion.Framework.Http.HttpHelper.ExecuteGetRequest(string.Format("http://127.0.0.1:{0}?action=cameradetails&uid={1}&deviceid={2}", cloudService.CloudServiceCommunicationPort, UID, DeviceId), 60000);
                    if (xmlStream != null)
                    {
                        // The response stream is rewound before loading, so the whole document is
                        // parsed whatever position the request left it at.
                        xmlStream.Seek(0, SeekOrigin.Begin);
                        xml = XDocument.Load(xmlStream);
                    }
                }
            }
            return xml;
        }

        /// <summary>
        /// Builds a summary such as "1280x720; 15 fps; 2048 kbps;   (name)"; the three spaces come
        /// from the "; " separator plus the two before the parenthesis. A null resolution or rate
        /// control leaves its part out, a profile without an encoder configuration gives an empty
        /// string, and a null profile gives "n/a". Any exception returns whatever was built so far.
        /// </summary>
        private string GetStreamDetails(Profile profile)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                if (profile != null)
                {
                    if (profile.VideoEncoderConfiguration != null)
                    {
                        if (profile.VideoEncoderConfiguration.Resolution != null)
                            sb.Append(string.Format("{0}x{1}; ", profile.VideoEncoderConfiguration.Resolution.Width, profile.VideoEncoderConfiguration.Resolution.Height));
                        if (profile.VideoEncoderConfiguration.RateControl != null)
                        {
                            sb.Append(string.Format("{0} fps; ", profile.VideoEncoderConfiguration.RateControl.FrameRateLimit));
                            sb.Append(string.Format("{0} kbps; ", profile.VideoEncoderConfiguration.RateControl.BitrateLimit));
                        }
                        sb.Append("  (" + profile.Name + ")");
                    }
                }
                else { sb.Append("n/a"); }
            }
            catch
            {
            }
            return sb.ToString();
        }

        /// <summary>
        /// Configures SD first and HD only if SD succeeded, because the unmanaged HD path may reuse
        /// the SD stream path. Any failure yields false. For an ONVIF protocol fault that carries a
        /// web response, the response body is written to the console.
        /// </summary>
        private bool ConfigureSelectedProfiles()
        {
            bool configured = false;
            var client = GetOnvifClient();
            if (client != null && client.IsConnected)
            {
                try
                {
                    configured = ConfigureSDProfile();
                    if (configured)
                    {
                        configured = ConfigureHDProfile();
                    }
                }
                catch (ProtocolException protocolException)
                {
                    WebException webException = protocolException.InnerException as WebException;
                    if (webException != null)
                    {
                        Stream stream = webException.Response.GetResponseStream();
                        if (stream != null)
                        {
                            // The response is read whole after rewinding, sized by its Length, so
                            // this relies on a seekable stream.
                            stream.Seek(0, SeekOrigin.Begin);
                            byte[] bytes = new byte[stream.Length];
                            stream.Read(bytes, 0, (int)stream.Length);
                            Console.WriteLine(System.Text.Encoding.UTF8.GetString(bytes));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return configured;
        }

        /// <summary>
        /// Makes sure the camera's SD profile uses the configured source and encoder tokens,
        /// rewrites that encoder to the cloud SD limits and records the SD stream path. Returns
        /// true early when the device already has the cached m_VECSD settings. Any exception marks
        /// the cloud connection Disconnected and returns false.
        /// </summary>
        private bool ConfigureSDProfile()
        {
            try
            {
                var client = GetOnvifClient();
                if (client != null && client.IsConnected)
                {
                    // Both SD tokens are required; without them nothing is sent to the camera and
                    // the step fails.
                    if (string.IsNullOrEmpty(SDVideoSourceConfigurationToken) || string.IsNullOrEmpty(SDVideoEncoderConfigurationToken))
                    {
                        IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info, "Cloud data source configuration error: SDVideoSourceConfigurationToken or SDVideoEncoderConfigurationToken is empty");
                        return false;
                    }

                    // The profile is created or rebound through GetOrCreateProfile when it is
                    // missing, lacks a source or encoder configuration, or points at tokens other
                    // than the configured ones.
                    var profile = client.GetProfile(SDProfileToken);
                    if (profile == null)
                    {
                        profile = client.GetOrCreateProfile(DataSource.c_SDProfileName, SDProfileToken, SDVideoSourceConfigurationToken, SDVideoEncoderConfigurationToken);
                    }
                    else if (profile.VideoSourceConfiguration == null || profile.VideoEncoderConfiguration == null)
                    {
                        profile = client.GetOrCreateProfile(DataSource.c_SDProfileName, SDProfileToken, SDVideoSourceConfigurationToken, SDVideoEncoderConfigurationToken);
                    }
                    else if (profile.VideoSourceConfiguration.token != SDVideoSourceConfigurationToken || profile.VideoEncoderConfiguration.token != SDVideoEncoderConfigurationToken)
                    {
                        profile = client.GetOrCreateProfile(DataSource.c_SDProfileName, SDProfileToken, SDVideoSourceConfigurationToken, SDVideoEncoderConfigurationToken);
                    }

                    if (profile != null && profile.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
                    {
                        //Setting default rate Contro Values
                        var updatedVec = client.GetVideoEncoderConfiguration(SDVideoEncoderConfigurationToken);
                        if (updatedVec != null)
                        {
                            // When the camera already has exactly the cached settings (GOV length,
                            // resolution, bitrate, frame rate and encoding interval), nothing is
                            // rewritten and SD counts as configured.
                            if (m_VECSD != null)
                            {
                                if (m_VECSD.H264.GovLength == updatedVec.H264.GovLength &&
                                    m_VECSD.Resolution.Height == updatedVec.Resolution.Height &&
                                    m_VECSD.Resolution.Width == updatedVec.Resolution.Width &&
                                    m_VECSD.RateControl.BitrateLimit == updatedVec.RateControl.BitrateLimit &&
                                    m_VECSD.RateControl.FrameRateLimit == updatedVec.RateControl.FrameRateLimit &&
                                    m_VECSD.RateControl.EncodingInterval == updatedVec.RateControl.EncodingInterval)
                                    return true;
                            }

                            var options = client.GetVideoEncoderConfigurationOptions(updatedVec.token, profile.token);
                            VideoResolution rez = null;
                            if (options.H264 != null)
                            {
                                // The resolutions are sorted with VideoResolutionComparer, and the
                                // last one within 720x576 is kept. For a list sorted ascending,
                                // such as 352x288, 704x576 and 1280x720, the choice is 704x576.
                                // When nothing fits, m_VECSD stays as before.
                                List<VideoResolution> rezs = new List<VideoResolution>(options.H264.ResolutionsAvailable);
                                rezs.Sort(new VideoResolutionComparer());
                                rezs.ForEach(delegate(VideoResolution r)
                                {
                                    if (r.Width <= 720 && r.Height <= 576)
                                        rez = r;
                                });
                                if (rez != null)
                                {
                                    m_VECSD = updatedVec;
                                    m_VECSD.Resolution = rez;
                                    // The defaults are replaced by the cloud SD limits, and GOV
                                    // length is three times the frame rate, so 10 fps gives 30.
                                    int bitrateLimit = 200;
                                    int framerateLimit = 10;
                                    int govLength = framerateLimit * 3;
                                    lock (m_LockObject)
                                    {
                                        bitrateLimit = CloudStreamingInfo.SDBitrateLimit;
                                        framerateLimit = CloudStreamingInfo.SDFramerateLimit;
                                        govLength = framerateLimit * 3;
                                    }
                                    m_VECSD.H264.GovLength = govLength;
                                    m_VECSD.RateControl = new VideoRateControl() { FrameRateLimit = framerateLimit, BitrateLimit = bitrateLimit, EncodingInterval = updatedVec.RateControl.EncodingInterval };
                                }
                            }
                        }
                    }
                    IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info,
                                        string.Format("Try to set managed SD profile: rate control: frame limit={0},bitratelimit:{1},encoding int={2}", m_VECSD.RateControl.FrameRateLimit, m_VECSD.RateControl.BitrateLimit, m_VECSD.RateControl.EncodingInterval));
                    IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info,
                                        string.Format("Try to set managed SD profile: resolution: Width={0},Height={1}", m_VECSD.Resolution.Width, m_VECSD.Resolution.Height));
                    // The cached configuration is pushed to the camera on every run that did not
                    // return early. The profile is then read back to get its RTP unicast UDP
                    // stream URI.
                    client.SetVideoEncoderConfiguration(m_VECSD, true);
                    profile = client.GetProfile(SDProfileToken);
                    if (profile != null)
                    {
                        StreamType streamType = StreamType.RtpUnicast;
                        TransportProtocol transportProtocol = TransportProtocol.Udp;
                        string uri = client.StreamingUri(profile.token, streamType, transportProtocol);
                        if (uri != null)
                        {
                            Uri stream = new Uri(uri);
                            // Only the path and query of the stream URI are kept; the scheme, host
                            // and port are dropped.
                            SecondaryStreamingQueryPath = stream.PathAndQuery;
                        }
                        m_SDProfile = profile;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_CloudConnectionStatus = CloudConnectionStatus.Disconnected;
                IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info, string.Format("Cloud data source configuration error: {0}", ex));
            }
            return false;
        }

        /// <summary>
        /// Managed profiles are handed to ConfigureManagedHDProfile. Otherwise the existing HD
        /// profile is used as it is, and only its bitrate is compared with the cloud HD limit.
        /// Above the limit, the HD path becomes the SD path and m_isHDDegraded is set; at or below
        /// it, the HD profile's own RTP unicast UDP path is used. Exceptions return false without
        /// logging.
        /// </summary>
        private bool ConfigureHDProfile()
        {
            try
            {
                if (ProfilesManaged)
                    return ConfigureManagedHDProfile();
                var client = GetOnvifClient();
                if (client != null && client.IsConnected)
                {
                    var profile = client.GetProfile(HDProfileToken);
                    if (profile != null && profile.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
                    {
                        int profileBitrate = 200;
                        int bitrateLimit = 200;
                        lock (m_LockObject)
                        {
                            bitrateLimit = CloudStreamingInfo.HDBitrateLimit;
                        }
                        if (profile.VideoEncoderConfiguration.RateControl != null)
                        {
                            profileBitrate = profile.VideoEncoderConfiguration.RateControl.BitrateLimit;
                        }
                        // For example, a profile limit of 4096 against a cloud HD limit of 2048
                        // degrades to SD, while 2048 against 2048 does not. A profile without rate
                        // control is compared as 200.
                        if (profileBitrate > bitrateLimit)
                        {
                            //Set highestBitStreanQueryPath to SD profile stream since ProfilesManaged property is set to false and bit stream is too high
                            PrimaryStreamingQueryPath = SecondaryStreamingQueryPath;
                            m_isHDDegraded = true;
                        }
                        else
                        {
                            //We need to determine the streaming uri for the HD profile
                            StreamType streamType = StreamType.RtpUnicast;
                            TransportProtocol transportProtocol = TransportProtocol.Udp;
                            // If no URI comes back, PrimaryStreamingQueryPath and m_isHDDegraded
                            // keep their previous values, but the profile is still stored and true
                            // returned.
                            string uri = client.StreamingUri(profile.token, streamType, transportProtocol);
                            if (uri != null)
                            {
                                Uri stream = new Uri(uri);
                                PrimaryStreamingQueryPath = stream.PathAndQuery;
                                m_isHDDegraded = false;
                            }
                        }

                        if (profile != null)
                            m_HDProfile = profile;
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Managed counterpart of ConfigureSDProfile for HD. It makes sure the HD profile uses the
        /// configured tokens, rewrites its encoder to at most 1920x1080 with the cloud HD limits,
        /// and picks the stream URI that matches RtspStreamMode. When that URL differs from
        /// SourceUri, it is published as the new SourceUri and the configuration is persisted.
        /// </summary>
        private bool ConfigureManagedHDProfile()
        {
            try
            {
                if (string.IsNullOrEmpty(HDVideoSourceConfigurationToken) || string.IsNullOrEmpty(HDVideoEncoderConfigurationToken))
                {
                    IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info, "Cloud data source configuration error: HDVideoSourceConfigurationToken or HDVideoEncoderConfigurationToken is empty");
                    return false;
                }

                var client = GetOnvifClient();
                if (client != null && client.IsConnected)
                {
                    var profile = client.GetProfile(HDProfileToken);
                    if (profile == null)
                    {
                        profile = client.GetOrCreateProfile(DataSource.c_HDProfileName, HDProfileToken, HDVideoSourceConfigurationToken, HDVideoEncoderConfigurationToken);
                    }
                    else if (profile.VideoSourceConfiguration == null || profile.VideoEncoderConfiguration == null)
                    {
                        profile = client.GetOrCreateProfile(DataSource.c_HDProfileName, HDProfileToken, HDVideoSourceConfigurationToken, HDVideoEncoderConfigurationToken);
                    }
                    else if (profile.VideoSourceConfiguration.token != HDVideoSourceConfigurationToken || profile.VideoEncoderConfiguration.token != HDVideoEncoderConfigurationToken)
                    {
                        profile = client.GetOrCreateProfile(DataSource.c_HDProfileName, HDProfileToken, HDVideoSourceConfigurationToken, HDVideoEncoderConfigurationToken);
                    }

                    if (profile != null && profile.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
                    {
                        //Setting default rate Contro Values
                        //If the device is local and corresponding to SourceUri we should find the default Rate control and resolution. If we found it 
                        //we should update the dataSource resolution and rate control
                        var updatedVec = client.GetVideoEncoderConfiguration(HDVideoEncoderConfigurationToken);
                        if (updatedVec != null)
                        {
                            // The skip check applies only once SourceUri is set, so a source
                            // without a URI always rewrites the encoder and has a URI published.
                            if (string.IsNullOrEmpty(SourceUri) == false && m_VECHD != null)
                            {
                                if (m_VECHD.H264.GovLength == updatedVec.H264.GovLength &&
                                    m_VECHD.Resolution.Height == updatedVec.Resolution.Height &&
                                    m_VECHD.Resolution.Width == updatedVec.Resolution.Width &&
                                    m_VECHD.RateControl.BitrateLimit == updatedVec.RateControl.BitrateLimit &&
                                    m_VECHD.RateControl.FrameRateLimit == updatedVec.RateControl.FrameRateLimit &&
                                    m_VECHD.RateControl.EncodingInterval == updatedVec.RateControl.EncodingInterval)
                                    return true; //The configuration already exist

                            }
                            var options = client.GetVideoEncoderConfigurationOptions(updatedVec.token, profile.token);
                            VideoResolution rez = null;
                            if (options.H264 != null)
                            {
                                List<VideoResolution> rezs = new List<VideoResolution>(options.H264.ResolutionsAvailable);
                                rezs.Sort(new VideoResolutionComparer());
                                rezs.ForEach(delegate(VideoResolution r)
                                {
                                    // The last resolution in comparer order that fits within
                                    // 1920x1080 is kept, the same way the SD step picks within
                                    // 720x576.
                                    if (r.Width <= 1920 && r.Height <= 1080)
                                        rez = r;
                                });
                                if (rez != null)
                                {
                                    lock (m_LockObject)
                                    {
                                        m_VECHD = updatedVec;
                                        m_VECHD.Resolution = rez;
                                        // GOV length stays 45 unless the camera's maximum frame
                                        // rate is below the cloud HD limit; then that maximum is
                                        // used and GOV becomes three times it. For example, a
                                        // limit of 25 with a camera maximum of 12 gives 12 fps and
                                        // GOV 36, while a maximum of 30 keeps 25 fps and GOV 45.
                                        int govLength = 45;
                                        int fineFrameRateLimit = CloudStreamingInfo.HDFramerateLimit;
                                        int bitrateLimit = 1024;
                                        if (options.H264.FrameRateRange.Max < CloudStreamingInfo.HDFramerateLimit)
                                        {
                                            fineFrameRateLimit = options.H264.FrameRateRange.Max;
                                            govLength = fineFrameRateLimit * 3;
                                        }

                                        // The cloud HD bitrate limit always replaces the 1024
                                        // default.
                                        bitrateLimit = CloudStreamingInfo.HDBitrateLimit;

                                        m_VECHD.H264.GovLength = govLength;
                                        m_VECHD.RateControl = new VideoRateControl() { FrameRateLimit = fineFrameRateLimit, BitrateLimit = bitrateLimit, EncodingInterval = updatedVec.RateControl.EncodingInterval };
                                    }
                                }
                            }
                        }
                    }
                    IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info,
                                        string.Format("Try to set managed HD profile: rate control: frame limit={0},bitratelimit:{1},encoding int={2}", m_VECHD.RateControl.FrameRateLimit, m_VECHD.RateControl.BitrateLimit, m_VECHD.RateControl.EncodingInterval));
                    IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info,
                                        string.Format("Try to set managed HD profile: resolution: Width={0},Height={1}", m_VECHD.Resolution.Width, m_VECHD.Resolution.Height));
                    client.SetVideoEncoderConfiguration(m_VECHD, true);
                    profile = client.GetProfile(HDProfileToken);
                    if (profile != null)
                    {
                        StreamType streamType = StreamType.RtpUnicast;
                        TransportProtocol transportProtocol = TransportProtocol.Udp;
                        string uri = client.StreamingUri(profile.token, streamType, transportProtocol);
                        bool uriObtained = false;
                        if (uri != null)
                        {
                            Uri stream = new Uri(uri);
                            PrimaryStreamingQueryPath = stream.PathAndQuery;
                            uriObtained = true;
                        }

                        // normal and unicast keep the RTP unicast UDP URI. ssm and multicast ask
                        // for RTP multicast over UDP, tcp asks for RTP unicast over TCP, and http
                        // or https ask again with the unicast UDP settings. A null answer keeps
                        // the earlier URI.
                        if (RtspStreamMode != "unicast" && RtspStreamMode != "normal")
                        {
                            if (RtspStreamMode == "ssm" || RtspStreamMode == "multicast")
                            {
                                streamType = StreamType.RtpMulticast;
                                transportProtocol = TransportProtocol.Udp;
                            }
                            else if(RtspStreamMode == "tcp")
                            {
                                streamType = StreamType.RtpUnicast;
                                transportProtocol = TransportProtocol.Tcp;
                            }

                            string modeUri = client.StreamingUri(profile.token, streamType, transportProtocol);
                            if (modeUri != null)
                            {
                                uri = modeUri;
                                uriObtained = true;
                            }
                        }

                        if (uriObtained)
                        {
                            Uri stream = new Uri(uri);
                            // The published URL is rebuilt from the scheme, host, explicit port,
                            // path and query, which drops any user info in the camera's URI. It is
                            // compared with SourceUri ignoring case.
                            string url = $"{stream.Scheme}://{stream.Host}:{stream.Port}{stream.PathAndQuery}";
                            if (string.Compare(SourceUri, url, true) != 0)
                            {
                                // The new SourceUri is sent through the gateway service's
                                // SetProperty rather than assigned directly, and the configuration
                                // is persisted afterwards.
                                PropertyName name = new PropertyName("SourceUri", this + ".sourceuri");
                                PropertyDescription p = new PropertyDescription(name, url);
                                (GetCloudMediaGatewayService() as IService)?.SetProperty(p);
                                Persist(null);
                            }
                        }
                        m_HDProfile = profile;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_CloudConnectionStatus = CloudConnectionStatus.Disconnected;
                IonLogger.GetInstance().Log(TraceModule.IONGENERIC, TraceLevel.Info, string.Format("Cloud data source configuration error: {0}", ex));
            }
            return false;
        }

        /// <summary>
        /// this function returns the cloud media gateway manager service and if it is null, loads it from the ServiceManager and returns it
        /// </summary>
        /// <returns>CloudMediaGatewayManagerService</returns>
        private ICloudMediaGatewayManager GetCloudMediaGatewayService()
        {
            lock (m_LockObject)
            {
                // A failed lookup leaves the field null, so the lookup is tried again on the next
                // call.
                if (m_MediaGatewayManager == null)
                {
                    m_MediaGatewayManager = ServiceManager.GetInstance().GetService("CloudMediaGatewayManagerService") as ICloudMediaGatewayManager;
                }
            }
            return m_MediaGatewayManager;
        }

        /// <summary>
        /// Returns the ONVIF helper for Host and HttpPort only when host, username and password are
        /// all non-empty. Its credentials are updated when either differs, compared
        /// case-sensitively. A missing value or any exception gives null.
        /// </summary>
        private OnVifClientHelper GetOnvifClient()
        {
            OnVifClientHelper client = null;
            try
            {
                if (!string.IsNullOrEmpty(Host) && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                {
                    client = OnVifClientHelper.GetInstance(Host, HttpPort);
                    if (client != null)
                    {
                        if (string.Compare(client.Username, Username, false) != 0 || string.Compare(client.Password, Password, false) != 0)
                        {
                            client.Username = Username;
                            client.Password = Password;
                        }
                    }
                }
            }
            catch
            {
            }
            return client;
        }

        #endregion Private Methods

        #endregion Methods

        #region Members
        /// <summary>
        /// The SD name doubles as the SD profile token; each name is passed to GetOrCreateProfile
        /// when its managed profile has to be created.
        /// </summary>
        private static readonly string c_SDProfileName = "ALTETIX-SD";
        private static readonly string c_HDProfileName = "ALTETIX-HD";

        /// <summary>
        /// Used only as the lock object of the connection tests, so two probes of one source never
        /// overlap.
        /// </summary>
        private readonly Mutex m_TestConnectionMutex = new Mutex();

        private string m_Manufacturer = "n/a";
        private string m_Model = "n/a";
        private string m_SerialNumber = "n/a";
        private readonly string m_Url = string.Empty;
        /// <summary>
        /// Guards m_Bind, the cloud statuses, the reset in Unbind, the gateway lookup, the managed
        /// HD encoder cache and the reads of the cloud limits.
        /// </summary>
        private readonly object m_LockObject = new object();

        /// <summary>
        /// Last profiles read back from the camera by the configure methods; Unbind does not clear
        /// them.
        /// </summary>
        private Profile m_HDProfile;
        private Profile m_SDProfile;

        private ICloudMediaGatewayManager m_MediaGatewayManager;

        /// <summary>
        /// -1 means unset; UpdateStatus treats the source as not registered only while both UID and
        /// DeviceId are -1.
        /// </summary>
        public int UID
        {
            get;
            set;
        } = -1;

        public int DeviceId
        {
            get;
            set;
        } = -1;

        /// <summary>
        /// Encoder settings last prepared for the camera. They are compared with the device's
        /// current settings so that an unchanged configuration is not rewritten.
        /// </summary>
        private VideoEncoderConfiguration m_VECSD;
        private VideoEncoderConfiguration m_VECHD;

        /// <summary>
        /// Raw cloud statuses. They keep the enums' default values until UpdateStatus or Unbind
        /// sets them, and the CloudConnectionStatus getter adds the degraded case on read.
        /// </summary>
        private CloudConnectionStatus m_CloudConnectionStatus;
        private CloudRecordingStatus m_CloudRecordingStatus;
        #endregion Members
    }
}
