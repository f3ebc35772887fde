namespace Ion.Services.Media.Video.Edid
{
	/// <summary>
	/// Input definition byte of a digital display. Only bit 0 (DFP compatible) is decoded. On
	/// write, bit 7 marks the input as digital.
	/// </summary>
	class DigitalInputDef : IInputDef
	{
		private bool m_IsAnalog = false;
		public bool IsAnalog { get { return m_IsAnalog; } }

		public bool DFPCompatible;

		public static DigitalInputDef Parse(byte[] data, ref int Offset)
		{
			DigitalInputDef def = new DigitalInputDef();

			def.DFPCompatible = (data[Offset] & 0x01) != 0;
			Offset++;
			return def;
		}

		public void Write(byte[] data, ref int Offset)
		{
			// Bit 7 must be set or a reader decodes this byte as an analog input; all other bits
			// are written as zero.
			data[Offset] = (byte)(0x80 | (DFPCompatible ? (1 << 0) : 0));
			Offset++;
		}
	}
}
