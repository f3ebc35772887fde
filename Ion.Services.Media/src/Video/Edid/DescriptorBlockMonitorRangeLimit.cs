/*
 * Reads and writes an 18-byte monitor range limits descriptor. It starts with the header 00 00 00
 * FD 00, followed by vertical and horizontal frequency limits, a pixel clock byte and a
 * secondary-GTF selector. Selector 0 means the remaining 7 bytes are padding. Selector 2 means
 * they hold a reserved byte, a start frequency, C, a two-byte M, K and J. Parse throws on any
 * other selector, and in both accepted cases Offset advances by 18.
 */
using System;

namespace Ion.Services.Media.Video.Edid
{
	class DescriptorBlockMonitorRangeLimit : IDescriptorBlock
	{
		private Constants.DescriptionBlockType m_Type = Constants.DescriptionBlockType.MonRangeLimits;

		public Constants.DescriptionBlockType Type
		{
			get { return m_Type; }
		}

		public byte MinVerFreq;
		public byte MaxVerFreq;
		public byte MinHorFreq;
		public byte MaxHorFreq;
		public byte PixelClk;
		public byte SecondaryGTF;
		//Secondary GTF curve
		public byte StartHorFreq;
		public byte C;
		public ushort M;
		public byte K;
		public byte J;

		public static DescriptorBlockMonitorRangeLimit Parse(byte[] data, ref int Offset)
		{
			DescriptorBlockMonitorRangeLimit def = new DescriptorBlockMonitorRangeLimit();
			// The bytes at offsets 0, 1, 2 and 4 must be zero and the tag at offset 3 must be
			// 0xFD; otherwise an exception is thrown before any field is read or Offset is
			// changed.
			if (data[Offset] != 0 || data[Offset + 1] != 0 || data[Offset + 2] != 0 || data[Offset + 4] != 0 ||
				data[Offset + 3] != 0xFD)
				throw (new Exception("DescriptorBlockMonitorRangeLimit::Parse Invalid Start sequece"));

			Offset += 5;
			def.MinVerFreq = data[Offset];
			Offset++;
			def.MaxVerFreq = data[Offset];
			Offset++;
			def.MinHorFreq = data[Offset];
			Offset++;
			def.MaxHorFreq = data[Offset];
			Offset++;
			def.PixelClk = data[Offset];
			Offset++;
			def.SecondaryGTF = data[Offset];
			Offset++;

			// Both accepted branches consume 7 more bytes (5 + 6 + 7 = 18): selector 0 skips them,
			// and selector 2 skips one reserved byte and then reads 6 bytes.
			if (def.SecondaryGTF == 0)
			{
				Offset += 7;
			}
			else if (def.SecondaryGTF == 2)
			{
				Offset++;
				def.StartHorFreq = data[Offset];
				Offset++;
				def.C = data[Offset];
				Offset++;
				// M is stored low byte first; bytes 0x58 and 0x02, for example, give 0x0258 = 600.
				def.M = (ushort)(data[Offset] | (data[Offset + 1] << 8));
				Offset += 2;
				def.K = data[Offset];
				Offset++;
				def.J = data[Offset];
				Offset++;

			}
			else
				throw (new Exception("DescriptorBlockMonitorRangeLimit::Parse Extended timing information type"));

			return def;
		}

		public void Write(byte[] data, ref int Offset)
		{
			data[Offset] = 0;
			data[Offset + 1] = 0;
			data[Offset + 2] = 0;
			data[Offset + 3] = 0xFD;
			data[Offset + 4] = 0;

			Offset += 5;
			data[Offset] = MinVerFreq;
			Offset++;
			data[Offset] = MaxVerFreq;
			Offset++;
			data[Offset] = MinHorFreq;
			Offset++;
			data[Offset] = MaxHorFreq;
			Offset++;
			data[Offset] = PixelClk;
			Offset++;
			data[Offset] = SecondaryGTF;
			Offset++;

			if (SecondaryGTF == 0)
			{
				// Selector 0 pads the tail with a 0x0A followed by six spaces (0x20), filling the
				// same 7 bytes that Parse skips.
				data[Offset] = 0xA;
				Offset++;
				data[Offset] = 0x20;
				Offset++;
				data[Offset] = 0x20;
				Offset++;
				data[Offset] = 0x20;
				Offset++;
				data[Offset] = 0x20;
				Offset++;
				data[Offset] = 0x20;
				Offset++;
				data[Offset] = 0x20;
				Offset++;
			}
			else if (SecondaryGTF == 2)
			{
				data[Offset] = 0;
				Offset++;
				data[Offset] = StartHorFreq;
				Offset++;
				data[Offset] = C;
				Offset++;
				data[Offset] = (byte)(M & 0xFF);
				data[Offset + 1] = (byte)((M >> 8) & 0xFF);
				Offset += 2;
				data[Offset] = K;
				Offset++;
				data[Offset] = J;
				Offset++;
			}



		}
	}
}
