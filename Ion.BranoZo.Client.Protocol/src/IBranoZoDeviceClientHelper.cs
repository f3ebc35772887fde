using System;
using Ion.Services.Media.Common;

namespace Ion.BranoZo.Client.Protocol
{
    /// <summary>
    /// Per-device view over one cloud-registered camera or recorder within an organization. Read
    /// the cached properties for device and video settings, and call Refresh to reload them. A
    /// session id returned by StartLiveSession or StartPlaybackSession must be passed back, with
    /// the same device id, to the play, pause and seek commands. Those commands report failure as
    /// false rather than by throwing, so callers must check the result. ClipInfo returns null on
    /// failure, which is distinct from an archive with no recorded ranges, so callers must test for
    /// null before reading time ranges. The DateTime arguments to ClipInfo, StartPlaybackSession
    /// and SendPlaybackSeekCommand carry no kind requirement in this contract, so keep a single
    /// convention for the local or UTC kind across all of them. The play command takes a speed as a
    /// double, and the contract sets no range for it.
    /// </summary>
    public interface IBranoZoDeviceClientHelper
    {
        /// <summary>
        /// Organization Id
        /// </summary>
        string OrganizationId { get; }

        /// <summary>
        /// Device Data Path
        /// </summary>
        string DeviceDataPath { get; }

        /// <summary>
        /// Device Mac Address
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// Device Model
        /// </summary>
        string Model { get; }

        /// <summary>
        /// Device Name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Device Serial Number
        /// </summary>
        string Serial { get; }
        
        /// <summary>
        /// Device Guid
        /// </summary>
        string DeviceGuid { get; }

        /// <summary>
        /// Device Information
        /// </summary>
        CloudDeviceInformationV1 DeviceInformation { get; }
        
        /// <summary>
        /// System Configuration
        /// </summary>
        CloudSystemConfigurationV1 SystemConfiguration { get; }
        
        /// <summary>
        /// Video Source Configuration
        /// </summary>
        CloudVideoConfigurationV1 VideoSourceConfiguration { get; }
        
        /// <summary>
        /// Video Source Property
        /// </summary>
        CloudVideoPropertyV1 VideoSourceProperty { get; }
        
        /// <summary>
        /// Gets the ClipInfo (RemoteMediaArchive) for the user to query the playback time ranges
        /// </summary>
        /// <param name="sourceId">The media stream video source id to be queried</param>
        /// <param name="start">Start date and time of clip information to be retrieved</param>
        /// <param name="end">End date and time of clip information to be retrieved</param>
        /// <returns>The results of the RemoteMediaArchive for the provided videoSourceId if successful, null otherwise</returns>
        RemoteMediaArchive ClipInfo(string sourceId, DateTime start, DateTime end);
        
        /// <summary>
        /// Starts a live streaming session with the connected device
        /// </summary>
        /// <param name="deviceId">Device Id requesting the streaming session</param>
        /// <param name="videoSourceId">Device Video Source Id to be used</param>
        /// <param name="profileId">Device Video Encoder Profile Id to be used</param>
        /// <returns>The media session identifier</returns>
        string StartLiveSession(string deviceId, string videoSourceId, string profileId);
        
        /// <summary>
        /// Starts a playback session with the connected device
        /// </summary>
        /// <param name="deviceId">Device Id requesting the streaming session</param>
        /// <param name="videoSourceId">Device Video Source Id to be used</param>
        /// <param name="startDateTime">Playback start date and time</param>
        /// <returns>The media session identifier</returns>
        string StartPlaybackSession(string deviceId, string videoSourceId, DateTime startDateTime);

        /// <summary>
        /// Sends the media stream playback play command to the device
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="sessionId">media session</param>
        /// <param name="speed">playback speed</param>
        /// <returns>Whether the operation succeeded or not</returns>
        bool SendPlaybackPlayCommand(string deviceId, string sessionId, double speed);
        
        /// <summary>
        /// Sends the media stream playback pause command to the device
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="sessionId">media session</param>
        /// <returns>Whether the operation succeeded or not</returns>
        bool SendPlaybackPauseCommand(string deviceId, string sessionId);
        
        /// <summary>
        /// Sends the media stream playback seek command to the device
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="sessionId">media session</param>
        /// <param name="seekDateTime">playback seek date and time</param>
        /// <returns>Whether the operation succeeded or not</returns>
        bool SendPlaybackSeekCommand(string deviceId, string sessionId, DateTime seekDateTime);
        
        /// <summary>
        /// Refreshes the device data
        /// </summary>
        void Refresh();
    }
}
