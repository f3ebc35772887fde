/*
 * Power source kinds as sequential integer codes starting at 0 for unknown; member order fixes
 * each numeric value, so inserting or reordering members shifts the codes of all that follow.
 */
namespace Ion.Services.Core.BodyCamService.Common;

public enum PowerSupplyType
{
    POWER_SUPPLY_TYPE_UNKNOWN = 0,
    POWER_SUPPLY_TYPE_BATTERY,
    POWER_SUPPLY_TYPE_UPS,
    POWER_SUPPLY_TYPE_MAINS,
    POWER_SUPPLY_TYPE_USB,
    POWER_SUPPLY_TYPE_USB_DCP,
    POWER_SUPPLY_TYPE_USB_CDP,
    POWER_SUPPLY_TYPE_USB_ACA,
    POWER_SUPPLY_TYPE_USB_HVDCP,
    POWER_SUPPLY_TYPE_USB_HVDCP_3,
    POWER_SUPPLY_TYPE_USB_PD,
    POWER_SUPPLY_TYPE_WIRELESS,
    POWER_SUPPLY_TYPE_USB_FLOAT,
    POWER_SUPPLY_TYPE_BMS,
    POWER_SUPPLY_TYPE_PARALLEL,
    POWER_SUPPLY_TYPE_MAIN,
    POWER_SUPPLY_TYPE_WIPOWER,
    POWER_SUPPLY_TYPE_TYPEC,
    POWER_SUPPLY_TYPE_UFP,
    POWER_SUPPLY_TYPE_DFP
}
