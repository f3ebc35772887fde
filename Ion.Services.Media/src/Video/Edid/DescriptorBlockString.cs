/*
 * Reads and writes an 18-byte text descriptor: the header 00 00 00 tag 00 followed by 13 ASCII
 * bytes. Parse accepts tags 0xFF, 0xFE and 0xFC, keeps the Type given by the caller, and stores
 * all 13 bytes as text. Write picks the tag from Type, truncates longer text to 13 characters and
 * pads shorter text with 0x0A followed by spaces. Both methods advance Offset by 18.
 */
using System;
using System.Text;

namespace Ion.Services.Media.Video.Edid
{
	class DescriptorBlockString : IDescriptorBlock
	{
		private Constants.DescriptionBlockType m_Type;
		public DescriptorBlockString(Constants.DescriptionBlockType Type)
		{
			m_Type = Type;
		}
		public Constants.DescriptionBlockType Type
		{
			get { return m_Type; }
		}
		public string m_String = string.Empty;
		public static DescriptorBlockString Parse(byte[] data, ref int Offset, Constants.DescriptionBlockType Type)
		{
			DescriptorBlockString def = new DescriptorBlockString(Type);

			if (data[Offset] != 0 || data[Offset + 1] != 0 || data[Offset + 2] != 0 || data[Offset + 4] != 0 ||
				(data[Offset + 3] != 0xFF && data[Offset + 3] != 0xFE && data[Offset + 3] != 0xFC))
				throw (new Exception("DescriptorBlockString::Parse Invalid Start sequece"));

			Offset += 5;
			// All 13 bytes are taken as they are, so any 0x0A terminator and trailing spaces
			// become part of m_String; writing it back then reproduces them unchanged because the
			// string already fills all 13 bytes.
			def.m_String = Encoding.ASCII.GetString(data, Offset, 13);
			Offset += 13;
			return def;
		}

		public void Write(byte[] data, ref int Offset)
		{
			data[Offset] = 0;
			data[Offset + 1] = 0;
			data[Offset + 2] = 0;
			data[Offset + 4] = 0;

			// Sets the tag for the three kinds whose tags Parse accepts.
			switch (Type)
			{
				case Constants.DescriptionBlockType.MonSerial:
					data[Offset + 3] = 0xFF;
					break;

				case Constants.DescriptionBlockType.String:
					data[Offset + 3] = 0xFE;
					break;
				case Constants.DescriptionBlockType.MonitorName:
					data[Offset + 3] = 0xFC;
					break;
			}

			Offset += 5;
			int i;
			bool Term = false;
			// Each character is stored as the low byte of its UTF-16 code. The first unused
			// position receives 0x0A and every later one 0x20, so "ABC" is written as A B C 0A
			// followed by nine spaces.
			for (i = 0; i < 13; i++)
			{
				if (i < m_String.Length)
				{
					data[Offset] = (byte)m_String[i];
				}
				else
				{
					if (Term == false)
					{
						data[Offset] = 0xA;
					}
					else
					{
						data[Offset] = 0x20;
					}
					Term = true;
				}

				Offset++;

			}


		}
	}
}
