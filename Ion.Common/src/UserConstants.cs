/*
 * Fixed values for key derivation: a GUID string, the PBKDF2 iteration count and the AES key size
 * in bits.
 */
namespace Ion.Common
{
    using System;
    public static class UserConstants
    {
        public static readonly string s_Guid = new Guid("ABEDDB66-A21F-48F7-86AA-4882703D9F1B").ToString();
        public static readonly int s_Rfc2898KeygenIterations = 100;
        public static readonly int s_AesKeySizeInBits = 128;
    }
}
