/*
 * Reads and writes a 128-byte EDID base block as the fields of EdidClass. Parse walks the bytes in
 * order through a shared ref Offset and passes the input definition, the eight standard timings,
 * the four descriptor blocks and an optional extension to their own Parse methods, which advance
 * the same Offset. It then checks that exactly 128 bytes were consumed and that the checksum
 * holds. Write emits the same layout in the same order and computes the checksum over what it
 * wrote. It appends the extension when ExtFlag is 1.
 */
using System;

namespace Ion.Services.Media.Video.Edid
{
	/// <summary>
	/// Edid Classs.
	/// </summary>
	internal class EdidClass
	{
        /// <summary>
        /// Three letters, each held in the bytes as a 5-bit code where 1 stands for 'A', so each
        /// char is its code plus 0x40.
        /// </summary>
        public char[] MfgId = new char[3];
        public UInt16 ProductId;
        public UInt32 SerialNumber;
        public byte WeekOfMfg;
        public byte YearOfMfg;
        public byte EdidVersion;
        public byte EdidRevision;
        /// <summary>
        /// Digital or analog input definition, chosen by bit 7 of the input byte; Write needs it to
        /// be non-null.
        /// </summary>
        public IInputDef InputDef;
        public byte MaxHorSize;
        public byte MaxVerSize;
        public byte Gamma;
        public bool Standby;
        public bool Suspend;
        public bool ActiveOff;
        /// <summary>
        /// Two-bit value taken from bits 4-3 of the features byte.
        /// </summary>
        public UInt32 DisplayType;
        public bool StdColorSpace;
        public bool PreferedTimming;
        public bool DefaultGTF;
        /// <summary>
        /// Each chromaticity coordinate is a 10-bit value from 0 to 1023: its low 2 bits come from
        /// a shared packed byte and its high 8 bits from a byte of its own.
        /// </summary>
        public Int16 RedX;
        public Int16 RedY;
        public Int16 GreenX;
        public Int16 GreenY;
        public Int16 BlueX;
        public Int16 BlueY;
        public Int16 WhiteX;
        public Int16 WhiteY;
        /// <summary>
        /// Each Timming flag mirrors one bit of the three established-timing bytes, most
        /// significant bit first.
        /// </summary>
        public bool Timming720_400_70;
        public bool Timming720_400_88;
        public bool Timming640_480_60;
        public bool Timming640_480_67;
        public bool Timming640_480_72;
        public bool Timming640_480_75;
        public bool Timming800_600_56;
        public bool Timming800_600_60;
        public bool Timming800_600_72;
        public bool Timming800_600_75;
        public bool Timming832_624_75;
        public bool Timming1024_768_87_i;
        public bool Timming1024_768_60;
        public bool Timming1024_768_70;
        public bool Timming1024_768_75;
        public bool Timming1280_1024_75;
        public bool Timming1152_870_75;
        /// <summary>
        /// Eight standard timings; Parse assigns all eight, and Write skips null entries.
        /// </summary>
        public StdTiming[] aStdTiming = new StdTiming[8];
        /// <summary>
        /// Four 18-byte descriptor blocks, each either a detailed timing or a tagged display
        /// descriptor.
        /// </summary>
        public IDescriptorBlock[] DescBlocks = new IDescriptorBlock[4];
        /// <summary>
        /// Number of extension blocks; Parse and Write accept only 0 and 1.
        /// </summary>
        public byte ExtFlag;
        public byte Checksum;

        /// <summary>
        /// Starts as an empty extension so it is non-null when ExtFlag is 0; Parse replaces it only
        /// when an extension follows.
        /// </summary>
        public EdidExtension Extension =  new EdidExtension();

        public EdidClass() {}

        /// <summary>
        /// Parses one base block starting at Offset and leaves Offset past it, then passes Offset
        /// to the extension parser when ExtFlag is 1. A failure throws with Offset already moved
        /// partway, and an array holding fewer than 128 bytes from the start makes the reads throw.
        /// </summary>
        public static EdidClass Parse(byte[] data, ref int Offset)
        {
            EdidClass temp = new EdidClass();

            byte[] headerValue = new Byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };

            int i;

            int pixelClock, headerStart;
            // headerStart anchors the 128-byte length check and the checksum validation at the
            // end.
            headerStart = Offset;
            // Every header byte must match; the first mismatch throws with its position and both
            // values.
            for (i = 0; i < headerValue.Length; i++)
            {
                if (data[Offset] != headerValue[i])
                {
                    throw new System.Exception(String.Format("Header byte {0} is invalid {1} != {2}", i, data[Offset], headerValue[i]));
                }
                Offset++;
            }

