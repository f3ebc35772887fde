/*
 * Exposes HTTP actions that read, change, save, reload and reset device configuration by sending
 * each request to the HTTP services that own the requested components, then turns configuration
 * changes into HTTP events. SetParams and OnConfigurationChanged share m_SetParamUpdatedList and
 * m_ForceConfigurationChanged under m_SetParamLock, so changes reported while a set is running are
 * gathered into one event rather than one per change. Reset actions fire a local reset event and a
 * remote reload event, then stop the web server after a delay. ONVIF events received through the
 * base-class handler are reformatted as XML and forwarded to HTTP listeners.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.Helper;

namespace Ion.Services.Web
{
	/// <summary>
	/// Provides Http RESTful API for Configuration service
	/// </summary>
	[DisplayName("Http Configuration Service")]
	[Description("Http Configuration Service")]
	[ServiceIdentifier("configuration")]
	public class HttpConfigurationService : HttpService, IEventSubscribers
	{
		#region Fields

		/// <summary>
		/// Cast from the service lookup in the constructor; the reset actions check it for null and
		/// skip their work when it is missing.
		/// </summary>
		private readonly ISystemService m_SystemService;
		private readonly IService m_OnVifService;
		private readonly IService m_WebService;
		private readonly IEventManager m_EventManager;
		/// <summary>
		/// Non-null only while SetParams holds m_SetParamLock and runs the component services;
		/// OnConfigurationChanged uses null to decide whether to collect a change or send an event
		/// at once.
		/// </summary>
		private List<string> m_SetParamUpdatedList = null;
		private readonly object m_SetParamLock = new object();
		/// <summary>
		/// Set when any collected change carries a true ForceEvent, which makes SetParams use a
		/// fresh change set id even if the client supplied one.
		/// </summary>
		private bool m_ForceConfigurationChanged = false;

		#endregion


		#region Constructor/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpConfigurationService"/> class.
		/// </summary>
		public HttpConfigurationService()
		{
			// The two reset actions are registered only when IsRenderUselessActive is false, so in
			// that mode those routes do not exist at all.
			if (!ServiceManager.GetInstance().IsRenderUselessActive())
			{
				VTable.Add("resetparams", ResetParams);
				VTable.Add("resettofactory", ResetToFactory);
			}
			VTable.Add("schema", Schema);
			VTable.Add("configuration", Configuration);
			// Services are looked up by name and may be null; each action that uses them checks
			// before use.
			m_SystemService = (ISystemService)ServiceManager.GetInstance().GetService("SystemService");
			m_WebService = ServiceManager.GetInstance().GetService("WebServerService");
			m_OnVifService = ServiceManager.GetInstance().GetService("OnVifService");
			m_EventManager = EventManager.GetInstance();
			// Registers this instance with the event manager, which exposes it to subscribers
			// through GetEventSubscribers.
			EventManager.GetInstance().Register(this);
		}


		#endregion

		/// <summary>
		/// Determines whether [is configuration component supported] [the specified name].
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public override bool IsConfigurationComponentSupported(string name)
		{
			// Accepts every component name, because this service forwards components to their own
			// services rather than handling them itself.
			return true;
		}

		#region GET methods

		/// <summary>
		/// GET /schema
		/// Retrieve the configuration schema in XML format
		/// </summary>
		/// <param name="args"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		public string Schema(HttpContext context, HttpRequestArgs args)
		{
			// The result holds a configuration element followed by an actions element listing, per
			// HTTP service, the actions a client may call directly.
			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb);
			sw.WriteLine("<configuration>");
			sw.WriteLine(HttpAttributeInfoManager.GetInstance().GetSchema(args));
			sw.WriteLine("</configuration>");
			sw.WriteLine("<actions>");
			string[] serviceNames = HttpServicesManager.GetInstance().GetHttpServiceNames();
			foreach (string serviceName in serviceNames)
			{
				// The error service is left out of the action list; the comparison ignores case.
				if (string.Compare(serviceName, "error", true) == 0)
				{
					continue;
				}
				var httpService = HttpServicesManager.GetInstance().GetHttpService(serviceName);
				sw.WriteLine("<{0}.ion>", serviceName);
				foreach (var action in httpService.Actions)
				{
					// These four generic actions are reached through this service instead, so they
					// are hidden from each service's list; for a service "video" with actions
					// paramlist and snapshot, the output is <video.ion>,
					// <action>snapshot</action>, </video.ion>.
					if (string.Compare(action, "paramlist", true) == 0 ||
						string.Compare(action, "setparams", true) == 0 ||
						string.Compare(action, "saveparams", true) == 0 ||
						string.Compare(action, "reloadparams", true) == 0)
					{
						continue;
					}
					sw.WriteLine("<action>{0}</action>", action);
				}
				sw.WriteLine("</{0}.ion>", serviceName);
			}
			sw.WriteLine("</actions>");
			return sb.ToString();
		}

		#endregion

		#region PUT methods

		/// <summary>
		/// GET /paramlist
		/// Retrieve a list of all the public parameters
		/// </summary>
		/// <param name="context"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public override string ParamList(HttpContext context, HttpRequestArgs args)
		{
			// Each distinct owning service answers once with all requested components, and each
			// answer is put on its own line.
			var servicesToProcess = GetServiceList(args);
			var enumerator = servicesToProcess.GetEnumerator();
			StringBuilder sb = new StringBuilder();
			while (enumerator.MoveNext())
			{
				sb.AppendLine(enumerator.Current.Value.ProcessRequest(context, args));
			}

			return sb.ToString();
		}

		/// <summary>
		/// POST /setparams
		/// Set a list of public parameters. Will find the parameters with the leafname
		/// </summary>
		/// <param name="context"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public override string SetParams(HttpContext context, HttpRequestArgs args)
		{
			StringBuilder sb = new StringBuilder();
			List<string> updatedParameters = new List<string>();

			// Checked before the lock, so a refused request never clears the shared state.
			if (ServiceManager.GetInstance().IsRenderUselessActive())
				throw new IonException("E_NOT_AUTHORIZED");

			bool forceConfigChanged;
			// Holding the lock makes OnConfigurationChanged add to updatedParameters instead of
			// sending its own event. If that handler runs on this thread during the loop, the
			// reentrant lock lets it in; if it runs on another thread it waits, and once the lock
			// is free the list is null again, so it sends its own event.
			lock (m_SetParamLock)
			{
				m_SetParamUpdatedList = updatedParameters;
				m_ForceConfigurationChanged = false;
				var servicesToProcess = GetServiceList(args);
				var enumerator = servicesToProcess.GetEnumerator();

				while (enumerator.MoveNext())
				{
					sb.AppendLine(enumerator.Current.Value.SetParams(context, args));
				}
				// Reset before leaving the lock so later change events are sent directly instead
				// of being added to a finished request.
				m_SetParamUpdatedList = null;
				// Copied inside the lock and cleared, so the next SetParams starts from false.
				forceConfigChanged = m_ForceConfigurationChanged;
				m_ForceConfigurationChanged = false;
			}

			// No event is sent when no service reported a change, even if the request was
			// accepted.
			if ((updatedParameters.Count > 0))
			{
				StringBuilder outputXML = new StringBuilder();
				// Precedence makes this (ChangeSetId == null) | forceConfigChanged. With client id
				// "abc" and no forced change the event uses "abc"; with a forced change or no id
				// it uses the current UTC tick count.
				var changesetid = args.ChangeSetId == null | forceConfigChanged ? DateTime.UtcNow.Ticks.ToString() : args.ChangeSetId;
				outputXML.AppendLine(String.Format("<changesetid>{0}</changesetid>", changesetid));
				foreach (var param in updatedParameters)
				{
					outputXML.AppendLine(String.Format("<param>{0}</param>", param));
				}

				var eventArgs = new EventManagerArgs("configuration");

				// One event lists every changed parameter of this request, each as a <param> line
				// after the change set id.
				HttpEventManager.GetInstance().SendEvent("Configuration/ConfigurationChanged", "configurationchange", outputXML.ToString(), eventArgs);

			}

			// The response joins each service's SetParams result, one per line, independent of the
			// event.
			return sb.ToString();
		}

		/// <summary>
		/// POST /saveparams
		/// Saves a list of public parameters on file system
		/// </summary>
		/// <param name="context"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public override string SaveParams(HttpContext context, HttpRequestArgs args)
		{
			if (ServiceManager.GetInstance().IsRenderUselessActive())
				throw new IonException("E_NOT_AUTHORIZED");

			// Every distinct owning service saves its own components; their results are dropped
			// and the response is empty.
			var servicesToProcess = GetServiceList(args);
			var enumerator = servicesToProcess.GetEnumerator();

			while (enumerator.MoveNext())
			{
				enumerator.Current.Value.SaveParams(context, args);
			}

			return String.Empty;
		}


		/// <summary>
		/// POST /resetparams
		/// Resets all components  back on factory settings
		/// </summary>
		/// <param name="context"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public virtual string ResetParams(HttpContext context, HttpRequestArgs args)
		{
			if (ServiceManager.GetInstance().IsRenderUselessActive())
				throw new IonException("E_NOT_AUTHORIZED");

			// Both checks run before the query string is parsed, so an unauthorised caller gets a
			// security error and not a parse error.
			ValidateService(m_SystemService);
			ValidateSecurity(args, IonRole.Administrator);

			bool resetNetwork = false;
			// A missing applytonetwork keeps false; a present value that is not a boolean, such as
			// "yes", is refused with code 101.
			if (args["applytonetwork"] != null && (!Boolean.TryParse(args["applytonetwork"], out resetNetwork)))
			{
				throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
			}

			if (m_SystemService != null)
			{
				var webService = m_WebService as IWebServer;

				// If the event manager or a web server is missing, nothing happens and the call
				// still returns an empty string.
				if (m_EventManager != null
					&& webService != null)
				{
					var eventArgsReset = new EventManagerArgs("configuration");
					eventArgsReset["network"] = resetNetwork;
					// A plain parameter reset never erases user data; only ResetToFactory can set
					// this.
					eventArgsReset["userdata"] = false;
					eventArgsReset["info"] = "Ionapi resetparams";

					// We will dispatch locally to anyone listening
					m_EventManager.FireAsync("configuration", "System/ResetConfigurationTriggered", eventArgsReset);

					// We will dispatch to remote devices listening for events via HTTP API
					var eventArgs = new EventManagerArgs("configuration");

					HttpEventManager.GetInstance().SendEvent("Configuration/ReloadConfiguration", "reloadconfiguration", string.Empty, eventArgs);

					// Give some time for the event to reach all subscribers before stopping the Web service
					Thread resetThread = new Thread(() => { Thread.Sleep(3000); webService.Stop(); });
					resetThread.Start();
				}

			}

			return string.Empty;
		}

		/// <summary>
		/// POST /resettofactory
		/// Resets all components back on factory settings
		/// </summary>
		/// <param name="context"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public virtual string ResetToFactory(HttpContext context, HttpRequestArgs args)
		{
			if (ServiceManager.GetInstance().IsRenderUselessActive())
				throw new IonException("E_NOT_AUTHORIZED");

			ValidateService(m_SystemService);
			ValidateSecurity(args, IonRole.Administrator);

			bool resetNetwork = false;
			bool eraseUserData = false;

			if (args["resetnetwork"] != null && (!Boolean.TryParse(args["resetnetwork"], out resetNetwork)))
			{
				throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
			}

			// Any eraseuserdata value, even "false", also requires the System role, on top of the
			// Administrator check above.
			if (args["eraseuserdata"] != null)
			{
				ValidateSecurity(args, IonRole.System);
				if (!Boolean.TryParse(args["eraseuserdata"], out eraseUserData))
				{
					throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
				}
			}

			if (m_SystemService != null)
			{
				var webService = m_WebService as IWebServer;
				if (m_EventManager != null
					&& webService != null)
				{
					var eventArgsReset = new EventManagerArgs("configuration");
					eventArgsReset["network"] = resetNetwork;
					eventArgsReset["userdata"] = eraseUserData;
					eventArgsReset["info"] = "Ionapi resettofactory";

					m_EventManager.FireAsync("configuration", "System/ResetConfigurationTriggered", eventArgsReset);

					// We will dispatch to remote devices listening for events
					var eventArgs = new EventManagerArgs("configuration");

					HttpEventManager.GetInstance().SendEvent("Configuration/ReloadConfiguration", "reloadconfiguration", string.Empty, eventArgs);

					// Give some time for the event to reach all subscribers before stopping the Web service
					Thread resetThread = new Thread(() => { Thread.Sleep(3000); webService.Stop(); });
					resetThread.Start();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// POST /reloadparams
		/// Reload the component list
		/// </summary>
		/// <param name="context"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public override string ReloadParams(HttpContext context, HttpRequestArgs args)
		{
			// Reloading is refused in the same mode as the other writing actions.
			if (ServiceManager.GetInstance().IsRenderUselessActive())
				throw new IonException("E_NOT_AUTHORIZED");

			var servicesToProcess = GetServiceList(args);
			var enumerator = servicesToProcess.GetEnumerator();

			while (enumerator.MoveNext())
			{
				// Each owning service reloads its components first, then a single reload event is
				// sent to remote listeners whatever they returned.
				enumerator.Current.Value.ReloadParams(context, args);
			}

			var eventArgs = new EventManagerArgs("configuration");

			HttpEventManager.GetInstance().SendEvent("Configuration/ReloadConfiguration", "reloadconfiguration", string.Empty, eventArgs);

			return string.Empty;
		}

		/// <summary>
		/// GET /configuration
		/// </summary>
		/// <param name="context"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public string Configuration(HttpContext context, HttpRequestArgs args)
		{
			//validate the user role
			ValidateSecurity(args, IonRole.System);

			// The lock is held while the public configuration file is read, so the read does not
			// overlap other work under the same lock.
			lock (m_LockService)
			{
				// Only GET returns the file; any other method gets an empty string after the same
				// role check.
				if (string.Compare(context.Request.Method, "get", true) == 0)
				{
					return File.ReadAllText(Troubleshooting.GetInstance().GetConfiguration(ConfigurationFilter.@public));
				}
			}
			return string.Empty;
		}

		#endregion

		/// <summary>
		/// Retrieve event subscribers
		/// </summary>
		/// <returns></returns>
		public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			List<EventSubscriberAttribute> listOfSubscribers = new List<EventSubscriberAttribute>();

			// The only subscription is ConfigurationChanged, routed to OnConfigurationChanged.
			listOfSubscribers.Add(new EventSubscriberAttribute("Configuration/ConfigurationChanged"
							, new Action<object, string, EventArgs>(OnConfigurationChanged)));

			return listOfSubscribers.GetEnumerator();
		}

		/// <summary>
		/// Forwards configuration changes to HTTP event listeners
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="topicName">Topic name var</param>
		/// <param name="e">Args</param>
		[EventSubscriber("Configuration/ConfigurationChanged")]
		public void OnConfigurationChanged(object sender, string topicName, EventArgs e)
		{
			EventManagerArgs args = e as EventManagerArgs;

			if (args != null)
			{
				// Events without a ChangedList of the expected type are ignored.
				var changedList = args.Args["ChangedList"] as List<ConfigurationChangedInfo>;

				if (changedList == null)
				{
					return;
				}

				lock (m_SetParamLock)
				{
					// A running SetParams owns the list, so changes are queued for its single
					// event and this method returns without sending anything.
					if (m_SetParamUpdatedList != null)
					{
						foreach (var information in changedList)
						{
							// The ":0." index marker is folded into a dot, so "Video:0.Brightness"
							// is reported as "Video.Brightness".
							m_SetParamUpdatedList.Add(information.AttributeName.Replace(":0.", "."));
						}

						object forceEvent;
						if (args.Args.TryGetValue("ForceEvent", out forceEvent))
						{
							// The OR keeps a true value from any earlier event of the same
							// request; a ForceEvent value that is not a bool throws here.
							m_ForceConfigurationChanged |= (bool)forceEvent;
						}

						return;
					}
				}

				// Reached only when no SetParams is collecting, so changes made outside HTTP set
				// requests still reach HTTP listeners, without a change set id.
				StringBuilder sb = new StringBuilder();
				foreach (var information in changedList)
				{
					sb.AppendLine(string.Format("<param>{0}</param>", information.AttributeName.Replace(":0.", ".")));
				}

				var eventArgs = new EventManagerArgs("configuration");
				var httpEventManager = HttpEventManager.GetInstance();
				httpEventManager.SendEvent("Configuration/ConfigurationChanged", "configurationchange", sb.ToString(), eventArgs);
			}

		}

		/// <summary>
		/// Return a list of services that support the components requested
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		private Dictionary<string, HttpService> GetServiceList(HttpRequestArgs args)
		{
			// Keyed by service identifier so several components of one service lead to a single
			// call on that service.
			Dictionary<string, HttpService> servicesToProcess = new Dictionary<string, HttpService>();

			foreach (HttpComponent comp in args.HttpComponentList)
			{
				HttpService service = null;

				service = HttpServicesManager.GetInstance().GetHttpService(comp.ComponentInfo.HttpServiceIdentifier);

				if (service == null)
				{
					// An unknown service identifier aborts the whole request before any service is
					// called.
					throw new IonException("E_SERVICE_NOT_FOUND", 100, comp.ComponentInfo.HttpServiceIdentifier);
				}

				if (!servicesToProcess.ContainsKey(service.Identifier))
				{
					servicesToProcess.Add(service.Identifier, service);
				}
			}
			return servicesToProcess;
		}

		/// <summary>
		/// Register / Unregister from third party services
		/// </summary>
		/// <param name="register"></param>
		public override void ProcessEventRegistration(bool register)
		{
			// On Vif Service
			if (m_OnVifService != null)
			{
				// Both branches use the same base-class handler, so registering twice adds it
				// twice and one unregister removes one copy.
				if (register)
				{
					// Add ONVIF event handler (defined in base class)
					m_OnVifService.OnEventFired += m_GenericEventHandler;
				}
				else
				{
					m_OnVifService.OnEventFired -= m_GenericEventHandler;
				}
			}
		}

		/// <summary>
		/// On Event Fired
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="topic"></param>
		/// <param name="e"></param>
		public override void OnEventFired(string sender, string topic, EventArgs e)
		{
			// A direct cast, so an argument that is not EventManagerArgs throws instead of being
			// ignored.
			EventManagerArgs args = (EventManagerArgs)e;

			// Topics are matched ignoring case; any topic not listed below is dropped without
			// forwarding.
			if (String.Compare(topic, "tns1:Media/ConfigurationChanged", true) == 0)
			{
				// Token and type values are inserted into the attributes as they are.
				string message = string.Format("<onvifmediaconfigurationchanged token='{0}' type='{1}'></onvifmediaconfigurationchanged>", args["Token"], args["Type"]);
				HttpEventManager.GetInstance().SendEvent(topic, "onvifmediaconfigurationchanged", message, e);
			}
			else if (string.Compare(topic, "tns1:Media/ProfileChanged", true) == 0)
			{
				string message = string.Format("<onvifmediaprofilechanged token='{0}'></onvifmediaprofilechanged>", args["Token"]);
				HttpEventManager.GetInstance().SendEvent(topic, "onvifmediaprofilechanged", message, e);
			}
			else if (String.Compare(topic, "tns1:Device/Trigger/Relay", true) == 0)
			{
				string message = string.Format("<onvifoutputrelaytrigger token='{0}' state='{1}'></onvifoutputrelaytrigger>", args["Token"], args["State"]);
				HttpEventManager.GetInstance().SendEvent(topic, "onvifoutputrelaytrigger", message, e);
			}
			else if (String.Compare(topic, "tns1:RecordingConfig/JobState", true) == 0)
			{
				// The job state goes in an attribute and the extra info goes in a child element.
				string message = string.Format("<onvifrecordingjobstatechanged token='{0}' state='{1}'><info>{2}</info></onvifrecordingjobstatechanged>", args["Token"], args["State"], args["Info"]);
				HttpEventManager.GetInstance().SendEvent(topic, "onvifrecordingjobstatechanged", message, e);
			}
			else if (String.Compare(topic, "tns1:RecordingConfig/RecordingConfiguration", true) == 0)
			{
				string message = string.Format("<onvifrecordingconfigurationchanged token='{0}'><configuration>{1}</configuration></onvifrecordingconfigurationchanged>", args["Token"], args["Configuration"]);
				HttpEventManager.GetInstance().SendEvent(topic, "onvifrecordingconfigurationchanged", message, e);
			}
			else if (String.Compare(topic, "tns1:RecordingConfig/RecordingJobConfiguration", true) == 0)
			{
				string message = string.Format("<onvifrecordingjobconfigurationchanged token='{0}'><configuration>{1}</configuration></onvifrecordingjobconfigurationchanged>", args["Token"], args["Configuration"]);
				HttpEventManager.GetInstance().SendEvent(topic, "onvifrecordingjobconfigurationchanged", message, e);

			}
			else if (String.Compare(topic, "tns1:RecordingConfig/TrackConfiguration", true) == 0)
			{
				// Track changes carry two tokens, the recording and the track, unlike the other
				// recording events, which carry one.
				string message = string.Format("<onvifrecordingtrackconfigurationchanged recordingtoken='{0}' tracktoken='{1}'><configuration>{2}</configuration></onvifrecordingtrackconfigurationchanged>", args["RecordingToken"], args["TrackToken"], args["Configuration"]);
				HttpEventManager.GetInstance().SendEvent(topic, "onvifrecordingtrackconfigurationchanged", message, e);
			}
		}
	}
}
