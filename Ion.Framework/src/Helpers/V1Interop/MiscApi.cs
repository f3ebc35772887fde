/*
 * Interop helpers for Task Scheduler 1.0: a packed monthly day-of-week record that converts its
 * week number to and from a single-bit week flag, and a SafeHandle that owns a Unicode string in
 * COM task memory and frees it on release.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Ion.Framework.Helpers.V1Interop
{
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Unicode)]
    internal struct MonthlyDOW
    {
        public ushort WhichWeek;
        public DaysOfTheWeek DaysOfTheWeek;
        public MonthsOfTheYear Months;

        public WhichWeek V2WhichWeek
        {
            // Week number n maps to bit n-1, e.g. a stored 3 gives 1 << 2 = 4.
            get => (WhichWeek)(1 << (WhichWeek - 1));
            set
            {
                // Only a single flag from 1 to 16 maps to weeks 1 to 5; combined flags are not in
                // the array, so they throw.
                var i = Array.IndexOf(new short[] { 1, 2, 4, 8, 16 }, (short)value);
                if (i >= 0)
                    WhichWeek = (ushort)(i + 1);
                else
                    throw new NotV1SupportedException("Only a single week can be set with Task Scheduler 1.0.");
            }
        }
    }

    internal sealed class CoTaskMemString : System.Runtime.InteropServices.SafeHandle
    {
        public CoTaskMemString() : base(IntPtr.Zero, true) { }
        public CoTaskMemString(IntPtr handle) : this() { SetHandle(handle); }
        public CoTaskMemString(string text) : this() { SetHandle(Marshal.StringToCoTaskMemUni(text)); }

        public static implicit operator string(CoTaskMemString cmem) => cmem.ToString();

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            Marshal.FreeCoTaskMem(handle);
            return true;
        }

        public override string ToString() => Marshal.PtrToStringUni(handle);
    }
}
