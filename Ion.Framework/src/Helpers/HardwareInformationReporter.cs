using System;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Abstract class to define a reports to retrieve hardware information.
    /// </summary>
    public abstract class HardwareInformationReporter
    {
        /// <summary>
        /// Bytes per GiB (1024^3), so 16 GiB of 17179869184 bytes reports as 16.
        /// </summary>
        protected const ulong BYTES_TO_GB = 1073741824;

        /// <summary> 
        /// Get Hardware Information of Motherboard.
        /// </summary>
        /// <returns>Hardware Information of Motherboard.</returns>
        public abstract string GetMotherboardInformation();

        /// <summary> 
        /// Get Hardware Information of BIOS.
        /// </summary>
        /// <returns>Hardware Information of BIOS.</returns>
        public abstract string GetBIOSInformation();

        /// <summary> 
        /// Get Hardware Information of Processor.
        /// </summary>
        /// <returns>Hardware Information of Processor.</returns>
        public abstract string GetProcessorInformation();

        /// <summary> 
        /// Get Hardware Information of Memory.
        /// </summary>
        /// <returns>Hardware Information of Memory.</returns>
        public abstract string GetMemoryInformation();

        /// <summary> 
        /// Get Hardware Information of Storage.
        /// </summary>
        /// <returns>Hardware Information of Storage.</returns>
        public abstract string GetStorageInformation();

        /// <summary> 
        /// Get Hardware Information of GPU.
        /// </summary>
        /// <returns>Hardware Information of GPU.</returns>
        public abstract string GetGpuInformation();

        /// <summary> 
        /// Get Hardware Information of Network Adapter.
        /// </summary>
        /// <returns>Hardware Information of Network Adapter.</returns>
        public abstract string GetNetworkInformation();

        /// <summary> 
        /// Get Hardware Information of Serial Port.
        /// </summary>
        /// <returns>Hardware Information of Serial Port.</returns>
        public abstract string GetSerialPortInformation();
    }
}
