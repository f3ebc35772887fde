/*
 * Enumerates cellular radio technologies, with Unknown as the zero default.
 */
namespace Ion.Framework.Android
{
    public enum CellType
    {
        Unknown = 0,
        Gsm,
        Cdma,
        Lte,
        Wcdma
    }
}
