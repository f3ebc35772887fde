/*
 * Orders in which radar targets can be ranked: strongest, nearest or farthest first.
 */
namespace Ion.Services.Core
{
    public enum RadarSensorTargetFilter
    {
        StrongestFirst,
        NearestFirst,
        FarthestFirst
    }
}
