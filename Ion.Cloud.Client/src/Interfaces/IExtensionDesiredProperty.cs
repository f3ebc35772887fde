/*
 * Describes an extension's desired state as a version string and an enabled flag.
 */
using System;

namespace Ion.Cloud.Client.Interfaces
{
    public interface IExtensionDesiredProperty
    {
        string Version { get; }
        bool Enabled { get; }
    }
}
