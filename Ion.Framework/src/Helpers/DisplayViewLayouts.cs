/*
 * Names the screen layouts as string constants and holds no state or logic. Because they are
 * const, each value is copied into the code that uses it when that code is compiled, so changing a
 * value means rebuilding those callers.
 */
namespace Ion.Framework.Helpers
{
    public class DisplayViewLayouts
    {
        public const string Layout1x1 = "1x1";
        public const string Layout2x2 = "2x2";
        public const string Layout3x3 = "3x3";
        public const string Layout4x4 = "4x4";

        /// <summary>
        /// Swapped digits such as 1x2 and 2x1 are distinct values.
        /// </summary>
        public const string Layout1x2 = "1x2";
        public const string Layout2x1 = "2x1";

        public const string Layout1x3 = "1x3";
        public const string Layout3x1 = "3x1";

        public const string Layout2x3 = "2x3";
        public const string Layout3x2 = "3x2";

        public const string Layout3x4 = "3x4";
        public const string Layout4x3 = "4x3";

        public const string Layout1v2 = "1v2";
        public const string Layout1v3 = "1v3";

        public const string Layout2v3 = "2v3";
        public const string Layout2v1 = "2v1";

        public const string Layout3v2 = "3v2";

        /// <summary>
        /// In these names, p stands for the plus sign stored in the value, so Layout1p2 holds
        /// "1+2".
        /// </summary>
        public const string Layout1p2 = "1+2";
        public const string Layout1p3 = "1+3";

        public const string Layout2p3 = "2+3";
        public const string Layout2p1 = "2+1";

        public const string Layout3p2 = "3+2";
        public const string Layout3p4 = "3+4";


        public const string Layout1p5 = "1+5";
        public const string Layout5p1 = "5+1";

        public const string Layout2p5 = "2+5";
        public const string Layout5p2 = "5+2";


        public const string Layout1p7 = "1+7";
        public const string Layout7p1 = "7+1";

        public const string LayoutCustom = "custom";

    }
}
