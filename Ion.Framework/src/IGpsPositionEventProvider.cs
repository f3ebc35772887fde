namespace Ion.Framework;

/// <summary>
/// Expose GPS position update events
/// </summary>
public interface IGpsPositionEventProvider
{
    /// <summary>
    /// Raised for each new position; NewGpsPositionDelegate defines what handlers receive.
    /// </summary>
    event NewGpsPositionDelegate NewGpsPosition;
}
