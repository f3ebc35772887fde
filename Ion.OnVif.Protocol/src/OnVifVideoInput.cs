/*
 * Adapts a device video source to the framework's video input interface, keeping most values in a
 * VideoInputBase that shares this object's configuration. The constructor registers the exposed
 * properties and then the component attributes. Initialize takes a device profile's source
 * configuration and runs UpdateConfigurationFromDestination, which queries the device through the
 * network protocol, drops the brightness, contrast, saturation and hue attributes, sets the
 * resolution as the only allowed input format and stores the frame rate. RequestJpeg needs that
 * source configuration, because it selects device profiles by the same source token. Many members
 * return fixed values or do nothing, and writes are not sent back to the device.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.OnVif.Client;
using Ion.OnVif.Discovery.Protocol;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Services.Core.Common;

namespace Ion.OnVif.Protocol
{
	public class OnVifVideoInput : DataObject, IVideoInput, IOnVifVideoInput
	{
		/// <summary>
		/// Holds the data configuration and the stored values behind most properties; getters and
		/// setters here delegate to it.
		/// </summary>
		private readonly VideoInputBase m_Base;
		private readonly OnVifNetworkProtocol m_NetworkProtocol;
		/// <summary>
		/// Null until Initialize or UpdateConfigurationFromDestination runs; the private Equals
		/// reads its SourceToken, so RequestJpeg needs it set first.
		/// </summary>
		private VideoSourceConfiguration m_VSC;

		/// <summary>
		/// Same naming rule as the input pin: internalId 0 on board 1 gives "videoinput_1:1".
		/// </summary>
		public OnVifVideoInput(int id, int internalId, int boardId, OnVifNetworkProtocol networkProtocol)
			: base(string.Format("videoinput_{0}:{1}", internalId + 1, boardId), boardId, new MemoryConfiguration(id), false)
		{
			m_Base = new VideoInputBase(internalId, boardId, m_Configuration, new VideoInputBase(-1));
			m_NetworkProtocol = networkProtocol;


			AddPropertyRegInfo("Enabled");
			AddPropertyRegInfo("Name");
			AddPropertyRegInfo("Brightness");
			AddPropertyRegInfo("Contrast");
			AddPropertyRegInfo("Deinterlacing");
			AddPropertyRegInfo("Hue");
			AddPropertyRegInfo("Saturation");
			AddPropertyRegInfo("SourceFrameRate");
			AddPropertyRegInfo("MediaAssociation");
			// InputSelect, HdSensor and SecondEncoderSelect get IsAttributeActive as their active
			// check, which always returns false.
			AddPropertyRegInfo("InputSelect", IsAttributeActive);
			AddPropertyRegInfo("DigitalInputFormat");
			AddPropertyRegInfo("HdSensor", IsAttributeActive);
			AddPropertyRegInfo("SecondEncoderSelect", IsAttributeActive);
			AddPropertyRegInfo("MotionEncoder");
			AddPropertyRegInfo("InputLockState");
			AddPropertyRegInfo("Standard");
			AddPropertyRegInfo("Codecs");
			AddPropertyRegInfo("MjpegCount");
			AddPropertyRegInfo("H264Count");
			AddPropertyRegInfo("H265Count");
			AddPropertyRegInfo("Mpeg4Count");
			AddPropertyRegInfo("MjpegConnectionType");
			AddPropertyRegInfo("H264ConnectionType");
			AddPropertyRegInfo("ChangeAnalogFormatSupported");

			// Must follow every AddPropertyRegInfo call so that all listed properties are part of
			// the registration.
			ServiceManager.GetInstance().RegisterComponentAttributes(this);
		}

		public void Initialize(Profile profile)
		{
			// Any exception is only written to the console; because m_VSC is assigned first, a
			// failure in the update still leaves the profile's source configuration stored.
			try
			{
				m_VSC = profile.VideoSourceConfiguration;
				UpdateConfigurationFromDestination(m_VSC);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		}


		public VideoSourceConfiguration SourceConfiguration
		{
			get
			{
				return m_VSC;
			}
		}

		public void UpdateConfigurationFromDestination(VideoSourceConfiguration vsc)
		{
			m_VSC = vsc;

			// Both queries use the source token, so they target the physical source rather than
			// this configuration.
			var imagingSettings = m_NetworkProtocol.GetImagingSettings(vsc.SourceToken);
			var sourceConfiguration = m_NetworkProtocol.GetVideoSource(vsc.SourceToken);

			// Brightness, contrast, saturation and hue are removed from the service manager on
			// every update, whatever the device returned.
			ServiceManager.GetInstance()
				.RemoveAttribute(m_ComponentName + ".brightness");

			ServiceManager.GetInstance()
				.RemoveAttribute(m_ComponentName + ".contrast");

			ServiceManager.GetInstance()
				.RemoveAttribute(m_ComponentName + ".saturation");

			// The possible values are set before DigitalInputFormat is assigned because its setter
			// validates the new value against them: a 1920 by 1080 source allows only "1920x1080"
			// and then stores it.
			if (sourceConfiguration?.Resolution != null)
			{
				var res = $"{sourceConfiguration.Resolution.Width}x{sourceConfiguration.Resolution.Height}";
				SetPossibleValues(m_ComponentName + ".digitalinputformat", res);
				DigitalInputFormat = res;
			}
			else
			{
				// Without a resolution the format attribute is removed instead of being given a
				// value.
				ServiceManager.GetInstance().RemoveAttribute(m_ComponentName + ".digitalinputformat");
			}

			ServiceManager.GetInstance()
				.RemoveAttribute(m_ComponentName + ".hue");

			// The device frame rate is stored as an integer, so 29.97 is stored as 30;
			// SourceFrameRate reads this entry back.
			m_Base.DataConfiguration["SourceFrameRate"] = Convert.ToInt32(sourceConfiguration.Framerate);
		}

		/// <summary>
		/// Empty, so property writes routed here through SetConfigToDestination change only local
		/// state and reach no device.
		/// </summary>
		public void UpdateConfigurationToDestination(PropertyNameList propNameList)
		{
		}

		/// <summary>
		/// Keeps only profiles whose source token matches this input's token, moves JPEG-encoded
		/// ones to the front, and asks for a snapshot from the first profile found.
		/// </summary>
		public byte[] RequestJpeg()
		{
			var profiles = m_NetworkProtocol.GetProfiles()
				.Where(p => Equals(p))
				.ToList();
			// Union keeps the JPEG profiles first and drops their duplicates from the full list,
			// so a non-JPEG profile is used only when no JPEG one matches; with no match at all a
			// null token is passed.
			var profile = profiles.Where(p => p.VideoEncoderConfiguration?.Encoding == VideoEncoding.JPEG).Union(profiles).FirstOrDefault();
			return m_NetworkProtocol.RequestJpeg(profile?.token);
		}

		public void OnResetConfiguration(object sender, string topicName, EventArgs e)
		{
		}

		#region IVideoInputBase implementation

		public IVideoInputBase Base
		{
			get { return m_Base; }
		}

		public int BoardInput
		{
			get { return m_Base.BoardInput; }
		}


		[PropertyAttribute(
			ComponentAttributeName = "#.enabled",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.Poweruser,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public override bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.name",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string Name
		{
			get { return ToString(); }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.brightness",
			MinValue = 0,
			MaxValue = 100,
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int Brightness
		{
			get { return m_Base.Brightness; }
			set
			{
				// Limits come from the registered property description rather than from the
				// attribute on this property: with 0 to 100 registered, 101 throws
				// InvalidRangeException and nothing is stored.
				var pd = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".brightness");
				var registeredAttribute = pd.PropertyAttribute;
				if (value < registeredAttribute.MinValue || value > registeredAttribute.MaxValue) throw new InvalidRangeException();
				m_Base.Brightness = value;
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.contrast",
			MinValue = 0,
			MaxValue = 100,
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int Contrast
		{
			get { return m_Base.Contrast; }
			set
			{
				var pd = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".contrast");
				var registeredAttribute = pd.PropertyAttribute;
				if (value < registeredAttribute.MinValue || value > registeredAttribute.MaxValue) throw new InvalidRangeException();
				m_Base.Contrast = value;
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.deinterlacing",
			PossibleValues = "none",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string Deinterlacing
		{
			get { return "none"; }
			set { }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.hue",
			MinValue = 0,
			MaxValue = 100,
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int Hue
		{
			get { return m_Base.Hue; }
			// Unlike Brightness, Contrast and Saturation, this setter stores the value without a
			// range check.
			set { m_Base.Hue = value; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.saturation",
			MinValue = 0,
			MaxValue = 100,
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int Saturation
		{
			get { return m_Base.Saturation; }
			set
			{
				var pd = ServiceManager.GetInstance().GetPropertyDescription(m_ComponentName + ".saturation");
				var registeredAttribute = pd.PropertyAttribute;
				if (value < registeredAttribute.MinValue || value > registeredAttribute.MaxValue) throw new InvalidRangeException();
				m_Base.Saturation = value;
			}
		}

		public string EncoderMirror
		{
			get { return "none"; }
		}

		public bool DewarpingEnabled
		{
			get { return false; }
		}

		public int DistortionRatio
		{
			get { return 0; }
		}

		public override int Id
		{
			get { return m_Base.Id; }
		}

		public override bool IsInternal
		{
			get { return m_Base.IsInternal; }
			set { m_Base.IsInternal = value; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.sourceframerate",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public double SourceFrameRate
		{
			get
			{
				// Falls back to 30 when no frame rate has been stored yet.
				if (m_Base.DataConfiguration["SourceFrameRate"] != null)
					return Convert.ToDouble(m_Base.DataConfiguration["SourceFrameRate"]);
				else
					return 30;
			}
		}

		public uint JpegStreamId
		{
			get
			{
				// The loop does not stop at a match, so the last MJPEG source's stream id is
				// returned, or 0 when there is none.
				uint JpegStreamId = 0;
				foreach (IVideoSource vsi in m_Base.VideoSourceList)
				{
					if (vsi.VideoSourceType == VideoSourceType.mjpeg)
					{
						JpegStreamId = vsi.StreamManagerStreamId;
					}
				}
				return JpegStreamId;
			}
		}

		public uint GetJpegMaxFrameSize
		{
			get
			{
				// Only the first MJPEG source is checked: a resolution containing 'x' selects the
				// larger limit, and in either case the loop ends there; with no MJPEG source the
				// default is kept.
				uint maxFrameSize = 0x3E800;
				foreach (IVideoSource vsi in m_Base.VideoSourceList)
				{
					if (vsi.VideoSourceType == VideoSourceType.mjpeg)
					{
						var splitRes = vsi.Resolution.IndexOf('x');
						if (splitRes == -1)
							break;
						else
							maxFrameSize = 0xA2800;

						break;
					}
				}
				return maxFrameSize;
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.mediaassociation",
			PossibleValues = "none",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string MediaAssociation
		{
			get
			{
				return m_Base.MediaAssociation;
			}
			set
			{
				m_Base.MediaAssociation = value;
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.inputselect",
			IsAttributeActiveProperty = "IsAttributeActive",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsRebootRequired = true)]
		public string InputSelect
		{
			get { return null; }
			set { throw new NotSupportedException(); }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.digitalinputformat",
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string DigitalInputFormat
		{
			get
			{
				return m_Base.DigitalInputFormat;
			}
			set
			{
				// Validates against the values registered under ToString() plus the suffix, the
				// same list UpdateConfigurationFromDestination fills with the device resolution.
				AttributeValidation.Validate(this, ToString() + ".digitalinputformat", value);
				m_Base.DigitalInputFormat = value;
			}
		}

		public string DigitalInputFormatValues
		{
			get { return DigitalInputFormat; }
		}

		public string DigitalInputAspectRatio
		{
			get { return "na"; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.hdsensor",
			IsAttributeActiveProperty = "IsAttributeActive",
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsRebootRequired = true)]
		public string HdSensor
		{
			get { return null; }
			set { throw new NotSupportedException(); }
		}

		public string HdSensorValues
		{
			get { return string.Empty; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.secondencoderselect",
			IsAttributeActiveProperty = "IsAttributeActive",
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string SecondEncoderSelect
		{
			get { return null; }
			set { throw new NotSupportedException(); }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.motionencoder",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string MotionEncoder
		{
			get
			{
				return m_Base.MotionEncoder;
			}
			set
			{
				var propertyDescription = ServiceManager.GetInstance()
					.GetPropertyDescription
						(m_ComponentName + ".motionencoder");

				// Rejects any value not found in the registered possible values before it is
				// stored.
				if (!AttributeValidation.CheckStringPossibleValue(value, propertyDescription.PropertyAttribute.PossibleValues))
					throw new InvalidRangeException();


				m_Base.MotionEncoder = value;
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.inputlockstate",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string InputLockState
		{
			get
			{
				// Reports "locked" until a lock state has been stored in the configuration.
				if (m_Base.DataConfiguration["InputLockState"] != null)
					return Convert.ToString(m_Base.DataConfiguration["InputLockState"]);
				else
					return "locked";
			}
		}

		public BoardInfoBoardCpuInfo RemoteCpu
		{
			get { return m_Base.RemoteCpu; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.standard",
			PossibleValues = "NTSC",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string Standard
		{
			get { return m_Base.Standard; }
			set { }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.codecs",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string Codecs
		{
			get
			{
				// Always starts with h264 and appends ",mjpeg" once for each enabled MJPEG source,
				// so two enabled MJPEG sources give "h264,mjpeg,mjpeg".
				var result = new StringBuilder("h264");

				foreach (IVideoSource vsi in VideoSourceList)
				{
					if (vsi.VideoSourceType == VideoSourceType.mjpeg && vsi.Enabled)
					{
						result.Append(",mjpeg");
					}
				}

				return result.ToString();
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.mjpegcount",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int MjpegCount
		{
			get
			{
				// Stops at the first enabled MJPEG source, so this count is only ever 0 or 1,
				// whereas the H.264 and H.265 counts add up every matching source.
				foreach (IVideoSource vsi in VideoSourceList)
				{
					if (vsi.VideoSourceType == VideoSourceType.mjpeg && vsi.Enabled)
					{
						return 1;
					}
				}

				return 0;
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.h264count",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int H264Count
		{
			get
			{
				int count = 0;

				foreach (IVideoSource vsi in VideoSourceList)
				{
					if (vsi.VideoSourceType == VideoSourceType.h264 && vsi.Enabled)
					{
						count++;
					}
				}

				return count;
			}
		}
		[PropertyAttribute(
			ComponentAttributeName = "#.h265count",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int H265Count
		{
			get
			{
				int count = 0;

				foreach (IVideoSource vsi in VideoSourceList)
				{
					if (vsi.VideoSourceType == VideoSourceType.h265 && vsi.Enabled)
					{
						count++;
					}
				}

				return count;
			}
		}
		[PropertyAttribute(
			ComponentAttributeName = "#.mpeg4count",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int Mpeg4Count
		{
			get { return 0; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.mjpegconnectiontype",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string MjpegConnectionType
		{
			get { return StreamingConnectionType.http.ToString(); }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.h264connectiontype",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public string H264ConnectionType
		{
			get { return StreamingConnectionType.rtsp_tcp.ToString(); }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.changeanalogformatsupported",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public bool ChangeAnalogFormatSupported
		{
			get
			{
				return false;
			}
		}

		public bool UseOnlyOneInput => false;

		public bool RennedorReducedMode => false;

		public bool FormatAutoDetect => false;

		public uint CaptureCount => 0;

		public string VideoInputId => m_Base.VideoInputId;
		public List<IVideoSource> VideoSourceList => m_Base.VideoSourceList;
		public string CreationInputSelect => null;

		public bool PositionRequired => false;

		public bool UseSensorMotionDetection => false;

		public void GetConfigFromDestination(PropertyNameList propNameList)
		{
		}

		public void GetInputAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
		{
		}

		public void GetInputStatistics(ref List<StatisticElement> seList, string pathBase)
		{
		}

		/// <summary>
		/// Forwards to UpdateConfigurationToDestination, which is empty.
		/// </summary>
		public void SetConfigToDestination(PropertyNameList propNameList)
		{
			UpdateConfigurationToDestination(propNameList);
		}

		public void ValidateProperties(IVideoInputObjects videoInputObjects)
		{
		}

		public bool ValidateSource()
		{
			return true;
		}
		#endregion
		#region IDataObject

		public override string ToString()
		{
			return "videoinput_" + m_Base.VideoInputId;
		}

		#endregion



		public string GetDeviceSerial()
		{
			return m_NetworkProtocol.GetDeviceSerialNumber();
		}

		public void SetPtzPosition(int Pan, int Tilt)
		{

		}

		public void SetPtzZoom(int Zoom)
		{

		}

		public void GetPtzPosition(out int Pan, out int Tilt)
		{
			Pan = 0;
			Tilt = 0;
		}

		public void GetPtzZoom(out int Zoom)
		{
			Zoom = 0;
		}

		public void SetPtzNorth(int Pan)
		{

		}

		public int GetPtzNorth()
		{
			return 0;
		}

		public bool HighSpeedPositionQuery()
		{
			return false;
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.motionsupported",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public bool MotionSupported => m_NetworkProtocol.Device.IsEventTopicSupported("VideoInput/MotionEvent");

		[PropertyAttribute(
			ComponentAttributeName = "#.roicount",
			ReadAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService")]
		public int RoiCount
		{
			get { return MotionSupported ? 1 : 0; }
		}

		public bool Force25Fps => m_Base.Force25Fps;

		public InputLockState GetCurrentLockState()
		{
			// Returns null; the InputLockState property reads the stored configuration value
			// instead.
			return null;
		}

		public void UpdateLockState(InputLockState NewLockState)
		{
		}

		public void RefreshAlive()
		{
		}

		public void RefreshVideoSourceFramerate()
		{
		}

		public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
		{
			return base.Persist(propertyNames);
		}

		public void MoveStart()
		{

		}

		public void MoveStop()
		{

		}

		/// <summary>
		/// Always false, which makes the three attributes registered with it inactive.
		/// </summary>
		private bool IsAttributeActive()
		{
			return false;
		}

		/// <summary>
		/// Matches each incoming property by the end of its name and applies the first matching
		/// branch only. Where possible values are given, they are set before the setter so that
		/// range and value checks see the new list, and a failing check throws and skips the rest
		/// of the list. Lock state and source frame rate go straight into the configuration because
		/// those properties have no setters.
		/// </summary>
		private void UpdateConfiguration(List<HttpProperty> httpProperties)
		{
			foreach (HttpProperty httpProperty in httpProperties)
			{
				if (httpProperty.Name.EndsWith("brightness"))
				{
					SetPossibleValues(m_ComponentName + ".brightness", httpProperty.PossibleValues);
					Brightness = Convert.ToInt32(httpProperty.Value);
				}
				else if (httpProperty.Name.EndsWith("contrast"))
				{
					SetPossibleValues(m_ComponentName + ".contrast", httpProperty.PossibleValues);
					Contrast = Convert.ToInt32(httpProperty.Value);
				}
				else if (httpProperty.Name.EndsWith("saturation"))
				{
					SetPossibleValues(m_ComponentName + ".saturation", httpProperty.PossibleValues);
					Saturation = Convert.ToInt32(httpProperty.Value);
				}
				else if (httpProperty.Name.EndsWith("hue"))
				{
					SetPossibleValues(m_ComponentName + ".hue", httpProperty.PossibleValues);
					Hue = Convert.ToInt32(httpProperty.Value);
				}
				else if (httpProperty.Name.EndsWith("standard"))
				{
					SetPossibleValues(m_ComponentName + ".standard", httpProperty.PossibleValues);
					Standard = httpProperty.Value;
				}
				else if (httpProperty.Name.EndsWith("deinterlacing"))
				{
					SetPossibleValues(m_ComponentName + ".deinterlacing", httpProperty.PossibleValues);
					Deinterlacing = httpProperty.Value;
				}
				else if (httpProperty.Name.EndsWith("enabled"))
				{
					Enabled = Convert.ToBoolean(httpProperty.Value);
				}
				else if (httpProperty.Name.EndsWith("inputlockstate"))
				{
					m_Base.DataConfiguration["InputLockState"] = httpProperty.Value;
				}
				else if (httpProperty.Name.EndsWith("sourceframerate"))
				{
					m_Base.DataConfiguration["SourceFrameRate"] = Convert.ToInt32(httpProperty.Value);
				}
				else if (httpProperty.Name.EndsWith("motionencoder"))
				{
					SetPossibleValues(m_ComponentName + ".motionencoder", httpProperty.PossibleValues);
					MotionEncoder = httpProperty.Value;
				}
				else if (httpProperty.Name.EndsWith("mediaassociation"))
				{
					SetPossibleValues(m_ComponentName + ".mediaassociation", httpProperty.PossibleValues);
					MediaAssociation = httpProperty.Value;
				}
			}
		}

		/// <summary>
		/// True only when the profile, its source configuration and its token are all non-null and
		/// the token equals m_VSC.SourceToken; m_VSC itself must already be set.
		/// </summary>
		private bool Equals(Profile p) => p?.VideoSourceConfiguration?.SourceToken?.Equals(m_VSC.SourceToken) == true;
	}
}
