/*
 * Decodes an H.265 sequence parameter set NAL unit into an SpsH265 and tests two such units for
 * compatible decoding parameters. Parse strips emulation prevention bytes, skips the two-byte NAL
 * header and reads fields in stream order from one BitstreamReaderH265. The same reader is handed
 * to ParseProfileTierLevel, ParseShortTermRefPicSets and ParseVuiParameters, so each helper must
 * consume exactly its own bits before Parse continues. Several reads depend on earlier values: the
 * sub-layer arrays are sized from SpsMaxSubLayersMinus1, a predicted reference picture set is
 * built from the set before it, and the long-term POC LSB width comes from
 * Log2MaxPicOrderCntLsbMinus4. IsCompatible wraps two Parse calls and turns any exception into
 * false.
 */
using Ion.Framework.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework.Helpers;

namespace VelmeRio
{
    /// <summary>
    /// Holds the decoded fields. Scalars for absent optional groups keep their defaults of 0 or
    /// false, the per-sub-layer and long-term arrays start empty, and VuiParams stays null unless
    /// VuiParametersPresentFlag is set.
    /// </summary>
    public class SpsH265
    {
        public uint SpsVideoParameterSetId { get; set; }
        public uint SpsMaxSubLayersMinus1 { get; set; }
        public bool SpsTemporalIdNestingFlag { get; set; }
        public uint SpsSequenceParameterSetId { get; set; }
        public uint ChromaFormatIdc { get; set; }
        public bool SeparateColourPlaneFlag { get; set; }
        public uint PicWidthInLumaSamples { get; set; }
        public uint PicHeightInLumaSamples { get; set; }
        public bool ConformanceWindowFlag { get; set; }
        public uint ConfWinLeftOffset { get; set; }
        public uint ConfWinRightOffset { get; set; }
        public uint ConfWinTopOffset { get; set; }
        public uint ConfWinBottomOffset { get; set; }
        public uint BitDepthLumaMinus8 { get; set; }
        public uint BitDepthChromaMinus8 { get; set; }
        public uint Log2MaxPicOrderCntLsbMinus4 { get; set; }
        public bool SubLayerOrderingInfoPresentFlag { get; set; }
        public uint Log2MinLumaCodingBlockSizeMinus3 { get; set; }
        public uint Log2DiffMaxMinLumaCodingBlockSize { get; set; }
        public uint Log2MinLumaTransformBlockSizeMinus2 { get; set; }
        public uint Log2DiffMaxMinLumaTransformBlockSize { get; set; }
        public uint MaxTransformHierarchyDepthInter { get; set; }
        public uint MaxTransformHierarchyDepthIntra { get; set; }
        public bool ScalingListEnabledFlag { get; set; }
        public bool SpsScalingListDataPresentFlag { get; set; }
        public bool AmpEnabledFlag { get; set; }
        public bool SampleAdaptiveOffsetEnabledFlag { get; set; }
        public bool PcmEnabledFlag { get; set; }
        public uint PcmSampleBitDepthLumaMinus1 { get; set; }
        public uint PcmSampleBitDepthChromaMinus1 { get; set; }
        public uint Log2MinPcmLumaCodingBlockSizeMinus3 { get; set; }
        public uint Log2DiffMaxMinPcmLumaCodingBlockSize { get; set; }
        public bool PcmLoopFilterDisabledFlag { get; set; }
        public uint NumShortTermRefPicSets { get; set; }
        public bool LongTermRefPicsPresentFlag { get; set; }
        public uint NumLongTermRefPicsSps { get; set; }
        public bool SpsTemporalMvpEnabledFlag { get; set; }
        public bool StrongIntraSmoothingEnabledFlag { get; set; }
        public bool VuiParametersPresentFlag { get; set; }
        public bool SpsExtensionPresentFlag { get; set; }
        public bool SpsRangeExtensionFlag { get; set; }
        public bool SpsMultilayerExtensionFlag { get; set; }
        public bool Sps3dExtensionFlag { get; set; }
        public bool SpsSccExtensionFlag { get; set; }
        public uint SpsExtension4bits { get; set; }

