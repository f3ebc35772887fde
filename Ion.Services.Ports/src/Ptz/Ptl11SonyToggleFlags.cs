namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Toggle flag ids of the Sony camera behind a PTL-11 head, passed to ChangeToggleFlag (1-based,
    /// six bits on the wire). The camera's flag table is not in the tree: power is flag 1 as on the
    /// L3 add-on, auto iris and auto focus follow the status bits ParseStatus reads (0x08 is flag 4,
    /// 0x20 is flag 6), and the other flags take the remaining ids in the order of the add-on's
    /// commands.
    /// </summary>
    internal static class ToggleFlags
    {
        public const int eUsePower = 1;
        public const int eUseAgc = 2;
        public const int eUseAwb = 3;
        public const int eUseAutoIris = 4;
        public const int eUseAutoicr = 5;
        public const int eUseAutoFocus = 6;
        public const int eUsePicflip = 7;
        public const int eUseIs = 8;
        public const int eUseNegative = 9;
        public const int eUseIcrmode = 10;
        public const int eUseDzoom = 11;
        public const int eUseHlc = 12;
        public const int eUseAperture = 13;
        public const int eUseExposureComp = 14;
        public const int eUseExposureCompLevel = 15;
        public const int eUseAutoslow = 16;
        public const int eUseBackligth = 17;
        public const int eUseShutter = 18;
        public const int eUseDefog = 19;
    }
}
