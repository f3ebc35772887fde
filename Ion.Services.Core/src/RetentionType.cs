/*
 * Retention unit: limit by number of records or by days.
 */
namespace Ion.Services.Core;

public enum RetentionType
{
    records,
    days
}