        /// <summary>
        /// Parse sizes these three arrays to SpsMaxSubLayersMinus1 + 1. When
        /// SubLayerOrderingInfoPresentFlag is false, only the last index is read and the lower
        /// entries stay 0.
        /// </summary>
        public uint[] MaxDecPicBufferingMinus1 { get; set; } = new uint[0];
        public uint[] MaxNumReorderPics { get; set; } = new uint[0];
        public uint[] MaxLatencyIncreasePlus1 { get; set; } = new uint[0];
        /// <summary>
        /// Sized to NumLongTermRefPicsSps when long-term pictures are present; each LSB value is
        /// Log2MaxPicOrderCntLsbMinus4 + 4 bits wide.
        /// </summary>
        public uint[] LtRefPicPocLsbSps { get; set; } = new uint[0];
        public bool[] UsedByCurrPicLtSpsFlag { get; set; } = new bool[0];

        public Ptl Ptl { get; set; } // Profile, Tier, Level
        /// <summary>
        /// Always assigned by Parse, as an empty array when NumShortTermRefPicSets is 0.
        /// </summary>
        public ShortTermRefPicSetParameters[] RpsParams { get; set; } // Reference Picture Set Parameters
        public VuiParameters VuiParams { get; set; } // VUI Parameters
    }

    /// <summary>
    /// One short-term reference picture set. Predicted sets fill the flag arrays and keep their
    /// picture total in NumNegativePics, and explicit sets fill the counts and delta arrays.
    /// </summary>
    public class ShortTermRefPicSetParameters // Reference Picture Set Parameters
    {
        public bool InterRefPicSetPredictionFlag { get; set; }
        public uint DeltaIdxMinus1 { get; set; }
        /// <summary>
        /// Set to -1 when the sign bit read is 1 and to +1 when it is 0; it stays 0 for explicit
        /// sets.
        /// </summary>
        public int DeltaRpsSign { get; set; }
        public uint AbsDeltaRpsMinus1 { get; set; }
        public bool[] UsedByCurrPicFlag { get; set; } = new bool[0];
        public bool[] UseDeltaFlag { get; set; } = new bool[0];
        public uint NumNegativePics { get; set; }
        public uint NumPositivePics { get; set; }
        public uint[] DeltaPocS0Minus1 { get; set; } = new uint[0];
        public bool[] UsedByCurrPicS0Flag { get; set; } = new bool[0];
        public uint[] DeltaPocS1Minus1 { get; set; } = new uint[0];
        public bool[] UsedByCurrPicS1Flag { get; set; } = new bool[0];
    }

    public static class SpsParserH265
    {

        private static readonly ILogger s_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Returns true only when both arrays parse and match in chroma format, luma and chroma bit
        /// depth, and the coded luma width and height as signalled, before any conformance window
        /// offsets; profile and level are not compared. Any exception from either Parse call is
        /// logged and gives false.
        /// </summary>
        public static bool IsCompatible(byte[] sps1Data, byte[] sps2Data)
        {
            bool bParsingResult = false;
            try
            {
                SpsH265 sps1Parsed = Parse(sps1Data);
                SpsH265 sps2Parsed = Parse(sps2Data);

                bParsingResult = (sps1Parsed.ChromaFormatIdc == sps2Parsed.ChromaFormatIdc)
                    && (sps1Parsed.BitDepthLumaMinus8 == sps2Parsed.BitDepthLumaMinus8)
                    && (sps1Parsed.BitDepthChromaMinus8 == sps2Parsed.BitDepthChromaMinus8)
                    && (sps1Parsed.PicWidthInLumaSamples == sps2Parsed.PicWidthInLumaSamples)
                    && (sps1Parsed.PicHeightInLumaSamples == sps2Parsed.PicHeightInLumaSamples);
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.IONHOST, TraceLevel.Error,
                    $"Exception while processing H265 SPS data : {e}");
                bParsingResult = false;
            }
            return bParsingResult;
        }

