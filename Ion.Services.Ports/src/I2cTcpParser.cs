/*
 * Converts between raw TCP bytes and I2C messages. Deserialize feeds each received byte to
 * ParseByte, a state machine whose progress lives in a single ParserContext that persists between
 * calls, so a frame may arrive split across reads. Every finished frame, good or bad, becomes a
 * message queued for GetDeserializedMessage. Serialize writes the same layout for outgoing
 * messages: SOH, sequence, length, STX, bus, slave, a reserved zero, command, payload, ETX and an
 * additive checksum.
 */
using Ion.Framework.Logging;
using System;
using System.Collections.Generic;

namespace Ion.Services.Ports
{
    internal class I2cTcpParser
    {
        private const byte HEADER_SOH = 0x01;
        private const byte HEADER_STX = 0x02;
        private const byte FOOTER_ETX = 0x03;

        /// <summary>
        /// Byte offsets within a frame; the length byte counts the four command bytes plus the
        /// payload, and the footer is ETX followed by the checksum.
        /// </summary>
        private const int IDX_SOH = 0;
        private const int IDX_SEQ = 1;
        private const int IDX_LEN = 2;
        private const int IDX_STX = 3;
        private const int HEADER_LEN = 4;

        private const int IDX_BUS = 4;
        private const int IDX_SLAVE = 5;
        private const int IDX_CMD_RSV = 6;
        private const int IDX_CMD = 7;
        private const int CMD_LEN = 4;

        private const int IDX_PAYLOAD = 8;
        private const int FOOTER_LEN = 2;

        private readonly ILogger m_Logger = IonLogger.GetInstance();

        private readonly Queue<I2cTcpMessage> m_Messages = new Queue<I2cTcpMessage>();

        private readonly ParserContext m_Context = new ParserContext();
        private int m_PrevTick = 0;

        private class ParserContext
        {
            public int m_Index = 0;
            public int m_ByteCount = 0;
            public int m_PayloadIndex = 0;
            public int m_FooterIndex = 0;
            public byte m_Checksum = 0;

            public bool m_Complete = false;
            public bool m_Valid = false;

            public byte m_Sequence = 0;
            public byte m_BusId = 0;
            public byte m_SlaveAddress = 0;
            public byte m_Command = 0;

            public byte[] m_Payload;

            /// <summary>
            /// Reset leaves the checksum, header fields and payload untouched; the checksum
            /// restarts when the next SOH is accepted.
            /// </summary>
            public void Reset()
            {
                this.m_Index = 0;
                this.m_ByteCount = 0;
                this.m_PayloadIndex = 0;
                this.m_FooterIndex = 0;
                this.m_Complete = false;
                this.m_Valid = false;
            }
        }

        public I2cTcpParser()
        {
        }

        /// <summary>
        /// A single Deserialize call may queue several frames, which come out in arrival order,
        /// with null once the queue is empty.
        /// </summary>
        public I2cTcpMessage GetDeserializedMessage()
        {
            if (this.m_Messages.Count != 0)
                return this.m_Messages.Dequeue();
            else
                return null;
        }

