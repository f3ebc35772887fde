/*
 * Handles three cloud commands for the BranoZo device: applying a configuration category,
 * generating and uploading a system information archive, and starting a firmware update. Each
 * handler logs the command and builds a response whose context messages explain the outcome. It
 * turns caught exceptions into error messages and logs the response before returning it. A
 * firmware update first checks that no update is running and that one is allowed. It then probes
 * the https firmware URL with HEAD requests from candidate local IPv4 addresses under one time
 * budget, and the first address that gets 200 drives a background GET streamed into the system
 * upgrade. Firmware requests share a static lock because they rebind the shared service point to a
 * local address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Client.Capabilities.Commands.System.Configuration;
using Ion.Cloud.Client.Capabilities.Commands.System.Maintenance;
using Ion.Cloud.Client.Capabilities.Commands.System.Network;
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Media.Video.Sources;
using Ion.Cloud.Client.Configuration.Network;
using Ion.Cloud.Client.Configuration.Positioning.Static;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Cloud.BranoZo.Config;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;

namespace Ion.Services.Cloud.BranoZo
{
    /// <summary>
    /// Service that handles the communication with the BranoZo.
    /// </summary>
    public partial class BranoZoService : BaseService, IBranoZo, IEventSubscribers, IDisposable, IAssetUploaderDiagnostics
    {
        /// <summary>
        /// Applies one configuration category sent by the cloud. The category must be in the
        /// device's category list, and the payload's runtime type picks the handler. Handlers
        /// report problems by adding context messages, and the object a handler returns is echoed
        /// back as the response Config. Any exception gives an error message with an empty object
        /// as Config.
        /// </summary>
        private SetConfigurationV1Response OnSetConfigurationCommand(SetConfigurationV1CommandPayload payload)
        {
            ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Command: {m_SetConfigurationCmd.CommandName}\n{payload}");
            SetConfigurationV1Response response;
            try
            {
                var success = true;
                // Placeholder echoed when the category is rejected, so the response Config is
                // never null.
                object configuration = new object();
                var configurationCategories = m_BranoZoDevice.GetConfigurationCategoryIdList();
                var contextMessages = new List<IContextMessage>();

                // The comparison is ordinal and case-sensitive, so an id that differs only in
                // letter case is reported as not supported.
                if (configurationCategories.Any(categoryId => string.Equals(categoryId, payload.CategoryId)))
                {
                    switch (payload.Config)
                    {
                        case SystemConfigurationV1 config:
                            configuration = m_SystemConfig.SetConfig(config, contextMessages);
                            break;
                        case SystemMediaVideoSourcesConfigurationV1 sourcesConfig:
                            configuration = m_VideoSourcesConfig.SetConfig(sourcesConfig, contextMessages);
                            break;
                        case SystemNetworkConfigurationV1 networkConfig:
                            configuration = m_NetworkConfig.SetConfig(networkConfig, contextMessages);
                            break;
                        // The positioning payload's content is not read; the returned config comes
                        // from SetPositioningStaticConfigV1 alone.
                        case SystemPositioningStaticConfigurationV1 _:
                            configuration = SetPositioningStaticConfigV1();
                            break;
                        default:
                            success = false;
                            contextMessages.Add(new SetConfigurationV1CategoryNotSupportedMessage());
                            break;
                    }

                    // Success depends on the handler adding no messages. Any message, including
                    // the not-supported one from the default case, makes the result a failure, and
                    // only a run with no messages gets the success message.
                    if (contextMessages.Count == 0)
                    {
                        contextMessages.Add(new SetConfigurationV1SuccessMessage());
                    }
                    else
                    {
                        success = false;
                    }
                }
                else
                {
                    success = false;
                    contextMessages.Add(new SetConfigurationV1CategoryNotSupportedMessage());
                }

                response = new SetConfigurationV1Response
                {
                    IsSuccess = success,
                    Messages = contextMessages,
                    Payload =
                    {
                        CategoryId = payload.CategoryId,
                        Config = configuration
                    }
                };
            }
            catch
            {
                response = new SetConfigurationV1Response
                {
                    IsSuccess = false,
                    Messages = new List<IContextMessage>
                    {
                        new SetConfigurationV1ErrorMessage()
                    },
                    Payload =
                    {
                        CategoryId = payload.CategoryId,
                        Config = new object()
                    }
                };
            }
            ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Response:\n{response}");
            return response;
        }

        /// <summary>
        /// Builds a system information archive and uploads it through the device. The response
        /// starts as success with an empty FilePath. The early exits for a run already in progress
        /// or a cellular plan that forbids it keep IsSuccess true and only set the message.
        /// </summary>
        private GetSystemInformationV1Response OnGetSysInfoCommand(GetSystemInformationV1CommandPayload payload)
        {
            ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Command: {m_GetSysInfoCmd.CommandName}\n{payload}");
            var response = new GetSystemInformationV1Response
            {
                IsSuccess = true,
                Payload = new GetSystemInformationV1ResponsePayload
                {
                    FilePath = ""
                }
            };

            if (m_SystemService.GenerateSysinfoInProgress())
            {
                response.Messages = new List<IContextMessage>
                {
                    new GetSystemInfoV1AlreadyInProgressMessage()
                };

                ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Response:\n{response}");

                return response;
            }

            // With no current data plan the null-conditional yields null, and null == false is
            // false, so the command goes on. Only a plan that returns false blocks it.
            if (CellularDataPlan.Current?.IsAllowedSysInfo() == false)
            {
                response.Messages = new List<IContextMessage>
                {
                    new GetSystemInfoV1NotAllowedOverCellularMessage()
                };

                ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Response:\n{response}");

                return response;
            }

            try
            {
                string sysinfo = null;

                // Limiting the sysinfo call to the critical logs not to overload the system
                var options = new List<string> { "0:0" };
                // The output folder sits under the common private data store. Old files are
                // deleted first, so the folder holds only the archive from this run.
                var sysinfoPath = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(Ion.Framework.Constants.CommonStoreId), true).FullName, "sysinfo");
                var files = Directory.Exists(sysinfoPath) ? Directory.GetFiles(sysinfoPath) : null;
                if (files != null && files.Any())
                {
                    foreach (var file in files)
                    {
                        File.Delete(file);
                    }
                }

                // Returns the generated file path. Null or empty means generation failed, which
                // gives the failed message rather than an exception.
                sysinfo = m_SystemService.GenerateSysinfo(options, null, null, true, sysinfoPath);

                if (sysinfo != null && sysinfo != string.Empty)
                {
                    using (Stream FileStream = new FileStream(sysinfo, FileMode.Open))
                    {
                        // An empty SasUri is passed to UploadFile as null, and the device decides
                        // what to do in that case.
                        Uri sasUri = String.IsNullOrEmpty(payload.SasUri) ? null : new Uri(payload.SasUri);
                        bool success = m_BranoZoDevice.UploadFile(FileStream, sasUri);

                        if (success)
                        {
                            response.IsSuccess = true;
                            // On success FilePath echoes the upload URI, or stays empty when none
                            // was given. On failure it is set only when a URI exists.
                            response.Payload.FilePath = sasUri?.ToString() ?? string.Empty;
                            response.Messages = new List<IContextMessage>
                            {
                                new GetSystemInfoV1SuccessMessage()
                            };
                        }
                        else
                        {
                            response.IsSuccess = false;
                            if (sasUri != null)
                            {
                                response.Payload.FilePath = sasUri.ToString();
                            }
                            response.Messages = new List<IContextMessage>
                            {
                                new GetSystemInfoV1UploadFailedMessage()
                            };
                        }
                    }

                }
                else
                {
                    response.IsSuccess = false;
                    response.Messages = new List<IContextMessage>
                    {
                        new GetSystemInfoV1FailedMessage()
                    };
                }
            }
            catch
            {
                // Any exception gives an internal error message, including file IO errors or a
                // SasUri that the Uri constructor rejects.
                response.IsSuccess = false;
                response.Messages = new List<IContextMessage>
                {
                    new GetSystemInfoV1InternalErrorMessage()
                };
            }
            ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Response:\n{response}");
            return response;
        }

        /// <summary>
        /// Starts a firmware update and answers before the update finishes. The checks run in
        /// order: an update already running, an upgrade not allowed, then whether the firmware URL
        /// can be reached. The download task starts and IsSuccess is set only when a local address
        /// reaches the file, and the outcome of download and install is only logged.
        /// </summary>
        private UpdateFirmwareV1Response OnUpdateFirmwareCommand(UpdateFirmwareV1CommandPayload payload)
        {
            ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Command: {m_UpdatefirmwareCmd.CommandName}\n{payload}");
            // IsSuccess starts false, so every early return and catch reports failure. The task
            // stored by an earlier command stays incomplete until its download and install end,
            // which blocks a second start.
            var response = new UpdateFirmwareV1Response { IsSuccess = false };

            // Ensure no update is running.
            if (m_SystemService.FirmwareUpgradeInProgress() || !m_DownloadAndInstallFirmwareTask.IsCompleted)
            {
                response.Messages = new List<IContextMessage>
                {
                    new UpdateFirmwareV1UpdateAlreadyInProgressMessage()
                };
                ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Response:\n{response}");
                return response;
            }

            // Ensure firmware upgrade allowed.
            if (!m_SystemService.IsFirmwareUpgradeAllowed())
            {
                // When the upgrade is not allowed and no cellular restriction explains it, the low
                // battery message is reported for any other reason.
                if (CellularDataPlan.Current != null && !CellularDataPlan.Current.IsAllowedFirmwareUpdate())
                {
                    response.Messages = new List<IContextMessage>
                    {
                        new UpdateFirmwareV1UpdateNotAllowedOverCellularMessage()
                    };
                }
                else
                {
                    response.Messages = new List<IContextMessage>
                    {
                        new UpdateFirmwareV1LowBatteryMessage()
                    };
                }
                ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Response:\n{response}");
                return response;
            }

            // Download and install the firmware.
            try
            {
                // Blocks while probing candidates, up to the shared timeout budget. Returns false
                // for a non-https URL or an HTTP reply other than 200. Throws WebException when no
                // candidate gets any reply, which maps to the cannot-download message.
                if (!TryFindAddressReachingFirmware(payload.FirmwarePath, out var addressReachingFirmware))
                {
                    response.Messages = new List<IContextMessage>
                    {
                        new UpdateFirmwareV1NotFoundMessage
                        {
                            MessageParameters = new UpdateFirmwareV1NotFoundMessageParams
                            {
                                FirmwarePath = payload.FirmwarePath
                            }
                        }
                    };
                }
                else
                {
                    response.IsSuccess = true;
                    response.Messages = new List<IContextMessage>
                    {
                        new UpdateFirmwareV1StartedMessage()
                    };

                    // Not awaited; the task is kept in the field so later commands see it as
                    // running. DownloadAndInstallFirmwareAsync catches every exception, so the
                    // task does not end faulted.
                    m_DownloadAndInstallFirmwareTask = DownloadAndInstallFirmwareAsync(payload, addressReachingFirmware);
                }
            }
            catch (WebException)
            {
                response.Messages = new List<IContextMessage>
                {
                    new UpdateFirmwareV1CannotDownloadMessage
                    {
                        MessageParameters = new UpdateFirmwareV1CannotDownloadMessageParams
                        {
                            FirmwarePath = payload.FirmwarePath
                        }
                    }
                };
            }
            catch
            {
                response.Messages = new List<IContextMessage>
                {
                    new UpdateFirmwareV1InternalErrorMessage()
                };
            }
            ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Info, $"Cloud Response:\n{response}");
            return response;
        }

        /// <summary>
        /// Downloads with GET from the address chosen by probing and streams the body straight into
        /// the system upgrade, with no cancellation. The file name is the last path segment,
        /// because LocalPath leaves out the query; a path /fw/image.bin followed by a query gives
        /// image.bin.
        /// </summary>
        private async Task DownloadAndInstallFirmwareAsync(UpdateFirmwareV1CommandPayload payload, IPAddress localAddress)
        {
            try
            {
                var firwareUri = new Uri(payload.FirmwarePath);
                var fileName = Path.GetFileName(firwareUri.LocalPath);
                // The request lock and abort timer are released once headers arrive, so reading
                // the body is no longer limited by that timer.
                using (var response = await GetFirmwareResponseAsync(firwareUri, WebRequestMethods.Http.Get, localAddress, ms_BranoZoThreadTimeout))
                {
                    // HttpWebResponse reports -1 when the server sends no Content-Length. That
                    // becomes null, so the upgrade treats the size as unknown.
                    long? contentLength = response.ContentLength >= 0 ? response.ContentLength : null;
                    using (var stream = response.GetResponseStream())
                    {
                        await m_SystemService.FirmwareUpgradeAsync(stream, fileName, contentLength, default(CancellationToken));
                    }
                }
            }
            catch (WebException we)
            {
                // Disposing the attached response frees its connection. Failures in this method
                // are only logged, never rethrown.
                we.Response?.Dispose();
                ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Warning, $"Cloud: Failed to download the firmware file. Exception : {we}");
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException)
            {
                ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Warning, $"Cloud: Failed to download the firmware file. Exception : {e}");
            }
            catch (Exception e)
            {
                ms_Logger.Log(TraceModule.BRANOZO, TraceLevel.Warning, $"Cloud: Failed to install the firmware file. Exception : {e}");
            }
        }

        /// <summary>
        /// Accepts only absolute https URIs. An http address or a relative path fails, and the
        /// command then reports the firmware as not found.
        /// </summary>
        private static bool IsValidUri(string uri)
        {
            Uri myUri;
            return Uri.TryCreate(uri, UriKind.Absolute, out myUri) && myUri.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Returns true with the first local address that gets 200 for a HEAD request. An HTTP
        /// error reply ends the search with false at once, because the server did answer. Only
        /// failures with no response, such as DNS, connect or timeout errors, move on to the next
        /// candidate. Throws when the list is empty or every candidate fails that way.
        /// </summary>
        private bool TryFindAddressReachingFirmware(string uri, out IPAddress selectedLocalAddress)
        {
            selectedLocalAddress = null;
            if (!IsValidUri(uri))
            {
                return false;
            }

            var firmwareUri = new Uri(uri);

            // Order source addresses from preferred route first. If that route has no DNS/TCP/HTTP
            // reachability, retry with another internet-connected interface before giving up.
            var candidateAddresses = GetFirmwareInterfaceCandidates(uri).ToList();
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            for (var i = 0; i < candidateAddresses.Count; i++)
            {
                var candidateAddress = candidateAddresses[i];
                var remainingCandidates = candidateAddresses.Count - i;
                // The ms_BranoZoThreadTimeout budget is shared, and each candidate gets an equal
                // part of what is left. With 30000 ms and three candidates, the first gets 10000;
                // if it fails after 1000 ms, the second gets 29000 / 2 = 14500. Math.Max keeps
                // each timeout at least 1 ms once the budget is spent.
                var remainingTimeout = Math.Max(1, ms_BranoZoThreadTimeout - (int)stopwatch.ElapsedMilliseconds);
                var candidateTimeout = Math.Max(1, remainingTimeout / remainingCandidates);
                try
                {
                    if (CanReachFirmware(firmwareUri, candidateAddress, candidateTimeout))
                    {
                        selectedLocalAddress = candidateAddress;
                        return true;
                    }
                    return false;
                }
                catch (WebException we) when (we.Response == null)
                {
                    continue;
                }
            }

            throw new WebException("No connected network could reach the firmware file.", WebExceptionStatus.ConnectFailure);
        }

        private IEnumerable<IPAddress> GetFirmwareInterfaceCandidates(string uri)
        {
            // If the preferred interface also appears in the system list, Distinct on the
            // addresses keeps it from being probed twice.
            var preferredInterface = GetActiveInternetInterface(uri);
            return new[] { preferredInterface }
                .Concat(m_SystemService.GetNetworkInterfaces())
                .Where(networkInterface => networkInterface != null && networkInterface.Enabled && networkInterface.IsConnectedToInternet && !networkInterface.IsVpn())
                .Select(networkInterface =>
                {
                    IPAddress.TryParse(networkInterface.IPv4Address, out var address);
                    return address;
                })
                .Where(address => address != null && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !IPAddress.Any.Equals(address) && !IPAddress.Loopback.Equals(address))
                .Distinct();
        }

        /// <summary>
        /// HEAD probe that returns true only for 200. A WebException that carries an HTTP response,
        /// such as a 404, is disposed and gives false. One without a response propagates, so the
        /// caller tries the next address. Blocking on the task works because the awaits inside use
        /// ConfigureAwait(false) and need no captured context.
        /// </summary>
        private static bool CanReachFirmware(Uri firmwareUri, IPAddress localAddress, int timeout)
        {
            try
            {
                using (var response = GetFirmwareResponseAsync(firmwareUri, WebRequestMethods.Http.Head, localAddress, timeout).GetAwaiter().GetResult())
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (WebException we) when (we.Response is HttpWebResponse response)
            {
                response.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Sends one request whose connection is bound to the given local address.
        /// ms_FirmwareRequestLock serializes all firmware requests because the binding delegate is
        /// set on the ServicePoint, which requests to the same host share. The previous delegate is
        /// restored before the lock is released.
        /// </summary>
        private static async Task<HttpWebResponse> GetFirmwareResponseAsync(Uri uri, string method, IPAddress localAddress, int timeout)
        {
            await ms_FirmwareRequestLock.WaitAsync().ConfigureAwait(false);
            var request = CreateFirmwareRequest(uri, method, timeout);
            var previousBinding = request.ServicePoint.BindIPEndPointDelegate;
            try
            {
                // Port 0 lets the OS pick any free local port while fixing the source address.
                request.ServicePoint.BindIPEndPointDelegate = (servicePoint, remoteEndPoint, retryCount) => new IPEndPoint(localAddress, 0);
                // The timer aborts the request after timeout ms. Its registration is disposed once
                // headers arrive, so it never aborts the body download.
                using (var timeoutSource = new CancellationTokenSource(timeout))
                using (timeoutSource.Token.Register(request.Abort))
                {
                    try
                    {
                        return (HttpWebResponse)await request.GetResponseAsync().ConfigureAwait(false);
                    }
                    catch (WebException we) when (timeoutSource.IsCancellationRequested)
                    {
                        // An abort surfaces as a WebException. It is rethrown as a Timeout
                        // WebException with no response, which TryFindAddressReachingFirmware
                        // treats like a connect failure and moves to the next candidate.
                        we.Response?.Dispose();
                        throw new WebException("The firmware request timed out.", we, WebExceptionStatus.Timeout, null);
                    }
                }
            }
            finally
            {
                request.ServicePoint.BindIPEndPointDelegate = previousBinding;
                ms_FirmwareRequestLock.Release();
            }
        }

        /// <summary>
        /// KeepAlive false stops a pooled connection from being reused, because the bind delegate
        /// runs only when a new connection opens. Timeout covers getting the response, and
        /// ReadWriteTimeout covers stream reads and writes.
        /// </summary>
        private static HttpWebRequest CreateFirmwareRequest(Uri uri, string method, int timeout)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.KeepAlive = false;
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            return request;
        }
    }
}
