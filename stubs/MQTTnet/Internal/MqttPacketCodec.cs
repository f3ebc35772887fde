// Stand-in for MQTTnet 4.x: encoding and decoding of the MQTT 3.1, 3.1.1 and 5.0 control packets
// that the client sends and receives (written from the MQTT specifications).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Client;
using MQTTnet.Formatter;
using MQTTnet.Protocol;

namespace MQTTnet.Internal
{
    /// <summary>
    /// One control packet: the first header byte and the bytes that follow the remaining length.
    /// </summary>
    internal sealed class MqttPacket
    {
        internal const int CONNECT = 1;
        internal const int CONNACK = 2;
        internal const int PUBLISH = 3;
        internal const int PUBACK = 4;
        internal const int PUBREC = 5;
        internal const int PUBREL = 6;
        internal const int PUBCOMP = 7;
        internal const int SUBSCRIBE = 8;
        internal const int SUBACK = 9;
        internal const int PINGREQ = 12;
        internal const int PINGRESP = 13;
        internal const int DISCONNECT = 14;

        internal byte Header { get; set; }

        internal byte[] Body { get; set; }

        internal int Type => Header >> 4;

        /// <summary>
        /// Packet identifier of PUBACK, PUBREC, PUBREL, PUBCOMP and SUBACK: the first two bytes.
        /// </summary>
        internal ushort PacketId => (ushort)((Body[0] << 8) | Body[1]);
    }

    internal static class MqttPacketCodec
    {
        internal static readonly byte[] PingReq = { 0xC0, 0x00 };

        /// <summary>
        /// Reads one packet; null when the connection ended before its first byte.
        /// </summary>
        internal static async Task<MqttPacket> ReadPacketAsync(IMqttChannel channel, CancellationToken cancellationToken)
        {
            var one = new byte[1];
            if (await channel.ReadAsync(one, 0, 1, cancellationToken).ConfigureAwait(false) == 0)
            {
                return null;
            }
            var header = one[0];

            int length = 0;
            for (int shift = 0; ; shift += 7)
            {
                if (shift > 21)
                {
                    throw new InvalidDataException("The remaining length of a packet is longer than four bytes.");
                }
                await ReadExactAsync(channel, one, 1, cancellationToken).ConfigureAwait(false);
                length |= (one[0] & 0x7F) << shift;
                if ((one[0] & 0x80) == 0)
                {
                    break;
                }
            }

            var body = new byte[length];
            await ReadExactAsync(channel, body, length, cancellationToken).ConfigureAwait(false);
            return new MqttPacket { Header = header, Body = body };
        }

