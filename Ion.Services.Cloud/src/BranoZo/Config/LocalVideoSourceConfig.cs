/*
 * Describes a local video input as a cloud video-source record. Name, enabled, resolution and
 * framerate are mapped to properties of the input's component, and one VideoProfileConfig is added
 * per video source. GetConfig reads the mappers into a new record, and SetConfig appends a
 * PropertyInfo for each non-null incoming field.
 */
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Media.Video.Sources;
using Ion.Services.Cloud.BranoZo.Config.Param;
using Ion.Services.Media;
using System.Collections.Generic;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal class LocalVideoSourceConfig : VideoSourceConfig
    {
        private string m_CompName;
        private ConfigurationParam m_Id;
        private ParamMapper m_Name;
        private ParamMapper m_Enabled;
        private ParamMapper m_Resolution;
        private ParamMapper m_Framerate;

        internal LocalVideoSourceConfig(IVideoInput videoInput, string baseId)
        {
            m_CompName = $"{videoInput.ToString()}";
            // Id and the mapper prefix are the same string, the component's string form.
            Id = m_CompName;
            m_Id = new ConfigurationParam(Id) { Readonly = true };
            // The cloud name maps to the input's customname property, so a rename from the cloud
            // targets customname.
            m_Name = new ParamMapper($"{m_CompName}.customname", $"{baseId}.name");
            m_Enabled = new ParamMapper($"{m_CompName}.enabled", $"{baseId}.enabled");
            m_Resolution = new ParamMapper($"{m_CompName}.digitalinputformat", $"{baseId}.resolution");
            m_Framerate = new ParamMapper($"{m_CompName}.sourceframerate", $"{baseId}.framerate");

            foreach (IVideoSource vs in videoInput.VideoSourceList)
            {
                // The count is read before Add, so paths run videoProfiles[0], videoProfiles[1]
                // and onward in VideoSourceList order.
                m_VideoProfiles.Add(new VideoProfileConfig(vs, $"{baseId}.videoProfiles[{m_VideoProfiles.Count}]"));
            }
        }

        internal override SystemMediaVideoSourcesConfigurationV1VideoSource GetConfig()
        {
            var vsEnabled = m_Enabled.GetConfigurationParam();
            // A local input has no separate online flag, so it reports online exactly when enabled
            // is true; a null enabled value reports false. The flag is read-only, and SetConfig
            // does not write it.
            var isOnline = new ConfigurationParam(vsEnabled?.AsBool() ?? false) { Readonly = true };
            // No Connection block is set for a local input.
            return new SystemMediaVideoSourcesConfigurationV1VideoSource()
            {
                Id = m_Id,
                Name = m_Name.GetConfigurationParam(),
                Enabled = vsEnabled,
                IsOnline = isOnline,
                Resolution = m_Resolution.GetConfigurationParam(),
                Framerate = m_Framerate.GetConfigurationParam(),
                VideoProfiles = GetVideoProfiles()
            };
        }

        internal override void SetConfig(SystemMediaVideoSourcesConfigurationV1VideoSource videoSource, List<PropertyInfo> propertiesInfo)
        {
            if (videoSource?.Name != null)
            {
                propertiesInfo.Add(m_Name.GenerateNewProperty(videoSource?.Name));
            }
            if (videoSource?.Enabled != null)
            {
                propertiesInfo.Add(m_Enabled.GenerateNewProperty(videoSource?.Enabled));
            }
            if (videoSource?.Resolution != null)
            {
                propertiesInfo.Add(m_Resolution.GenerateNewProperty(videoSource?.Resolution));
            }
            if (videoSource?.Framerate != null)
            {
                propertiesInfo.Add(m_Framerate.GenerateNewProperty(videoSource?.Framerate));
            }
            if (videoSource?.VideoProfiles != null)
            {
                SetVideoProfiles(videoSource?.VideoProfiles, propertiesInfo);
            }
        }
    }
}
