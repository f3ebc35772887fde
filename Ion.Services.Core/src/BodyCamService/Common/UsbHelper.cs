/*
 * Reads USB charger state from the Linux power_supply sysfs files under
 * /sys/class/power_supply/usb/. Every property reads its file again on each access, with no
 * caching. A read or parse problem gives a fallback value instead of an exception:
 * POWER_SUPPLY_TYPE_UNKNOWN when the type file cannot be read, and 0 for the numeric values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ion.Services.Core.BodyCamService.Common
{
    internal class UsbHelper
    {
        private const string SYSFS_BASE_PATH = "/sys/class/power_supply/usb/";

        private static readonly string ATT_TYPE_FILE = SYSFS_BASE_PATH + "real_type";
        private static readonly string ATT_CURRENT_MAX_FILE = SYSFS_BASE_PATH + "current_max";
        private static readonly string ATT_CURRENT_NOW_FILE = SYSFS_BASE_PATH + "input_current_now";
        private static readonly string ATT_VOLTAGE_NOW_FILE = SYSFS_BASE_PATH + "voltage_now";

        // Text reported by the kernel for each power supply type
        private static readonly Dictionary<PowerSupplyType, string> POWER_SUPPLY_TYPE_MAPPING = new Dictionary<PowerSupplyType, string>
        {
            { PowerSupplyType.POWER_SUPPLY_TYPE_UNKNOWN, "Unknown" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_BATTERY, "Battery" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_UPS, "UPS" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_MAINS, "Mains" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB, "USB" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB_DCP, "USB_DCP" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB_CDP, "USB_CDP" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB_ACA, "USB_ACA" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB_HVDCP, "USB_HVDCP" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB_HVDCP_3, "USB_HVDCP_3" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB_PD, "USB_PD" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_WIRELESS, "Wireless" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_USB_FLOAT, "USB_FLOAT" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_BMS, "BMS" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_PARALLEL, "Parallel" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_MAIN, "Main" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_WIPOWER, "Wipower" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_TYPEC, "TYPEC" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_UFP, "TYPEC_UFP" },
            { PowerSupplyType.POWER_SUPPLY_TYPE_DFP, "TYPEC_DFP" }
        };

        public static PowerSupplyType SupplyType
        {
            get
            {
                PowerSupplyType supplyType;
                try
                {
                    string typeStr = File.ReadAllText(ATT_TYPE_FILE).Trim();
                    // Reverse lookup by a linear, case-sensitive scan of the values: a file
                    // holding USB_PD and a newline trims to USB_PD and returns
                    // POWER_SUPPLY_TYPE_USB_PD. Text with no match returns
                    // default(PowerSupplyType), the enum's zero value, through FirstOrDefault.
                    supplyType = POWER_SUPPLY_TYPE_MAPPING
                        .Where(x => string.Compare(x.Value, typeStr) == 0)
                        .Select(x => x.Key)
                        .FirstOrDefault();
                }
                catch
                {
                    supplyType = PowerSupplyType.POWER_SUPPLY_TYPE_UNKNOWN;
                }
                return supplyType;
            }
        }

        /// <summary>
        /// Values pass through unscaled; the kernel's power_supply class reports currents in
        /// microamps and voltages in microvolts.
        /// </summary>
        public static int MaxCurrent
        {
            get { return GetIntFromFile(ATT_CURRENT_MAX_FILE); }
        }

        public static int NowCurrent
        {
            get { return GetIntFromFile(ATT_CURRENT_NOW_FILE); }
        }

        public static int NowVoltage
        {
            get { return GetIntFromFile(ATT_VOLTAGE_NOW_FILE); }
        }

        private static int GetIntFromFile(string fileName)
        {
            int value;
            try
            {
                // The TryParse result is ignored: a failed parse sets value to 0, just like a read
                // exception, so 0 also stands for a missing file, non-numeric text or a number
                // beyond int range such as 3000000000.
                int.TryParse(File.ReadAllText(fileName).Trim(), out value);
            }
            catch
            {
                value = 0;
            }
            return value;
        }
    }
}
