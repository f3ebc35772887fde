/*
 * Interface for registering payloads and video PTZ devices, and for answering per-source questions
 * about registration, position querying, video sensors and preset ids.
 */
using Ion.Framework;
using Ion.Services.Media.Common;

namespace Ion.Services.Ports.Common
{
    /// <summary>
    /// Registers payloads and video PTZ devices and answers per-source capability questions.
    /// </summary>
    public interface IPtzManager
    {
        bool IsRegistered(string source);

        void Register(IPayloadCommon payload);
        void Register(ICommonVideoPtz videoPtz);
        void Unregister(ICommonVideoPtz videoPtz);

        PtzAttibuteInfo GetPtzAttributeInfo(PtzProtocol protocol);

        bool SupportPositionQuerying(string source);

        ICommonVideoSensor GetVideoSensor(string source);

        /// <summary>
        /// Takes the device object itself rather than a source string, unlike the per-source
        /// queries.
        /// </summary>
        void OverrideMaximumNumberOfProgrammablePresets(ICommonVideoPtz videoPtz);

        int HighestProgrammablePresetId(string source);
    }
}
