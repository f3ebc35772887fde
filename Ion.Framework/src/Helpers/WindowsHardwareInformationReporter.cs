using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Class to implement a Hardware Information Reporter for the Windows OS.
    /// </summary>
    public class WindowsHardwareInformationReporter : HardwareInformationReporter
    {
        /// <summary> 
        /// Get Hardware Information of Motherboard.
        /// </summary>
        /// <returns>Hardware Information of Motherboard formatted as follows:
        ///              Motherboard [x]: Model</returns>
        public override string GetMotherboardInformation()
        {
            // Every reporter below builds one line per WMI instance, numbered from 1, and swallows
            // any exception, so a failure partway returns only the lines gathered so far, and
            // total failure returns an empty string.
            var hardwareInformation = new StringBuilder();
            int motherboardNumber = 1;
            try
            {
                ManagementClass motherboardManagementClass = new ManagementClass("Win32_BaseBoard");
                foreach (ManagementObject managementObject in motherboardManagementClass.GetInstances())
                {
                    hardwareInformation.AppendLine(String.Format("Motherboard [{0}]: {1}", 
                        motherboardNumber, (managementObject["Product"].ToString()).Trim()));
                    
                    ++motherboardNumber;
                }
            }
            catch
            {
            }
            return hardwareInformation.ToString();
        }

        /// <summary> 
        /// Get Hardware Information of BIOS.
        /// </summary>
        /// <returns>Hardware Information of BIOS formatted as follows:
        ///              BIOS [x]: Vendor, Version, Date (mm/dd/yyyy)</returns>
        public override string GetBIOSInformation()
        {
            var hardwareInformation = new StringBuilder();
            int biosNumber = 1;
            try
            {
                ManagementClass biosManagementClass = new ManagementClass("Win32_BIOS");
                foreach (ManagementObject managementObject in biosManagementClass.GetInstances())
                {
                    string vendor = managementObject["Manufacturer"].ToString();
                    string version = managementObject["SMBIOSBIOSVersion"].ToString().TrimEnd();

                    // Format the ReleaseDate to mm/dd/yyyy
                    string rawReleaseDate = managementObject["ReleaseDate"].ToString();
                    // ReleaseDate is a CIM datetime string beginning yyyymmdd, so "20210315..."
                    // becomes "3/15/2021" without zero padding.
                    int year = int.Parse(rawReleaseDate.Substring(0, 4));
                    int month = int.Parse(rawReleaseDate.Substring(4, 2));
                    int day = int.Parse(rawReleaseDate.Substring(6, 2));
                    string formattedReleaseDate = String.Format("{0}/{1}/{2}", month, day, year);

                    hardwareInformation.AppendLine(String.Format("BIOS [{0}]: {1}, {2}, {3}", 
                        biosNumber, vendor, version, formattedReleaseDate));

                    ++biosNumber;
                }

            }
            catch
            {
            }
            return hardwareInformation.ToString();
        }

        /// <summary> 
        /// Get Hardware Information of Processor.
        /// </summary>
        /// <returns>Hardware Information of Processor formatted as follows:
        ///              Processor [x]: Name, Clockspeed Mhz, Number of Cores, Number of Logical Processors</returns>
        public override string GetProcessorInformation()
        {
            var hardwareInformation = new StringBuilder();
            int processorNumber = 1;
            try
            {
                ManagementClass processorManagementClass = new ManagementClass("Win32_Processor");
                foreach (ManagementObject managementObject in processorManagementClass.GetInstances())
                {
                    string name = managementObject["Name"].ToString();
                    string maxClockSpeed = managementObject["MaxClockSpeed"].ToString();    // in Mhz
                    string numberOfCores = managementObject["NumberOfCores"].ToString();
                    string numberOfLogicalProcessors = managementObject["NumberOfLogicalProcessors"].ToString();
                    hardwareInformation.AppendLine(String.Format("Processor [{0}]: {1}, {2} Mhz, {3} Core(s), {4} Logical Processor(s)",
                        processorNumber, name, maxClockSpeed, numberOfCores, numberOfLogicalProcessors));

                    ++processorNumber;
                }
            }
            catch
            {
            }

            return hardwareInformation.ToString();
        }

        /// <summary> 
        /// Get Hardware Information of Memory.
        /// </summary>
        /// <returns>Hardware Information of Memory formatted as follows:
        ///              Memory [x]: Memory Type e.g. DDR3, Capacity (GB), Clockspeed (MHz)
        ///                          (Each memory stick is detected and displayed independently.)</returns>
        public override string GetMemoryInformation()
        {
            var hardwareInformation = new StringBuilder();
            int memoryNumber = 1;
            try
            {
                // Win32_PhysicalMemory class does not make any distinction between RAM (RANDOM ACCESS MEMORY)
                // and ROM (READ ONLY MEMORY)
                //
                // https://learn.microsoft.com/en-us/windows/desktop/CIMWin32Prov/win32-physicalmemory
                ManagementClass physicalMemoryManagementClass = new ManagementClass("Win32_PhysicalMemory");
                double capacitySum = 0.0;
                foreach (ManagementObject managementObject in physicalMemoryManagementClass.GetInstances())
                {
                    // Accumulated but never read in this method.
                    capacitySum += Convert.ToUInt64(managementObject["Capacity"]);

                    // Rounds up, so a module of 8589934591 bytes still reports as 8 GB while
                    // 8589934593 reports as 9.
                    string capacityGB = Math.Ceiling(Convert.ToDouble(managementObject["Capacity"]) / BYTES_TO_GB).ToString();

                    // MemoryType is the most reliable DDR version identifier. However,
                    // in some cases it may not detect the type
                    Int32 memoryType = Convert.ToInt32(managementObject["MemoryType"]);

                    // SMBIOSMemorySTK - Supplementary memory type information
                    string memoryTypeStr = null;
                    string clockSpeed = managementObject["ConfiguredClockSpeed"].ToString();
                    Int32 supplementaryMemoryType = Convert.ToInt32(managementObject["SMBIOSMemoryType"]);
                    // MemoryType and SMBIOSMemoryType are each checked because either may be 0
                    // when undetected; whichever matches first wins, and the DDR4 test comes
                    // before DDR3 and DDR5.
                    if (memoryType == 26 || supplementaryMemoryType == 26)
                    {
                        memoryTypeStr = "DDR4";
                    }
                    else if (memoryType == 24 || supplementaryMemoryType == 24)
                    {
                        memoryTypeStr = "DDR3";
                    }
                    else if (memoryType == 34 || supplementaryMemoryType == 34)
                    {
                        memoryTypeStr = "DDR5";
                    }
                    else
                    {
                        memoryTypeStr = "Unknown Type";
                    }

                    hardwareInformation.AppendLine(String.Format("Memory [{0}]: {1}, {2} GB, {3} MHz",
                        memoryNumber, memoryTypeStr, capacityGB, clockSpeed));

                    ++memoryNumber;
                }
            }
            catch
            {
            }

            return hardwareInformation.ToString();
        }

        /// <summary> 
        /// Get Hardware Information of Storage.
        /// </summary>
        /// <returns>Hardware Information of Storage formatted as follows:
        ///              Storage [x]: Type (e.g. HDD or SSD), Capacity (rounded GB)</returns>
        public override string GetStorageInformation()
        {
            var hardwareInformation = new StringBuilder();
            int numberOfDisks = 1;

            // Source: https://devblogs.microsoft.com/scripting/use-a-powershell-function-to-see-spinning-or-solid-state-disks/
            ManagementObjectSearcher mo = new ManagementObjectSearcher("root\\Microsoft\\" +
                "Windows\\Storage", "SELECT * FROM MSFT_PhysicalDisk");

            // Unlike the other reporters this has no try/catch, so a missing storage namespace or
            // WMI error propagates to the caller.
            foreach (ManagementObject managementObject in mo.Get())
            {
                int mediaTypeInt = Convert.ToInt32(managementObject["MediaType"]);
                string mediaTypeStr = null;
                switch(mediaTypeInt)
                {
                    // Only media type 4 is reported as SSD; every other value, including
                    // unspecified, is labelled HDD.
                    case 4:
                        mediaTypeStr = "SSD";
                        break;
                    default:
                        mediaTypeStr = "HDD";
                        break;
                }

                // Rounds to nearest with banker's rounding, so 476.5 GB reports as 476 while 477.5
                // reports as 478.
                string capacityGB = Math.Round(Convert.ToUInt64(managementObject["Size"]) / 
                    (double)BYTES_TO_GB).ToString();

                hardwareInformation.AppendLine(String.Format("Storage [{0}]: {1}, {2} GB", numberOfDisks, 
                    mediaTypeStr, capacityGB));

                ++numberOfDisks;
            }

            return hardwareInformation.ToString();
        }

        /// <summary> 
        /// Get Hardware Information of GPU.
        /// </summary>
        /// <returns>Hardware Information of GPU formatted as follows:
        ///              GPU [x]: Device Description</returns>
        public override string GetGpuInformation()
        {
            var hardwareInformation = new StringBuilder();
            int gpuNumber = 1;

            try
            {
                ManagementClass gpuManagementClass = new ManagementClass("Win32_VideoController");
                foreach (ManagementObject managementObject in gpuManagementClass.GetInstances())
                {
                    string deviceDescription = managementObject["Description"].ToString();
                    hardwareInformation.AppendLine(String.Format("GPU [{0}]: {1}", gpuNumber, 
                        deviceDescription.Trim()));

                    ++gpuNumber;
                }
            }
            catch
            {
            }
            
            return hardwareInformation.ToString();
        }

        /// <summary> 
        /// Get Hardware Information of Network Adapter.
        /// </summary>
        /// <returns>Hardware Information of Network Adapter formatted as follows:
        ///              Network Adapter [x]: Product e.g. Intel(R) Wi-Fi 6 AX201 160MHz, Interface Type</returns>
        public override string GetNetworkInformation()
        {
            var hardwareInformation = new StringBuilder();
            int networkAdapterNumber = 1;

            try
            {
                // First get only the physical network adapters
                ManagementObjectSearcher networkAdapterManagementSearcher = new ManagementObjectSearcher("SELECT * " +
                    "FROM Win32_NetworkAdapter WHERE MACAddress != null");

                // Taken once outside the loop so each adapter matches against the same snapshot.
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

                foreach (ManagementObject managementObject in networkAdapterManagementSearcher.Get())
                {
                    // PhysicalAdapter can be absent or empty, so it is checked for null and empty
                    // before parsing as a boolean.
                    if (managementObject["PhysicalAdapter"] != null && !String.IsNullOrEmpty(managementObject["PhysicalAdapter"].ToString())
                        && Convert.ToBoolean(managementObject["PhysicalAdapter"].ToString()))
                    {
                        string description = managementObject["Description"].ToString();
                        string productName = managementObject["ProductName"].ToString();

                        // SANITY CHECK: Ensure the adapter is a real physical adapter
                        if (!description.Contains("Virtual") && !description.Contains("Bluetooth"))
                        {
                            // Second get the adapter type (Ethernet, Wireless, etc.)
                            string networkAdapterGuid = managementObject["GUID"].ToString();

                            string networkInterfaceType = null;
                            foreach (NetworkInterface networkInterface in networkInterfaces)
                            {
                                // NetworkInterface.Id on Windows is the adapter GUID string in the
                                // same braced form as the WMI GUID property; with no match the
                                // type field prints empty.
                                if (networkInterface.Id == networkAdapterGuid)
                                {
                                    networkInterfaceType = networkInterface.NetworkInterfaceType.ToString();
                                    break;

                                }
                            }

                            hardwareInformation.AppendLine(String.Format("Network Adapter [{0}]: {1}, {2}", networkAdapterNumber,
                            productName, networkInterfaceType));

                            ++networkAdapterNumber;
                        }
                    }
                }
            }
            catch
            {
            }

            return hardwareInformation.ToString();
        }

        /// <summary> 
        /// Get Hardware Information of Serial Port. 
        /// </summary>
        /// <returns>Hardware Information of Serial Port formatted as follows:
        ///               Serial Port Information: &lt;info&gt;</returns>
        public override string GetSerialPortInformation()
        {
            var hardwareInformation = new StringBuilder();
            // Fixed placeholder text; no WMI query is made.
            hardwareInformation.AppendLine("Serial Port Information: Not implemented");

            return hardwareInformation.ToString();
        }
    }
}
