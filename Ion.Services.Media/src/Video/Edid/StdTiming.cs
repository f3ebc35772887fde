namespace Ion.Services.Media.Video.Edid
{
	/// <summary>
	/// Two-byte standard timing. HorizontalRez and VerticalFreq are kept in stored form, not as
	/// pixels or Hz.
	/// </summary>
	class StdTiming
	{
		public byte HorizontalRez;
		public uint AspectRation;
		public byte VerticalFreq;

		public static StdTiming Parse(byte[] data, ref int Offset)
		{
			StdTiming timing = new StdTiming();
			timing.HorizontalRez = data[Offset];
			Offset++;
			timing.AspectRation = (uint)((data[Offset] >> 6) & 0x3);
			timing.VerticalFreq = (byte)(data[Offset] & 0x3F);
			Offset++;
			return timing;
		}

		public void Write(byte[] data, ref int Offset)
		{
			// Both zero means an empty slot. Writing 0x01 0x01 marks it as unused and takes
			// precedence over AspectRation.
			if (HorizontalRez == 0 && VerticalFreq == 0)
			{
				data[Offset] = 1;
				data[Offset + 1] = 1;
			}
			else
			{

				data[Offset] = HorizontalRez;
				// Aspect goes in bits 7..6 and frequency in bits 5..0. Masking with 0x3F keeps all
				// six frequency bits, so values 0..63 are stored whole.
				data[Offset + 1] = (byte)(((AspectRation & 0x3) << 6) | (VerticalFreq & 0x3F));
			}

			Offset += 2;
		}
	}
}
