using Ion.Cloud.Client.Configuration.Media.Video.Sources;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Media;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Cloud.BranoZo.Config
{
    /// <summary>
    /// Builds the video sources section from local inputs and attached devices; each entry gets an
    /// identifier based on its position in the combined list.
    /// </summary>
    internal class VideoSourcesConfig : BaseConfig<SystemMediaVideoSourcesConfigurationV1>
    {
        private IVideoInputManager m_VideoInputManagerService;
        private IDeviceManager m_DeviceManagerService;
        private Param.ParamMapper m_MaxVideoSources;
        private List<VideoSourceConfig> m_VideoSourcesConfig = new List<VideoSourceConfig>();

        internal VideoSourcesConfig()
        {
            m_VideoInputManagerService = (IVideoInputManager)m_ServiceManager.GetService("VideoInputManagerService");
            m_DeviceManagerService = (IDeviceManager)m_ServiceManager.GetService("DeviceManagerService");

            m_MaxVideoSources = new Param.ParamMapper(
                "devicemanager.maxdevicecount",
                "maxVideoSources");

            // The list is built once here and again only when RefreshVideoInput is called, so
            // later input or device changes are not seen until then.
            RefreshVideoInput();
        }

        /// <summary>
        /// Retrieves the current video inputs and devices and builds the configuration
        /// </summary>
        public void RefreshVideoInput()
        {
            // Build the new list before replacing the current one
            var vsCfg = new List<VideoSourceConfig>();

            // List of video inputs
            var videoInputs = new List<IVideoInput>();

            if (m_VideoInputManagerService != null)
            {
                // If the service is missing, the empty list stays, so no local sources are added
                // and every device entry gets a null video input.
                videoInputs = m_VideoInputManagerService.VideoInputList;
            }

            // Get local video sources from the video input list
            foreach (IVideoInput videoInput in videoInputs)
            {
                // Avoid devices video sources
                if (videoInput.BoardId < 100)
                {
                    // The path index equals the count so far, so local sources take
                    // videoSources[0..n-1] in input order; for example, three local inputs leave
                    // the first device at videoSources[3].
                    vsCfg.Add(new LocalVideoSourceConfig(videoInput, string.Format("videoSources[{0}]", vsCfg.Count)));
                }
            }

            // Add device video sources
            if (m_DeviceManagerService != null)
            {
                // Each device adds one entry even when no video input has a matching BoardId, in
                // which case the input passed is null.
                foreach (IDevice device in m_DeviceManagerService.DeviceList)
                {
                    // Get device video sources from video inputs
                    var deviceVideoInput = videoInputs.Where(vi => vi.BoardId == device.Id).FirstOrDefault();

                    // Device entries always follow all local entries, so adding or removing a
                    // local input shifts every device's index.
                    vsCfg.Add(new DeviceVideoSourceConfig(device, deviceVideoInput, string.Format("videoSources[{0}]", vsCfg.Count)));
                }
            }

            // Save the video source list
            m_VideoSourcesConfig = vsCfg;
        }

        /// <summary>
        /// Creates and builds the configuration format
        /// </summary>
        /// <returns>The configuration object</returns>
        internal override SystemMediaVideoSourcesConfigurationV1 GetConfig()
        {
            return new SystemMediaVideoSourcesConfigurationV1
            {
                MaxVideoSources = m_MaxVideoSources.GetConfigurationParam(),
                VideoSources = GetVideoSources()
            };
        }

        /// <summary>
        /// Get all the properties of the configuration into a list
        /// </summary>
        /// <returns>The list with the configuration properties</returns>
        private List<SystemMediaVideoSourcesConfigurationV1VideoSource> GetVideoSources()
        {
            // Entries are emitted in build order, matching the indexes in their identifiers.
            return m_VideoSourcesConfig.Select(vs => vs.GetConfig()).ToList();
        }

        /// <summary>
        /// Set the configuration on the components
        /// </summary>
        /// <param name="cfg">A configuration object to apply</param>
        /// <param name="messages">The messages list to persist</param>
        /// <returns>An updated configuration object</returns>
        internal override SystemMediaVideoSourcesConfigurationV1 SetConfig(SystemMediaVideoSourcesConfigurationV1 cfg, List<Ion.Cloud.Client.Interfaces.IContextMessage> messages)
        {
            var propertiesInfo = new List<Config.PropertyInfo>();

            // A null configuration or source list still saves an empty property list and returns
            // the current configuration.
            if (cfg?.VideoSources != null)
            {
                SetVideoSources(cfg.VideoSources, propertiesInfo);
            }

            SetAndSaveProperties(propertiesInfo, messages);

            // The returned configuration comes from the current list, which SetConfig does not
            // refresh.
            return GetConfig();
        }

        private void SetVideoSources(List<SystemMediaVideoSourcesConfigurationV1VideoSource> videoSources, List<Config.PropertyInfo> propertiesInfo)
        {
            foreach (var videoSource in videoSources)
            {
                // Sources are matched by Id; a source with no Id or an unknown Id is ignored, and
                // with duplicate Ids only the first match is updated.
                var vsCfg = m_VideoSourcesConfig.FirstOrDefault(cfg => cfg.Id == videoSource.Id?.Value);

                vsCfg?.SetConfig(videoSource, propertiesInfo);
            }
        }

    }
}
