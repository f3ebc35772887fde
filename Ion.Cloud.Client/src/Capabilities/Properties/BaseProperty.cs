using System;
using System.Text.Json.Nodes;
using System.Threading;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties;

/// <summary>
/// Serves as the base class for properties.
/// </summary>
public abstract class BaseProperty<TDesired, TReported> : IProperty<TDesired, TReported>, IProperty
    where TDesired : BaseDesiredProperty<TDesired>, new() where TReported : BaseReportedProperty<TReported>, new()
{
    /// <summary>
    /// Lock that protects the state of the object from race conditions.
    /// </summary>
    protected readonly object m_Lock = new();

    /// <summary>
    /// An internal property to keep track of when the property in the cloud was last updated.
    /// </summary>
    /// <remarks>
    /// To ensure that updates are "spaced" apart by prescribed frequency (for rate-limiting), both desired & reported properties must keep track of the timestamp by which updates were made.
    /// Desired properties track when they last received an update, while reported properties track when they last sent an update.
    /// </remarks>
    protected DateTime LastUpdated { get; set; } = DateTime.MinValue;

    /// <summary>
    /// If this flag is false, then the reported property will only push updates to the cloud while it is "needed" (as determined by the TryUpdateReported method); if this flag is true, it will attempt to push an update regardless of when its frequency specifies it is needed.
    /// </summary>
    protected bool m_ForceUpdateReported = false;

    /// <summary>
    /// Gets property name.
    /// </summary>
    public abstract string PropertyName { get; }

    /// <summary>
    /// Gets property section name. This is the name used for writing and reading the section of the cloud twin. Every property corresponds to a single section in the cloud twin. e.g. Property "system.device.configurationtemplates.v1" corresponds to root section "SystemDeviceConfigurationTemplatesV1".
    /// </summary>
    public abstract string PropertySectionName { get; }

    /// <summary>
    /// Gets the desired properties container.
    /// </summary>
    public virtual TDesired Desired { get; } = new TDesired();

    /// <summary>
    /// Gets the reported properties container.
    /// </summary>
    public virtual TReported Reported { get; } = new TReported();

    /// <summary>
    /// Handles updates to this desired property (i.e. updates coming from cloud).
    /// </summary>
    /// <param name="twinProperty">The property container containing the JSON-based update from cloud.</param>
    public virtual void UpdateDesired(JsonNode twinProperty)
    {
        // The as cast yields null when deserialization returns another type; Desired.Update then
        // ignores a null source.
        var desired = s_CloudSerializer.DeserializeObject(twinProperty, typeof(TDesired)) as TDesired;
        // Desired is updated in place, so subscribers keep the same Desired instance.
        Desired.Update(desired);

        // clear double buffered update time to allow for immediate update
        LastUpdated = DateTime.MinValue;
    }

    /// <summary>
    /// Method handles requests to update the reported property (i.e. updating the state from device to cloud).
    /// </summary>
    /// <param name="twinProperty">The property container that must receive the update and its contents.</param>
    /// <returns>True if this property should be updated by the caller; otherwise, false.</returns>
    public virtual bool TryUpdateReported(out JsonNode twinProperty)
    {
        // The out value stays null whenever the method returns false.
        twinProperty = null;
        // The lock keeps the check and the timestamp reset together, so two concurrent callers
        // cannot both pass the interval test.
        lock (m_Lock)
        {
            // Frequency is in seconds; with Frequency 900 and a last update 600 seconds ago, no
            // update is sent until 300 seconds later. A MinValue timestamp always passes.
            if (m_ForceUpdateReported || ((DateTime.UtcNow - LastUpdated).TotalSeconds >= Desired.Frequency))
            {
                // The force flag is cleared before sending, so one request yields one
                // out-of-schedule update.
                m_ForceUpdateReported = false;
                LastUpdated = DateTime.UtcNow;

                // Handlers refresh the reported values here, before serialization captures them.
                Reported.Update();
                twinProperty = s_CloudSerializer.SerializeObject(Reported, typeof(TReported));
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Requests that the reported properties update into the cloud at the next interval. By default, the reported property will only contact the cloud in the frequency specified by its desired property.
    /// </summary>
    public void RequestUpdateReported()
    {
        // Written without the lock; it is read and cleared under the lock in TryUpdateReported.
        m_ForceUpdateReported = true;
    }

    /// <summary>
    /// One serializer instance is shared by all properties of the same closed generic type.
    /// </summary>
    protected static readonly DefaultCloudSerializer s_CloudSerializer = new DefaultCloudSerializer();
}
