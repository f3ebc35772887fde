namespace Ion.Services.Core.Common
{
    /// <summary>
    /// The values follow declaration order. ORIENTATION_0 is 0 and is the default.
    /// </summary>
    public enum Orientation
    {
        ORIENTATION_0,      // default position
        ORIENTATION_1       // flipped by 180 degrees
    }
}
