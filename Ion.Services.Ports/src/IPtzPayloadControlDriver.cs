/*
 * Adds per-payload preset and parameter commands to PTZ control and imaging features. Every method
 * takes a payload id plus a preset or parameter id and returns an IPtzCommandBuffer for that
 * request.
 */
using Ion.Services.Media.Common;
using Ion.Services.Ports.Ptz;

namespace Ion.Services.Ports {

    public interface IPtzPayloadControlDriver : IPtzControlDriver, IImagingFeatures
    {
        IPtzCommandBuffer GetPayloadPresetLabel(int payloadId, int presetId);

        IPtzCommandBuffer SetPayloadPresetLabel(int payloadId, int presetId, string label);

        IPtzCommandBuffer CallPayloadPreset(int payloadId, int presetId);

        IPtzCommandBuffer GetPayloadParameterLabel(int payloadId, int parameterId);

        IPtzCommandBuffer SetPayloadParameterLabel(int payloadId, int parameterId, string label);

        IPtzCommandBuffer GetPayloadParameterValue(int payloadId, int parameterId);

        /// <summary>
        /// Parameter values are unsigned 16-bit, so they range from 0 to 65535.
        /// </summary>
        IPtzCommandBuffer SetPayloadParameterValue(int payloadId, int parameterId, ushort value);
    }
}
