/*
 * Contract for one CAN bus: set its mode, set receive masks and filters per queue, get empty
 * transmit messages, and send a batch with an optional timeout. Received messages arrive through
 * NewMessage and go back through ReleaseMessage.
 */
using Ion.Framework;

using Ion.Common;

namespace Ion.Services.Ports.Common
{
    public interface ICanBus : IDataObject, IApiComponent, IDatabase
    {
        event ICanBusNewMessageEvent NewMessage;
        CanBusCaracteristics GetBusCarateristics { get; }

        IonResult SetMode(CanBusMode Mode);
        IonResult SetRxMask(int QueueId, CanMessageId MaskId);
        IonResult SetRxFilter(int QueueId, int FilterId, CanMessageId MaskId);

        void ReleaseMessage(ICanBusMessage Msg);
        ICanBusTxMessage GetEmptyMessage();
        IonResult SendMessges(System.Collections.Generic.List<ICanBusTxMessage> MsgList, int Timeout = 0);
    }
}
