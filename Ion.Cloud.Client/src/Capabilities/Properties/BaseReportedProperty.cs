using System.Text.Json.Serialization;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties;

/// <summary>
/// Serves as the base class for properties.
/// </summary>
public abstract class BaseReportedProperty<T> :  IReportedProperty<T>
    where T : BaseReportedProperty<T>
{
    /// <summary>
    /// Frequency, in seconds, of writing the update back to the cloud.
    /// </summary>
    /// <remarks>
    /// Note that a newly received desired property may supercede this frequency IF the desired frequency is more frequent.
    /// </remarks>
    public abstract int Frequency { get; set; }

    /// <summary>
    /// Raised when the reported properties need to be updated. Implementors of the library must respond to this by invoking TryUpdateReported on the given property IF the time interval indicates that an update is needed.
    /// </summary>
    public event ReportedPropertyUpdateNeededHandler<T> OnPropertyUpdateNeeded;

    /// <summary>
    /// Executed by BaseReported during a maintenance cycle: this indicates an update to the reported property is "needed" - the specific derived property will determine if this is based on time intervals or other factors (such as ignoring small changes in aggregate values like temperature, etc.) 
    /// </summary>
    internal void Update()
    {
        // Handlers run synchronously on the caller's thread, inside the lock held by
        // TryUpdateReported.
        OnPropertyUpdateNeeded?.Invoke(this as T);
    }
}
