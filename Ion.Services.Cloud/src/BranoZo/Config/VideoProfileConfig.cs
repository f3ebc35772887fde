/*
 * Maps one video source of an input to a cloud video-profile record. The constructor pairs each
 * property of the source component with a field under baseId, which the owning source config
 * passes as its own path plus videoProfiles[n]. GetConfig reads all mappers into a new record, and
 * SetConfig appends a PropertyInfo for each non-null field of an incoming profile. The owner finds
 * the instance for an incoming profile by comparing Id with the profile's ProfileId.
 */
using System.Collections.Generic;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Media.Video.Sources;
using Ion.Framework.Helpers;
using Ion.Services.Cloud.BranoZo.Config.Param;
using Ion.Services.Media;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal class VideoProfileConfig
    {
        private string m_CompName;
        private ConfigurationParam m_Id;
        private ParamMapper m_ProfileName;
        private ParamMapper m_EncoderType;
        private ParamMapper m_EncoderProfile;
        private ParamMapper m_KeyframeInterval;
        private ParamMapper m_Quality;
        private ParamMapper m_Resolution;
        private ParamMapper m_Framerate;
        private ParamMapper m_Bitrate;

        public VideoProfileConfig(IVideoSource vs, string baseId)
        {
            m_CompName = $"{vs.ToString()}";
            // Id is the source's SubComponentName, not its full component string, and it is the
            // value VideoSourceConfig.SetVideoProfiles compares with incoming ProfileId values.
            // The read-only m_Id sent to the cloud carries the same value.
            Id = vs.SubComponentName;
            m_Id = new ConfigurationParam(Id) {Readonly = true};
            m_ProfileName = new ParamMapper($"{m_CompName}.customname", $"{baseId}.profileName");
            // Local and cloud names differ here: videosourcetype becomes encoderType and
            // intrainterval becomes keyframeInterval. With baseId "s.videoProfiles[0]", the
            // quality path is "s.videoProfiles[0].quality".
            m_EncoderType = new ParamMapper($"{m_CompName}.videosourcetype", $"{baseId}.encoderType");
            m_EncoderProfile = new ParamMapper($"{m_CompName}.profile", $"{baseId}.encoderProfile");
            m_KeyframeInterval = new ParamMapper($"{m_CompName}.intrainterval", $"{baseId}.keyframeInterval");
            m_Quality = new ParamMapper($"{m_CompName}.quality", $"{baseId}.quality");
            m_Resolution = new ParamMapper($"{m_CompName}.resolution", $"{baseId}.resolution");
            m_Framerate = new ParamMapper($"{m_CompName}.framerate", $"{baseId}.framerate");
            m_Bitrate = new ParamMapper($"{m_CompName}.bitrate", $"{baseId}.bitrate");
        }

        /// <summary>
        /// Assigned once, in the constructor.
        /// </summary>
        public string Id { get; internal set; }

        internal SystemMediaVideoSourcesConfigurationV1VideoProfile GetConfig() => new SystemMediaVideoSourcesConfigurationV1VideoProfile()
        {
            ProfileId = m_Id,
            ProfileName = m_ProfileName.GetConfigurationParam(),
            EncoderType = m_EncoderType.GetConfigurationParam(),
            EncoderProfile = m_EncoderProfile.GetConfigurationParam(),
            KeyframeInterval = m_KeyframeInterval.GetConfigurationParam(),
            Quality = m_Quality.GetConfigurationParam(),
            Resolution = m_Resolution.GetConfigurationParam(),
            Framerate = m_Framerate.GetConfigurationParam(),
            Bitrate = m_Bitrate.GetConfigurationParam()
        };

        /// <summary>
        /// ProfileId is not written back; it only selects which instance receives the profile. Null
        /// fields are skipped, so a partial profile changes only the fields it carries.
        /// </summary>
        internal void SetConfig(SystemMediaVideoSourcesConfigurationV1VideoProfile profile, List<PropertyInfo> propertiesInfo)
        {
            if (profile?.ProfileName != null)
            {
                propertiesInfo.Add(m_ProfileName.GenerateNewProperty(profile?.ProfileName));
            }
            if (profile?.EncoderType != null)
            {
                propertiesInfo.Add(m_EncoderType.GenerateNewProperty(profile?.EncoderType));
            }
            if (profile?.EncoderProfile != null)
            {
                propertiesInfo.Add(m_EncoderProfile.GenerateNewProperty(profile?.EncoderProfile));
            }
            if (profile?.KeyframeInterval != null)
            {
                propertiesInfo.Add(m_KeyframeInterval.GenerateNewProperty(profile?.KeyframeInterval));
            }
            if (profile?.Quality != null)
            {
                propertiesInfo.Add(m_Quality.GenerateNewProperty(profile?.Quality));
            }
            if (profile?.Resolution != null)
            {
                propertiesInfo.Add(m_Resolution.GenerateNewProperty(profile?.Resolution));
            }
            if (profile.Framerate != null)
            {
                propertiesInfo.Add(m_Framerate.GenerateNewProperty(profile?.Framerate));
            }
            if (profile.Bitrate != null)
            {
                propertiesInfo.Add(m_Bitrate.GenerateNewProperty(profile?.Bitrate));
            }
        }
    }
}
