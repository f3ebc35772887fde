/*
 * Defines the message model for the I2C TCP protocol. The base class holds sequence, bus id, slave
 * address, command byte, payload and a validity flag, together with the command and answer codes.
 * Success and error answers are built from the request through a reflection-based copy constructor
 * and then override command, payload and validity, so each answer echoes the request's sequence,
 * bus and slave.
 */
using Ion.Services.Ports;
using System;
using System.Linq;
using System.Reflection;

namespace Ion.Services.Ports
{
    /// <summary>
    /// This class contains all available I2C Bus/Slave command messages used by TCP/IP front-end API
    /// </summary>
    internal class I2cTcpMessage
    {
        #region Constants

        /// <summary>
        /// Answer codes and command codes share the same Command byte, so a message is told apart
        /// only by this value.
        /// </summary>
        public const byte ANS_SUCCESS = 6;
        public const byte ANS_ERROR = 21;

        public const byte CMD_WRITE_RAW = 33;
        public const byte CMD_READ_RAW = 34;
        public const byte CMD_WRITE_REG = 35;
        public const byte CMD_READ_REG = 36;
        public const byte ANS_READ_REG = 164;

        #endregion

        #region Locals / Accessors

        /// <summary>
        /// Carried from a request into its answer by the copy constructor, so a client can pair
        /// each answer with its request.
        /// </summary>
        public byte Sequence { get; private set; }
        public byte BusId { get; private set; }
        public byte SlaveAddress { get; private set; }
        public byte Command { get; protected set; }
        public byte[] Payload { get; protected set; }
        public bool Valid { get; protected set; }

        #endregion

        /// <summary>
        /// A default-built message has an empty payload and is marked invalid.
        /// </summary>
        public I2cTcpMessage()
        {
            Payload = new byte[0];
            Valid = false;
        }

        public I2cTcpMessage(bool valid, byte sequence, byte busId, byte slaveAddress, byte command, byte[] payload)
        {
            Valid = valid;
            Sequence = sequence;
            BusId = busId;
            SlaveAddress = slaveAddress;
            Command = command;
            Payload = payload;
        }

        /// <summary>
        /// Copies every public property that typeof(I2cTcpMessage) declares, including those with
        /// private setters such as Sequence. Properties declared only in derived classes are not
        /// copied. The Payload array is assigned by reference, so the copy shares it until a
        /// derived constructor replaces it.
        /// </summary>
        protected I2cTcpMessage(I2cTcpMessage msg)
        {
            // initialize all from previous message
            var props = typeof(I2cTcpMessage).GetProperties();
            foreach (var prop in props)
            {
                prop.SetValue(this, prop.GetValue(msg, null), null);
            }
        }

        /// <summary>
        /// Sequence, slave and command are shown as two-digit hex, the bus in decimal. Only the
        /// payload length is shown, with 0 when the payload is null.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Sequence:{0} Bus:{1} Slave:{2} Command:{3}", Sequence.ToString("X2"), BusId, SlaveAddress.ToString("X2"), Command.ToString("X2")) +
                  " Payload:" + (Payload == null ? "0" : Payload.Length.ToString()) +
                  String.Format(" Valid:{0}", Valid);
        }

        public virtual string PayloadToString()
        {
            // Shows each payload byte as two-digit hex, comma separated, and shows a null payload
            // as "[ ]".
            return "[" + (Payload != null ? String.Join(",", Payload.Select(s => s.ToString("X2"))) : " ") + "]";
        }
    }

    /// <summary>
    /// This class contains generic Success
    /// </summary>
    internal class I2cTcpMessageSuccess : I2cTcpMessage
    {
        /// <summary>
        /// The payload is set to null, so ToString reports a length of 0.
        /// </summary>
        public I2cTcpMessageSuccess(I2cTcpMessage msg) : base(msg)
        {
            Command = ANS_SUCCESS;
            Payload = null;
            Valid = true;
        }

        public override string PayloadToString()
        {
            return "(ANS_SUCCESS)";
        }
    }

    /// <summary>
    /// This class contains generic error, carrying Command parser errors
    /// </summary>
    internal class I2cTcpMessageError : I2cTcpMessage
    {
        /// <summary>
        /// The payload always holds exactly one byte, which PayloadToString reads as Payload[0].
        /// </summary>
        public I2cTcpMessageError(I2cTcpMessage msg, byte error) : base(msg)
        {
            Command = ANS_ERROR;
            Payload = new byte[] { error };
            Valid = true;
        }

        public override string PayloadToString()
        {
            return "(ANS_ERROR) Error:" + Payload[0].ToString("X2");
        }
    }
}