            // Example: bytes 0x04 0x43 give 0x04>>2 = 1, 'A'; (0x04&3)<<3 | 0x43>>5 = 2, 'B';
            // 0x43&0x1F = 3, 'C'.
            temp.MfgId[0] = (char)(((data[Offset] >> 2) & 0x1f) + 0x40);
            temp.MfgId[1] = (char)((((data[Offset] & 3) << 3) | ((data[Offset + 1] >> 5) & 0x07)) + 0x40);
            temp.MfgId[2] = (char)((data[Offset + 1] & 0x1f) + 0x40);
            Offset += 2;

            // Little-endian: bytes 0x34 0x12 give 0x1234, and the serial number below uses the
            // same order over four bytes.
            temp.ProductId = (UInt16)(data[Offset] + (data[Offset + 1] << 8));
            Offset += 2;

            temp.SerialNumber = (UInt32)(data[Offset] + (data[Offset + 1] << 8) + (data[Offset + 2] << 16) + (data[Offset + 3] << 24));
            Offset += 4;

            temp.WeekOfMfg = data[Offset];
            Offset++;

            temp.YearOfMfg = data[Offset];
            Offset++;

            temp.EdidVersion = data[Offset];
            Offset++;

            temp.EdidRevision = data[Offset];
            Offset++;


            // The chosen parser, not this method, moves Offset past the input byte.
            if ((data[Offset] & 0x80) != 0)//Digital
            {
                temp.InputDef = DigitalInputDef.Parse(data, ref Offset);
            }
            else//Analog
            {
                temp.InputDef = AnalogInputDef.Parse(data, ref Offset);
            }




            temp.MaxHorSize = data[Offset];
            Offset++;
            temp.MaxVerSize = data[Offset];
            Offset++;
            temp.Gamma = data[Offset];
            Offset++;


            //Features Support
            temp.Standby = (data[Offset] & 0x80) != 0;
            temp.Suspend = (data[Offset] & 0x40) != 0;
            temp.ActiveOff = (data[Offset] & 0x20) != 0;
            temp.StdColorSpace = (data[Offset] & 0x04) != 0;
            temp.PreferedTimming = (data[Offset] & 0x02) != 0;
            temp.DefaultGTF = (data[Offset] & 0x01) != 0;
            // DisplayType is bits 4-3: for 0xEA the byte shifted right by 3 is 0x1D, and &3 gives
            // 1; the same byte sets Standby, Suspend, ActiveOff and PreferedTimming and clears the
            // other two flags.
            temp.DisplayType = (uint)((data[Offset] >> 3) & 0x03);

            // Offset advances only after every flag has read the same features byte.
            Offset++;
            // The two packed bytes hold only the low 2 bits of each coordinate, two bits per
            // coordinate from bit 7 down.
            temp.RedX = (byte)((data[Offset] >> 6) & 0x03);
            temp.RedY = (byte)((data[Offset] >> 4) & 0x03);
            temp.GreenX = (byte)((data[Offset] >> 2) & 0x03);
            temp.GreenY = (byte)(data[Offset] & 0x03);
            Offset++;
            temp.BlueX = (byte)((data[Offset] >> 6) & 0x03);
            temp.BlueY = (byte)((data[Offset] >> 4) & 0x03);
            temp.WhiteX = (byte)((data[Offset] >> 2) & 0x03);
            temp.WhiteY = (byte)(data[Offset] & 0x03);

            Offset++;

            // Adds the high 8 bits: a low part of 2 and a high byte of 0xA0 give (160 << 2) + 2 =
            // 642.
            temp.RedX += (Int16)(data[Offset] << 2);
            Offset++;
            temp.RedY += (Int16)(data[Offset] << 2);
            Offset++;
            temp.GreenX += (Int16)(data[Offset] << 2);
            Offset++;
            temp.GreenY += (Int16)(data[Offset] << 2);
            Offset++;
            temp.BlueX += (Int16)(data[Offset] << 2);
            Offset++;
            temp.BlueY += (Int16)(data[Offset] << 2);
            Offset++;
            temp.WhiteX += (Int16)(data[Offset] << 2);
            Offset++;
            temp.WhiteY += (Int16)(data[Offset] << 2);

            Offset++;

