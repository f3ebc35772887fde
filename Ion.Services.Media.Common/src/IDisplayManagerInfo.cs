/*
 * Reports how many data sources, OSDs and views a display manager holds.
 */
namespace Ion.Services.Media.Common
{
    public interface IDisplayManagerInfo
    {
        int DatasourceCount { get; }
        int OsdCount { get; }	
        int ViewCount { get; }
    }
}
