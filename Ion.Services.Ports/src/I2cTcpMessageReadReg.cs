/*
 * Checks that a generic message is a register-read request (command 0x24 with a two-byte payload)
 * and exposes those two bytes as Offset and DataLen.
 */
namespace Ion.Services.Ports
{
    internal class I2cTcpMessageReadReg : I2cTcpMessage
    {
        public byte Offset { get; }

        public byte DataLen { get; }

        public I2cTcpMessageReadReg(I2cTcpMessage msg)
            : base(msg)
        {
            if (msg.Command != 0x24 || this.Payload == null || this.Payload.Length != 2)
            {
                this.Valid = false;
                return;
            }

            this.Offset = this.Payload[0];
            this.DataLen = this.Payload[1];
            // A zero-length read is rejected; e.g. payload [0x10, 0x04] gives Offset 0x10, DataLen
            // 4 and a valid message.
            this.Valid = (this.DataLen != 0);
        }

        public override string PayloadToString()
        {
            return string.Format("(CMD_READ_REG) Offset:{0} DataLen:{1}", this.Offset.ToString("X2"), this.DataLen);
        }
    }
}
