#region Using Directives

using System;
using System.Timers;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;

using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Pipeline;
using Lextm.SharpSnmpLib.Messaging;
using Lextm.SharpSnmpLib.Security;

using Ion.Framework;
using Ion.Framework.Service;

#endregion

namespace Ion.Services.Core
{
    /// <summary>
    /// Provides agent services for SNMP.
    /// </summary>
    /// <remarks>The service inherits from BaseService. The service adheres to SNMPv2
    ///          protocols but also has constructs to handle v1 messages.</remarks>
    [ServiceIdentifier("SnmpAgentService"), ServiceVersion("1.0"), ServiceCategory("C3DD55FE-E275-42AC-AAC9-55E0E4EBA01B"), ServiceConfiguration("Ion.Services.Core.Data.SnmpAgentServiceConfiguration, Ion.Services.Core"),
     DisplayName("SNMP Agent Service"), Description("SNMP Agent Service"),
     HealthCheck("SnmpAgentService", "SNMP Agent Service", "internalservice", "Internal Services")]
    public sealed partial class SnmpAgentService : BaseService, IEventSubscribers
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SnmpAgentService class.
        /// </summary>
        public SnmpAgentService()
        {
            delayedResetTimer = new System.Timers.Timer();
            delayedResetTimer.Elapsed += DelayedResetTimerElapsed;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the database of the service when not already present.
        /// </summary>
        /// <param name="resetConfiguration">Flag indicating whether to remove existing data from the database prior to initialization.</param>
        /// <param name="toDefault">Flag indicating whether to reset service configuration to default values.</param>
        /// <returns>Returns TRUE if succeeded, otherwise FALSE.</returns>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        /// <summary>
        /// Performs service initialization.
        /// </summary>
        /// <returns>Returns TRUE if succeeded, otherwise FALSE.</returns>
        public override bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Performs service shutdown.
        /// </summary>
        public override void Shutdown()
        {
        }

        /// <summary>
        /// validates service subsystem.
        /// </summary>
        /// <returns>Returns TRUE if succeeded, otherwise FALSE.</returns>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Determines if the service is enabled.
        /// </summary>
        /// <returns>Returns TRUE if the service is enabled; otherwise FALSE.</returns>
        public override bool IsServiceEnabled()
        {
            return true;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Property to control snmp agent port
        /// </summary>
        [Property(ComponentAttributeName = "#.agentport", MinValue = 1, MaxValue = ushort.MaxValue, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public ushort AgentPort { get; set; }

        /// <summary>
        /// Property to control snmp trap port
        /// </summary>
        [Property(ComponentAttributeName = "#.trapport", MinValue = 1, MaxValue = ushort.MaxValue, IsPublic = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public ushort TrapPort { get; set; }

        /// <summary>
        /// Property to control snmp v1 messaging
        /// </summary>
        [Property(ComponentAttributeName = "#.snmpv1enabled", IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public bool SnmpV1Enabled { get; set; }

        /// <summary>
        /// Property to control snmp v2 messaging
        /// </summary>
        [Property(ComponentAttributeName = "#.snmpv2enabled", IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public bool SnmpV2Enabled { get; set; }

        /// <summary>
        /// Property to control snmp v3 messaging
        /// </summary>
        [Property(ComponentAttributeName = "#.snmpv3enabled", IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public bool SnmpV3Enabled { get; set; }

        /// <summary>
        /// Property to control snmp read community string
        /// </summary>
        [Property(ComponentAttributeName = "#.readcommunity", MaxSize = 32, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string ReadCommunity { get; set; }

        /// <summary>
        /// Property to control snmp write community string
        /// </summary>
        [Property(ComponentAttributeName = "#.writecommunity", MaxSize = 32, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string WriteCommunity { get; set; }

        /// <summary>
        /// Property to control snmp authentication method
        /// </summary>
        [Property(ComponentAttributeName = "#.authenticationmethod", IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true, PossibleValues = "None,HMAC_MD5,HMAC_SHA1")]
        public SnmpAuthentication AuthenticationMethod { get; set; }

        /// <summary>
        /// Property to control snmp privacy method
        /// </summary>
        [Property(ComponentAttributeName = "#.privacymethod", IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true, PossibleValues = "None,CBC_DES,CBC_AES128")]
        public SnmpPrivacy PrivacyMethod { get; set; }

        /// <summary>
        /// Property to control snmp passphrase stored in encrypted form with UI
        /// </summary>
        [Property(ComponentAttributeName = "#.privacypassphrase", MaxSize = 32, IsPassword = true, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string PrivacyPassphrase { get; set; }

        /// <summary>
        /// Property to return snmp passphrase in clear text for internal use
        /// </summary>
        public string PrivacyPassphraseInternal { get; set; }

        /// <summary>
        /// Property to control snmp system description
        /// </summary>
        [Property(ComponentAttributeName = "#.sysdescr", ReadOnly = true, MaxSize = 255, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string SysDescr { get; private set; }

        /// <summary>
        /// Property to control snmp system object identifier
        /// </summary>
        [Property(ComponentAttributeName = "#.sysobjectid", ReadOnly = true, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string SysObjectId { get; private set; }

        /// <summary>
        /// Property to control snmp system services
        /// </summary>
        [Property(ComponentAttributeName = "#.sysservices", ReadOnly = true, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public int SysServices { get; private set; }

        /// <summary>
        /// Property to control snmp system contact
        /// </summary>
        [Property(ComponentAttributeName = "#.syscontact", MaxSize = 255, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string SysContact { get; set; }

        /// <summary>
        /// Property to control snmp system name
        /// </summary>
        [Property(ComponentAttributeName = "#.sysname", MaxSize = 255, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string SysName { get; set; }

        /// <summary>
        /// Property to control snmp system location
        /// </summary>
        [Property(ComponentAttributeName = "#.syslocation", MaxSize = 255, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SnmpAgentService", IsCodeDefined = true)]
        public string SysLocation { get; set; }

        #region Agent Start/Stop
        /// <summary>
        /// Drives the one-off restart after video inputs register. It works together with
        /// delayedResetTimerCount.
        /// </summary>
        readonly System.Timers.Timer delayedResetTimer;
        /// <summary>
        /// The number of timer ticks still to pass before a delayed reset happens. Only read or
        /// written under syncObj.
        /// </summary>
        private int delayedResetTimerCount = 0;
        ISnmpAgent agent;
        AgentEngine engine;
        /// <summary>
        /// Auto-reset, so each Set releases a single waiter. OnAgentStarted sets it, and InitAgent
        /// clears it.
        /// </summary>
        readonly AutoResetEvent initializationEvent = new AutoResetEvent(false);
        /// <summary>
        /// Guards delayedResetTimerCount and timer enabling, and the rebuild of store and users in
        /// InitAgent.
        /// </summary>
        readonly object syncObj = new object();
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handler for the system AgentStarted event.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="topicName">The name of the event.</param>
        /// <param name="e">The event data.</param>
        [EventSubscriber("System/PostOnAgentStarted")]
        private void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
            try
            {
                /// The video encoder has been started and has common
                /// video modes populated so we can now initialize the agent.
                initializationEvent.Set();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the event publisher never sees a
                // failure from this handler.
                LogEvent(Log.LogEvents.ServiceException, "SnmpAgentService.OnAgentStarted", ex.Message);
            }
        }

        /// <summary>
        /// Handler for the RegisterVideoSource event.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="topicName">The name of the event.</param>
        /// <param name="e">The event data.</param>
        [EventSubscriber("VideoInput/RegisterVideoSource")]
        private void OnRegisterVideoInput(object sender, string topicName, EventArgs e)
        {
            try
            {
                /// Ignore if the service is not yet initialized
                if (!Initialized)
                    return;

                // Setting the count to zero before DelayedResetAgent increments it means every
                // registration leaves exactly one pending tick, however many came before. A burst
                // of registrations therefore leads to a single reset, not one per registration.
                lock (syncObj)
                    delayedResetTimerCount = 0;
                DelayedResetAgent();
            }
            catch (Exception ex)
            {
                // Errors are only logged. A failure here can leave the reset unscheduled until the
                // next registration.
                LogEvent(Log.LogEvents.ServiceException, "SnmpAgentService.OnRegisterVideoInput", ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Initializes the SNMP agent.
        /// </summary>
        private bool InitAgent()
        {
            // Clears any agent-started signal left from before, so a waiter only proceeds on a
            // signal raised after this rebuild.
            initializationEvent.Reset();

            lock (syncObj)
            {
                // Fresh instances are built on every init. The previous ones are released by
                // StopAgent, never reused.
                store = new ObjectStore();
                users = new UserRegistry();

                // MIBs are populated before users, both inside the same lock, so the store and
                // users are rebuilt together.
                PopulateMIBs(store);
                PopulateUsers(users);
            }

            return true;
        }
		
		void OnEngineExceptionRaised(object sender, ExceptionRaisedEventArgs e)
		{
			// Engine exceptions are only logged. This handler does not stop or restart the agent.
			LogEvent(Log.LogEvents.ServiceException, "SnmpAgentService.OnEngineExceptionRaised", e.ToString());
		}

        /// <summary>
        /// Populates the object store for the SNMP agent.
        /// </summary>
        private void PopulateMIBs(ObjectStore store)
        {
            PopulateBaseMIBs(store);
            PopulateNTCIPMIBs(store);
            PopulateAltetixMIBs(store);

            // Objects are initialized only after all three groups have been added, so each
            // Initialize call runs against the fully populated store.
            foreach (BaseMibObject mibObj in store)
                mibObj.Initialize();
        }

        /// <summary>
        /// Populates the object store for the standard SNMP agent MIBs.
        /// </summary>
        private void PopulateBaseMIBs(ObjectStore store)
        {
        }

        /// <summary>
        /// Populates the object store for the standard NTCIP SNMP agent MIBs.
        /// </summary>
        private void PopulateNTCIPMIBs(ObjectStore store)
        {
        }

        /// <summary>
        /// Populates the object store for the AlteTix-specific SNMP agent MIBs.
        /// </summary>
        private void PopulateAltetixMIBs(ObjectStore store)
        {
        }

        /// <summary>
        /// Populates the users for the SNMP agent.
        /// </summary>
        private void PopulateUsers(UserRegistry users)
        {
            users.Add(user);
        }

        /// <summary>
        /// Stops the SNMP agent.
        /// </summary>
        private void StopAgent()
        {
            // The agent is stopped before the engine is disposed, so no request handling is still
            // under way when the engine goes away.
            if (agent != null)
            {
                agent.Stop();
                agent = null;
            }

			if(engine != null)
			{
				// Clean up the engine and its listeners
				engine.Dispose();
				engine = null;
			}

            
            // The store is cleared and not just dropped, so its objects are removed even if
            // something else still holds a reference to the store.
            if (store != null)
            {
                store.Clear();
                store = null;
            }
            users = null;
            user = null;
        }

        /// <summary>
        /// Resets the SNMP agent.
        /// </summary>
        private void ResetAgent()
        {
            // Stop always comes first, because InitAgent replaces store and users without tearing
            // down the old agent or engine.
            StopAgent();
            // On failure the agent is left stopped and StartAgent is not called, so nothing is
            // served until the next successful reset.
            if (InitAgent() == false)
            {
                LogEvent(Log.LogEvents.ServiceException, "SnmpAgentService.InitAgent", "Initialization Failed");
                return;
            }

            StartAgent();
        }

        /// <summary>
        /// Delays resetting the SNMP agent so that we can have a high performance way to start the SNMP stack
        /// then we can use this method to delay a reset for when all our mibs are register since we are dependent
        /// on other services to be initialized and loaded for our mibs and we may need to reset if other services
        /// are added or removed in the future which would of course change our mibs.
        /// </summary>
        private void DelayedResetAgent()
        {
            // The enable check and the increment happen under one lock so that the elapsed handler
            // never sees the timer enabled with a stale count.
            lock (syncObj)
            {
                // The timer is only switched on when it is off, so repeated calls don't toggle a
                // timer that is already running.
                if (delayedResetTimer.Enabled == false)
                    delayedResetTimer.Enabled = true;
                ++delayedResetTimerCount;
            }
        }

        /// <summary>
        /// Event handler for the delayedResetTimer.
        /// </summary>
        private void DelayedResetTimerElapsed(object sender, ElapsedEventArgs e)
        {
            bool resetAgent = false;
            // The count is read and updated under syncObj, but the reset itself runs after the
            // lock is released, so registrations arriving during a restart can still update the
            // count without waiting for it.
            lock (syncObj)
            {
                // Each tick uses up one pending count. The agent resets only on the tick that
                // brings the count to zero. Example: one registration sets the count to 1, the
                // next tick takes it to 0 and resets the agent, and the tick after that finds 0
                // and turns the timer off.
                if (delayedResetTimerCount > 0)
                {
                    --delayedResetTimerCount;
                    resetAgent = delayedResetTimerCount == 0;
                }

                // The timer stays enabled after a reset, so one more tick follows it. If no new
                // registration arrives before that tick, it stops the timer. If one does, that
                // tick resets the agent again.
                if (resetAgent == false)
                    delayedResetTimer.Enabled = false;
            }

            if (resetAgent)
                ResetAgent();
        }
        #endregion
        #region IEventSubscribers Members
        /// <summary>
        /// Gets an enumerator that contains the subscribers for this service.
        /// </summary>
        /// <returns>The enumerator containing the subscribers.</returns>
        /// <remarks>The registration service uses this method to automatically register services (subscribers) that need to receive events.</remarks>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return SubscriberHelper.GetSubscribers(this);
        }
        #endregion
    }
}
