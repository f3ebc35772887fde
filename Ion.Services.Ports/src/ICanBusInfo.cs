/*
 * Exposes a CAN bus's unmanaged handle, its transmit and receive message lists and the id of its
 * thread pool.
 */
using System;
using System.Collections.Generic;

using Ion.Services.Ports.Common;

namespace Ion.Services.Ports
{
    public interface ICanBusInfo
    {
        IntPtr Unamanged { get; }
        List<ICanBusTxMessage> TxMessageQueue { get; }
        List<ICanBusRxMessage> RxMessageQueue { get; }
        Int32 CanBusThreadPoolId { get; }
    }
}
