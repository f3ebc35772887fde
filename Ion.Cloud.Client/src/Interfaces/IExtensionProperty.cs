/*
 * Contracts for an extension property that holds desired and reported state as JSON objects. The
 * generic form adds typed Desired and Reported values, a typed desired-update callback and an
 * async method for updating the reported value. Incoming desired JSON arrives through
 * NotifyDesiredUpdateAsync, and OnReportedUpdated is a settable callback that takes a JsonObject
 * and a cancellation token.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Threading;

namespace Ion.Cloud.Client.Interfaces;

public interface IExtensionProperty : IExtensionDefinition
{
    Type DesiredType { get; }
    Type ReportedType { get; }

    JsonObject DesiredJson { get; }
    JsonObject ReportedJson { get; }

    Func<JsonObject, CancellationToken, Task> OnReportedUpdated { get; set; }

    Task NotifyDesiredUpdateAsync(JsonObject desiredJson, CancellationToken cancellationToken = default);
}

public interface IExtensionProperty<TDesired, TReported> : IExtensionProperty
{
    TDesired Desired { get; }
    TReported Reported { get; }

    /// <summary>
    /// Unlike OnReportedUpdated, this callback has only a getter, so callers cannot replace it
    /// through the interface.
    /// </summary>
    Func<TDesired, CancellationToken, Task> OnDesiredUpdated { get; }
    Task UpdateReportedAsync(TReported reported, CancellationToken cancellationToken = default);
}
