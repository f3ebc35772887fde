/*
 * Delegate signatures for change notifications, each carrying the organization id: lists of added,
 * removed or modified devices, an organization change, a device connecting or disconnecting, and a
 * video configuration update.
 */
using System;
using System.Collections.Generic;

namespace Ion.BranoZo.Client
{
    public delegate void DeviceChanged(string organizationId, List<string> addedDevices, List<string> removedDevices, List<string> modifiedDevice);
    public delegate void OrganizationChanged(string organizationId);
    public delegate void DeviceConnectionStateChanged(string organizationId, string deviceId, Boolean isConnected);
    public delegate void DeviceVideoConfigurationChanged(string organizationId, string deviceId);
}
