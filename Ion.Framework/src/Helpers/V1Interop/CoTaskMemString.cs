/*
 * Derives from SafeHandle so that the runtime, not its callers, frees the native memory behind a
 * string result. The runtime calls ReleaseHandle once, on dispose or finalization, and skips it
 * when IsInvalid reports the handle as invalid.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace Ion.Framework.Helpers.V1Interop
{
    // Safe handle for handling cotaskmem style returns 
    // as "out string".

    internal sealed partial class CoTaskMemString
        : SafeHandle
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator string(CoTaskMemString cmem) => default;

        public override bool IsInvalid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ReleaseHandle() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() => default;
    }
}
