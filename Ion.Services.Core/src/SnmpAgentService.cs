/*
 * Hosts an SNMP agent built on SharpSnmpLib as a framework service. Stored settings (ports,
 * enabled protocol versions, communities, v3 security methods and system strings) are exposed as
 * properties, and Initialize derives the device identity values from board information. When the
 * system posts its agent-started event, InitAgent builds an SnmpEngine from four parts: an object
 * store of standard and device-specific OIDs, a v3 user registry, membership providers and message
 * handlers. StartAgent then binds that engine to the agent port. Most setters, and the
 * video-source registration event, start a one-second one-shot timer whose expiry stops, rebuilds
 * and restarts the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using System.Timers;

using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using Lextm.SharpSnmpLib.Pipeline;
using Lextm.SharpSnmpLib.Security;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;

using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
	/// <summary>
	/// Framework service that owns at most one live SnmpEngine at a time. The required call order
	/// is InitializeDatabase, which loads m_Configuration, then Initialize, which creates the reset
	/// timer and the identity values. After that, the System/PostOnAgentStarted event builds and
	/// starts the engine. Property setters depend on Initialize having run first, because they
	/// start m_DelayedResetTimer.
	/// </summary>
	[DisplayName("SNMP Agent Service")]
	[Description("SNMP Agent Service")]
	[ServiceIdentifier("SnmpAgentService")]
	[ServiceCategory("C3DD55FE-E275-42AC-AAC9-55E0E4EBA01B")]
	[ServiceVersion("1.0")]
	[ServiceConfiguration("Ion.Services.Core.Data.SnmpAgentServiceConfiguration, Ion.Services.Core")]
	[HealthCheck("SnmpAgentService", "SNMP Agent Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
	public sealed class SnmpAgentService : BaseService, IEventSubscribers
	{
		#region Member Variables

		private const int c_SnmpAgentPort = 161;
		private const int c_SnmpTrapPort = 162;
		/// <summary>
		/// Reported unchanged as SysServices; Initialize assigns it and nothing else changes it.
		/// </summary>
		private const int c_SnmpServiceLevel = 72;
		/// <summary>
		/// Null until InitAgent first runs. Each InitAgent replaces it with a freshly built engine,
		/// so ResetAgent must stop the old one before calling InitAgent, or the old instance would
		/// be left running.
		/// </summary>
		private SnmpEngine m_Engine;
		/// <summary>
		/// One-shot timer created in Initialize. DelayedResetAgent starts it, and its Elapsed
		/// handler performs the full stop, rebuild and start sequence.
		/// </summary>
		private Timer m_DelayedResetTimer;
		/// <summary>
		/// Chosen in Initialize from the OEM id. Every device-specific OID is formatted with this
		/// number: SysObjectId and all rows built by PopulateAltetixMIBs. Those methods therefore
		/// need Initialize to have run first, otherwise the value is still zero.
		/// </summary>
		private int m_SnmpPrivateEnterpriseNumber;

		#endregion

		#region Construction

		/// <summary>
		/// Passes the name "snmp" to the base service and lists the sixteen public property names
		/// declared below. The two Internal properties are not in the list.
		/// </summary>
		public SnmpAgentService()
			: base("snmp", true)
		{
			AddPropertyRegInfo("AgentPort");
			AddPropertyRegInfo("TrapPort");
			AddPropertyRegInfo("SnmpV1Enabled");
			AddPropertyRegInfo("SnmpV2Enabled");
			AddPropertyRegInfo("SnmpV3Enabled");
			AddPropertyRegInfo("ReadCommunity");
			AddPropertyRegInfo("WriteCommunity");
			AddPropertyRegInfo("AuthenticationMethod");
			AddPropertyRegInfo("PrivacyMethod");
			AddPropertyRegInfo("PrivacyPassphrase");
			AddPropertyRegInfo("SysDescr");
			AddPropertyRegInfo("SysObjectId");
			AddPropertyRegInfo("SysServices");
			AddPropertyRegInfo("SysContact");
			AddPropertyRegInfo("SysName");
			AddPropertyRegInfo("SysLocation");
		}

		/// <summary>
		/// Initialize casts one of these values to int and stores it in
		/// m_SnmpPrivateEnterpriseNumber.
		/// </summary>
		private enum SnmpPrivateEnterpriseNumbers
		{
			NEMA = 1206,
			Altetix = 40748,
			Valrolor = 24154,
		}

		#endregion

		#region BaseService Implementation

		/// <summary>
		/// Creates the service database from the embedded SnmpAgentConfiguration resource, then
		/// loads the stored settings into m_Configuration. Every property getter and setter below
		/// reads and writes that object.
		/// </summary>
		public override bool InitializeDatabase()
		{
			bool bOk = false;
			try
			{
				// The file-name array and the table-name array are paired by position and both
				// come from Resource.ResourceManager.
				CreateDatabase(
					new string[] { "SnmpAgentConfiguration.xml" },
					new string[] { "SnmpAgentConfiguration" },
					Resource.ResourceManager);

				// The final false argument is passed to Configuration.Retrieve unchanged. If this
				// call throws, m_Configuration is not assigned by this method and bOk stays false.
				m_Configuration = Configuration.Retrieve("SnmpAgentService", GetType().Name, typeof(Data.SnmpAgentServiceConfiguration), false);
				bOk = true;
			}
			catch (Exception e)
			{
				// A failure in either step marks the service critical and records
				// DatabaseInitializationFailed. The method returns false instead of rethrowing, so
				// the caller decides whether to continue.
				m_Logger.Log(TraceModule.ncsservicel1event, "Database initialization error.", e);
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.DatabaseInitializationFailed);
			}

			return bOk;
		}

		/// <summary>
		/// Runs only after base.Initialize succeeds. It creates the delayed-reset timer and
		/// computes the read-only identity values SysDescr, SysServices and SysObjectId, along with
		/// m_SnmpPrivateEnterpriseNumber. Returns true and marks the service healthy on success. If
		/// base.Initialize returns false, this method returns false without changing health state;
		/// an exception sets health to critical.
		/// </summary>
		public override bool Initialize()
		{
			bool retCode = false;

			try
			{
				if (base.Initialize())
				{
					// The timer must exist before any setter or event handler calls
					// DelayedResetAgent, because that method starts it without a null check.
					m_DelayedResetTimer = new Timer();
					m_DelayedResetTimer.Interval = 1000;
					// With AutoReset off, Elapsed is raised only once per Start, so each batch of
					// changes causes one rebuild rather than a rebuild every second.
					m_DelayedResetTimer.AutoReset = false;
					m_DelayedResetTimer.Elapsed += DelayedResetTimerElapsed;

					// OEM id and board type together select both the enterprise number and the
					// sysObjectID suffix below.
					BoardInfoOemId oemid = BoardInfoWrapper.GetOemId();
					BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.FirstDomBoardinfoBoard);
					BoardInfoLongString sLongString;
					sLongString = new BoardInfoLongString();
					BoardInfoWrapper.GetProductFullName(ref sLongString);
					// The full product name read from board info is embedded in the description.
					// For example, a product name "X" gives "SNMP Agent on X".
					SysDescr = string.Format("SNMP Agent on {0}", sLongString.value);
					SysServices = c_SnmpServiceLevel;

					// For the two OEM ids tested here, the enterprise number is taken from the
					// third enum member. The board type then only decides between the ".1.3.1.1"
					// suffix and the plain ".1.3" suffix.
					if (oemid == BoardInfoOemId.OemIdValraRo || oemid == BoardInfoOemId.OemIdValrolor)
					{
						m_SnmpPrivateEnterpriseNumber = (int)SnmpPrivateEnterpriseNumbers.Valrolor;
						if (type == BoardInfoBoardType.boardtypeApollo)
						{
							// All sysObjectID values sit under 1.3.6.1.4.1, the standard
							// enterprises arc, followed by the enterprise number and a product
							// branch.
							SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3.1.1", m_SnmpPrivateEnterpriseNumber);
						}
						else
						{
							SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3", m_SnmpPrivateEnterpriseNumber);
						}
					}
					else
					{
						// Every other OEM id uses the second enum member. Each recognised board
						// type gets its own last arc from 1 to 6, and unknown boards fall back to
						// ".1.3".
						m_SnmpPrivateEnterpriseNumber = (int)SnmpPrivateEnterpriseNumbers.Altetix;
						switch (type)
						{
							case BoardInfoBoardType.boardEmd25xGen5:
								SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3.1.1", m_SnmpPrivateEnterpriseNumber);
								break;
							case BoardInfoBoardType.boardEmd65xGen5:
								// Example: with enterprise number n and the second listed board
								// type, SysObjectId becomes "1.3.6.1.4.1.n.1.3.1.2".
								SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3.1.2", m_SnmpPrivateEnterpriseNumber);
								break;
							case BoardInfoBoardType.boardtypeApollo:
								SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3.1.3", m_SnmpPrivateEnterpriseNumber);
								break;
							case BoardInfoBoardType.boardEmd15xGen5:
								SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3.1.4", m_SnmpPrivateEnterpriseNumber);
								break;
							case BoardInfoBoardType.boardEmd19xGen5:
								SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3.1.5", m_SnmpPrivateEnterpriseNumber);
								break;
							case BoardInfoBoardType.boardEmd63xGen5:
								SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3.1.6", m_SnmpPrivateEnterpriseNumber);
								break;
							default:
								SysObjectId = string.Format("1.3.6.1.4.1.{0}.1.3", m_SnmpPrivateEnterpriseNumber);
								break;
						}
					}

					// Health is set to healthy only after every identity value has been computed
					// without an exception.
					HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;

					retCode = true;
				}
			}
			catch (Exception e)
			{
				// Any exception from board-info reads or the base class lands here. It leaves
				// retCode false and records InitializationFailed.
				m_Logger.Log(TraceModule.ncsservicel1event, "Initialization error.", e);
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.InitializationFailed);
			}

			return retCode;
		}

		/// <summary>
		/// The engine is stopped before base.Shutdown runs so the listener is no longer bound while
		/// the base class tears down. StopAgent does nothing if the engine was never built.
		/// </summary>
		public override void Shutdown()
		{
			StopAgent();
			base.Shutdown();
		}

		public override bool Validate()
		{
			return true;
		}

		/// <summary>
		/// The service is enabled only when the product manager reports the "snmp" feature as
		/// supported. The ternary simply passes that boolean through.
		/// </summary>
		public override bool IsServiceEnabled()
		{
			return ProductManager.GetInstance().IsFeatureSupported("snmp") == true ? true : false;
		}

		/// <summary>
		/// UDP port that StartAgent binds on all local addresses. The attribute limits it to 1
		/// through 65535, which also fits the ushort type.
		/// </summary>
		[Property(MinValue = 1, MaxValue = 65535,
			ComponentAttributeName = "#.agentport", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public ushort AgentPort
		{
			get
			{
				// The stored configuration value is converted on every read, so whatever type the
				// configuration holds must be convertible to UInt16.
				return Convert.ToUInt16(m_Configuration["AgentPort"]);
			}
			set
			{
				// Validation runs against the "snmp.agentport" attribute before the value is
				// stored. If it throws, the configuration keeps its old value and no reset is
				// scheduled.
				Helpers.AttributeValidation.Validate(this, "snmp.agentport", value);

				m_Configuration["AgentPort"] = value;
				// The new port takes effect only when the timer fires and StartAgent rebinds the
				// listener.
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// Stored and validated like AgentPort. StartAgent binds only AgentPort; this value is not
		/// read anywhere else here.
		/// </summary>
		[Property(MinValue = 1, MaxValue = 65535,
			ComponentAttributeName = "#.trapport", IsPublic = false,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public ushort TrapPort
		{
			get
			{
				return Convert.ToUInt16(m_Configuration["TrapPort"]);
			}
			set
			{
				// Same validate, then store, then reset order as AgentPort, checked against the
				// "snmp.trapport" attribute.
				Helpers.AttributeValidation.Validate(this, "snmp.trapport", value);

				m_Configuration["TrapPort"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// When true, InitAgent adds a v1 community membership provider and the three v1 message
		/// handlers.
		/// </summary>
		[Property(ComponentAttributeName = "#.snmpv1enabled", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public bool SnmpV1Enabled
		{
			get
			{
				return Convert.ToBoolean(m_Configuration["SnmpV1Enabled"]);
			}
			set
			{
				// Changing any of the three version flags alters both the membership provider list
				// and the handler mappings, so the engine has to be rebuilt for it to take effect.
				m_Configuration["SnmpV1Enabled"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// When true, InitAgent adds a v2 community membership provider and enables the shared
		/// v2/v3 handlers.
		/// </summary>
		[Property(ComponentAttributeName = "#.snmpv2enabled", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public bool SnmpV2Enabled
		{
			get
			{
				return Convert.ToBoolean(m_Configuration["SnmpV2Enabled"]);
			}
			set
			{
				m_Configuration["SnmpV2Enabled"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// When true, InitAgent adds the v3 membership provider and PopulateUsers fills the user
		/// registry. The v2/v3 handlers are enabled as well.
		/// </summary>
		[Property(ComponentAttributeName = "#.snmpv3enabled", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public bool SnmpV3Enabled
		{
			get
			{
				return Convert.ToBoolean(m_Configuration["SnmpV3Enabled"]);
			}
			set
			{
				m_Configuration["SnmpV3Enabled"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// Community string that InitAgent passes to both the v1 and v2 membership providers as the
		/// read community. It is limited to 32 characters.
		/// </summary>
		[Property(ComponentAttributeName = "#.readcommunity", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService", MaxSize = 32)]
		public string ReadCommunity
		{
			get
			{
				return Convert.ToString(m_Configuration["ReadCommunity"]);
			}
			set
			{
				// The value is stored exactly as given; the OctetString is only built when
				// InitAgent runs after the reset.
				m_Configuration["ReadCommunity"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// The getter always returns a fixed mask, so reading this property never exposes the
		/// stored value. InitAgent reads the real value through WriteCommunityInternal.
		/// </summary>
		[Property(ComponentAttributeName = "#.writecommunity", IsPassword = true, IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService", MaxSize = 32)]
		public string WriteCommunity
		{
			get
			{
				// Write community must never be read from the device.
				return "********";
			}
			set
			{
				// Writing the mask string read from the getter back here would store the mask
				// itself as the community.
				m_Configuration["WriteCommunity"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// Stored as the enum name text and parsed back on each read.
		/// </summary>
		[Property(PossibleValues = "None,HMAC_MD5,HMAC_SHA1", ComponentAttributeName = "#.authenticationmethod", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public SnmpAuthentication AuthenticationMethod
		{
			get
			{
				// Enum.Parse ignores case here. A stored value that is missing, not a string, or
				// not a defined name makes this getter throw, and that exception surfaces wherever
				// PopulateUsers reads the property.
				return (SnmpAuthentication)Enum.Parse(typeof(SnmpAuthentication), m_Configuration["AuthenticationMethod"] as string, true);
			}
			set
			{
				// ToString stores the member name, for example "HMAC_SHA1", which is exactly what
				// the getter parses back.
				m_Configuration["AuthenticationMethod"] = value.ToString();
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// Chooses the v3 privacy provider that PopulateUsers builds for each registered user, and
		/// uses the same text storage as AuthenticationMethod.
		/// </summary>
		[Property(PossibleValues = "None,CBC_DES,CBC_AES128", ComponentAttributeName = "#.privacymethod", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public SnmpPrivacy PrivacyMethod
		{
			get
			{
				return (SnmpPrivacy)Enum.Parse(typeof(SnmpPrivacy), m_Configuration["PrivacyMethod"] as string, true);
			}
			set
			{
				m_Configuration["PrivacyMethod"] = value.ToString();
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// Masked on read like WriteCommunity. PopulateUsers reads the real value through
		/// PrivacyPassphraseInternal when it builds DES or AES privacy providers.
		/// </summary>
		[Property(ComponentAttributeName = "#.privacypassphrase", IsPassword = true, IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService", MaxSize = 32)]
		public string PrivacyPassphrase
		{
			get
			{
				// Password must never be read from the device.
				return "********";
			}
			set
			{
				m_Configuration["PrivacyPassphrase"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// Unmasked read of the stored write community, used only when InitAgent builds the v1 and
		/// v2 membership providers.
		/// </summary>
		private string WriteCommunityInternal
		{
			get
			{
				return Convert.ToString(m_Configuration["WriteCommunity"]);
			}
		}

		/// <summary>
		/// Unmasked view of the stored privacy passphrase. Its setter writes the same configuration
		/// key as PrivacyPassphrase and also schedules a reset.
		/// </summary>
		public string PrivacyPassphraseInternal
		{
			get
			{
				return Convert.ToString(m_Configuration["PrivacyPassphrase"]);
			}
			set
			{
				m_Configuration["PrivacyPassphrase"] = value;
				DelayedResetAgent();
			}
		}

		/// <summary>
		/// Set only in Initialize from the board's product name and never persisted. After a
		/// restart it is recomputed, not loaded.
		/// </summary>
		[Property(ComponentAttributeName = "#.sysdescr", IsPublic = true, ReadOnly = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService", MaxSize = 255)]
		public string SysDescr { get; private set; }

		/// <summary>
		/// Derived in Initialize from the OEM id and board type. Nothing outside this class can
		/// change it.
		/// </summary>
		[Property(ComponentAttributeName = "#.sysobjectid", IsPublic = true, ReadOnly = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public string SysObjectId { get; private set; }

		/// <summary>
		/// Always the c_SnmpServiceLevel value, assigned in Initialize.
		/// </summary>
		[Property(ComponentAttributeName = "#.sysservices", IsPublic = true, ReadOnly = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService")]
		public int SysServices { get; private set; }

		/// <summary>
		/// Unlike the other writable settings, this setter and those of SysName and SysLocation
		/// only store the value. They do not start the reset timer.
		/// </summary>
		[Property(ComponentAttributeName = "#.syscontact", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService", MaxSize = 255)]
		public string SysContact
		{
			get
			{
				return Convert.ToString(m_Configuration["SysContact"]);
			}
			set
			{
				m_Configuration["SysContact"] = value;
			}
		}

		[Property(ComponentAttributeName = "#.sysname", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService", MaxSize = 255)]
		public string SysName
		{
			get
			{
				return Convert.ToString(m_Configuration["SysName"]);
			}
			set
			{
				m_Configuration["SysName"] = value;
			}
		}

		[Property(ComponentAttributeName = "#.syslocation", IsPublic = true,
			ReadAccess = HttpAccess.User, HttpServiceName = "system", ServiceName = "SnmpAgentService", MaxSize = 255)]
		public string SysLocation
		{
			get
			{
				return Convert.ToString(m_Configuration["SysLocation"]);
			}
			set
			{
				m_Configuration["SysLocation"] = value;
			}
		}

		/// <summary>
		/// Runs when the system posts that its agents have started. It builds the engine and starts
		/// it, wrapped in profiler markers. A failure in InitAgent or StartAgent is logged and
		/// swallowed, which leaves the service without a running agent until a later reset
		/// succeeds.
		/// </summary>
		[EventSubscriber("System/PostOnAgentStarted")]
		private void OnAgentStarted(object sender, string topicName, EventArgs e)
		{
			ProfilerHelper.Start("PostOnAgentStarted", "SnmpAgent");
			try
			{
				// InitAgent must come before StartAgent, since StartAgent throws when m_Engine is
				// still null.
				InitAgent();
				StartAgent();
			}
			catch (Exception exc)
			{
				m_Logger.Log(TraceModule.ncsservicel1event, exc);
			}
			// Stop is called after the catch block, so the profiler section is closed whether or
			// not the start failed.
			ProfilerHelper.Stop("PostOnAgentStarted", "SnmpAgent");
		}

		/// <summary>
		/// Video input rows and their stream rows are read from the service manager only when
		/// PopulateAltetixMIBs runs. A newly registered video source therefore appears in the
		/// object store only after this reset rebuilds the engine.
		/// </summary>
		[EventSubscriber("VideoInput/RegisterVideoSource")]
		private void OnRegisterVideoInput(object sender, string topicName, EventArgs e)
		{
			DelayedResetAgent();
		}

		#endregion

		#region Private Methods

		#region Snmp Agent

		/// <summary>
		/// Builds a complete SnmpEngine from the current settings and assigns it to m_Engine,
		/// replacing any previous one without stopping it. Callers stop the old engine first, as
		/// ResetAgent does. It does not bind or start anything; StartAgent does that. The return
		/// value is always true, and failures surface as exceptions.
		/// </summary>
		private bool InitAgent()
		{
			ObjectStore SNMPStore = new ObjectStore();
			// PopulateMIBs catches its own exceptions, so a partially filled store can still reach
			// the engine.
			PopulateMIBs(SNMPStore);

			UserRegistry Users = new UserRegistry();
			PopulateUsers(Users);

			// One membership provider is added per enabled version. For example, with only v2 and
			// v3 enabled, the list holds the v2 community provider followed by the v3 provider.
			List<IMembershipProvider> providers = new List<IMembershipProvider>();
			if (SnmpV1Enabled == true)
			{
				// Both v1 and v2 take the same read community and the real write community, never
				// the masked property value.
				providers.Add(new Version1MembershipProvider(new OctetString(ReadCommunity), new OctetString(WriteCommunityInternal)));
			}
			if (SnmpV2Enabled == true)
			{
				providers.Add(new Version2MembershipProvider(new OctetString(ReadCommunity), new OctetString(WriteCommunityInternal)));
			}
			if (SnmpV3Enabled == true)
			{
				providers.Add(new Version3MembershipProvider());
			}
			IMembershipProvider compose = new ComposedMembershipProvider(providers.ToArray());

			// Handler mappings follow the same version flags as the providers. The v2 and v3
			// versions share one set of handlers, and GETBULK exists only in that shared set.
			List<HandlerMapping> mappings = new List<HandlerMapping>();
			if (SnmpV1Enabled == true)
			{
				mappings.Add(new HandlerMapping("v1", "GET", new GetV1MessageHandler()));
				mappings.Add(new HandlerMapping("v1", "SET", new SetV1MessageHandler()));
				mappings.Add(new HandlerMapping("v1", "GETNEXT", new GetNextV1MessageHandler()));
			}
			if (SnmpV2Enabled == true || SnmpV3Enabled == true)
			{
				mappings.Add(new HandlerMapping("v2,v3", "GET", new GetMessageHandler()));
				mappings.Add(new HandlerMapping("v2,v3", "SET", new SetMessageHandler()));
				mappings.Add(new HandlerMapping("v2,v3", "GETNEXT", new GetNextMessageHandler()));
				mappings.Add(new HandlerMapping("v2,v3", "GETBULK", new GetBulkMessageHandler()));
			}
			// The "*" mapping is added last as a catch-all, so a request whose version or command
			// matched no earlier mapping is given the null handler.
			mappings.Add(new HandlerMapping("*", "*", new NullMessageHandler()));
			MessageHandlerFactory factory = new MessageHandlerFactory(mappings.ToArray());

			// Combines the object store, the composed membership provider and the handler factory.
			// The first argument is passed as null.
			SnmpApplicationFactory applicationFactory = new SnmpApplicationFactory(null, SNMPStore, compose, factory);

			Listener listener = new Listener();
			// The v3 user registry is attached to the listener, so users built by PopulateUsers
			// are consulted when v3 messages are received.
			listener.Users = Users;
			// The engine group is created from a fixed one-character seed.
			OctetString engineSeed = new OctetString("1");
			m_Engine = new SnmpEngine(applicationFactory, listener, new EngineGroup(engineSeed));
			// Engine-side exceptions are routed to the service log instead of going unobserved.
			m_Engine.ExceptionRaised += OnEngineExceptionRaised;

			return true;
		}

		private void OnEngineExceptionRaised(object sender, ExceptionRaisedEventArgs e)
		{
			// Only the inner exception of the raised error is logged, not the wrapper exception.
			m_Logger.Log(TraceModule.ncsservicel1event, e.Exception.InnerException);
		}

		/// <summary>
		/// Fills the store in a fixed order: standard system, interface and address objects first,
		/// then the controller and camera objects for the two OEM ids when a PtzManager service
		/// exists, then the device-specific objects. An exception at any step is logged and the
		/// remaining steps are skipped, but everything already added stays in the store.
		/// </summary>
		private void PopulateMIBs(ObjectStore store)
		{
			try
			{
				PopulateBaseMIBs(store);

				// If the ptz manager is running this platform manages some AlteTix specific
				// Nema mibs. These MIBs aren't mandatory defined by Ion.
				IService ptzManager = ServiceManager.GetInstance().GetService("PtzManager");

				// Populate OEM specific MIBs.
				BoardInfoOemId oemid =
					BoardInfoWrapper.GetOemId();

				// Both conditions are needed for the controller and camera objects: one of the two
				// OEM ids, and a non-null PtzManager service.
				if ((oemid == BoardInfoOemId.OemIdValrolor) ||
					(oemid == BoardInfoOemId.OemIdValraRo))
				{
					if (ptzManager != null)
					{
						PopulateNTCIPMIBs(store);
					}
				}

				// We're an ALTETIX device, add ALTETIX specific MIBs
				PopulateAltetixMIBs(store);
			}
			catch (Exception e)
			{
				m_Logger.Log(TraceModule.ncsservicel1event, TraceLevel.ncserion, "Unhandled exception while populating the SNMP object store.");
				m_Logger.Log(TraceModule.ncsservicel1event, e);
			}
		}

		/// <summary>
		/// Registers the standard system group scalars and the interface and IP address tables.
		/// Each row uses index i from 1 to the SystemService "Interfaces" property, so a value of
		/// zero or less still adds both tables, just without rows.
		/// </summary>
		private void PopulateBaseMIBs(ObjectStore store)
		{
			// Retrieve the total number of interfaces available in the system
			int iNbOfInterfaces = Convert.ToInt32(ServiceManager.GetInstance().GetService("SystemService").GetProperty(new PropertyName("Interfaces"), false).Value);

			// System management MIBs

			// 1.3.6.1.2.1.1.1 sysDescr
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.1.1.0", SnmpScalarObjectType.SysDescr));

			// 1.3.6.1.2.1.1.2 sysObjectId
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.1.2.0", SnmpScalarObjectType.SysObjectId));

			// 1.3.6.1.2.1.1.3 sysUpTime
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.1.3.0", SnmpScalarObjectType.SysUpTime));

			// 1.3.6.1.2.1.1.4 sysContact
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.1.4.0", SnmpScalarObjectType.SysContact));

			// 1.3.6.1.2.1.1.5 sysName
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.1.5.0", SnmpScalarObjectType.SysName));

			// 1.3.6.1.2.1.1.6 sysLocation
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.1.6.0", SnmpScalarObjectType.SysLocation));

			// 1.3.6.1.2.1.1.7 sysServices
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.1.7.0", SnmpScalarObjectType.SysServices));


			// Interface Group MIBs
			// 1.3.6.1.2.1.2.1 ifNumber
			store.Add(new SnmpScalarObject("1.3.6.1.2.1.2.1.0", SnmpScalarObjectType.IfNumber));

			// Tables
			// OID.IfEntryNumber
			SnmpTableObject ifEntryTab = new SnmpTableObject();
			// OID.IpAdEntNumber
			SnmpTableObject ipAdEntTab = new SnmpTableObject();

			// Rows are added index-major, each index adding all its columns before the next, which
			// is not OID order. For two interfaces the insertion order runs 2.2.1.1.1, 2.2.1.2.1
			// and on to 2.2.1.22.1, then 2.2.1.1.2 and so on. Lexical OID order instead puts
			// 2.2.1.1.2 right after 2.2.1.1.1, which is why each table is sorted before being
			// stored.
			for (int i = 1; i <= iNbOfInterfaces; ++i)
			{
				// 1.3.6.1.2.1.2.2 ifTable

				// ifTable -> ifEntryTable
				// 1.3.6.1.2.1.2.2.1.1 ifIndex
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.1.{0}", i), i, SnmpScalarObjectType.IfIndex));

				// 1.3.6.1.2.1.2.2.1.2 ifDescr
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.2.{0}", i), i, SnmpScalarObjectType.IfDescr));

				// 1.3.6.1.2.1.2.2.1.3 ifType
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.3.{0}", i), i, SnmpScalarObjectType.IfType));

				// 1.3.6.1.2.1.2.2.1.4 ifMtu
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.4.{0}", i), i, SnmpScalarObjectType.IfMtu));

				// 1.3.6.1.2.1.2.2.1.5 ifSpeed
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.5.{0}", i), i, SnmpScalarObjectType.IfSpeed));

				// 1.3.6.1.2.1.2.2.1.6 ifPhysAddress
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.6.{0}", i), i, SnmpScalarObjectType.IfPhysAddress));

				// 1.3.6.1.2.1.2.2.1.7 ifAdminStatus
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.7.{0}", i), i, SnmpScalarObjectType.IfAdminStatus));

				// 1.3.6.1.2.1.2.2.1.8 ifOperStatus
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.8.{0}", i), i, SnmpScalarObjectType.IfOperStatus));

				// 1.3.6.1.2.1.2.2.1.9 ifLastChange
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.9.{0}", i), i, SnmpScalarObjectType.IfLastChange));

				// 1.3.6.1.2.1.2.2.1.10 ifInOctets
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.10.{0}", i), i, SnmpScalarObjectType.IfInOctets));

				// 1.3.6.1.2.1.2.2.1.11 ifInUcastPkts
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.11.{0}", i), i, SnmpScalarObjectType.IfInUcastPkts));

				// 1.3.6.1.2.1.2.2.1.12 ifInNUcastPkts
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.12.{0}", i), i, SnmpScalarObjectType.IfInNUcastPkts));

				// 1.3.6.1.2.1.2.2.1.13 ifInDiscards
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.13.{0}", i), i, SnmpScalarObjectType.IfInDiscards));

				// 1.3.6.1.2.1.2.2.1.14 ifInErrors
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.14.{0}", i), i, SnmpScalarObjectType.IfInErrors));

				// 1.3.6.1.2.1.2.2.1.15 ifInUnknownProtos
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.15.{0}", i), i, SnmpScalarObjectType.IfInUnknownProtos));

				// 1.3.6.1.2.1.2.2.1.16 ifOutOctets
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.16.{0}", i), i, SnmpScalarObjectType.IfOutOctets));

				// 1.3.6.1.2.1.2.2.1.17 ifOutUcastPkts
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.17.{0}", i), i, SnmpScalarObjectType.IfOutUcastPkts));

				// 1.3.6.1.2.1.2.2.1.18 ifOutNUcastPkts
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.18.{0}", i), i, SnmpScalarObjectType.IfOutNUcastPkts));

				// 1.3.6.1.2.1.2.2.1.19 ifOutDiscards
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.19.{0}", i), i, SnmpScalarObjectType.IfOutDiscards));

				// 1.3.6.1.2.1.2.2.1.20 ifOutErrors
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.20.{0}", i), i, SnmpScalarObjectType.IfOutErrors));

				// 1.3.6.1.2.1.2.2.1.21 ifOutQLen
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.21.{0}", i), i, SnmpScalarObjectType.IfOutQLen));

				// 1.3.6.1.2.1.2.2.1.22 ifSpecific
				ifEntryTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.2.2.1.22.{0}", i), i, SnmpScalarObjectType.IfSpecific));

				// 1.3.6.1.2.1.4.20 ipAddrTable
				// ipAddrTable -> ipAddrEntTable
				// 1.3.6.1.2.1.4.20.1.1 ipAdEntAddr
				ipAdEntTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.4.20.1.1.{0}", i), i, SnmpScalarObjectType.IpAdEntAddr));

				// 1.3.6.1.2.1.4.20.1.2 ipAdEntIfIndex
				ipAdEntTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.4.20.1.2.{0}", i), i, SnmpScalarObjectType.IpAdEntIfIndex));

				// 1.3.6.1.2.1.4.20.1.3 ipAdEntNetMask
				ipAdEntTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.4.20.1.3.{0}", i), i, SnmpScalarObjectType.IpAdEntNetMask));

				// 1.3.6.1.2.1.4.20.1.4 ipAdEntBcastAddr
				ipAdEntTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.4.20.1.4.{0}", i), i, SnmpScalarObjectType.IpAdEntBcastAddr));

				// 1.3.6.1.2.1.4.20.1.5 ipAdEntReasmMaxSize
				ipAdEntTab.Add(new SnmpScalarObject(String.Format("1.3.6.1.2.1.4.20.1.5.{0}", i), i, SnmpScalarObjectType.IpAdEntReasmMaxSize));
			}

			// Each table is sorted after all of its rows are added and before it is handed to the
			// store.
			ifEntryTab.Sort();
			store.Add(ifEntryTab);
			ipAdEntTab.Sort();
			store.Add(ipAdEntTab);
		}

		/// <summary>
		/// Adds the global controller objects and the camera control scalars under the
		/// 1.3.6.1.4.1.1206 subtree. Only the module table varies in size: it gets six columns per
		/// row for rows 1 through the SystemService "MaxModules" property, and no rows if that
		/// value is below 1.
		/// </summary>
		private void PopulateNTCIPMIBs(ObjectStore store)
		{
			// Retrieve the max module number of the system.
			int nbOfModules = Convert.ToInt32(ServiceManager.GetInstance().GetService("SystemService").GetProperty(new PropertyName("MaxModules"), false).Value);

			// NMEA NTCIP Controller MIBs

			// 1.3.6.1.4.1.1206.4.2.6.1.1 globalSetIDParameter
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.6.1.1.0", SnmpScalarObjectType.GlobalSetIDParameter));

			// 1.3.6.1.4.1.1206.4.2.6.1.2 globalMaxModules
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.6.1.2.0", SnmpScalarObjectType.GlobalMaxModules));

			// 1.3.6.1.4.1.1206.4.2.6.1.3 globalModuleTable
			SnmpTableObject globModTable = new SnmpTableObject();
			// The module number i is both the last OID arc and the row index given to each scalar
			// object. For example, module 3's make column is registered under
			// 1.3.6.1.4.1.1206.4.2.6.1.3.1.3.3.
			for (int i = 1; i <= nbOfModules; ++i)
			{
				// 1.3.6.1.4.1.1206.4.2.6.1.3.1.1 globalModuleNumber
				globModTable.Add(new SnmpScalarObject(String.Format("1.3.6.1.4.1.1206.4.2.6.1.3.1.1.{0}", i), i, SnmpScalarObjectType.GlobalModuleNumber));

				// 1.3.6.1.4.1.1206.4.2.6.1.3.1.2 globalModuleDeviceNode
				globModTable.Add(new SnmpScalarObject(String.Format("1.3.6.1.4.1.1206.4.2.6.1.3.1.2.{0}", i), i, SnmpScalarObjectType.GlobalModuleDeviceNode));

				// 1.3.6.1.4.1.1206.4.2.6.1.3.1.3 globalModuleMake
				globModTable.Add(new SnmpScalarObject(String.Format("1.3.6.1.4.1.1206.4.2.6.1.3.1.3.{0}", i), i, SnmpScalarObjectType.GlobalModuleMake));

				// 1.3.6.1.4.1.1206.4.2.6.1.3.1.4 globalModuleModel
				globModTable.Add(new SnmpScalarObject(String.Format("1.3.6.1.4.1.1206.4.2.6.1.3.1.4.{0}", i), i, SnmpScalarObjectType.GlobalModuleModel));

				// 1.3.6.1.4.1.1206.4.2.6.1.3.1.5 globalModuleVersion
				globModTable.Add(new SnmpScalarObject(String.Format("1.3.6.1.4.1.1206.4.2.6.1.3.1.5.{0}", i), i, SnmpScalarObjectType.GlobalModuleVersion));

				// 1.3.6.1.4.1.1206.4.2.6.1.3.1.6 globalModuleType
				globModTable.Add(new SnmpScalarObject(String.Format("1.3.6.1.4.1.1206.4.2.6.1.3.1.6.{0}", i), i, SnmpScalarObjectType.GlobalModuleType));
			}
			// Sorted for the same reason as the interface tables: rows were added index-major.
			globModTable.Sort();
			store.Add(globModTable);

			// 1.3.6.1.4.1.1206.4.2.6.1.4 globalControllerBaseStandards
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.6.1.4.0", SnmpScalarObjectType.GlobalControllerBaseStandards));

			// NMEA Cctv
			// 1.3.6.1.4.1.1206.4.2.7.1.1 cctvRangeMaximumPreset
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.1.0", SnmpScalarObjectType.CctvRangeMaximumPreset));

			// 1.3.6.1.4.1.1206.4.2.7.1.2 cctvRangePanLeftLimit
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.2.0", SnmpScalarObjectType.CctvRangePanLeftLimit));

			// 1.3.6.1.4.1.1206.4.2.7.1.3 cctvRangePanRightLimit
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.3.0", SnmpScalarObjectType.CctvRangePanRightLimit));

			// 1.3.6.1.4.1.1206.4.2.7.1.4 cctvRangePanHomePosition
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.4.0", SnmpScalarObjectType.CctvRangePanHomePosition));

			// 1.3.6.1.4.1.1206.4.2.7.1.5 cctvRangeTrueNorthOffset
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.5.0", SnmpScalarObjectType.CctvRangeTrueNorthOffset));

			// 1.3.6.1.4.1.1206.4.2.7.1.6 cctvRangeTiltUpLimit
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.6.0", SnmpScalarObjectType.CctvRangeTiltUpLimit));

			// 1.3.6.1.4.1.1206.4.2.7.1.7 cctvRangeTiltDownLimit
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.7.0", SnmpScalarObjectType.CctvRangeTiltDownLimit));

			// 1.3.6.1.4.1.1206.4.2.7.1.8 cctvRangeZoomLimit
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.8.0", SnmpScalarObjectType.CctvRangeZoomLimit));

			// 1.3.6.1.4.1.1206.4.2.7.1.9 cctvRangeFocusLimit
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.9.0", SnmpScalarObjectType.CctvRangeFocusLimit));

			// 1.3.6.1.4.1.1206.4.2.7.1.10 cctvRangeIrisLimit
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.10.0", SnmpScalarObjectType.CctvRangeIrisLimit));

			// 1.3.6.1.4.1.1206.4.2.7.1.11 cctvRangeMinimumPanStepAngle
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.11.0", SnmpScalarObjectType.CctvRangeMinimumPanStepAngle));

			// 1.3.6.1.4.1.1206.4.2.7.1.12 cctvRangeMinimumTiltStepAngle
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.1.12.0", SnmpScalarObjectType.CctvRangeMinimumTiltStepAngle));

			// 1.3.6.1.4.1.1206.4.2.7.2.1 cctvTimeoutPan
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.2.1.0", SnmpScalarObjectType.CctvTimeoutPan));

			// 1.3.6.1.4.1.1206.4.2.7.2.2 cctvTimeoutTilt
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.2.2.0", SnmpScalarObjectType.CctvTimeoutTilt));

			// 1.3.6.1.4.1.1206.4.2.7.2.3 cctvTimeoutZoom
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.2.3.0", SnmpScalarObjectType.CctvTimeoutZoom));

			// 1.3.6.1.4.1.1206.4.2.7.2.4 cctvTimeoutFocus
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.2.4.0", SnmpScalarObjectType.CctvTimeoutFocus));

			// 1.3.6.1.4.1.1206.4.2.7.2.5 cctvTimeoutIris
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.2.5.0", SnmpScalarObjectType.CctvTimeoutIris));

			// 1.3.6.1.4.1.1206.4.2.7.3.1 cctvPresetGotoPosition
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.3.1.0", SnmpScalarObjectType.CctvPresetGotoPosition));

			// 1.3.6.1.4.1.1206.4.2.7.3.2 cctvPresetStorePosition
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.3.2.0", SnmpScalarObjectType.CctvPresetStorePosition));

			// 1.3.6.1.4.1.1206.4.2.7.3.3 cctvPresetPositionQuery
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.3.3.0", SnmpScalarObjectType.CctvPresetPositionQuery));

			// 1.3.6.1.4.1.1206.4.2.7.4.1 cctvPositionPan
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.1.0", SnmpScalarObjectType.CctvPositionPan));

			// 1.3.6.1.4.1.1206.4.2.7.4.2 cctvPositionTilt
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.2.0", SnmpScalarObjectType.CctvPositionTilt));

			// 1.3.6.1.4.1.1206.4.2.7.4.3 cctvPositionZoomLens
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.3.0", SnmpScalarObjectType.CctvPositionZoomLens));

			// 1.3.6.1.4.1.1206.4.2.7.4.4 cctvPositionFocusLens
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.4.0", SnmpScalarObjectType.CctvPositionFocusLens));

			// 1.3.6.1.4.1.1206.4.2.7.4.5 cctvPositionIrisLens
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.5.0", SnmpScalarObjectType.CctvPositionIrisLens));

			// 1.3.6.1.4.1.1206.4.2.7.4.6 cctvPositionQueryPan
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.6.0", SnmpScalarObjectType.CctvPositionQueryPan));

			// 1.3.6.1.4.1.1206.4.2.7.4.7 cctvPositionQueryTilt
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.7.0", SnmpScalarObjectType.CctvPositionQueryTilt));

			// 1.3.6.1.4.1.1206.4.2.7.4.8 cctvPositionQueryZoom
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.8.0", SnmpScalarObjectType.CctvPositionQueryZoom));

			// 1.3.6.1.4.1.1206.4.2.7.4.9 cctvPositionQueryFocus
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.9.0", SnmpScalarObjectType.CctvPositionQueryFocus));

			// 1.3.6.1.4.1.1206.4.2.7.4.10 cctvPositionQueryIris
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.4.10.0", SnmpScalarObjectType.CctvPositionQueryIris));

			// cctv 5.7.5 cctvSystemCameraLensPeripherals
			// 1.3.6.1.4.1.1206.4.2.7.5.1 cctvSystemCameraFeatureControl
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.5.1.0", SnmpScalarObjectType.CctvSystemCameraFeatureControl));

			// 1.3.6.1.4.1.1206.4.2.7.5.2 cctvSystemCameraFeatureStatus
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.5.2.0", SnmpScalarObjectType.CctvSystemCameraFeatureStatus));

			// 1.3.6.1.4.1.1206.4.2.7.5.3 cctvSystemCameraEquipped
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.5.3.0", SnmpScalarObjectType.CctvSystemCameraEquipped));

			// 1.3.6.1.4.1.1206.4.2.7.5.4 cctvSystemLensFeatureControl
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.5.4.0", SnmpScalarObjectType.CctvSystemLensFeatureControl));

			// 1.3.6.1.4.1.1206.4.2.7.5.5 cctvSystemLensFeatureStatus
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.5.5.0", SnmpScalarObjectType.CctvSystemLensFeatureStatus));

			// 1.3.6.1.4.1.1206.4.2.7.5.6 cctvSystemLensEquipped
			store.Add(new SnmpScalarObject("1.3.6.1.4.1.1206.4.2.7.5.6.0", SnmpScalarObjectType.CctvSystemLensEquipped));
		}

		/// <summary>
		/// Adds the device-specific subtree under 1.3.6.1.4.1.n, where n is
		/// m_SnmpPrivateEnterpriseNumber. It covers system usage scalars, video inputs with their
		/// streams, video outputs, IO pins, display outputs, static and sequence views, and data
		/// sources. Each group registers a count scalar at ".x.1.0" and a table whose rows are
		/// numbered from 1.
		/// </summary>
		private void PopulateAltetixMIBs(ObjectStore store)
		{
			IServiceManager sm = ServiceManager.GetInstance();

			BoardInfoBoardCpuInfo board = new BoardInfoBoardCpuInfo(BoardInfoBoard.CurrentBoard, BoardInfoCpu.CurrentCpu);
			// The return value of this call is not kept. The video input rows below are sized from
			// registered property instances instead.
			BoardInfoWrapper.GetVideoInputCount(board);
			uint videoOutputCount = BoardInfoWrapper.GetVideoOutputCount(board);

			uint ioInNbOfPins = BoardInfoWrapper.GetNbIoInputs(board);
			uint ioOutNbOfPins = BoardInfoWrapper.GetNbIoOutputs(board);

			uint displayOutCount = BoardInfoWrapper.GetDisplayOutputCount(board);

			// These three counts are fixed here instead of being read from the hardware, so the
			// view and data source tables always get 8, 4 and 32 rows respectively.
			uint staticViewNb = 8;
			uint sequenceViewNb = 4;
			uint datasourcesNb = 32;

			SnmpTableObject table;
			string identifier;

			// System
			identifier = string.Format("1.3.6.1.4.1.{0}.2.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonSysCpuUsage));
			identifier = string.Format("1.3.6.1.4.1.{0}.2.2.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonSysMemUsage));
			identifier = string.Format("1.3.6.1.4.1.{0}.2.3.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonSysTemperature));

			// Video inputs
			identifier = string.Format("1.3.6.1.4.1.{0}.3.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonVInNumber));

			table = new SnmpTableObject();
			SnmpTableObject nbr2 = new SnmpTableObject();
			// Video input rows follow the "videoinput_" instance names that the service manager
			// reports at build time. Row i matches camNames[i - 1], and an empty list gives an
			// empty table.
			IList<string> camNames = sm.GetPropertyInstanceNames("videoinput_", true);
			for (int i = 1; i <= camNames.Count; ++i)
			{
				identifier = string.Format("1.3.6.1.4.1.{0}.3.2.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVInIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.3.2.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVInDescr));
				identifier = string.Format("1.3.6.1.4.1.{0}.3.2.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVInAnalogSignalLock));
				identifier = string.Format("1.3.6.1.4.1.{0}.3.2.1.4.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVInAnalogStandard));
				
				// Video sources
				IList<string> camSrcNames = sm.GetPropertySubComponentNames(camNames[i - 1], "h264_,h265_,mjpeg_", true);
				for (int j = 1; j <= camSrcNames.Count; ++j)
				{
					// Stream rows carry two index arcs, input then stream. For example, the second
					// stream of the first input gets description OID n.3.3.1.2.1.2 and is built
					// with indices 1 and 2.
					identifier = string.Format("1.3.6.1.4.1.{0}.3.3.1.1.{1}.{2}", m_SnmpPrivateEnterpriseNumber, i, j);
					nbr2.Add(new SnmpScalarObject(identifier, i, j, SnmpScalarObjectType.IonVSourceIndex));
					identifier = string.Format("1.3.6.1.4.1.{0}.3.3.1.2.{1}.{2}", m_SnmpPrivateEnterpriseNumber, i, j);
					nbr2.Add(new SnmpScalarObject(identifier, i, j, SnmpScalarObjectType.IonVSourceDescr));
					identifier = string.Format("1.3.6.1.4.1.{0}.3.3.1.3.{1}.{2}", m_SnmpPrivateEnterpriseNumber, i, j);
					nbr2.Add(new SnmpScalarObject(identifier, i, j, SnmpScalarObjectType.IonVSourceStreamPresent));
				}
			}

			// Both tables are stored only after every input and stream has been visited, each
			// sorted first.
			table.Sort();
			store.Add(table);
			nbr2.Sort();
			store.Add(nbr2);

			// Video outputs
			identifier = string.Format("1.3.6.1.4.1.{0}.4.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonVOutNumber));

			table = new SnmpTableObject();
			// Comparing the int loop counter with a uint count promotes both to long, so a zero
			// count just skips the loop and the counter cannot wrap.
			for (int i = 1; i <= videoOutputCount; ++i)
			{
				// Each video output row has fourteen columns: index, description, analog lock and
				// standard, digital connection state and standard, then four stream states and
				// four stream liveness values in columns 7 to 14.
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutDescr));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutAnalogSignalLock));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.4.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutAnalogStandard));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.5.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutDigitalConnState));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.6.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutDigitalStandard));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.7.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream1State));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.8.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream2State));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.9.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream3State));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.10.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream4State));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.11.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream1Liveness));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.12.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream2Liveness));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.13.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream3Liveness));
				identifier = string.Format("1.3.6.1.4.1.{0}.4.2.1.14.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonVOutStream4Liveness));
			}

			table.Sort();
			store.Add(table);

			// Io inputs
			identifier = string.Format("1.3.6.1.4.1.{0}.7.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonIoInNumber));

			table = new SnmpTableObject();
			// IO input and output pin tables have three columns each: index, description and pin
			// state. Their row counts are the input and output pin totals read from board info.
			for (int i = 1; i <= ioInNbOfPins; ++i)
			{
				identifier = string.Format("1.3.6.1.4.1.{0}.7.2.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonIoInIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.7.2.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonIoInDescr));
				identifier = string.Format("1.3.6.1.4.1.{0}.7.2.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonIoInPinState));
			}

			table.Sort();
			store.Add(table);

			// Io outputs
			identifier = string.Format("1.3.6.1.4.1.{0}.8.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonIoOutNumber));

			table = new SnmpTableObject();
			for (int i = 1; i <= ioOutNbOfPins; ++i)
			{
				identifier = string.Format("1.3.6.1.4.1.{0}.8.2.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonIoOutIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.8.2.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonIoOutDescr));
				identifier = string.Format("1.3.6.1.4.1.{0}.8.2.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonIoOutPinState));
			}

			table.Sort();
			store.Add(table);

			// Display Output
			identifier = string.Format("1.3.6.1.4.1.{0}.10.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonDOutNumber));

			table = new SnmpTableObject();
			// Display output rows carry four columns: index, connection state, resolution and
			// selected view.
			for (int i = 1; i <= displayOutCount; ++i)
			{
				identifier = string.Format("1.3.6.1.4.1.{0}.10.2.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDOutIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.10.2.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDOutConnected));
				identifier = string.Format("1.3.6.1.4.1.{0}.10.2.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDOutResolution));
				identifier = string.Format("1.3.6.1.4.1.{0}.10.2.1.4.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDOutSelectedView));
			}

			table.Sort();
			store.Add(table);

			// StaticViews
			identifier = string.Format("1.3.6.1.4.1.{0}.11.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonStaticViewNumber));

			// Sequences
			identifier = string.Format("1.3.6.1.4.1.{0}.11.2.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonSequenceViewNumber));

			table = new SnmpTableObject();
			// Each of the 8 static view rows has 36 columns. Columns 1 to 4 are index, name, tile
			// layout and tile number; tile k then uses column 2k+3 for its data source and 2k+4
			// for its OSD value. For example, tile 16 maps to columns 35 and 36.
			for (int i = 1; i <= staticViewNb; ++i)
			{
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonStaticViewIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonStaticViewName));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonStaticViewTileLayout));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.4.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonStaticViewTileNumber));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.5.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile1DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.6.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile1Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.7.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile2DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.8.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile2Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.9.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile3DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.10.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile3Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.11.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile4DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.12.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile4Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.13.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile5DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.14.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile5Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.15.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile6DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.16.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile6Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.17.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile7DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.18.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile7Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.19.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile8DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.20.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile8Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.21.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile9DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.22.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile9Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.23.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile10DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.24.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile10Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.25.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile11DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.26.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile11Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.27.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile12DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.28.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile12Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.29.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile13DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.30.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile13Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.31.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile14DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.32.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile14Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.33.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile15DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.34.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile15Osd));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.35.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonTile16DataSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.3.1.36.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.ionTile16Osd));
			}

			table.Sort();
			store.Add(table);

			table = new SnmpTableObject();
			// Each of the 4 sequence view rows has index, name, sequence and interval columns
			// under .11.4.1.
			for (int i = 1; i <= sequenceViewNb; ++i)
			{
				identifier = string.Format("1.3.6.1.4.1.{0}.11.4.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonSequenceViewIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.4.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonSequenceViewName));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.4.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonSequenceViewSequence));
				identifier = string.Format("1.3.6.1.4.1.{0}.11.4.1.4.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonSequenceViewInterval));
			}

			table.Sort();
			store.Add(table);


			// DataSources
			identifier = string.Format("1.3.6.1.4.1.{0}.12.1.0", m_SnmpPrivateEnterpriseNumber);
			store.Add(new SnmpScalarObject(identifier, SnmpScalarObjectType.IonDatasourceNumber));

			table = new SnmpTableObject();
			// Each of the 32 data source rows has eleven columns under .12.2.1: index, name,
			// enabled, data type, two stream modes, URI, multicast group and source, port, and
			// connection status.
			for (int i = 1; i <= datasourcesNb; ++i)
			{
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.1.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceIndex));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.2.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceName));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.3.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceEnabled));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.4.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceDataType));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.5.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceRtspStreamMode));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.6.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceStreamMode));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.7.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceUri));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.8.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceStreamMulticastGroup));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.9.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceStreamMulticastSource));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.10.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceStreamPort));
				identifier = string.Format("1.3.6.1.4.1.{0}.12.2.1.11.{1}", m_SnmpPrivateEnterpriseNumber, i);
				table.Add(new SnmpScalarObject(identifier, i, SnmpScalarObjectType.IonDatasourceConnectionStatus));
			}

			table.Sort();
			store.Add(table);
		}

		/// <summary>
		/// Fills the v3 user registry from the access control service, but only while SnmpV3Enabled
		/// is true; otherwise the registry stays empty. Every qualifying user shares the configured
		/// authentication and privacy methods and a single privacy passphrase. Only the
		/// authentication key comes from each user's own passphrase.
		/// </summary>
		private void PopulateUsers(UserRegistry users)
		{
			const int version3UserPassphraseMinLength = 16;

			const int symmetricKeyRFC3826MinSize = 8;

			string version3UserPassphraseMinLengthString = version3UserPassphraseMinLength.ToString();

			if (SnmpV3Enabled)
			{
				var cfgManager = (IAccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");

				foreach (var user in cfgManager.GetUsers())
				{
					string userPassphrase;
					// A user whose details cannot be fetched by name is skipped. The out
					// parameters then give no passphrase or role list.
					if (!cfgManager.GetUserByName(user.Username, out userPassphrase, out var roles))
					{
						continue;
					}

					#region RFC3826, 3.1.2.1. Password to Key Algorithm, Step 6.

					// Short non-empty passphrases are doubled until they reach at least 8
					// characters, then cut to exactly 8. For example, "abc" becomes "abcabc", then
					// "abcabcabcabc", which is trimmed to "abcabcab". An empty passphrase, or one
					// already 8 or more characters long, is left unchanged.
					while (userPassphrase.Length > 0 && userPassphrase.Length < symmetricKeyRFC3826MinSize)
					{
						userPassphrase += userPassphrase;

						if (userPassphrase.Length > symmetricKeyRFC3826MinSize)
						{
							userPassphrase = userPassphrase.Substring(0, symmetricKeyRFC3826MinSize);
						}
					}

					#endregion

					// A user is registered only when one of its role names equals
					// version3UserPassphraseMinLengthString. The break below stops after the first
					// match, so each user is added at most once.
					foreach (var rolename in roles)
					{
						if (string.Equals(rolename, version3UserPassphraseMinLengthString))
						{
							IAuthenticationProvider auth = null;
							IPrivacyProvider privacy = null;

							// When both methods are None, the user gets the default privacy pair
							// and auth stays null.
							if (AuthenticationMethod == SnmpAuthentication.None && PrivacyMethod == SnmpPrivacy.None)
							{
								privacy = DefaultPrivacyProvider.DefaultPair;
							}
							else
							{
								#region Authentication Provider

								// Only reached when at least one method is not None.
								// Authentication None paired with DES or AES privacy therefore
								// uses the default authentication instance beneath that privacy
								// provider.
								switch (AuthenticationMethod)
								{
									case SnmpAuthentication.None:
										auth = DefaultAuthenticationProvider.Instance;
										break;
									case SnmpAuthentication.HMAC_MD5:
										// The MD5 and SHA1 providers are keyed with the padded
										// per-user passphrase, not the configured privacy
										// passphrase.
										auth = new MD5AuthenticationProvider(new OctetString(userPassphrase));
										break;
									case SnmpAuthentication.HMAC_SHA1:
										auth = new SHA1AuthenticationProvider(new OctetString(userPassphrase));
										break;
									default:
										break;
								}

								#endregion

								#region Privacy Provider

								// The privacy provider wraps the auth provider chosen above. DES
								// and AES both take their key from the shared
								// PrivacyPassphraseInternal value, whichever user is being added.
								switch (PrivacyMethod)
								{
									case SnmpPrivacy.None:
										privacy = new DefaultPrivacyProvider(auth);
										break;
									case SnmpPrivacy.CBC_DES:
										privacy = new DESPrivacyProvider(new OctetString(PrivacyPassphraseInternal), auth);
										break;
									case SnmpPrivacy.CBC_AES128:
										privacy = new AESPrivacyProvider(new OctetString(PrivacyPassphraseInternal), auth);
										break;
									default:
										break;
								}

								#endregion
							}

							// The username becomes the registry key for this user's privacy
							// provider.
							users.Add(new OctetString(user.Username), privacy);

							break;
						}
					}
				}
			}

		}

		/// <summary>
		/// Binds the current engine to AgentPort on every local address and starts it. The throw
		/// here is what turns a missing InitAgent call into an exception, which OnAgentStarted then
		/// logs.
		/// </summary>
		private void StartAgent()
		{
			if (m_Engine == null)
			{
				throw new NullReferenceException("SNMP engine is null.");
			}

			// Existing bindings are cleared first so only one endpoint is ever bound, the one read
			// from AgentPort at this moment.
			m_Engine.Listener.ClearBindings();
			m_Engine.Listener.AddBinding(new System.Net.IPEndPoint(System.Net.IPAddress.Any, AgentPort));
			m_Engine.Start();
			m_Logger.Log(TraceModule.ncsservicel1event, TraceLevel.ncscallprogress, "SNMP Agent started.");
		}

		/// <summary>
		/// Stops the engine if one was built and leaves m_Engine assigned. InitAgent replaces it on
		/// the next rebuild.
		/// </summary>
		private void StopAgent()
		{
			if (m_Engine != null)
			{
				m_Engine.Stop();
				m_Logger.Log(TraceModule.ncsservicel1event, TraceLevel.ncscallprogress, "SNMP Agent stopped.");
			}
		}

		/// <summary>
		/// Stop, build, start, in that order. StartAgent rebinds the port only after the old engine
		/// has been stopped. When no engine existed yet, StopAgent does nothing and this sequence
		/// builds and starts the first engine.
		/// </summary>
		private void ResetAgent()
		{
			StopAgent();
			InitAgent();
			StartAgent();
		}

		/// <summary>
		/// Does not reset anything itself: it only starts the one-shot timer. It throws if called
		/// before Initialize has created the timer.
		/// </summary>
		private void DelayedResetAgent()
		{
			m_DelayedResetTimer.Start();
		}

		/// <summary>
		/// Runs when the one-second interval ends. No SynchronizingObject is set, so the reset runs
		/// on a thread-pool thread, separate from whichever caller started the timer.
		/// </summary>
		private void DelayedResetTimerElapsed(object sender, ElapsedEventArgs e)
		{
			ResetAgent();
		}

		#endregion

		#endregion

		#region IEventSubscribers Implementation

		/// <summary>
		/// Returns the same two topic and handler pairs declared with EventSubscriber attributes on
		/// OnAgentStarted and OnRegisterVideoInput, as a fresh list enumerator on each call.
		/// </summary>
		public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>();

			subscribers.Add(new EventSubscriberAttribute("System/PostOnAgentStarted", OnAgentStarted));
			subscribers.Add(new EventSubscriberAttribute("VideoInput/RegisterVideoSource", OnRegisterVideoInput));

			return subscribers.GetEnumerator();
		}

		#endregion
	}
}
