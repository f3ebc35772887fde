namespace Ion.Framework
{
    /// <summary>
    /// Starts at 1, so a zero value matches neither battery rank.
    /// </summary>
    public enum BatteryRank
    {
        Primary = 1,
        Secondary,
        // Other spellings of the members above, used by other parts (same values).
        Main = Primary,
    }
}