            temp.Timming720_400_70 = (data[Offset] & 0x80) != 0;
            temp.Timming720_400_88 = (data[Offset] & 0x40) != 0;
            temp.Timming640_480_60 = (data[Offset] & 0x20) != 0;
            temp.Timming640_480_67 = (data[Offset] & 0x10) != 0;
            temp.Timming640_480_72 = (data[Offset] & 0x08) != 0;
            temp.Timming640_480_75 = (data[Offset] & 0x04) != 0;
            temp.Timming800_600_56 = (data[Offset] & 0x02) != 0;
            temp.Timming800_600_60 = (data[Offset] & 0x01) != 0;
            Offset++;
            temp.Timming800_600_72 = (data[Offset] & 0x80) != 0;
            temp.Timming800_600_75 = (data[Offset] & 0x40) != 0;
            temp.Timming832_624_75 = (data[Offset] & 0x20) != 0;
            temp.Timming1024_768_87_i = (data[Offset] & 0x10) != 0;
            temp.Timming1024_768_60 = (data[Offset] & 0x08) != 0;
            temp.Timming1024_768_70 = (data[Offset] & 0x04) != 0;
            temp.Timming1024_768_75 = (data[Offset] & 0x02) != 0;
            temp.Timming1280_1024_75 = (data[Offset] & 0x01) != 0;
            Offset++;
            // Only bit 7 of the third established-timing byte is kept; Write emits its other seven
            // bits as zero.
            temp.Timming1152_870_75 = (data[Offset] & 0x80) != 0;
            Offset++;

            // The fields read directly here take 39 bytes, so the sub-parsers must consume the
            // other 89 for the length check to pass: 1 for the input definition, 2 per standard
            // timing and 18 per descriptor.
            for (i = 0; i < 8; i++)
            {
                temp.aStdTiming[i] = StdTiming.Parse(data, ref Offset);
            }



            for (i = 0; i < 4; i++)
            {
                // A little-endian pixel clock of zero marks a display descriptor rather than a
                // detailed timing, and its tag is then read from the byte at Offset + 3.
                pixelClock = data[Offset] + (data[Offset + 1] << 8);


                if (pixelClock != 0)
                {
                    temp.DescBlocks[i] = DescriptorBlockTimmingInfo.Parse(data, ref Offset);
                }
                else
                {
                    byte descBlockType = data[Offset + 3];
                    // A tag not listed here, such as the dummy tag 0x10, is read as an undefined
                    // descriptor: its 13 data bytes are kept and Offset moves past the block.
                    switch (descBlockType)
                    {
                        case 0xFF:
                            {
                                Constants.DescriptionBlockType tempType = Constants.DescriptionBlockType.MonSerial;
                                tempType = Constants.DescriptionBlockType.MonSerial;

                                temp.DescBlocks[i] = DescriptorBlockString.Parse(data, ref Offset, tempType);
                            }
                            break;
                        // Tag 0xFE is typed String and 0xFC MonitorName; both use the string
                        // descriptor parser, as 0xFF does.
                        case 0xFE:
                        case 0xFC:
                            {
                                Constants.DescriptionBlockType tempType = Constants.DescriptionBlockType.MonSerial;

                                if (descBlockType == 0xFF)
                                    tempType = Constants.DescriptionBlockType.MonSerial;
                                else
                                    if (descBlockType == 0xFE)
                                    tempType = Constants.DescriptionBlockType.String;
                                else
                                        if (descBlockType == 0xFC)
                                    tempType = Constants.DescriptionBlockType.MonitorName;


                                temp.DescBlocks[i] = DescriptorBlockString.Parse(data, ref Offset, tempType);
                            }
                            break;
                        // 0xFD is the only tag that gets the range-limit parser.
                        case 0xFD:
                            temp.DescBlocks[i] = DescriptorBlockMonitorRangeLimit.Parse(data, ref Offset);
                            break;
                        // These four tags are all read by the string parser and differ only in the
                        // recorded type: 0xFB ColorPoint, 0xFA StdTiming, 0xF9 Undef, 0x0F MfgDef.
                        case 0x0F:
                        case 0xFB:
                        case 0xFA:
                        case 0xF9:
                            {
                                Constants.DescriptionBlockType tempType = Constants.DescriptionBlockType.ColorPoint;
                                if (descBlockType == 0xFB)
                                {
                                    tempType = Constants.DescriptionBlockType.ColorPoint;
                                }
                                else
                                    if (descBlockType == 0xFA)
                                {
                                    tempType = Constants.DescriptionBlockType.StdTiming;
                                }
                                else if (descBlockType == 0xF9)
                                {
                                    tempType = Constants.DescriptionBlockType.Undef;
                                }
                                else
                                {
                                    tempType = Constants.DescriptionBlockType.MfgDef;
                                }

                                temp.DescBlocks[i] = DescriptorBlockString.Parse(data, ref Offset, tempType);
                            }
                            break;
                        default:
                            {
                                DescriptorBlockOhter other = new DescriptorBlockOhter(Constants.DescriptionBlockType.Undef);
                                // Copies the last 13 of the 18 bytes, starting at Offset + 5; the
                                // first five, tag included, are not stored, and the type is
                                // recorded as Undef.
                                Array.Copy(data, Offset + 5, other.m_Data, 0, 13);
                                Offset += 18;
                                temp.DescBlocks[i] = other;
                            }
                            break;
                    }
                }
            }



