using System.Text.Json.Serialization;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties;

/// <summary>
/// Serves as the base class for properties.
/// </summary>
public abstract class BaseDesiredProperty<T> : IDesiredProperty<T>
    where T : BaseDesiredProperty<T>
{
    /// <summary>
    /// The desired frequency, in seconds, of contacting the cloud for updates.
    /// </summary>
    /// <remarks>
    /// Note that actual device updates may be delayed.
    /// Also note that setting this value to zero is technically allowed, but unrecommended - the property will contact the cloud at each synchronization cycle.
    /// </remarks>
    public abstract int Frequency { get; internal set; }

    /// <summary>
    /// Raised when the property has received an update from cloud.
    /// </summary>
    public event DesiredPropertyChangedHandler<T> OnPropertyChanged;

    /// <summary>
    /// Updates this desired property with values from another property.
    /// </summary>
    /// <remarks>
    /// Note to implementors: This method is automatically invoked by BaseProperty.UpdateDesired; it should perform the bulk of the work to update the CurrentValue property.
    /// </remarks>
    /// <param name="src">The source property to copy updated values from.</param>
    internal virtual void Update(T src)
    {
        // A null source, such as a failed deserialization, leaves Frequency unchanged and raises
        // no event.
        if (src != null)
        {
            // Frequency is copied before the event, so handlers see the new interval.
            Frequency = src.Frequency;
            OnPropertyChanged?.Invoke(this as T);
        }
    }
}