        public static SpsH265 Parse(byte[] spsData)
        {
            var status = new SpsH265();
            var reader = new BitstreamReaderH265(RemoveEmulationPreventionBytes(spsData));
            // Skips the two-byte H.265 NAL unit header.
            reader.SkipBits(16);

            // The 4-bit VPS id, the 3-bit sub-layer count minus one (0 to 7) and the nesting flag
            // fill the first byte after the header.
            status.SpsVideoParameterSetId = reader.ReadBits(4);
            status.SpsMaxSubLayersMinus1 = reader.ReadBits(3);
            status.SpsTemporalIdNestingFlag = reader.ReadBit();

            // The length of the profile-tier-level block depends on the sub-layer count, so it
            // must be parsed before the SPS id can be reached.
            status.Ptl = ParseProfileTierLevel(reader, status.SpsMaxSubLayersMinus1);

            status.SpsSequenceParameterSetId = reader.ReadUe();
            status.ChromaFormatIdc = reader.ReadUe();
            // Only chroma format 3 carries the separate colour plane flag.
            if (status.ChromaFormatIdc == 3)
            {
                status.SeparateColourPlaneFlag = reader.ReadBit();
            }
            status.PicWidthInLumaSamples = reader.ReadUe();
            status.PicHeightInLumaSamples = reader.ReadUe();
            status.ConformanceWindowFlag = reader.ReadBit();
            // The offsets are only stored; PicWidthInLumaSamples and PicHeightInLumaSamples are
            // not reduced by them.
            if (status.ConformanceWindowFlag)
            {
                status.ConfWinLeftOffset = reader.ReadUe();
                status.ConfWinRightOffset = reader.ReadUe();
                status.ConfWinTopOffset = reader.ReadUe();
                status.ConfWinBottomOffset = reader.ReadUe();
            }
            status.BitDepthLumaMinus8 = reader.ReadUe();
            status.BitDepthChromaMinus8 = reader.ReadUe();
            status.Log2MaxPicOrderCntLsbMinus4 = reader.ReadUe();
            status.SubLayerOrderingInfoPresentFlag = reader.ReadBit();

            // Initialiser les tableaux
            status.MaxDecPicBufferingMinus1 = new uint[status.SpsMaxSubLayersMinus1 + 1];
            status.MaxNumReorderPics = new uint[status.SpsMaxSubLayersMinus1 + 1];
            status.MaxLatencyIncreasePlus1 = new uint[status.SpsMaxSubLayersMinus1 + 1];

            // Starts at 0 when ordering info is given for every sub-layer, and otherwise at the
            // top sub-layer only. Example: SpsMaxSubLayersMinus1 2 with the flag false reads one
            // triple into index 2 and leaves indices 0 and 1 at 0.
            for (uint i = status.SubLayerOrderingInfoPresentFlag ? 0u : status.SpsMaxSubLayersMinus1;
                 i <= status.SpsMaxSubLayersMinus1; i++)
            {
                status.MaxDecPicBufferingMinus1[i] = reader.ReadUe();
                status.MaxNumReorderPics[i] = reader.ReadUe();
                status.MaxLatencyIncreasePlus1[i] = reader.ReadUe();
            }

            status.Log2MinLumaCodingBlockSizeMinus3 = reader.ReadUe();
            status.Log2DiffMaxMinLumaCodingBlockSize = reader.ReadUe();
            status.Log2MinLumaTransformBlockSizeMinus2 = reader.ReadUe();
            status.Log2DiffMaxMinLumaTransformBlockSize = reader.ReadUe();
            status.MaxTransformHierarchyDepthInter = reader.ReadUe();
            status.MaxTransformHierarchyDepthIntra = reader.ReadUe();
            status.ScalingListEnabledFlag = reader.ReadBit();

            // Scaling List Logic
            if (status.ScalingListEnabledFlag)
            {
                status.SpsScalingListDataPresentFlag = reader.ReadBit();
                if (status.SpsScalingListDataPresentFlag)
                {
                    // Walks 20 lists: six matrices for each of sizeId 0 to 2 and two for sizeId 3.
                    // Values are decoded only to advance the reader and are not kept in status.
                    for (int sizeId = 0; sizeId < 4; sizeId++)
                    {
                        for (int matrixId = 0; matrixId < (sizeId == 3 ? 2 : 6); matrixId++)
                        {
                            // When the pred mode flag is 0, only the ue(v) matrix id delta
                            // follows, with no coefficients.
                            if (!reader.ReadBit()) // scaling_list_pred_mode_flag
                            {
                                reader.ReadUe(); // scaling_list_pred_matrix_id_delta
                            }
                            else
                            {
                                // Implémentation simplifiée de parsing de scaling_list_delta_coef
                                int numCoefs = Math.Min(64, 1 << (4 + (sizeId << 1)));

                                // numCoefs is 16 for sizeId 0 and 64 for sizes 1 to 3, since 1 <<
                                // (4 + 2 * sizeId) is capped at 64. Size ids 2 and 3 carry a
                                // signed DC value before their deltas.
                                if (sizeId > 1)
                                {
                                    int nextCoef = reader.ReadSe() + 8; // scaling_list_dc_coef_minus8
                                    for (int coefNum = 0; coefNum < numCoefs; coefNum++)
                                    {
                                        int deltaCoef = reader.ReadSe(); // scaling_list_delta_coef
                                        // Adding 256 before % 256 keeps the running value in
                                        // 0..255 when the sum is negative, e.g. 8 + (-10) + 256 =
                                        // 254.
                                        nextCoef = (nextCoef + deltaCoef + 256) % 256;
                                    }
                                }
                                else
                                {
                                    // Pour les tailles inférieures à 32x32, pas besoin de dc_coef_minus8
                                    for (int coefNum = 0; coefNum < numCoefs; coefNum++)
                                    {
                                        reader.ReadSe(); // scaling_list_delta_coef
                                    }
                                }
                            }
                        }
                    }
                }
            }

            status.AmpEnabledFlag = reader.ReadBit();
            status.SampleAdaptiveOffsetEnabledFlag = reader.ReadBit();
            status.PcmEnabledFlag = reader.ReadBit();
            if (status.PcmEnabledFlag)
            {
                // The PCM bit depths are fixed 4-bit fields, not Exp-Golomb codes.
                status.PcmSampleBitDepthLumaMinus1 = reader.ReadBits(4);
                status.PcmSampleBitDepthChromaMinus1 = reader.ReadBits(4);
                status.Log2MinPcmLumaCodingBlockSizeMinus3 = reader.ReadUe();
                status.Log2DiffMaxMinPcmLumaCodingBlockSize = reader.ReadUe();
                status.PcmLoopFilterDisabledFlag = reader.ReadBit();
            }
            status.NumShortTermRefPicSets = reader.ReadUe();
            // Rejects more than 64 sets before ParseShortTermRefPicSets allocates its array from
            // this count.
            if (status.NumShortTermRefPicSets > 64)
            {
                throw new InvalidDataException(
                    $"num_short_term_ref_pic_sets out of range: {status.NumShortTermRefPicSets}");
            }
            status.RpsParams = ParseShortTermRefPicSets(reader, status.NumShortTermRefPicSets);

            status.LongTermRefPicsPresentFlag = reader.ReadBit();
            if (status.LongTermRefPicsPresentFlag)
            {
                status.NumLongTermRefPicsSps = reader.ReadUe();
                // Rejects more than 32 before the two long-term arrays are sized from this count.
                if (status.NumLongTermRefPicsSps > 32)
                {
                    throw new InvalidDataException(
                        $"num_long_term_ref_pics_sps out of range: {status.NumLongTermRefPicsSps}");
                }
                status.LtRefPicPocLsbSps = new uint[status.NumLongTermRefPicsSps];
                status.UsedByCurrPicLtSpsFlag = new bool[status.NumLongTermRefPicsSps];

                for (int i = 0; i < status.NumLongTermRefPicsSps; i++)
                {
                    // The field width is Log2MaxPicOrderCntLsbMinus4 + 4; for example, a stored 4
                    // reads 8 bits per entry.
                    status.LtRefPicPocLsbSps[i] = reader.ReadBits((int)status.Log2MaxPicOrderCntLsbMinus4 + 4);
                    status.UsedByCurrPicLtSpsFlag[i] = reader.ReadBit();
                }
            }

            status.SpsTemporalMvpEnabledFlag = reader.ReadBit();
            status.StrongIntraSmoothingEnabledFlag = reader.ReadBit();

            // VUI Parameters based on SPS
            status.VuiParametersPresentFlag = reader.ReadBit();
            if (status.VuiParametersPresentFlag)
            {
                status.VuiParams = ParseVuiParameters(reader);
            }

            // Sps Extension
            status.SpsExtensionPresentFlag = reader.ReadBit();
            // The four extension flags and the four bits after them are stored as read, and Parse
            // returns right after them.
            if (status.SpsExtensionPresentFlag)
            {
                status.SpsRangeExtensionFlag = reader.ReadBit();
                status.SpsMultilayerExtensionFlag = reader.ReadBit();
                status.Sps3dExtensionFlag = reader.ReadBit();
                status.SpsSccExtensionFlag = reader.ReadBit();
                status.SpsExtension4bits = reader.ReadBits(4);
            }

            return status;
        }

