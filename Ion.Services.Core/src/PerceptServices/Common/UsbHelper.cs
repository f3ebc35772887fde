/*
 * Reads the USB power-supply attributes the Linux kernel exposes under
 * /sys/class/power_supply/usb. SupplyType maps the text in real_type back to a PowerSupplyType
 * through a name table, while the current and voltage properties parse single integers. Every
 * getter rereads its file on each access and returns a fallback value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ion.Services.Core.PerceptServices.Common
{
    class UsbHelper
    {
        private const string SYSFS_BASE_PATH = "/sys/class/power_supply/usb/";

        static readonly string ATT_TYPE_FILE = "/sys/class/power_supply/usb/real_type";
        static readonly string ATT_CURRENT_MAX_FILE = "/sys/class/power_supply/usb/current_max";
        static readonly string ATT_CURRENT_NOW_FILE = "/sys/class/power_supply/usb/input_current_now";
        static readonly string ATT_VOLTAGE_NOW_FILE = "/sys/class/power_supply/usb/voltage_now";

        /// <summary>
        /// Maps each enum value to the text the kernel writes in real_type; SupplyType searches it
        /// by value with a case-sensitive comparison, e.g. USB_PD gives POWER_SUPPLY_TYPE_USB_PD
        /// while usb_pd matches nothing.
        /// </summary>
        static readonly Dictionary<PowerSupplyType, string> POWER_SUPPLY_TYPE_MAPPING = new Dictionary<PowerSupplyType, string>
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
            { PowerSupplyType.POWER_SUPPLY_TYPE_DFP, "TYPEC_DFP" },
        };

        public static PowerSupplyType SupplyType
        {
            get
            {
                PowerSupplyType res = PowerSupplyType.POWER_SUPPLY_TYPE_UNKNOWN;
                try
                {
                    var typeStr = File.ReadAllText(ATT_TYPE_FILE).Trim();
                    // An unmatched text makes FirstOrDefault return the enum's default value; a
                    // failed read returns POWER_SUPPLY_TYPE_UNKNOWN through the catch.
                    res = POWER_SUPPLY_TYPE_MAPPING
                        .Where(x => string.Compare(x.Value, typeStr) == 0)
                        .Select(x => x.Key)
                        .FirstOrDefault();
                }
                catch
                {
                    res = PowerSupplyType.POWER_SUPPLY_TYPE_UNKNOWN;
                }

                return res;
            }
        }

        /// <summary>
        /// The power_supply class reports currents in microamps and voltages in microvolts.
        /// </summary>
        public static int MaxCurrent
        {
            get
            {
                return GetIntFromFile(ATT_CURRENT_MAX_FILE);
            }
        }

        public static int NowCurrent
        {
            get
            {
                return GetIntFromFile(ATT_CURRENT_NOW_FILE);
            }
        }

        public static int NowVoltage
        {
            get
            {
                return GetIntFromFile(ATT_VOLTAGE_NOW_FILE);
            }
        }

        /// <summary>
        /// Returns 0 when the file is missing, unreadable or not a whole number, so a failure
        /// cannot be told apart from a real zero reading.
        /// </summary>
        private static int GetIntFromFile(string fileName)
        {
            try
            {
                return int.Parse(File.ReadAllText(fileName).Trim());
            }
            catch
            {
                return 0;
            }
        }
    }
}
