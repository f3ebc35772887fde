/*
 * Keeps the catalogue of video sources that the unit exposes to the cloud client, and the live and
 * playback RTC sessions opened on them. It also handles the commands to add, edit, delete and
 * discover cameras. Initialize fetches the video input, playback and device manager services from
 * the ServiceManager and calls UpdateVideoInput, which rebuilds m_VideoInfoDictionary; session
 * creation, preview images, updates and deletes all look sources up in that dictionary, so device
 * changes become visible only after it is rebuilt. Camera discovery uses a lazily created
 * UnitDiscovery whose callbacks fill m_DiscoveryDictionary under m_LockDiscovery, while
 * DiscoverCameraProfiles queries one camera and narrows its profiles through three successive
 * filters. The recorded timeline query reads clip ranges through VideoClipRangeBuilder and caps
 * each reply at MAX_CLIPS_PER_MESSAGE entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using Ion.Framework;
using Ion.Cloud.Client.VideoServer;
using System.Text;
using Ion.Framework.Service;
using Ion.Cloud.Client.VideoServer.Interfaces;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;
using Ion.Services.Media;
using Ion.Services.Core.Cellular;
using Ion.Framework.UnitDiscovery;
using Ion.Framework.Core;
using System.Collections.Concurrent;
using Ion.Cloud.Client.Capabilities.Commands.System.Onvif;
using Ion.Framework.Helpers;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback;
using System.Security.Cryptography;

namespace Ion.Services.Cloud.BranoZo
{
    public class VideoServer : IVideoServer
    {
        #region Public methods
        public IEnumerable<VideoSourceV1> VideoSources
        {
            // Returns a new list on each call, so callers hold a snapshot that a later replacement
            // of the dictionary by UpdateVideoInput does not change.
            get { return m_VideoInfoDictionary.Values.Select(v => v.VideoSource).ToList(); }
        }
        #endregion

        #region Internal methods
        internal void Initialize(BranoZoVideoServer branoZoVideoServer)
        {
            m_SvcMgr = ServiceManager.GetInstance();
            m_VideoInputManagerService = (IVideoInputManager)m_SvcMgr.GetService("VideoInputManagerService");
            m_VideoPlaybackService = (IVideoPlaybackService)m_SvcMgr.GetService("VideoPlaybackService");
            m_DeviceManagerService = (IDeviceManager)m_SvcMgr.GetService("DeviceManagerService");
            m_BranoZoVideoServer = branoZoVideoServer;

            // Without the video input manager the source dictionary stays empty, so every lookup
            // by id fails until UpdateVideoInput runs again.
            if (m_VideoInputManagerService != null)
            {
                UpdateVideoInput();
            }
        }

        /// <summary>
        /// Rebuilds the source catalogue from scratch and swaps it in whole, so readers never see a
        /// half-built dictionary. Device entries are keyed by device id and USB inputs by component
        /// name; a repeated key makes Dictionary.Add throw before the swap, which leaves the old
        /// catalogue in place.
        /// </summary>
        public void UpdateVideoInput()
        {
            var videoSources = new Dictionary<string, VideoSourceInfo>();
            var videoInputList = m_VideoInputManagerService?.VideoInputList;
            // If the input list is unavailable, the catalogue becomes empty, external devices
            // included, because device entries are built only inside this branch.
            if (videoInputList != null)
            {
                if (m_DeviceManagerService != null)
                {
                    //Capture external RTSP cameras
                    foreach (var device in m_DeviceManagerService.DeviceList)
                    {
                        var id = device.Id.ToString();
                        // A device is matched to its video input by a BoardId equal to the device
                        // id. The device is still listed when no input matches, and its entry then
                        // gets a null input.
                        var videoInput = videoInputList.FirstOrDefault(vi => vi.BoardId == device.Id);
                        // Only the first playback input reported for the device is used.
                        var videoPlayback = m_VideoPlaybackService?.GetVideoPlaybackInputs(device.Id)?.FirstOrDefault();
                        videoSources.Add(id, new VideoSourceInfo(id, videoInput, videoPlayback, device));
                    }
                }

                //Capture USB cameras
                foreach (var videoInput in videoInputList)
                {
                    // Inputs with a BoardId of 100 or more are not listed on their own; they
                    // appear only through a matching device entry above.
                    if (videoInput.BoardId < 100)
                    {
                        var id = videoInput.ComponentName;
                        // The playback input name is derived from the input id; for example, input
                        // id 2 gives "videoplayback_2".
                        var videoPlayback = m_VideoPlaybackService?.GetVideoPlaybackInput("videoplayback_" + videoInput.VideoInputId);
                        videoSources.Add(id, new VideoSourceInfo(id, videoInput, videoPlayback, null));
                    }
                }
            }

            m_VideoInfoDictionary = videoSources;

            // Runs after the swap, so it checks the new catalogue: a source that has lost its
            // playback input has its open playback sessions closed. The call blocks on the
            // asynchronous close. Sessions of sources that vanished from the catalogue entirely
            // are not touched by this loop.
            foreach (var videoInfo in m_VideoInfoDictionary.Values)
            {
                // clear stale devices
                if (videoInfo.VideoPlayback == null)
                {
                    if (m_PlaybackRtcSessionDictionary.Values.Any(vp => vp.VideoSourceId == videoInfo.VideoSourceId))
                    {
                        m_BranoZoVideoServer.ClosePlaybackRtcSessions(videoInfo.VideoSourceId).GetAwaiter().GetResult();
                    }
                }
            }
        }

        /// <summary>
        /// The order of the checks decides which exception the caller sees: data plan, unknown
        /// source, disabled source, unknown profile, then an already open session. The session key
        /// joins the source and profile ids with no separator; for example, "cam1" and "h264_1"
        /// give "cam1h264_1". This allows only one live session per source and profile pair.
        /// </summary>
        public ILiveRtcSession CreateLiveRtcSession(string videoSourceId, string profileId)
        {
            var id = videoSourceId + profileId;

            // The data plan check applies only when a cellular plan is present; without one,
            // streaming is not restricted here.
            if (CellularDataPlan.Current != null)
            {
                if (!CellularDataPlan.Current.IsAllowedAudioVideoStreaming())
                {
                    throw new VideoServerFailedException();
                }
            }

            // Get video source info
            if (!m_VideoInfoDictionary.TryGetValue(videoSourceId, out var videoInfo))
            {
                throw new InvalidVideoSourceException();
            }

            if (!videoInfo.VideoSource.Enabled)
            {
                throw new VideoSourceDisabledException();
            }

            // Get video profile
            if (!videoInfo.VideoProfileDictionary.TryGetValue(profileId, out var profile))
            {
                throw new InvalidVideoProfileException();
            }

            // Check concurrency
            if (m_LiveRtcSessionDictionary.ContainsKey(id))
            {
                throw new TooManyStreamsException();
            }
            var session = new LiveRtcSession(id, profile);
            m_LiveRtcSessionDictionary.Add(id, session);
            return session;
        }

        /// <summary>
        /// Registers a session bound to an internal stream id and a media type, with none of the
        /// checks of the other overload. Dictionary.Add throws ArgumentException if the same source
        /// and profile key is already open.
        /// </summary>
        public ILiveRtcSession CreateLiveRtcSession(string videoSourceId, string profileId, uint internalStreamId, int mediaType)            
        {
            var id = videoSourceId + profileId;
            var session = new LiveRtcSession(id, internalStreamId, mediaType);
            m_LiveRtcSessionDictionary.Add(id, session);
            return session;
        }

        /// <summary>
        /// Playback sessions are keyed by the caller's sessionId rather than by the source, so one
        /// source can serve several playback sessions, while a reused sessionId is refused.
        /// </summary>
        public IPlaybackRtcSession CreatePlaybackRtcSession(string sessionId, string videoSourceId, DateTime startTimeUtc)
        {
            // Get video source info
            if (!m_VideoInfoDictionary.TryGetValue(videoSourceId, out var videoInfo))
            {
                throw new InvalidVideoSourceException();
            }

            // Check that the video source is enabled
            if (!videoInfo.VideoSource.Enabled)
            {
                throw new VideoSourceDisabledException();
            }

            // Check concurrency
            if (m_PlaybackRtcSessionDictionary.ContainsKey(sessionId))
            {
                throw new VideoServerFailedException();
            }

            // Check that the video source provides a playback video input
            IVideoPlaybackInput videoPlayback = videoInfo.VideoPlayback ?? throw new NoPlaybackVideoException();

            var session = new PlaybackRtcSession(sessionId, videoSourceId, videoPlayback, startTimeUtc);
            m_PlaybackRtcSessionDictionary.Add(sessionId, session);
            return session;
        }

        /// <summary>
        /// Returns the existing session unchanged when sessionId is already known, ignoring
        /// internalStreamId; a session is created only for a new id.
        /// </summary>
        public IPlaybackRtcSession CreatePlaybackRtcSession(string sessionId, uint internalStreamId)
        {
            // Get existing session
            if (!m_PlaybackRtcSessionDictionary.TryGetValue(sessionId, out var session))
            {
                session = new PlaybackRtcSession(sessionId, internalStreamId);
                m_PlaybackRtcSessionDictionary.Add(sessionId, session);
            }            
            return session;
        }

        /// <summary>
        /// Sessions of any other implementing type are ignored. Removal happens before Dispose, so
        /// the key is free again even if Dispose throws.
        /// </summary>
        public void DeleteLiveRtcSession(ILiveRtcSession session)
        {
            if (session is LiveRtcSession liveSession)
            {
                m_LiveRtcSessionDictionary.Remove(liveSession.SessionId);
                liveSession.Dispose();
            }
        }

        /// <summary>
        /// Follows the same pattern as DeleteLiveRtcSession, for playback sessions.
        /// </summary>
        public void DeletePlaybackRtcSession(IPlaybackRtcSession session)
        {
            if (session is PlaybackRtcSession playbackSession)
            {
                m_PlaybackRtcSessionDictionary.Remove(playbackSession.SessionId);
                playbackSession.Dispose();
            }
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown or disabled source, or one without a
        /// video input, so callers must treat null as "no image".
        /// </summary>
        public byte[] GetVideoPreviewImage(string videoSourceId)
        {
            byte[] image = null;

            if (m_VideoInfoDictionary.TryGetValue(videoSourceId, out var videoInfo) && videoInfo.VideoSource.Enabled)
            {
                image = videoInfo.VideoInput?.RequestJpeg();
            }

            return image;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Dispatches by id: an empty id means a new source, and the id of a device-backed source
        /// means an update. Ids of USB inputs have no Device and are rejected like unknown ids, so
        /// they cannot be edited here. Returns the new device id on add, or the given id on update.
        /// </summary>
        internal string AddOrUpdateVideoSource(AddOrUpdateVideoSourceV2CommandPayload payload)
        {
            var videoSourceId = payload.VideoSource.VideoSourceId;
            if (payload.OnvifCamera != null && payload.RtspCamera != null)
            {
                //Should provide only one camera type but no both
                throw new VideoSourceConflictException();
            }
            if (string.IsNullOrEmpty(videoSourceId)) // New video source
            {
                videoSourceId = AddVideoSource(payload);
            }
            else if (m_VideoInfoDictionary.TryGetValue(videoSourceId, out var videoInfo) && videoInfo.Device != null) // Update video source
            {
                UpdateVideoSource(payload, videoInfo.Device);
            }
            else
            {
                throw new InvalidVideoSourceException();
            }

            return videoSourceId;
        }
        /// <summary>
        /// Writes only the fields present in the payload, as device properties named after
        /// device.ToString() plus a suffix such as ".name"; absent fields are not sent. Host and
        /// transport are checked before anything is written, so a bad value fails with nothing
        /// changed.
        /// </summary>
        private void UpdateVideoSource(AddOrUpdateVideoSourceV2CommandPayload payload, IDevice device)
        {
            if(payload != null)
            {
                var camera = payload.OnvifCamera;

                //Validation only available for ONVIF type cameras
                if(camera?.Host != null)
                {
                    if (!IsValidHost(payload.OnvifCamera.Host))
                    {
                        throw new VideoServerFailedException();
                    }
                }
                // Transport is parsed ignoring case. Below it is stored under its enum name, so
                // the stored spelling follows the enum and not the payload.
                if (camera?.CameraProfile?.Transport != null)
                {
                    if (!Enum.TryParse<DeviceTransport>(camera.CameraProfile.Transport, true, out var transport))
                    {
                        throw new VideoServerFailedException();
                    }
                }
            }

            var deviceId = device.ToString();

            var prop = new List<PropertyDescription>();
            if (payload.VideoSource.DisplayName != null)
            {
                prop.Add(new PropertyDescription("Name", $"{deviceId}.name", AttributeStatus.unknown) { Value = payload.VideoSource.DisplayName });
            }
            if (payload.VideoSource.Description != null)
            {
                prop.Add(new PropertyDescription("Description", $"{deviceId}.description", AttributeStatus.unknown) { Value = payload.VideoSource.Description });
            }
            if (payload?.OnvifCamera != null)
            {
                if (payload.OnvifCamera.Host != null)
                {
                    prop.Add(new PropertyDescription("Host", $"{deviceId}.host", AttributeStatus.unknown) { Value = payload.OnvifCamera.Host });
                }
                if (payload.OnvifCamera.Port != null)
                {
                    // Port is nullable, so the unwrapped value is stored.
                    prop.Add(new PropertyDescription("HttpPort", $"{deviceId}.port", AttributeStatus.unknown) { Value = payload.OnvifCamera.Port.Value });
                }
                if (payload.OnvifCamera.Username != null)
                {
                    prop.Add(new PropertyDescription("Username", $"{deviceId}.username", AttributeStatus.unknown) { Value = payload.OnvifCamera.Username });
                }
                if (payload.OnvifCamera.Password != null)
                {
                    prop.Add(new PropertyDescription("Password", $"{deviceId}.password", AttributeStatus.unknown) { Value = payload.OnvifCamera.Password });
                }
                if (payload.OnvifCamera.Secured != null)
                {
                    prop.Add(new PropertyDescription("Secured", $"{deviceId}.secured", AttributeStatus.unknown) { Value = payload.OnvifCamera.Secured });
                }
                if (payload.OnvifCamera.CameraProfile?.ProfileId != null)
                {
                    prop.Add(new PropertyDescription("ProfileToken", $"{deviceId}.profiletoken", AttributeStatus.unknown) { Value = payload.OnvifCamera.CameraProfile.ProfileId });
                }
                if (payload.OnvifCamera.CameraProfile?.Transport != null && Enum.TryParse<DeviceTransport>(payload.OnvifCamera.CameraProfile.Transport, true, out var transport))
                {
                    prop.Add(new PropertyDescription("Transport", $"{deviceId}.transport", AttributeStatus.unknown) { Value = transport.ToString() }); ;
                }
            }

            // The device manager must also implement IService, which provides SetProperties and
            // SaveProperties; otherwise the update fails before any property is set.
            if (!(m_DeviceManagerService is IService devicemgr))
            {
                throw new VideoServerFailedException();
            }
            var resultProp = devicemgr.SetProperties(prop);
            // Properties are saved before their statuses are examined, so a partly accepted update
            // is persisted and is then still reported as a failure.
            devicemgr.SaveProperties();
            if (resultProp.Any(r => r.Status != AttributeStatus.ok))
            {
                throw new VideoServerFailedException();
            }
        }

        private bool IsValidHost(string host)
        {
            var hostType = Uri.CheckHostName(host);
            return hostType == UriHostNameType.Dns || hostType == UriHostNameType.IPv4;
        }

        /// <summary>
        /// All checks run before any registration: at least one camera type, a non-null display
        /// name of at most 256 characters, a non-null description of at most 512 characters, then
        /// the camera fields. Returns null if the device manager returns no device.
        /// </summary>
        private string AddVideoSource(AddOrUpdateVideoSourceV2CommandPayload payload)
        {
            string videoSourceId = null;

            if (payload.OnvifCamera == null && payload.RtspCamera == null)
            {
                throw new VideoServerFailedException();
            }

            if (payload.VideoSource.DisplayName == null || payload.VideoSource.DisplayName.Length > MAX_DISPLAY_NAME_LENGTH)
            {
                throw new VideoServerFailedException();
            }

            if (payload.VideoSource.Description == null || payload.VideoSource.Description.Length > MAX_DESCRIPTION_LENGTH)
            {
                throw new VideoServerFailedException();
            }

            // A payload with both camera types has already been refused by AddOrUpdateVideoSource,
            // so only one of these branches applies.
            if (payload.OnvifCamera != null)
            {
                ValidateOnvifCamera(payload.OnvifCamera);
            }
            else if (payload.RtspCamera != null)
            {
                ValidateRtspCamera(payload.RtspCamera);
            }

            IDevice device = RegisterDevice(payload, payload.VideoSource.DisplayName, payload.VideoSource.Description);
            if (device != null)
            {
                videoSourceId = device.Id.ToString();
            }            

            return videoSourceId;
        }

        /// <summary>
        /// Relies on ValidateOnvifCamera having checked Port, Transport and ProfileId, since
        /// Port.Value and Enum.Parse would throw on missing values. Known failures from the device
        /// manager are translated into typed exceptions by exact message or error code; any other
        /// exception propagates unchanged.
        /// </summary>
        private IDevice RegisterDevice(AddOrUpdateVideoSourceV2CommandPayload payload, string name, string description)
        {
            try
            {
                if (payload.OnvifCamera != null)
                {
                    var deviceTransport = (DeviceTransport)Enum.Parse(typeof(DeviceTransport), payload.OnvifCamera.CameraProfile.Transport, true);
                    // A null Secured would become false here, though validation already requires a
                    // value.
                    return m_DeviceManagerService.RegisterOnvifDevice(name, description, payload.OnvifCamera.Host, payload.OnvifCamera.Port.Value,
                        payload.OnvifCamera.Username, payload.OnvifCamera.Password, payload.OnvifCamera.CameraProfile.ProfileId, deviceTransport, payload.OnvifCamera.Secured.GetValueOrDefault());
                }
                else
                {
                    // RTSP cameras go through the generic registration with only the URL and
                    // credentials.
                    return m_DeviceManagerService.RegisterGenericDevice(name, description, payload.RtspCamera.Url, payload.RtspCamera.Username, payload.RtspCamera.Password);
                }
            }
            catch (InvalidOperationException ex) when (ex.Message == "E_GENERIC_RTSP_INVALID_CREDENTIALS")
            {
                throw new RtspInvalidCredentialsException();
            }
            catch (InvalidOperationException ex) when (ex.Message == "E_GENERIC_RTSP_INVALID_URI")
            {
                throw new RtspInvalidUriException();
            }
            catch (InvalidOperationException ex) when (ex.Message == "E_GENERIC_RTSP_UNSUPPORTED_CODEC")
            {
                throw new RtspUnsupportedCodecException();
            }
            catch (InvalidOperationException ex) when (ex.Message == "E_GENERIC_RTSP_STREAMING_ERROR")
            {
                // A streaming error has no dedicated exception type and is reported as a general
                // failure.
                throw new VideoServerFailedException();
            }
            catch (InvalidOperationException ex) when (ex.Message == "E_GENERIC_RTSP_CONNECTION_ERROR")
            {
                throw new RtspEndpointNotReachableException();
            }
            catch (IonException ex) when(ex.ErrorCode == "E_MAX_DEVICE_LIMIT_REACHED")
            {
                throw new TooManyVideoSourcesException();
            }
        }

        /// <summary>
        /// Requires every ONVIF field. Each missing or invalid field raises the same
        /// VideoServerFailedException, so callers cannot tell which field failed.
        /// </summary>
        private void ValidateOnvifCamera(AddOrUpdateVideoSourceV2OnvifCamera camera)
        {
            if (camera.Host == null || !IsValidHost(camera.Host))
            {
                throw new VideoServerFailedException();
            }

            if (camera.Port == null)
            {
                throw new VideoServerFailedException();
            }

            if (camera.Username == null)
            {
                throw new VideoServerFailedException();
            }

            if (camera.Password == null)
            {
                throw new VideoServerFailedException();
            }

            if (camera.Secured == null)
            {
                throw new VideoServerFailedException();
            }

            if (camera.CameraProfile?.ProfileId == null)
            {
                throw new VideoServerFailedException();
            }

            // The parsed value is discarded, because only parseability matters here;
            // RegisterDevice parses the string again.
            if (!Enum.TryParse<DeviceTransport>(camera.CameraProfile.Transport, true, out var transport))
            {
                throw new VideoServerFailedException();
            }
        }

        /// <summary>
        /// The URL is checked only for null. Its format is judged by the device manager, whose
        /// failure messages RegisterDevice maps to RtspInvalidUriException.
        /// </summary>
        private void ValidateRtspCamera(AddOrUpdateVideoSourceV1RtspCamera camera)
        {
            if (camera.Username == null)
            {
                throw new VideoServerFailedException();
            }

            if (camera.Password == null)
            {
                throw new VideoServerFailedException();
            }

            if (camera.Url == null)
            {
                throw new VideoServerFailedException();
            }
        }

        /// <summary>
        /// Only device-backed sources can be removed; USB inputs and unknown ids throw
        /// InvalidVideoSourceException. The catalogue is not rebuilt here, so the entry stays
        /// listed until UpdateVideoInput next runs.
        /// </summary>
        internal void DeleteVideoSource(DeleteVideoSourceV1CommandPayload payload)
        {
            if (payload.VideoSourceId == null)
            {
                throw new InvalidVideoSourceException();
            }

            if (m_VideoInfoDictionary.TryGetValue(payload.VideoSourceId, out var videoInfo) && videoInfo.Device != null)
            {
                m_DeviceManagerService.UnRegisterDevice(videoInfo.Device.Id);
            }
            else
            {
                throw new InvalidVideoSourceException();
            }

            return;
        }

        /// <summary>
        /// Discovery callback that stores each reported unit by UniqueId, so a unit reported again
        /// replaces its earlier record. The lock pairs with the read in DiscoverCameras.
        /// </summary>
        private void OnUnitDiscovery(Ion.Framework.UnitDiscovery.UnitDiscovery instance, IDeviceInformation unit)
        {
            lock (m_LockDiscovery)
            {
                m_DiscoveryDictionary[unit.UniqueId] = unit;
            }
        }

        /// <summary>
        /// Starts ONVIF discovery only when a device manager is present; otherwise the discovery
        /// object is not even created.
        /// </summary>
        internal void StartDiscovery()
        {
            if (m_DeviceManagerService != null)
            {
                InitializeUnitDiscovery();

                m_UnitDiscovery?.StartDiscoverDevices(UnitDiscoveryProtocol.OnVif, String.Empty, -1, UnitDiscoveryFlags.SendRequest);
            }            
        }

        internal void StopDiscovery()
        {
            // Does nothing if discovery was never initialized.
            m_UnitDiscovery?.StopDiscoverDevices(UnitDiscoveryProtocol.OnVif);
        }

        /// <summary>
        /// Creates the discovery object and subscribes its callback only once; repeated calls keep
        /// the existing instance, so each report is recorded by a single handler.
        /// </summary>
        internal void InitializeUnitDiscovery()
        {
            if (m_UnitDiscovery == null)
            {
                m_UnitDiscovery = new Ion.Framework.UnitDiscovery.UnitDiscovery();
                m_UnitDiscovery.OnUnitDiscovery += OnUnitDiscovery;
            }
        }

        /// <summary>
        /// Restarts probing, then builds the answer from whatever the discovery cache holds at that
        /// moment, so units reported later appear only on a following call. Units whose model
        /// matches this board's own product name are left out.
        /// </summary>
        internal List<DiscoverCamerasV1Camera> DiscoverCameras()
        {
            try
            {
                // Failures to restart probing are swallowed, so the cached results are still
                // returned.
                DiscoveryHelper.GetInstance().StopProbing();
                DiscoveryHelper.GetInstance().StartProbing(-1);
            }
            catch
            {
            }

            BoardInfoString boardProductName = default(BoardInfoString);
            BoardInfoWrapper.GetProductName(ref boardProductName);
            // Spaces in the product name become hyphens before a case-insensitive comparison; for
            // example, a product name "Unit X" filters out units whose model is "unit-x".
            string modelFilterString = ((string)boardProductName).Replace(" ", "-");

            List<DiscoverCamerasV1Camera> result = null;
            lock (m_LockDiscovery)
            {
                result = m_DiscoveryDictionary.Values
                                             .Where(x => !x.Model.Equals(modelFilterString, StringComparison.InvariantCultureIgnoreCase))
                                             .Select(d => new DiscoverCamerasV1Camera()
                                             {
                                                 DeviceId = d.UniqueId,
                                                 DeviceName = d.Name,
                                                 IpAddress = d.IpAddress.ToString(),
                                                 Port = d.ApiPort,
                                                 Hardware = d.Model,
                                                 Manufacturer = d.Company
                                             }).ToList();
            }
                                             
            if (result == null)
            {
                result = new List<DiscoverCamerasV1Camera>();
            }

            return result;                        
        }

        /// <summary>
        /// Shortcut for the overload below, with secured set to false.
        /// </summary>
        internal List<DiscoverCameraProfilesV1Profile> DiscoverCameraProfiles(string ipAddress, ushort port, string username, string password,  out string deviceId)
        {
            return DiscoverCameraProfiles(ipAddress, port, username, password, false, out deviceId);
        }

        /// <summary>
        /// Queries one camera for its capabilities, then narrows its profiles by encoding, then by
        /// transport, then by streaming URI. Each stage that empties the list throws
        /// DiscoveryFailedException, whose DeviceInformation carries that stage's error code.
        /// deviceId is taken from the camera's UniqueId once the camera answers without error.
        /// </summary>
        internal List<DiscoverCameraProfilesV1Profile> DiscoverCameraProfiles(string host, ushort port, string username, string password, bool secured, out string deviceId)
        {
            List<DiscoverCameraProfilesV1Profile> profiles = new List<DiscoverCameraProfilesV1Profile>();
            deviceId = null;

            InitializeUnitDiscovery();
            var entry = m_UnitDiscovery?.DiscoverDeviceCapabilities(UnitDiscoveryProtocol.OnVif, username, password, host, port, secured);
            if (entry != null)
            {
                if (entry.DiscoveryError != DeviceCapabilityError.NoError)
                {
                    throw new DiscoveryFailedException()
                    {
                        DeviceInformation = entry
                    };                    
                }

                deviceId = entry.UniqueId;
                if (entry.Profiles == null || entry.Profiles.Count == 0)
                {
                    entry.DiscoveryError = DeviceCapabilityError.NoSupportedProfiles;
                    throw new DiscoveryFailedException()
                    {
                        DeviceInformation = entry
                    };                    
                }

                // The filters work on a copy, so the entry's own Profiles list stays intact in any
                // exception detail.
                var discoveryProfiles = new List<IDiscoveryProfile>(entry.Profiles);
                GetSupportedEncodingProfiles(discoveryProfiles);
                if (discoveryProfiles.Count == 0)
                {
                    entry.DiscoveryError = DeviceCapabilityError.NoSupportedProfiles;
                    throw new DiscoveryFailedException()
                    {
                        DeviceInformation = entry
                    };                    
                }

                GetSupportedTransportProfiles(discoveryProfiles);
                if (discoveryProfiles.Count == 0)
                {
                    entry.DiscoveryError = DeviceCapabilityError.NoSupportedProfilesTransport;
                    throw new DiscoveryFailedException()
                    {
                        DeviceInformation = entry
                    };
                    
                }

                // Reports the same error code as the transport stage above.
                GetSupportedStreamingProfiles(discoveryProfiles);
                if (discoveryProfiles.Count == 0)
                {
                    entry.DiscoveryError = DeviceCapabilityError.NoSupportedProfilesTransport;
                    throw new DiscoveryFailedException()
                    {
                        DeviceInformation = entry
                    };                    
                }                

                // Bitrate is multiplied by 1000 and capped at int.MaxValue; for example, 4096
                // becomes 4096000, and zero or a negative value becomes 0. Every profile is
                // reported as unicast, the only transport the filters keep.
                discoveryProfiles.ForEach(x => profiles.Add(new DiscoverCameraProfilesV1Profile()
                {
                    ProfileId = x.Token,
                    VideoSourceId = x.SourceToken,
                    ProfileDisplayName = x.EncoderConfigurationName,
                    Encoding = x.VideoEncoding.ToString(),
                    Resolution = GetResolution(x.Resolution),
                    Bitrate = x.Bitrate > 0 ? (int)Math.Min(x.Bitrate * 1000d, int.MaxValue) : 0,
                    Framerate = x.Framerate,
                    Transport = new List<string>() { "unicast" }
                }));
            }
            else
            {
               // No entry means the camera gave no answer. A new entry is built from the requested
               // host, port and secured flag, so the NotReachable error still identifies which
               // camera was tried.
               OnVifUnitDiscoveryEntry entryError = new OnVifUnitDiscoveryEntry();
               entryError.Host = host;
               entryError.ApiPort = port;
               entryError.Secured = secured;

               entry = entryError;

               entry.DiscoveryError = DeviceCapabilityError.NotReachable;

                throw new DiscoveryFailedException()
                {
                    DeviceInformation = entry
                };                      
            }
                        
            return profiles;
        }

        private void GetSupportedEncodingProfiles(List<IDiscoveryProfile> discoveryProfiles)
        {
            VideoSourceEncoding supportedEncoding = (VideoSourceEncoding.H264 | VideoSourceEncoding.JPEG);

            // On a Nano board H264 is removed from the mask, so only JPEG profiles survive the
            // loop below.
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) == BoardInfoBoardType.Nano) //Not Support H264 On Nano
            {
                supportedEncoding &= ~VideoSourceEncoding.H264;
            }          

            // Iterates backwards so RemoveAt does not shift items that have not been checked yet.
            // JPEG is the zero value, so it is matched by value rather than as a flag.
            for (int i = discoveryProfiles.Count - 1;  i >= 0; i--)
            {
                if (discoveryProfiles[i].VideoEncoding != VideoSourceEncoding.JPEG && (discoveryProfiles[i].VideoEncoding & supportedEncoding) == 0)
                {
                    discoveryProfiles.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Keeps only profiles that offer unicast, which GetTransport grants exactly when
        /// StreamingUri is non-empty.
        /// </summary>
        private void GetSupportedTransportProfiles(List<IDiscoveryProfile> discoveryProfiles)
        {
            string supportedTransport = "unicast"; //only supports unicast

            for (int i = discoveryProfiles.Count - 1; i >= 0; i--)
            {
                var transports = GetTransport(discoveryProfiles[i]);
                if (!transports.Contains(supportedTransport))
                {
                    discoveryProfiles.RemoveAt(i);
                }
            }
        }

        private void GetSupportedStreamingProfiles(List<IDiscoveryProfile> discoveryProfiles)
        {
            for (int i = discoveryProfiles.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(discoveryProfiles[i].StreamingUri))
                {
                    discoveryProfiles.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Lists the transports a profile offers, based on which URI fields are filled; for
        /// example, a StreamingUri and an RtspTcpStreamingUri give ["unicast", "tcp"].
        /// </summary>
        private List<string> GetTransport(IDiscoveryProfile profile)
        {
            List<string> transport = new List<string>();

            if (!string.IsNullOrEmpty(profile.StreamingUri))
            {
                transport.Add("unicast");
            }

            if (!string.IsNullOrEmpty(profile.RtspMulticastStreamingUri))
            {
                transport.Add("multicast");
            }

            if (!string.IsNullOrEmpty(profile.RtspTcpStreamingUri))
            {
                transport.Add("tcp");
            }

            if (!string.IsNullOrEmpty(profile.RtspHttpStreamingUri))
            {
                transport.Add("http");
            }

            return transport;
        }

        /// <summary>
        /// Parses a "WxH" string; for example, "1920x1080" gives 1920 and 1080. Any other shape or
        /// a non-numeric part leaves the default values. Expects a non-null string.
        /// </summary>
        private VideoSourceV1Resolution GetResolution(string resolution)
        {
            VideoSourceV1Resolution res = new VideoSourceV1Resolution();

            var values = resolution.Split('x');
            if(values.Length == 2)
            {
                if(Int32.TryParse(values[0], out int width) && Int32.TryParse(values[1], out int height))
                {
                    res.Width = width;
                    res.Height = height;
                }
            }

            return res;
        }

        /// <summary>
        /// Resolves the id to a video input name and refuses it when neither a matching video input
        /// nor a playback property instance exists. It then builds at most 250 clip ranges, adding
        /// track details to each when IncludeDetails is set.
        /// </summary>
        public GetRecordedTimelineV1Response GetRecordedTimelineResponse(GetRecordedTimelineV1CommandPayload payload)
        {
            // Ids without "videoinput_" get a prefix; for example, "5" becomes "videoinput_1:5".
            // Ids that already contain it pass through unchanged.
            string inputId = payload.VideoSourceId.Contains("videoinput_") ? payload.VideoSourceId : "videoinput_1:" + payload.VideoSourceId;
            var propertyNames = ServiceManager.GetInstance().GetPropertyInstanceNames("videoinput_", true, true);

            if (!propertyNames.Contains(inputId))
            {
                // A source known only through its playback instance is accepted; for example,
                // "videoinput_1:5" checks "videoplayback_1:5". The timeline is still queried with
                // the videoinput id.
                var playbackId = inputId.Replace("videoinput_", "videoplayback_");
                var playbackPropertyNames = ServiceManager.GetInstance().GetPropertyInstanceNames("videoplayback_", true);
                if (!playbackPropertyNames.Contains(playbackId))
                {
                    return new GetRecordedTimelineV1Response()
                    {
                        IsSuccess = false,
                        Messages = new List<IContextMessage>()
                        {
                            new GetRecordedTimelineV1InvalidVideoInputMessage()
                        },
                        Payload = null
                    };
                }
            }


            var timeRange = new List<VideoClipRangeBuilder.ClipRange>();

            DateTime utcStart;
            DateTime utcEnd;

            // Reversed bounds are swapped, so the builder always gets the earlier time first;
            // equal bounds take the else branch and stay equal.
            if (payload.StartTimeUtc < payload.EndTimeUtc)
            {
                utcStart = payload.StartTimeUtc;
                utcEnd = payload.EndTimeUtc;
            }
            else
            {
                utcStart = payload.EndTimeUtc;
                utcEnd = payload.StartTimeUtc;
            }

            VideoClipRangeBuilder.BuildClipVideoTimeRange(timeRange, utcStart, utcEnd, inputId);
            // The archive summary does not depend on the requested window, and it is omitted when
            // the builder returns null.
            var archiveTimeRange = VideoClipRangeBuilder.GetArchiveTimeRange(inputId);
            var response = new GetRecordedTimelineV1Response()
            {
                IsSuccess = true,
                Payload = new GetRecordedTimelineV1ResponsePayload()
                {
                    HasMoreResults = timeRange.Count > MAX_CLIPS_PER_MESSAGE
                },
                Messages = new List<IContextMessage>()
                {
                    (new GetRecordedTimelineV1SuccessMessage())
                }
            };

            if (archiveTimeRange != null)
            {
                response.Payload.ArchiveSummary = new GetRecordedTimelineV1ArchiveSummary()
                {
                    OldestClipStartTimeUtc = archiveTimeRange.StartDate,
                    NewestClipEndTimeUtc = archiveTimeRange.EndDate
                };
            }

            // HasMoreResults was set when the builder returned more than 250 ranges; only the
            // first 250 are copied, so 300 ranges give 250 entries with HasMoreResults true.
            var count = Math.Min(timeRange.Count, MAX_CLIPS_PER_MESSAGE);
            for (int i = 0; i < count; i++)
            {
                GetRecordedTimelineV1TimeRange range = new GetRecordedTimelineV1TimeRange()
                {
                    StartTimeUtc = timeRange[i].TimeRange.StartDate,
                    EndTimeUtc = timeRange[i].TimeRange.EndDate,
                    WearerId = timeRange[i].WearerId
                };
                if (payload.IncludeDetails)
                {
                    range.Details = new GetRecordedTimelineV1TimeRangeDetails()
                    {
                        SourceId = timeRange[i].VideoSource,
                        VideoTrack = null,
                        AudioTrack = null
                    };

                    // Clips without a stored profile id get a default from their codec, and the
                    // H264 default is also used for any other codec.
                    var videoProfileId = timeRange[i].VideoInfo.VideoProfileId;
                    if (string.IsNullOrEmpty(videoProfileId))
                    {
                        switch (timeRange[i].VideoInfo.VideoCodec)
                        {
                            case VideoClipRangeBuilder.VideoEncoding.H264:
                                videoProfileId = "h264_1";
                                break;
                            case VideoClipRangeBuilder.VideoEncoding.H265:
                                videoProfileId = "h265_1";
                                break;
                            default:
                                videoProfileId = "h264_1";
                                break;
                        }
                    }
                    range.Details.VideoTrack = new GetRecordedTimelineV1TimeRangeVideoTrack()
                    {
                        ProfileId = videoProfileId,
                        Encoding = timeRange[i].VideoInfo.VideoCodec.ToString(),
                        Bitrate = timeRange[i].VideoInfo.VideoBitrate,
                        Resolution = $"{timeRange[i].VideoInfo.VideoWidth}x{timeRange[i].VideoInfo.VideoHeight}",
                        Framerate = timeRange[i].VideoInfo.VideoFramerate
                    };

                    // An audio track is reported only when the clip has an audio profile id;
                    // otherwise AudioTrack stays null.
                    if(! string.IsNullOrEmpty(timeRange[i].AudioInfo.AudioProfileId))
                    {
                        range.Details.AudioTrack = new GetRecordedTimelineV1TimeRangeAudioTrack()
                        {
                            ProfileId = timeRange[i].AudioInfo.AudioProfileId,
                            Encoding = timeRange[i].AudioInfo.AudioCodec.ToString(),
                            Bitrate = timeRange[i].AudioInfo.AudioBitrate
                        };
                    }
                }
                response.Payload.TimeRanges.Add(range);
            }
            return response;
        }

        #endregion

        #region Private fields
        /// <summary>
        /// Limits for timeline replies and, in characters, for the display names and descriptions
        /// of new sources.
        /// </summary>
        private const int MAX_CLIPS_PER_MESSAGE = 250;
        private const int MAX_DISPLAY_NAME_LENGTH = 256;
        private const int MAX_DESCRIPTION_LENGTH = 512;

        private IServiceManager m_SvcMgr;
        private IVideoInputManager m_VideoInputManagerService;
        private IVideoPlaybackService m_VideoPlaybackService;
        private IDeviceManager m_DeviceManagerService;
        private BranoZoVideoServer m_BranoZoVideoServer;
        /// <summary>
        /// Replaced whole by UpdateVideoInput rather than edited in place.
        /// </summary>
        private Dictionary<string, VideoSourceInfo> m_VideoInfoDictionary = new Dictionary<string, VideoSourceInfo>();
        private Ion.Framework.UnitDiscovery.UnitDiscovery m_UnitDiscovery;

        /// <summary>
        /// Keyed by the concatenated source and profile ids, so it holds one live session per pair.
        /// </summary>
        private readonly Dictionary<string, LiveRtcSession> m_LiveRtcSessionDictionary = new Dictionary<string, LiveRtcSession>();
        /// <summary>
        /// Keyed by the caller-supplied session id.
        /// </summary>
        private readonly Dictionary<string, PlaybackRtcSession> m_PlaybackRtcSessionDictionary = new Dictionary<string, PlaybackRtcSession>();
        /// <summary>
        /// Discovery cache keyed by unit UniqueId. OnUnitDiscovery writes it and DiscoverCameras
        /// reads it, both under m_LockDiscovery, and nothing here removes entries.
        /// </summary>
        private readonly Dictionary<string, IDeviceInformation> m_DiscoveryDictionary = new Dictionary<string, IDeviceInformation>();
        private readonly object m_LockDiscovery = new object();

        #endregion
    }
}
