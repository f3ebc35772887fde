/*
 * Decodes an H.264 sequence parameter set NAL unit into an SpsH264 and decides whether two such
 * units describe compatible streams. Parse first strips emulation prevention bytes, then walks the
 * payload field by field with one BitStreamReaderH264, whose byte and bit offsets advance on every
 * read, so each field must be read in exact stream order. Scaling lists go through SkipScalingList
 * only to advance the reader. Parse ends by computing the cropped picture size into Width and
 * Height. IsCompatible compares that size with profile, chroma format and bit depths, and turns
 * any parse exception into false.
 */
using Ion.Framework.Logging;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Holds the decoded fields. Parse fills only the fields present for the given profile and
    /// flags, and the rest keep their defaults, such as 0 for unread scalars.
    /// </summary>
    public class SpsH264
    {
        public uint ProfileIdc { get; set; }
        public byte ConstraintSet0Flag { get; set; }
        public byte ConstraintSet1Flag { get; set; }
        public byte ConstraintSet2Flag { get; set; }
        public byte ConstraintSet3Flag { get; set; }
        public byte ConstraintSet4Flag { get; set; }
        public byte ConstraintSet5Flag { get; set; }
        public uint LevelIdc { get; set; }
        public uint SeqParameterSetId { get; set; }
        public byte SeparateColourPlaneFlag { get; set; }
        public uint BitDepthLumaMinus8 { get; set; }
        public uint BitDepthChromaMinus8 { get; set; }
        public byte QpprimeYZeroTransformBypassFlag { get; set; }
        public byte SeqScalingMatrixPresentFlag { get; set; }
        public uint Log2MaxFrameNumMinus4 { get; set; }
        public uint PicOrderCntType { get; set; }
        public uint Log2MaxPicOrderCntLsbMinus4 { get; set; }
        public byte DeltaPicOrderAlwaysZeroFlag { get; set; }
        public int OffsetForNonRefPic { get; set; }
        public int OffsetForTopToBottomField { get; set; }
        public uint NumRefFramesInPicOrderCntCycle { get; set; }
        public uint MaxNumRefFrames { get; set; }
        public byte GapsInFrameNumValueAllowedFlag { get; set; }
        public uint PicWidthInMbsMinus1 { get; set; }
        public uint PicHeightInMapUnitsMinus1 { get; set; }
        public byte FrameMbsOnlyFlag { get; set; }
        public byte MbAdaptiveFrameFieldFlag { get; set; }
        public byte Direct8x8InferenceFlag { get; set; }
        public byte FrameCroppingFlag { get; set; }
        public uint FrameCropLeftOffset { get; set; }
        public uint FrameCropRightOffset { get; set; }
        public uint FrameCropTopOffset { get; set; }
        public uint FrameCropBottomOffset { get; set; }
        /// <summary>
        /// Picture size in luma samples after frame cropping, computed at the end of Parse;
        /// IsCompatible compares these rather than the raw macroblock counts.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Defaults to 1 because Parse reads this value only for profiles listed in
        /// s_ProfilesWithChromaFormat; other profiles keep 1, and the crop units in Parse are
        /// derived from it.
        /// </summary>
        public uint ChromaFormatIdc { get; set; } = 1;
        /// <summary>
        /// These arrays start empty rather than null, so code reading an SPS without scaling lists,
        /// or with pic_order_cnt_type other than 1, can still take Length.
        /// </summary>
        public byte[] SeqScalingListPresentFlag { get; set; } = new byte[0];
        public int[] OffsetForRefFrame { get; set; } = new int[0];
    }

    public static class SpsParserH264
    {
        private static readonly ILogger s_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Profile indicators for which Parse reads the chroma format, bit depth, transform bypass
        /// and scaling matrix block right after the SPS id; for any other value those bits are
        /// absent and the defaults stand.
        /// </summary>
        private static readonly List<uint> s_ProfilesWithChromaFormat = new List<uint>
        {
            100, 110, 122, 244, 44, 83, 86, 118, 128
        };

        /// <summary>
        /// Returns true only when both arrays parse and agree on profile, chroma format, luma and
        /// chroma bit depth, and cropped width and height; level, SPS id and the other fields may
        /// differ. Any exception from either Parse call, including end of data, a range check or a
        /// null array, is logged and gives false.
        /// </summary>
        public static bool IsCompatible(byte[] sps1Data, byte[] sps2Data)
        {
            bool bParsingResult = false;
            try
            {
                SpsH264 sps1Parsed = Parse(sps1Data);
                SpsH264 sps2Parsed = Parse(sps2Data);

                bParsingResult = (sps1Parsed.ProfileIdc == sps2Parsed.ProfileIdc)
                    && (sps1Parsed.ChromaFormatIdc == sps2Parsed.ChromaFormatIdc)
                    && (sps1Parsed.BitDepthLumaMinus8 == sps2Parsed.BitDepthLumaMinus8)
                    && (sps1Parsed.BitDepthChromaMinus8 == sps2Parsed.BitDepthChromaMinus8)
                    && (sps1Parsed.Width == sps2Parsed.Width)
                    && (sps1Parsed.Height == sps2Parsed.Height);
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.IONHOST, TraceLevel.Error,
                    $"Exception while processing H264 SPS data : {e}");
                bParsingResult = false;
            }
            return bParsingResult;
        }

        public static SpsH264 Parse(byte[] spsData)
        {
            // Emulation prevention bytes are removed before reading, so every bit offset below
            // refers to the unescaped payload.
            var reader = new BitStreamReaderH264(RemoveEmulationPreventionBytes(spsData));
            var status = new SpsH264();

            // Skips the one-byte NAL unit header; the SPS fields start at the second byte.
            reader.ReadBits(8);

            status.ProfileIdc = reader.ReadBits(8);

            status.ConstraintSet0Flag = (byte)reader.ReadBits(1);
            status.ConstraintSet1Flag = (byte)reader.ReadBits(1);
            status.ConstraintSet2Flag = (byte)reader.ReadBits(1);
            status.ConstraintSet3Flag = (byte)reader.ReadBits(1);
            status.ConstraintSet4Flag = (byte)reader.ReadBits(1);
            status.ConstraintSet5Flag = (byte)reader.ReadBits(1);
            // The last two bits of the constraint byte are read and dropped, so LevelIdc is read
            // from the fourth byte, counting the header.
            reader.ReadBits(2);

            status.LevelIdc = reader.ReadBits(8);
            status.SeqParameterSetId = reader.ReadUe();

            if (s_ProfilesWithChromaFormat.Contains(status.ProfileIdc))
            {
                status.ChromaFormatIdc = reader.ReadUe();
                // Only chroma format 3 carries the separate colour plane flag; when set, it later
                // forces the crop chroma array type to 0.
                if (status.ChromaFormatIdc == 3)
                {
                    status.SeparateColourPlaneFlag = (byte)reader.ReadBits(1);
                }

                status.BitDepthLumaMinus8 = reader.ReadUe();
                status.BitDepthChromaMinus8 = reader.ReadUe();
                status.QpprimeYZeroTransformBypassFlag = (byte)reader.ReadBits(1);

                status.SeqScalingMatrixPresentFlag = (byte)reader.ReadBits(1);
                if (status.SeqScalingMatrixPresentFlag == 1)
                {
                    // Twelve lists for chroma format 3 and eight otherwise. The first six are
                    // lists of 16 entries and the rest lists of 64, which sets the size passed to
                    // SkipScalingList.
                    int scalingListCount = status.ChromaFormatIdc != 3 ? 8 : 12;
                    status.SeqScalingListPresentFlag = new byte[scalingListCount];

                    for (int i = 0; i < scalingListCount; i++)
                    {
                        status.SeqScalingListPresentFlag[i] = (byte)reader.ReadBits(1);
                        if (status.SeqScalingListPresentFlag[i] == 1)
                        {
                            SkipScalingList(reader, i < 6 ? 16 : 64);
                        }
                    }
                }
            }

            status.Log2MaxFrameNumMinus4 = reader.ReadUe();
            status.PicOrderCntType = reader.ReadUe();
            // Type 0 carries only the LSB length, type 1 carries the offset cycle, and any other
            // type reads nothing here.
            if (status.PicOrderCntType == 0)
            {
                status.Log2MaxPicOrderCntLsbMinus4 = reader.ReadUe();
            }
            else if (status.PicOrderCntType == 1)
            {
                status.DeltaPicOrderAlwaysZeroFlag = (byte)reader.ReadBits(1);
                status.OffsetForNonRefPic = (int)reader.ReadUe();
                status.OffsetForTopToBottomField = (int)reader.ReadUe();
                status.NumRefFramesInPicOrderCntCycle = reader.ReadUe();
                // Caps the count at 255 before it sizes OffsetForRefFrame, so a corrupt Exp-Golomb
                // value cannot allocate a huge array.
                if (status.NumRefFramesInPicOrderCntCycle > 255)
                {
                    throw new InvalidDataException(
                        $"num_ref_frames_in_pic_order_cnt_cycle out of range: {status.NumRefFramesInPicOrderCntCycle}");
                }

                status.OffsetForRefFrame = new int[status.NumRefFramesInPicOrderCntCycle];
                for (int i = 0; i < status.NumRefFramesInPicOrderCntCycle; i++)
                {
                    status.OffsetForRefFrame[i] = (int)reader.ReadUe();
                }
            }

            status.MaxNumRefFrames = reader.ReadUe();
            status.GapsInFrameNumValueAllowedFlag = (byte)reader.ReadBits(1);
            status.PicWidthInMbsMinus1 = reader.ReadUe();
            status.PicHeightInMapUnitsMinus1 = reader.ReadUe();
            status.FrameMbsOnlyFlag = (byte)reader.ReadBits(1);

            // The adaptive frame/field flag is read only when frame_mbs_only_flag is 0.
            if (status.FrameMbsOnlyFlag == 0)
            {
                status.MbAdaptiveFrameFieldFlag = (byte)reader.ReadBits(1);
            }

            status.Direct8x8InferenceFlag = (byte)reader.ReadBits(1);

            // Example: PicWidthInMbsMinus1 119 gives 120 * 16 = 1920. For height, frame_mbs_only 1
            // and PicHeightInMapUnitsMinus1 67 give 1 * 68 * 16 = 1088; with frame_mbs_only 0 the
            // same 67 gives 2 * 68 * 16 = 2176.
            int pictureWidth = ((int)status.PicWidthInMbsMinus1 + 1) * 16;
            int pictureHeight = (2 - status.FrameMbsOnlyFlag) * ((int)status.PicHeightInMapUnitsMinus1 + 1) * 16;

            status.FrameCroppingFlag = (byte)reader.ReadBits(1);
            if (status.FrameCroppingFlag == 1)
            {
                status.FrameCropLeftOffset = reader.ReadUe();
                status.FrameCropRightOffset = reader.ReadUe();
                status.FrameCropTopOffset = reader.ReadUe();
                status.FrameCropBottomOffset = reader.ReadUe();

                // Crop units follow the chroma subsampling and double vertically when
                // frame_mbs_only is 0. For progressive 4:2:0, a 1088 height with bottom offset 4
                // gives 1080.
                uint chromaArrayType = status.SeparateColourPlaneFlag == 1 ? 0 : status.ChromaFormatIdc;
                // A separate colour plane makes the chroma array type 0, giving 1 x 1 crop units
                // as for types 0 and 3. Type 2 gets a horizontal unit of 2 but a vertical unit of
                // 1 before the field doubling.
                int cropUnitX = (chromaArrayType == 1 || chromaArrayType == 2) ? 2 : 1;
                int cropUnitY = (chromaArrayType == 1 ? 2 : 1) * (2 - status.FrameMbsOnlyFlag);
                // Example: chroma type 2 with frame_mbs_only 0 gives cropUnitY 1 * 2 = 2, so a
                // bottom offset of 4 removes 8 rows.
                pictureWidth -= (int)status.FrameCropLeftOffset * cropUnitX + (int)status.FrameCropRightOffset * cropUnitX;
                pictureHeight -= (int)status.FrameCropTopOffset * cropUnitY + (int)status.FrameCropBottomOffset * cropUnitY;
            }

            status.Width = pictureWidth;
            status.Height = pictureHeight;

            return status;
        }

        /// <summary>
        /// Turns each 00 00 03 into 00 00 by copying the two zeros and advancing i past them, so
        /// the loop increment skips the 03. Example: 00 00 03 01 becomes 00 00 01. The byte after a
        /// removed 03 is tested again as a fresh start, and a 00 00 03 in the last three bytes is
        /// also stripped, since i + 2 &lt; Length holds there.
        /// </summary>
        static byte[] RemoveEmulationPreventionBytes(byte[] nalUnit)
        {
            var list = new List<byte>();
            for (int i = 0; i < nalUnit.Length; i++)
            {
                if (i + 2 < nalUnit.Length && nalUnit[i] == 0x00 && nalUnit[i + 1] == 0x00 && nalUnit[i + 2] == 0x03)
                {
                    list.Add(nalUnit[i]);
                    list.Add(nalUnit[i + 1]);
                    i += 2;
                }
                else
                {
                    list.Add(nalUnit[i]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Consumes one scaling list from the reader without storing it, decoding each delta so
        /// that the right number of bits is read. Once nextScale becomes 0, no more codes are read
        /// for the rest of the list.
        /// </summary>
        static void SkipScalingList(BitStreamReaderH264 reader, int sizeOfScalingList)
        {
            int lastScale = 8;
            int nextScale = 8;

            for (int j = 0; j < sizeOfScalingList; j++)
            {
                if (nextScale != 0)
                {
                    uint deltaCode = reader.ReadUe();
                    // Maps the unsigned Exp-Golomb code to a signed delta: odd codes are positive
                    // and even codes negative, so codes 0, 1, 2, 3, 4 give 0, 1, -1, 2, -2.
                    int deltaScale = (deltaCode & 1) == 1 ? (int)((deltaCode + 1) / 2) : -(int)(deltaCode / 2);
                    // Adding 256 before the modulo wraps the result into 0..255. Example:
                    // lastScale 8 with delta -8 gives (8 - 8 + 256) % 256 = 0, which stops further
                    // reads for this list.
                    nextScale = (lastScale + deltaScale + 256) % 256;
                }

                lastScale = (nextScale == 0) ? lastScale : nextScale;
            }
        }
    }
    /// <summary>
    /// Reads bit fields from a byte array, most significant bit first. It keeps a byte offset plus
    /// a bit offset within that byte, from 0 to 7, where 0 is the top bit.
    /// </summary>
    public class BitStreamReaderH264
    {
        private readonly byte[] m_Data;
        private int m_CurrentByteOffset;
        private int m_CurrentBitOffset;

        public BitStreamReaderH264(byte[] data)
        {
            m_Data = data;
            m_CurrentByteOffset = 0;
            m_CurrentBitOffset = 0;
        }

        /// <summary>
        /// Builds the result one bit at a time, shifting earlier bits left, so at the start of byte
        /// 0xA0 ReadBits(3) returns binary 101 = 5. A count of 0 returns 0 without moving. Reading
        /// past the last byte throws EndOfStreamException, and the offsets stay where the read
        /// stopped.
        /// </summary>
        public uint ReadBits(int count)
        {
            if (count > 32)
                throw new ArgumentException("Cannot read more than 32 bits at a time.");

            uint result = 0;
            for (int i = 0; i < count; i++)
            {
                if (m_CurrentByteOffset >= m_Data.Length)
                    throw new EndOfStreamException();

                int currentBit = (m_Data[m_CurrentByteOffset] >> (7 - m_CurrentBitOffset)) & 0x01;
                result = (result << 1) | (uint)currentBit;

                m_CurrentBitOffset++;
                if (m_CurrentBitOffset == 8)
                {
                    m_CurrentBitOffset = 0;
                    m_CurrentByteOffset++;
                }
            }
            return result;
        }

        /// <summary>
        /// Decodes an unsigned Exp-Golomb value: it counts zero bits until a 1 bit, which is
        /// consumed, then adds the next leadingZeroBits bits to 2^n - 1. Example: bits 00111 give n
        /// = 2 and 3 + binary 11 = 6, while a single 1 bit gives 0.
        /// </summary>
        public uint ReadUe()
        {
            int leadingZeroBits = 0;
            while (ReadBits(1) == 0 && m_CurrentByteOffset < m_Data.Length)
            {
                leadingZeroBits++;
            }
            // A run of 32 or more zeros would overflow the shift, so uint.MaxValue is returned and
            // no suffix bits are read.
            if (leadingZeroBits >= 32)
            {
                return uint.MaxValue; // something wrong
            }
            return (uint)((1 << leadingZeroBits) - 1) + ReadBits(leadingZeroBits);
        }
    }
}