            // ExtFlag and Checksum close the block, so a well-formed input leaves Offset at
            // headerStart + 128.
            temp.ExtFlag = data[Offset];
            Offset++;

            temp.Checksum = data[Offset];
            Offset++;

            // This check comes before the checksum, so a misaligned parse is reported as a length
            // error and not as a checksum error.
            if ((Offset - headerStart) != 128)
            {
                throw new System.Exception(String.Format("Error Parsing, offset not 128 ({0})", (Offset - headerStart)));
            }

            // On failure the message shows the stored checksum byte, at data[Offset - 1].
            if (!Constants.ValidateChecksum(data, headerStart))
            {
                throw new System.Exception(String.Format("Invalid Checksum ({0})", data[Offset - 1]));

            }

            // Checked only after the whole base block is read; more than one extension throws.
            if (temp.ExtFlag > 1)
            {
                throw new System.Exception(String.Format("Unsupported extension count"));
            }

            if (temp.ExtFlag > 0)
            {
                // The extension is read from the position directly after the base block.
                temp.Extension = EdidExtension.Parse(data, ref Offset);
            }


            return temp;
        }

        /// <summary>
        /// Serializes the fields into data at Offset in the same order Parse reads them and leaves
        /// Offset after the last byte written. InputDef must be non-null, and data must have room
        /// for the block and any extension.
        /// </summary>
        public void Write(byte[] data, ref int Offset)
        {
            // start is where the checksum range and its validation begin.
            int start = Offset;
            int i;

            data[Offset] = 0x00;
            data[Offset + 1] = 0xFF;
            data[Offset + 2] = 0xFF;
            data[Offset + 3] = 0xFF;
            data[Offset + 4] = 0xFF;
            data[Offset + 5] = 0xFF;
            data[Offset + 6] = 0xFF;
            data[Offset + 7] = 0x00;

            Offset += 8;

            // Reverses the letter packing: 'A', 'B', 'C' give codes 1, 2, 3, so the first byte is
            // 1<<2 | 2>>3 = 0x04 and the second is (2&7)<<5 | 3 = 0x43.
            data[Offset] = (byte)((((MfgId[0] - 0x40) & 0x1F) << 2) | (((MfgId[1] - 0x40) >> 3) & 0x03));
            data[Offset + 1] = (byte)((((MfgId[1] - 0x40) & 0x07) << 5) | ((MfgId[2] - 0x40) & 0x1f));
            Offset += 2;


            data[Offset] = (byte)(ProductId & 0xFF);
            data[Offset + 1] = (byte)((ProductId >> 8) & 0xFF);
            Offset += 2;

            data[Offset] = (byte)((SerialNumber & 0xFF));
            data[Offset + 1] = (byte)((SerialNumber >> 8) & 0xFF);
            data[Offset + 2] = (byte)((SerialNumber >> 16) & 0xFF);
            data[Offset + 3] = (byte)((SerialNumber >> 24) & 0xFF);
            Offset += 4;


            data[Offset] = WeekOfMfg;
            Offset++;

            data[Offset] = YearOfMfg;
            Offset++;

            data[Offset] = EdidVersion;
            Offset++;

            data[Offset] = EdidRevision;
            Offset++;


            // InputDef advances Offset itself, as it does in Parse.
            InputDef.Write(data, ref Offset);


            data[Offset] = MaxHorSize;
            Offset++;

            data[Offset] = MaxVerSize;
            Offset++;

            data[Offset] = Gamma;
            Offset++;

            // Rebuilds the features byte by OR-ing in one bit per flag; DisplayType is masked to
            // two bits first, so its upper bits are dropped.
            data[Offset] = (byte)(Standby ? 0x80 : 0x00);
            data[Offset] |= (byte)(Suspend ? 0x40 : 0x00);
            data[Offset] |= (byte)(ActiveOff ? 0x20 : 0x00);
            data[Offset] |= (byte)(StdColorSpace ? 0x04 : 0x00);
            data[Offset] |= (byte)(PreferedTimming ? 0x02 : 0x00);
            data[Offset] |= (byte)(DefaultGTF ? 0x01 : 0x00);
            data[Offset] |= (byte)((DisplayType & 0x03) << 3);
            Offset++;



            // Splits each 10-bit coordinate: the low 2 bits go into the packed bytes and value >>
            // 2 into its own byte, so 642 becomes 2 and 0xA0.
            data[Offset] = (byte)(((RedX & 3) << 6) | ((RedY & 3) << 4) | ((GreenX & 3) << 2) | ((GreenY) & 3));
            Offset++;
            data[Offset] = (byte)(((BlueX & 3) << 6) | ((BlueY & 3) << 4) | ((WhiteX & 3) << 2) | ((WhiteY) & 3));
            Offset++;

            data[Offset] = (byte)((RedX >> 2) & 0xFF);
            Offset++;
            data[Offset] = (byte)((RedY >> 2) & 0xFF);
            Offset++;
            data[Offset] = (byte)((GreenX >> 2) & 0xFF);
            Offset++;
            data[Offset] = (byte)((GreenY >> 2) & 0xFF);
            Offset++;
            data[Offset] = (byte)((BlueX >> 2) & 0xFF);
            Offset++;
            data[Offset] = (byte)((BlueY >> 2) & 0xFF);
            Offset++;
            data[Offset] = (byte)((WhiteX >> 2) & 0xFF);
            Offset++;
            data[Offset] = (byte)((WhiteY >> 2) & 0xFF);
            Offset++;


            data[Offset] = (byte)(Timming720_400_70 ? 0x80 : 0x00);
            data[Offset] |= (byte)(Timming720_400_88 ? 0x40 : 0x00);
            data[Offset] |= (byte)(Timming640_480_60 ? 0x20 : 0x00);
            data[Offset] |= (byte)(Timming640_480_67 ? 0x10 : 0x00);
            data[Offset] |= (byte)(Timming640_480_72 ? 0x08 : 0x00);
            data[Offset] |= (byte)(Timming640_480_75 ? 0x04 : 0x00);
            data[Offset] |= (byte)(Timming800_600_56 ? 0x02 : 0x00);
            data[Offset] |= (byte)(Timming800_600_60 ? 0x01 : 0x00);
            Offset++;

            data[Offset] = (byte)(Timming800_600_72 ? 0x80 : 0x00);
            data[Offset] |= (byte)(Timming800_600_75 ? 0x40 : 0x00);
            data[Offset] |= (byte)(Timming832_624_75 ? 0x20 : 0x00);
            data[Offset] |= (byte)(Timming1024_768_87_i ? 0x10 : 0x00);
            data[Offset] |= (byte)(Timming1024_768_60 ? 0x08 : 0x00);
            data[Offset] |= (byte)(Timming1024_768_70 ? 0x04 : 0x00);
            data[Offset] |= (byte)(Timming1024_768_75 ? 0x02 : 0x00);
            data[Offset] |= (byte)(Timming1280_1024_75 ? 0x01 : 0x00);
            Offset++;

            data[Offset] = (byte)(Timming1152_870_75 ? 0x80 : 0x00);
            Offset++;

            // A null entry writes nothing, which moves every later field forward.
            for (i = 0; i < 8; i++)
            {
                if (aStdTiming[i] != null)
                {
                    aStdTiming[i].Write(data, ref Offset);
                }
            }

            for (i = 0; i < 4; i++)
            {
                if (DescBlocks[i] != null)
                {
                    DescBlocks[i].Write(data, ref Offset);
                }
            }



            data[Offset] = ExtFlag;
            Offset++;
            // CalculateChecksum runs from start to the current Offset, just after ExtFlag; the
            // result is stored in both Checksum and data and then validated again.
            Checksum = Constants.CalculateChecksum(data, start, Offset);
            data[Offset] = Checksum;
            Offset++;
            if (!Constants.ValidateChecksum(data, start))
            {
                throw new System.Exception(String.Format("Invalid Checksum ({0})", data[Offset - 1]));

            }

            // Throws after the base block is already in data and Offset has moved past it.
            if (ExtFlag > 1)
            {
                throw new System.Exception(String.Format("Unsupported extension count"));
            }

            // The extension is written directly after the base block.
            if (ExtFlag == 1)
            {
                Extension.Write(data, ref Offset);
            }


        }


    }
}
