namespace Ion.Framework
{
    /// <summary>
    /// Byte values of the characters written into raw message streams.
    /// </summary>
    public static class CommonByteDefinitions
    {
        /// <summary>
        /// The space character (overwrites an attribute erased from a message in place).
        /// </summary>
        public const byte c_space = (byte)' ';
    }
}
