/*
 * Retention counted in records or days; records is 0 and therefore the default.
 */
namespace Ion.Services.Core.Common
{
    public enum RetentionType
    {
        records,
        days
    }
}
