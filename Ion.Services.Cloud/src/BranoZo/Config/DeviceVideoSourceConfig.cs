/*
 * Describes one camera device as a cloud video-source record and maps its fields to properties of
 * the device and its video input. The constructor builds ParamMapper pairs that join a property on
 * the device component, or on its video input, with a path under baseId. It picks OnVif or generic
 * RTSP connection fields by the device protocol and creates one VideoProfileConfig per video
 * source of the input. GetConfig reads every mapper into a new record, using fixed read-only
 * defaults when no video input was given. SetConfig turns the non-null fields of an incoming
 * record into PropertyInfo entries appended to the caller's list.
 */
using System.Collections.Generic;
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Media.Video.Sources;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Cloud.BranoZo.Config.Param;
using Ion.Services.Media;

namespace Ion.Services.Cloud.BranoZo.Config
{
    /// <summary>
    /// Two different identities are used: Id is the device's Id as a string, while the mappers are
    /// keyed by the device component's string form.
    /// </summary>
    internal class DeviceVideoSourceConfig : VideoSourceConfig
    {
        private string m_CompName;
        private string m_VideoinputCompName;
        private ConfigurationParam m_Id;
        private ParamMapper m_Name;
        private ParamMapper m_Enabled;
        private ParamMapper m_IsOnline;
        private ParamMapper m_Resolution;
        private ParamMapper m_Framerate;

        // Connection params
        private DeviceProtocol m_DeviceProtocol;
        /// <summary>
        /// Only the group matching m_DeviceProtocol is created and the others stay null;
        /// GetConnection reads only the group that its protocol branch created.
        /// </summary>
        private ParamMapper m_IpAddress;
        private ParamMapper m_Port;
        private ParamMapper m_OnvifUsername;
        private ParamMapper m_ProfileId;
        private ParamMapper m_Transport;
        private ParamMapper m_RtspUrl;
        private ParamMapper m_RtspUsername;
        private readonly ILogger m_Logger = IonLogger.GetInstance();

        public DeviceVideoSourceConfig(IDevice device, IVideoInput videoInput, string baseId)
        {
            m_CompName = $"{device.ToString()}";
            m_DeviceProtocol = device.Protocol;
            Id = $"{device.Id}";

            m_Id = new ConfigurationParam(Id) { Readonly = true };
            m_Name = new ParamMapper($"{m_CompName}.name", $"{baseId}.name");
            m_Enabled = new ParamMapper($"{m_CompName}.enabled", $"{baseId}.enabled");
            // The device's isconnected property is exposed to the cloud as isOnline, and SetConfig
            // never writes it back.
            m_IsOnline = new ParamMapper($"{m_CompName}.isconnected", $"{baseId}.isOnline");

            // For example, with baseId "sources[2]" an OnVif device gets its ipAddress at
            // "sources[2].connection.onvifCamera.ipAddress". Any other protocol gets only a
            // warning and leaves every connection mapper null.
            if (m_DeviceProtocol == DeviceProtocol.OnVif)
            {
                m_IpAddress = new ParamMapper($"{m_CompName}.host", $"{baseId}.connection.onvifCamera.ipAddress");
                m_Port = new ParamMapper($"{m_CompName}.port", $"{baseId}.connection.onvifCamera.port");
                m_OnvifUsername = new ParamMapper($"{m_CompName}.username", $"{baseId}.connection.onvifCamera.username");
                m_ProfileId = new ParamMapper($"{m_CompName}.profiletoken", $"{baseId}.connection.onvifCamera.cameraProfile.profileId");
                m_Transport = new ParamMapper($"{m_CompName}.transport", $"{baseId}.connection.onvifCamera.cameraProfile.transport");
            }
            else if (m_DeviceProtocol == DeviceProtocol.Generic)
            {
                m_RtspUrl = new ParamMapper($"{m_CompName}.url", $"{baseId}.connection.rtspCamera.url");
                m_RtspUsername = new ParamMapper($"{m_CompName}.username", $"{baseId}.connection.rtspCamera.username");
            }
            else
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Warning, $"DeviceVideoSourceConfig : The device protocol for device {Id} is not supported.");
            }

