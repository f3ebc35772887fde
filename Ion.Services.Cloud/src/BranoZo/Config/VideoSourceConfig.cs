/*
 * Base for a video source's cloud configuration. Subclasses fill m_VideoProfiles in their
 * constructors and use these helpers to read all profiles and to route each incoming profile to
 * its matching instance.
 */
using System.Collections.Generic;
using System.Linq;
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Media.Video.Sources;
using Ion.Services.Cloud.BranoZo.Config.Param;
using Ion.Services.Media;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal abstract class VideoSourceConfig
    {
        protected List<VideoProfileConfig> m_VideoProfiles = new List<VideoProfileConfig>();

        public string Id { get; internal set; }

        internal abstract SystemMediaVideoSourcesConfigurationV1VideoSource GetConfig();
        internal abstract void SetConfig(SystemMediaVideoSourcesConfigurationV1VideoSource videoSource, List<PropertyInfo> propertiesInfo);

        protected List<SystemMediaVideoSourcesConfigurationV1VideoProfile> GetVideoProfiles()
        {
            return m_VideoProfiles.Select(p => p.GetConfig()).ToList();
        }

        protected void SetVideoProfiles(List<SystemMediaVideoSourcesConfigurationV1VideoProfile> videoProfiles, List<PropertyInfo> propertiesInfo)
        {
            foreach (var profile in videoProfiles)
            {
                // Matches Id against the value of ProfileId. An incoming profile that matches no
                // instance is skipped without error, and when Ids are duplicated only the first
                // instance receives it.
                var videoProfile = m_VideoProfiles.FirstOrDefault(cfg => cfg.Id == profile.ProfileId?.Value);
                if (videoProfile != null)
                {
                    videoProfile.SetConfig(profile, propertiesInfo);
                }
            }
        }
    }
}
