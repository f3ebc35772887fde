/*
 * Reads and writes payload parameter labels and 16-bit values by payload and parameter id, and
 * reading a value also returns its maximum.
 */
namespace Ion.Services.Ports.Common
{
    public interface IPayloadControl
    {
        string GetPayloadParameterLabel(int payloadId, int parameterId);
        void SetPayloadParameterLabel(int payloadId, int parameterId, string label);

        ushort GetPayloadParameterValue(int payloadId, int parameterId, out ushort maxValue);
        void SetPayloadParameterValue(int payloadId, int parameterId, ushort value);
    }
}
