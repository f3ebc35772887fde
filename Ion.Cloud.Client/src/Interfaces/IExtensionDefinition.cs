/*
 * Identifies an extension by an id string and a version string.
 */
using System;

namespace Ion.Cloud.Client.Interfaces
{
    public interface IExtensionDefinition
    {
        string Id { get; }
        string Version { get; }
    }
}
