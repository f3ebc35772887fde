/*
 * Declares how a manager creates and releases device proxies by device id, either synchronously or
 * as tasks, optionally with desired ports, returning a DeviceProxyConnectionInfo that describes
 * the result.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Ion.BranoZo.Client
{
    public interface IDeviceProxyManager
    {
        DeviceProxyConnectionInfo CreateDevice(String deviceId);
        DeviceProxyConnectionInfo CreateDevice(String deviceId, DeviceProxyConnectionPorts desiredConnectionPorts);
        Task<DeviceProxyConnectionInfo> CreateDeviceProxyAsync(String deviceId);
        Task<DeviceProxyConnectionInfo> CreateDeviceProxyAsync(String deviceId, DeviceProxyConnectionPorts desiredConnectionPorts);
        void ReleaseDeviceProxy(String deviceId);
    }
}
