namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Which streams of the source an output connection takes.
    /// </summary>
    public enum P2PStreamMode
    {
        MainAndSub,
    }
}
