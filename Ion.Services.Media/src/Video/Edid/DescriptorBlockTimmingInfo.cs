/*
 * Reads and writes an 18-byte detailed timing descriptor. Many values are wider than a byte, so
 * each is split into a low byte plus high bits packed together with other values into shared
 * bytes. Horizontal and vertical active, blanking and image size are 12 bits each. Horizontal
 * offset and pulse width are 10 bits, vertical offset and pulse width 6 bits. The last byte holds
 * the interlace, stereo and sync flags. Parse and Write walk the fields in the same order and each
 * advance Offset by 18.
 */
using System;

namespace Ion.Services.Media.Video.Edid
{
	class DescriptorBlockTimmingInfo : IDescriptorBlock
	{
		private Constants.DescriptionBlockType m_Type = Constants.DescriptionBlockType.TimingInfo;
		public Constants.DescriptionBlockType Type
		{
			get { return m_Type; }
		}
		public short PixelClock;
		public short HorizontalActive;
		public short HorizontalBlank;
		public short HorizontalOffset;
		public short HorizontalPulseWidth;
		public byte HorizontalBorder;
		public short VerticalActive;
		public short VerticalBlank;
		public byte VerticalOffset;
		public byte VerticalPulseWidth;
		public byte VerticalBorder;

		public short HorizontalImgSize;
		public short VerticalImgSize;


		public bool Interlaced;
		public byte Stereo;
		public bool SeparateSync1;
		public bool SeparateSync2;
		public bool VerticalSync;
		public bool HorizontalSync;
		public bool StereoMode;
		public static DescriptorBlockTimmingInfo Parse(byte[] data, ref int Offset)
		{
			DescriptorBlockTimmingInfo def = new DescriptorBlockTimmingInfo();

			// The pixel clock is a two-byte value stored low byte first.
			def.PixelClock = (short)(data[Offset] | (data[Offset + 1] << 8));
			Offset += 2;
			def.HorizontalActive = data[Offset];
			Offset++;
			def.HorizontalBlank = data[Offset];
			Offset++;
			// The high nibble of the shared byte supplies bits 11..8 of HorizontalActive and the
			// low nibble bits 11..8 of HorizontalBlank. For example, bytes 0x80, 0x18, 0x71 give
			// 0x80 + 0x700 = 1920 active and 0x18 + 0x100 = 280 blank.
			def.HorizontalActive += (short)((data[Offset] & 0xF0) << 4);
			def.HorizontalBlank += (short)((data[Offset] & 0x0F) << 8);
			Offset++;
			def.VerticalActive = data[Offset];
			Offset++;
			def.VerticalBlank = data[Offset];
			Offset++;

			def.VerticalActive += (short)((data[Offset] & 0xF0) << 4);
			def.VerticalBlank += (short)((data[Offset] & 0x0F) << 8);
			Offset++;

			def.HorizontalOffset = (data[Offset]);
			Offset++;
			def.HorizontalPulseWidth = (data[Offset]);
			Offset++;
			// This byte holds only the low four bits of each vertical value; their bits 5..4 come
			// from the next byte.
			def.VerticalOffset = (byte)((data[Offset] & 0xF0) >> 4);
			def.VerticalPulseWidth = (byte)(data[Offset] & 0x0F);
			Offset++;
			// One byte carries the top two bits of four values: bits 7..6 for the horizontal
			// offset (→ bits 9..8), bits 5..4 for the horizontal pulse width (→ 9..8), bits 3..2
			// for the vertical offset (→ 5..4) and bits 1..0 for the vertical pulse width (→
			// 5..4).
			def.HorizontalOffset += (short)((data[Offset] & 0xC0) << 2);
			def.HorizontalPulseWidth += (short)((data[Offset] & 0x30) << 4);
			def.VerticalOffset += (byte)((data[Offset] & 0x0C) << 2);
			def.VerticalPulseWidth += (byte)((data[Offset] & 0x03) << 4);
			Offset++;

			def.HorizontalImgSize = data[Offset];
			Offset++;
			def.VerticalImgSize = data[Offset];
			Offset++;
			def.HorizontalImgSize += (short)((data[Offset] & 0xF0) << 4);
			def.VerticalImgSize += (short)((data[Offset] & 0x0F) << 8);
			Offset++;

			def.HorizontalBorder = data[Offset];
			Offset++;
			def.VerticalBorder = data[Offset];
			Offset++;

			// Bit 7 marks an interlaced timing, bits 6..5 form the two-bit Stereo value, and bits
			// 4..0 map to the remaining flags one bit each.
			def.Interlaced = (data[Offset] & 0x80) != 0;
			def.Stereo = (byte)((data[Offset] >> 5) & 0x03);
			def.SeparateSync1 = (data[Offset] & 0x10) != 0;
			def.SeparateSync2 = (data[Offset] & 0x08) != 0;
			def.VerticalSync = (data[Offset] & 0x04) != 0;
			def.HorizontalSync = (data[Offset] & 0x02) != 0;
			def.StereoMode = (data[Offset] & 0x01) != 0;
			Offset++;
			return def;
		}