        /// <summary>
        /// Reads the general profile, tier and level fields into a Ptl and skips every sub-layer
        /// field. The general part is 2 + 1 + 5 + 32 + 4 + 44 + 8 = 96 bits, while the sub-layer
        /// part depends on spsMaxSubLayersMinus1 and the per-layer present flags.
        /// </summary>
        static Ptl ParseProfileTierLevel(BitstreamReaderH265 reader, uint spsMaxSubLayersMinus1)
        {
            var ptl = new Ptl();

            // General profile
            ptl.GeneralProfileSpace = reader.ReadBits(2);
            ptl.GeneralTierFlag = reader.ReadBit();
            ptl.GeneralProfileIdc = reader.ReadBits(5);

            // General profile compatibility flags (32 flags)
            for (int i = 0; i < 32; i++)
            {
                ptl.GeneralProfileCompatibilityFlag[i] = reader.ReadBit();
            }

            // Progressive/Interlaced and Constraint flags (4 flags)
            ptl.GeneralProgressiveSourceFlag = reader.ReadBit();
            ptl.GeneralInterlacedSourceFlag = reader.ReadBit();
            ptl.GeneralNonPackedConstraintFlag = reader.ReadBit();
            ptl.GeneralFrameOnlyConstraintFlag = reader.ReadBit();

            // Skip the 44-bit reserved zero field
            reader.SkipBits(44);

            // Level IDC
            ptl.GeneralLevelIdc = reader.ReadBits(8);

            // Handle sub-layer profile/tier/level flags
            if (spsMaxSubLayersMinus1 > 0)
            {
                // Holds one profile-present and one level-present flag for each sub-layer below
                // the top one; they are read as interleaved pairs.
                bool[] subLayerProfilePresentFlag = new bool[spsMaxSubLayersMinus1];
                bool[] subLayerLevelPresentFlag = new bool[spsMaxSubLayersMinus1];

                for (int i = 0; i < spsMaxSubLayersMinus1; i++)
                {
                    subLayerProfilePresentFlag[i] = reader.ReadBit();
                    subLayerLevelPresentFlag[i] = reader.ReadBit();
                }

                // Skip reserved zero 2 bits for remaining layers
                for (int i = (int)spsMaxSubLayersMinus1; i < 8; i++)
                {
                    // Padding pairs fill the flag section out to eight entries, so 2 bits are
                    // skipped for each index from spsMaxSubLayersMinus1 to 7. Example:
                    // spsMaxSubLayersMinus1 2 gives 2 flag pairs plus 6 pads, 16 bits in all.
                    reader.SkipBits(2);
                }

                // Skip sub-layer profile and level information if present
                for (int i = 0; i < spsMaxSubLayersMinus1; i++)
                {
                    if (subLayerProfilePresentFlag[i])
                    {
                        // A layer with its profile flag skips 88 bits and a layer with its level
                        // flag skips 8 more, so a layer with both flags set skips 96 bits.
                        reader.SkipBits(88); // Sub-layer profile information length (88 bits)
                    }

                    if (subLayerLevelPresentFlag[i])
                    {
                        reader.SkipBits(8); // Sub-layer level information (8 bits)
                    }
                }
            }

            return ptl;
        }

