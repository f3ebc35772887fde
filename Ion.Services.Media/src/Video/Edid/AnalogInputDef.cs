/*
 * Decodes and encodes the single input-definition byte of an analog display. Bits 6..5 hold a
 * two-bit video level and bits 4..0 hold five sync and blanking flags. Parse and Write each
 * consume exactly one byte and advance Offset past it, so calls can be chained over a byte buffer.
 */
namespace Ion.Services.Media.Video.Edid
{
	class AnalogInputDef : IInputDef
	{
		private bool m_IsAnalog = true;
		public bool IsAnalog { get { return m_IsAnalog; } }

		public uint VideoLevel;
		public bool BlankToBlack;
		public bool SeparateSyncs;
		public bool CompositeSync;
		public bool SOG;
		public bool SerrationSync;

		public static AnalogInputDef Parse(byte[] data, ref int Offset)
		{
			AnalogInputDef def = new AnalogInputDef();

			// For example, 0x6E gives VideoLevel 3 (0x6E >> 5 = 3), SeparateSyncs, CompositeSync
			// and SOG set, and BlankToBlack and SerrationSync clear. Bit 7 is not examined here.
			def.VideoLevel = (uint)((data[Offset] >> 5) & 0x3);
			def.BlankToBlack = (data[Offset] & (1 << 4)) != 0;
			def.SeparateSyncs = (data[Offset] & (1 << 3)) != 0;
			def.CompositeSync = (data[Offset] & (1 << 2)) != 0;
			def.SOG = (data[Offset] & (1 << 1)) != 0;
			def.SerrationSync = (data[Offset] & (1 << 0)) != 0;


			Offset++;
			return def;
		}

		public void Write(byte[] data, ref int Offset)
		{
			// The byte is cleared first so bit 7 stays 0, and each field is then ORed into its own
			// bit. VideoLevel is masked to two bits, so values above 3 keep only their low bits.
			data[Offset] = 0;
			data[Offset] |= (byte)((VideoLevel & 0x03) << 5);
			data[Offset] |= (byte)(BlankToBlack ? (1 << 4) : 0);
			data[Offset] |= (byte)(SeparateSyncs ? (1 << 3) : 0);
			data[Offset] |= (byte)(CompositeSync ? (1 << 2) : 0);
			data[Offset] |= (byte)(SOG ? (1 << 1) : 0);
			data[Offset] |= (byte)(SerrationSync ? (1 << 0) : 0);

			Offset++;
		}
	}
}
