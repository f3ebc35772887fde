/*
 * Stand-in for the serial line calls of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Services.Ports' Serial/LibWrap.cs): the board's UART
 * transceiver (RS-232, RS-422 or RS-485 line mode and the RS-485 Tx/Rx direction) and the TCP
 * keep-alive of the serial-over-IP sockets. The bytes themselves go through System.IO.Ports on the
 * port path the board describes. A plain tty or pty has no transceiver: the line mode is noted on
 * stderr and reported as set, the direction is accepted. The keep-alive is set on the socket for
 * real.
 */
#include <sys/socket.h>
#include "ionstub.h"

static int s_instance;

/* IntPtr SerialPortCtrlCreateInstance() */
ION_EXPORT void *SerialPortCtrlCreateInstance(void)
{
    return &s_instance;
}

/* void SerialPortCtrlDeleteInstance(IntPtr instance) */
ION_EXPORT void SerialPortCtrlDeleteInstance(void *instance)
{
    (void)instance;
}

/* int SerialPortCtrlSetMode(IntPtr, uint PortId, SerialPortMode Mode): 0 when set */
ION_EXPORT int32_t SerialPortCtrlSetMode(void *instance, uint32_t PortId, int32_t Mode)
{
    (void)instance;
    ionstub_note("serial port %u line mode %d; this port has no transceiver to switch", PortId, Mode);
    return 0;
}

/* int SerialPortCtrlSetTxRxMode(IntPtr, uint PortId, SerialPortTxRxMode TxRxMode): 0 when set */
ION_EXPORT int32_t SerialPortCtrlSetTxRxMode(void *instance, uint32_t PortId, int32_t TxRxMode)
{
    (void)instance;
    (void)PortId;
    (void)TxRxMode;
    return 0;
}

/* void SetTcpKeepAlive(int socketHandle) */
ION_EXPORT void SetTcpKeepAlive(int32_t socketHandle)
{
    int on = 1;
    if (setsockopt(socketHandle, SOL_SOCKET, SO_KEEPALIVE, &on, sizeof(on)) != 0)
        ionstub_note("keep-alive not set on socket %d", socketHandle);
}
