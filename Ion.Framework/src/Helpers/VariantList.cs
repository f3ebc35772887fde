/*
 * Builds a list of typed Variant entries, each tagged with a numeric identifier, and converts it
 * to and from a flat native buffer shared with Ion.Unmanaged.dll. The Insert methods set the type,
 * identifier, Size and value together, and the serializer relies on Size as the payload length.
 * SerializeToUnmanaged first sums the exact byte count and allocates a native stream of that size.
 * It then writes an 8-byte header and each entry in list order; nested lists are serialized into a
 * separate buffer and copied in. DeserializeFromUnmanaged walks the same layout with one shared
 * stream and recurses for nested lists, so the offset lands after each one.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ion.Framework.Helpers;

namespace Ion.Framework.Helpers
{
    // STL vector is to C++ as a List is to C# :)
    public class VariantList : List<Variant>
    {
        #region DllImport

        // stream data unmanaged memory
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern IntPtr VariantListAllocStream(int size);
        
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void VariantListReleaseStream(IntPtr stream);
        
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        private static extern void VariantListTest(IntPtr stream1, out IntPtr stream2);

        #endregion

        #region Methods
        
        #region Storing

        // replacement for Add(), allows you to specify identifier
        public void Insert(Int16 value, uint Identifier)
        {
            // Each fixed-size Insert follows this pattern; Size is the payload width written after
            // the 6-byte entry header, here 2 for a 16-bit value.
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_INT16;
            v.Identifier = Identifier;
            v.Size = 2;
            v.Int16 = value;
            Add(v);
        }

        public void Insert(UInt16 value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_UINT16;
            v.Identifier = Identifier;
            v.Size = 2;
            v.UInt16 = value;
            Add(v);
        }

        public void Insert(Int32 value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_INT32;
            v.Identifier = Identifier;
            v.Size = 4;
            v.Int32 = value;
            Add(v);
        }

        public void Insert(UInt32 value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_UINT32;
            v.Identifier = Identifier;
            v.Size = 4;
            v.UInt32 = value;
            Add(v);
        }

        public void Insert(Int64 value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_INT64;
            v.Identifier = Identifier;
            v.Size = 8;
            v.Int64 = value;
            Add(v);
        }

        public void Insert(UInt64 value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_UINT64;
            v.Identifier = Identifier;
            v.Size = 8;
            v.UInt64 = value;
            Add(v);
        }

        public void Insert(bool value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_BOOLEAN;
            v.Identifier = Identifier;
            v.Size = 1;
            v.Boolean = value;
            Add(v);
        }

        public void InsertAsciiChar(char value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_CHAR;
            v.Identifier = Identifier;
            v.Size = 1;
            v.Char = value;
            Add(v);
        }

        public void Insert(byte value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_BYTE;
            v.Identifier = Identifier;
            v.Size = 1;
            v.Byte = value;
            Add(v);
        }

        /// <summary>
        /// Stored as its 16-bit code unit, 2 bytes, under VT_CHAR16 rather than the single-byte
        /// VT_CHAR.
        /// </summary>
        public void InsertUnicodeChar(char value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_CHAR16;
            v.Identifier = Identifier;
            v.Size = 2;
            v.Char16 = value;
            Add(v);
        }

        /// <summary>
        /// Same 4-byte signed payload as Insert(Int32), differing only in the VT_RESULT tag.
        /// </summary>
        public void InsertIonResult(Int32 value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_RESULT;
            v.Identifier = Identifier;
            v.Size = 4;
            v.Result = value;
            Add(v);
        }

        public void InsertAsciiString(string value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_STRING8;
            v.Identifier = Identifier;
            // Size is the char count plus the terminator, so "abc" gives 4; WriteString8 emits one
            // byte per char, so this matches the bytes written after the 2-byte prefix. A null
            // value throws here at value.Length.
            v.Size = (uint)value.Length + 1;
            v.String = value;
            Add(v);
        }

        /// <summary>
        /// A null-terminated string sent as its UTF-8 bytes (VT_STRING8), so text beyond ASCII
        /// keeps its characters; Size counts the bytes and the terminator.
        /// </summary>
        public void InsertUTF8String(string value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_STRING8;
            v.Identifier = Identifier;
            // A null value is treated as empty, which gives Size 1 for the terminator alone; "é"
            // encodes to 2 bytes, so Size 3. The bytes are kept in Data rather than String.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            v.Size = (uint)bytes.Length + 1;
            v.Data = bytes;
            Add(v);
        }

        /// <summary>
        /// A 32-bit value without identifier (0).
        /// </summary>
        public void Insert(UInt32 value)
        {
            Insert(value, 0);
        }

        public void InsertUnicodeString(string value, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_STRING16;
            v.Identifier = Identifier;
            // UTF-16 takes 2 bytes per char plus a 2-byte terminator: "hi" gives (2 + 1) * 2 = 6,
            // matching WriteString16.
            v.Size = ((uint)value.Length + 1) * 2;
            v.String = value;
            Add(v);
        }

        public void Insert(Byte[] data, uint size, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_BYTEARRAY;
            v.Identifier = Identifier;
            // size may be smaller than data.Length; the serializer writes exactly size bytes from
            // index 0, so data must hold at least that many.
            v.Size = size;
            v.Data = data;
            Add(v);
        }

        public void Insert(VariantList List, uint Identifier)
        {
            Variant v = new Variant();
            v.VariantType = VariantEnum.VT_SERIALIZEDVARIANT;
            v.Identifier = Identifier;
            // 4 covers only the size prefix, and 4 is also the value written into that prefix;
            // deserialization finds the end of the nested list by parsing it, not from this
            // prefix.
            v.Size = 4;
            v.VariantList = List;
            Add(v);
        }

        #endregion

        #region Serializing

        /// <summary>
        /// Returns the total byte count, which is also the first Int32 of the header, and hands out
        /// the native buffer through data; the caller owns that buffer and releases it with
        /// VariantListReleaseStream, as SerializeNested does. Example: an INT32 plus a STRING8
        /// "abc" gives 8 + (6 + 4) + (6 + 2 + 4) = 30.
        /// </summary>
        public int SerializeToUnmanaged(out IntPtr data)
        {
            // calculate size required
            int size = 0;
            int c = this.Count;

            // size of packet header and variant count
            size += 8;
            for (int i = 0, e = Count; i != e; ++i)
            {
                Variant element = this[i];

                // size of variant
                size += (int)element.Size;
                
                // Strings add their 2-byte length prefix and byte arrays their 4-byte length; Size
                // already holds the text with its terminator, or the array bytes.
                if(element.VariantType == VariantEnum.VT_STRING8 || element.VariantType == VariantEnum.VT_STRING16)
                    // size of string length
                    size += 2;
                else if(element.VariantType == VariantEnum.VT_BYTEARRAY)
                    // size of array length
                    size += 4;
                else if(element.VariantType == VariantEnum.VT_SERIALIZEDVARIANT)
                    // size of the nested list written after the size prefix
                    size += SerializeNested(element.VariantList).Length;
            }
            // add 6 bytes for each variants type header (identifier and variant type)
            size += 6 * c;

            // allocate stream
            UnmanagedStream us = new UnmanagedStream(size);

            // write header
            us.WriteInt32(size);
            // Header: the total size, then the entry count, 4 bytes each; these are the 8 bytes
            // counted first in the size pass.
            us.WriteInt32(c);

            for (int i = 0, e = Count; i != e; ++i)
            {
                Variant element = this[i];

                // write element to list
                switch(element.VariantType)
                {
                    // Every case starts with the same 6-byte entry header, a 4-byte identifier
                    // then the type as a 16-bit number, which accounts for the 6 * c in the size.
                    case VariantEnum.VT_INT16:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteInt16(element.Int16);
                        break;

                    case VariantEnum.VT_UINT16:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteUInt16(element.UInt16);
                        break;

                    case VariantEnum.VT_INT32:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteInt32(element.Int32);
                        break;

                    case VariantEnum.VT_UINT32:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteUInt32(element.UInt32);
                        break;

                    case VariantEnum.VT_INT64:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteInt64(element.Int64);
                        break;

                    case VariantEnum.VT_UINT64:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteUInt64(element.UInt64);
                        break;

                    case VariantEnum.VT_BOOLEAN:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteBoolean(element.Boolean);
                        break;

                    case VariantEnum.VT_CHAR:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        // Convert.ToByte throws OverflowException for a char above 255, so only
                        // single-byte chars can go out as VT_CHAR.
                        us.WriteByte(Convert.ToByte(element.Char));
                        break;

                    case VariantEnum.VT_BYTE:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteByte(element.Byte);
                        break;

                    case VariantEnum.VT_CHAR16:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteUInt16(element.Char16);
                        break;

                    case VariantEnum.VT_RESULT:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteInt32(element.Result);
                        break;

                    case VariantEnum.VT_STRING8:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        // Both branches write the same layout: a 2-byte length of bytes plus one,
                        // the bytes, then a zero. Size + 2 from the size pass therefore fits
                        // either branch; the string branch goes through WriteString8's ASCII
                        // encoding.
                        if (element.Value is byte[])
                        {
                            // UTF-8 text from InsertUTF8String: the bytes as they are.
                            byte[] utf8 = (byte[])element.Value;
                            us.WriteUInt16((ushort)(utf8.Length + 1));
                            us.WriteByte(utf8, 0, utf8.Length);
                            us.WriteByte(0);
                        }
                        else
                        {
                            us.WriteString8(element.String);
                        }
                        break;

                    case VariantEnum.VT_STRING16:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));
                        us.WriteString16(element.String);
                        break;

                    // The 4-byte length written is Size, and exactly Size bytes are copied from
                    // Data, so the length on the wire follows Size even when Data is longer.
                    case VariantEnum.VT_BYTEARRAY:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));

                        // write the size of the data
                        us.WriteUInt32(Convert.ToUInt32(element.Size));

                        // write the data
                        us.WriteByte(element.Data, 0, (int)element.Size);

                        break;

                    // The size pass counts the fixed 6 bytes, Size (4) for the size prefix and the
                    // bytes of the nested list, which follows the prefix with its own header.
                    case VariantEnum.VT_SERIALIZEDVARIANT:
                        us.WriteUInt32(element.Identifier);
                        us.WriteUInt16(Convert.ToUInt16(element.VariantType));

                        // write the size of the data
                        us.WriteUInt32(Convert.ToUInt32(element.Size));

                        // write the nested list, header included
                        byte[] nestedBytes = SerializeNested(element.VariantList);
                        // The nested list is serialized again here; the same list serialized the
                        // same way yields as many bytes as the size pass counted.
                        us.WriteByte(nestedBytes, 0, nestedBytes.Length);
                        break;
                }
            }

            data = us.Data;

            return (size);
        }

        /// <summary>
        /// Serializes a nested list into its own native buffer, copies all n bytes, its 8-byte
        /// header included, into a managed array, and releases the buffer at once. Both passes call
        /// it, so each nested list is serialized twice per outer call, and a list nested k levels
        /// deep is serialized 2^k times.
        /// </summary>
        private static byte[] SerializeNested(VariantList list)
        {
            IntPtr nested;
            int n = list.SerializeToUnmanaged(out nested);
            byte[] bytes = new byte[n];
            Marshal.Copy(nested, bytes, 0, n);
            VariantListReleaseStream(nested);
            return bytes;
        }

        // Deserializing differs because we need to know how
        // many bytes we took up so the subclasses can shift
        // their pointer accordingly
        public void DeserializeFromUnmanaged(IntPtr data)
        {

            // Wraps the caller's pointer at offset 0 without taking ownership; entries are
            // appended with Add, so any entries already in the list stay in front.
            UnmanagedStream reader = new UnmanagedStream(data);

            InternalDeserializeFromUnmanaged(reader);
        }

        private void InternalDeserializeFromUnmanaged(UnmanagedStream us)
        {
            // move past the packet size
            us.ReadInt32();

            // get the variant count
            uint variantCount = us.ReadUInt32();

            // A count of 0 adds nothing.
            for (uint v = 0; v < variantCount; v++)
            {
                Variant element = new Variant();

                // get variant identifier
                element.Identifier = us.ReadUInt32();

                // get the variant type
                element.VariantType = (VariantEnum) us.ReadUInt16();

                // A type with no case here consumes no payload: the element is added with only its
                // identifier and type, and the next read starts right after the type field.
                switch (element.VariantType)
                {
                    case VariantEnum.VT_INT16:
                        {
                            element.Int16 = us.ReadInt16();
                            element.Size = 2;
                        }
                        break;

                    case VariantEnum.VT_UINT16:
                        {
                            element.UInt16 = us.ReadUInt16();
                            element.Size = 2;
                        }
                        break;

                    case VariantEnum.VT_INT32:
                        {
                            element.Int32 =  us.ReadInt32();
                            element.Size = 4;
                        }
                        break;

                    case VariantEnum.VT_UINT32:
                        {
                            element.UInt32 = us.ReadUInt32();
                            element.Size = 4;
                        }
                        break;

                    case VariantEnum.VT_INT64:
                        {
                            element.Int64 = us.ReadInt64();
                            element.Size = 8;
                        }
                        break;

                    case VariantEnum.VT_UINT64:
                        {
                            // Read through ReadInt64 and cast, which keeps the same 64 bits.
                            element.UInt64 = (UInt64)us.ReadInt64();
                            element.Size = 8;
                        }
                        break;

                    case VariantEnum.VT_BOOLEAN:
                        {
                            element.Boolean = us.ReadBoolean();
                            element.Size = 1;
                        }
                        break;

                    case VariantEnum.VT_CHAR:
                        {
                            element.Char = Convert.ToChar(us.ReadByte());
                            element.Size = 1;
                        }
                        break;

                    case VariantEnum.VT_BYTE:
                        {
                            element.Byte = us.ReadByte();
                            element.Size = 1;
                        }
                        break;

                    case VariantEnum.VT_CHAR16:
                        {
                            element.Char16 = (Char)us.ReadUInt16();
                            element.Size = 2;
                        }
                        break;

                    case VariantEnum.VT_RESULT:
                        {
                            element.Result = us.ReadInt32();
                            element.Size = 4;
                        }
                        break;

                    case VariantEnum.VT_STRING8:
                        {
                            element.String = us.ReadString8();
                            // Size is rebuilt from the text; ReadString8 yields one char per byte,
                            // so Length + 1 equals the stored prefix.
                            element.Size = (UInt32)(element.String.Length) + 1;
                        }
                        break;

                    case VariantEnum.VT_STRING16:
                        {
                            element.String = us.ReadString16();
                            // (Length + 1) * 2 rebuilds the byte count with its terminator, so
                            // "hi" gives 6 again.
                            element.Size = ((UInt32)(element.String.Length) + 1) * 2;
                        }
                        break;

                    case VariantEnum.VT_BYTEARRAY:
                        {
                            // The 4-byte length read here decides how many bytes follow, so it
                            // becomes Size as is rather than being recomputed.
                            element.Size = us.ReadUInt32();

                            // read bytes from stream
                            element.Data = us.ReadByte((int)element.Size);
                        }
                        break;

                    case VariantEnum.VT_SERIALIZEDVARIANT:
                        {
                            // The nested list reads from the same stream instance, so when it
                            // returns, the offset sits past the nested list and the outer loop
                            // continues with the next entry.
                            VariantList set = new VariantList();

                            // read size
                            element.Size = us.ReadUInt32();

                            // create variant inside original stream
                            set.InternalDeserializeFromUnmanaged(us);

                            element.VariantList = set;
                        }
                        break;
                }

                // add to list
                this.Add(element);
            }
        }

        #endregion

        /// <summary>
        /// Fills one list with fourteen entries, one for each type apart from nested lists, with
        /// identifiers 1000001 to 1000014. It serializes the list, hands the buffer to the native
        /// VariantListTest, which returns a second buffer, and decodes that buffer into set2.
        /// </summary>
        public static void Test()
        {
            Int16 i16_v1 = -999;
            UInt16 i16_v2 = 999;
            Int32 i32_v1 = -9999;
            UInt32 i32_v2 = 9999;
            Int64 i64_v1 = -99999;
            UInt64 i64_v2 = 99999;

            bool bool_v1 = true;
            char char_v1 = 'z';
            byte byte_v1 = 0xff;
            // 'ƒ' is above 255, so it fits only the 16-bit VT_CHAR16 entry.
            char char16_v1 = 'ƒ';
            Int32 ionresult_v1 = 30001;

            string s_v1 = "This is an ASCII string.";
            string s_v2 = "This is a Unicode string.";

            byte[] byteArray_v1 = new byte[5] { 0x64, 0x65, 0x66, 0x67, 0x68 };
                
            VariantList set1 = new VariantList();
            VariantList set2 = new VariantList();

            set1.Insert(i16_v1, 1000001);
            set1.Insert(i16_v2, 1000002);
            set1.Insert(i32_v1, 1000003);
            set1.Insert(i32_v2, 1000004);
            set1.Insert(i64_v1, 1000005);
            set1.Insert(i64_v2, 1000006);

            set1.Insert(bool_v1, 1000007);
            set1.InsertAsciiChar(char_v1, 1000008);
            set1.Insert(byte_v1, 1000009);
            set1.InsertUnicodeChar(char16_v1, 1000010);
            set1.InsertIonResult(ionresult_v1, 1000011);
            set1.InsertAsciiString(s_v1, 1000012);
            set1.InsertUnicodeString(s_v2, 1000013);
            set1.Insert(byteArray_v1, 5, 1000014);

            IntPtr unmanagedStream1 = IntPtr.Zero, unmanagedStream2 = IntPtr.Zero;

            set1.SerializeToUnmanaged(out unmanagedStream1);

            VariantListTest(unmanagedStream1, out unmanagedStream2);

            set2.DeserializeFromUnmanaged(unmanagedStream2);
        }

        #endregion
    }
}
