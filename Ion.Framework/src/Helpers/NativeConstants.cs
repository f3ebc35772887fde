namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Win32 values used by the native network calls.
    /// </summary>
    internal static class NativeConstants
    {
        internal const uint ERROR_SUCCESS = 0;
        internal const uint ERROR_BUFFER_OVERFLOW = 111;
        internal const int MAX_ADAPTER_ADDRESS_LENGTH = 8;
    }
}