        private static async Task ReadExactAsync(IMqttChannel channel, byte[] buffer, int count, CancellationToken cancellationToken)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = await channel.ReadAsync(buffer, offset, count - offset, cancellationToken).ConfigureAwait(false);
                if (read == 0)
                {
                    throw new EndOfStreamException("The connection ended in the middle of a packet.");
                }
                offset += read;
            }
        }

        internal static byte[] EncodeConnect(MqttClientOptions options)
        {
            var writer = new PacketWriter();
            if (options.ProtocolVersion == MqttProtocolVersion.V310)
            {
                writer.WriteString("MQIsdp");
                writer.WriteByte(3);
            }
            else
            {
                writer.WriteString("MQTT");
                writer.WriteByte((byte)options.ProtocolVersion);
            }

            byte flags = 0;
            if (options.CleanSession)
            {
                flags |= 0x02;
            }
            if (options.UserName != null)
            {
                flags |= 0x80;
            }
            if (options.Password != null)
            {
                flags |= 0x40;
            }
            writer.WriteByte(flags);
            writer.WriteUInt16((ushort)Math.Min(ushort.MaxValue, Math.Max(0, (int)options.KeepAlivePeriod.TotalSeconds)));
            // The CONNECT packet always gets an empty MQTT 5 properties field, whatever the
            // options hold, unlike the real MQTTnet client, which writes its MQTT 5 connect
            // properties, such as session expiry or receive maximum, when they are set.
            WriteNoProperties(writer, options.ProtocolVersion);

            writer.WriteString(options.ClientId);
            if (options.UserName != null)
            {
                writer.WriteString(options.UserName);
            }
            if (options.Password != null)
            {
                writer.WriteBinary(options.Password);
            }
            return writer.ToPacket(MqttPacket.CONNECT << 4);
        }

        /// <summary>
        /// MQTT 5 gives the reason code itself; the MQTT 3.1.1 return codes 1 to 5 map onto the
        /// reason codes of the same meaning.
        /// </summary>
        internal static MqttClientConnectResult DecodeConnAck(MqttPacket packet, MqttProtocolVersion version)
        {
            if (packet.Body.Length < 2)
            {
                throw new InvalidDataException("The CONNACK packet is too short.");
            }

            // The session-present flag in the first body byte is never read, and under MQTT 5 the
            // CONNACK properties after the reason code are left undecoded, so the result carries
            // only ResultCode; the real MQTTnet client also reports the session-present state and
            // the server's MQTT 5 connect properties.
            int code = packet.Body[1];
            MqttClientConnectResultCode resultCode;
            if (version == MqttProtocolVersion.V500)
            {
                resultCode = (MqttClientConnectResultCode)code;
            }
            else
            {
                switch (code)
                {
                    case 0: resultCode = MqttClientConnectResultCode.Success; break;
                    case 1: resultCode = MqttClientConnectResultCode.UnsupportedProtocolVersion; break;
                    case 2: resultCode = MqttClientConnectResultCode.ClientIdentifierNotValid; break;
                    case 3: resultCode = MqttClientConnectResultCode.ServerUnavailable; break;
                    case 4: resultCode = MqttClientConnectResultCode.BadUserNameOrPassword; break;
                    case 5: resultCode = MqttClientConnectResultCode.NotAuthorized; break;
                    default: resultCode = MqttClientConnectResultCode.UnspecifiedError; break;
                }
            }
            return new MqttClientConnectResult { ResultCode = resultCode };
        }

        internal static byte[] EncodePublish(MqttApplicationMessage message, ushort packetId, MqttProtocolVersion version)
        {
            var writer = new PacketWriter();
            writer.WriteString(message.Topic);
            if (message.QualityOfServiceLevel != MqttQualityOfServiceLevel.AtMostOnce)
            {
                writer.WriteUInt16(packetId);
            }
            WriteNoProperties(writer, version);
            var payload = message.PayloadSegment;
            if (payload.Array != null)
            {
                writer.WriteBytes(payload.Array, payload.Offset, payload.Count);
            }
            return writer.ToPacket((MqttPacket.PUBLISH << 4) | ((int)message.QualityOfServiceLevel << 1));
        }

        internal static MqttApplicationMessage DecodePublish(MqttPacket packet, MqttProtocolVersion version, out ushort packetId)
        {
            var reader = new PacketReader(packet.Body);
            // Only the QoS bits of the fixed header are used; the retain flag (bit 0) and the
            // duplicate flag (bit 3) are dropped here, whereas the real MQTTnet decoder sets
            // Retain and Dup on the received message.
            var qos = (MqttQualityOfServiceLevel)((packet.Header >> 1) & 0x03);
            var topic = reader.ReadString();
            packetId = qos == MqttQualityOfServiceLevel.AtMostOnce ? (ushort)0 : reader.ReadUInt16();
            // Under MQTT 5 the PUBLISH properties are skipped, not parsed, so user properties,
            // content type, response topic and the like never reach the message; the real MQTTnet
            // decoder reads them into the application message.
            SkipProperties(reader, version);
            return new MqttApplicationMessage
            {
                Topic = topic,
                QualityOfServiceLevel = qos,
                PayloadSegment = new ArraySegment<byte>(reader.ReadRest())
            };
        }

        /// <summary>
        /// PUBACK, PUBREC, PUBREL and PUBCOMP: the packet id, and under MQTT 5 an omitted reason
        /// code means success.
        /// </summary>
        internal static byte[] EncodeAck(int type, ushort packetId)
        {
            var flags = type == MqttPacket.PUBREL ? 0x02 : 0x00;
            return new byte[] { (byte)((type << 4) | flags), 0x02, (byte)(packetId >> 8), (byte)packetId };
        }

        internal static int DecodePubAckReason(MqttPacket packet)
        {
            return packet.Body.Length > 2 ? packet.Body[2] : 0;
        }

        internal static byte[] EncodeSubscribe(MqttClientSubscribeOptions options, ushort packetId, MqttProtocolVersion version)
        {
            var writer = new PacketWriter();
            writer.WriteUInt16(packetId);
            WriteNoProperties(writer, version);
            foreach (var filter in options.TopicFilters)
            {
                writer.WriteString(filter.Topic);
                writer.WriteByte((byte)filter.QualityOfServiceLevel);
            }
            return writer.ToPacket((MqttPacket.SUBSCRIBE << 4) | 0x02);
        }

        internal static List<MqttClientSubscribeResultItem> DecodeSubAck(MqttPacket packet, MqttProtocolVersion version)
        {
            var reader = new PacketReader(packet.Body);
            reader.ReadUInt16();
            SkipProperties(reader, version);
            var items = new List<MqttClientSubscribeResultItem>();
            foreach (var code in reader.ReadRest())
            {
                items.Add(new MqttClientSubscribeResultItem { ResultCode = (MqttClientSubscribeResultCode)code });
            }
            return items;
        }

        internal static byte[] EncodeDisconnect(MqttClientDisconnectOptionsReason reason, MqttProtocolVersion version)
        {
            if (version == MqttProtocolVersion.V500 && reason != MqttClientDisconnectOptionsReason.NormalDisconnection)
            {
                return new byte[] { MqttPacket.DISCONNECT << 4, 0x01, (byte)reason };
            }
            return new byte[] { MqttPacket.DISCONNECT << 4, 0x00 };
        }

        private static void WriteNoProperties(PacketWriter writer, MqttProtocolVersion version)
        {
            if (version == MqttProtocolVersion.V500)
            {
                writer.WriteVariableInteger(0);
            }
        }

        private static void SkipProperties(PacketReader reader, MqttProtocolVersion version)
        {
            if (version == MqttProtocolVersion.V500 && reader.Remaining > 0)
            {
                reader.Skip(reader.ReadVariableInteger());
            }
        }

        private sealed class PacketWriter
        {
            private readonly MemoryStream m_Body = new MemoryStream();

            internal void WriteByte(byte value) => m_Body.WriteByte(value);

            internal void WriteBytes(byte[] buffer, int offset, int count) => m_Body.Write(buffer, offset, count);

            internal void WriteUInt16(ushort value)
            {
                m_Body.WriteByte((byte)(value >> 8));
                m_Body.WriteByte((byte)value);
            }

            internal void WriteString(string value) => WriteBinary(Encoding.UTF8.GetBytes(value ?? string.Empty));

            internal void WriteBinary(byte[] value)
            {
                if (value.Length > ushort.MaxValue)
                {
                    throw new ArgumentException("A string or binary field is longer than 65535 bytes.");
                }
                WriteUInt16((ushort)value.Length);
                m_Body.Write(value, 0, value.Length);
            }

            internal void WriteVariableInteger(int value) => WriteVariableInteger(m_Body, value);

            internal byte[] ToPacket(int header)
            {
                var packet = new MemoryStream((int)m_Body.Length + 5);
                packet.WriteByte((byte)header);
                WriteVariableInteger(packet, (int)m_Body.Length);
                m_Body.Position = 0;
                m_Body.CopyTo(packet);
                return packet.ToArray();
            }

            private static void WriteVariableInteger(Stream stream, int value)
            {
                do
                {
                    var digit = (byte)(value & 0x7F);
                    value >>= 7;
                    stream.WriteByte(value > 0 ? (byte)(digit | 0x80) : digit);
                }
                while (value > 0);
            }
        }

        private sealed class PacketReader
        {
            private readonly byte[] m_Buffer;
            private int m_Position;

            internal PacketReader(byte[] buffer)
            {
                m_Buffer = buffer;
            }

            internal int Remaining => m_Buffer.Length - m_Position;

            internal byte ReadByte()
            {
                if (Remaining < 1)
                {
                    throw new InvalidDataException("A packet ended before its fields.");
                }
                return m_Buffer[m_Position++];
            }

            internal ushort ReadUInt16() => (ushort)((ReadByte() << 8) | ReadByte());

            internal string ReadString()
            {
                int length = ReadUInt16();
                if (Remaining < length)
                {
                    throw new InvalidDataException("A string field runs past the end of its packet.");
                }
                var value = Encoding.UTF8.GetString(m_Buffer, m_Position, length);
                m_Position += length;
                return value;
            }

            internal int ReadVariableInteger()
            {
                int value = 0;
                for (int shift = 0; shift <= 21; shift += 7)
                {
                    var digit = ReadByte();
                    value |= (digit & 0x7F) << shift;
                    if ((digit & 0x80) == 0)
                    {
                        return value;
                    }
                }
                throw new InvalidDataException("A variable byte integer is longer than four bytes.");
            }

            internal void Skip(int count)
            {
                if (Remaining < count)
                {
                    throw new InvalidDataException("A properties field runs past the end of its packet.");
                }
                m_Position += count;
            }

            internal byte[] ReadRest()
            {
                var rest = new byte[Remaining];
                Buffer.BlockCopy(m_Buffer, m_Position, rest, 0, rest.Length);
                m_Position = m_Buffer.Length;
                return rest;
            }
        }
    }
}
