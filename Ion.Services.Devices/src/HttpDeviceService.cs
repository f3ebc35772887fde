/*
 * Exposes device registration, removal and tampering control over HTTP, handing each validated
 * request to a device manager that is looked up only when the "ip.camera" feature is supported.
 * The constructor maps action names to handler methods. Each handler checks that the manager
 * exists, that the caller is an administrator and that the required query tokens are present, then
 * parses those tokens and calls the manager. Configuration requests (list, set, save, reload) are
 * gathered into one transaction of matching components and run against the same manager. Manager
 * events are subscribed through ProcessEventRegistration and passed on to HTTP clients by
 * OnEventFired as small XML state payloads.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Web.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Ion.Services.Web;

namespace Ion.Services.Devices 
{
	#region HttpDeviceService
	/// <summary>
	/// Summary description for HttpDeviceService.
	/// </summary>
	[DisplayName("Http Device Service")]
	[Description("Http Device Service")]
	[ServiceIdentifier("device")]
	public class HttpDeviceService : Ion.Services.Web.HttpService 
	{
		#region Fields

		/// <summary>
		/// Stays null when the feature is not supported. Handlers then fail in ValidateService, and
		/// IsConfigurationComponentSupported and ProcessEventRegistration check for null
		/// themselves.
		/// </summary>
		private IDeviceManager					m_DeviceManager;
		private static readonly ILogger			m_Logger = IonLogger.GetInstance();
		#endregion

		#region Constructor.
		public HttpDeviceService()
		{
			// Each entry maps a request action name to the handler method that serves it.
			VTable.Add("adddevice", new Func<HttpContext, HttpRequestArgs, string>(AddDevice));
			VTable.Add("removedevice", new Func<HttpContext, HttpRequestArgs, string>(RemoveDevice));
			VTable.Add("tampering", new Func<HttpContext, HttpRequestArgs, string>(Tampering));

			// Without the feature the service is still constructed, but with no manager.
			if (ProductManager.GetInstance().IsFeatureSupported("ip.camera") == true)
			{
				m_DeviceManager = (IDeviceManager) ServiceManager.GetInstance().GetService("DeviceManagerService");
				if (m_DeviceManager == null)
				{
					// If the feature is supported but the manager service is missing, construction
					// fails.
					throw new IonException("E_SERVICE_NOT_FOUND", 300, "DeviceManagerService");
				}
			}
		}	
		#endregion 

		#region Overrides : Ion.Services.Web.HttpService.

		/// <summary>
		/// The names "device" and "devicemanager" (compared case-insensitively) are reported
		/// unsupported while there is no manager; every other name returns true.
		/// </summary>
		public override bool IsConfigurationComponentSupported(string name)
		{
			if (string.Compare(name, "device", true) == 0)
			{
				if (m_DeviceManager == null)
				{
					return false;
				}
			}

			if (string.Compare(name, "devicemanager", true) == 0)
			{
				if (m_DeviceManager == null)
				{
					return false;
				}
			}

			return true;
		}

		#region http content management

		public string AddDevice(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
		{
			// The manager check runs first, then the administrator check, then the token checks,
			// so a missing manager is reported before any token problem.
			this.ValidateService(m_DeviceManager);
			this.ValidateSecurity(args, IonRole.Administrator);
			this.ValidateToken("name", args);
			this.ValidateToken("description", args);
			this.ValidateToken("username", args);
			this.ValidateToken("password", args);
			this.ValidateToken("protocol", args);

			IDevice device = null;

			// Mandatory tokens for protocol type 
			// Generic RTSP				 :(name, description, username, password, protocol, streamUri)
			// Onvif					 :(name, description, username, password, protocol, host, port, profile, transport)

			// Validate tokens
			DeviceProtocol deviceProtocol = default(DeviceProtocol);
			// The protocol must name a DeviceProtocol member; any other value gives error 101.
			if (EnumUtil.EnumTryParse(args["protocol"], out deviceProtocol) == false)
			{
				throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
			}

            // Generic RTSP
			if (deviceProtocol == DeviceProtocol.Generic)
			{
				this.ValidateToken("streamuri", args);

				// URI.
				string streamUri = args["streamuri"];
				// A value such as "live/ch1" becomes "/live/ch1"; a value that already starts with
				// a slash is kept as it is.
				if (streamUri.StartsWith("/") == false)
				{
					streamUri = "/" + streamUri;
				}

				try
				{
					// The filters turn the manager's message codes into status errors: credentials
					// 401, URI 400, codec 415, streaming 503, connection 502. An
					// InvalidOperationException with any other message matches no filter and
					// propagates unchanged.
					device = m_DeviceManager.RegisterGenericDevice(args["name"], args["description"], streamUri,
																   args["username"], args["password"]);
				}
				catch (InvalidOperationException exception) when (exception.Message == "E_GENERIC_RTSP_INVALID_CREDENTIALS")
				{
					// Invalid user/password.
					throw new IonException("E_BAD_CREDENTIALS", 401);
				}
				catch (InvalidOperationException exception) when (exception.Message == "E_GENERIC_RTSP_INVALID_URI")
				{
					// Invalid rtsp uri. Incorrect host and/or port.
					throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 400);
				}
				catch (InvalidOperationException exception) when (exception.Message == "E_GENERIC_RTSP_UNSUPPORTED_CODEC")
				{
					// Codec not supported.
					throw new IonException("E_UNSUPPORTED_MEDIA_TYPE", 415);
				}
				catch (InvalidOperationException exception) when (exception.Message == "E_GENERIC_RTSP_STREAMING_ERROR")
				{
					// Rtsp connection worked but Options,Describe or Setup methods failed.
					throw new IonException("E_SERVICE_UNAVAILABLE", 503);
				}
				catch (InvalidOperationException exception) when (exception.Message == "E_GENERIC_RTSP_CONNECTION_ERROR")
				{
					// Rtsp connection failed.
					throw new IonException("E_ENDPOINT_NOT_REACHABLE", 502);
				}
			}

			// Onvif
			else if (deviceProtocol == DeviceProtocol.OnVif)
			{
				this.ValidateToken("host", args);
				this.ValidateToken("port", args);
				this.ValidateToken("profile", args);
				this.ValidateToken("transport", args);

				int port;
				// The port must parse as an integer in 1..65535, so "554" passes while "0" or
				// "70000" give error 101.
				if (int.TryParse(args["port"], out port) == false)
				{
					throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
				}

				if (port < 1 || port > 65535)
				{
					throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
				}

				// The host is rejected whenever IPAddressEx.TryParse returns null.
				if (IPAddressEx.TryParse(args["host"]) == null)
				{
					throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
				}

				// Transport.
				DeviceTransport deviceTransport = default(DeviceTransport);
				if (EnumUtil.EnumTryParse(args["transport"], out deviceTransport) == false)
				{
					throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
				}

				// The profile string is passed on without checks, and no exception from this call
				// is translated.
				device = m_DeviceManager.RegisterOnvifDevice(
					args["name"],
					args["description"],
					args["host"],
					port,
					args["username"],
					args["password"],
					args["profile"],
					deviceTransport);
			}

			// Dispatch the request for configuration.
			if (device != null)
			{
				// On success the response body is the registered device's string form.
				return device.ToString();
			}

			// Reached when the protocol parsed but is neither Generic nor OnVif, or when
			// registration returned null.
			throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
		}

		public string RemoveDevice(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
		{
			this.ValidateService(m_DeviceManager);
			this.ValidateSecurity(args, IonRole.Administrator);
			this.ValidateToken("id", args);

			int deviceId = -1;
			// Only integer parsing is checked; the manager decides whether the id exists.
			if (int.TryParse(args["id"], out deviceId) == false)
			{
				throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
			}

			// Dispatch the request for configuration.
			return m_DeviceManager.UnRegisterDevice(deviceId);
		}

		public string Tampering(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
		{
			this.ValidateService(m_DeviceManager);
			this.ValidateSecurity(args, IonRole.Administrator);
			this.ValidateToken("id", args);
			this.ValidateToken("state", args);

			int deviceId = -1;
			if (int.TryParse(args["id"], out deviceId) == false)
			{
				throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
			}

			bool state = false;
			// bool.TryParse accepts only "true" or "false" in any letter case, so "1" is rejected.
			if (bool.TryParse(args["state"], out state) == false)
			{
				throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
			}

			// Dispatch the request for configuration.
			m_DeviceManager.Tampering(deviceId, state);

			// A successful tampering change returns an empty body.
			return string.Empty;
		}

		#endregion

		#region Configuration.

		public override string ParamList(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
		{
			// The four configuration overrides differ only in the action constant they pass to
			// Execute.
			return Execute(context, args, HttpConfigurationTargetConstants.ParamList);
		}

		public override string SetParams(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
		{
			return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
		}

		public override string SaveParams(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
		{
			return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
		}

		public override string ReloadParams(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
		{
			return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
		}

		#endregion

		#region Handlers.

		/// <summary>
		/// true attaches the inherited generic handler to the manager's event and false detaches
		/// it. Two calls with true attach it twice. Nothing happens while there is no manager.
		/// </summary>
		public override void ProcessEventRegistration(bool register)
		{
			if (m_DeviceManager != null)
			{
				if (register == true)
				{
					m_DeviceManager.OnEventFired += m_GenericEventHandler;
				}
				else
				{
					m_DeviceManager.OnEventFired -= m_GenericEventHandler;
				}
			}
		}

		public override void OnEventFired(string sender, string topic, EventArgs e)
		{
			// Throws InvalidCastException if the event arguments are not EventManagerArgs.
			EventManagerArgs args = (EventManagerArgs)e;
			// Topics are compared case-insensitively, and topics other than these two are ignored.
			if (string.Compare(topic, "Device/ConnectionStateChanged", true) == 0)
			{
				string connectionState = Convert.ToString(args["connectionState"]);
				string eventContent = string.Format("<state>{0}</state>", connectionState);
				HttpEventManager.GetInstance().SendEvent(topic, "deviceconnectionstatechange", eventContent, e);
			}
			else if (string.Compare(topic, "Devices/StateChanged", true) == 0)
			{
				// Only this state is lowercased, for example "Connected" becomes "connected";
				// connectionState above is sent as received.
				string state = Convert.ToString(args["state"]).ToLower();
				string eventContent = string.Format("<state>{0}</state>", state);
				HttpEventManager.GetInstance().SendEvent(topic, "devicesstatechange", eventContent, e);
			}
		}

		#endregion 

		#region Helper methods.
		/// <summary>
		/// Returns an empty body; real work goes through the mapped handlers and the configuration
		/// overrides.
		/// </summary>
		protected override string ProcessRequestInternal(Ion.Services.Web.Core.HttpContext context)
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns the device manager for component names that start with "device"
		/// (case-insensitive) and null otherwise.
		/// </summary>
		private IService GetService(Ion.Services.Web.Core.HttpComponent httpComponent)
		{
			IService service = null;
			if (httpComponent.Name.StartsWith("device", true, CultureInfo.InvariantCulture))
			{
				service = m_DeviceManager;
			}
			else if (httpComponent.Name.StartsWith("devicemanager", true, CultureInfo.InvariantCulture))
			{
				service = m_DeviceManager;
			}
			return service;
		}

		private string Execute(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args, String action)
		{
			StringBuilder sb = new StringBuilder();

			// The "device" prefix match also covers components named "devicemanager".
			sb.Append(ExecuteRequestForService(context, args, action, m_DeviceManager, "device"));

			// XML output is passed through HttpComponent.RegroupComponents before it is returned;
			// other formats are returned as built.
			if (args.RequestOutputFormat == ResquestOutputFormat.xml)
			{
				string buffer = sb.ToString();
				return HttpComponent.RegroupComponents(buffer);
			}

			return sb.ToString();
		}

		private string ExecuteRequestForService(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args, string action, IService service, string component)
		{
			List<HttpComponent> httpComponentList = args.HttpComponentList;
			HttpTransaction httpTransaction = null;
			foreach (HttpComponent httpComponent in httpComponentList)
			{
				// A component is enlisted only if it belongs to DeviceManagerService and its name
				// starts with the given prefix. ValidateService runs for each match, so a missing
				// manager fails before a transaction exists.
				if (httpComponent.ComponentInfo.IonServiceName.Equals("DeviceManagerService"))
				{
					if (httpComponent.ComponentInfo.Name.StartsWith(component, true, CultureInfo.InvariantCulture))
					{
						this.ValidateService(service);
						if (httpTransaction == null)
						{
							// The transaction is created lazily, so a request with no matching
							// components creates none.
							httpTransaction = new Ion.Services.Web.Core.HttpTransaction(args);
						}
						httpTransaction.Enlist(httpComponent);
					}
				}
			}

			if (httpTransaction != null)
			{
				// All enlisted components run as one transactional action; with no matches the
				// method returns an empty string without calling the manager.
				return ExecuteTransactionalConfigurationAction(httpTransaction, action, service);
			}

			return string.Empty;
		}
		#endregion 
		#endregion
	}
	#endregion
}
