/*
 * CAN frame with an id, a remote flag, data with its size, and VariantList serialize and parse at
 * a caller-held offset.
 */
using Ion.Framework.Helpers;

namespace Ion.Services.Ports.Common
{
    public interface ICanBusMessage
    {
        CanMessageId MessageId { get; }
        bool Rtr { get; set; }
        int DataSize { get; set; }
        byte[] Data { get; }

        void Serialize(ref VariantList DataOut);

        bool Parse(VariantList SerializeData, ref int Offset);
    }
}
