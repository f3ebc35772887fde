/*
 * Cellular network technologies, with Unknown as zero so an unset value reads as unknown.
 */
namespace Ion.Framework
{
    public enum CellType
    {
        Unknown,
        Gsm,
        Cdma,
        Lte,
        Wcdma
    }
}
