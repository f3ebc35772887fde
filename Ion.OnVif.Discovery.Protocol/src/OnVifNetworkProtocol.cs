/*
 * Talks to one ONVIF device by sending SOAP requests over plain HTTP. Each public method builds a
 * SoapCallHelper, either through the GetSoapCall overloads or by setting its fields inline, sends
 * it with OnVifClient.OnVifHttpRequest while holding a per-channel lock, and turns the typed
 * response into a return value or a default. Initialize must run before the service calls. It
 * reads the device clock so WSSecurityDateTime can follow device time, checks the credentials with
 * digest first and then without, and fills the service paths from GetCapabilities and then
 * GetServices. Calls built by GetSoapCall share m_CallContext, which keeps the last recorded
 * failure. Event pulls run on one background thread with their own context, which
 * CancelPullMessages can abort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http.Exceptions;
using Ion.OnVif.Client;
using Ion.OnVif.Client.Device;
using Ion.OnVif.Client.Media;
using Ion.OnVif.Client.Events;
using Ion.OnVif.Client.Media2;
using Ion.Soap.Common;
using System.Net;
using Ion.OnVif.Client.Ptz;
using Ion.OnVif.Client.DeviceIO;
using System.IO;
using Ion.Framework.Logging;
using System.Threading;
using Ion.Framework.Helpers;
using System.Xml;
using System.ServiceModel.Channels;
using DateTime = System.DateTime;
using Media = Ion.OnVif.Client.Media;
using Media2 = Ion.OnVif.Client.Media2;
using Imaging = Ion.OnVif.Client.Imaging;

namespace Ion.OnVif.Discovery.Protocol
{
	/******************************************************************
	 * 
	 * OnvifNet工具类， 用于实现基于WebRequest的onvif访问方式
	 * 
	 *******************************************************************/
    public class OnVifNetworkProtocol
    {
		/// <summary>
		/// Default request timeout in milliseconds. Renew and SetVideoEncoderConfiguration double
		/// it to 10000, and GetServices and VerifyMedia2Service pass 10000 directly.
		/// </summary>
		private const int Timeout = 5000;

        /// <summary>
        /// Device UTC clock as last read, paired with the local UTC moment of that read in
        /// m_LocalDateTime. WSSecurityDateTime adds the local time elapsed since then to this
        /// value. Both start at the same instant, so before any clock read the offset is zero.
        /// Example: the device reported 12:00:00 when local UTC was 12:00:30; ten seconds later the
        /// property gives 12:00:10.
        /// </summary>
        private DateTime m_DeviceDateTime = DateTime.UtcNow;
		/// <summary>
		/// GetSystemDateTime writes this together with m_DeviceDateTime under m_LockObject.
		/// GetDeviceDateTime reads the pair under the same lock.
		/// </summary>
		private DateTime m_LocalDateTime = DateTime.UtcNow;

		/// <summary>
		/// Hardware address of the first network interface, stored only by a successful
		/// ValidateAuthentication. It stays null until then, and GetMacAddress does not update it.
		/// </summary>
		private string m_DeviceMac;
		
		/// <summary>
		/// One lock object per channel group. Methods that take the same object run one at a time
		/// on this instance. Methods under different objects can overlap even though most of them
		/// share m_CallContext through GetSoapCall.
		/// </summary>
		private object m_LockDeviceNoAuthenticationChannel = new object();
        private object m_LockDeviceAuthenticationChannel = new object();
        private object m_LockMediaChannel = new object();
        private object m_LockEventPortChannel = new object();
        private object m_LockImagingPortChannel = new object();
        private object m_LockPullPointSubscriptionChannel = new object();
        private object m_LockSubscriptionManagerChannel = new object();
        private object m_LockPtzChannel = new object();

		/// <summary>
		/// Non-null while a PullMessages request is in flight. BeginPullMessages starts a new
		/// worker only when this is null. The worker clears it when it finishes, and
		/// CancelPullMessages clears it after aborting.
		/// </summary>
		private Thread m_PullMessagesThread;

        /// <summary>
        /// Kept apart from m_CallContext so the WebRequest of the pending pull can be found and
        /// aborted by CancelPullMessages. It also means resetting it between pulls does not clear
        /// failures recorded by other calls.
        /// </summary>
        private HttpCallContext m_PullMessageCallContext = new HttpCallContext();

        /// <summary>
        /// Starts true. ValidateAuthentication sets it false when the digest attempt yields no
        /// response, and it stays false until the next validation. Most requests copy it into
        /// UseDigestAuthentication.
        /// </summary>
        private bool m_DigestAuthSupported = true;

		/// <summary>
		/// Source of host, HTTP port, credentials and the Secured flag for every request.
		/// </summary>
		private IDeviceInfo m_Device;
		/// <summary>
		/// Passed to each helper built by GetSoapCall. Initialize and ValidateAuthentication also
		/// store failures in it, and callers read it through CallContext.
		/// </summary>
		private IHttpCallContext m_CallContext;

        /// <summary>
        /// Set true by GetDeviceCapabilities when a listed version has major 1, or major 2 with
        /// minor at most 41. Nothing in this class sets it back to false.
        /// </summary>
        private bool m_IsOnVifModel = false;

        /// <summary>
        ///
        /// Services
        /// 
        /// </summary>
        private string m_MediaService, m_Media2Service, m_ImagingService, 
						m_EventPortService, m_DeviceIOPortService, m_PtzService;
		/// <summary>
		/// Path used for device-service calls, and the fallback for every other service path in
		/// GetServices. The other paths stay null until GetDeviceCapabilities or GetServices fills
		/// them. Because this one starts non-empty, the device-namespace branch of GetServices
		/// keeps this value.
		/// </summary>
		private string m_DeviceService = "/onvif/device_service";
		/// <summary>
		/// Default RTSP port, readable and writable through RtspPort.
		/// </summary>
		private int m_RTSPPort = 554;

		/// <summary>
		/// Guards the clock pair so GetDeviceDateTime returns a device time and local reference
		/// taken from the same read.
		/// </summary>
		private object m_LockObject = new object();

		/// <summary>
		/// 构造，并给相机信息赋值
		/// </summary>
		/// <param name="device"></param>
		public OnVifNetworkProtocol(IDeviceInfo device)
        {
			// Only stores the device. No request is sent until Initialize or another method is
			// called.
			m_Device = device;
			// This shared context is handed to every helper from GetSoapCall, so its Exception
			// reflects the most recent recorded failure across those calls.
			m_CallContext = new HttpCallContext();
        }

		/**
		 * 创建部分服务的信道对象，创建前先获取时间戳、校验认证
		 */
		public bool Initialize()
        {
			// The result is true only when the clock read succeeded and ValidateAuthentication
			// passed. Failures in the capability and service discovery that follow are swallowed,
			// so true can come back with some service paths still empty.
			bool validAuthentication = false;
			try
			{
				IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "Initialize ONVIF Network Protocol");
				//1.先获取时间戳
				SystemDateTime date = GetSystemDateTime();
				// Credentials are checked only after the clock is known, because every request
				// stamps WSSecurityDateTime from the stored pair.
				if (date != null)
				{
					//把时间存入类变量
					m_DeviceDateTime = new DateTime(date.UTCDateTime.Date.Year, date.UTCDateTime.Date.Month, date.UTCDateTime.Date.Day,
											date.UTCDateTime.Time.Hour, date.UTCDateTime.Time.Minute, date.UTCDateTime.Time.Second);
					m_LocalDateTime = DateTime.UtcNow;

					try
					{
						// Exceptions that escape the validation are kept in the call context. The
						// device host is logged only at debug level.
						validAuthentication = ValidateAuthentication();
					}
					catch (Exception ex)
					{
						validAuthentication = false;
						m_CallContext.Exception = ex;
						IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "Initialization failed with Exception for device " + m_Device.Host);
					}

                    if (validAuthentication)
					{
						try
						{
							// Capabilities run first because GetServices fills only paths that are
							// still empty, so XAddrs from GetCapabilities win over those from
							// GetServices. The property list returned here is discarded; only the
							// service paths and the version flag it sets are used.
							GetDeviceCapabilities();

							// If GetServices fails, its catch points every empty path at
							// m_DeviceService, so later calls still have a path to post to.
							GetServices();
						}
						catch { }
					}//end if
				}//end if
			}
			catch (Exception ex)
			{
				validAuthentication = false;
				m_CallContext.Exception = ex;
				LogException("ONVIF Network Protocol Initialization", ex);
			}


            return validAuthentication;
		}

        /// <summary>
        /// Sends GetNetworkInterfaces with credentials, first with digest authentication and then
        /// without it, and returns true only when the response has at least one interface whose
        /// first entry has a non-empty hardware address. The outcome also sets
        /// m_DigestAuthSupported, which later requests copy, and m_DeviceMac. A 401 on the first
        /// try, or a 400 or 401 on the second, leaves an UnauthorizedException in the call context.
        /// </summary>
        public bool ValidateAuthentication()
        {
            GetNetworkInterfaces gni = new GetNetworkInterfaces();
            GetNetworkInterfacesResponse gnir = null;

			bool authentication = false;

			SoapCallHelper soapCallHelper = null;
			// Reset so a repeated validation tries digest again, instead of staying on the
			// non-digest mode chosen earlier.
			m_DigestAuthSupported = true;

			lock (this.m_LockDeviceAuthenticationChannel)
			{                
				/// ValidationNetwork call with digest authentication
				try
				{
					// This overload creates a default GetNetworkInterfaces through Activator and
					// uses the current m_DigestAuthSupported, which is true at this point.
					soapCallHelper = this.GetSoapCall(
									true,
									"http://www.onvif.org/ver10/device/wsdl",
									this.m_DeviceService,
									typeof(GetNetworkInterfaces),
									typeof(GetNetworkInterfacesResponse),
									Timeout);
					gnir = OnVifClient.OnVifHttpRequest(soapCallHelper) as GetNetworkInterfacesResponse;
				}
                catch (WebException e) when (e.Response is HttpWebResponse eResponse && eResponse.StatusCode == HttpStatusCode.Unauthorized)
                {                    
                    m_CallContext.Exception = new UnauthorizedException();
                }
				catch { }
			}//end lock

			/// If valid response then We have authentication
			if (gnir != null)
			{
				// Only the first interface is inspected. A non-null response with no interfaces,
				// or with an empty hardware address, leaves authentication false and does not
				// trigger the retry, because the retry runs only when gnir is null.
				if (gnir.NetworkInterfaces != null && gnir.NetworkInterfaces.Length > 0)
				{
					if (!string.IsNullOrEmpty(gnir.NetworkInterfaces[0].Info.HwAddress))
					{
						this.m_DeviceMac = gnir.NetworkInterfaces[0].Info.HwAddress;
                        m_DigestAuthSupported = true;
                        authentication = true;                       
                    }
				}//end if
			}
			else
			{
				// If invalid response then retry without digest authentication
				m_DigestAuthSupported = false;
				try
				{
					// Reuses the helper from the first attempt. Its context is m_CallContext, so
					// the reset clears any exception stored by that attempt before this one runs.
					soapCallHelper.CallContext.Reset();
					soapCallHelper.UseDigestAuthentication = m_DigestAuthSupported;

					gnir = OnVifClient.OnVifHttpRequest(soapCallHelper) as GetNetworkInterfacesResponse;

					if (gnir != null && gnir.NetworkInterfaces != null && gnir.NetworkInterfaces.Length > 0)
					{
						if (!string.IsNullOrEmpty(gnir.NetworkInterfaces[0].Info.HwAddress))
						{
							this.m_DeviceMac = gnir.NetworkInterfaces[0].Info.HwAddress;                            
                            authentication = true;                            
                        }
					}//end if
				}//end try
				catch (WebException e) when (e.Response is HttpWebResponse eResponse && (eResponse.StatusCode == HttpStatusCode.BadRequest || eResponse.StatusCode == HttpStatusCode.Unauthorized))
				{
					m_CallContext.Exception = new UnauthorizedException();
				}
				catch(Exception e)
				{
					m_CallContext.Exception = e;
				}
			}//end else

			// True only when one of the two attempts returned an interface with a hardware
			// address.
			return authentication;
		}

		/// <summary>
		/// Gets the device.
		/// </summary>
		/// <returns></returns>
		public IDeviceInfo Device
		{
			get { return m_Device; }
		}

		/// <summary>
		/// Gets the call context.
		/// </summary>
		/// <returns></returns>
		public IHttpCallContext CallContext
		{
			get { return m_CallContext; }
		}	

		/**
		 * Get: deviceDateTime, localTime
		 */
		public DateTime GetDeviceDateTime(out DateTime localTime)
		{
			// Returns the device reading and its local reference as one consistent pair. A caller
			// can add DateTime.UtcNow minus localTime to get the current device time.
			lock (this.m_LockObject)
			{
				localTime = m_LocalDateTime;
				return m_DeviceDateTime;
			}
		}//end method
		/// <summary>
		/// Read without m_LockObject, so it may come from a different update than a concurrent
		/// GetDeviceDateTime.
		/// </summary>
		public DateTime GetLocalDateTime()
		{
			return m_LocalDateTime;
		}//end method

		/// <summary>
		/// Gets the Mac address.
		/// </summary>
		/// <returns></returns>
		public string MacAddress
		{
			get { return m_DeviceMac; }
		}

		/// <summary>
		/// Gets or sets the RTSP port.
		/// </summary>
		/// <value>
		/// The RTSP port.
		/// </value>
		public virtual int RtspPort
		{
			get { return m_RTSPPort; }
			set { m_RTSPPort = value; }
		}

        /// <summary>
        /// The model argument is ignored. The answer is the version flag set by
        /// GetDeviceCapabilities, which is false until that has run.
        /// </summary>
        public bool IsModelSupported(string model)
        {
			return this.m_IsOnVifModel;
        }

        public string GetDeviceSerialNumber()
        {
			// Returns the serial number held by the device info object, not one read from the
			// device.
			return this.m_Device.SerialNumber;
        }

        /// <summary>
        /// MEDIA2
        /// </summary>
        public bool IsMedia2Supported
        {
            // True only after GetServices found a Media2 service, or after its fallback confirmed
            // Media2 through VerifyMedia2Service.
            get { return !string.IsNullOrEmpty(m_Media2Service); }
        }

        /// <summary>
        /// Asks the Media v1 service for a stream URI for one profile, stream type and transport.
        /// Returns the URI, or null when the response, its MediaUri or its Uri is missing, or when
        /// the call fails.
        /// </summary>
        public string StreamingUri(string profileToken, StreamType streamType, TransportProtocol transport)
        {
            const string defNS = "http://www.onvif.org/ver10/media/wsdl";

            try
            {
                StreamSetup setup = new StreamSetup();
                setup.Stream = streamType;
                setup.Transport = new Transport();
                setup.Transport.Protocol = transport;

                lock (this.m_LockMediaChannel)
                {
					// Logged before the request so a hang or timeout can be matched to the profile
					// and transport that caused it.
					IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, String.Format("StreamingUri for profile: {0} - streamType: {1} - transport: {2}",
																				profileToken, streamType.ToString(), transport.ToString()));

					// ProfileToken parameter added to request object to support some rare firmware (Verint VS525-1-B)
					Media.GetStreamUriResponse gsuri = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, defNS, this.m_MediaService,
                                                                        typeof(Media.GetStreamUri), typeof(Media.GetStreamUriResponse),
																		new Media.GetStreamUri() { ProfileToken = profileToken, StreamSetup = setup}, 
							                                            Timeout)) as Media.GetStreamUriResponse;

                    // A null response, a null MediaUri or an empty Uri all take the logged null
                    // path instead of throwing.
                    if (!string.IsNullOrEmpty(gsuri?.MediaUri?.Uri))
                    {
						IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "StreamingUri MediaUri: " + gsuri.MediaUri.Uri);
						return gsuri.MediaUri.Uri;
					}
					else
					{
						IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "StreamingUri MediaUri is null");
					}
                }//end lock
            }
            catch (Exception ex)
            {
                // A WebException for a multicast request is logged as unsupported without the
                // exception details. All other failures go through LogException, which tries to
                // parse a SOAP fault from the response body.
                if(streamType == StreamType.RTPMulticast && ex is WebException)
                {
					IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, 
							String.Format("StreamingUri MediaUri not supported for profile: {0} - streamType: {1} - transport: {2}",
							profileToken, streamType.ToString(), transport.ToString()));
				}
                else
                {
                    LogException("StreamingUri", ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the Media v1 service for a snapshot URI for one profile. Returns the URI, or null
        /// on failure or when there is no response.
        /// </summary>
        public string SnapshotUri(string profileToken)
        {
            const string defNS = "http://www.onvif.org/ver10/media/wsdl";

            try
            {
                lock (this.m_LockMediaChannel)
                {
                    Media.GetSnapshotUriResponse rsp = null;
                    SoapCallHelper helper = null;
                    try
                    {
						helper = this.GetSoapCall(true, defNS, this.m_MediaService,
                                                        typeof(Media.GetSnapshotUri), typeof(Media.GetSnapshotUriResponse),
                                                        new Media.GetSnapshotUri() { ProfileToken = profileToken },
                                                        Timeout);
						rsp = OnVifClient.OnVifHttpRequest(helper) as Media.GetSnapshotUriResponse;                           
                    }
                    catch (Exception ex)
                    {
                        // The helper's context is the shared m_CallContext. When it holds a SOAP
                        // fault, the device's fault reason is logged as a plain unavailability
                        // message; other failures get the full LogException treatment.
                        if (helper != null && helper.CallContext.SoapException != null)
                        {
                            SoapException soapEx = helper.CallContext.SoapException as SoapException;
                            IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "SnapshotUri not available for " + profileToken + ": " + soapEx.Reason);
                        }
                        else
                        {
                            LogException("GetSnapshotUri", ex);
                        }
                    }
                    if (rsp != null)
                    {
                        // Any exception thrown while reading the response is caught by the outer
                        // handler, which logs it and returns null.
                        return rsp.MediaUri.Uri;
                    }
                }//end lock
            }
            catch (Exception ex)
            {
                LogException("GetSnapshotUri", ex);
            }

            return null;
        }

        /// <summary>
        /// Reads the device clock, first without credentials, and stores it with the current local
        /// UTC time for WSSecurityDateTime. Returns the device's SystemDateTime, or null when no
        /// attempt got a response. Every exception is swallowed here.
        /// </summary>
        public SystemDateTime GetSystemDateTime()
        {
            SystemDateTime sysDateTime = null;

            try
            {
                const string defNS = "http://www.onvif.org/ver10/device/wsdl";

                lock (this.m_LockDeviceNoAuthenticationChannel)
                {
					GetSystemDateAndTimeResponse gsdtResponse = null;

					// The first attempt is anonymous. Only a 400 or 401 turns on the authenticated
					// attempts below; any other exception goes straight to the outer catch, which
					// returns null.
					bool withAuthentication = false;
					// Kept local to this method. The outcome of these attempts does not change
					// m_DigestAuthSupported.
					bool withDigest = true;

					try
					{
						gsdtResponse = OnVifClient.OnVifHttpRequest(this.GetSoapCall(withAuthentication, withDigest, defNS, this.m_DeviceService,
																typeof(GetSystemDateAndTime), typeof(GetSystemDateAndTimeResponse),
																Timeout)) as GetSystemDateAndTimeResponse;
					}
					catch (WebException e) when (e.Response is HttpWebResponse eResponse && (eResponse.StatusCode == HttpStatusCode.BadRequest || eResponse.StatusCode == HttpStatusCode.Unauthorized))
					{
						/// BadRequest or Unauthorized : Authentication required
						withAuthentication = true;
					}

					// Authenticated attempts still stamp the stored clock pair, which at this
					// point is either the previous reading or the default with zero offset.
					if (withAuthentication)
					{
						try
						{
							/// authentication supported : try to login
							try
							{
								gsdtResponse = OnVifClient.OnVifHttpRequest(this.GetSoapCall(withAuthentication, withDigest, defNS, this.m_DeviceService,
															typeof(GetSystemDateAndTime), typeof(GetSystemDateAndTimeResponse),
															Timeout)) as GetSystemDateAndTimeResponse;
							}
							catch (WebException e) when (e.Response is HttpWebResponse eResponse && (eResponse.StatusCode == HttpStatusCode.BadRequest || eResponse.StatusCode == HttpStatusCode.Unauthorized))
							{
								// DigestAuthentication not supported retry with PasswordDigest ws-security autentication
								withDigest = false;
								gsdtResponse = OnVifClient.OnVifHttpRequest(this.GetSoapCall(withAuthentication, withDigest, defNS, this.m_DeviceService,
															typeof(GetSystemDateAndTime), typeof(GetSystemDateAndTimeResponse),
															Timeout)) as GetSystemDateAndTimeResponse;
							}
						}
						catch { }
					}//end if

					// Only a response updates the stored pair, so a failed read keeps the previous
					// offset for WSSecurityDateTime.
					if (gsdtResponse != null)
                    {
                        sysDateTime = gsdtResponse.SystemDateAndTime;
                        lock (m_LockObject)
                        {
                            // Builds the DateTime from its UTC parts, truncated to whole seconds.
                            // A SystemDateAndTime without a UTCDateTime makes this throw, and the
                            // outer catch then returns null.
                            m_DeviceDateTime = new DateTime(sysDateTime.UTCDateTime.Date.Year, sysDateTime.UTCDateTime.Date.Month, sysDateTime.UTCDateTime.Date.Day,
                                                    sysDateTime.UTCDateTime.Time.Hour, sysDateTime.UTCDateTime.Time.Minute, sysDateTime.UTCDateTime.Time.Second);
                            m_LocalDateTime = DateTime.UtcNow;
                        }
                    }                    
                }//lock
            }
            catch { }

            return sysDateTime;
        }//end method 

        /// <summary>
        /// Queries GetDeviceInformation and returns six name/value properties in a fixed order:
        /// Manufacturer, Model, FirmwareVersion, SerialNumber, Hardwareid and Name. Name repeats
        /// the model. When the response is null, all six are still returned with empty values.
        /// Request exceptions are not caught here and reach the caller.
        /// </summary>
        public List<HttpProperty> GetDeviceInformation()
        {
            //sent back values
            string manufacturer = String.Empty;
            string model = String.Empty;
            string firmwareVersion = String.Empty;
            string serialNumber = String.Empty;
            string hardwareId = String.Empty;

			string name = String.Empty;
		
			List<HttpProperty> httpProperties = new List<HttpProperty>(5);

			lock (this.m_LockDeviceAuthenticationChannel)
            {
                //get information
                GetDeviceInformationResponse gdir = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/device/wsdl", this.m_DeviceService,
                                                                                typeof(GetDeviceInformation), typeof(GetDeviceInformationResponse),
                                                                                Timeout)) as GetDeviceInformationResponse;

                //read value
                if (gdir != null)
                {
                    manufacturer = gdir.Manufacturer;
                    model = gdir.Model;
                    firmwareVersion = gdir.FirmwareVersion;
                    serialNumber = gdir.SerialNumber;
                    hardwareId = gdir.HardwareId;
					name = gdir.Model;
                }

				//manufacturer
				httpProperties.Add(new HttpProperty() { Name = "Manufacturer", Value = manufacturer});

				//model
				httpProperties.Add(new HttpProperty() { Name = "Model", Value = model });

				//firmware
				httpProperties.Add(new HttpProperty() { Name = "FirmwareVersion", Value = firmwareVersion });

				//serial
				httpProperties.Add(new HttpProperty() { Name = "SerialNumber", Value = serialNumber });

				//hardware
				httpProperties.Add(new HttpProperty() { Name = "Hardwareid", Value = hardwareId });

				//device name
				httpProperties.Add(new HttpProperty() { Name = "Name", Value = name });
            }
            return httpProperties;
        }

        /// <summary>
        ///
        /// Version 1.0 and up 
        /// 
        /// </summary>
        public List<HttpProperty> GetDeviceCapabilities()
        {
            /// sent back values
			List<HttpProperty> httpProperties = new List<HttpProperty>(4);
			//protocolVersion
			//webUri

            GetCapabilitiesResponse capabilitiesResponse = null;
			// Sends GetCapabilities on the device channel. It returns properties for the first
			// supported protocol version and the device XAddr, and as a side effect fills the
			// media, imaging, PTZ, events and DeviceIO service paths. Failures are logged and the
			// properties gathered so far are returned.
			lock (this.m_LockDeviceAuthenticationChannel)
			{
				SoapCallHelper helper = this.GetSoapCall(true, "http://www.onvif.org/ver10/device/wsdl", this.m_DeviceService,
																typeof(GetCapabilities), typeof(GetCapabilitiesResponse),
																Timeout);

                try
                {
                    GetCapabilities request = new GetCapabilities();
                    request.Category = new CapabilityCategory[1];
                    request.Category[0] = CapabilityCategory.All;

                    // The request sent is the default object that GetSoapCall built through
                    // Activator.
                    capabilitiesResponse = OnVifClient.OnVifHttpRequest(helper) as GetCapabilitiesResponse;
                    if (capabilitiesResponse != null && capabilitiesResponse.Capabilities != null)
                    {
                        /// Device
                        if (capabilitiesResponse.Capabilities.Device != null)
                        {
                            if (capabilitiesResponse.Capabilities.Device.System != null)
                            {
                                if (capabilitiesResponse.Capabilities.Device.System.SupportedVersions != null && capabilitiesResponse.Capabilities.Device.System.SupportedVersions.Length > 0)
                                {
                                    // Picks the first accepted version in device order. Example: a
                                    // list of 2.60 then 2.40 skips 2.60, accepts 2.40, adds
                                    // ProtocolVersion "2.40" and stops. Because the flag is never
                                    // cleared, a repeated call records whichever version comes
                                    // first.
                                    foreach (OnvifVersion v in capabilitiesResponse.Capabilities.Device.System.SupportedVersions)
                                    {
                                        if (v.Major == 1)
                                        {
                                            m_IsOnVifModel = true;
                                        }
                                        else if ((v.Major == 2) && (v.Minor <= 41))
                                        {
                                            m_IsOnVifModel = true;
                                        }

                                        if (m_IsOnVifModel)
                                        {
											/// ProtocolVersion
											httpProperties.Add(new HttpProperty() { Name = "ProtocolVersion", Value = String.Format("{0}.{1}", v.Major, v.Minor) });
                                            break;
                                        }
                                    }//end foreach
                                }//end if
                            }//end if

                            /// WebUri
							httpProperties.Add(new HttpProperty() { Name = "WebUri", Value = capabilitiesResponse.Capabilities.Device.XAddr });
						}//end if

						/// MediaServices
						if (capabilitiesResponse.Capabilities.Media != null)
                        {
                            string sAddress = capabilitiesResponse.Capabilities.Media.XAddr;
                            if (!string.IsNullOrEmpty(sAddress))
                            {
                                // Only the absolute path of each XAddr is kept, and requests go to
                                // m_Device.Host and HttpPort. An XAddr on port 8080 therefore
                                // still reaches the device's configured HTTP port. A malformed
                                // XAddr makes Uri throw, so the remaining paths stay unset and the
                                // error is logged.
                                Uri uMedia = new Uri(sAddress);
                                this.m_MediaService = uMedia.AbsolutePath;
                            }
                        }//end if

                        /// Imaging
                        if (capabilitiesResponse.Capabilities.Imaging != null)
                        {
                            string sAddress = capabilitiesResponse.Capabilities.Imaging.XAddr;
                            if (!string.IsNullOrEmpty(sAddress))
                            {
                                Uri uAddress = new Uri(sAddress);
                                this.m_ImagingService = uAddress.AbsolutePath;
                            }
                        }//end if

                        /// PTZ
                        if (capabilitiesResponse.Capabilities.PTZ != null)
                        {
                            string sAddress = capabilitiesResponse.Capabilities.PTZ.XAddr;
                            if (!string.IsNullOrEmpty(sAddress))
                            {
                                Uri uAddress = new Uri(sAddress);
                                this.m_PtzService = uAddress.AbsolutePath;
                            }
                        }//end if

                        /// EventsService
                        if (capabilitiesResponse.Capabilities.Events != null)
                        {
                            /// EventPort endpoint
                            string sAddress = capabilitiesResponse.Capabilities.Events.XAddr;
                            if (!string.IsNullOrEmpty(sAddress))
                            {
                                Uri uAddress = new Uri(sAddress);
                                this.m_EventPortService = uAddress.AbsolutePath;
                            }
                        }//end if

                        /// DeviceIO
                        if (capabilitiesResponse.Capabilities.Extension != null)
                        {
                            if (capabilitiesResponse.Capabilities.Extension.DeviceIO != null)
                            {
                                string sAddress = capabilitiesResponse.Capabilities.Extension.DeviceIO.XAddr;
                                if (!string.IsNullOrEmpty(sAddress))
                                {
                                    Uri uAddress = new Uri(sAddress);
                                    this.m_DeviceIOPortService = uAddress.AbsolutePath;
                                }
                            }
                        }//end if
                    }//end if
                }
                catch (Exception ex)
                {
					LogException("GetCapabilities", ex);
                }
            }//end lock

            return httpProperties;
        }

        /// <summary>
        /// Sends GetServices and fills each service path that is still empty from the entry whose
        /// namespace matches, ignoring case. Later duplicates are ignored because the path is no
        /// longer empty. On any failure, including a null response that makes the loop throw, the
        /// catch points every still-empty path at m_DeviceService. Media2 is the exception: it gets
        /// that fallback only when VerifyMedia2Service gets a Media2 response on that path.
        /// </summary>
        private void GetServices()
        {
            try
            {
                lock (this.m_LockDeviceAuthenticationChannel)
                {

                    GetServicesResponse gsr = null;
                    SoapCallHelper helper = this.GetSoapCall(true, "http://www.onvif.org/ver10/device/wsdl", this.m_DeviceService,
                                                                typeof(GetServices), typeof(GetServicesResponse),
                                                                10000);
                    gsr = OnVifClient.OnVifHttpRequest(helper) as GetServicesResponse;

                    /// Services available
                    foreach (Service service in gsr.Service)
                    {
                        // Uri throws on a malformed XAddr. Paths set before that entry are kept,
                        // and the fallback fills the rest.
                        Uri uri = new Uri(service.XAddr);

                        string absolutepath = uri.AbsolutePath;
                        string serviceNamespace = service.Namespace;

						if ((string.Compare(serviceNamespace, "http://www.onvif.org/ver10/device/wsdl", true) == 0) && string.IsNullOrEmpty(this.m_DeviceService))
						{
							this.m_DeviceService = absolutepath;
						}
						else if ((string.Compare(serviceNamespace, "http://www.onvif.org/ver10/deviceIO/wsdl", true) == 0) && string.IsNullOrEmpty(this.m_DeviceIOPortService))
						{
							this.m_DeviceIOPortService = absolutepath;
						}
						else if ((string.Compare(serviceNamespace, "http://www.onvif.org/ver20/imaging/wsdl", true) == 0) && string.IsNullOrEmpty(this.m_ImagingService))
						{
							this.m_ImagingService = absolutepath;
						}
						else if ((string.Compare(serviceNamespace, "http://www.onvif.org/ver10/media/wsdl", true) == 0) && string.IsNullOrEmpty(this.m_MediaService))
						{
							this.m_MediaService = absolutepath;
						}
						else if ((string.Compare(serviceNamespace, "http://www.onvif.org/ver20/ptz/wsdl", true) == 0) && string.IsNullOrEmpty(this.m_PtzService))
						{
							this.m_PtzService = absolutepath;
						}
						else if ((string.Compare(serviceNamespace, "http://www.onvif.org/ver10/events/wsdl", true) == 0) && string.IsNullOrEmpty(this.m_EventPortService))
						{
							this.m_EventPortService = absolutepath;
						}
						else if ((string.Compare(serviceNamespace, "http://www.onvif.org/ver20/media/wsdl", true) == 0) && string.IsNullOrEmpty(this.m_Media2Service))
						{
							this.m_Media2Service = absolutepath;
						}
					}//end foreach
                }//end lock
            }
            catch (Exception ex)
            {
				/// Services not available
				if (string.IsNullOrEmpty(this.m_EventPortService))
				{
					this.m_EventPortService = this.m_DeviceService;
				}
				if (string.IsNullOrEmpty(this.m_ImagingService))
				{
					this.m_ImagingService = this.m_DeviceService;
				}
				if (string.IsNullOrEmpty(this.m_MediaService))
				{
					this.m_MediaService = this.m_DeviceService;
				}
                // The probe runs inside the catch, outside the device lock, and sends a request
                // with a 10-second timeout.
                if (string.IsNullOrEmpty(this.m_Media2Service) && this.VerifyMedia2Service())
                {
                    this.m_Media2Service = this.m_DeviceService;
                }
                if (string.IsNullOrEmpty(this.m_DeviceIOPortService))
				{
					this.m_DeviceIOPortService = this.m_DeviceService;
				}

				if (string.IsNullOrEmpty(this.m_PtzService))
				{
					this.m_PtzService = this.m_DeviceService;
				}
				LogException("GetServices", ex);
            }
        }

        /// <summary>
        /// Probes for Media2 on the device service path by sending a Media2 GetProfiles. Any
        /// non-null response counts as support, and every exception means no support.
        /// </summary>
        private bool VerifyMedia2Service()
        {
            Media2.GetProfilesResponse gpResponse = null;
            try
            {
                gpResponse = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver20/media/wsdl", this.m_DeviceService,
                                                                            typeof(Media2.GetProfiles), typeof(Media2.GetProfilesResponse),
                                                                            10000
                                                                            )
                 																            ) as Media2.GetProfilesResponse;
            }
            catch{}

            return (gpResponse != null);
        }

        /// <summary>
        /// Returns the Media v1 service capabilities, or null when the call fails or there is no
        /// response. It posts to the media path but holds the device-channel lock, so it waits on
        /// device calls and not on media calls.
        /// </summary>
        public Capabilities1 GetMediaServiceCapabilities()
        {
            Media.GetServiceCapabilitiesResponse serviceCap = null;
            lock (m_LockDeviceAuthenticationChannel)
            {
                try
                {
                    serviceCap = OnVifClient.OnVifHttpRequest
                                    (
                                        this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
                                                            typeof(Ion.OnVif.Client.Media.GetServiceCapabilities),
                                                            typeof(Ion.OnVif.Client.Media.GetServiceCapabilitiesResponse),
                                                            Timeout)
                                    ) as Media.GetServiceCapabilitiesResponse;
                }
                catch (Exception ex)
                {
                    LogException("GetServiceCapabilities", ex);
                }//end try
            }


            return serviceCap?.Capabilities;
        }

		/// <summary>
		/// MEDIA SERVICE
		/// </summary>
		/// <param name="profileToken"></param>
		public void RequestIFrame(string profileToken)
		{
            const string defNS = "http://www.onvif.org/ver10/media/wsdl";

            try
			{
				lock (this.m_LockMediaChannel)
				{
                    OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, defNS, this.m_MediaService,
                                                            typeof(Ion.OnVif.Client.Media.SetSynchronizationPoint),
                                                            typeof(Ion.OnVif.Client.Media.SetSynchronizationPointResponse),
                                                            new Ion.OnVif.Client.Media.SetSynchronizationPoint() { ProfileToken = profileToken },
                                                            Timeout));
				}//end lock
			}
			catch { }
		}

		/// <summary>
		/// Gets one JPEG in two steps: a Media v1 GetSnapshotUri, then an HTTP GET on that URI with
		/// the device credentials and a 15-second timeout. Returns the body bytes, or null if
		/// either step fails. The media lock is held across both steps, so other media calls can
		/// wait up to 5 plus 15 seconds.
		/// </summary>
		public byte[] RequestJpeg(string profileToken)
		{
            const string defNS = "http://www.onvif.org/ver10/media/wsdl";

            byte[] data = null;

			MediaUri mediaUri = null;
			try
			{
				lock (this.m_LockMediaChannel)
				{
					/// Media service call
					Media.GetSnapshotUriResponse response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, defNS, this.m_MediaService,
																				typeof(Media.GetSnapshotUri), typeof(Media.GetSnapshotUriResponse),
																				new Media.GetSnapshotUri() { ProfileToken = profileToken },
																				Timeout)) as Media.GetSnapshotUriResponse;

					if (response != null)
					{
						mediaUri = response.MediaUri;
					}

					/// If success then open webrequest else device error
					if (mediaUri != null)
					{
						WebRequest request = IonWebRequest.GetWebRequest(mediaUri.Uri, new IonWebRequest.ConnectionInfo(m_Device.Username, m_Device.Password));
						request.ContentType = "text/plain";
						request.Method = "GET";
						request.Timeout = 15000;
						((HttpWebRequest)request).KeepAlive = false;

						IonWebResponse webResponse = null;
						try
						{
							// A failed download is swallowed here, and data stays null.
							webResponse = IonWebRequest.GetWebResponse(request);
						}
						catch { }

						if (webResponse != null)
                        {
                            using (MemoryStream ms = webResponse.BinaryPayload)
                            {
                                // GetBuffer can return an array larger than the data, so only
                                // Length bytes are copied. Example: a 1000-byte body in a
                                // 1024-byte buffer yields a 1000-byte array.
                                data = new byte[ms.Length];
                                Buffer.BlockCopy(ms.GetBuffer(), 0, data, 0, (int)ms.Length);
                                ms.Close();
                            }
						}//end if
					}//end if
				}//end lock
			}
			catch (Exception ex)
			{
				LogException("RequestJpeg", ex);
			}
			return data;
		}

		/// <summary>
		/// Fetches one Media v1 profile by token. Returns null when the device has no such profile,
		/// when there is no response, or when the call fails for any reason. GetOrCreateProfile
		/// treats all of these as a missing profile.
		/// </summary>
		public Profile GetProfile(string profileToken)
		{
			Profile profile = null;
			try
			{
				lock (this.m_LockMediaChannel)
				{
					IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "GetProfile: " + profileToken);

					GetProfileResponse response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																					typeof(GetProfile), typeof(GetProfileResponse),
																					new GetProfile() { ProfileToken = profileToken }, Timeout)
																					) as GetProfileResponse;

					if (response != null)
					{
						profile = response.Profile;
					}
				}//end lock
			}
			catch (Exception ex)
			{
				LogException("GetProfile: " + profileToken, ex);
			}
			return profile;
		}

		/// <summary>
		/// Returns every Media v1 profile, or an empty list when the response or its Profiles is
		/// null. Request exceptions reach the caller, since only the lock is released on the way
		/// out.
		/// </summary>
		public List<Profile> GetProfiles()
		{
			Media.GetProfilesResponse response = null;
			List<Profile> profiles = new List<Profile>();
			lock (this.m_LockMediaChannel)
			{
				response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																				typeof(Media.GetProfiles), typeof(Media.GetProfilesResponse),
																				Timeout)
																				) as Media.GetProfilesResponse;
			}//end lock

			if ((response != null) && (response.Profiles != null))
			{
				profiles.AddRange(response.Profiles);
			}

			return profiles;
		}

		/// <summary>
		/// Returns the device's video sources, or an empty list when there is no response. Request
		/// exceptions reach the caller.
		/// </summary>
		public List<VideoSource> GetVideoSources()
        {
            GetVideoSourcesResponse response = null;
			lock (this.m_LockMediaChannel)
			{
				response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																				typeof(GetVideoSources), typeof(GetVideoSourcesResponse),
																				Timeout)
																				) as GetVideoSourcesResponse;
                if (response != null)
                {
					return new List<VideoSource>(response.VideoSources);
				}
			}
			return new List<VideoSource>();
		}

		/// <summary>
		/// Sends a fresh GetVideoSources on each call and returns the first source whose token
		/// matches exactly, or null when none does.
		/// </summary>
		public VideoSource GetVideoSource(string token)
		{            
			foreach (VideoSource vs in this.GetVideoSources())
			{
				if (vs.token == token)
					return vs;
			}	            
			return null;
		}

		/// <summary>
		/// Fetches one Media v1 encoder configuration by token, or null when there is no response.
		/// Request exceptions reach the caller.
		/// </summary>
		public VideoEncoderConfiguration GetVideoEncoderConfiguration(string token)
		{
			VideoEncoderConfiguration vec = null;
			lock (this.m_LockMediaChannel)
			{
				GetVideoEncoderConfigurationResponse response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																							typeof(GetVideoEncoderConfiguration), typeof(GetVideoEncoderConfigurationResponse),
																							new GetVideoEncoderConfiguration() { ConfigurationToken = token },
																							Timeout
																							)) as GetVideoEncoderConfigurationResponse;
                if (response != null)
                {
                    vec = response.Configuration;
                }
			}//end lock

			return vec;
		}

        /// <summary>
        /// Lists Media2 encoder configurations from m_Media2Service. Callers can check
        /// IsMedia2Supported first, because that path is empty unless Media2 was found. Returns
        /// null when there is no response, and request exceptions reach the caller.
        /// </summary>
        public VideoEncoder2Configuration[] GetVideoEncoder2Configurations()
        {
            VideoEncoder2Configuration[] configurations = null;

            lock (this.m_LockMediaChannel)
            {
                Media2.GetVideoEncoderConfigurationsResponse response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver20/media/wsdl", this.m_Media2Service,
                                                                                            typeof(Media2.GetVideoEncoderConfigurations), typeof(Media2.GetVideoEncoderConfigurationsResponse),
                                                                                            new Media2.GetVideoEncoderConfigurations(),
                                                                                            Timeout
                                                                                            )) as Media2.GetVideoEncoderConfigurationsResponse;
                if (response != null)
                {
                    configurations = response.Configurations;
                }
            }//end lock

            return configurations;
        }

        /// <summary>
        /// Turns an exception into an empty array. A null response from the inner call is still
        /// returned as null.
        /// </summary>
        public VideoEncoder2Configuration[] GetVideoEncoder2ConfigurationsOrEmpty()
        {
            try
            {
                return this.GetVideoEncoder2Configurations();
            }
            catch { }
            return new VideoEncoder2Configuration[] { };
        }

        /// <summary>
        /// Reads imaging settings for a video source token from the imaging path. Returns null on
        /// failure or when there is no response.
        /// </summary>
        public ImagingSettings20 GetImagingSettings(string token)
        {
            ImagingSettings20 imagingSettings = null;
            try
            {
                lock (this.m_LockImagingPortChannel)
                {
                    Imaging.GetImagingSettingsResponse response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver20/imaging/wsdl", this.m_ImagingService,
                                                                                typeof(Imaging.GetImagingSettings), typeof(Imaging.GetImagingSettingsResponse),
                                                                                new Imaging.GetImagingSettings() { VideoSourceToken = token },
                                                                                Timeout)) as Imaging.GetImagingSettingsResponse;
                    if (response != null)
                    {
                        imagingSettings = response.ImagingSettings;
                    }
                }//end lock
            }
            catch { }
            return imagingSettings;
        }

        /// <summary>
        /// Fetches Media v1 encoder options for a configuration token. It builds the helper inline,
        /// with action names taken from the operation, always sends credentials, uses a new call
        /// context and does not set Secured. When the UseWcf setting is on, no request is sent and
        /// null is returned. Request exceptions reach the caller.
        /// </summary>
        public VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(string token)
        {
            VideoEncoderConfigurationOptions options = null;

            lock (this.m_LockMediaChannel)
            {
				if (ConfigurationSettings.GetInstance().UseWcf == false)
				{
					Media.GetVideoEncoderConfigurationOptionsResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
					{
						Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "GetVideoEncoderConfigurationOptions"),
						ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "GetVideoEncoderConfigurationOptionsResponse"),
						RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
						ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
						OnVifService = this.m_MediaService,
						RequestType = typeof(Media.GetVideoEncoderConfigurationOptions),
						ResponseType = typeof(Media.GetVideoEncoderConfigurationOptionsResponse),
						RequestObject = new Media.GetVideoEncoderConfigurationOptions() { ConfigurationToken = token },
						Host = m_Device.Host,
						Port = m_Device.HttpPort,
						Username = m_Device.Username,
						Password = m_Device.Password,
						WSSecurityDateTime = this.WSSecurityDateTime,
						Timeout = Timeout,
						UseDigestAuthentication = m_DigestAuthSupported
					}) as Media.GetVideoEncoderConfigurationOptionsResponse;

					if (response != null)
					{
						options = response.Options;
					}
				}//end if
            }//end lock

            return options;
        }


        /// <summary>
        /// Returns the topic set elements from GetEventProperties, or null when the response has no
        /// TopicSet. Unlike its neighbours it ignores the UseWcf setting. Only a TimeoutException
        /// is turned into a null result; any other exception, including one raised while reading a
        /// null response, reaches the caller.
        /// </summary>
        public XmlElement[] GetEventProperties()
        {
            try
            {
                lock (this.m_LockEventPortChannel)
                {
                    GetEventPropertiesResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl", "GetEventProperties"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl", "GetEventPropertiesResponse"),
                        RequestNamespace = "http://www.onvif.org/ver10/events/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver10/events/wsdl",
						OnVifService = this.m_EventPortService,
						RequestType = typeof(GetEventProperties),
                        ResponseType = typeof(GetEventPropertiesResponse),
                        RequestObject = new GetEventProperties(),
                        Host = m_Device.Host,
                        Port = m_Device.HttpPort,
                        Username = m_Device.Username,
                        Password = m_Device.Password,
                        WSSecurityDateTime = this.WSSecurityDateTime,
                        Timeout = Timeout,
                        UseDigestAuthentication = m_DigestAuthSupported
                    }) as GetEventPropertiesResponse;

                    return response.TopicSet != null ? response.TopicSet.Any : null;
                }
            }
            catch (System.TimeoutException) { }
            catch (System.ServiceModel.ProtocolException) { throw; }
            catch (System.ServiceModel.FaultException) { throw; }
            catch (Exception) { throw; }

            return null;
        }

        /// <summary>
        /// Creates a pull-point subscription whose initial termination time is an ISO 8601
        /// duration. Example: timeout 60 becomes "PT60S". Returns the device response, or null when
        /// the UseWcf setting is on. Request exceptions reach the caller.
        /// </summary>
        public CreatePullPointSubscriptionResponse CreatePullPointSubscription(int timeout)
        {
            CreatePullPointSubscription createPullPointSubscription = new CreatePullPointSubscription();
            createPullPointSubscription.InitialTerminationTime = String.Format("PT{0}S", timeout);

            lock(this.m_LockEventPortChannel)
			{
				if (ConfigurationSettings.GetInstance().UseWcf == false)
				{
					return OnVifClient.OnVifHttpRequest(new SoapCallHelper()
					{
						Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl", "CreatePullPointSubscription"),
						ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl", "CreatePullPointSubscriptionResponse"),
						RequestNamespace = "http://www.onvif.org/ver10/events/wsdl",
						ResponseNamespace = "http://www.onvif.org/ver10/events/wsdl",
						OnVifService = this.m_EventPortService,
						RequestType = typeof(CreatePullPointSubscription),
						ResponseType = typeof(CreatePullPointSubscriptionResponse),
						RequestObject = createPullPointSubscription,
						Host = m_Device.Host,
						Port = m_Device.HttpPort,
						Username = m_Device.Username,
						Password = m_Device.Password,
						WSSecurityDateTime = this.WSSecurityDateTime,
						Timeout = Timeout,
						UseDigestAuthentication = m_DigestAuthSupported
					}) as CreatePullPointSubscriptionResponse;
				}
			}

			return null;
		}


		/// <summary>
		/// Renews a subscription at the manager endpoint returned by CreatePullPointSubscription.
		/// Only that endpoint's path and query are used, and the request goes to m_Device.Host and
		/// HttpPort. The termination time is sent as "PT{timeout}S", with a doubled request
		/// timeout, and additionalHeader travels as the helper's AdditionalHeader. Nothing is sent
		/// when UseWcf is on, and failures reach the caller.
		/// </summary>
		public void Renew(string subscriptionEndpoint, int timeout, XmlElement additionalHeader)
        {
            if (additionalHeader != null)
            {
				MessageHeader messageHeader = MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
            }
			lock (this.m_LockSubscriptionManagerChannel)
			{
				if (ConfigurationSettings.GetInstance().UseWcf == false)
				{
					Uri uri = new Uri(subscriptionEndpoint);
					Renew renew = new Renew();
					renew.TerminationTime = String.Format("PT{0}S", timeout);

					// The action uses the WS-Notification subscription manager namespace, while
					// the body elements are in the base notification namespace.
					OnVifClient.OnVifHttpRequest(new SoapCallHelper()
					{
						Action = string.Format("{0}/{1}", "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager", "RenewRequest"),
						ReplyAction = string.Format("{0}/{1}", "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager", "RenewResponse"),
						RequestNamespace = "http://docs.oasis-open.org/wsn/b-2",
						ResponseNamespace = "http://docs.oasis-open.org/wsn/b-2",
						OnVifService = uri.PathAndQuery,
						RequestType = typeof(Renew),
						ResponseType = typeof(RenewResponse),
						RequestObject = renew,
						Host = m_Device.Host,
						Port = m_Device.HttpPort,
						Username = m_Device.Username,
						Password = m_Device.Password,
						WSSecurityDateTime = this.WSSecurityDateTime,
						Timeout = Timeout * 2,
						UseDigestAuthentication = m_DigestAuthSupported,
						AdditionalHeader = additionalHeader
					});
				}
			}
		}

		/// <summary>
		/// Ends a subscription at the path and query of its manager endpoint, sent to the
		/// configured host and port, with the optional extra header. Nothing is sent when UseWcf is
		/// on, and failures reach the caller.
		/// </summary>
		public void Unsubscribe(string subscriptionEndpoint, XmlElement additionalHeader)
		{
			Unsubscribe unsubscribe = new Unsubscribe();

			if (additionalHeader != null)
			{
				MessageHeader messageHeader = MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
            }

			lock (this.m_LockSubscriptionManagerChannel)
			{
				if (ConfigurationSettings.GetInstance().UseWcf == false)
				{
					Uri uri = new Uri(subscriptionEndpoint);

					OnVifClient.OnVifHttpRequest(new SoapCallHelper()
					{
						Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl", "Unsubscribe"),
						ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl", "UnsubscribeResponse"),
						RequestNamespace = "http://www.onvif.org/ver10/events/wsdl",
						ResponseNamespace = "http://www.onvif.org/ver10/events/wsdl",
						OnVifService = uri.PathAndQuery,
						RequestType = typeof(Unsubscribe),
						ResponseType = typeof(UnsubscribeResponse),
						RequestObject = unsubscribe,
						Host = m_Device.Host,
						Port = m_Device.HttpPort,
						Username = m_Device.Username,
						Password = m_Device.Password,
						WSSecurityDateTime = this.WSSecurityDateTime,
						Timeout = Timeout,
						UseDigestAuthentication = m_DigestAuthSupported,
						AdditionalHeader = additionalHeader
					});
				}
			}
		}

		/// <summary>
		/// Asks the pull point at the given endpoint for a synchronization point, holding the
		/// pull-point lock. Every failure, including a malformed endpoint, is swallowed.
		/// </summary>
		public void SetSynchronizationPoint(string subscriptionEndpoint, XmlElement additionalHeader)
        {
            try
            {
				if (additionalHeader != null)
				{
					MessageHeader messageHeader = MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
				}

				lock (this.m_LockPullPointSubscriptionChannel)
				{
					if (ConfigurationSettings.GetInstance().UseWcf == false)
					{
						Uri uri = new Uri(subscriptionEndpoint);
						Ion.OnVif.Client.Events.SetSynchronizationPoint sync = new Ion.OnVif.Client.Events.SetSynchronizationPoint();

						OnVifClient.OnVifHttpRequest(new SoapCallHelper()
						{
							Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription", "SetSynchronizationPointRequest"),
							ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription", "SetSynchronizationPointResponse"),
							RequestNamespace = "http://www.onvif.org/ver10/events/wsdl",
							ResponseNamespace = "http://www.onvif.org/ver10/events/wsdl",
							OnVifService = uri.PathAndQuery,
							RequestType = typeof(Ion.OnVif.Client.Events.SetSynchronizationPoint),
							ResponseType = typeof(Ion.OnVif.Client.Events.SetSynchronizationPointResponse),
							RequestObject = sync,
							Host = m_Device.Host,
							Port = m_Device.HttpPort,
							Username = m_Device.Username,
							Password = m_Device.Password,
							WSSecurityDateTime = this.WSSecurityDateTime,
							Timeout = Timeout,
							UseDigestAuthentication = m_DigestAuthSupported,
							AdditionalHeader = additionalHeader
						});
					}
				}
			}
			catch { }				
		}

		/// <summary>
		/// Returns the device scopes under the device-channel lock. An empty list means there was
		/// no response. Request exceptions reach the caller.
		/// </summary>
		public List<Scope> GetScopes()
        {
            GetScopesResponse response = null;
			List<Scope> scopes = new List<Scope>();
			lock (this.m_LockDeviceAuthenticationChannel)
			{
				response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/device/wsdl", this.m_DeviceService,
																				typeof(GetScopes), typeof(GetScopesResponse),
																				Timeout)) as GetScopesResponse;
				if (response != null)
				{
					scopes.AddRange(response.Scopes);
				}
			}//end lock
			return scopes;
		}

		/// <summary>
		/// MEDIA2 
		/// </summary>
		/// <returns></returns>
		public Media2.Capabilities2 GetMedia2ServiceCapabilities()
        {
            Media2.GetServiceCapabilitiesResponse serviceCap = null;
            lock (m_LockDeviceAuthenticationChannel)
            {
                try
                {
                    serviceCap = OnVifClient.OnVifHttpRequest
                                    (
                                        this.GetSoapCall(true, "http://www.onvif.org/ver20/media/wsdl", this.m_Media2Service,
                                                            typeof(Ion.OnVif.Client.Media2.GetServiceCapabilities),
                                                            typeof(Ion.OnVif.Client.Media2.GetServiceCapabilitiesResponse),
                                                            Timeout)
                                    ) as Media2.GetServiceCapabilitiesResponse;
                }
                catch (Exception ex)
                {
                    LogException("GetServiceCapabilities", ex);
                }//end try
            }


            return serviceCap?.Capabilities;
        }

        /// <summary>
        /// Lists Media2 profiles. Passing the type "All" asks the device to include every
        /// configuration type in each profile. Returns an empty list when the response or its
        /// profiles are null. Request exceptions reach the caller.
        /// </summary>
        public List<MediaProfile> GetProfiles2()
		{
			List<MediaProfile> profiles = new List<MediaProfile>();			

			lock (this.m_LockMediaChannel)
			{
                const string defNS = "http://www.onvif.org/ver20/media/wsdl";

                Media2.GetProfiles gp = new Media2.GetProfiles();
				gp.Type = new string[] { "All" };
                Media2.GetProfilesResponse gpr = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, defNS, this.m_Media2Service,
                                                                                typeof(Ion.OnVif.Client.Media2.GetProfiles),
                                                                                typeof(Ion.OnVif.Client.Media2.GetProfilesResponse),
                                                                                gp,
                                                                                Timeout)) as Media2.GetProfilesResponse;
                if (gpr != null && gpr.Profiles != null)
                {
					profiles.AddRange(gpr.Profiles);
				}
			}//end lock
			return profiles;
		}

		/// <summary>
		/// Asks Media2 for a stream URI, passing the protocol string as given. The returned
		/// MediaUri is never null; on failure or when there is no response its Uri is left unset,
		/// so callers must check Uri and not the object.
		/// </summary>
		public MediaUri GetStreamingUri2(string profileToken, string protocol) //protocol RTSP, UDP, HTTP
		{
			MediaUri mediaUri = new MediaUri();

			lock (this.m_LockMediaChannel)
			{
                const string defNS = "http://www.onvif.org/ver20/media/wsdl";

                Media2.GetStreamUriResponse response = null;
                try
                {
                    response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, defNS, this.m_Media2Service,
                                                                            typeof(Ion.OnVif.Client.Media2.GetStreamUri),
                                                                            typeof(Ion.OnVif.Client.Media2.GetStreamUriResponse),
																			new Ion.OnVif.Client.Media2.GetStreamUri() { ProfileToken = profileToken, Protocol = protocol},
                                                                            Timeout
                                                                            )
                                                                            ) as Media2.GetStreamUriResponse;
                    if (response != null)
                    {
                        mediaUri.Uri = response.Uri;
                    }
                }
                catch { }//end try
            }//end lock

            return mediaUri;
		}

		/// <summary>
		/// Asks Media2 for a snapshot URI. As with GetStreamingUri2, failure is signalled by an
		/// unset Uri on a non-null MediaUri.
		/// </summary>
		public MediaUri GetSnapshotUri2(string profileToken)
		{
			MediaUri mediaUri = new MediaUri();

			lock (this.m_LockMediaChannel)
			{
                const string defNS = "http://www.onvif.org/ver20/media/wsdl";

                Media2.GetSnapshotUriResponse retSnapResp = null;
                try
                {
                    retSnapResp = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, defNS,
                                                            this.m_Media2Service,
                                                            typeof(Ion.OnVif.Client.Media2.GetSnapshotUri),
                                                            typeof(Ion.OnVif.Client.Media2.GetSnapshotUriResponse),
                                                            new Ion.OnVif.Client.Media2.GetSnapshotUri() { ProfileToken = profileToken },
                                                            Timeout
                                                            )
                                                            ) as Media2.GetSnapshotUriResponse;
                }
                catch { }

                if (retSnapResp != null)
				{
					mediaUri.Uri = retSnapResp.Uri;
				}
			}//end lock
			return mediaUri;
		}

        /// <summary>
        /// Fetches one PTZ node by token from the PTZ path. The action is built from the Media v1
        /// namespace, while the request and response bodies use the PTZ namespace. Returns null on
        /// failure or when there is no response.
        /// </summary>
        public PTZNode GetPtzNode(string nodeToken)
        {
            lock (m_LockPtzChannel)
            {
                const string defNS = "http://www.onvif.org/ver10/media/wsdl";
				const string defNSPtz = "http://www.onvif.org/ver20/ptz/wsdl";

				GetNodeResponse rNResp = null;
                try
                {
                    rNResp = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, this.m_DigestAuthSupported,
                                                            defNS, this.m_PtzService, /*media*/ defNSPtz, defNSPtz,
                                                                typeof(Ion.OnVif.Client.Ptz.GetNode),
                                                                typeof(Ion.OnVif.Client.Ptz.GetNodeResponse),
                                                                new Ion.OnVif.Client.Ptz.GetNode() { NodeToken = nodeToken },
                                                                Timeout
                                                                )
                                                                ) as GetNodeResponse;
                    if (rNResp != null)
                    {
                        return rNResp.PTZNode;
                    }
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// Starts one PullMessages long poll on a background thread and returns the
        /// PullMessagesResult at once, before its Response is filled. Returns null when a pull is
        /// already running, when the UseWcf setting is on, or when setup throws. The callback runs
        /// on the worker thread: it gets the result when a response arrives, and null otherwise.
        /// </summary>
        public IAsyncResult BeginPullMessages(string subscriptionEndpoint, XmlElement additionalHeader, int timeout, int messageLimit, AsyncCallback callback)
		{
			PullMessagesResult pmResult = new PullMessagesResult();
			try
			{
				if (additionalHeader != null)
				{
					MessageHeader messageHeader = MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
				}

				lock (this.m_LockPullPointSubscriptionChannel)
				{
					if (ConfigurationSettings.GetInstance().UseWcf == false)
					{
						// At most one pull runs per instance. A second call while the first is
						// pending returns null without sending anything.
						if (m_PullMessagesThread == null)
						{
							m_PullMessagesThread = new Thread(delegate ()
							{
								try
								{
									Uri uri = new Uri(subscriptionEndpoint);
									PullMessages pullMessage = new PullMessages();
									// The device-side wait is given as an ISO 8601 duration, and
									// the HTTP timeout is 10 seconds longer than that wait.
									// Example: timeout 20 sends "PT20S" with a 30000 ms request
									// timeout, so the device can reply just before its wait ends.
									pullMessage.Timeout = "PT" + timeout.ToString() + "S";
									pullMessage.MessageLimit = messageLimit;

									// Cleared before sending so CancelPullMessages aborts only
									// this pull's WebRequest, not one left from an earlier pull.
									m_PullMessageCallContext.Reset();
									PullMessagesResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper(m_PullMessageCallContext)
									{
										Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription", "PullMessagesRequest"),
										ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription", "PullMessagesResponse"),
										RequestNamespace = "http://www.onvif.org/ver10/events/wsdl",
										ResponseNamespace = "http://www.onvif.org/ver10/events/wsdl",
										OnVifService = uri.PathAndQuery,
										RequestType = typeof(PullMessages),
										ResponseType = typeof(PullMessagesResponse),
										RequestObject = pullMessage,
										Host = m_Device.Host,
										Port = m_Device.HttpPort,
										Username = m_Device.Username,
										Password = m_Device.Password,
										WSSecurityDateTime = this.WSSecurityDateTime,
										Timeout = (timeout + 10) * 1000,
										UseDigestAuthentication = m_DigestAuthSupported,
										AdditionalHeader = additionalHeader
									}) as PullMessagesResponse;

									if (response != null)
									{
										pmResult.Response = response;
										// A null response is reported like a failure, as a
										// callback with a null result.
										callback(pmResult);
									}
									else
									{
										callback(null);
									}
									// The context and the thread field are cleared after the
									// callback, so the callback still runs while this pull counts
									// as in flight.
									m_PullMessageCallContext.Reset();
									m_PullMessagesThread = null;
								}
								catch
								{
									// Failures clear the thread and are reported to the caller
									// as a callback with a null result.
									m_PullMessageCallContext.Reset();
									m_PullMessagesThread = null;
									callback(null);
								}
							});
							m_PullMessagesThread.Name = "OnVifNetworkProtocol.PullMessages";
							m_PullMessagesThread.Start();

							return pmResult;
						}//end if
					}//end if
				}//end lock
			}
			catch { }
			return null;
		}

		/// <summary>
		/// Aborts the pending pull through its WebRequest, waits up to one second for the worker,
		/// then clears the thread field so a new pull can start. The asyncResult argument is not
		/// used. If the aborted request throws, the worker's catch reports null to the callback.
		/// </summary>
		public void CancelPullMessages(IAsyncResult asyncResult)
		{
			if (m_PullMessagesThread != null)
			{
				var request = this.m_PullMessageCallContext.WebRequest;
				if(request != null)
				{
					request.Abort();
				}
				m_PullMessagesThread.Join(1000);
				m_PullMessagesThread = null;
			}
		}

		#region Private Helpers
		/// <summary>
		/// Constructs a SoapCallHelper object based on the parameters.
		/// </summary>
		/// <param name="withAuthentication">bool which determines whether the login credentials will be used</param>
		/// <param name="ns">namespace used in Request and Response parameters</param>
		/// <param name="service">OnVif service</param>
		/// <param name="request">reclaed type used in the request</param>
		/// <param name="response">reclaed type used in the response</param>
		/// <param name="timeout">amount of time to wait for a device response</param>
		/// <returns></returns>
		private SoapCallHelper GetSoapCall(bool withAuthentication, string ns, string service, Type request, Type response, int timeout)
		{
			return GetSoapCall(withAuthentication, this.m_DigestAuthSupported, ns, service, ns, ns, request, response, Activator.CreateInstance(request), timeout);
		}

		/// <summary>
		/// Like the shortcut above, but the caller picks the digest mode. GetSystemDateTime uses
		/// this to try the non-digest mode without changing m_DigestAuthSupported.
		/// </summary>
		private SoapCallHelper GetSoapCall(bool withAuthentication, bool withDigest, string ns, string service, Type request, Type response, int timeout)
		{
			return GetSoapCall(withAuthentication, withDigest, ns, service, ns, ns, request, response, Activator.CreateInstance(request), timeout);
		}

		/// <summary>
		/// Constructs a SoapCallHelper object based on the parameters.
		/// </summary>
		/// <param name="withAuthentication">bool which determines whether the login credentials will be used</param>
		/// <param name="ns">namespace used in Request and Response parameters</param>
		/// <param name="service">OnVif service</param>
		/// <param name="request">reclaed type used in the request</param>
		/// <param name="response">reclaed type used in the response</param>
		/// <param name="requestObject">request object to communicate to target</param>
		/// <param name="timeout">amount of time to wait for a device response</param>
		/// <returns></returns>
		private SoapCallHelper GetSoapCall(bool withAuthentication, string ns, string service, Type request, Type response, object requestObject, int timeout)
		{
			return GetSoapCall(withAuthentication, this.m_DigestAuthSupported, ns, service, ns, ns, request, response, requestObject, timeout);
		}

		/// <summary>
		/// Constructs a SoapCallHelper object based on the parameters.
		/// </summary>
		/// <param name="withAuthentication">bool which determines whether the login credentials will be used</param>
		/// <param name="withDigest"></param>
		/// <param name="ns">namespace used in Request and Response parameters</param>
		/// <param name="service">OnVif service</param>
		/// <param name="request">reclaed type used in the request</param>
		/// <param name="response">reclaed type used in the response</param>
		/// <param name="requestObject">request object to communicate to target</param>
		/// <param name="timeout">amount of time to wait for a device response</param>
		/// <returns></returns>
		private SoapCallHelper GetSoapCall(bool withAuthentication, bool withDigest, string ns, string service, Type request, Type response, object requestObject, int timeout)
		{
			return GetSoapCall(withAuthentication, withDigest, ns, service, ns, ns, request, response, requestObject, timeout);
		}

		/// <summary>
		/// Constructs a SoapCallHelper object based on the parameters.
		/// </summary>
		/// <param name="withAuthentication">bool which determines whether the login credentials will be used</param>
		/// <param name="withDigest"></param>
		/// <param name="nsAction">namespace used in action like 'events', 'device' or 'media'</param>
		/// <param name="service">OnVif service</param>
		/// <param name="nsRequest">namespace used in Request parameter</param>
		/// <param name="nsResponse">namespace used in Response parameter</param>
		/// <param name="request">reclaed type used in the request</param>
		/// <param name="response">reclaed type used in the response</param>
		/// <param name="requestObject">request object to communicate to target</param>
		/// <param name="timeout">amount of time to wait for a device response</param>
		/// <returns></returns>
		private SoapCallHelper GetSoapCall(bool withAuthentication, bool withDigest, string nsAction, string service, string nsRequest, string nsResponse, Type request, Type response, object requestObject, int timeout)
        {
            string username = string.Empty;
            string password = string.Empty;
            if (withAuthentication)
            {
                // A device with no username or password still gets empty strings, never null, in
                // the helper.
                username = m_Device?.Username ?? string.Empty;
                password = m_Device?.Password ?? string.Empty;
            }

            return new SoapCallHelper(m_CallContext)
            {
                Action = string.Format("{0}/{1}", nsAction, "request"),
                ReplyAction = string.Format("{0}/{1}", nsAction, "response"),
                RequestNamespace = nsRequest,
                ResponseNamespace = nsResponse,
                OnVifService = service,
                RequestType = request,
                ResponseType = response,
                RequestObject = requestObject,
                Host = m_Device.Host,
                Port = m_Device.HttpPort,
                Username = username,
                Password = password,
                Secured = m_Device?.Secured ?? false,
                WSSecurityDateTime = this.WSSecurityDateTime,
                Timeout = timeout,
                UseDigestAuthentication = withDigest
            };
		}

		/// <summary>
		/// Gets a DateTime which represents the current clock time of the target .
		/// </summary>
		/// <returns></returns>
		private DateTime WSSecurityDateTime
		{
			// Current device time estimated from the last clock read. Example: a device reading of
			// 08:00:00 taken when local UTC was 08:00:05 gives 08:01:00 when local UTC reaches
			// 08:01:05.
			get { return m_DeviceDateTime.Add(DateTime.UtcNow.Subtract(this.m_LocalDateTime)); }
		}

		/// <summary>
		/// Gets the device endpoint.
		/// </summary>
		/// <returns></returns>
		private string DeviceEndpoint
		{
			// This and the endpoint properties below join the http scheme, host, a colon with the
			// HTTP port, and the service path. They always use http, whatever Secured says.
			get { return String.Format("http://{0}:{1}{2}", this.m_Device.Host, this.m_Device.HttpPort, this.m_DeviceService); }
		}

        /// <summary>
        /// Gets the event port endpoint.
        /// </summary>
        /// <returns></returns>
        private string EventPortEndpoint
		{
			get { return String.Format("http://{0}:{1}{2}", this.m_Device.Host, this.m_Device.HttpPort, this.m_EventPortService); }
		}

		/// <summary>
		/// Gets the media endpoint.
		/// </summary>
		/// <returns></returns>
		private string MediaEndpoint
		{
			get { return String.Format("http://{0}:{1}{2}", this.m_Device.Host, this.m_Device.HttpPort, this.m_MediaService); }
		}        

		/// <summary>
		/// Gets the device IO port endpoint.
		/// </summary>
		/// <returns></returns>
		private string DeviceIOPortEndpoint
		{
			get { return String.Format("http://{0}:{1}{2}", this.m_Device.Host, this.m_Device.HttpPort, this.m_DeviceIOPortService); }
		}

		/// <summary>
		/// Gets the imaging port endpoint.
		/// </summary>
		/// <returns></returns>
		private string ImagingEndpoint
		{
			get { return String.Format("http://{0}:{1}{2}", this.m_Device.Host, this.m_Device.HttpPort, this.m_ImagingService); }
		}

		/// <summary>
		/// Logs the exception.
		/// </summary>
		/// <param name="method">The method.</param>
		/// <param name="ex">The ex.</param>
		private void LogException(string method, Exception ex)
        {
			bool exLogged = false;
			if (ex is WebException)
			{
				IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, String.Format("WebException when calling: {0}{1}\tStatus: {2}{3}\tMessage: {4}",
														method, Environment.NewLine,
														((WebException)ex).Status, Environment.NewLine,
														((WebException)ex).Message));

				using (Stream responseStream = ((WebException)ex).Response?.GetResponseStream())
				{
					if (responseStream != null)
					{
						// Seeking to the start requires a seekable response stream. A stream that
						// cannot seek throws here, and LogException has no catch of its own.
						responseStream.Seek(0, SeekOrigin.Begin);

						byte[] bytes = new byte[responseStream.Length];
						responseStream.Read(bytes, 0, (int)responseStream.Length);

						SoapException exception = SoapHelper.ParseException(System.Text.Encoding.UTF8.GetString(bytes));
						if (exception != null)
						{
							IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, method + Environment.NewLine + exception.ToString());
							exLogged = true;
						}
					}
				}
				// A WebException counts as logged even when no fault was parsed, because its
				// status and message were already written.
				exLogged = true;
			}
			else if(ex is System.ServiceModel.ProtocolException && ex.InnerException != null)
			{
				WebException webEx = ((System.ServiceModel.ProtocolException)ex).InnerException as WebException;
                if(webEx != null)
                {

                    Stream responseStream = webEx.Response.GetResponseStream();
                    if (responseStream != null)
                    {
                        responseStream.Seek(0, SeekOrigin.Begin);

                        byte[] bytes = new byte[responseStream.Length];
                        responseStream.Read(bytes, 0, (int)responseStream.Length);

                        // The body is decoded as UTF-8 before fault parsing. When no fault is
                        // found, exLogged stays false and the generic message below is written.
                        SoapException exception = SoapHelper.ParseException(System.Text.Encoding.UTF8.GetString(bytes));
                        if (exception != null)
                        {
                            IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, method + Environment.NewLine + exception.ToString());
                            exLogged = true;
                        }
                    }
                }
			}

			if(!exLogged)
			{
				IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "Exception when calling: " + method + Environment.NewLine + ex.ToString());
			}
		}

		/// <summary>
		/// Returns a new copy of the fixed pattern list on each call, so callers may change the
		/// array freely.
		/// </summary>
		private static string[] GetSupportedPropertyComponents()
		{
			return new string[]
			{
				"system.*",
				 "videoinput_*:*.*", "videoinput_*:*.*.*",
				 "rtspserver.*"
			};
		}

		/// <summary>
		/// Writes imaging settings for one video source, with optional persistence, on the imaging
		/// path. A ProtocolException whose inner WebException body parses as a SOAP fault is
		/// rethrown as that SoapException. A ProtocolException without a parsable fault is
		/// swallowed, and any other exception reaches the caller unchanged.
		/// </summary>
		public void SetImagingSettings(string token, ImagingSettings20 imagingSettings, bool forcePersistence)
		{
			try
			{
				lock (this.m_LockImagingPortChannel)
				{
					OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver20/imaging/wsdl", this.m_ImagingService,
																typeof(Imaging.SetImagingSettings), typeof(Imaging.SetImagingSettingsResponse),
																new Imaging.SetImagingSettings() { ImagingSettings = imagingSettings, VideoSourceToken = token, ForcePersistence = forcePersistence },
																Timeout));
				}
			}
			catch (System.ServiceModel.ProtocolException pEx)
			{
				WebException webEx = pEx.InnerException as WebException;
				if (webEx != null)
				{
					Stream responseStream = webEx.Response.GetResponseStream();
					if (responseStream != null)
					{
						responseStream.Seek(0, SeekOrigin.Begin);

						byte[] bytes = new byte[responseStream.Length];
						responseStream.Read(bytes, 0, (int)responseStream.Length);

						SoapException exception = SoapHelper.ParseException(System.Text.Encoding.UTF8.GetString(bytes));
						if (exception != null)
						{
							throw exception;
						}
					}
				}
			}
		}

		/// <summary>
		/// Lists the Media v1 video source configurations compatible with a profile. A null or
		/// empty token sends the request without ProfileToken. Returns an empty list when there is
		/// no response, and request exceptions reach the caller.
		/// </summary>
		public List<VideoSourceConfiguration> GetCompatibleVideoSourceConfigurations(string profileToken)
        {
            GetCompatibleVideoSourceConfigurationsResponse response = null;
			lock (this.m_LockMediaChannel)
			{
				if (!string.IsNullOrEmpty(profileToken))
				{
					response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																				typeof(GetCompatibleVideoSourceConfigurations), typeof(GetCompatibleVideoSourceConfigurationsResponse),
																				new GetCompatibleVideoSourceConfigurations() { ProfileToken = profileToken }, Timeout)
																				) as GetCompatibleVideoSourceConfigurationsResponse;
				}
                else
                {
					response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																				typeof(GetCompatibleVideoSourceConfigurations), typeof(GetCompatibleVideoSourceConfigurationsResponse),
																				new GetCompatibleVideoSourceConfigurations(), Timeout)
																				) as GetCompatibleVideoSourceConfigurationsResponse;
				}

				if (response != null)
				{
					return new List<VideoSourceConfiguration>(response.Configurations);
				}
			}
			return new List<VideoSourceConfiguration>();
		}

		/// <summary>
		/// Same pattern for encoder configurations: a null or empty token sends the request without
		/// ProfileToken, a missing response gives an empty list, and exceptions reach the caller.
		/// </summary>
		public List<VideoEncoderConfiguration> GetCompatibleVideoEncoderConfigurations(string profileToken)
        {
            GetCompatibleVideoEncoderConfigurationsResponse response = null;
			lock (this.m_LockMediaChannel)
			{
				if (!string.IsNullOrEmpty(profileToken))
				{
					response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																typeof(GetCompatibleVideoEncoderConfigurations), typeof(GetCompatibleVideoEncoderConfigurationsResponse),
																new GetCompatibleVideoEncoderConfigurations() { ProfileToken = profileToken }, Timeout)
																) as GetCompatibleVideoEncoderConfigurationsResponse;
				}
                else
                {
					response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																typeof(GetCompatibleVideoEncoderConfigurations), typeof(GetCompatibleVideoEncoderConfigurationsResponse),
																new GetCompatibleVideoEncoderConfigurations(), Timeout)
																) as GetCompatibleVideoEncoderConfigurationsResponse;
				}

				if (response != null)
				{
					return new List<VideoEncoderConfiguration>(response.Configurations);
				}
			}
			return new List<VideoEncoderConfiguration>();
		}

        /// <summary>
        /// Reads the imaging options for a video source token. Returns null on failure or when
        /// there is no response.
        /// </summary>
        public ImagingOptions20 GetImagingOptions(string token)
        {
            ImagingOptions20 options = null;
            try
            {
                lock (this.m_LockImagingPortChannel)
                {
                    Imaging.GetOptionsResponse response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver20/imaging/wsdl", this.m_ImagingService,
                                                                                typeof(Imaging.GetOptions), typeof(Imaging.GetOptionsResponse),
                                                                                new Imaging.GetOptions() { VideoSourceToken = token },
                                                                                Timeout)) as Imaging.GetOptionsResponse;
                    if (response != null)
                    {
                        options = response.ImagingOptions;
                    }
                }//end lock
            }
            catch { }
            return options;
        }

		/// <summary>
		/// Fetches one video source configuration by token, or null when there is no response.
		/// Request exceptions reach the caller.
		/// </summary>
		public VideoSourceConfiguration GetVideoSourceConfiguration(string videoSourceConfigToken)
		{			
			lock (this.m_LockMediaChannel)
			{
				GetVideoSourceConfigurationResponse response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																							typeof(GetVideoSourceConfiguration), typeof(GetVideoSourceConfigurationResponse),
																							new GetVideoSourceConfiguration() { ConfigurationToken = videoSourceConfigToken }, Timeout)
																							) as GetVideoSourceConfigurationResponse;

				if (response != null)
				{
					return response.Configuration;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns all Media v1 video source configurations, or an empty list when there is no
		/// response.
		/// </summary>
		public List<VideoSourceConfiguration> GetVideoSourceConfigurations()
        {
            Media.GetVideoSourceConfigurationsResponse response = null;
			lock (this.m_LockMediaChannel)
			{
				response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																				typeof(Media.GetVideoSourceConfigurations), typeof(Media.GetVideoSourceConfigurationsResponse),
																				Timeout)
																				) as Media.GetVideoSourceConfigurationsResponse;
                if (response != null)
                {
					return new List<VideoSourceConfiguration>(response.Configurations);
				}
			}
			return new List<VideoSourceConfiguration>();
		}

		/// <summary>
		/// Returns all Media v1 encoder configurations, or an empty list when there is no response.
		/// </summary>
		public List<VideoEncoderConfiguration> GetVideoEncoderConfigurations()
        {
            Media.GetVideoEncoderConfigurationsResponse response = null;
			lock (this.m_LockMediaChannel)
			{
				response = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/media/wsdl", this.m_MediaService,
																				typeof(Media.GetVideoEncoderConfigurations), typeof(Media.GetVideoEncoderConfigurationsResponse),
																				Timeout)
																				) as Media.GetVideoEncoderConfigurationsResponse;
                if (response != null)
                {
					return new List<VideoEncoderConfiguration>(response.Configurations);
				}
			}
			return new List<VideoEncoderConfiguration>();
		}

		/// <summary>
		/// Reads the first interface's hardware address with a fresh request. Returns an empty
		/// string when there is no response. Unlike ValidateAuthentication it does not store the
		/// result in m_DeviceMac, and request exceptions reach the caller.
		/// </summary>
		public string GetMacAddress()
        {
			GetNetworkInterfaces gni = new GetNetworkInterfaces();
			GetNetworkInterfacesResponse gnir = null;
			lock (this.m_LockDeviceAuthenticationChannel)
			{
				gnir = OnVifClient.OnVifHttpRequest(this.GetSoapCall(true, "http://www.onvif.org/ver10/device/wsdl", this.m_DeviceService,
																typeof(GetNetworkInterfaces), typeof(GetNetworkInterfacesResponse),
																Timeout)) as GetNetworkInterfacesResponse;
			}

			if (gnir != null)
			{
                return gnir.NetworkInterfaces[0].Info.HwAddress;
            }

			return string.Empty;
        }

		/// <summary>
		/// Like the single-token overload, but it also sends the profile token, so the device can
		/// limit the options to that profile. It returns null when UseWcf is on or there is no
		/// response.
		/// </summary>
		public VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(string token, string profileToken)
		{
			VideoEncoderConfigurationOptions options = null;

			lock (this.m_LockMediaChannel)
			{
				if (ConfigurationSettings.GetInstance().UseWcf == false)
				{
					Media.GetVideoEncoderConfigurationOptionsResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
					{
						Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "GetVideoEncoderConfigurationOptions"),
						ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "GetVideoEncoderConfigurationOptionsResponse"),
						RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
						ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
						OnVifService = this.m_MediaService,
						RequestType = typeof(Media.GetVideoEncoderConfigurationOptions),
						ResponseType = typeof(Media.GetVideoEncoderConfigurationOptionsResponse),
						RequestObject = new Media.GetVideoEncoderConfigurationOptions() { ProfileToken = profileToken, ConfigurationToken = token},
						Host = m_Device.Host,
						Port = m_Device.HttpPort,
						Username = m_Device.Username,
						Password = m_Device.Password,
						WSSecurityDateTime = this.WSSecurityDateTime,
						Timeout = Timeout,
						UseDigestAuthentication = m_DigestAuthSupported
					}) as Media.GetVideoEncoderConfigurationOptionsResponse;
				
					if (response != null)
					{
						options = response.Options;
					}
				}//end if
			}//end lock

			return options;
		}

		/// <summary>
		/// Writes a Media v1 encoder configuration with a doubled request timeout. A
		/// ProtocolException whose body parses as a SOAP fault is logged and thrown as that
		/// SoapException. It leaves the method, because an exception thrown inside a catch is not
		/// caught by the sibling catch below. Every other failure is logged and swallowed.
		/// </summary>
		public void SetVideoEncoderConfiguration(VideoEncoderConfiguration vec, bool forcePersistence)
        {
			try
			{
				lock (this.m_LockMediaChannel)
				{
					if (ConfigurationSettings.GetInstance().UseWcf == false)
					{
                        OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "SetVideoEncoderConfiguration"),
                            ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "SetVideoEncoderConfigurationResponse"),
                            RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
                            ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
                            OnVifService = this.m_MediaService,
                            RequestType = typeof(Media.SetVideoEncoderConfiguration),
                            ResponseType = typeof(Media.SetVideoEncoderConfigurationResponse),
                            RequestObject = new Media.SetVideoEncoderConfiguration() { Configuration = vec, ForcePersistence = forcePersistence },
                            Host = m_Device.Host,
                            Port = m_Device.HttpPort,
                            Username = m_Device.Username,
                            Password = m_Device.Password,
                            WSSecurityDateTime = this.WSSecurityDateTime,
                            Timeout = Timeout * 2,
                            UseDigestAuthentication = m_DigestAuthSupported
                        });
                    }
                }//end lock
			}
			catch(System.ServiceModel.ProtocolException pEx)
			{
				WebException webEx = pEx.InnerException as WebException;
				if (webEx != null)
				{
					Stream responseStream = webEx.Response.GetResponseStream();
					if (responseStream != null)
					{
						responseStream.Seek(0, SeekOrigin.Begin);

						byte[] bytes = new byte[responseStream.Length];
						responseStream.Read(bytes, 0, (int)responseStream.Length);

						SoapException exception = SoapHelper.ParseException(System.Text.Encoding.UTF8.GetString(bytes));
						if (exception != null)
						{
							IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "SetVideoEncoderConfiguration Exception: " + exception.ToString());
							throw exception;
						}
					}
				}
			}
			catch(Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "SetVideoEncoderConfiguration Exception: " + ex.ToString());
			}
        }

        /// <summary>
        /// Lists the DeviceIO digital inputs from the DeviceIO path while holding the imaging lock.
        /// Failures are logged and an empty list is returned, as it is when the UseWcf setting is
        /// on or the device reports no inputs.
        /// </summary>
        public List<DigitalInput> GetDigitalInputs()
		{
			List<DigitalInput> digitalInputs = new List<DigitalInput>();
			try
			{
				lock (this.m_LockImagingPortChannel)
				{
					GetDigitalInputs request = new GetDigitalInputs();
					GetDigitalInputsResponse response = null;
					if (ConfigurationSettings.GetInstance().UseWcf == false)
					{
						response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
						{
							Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/deviceIO/wsdl", "GetDigitalInputs"),
							ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/deviceIO/wsdl", "GetDigitalInputsResponse"),
							RequestNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl",
							ResponseNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl",
							OnVifService = this.m_DeviceIOPortService,
							RequestType = typeof(GetDigitalInputs),
							ResponseType = typeof(GetDigitalInputsResponse),
							RequestObject = request,
							Host = m_Device.Host,
							Port = m_Device.HttpPort,
							Username = m_Device.Username,
							Password = m_Device.Password,
							WSSecurityDateTime = this.WSSecurityDateTime,
							Timeout = Timeout,
							UseDigestAuthentication = m_DigestAuthSupported
						}) as GetDigitalInputsResponse;
					}

					if (response != null && response.DigitalInputs != null && response.DigitalInputs.Length > 0)
					{
						digitalInputs.AddRange(response.DigitalInputs);
					}
				}//end lock
			}
			catch(Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.Debug, "GetDigitalInputs Exception: " + ex.ToString());
			}
			return digitalInputs;
		}

		/// <summary>
		/// Deletes a Media v1 profile by token. Failures, including a fault for an unknown token,
		/// are only logged, so callers cannot tell whether the profile was removed.
		/// </summary>
		public void RemoveProfile(string profileToken)
        {
            try
			{
				lock (this.m_LockMediaChannel)
				{
					OnVifClient.OnVifHttpRequest(new SoapCallHelper()
					{
						Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "DeleteProfile"),
						ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "DeleteProfileResponse"),
						RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
						ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
						OnVifService = this.m_MediaService,
						RequestType = typeof(Media.DeleteProfile),
						ResponseType = typeof(Media.DeleteProfileResponse),
						RequestObject = new Media.DeleteProfile() { ProfileToken = profileToken },
						Host = m_Device.Host,
						Port = m_Device.HttpPort,
						Username = m_Device.Username,
						Password = m_Device.Password,
						WSSecurityDateTime = this.WSSecurityDateTime,
						Timeout = Timeout,
						UseDigestAuthentication = m_DigestAuthSupported,
					});
				}//end lock
			}
            catch (Exception ex)
            {
                LogException("RemoveProfile: " + profileToken, ex);
            }
        }

		public Profile GetOrCreateProfile(string profileToken, string vsToken, string veToken)
		{
            // The token is also used as the profile name when a profile has to be created.
            return GetOrCreateProfile(profileToken, profileToken, vsToken, veToken);
		}

		/// <summary>
		/// Returns the profile with this token, creating it when GetProfile returns null, which
		/// also happens on a failed lookup. It then attaches the video source configuration when
		/// vsToken is given, and the encoder configuration only when both tokens are given. It
		/// reads the profile again so the result shows the attachments. Any exception after the
		/// profile is known deletes the profile if this call created it, and returns null.
		/// </summary>
		public Profile GetOrCreateProfile(string name, string profileToken, string vsToken, string veToken)
		{
			Profile profile = null;
			bool profileCreated = false;
			try
			{
				profile = GetProfile(profileToken);
				if (profile == null)
				{
					lock (this.m_LockMediaChannel)
					{
						if (ConfigurationSettings.GetInstance().UseWcf == false)
						{
							Media.CreateProfileResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
							{
								Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "CreateProfile"),
								ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "CreateProfileResponse"),
								RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
								ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
								OnVifService = this.m_MediaService,
								RequestType = typeof(Media.CreateProfile),
								ResponseType = typeof(Media.CreateProfileResponse),
								RequestObject = new Media.CreateProfile() { Name = name, Token = profileToken },
								Host = m_Device.Host,
								Port = m_Device.HttpPort,
								Username = m_Device.Username,
								Password = m_Device.Password,
								WSSecurityDateTime = this.WSSecurityDateTime,
								Timeout = Timeout,
								UseDigestAuthentication = m_DigestAuthSupported
							}) as Media.CreateProfileResponse;

							if (response != null)
							{
								profile = response.Profile;
								// Marks the profile as owned by this call, so the failure path
								// deletes it only if it was created here and never deletes a
								// profile that already existed.
								profileCreated = true;
							}
						}//end if
					}//end lock
				}

				if (profile != null)
				{
					lock (this.m_LockMediaChannel)
					{
						if (!string.IsNullOrEmpty(vsToken))
						{
							if (ConfigurationSettings.GetInstance().UseWcf == false)
							{
								OnVifClient.OnVifHttpRequest(new SoapCallHelper()
								{
									Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "AddVideoSourceConfiguration"),
									ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "AddVideoSourceConfigurationResponse"),
									RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
									ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
									OnVifService = this.m_MediaService,
									RequestType = typeof(AddVideoSourceConfiguration),
									ResponseType = typeof(AddVideoSourceConfigurationResponse),
									RequestObject = new AddVideoSourceConfiguration() { ConfigurationToken = vsToken, ProfileToken = profileToken },
									Host = m_Device.Host,
									Port = m_Device.HttpPort,
									Username = m_Device.Username,
									Password = m_Device.Password,
									WSSecurityDateTime = this.WSSecurityDateTime,
									Timeout = Timeout,
									UseDigestAuthentication = m_DigestAuthSupported
								});
							}

							// Nested inside the video source branch, so an encoder token given
							// without a video source token is not applied.
							if (!string.IsNullOrEmpty(veToken))
							{
								// Taking the same lock again is allowed because Monitor locks are
								// re-entrant on the owning thread.
								lock (this.m_LockMediaChannel)
								{
									if (ConfigurationSettings.GetInstance().UseWcf == false)
									{
										OnVifClient.OnVifHttpRequest(new SoapCallHelper()
										{
											Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "AddVideoEncoderConfiguration"),
											ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "AddVideoEncoderConfigurationResponse"),
											RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
											ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
											OnVifService = this.m_MediaService,
											RequestType = typeof(AddVideoEncoderConfiguration),
											ResponseType = typeof(AddVideoEncoderConfigurationResponse),
											RequestObject = new AddVideoEncoderConfiguration() { ConfigurationToken = veToken, ProfileToken = profileToken },
											Host = m_Device.Host,
											Port = m_Device.HttpPort,
											Username = m_Device.Username,
											Password = m_Device.Password,
											WSSecurityDateTime = this.WSSecurityDateTime,
											Timeout = Timeout,
											UseDigestAuthentication = m_DigestAuthSupported
										});
									}
								}
							}

						}//end if
					}//end lock
					// The re-read can return null on a failure. That null is returned as it is,
					// without the rollback in the catch.
					profile = GetProfile(profileToken);
				}//end if
			}
			catch
			{
				// On any failure after the profile is known, this tries to delete it if this call
				// created it, and returns null.
				try
				{
					// The rollback runs only when a profile was obtained. Errors in the delete are
					// swallowed, and the result is null either way.
					if (profile != null)
					{
						lock (this.m_LockMediaChannel)
						{
							if (profileCreated && ConfigurationSettings.GetInstance().UseWcf == false)
							{
								///Delete profile                                
								OnVifClient.OnVifHttpRequest(new SoapCallHelper()
								{
									Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "DeleteProfile"),
									ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/media/wsdl", "DeleteProfileResponse"),
									RequestNamespace = "http://www.onvif.org/ver10/media/wsdl",
									ResponseNamespace = "http://www.onvif.org/ver10/media/wsdl",
									OnVifService = this.m_MediaService,
									RequestType = typeof(Media.DeleteProfile),
									ResponseType = typeof(Media.DeleteProfileResponse),
									RequestObject = new Media.DeleteProfile() { ProfileToken = profileToken },
									Host = m_Device.Host,
									Port = m_Device.HttpPort,
									Username = m_Device.Username,
									Password = m_Device.Password,
									WSSecurityDateTime = this.WSSecurityDateTime,
									Timeout = Timeout,
									UseDigestAuthentication = m_DigestAuthSupported
								});
							}
							profile = null;
						}//end lock
					}//end if
				}
				catch { }
			}
			return profile;
		}

		/// <summary>
		/// Sets the device clock to the given time in UTC, in manual mode, split into whole-second
		/// fields. ToUniversalTime treats an Unspecified kind as local time. The stored clock pair
		/// is not updated here, so WSSecurityDateTime keeps the old offset until GetSystemDateTime
		/// runs again. Nothing is sent when UseWcf is on, and failures reach the caller.
		/// </summary>
		public void SetSystemDateTime(DateTime dateTime)
		{
			DateTime newTime = dateTime.ToUniversalTime();

			Ion.OnVif.Client.Device.DateTime deviceDate = new Ion.OnVif.Client.Device.DateTime();
			deviceDate.Date = new Ion.OnVif.Client.Date();
			deviceDate.Date.Day = newTime.Day;
			deviceDate.Date.Month = newTime.Month;
			deviceDate.Date.Year = newTime.Year;
			deviceDate.Time = new Ion.OnVif.Client.Time();
			deviceDate.Time.Hour = newTime.Hour;
			deviceDate.Time.Minute = newTime.Minute;
			deviceDate.Time.Second = newTime.Second;

			SetSystemDateAndTime sysTime = new SetSystemDateAndTime();
			sysTime.UTCDateTime = deviceDate;
			// Manual mode makes the device take the time given here instead of one from a time
			// server.
			sysTime.DateTimeType = SetDateTimeType.Manual;

			lock (this.m_LockDeviceAuthenticationChannel)
			{
				if (ConfigurationSettings.GetInstance().UseWcf == false)
				{
					OnVifClient.OnVifHttpRequest(new SoapCallHelper()
					{
						Action = string.Format("{0}/{1}", "http://www.onvif.org/ver10/device/wsdl", "SetSystemDateAndTime"),
						ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver10/device/wsdl", "SetSystemDateAndTimeResponse"),
						RequestNamespace = "http://www.onvif.org/ver10/device/wsdl",
						ResponseNamespace = "http://www.onvif.org/ver10/device/wsdl",
						OnVifService = this.m_DeviceService,
						RequestType = typeof(SetSystemDateAndTime),
						ResponseType = typeof(SetSystemDateAndTimeResponse),
						RequestObject = sysTime,
						Host = m_Device.Host,
						Port = m_Device.HttpPort,
						Username = m_Device.Username,
						Password = m_Device.Password,
						WSSecurityDateTime = this.WSSecurityDateTime,
						Timeout = Timeout,
						UseDigestAuthentication = m_DigestAuthSupported
					});
				}
			}
		}
		#endregion
	}
}
