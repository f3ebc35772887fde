/*
 * Service that finds a serial port by source name or unique id, or lists all ports.
 */
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Ports.Common
{
    public interface ISerialPortManager : IService
    {
        ISerialPort GetSerialPort(string source);
        ISerialPort GetSerialPort(int UniqueId);
        IList<ISerialPort> ListSerialPorts();
    }
}
