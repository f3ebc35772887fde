using System.Linq;
using System.Text.Json.Nodes;

namespace Ion.Cloud.Client.AzureIotHubMqttClient
{
    internal static class DeviceTwinHelper
    {
        /// <summary>
        /// Updates the target properties recursively with the properties in the delta.
        /// </summary>
        /// <param name="target">The target node to update.</param>
        /// <param name="delta">The delta to apply to the target.</param>
        public static void ApplyDelta(JsonObject target, JsonObject delta)
        {
            // Keys missing from the delta are left unchanged in the target; only the keys present
            // in the delta are touched.
            foreach (var kvp in delta)
            {
                // A JSON null in the delta is a delete marker, matching the nulls that
                // TryComputeJsonObjectDelta writes for removed keys.
                if (kvp.Value == null)
                {
                    // Remove the property if delta has null value
                    target.Remove(kvp.Key);
                    continue;
                }

                // The merge goes deeper only when both sides are objects; if the target holds a
                // scalar or array, the whole value is replaced.
                if (kvp.Value is JsonObject deltaObj && target[kvp.Key] is JsonObject targetObj)
                {
                    // Recursively update nested objects
                    ApplyDelta(targetObj, deltaObj);
                    continue;
                }

                // For all other cases, update or add the property
                target[kvp.Key] = kvp.Value.DeepClone();
            }
        }

        /// <summary>
        /// Computes the delta between the original and updated JSON nodes.
        /// The delta contains only the properties that have changed, removing any properties that have been removed.
        /// If the original node is null, the updated node is returned.
        /// </summary>
        /// <param name="originalNode">The original JSON node.</param>
        /// <param name="updatedNode">The updated JSON node.</param>
        /// <param name="delta">The computed delta.</param>
        /// <returns>True if the nodes differ, otherwise, false.</returns>
        public static bool TryComputeDelta(JsonNode originalNode, JsonNode updatedNode, out JsonNode delta)
        {
            // If either side is null the result is the updated value itself; two nulls count as no
            // change.
            if (originalNode == null || updatedNode == null)
            {
                delta = updatedNode?.DeepClone();
                // This is a reference comparison, which is enough here because at least one side
                // is null.
                return originalNode != updatedNode;
            }

            if (updatedNode is JsonObject updatedObj && originalNode is JsonObject originalObj)
            {
                return TryComputeJsonObjectDelta(originalObj, updatedObj, out delta);
            }

            // Arrays and scalars are compared as whole values, so any change to an array sends the
            // entire array.
            if (!JsonNode.DeepEquals(originalNode, updatedNode))
            {
                delta = updatedNode.DeepClone();
                return true;
            }

            delta = null;
            return false;
        }

        /// <summary>
        /// Computes the delta between the original and updated JSON objects.
        /// The delta contains only the properties that have changed, removing any properties that have been removed.
        /// </summary>
        /// <param name="originalNode">The original JSON object.</param>
        /// <param name="updatedNode">The updated JSON object.</param>
        /// <param name="delta">The computed delta.</param>
        /// <returns>True if the delta has any properties, otherwise, false.</returns>
        private static bool TryComputeJsonObjectDelta(JsonObject originalNode, JsonObject updatedNode, out JsonNode delta)
        {
            delta = new JsonObject();

            foreach (var kvp in updatedNode)
            {
                var key = kvp.Key;
                var updatedValue = kvp.Value;

                // A missing original key reads as null, so a new key lands in the delta as a full
                // clone.
                if (TryComputeDelta(originalNode[key], updatedValue, out JsonNode diff))
                {
                    delta[key] = diff;
                }
            }

            // Handle removed properties
            foreach (var key in originalNode.Where(kvp => !updatedNode.ContainsKey(kvp.Key)).Select(kvp => kvp.Key))
            {
                // Removed keys are written as JSON null, the delete marker that ApplyDelta
                // understands.
                delta[key] = null;
            }

            // An empty delta object means no change; for example, {a:1} compared with {a:1}
            // returns false.
            return delta.AsObject().Count > 0;
        }
    }
}
