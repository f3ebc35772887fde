/*
 * Builds the reply to a register-read request, reusing the request's header fields but with
 * command 0xA4, and renders its payload for logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Ports
{
    internal class I2cTcpMessageReadRegAnswer : I2cTcpMessage
    {
        public I2cTcpMessageReadRegAnswer(I2cTcpMessageReadReg msg, List<byte> data)
            : base(msg)
        {
            this.Command = 0xA4;

            // If the bytes read differ in count from the requested length, the answer is marked
            // invalid and carries a zeroed two-byte payload with no data.
            if (msg.DataLen != data.Count)
            {
                this.Valid = false;
                this.Payload = new byte[2];
            }
            else
            {
                // The payload echoes Offset and DataLen and then the data, so DataLen 4 gives a
                // 6-byte payload.
                this.Payload = new byte[2 + msg.DataLen];
                this.Payload[0] = msg.Offset;
                this.Payload[1] = msg.DataLen;
                data.CopyTo(this.Payload, 2);
            }
        }

        public override string PayloadToString()
        {
            return "(ANS_READ_REG) " +
                   (string.Format("Offset:{0} DataLen:{1} ", this.Payload[0].ToString("X2"), this.Payload[1])) + "Data:[" +
                   (string.Join(",", new ArraySegment<byte>(this.Payload, 2, this.Payload.Length - 2).Select(s => s.ToString("X2")))) + "]";
        }
    }
}