        public void Deserialize(byte[] data, int size)
        {
            try
            {
                // Masking keeps the tick count non-negative; if more than 750 ms have passed since
                // the previous chunk, a half-parsed frame is dropped so stale bytes are not joined
                // to new ones.
                int currTick = Environment.TickCount & int.MaxValue;
                if ((currTick) > (this.m_PrevTick + 750))
                    this.m_Context.Reset();
                this.m_PrevTick = currTick;

                for (int i = 0; i < size; i++)
                {
                    // A true result means a frame has ended, on either a bad ETX or the checksum
                    // byte; the context is reset right after queueing so the next byte starts a
                    // new frame.
                    if (this.ParseByte(this.m_Context, data[i]))
                    {
                        var msg = new I2cTcpMessage(
                            this.m_Context.m_Valid,
                            this.m_Context.m_Sequence,
                            this.m_Context.m_BusId,
                            this.m_Context.m_SlaveAddress,
                            this.m_Context.m_Command,
                            this.m_Context.m_Payload);

                        this.m_Messages.Enqueue(msg);
                        this.m_Context.Reset();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception abandons the rest of this chunk and is logged; any partial frame
                // stays in the context until a later reset or the 750 ms gap.
                this.m_Logger.Log(TraceModule.COMMUNICATION, TraceLevel.WARNING, "I2cTcpParser: " + ex);
            }
        }

        public byte[] Serialize(I2cTcpMessage msg)
        {
            // Payload is optional
            int payloadLen = msg.Payload != null ? msg.Payload.Length : 0;
            // The frame is 8 header and command bytes, then the payload, then 2 footer bytes; e.g.
            // a 2-byte payload gives 12 bytes with a length byte of 6.
            byte[] buff = new byte[IDX_PAYLOAD + payloadLen + FOOTER_LEN];

            buff[IDX_SOH] = HEADER_SOH;
            buff[IDX_SEQ] = msg.Sequence;
            buff[IDX_LEN] = (byte)(CMD_LEN + payloadLen);
            buff[IDX_STX] = HEADER_STX;
            buff[IDX_BUS] = msg.BusId;
            buff[IDX_SLAVE] = msg.SlaveAddress;
            buff[IDX_CMD_RSV] = 0;
            buff[IDX_CMD] = msg.Command;

            if (msg.Payload != null)
                msg.Payload.CopyTo(buff, IDX_PAYLOAD);

            buff[IDX_PAYLOAD + payloadLen] = FOOTER_ETX;

            byte checksum = 0;
            int i = 0;
            // Sums bytes from SOH through ETX modulo 256 and leaves i on the last index; for the
            // 12-byte example the bound is 4 + 6 + 2 - 1 = 11, so bytes 0 to 10 are summed into
            // buff[11].
            for (; i < (HEADER_LEN + buff[IDX_LEN] + FOOTER_LEN - 1); ++i)
            {
                checksum += buff[i];
            }
            buff[i] = checksum;

            return buff;
        }

        private bool ParseByte(ParserContext context, byte data)
        {
            if (context.m_Complete)
                return false;

            // Parsing header
            if (context.m_Index < HEADER_LEN)
            {
                // At index 0 any byte other than SOH matches no branch and is skipped, which
                // resynchronises the stream on the next SOH.
                if ((context.m_Index == IDX_SOH) && (data == HEADER_SOH))
                {
                    context.m_Index++;
                    context.m_Checksum = data;
                }
                else if (context.m_Index == IDX_SEQ)
                {
                    context.m_Index++;
                    this.m_Context.m_Sequence = data;
                    context.m_Checksum += data;
                }
                else if (context.m_Index == IDX_LEN)
                {
                    context.m_Index++;
                    context.m_ByteCount = data;
                    context.m_Checksum += data;

                    // The footer position follows from the length byte; e.g. length 6 puts ETX at
                    // index 10 and the checksum at 11.
                    context.m_FooterIndex = HEADER_LEN + context.m_ByteCount;

                    // A length under four cannot hold the command bytes, so the frame is
                    // abandoned.
                    if (context.m_ByteCount < CMD_LEN)
                        context.Reset();
                }
                else if (context.m_Index == IDX_STX)
                {
                    context.m_Index++;
                    context.m_Checksum += data;

                    if (data != HEADER_STX)
                        context.Reset();
                }
            }
            else
            {
                // Parsing command (only 4 bytes)
                if (context.m_Index == IDX_BUS)
                {
                    context.m_Index++;
                    context.m_Checksum += data;
                    context.m_BusId = data;
                }
                else if (context.m_Index == IDX_SLAVE)
                {
                    context.m_Index++;
                    context.m_Checksum += data;
                    context.m_SlaveAddress = data;
                }
                else if (context.m_Index == IDX_CMD_RSV)
                {
                    context.m_Index++;
                    context.m_Checksum += data;
                }
                else if (context.m_Index == IDX_CMD)
                {
                    context.m_Index++;
                    context.m_Checksum += data;
                    context.m_Command = data;

                    // The payload array is sized from the length byte, so a length of exactly four
                    // gives an empty payload and the next byte is read as ETX.
                    context.m_Payload = new byte[context.m_ByteCount - CMD_LEN];
                }
                // Parsing payload
                else if (context.m_Index >= IDX_PAYLOAD && context.m_Index < context.m_FooterIndex)
                {
                    context.m_Index++;
                    context.m_Checksum += data;
                    context.m_Payload[context.m_PayloadIndex++] = data;
                }
                // Parsing footer
                else if (context.m_Index == context.m_FooterIndex)
                {
                    context.m_Index++;
                    context.m_Checksum += data;

                    // A wrong ETX ends the frame at once as invalid, without waiting for the
                    // checksum byte.
                    if (data != FOOTER_ETX)
                    {
                        context.m_Complete = true;
                        this.m_Context.m_Valid = false;
                        return true;
                    }
                }
                else if (context.m_Index == context.m_FooterIndex + 1)
                {
                    context.m_Complete = true;
                    // The frame is valid only if the running sum of all bytes from SOH through ETX
                    // equals the received checksum byte.
                    this.m_Context.m_Valid = (context.m_Checksum == data);
                    return true;
                }
                else
                {
                    context.Reset();
                }
            }

            return false;
        }
    }
}