        /// <summary>
        /// Builds numShortTermRefPicSets sets in order. A predicted set reads the entry filled just
        /// before it, so the sets must be parsed in sequence into the same array.
        /// </summary>
        static ShortTermRefPicSetParameters[] ParseShortTermRefPicSets(BitstreamReaderH265 reader, uint numShortTermRefPicSets)
        {
            var refPicSets = new ShortTermRefPicSetParameters[numShortTermRefPicSets];

            for (int i = 0; i < numShortTermRefPicSets; i++)
            {
                var refPicSet = new ShortTermRefPicSetParameters();

                // Set 0 has no prediction flag in the stream and is always explicit, so
                // refPicSets[i - 1] exists whenever prediction is used.
                if (i != 0)
                {
                    refPicSet.InterRefPicSetPredictionFlag = reader.ReadBit();
                }

                if (refPicSet.InterRefPicSetPredictionFlag)
                {
                    // Within the SPS the reference set is the one immediately before, so no delta
                    // index is read.
                    int refRpsIdx = i - 1;
                    var refPicSetInter = refPicSets[refRpsIdx];

                    refPicSet.DeltaRpsSign = reader.ReadBit() ? -1 : 1;
                    refPicSet.AbsDeltaRpsMinus1 = reader.ReadUe();

                    // A predicted set reads one flag pair per picture of the set it is built from,
                    // plus one. Its NumNegativePics counts the pictures it keeps, and
                    // NumPositivePics stays 0.
                    uint numDeltaRps = refPicSetInter.NumNegativePics + refPicSetInter.NumPositivePics;
                    refPicSet.UsedByCurrPicFlag = new bool[numDeltaRps + 1];
                    refPicSet.UseDeltaFlag = new bool[numDeltaRps + 1];

                    // Runs numDeltaRps + 1 times. Example: a reference set with NumNegativePics 2
                    // and NumPositivePics 1 gives four iterations. Used flags 1, 0, 0, 1, with
                    // use_delta 1 and then 0 for the two zero entries, read 6 bits and leave
                    // NumNegativePics 3.
                    for (int j = 0; j <= numDeltaRps; j++)
                    {
                        bool usedByCurrPicFlag = reader.ReadBit();
                        refPicSet.UsedByCurrPicFlag[j] = usedByCurrPicFlag;
                        // When used_by_curr_pic_flag is 1, the short-circuit skips reading
                        // use_delta_flag, which is then taken as true.
                        refPicSet.UseDeltaFlag[j] = usedByCurrPicFlag || reader.ReadBit(); // use_delta_flag[j]
                        if (refPicSet.UseDeltaFlag[j])
                        {
                            refPicSet.NumNegativePics++;
                        }
                    }
                }
                else
                {
                    refPicSet.NumNegativePics = reader.ReadUe();
                    refPicSet.NumPositivePics = reader.ReadUe();
                    // Caps both counts at 16 before they size the delta and flag arrays.
                    if (refPicSet.NumNegativePics > 16 || refPicSet.NumPositivePics > 16)
                    {
                        throw new InvalidDataException(
                            $"num_negative_pics/num_positive_pics out of range: {refPicSet.NumNegativePics}/{refPicSet.NumPositivePics}");
                    }

                    refPicSet.DeltaPocS0Minus1 = new uint[refPicSet.NumNegativePics];
                    refPicSet.UsedByCurrPicS0Flag = new bool[refPicSet.NumNegativePics];

                    // All negative-side pairs come before all positive-side pairs, and each pair
                    // is a ue(v) delta followed by a used flag.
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

                refPicSets[i] = refPicSet;
            }

            return refPicSets;
        }

        /// <summary>
        /// Reads the VUI fields in order up to the HRD presence flag. Some values are kept in
        /// VuiParameters and others are read only to move past them. A group whose present flag is
        /// 0 takes no bits and leaves its fields at their defaults.
        /// </summary>
        static VuiParameters ParseVuiParameters(BitstreamReaderH265 reader)
        {
            var vui = new VuiParameters();

            vui.AspectRatioInfoPresentFlag = reader.ReadBit();
            if (vui.AspectRatioInfoPresentFlag)
            {
                vui.AspectRatioIdc = reader.ReadBits(8);
                // Aspect ratio indicator 255 is followed by an explicit 16-bit sample aspect width
                // and height.
                if (vui.AspectRatioIdc == 255) // Extended_SAR
                {
                    vui.SarWidth = reader.ReadBits(16);
                    vui.SarHeight = reader.ReadBits(16);
                }
            }

            vui.OverscanInfoPresentFlag = reader.ReadBit();
            if (vui.OverscanInfoPresentFlag)
            {
                vui.OverscanAppropriateFlag = reader.ReadBit();
            }

            vui.VideoSignalTypePresentFlag = reader.ReadBit();
            if (vui.VideoSignalTypePresentFlag)
            {
                vui.VideoFormat = reader.ReadBits(3);
                vui.VideoFullRangeFlag = reader.ReadBit();
                vui.ColourDescriptionPresentFlag = reader.ReadBit();
                if (vui.ColourDescriptionPresentFlag)
                {
                    vui.ColourPrimaries = reader.ReadBits(8);
                    vui.TransferCharacteristics = reader.ReadBits(8);
                    vui.MatrixCoeffs = reader.ReadBits(8);
                }
            }

            // When this flag is set, two ue(v) values follow; they are read past and not stored.
            vui.ChronofIndentPresentFlag = reader.ReadBit();
            if (vui.ChronofIndentPresentFlag)
            {
                reader.ReadUe(); // chroma_sample_loc_type_top_field
                reader.ReadUe(); // chroma_sample_loc_type_bottom_field
            }

            // These three flags and the four window offsets below are consumed without being
            // stored.
            reader.ReadBit(); // neutral_chroma_indication_flag
            reader.ReadBit(); // field_seq_flag
            reader.ReadBit(); // frame_field_info_present_flag
            if (reader.ReadBit()) // default_display_window_flag
            {
                reader.ReadUe();
                reader.ReadUe();
                reader.ReadUe();
                reader.ReadUe();
            }

            vui.TimingInfoPresentFlag = reader.ReadBit();
            if (vui.TimingInfoPresentFlag)
            {
                // Both timing values are full 32-bit fields.
                vui.NumUnitsInTick = reader.ReadBits(32);
                vui.TimeScale = reader.ReadBits(32);
                vui.PocProportionalToTimingFlag = reader.ReadBit();
                if (vui.PocProportionalToTimingFlag)
                {
                    reader.ReadUe(); // num_ticks_poc_diff_one_minus1
                }
                vui.HrdParametersPresentFlag = reader.ReadBit();
            }

            return vui;
        }

        /// <summary>
        /// Removes each emulation prevention byte: every 00 00 03 loses its 03, e.g. 00 00 03 02
        /// becomes 00 00 02. The byte after a removed 03 is tested as a new start, and a final 00
        /// 00 03 is stripped as well.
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
                    i += 2;  // Skip the emulation prevention byte
                }
                else
                {
                    list.Add(nalUnit[i]);
                }
            }
            return list.ToArray();
        }
    }
}
