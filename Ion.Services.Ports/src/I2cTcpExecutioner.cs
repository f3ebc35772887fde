/*
 * Maps a parsed TCP command to an operation on an I2C bus of the local board and always produces
 * an answer message. Write-register commands answer with a generic success; read-register commands
 * answer with the data read. An invalid command, an unknown command, a missing bus or a failed
 * operation produces an error answer whose payload is the IonResult code as one byte.
 */
using System;
using System.Collections.Generic;

using Ion.Common;
using Ion.Framework;
using Ion.Framework.Logging;

using Ion.Services.Ports.Common;

namespace Ion.Services.Ports
{
    internal class I2cTcpExecutioner
    {
        private ILogger         m_Logger = null;
        private string          m_Name;
        private II2cBusManager  m_BusManager = null;

        public I2cTcpExecutioner(string name, II2cBusManager busManager)
        {
            m_Logger = IonLogger.GetInstance();
            m_Name = name;
            m_BusManager = busManager;
        }

        /// <summary>
        /// Builds the bus name from the message's bus id and the local board. For example, bus 2 on
        /// board 5 gives "i2cbus_2:5", which the manager resolves by the "2:5" suffix. It returns
        /// null when no such bus exists.
        /// </summary>
        private II2cBus GetI2cBus(byte busId)
        {
            // get local board
            var localboardId = BoardInfoWrapper.GetLocalBoardId();

            // build instance Id
            var instanceId = "i2cbus_" + System.Convert.ToString(busId) + ":" + System.Convert.ToString((int)localboardId);

            // return i2cbus instance
            return m_BusManager.GetI2cBus(instanceId);
        }

        /// <summary>
        /// On return answer is never null. A command whose Valid flag is false keeps the Error
        /// result. Command bytes other than write-register and read-register, including the raw
        /// read and write codes, give InvalidParam.
        /// </summary>
        public void Execute(I2cTcpMessage command, out I2cTcpMessage answer)
        {
            IonResult result = IonResult.Error;
            answer = null; // indicates no answer

            if (command.Valid)
            {
                switch (command.Command)
                {
                    case I2cTcpMessage.CMD_WRITE_REG:
                        result = ExecuteWriteReg(new I2cTcpMessageWriteReg(command));
                        break;

                    case I2cTcpMessage.CMD_READ_REG:
                        result = ExecuteReadReg(new I2cTcpMessageReadReg(command), out answer);
                        break;

                    default:
                        result = IonResult.InvalidParam;
                        break;
                }

            }

            if (result == IonResult.Success)
            {
                // Only the read path sets its own answer, so a successful write falls back to the
                // generic success message.
                if (answer == null)
                    answer = new I2cTcpMessageSuccess(command);
            }
            else
            {
                // The IonResult is cast to a byte to become the single payload byte of the error
                // answer.
                answer = new I2cTcpMessageError(command, (byte)result);
            }

            m_Logger.Log(TraceModule.Default, TraceLevel.Verbose, "{0} Answering {1} {2}", m_Name, answer.ToString(), answer.PayloadToString());
        }

        /// <summary>
        /// Checks the Valid flag of the typed wrapper, then returns the bus's own write result. It
        /// returns InvalidParam when the wrapper is invalid or the bus is not found.
        /// </summary>
        private IonResult ExecuteWriteReg(I2cTcpMessageWriteReg command)
        {
            m_Logger.Log(TraceModule.Default, TraceLevel.Verbose, "{0} Executing {1} {2}", m_Name, command.ToString(), command.PayloadToString());

            if (command.Valid)
            {
                II2cBus i2cBus = GetI2cBus(command.BusId);
                if (i2cBus != null)
                    return i2cBus.WriteRegister(command.SlaveAddress, command.Offset, command.Data);
            }

            return IonResult.InvalidParam;
        }

        /// <summary>
        /// A successful bus read becomes an answer holding the data read. If that answer's Valid
        /// flag is false, the result becomes Error, which makes Execute send an error message
        /// instead.
        /// </summary>
        private IonResult ExecuteReadReg(I2cTcpMessageReadReg command, out I2cTcpMessage answer)
        {
            m_Logger.Log(TraceModule.Default, TraceLevel.Verbose, "{0} Executing {1} {2}", m_Name, command.ToString(), command.PayloadToString());

            IonResult result = IonResult.InvalidParam;
            answer = null;
            if (command.Valid)
            {
                II2cBus i2cBus = GetI2cBus(command.BusId);
                if (i2cBus != null)
                {
                    List<byte> data = new List<byte>();
                    result = i2cBus.ReadRegister(command.SlaveAddress, command.Offset, command.DataLen, out data);
                    if (result == IonResult.Success)
                    {
                        answer = new I2cTcpMessageReadRegAnswer(command, data);
                        result = answer.Valid ? IonResult.Success : IonResult.Error;
                    }
                }
            }

            return result;
        }
    }
}
