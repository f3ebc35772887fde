/*
 * Packs a four-byte position command: operation mode in byte 0, speed in byte 1 and a 16-bit
 * offset in bytes 2 and 3. One int overlays all four bytes, so Data reads or replaces the whole
 * image at once.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Ion.Services.Core
{
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct PositionReference
    {
        [FieldOffset(0)]
        int InternalData;
        [FieldOffset(1)]
        public byte Speed;
        [FieldOffset(2)]
        public ushort Offset;
        
        [FieldOffset(0)]
        public OperationMode Operation; 

        /// <summary>
        /// Requires exactly four bytes. The two bytes of Offset follow the machine's byte order.
        /// </summary>
        public byte[] Data { get { return System.BitConverter.GetBytes(InternalData); } set { if (value.Length == 4) { InternalData = BitConverter.ToInt32(value, 0); } else { throw new Exception("Invalid length of PositionReference value."); } } }

        public enum OperationMode : byte
        {
            Stop = 0,
            Delta = 1,
            Absolute = 2,
            Continuous = 3
        }
    }
}
