/*
 * Maps security keys to BranoZo organizations and exposes each organization's cloud devices as
 * local devices that are served over HTTP. Organizations are kept in memory keyed by organization
 * id, and one lock guards that dictionary, the stored key list and the lazily fetched device
 * manager and web server. Activating a device reserves a board id and an HTTP/HTTPS port pair in
 * its activation record. ManageDeviceActivation then creates or removes the matching local device
 * and starts or stops its listener. InitializeDatabase loads the configuration, Initialize
 * rebuilds organizations from the stored keys, and OnPostAgentStarted restores every active
 * device. Board and device events rerun the same activation logic.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Database;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Common.Protocol;
using Ion.BranoZo.Client;
using Ion.BranoZo.Client.Protocol;
using Ion.Services.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Ion.Services.Devices.Common;
using Ion.Services.Core.Common;
using Configuration = Ion.Framework.Service.Configuration;

namespace Ion.Services.Devices
{
    /// <summary>
    /// Class OpenPlatformService
    /// </summary>
    [DisplayName("Open Platform Service")]
    [Description("Open Platform Service")]
    [ServiceIdentifier("OpenPlatformService")]
    [ServiceCategory("AED52855-CC44-4870-B75A-90DDA7325BA0")]
    [ServiceVersion("1.0")]
    [HealthCheck("OpenPlatformService", "Open Platform Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class OpenPlatformService : BaseService, IOPSService
    {
        #region Fields

        /// <summary>
        /// Fetched from the service manager on first use by GetDeviceManager and cached afterwards;
        /// stays null until that lookup succeeds.
        /// </summary>
        private IDeviceManager m_DeviceManager;
        /// <summary>
        /// Fetched and cached the same way by GetWebServer; ManageDeviceActivation refuses to run
        /// while it is null.
        /// </summary>
        private IWebServer m_WebServer;

        /// <summary>
        /// Keyed by each organization's Id, as assigned in InitializeSecurityKey, so at most one
        /// organization exists per id. Every read and write is done under m_LockObject.
        /// </summary>
        private readonly Dictionary<string, BranoZoOrganization> m_Organizations = new Dictionary<string, BranoZoOrganization>();
        /// <summary>
        /// Single monitor for the organization dictionary, the SecurityKeys setter and the lazy
        /// service lookups. Monitor locks are reentrant, so methods called while it is held, such
        /// as DeactivateDevice from RemoveSecurityKey, may take it again.
        /// </summary>
        private readonly object m_LockObject = new object();

        /// <summary>
        /// Threshold for forwarding log messages in OnOpenPlatformLogMessage. Messages at or more
        /// severe than this level are re-raised. With the default Warning, Error and Warning pass,
        /// while Info and Verbose do not.
        /// </summary>
        private System.Diagnostics.TraceLevel m_TraceLevel = System.Diagnostics.TraceLevel.Warning;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenPlatformService"/> class.
        /// </summary>
        public OpenPlatformService()
            : base("openplatform", true)
        {
            // Registers the three properties below with the framework under their property names,
            // so they become reachable as configurable values.
            AddPropertyRegInfo("SecurityKeys");
            AddPropertyRegInfo("TraceLevel");
            AddPropertyRegInfo("StreamingLimits");

            // After the agent starts, the HTTP handler is registered and the active devices stored
            // in the activation records are rebuilt.
            AddEventSubscriber("System/PostOnAgentStarted", OnPostAgentStarted);

            // The cloud device and organization notifications are handled below. Removal
            // deactivates a device, an update reruns ManageDeviceActivation, and a video source
            // change refreshes the local device.
            AddEventSubscriber("Device/BranoZoDeviceAdded", OnBranoZoDeviceAdded);
            AddEventSubscriber("Device/BranoZoDeviceRemoved", OnBranoZoDeviceRemoved);
            AddEventSubscriber("Device/BranoZoDeviceUpdated", OnBranoZoDeviceUpdated);
            AddEventSubscriber("Device/BranoZoDeviceVideoSourcesUpdated", OnBranoZoDeviceVideoSourcesUpdated);
            AddEventSubscriber("Device/BranoZoOrganizationUpdated", OnBranoZoOrganizationUpdated);

            // The board start event carries a board id, which matches the BaseDeviceId given to a
            // device at activation. Its arrival re-evaluates that device's listener.
            AddEventSubscriber("System/BoardStarted", OnBoardStarted);

            // Log messages raised elsewhere on this topic pass through the same severity filter as
            // messages created by OpenPlatformLogMessage.
            AddEventSubscriber("OPS/OpenPlatformSolutionLogMessage", OnOpenPlatformLogMessage);
        }

        #endregion

        #region BaseService

        /// <summary>
        /// Initializes the database.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeDatabase()
        {
            // Must run before Initialize, because SecurityKeys, NextBoardId and NextTcpPort all
            // read the configuration retrieved here.
            try
            {
                // Creates the database from the XML definition held in the assembly resources,
                // using the given table name.
                CreateDatabase(new[] { "OpenPlatformServiceConfiguration.xml" },
                               new[] { "OpenPlatformServiceConfiguration" },
                               Resource.ResourceManager);

                m_Configuration = Configuration.Retrieve("OpenPlatformService",
                                                         GetType().Name,
                                                         typeof(Data.OpenPlatformServiceConfiguration),
                                                         false);
            }
            catch
            {
                // Any failure while creating the database or retrieving the configuration disables
                // the service in the health check with an initialization error, and false is
                // returned instead of throwing.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.disabled;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            try
            {
                // A false result from the base class is reported as invalid data format. Keys are
                // not loaded in that case.
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.disabled;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                    return false;
                }

                // Each stored key is turned into an organization. Persist is false because the key
                // list already comes from the stored configuration.
                SecurityKeys.ForEach(x =>
                {
                    InitializeSecurityKey(x, false);
                });
            }
            catch (Exception e)
            {
                // An exception while loading any key marks the service disabled and stops
                // initialization. Organizations already loaded stay in the dictionary.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.disabled;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                m_Logger.Log(TraceModule.BranoZoService, "Initialization error", e);
                return false;
            }

            // Only reached when every stored key was processed without throwing.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;

            return true;
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public override bool Validate()
        {
            // No validation is performed; the service always reports itself valid.
            return true;
        }

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public override void Shutdown()
        {
            // The base shutdown runs first. Each organization is then disposed under the lock, so
            // no concurrent call can use one mid-disposal.
            base.Shutdown();

            lock (m_LockObject)
            {
                foreach (var value in m_Organizations.Values)
                {
                    value.Dispose();
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exposed as a pipe-delimited list that users may read but not change through the property
        /// system. Keys are added and removed only through AddSecurityKey and RemoveSecurityKey.
        /// </summary>
        [Property(ComponentAttributeName = "#.securitykeys",
                  ReadAccess = IonRole.User,
                  IsPublic = false,
                  ReadOnly = true,
                  Delimiter = '|',
                  HttpServiceName = "openplatform",
                  ServiceName = "OpenPlatformService")]
        public ConfigurationList<string> SecurityKeys
        {
            // Returns the live list from the configuration. InitializeSecurityKey and
            // RemoveSecurityKey modify it in place and then persist it.
            get
            {
                return m_Configuration["SecurityKeys"] as ConfigurationList<string>;
            }
            // Only callable within the assembly. It replaces the whole list under the lock and
            // does not persist it.
            internal set
            {
                lock (m_LockObject)
                {
                    m_Configuration["SecurityKeys"] = value;
                }
            }
        }

        /// <summary>
        /// Text form of m_TraceLevel. The setter takes enum names as spelled in
        /// System.Diagnostics.TraceLevel, such as "Error" or "Verbose".
        /// </summary>
        [Property(ComponentAttributeName = "#.tracelevel",
                  HttpServiceName = "openplatform",
                  ServiceName = "OpenPlatformService")]
        public string TraceLevel
        {
            get
            {
                return m_TraceLevel.ToString();
            }
            set
            {
                // Enum.TryParse is case-sensitive here, so "Info" is accepted while "info" is
                // rejected with an ArgumentException.
                System.Diagnostics.TraceLevel newValue;
                if(Enum.TryParse(value, out newValue))
                {
                    // Only the threshold changes. No event or persistence follows, so the value
                    // lasts only as long as this instance.
                    if(m_TraceLevel != newValue)
                    {
                        m_TraceLevel = newValue;
                    }
                }
                else
                {
                    throw new ArgumentException("TraceLevel");
                }
            }
        }

        [Property(ComponentAttributeName = "#.streaminglimits",
                  IsPublic = false,
                  HttpServiceName = "openplatform",
                  ServiceName = "OpenPlatformService")]
        public int StreamingLimits
        {
            // The streaming limit is kept by BranoZoClient, not in this service's
            // configuration, so it is shared by everything using that client.
            get { return BranoZoClient.StreamLicense; }
            set { BranoZoClient.StreamLicense = value; }
        }

        #endregion

        #region IOPSService

        /// <summary>
        /// Validates the security key i.e.: to get organization id details
        /// </summary>
        /// <param name="securityKey">The security key.</param>
        /// <returns></returns>
        public string ValidateSecurityKey(string securityKey)
        {
            // Resolves the key through the BranoZo client without registering anything; the
            // organization id comes back as the client returns it.
            return BranoZoClient.GetOrganizationId(securityKey, TokenServiceCredentialType.SecurityKey);
        }

        /// <summary>
        /// Adds the security key.
        /// </summary>
        /// <param name="securityKey">The security key.</param>
        /// <returns></returns>
        public string AddSecurityKey(string securityKey)
        {
            // The key is resolved first so that an unknown key is rejected before any local state
            // is touched.
            var organizationId = BranoZoClient.GetOrganizationId(securityKey, TokenServiceCredentialType.SecurityKey);
            if (organizationId == null)
            {
                OpenPlatformLogMessage(new LogMessageInfo { TraceLevel = System.Diagnostics.TraceLevel.Error, Organization = organizationId, Message = "Adding security key failed for organization " + organizationId + ". Cannot get organization info." });
                // A key the client cannot resolve is reported as ArgumentNullException on the
                // securityKey parameter and logged at Error.
                throw new ArgumentNullException("securityKey");
            }

            // Duplicate check by organization id. A second key for an already registered
            // organization is refused with DuplicateNameException.
            lock (m_LockObject)
            {
                if (m_Organizations.ContainsKey(organizationId))
                {
                    OpenPlatformLogMessage(new LogMessageInfo { TraceLevel = System.Diagnostics.TraceLevel.Warning, Organization = organizationId, Message = "Adding security key failed for organization " + organizationId + ". Organization already registered." });
                    throw new DuplicateNameException();
                }
            }

            // Persist is true so the new key is written to the stored list and survives restart.
            // Returns the organization id when a new organization was created.
            return InitializeSecurityKey(securityKey, true);
        }

        /// <summary>
        /// Removes the security key.
        /// </summary>
        /// <param name="securityKey">The security key.</param>
        /// <param name="organizationId">The organization's id.</param>
        public void RemoveSecurityKey(string securityKey, string organizationId)
        {
            // The organization can be identified by key, by id or by both. When both are given
            // they must refer to the same organization.
            BranoZoOrganization current = null;

            lock (m_LockObject)
            {
                // Find organization from security key
                if (!string.IsNullOrEmpty(securityKey))
                {
                    // The key lookup uses exact, case-sensitive string equality and scans all
                    // loaded organizations.
                    current = m_Organizations.Values.FirstOrDefault(item => item.SecurityKey.Equals(securityKey));
                }

                // Find organization from organization id
                if(current == null && !string.IsNullOrEmpty(organizationId))
                {
                    // Falls back to the id only when the key was empty or matched nothing.
                    m_Organizations.TryGetValue(organizationId, out current);
                }

                // We found the organization, delete it
                if (current != null)
                {
                    // Both values must agree when both are supplied. For example, a valid key
                    // paired with another organization's id throws instead of removing either
                    // organization.
                    if(!string.IsNullOrEmpty(securityKey) && !string.IsNullOrEmpty(organizationId))
                    {
                        if (!current.SecurityKey.Equals(securityKey) || !current.OrganizationInfo.Id.Equals(organizationId))
                        {
                            throw new Exception("security key doesn't correspond to the organization id");
                        }
                    }

                    // Find the devices to deactivate (DB)
                    foreach (var activation in current.GetDevicesActivationInfo().Where(d => d.IsActive))
                    {
                        // Each active device goes through the normal deactivation path, which
                        // removes its local device and listener and raises the deactivated event
                        // before the organization disappears.
                        DeactivateDevice(activation.OrganizationId, activation.DeviceId);
                    }

                    // Called after deactivation, so by this point the devices already have no
                    // local device or listener.
                    current.DeleteOrganization();

                    m_Organizations.Remove(current.Id);

                    // Removing the stored key and persisting keeps Initialize from recreating the
                    // organization on next start.
                    SecurityKeys.Remove(current.SecurityKey);
                    Persist();

                    // Disposal comes last, after the organization is no longer reachable from the
                    // dictionary. Unknown keys or ids leave everything unchanged and do not throw.
                    current.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the organizations.
        /// </summary>
        /// <returns></returns>
        public List<CloudOrganizationV1> GetOrganizations()
        {
            // Builds a new list under the lock, so callers can iterate it without holding
            // m_LockObject. An empty dictionary yields an empty list.
            var result = new List<CloudOrganizationV1>();

            lock (m_LockObject)
            {
                foreach (var organization in m_Organizations.Values)
                {
                    result.Add(organization.OrganizationInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a specific organization.
        /// </summary>
        /// <param name="organizationId"></param>
        /// <returns></returns>
        public CloudOrganizationV1 GetOrganization(string organizationId)
        {
            // Returns null for an id that is not registered. Lookup is by dictionary key, so the
            // comparison is the dictionary's default exact string match.
            CloudOrganizationV1 org = null;

            lock (m_LockObject)
            {
                BranoZoOrganization pcOrg;
                if (m_Organizations.TryGetValue(organizationId, out pcOrg))
                {
                    org = pcOrg.OrganizationInfo;
                }
            }

            return org;
        }

        /// <summary>
        /// For a given security key get the registered organization it belongs to.
        /// </summary>
        /// <param name="securityKey"></param>
        /// <returns></returns>
        public CloudOrganizationV1 GetOrganizationFromSecurityKey(string securityKey)
        {
            // Two-step lookup: the client turns the key into an id, and the id must also be
            // registered locally. Failing either step returns null.
            var orgId = BranoZoClient.GetOrganizationId(securityKey, TokenServiceCredentialType.SecurityKey);
            if (orgId == null)
            {
                return null;
            }

            CloudOrganizationV1 org = null;

            lock (m_LockObject)
            {
                BranoZoOrganization pcOrg;
                if (m_Organizations.TryGetValue(orgId, out pcOrg))
                {
                    org = pcOrg.OrganizationInfo;
                }
            }

            return org;
        }

        /// <summary>
        /// Gets device summaries for a given organization.
        /// </summary>
        /// <param name="organizationId"></param>
        /// <returns></returns>
        public List<CloudDevice> GetDevices(string organizationId)
        {
            // Returns an empty list when the organization is not registered or has no devices.
            var devices = new List<CloudDevice>();
            // Fetched before taking the lock. GetDeviceManager takes the same lock, but reentry
            // would also be allowed.
            var deviceManager = GetDeviceManager();

            lock (m_LockObject)
            {
                foreach (var item in m_Organizations.Values)
                {
                    // The values are scanned by Id rather than looked up by key. Since ids are
                    // unique keys, the first match is the only one, hence the break below.
                    if (item.Id == organizationId)
                    {
                        // The organization's device summaries are enriched below with activation
                        // state and live video input counts before being returned.
                        devices.AddRange(item.DevicesInfo);

                        devices.ForEach(x =>
                        {
                            lock (m_LockObject)
                            {
                                // The activation record is the source of IsActive. A device
                                // without a record keeps its summary as is and only triggers a
                                // warning log.
                                var activationInfo = item.GetDeviceActivationInfo(x.DeviceInformation.Id);
                                if (activationInfo != null)
                                {
                                    x.DeviceInformation.IsActive = activationInfo.IsActive;

                                    if (x.DeviceInformation.IsActive)
                                    {
                                        // The local device is found by the board id reserved at
                                        // activation, BaseDeviceId, not by the cloud device id.
                                        var device = deviceManager.GetDevice(Convert.ToInt32(activationInfo.BaseDeviceId)) as IBranoZoDevice;
                                        // Reset before counting, so an active device with no
                                        // matching local device or no inputs reports 0.
                                        x.DeviceInformation.ActiveVideoSources = 0;
                                        if (device != null)
                                        {
                                            var inputs = device.GetVideoInputs();
                                            if (inputs != null)
                                            {
                                                // Counts only connected inputs. For example, four
                                                // inputs with two connected give ActiveVideoSources
                                                // = 2.
                                                inputs.ForEach(input => { if (input.IsConnected) { x.DeviceInformation.ActiveVideoSources++; } });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Warning, "GetDevices - Cannot find activationInfo for device: " + x.DeviceInformation.Id);
                                }
                            }
                        });
                        break;
                    }
                }
            }

            return devices;
        }

        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <param name="organizationId">The organization id.</param>
        /// <param name="deviceId">The device id.</param>
        /// <returns></returns>
        public CloudDevice GetDevice(string organizationId, string deviceId)
        {
            // Returns null when the organization is not registered or has no device with that id.
            CloudDevice device = null;
            var deviceManager = GetDeviceManager();

            lock (m_LockObject)
            {
                foreach (var item in m_Organizations.Values.Where(x => x.Id == organizationId))
                {
                    // The null-conditional skips summaries that have no DeviceInformation, so they
                    // cannot match.
                    device = item.DevicesInfo.FirstOrDefault(x => x.DeviceInformation?.Id == deviceId);
                    if (device != null)
                    {
                        lock (m_LockObject)
                        {
                            // Same enrichment as GetDevices, applied to one device: IsActive comes
                            // from the activation record, and the connected input count is taken
                            // only for active devices.
                            var activationInfo = item.GetDeviceActivationInfo(device.DeviceInformation.Id);
                            if (activationInfo != null)
                            {
                                device.DeviceInformation.IsActive = activationInfo.IsActive;

                                if (device.DeviceInformation.IsActive)
                                {
                                    var deviceInfo = deviceManager.GetDevice(Convert.ToInt32(activationInfo.BaseDeviceId)) as IBranoZoDevice;
                                    var inputs = deviceInfo?.GetVideoInputs();
                                    // A missing local device or a null input list gives 0.
                                    // Otherwise, for example, three connected of five inputs gives
                                    // 3.
                                    device.DeviceInformation.ActiveVideoSources = inputs != null ? inputs.Count(input => input.IsConnected) : 0;
                                }
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Warning, "GetDevice - Cannot find activationInfo for device: " + device.DeviceInformation.Id);
                            }
                        }
                    }
                }
            }

            return device;
        }

        /// <summary>
        /// Activates the device.
        /// </summary>
        /// <param name="organizationId">The organization id.</param>
        /// <param name="deviceId">The device id.</param>
        public void ActivateDevice(string organizationId, string deviceId)
        {
            // The organization lookup is done under the lock, but the activation record work below
            // runs outside it.
            BranoZoOrganization pcOrganization = null;
            lock (m_LockObject)
            {
                // An unregistered organization is both logged to listeners and thrown, so callers
                // and subscribers both see the failure.
                if (!m_Organizations.TryGetValue(organizationId, out pcOrganization))
                {
                    OpenPlatformLogMessage(new LogMessageInfo
                    {
                        TraceLevel = System.Diagnostics.TraceLevel.Warning,
                        Organization = organizationId,
                        Device = deviceId,
                        Message = "Device activation failed - Organization: " + organizationId + " - Device: " + deviceId + ". Organization not registered"
                    });

                    throw new Exception("Device activation failed - Organization: " + organizationId + " - Device: " + deviceId + ". Organization not registered");
                }
            }

            var deviceActivationInfo = pcOrganization.GetDeviceActivationInfo(deviceId);
            // An unknown device id is ignored. No record is changed and no event is raised.
            if (deviceActivationInfo != null)
            {
                // An empty organization id and an empty device id mark a record that was never
                // activated. Only then are a board id and ports reserved; a record deactivated
                // earlier keeps its board id and ports.
                if(string.IsNullOrEmpty(deviceActivationInfo.OrganizationId) && string.IsNullOrEmpty(deviceActivationInfo.DeviceId))
                {
                    // Ports come in pairs starting at the stored counter. For example, with
                    // NextTcpPort 9000 and the helper returning 9000 and then 9001, HTTP gets
                    // 9000, HTTPS gets 9001 and the counter becomes 9002.
                    var nextFreePort = IPHelper.FindFreeTcpPort(NextTcpPort);
                    var nextFreeSslPort = IPHelper.FindFreeTcpPort(nextFreePort + 1);
                    // For example, with NextBoardId 5000 this device gets board id 5000 and the
                    // counter moves to 6000, leaving each activation a block of 1000 ids.
                    var nextBoardId = NextBoardId;

                    // The record is filled and persisted before the counters advance and the
                    // configuration is persisted.
                    deviceActivationInfo.OrganizationId = organizationId;
                    deviceActivationInfo.DeviceId = deviceId;
                    deviceActivationInfo.HttpPort = nextFreePort;
                    deviceActivationInfo.HttpsPort = nextFreeSslPort;
                    deviceActivationInfo.IsActive = true;
                    deviceActivationInfo.BaseDeviceId = nextBoardId;
                    deviceActivationInfo.Persist();
                    NextBoardId = nextBoardId + 1000; //Increase the next board id start counter
                    NextTcpPort = nextFreeSslPort + 1;
                    m_Configuration.Persist();
                }
                else
                {
                    // Reactivation reuses the board id and ports stored on the record, so the
                    // device's listener returns on the same ports.
                    deviceActivationInfo.IsActive = true;
                    deviceActivationInfo.Persist();
                }

                OpenPlatformLogMessage(new LogMessageInfo
                    {
                        TraceLevel = System.Diagnostics.TraceLevel.Info,
                        Organization = organizationId,
                        Device = deviceId,
                        Message = string.Format("Device activation succeeded for organization: {0} and device: {1} on port {2}",
                                                        deviceActivationInfo.OrganizationId, deviceActivationInfo.DeviceId, deviceActivationInfo.HttpPort)
                    });

                // Creates the local device if needed and starts or stops its listener according to
                // its connection state. It throws when the web server or device manager is
                // unavailable, and then the activated event is not raised.
                ManageDeviceActivation(pcOrganization, deviceActivationInfo);

                // Subscribers receive the cloud organization and device ids taken from the record.
                var args = new EventManagerArgs("branozoprotocol");
                args[EventArgsNames.Organization] = deviceActivationInfo.OrganizationId;
                args[EventArgsNames.Device] = deviceActivationInfo.DeviceId;

                // Raised only after the record is persisted and ManageDeviceActivation has
                // returned.
                RaiseEvent("BranoZoProtocol", "OPS/OpenPlatformSolutionDeviceActivated", args);
            }
        }

        /// <summary>
        /// Deactivates the device.
        /// </summary>
        /// <param name="organizationId">The organization id.</param>
        /// <param name="deviceId">The device id.</param>
        public void DeactivateDevice(string organizationId, string deviceId)
        {
            // Mirrors ActivateDevice for the organization lookup. An unregistered organization is
            // logged and thrown.
            BranoZoOrganization pcOrganization = null;
            lock (m_LockObject)
            {
                if (!m_Organizations.TryGetValue(organizationId, out pcOrganization))
                {
                    OpenPlatformLogMessage(new LogMessageInfo
                    {
                        TraceLevel = System.Diagnostics.TraceLevel.Warning,
                        Organization = organizationId,
                        Device = deviceId,
                        Message = "Device deactivation failed - Organization: " + organizationId + " - Device: " + deviceId + ". Organization not registered"
                    });

                    throw new Exception("Device deactivation failed - Organization: " + organizationId + " - Device: " + deviceId + ". Organization not registered");
                }
            }

            // An unknown device id returns without change. This is also what RemoveSecurityKey and
            // OnBranoZoDeviceRemoved rely on.
            var deviceActivationInfo = pcOrganization.GetDeviceActivationInfo(deviceId);
            if (deviceActivationInfo != null)
            {
                try
                {
                    // Only IsActive is cleared. Organization id, device id, ports and board id
                    // stay on the record, so a later ActivateDevice takes the reuse branch.
                    deviceActivationInfo.IsActive = false;
                    deviceActivationInfo.Persist();
                    // With IsActive false, this unregisters the local device and its HTTP
                    // listener.
                    ManageDeviceActivation(pcOrganization, deviceActivationInfo);

                    OpenPlatformLogMessage(new LogMessageInfo
                    {
                        TraceLevel = System.Diagnostics.TraceLevel.Info,
                        Organization = organizationId,
                        Device = deviceId,
                        Message = string.Format("Device deactivation succeeded for organization: {0} and device: {1} on port {2}",
                                                        deviceActivationInfo.OrganizationId, deviceActivationInfo.DeviceId, deviceActivationInfo.HttpPort)
                    });

                    var args = new EventManagerArgs("branozoprotocol");
                    args[EventArgsNames.Organization] = deviceActivationInfo.OrganizationId;
                    args[EventArgsNames.Device] = deviceActivationInfo.DeviceId;

                    // Raised only when persistence and unregistration succeeded. Any exception in
                    // the block is logged and then rethrown unchanged.
                    RaiseEvent("BranoZoProtocol", "OPS/OpenPlatformSolutionDeviceDeactivated", args);
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.OpenPlatformService, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the device activation info.
        /// </summary>
        /// <param name="organizationId">The organization id.</param>
        /// <param name="deviceId">The device id.</param>
        /// <returns></returns>
        public DeviceActivationInfo GetDeviceActivationInfo(string organizationId, string deviceId)
        {
            // An unregistered organization throws, and the message names both ids.
            BranoZoOrganization pcOrganization = null;
            lock (m_LockObject)
            {
                if (!m_Organizations.TryGetValue(organizationId, out pcOrganization))
                {
                    throw new Exception("Device activation in not found - org: " + organizationId + " - device: " + deviceId);
                }
            }

            // The record lookup result is copied into the DTO below without a null check.
            var activationInfo = pcOrganization.GetDeviceActivationInfo(deviceId);

            // Field names change meaning in the DTO: CloudDeviceId carries the record's cloud
            // DeviceId, and DeviceId carries the local BaseDeviceId.
            return new DeviceActivationInfo
            {
                CloudDeviceId = activationInfo.DeviceId,
                DeviceId = activationInfo.BaseDeviceId,
                IsActive = activationInfo.IsActive,
                HttpPort = activationInfo.HttpPort,
                HttpsPort = activationInfo.HttpsPort
            };
        }

        /// <summary>
        /// Open platform log message.
        /// </summary>
        /// <param name="logMessageInfo"></param>
        public void OpenPlatformLogMessage(LogMessageInfo logMessageInfo)
        {
            // The values are packed into event arguments so that OnOpenPlatformLogMessage treats
            // local messages like those received on its topic.
            var args = new EventManagerArgs("OpenPlatformService");
            args[EventArgsNames.Organization] = logMessageInfo.Organization;
            args[EventArgsNames.Device] = logMessageInfo.Device;
            args[EventArgsNames.VideoSource] = logMessageInfo.VideoSource;
            args[EventArgsNames.Message] = logMessageInfo.Message;
            args[EventArgsNames.TraceLevel] = logMessageInfo.TraceLevel;
            // Called directly rather than through the event system, so the severity filter on
            // m_TraceLevel applies before the message is re-raised to subscribers.
            OnOpenPlatformLogMessage("OpenPlatformService", "OPS/OpenPlatformSolutionLogMessage", args);

            // The framework log entry is written whatever the threshold is, at the level mapped by
            // ConvertTraceLevel. The message goes in as an argument to "{0}", so braces in it are
            // not treated as format items.
            m_Logger.Log(TraceModule.OpenPlatformService, ConvertTraceLevel(logMessageInfo.TraceLevel), "{0}", logMessageInfo.Message);
        }

        #endregion

        /// <summary>
        /// Maps System.Diagnostics levels onto the framework's logging levels: Verbose to
        /// Debugging, Info to Notice, and Error and Warning to their namesakes.
        /// </summary>
        private static Ion.Framework.Logging.TraceLevel ConvertTraceLevel(System.Diagnostics.TraceLevel level)
        {
            // Default used for any value not matched below, which includes TraceLevel.Off.
            var loggingLevel = Ion.Framework.Logging.TraceLevel.Verbose;

            if (level == System.Diagnostics.TraceLevel.Verbose)
                loggingLevel = Ion.Framework.Logging.TraceLevel.Debugging;
            else if (level == System.Diagnostics.TraceLevel.Error)
                loggingLevel = Ion.Framework.Logging.TraceLevel.Error;
            else if (level == System.Diagnostics.TraceLevel.Warning)
                loggingLevel = Ion.Framework.Logging.TraceLevel.Warning;
            else if (level == System.Diagnostics.TraceLevel.Info)
                loggingLevel = Ion.Framework.Logging.TraceLevel.Notice;

            return loggingLevel;
        }

        #region Private Methods

        /// <summary>
        /// Loads one key into an organization and returns its id. If the key is already loaded, no
        /// organization is created and null is returned.
        /// </summary>
        private string InitializeSecurityKey(string securityKey, bool persist)
        {
            string result = null;
            BranoZoOrganization organization = null;

            // An existing organization is matched by exact key equality. The loop keeps the last
            // match, but keys added through this method are unique.
            lock (m_LockObject)
            {
                foreach (var item in m_Organizations.Values)
                {
                    if (item.SecurityKey.Equals(securityKey, StringComparison.InvariantCulture))
                    {
                        organization = item;
                    }
                }
            }

            if (organization == null)
            {
                // A fresh organization for the key. Its Id is read only after Initialize and is
                // used as the dictionary key.
                organization = new BranoZoOrganization(securityKey);

                // The property and command names passed to the organization's Initialize, which
                // decides whether it is stored.
                var properties = new List<string> { "system.media.video.sources" };
                var commands = new List<string> { "system.media.video.streaming.live.start", "system.media.video.streaming.playback.start" };
                // A false result means the organization is not stored and the key is not recorded.
                // The id is still returned below.
                if (organization.Initialize(properties, commands))
                {
                    lock (m_LockObject)
                    {
                        // The indexer is used instead of Add, so a second organization with the
                        // same Id replaces the first rather than throwing.
                        m_Organizations[organization.Id] = organization;

                        var organizations = SecurityKeys;
                        // The key is stored only if no case-insensitive match exists. For example,
                        // "AbC" is not added when "abc" is already stored.
                        if (organizations.Find(x => String.Compare(x, securityKey, StringComparison.OrdinalIgnoreCase) == 0) == null)
                        {
                            organizations.Add(securityKey);
                        }

                        // Persisting writes the updated key list to the configuration. Startup
                        // passes false because the list was just read from storage.
                        if (persist)
                        {
                            Persist();
                        }
                    }
                }

                // Set whenever a new organization was constructed, whether or not its Initialize
                // succeeded.
                result = organization.Id;
            }

            return result;
        }

        /// <summary>
        /// Counter for the next block of local board ids, stored in the configuration. A missing
        /// entry reads as 0 because Convert.ToInt32 of null returns 0.
        /// </summary>
        private int NextBoardId
        {
            get
            {
                return Convert.ToInt32(m_Configuration["NextBoardId"]);
            }
            set
            {
                m_Configuration["NextBoardId"] = value;
            }
        }

        /// <summary>
        /// Counter for the next port to probe. ActivateDevice moves it past the HTTPS port it
        /// assigned, and it is persisted with the configuration.
        /// </summary>
        private int NextTcpPort
        {
            get
            {
                return Convert.ToInt32(m_Configuration["NextTcpPort"]);
            }
            set
            {
                m_Configuration["NextTcpPort"] = value;
            }
        }

        /// <summary>
        /// Brings the local state into line with one activation record. It is called from
        /// ActivateDevice, DeactivateDevice, agent start, board start and device updates, so it has
        /// to tolerate running again for the same record.
        /// </summary>
        private void ManageDeviceActivation(BranoZoOrganization pcOrganization, BranoZoDeviceActivationInfo activationInfo)
        {
            var webServer = GetWebServer();
            var deviceManager = GetDeviceManager();
            // Both services are needed before anything is changed, so a failure here leaves the
            // device and listener as they were.
            if (webServer == null || deviceManager == null)
            {
                throw new Exception("Device activation failed, because either the web service or the device manager are not ready");
            }

            IDevice device = null;
            // An active record ensures a local BranoZoDevice exists for BaseDeviceId and is
            // registered with the device manager. An inactive record removes the device and its
            // HTTP listener.
            if (activationInfo.IsActive)
            {
                // DeviceExist prevents a second local device for the same board id when the method
                // runs again for an already active record.
                if (!deviceManager.DeviceExist(activationInfo.BaseDeviceId))
                {
                    // The configuration is built in memory from the device template and named
                    // after the board id. The stored BoardId is what GetDeviceByDeviceId later
                    // matches.
                    var deviceConfig = MemoryConfiguration.CreateNewFromTemplate(activationInfo.BaseDeviceId.ToString(), "-1", "Device", typeof(DeviceConfiguration)) as MemoryConfiguration;
                    deviceConfig["CloudDeviceId"] = activationInfo.DeviceId;
                    deviceConfig["BoardId"] = activationInfo.BaseDeviceId;

                    // The device is internal and points at the loopback address on the record's
                    // HTTP port. It takes the organization's security key before registration.
                    var odmDevice = new BranoZoDevice(deviceConfig, activationInfo);
                    odmDevice.Host = "127.0.0.1";
                    odmDevice.HttpPort = activationInfo.HttpPort;
                    odmDevice.IsInternal = true;
                    device = odmDevice;

                    ((IDeviceSecurity)device).SecurityKey = pcOrganization.SecurityKey;
                    deviceManager.RegisterDevice(device);
                }
                else
                {
                    device = deviceManager.GetDevice(activationInfo.BaseDeviceId);
                }

                // The HTTP listener follows the device's connection state. A connected device gets
                // a listener on the reserved HTTP and HTTPS ports, and a disconnected one has it
                // removed. Because of this, connection changes route back here through
                // OnBoardStarted and OnBranoZoDeviceUpdated.
                if (device.IsConnected)
                {
                    // Listens on every local address using the record's reserved HTTP and HTTPS
                    // ports, with the board id as the listener's key.
                    webServer.RegisterHttpListener(
                        activationInfo.BaseDeviceId,
                        IPAddress.Any,
                        IPAddress.Any,
                        activationInfo.HttpPort,
                        activationInfo.HttpsPort);

                    OpenPlatformLogMessage(new LogMessageInfo
                                               {
                                                   TraceLevel = System.Diagnostics.TraceLevel.Warning,
                                                   Organization = activationInfo.OrganizationId,
                                                   Device = activationInfo.DeviceId,
                                                   Message = string.Format(
                                                       "Starting HTTP listener for device: {0} on organization: {1} - Internal device id: {2} on port: {3}",
                                                       activationInfo.DeviceId,
                                                       activationInfo.OrganizationId,
                                                       activationInfo.BaseDeviceId,
                                                       activationInfo.HttpPort),
                                               });
                }
                else
                {
                    // Unregistering is keyed by board id, so it also runs when no listener was
                    // registered before.
                    webServer.UnRegisterHttpListener(activationInfo.BaseDeviceId);

                    OpenPlatformLogMessage(new LogMessageInfo
                                               {
                                                   TraceLevel = System.Diagnostics.TraceLevel.Warning,
                                                   Organization = activationInfo.OrganizationId,
                                                   Device = activationInfo.DeviceId,
                                                   Message = string.Format(
                                                       "Stopping HTTP listener for device: {0} on organization: {1} - Internal device id: {2} on port: {3}",
                                                       activationInfo.DeviceId,
                                                       activationInfo.OrganizationId,
                                                       activationInfo.BaseDeviceId,
                                                       activationInfo.HttpPort),
                                               });
                }
            }
            else
            {
                // For an inactive record, both the device and the listener are removed, whatever
                // the connection state.
                OpenPlatformLogMessage(new LogMessageInfo
                                       {
                                           TraceLevel = System.Diagnostics.TraceLevel.Warning,
                                           Organization = activationInfo.OrganizationId,
                                           Device = activationInfo.DeviceId,
                                           Message = string.Format(
                                               "Unregister inactive device: {0} on organization: {1} - Internal device id: {2} on port: {3}",
                                               activationInfo.DeviceId,
                                               activationInfo.OrganizationId,
                                               activationInfo.BaseDeviceId,
                                               activationInfo.HttpPort),
                                       });

                // The device is removed before the listener. Both calls use the board id as key.
                deviceManager.UnRegisterDevice(activationInfo.BaseDeviceId);
                webServer.UnRegisterHttpListener(activationInfo.BaseDeviceId);

                OpenPlatformLogMessage(new LogMessageInfo
                                           {
                                               TraceLevel = System.Diagnostics.TraceLevel.Warning,
                                               Organization = activationInfo.OrganizationId,
                                               Device = activationInfo.DeviceId,
                                               Message = string.Format(
                                                   "Stopping HTTP listener for device: {0} on organization: {1} - Internal device id: {2} on port: {3}",
                                                   activationInfo.DeviceId,
                                                   activationInfo.OrganizationId,
                                                   activationInfo.BaseDeviceId,
                                                   activationInfo.HttpPort),
                                           });
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Called when [post on agent started].
        /// </summary>
        public void OnPostAgentStarted(object sender, string topicName, EventArgs e)
        {
            // The profiler span covers both the HTTP service registration and the restore of
            // active devices.
            ProfilerHelper.Start("PostOnAgentStarted", "OPSManager");

            // Register Http OPS handler
            HttpServicesManager.GetInstance().RegisterHttpService("Ion.Services.Devices, Ion.Services.Devices.HttpOPSService", "openplatform", true, true);

            // Every organization loaded by Initialize is walked, and only active records are
            // restored. This recreates the local devices and listeners the records described when
            // the service last stopped.
            lock (m_LockObject)
            {
                foreach (var pcOrg in m_Organizations.Values)
                {
                    pcOrg.GetDevicesActivationInfo().ForEach(x =>
                    {
                        if (x.IsActive)
                        {
                            ManageDeviceActivation(pcOrg, x);
                        }
                    });
                }
            }

            ProfilerHelper.Stop("PostOnAgentStarted", "OPSManager");
        }

        public void OnBoardStarted(object sender, string topicName, EventArgs e)
        {
            // The board id in the event is matched against the local devices. Only BranoZo
            // devices with an activation record are re-evaluated, which starts or stops their
            // listener based on their connection state.
            var deviceId = Convert.ToInt32(((e as EventManagerArgs)[EventArgsNames.BoardId]));

            // The board id is resolved to a BranoZo device through the device manager. Boards that
            // are not BranoZo devices, or that are unknown, are ignored.
            var device = GetDeviceByDeviceId(deviceId);
            if (device != null)
            {
                BranoZoOrganization pcOrg = null;

                lock (m_LockObject)
                {
                    // The organization id and cloud device id come from the local device, not from
                    // the event.
                    if (m_Organizations.TryGetValue(device.OrganizationId, out pcOrg))
                    {
                        var activation = pcOrg.GetDeviceActivationInfo(device.CloudDeviceId);
                        if (activation != null)
                        {
                            ManageDeviceActivation(pcOrg, activation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when [open platform organization updated].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void OnBranoZoOrganizationUpdated(object sender, string topicName, EventArgs e)
        {
            string organizationId = (e as EventManagerArgs)[EventArgsNames.Organization] as string;

            // No local state changes; the notification is only forwarded to this service's
            // subscribers and logged.
            RaiseOnEventFired(Convert.ToString(sender), topicName, e);

            m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Verbose, "Processing OnBranoZoOrganizationUpdated for organization: " + organizationId);
        }

        public void OnBranoZoDeviceAdded(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            string organizationId = args[EventArgsNames.Organization] as string;
            string deviceId = args[EventArgsNames.Device] as string;

            // No activation happens here, since adding a cloud device does not activate it. The
            // event is only forwarded and logged.
            RaiseOnEventFired(Convert.ToString(sender), topicName, e);

            m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Verbose, "Processing OnBranoZoDeviceAdded on organization: " + organizationId + " for device: " + deviceId);
        }

        public void OnBranoZoDeviceRemoved(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            string organizationId = args[EventArgsNames.Organization] as string;
            string deviceId = args[EventArgsNames.Device] as string;

            // The local device is found by cloud id using a case-insensitive comparison. A device
            // never activated on this machine has none, so only a log entry is written.
            var device = GetDeviceByCloudDeviceId(deviceId);
            if (device != null)
            {
                m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Verbose, string.Format("Processing OnBranoZoDeviceRemoved for device: {0} - board: {1}", deviceId, device.BoardId));

                // Deactivation runs before the device is deleted from the organization, so the
                // activation record still exists when it is looked up.
                DeactivateDevice(organizationId, deviceId);

                BranoZoOrganization pcOrganization = null;

                lock (m_LockObject)
                {
                    // Deletion uses the organization id stored on the local device, while the
                    // deactivation above used the id from the event.
                    if (m_Organizations.TryGetValue(device.OrganizationId, out pcOrganization))
                    {
                        pcOrganization.DeleteDevice(deviceId);
                    }
                }
            }
            else
            {
                m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Verbose, "Processing OnBranoZoDeviceRemoved and device is not found: " + deviceId);
            }

            // Forwarded after processing, so subscribers see the event once the device has been
            // deactivated and deleted.
            RaiseOnEventFired(Convert.ToString(sender), topicName, e);
        }

        public void OnBranoZoDeviceUpdated(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            string organizationId = args[EventArgsNames.Organization] as string;
            string deviceId = args[EventArgsNames.Device] as string;

            // Only devices that have a local counterpart are refreshed and re-evaluated.
            var device = GetDeviceByCloudDeviceId(deviceId);
            if (device != null)
            {
                // Refreshes the local device before ManageDeviceActivation so that the listener
                // decision uses its current connection state.
                device.Refresh();

                m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Verbose, string.Format("Processing OnBranoZoDeviceUpdated for device: {0} - board: {1}", deviceId, device.BoardId));

                // Retry manage device activation
                BranoZoOrganization pcOrganization = null;
                lock (m_LockObject)
                {
                    // The organization comes from the event here. If it is not registered, the
                    // device is refreshed but its listener is left unchanged.
                    if (m_Organizations.TryGetValue(organizationId, out pcOrganization))
                    {
                        var activation = pcOrganization.GetDeviceActivationInfo(deviceId);
                        if (activation != null)
                        {
                            // Reruns the idempotent activation step. A connected device gets its
                            // listener, and a disconnected one loses it.
                            ManageDeviceActivation(pcOrganization, activation);
                        }
                    }
                }
            }

            RaiseOnEventFired(Convert.ToString(sender), topicName, e);
        }

        public void OnBranoZoDeviceVideoSourcesUpdated(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            string deviceId = args[EventArgsNames.Device] as string;

            var added = args[EventArgsNames.AddedSources] as List<string>;
            var removed = args[EventArgsNames.RemovedSources] as List<string>;
            var updated = args[EventArgsNames.UpdatedSources] as List<string>;

            // A refresh is done only when at least one source list is non-empty. For example, one
            // added source and two empty lists still trigger it.
            if (added.Count > 0 || removed.Count > 0 || updated.Count > 0)
            {
                var device = GetDeviceByCloudDeviceId(deviceId);
                if (device != null)
                {
                    m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Verbose, string.Format("Processing OnBranoZoDeviceVideoSourcesUpdated for device: {0} - board: {1}", deviceId, device.BoardId));
                    // Unlike a device update, this does not revisit the listener. Only the
                    // device's own data is refreshed.
                    device.Refresh();
                }
            }

            RaiseOnEventFired(Convert.ToString(sender), topicName, e);
        }

        public void OnOpenPlatformLogMessage(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            // The level is unboxed directly, so the argument must hold a
            // System.Diagnostics.TraceLevel value, as OpenPlatformLogMessage stores it.
            var level = (System.Diagnostics.TraceLevel)args[EventArgsNames.TraceLevel];
            string organizationId = args[EventArgsNames.Organization] as string;
            string deviceId = args[EventArgsNames.Device] as string;
            string message = args[EventArgsNames.Message] as string;

            // Lower enum values are more severe (Off 0, Error 1, Warning 2, Info 3, Verbose 4).
            // With the threshold at Warning, an Info message (3) is not re-raised.
            if (level <= m_TraceLevel)
            {
                RaiseOnEventFired(Convert.ToString(sender), topicName, e);
            }

            // Every message is written to the framework log at Verbose, whether or not it passed
            // the threshold.
            m_Logger.Log(TraceModule.OpenPlatformService, Ion.Framework.Logging.TraceLevel.Verbose, "OnOpenPlatformLogMessage for organization: {0}, device: {1}, message: {2}", organizationId, deviceId, message);
        }

        /// <summary>
        /// Linear scan of the device manager's list. The first BranoZo device whose BoardId equals
        /// the given id is returned, or null if none matches.
        /// </summary>
        private IBranoZoDevice GetDeviceByDeviceId(int boardId)
        {
            IBranoZoDevice device = null;

            var deviceManager = GetDeviceManager();
            var devices = deviceManager.DeviceList;
            foreach (var listedDevice in devices)
            {
                var branoZoDevice = listedDevice as IBranoZoDevice;
                if (branoZoDevice != null)
                {
                    if (branoZoDevice.BoardId == boardId)
                    {
                        device = branoZoDevice;
                        break;
                    }
                }
            }

            return device;
        }

        /// <summary>
        /// Same scan as GetDeviceByDeviceId, keyed on cloud device id instead of board id.
        /// </summary>
        private IBranoZoDevice GetDeviceByCloudDeviceId(string cloudDeviceId)
        {
            IBranoZoDevice device = null;

            var deviceManager = GetDeviceManager();
            var devices = deviceManager.DeviceList;
            foreach (var listedDevice in devices)
            {
                var branoZoDevice = listedDevice as IBranoZoDevice;
                if (branoZoDevice != null)
                {
                    // Matches case-insensitively, so "AB12" and "ab12" refer to the same device.
                    if (branoZoDevice.CloudDeviceId.Equals(cloudDeviceId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        device = branoZoDevice;
                        break;
                    }
                }
            }

            return device;
        }

        #endregion

        #region Private

        /// <summary>
        /// Looks the service up under the lock and caches it. A null result is not cached, so the
        /// next call tries the lookup again.
        /// </summary>
        private IDeviceManager GetDeviceManager()
        {
            lock (m_LockObject)
            {
                if (m_DeviceManager == null)
                {
                    m_DeviceManager = ServiceManager.GetInstance().GetService("DeviceManagerService") as IDeviceManager;
                }
            }
            return m_DeviceManager;
        }

        /// <summary>
        /// Same lazy lookup for the web server. ManageDeviceActivation throws while this still
        /// returns null.
        /// </summary>
        private IWebServer GetWebServer()
        {
            lock (m_LockObject)
            {
                if (m_WebServer == null)
                {
                    m_WebServer = ServiceManager.GetInstance().GetService("WebServerService") as IWebServer;
                }
            }
            return m_WebServer;
        }

        #endregion
    }
}
