/*
 * Handles part of the cloud client's lifecycle: it registers and removes cloud event ids on
 * m_BranoZoDevice and tears the cloud client down in a fixed order. It saves or clears the
 * provisioning client options in m_Configuration under m_ConfigLock. It applies cached
 * configuration templates by posting their key=value pairs to the local web server's configuration
 * endpoint, then asking that endpoint to save them. The remaining helpers format Wi-Fi security
 * and band values as text and work out which network interface reaches the internet. Shared state
 * includes m_BranoZoDevice, m_Configuration, m_WaitHandle, m_SessionTokenMgr and
 * m_ConnectionStatus.
 */
using Azure;
using Azure.Storage.Blobs;
using Ion.Cloud.Client;
using CloudConnectionStatus = Ion.Cloud.Client.CloudConnectionStatus;
using Ion.Cloud.Client.Capabilities.Properties.Device;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.VideoServer;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

namespace Ion.Services.Cloud.BranoZo
{
    public partial class BranoZoService :
        Framework.Service.BaseService,
        IBranoZo,
        IEventSubscribers,
        IDisposable,
        IAssetUploaderDiagnostics
    {
        #region Cloud Events

        /// <summary>
        /// Adds five event ids to the device. UnregisterEvents removes the same five, so a change
        /// to one list must be made to the other.
        /// </summary>
        private void RegisterEvents()
        {
            this.m_BranoZoDevice.AddEventId("system.connection.established.v1");
            this.m_BranoZoDevice.AddEventId("system.configuration.changed.v1");
            this.m_BranoZoDevice.AddEventId("device.videosource.clip.added.v1");
            this.m_BranoZoDevice.AddEventId("device.videosource.clip.removed.v1");
            this.m_BranoZoDevice.AddEventId("integration.garsavik-clearanceV1.device.session.uploaded.v1");
        }

        /// <summary>
        /// Mirrors RegisterEvents id for id. An id added there but not here would stay on the
        /// device after StopCloudClient.
        /// </summary>
        private void UnregisterEvents()
        {
            this.m_BranoZoDevice.RemoveEventId("system.connection.established.v1");
            this.m_BranoZoDevice.RemoveEventId("system.configuration.changed.v1");
            this.m_BranoZoDevice.RemoveEventId("device.videosource.clip.added.v1");
            this.m_BranoZoDevice.RemoveEventId("device.videosource.clip.removed.v1");
            this.m_BranoZoDevice.RemoveEventId("integration.garsavik-clearanceV1.device.session.uploaded.v1");
        }

        #endregion

        /// <summary>
        /// Shuts down the video server, third-party evidence and session uploader first. It then
        /// removes properties, commands, config and events from the device, disconnects it, clears
        /// m_IsStarted, updates the asset uploader and raises Disconnected last.
        /// </summary>
        private void StopCloudClient()
        {
            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Info, "Stopping CloudClient");

            this.m_BranoZoVideoServer.Shutdown();
            m_ThirdPartyEvidence.Shutdown();
            m_AutomaticRecordingSessionUploader.Shutdown();

            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Info, "Unregistering Properties...");
            UnregisterProperties();

            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Info, "Unregistering Commands...");
            UnregisterCommands();

            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Info, "Unregistering Config...");
            UnregisterConfig();

            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Info, "Unregistering Events...");
            UnregisterEvents();

            // A null ProductManager makes the comparison with true fail, so it counts as
            // unsupported. The null-conditional calls also skip a null m_AutomaticAssetsUploader.
            if (ProductManager.GetInstance()?.IsFeatureSupported(FeatureNameIds.AltetixAssetsAutomaticUpload) == true)
            {
                this.m_AutomaticAssetsUploader?.UnregisterCloudProperties(this.m_BranoZoDevice);
                this.m_AutomaticAssetsUploader?.UnregisterCloudCommands(this.m_BranoZoDevice);
                this.m_AutomaticAssetsUploader?.UnregisterCloudEvents(this.m_BranoZoDevice);
                this.m_AutomaticAssetsUploader?.UnregisterCloudConfiguration(this.m_BranoZoDevice);
            }

            m_BranoZoDevice.Disconnect();

            // Cleared before the Disconnected notification, so handlers of that event see the
            // client as stopped.
            m_IsStarted = false;

            if (ProductManager.GetInstance()?.IsFeatureSupported(FeatureNameIds.AltetixAssetsAutomaticUpload) == true)
            {
                this.m_AutomaticAssetsUploader?.ManageCloudConnection(false);
            }

            OnConnectionStatusChanged(CloudConnectionStatus.Disconnected);
            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Info, "CloudClient Stopped");
        }

        /// <summary>
        /// Writes the seven provisioning values and persists them inside a transaction while
        /// holding m_ConfigLock. After the lock is released it sets m_WaitHandle so a waiting
        /// thread re-checks the configuration.
        /// </summary>
        private void SaveClientOptionsConfiguration(string deviceId, string tenantId, string organizationId, string base64CertificateChain, string provSrvConnectionString, string provIdScope, string provGlobalDeviceEndpoint)
        {
            lock (this.m_ConfigLock)
            {
                // If Persist throws, Complete is skipped and the scope is disposed without
                // completing.
                using (var scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    this.m_Configuration["DeviceId"] = deviceId;
                    this.m_Configuration["TenantId"] = tenantId;
                    this.m_Configuration["OrganizationId"] = organizationId;
                    this.m_Configuration["CertificateChain"] = base64CertificateChain;
                    this.m_Configuration["ProvisioningConnectionString"] = provSrvConnectionString;
                    this.m_Configuration["ProvisioningIdScope"] = provIdScope;
                    this.m_Configuration["ProvisioningGlobalDeviceEndpoint"] = provGlobalDeviceEndpoint;
                    this.Persist();

                    scope.Complete();
                }
            }

            // notify the thread that it can check again
            this.m_WaitHandle.Set();
        }

        /// <summary>
        /// Blanks the same seven keys under m_ConfigLock. Unlike SaveClientOptionsConfiguration, it
        /// neither calls Persist nor sets m_WaitHandle.
        /// </summary>
        private void ResetClientOptionsConfiguration()
        {
            lock (this.m_ConfigLock)
            {
                this.m_Configuration["DeviceId"] = "";
                this.m_Configuration["TenantId"] = "";
                this.m_Configuration["OrganizationId"] = "";
                this.m_Configuration["CertificateChain"] = "";
                this.m_Configuration["ProvisioningConnectionString"] = "";
                this.m_Configuration["ProvisioningIdScope"] = "";
                this.m_Configuration["ProvisioningGlobalDeviceEndpoint"] = "";
            }
        }

        /// <summary>
        /// Merges the key=value lines of every matching .plaintext template into one dictionary and
        /// posts them to the local configuration service using a short-lived session token. Only
        /// after an HTTP 200 does it send a second saveparams request. Failures are logged and
        /// never thrown.
        /// </summary>
        private void ApplyConfigurationTemplates(DeviceConfigurationTemplatesV1Desired configTemplates)
        {
            // Folder searched for template files whose names begin with the item id and etag.
            DirectoryInfo configTemplateFolder = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid("CDC4AB22-F97D-4F1F-B804-8D84091FAE32"), true);
            IServiceManager serviceManager = ServiceManager.GetInstance();
            // The web server settings choose the scheme and port. Convert.ToBoolean and
            // Convert.ToInt32 turn null into false and 0, so a missing service manager gives http
            // on port 0.
            bool useHttps = Convert.ToBoolean(serviceManager?.GetPropertyDescriptionValue("webserver.accepthttpsonly", false, false));
            string httpMethod = useHttps ? "https" : "http";
            int envPort = useHttps ?
                Convert.ToInt32(serviceManager?.GetPropertyDescriptionValue("webserver.sslport", false, false)) :
                Convert.ToInt32(serviceManager?.GetPropertyDescriptionValue("webserver.port", false, false));
            // The token lives 15 seconds normally. On the emulator it lives 900 seconds and the
            // ports come from the override settings.
            int sessionTokenTtl = 15;
            string token = "";
            bool applyChanges = false;

            // A key repeated across lines or templates keeps the last value read.
            Dictionary<string, string> sortedConfigItems = new Dictionary<string, string>();

            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                envPort = useHttps ? ConfigurationSettings.GetInstance().OverrideSSLServerPort : ConfigurationSettings.GetInstance().OverrideWebServerPort;
                sessionTokenTtl = 900;
            }

            foreach (DeviceConfigurationTemplatesV1DesiredItem item in configTemplates.Items)
            {
                // Uses the first file whose name starts with "{Id}_{Etag}", so Id "net" and Etag
                // "7" match "net_7.plaintext". An item with no such file is skipped without a log
                // entry.
                FileInfo configTemplateFile = configTemplateFolder.GetFiles().FirstOrDefault(x => x.Name.StartsWith(item.Id + "_" + item.Etag));

                if (configTemplateFile != null)
                {
                    // The extension comparison is case-sensitive, so only the exact ".plaintext"
                    // is read.
                    if (configTemplateFile.Extension == ".plaintext")
                    {
                        foreach (string kvp in File.ReadAllLines(configTemplateFile.FullName))
                        {
                            // Splits at the first '=' only, so "a=b=c" gives key "a" and value
                            // "b=c". A line with no '=', including a blank line, logs a warning
                            // and is skipped.
                            string[] keyValue = kvp.Split(new[] { '=' }, 2);

                            if (keyValue.Length == 2)
                            {
                                sortedConfigItems[keyValue[0]] = keyValue[1];
                            }
                            else
                            {
                                ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Warn, "ApplyConfigurationTemplates: Unable to apply configuration template for item " + item.Id);
                            }
                        }
                    }
                    else
                    {
                        ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Warn, "ApplyConfigurationTemplates: File type is not supported.");
                    }
                }
            }

            try
            {
                // The token expires sessionTokenTtl seconds from now. The finally block releases
                // it whether or not the request succeeds.
                token = m_SessionTokenMgr.Generate(DateTime.UtcNow.AddSeconds(sessionTokenTtl));

                // Apply configuration changes
                HttpWebRequest postRequest = (HttpWebRequest)HttpWebRequest.Create($"{httpMethod}://localhost:{envPort}/services/configuration.ion?action=setparams&format=text");
                postRequest.Method = "POST";
                postRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                postRequest.Headers["X-Internal-Session-Token"] = token;
                // The body is XML even though the content type says plain text.
                postRequest.ContentType = "text/plain";

                StringBuilder configurationUpdates = new StringBuilder();

                // Each pair becomes one "key=value" line of the setparams payload.
                foreach (KeyValuePair<string, string> kv in sortedConfigItems)
                {
                    configurationUpdates.AppendLine(kv.Key + "=" + kv.Value);
                }

                using (Stream stream = postRequest.GetRequestStream())
                {
                    using (var sw = new StreamWriter(stream))
                    {
                        sw.Write($"<configuration.ion><setparams>");
                        // The joined lines pass through ToXml before being placed between the
                        // setparams tags.
                        sw.Write(configurationUpdates.ToString().ToXml());
                        sw.Write("</setparams></configuration.ion>");
                    }
                }

                // GetResponse throws WebException on error statuses, which lands in the catch. The
                // else branch only sees other non-200 replies.
                HttpWebResponse postResponse = (HttpWebResponse)postRequest.GetResponse();

                if (postResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream receiveStream = postResponse.GetResponseStream())
                    {
                        string data = "";

                        using (var sr = new StreamReader(receiveStream))
                        {
                            data = sr.ReadToEnd();
                        }

                        XDocument xml = XDocument.Parse(data);

                        // A stat other than "ok" is only logged. A reply with no ionrsp element
                        // makes First throw, which the catch block logs.
                        if (xml.Descendants("ionrsp").First().Attribute("stat").Value != "ok")
                        {
                            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Warn, "ApplyConfigurationTemplates: Failed to apply configuration template.");
                        }

                        // Any non-empty lines left in the returned setparams text count as
                        // parameters that failed. They are logged but do not stop the save.
                        string[] result = xml.Descendants("setparams").FirstOrDefault()?.Value.Trim().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                        if (result != null && result.Any())
                        {
                            ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Warn, "ApplyConfigurationTemplates: Failed to apply param.");
                        }
                    }

                    // Set on any HTTP 200, even when stat was not "ok" or some params failed.
                    applyChanges = true;
                }
                else
                {
                    ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Warn, "ApplyConfigurationTemplates: Unable to apply configuration template.");
                }
            }
            catch (Exception exception)
            {
                ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Error, $"ApplyConfigurationTemplates error.");
                ms_Logger.Log(TraceModule.IONBranoZo, exception);
            }
            finally
            {
                // The token is released and cleared so the save request gets its own fresh token.
                m_SessionTokenMgr.Release(token);
                token = "";
            }

            if (applyChanges)
            {
                // The save request gets a new token with the same lifetime, counted from now.
                token = m_SessionTokenMgr.Generate(DateTime.UtcNow.AddSeconds(sessionTokenTtl));

                try
                {
                    // Apply configuration changes
                    HttpWebRequest saveRequest = (HttpWebRequest)HttpWebRequest.Create($"{httpMethod}://localhost:{envPort}/services/configuration.ion?action=saveparams");
                    saveRequest.Method = "POST";
                    saveRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    saveRequest.Headers["X-Internal-Session-Token"] = token;

                    // The saveparams POST carries no body. It asks the service to store the values
                    // set by the previous request.
                    HttpWebResponse saveResponse = (HttpWebResponse)saveRequest.GetResponse();

                    if (saveResponse.StatusCode != HttpStatusCode.OK)
                    {
                        ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Warn, "ApplyConfigurationTemplates: Failed to save the device configuration.");
                    }
                }
                catch (Exception exception)
                {
                    ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Error, $"ApplyConfigurationTemplates error.");
                    ms_Logger.Log(TraceModule.IONBranoZo, exception);
                }
                finally
                {
                    m_SessionTokenMgr.Release(token);
                    token = "";
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// Builds one entry per dictionary pair, in enumeration order, and joins them with commas.
        /// A pair whose key prints as X and whose cipher is CipherCCMP_TKIP becomes "X-CCMP+TKIP".
        /// Other cipher values add no suffix, and an empty dictionary gives "".
        /// </summary>
        private static string GetSecurityString(Dictionary<AccessPointSecurityProtocol, AccessPointSecurityCiphers> security)
        {
            // Transform each key/value pair (KeyValuePair) to a string value 
            IEnumerable<string> secs = security.Select(sec =>
            {
                string result = sec.Key.ToString();
                if (sec.Value == AccessPointSecurityCiphers.CipherCCMP_TKIP)
                {
                    result += "-CCMP+TKIP";
                }
                else if (sec.Value == AccessPointSecurityCiphers.CipherCCMP)
                {
                    result += "-CCMP";
                }
                else if (sec.Value == AccessPointSecurityCiphers.CipherTKIP)
                {
                    result += "-TKIP";
                }

                return result;
            });

            // extract values and join with comma
            return string.Join(",", secs);
        }

        /// <summary>
        /// Tests the two flags separately, so any other bits are ignored. Both flags give
        /// "2.4GHZ,5GHZ", and neither gives "Unknown".
        /// </summary>
        private static string GetBandString(AccessPointBands bands)
        {
            bool band24 = (bands & AccessPointBands.Band2_4GHz) == AccessPointBands.Band2_4GHz;
            bool band5 = (bands & AccessPointBands.Band5GHz) == AccessPointBands.Band5GHz;

            if (band24 && band5)
            {
                return "2.4GHZ,5GHZ";
            }
            else if (band24)
            {
                return "2.4GHZ";
            }
            else if (band5)
            {
                return "5GHZ";
            }
            else
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// connectedToInternet matters only when connected is true; (false, true) still yields
        /// "disconnected".
        /// </summary>
        private static string CalcNetworkConnStatus(bool connected, bool connectedToInternet)
        {
            if (connected && connectedToInternet)
            {
                return "internet";
            }
            else if (connected)
            {
                return "local";
            }

            return "disconnected";
        }

        #endregion

        /// <summary>
        /// Retrieves network interface used to connect to Internet, excluding all VPNs.
        /// </summary>
        /// <returns>Returns network interface used to connect to Internet or <code>null</code> if not connected to Internet.</returns>
        public INetworkInterface GetActiveInternetInterface()
        {
            // Returns null unless the cloud connection status is Connected.
            if (m_ConnectionStatus != CloudConnectionStatus.Connected)
            {
                return null;
            }

            // Finds the interface the OS would route through to reach the registration endpoint.
            INetworkInterface activeInternetInterface = GetActiveInternetInterface(RegistrationEndpoint);

            // A VPN interface is replaced by the first non-VPN interface connected to the
            // internet, in list order. If there is none, the result is null.
            if ((activeInternetInterface != null) && activeInternetInterface.IsVpn())
            {
                // skip this particular interface and try first connected to Internet if any
                activeInternetInterface = m_SystemService.GetNetworkInterfaces().FirstOrDefault(ni => !ni.IsVpn() && ni.IsConnectedToInternet);
            }

            return activeInternetInterface;
        }

        /// <summary>
        /// Retrieves network interface used to access remote address.
        /// </summary>
        /// <param name="remoteAddress">Remote address to verify</param>
        /// <returns>Returns network interface used to access remote address or <code>null</code> if remote address is not accessible.</returns>
        private INetworkInterface GetActiveInternetInterface(string remoteAddress)
        {
            // Any failure, such as a malformed URI, a name lookup error or no route, is logged as
            // a warning and returns null.
            try
            {
                // Get network interface by local address
                Uri uri = new Uri(remoteAddress);
                remoteAddress = uri.DnsSafeHost;

                // Connecting a UDP socket sends no packet. It only makes the OS pick a route and
                // local address, so port 53 just serves as a destination for that lookup. Only
                // IPv4 is tried.
                int port = 53;
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.Connect(remoteAddress, port);
                    IPEndPoint localEndPoint = socket.LocalEndPoint as IPEndPoint;
                    // LocalEndPoint can be a non-IP endpoint or null, in which case no interface
                    // can be matched.
                    if (localEndPoint == null)
                        return null;
                    string localIp = localEndPoint.Address.ToString();

                    // Matches by comparing the interface's IPv4 address text with the local
                    // endpoint address. It also requires the interface to be internet-connected,
                    // and returns null if none matches.
                    return m_SystemService.GetNetworkInterfaces().FirstOrDefault(ni => ni.IsConnectedToInternet && ni.IPv4Address.Equals(localIp));
                }
            }
            catch (Exception ex)
            {
                ms_Logger.Log(TraceModule.IONBranoZo, TraceLevel.Warn, $"GetActiveInternetInterface: {ex.Message}");
                return null;
            }
        }
    }
}
