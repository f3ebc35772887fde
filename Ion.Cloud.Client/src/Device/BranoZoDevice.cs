/*
 * Registers the device over HTTP with its PIN, keeps the identity the service returns, and turns
 * that identity into a certificate-based hub connection. ConnectAsync creates a CloudClient, hooks
 * its status and desired-property events, and registers the direct-method commands. After the
 * connection succeeds it starts a background loop that sends a reported patch once a second.
 * Desired twin changes go to properties and extensions only when their section's JSON text differs
 * from the text they last got. The lists of what the device supports, the current client, the
 * report cancellation, the capabilities flag and the applied-desired cache are all written under
 * m_Lock. A registered identity, from ProvisionDeviceAsync or set directly, must exist before
 * Connect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using Ion.Cloud.Client.Capabilities.CommandEvent;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.Messages.Events;
using Microsoft.Extensions.Logging;

namespace Ion.Cloud.Client.Device
{
    /// <summary>
    /// The device as the cloud sees it. The host registers the device with its PIN, then connects
    /// with the identity the registration returned, and adds the capabilities (twin properties),
    /// commands (direct methods and command events), event ids and configuration categories it
    /// supports. While connected, the device applies desired twin sections to its properties,
    /// reports their state at each property's frequency, and reports what it supports.
    /// </summary>
    public class BranoZoDevice : IDisposable
    {
        /// <summary>
        /// Reported twin section that lists the supported properties, commands, events and
        /// configuration categories.
        /// </summary>
        internal const string CAPABILITIES_SECTION = "capabilities";

        /// <summary>
        /// Pause between passes of ReportLoopAsync. Each property's TryUpdateReported decides
        /// whether its section is due on a given pass, so this is only the polling step.
        /// </summary>
        private static readonly TimeSpan s_ReportInterval = TimeSpan.FromSeconds(1);

        private readonly ILogger m_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger("BranoZoDevice");
        private readonly DefaultCloudSerializer m_Serializer = new DefaultCloudSerializer();
        /// <summary>
        /// Guards the collections below, m_CloudClient, m_ReportCancellation, m_CapabilitiesChanged
        /// and m_AppliedDesired. ConnectionStatus is read and written without it.
        /// </summary>
        private readonly object m_Lock = new object();
        private readonly List<IProperty> m_Properties = new List<IProperty>();
        private readonly List<ICommand> m_Commands = new List<ICommand>();
        /// <summary>
        /// Keyed by CommandName, so adding a second command event with the same name replaces the
        /// first in the map.
        /// </summary>
        private readonly Dictionary<string, CommandEvent> m_CommandEvents = new Dictionary<string, CommandEvent>();
        private readonly List<string> m_EventIds = new List<string>();
        private readonly List<string> m_ConfigCategoryIds = new List<string>();
        /// <summary>
        /// Keyed by extension Id, which is also the name of its desired and reported twin sections.
        /// </summary>
        private readonly Dictionary<string, IExtensionProperty> m_Extensions = new Dictionary<string, IExtensionProperty>();
        /// <summary>
        /// Desired JSON last applied per twin section, so a patch only reaches the sections it
        /// changed.
        /// </summary>
        private readonly Dictionary<string, string> m_AppliedDesired = new Dictionary<string, string>();
        /// <summary>
        /// Null while disconnected; ConnectAsync sets it and Disconnect clears it.
        /// </summary>
        private CloudClient m_CloudClient;
        /// <summary>
        /// Cancels the report loop started by the current connection.
        /// </summary>
        private CancellationTokenSource m_ReportCancellation;
        /// <summary>
        /// Starts true so the first report pass sends the capabilities section. Any change to the
        /// supported lists sets it, and a failed report sets it again so the section is resent.
        /// </summary>
        private bool m_CapabilitiesChanged = true;

        /// <summary>
        /// Raised with (isError, message) for what the device does.
        /// </summary>
        public event Action<bool, string> OnLog;

        /// <summary>
        /// Raised by SetConnectionStatus only when the value actually changes, on whichever thread
        /// reported the change.
        /// </summary>
        public event Action<CloudConnectionStatus> ConnectionStatusChanged;

        /// <summary>
        /// Starts as Disconnected, not as the enum default Unknown.
        /// </summary>
        public CloudConnectionStatus ConnectionStatus { get; private set; } = CloudConnectionStatus.Disconnected;

        #region Registration input

        public string Model { get; set; }

        public string Pin { get; set; }

        public string SerialNumber { get; set; }

        public string MacAddress { get; set; }

        /// <summary>
        /// Production certificate of the device, base64 of its DER bytes.
        /// </summary>
        public string ProdCertificateBase64 { get; set; }

        /// <summary>
        /// URL of the registration service the PIN is sent to.
        /// </summary>
        public string ProvisioningEndpoint { get; set; }

        #endregion

        #region Identity returned by the registration

        /// <summary>
        /// Filled by ProvisionDeviceAsync or set directly. CreateProvider refuses to connect while
        /// this or DpsDeviceCertificateBase64 is null or empty.
        /// </summary>
        public string DeviceId { get; set; }

        public string TenantId { get; set; }

        public string OrganizationId { get; set; }

        /// <summary>
        /// Base64 of the PKCS#12 that holds the device certificate with its private key and its
        /// chain; the device authenticates with it to the provisioning service and the hub.
        /// </summary>
        public string DpsDeviceCertificateBase64 { get; set; }

        /// <summary>
        /// This and the next two settings may be null; CreateProvider passes null as an empty
        /// string.
        /// </summary>
        public string DpsServiceConnectionString { get; set; }

        public string DpsIdScope { get; set; }

        public string DpsGlobalDeviceEndpoint { get; set; }

        #endregion

        /// <summary>
        /// Registers the device with the registration service: sends PIN, serial number, MAC
        /// address, model and production certificate, and takes the identity of the answer. Throws
        /// when the service refuses or answers without a device id.
        /// </summary>
        public async Task ProvisionDeviceAsync(CancellationToken cancellationToken = default)
        {
            // Nothing is sent without an endpoint.
            if (string.IsNullOrEmpty(ProvisioningEndpoint))
            {
                throw new InvalidOperationException("No provisioning endpoint is set.");
            }

            // Values are sent as they are. The options leave null fields in, so an unset PIN is
            // posted as JSON null.
            var request = new ProvisioningRequest
            {
                Pin = Pin,
                SerialNumber = SerialNumber,
                MacAddress = MacAddress,
                Model = Model,
                Certificate = ProdCertificateBase64
            };
            // The camel-case policy names the fields pin, serialNumber, macAddress, model and
            // certificate.
            var body = JsonSerializer.Serialize(request, s_ProvisioningJsonOptions);

            Log(false, $"Registering device {SerialNumber} at {ProvisioningEndpoint}");
            // A new HttpClient is made and disposed for each registration.
            using (var httpClient = new HttpClient())
            using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
            using (var response = await httpClient.PostAsync(ProvisioningEndpoint, content, cancellationToken).ConfigureAwait(false))
            {
                // The body is read before the status checks so that the error text can go into the
                // exception messages.
                var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Status 401 and 403 get their own exception type, which lets the caller tell a
                // refused PIN or certificate from any other failure. The check comes before the
                // general success test, which would also catch them.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized || response.StatusCode == System.Net.HttpStatusCode.Forbidden)
                {
                    throw new UnauthorizedAccessException($"Device registration refused ({(int)response.StatusCode}): {responseBody}");
                }
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException($"Device registration failed ({(int)response.StatusCode}): {responseBody}");
                }

                // Case-insensitive matching accepts deviceId as well as DeviceId.
                var result = JsonSerializer.Deserialize<ProvisioningResult>(responseBody, s_ProvisioningJsonOptions);
                // A body of "null" or an answer without deviceId throws here, and the identity
                // properties keep their earlier values because they are assigned below.
                if (string.IsNullOrEmpty(result?.DeviceId))
                {
                    throw new InvalidOperationException("Device registration answered without a device id.");
                }

                // All seven identity values are overwritten, with null for any field the answer
                // left out.
                DeviceId = result.DeviceId;
                TenantId = result.TenantId;
                OrganizationId = result.OrganizationId;
                // CertificateChain is stored as the base64 PKCS#12 that CreateProvider imports.
                DpsDeviceCertificateBase64 = result.CertificateChain;
                DpsServiceConnectionString = result.ProvisioningConnectionString;
                DpsIdScope = result.ProvisioningIdScope;
                DpsGlobalDeviceEndpoint = result.ProvisioningGlobalDeviceEndpoint;
            }
            Log(false, $"Device registered as {DeviceId}");
        }

        /// <summary>
        /// Provisions the device on the hub and connects. Blocks until connected; throws
        /// UnauthorizedAccessException when the certificate is refused and other exceptions when
        /// the cloud cannot be reached.
        /// </summary>
        public void Connect()
        {
            // CreateProvider runs before ConnectAsync, so an unregistered device throws here
            // without closing an existing connection. The call blocks the caller until the
            // connection is made or fails.
            ConnectAsync(CreateProvider()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Stops reporting and closes the connection; the added capabilities and commands stay for
        /// the next Connect.
        /// </summary>
        public void Disconnect()
        {
            // The client is taken and cleared under the lock, so a second concurrent Disconnect
            // finds null and returns. Cancelling the token ends the report loop at its next delay.
            CloudClient cloudClient;
            lock (m_Lock)
            {
                cloudClient = m_CloudClient;
                m_CloudClient = null;
                m_ReportCancellation?.Cancel();
                m_ReportCancellation = null;
            }
            // Nothing was connected, so there is no status change and no log; calling Disconnect
            // or Dispose again is harmless.
            if (cloudClient == null)
            {
                return;
            }

            // The handlers are unhooked first so that status events raised while closing cannot
            // override the Disconnected status set below.
            cloudClient.ConnectionStatusChanged -= OnCloudConnectionStatusChanged;
            cloudClient.DesiredPropertiesChanged -= OnDesiredPropertiesChanged;
            try
            {
                // A failed close is only logged; the finally block still disposes the client.
                cloudClient.Close().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Log(true, $"Closing the cloud connection failed: {ex.Message}");
            }
            finally
            {
                cloudClient.Dispose();
            }
            SetConnectionStatus(CloudConnectionStatus.Disconnected);
            Log(false, "Disconnected");
        }

        public void Dispose()
        {
            // The added capabilities, commands and extensions stay in place.
            Disconnect();
        }

        #region Capabilities, commands, events, configuration

        public void AddCapability<TProperty>(ICapability<TProperty> capability) where TProperty : IProperty
        {
            if (capability == null)
            {
                throw new ArgumentNullException(nameof(capability));
            }
            // Duplicates are judged by List.Contains, so by the property's Equals.
            IProperty property = capability.Property;
            lock (m_Lock)
            {
                // Adding the same property again does nothing and leaves the capabilities flag
                // unchanged.
                if (m_Properties.Contains(property))
                {
                    return;
                }
                m_Properties.Add(property);
                m_CapabilitiesChanged = true;
                // While connected, the current desired twin is applied at once instead of waiting
                // for the next desired patch. It is read from the client while m_Lock is held.
                if (m_CloudClient != null && ConnectionStatus == CloudConnectionStatus.Connected)
                {
                    ApplyDesired(property, m_CloudClient.GetDesiredProperties());
                }
            }
        }

        public void RemoveCapability<TProperty>(ICapability<TProperty> capability) where TProperty : IProperty
        {
            // A null capability is ignored here, while AddCapability throws for it.
            IProperty property = capability == null ? null : capability.Property;
            lock (m_Lock)
            {
                if (property != null && m_Properties.Remove(property))
                {
                    // Forgetting the applied JSON means that adding the property again hands it
                    // the desired section even if it has not changed.
                    m_AppliedDesired.Remove(property.PropertySectionName);
                    m_CapabilitiesChanged = true;
                }
            }
        }

        /// <summary>
        /// Adds a direct-method command; its [CloudFunc] method answers calls of its name.
        /// </summary>
        public void AddCommand(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }
            lock (m_Lock)
            {
                // A command already in the list is ignored, so it is never registered twice on the
                // client.
                if (m_Commands.Contains(command))
                {
                    return;
                }
                m_Commands.Add(command);
                m_CapabilitiesChanged = true;
                // Registered on the live client at once; when there is no client, ConnectAsync
                // registers every listed command on the next connection.
                m_CloudClient?.RegisterFuncs(command);
            }
        }

        public void RemoveCommand(ICommand command)
        {
            lock (m_Lock)
            {
                if (command != null && m_Commands.Remove(command))
                {
                    m_CapabilitiesChanged = true;
                    m_CloudClient?.UnregisterFuncs(command);
                }
            }
        }

        /// <summary>
        /// Adds a command exchanged as cloud-to-device and device-to-cloud messages.
        /// </summary>
        public void AddCommand(CommandEvent command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }
            lock (m_Lock)
            {
                // Hands the command this device and the shared serializer; RemoveCommand sets the
                // device back to null.
                command.CloudDevice = this;
                command.CloudSerializer = m_Serializer;
                m_CommandEvents[command.CommandName] = command;
                m_CapabilitiesChanged = true;
            }
        }

        public void RemoveCommand(CommandEvent command)
        {
            lock (m_Lock)
            {
                // The entry is removed only when the instance stored under that name is this one;
                // a different instance with the same name leaves it alone.
                if (command != null && m_CommandEvents.TryGetValue(command.CommandName, out var registered) && registered == command)
                {
                    m_CommandEvents.Remove(command.CommandName);
                    command.CloudDevice = null;
                    m_CapabilitiesChanged = true;
                }
            }
        }

        public void AddEventId(string eventId)
        {
            // AddId skips null, empty and duplicate ids, and it raises the capabilities flag only
            // when the id was added.
            AddId(m_EventIds, eventId);
        }

        public void RemoveEventId(string eventId)
        {
            RemoveId(m_EventIds, eventId);
        }

        public void AddConfigCategoryId(string categoryId)
        {
            AddId(m_ConfigCategoryIds, categoryId);
        }

        public void RemoveConfigCategoryId(string categoryId)
        {
            RemoveId(m_ConfigCategoryIds, categoryId);
        }

        /// <summary>
        /// The configuration categories that getConfiguration and setConfiguration accept.
        /// </summary>
        public IReadOnlyList<string> GetConfigurationCategoryIdList()
        {
            lock (m_Lock)
            {
                // A copy is returned so the caller can use it without holding the lock.
                return m_ConfigCategoryIds.ToList();
            }
        }

        #endregion

        #region Extensions

        /// <summary>
        /// Adds an extension property: the desired twin section named by its id reaches it, and
        /// what it reports goes to the reported section of that name.
        /// </summary>
        public async Task RegisterExtensionAsync(IExtensionProperty extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException(nameof(extension));
            }

            // Every later update of the extension's reported state goes out as a patch under its
            // id. The node is cloned because a JsonNode can have only one parent. While not
            // connected, UpdateReportedAsync throws DeviceNotConnectedException.
            extension.OnReportedUpdated = (reported, token) => UpdateReportedAsync(new JsonObject { [extension.Id] = reported.DeepClone() });
            CloudClient cloudClient;
            lock (m_Lock)
            {
                // An extension with the same id replaces the earlier one.
                m_Extensions[extension.Id] = extension;
                // Clearing the applied JSON makes the current desired section reach the new
                // extension.
                m_AppliedDesired.Remove(extension.Id);
                cloudClient = m_CloudClient;
            }

            // When connected, the extension's current reported state is sent first, and then its
            // desired section is delivered.
            if (cloudClient != null && ConnectionStatus == CloudConnectionStatus.Connected)
            {
                await UpdateReportedAsync(new JsonObject { [extension.Id] = extension.ReportedJson }).ConfigureAwait(false);
                await ApplyDesiredToExtensionsAsync(cloudClient.GetDesiredProperties()).ConfigureAwait(false);
            }
        }

        public Task UnregisterExtensionAsync(string extensionId)
        {
            lock (m_Lock)
            {
                if (extensionId != null && m_Extensions.TryGetValue(extensionId, out var extension))
                {
                    m_Extensions.Remove(extensionId);
                    m_AppliedDesired.Remove(extensionId);
                    // Clearing the callback stops later reports from this extension from reaching
                    // the cloud.
                    extension.OnReportedUpdated = null;
                }
            }
            // The work is synchronous, so a completed task is returned.
            return Task.CompletedTask;
        }

        #endregion

        #region Messages

        /// <summary>
        /// Sends an event to the cloud; throws DeviceNotConnectedException while not connected.
        /// </summary>
        public async Task SendEvent(Event msg, CancellationToken cancellationToken = default)
        {
            // GetConnectedClient throws before anything is sent unless there is a client and the
            // status is Connected.
            await GetConnectedClient().SendEvent(msg, cancellationToken).ConfigureAwait(false);
        }

        internal async Task SendCommandEvent(CommandEventMessage message, CancellationToken token)
        {
            await GetConnectedClient().SendCommandEvent(message, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Uploads the stream to the blob that the SAS URI names, replacing it. False when no URI
        /// is given or the upload fails.
        /// </summary>
        public bool UploadFile(Stream stream, Uri sasUri)
        {
            if (stream == null || sasUri == null)
            {
                Log(true, "Upload skipped: no file or no upload address.");
                return false;
            }

            try
            {
                // The true argument overwrites an existing blob. Any failure is caught below and
                // turned into false.
                new BlobClient(sasUri).Upload(stream, true);
                // GetLeftPart(UriPartial.Path) drops the query string, so the SAS token is not
                // written to the log.
                Log(false, $"Uploaded {sasUri.GetLeftPart(UriPartial.Path)}");
                return true;
            }
            catch (Exception ex)
            {
                Log(true, $"Upload to {sasUri.GetLeftPart(UriPartial.Path)} failed: {ex.Message}");
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Builds the hub connection from the identity: the certificate, the device id and the
        /// provisioning service settings.
        /// </summary>
        private CloudClientProvider CreateProvider()
        {
            // Both values come from the registration, so this is the check that it happened.
            if (string.IsNullOrEmpty(DeviceId) || string.IsNullOrEmpty(DpsDeviceCertificateBase64))
            {
                throw new InvalidOperationException("The device is not registered.");
            }

            var certificates = new X509Certificate2Collection();
            // The PKCS#12 is imported with a null password. The flags keep the private key
            // exportable and persisted.
            certificates.Import(Convert.FromBase64String(DpsDeviceCertificateBase64), null,
                X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            // The first certificate with a private key authenticates the device. The whole
            // collection, that certificate included, is passed as the chain.
            var clientCertificate = certificates.Cast<X509Certificate2>().FirstOrDefault(c => c.HasPrivateKey)
                ?? throw new UnauthorizedAccessException("The device certificate has no private key.");

            // Null provisioning settings become empty strings.
            return new AzureCloudClientProvider(new AzureCloudClientOptions
            {
                DeviceId = DeviceId,
                ClientCertificate = clientCertificate,
                CertificateChain = certificates,
                ProvisioningOptions = new AzureCloudClientProvisioningOptions
                {
                    ServiceConnectionString = DpsServiceConnectionString ?? string.Empty,
                    IdScope = DpsIdScope ?? string.Empty,
                    GlobalDeviceEndpoint = DpsGlobalDeviceEndpoint ?? string.Empty
                }
            });
        }

        /// <summary>
        /// Registers the commands on a new cloud client, connects it, then starts reporting.
        /// </summary>
        internal async Task ConnectAsync(CloudClientProvider provider, CancellationToken cancellationToken = default)
        {
            // Any current connection is closed first, so a second ConnectAsync replaces the
            // connection instead of adding one.
            Disconnect();

            var cloudClient = new CloudClient(provider);
            // The handlers are attached before Connect so that status changes and messages during
            // connecting are not missed.
            cloudClient.OnCommandEventReceived = OnCommandEventReceivedAsync;
            cloudClient.ConnectionStatusChanged += OnCloudConnectionStatusChanged;
            cloudClient.DesiredPropertiesChanged += OnDesiredPropertiesChanged;
            lock (m_Lock)
            {
                // Direct methods are registered before connecting, so calls can be answered as
                // soon as the client is up.
                foreach (var command in m_Commands)
                {
                    cloudClient.RegisterFuncs(command);
                }
                // With the cache emptied, each desired section is delivered again on the new
                // connection even if its text has not changed.
                m_AppliedDesired.Clear();
                m_CloudClient = cloudClient;
            }

            // Until the client reports Connected, GetConnectedClient still throws.
            SetConnectionStatus(CloudConnectionStatus.Connecting);
            Log(false, $"Connecting device {DeviceId}");
            try
            {
                await cloudClient.Connect(cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // On failure Disconnect closes and disposes the new client and sets Disconnected
                // before the exception is rethrown to the caller.
                Log(true, $"Connecting failed: {ex.Message}");
                Disconnect();
                throw;
            }

            lock (m_Lock)
            {
                // Each property is asked for a fresh report, so the first passes of the loop
                // resend the state lost with the old connection.
                foreach (var property in m_Properties)
                {
                    property.RequestUpdateReported();
                }
                // Resends the capabilities section on the new connection.
                m_CapabilitiesChanged = true;
                m_ReportCancellation = new CancellationTokenSource();
                var token = m_ReportCancellation.Token;
                // The loop gets this client and token rather than reading m_CloudClient, so a
                // later connection never feeds an old loop. It catches its own errors, so the task
                // is not awaited.
                _ = Task.Run(() => ReportLoopAsync(cloudClient, token));
            }
            Log(false, "Connected");
        }

        private CloudClient GetConnectedClient()
        {
            // A client alone is not enough: while Connecting or Retrying this throws too.
            var cloudClient = m_CloudClient;
            if (cloudClient == null || ConnectionStatus != CloudConnectionStatus.Connected)
            {
                throw new DeviceNotConnectedException("The device is not connected to the cloud.");
            }
            return cloudClient;
        }

        private async Task UpdateReportedAsync(JsonObject patch)
        {
            await GetConnectedClient().UpdateReportedProperty(patch).ConfigureAwait(false);
        }

        /// <summary>
        /// Once a second while connected, sends the reported sections of the properties whose
        /// frequency is due, and the supported-capabilities section when it changed.
        /// </summary>
        private async Task ReportLoopAsync(CloudClient cloudClient, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // When not connected (for example while Retrying), the pass is skipped but the
                    // loop keeps going until it is cancelled, so nothing is collected and lost.
                    if (ConnectionStatus == CloudConnectionStatus.Connected)
                    {
                        var patch = CollectReported();
                        // An empty patch is not sent.
                        if (patch.Count > 0)
                        {
                            await cloudClient.UpdateReportedProperty(patch).ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the capabilities flag is restored here, so that section is resent on
                    // the next pass.
                    lock (m_Lock)
                    {
                        m_CapabilitiesChanged = true;
                    }
                    Log(true, $"Reporting properties failed: {ex.Message}");
                }

                try
                {
                    // Cancellation during the pause ends the loop at once; otherwise the token is
                    // checked again at the top.
                    await Task.Delay(s_ReportInterval, token).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }

        private JsonObject CollectReported()
        {
            var patch = new JsonObject();
            lock (m_Lock)
            {
                foreach (var property in m_Properties)
                {
                    if (property.TryUpdateReported(out var reported))
                    {
                        // Each due property adds one key named by its section;
                        // SystemNetworkWifiV1Property, for example, reports under
                        // "SystemNetworkWifiV1".
                        patch[property.PropertySectionName] = reported;
                    }
                }

                if (m_CapabilitiesChanged)
                {
                    // The flag is cleared as the section is built; if sending fails, the loop's
                    // catch sets it again.
                    m_CapabilitiesChanged = false;
                    // Commands lists the direct-method names followed by the command event names.
                    // Properties uses PropertyName, for example "system.network.wifi.v1" rather
                    // than the section name.
                    patch[CAPABILITIES_SECTION] = m_Serializer.SerializeObject(new SupportedCapabilities
                    {
                        Properties = m_Properties.Select(p => p.PropertyName).ToList(),
                        Commands = m_Commands.Select(c => c.CommandName).Concat(m_CommandEvents.Keys).ToList(),
                        Events = m_EventIds.ToList(),
                        ConfigurationCategories = m_ConfigCategoryIds.ToList()
                    });
                }
            }
            return patch;
        }

        private void OnDesiredPropertiesChanged()
        {
            // After Disconnect there is no client, so a late event is ignored.
            var cloudClient = m_CloudClient;
            if (cloudClient == null)
            {
                return;
            }

            JsonObject desired;
            try
            {
                // If the twin cannot be read, the error is logged and nothing is applied.
                desired = cloudClient.GetDesiredProperties();
            }
            catch (Exception ex)
            {
                Log(true, $"Reading desired properties failed: {ex.Message}");
                return;
            }

            lock (m_Lock)
            {
                foreach (var property in m_Properties)
                {
                    ApplyDesired(property, desired);
                }
            }
            // Extensions are notified without awaiting; ApplyDesiredToExtensionsAsync logs each
            // extension's failure itself.
            _ = ApplyDesiredToExtensionsAsync(desired);
        }

        /// <summary>
        /// Hands the property its desired section when that section differs from the one it last
        /// got. Called under m_Lock.
        /// </summary>
        private void ApplyDesired(IProperty property, JsonObject desired)
        {
            // A missing or null section is skipped, and the cache keeps its earlier entry.
            if (desired == null || !desired.TryGetPropertyValue(property.PropertySectionName, out var section) || section == null)
            {
                return;
            }

            // Sections are compared as serialized text. For example, {"frequency":60} received
            // twice calls UpdateDesired only once, while the same values in another key order
            // count as a change.
            var json = section.ToJsonString();
            if (m_AppliedDesired.TryGetValue(property.PropertySectionName, out var applied) && applied == json)
            {
                return;
            }
            // The cache is updated before UpdateDesired, so a section that makes the update throw
            // is not retried until its text changes.
            m_AppliedDesired[property.PropertySectionName] = json;

            try
            {
                // The property gets its own clone, detached from the client's desired document.
                property.UpdateDesired(section.DeepClone());
            }
            catch (Exception ex)
            {
                Log(true, $"Applying desired {property.PropertyName} failed: {ex.Message}");
            }
        }

        private async Task ApplyDesiredToExtensionsAsync(JsonObject desired)
        {
            // Changes are gathered under the lock and delivered after it, so the extensions' async
            // handlers run without holding m_Lock.
            var changed = new List<(IExtensionProperty Extension, JsonObject Section)>();
            lock (m_Lock)
            {
                foreach (var extension in m_Extensions.Values)
                {
                    // Only object sections reach extensions; null, array and plain value sections
                    // are skipped.
                    if (desired != null && desired.TryGetPropertyValue(extension.Id, out var section) && section is JsonObject sectionObject)
                    {
                        var json = sectionObject.ToJsonString();
                        if (!m_AppliedDesired.TryGetValue(extension.Id, out var applied) || applied != json)
                        {
                            m_AppliedDesired[extension.Id] = json;
                            changed.Add((extension, (JsonObject)sectionObject.DeepClone()));
                        }
                    }
                }
            }

            foreach (var item in changed)
            {
                try
                {
                    // Extensions are notified one after another, and one failure does not stop the
                    // rest.
                    await item.Extension.NotifyDesiredUpdateAsync(item.Section).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Log(true, $"Applying desired {item.Extension.Id} failed: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// A command event whose command expects answers from the cloud (device-to-cloud) takes the
        /// message as a response; any other takes it as a request.
        /// </summary>
        private async Task OnCommandEventReceivedAsync(CommandEventMessage message, CancellationToken token)
        {
            CommandEvent command;
            lock (m_Lock)
            {
                // A message without a name is looked up as an empty name.
                m_CommandEvents.TryGetValue(message.CommandName ?? string.Empty, out command);
            }
            if (command == null)
            {
                Log(true, $"Command event {message.CommandName} is not supported.");
                return;
            }

            // The direction is taken from the command's type hierarchy, not from the message.
            if (IsDeviceToCloud(command.GetType()))
            {
                await command.OnResponseReceiveInternal(message, token).ConfigureAwait(false);
            }
            else
            {
                await command.OnRequestReceivedInternal(message, token).ConfigureAwait(false);
            }
        }

        private static bool IsDeviceToCloud(Type type)
        {
            // Walks up the base types, so a class derived from any closed CommandEventD2C<,>, even
            // indirectly, counts as device-to-cloud.
            for (; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(CommandEventD2C<,>))
                {
                    return true;
                }
            }
            return false;
        }

        private void OnCloudConnectionStatusChanged(CloudConnectionStatus status)
        {
            SetConnectionStatus(status);
        }

        private void SetConnectionStatus(CloudConnectionStatus status)
        {
            // Repeated equal statuses raise no event.
            if (ConnectionStatus == status)
            {
                return;
            }
            ConnectionStatus = status;
            ConnectionStatusChanged?.Invoke(status);
        }

        private void AddId(List<string> ids, string id)
        {
            lock (m_Lock)
            {
                if (!string.IsNullOrEmpty(id) && !ids.Contains(id))
                {
                    ids.Add(id);
                    m_CapabilitiesChanged = true;
                }
            }
        }

        private void RemoveId(List<string> ids, string id)
        {
            lock (m_Lock)
            {
                // Only a removal that actually happened raises the capabilities flag.
                if (ids.Remove(id))
                {
                    m_CapabilitiesChanged = true;
                }
            }
        }

        /// <summary>
        /// Each message goes to the logger and to the OnLog subscribers.
        /// </summary>
        private void Log(bool isError, string message)
        {
            if (isError)
            {
                m_Logger.LogError(message);
            }
            else
            {
                m_Logger.LogInformation(message);
            }
            OnLog?.Invoke(isError, message);
        }

        /// <summary>
        /// Shared by the request and the result: camel-case names are written, and incoming names
        /// match in any case.
        /// </summary>
        private static readonly JsonSerializerOptions s_ProvisioningJsonOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true
        };

        private sealed class ProvisioningRequest
        {
            public string Pin { get; set; }
            public string SerialNumber { get; set; }
            public string MacAddress { get; set; }
            public string Model { get; set; }
            public string Certificate { get; set; }
        }

        /// <summary>
        /// The identity the registration service returns; the names match the settings the host
        /// keeps them under.
        /// </summary>
        private sealed class ProvisioningResult
        {
            /// <summary>
            /// Copied one by one into the identity properties by ProvisionDeviceAsync.
            /// </summary>
            public string DeviceId { get; set; }
            public string TenantId { get; set; }
            public string OrganizationId { get; set; }
            public string CertificateChain { get; set; }
            public string ProvisioningConnectionString { get; set; }
            public string ProvisioningIdScope { get; set; }
            public string ProvisioningGlobalDeviceEndpoint { get; set; }
        }

        /// <summary>
        /// Serialized through m_Serializer into the capabilities section by CollectReported.
        /// </summary>
        private sealed class SupportedCapabilities
        {
            public List<string> Properties { get; set; }
            public List<string> Commands { get; set; }
            public List<string> Events { get; set; }
            public List<string> ConfigurationCategories { get; set; }
        }
    }
}
