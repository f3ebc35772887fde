/*
 * Declares the contract for a cloud-connected device that lists its video inputs, finds one by id,
 * and can be synchronized and refreshed, plus an archive synchronization state.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.BranoZo.Client.Protocol
{
    public enum ArchiveSyncState
    {
        Synchronizing = 0,
        Synchronized = 1
    }

    public interface IBranoZoDevice : IDevice, IDeviceInfo, IDisposable, ICloudDevice, IDeviceLicensing, IDeviceSecurity
    {
        BranoZoDeviceActivationInfo DeviceActivationInfo { get; }

        List<IBranoZoVideoInput> GetVideoInputs();
        IBranoZoVideoInput GetVideoInput(string inputId);

        void Synchronize();

        void Refresh();
    }
}
