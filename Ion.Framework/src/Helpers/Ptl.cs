/*
 * A plain holder of general profile, tier and level values. It has no behaviour of its own.
 */
namespace Ion.Framework.Helpers
{
    public class Ptl // Profile, Tier, Level
    {
        public uint GeneralProfileSpace { get; set; }
        public bool GeneralTierFlag { get; set; }
        public uint GeneralProfileIdc { get; set; }
        /// <summary>
        /// Starts with 32 false flags. A setter can replace the array with one of any length.
        /// </summary>
        public bool[] GeneralProfileCompatibilityFlag { get; set; } = new bool[32];
        public bool GeneralProgressiveSourceFlag { get; set; }
        public bool GeneralInterlacedSourceFlag { get; set; }
        public bool GeneralNonPackedConstraintFlag { get; set; }
        public bool GeneralFrameOnlyConstraintFlag { get; set; }
        public uint GeneralLevelIdc { get; set; }
    }
}