		public void Write(byte[] data, ref int Offset)
		{
			data[Offset] = (byte)(PixelClock & 0xFF);
			data[Offset + 1] = (byte)((PixelClock >> 8) & 0xFF);
			Offset += 2;

			data[Offset] = (byte)(HorizontalActive & 0xFF);
			Offset++;
			data[Offset] = (byte)(HorizontalBlank & 0xFF);
			Offset++;
			// Each shift moves bits 11..8 of a 12-bit value into the nibble that Parse reads them
			// from, which is the reverse of the split in Parse. For example, 1920 >> 4 = 0x78, and
			// masking with 0xF0 leaves 0x70.
			data[Offset] = (byte)((HorizontalActive >> 4) & 0xF0);
			data[Offset] |= (byte)((HorizontalBlank >> 8) & 0x0F);
			Offset++;
			data[Offset] = (byte)(VerticalActive & 0xFF);
			Offset++;
			data[Offset] = (byte)(VerticalBlank & 0xFF);
			Offset++;
			data[Offset] = (byte)((VerticalActive >> 4) & 0xF0);
			data[Offset] |= (byte)((VerticalBlank >> 8) & 0x0F);
			Offset++;

			data[Offset] = (byte)(HorizontalOffset & 0xFF);
			Offset++;
			data[Offset] = (byte)(HorizontalPulseWidth & 0xFF);
			Offset++;
			data[Offset] = (byte)((VerticalOffset & 0x0F) << 4);
			data[Offset] |= (byte)(VerticalPulseWidth & 0x0F);
			Offset++;
			// Each shift moves the top two bits of a value back into its two-bit slot; a vertical
			// offset of 0x23, for example, gives (0x23 >> 2) & 0x0C = 0x08.
			data[Offset] = (byte)((HorizontalOffset >> 2) & 0xC0);
			data[Offset] |= (byte)((HorizontalPulseWidth >> 4) & 0x30);
			data[Offset] |= (byte)((VerticalOffset >> 2) & 0x0C);
			data[Offset] |= (byte)((VerticalPulseWidth >> 4) & 0x03);
			Offset++;

			data[Offset] = (byte)(HorizontalImgSize & 0xFF);
			Offset++;
			data[Offset] = (byte)(VerticalImgSize & 0xFF);
			Offset++;
			data[Offset] = (byte)((HorizontalImgSize >> 4) & 0xF0);
			data[Offset] |= (byte)((VerticalImgSize >> 8) & 0x0F);
			Offset++;

			data[Offset] = HorizontalBorder;
			Offset++;
			data[Offset] = VerticalBorder;
			Offset++;
			// The flags byte is assembled with the same bit positions Parse reads from, and Stereo
			// is masked to two bits before being shifted into bits 6..5.
			data[Offset] = (byte)(Interlaced ? 0x80 : 0);
			data[Offset] |= (byte)(SeparateSync1 ? 0x10 : 0);
			data[Offset] |= (byte)(SeparateSync2 ? 0x08 : 0);
			data[Offset] |= (byte)(VerticalSync ? 0x04 : 0);
			data[Offset] |= (byte)(HorizontalSync ? 0x02 : 0);
			data[Offset] |= (byte)(StereoMode ? 0x01 : 0);
			data[Offset] |= (byte)((Stereo & 0x03) << 5);
			Offset++;


		}
	}
}
