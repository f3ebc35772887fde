namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Values are implicit and count up from zero, so inserting or reordering a member shifts every
    /// later code. Add new types only at the end.
    /// </summary>
    public enum VariantEnum
    {
        VT_NULL0 = 0,           // Hack, retain for backward compatibility
        VT_INT16,               // Supporting range [-2^15, 2^15-1]
        VT_UINT16,              // Supporting range [0, 2^16-1]
        VT_INT32,               // Supporting range [-2^31, 2^31-1]
        VT_UINT32,              // Supporting range [0, 2^32-1]
        VT_INT64,               // Supporting range [-2^63, 2^63-1]
        VT_UINT64,              // Supporting range [0, 2^64-1]
        VT_BOOLEAN,             // Supporting range [0, 1]
        VT_CHAR,                // Supporting range [0, 127]
        VT_BYTE,                // Supporting range [0, 255]
        VT_CHAR16,              // Supporting UTF-16 characters
        VT_RESULT,              // 32 bits, HResults/ Error codes
        VT_STRING8,             // Null-terminated, UTF-8 encoded string
        VT_STRING16,            // Null-terminated, UTF-16 encoded string
        VT_BYTEARRAY,           // byte array for buffer type
        VT_SERIALIZEDVARIANT,    // this variant encodes another variant
        // Members other parts name.
        DictionaryString = 16,
        ENUM_U32 = 17,
        VariantList = 18,
        VARIANTENUM_DATA_PKT = 19,
    }
}
