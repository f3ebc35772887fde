/*
 * Callback signature that hands one received CAN message to subscribers.
 */
namespace Ion.Services.Ports.Common
{
    public delegate void ICanBusNewMessageEvent (ICanBusRxMessage Message);
}
