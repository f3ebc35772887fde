using System.Collections.Generic;

namespace Ion.Services.Bluetooth.Common
{
    public enum PairingStatus
    {
        Na = -1,
        Unpaired = 0,          // Device is not paired
        /// <summary>
        /// Paired alone does not imply usable; the device must also be connected.
        /// </summary>
        Paired = 1,            // Device is paired - NOTE: requires that the device is also connected
        PairingError = 2,      // Device might be paired but via an unverified path
        Pairing = 3,           // Device is currently pairing
    }

    public interface IBleCentralPairing
    {

        bool PairDevice(string deviceAddress);

        bool UnpairDevice(string deviceAddress);

        /// <summary>
        /// The class constraint lets this return null, which the List overload below cannot.
        /// </summary>
        T GetPairedDeviceInfo<T>(string deviceAddress) where T : class, IBleDeviceInfo;

        /// <summary>
        /// Unlike GetPairedDeviceInfo, T may be a struct here.
        /// </summary>
        List<T> GetPairedDeviceInfos<T>() where T : IBleDeviceInfo;

    }
}
