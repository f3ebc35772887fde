/*
 * Display orientation codes and metadata source states, each with explicit integer values.
 */
namespace Ion.Services.Core;

public enum Orientation
{
    ORIENTATION_0 = 0,
    ORIENTATION_1 = 1
}

public enum MetadataSourceStatus
{
    Ready = 0,
    NoData = 1,
    Disconnected = 2
}