            // Without a video input, the resolution and framerate mappers stay null and no
            // profiles are created; GetConfig and SetConfig both check for this.
            if(videoInput != null)
            {
                m_VideoinputCompName = $"{videoInput.ToString()}";
                m_Resolution = new ParamMapper($"{m_VideoinputCompName}.digitalinputformat", $"{baseId}.resolution");
                m_Framerate = new ParamMapper($"{m_VideoinputCompName}.sourceframerate", $"{baseId}.framerate");

                foreach (IVideoSource vs in videoInput.VideoSourceList)
                {
                    // The count is read before Add, so profile paths run from zero in list order:
                    // the first profile gets videoProfiles[0], the second videoProfiles[1].
                    m_VideoProfiles.Add(new VideoProfileConfig(vs, $"{baseId}.videoProfiles[{m_VideoProfiles.Count}]"));
                }
            }

        }

        internal override SystemMediaVideoSourcesConfigurationV1VideoSource GetConfig()
        {
            var connResParam = m_Resolution?.GetConfigurationParam();
            var connFrParam = m_Framerate?.GetConfigurationParam();

            // A device without a video input reports a read-only resolution of "0x0" whose only
            // possible value is "0x0", and a framerate of "0" in the same way, so these fields are
            // never null in the record.
            if (connResParam == null)
            {
                connResParam = new ConfigurationParam("0x0", new List<ConfigurationParamPossibleValue>() { new ConfigurationParamPossibleValue() { Value = "0x0" } })
                { Readonly = true };
            }

            if (connFrParam == null)
            {
                connFrParam = new ConfigurationParam("0", new List<ConfigurationParamPossibleValue>() { new ConfigurationParamPossibleValue() { Value = "0" } })
                { Readonly = true };
            }

            return new SystemMediaVideoSourcesConfigurationV1VideoSource()
            {
                Id = m_Id,
                Name = m_Name.GetConfigurationParam(),
                Enabled = m_Enabled.GetConfigurationParam(),
                IsOnline = m_IsOnline.GetConfigurationParam(),
                Resolution = connResParam,
                Framerate = connFrParam,
                Connection = GetConnection(),
                VideoProfiles = GetVideoProfiles()
            };
        }

        /// <summary>
        /// Builds the connection block for the device's protocol; for any other protocol it logs
        /// the warning again and returns null, so the record's Connection is null.
        /// </summary>
        private SystemMediaVideoSourcesConfigurationV1Connection GetConnection()
        {
            if (m_DeviceProtocol == DeviceProtocol.OnVif)
            {
                return new SystemMediaVideoSourcesConfigurationV1Connection()
                {
                    OnvifCamera = new SystemMediaVideoSourcesConfigurationV1OnvifCamera()
                    {
                        IpAddress = m_IpAddress.GetConfigurationParam(),
                        Port = m_Port.GetConfigurationParam(),
                        Username = m_OnvifUsername.GetConfigurationParam(),
                        CameraProfile = new SystemMediaVideoSourcesConfigurationV1OnvifProfile()
                        {
                            ProfileId = m_ProfileId.GetConfigurationParam(),
                            Transport = m_Transport.GetConfigurationParam()
                        }
                    }
                };
            }
            else if (m_DeviceProtocol == DeviceProtocol.Generic)
            {
                return new SystemMediaVideoSourcesConfigurationV1Connection()
                {
                    RtspCamera = new SystemMediaVideoSourcesConfigurationV1RtspCamera()
                    {
                        Url = m_RtspUrl.GetConfigurationParam(),
                        Username = m_RtspUsername.GetConfigurationParam()
                    }
                };
            }
            else
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Warning, $"DeviceVideoSourceConfig : The device protocol for device {Id} is not supported.");
            }

            return null;
        }

        /// <summary>
        /// Only name, enabled, resolution, framerate and video profiles are taken from the cloud
        /// record; online state and connection fields are not. Each non-null field adds one
        /// PropertyInfo to propertiesInfo.
        /// </summary>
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
            // The mapper check skips these fields for a device built without a video input,
            // because it has no resolution or framerate mapper.
            if (videoSource?.Resolution != null && m_Resolution != null)
            {
                propertiesInfo.Add(m_Resolution.GenerateNewProperty(videoSource?.Resolution));
            }
            if (videoSource?.Framerate != null && m_Framerate != null)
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
