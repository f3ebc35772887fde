using System;
using System.Runtime.InteropServices;

namespace Ion.Framework.Helpers
{
	/// <summary>
	/// MarshalEx provides static helpers to copy a memory block holding a vector of unmanaged structures
	/// (each of which has the same structureType) of specified length into an array, and to convert values
	/// between host, little endian and big endian order.
	/// </summary>
	public class MarshalEx
	{
		/// <summary>
		/// Reads len consecutive structures, stepping by each one's marshalled size, and on an
		/// error returns the array filled so far, with nulls after that.
		/// </summary>
		public static object[] PtrToStructureArray(IntPtr pointer, Type structureType, int len)
		{
			object[] structures = new object[len];
			try
			{
				for(int i=0; i < len; i++)
				{
					structures[i] = Marshal.PtrToStructure(pointer, structureType);
					// ToInt64 keeps the pointer arithmetic correct on both 32-bit and 64-bit
					// processes.
					pointer = new IntPtr(pointer.ToInt64() + Marshal.SizeOf(structures[i]));
				}
			}
			catch{}
			return structures;
		}

		/// <summary>
		/// Converts a value from host to little endian order.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static short HostToLittleEndian16(short value) 
		{
			return (short) HostToLittleEndian16((ushort) value);
		}
		public static ushort HostToLittleEndian16(ushort value) 
		{
			// Swaps only on big-endian hosts, and on little-endian hosts the value is returned
			// unchanged.
			if(!BitConverter.IsLittleEndian)
				value =(ushort) (((value & 0xff00) >> 8) |
					((value & 0x00ff) << 8));
			return value;
		}
		public static int HostToLittleEndian32(int value) 
		{
			return (int) HostToLittleEndian32((uint) value);
		}
		public static uint HostToLittleEndian32(uint value) 
		{
			if(!BitConverter.IsLittleEndian)
				value =
					((value & 0xff000000) >> 24) |
					((value & 0x00ff0000) >> 8) |
					((value & 0x0000ff00) << 8) | 
					((value & 0x000000ff) << 24);
			return value;
		}
		public static long HostToLittleEndian64(long value) 
		{
			return (long) HostToLittleEndian64((ulong) value);
		}
		public static ulong HostToLittleEndian64(ulong value) 
		{
			if(!BitConverter.IsLittleEndian)
				value =
					((value & 0xff00000000000000) >> 56) |
					((value & 0x00ff000000000000) >> 40) | 
					((value & 0x0000ff0000000000) >> 24) |
					((value & 0x000000ff00000000) >> 8) |
					((value & 0x00000000ff000000) << 8) | 
					((value & 0x0000000000ff0000) << 24) |
					((value & 0x000000000000ff00) << 40) | 
					((value & 0x00000000000000ff) << 56);
			return value;
		}

		/// <summary>
		/// Converts a value from littleendian to host order.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static short LittleToHostEndian16(short value) 
		{
			return (short) LittleToHostEndian16((ushort) value);
		}
		public static ushort LittleToHostEndian16(ushort value) 
		{
			// A byte swap is its own inverse, so the reverse conversion reuses the forward one.
			return HostToLittleEndian16(value);
		}
		public static int LittleToHostEndian32(int value) 
		{
			return (int) LittleToHostEndian32((uint) value);
		}
		public static uint LittleToHostEndian32(uint value) 
		{
			return HostToLittleEndian32(value);
		}
		public static long LittleToHostEndian64(long value) 
		{
			return (long) LittleToHostEndian64((ulong) value);
		}
		public static ulong LittleToHostEndian64(ulong value) 
		{
			return HostToLittleEndian64(value);
		}
	
		/// <summary>
		/// Converts a value from host to big endian order.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static short HostToBigEndian16(short value) 
		{
			return (short) HostToBigEndian16((ushort) value);
		}
		public static ushort HostToBigEndian16(ushort value) 
		{
			// On a little-endian host 0x1234 becomes 0x3412.
			if(BitConverter.IsLittleEndian)
				value =(ushort) (((value & 0xff00) >> 8) |
					((value & 0x00ff) << 8));
			return value;
		}
		public static int HostToBigEndian32(int value) 
		{
			return (int) HostToBigEndian32((uint) value);
		}
		public static uint HostToBigEndian32(uint value) 
		{
			if(BitConverter.IsLittleEndian)
				value =
					((value & 0xff000000) >> 24) |
					((value & 0x00ff0000) >> 8) |
					((value & 0x0000ff00) << 8) | 
					((value & 0x000000ff) << 24);
			return value;
		}
		public static long HostToBigEndian64(long value) 
		{
			return (long) HostToBigEndian64((ulong) value);
		}
		public static ulong HostToBigEndian64(ulong value) 
		{
			if(BitConverter.IsLittleEndian)
				value =
					((value & 0xff00000000000000) >> 56) |
					((value & 0x00ff000000000000) >> 40) | 
					((value & 0x0000ff0000000000) >> 24) |
					((value & 0x000000ff00000000) >> 8) |
					((value & 0x00000000ff000000) << 8) | 
					((value & 0x0000000000ff0000) << 24) |
					((value & 0x000000000000ff00) << 40) | 
					((value & 0x00000000000000ff) << 56);
			return value;
		}

		/// <summary>
		/// Converts a value from bigendian to host order.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static short BigToHostEndian16(short value ) 
		{
			return (short) BigToHostEndian16((ushort) value);
		}
		public static ushort BigToHostEndian16(ushort value) 
		{
			return HostToBigEndian16(value);
		}
		public static int BigToHostEndian32(int value) 
		{
			return (int) BigToHostEndian32((uint) value);
		}
		public static uint BigToHostEndian32(uint value) 
		{
			return HostToBigEndian32(value);
		}
		public static long BigToHostEndian64(long value) 
		{
			return (long) BigToHostEndian64((ulong) value);
		}
		public static ulong BigToHostEndian64(ulong value) 
		{
			return HostToBigEndian64(value);
		}
	}
}
