/*
 * Contract for a named property inside a named section that takes desired values as JSON nodes and
 * hands back reported values as JSON nodes. The generic form adds typed views of both values.
 */
using System.Text.Json.Nodes;

namespace Ion.Cloud.Client.Interfaces
{
    public interface IProperty
    {
        string PropertyName { get; }
        string PropertySectionName { get; }

        void RequestUpdateReported();

        void UpdateDesired(JsonNode twinProperty);

        /// <summary>
        /// The boolean result tells the caller whether the out JSON node should be used.
        /// </summary>
        bool TryUpdateReported(out JsonNode twinProperty);
    }

    public interface IProperty<TDesired, TReported> : IProperty
    {
        TDesired Desired { get; }
        TReported Reported { get; }
    }
}
