namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Sequence parameter set
    /// </summary>
    public class SpsH265
    {
        /// <summary>
        /// Fields ending in Minus1, Minus3, Minus4 or Minus8 hold the coded value, so add the
        /// offset to get the real one: BitDepthLumaMinus8 = 2 means 10-bit samples.
        /// </summary>
        public uint SpsVideoParameterSetId { get; set; } /* u(4) */
        public uint SpsMaxSubLayersMinus1 { get; set; } /* u(3) */
        public bool SpsTemporalIdNestingFlag { get; set; } /* u(1) */
        public uint SpsSequenceParameterSetId { get; set; } /* ue(v) */
        public uint ChromaFormatIdc { get; set; } /* ue(v) */
        public bool SeparateColourPlaneFlag { get; set; } /* u(1) */
        public uint PicWidthInLumaSamples { get; set; } /* ue(v) */
        public uint PicHeightInLumaSamples { get; set; } /* ue(v) */
        public bool ConformanceWindowFlag { get; set; } /* u(1) */
        /// <summary>
        /// Offsets count in chroma units, not luma samples. For 4:2:0 a bottom offset of 4 crops 8
        /// rows, turning 1088 into 1080.
        /// </summary>
        public uint ConfWinLeftOffset { get; set; } /* ue(v) */
        public uint ConfWinRightOffset { get; set; } /* ue(v) */
        public uint ConfWinTopOffset { get; set; } /* ue(v) */
        public uint ConfWinBottomOffset { get; set; } /* ue(v) */
        public uint BitDepthLumaMinus8 { get; set; } /* ue(v) */
        public uint BitDepthChromaMinus8 { get; set; } /* ue(v) */
        /// <summary>
        /// MaxPicOrderCntLsb is 2^(value + 4), so 4 gives 256. This also sets the bit width of each
        /// LtRefPicPocLsbSps entry.
        /// </summary>
        public uint Log2MaxPicOrderCntLsbMinus4 { get; set; } /* ue(v) */
        public bool SubLayerOrderingInfoPresentFlag { get; set; } /* u(1) */
        /// <summary>
        /// Arrays start empty rather than null, so ones never filled read as zero length.
        /// </summary>
        public uint[] MaxDecPicBufferingMinus1 { get; set; } = new uint[0]; /* MaxDecPicBufferingMinus1[0 + subLayerId] ue(v) */
        public uint[] MaxNumReorderPics { get; set; } = new uint[0]; /* MaxNumReorderPics[0 + subLayerId] ue(v) */
        public uint[] MaxLatencyIncreasePlus1 { get; set; } = new uint[0]; /* MaxLatencyIncreasePlus1[0 + subLayerId] ue(v) */
        /// <summary>
        /// The minimum coding block is 2^(value + 3) and the largest is 2^(value + 3 + diff), so 0
        /// and 3 give 8 and 64.
        /// </summary>
        public uint Log2MinLumaCodingBlockSizeMinus3 { get; set; } /* ue(v) */
        public uint Log2DiffMaxMinLumaCodingBlockSize { get; set; } /* ue(v) */
        public uint Log2MinLumaTransformBlockSizeMinus2 { get; set; } /* ue(v) */
        public uint Log2DiffMaxMinLumaTransformBlockSize { get; set; } /* ue(v) */
        public uint MaxTransformHierarchyDepthInter { get; set; } /* ue(v) */
        public uint MaxTransformHierarchyDepthIntra { get; set; } /* ue(v) */
        public bool ScalingListEnabledFlag { get; set; } /* u(1) */
        public bool SpsScalingListDataPresentFlag { get; set; } /* u(1) */
        public bool AmpEnabledFlag { get; set; } /* u(1) */
        public bool SampleAdaptiveOffsetEnabledFlag { get; set; } /* u(1) */
        public bool PcmEnabledFlag { get; set; } /* u(1) */
        public uint PcmSampleBitDepthLumaMinus1 { get; set; } /* u(4) */
        public uint PcmSampleBitDepthChromaMinus1 { get; set; } /* u(4) */
        public uint Log2MinPcmLumaCodingBlockSizeMinus3 { get; set; } /* ue(v) */
        public uint Log2DiffMaxMinPcmLumaCodingBlockSize { get; set; } /* ue(v) */
        public bool PcmLoopFilterDisabledFlag { get; set; } /* u(1) */
        public uint NumShortTermRefPicSets { get; set; } /* ue(v) */
        public bool LongTermRefPicsPresentFlag { get; set; } /* u(1) */
        public uint NumLongTermRefPicsSps { get; set; } /* ue(v) */
        public uint[] LtRefPicPocLsbSps { get; set; } = new uint[0]; /* LtRefPicPocLsbSps[i] u(v) */
        public bool[] UsedByCurrPicLtSpsFlag { get; set; } = new bool[0]; /* UsedByCurrPicLtSPSFlag[i] u(1) */
        public bool SpsTemporalMvpEnabledFlag { get; set; } /* u(1) */
        public bool StrongIntraSmoothingEnabledFlag { get; set; } /* u(1) */
        public bool VuiParametersPresentFlag { get; set; } /* u(1) */
        public bool SpsExtensionPresentFlag { get; set; } /* u(1) */
        public bool SpsRangeExtensionFlag { get; set; } /* u(1) */
        public bool SpsMultilayerExtensionFlag { get; set; } /* u(1) */
        public bool Sps3dExtensionFlag { get; set; } /* u(1) */
        public bool SpsSccExtensionFlag { get; set; } /* u(1) */
        public uint SpsExtension4bits { get; set; } /* u(4) */
        /// <summary>
        /// These three start null until assigned.
        /// </summary>
        public Ptl Ptl { get; set; } /* Profile tier level */
        public ShortTermRefPicSetParameters[] RpsParams { get; set; } /* Short term reference picture set parameters */
        public VuiParameters VuiParams { get; set; } /* Video usability information parameters */
    }

    public class ShortTermRefPicSetParameters
    {
        public bool InterRefPicSetPredictionFlag { get; set; } /* u(1) */
        public uint DeltaIdxMinus1 { get; set; } /* ue(v) */
        /// <summary>
        /// The delta is (1 - 2 * sign) * (AbsDeltaRpsMinus1 + 1), so sign 1 with 2 gives -3.
        /// </summary>
        public int DeltaRpsSign { get; set; } /* u(1) */
        public uint AbsDeltaRpsMinus1 { get; set; } /* ue(v) */
        /// <summary>
        /// These two apply only when InterRefPicSetPredictionFlag is set. The count and delta
        /// fields below apply only when it is clear, except NumNegativePics, which then holds
        /// the predicted set's picture total.
        /// </summary>
        public bool[] UsedByCurrPicFlag { get; set; } = new bool[0]; /* used_by_curr_pic_flag[j] u(1) */
        public bool[] UseDeltaFlag { get; set; } = new bool[0]; /* use_delta_flag[i] u(1) */
        public uint NumNegativePics { get; set; } /* ue(v) */
        public uint NumPositivePics { get; set; } /* ue(v) */
        public uint[] DeltaPocS0Minus1 { get; set; } = new uint[0]; /* DeltaPocS0Minus1[i] ue(v) */
        public bool[] UsedByCurrPicS0Flag { get; set; } = new bool[0]; /* UsedByCurrPicS0Flag[i] u(1) */
        public uint[] DeltaPocS1Minus1 { get; set; } = new uint[0]; /* DeltaPocS1Minus1[i] ue(v) */
        public bool[] UsedByCurrPicS1Flag { get; set; } = new bool[0]; /* UsedByCurrPicS1Flag[i] u(1) */
    }
}
