/*
 * Adapts the shared stream manager to live video. Starting, stopping and the availability check
 * all go to the device with the source id and the profile id given at construction. The
 * still-image fallback starts at the requested frame index with no time position.
 */
using Ion.Framework;

namespace Ion.Common.Protocol
{
    public class CloudLiveStreamManager : CloudStreamManager
    {
        protected readonly string m_CloudProfileId;

        public CloudLiveStreamManager(ICloudDevice device, uint streamId, string cloudVideoSourceId, string cloudProfileId) : base(device, streamId, cloudVideoSourceId)
        {
            m_CloudProfileId = cloudProfileId;
        }

        protected override bool StartDeviceStream()
        {
            return m_Device.StartLiveSession(CloudVideoSourceId, m_CloudProfileId);
        }

        protected override bool StartStillImageStream(uint frameIndex)
        {
            return m_StillImgStream.Start(frameIndex);
        }

        protected override void StopDeviceStream()
        {
            // This stops by profile id; the playback manager passes its session id in this
            // position instead.
            m_Device.StopStreamingSession(CloudVideoSourceId, m_CloudProfileId);
        }

        protected override bool IsStreamAvailableForDevice()
        {
            return m_Device.IsLiveStreamAvailable(CloudVideoSourceId, m_CloudProfileId);
        }
    }
}
