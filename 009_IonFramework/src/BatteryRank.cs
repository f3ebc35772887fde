namespace Ion.Framework
{
    /// <summary>
    /// Starts at 1, so a zero value matches neither battery rank.
    /// </summary>
    public enum BatteryRank
    {
        Primary = 1,
        Secondary
    }
}
