/*
 * Takes raw network bytes in and hands messages out as CommandBuffers.
 */
namespace Ion.Services.Ports.Common
{
    public interface ISerialNetFilter
    {
        void ProcessIncomingNetData(byte[] data, uint dataLen);
        CommandBuffer GetMessageData();
    }
}
