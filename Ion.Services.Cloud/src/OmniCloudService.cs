/*
 * Sends periodic status lines to a remote TCP endpoint. Each line is comma-separated ASCII built
 * from configured codes, the network address, a SIM's identifier, uptime and a recent GPS fix.
 * Configuration values are read through the properties on every send, and setting Enabled starts
 * or stops a pool thread. On system boot the service takes an initial GPS position, subscribes to
 * position updates, looks up the input pin service and starts if enabled. The worker waits on
 * m_ResetEvent for Frequency seconds between sends. An "on" state change from the input named by
 * AlertInput sends an extra alert line at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Common;

namespace Ion.Services.Cloud
{
	[DisplayName("OmniCloud Service")]
	[Description("OmniCloud Service")]
	[ServiceIdentifier("OmniCloudService")]
	[ServiceCategory("C9A868F1-4555-40B9-B0ED-A3244A0682CB")]
	[ServiceVersion("1.0")]
	[HealthCheck("OmniCloudService", "OmniCloud", "internalservice", "Internal Services", HealthCheckState.unknown)]
	public class OmniCloudService : BaseService, IEventSubscribers
	{
		#region Fields
		/// <summary>
		/// Pool thread id returned by GetPoolThread; -1 means no thread is held, which Stop checks
		/// before stopping one.
		/// </summary>
		private int m_ThreadId = -1;
		/// <summary>
		/// Loop condition of OmnicloudThread; Stop clears it before signalling m_ResetEvent, so the
		/// woken thread exits instead of sending.
		/// </summary>
		private bool m_ThreadRunning = false;
		/// <summary>
		/// Signalled by Start, Stop and the Frequency setter to end the worker's wait early; the
		/// worker resets it after each wake.
		/// </summary>
		private ManualResetEvent m_ResetEvent = new ManualResetEvent(false);
		private Ion.Framework.IService m_InputPinManager;
		private PropertyDescription m_Ipv4Property = null;
		/// <summary>
		/// Stays null when no SIM is ready at thread start, and then the message carries the
		/// default "0000000".
		/// </summary>
		private PropertyDescription m_LteIMEIProperty = null;
		/// <summary>
		/// Guards m_LastGpsPos, which the GPS event handler writes while SendStatus reads it on the
		/// worker thread.
		/// </summary>
		private Object m_GpsPosLock = new Object();
		private int m_Cnt = 0;
		private Ion.Services.Core.Common.ISystemService m_Ss;
		private IGpsPosition m_LastGpsPos = null;
		/// <summary>
		/// Time of the last send exception logged at Error level; MinValue makes the first
		/// exception log at Error.
		/// </summary>
		private DateTime m_LastSendStatusErrorLog = DateTime.MinValue;
		#endregion

		#region Constructor e Destructor
		// Constructors and destructors
		public OmniCloudService() : base("omnicloud", true)
		{
			AddPropertyRegInfo("Enabled");
			AddPropertyRegInfo("Host");
			AddPropertyRegInfo("Port");
			AddPropertyRegInfo("TransactionCode");
			AddPropertyRegInfo("LocationIdentifier");
			AddPropertyRegInfo("Frequency");
			AddPropertyRegInfo("AlertInput");
			// The "as" cast leaves m_Ss null if the service is absent or of another type;
			// SendStatus then sends uptime "0".
			m_Ss = Ion.Framework.Core.ServiceManager.GetInstance().GetService("SystemService") as Ion.Services.Core.Common.ISystemService;
		}
		#endregion

		#region IService implementation
		/// <summary>
		/// On any exception, marks health critical with a database creation error code and returns
		/// false; every property getter reads m_Configuration.
		/// </summary>
		public override bool InitializeDatabase()
		{
			try
			{
				this.CreateDatabase(new string[] { "OmniCloudServiceConfiguration.xml" },
									new string[] { "OmniCloudServiceConfiguration" },
									Resources.ResourceManager);
				m_Configuration = Ion.Framework.Service.Configuration.Retrieve("OmniCloudService", GetType().Name, typeof(OmniCloudServiceConfiguration), false);
			}
			catch (Exception)
			{
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);

				return false;
			}
			return true;
		}

		/// <summary>
		/// Only subscribes to the boot event; GPS setup, input pin lookup and thread start happen
		/// in BoardInfoWrapper_OnSystemBooted. Health is set healthy only when no step fails.
		/// </summary>
		public override bool Initialize()
		{
			try
			{
				if (!base.Initialize())
				{
					HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
					HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

					return false;
				}

				BoardInfoWrapper.OnSystemBooted += BoardInfoWrapper_OnSystemBooted;
			}
			catch (Exception e)
			{
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

				m_Logger.Log(TraceModule.CloudService, "Initialization error", e);

				return false;
			}

			HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
			return true;
		}

		/// <summary>
		/// The worker thread is stopped before the boot handler is detached; the GPS unsubscribe
		/// runs only when a position was stored.
		/// </summary>
		public override void Shutdown()
		{
			if (m_LastGpsPos != null)
				GpsManager.GetInstance().OnNewGpsPosition -= GpsMgr_OnNewGpsPosition;

			Stop();
			BoardInfoWrapper.OnSystemBooted -= BoardInfoWrapper_OnSystemBooted;
			base.Shutdown();
		}

		public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
		{
			return base.SetProperties(properties);
		}

		public override bool Validate()
		{
			return true;
		}

		// A property marked as a ComponentAttribute is wired to a actual run-time property of the service
		// UI Properties
		[Property(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, WriteAccess = IonRole.Superuser, HttpServiceName = "cloud", ServiceName = "OmniCloudService")]
		public override bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				// Every assignment calls Start or Stop; Start logs and returns false if the thread
				// already runs, so setting true twice does not start a second thread.
				base.Enabled = value;
				if (base.Enabled == true)
				{
					this.Start();
				}
				else
				{
					this.Stop();
				}
			}
		}

		[Property(ComponentAttributeName = "#.host", ReadAccess = IonRole.User, WriteAccess = IonRole.Superuser, HttpServiceName = "cloud", MinSize = 1, MaxSize = 253, ServiceName = "OmniCloudService")]
		public string Host
		{
			get { return Convert.ToString(m_Configuration["Host"]); }
			set
			{
				Framework.Helpers.AttributeValidation.Validate(this, this.ToString() + ".host", value);
				m_Configuration["Host"] = value;
			}
		}

		[Property(ComponentAttributeName = "#.port", ReadAccess = IonRole.User, WriteAccess = IonRole.Superuser, HttpServiceName = "cloud", MinValue = 1, MaxValue = 65535, ServiceName = "OmniCloudService")]
		public int Port
		{
			get { return Convert.ToInt32(m_Configuration["Port"]); }
			set
			{
				Framework.Helpers.AttributeValidation.Validate(this, this.ToString() + ".port", value);
				m_Configuration["Port"] = value;
			}
		}

		[Property(ComponentAttributeName = "#.transactioncode", ReadAccess = IonRole.User, WriteAccess = IonRole.Superuser, HttpServiceName = "cloud", MinSize = 1, MaxSize = 32, ServiceName = "OmniCloudService")]
		public string TransactionCode
		{
			get { return Convert.ToString(m_Configuration["TransactionCode"]); }
			set
			{
				Framework.Helpers.AttributeValidation.Validate(this, this.ToString() + ".transactioncode", value);
				m_Configuration["TransactionCode"] = value;
			}
		}

		[Property(ComponentAttributeName = "#.locationidentifier", ReadAccess = IonRole.User, WriteAccess = IonRole.Superuser, HttpServiceName = "cloud", MinSize = 1, MaxSize = 253, ServiceName = "OmniCloudService")]
		public string LocationIdentifier
		{
			get { return Convert.ToString(m_Configuration["LocationIdentifier"]); }
			set
			{
				Framework.Helpers.AttributeValidation.Validate(this, this.ToString() + ".locationidentifier", value);
				m_Configuration["LocationIdentifier"] = value;
			}
		}

		[Property(ComponentAttributeName = "#.frequency", ReadAccess = IonRole.User, WriteAccess = IonRole.Superuser, HttpServiceName = "cloud", MinValue = 1, MaxValue = 120, MeasuringUnit = "sec", ServiceName = "OmniCloudService")]
		public int Frequency
		{
			get { return Convert.ToInt32(m_Configuration["Frequency"]); }
			set
			{
				Framework.Helpers.AttributeValidation.Validate(this, this.ToString() + ".frequency", value);
				m_Configuration["Frequency"] = value;
				// Waking the worker applies the new period at once and also makes it send
				// immediately, because the loop sends after every wake.
				m_ResetEvent.Set();
			}
		}

		[Property(ComponentAttributeName = "#.alertinput", ReadAccess = IonRole.User, WriteAccess = IonRole.Superuser, HttpServiceName = "cloud", IsPossibleValuesDynamic = true, PossibleValues = "AlertInputPossibleValues", ServiceName = "OmniCloudService")]
		public string AlertInput
		{
			get { return Convert.ToString(m_Configuration["AlertInput"]); }
			set
			{
				Framework.Helpers.AttributeValidation.Validate(this, this.ToString() + ".alertinput", value);
				m_Configuration["AlertInput"] = value;
			}
		}

		/// <summary>
		/// Example: if the input pin manager reports instances "in1" and "in2", the result is
		/// "none,in1,in2"; before the boot handler runs it is just "none".
		/// </summary>
		public string AlertInputPossibleValues
		{
			get
			{
				string retVal = "none";
				if (m_InputPinManager != null)
				{
					StringBuilder comma_sep_values = new StringBuilder(retVal);
					string[] instanceNames = m_InputPinManager.GetInstanceNames("inputpin");
					for (int i = 0; i < instanceNames.Length; ++i)
					{
						comma_sep_values.AppendFormat(",{0}", instanceNames[i]);
					}
					retVal = comma_sep_values.ToString();
				}
				return retVal;
			}
		}
		#endregion

		#region Event handlers
		void BoardInfoWrapper_OnSystemBooted()
		{
			// initial GPS position
			Ion.Services.Core.ICpuManager cpuMgr = Ion.Services.Core.CpuManager.GetInstance();
			GpsPosition gpsPos = new GpsPosition();
			// GetGpsPosition fills gpsPos by reference; it is stored only when the call returns
			// true.
			if (cpuMgr.GetGpsPosition(ref gpsPos))
				m_LastGpsPos = gpsPos;
			// subscribe to GPS events
			cpuMgr.NewGpsPosition += GpsMgr_OnNewGpsPosition;
			// Looked up only here, so AlertInputPossibleValues lists pins only after boot.
			m_InputPinManager = Ion.Framework.Core.ServiceManager.GetInstance().GetService("InputPinManager");
			if (Enabled == true)
			{
				this.Start();
			}
		}

		/// <summary>
		/// Called on the GPS event's thread; the lock keeps SendStatus from reading a half-replaced
		/// reference mid-build.
		/// </summary>
		void GpsMgr_OnNewGpsPosition(IGpsPosition Position)
		{
			lock (m_GpsPosLock)
				m_LastGpsPos = Position;
		}
		#endregion

		#region Event Manager implementation
		/// Subscribes on events
		public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			// One subscription, routing "InputPin/StateChange" events to OnInputStateChanged.
			List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>();
			subscribers.Add(new EventSubscriberAttribute("InputPin/StateChange", OnInputStateChanged));
			return subscribers.GetEnumerator();
		}

		/// Handle input start/stop events.
		[EventSubscriberAttribute("InputPin/StateChange")]
		public void OnInputStateChanged(object sender, string topicName, EventArgs e)
		{
			// The direct cast throws InvalidCastException if the event carries any other EventArgs
			// type.
			EventManagerArgs args = (EventManagerArgs)e;
			if (Enabled == true)
				if (string.Compare(args.Source, AlertInput) == 0 && string.Compare(Convert.ToString(args["state"]), "on") == 0)
				{
					// Reached only when the source equals AlertInput exactly (case-sensitive) and
					// the state is "on"; currIsOk is true so a connection failure is also logged
					// inside SendStatus.
					if (!SendStatus(true, true))
						m_Logger.Log(TraceModule.CloudService, TraceLevel.Error, "Omnicloud OnInputStateChanged failed to send event");
				}
		}
		#endregion

		#region Control functions

		/// <summary>
		/// The flag and the event are set before the thread is requested, so the worker's first
		/// wait returns immediately and the first status goes out without waiting Frequency
		/// seconds.
		/// </summary>
		private bool Start()
		{
			bool retVal = true;
			if (m_ThreadRunning)
			{
				m_Logger.Log(TraceModule.CloudService, TraceLevel.Error, "OmniCloud already running");
				retVal = false;
			}
			if (retVal)
			{
				try
				{
					IThreadManager threadManager = ThreadManager.GetInstance();

					m_ThreadRunning = true;
					m_ResetEvent.Set();
					m_ThreadId = threadManager.GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId, "OmniCloud", new ThreadStart(this.OmnicloudThread), true);
				}
				catch (Exception e)
				{
					retVal = false;
					m_Logger.Log(TraceModule.CloudService, TraceLevel.Warning, "OmniCloud Start exception {0}", e);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Clearing the flag before Set ensures the woken worker sees false and leaves its loop;
		/// m_ThreadId is reset so a later Stop skips StopThread.
		/// </summary>
		private void Stop()
		{
			m_ThreadRunning = false;
			m_ResetEvent.Set();
			if (m_ThreadId != -1)
			{
				ThreadManager.GetInstance().StopThread(m_ThreadId, 5000);
				m_ThreadId = -1;
			}
		}
		#endregion

		#region Private functions

		/// <summary>
		/// Picks the SIM sub-component whose state is Ready, excluding names whose state is missing
		/// or throws. The remaining names are sorted, e.g. ready "sim_2" and "sim_1" give
		/// "system.sim_1".
		/// </summary>
		private void OmnicloudThread()
		{
			// Carries each send's result into the next call, so "Connection lost" is logged only
			// on a transition from success to failure, not on every failed retry.
			bool firstSendWasOk = true;

			Ion.Framework.Core.IServiceManager sm = Ion.Framework.Core.ServiceManager.GetInstance();
			m_Ipv4Property = sm.GetPropertyDescription("system.networkinterface_1.ipaddressv4");
			var lteNetIfaceName = sm.GetPropertySubComponentNames("system", "sim_", true)
				.Where(x =>
				{
					bool retVal = false;
					try
					{
						var simState = sm.GetPropertyDescription("system." + x + ".state");
						if (simState != null)
						{
							if ((SimState)simState.Value == SimState.Ready)
							{
								retVal = true;
							}
						}
						else
						{
							retVal = false;
						}
					}
					catch
					{
						retVal = false;
					}
					return retVal;
				})
				.OrderBy(x => x)
				.Select(x => "system." + x)
				.FirstOrDefault();

			if (!string.IsNullOrWhiteSpace(lteNetIfaceName))
			{
				m_LteIMEIProperty = sm.GetPropertyDescription(lteNetIfaceName + ".imei");
			}

			while (m_ThreadRunning)
			{
				// The timeout is in milliseconds and Frequency is reread each pass, e.g. 10 gives
				// 10000 ms; a signal returns true and the reset makes the next wait last the full
				// period.
				if (m_ResetEvent.WaitOne(Frequency * 1000))
					m_ResetEvent.Reset();

				// Rechecked after waking because Stop signals the event; without it a send would
				// run during shutdown.
				if (m_ThreadRunning)
				{
					try
					{
						firstSendWasOk = SendStatus(false, firstSendWasOk);
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Opens a fresh connection per call and disposes it afterwards. isAlert adds "P" after the
		/// transaction code and sets the last field to 1. Returns false on connect timeout or any
		/// exception.
		/// </summary>
		private bool SendStatus(bool isAlert, bool currIsOk)
		{
			bool retVal = true;

			try
			{
				using (var tc = new TcpClient())
				{
					ManualResetEvent connectDone = new ManualResetEvent(false);
					tc.BeginConnect(Host, Port, new AsyncCallback(this.AsyncCallback), connectDone);
					// The callback sets connectDone when the attempt finishes, even on failure,
					// hence the extra Connected check; 2500 ms bounds the wait.
					if (connectDone.WaitOne(2500) && tc.Connected)
					{
						// see below for these values
						string v4 = "0.0.0.0";
						string imei = "0000000";
						string uptime = "0";
						string lat = "0.000";
						string lon = "0.000";
						string spd = "0.000";
						string head = "0";
						string sat = "0";
						/*	name		how
							tptcode
							lcode
							ipv4		from property
							lteimei		from property
							ident		same as lcode
							uptime		from system service
							latitude	gps
							longitude	gps
							speed		gps
							heading		gps
							satellites	hardcoded zero
							alert		hardcoded zero, 1 when sending an alert
						 */
						if (m_Ipv4Property != null)
							v4 = Convert.ToString(m_Ipv4Property.Value);
						if (m_LteIMEIProperty != null)
							imei = Convert.ToString(m_LteIMEIProperty.Value);
						// Uptime is rounded to whole seconds, e.g. 3599.6 s becomes "3600".
						if (m_Ss != null)
							uptime = Convert.ToInt32(Math.Round(m_Ss.UptimeSpan.TotalSeconds)).ToString();
						lock (m_GpsPosLock)
						{
							// Only an online fix at most 30 s old is sent; e.g. a fix 45 s old
							// leaves all position fields at their zero defaults.
							if (m_LastGpsPos != null && m_LastGpsPos.Status == GpsStatus.Online)
								if ((DateTime.UtcNow - m_LastGpsPos.Timestamp).TotalSeconds <= 30.0)
								{
									// we can't really send timeout/invalid GPS position as a flag (NMEA queries the shared memory, so it's unaffected),
									// so an old position is left at zero, read as "offline/stationary"
									lat = String.Format("{0:F6}", m_LastGpsPos.Latitude);
									lon = String.Format("{0:F6}", m_LastGpsPos.Longitude);
									// Example: a speed of 10 gives "36.00".
									spd = String.Format("{0:F2}", m_LastGpsPos.Speed * 3.6); // assume m/s, convert to km/h
									head = String.Format("{0:F2}", m_LastGpsPos.Heading);
								}
						}

						/* from specification PDF: For alert messages transaction code shall contain “P,” character after Server Code. */
						StringBuilder statusMsg = new StringBuilder();
						statusMsg.Append(TransactionCode + ((isAlert == true) ? "P" : String.Empty) + "," + LocationIdentifier + "," + v4 + "," + imei + "," + LocationIdentifier + "," + uptime + "," + lat + "," + lon + "," + spd + "," + head + "," + sat + "," + ((isAlert == true) ? 1 : 0));
						// CRLF terminates each record.
						statusMsg.Append("\r\n");
						byte[] data = Encoding.ASCII.GetBytes(statusMsg.ToString());
						tc.GetStream().Write(data, 0, data.Length);
						// Counts lines written; incremented only after Write returns without
						// throwing.
						++m_Cnt;
					}
					else
					{
						tc.Close();
						// Logged only when the previous send succeeded, so repeated failures stay
						// silent.
						if (currIsOk)
							m_Logger.Log(TraceModule.CloudService, TraceLevel.Info, "Omnicloud: Connection to {0}:{1} lost", Host, Port);
						retVal = false;
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions log at Error at most once per day and at Debug otherwise; e.g. a
				// second failure two hours after an Error-level one logs at Debug.
				TraceLevel lvl = TraceLevel.Debug;
				DateTime now = DateTime.UtcNow;
				if ((now - m_LastSendStatusErrorLog).TotalDays > 1.0)
				{
					m_LastSendStatusErrorLog = now;
					lvl = TraceLevel.Error;
				}
				m_Logger.Log(TraceModule.CloudService, lvl, "Omnicloud: exception {0}", e.ToString());
				retVal = false;
			}

			return retVal;
		}

		private void AsyncCallback(IAsyncResult ar)
		{
			// Signals the event passed as state to BeginConnect, releasing the WaitOne in
			// SendStatus.
			ManualResetEvent resetEvent = ar.AsyncState as ManualResetEvent;
			if (resetEvent != null && ar.IsCompleted)
				resetEvent.Set();
		}
		#endregion
	}
}
