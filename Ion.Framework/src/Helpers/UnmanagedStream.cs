/*
 * Reads and writes fixed-width integers, booleans and length-prefixed strings at a moving offset
 * in a block of native memory. One offset serves both reads and writes and only moves forward, by
 * the width of each value. Nothing checks it against the size of the block, so a writer must size
 * the block beforehand, as VariantList.SerializeToUnmanaged does. Multi-byte integers pass through
 * MarshalEx byte-order helpers on the way in and out, and strings carry a 16-bit length that
 * includes their null terminator.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Ion.Framework.Helpers;

namespace Ion.Framework.Helpers
{
    public class UnmanagedStream
    {
        #region Constructors

        /// <summary>
        /// The block comes from the native VariantListAllocStream and this class never frees it;
        /// whoever ends up with Data releases it with VariantListReleaseStream.
        /// </summary>
        public UnmanagedStream(int size)
        {
            m_Data = VariantList.VariantListAllocStream(size);
        }

        // used for deserializing only
        public UnmanagedStream(IntPtr data)
        {
            m_Data = data;
        }

        #endregion

        #region Properties

        public IntPtr Data
        {
            // Always the start of the block, not the current offset.
            get { return m_Data; }
        }

        #endregion

        #region Methods

        #region Writing

        public Byte ReadByte()
        {
            byte value = Marshal.ReadByte(m_Data, m_Offset);
            ++m_Offset;
            return value;
        }

        // reads the given number of bytes
        public Byte[] ReadByte(int length)
        {
            // Reads one byte at a time through ReadByte, so the offset advances by length; a
            // length of 0 gives an empty array and reads nothing.
            Byte[] b = new Byte[length];
            for (int i = 0; i != length; ++i)
            {
                b[i] = ReadByte();
            }
            return b;
        }

        public void WriteByte(byte value)
        {
            Marshal.WriteByte(m_Data, m_Offset, value);
            ++m_Offset;
        }

        public void WriteByte(byte[] value, int offset, int length)
        {
            // Copies value[offset] up to, but not including, value[offset + length]; a length of 0
            // writes nothing.
            for (int i = offset, e = offset + length; i != e; ++i)
            {
                WriteByte(value[i]);
            }
        }

        public virtual Int16 ReadInt16()
        {
            Int16 value = Marshal.ReadInt16(m_Data, m_Offset);
            m_Offset += 2;
            // The raw bytes are read first and then passed through the MarshalEx helper, the
            // mirror of WriteInt16, which converts before it writes.
            value = MarshalEx.LittleToHostEndian16(value);

            return value;
        }

        public void WriteInt16(Int16 value)
        {
            value = MarshalEx.HostToLittleEndian16(value);
            Marshal.WriteInt16(m_Data, m_Offset, value);
            m_Offset += 2;
        }

        public virtual UInt16 ReadUInt16()
        {
            // The unsigned reads reuse the signed Marshal call and reinterpret the same bits, so
            // stored 0xFFFF comes back as 65535, not -1.
            UInt16 value = (UInt16)Marshal.ReadInt16(m_Data, m_Offset);
            m_Offset += 2;
            value = MarshalEx.LittleToHostEndian16(value);

            return value;
        }

        public void WriteUInt16(UInt16 value)
        {
            value = MarshalEx.HostToLittleEndian16(value);
            Marshal.WriteInt16(m_Data, m_Offset, (Int16)value);
            m_Offset += 2;
        }

        public virtual Int32 ReadInt32()
        {
            Int32 value = Marshal.ReadInt32(m_Data, m_Offset);
            m_Offset += 4;
            value = MarshalEx.LittleToHostEndian32(value);

            return value;
        }

        public void WriteInt32(Int32 value)
        {
            value = MarshalEx.HostToLittleEndian32(value);
            Marshal.WriteInt32(m_Data, m_Offset, value);
            m_Offset += 4;
        }

        public virtual UInt32 ReadUInt32()
        {
            UInt32 value = (UInt32)Marshal.ReadInt32(m_Data, m_Offset);
            m_Offset += 4;
            value = MarshalEx.LittleToHostEndian32(value);

            return value;
        }

        public void WriteUInt32(UInt32 value)
        {
            value = MarshalEx.HostToLittleEndian32(value);
            Marshal.WriteInt32(m_Data, m_Offset, (Int32)value);
            m_Offset += 4;
        }

        public virtual Int64 ReadInt64()
        {
            Int64 value = Marshal.ReadInt64(m_Data, m_Offset);
            m_Offset += 8;
            value = MarshalEx.LittleToHostEndian64(value);

            return value;
        }

        public void WriteInt64(Int64 value)
        {
            value = MarshalEx.HostToLittleEndian64(value);
            Marshal.WriteInt64(m_Data, m_Offset, value);
            m_Offset += 8;
        }

        public virtual UInt64 ReadUInt64()
        {
            UInt64 value = (UInt64)Marshal.ReadInt64(m_Data, m_Offset);
            m_Offset += 8;
            value = MarshalEx.LittleToHostEndian64(value);

            return value;
        }

        public void WriteUInt64(UInt64 value)
        {
            value = MarshalEx.HostToLittleEndian64(value);
            Marshal.WriteInt64(m_Data, m_Offset, (Int64)value);
            m_Offset += 8;
        }

        public virtual bool ReadBoolean()
        {
            byte bVal = ReadByte();
            // Any nonzero byte reads as true, while WriteBoolean only ever writes 1 or 0.
            return (bVal == 0) ? false : true;
        }

        public void WriteBoolean(bool value)
        {
            if(value)
                WriteByte(1);
            else
                WriteByte(0);
        }

        public string ReadString8()
        {
            // The prefix counts the terminator: "hi" is stored as 3, 'h', 'i', 0, so the loop
            // reads strLen - 1 = 2 bytes.
            UInt32 strLen = ReadUInt16();
            StringBuilder sb = new StringBuilder();

            // read all except the null terminator
            for (uint i = 0; i != (strLen - 1); ++i)
            {
                byte ch = ReadByte();
                // Each byte becomes the char with the same code, so bytes above 127 come back as
                // chars in the U+0080 to U+00FF range rather than being decoded.
                char chr = Convert.ToChar(ch);
                sb.Append(chr);
            }

            // read null terminator
            ReadByte();

            return sb.ToString();
        }

        public void WriteString8(string value)
        {
            // this includes a null terminator
            Byte[] bytes = ASCIIEncoding.ASCII.GetBytes(value);
            // ASCII encoding gives one byte per char and turns non-ASCII chars into '?', so the
            // prefix is the char count plus one.
            WriteUInt16((ushort)(bytes.Length + 1));
            WriteByte(bytes, 0, bytes.Length);
            WriteByte(0); // null terminator
        }

        public virtual string ReadString16()
        {
            UInt32 strLen = ReadUInt16();
            // Here the prefix counts bytes, terminator included: "hi" is 4 UTF-16 bytes plus 2
            // zero bytes, stored as 6, so strLen - 2 = 4 text bytes are read.
            Byte[] bytes = new Byte[strLen - 2];

            // read all except the null terminator
            int i;
            for (i = 0; i != (strLen - 2); ++i)
                bytes[i] = ReadByte();

            // read null terminator
            ReadByte();
            ReadByte();
            
            // UnicodeEncoding.Unicode is little-endian UTF-16, the same encoding WriteString16
            // uses.
            return UnicodeEncoding.Unicode.GetString(bytes);
        }

        public void WriteString16(string value)
        {
            // this includes a null terminator
            Byte[] bytes = UnicodeEncoding.Unicode.GetBytes(value);
            WriteUInt16((ushort)(bytes.Length + 2));
            WriteByte(bytes, 0, bytes.Length);
            WriteByte(0); // null terminator
            WriteByte(0);
        }

        #endregion

        #endregion

        #region Members

        /// <summary>
        /// Byte position of the next read or write, starting at 0; on one instance, reading after
        /// writing continues from where the writing stopped.
        /// </summary>
        private int m_Offset = 0;
        private IntPtr m_Data = IntPtr.Zero;
        
        UTF8Encoding encoding = new UTF8Encoding();

        #endregion
    }
}
