/*
 * Checks that a generic message is a register-write request (command 0x23) whose payload is an
 * offset, a length byte and then exactly that many data bytes, and exposes those fields to the
 * handler and to logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Ports
{
    internal class I2cTcpMessageWriteReg : I2cTcpMessage
    {
        public byte Offset { get; }

        public byte DataLen { get; }

        public List<byte> Data { get; }

        public I2cTcpMessageWriteReg(I2cTcpMessage msg)
            : base(msg)
        {
            // Rejects payloads shorter than three bytes and those whose length byte disagrees with
            // the bytes that follow; e.g. [0x10, 0x02, 0xAA, 0xBB] passes, while [0x10, 0x03,
            // 0xAA, 0xBB] fails.
            if ((msg.Command != 0x23) ||
                (this.Payload == null) || (this.Payload.Length < 3) || (this.Payload[1] != (this.Payload.Length - 2)))
            {
                this.Valid = false;
                return;
            }

            this.Offset = this.Payload[0];
            this.DataLen = this.Payload[1];
            if (this.DataLen == (this.Payload.Length - 2))
            {
                this.Data = new List<byte>(new ArraySegment<byte>(this.Payload, 2, this.DataLen));
            }
        }

        public override string PayloadToString()
        {
            // Data stays null on a rejected message, so an empty list is joined instead.
            return string.Format("(CMD_WRITE_REG) Offset:{0} DataLen:{1} Data:[", this.Offset.ToString("X2"), this.DataLen) +
                  (string.Join(",", this.Data != null ? this.Data.Select(s => s.ToString("X2")) : new List<string>())) + "]";
        }
    }
}
