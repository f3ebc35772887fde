/*
 * Parses an H.265 sequence parameter set from a NAL unit into an SpsH265 object, and compares two
 * of them. Emulation prevention bytes are stripped first. One BitstreamReaderH265 is then passed
 * through the helpers for profile/tier/level, short-term reference picture sets and VUI, so each
 * helper must consume exactly its own syntax, in stream order, before Parse reads the next field.
 * IsCompatible parses both inputs, compares a few picture-format fields, and turns any parse
 * failure into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Math = System.Math;
using Ion.Framework.Logging;
using static Ion.Framework.Logging.IonLogger;

namespace Ion.Framework.Helpers
{
    public static class SpsParserH265
    {
        /// <summary>
        /// Shared logger, used only to record parse failures in IsCompatible.
        /// </summary>
        private static ILogger s_Logger = IonLogger.GetInstance();

        // Value ranges defined by the H.265 specification for SPS syntax elements
        private const uint MaxNumShortTermRefPicSets = 64;
        private const uint MaxNumLongTermRefPicsSps = 32;
        private const uint MaxDpbSize = 16;

        /// <summary>
        /// Returns true only when the chroma format, both bit depths, and the luma picture width
        /// and height all match; profile, level and reference sets are not compared. Any exception
        /// from either parse, including a null array or a stream that ends early, is logged at
        /// debug level and yields false instead of propagating.
        /// </summary>
        public static bool IsCompatible(byte[] sps1Data, byte[] sps2Data)
        {
            bool result = false;
            try
            {
                SpsH265 sps1 = Parse(sps1Data);
                SpsH265 sps2 = Parse(sps2Data);

                result = sps1.ChromaFormatIdc == sps2.ChromaFormatIdc &&
                         sps1.BitDepthLumaMinus8 == sps2.BitDepthLumaMinus8 &&
                         sps1.BitDepthChromaMinus8 == sps2.BitDepthChromaMinus8 &&
                         sps1.PicWidthInLumaSamples == sps2.PicWidthInLumaSamples &&
                         sps1.PicHeightInLumaSamples == sps2.PicHeightInLumaSamples;
            }
            catch (Exception ex)
            {
                s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, string.Format("Exception while processing H265 SPS data : {0}", ex));
                result = false;
            }

            return result;
        }

        public static SpsH265 Parse(byte[] spsData)
        {
            SpsH265 sps = new SpsH265();
            // The reader works on a new array with the 0x03 escape bytes removed, so every bit
            // position below refers to that cleaned payload.
            var reader = new BitstreamReaderH265(RemoveEmulationPreventionBytes(spsData));

            // The two-byte header is part of the input and is skipped without its NAL unit type
            // being checked.
            reader.SkipBits(16); // Skip NAL unit header bits

            sps.SpsVideoParameterSetId = reader.ReadBits(4);
            sps.SpsMaxSubLayersMinus1 = reader.ReadBits(3);
            sps.SpsTemporalIdNestingFlag = reader.ReadBit();

            // profile_tier_level()
            sps.Ptl = ParseProfileTierLevel(reader, sps.SpsMaxSubLayersMinus1);

            sps.SpsSequenceParameterSetId = reader.ReadUe();
            sps.ChromaFormatIdc = reader.ReadUe();
            // separate_colour_plane_flag is present only for 4:4:4 (chroma_format_idc 3); in every
            // other case the property is not assigned here.
            if (sps.ChromaFormatIdc == 3)
            {
                sps.SeparateColourPlaneFlag = reader.ReadBit();
            }

            sps.PicWidthInLumaSamples = reader.ReadUe();
            sps.PicHeightInLumaSamples = reader.ReadUe();
            sps.ConformanceWindowFlag = reader.ReadBit();

            // The four crop offsets are read only when the flag is set, and they do not change the
            // width and height read above, which IsCompatible compares.
            if (sps.ConformanceWindowFlag)
            {
                sps.ConfWinLeftOffset = reader.ReadUe();
                sps.ConfWinRightOffset = reader.ReadUe();
                sps.ConfWinTopOffset = reader.ReadUe();
                sps.ConfWinBottomOffset = reader.ReadUe();
            }

            sps.BitDepthLumaMinus8 = reader.ReadUe();
            sps.BitDepthChromaMinus8 = reader.ReadUe();
            sps.Log2MaxPicOrderCntLsbMinus4 = reader.ReadUe();

            sps.SubLayerOrderingInfoPresentFlag = reader.ReadBit();
            // Each array has SpsMaxSubLayersMinus1 + 1 entries, at most 8 for the 3-bit field.
            sps.MaxDecPicBufferingMinus1 = new uint[sps.SpsMaxSubLayersMinus1 + 1];
            sps.MaxNumReorderPics = new uint[sps.SpsMaxSubLayersMinus1 + 1];
            sps.MaxLatencyIncreasePlus1 = new uint[sps.SpsMaxSubLayersMinus1 + 1];

            // When the ordering flag is false, only the highest sub-layer is coded: with
            // SpsMaxSubLayersMinus1 = 2 the loop runs only for i = 2, so entries 0 and 1 stay
            // zero.
            for (uint i = sps.SubLayerOrderingInfoPresentFlag ? 0u : sps.SpsMaxSubLayersMinus1; i <= sps.SpsMaxSubLayersMinus1; i++)
            {
                sps.MaxDecPicBufferingMinus1[i] = reader.ReadUe();
                sps.MaxNumReorderPics[i] = reader.ReadUe();
                sps.MaxLatencyIncreasePlus1[i] = reader.ReadUe();
            }

            sps.Log2MinLumaCodingBlockSizeMinus3 = reader.ReadUe();
            sps.Log2DiffMaxMinLumaCodingBlockSize = reader.ReadUe();
            sps.Log2MinLumaTransformBlockSizeMinus2 = reader.ReadUe();
            sps.Log2DiffMaxMinLumaTransformBlockSize = reader.ReadUe();

            sps.MaxTransformHierarchyDepthInter = reader.ReadUe();
            sps.MaxTransformHierarchyDepthIntra = reader.ReadUe();

            sps.ScalingListEnabledFlag = reader.ReadBit();
            if (sps.ScalingListEnabledFlag)
            {
                sps.SpsScalingListDataPresentFlag = reader.ReadBit();
                if (sps.SpsScalingListDataPresentFlag)
                {
                    // scaling_list_data()
                    for (int sizeId = 0; sizeId < 4; sizeId++)
                    {
                        // sizeId 3 has two matrices and the others have six; the values parsed
                        // here are not stored and are read only to keep the reader aligned.
                        for (int matrixId = 0; matrixId < (sizeId == 3 ? 2 : 6); matrixId++)
                        {
                            bool scalingListPredModeFlag = reader.ReadBit();
                            if (!scalingListPredModeFlag)
                            {
                                // When copying from another matrix, only this delta is read and no
                                // coefficients follow.
                                uint scalingListPredMatrixIdDelta = reader.ReadUe();
                            }
                            else
                            {
                                // Coefficient count per matrix: 16 for sizeId 0, and 64 for
                                // sizeIds 1 to 3, because 256 and 1024 are capped at 64.
                                int coefNum = Math.Min(64, (1 << (4 + (sizeId << 1))));
                                // For sizeIds 2 and 3, scaling_list_dc_coef_minus8 is read
                                // before the deltas and seeds the running coefficient.
                                if (sizeId > 1)
                                {
                                    int scalingListDcCoefMinus8 = reader.ReadSe();
                                    int nextCoef = scalingListDcCoefMinus8 + 8;
                                    for (int i = 0; i < coefNum; i++)
                                    {
                                        int scalingListDeltaCoef = reader.ReadSe();
                                        // Wraps the running value modulo 256; for example, 250
                                        // plus a delta of 10 gives 4.
                                        nextCoef = (nextCoef + scalingListDeltaCoef + 256) % 256;
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < coefNum; i++)
                                    {
                                        int scalingListDeltaCoef = reader.ReadSe();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            sps.AmpEnabledFlag = reader.ReadBit();
            sps.SampleAdaptiveOffsetEnabledFlag = reader.ReadBit();
            sps.PcmEnabledFlag = reader.ReadBit();
            if (sps.PcmEnabledFlag)
            {
                sps.PcmSampleBitDepthLumaMinus1 = reader.ReadBits(4);
                sps.PcmSampleBitDepthChromaMinus1 = reader.ReadBits(4);
                sps.Log2MinPcmLumaCodingBlockSizeMinus3 = reader.ReadUe();
                sps.Log2DiffMaxMinPcmLumaCodingBlockSize = reader.ReadUe();
                sps.PcmLoopFilterDisabledFlag = reader.ReadBit();
            }

            sps.NumShortTermRefPicSets = reader.ReadUe();
            // Counts above 64 throw here, before the value sizes the array in
            // ParseShortTermRefPicSets.
            if (sps.NumShortTermRefPicSets > MaxNumShortTermRefPicSets)
            {
                throw new InvalidOperationException("Invalid num_short_term_ref_pic_sets value.");
            }
            sps.RpsParams = ParseShortTermRefPicSets(reader, sps.NumShortTermRefPicSets);

            sps.LongTermRefPicsPresentFlag = reader.ReadBit();
            if (sps.LongTermRefPicsPresentFlag)
            {
                sps.NumLongTermRefPicsSps = reader.ReadUe();
                // Counts above 32 throw before the two arrays are allocated.
                if (sps.NumLongTermRefPicsSps > MaxNumLongTermRefPicsSps)
                {
                    throw new InvalidOperationException("Invalid num_long_term_ref_pics_sps value.");
                }
                sps.LtRefPicPocLsbSps = new uint[sps.NumLongTermRefPicsSps];
                sps.UsedByCurrPicLtSpsFlag = new bool[sps.NumLongTermRefPicsSps];
                for (int i = 0; i < sps.NumLongTermRefPicsSps; i++)
                {
                    // Each POC LSB is Log2MaxPicOrderCntLsbMinus4 + 4 bits wide; for example, 0
                    // gives 4 bits, and a width above 32 makes ReadBits throw.
                    sps.LtRefPicPocLsbSps[i] = reader.ReadBits((int)(sps.Log2MaxPicOrderCntLsbMinus4 + 4));
                    sps.UsedByCurrPicLtSpsFlag[i] = reader.ReadBit();
                }
            }

            sps.SpsTemporalMvpEnabledFlag = reader.ReadBit();
            sps.StrongIntraSmoothingEnabledFlag = reader.ReadBit();

            sps.VuiParametersPresentFlag = reader.ReadBit();
            if (sps.VuiParametersPresentFlag)
            {
                sps.VuiParams = ParseVuiParameters(reader);
            }

            sps.SpsExtensionPresentFlag = reader.ReadBit();
            // Only the four extension flags and sps_extension_4bits are read, and Parse returns
            // after them, so any extension data left in the buffer is ignored.
            if (sps.SpsExtensionPresentFlag)
            {
                sps.SpsRangeExtensionFlag = reader.ReadBit();
                sps.SpsMultilayerExtensionFlag = reader.ReadBit();
                sps.Sps3dExtensionFlag = reader.ReadBit();
                sps.SpsSccExtensionFlag = reader.ReadBit();
                sps.SpsExtension4bits = reader.ReadBits(4);
            }

            _ = sps.SpsRangeExtensionFlag;
            _ = sps.SpsMultilayerExtensionFlag;
            _ = sps.Sps3dExtensionFlag;
            _ = sps.SpsSccExtensionFlag;
            _ = sps.SpsExtension4bits;

            return sps;
        }

        /// <summary>
        /// Reads the general profile, tier and level fields in order, 2 + 1 + 5 + 32 + 4 + 44 + 8 =
        /// 96 bits, and stores only those general fields; the cursor is moved past the sub-layer
        /// data without keeping it.
        /// </summary>
        private static Ptl ParseProfileTierLevel(BitstreamReaderH265 reader, uint spsMaxSubLayersMinus1)
        {
            Ptl ptl = new Ptl();
            ptl.GeneralProfileSpace = reader.ReadBits(2);
            ptl.GeneralTierFlag = reader.ReadBit();
            ptl.GeneralProfileIdc = reader.ReadBits(5);
            for (int i = 0; i < 32; i++)
            {
                ptl.GeneralProfileCompatibilityFlag[i] = reader.ReadBit();
            }
            ptl.GeneralProgressiveSourceFlag = reader.ReadBit();
            ptl.GeneralInterlacedSourceFlag = reader.ReadBit();
            ptl.GeneralNonPackedConstraintFlag = reader.ReadBit();
            ptl.GeneralFrameOnlyConstraintFlag = reader.ReadBit();
            reader.SkipBits(44); // reserved_zero_44bits
            ptl.GeneralLevelIdc = reader.ReadBits(8);

            if (spsMaxSubLayersMinus1 > 0)
            {
                // There are two present flags for each sub-layer below the highest, so the arrays
                // hold SpsMaxSubLayersMinus1 entries.
                bool[] subLayerProfilePresentFlags = new bool[spsMaxSubLayersMinus1];
                bool[] subLayerLevelPresentFlags = new bool[spsMaxSubLayersMinus1];
                for (int i = 0; i < spsMaxSubLayersMinus1; i++)
                {
                    subLayerProfilePresentFlags[i] = reader.ReadBit();
                    subLayerLevelPresentFlags[i] = reader.ReadBit();
                }

                // The reserved pairs pad the flag block to 16 bits: with SpsMaxSubLayersMinus1 = 2
                // there are 4 flag bits plus 6 reserved pairs of 2 bits, 4 + 12 = 16.
                for (int i = (int)spsMaxSubLayersMinus1; i < 8; i++)
                {
                    reader.SkipBits(2); // reserved_zero_2bits
                }

                for (int i = 0; i < spsMaxSubLayersMinus1; i++)
                {
                    if (subLayerProfilePresentFlags[i])
                    {
                        // The 88 bits cover the sub-layer profile space, tier, idc, 32
                        // compatibility flags and the constraint bits; the level byte is separate
                        // and can appear without them.
                        reader.SkipBits(88); // sub-layer profile fields
                    }
                    if (subLayerLevelPresentFlags[i])
                    {
                        reader.SkipBits(8); // sub_layer_level_idc
                    }
                }
            }

            return ptl;
        }

        /// <summary>
        /// Builds the sets in index order, because a predicted set takes its entry count from the
        /// set just before it, which must already be stored in the array.
        /// </summary>
        private static ShortTermRefPicSetParameters[] ParseShortTermRefPicSets(BitstreamReaderH265 reader, uint numShortTermRefPicSets)
        {
            ShortTermRefPicSetParameters[] shortTermRefPicSets = new ShortTermRefPicSetParameters[numShortTermRefPicSets];
            for (int stRpsIdx = 0; stRpsIdx < numShortTermRefPicSets; stRpsIdx++)
            {
                ShortTermRefPicSetParameters refPicSet = new ShortTermRefPicSetParameters();
                // The prediction flag is read only for sets after the first, so set 0 is read
                // explicitly as long as a fresh object's flag starts false.
                if (stRpsIdx != 0)
                {
                    refPicSet.InterRefPicSetPredictionFlag = reader.ReadBit();
                }

                if (refPicSet.InterRefPicSetPredictionFlag)
                {
                    // Prediction here always uses the set just before this one.
                    int refRpsIdx = stRpsIdx - 1;
                    ShortTermRefPicSetParameters refRps = shortTermRefPicSets[refRpsIdx];

                    // A 1 bit gives a negative sign.
                    refPicSet.DeltaRpsSign = reader.ReadBit() ? -1 : 1;
                    refPicSet.AbsDeltaRpsMinus1 = reader.ReadUe();
                    // The loop runs over numRefPics + 1 entries, one more than the reference set
                    // holds. The predicted set keeps its picture total in NumNegativePics, so a
                    // set predicted from it reads the right number of flags.
                    uint numRefPics = refRps.NumNegativePics + refRps.NumPositivePics;
                    refPicSet.UsedByCurrPicFlag = new bool[numRefPics + 1];
                    refPicSet.UseDeltaFlag = new bool[numRefPics + 1];

                    for (int j = 0; j <= numRefPics; j++)
                    {
                        bool usedByCurrPicFlag = reader.ReadBit();
                        refPicSet.UsedByCurrPicFlag[j] = usedByCurrPicFlag;
                        // The || short-circuits: when used_by_curr_pic_flag is 1, no
                        // use_delta_flag bit is read and the entry counts as used; otherwise the
                        // next bit decides.
                        refPicSet.UseDeltaFlag[j] = usedByCurrPicFlag || reader.ReadBit();
                        if (refPicSet.UseDeltaFlag[j])
                        {
                            // Example: a reference set with 2 negative and 1 positive pictures
                            // gives 4 entries, and if 3 of them set UseDeltaFlag, NumNegativePics
                            // grows by 3 while NumPositivePics is left untouched.
                            refPicSet.NumNegativePics++;
                        }
                    }
                }
                else
                {
                    refPicSet.NumNegativePics = reader.ReadUe();
                    refPicSet.NumPositivePics = reader.ReadUe();
                    // Each list is capped at 16 entries before its arrays are allocated.
                    if (refPicSet.NumNegativePics > MaxDpbSize || refPicSet.NumPositivePics > MaxDpbSize)
                    {
                        throw new InvalidOperationException("Invalid short-term reference picture set.");
                    }
                    // S0 entries go with NumNegativePics and S1 entries with NumPositivePics; each
                    // entry is a ue delta followed by one used flag.
                    refPicSet.DeltaPocS0Minus1 = new uint[refPicSet.NumNegativePics];
                    refPicSet.UsedByCurrPicS0Flag = new bool[refPicSet.NumNegativePics];

                    for (int j = 0; j < refPicSet.NumNegativePics; j++)
                    {
                        refPicSet.DeltaPocS0Minus1[j] = reader.ReadUe();
                        refPicSet.UsedByCurrPicS0Flag[j] = reader.ReadBit();
                    }

                    refPicSet.DeltaPocS1Minus1 = new uint[refPicSet.NumPositivePics];
                    refPicSet.UsedByCurrPicS1Flag = new bool[refPicSet.NumPositivePics];

                    for (int j = 0; j < refPicSet.NumPositivePics; j++)
                    {
                        refPicSet.DeltaPocS1Minus1[j] = reader.ReadUe();
                        refPicSet.UsedByCurrPicS1Flag[j] = reader.ReadBit();
                    }
                }

                shortTermRefPicSets[stRpsIdx] = refPicSet;
            }

            return shortTermRefPicSets;
        }

        /// <summary>
        /// Reads the VUI fields in stream order, keeping some of them in VuiParameters and reading
        /// others only to advance the cursor.
        /// </summary>
        private static VuiParameters ParseVuiParameters(BitstreamReaderH265 reader)
        {
            VuiParameters vuiParams = new VuiParameters();
            vuiParams.AspectRatioInfoPresentFlag = reader.ReadBit();
            if (vuiParams.AspectRatioInfoPresentFlag)
            {
                vuiParams.AspectRatioIdc = reader.ReadBits(8);
                // Only aspect_ratio_idc 255 carries an explicit 16-bit SAR width and height; other
                // codes have nothing more to read.
                if (vuiParams.AspectRatioIdc == 255) // Extended_SAR
                {
                    vuiParams.SarWidth = reader.ReadBits(16);
                    vuiParams.SarHeight = reader.ReadBits(16);
                }
            }

            vuiParams.OverscanInfoPresentFlag = reader.ReadBit();
            if (vuiParams.OverscanInfoPresentFlag)
            {
                vuiParams.OverscanAppropriateFlag = reader.ReadBit();
            }

            vuiParams.VideoSignalTypePresentFlag = reader.ReadBit();
            if (vuiParams.VideoSignalTypePresentFlag)
            {
                vuiParams.VideoFormat = reader.ReadBits(3);
                vuiParams.VideoFullRangeFlag = reader.ReadBit();
                vuiParams.ColourDescriptionPresentFlag = reader.ReadBit();
                if (vuiParams.ColourDescriptionPresentFlag)
                {
                    vuiParams.ColourPrimaries = reader.ReadBits(8);
                    vuiParams.TransferCharacteristics = reader.ReadBits(8);
                    vuiParams.MatrixCoeffs = reader.ReadBits(8);
                }
            }

            // This flag gates a pair of ue values, which are consumed but not kept.
            vuiParams.ChronofIndentPresentFlag = reader.ReadBit();
            if (vuiParams.ChronofIndentPresentFlag)
            {
                reader.ReadUe(); // chroma_sample_loc_type_top_field
                reader.ReadUe(); // chroma_sample_loc_type_bottom_field
            }

            reader.ReadBit(); // neutral_chroma_indication_flag
            reader.ReadBit(); // field_seq_flag
            reader.ReadBit(); // frame_field_info_present_flag
            // The flag is tested inline, and its four ue offsets are read and discarded.
            if (reader.ReadBit()) // default_display_window_flag
            {
                reader.ReadUe();
                reader.ReadUe();
                reader.ReadUe();
                reader.ReadUe();
            }

            vuiParams.TimingInfoPresentFlag = reader.ReadBit();
            if (vuiParams.TimingInfoPresentFlag)
            {
                // Both are full 32-bit fields, the widest ReadBits accepts.
                vuiParams.NumUnitsInTick = reader.ReadBits(32);
                vuiParams.TimeScale = reader.ReadBits(32);

                vuiParams.PocProportionalToTimingFlag = reader.ReadBit();
                if (vuiParams.PocProportionalToTimingFlag)
                {
                    reader.ReadUe(); // num_ticks_poc_diff_one_minus1
                }

                vuiParams.HrdParametersPresentFlag = reader.ReadBit();
                _ = vuiParams.HrdParametersPresentFlag;
            }

            return vuiParams;
        }

        /// <summary>
        /// Drops each 0x03 that follows two zero bytes, so 00 00 03 01 becomes 00 00 01. After a
        /// match, the index jumps past both zeros and the loop step skips the 03, so scanning
        /// resumes on the byte after it and the kept zeros are not matched again with later bytes.
        /// </summary>
        private static byte[] RemoveEmulationPreventionBytes(byte[] nalUnit)
        {
            List<byte> rbsp = new List<byte>();

            for (int i = 0; i < nalUnit.Length; i++)
            {
                if (i + 2 < nalUnit.Length && nalUnit[i] == 0x00 && nalUnit[i + 1] == 0x00 && nalUnit[i + 2] == 0x03)
                {
                    rbsp.Add(nalUnit[i]);
                    rbsp.Add(nalUnit[i + 1]);
                    i += 2; // Skip the emulation prevention byte
                }
                else
                {
                    rbsp.Add(nalUnit[i]);
                }
            }

            return rbsp.ToArray();
        }
    }
}
