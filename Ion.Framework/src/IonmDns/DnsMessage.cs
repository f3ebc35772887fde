/*
 * Turns mDNS messages into bytes and back: CreateQuery and CreateResponse build a message in a
 * MemoryStream, while ParseQuestions and ParseResponse read a received buffer into Question and
 * Record objects. Every 16-bit field is big-endian through WriteUInt16 and ReadUInt16, and names
 * pass through WriteName, which writes plain labels, and ReadName, which also follows compression
 * pointers. Both parsers start after the fixed 12-byte header and return null, instead of
 * throwing, for a message of the wrong kind or one that ReadName or an index check finds
 * malformed. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Ion.IonmDns
{
    /// <summary>
    /// Encodes mDNS queries and decodes the resource records of DNS messages (RFC 1035 with name
    /// compression; RFC 6762 class bits).
    /// </summary>
    internal static class DnsMessage
    {
        public const ushort TYPE_A = 1;
        public const ushort TYPE_PTR = 12;
        public const ushort TYPE_TXT = 16;
        public const ushort TYPE_SRV = 33;
        public const ushort TYPE_ANY = 255;
        public const ushort CLASS_IN = 1;
        /// <summary>
        /// Top bit of a record's class: the record replaces what caches hold for its name and type
        /// (RFC 6762 10.2). In a question, the same bit asks for a unicast answer.
        /// </summary>
        public const ushort CLASS_FLUSH = 0x8000;

        /// <summary>
        /// One resource record in decoded form; only the fields that match Type are filled when
        /// parsing or used when writing.
        /// </summary>
        internal class Record
        {
            public string Name;
            public ushort Type;
            public uint Ttl;
            public string Target;          // PTR name, SRV target
            public int Port;               // SRV
            public IPAddress Address;      // A
            public Dictionary<string, string> Properties;   // TXT
            public int Priority;           // SRV
            public int Weight;             // SRV
            public bool CacheFlush;        // unique records of a responder
        }

        /// <summary>
        /// Only name and type are kept; the class of a question is skipped when parsing.
        /// </summary>
        internal class Question
        {
            public string Name;
            public ushort Type;
        }

        public static ushort ReadId(byte[] data)
        {
            return ReadUInt16(data, 0);
        }

        /// <summary>
        /// The questions of a query; null for a response or a malformed message.
        /// </summary>
        public static List<Question> ParseQuestions(byte[] data, int length)
        {
            try
            {
                // Bit 0x8000 of the flags word is QR; when set, the message is a response, which
                // is left to ParseResponse.
                if (length < 12 || (ReadUInt16(data, 2) & 0x8000) != 0)
                    return null;
                // QDCOUNT sits at offset 4, and the question section starts right after the
                // 12-byte header.
                int count = ReadUInt16(data, 4);
                int offset = 12;
                List<Question> list = new List<Question>(count);
                for (int i = 0; i < count; i++)
                {
                    Question question = new Question();
                    question.Name = ReadName(data, length, ref offset);
                    // Each question ends with type and class, two bytes each; one cut short
                    // rejects the whole message.
                    if (offset + 4 > length)
                        return null;
                    question.Type = ReadUInt16(data, offset);
                    // Skips type and class together, so the unicast-answer bit in the class is not
                    // kept.
                    offset += 4;
                    list.Add(question);
                }
                return list;
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        /// <summary>
        /// An authoritative response (flags 0x8400) carrying the answers and additional records.
        /// </summary>
        public static byte[] CreateResponse(ushort id, IList<Record> answers, IList<Record> additionals)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                WriteUInt16(ms, id);
                // 0x8400 sets QR (response) and AA (authoritative answer), with a zero response
                // code.
                WriteUInt16(ms, 0x8400);
                // No questions or authority records are written; ANCOUNT and ARCOUNT come from the
                // list sizes so they match the records that follow.
                WriteUInt16(ms, 0);
                WriteUInt16(ms, (ushort)answers.Count);
                WriteUInt16(ms, 0);
                WriteUInt16(ms, (ushort)additionals.Count);
                foreach (Record record in answers)
                    WriteRecord(ms, record);
                foreach (Record record in additionals)
                    WriteRecord(ms, record);
                return ms.ToArray();
            }
        }

        private static void WriteRecord(MemoryStream ms, Record record)
        {
            WriteName(ms, record.Name);
            WriteUInt16(ms, record.Type);
            // Class IN, with the cache-flush bit added for records a responder owns uniquely.
            WriteUInt16(ms, (ushort)(CLASS_IN | (record.CacheFlush ? CLASS_FLUSH : 0)));
            // The 32-bit TTL goes out as its high, then low, 16-bit half.
            WriteUInt16(ms, (ushort)(record.Ttl >> 16));
            WriteUInt16(ms, (ushort)record.Ttl);

            // RDATA is built in its own stream first because its length has to precede it in the
            // record.
            using (MemoryStream rdata = new MemoryStream())
            {
                switch (record.Type)
                {
                    case TYPE_PTR:
                        WriteName(rdata, record.Target);
                        break;
                    case TYPE_SRV:
                        WriteUInt16(rdata, (ushort)record.Priority);
                        WriteUInt16(rdata, (ushort)record.Weight);
                        WriteUInt16(rdata, (ushort)record.Port);
                        WriteName(rdata, record.Target);
                        break;
                    case TYPE_A:
                        // An A record carries the 4 bytes of an IPv4 address.
                        byte[] address = record.Address.GetAddressBytes();
                        rdata.Write(address, 0, address.Length);
                        break;
                    case TYPE_TXT:
                        // A TXT record with no properties is sent as a single zero-length string,
                        // so its RDATA is never empty.
                        if (record.Properties == null || record.Properties.Count == 0)
                            rdata.WriteByte(0);
                        else
                        {
                            foreach (KeyValuePair<string, string> property in record.Properties)
                            {
                                byte[] entry = Encoding.UTF8.GetBytes(property.Key + "=" + property.Value);
                                // Each TXT string has a one-byte length, so a key=value pair
                                // longer than 255 bytes is cut to its first 255 bytes.
                                int entryLength = Math.Min(entry.Length, 255);
                                rdata.WriteByte((byte)entryLength);
                                rdata.Write(entry, 0, entryLength);
                            }
                        }
                        break;
                }
                // RDLENGTH; types other than PTR, SRV, A and TXT get empty RDATA with length 0.
                WriteUInt16(ms, (ushort)rdata.Length);
                rdata.WriteTo(ms);
            }
        }

        /// <summary>
        /// A query message (id 0, no flags) with one question per (name, type).
        /// </summary>
        public static byte[] CreateQuery(IList<KeyValuePair<string, ushort>> questions)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                WriteUInt16(ms, 0);                     // id
                WriteUInt16(ms, 0);                     // flags: standard query
                // Unlike a response, a query carries only questions, so the three record counts
                // are 0.
                WriteUInt16(ms, (ushort)questions.Count);
                WriteUInt16(ms, 0);
                WriteUInt16(ms, 0);
                WriteUInt16(ms, 0);
                foreach (KeyValuePair<string, ushort> question in questions)
                {
                    WriteName(ms, question.Key);
                    WriteUInt16(ms, question.Value);
                    // Plain class IN with the unicast-response bit clear, so answers are asked for
                    // by multicast.
                    WriteUInt16(ms, CLASS_IN);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The answer, authority and additional records of a response; null for a query or a
        /// malformed message.
        /// </summary>
        public static List<Record> ParseResponse(byte[] data, int length)
        {
            try
            {
                if (length < 12)
                    return null;
                ushort flags = ReadUInt16(data, 2);
                if ((flags & 0x8000) == 0)
                    return null;                        // a query

                int questions = ReadUInt16(data, 4);
                // Answer, authority and additional sections are read into one list, in that order.
                int records = ReadUInt16(data, 6) + ReadUInt16(data, 8) + ReadUInt16(data, 10);
                int offset = 12;
                // Questions are skipped: the name, then four bytes of type and class.
                for (int i = 0; i < questions; i++)
                {
                    ReadName(data, length, ref offset);
                    offset += 4;
                }

                List<Record> list = new List<Record>();
                for (int i = 0; i < records; i++)
                {
                    Record record = new Record();
                    record.Name = ReadName(data, length, ref offset);
                    record.Type = ReadUInt16(data, offset);
                    // The class at offset + 2 is not read, so CacheFlush stays false on parsed
                    // records.
                    record.Ttl = ((uint)ReadUInt16(data, offset + 4) << 16) | ReadUInt16(data, offset + 6);
                    int rdLength = ReadUInt16(data, offset + 8);
                    offset += 10;
                    int rdStart = offset;
                    // A record whose RDATA runs past the message ends parsing; the records read so
                    // far are still returned.
                    if (rdStart + rdLength > length)
                        return list;

                    switch (record.Type)
                    {
                        case TYPE_PTR:
                            record.Target = ReadName(data, length, ref offset);
                            break;
                        case TYPE_SRV:
                            // SRV RDATA is priority, weight, port, then target; priority and
                            // weight are skipped.
                            record.Port = ReadUInt16(data, offset + 4);
                            offset += 6;
                            record.Target = ReadName(data, length, ref offset);
                            break;
                        case TYPE_A:
                            // An A record of any other length keeps a null Address.
                            if (rdLength == 4)
                            {
                                byte[] address = new byte[4];
                                Array.Copy(data, rdStart, address, 0, 4);
                                record.Address = new IPAddress(address);
                            }
                            break;
                        case TYPE_TXT:
                            record.Properties = ParseTxt(data, rdStart, rdLength);
                            break;
                    }
                    // Moves to the end of RDATA whatever was read, so unknown types and compressed
                    // targets don't shift the next record.
                    offset = rdStart + rdLength;
                    list.Add(record);
                }
                return list;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        private static Dictionary<string, string> ParseTxt(byte[] data, int start, int length)
        {
            // Keys compare case-insensitively; a repeated key keeps its last value.
            Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int offset = start;
            while (offset < start + length)
            {
                int stringLength = data[offset++];
                // A zero length or a string running past RDATA ends the scan, dropping anything
                // after it.
                if (stringLength == 0 || offset + stringLength > start + length)
                    break;
                string entry = Encoding.UTF8.GetString(data, offset, stringLength);
                offset += stringLength;
                int separator = entry.IndexOf('=');
                // A string without '=' maps to an empty value; "path=/x" gives key "path" and
                // value "/x".
                if (separator < 0)
                    properties[entry] = string.Empty;
                else
                    properties[entry.Substring(0, separator)] = entry.Substring(separator + 1);
            }
            return properties;
        }

        /// <summary>
        /// Reads a possibly compressed name; it ends with a dot ("host.local.").
        /// </summary>
        private static string ReadName(byte[] data, int length, ref int offset)
        {
            // For the bytes 4 "host" 5 "local" 0 the result is "host.local.", and offset moves
            // past the zero byte.
            StringBuilder sb = new StringBuilder();
            int position = offset;
            bool jumped = false;
            int jumps = 0;
            while (true)
            {
                if (position >= length)
                    throw new InvalidDataException("Name beyond the message.");
                int labelLength = data[position];
                // The top two bits 11 mark a compression pointer, whose 14-bit target is the low
                // six bits of this byte and the whole next byte.
                if ((labelLength & 0xC0) == 0xC0)
                {
                    // Caps the jumps so that pointers forming a cycle end in an error instead of
                    // looping forever.
                    if (++jumps > 32)
                        throw new InvalidDataException("Name compression loop.");
                    int pointer = ((labelLength & 0x3F) << 8) | data[position + 1];
                    // Only the first pointer moves the caller's offset, to just after its two
                    // bytes; later jumps only move the read position.
                    if (!jumped)
                        offset = position + 2;
                    jumped = true;
                    position = pointer;
                    continue;
                }
                position++;
                if (labelLength == 0)
                    break;
                if (position + labelLength > length)
                    throw new InvalidDataException("Label beyond the message.");
                sb.Append(Encoding.UTF8.GetString(data, position, labelLength)).Append('.');
                position += labelLength;
            }
            if (!jumped)
                offset = position;
            // The root name, a lone zero byte, reads as ".".
            return sb.Length == 0 ? "." : sb.ToString();
        }

        private static void WriteName(Stream stream, string name)
        {
            // The trailing dot is dropped so "host.local." and "host.local" write the same labels;
            // names are written without compression.
            foreach (string label in name.TrimEnd('.').Split('.'))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(label);
                // A label length has to fit in six bits, up to 63, since the top two bits mark
                // pointers; an empty label, as in "a..b", is rejected too.
                if (bytes.Length == 0 || bytes.Length > 63)
                    throw new ArgumentException("Invalid DNS name: " + name, "name");
                stream.WriteByte((byte)bytes.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
            stream.WriteByte(0);
        }

        /// <summary>
        /// Network byte order: high byte first.
        /// </summary>
        private static void WriteUInt16(Stream stream, ushort value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static ushort ReadUInt16(byte[] data, int offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }
    }
}
