/*
 * Raw button numbers for several devices, plus two classes of press-duration thresholds.
 */
namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    public enum Bwc2025KeyMapping
    {
        PowerButton = 1,
        SelectButton = 2,
        MenuButton = 3,
        MainButton = 4,
        FunctionButton = 5,
    }

    internal enum BwcButton
    {
        F1 = 1,
        F2 = 2,
        F3 = 3,
        F4 = 4,
        F5 = 5,
        /// <summary>
        /// Power follows F1 to F5 (1 to 5) as 6.
        /// </summary>
        Power = 6,
    }

    internal enum P360Button
    {
        /* Those are raw values! */
        Right = 1,
        Left = 2,
        /// <summary>
        /// Raw values skip 3 and 5, so Mute is 4 and Power is 6.
        /// </summary>
        Mute = 4,
        Power = 6
    }

    /// <summary>
    /// This enum and EvraLix2Button have the same names and values but are separate types, so a
    /// value of one needs an explicit cast to become the other.
    /// </summary>
    internal enum P360V2025Button
    {
        PowerOrRecord = 1,
        Mute = 2,
        MenuOrTransport = 3,
        /// <summary>
        /// Value 4 is unused here, so LightAndMode is 5.
        /// </summary>
        LightAndMode = 5,
    }

    internal enum EvraLix2Button
    {
        PowerOrRecord = 1,
        Mute = 2,
        MenuOrTransport = 3,
        LightAndMode = 5,
    }

    #region Button Timing
    internal static class P360V2025Delays
    {
        /// <summary>
        /// Thresholds rise 3000, 5000, 20000; EvraLix2Delays repeats these numbers under different
        /// names.
        /// </summary>
        public const int SHORT_PRESS = 3000;
        public const int LONG_PRESS = 5000;
        public const int SPECIAL_PRESS_20 = 20000;
        /// <summary>
        /// int.MaxValue is the largest int, so no other threshold here can exceed it.
        /// </summary>
        public const int INFINITE = int.MaxValue;
    }

    internal static class EvraLix2Delays
    {
        public const int ShortPress = 3000;
        public const int LongPress = 5000;
        public const int SpecialPress20 = 20000;
        public const int Inifinite = int.MaxValue;
    }
    #endregion // ButtonTiming
}
