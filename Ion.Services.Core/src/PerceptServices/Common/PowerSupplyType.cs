/*
 * Numbered kinds of power supply, from unknown at 0 up to 19.
 */
namespace Ion.Services.Core.PerceptServices.Common
{
    /// <summary>
    /// Power Supply Types. One of the types defined. PowerType can represent the following power types: 
    /// SDP,CDP,DCP,PPS,AFC, QC2,QC3,PD,VSAFE5V,UNDEFINED;
    /// </summary>
    public enum PowerSupplyType
    {
        /// <summary>
        /// Values are explicit and run without gaps from 0 to 19, so a raw integer maps straight
        /// onto a member. Casting a number outside that range still succeeds in C#, but the result
        /// matches no named member.
        /// </summary>
        POWER_SUPPLY_TYPE_UNKNOWN = 0,
        POWER_SUPPLY_TYPE_BATTERY = 1,
        POWER_SUPPLY_TYPE_UPS = 2,
        POWER_SUPPLY_TYPE_MAINS = 3,
        /// <summary>
        /// The USB variants sit together from 4 to 10, with USB_FLOAT apart at 12.
        /// </summary>
        POWER_SUPPLY_TYPE_USB = 4,
        POWER_SUPPLY_TYPE_USB_DCP = 5,
        POWER_SUPPLY_TYPE_USB_CDP = 6,
        POWER_SUPPLY_TYPE_USB_ACA = 7,
        POWER_SUPPLY_TYPE_USB_HVDCP = 8,
        POWER_SUPPLY_TYPE_USB_HVDCP_3 = 9,
        POWER_SUPPLY_TYPE_USB_PD = 10,
        POWER_SUPPLY_TYPE_WIRELESS = 11,
        POWER_SUPPLY_TYPE_USB_FLOAT = 12,
        POWER_SUPPLY_TYPE_BMS = 13,
        POWER_SUPPLY_TYPE_PARALLEL = 14,
        POWER_SUPPLY_TYPE_MAIN = 15,
        POWER_SUPPLY_TYPE_WIPOWER = 16,
        POWER_SUPPLY_TYPE_TYPEC = 17,
        POWER_SUPPLY_TYPE_UFP = 18,
        POWER_SUPPLY_TYPE_DFP = 19
    }
}
