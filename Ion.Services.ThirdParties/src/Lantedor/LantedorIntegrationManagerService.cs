/*
 * Hosts a Lantedor body-worn-camera role, switched on and off through the BwcRoleEnabled property.
 * The role is created only when the board-started event arrives. Docking-station events go to the
 * role only while it exists and is enabled, and IP-change events reach it the same way. The last
 * docking state is always remembered, so turning the role on later replays it before starting.
 * Saving the service also saves the role's properties inside one shared transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.ThirdParties.Common;

namespace Ion.Services.ThirdParties.Lantedor
{
    [DisplayName(@"Lantedor Integration Manager Service")]
    [Description(@"Lantedor Integration Manager Service")]
    [ServiceIdentifier("LantedorIntegrationManagerService")]
    [ServiceCategory("D44B7D4E-949F-417A-A7E0-43A1DCD35F16")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.ThirdParties.LantedorIntegrationConfiguration, Ion.Services.ThirdParties")]
    [HealthCheck("LantedorIntegrationManagerService", "Lantedor Integration Manager Service", "internalservice",
        "Internal Services", HealthCheckState.healthy)]
    public class LantedorIntegrationManagerService : BaseService, IEventSubscribers, ILantedorBWCRoleIntegration
    {
        /// <summary>
        /// Null until OnCpuStart builds the role, and set back to null if building or starting it
        /// throws; every use checks for null first.
        /// </summary>
        private LantedorBWCRole? m_BWCRole;
        /// <summary>
        /// Recorded on each docking event even while the role is absent or disabled; before any
        /// event it holds the enum's zero value.
        /// </summary>
        private DockingStationState m_LastDockingStationKnownState;

        public LantedorIntegrationManagerService() : base("lantedor", true)
        {
            this.RegisterDataObject();
        }

        #region bwcroleenabled

        [Property(IsPublic = true, ReadAccess = 4, HttpServiceName = "thirdparties",
            ServiceName = "LantedorIntegrationManagerService", ComponentAttributeName = "#.bwcroleenabled")]
        public bool BwcRoleEnabled
        {
            // Read from the stored configuration on every access; Convert.ToBoolean turns a
            // missing (null) value into false.
            get => Convert.ToBoolean(this.m_Configuration["BwcRoleEnabled"]);
            set
            {
                this.m_Logger.Log(TraceModule.ThirdParties, TraceLevel.Verbose,
                    string.Format("Setting {0} to {1}", "BwcRoleEnabled", value));
                this.m_Configuration["BwcRoleEnabled"] = value;

                // The value is stored even before the role exists; InitializeBWCRole reads it
                // later to decide whether to start.
                if (this.m_BWCRole != null)
                {
                    this.m_BWCRole.Enabled = value;
                    if (value)
                    {
                        // The last known docking state is replayed before Start, so the role
                        // begins from the station's current state rather than a stale one.
                        this.m_BWCRole.DockingStateChanged(this.m_LastDockingStationKnownState);
                        this.m_BWCRole.Start();
                    }
                    else
                    {
                        this.m_BWCRole.Stop();
                    }
                }
            }
        }

        #endregion

        #region Service Interface

        public override bool InitializeDatabase()
        {
            try
            {
                // The file names and table names are paired by position, and both are loaded from
                // the embedded resources.
                this.CreateDatabase(new[] {"LantedorIntegrationManagerConfiguration.xml", "LantedorBWCRoleConfiguration.xml"},
                    new[] {"LantedorIntegrationManagerConfiguration", "LantedorBWCRoleConfiguration"}, Resource.ResourceManager);
                
                // Replaces the configuration that BwcRoleEnabled reads from.
                this.m_Configuration = Configuration.Retrieve(
                    "LantedorIntegrationManagerService",
                    "LantedorIntegrationManagerService", typeof(LantedorIntegrationManagerConfiguration), false);
            }
            catch (Exception exception)
            {
                // Any failure while creating or loading is logged and reported as critical health
                // with an unknown error code, and initialization returns false.
                this.m_Logger.Log(TraceModule.ThirdParties, exception);
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.unknown);
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            // read the common settings
            if (!base.Initialize())
            {
                // A failed base initialization is reported as critical with an invalid_data_format
                // error code.
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier,HealthCheckErrorCode.invalid_data_format);
                return false;
            }

            return true;
        }

        public override void Shutdown()
        {
            // The null check covers a shutdown that happens before System/BoardStarted has created
            // the role.
            this.m_BWCRole?.Stop();
            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            var properties = new List<PropertyDescription>();

            // When saving this service configuration, its 'transaction subordinates' are saved too.
            // Because of this, we want to have the save and the subordinate saves to be within a single transaction.
            // The subordinate class is LantedorBWCRole which is also persisting its own properties here.
            using var transaction = new TransactionScope(TransactionScopeOption.Required);
            // The base save joins the ambient transaction opened just above.
            var properties1 = base.SaveProperties(propertyNames);

            // Either save may return null; null results are skipped, so the list can come back
            // empty.
            if (properties1 != null)
            {
                properties.AddRange(properties1);
            }

            if (this.m_BWCRole != null)
            {
                var properties2 = this.m_BWCRole.Persist(propertyNames);

                if (properties2 != null)
                {
                    properties.AddRange(properties2);
                }
            }

            // Completed only after both saves return; if either throws, the scope is disposed
            // without Complete and the work is rolled back.
            transaction.Complete();

            return properties;
        }

        #endregion

        #region Member functions

        /// <summary>
        /// The component name the service is published under (its role is "lantedor.bwcrole").
        /// </summary>
        public override string ToString()
        {
            return "lantedor";
        }

        private void RegisterDataObject()
        {
            this.DataConfiguration = this.m_Configuration;
            // "lantedor" becomes the component name that the role's "lantedor.bwcrole" settings
            // hang under.
            this.ComponentName = this.ToString();
            this.IncludeBoardId = false;

            // BwcRoleEnabled is the only property registered for this component.
            this.AddPropertyRegInfo("BwcRoleEnabled");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        #region Event handling

        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object? sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "LantedorIntegrationManagerService");
            // The role is built here on board start, not during Initialize.
            this.InitializeBWCRole();
            ProfilerHelper.Stop("OnCpuStart", "LantedorIntegrationManagerService");
        }

        public void OnBodyCamDockingDetection(object? sender, string topicName, EventArgs e)
        {
            try
            {
                DockingStationState stationState;
                // The parse result is ignored: if the argument is missing or not a valid name,
                // stationState stays at the enum's zero value and is still forwarded and recorded.
                // A non-EventManagerArgs argument throws and ends up in the catch below.
                Enum.TryParse<DockingStationState>(((EventManagerArgs) e)["stationState"]?. ToString(), out stationState);

                // The role sees the state only while it exists and is enabled; the state is
                // recorded either way, for a later replay.
                if (this.m_BWCRole != null && BwcRoleEnabled == true)
                {
                    this.m_BWCRole.DockingStateChanged(stationState);
                }

                this.m_LastDockingStationKnownState = stationState;
            }
            catch (Exception exception)
            {
                IonLogger.GetInstance().Log(TraceModule.ThirdParties, exception);
                // Rethrown after logging, so the event dispatcher still sees the failure.
                throw;
            }
        }

        private void OnNetworkEvent(object? sender, string topicName, EventArgs e)
        {
            if (this.m_BWCRole != null && BwcRoleEnabled == true)
            {
                IonLogger.GetInstance().Log(TraceModule.ThirdParties, TraceLevel.Verbose, "BWC Role - Network IP changed");
                // NetworkIPChanged runs on a new thread so the event handler returns at once.
                ThreadManager.GetInstance().CreateThread("BWCRoleThread", new ThreadStart(() => this.m_BWCRole.NetworkIPChanged()), true, null);
            }
        }

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // These three topics are the only ones this service subscribes to, each paired with
            // its handler.
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
                new EventSubscriberAttribute("System/BodyCamDockingDetection", OnBodyCamDockingDetection),
                new EventSubscriberAttribute("System/IpChange", OnNetworkEvent)
            }.GetEnumerator();
        }
        #endregion

        private void InitializeBWCRole()
        {
            try
            {
                IonLogger.GetInstance().Log(TraceModule.ThirdParties, TraceLevel.Verbose, "Create the BWC Role");
                // Enabled is copied from configuration at creation; the setter keeps it in step
                // afterwards.
                this.m_BWCRole = new LantedorBWCRole { Enabled = this.BwcRoleEnabled };
                // The role's settings ("lantedor.bwcrole.*") are read through this service.
                this.m_DataObjectCollections.Clear();
                // Clearing first makes the role the sole data object at key 0, so a second
                // initialization replaces it instead of adding another.
                this.m_DataObjectCollections.Add(new Dictionary<int, IDataObject> { { 0, this.m_BWCRole } });

                // When disabled, the role stays unstarted until the BwcRoleEnabled setter turns it
                // on.
                if (this.BwcRoleEnabled == true)
                {
                    this.m_BWCRole.Start();
                }
            }
            catch (Exception e)
            {
                // After a failure the role is dropped, so later events and saves skip it.
                IonLogger.GetInstance().Log(TraceModule.ThirdParties, TraceLevel.Error, string.Format("Error initializing BWC Role: {0}", e));
                this.m_BWCRole = null;
            }
        }

        public bool DeviceJsonConfiguration(string uploadFilePath)
        {
            // Returns false when no role exists; otherwise returns the role's result for the
            // uploaded file path.
            return m_BWCRole != null && m_BWCRole.JsonConfigurationFile(uploadFilePath);
        }
    }
}
