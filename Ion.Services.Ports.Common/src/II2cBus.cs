/*
 * Contract for one named I2C bus. It writes and reads registers on a slave address in 8-bit or
 * 16-bit words, and reads take a register count and return data through out lists. Callers can
 * also add and remove reserved slave addresses.
 */
using Ion.Common;
using System.Collections.Generic;
using System;
using Ion.Framework;

namespace Ion.Services.Ports.Common
{
    public interface II2cBus : IDatabase
    {
        string BusId { get; }
        void AddReservedSlave(Byte addr);
        void RemoveReservedSlave(Byte addr);
        IonResult WriteRegister(Byte slaveAdd, Byte registerAddress, List<Byte> registerData);
        IonResult WriteRegister(Byte slaveAdd, Byte registerAddress, List<UInt16> registerData);
        IonResult ReadRegister(Byte slaveAdd, Byte registerAddress, Byte registerCount, out List<Byte> registerData);
        IonResult ReadRegister(Byte slaveAdd, Byte registerAddress, Byte registerCount, out List<UInt16> registerData);
    }
}
