/*
 * Type tags for variant values, numbered explicitly 0 to 14 so each tag keeps its integer;
 * default(VariantEnum) is VT_NULL0.
 */
namespace Ion.Common {
    public enum VariantEnum {
        VT_NULL0 = 0,
        VT_INT16 = 1,
        VT_UINT16 = 2,
        VT_INT32 = 3,
        VT_UINT32 = 4,
        VT_INT64 = 5,
        VT_UINT64 = 6,
        VT_BOOLEAN = 7,
        VT_CHAR = 8,
        VT_BYTE = 9,
        VT_CHAR16 = 10,
        VT_RESULT = 11,
        VT_STRING8 = 12,
        VT_STRING16 = 13,
        VT_BYTEARRAY = 14
    }
}
