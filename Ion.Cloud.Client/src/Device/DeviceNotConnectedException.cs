/*
 * InvalidOperationException subtype carrying only a message, so existing InvalidOperationException
 * handlers also catch it.
 */
using System;

namespace Ion.Cloud.Client.Device
{
    public class DeviceNotConnectedException : InvalidOperationException
    {
        public DeviceNotConnectedException(string message) : base(message) { }
    }
}
