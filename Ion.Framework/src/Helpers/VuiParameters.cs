namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Plain holder for the fields of a video usability information block. Nothing here checks that
    /// a value is set only when its present flag is, so readers must test the flag first.
    /// </summary>
    public class VuiParameters
    {
        public bool AspectRatioInfoPresentFlag { get; set; }
        public uint AspectRatioIdc { get; set; }
        public uint SarWidth { get; set; }
        public uint SarHeight { get; set; }
        public bool OverscanInfoPresentFlag { get; set; }
        public bool OverscanAppropriateFlag { get; set; }
        public bool VideoSignalTypePresentFlag { get; set; }
        public uint VideoFormat { get; set; }
        public bool VideoFullRangeFlag { get; set; }
        public bool ColourDescriptionPresentFlag { get; set; }
        public uint ColourPrimaries { get; set; }
        public uint TransferCharacteristics { get; set; }
        public uint MatrixCoeffs { get; set; }
        public bool ChronofIndentPresentFlag { get; set; }
        public bool TimingInfoPresentFlag { get; set; }
        public uint NumUnitsInTick { get; set; }
        public uint TimeScale { get; set; }
        public bool PocProportionalToTimingFlag { get; set; }
        public bool HrdParametersPresentFlag { get; set; }
    }
}
