/*
 * Wraps a native handle as a SafeHandle for which 0 or -1 counts as invalid, and creates one
 * shared Zero instance in the static constructor.
 */
using System.Runtime.ConstrainedExecution;
using Microsoft.Win32.SafeHandles;
using System.Security.Permissions;
using System.Security;


namespace Ion.Framework
{
    namespace Helpers
    {
        [System.Security.SuppressUnmanagedCodeSecurity]
        sealed partial class SafeLocalFree : SafeHandleZeroOrMinusOneIsInvalid
        {
            static SafeLocalFree()
            {
                Zero = new SafeLocalFree(false);
            }

            public static SafeLocalFree LocalAlloc(int cb)
            {
                return null;
            }

            /// <summary>
            /// Returning true tells the runtime that release succeeded.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                return true;
            }
        }
    }
}
