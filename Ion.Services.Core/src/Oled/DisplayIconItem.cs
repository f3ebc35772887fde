/*
 * Turns a chosen status icon into the character data held by the base class's Data, which a
 * display item shows. The Status enum names the icons, and the static table ms_IconDatas gives
 * each one its pair of character codes. The constructor and the Icon setter both store the icon
 * and then call UpdateData, so Data always follows the icon last set. GetIconData does the same
 * lookup without creating an item, but it is stricter about icons that have no entry.
 */
namespace Ion.Services.Core.Oled
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Icon item whose Data holds two display character codes per icon.
    /// </summary>
    public class DisplayIconItem : DisplayItem
    {
        #region Icon Enum
        /// <summary>
        /// The order of this enum does not match the byte codes. Codes come only from ms_IconDatas,
        /// so adding a value also needs an entry there.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// None is 0, so default(Status) equals None, which the table maps to blank spaces.
            /// </summary>
            None = 0,
            BATTERY_10,
            BATTERY_25,
            BATTERY_50,
            BATTERY_75,
            BATTERY_90,
            BATTERY_100,
            BATTERY_CHARGING_10,
            BATTERY_CHARGING_25,
            BATTERY_CHARGING_50,
            BATTERY_CHARGING_75,
            BATTERY_CHARGING_90,
            BATTERY_CHARGING_100,
            CAMERA_RECORDING,
            CAMERA_STANDBY,
            NETWORK_STRONG,
            NETWORK_WEAK,
            NETWORK_VERY_WEAK,
            NETWORK_DISCONNECTED,
            NETWORK_AP_MODE,
            NETWORK_ETHERNET,
            GPS_LOCK,
            GPS_NOT_LOCK,
            SILENT_MODE,
            WARNING_ICON,
            NO_STORAGE,
            STORAGE,
            NETWORK_ETHERNET_DISCONNECTED,
            DCK,
            SD_CARD,
            EMPTY_HOLSTER,
            FULL_HOLSTER,
            ERROR_ICON,
            LOW_BATTERY,
            WIFI_DISCONNECTED,
            WIFI_VERY_WEAK,
            WIFI_WEAK,
            WIFI_STRONG,
            EDIT_SETTING,
            MUTE,
            DO_NOT_DISTURB,
            HUNDRED,
            DEV_MODE,
            QR_CODE,
            /// <summary>
            /// These MAIN_BATTERY names are aliases with the same numeric values as the BATTERY
            /// members, so they share their table entries. For example, MAIN_BATTERY_99 equals
            /// BATTERY_90 and shows that icon's pair. Because two names share each value,
            /// Enum.ToString on one of these values may return either name.
            /// </summary>
            MAIN_BATTERY_10 = BATTERY_10,
            MAIN_BATTERY_25 = BATTERY_25,
            MAIN_BATTERY_50 = BATTERY_50,
            MAIN_BATTERY_75 = BATTERY_75,
            MAIN_BATTERY_99 = BATTERY_90,
            MAIN_BATTERY_FULL = BATTERY_100,
            MAIN_BATTERY_10_CHARGING = BATTERY_CHARGING_10,
            MAIN_BATTERY_25_CHARGING = BATTERY_CHARGING_25,
            MAIN_BATTERY_50_CHARGING = BATTERY_CHARGING_50,
            MAIN_BATTERY_75_CHARGING = BATTERY_CHARGING_75,
            MAIN_BATTERY_99_CHARGING = BATTERY_CHARGING_90,
            MAIN_BATTERY_FULL_CHARGING = BATTERY_CHARGING_100,
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Any Status value is accepted, including unnamed ones cast from an integer.
        /// </summary>
        public DisplayIconItem(Status icon)
        {
            m_Icon = icon;
            // Runs in the constructor so Data is set before the item is first used.
            UpdateData();
        }

        /// <summary>
        /// Throws KeyNotFoundException for an icon that has no entry, unlike UpdateData.
        /// </summary>
        public static List<byte> GetIconData(Status icon)
        {
            // Returns the shared list stored in the table, not a copy. A caller that changes it
            // also changes what every item with that icon displays.
            return ms_IconDatas[icon];
        }

        private void UpdateData()
        {
            // An icon with no entry shows "??" instead of throwing.
            if (ms_IconDatas.ContainsKey(m_Icon))
            {
                // Assigns the shared static list itself, so changing Data would change it for
                // every item using that icon.
                Data = ms_IconDatas[m_Icon];
            }
            else
            {
                // Every named Status has a table entry, so this branch is reached only for values
                // cast from integers outside the enum, such as (Status)99.
                Data = GetStrData("??");
            }
        }
        #endregion

        #region Properties
        public Status Icon
        {
            get { return m_Icon; }
            // Rebuilds Data on every set, even when the new value equals the old one.
            set
            {
                m_Icon = value;
                UpdateData();
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Data is derived from this field only through UpdateData. Any other write to Data stays
        /// out of step with the icon until Icon is set again.
        /// </summary>
        private Status m_Icon;
        /// <summary>
        /// Each icon maps to a pair of character codes; None maps to two spaces.
        /// </summary>
        private static readonly Dictionary<Status, List<byte>> ms_IconDatas = new Dictionary<Status, List<byte>>()
        {
            { Status.None,                       GetStrData("  ")},
            { Status.BATTERY_10,                 new List<byte> {143,144}},
            { Status.BATTERY_100,                new List<byte> {145,146}},
            { Status.BATTERY_25,                 new List<byte> {147,148}},
            { Status.BATTERY_50,                 new List<byte> {149,150}},
            { Status.BATTERY_75,                 new List<byte> {151,152}},
            { Status.BATTERY_90,                 new List<byte> {153,154}},
            { Status.BATTERY_CHARGING_10,        new List<byte> {155,156}},
            { Status.BATTERY_CHARGING_100,       new List<byte> {157,158}},
            { Status.BATTERY_CHARGING_25,        new List<byte> {159,160}},
            { Status.BATTERY_CHARGING_50,        new List<byte> {161,162}},
            { Status.BATTERY_CHARGING_75,        new List<byte> {163,164}},
            { Status.BATTERY_CHARGING_90,        new List<byte> {165,166}},
            { Status.GPS_LOCK,                   new List<byte> {167,168}},
            { Status.GPS_NOT_LOCK,               new List<byte> {169,170}},
            { Status.NETWORK_AP_MODE,            new List<byte> {171,172}},
            { Status.NETWORK_DISCONNECTED,       new List<byte> {173,174}},
            { Status.NETWORK_ETHERNET,           new List<byte> {175,176}},
            { Status.NETWORK_STRONG,             new List<byte> {177,178}},
            { Status.NETWORK_VERY_WEAK,          new List<byte> {179,180}},
            { Status.NETWORK_WEAK,               new List<byte> {181,182}},
            { Status.NO_STORAGE,                 new List<byte> {183,184}},
            { Status.SILENT_MODE,                new List<byte> {185,186}},
            { Status.STORAGE,                    new List<byte> {187,188}},
            { Status.WARNING_ICON,               new List<byte> {189,190}},
            { Status.NETWORK_ETHERNET_DISCONNECTED, new List<byte> {191,192}},
            { Status.DCK,                        new List<byte> {193,194}},
            { Status.SD_CARD,                    new List<byte> {195,196}},
            { Status.CAMERA_RECORDING,           new List<byte> {197,198}},
            { Status.CAMERA_STANDBY,             new List<byte> {199,200}},
            { Status.EMPTY_HOLSTER,              new List<byte> {201,202}},
            { Status.FULL_HOLSTER,               new List<byte> {203,204}},
            { Status.ERROR_ICON,                 new List<byte> {205,206}},
            { Status.LOW_BATTERY,                new List<byte> {207,208}},
            { Status.WIFI_DISCONNECTED,          new List<byte> {209,210}},
            { Status.WIFI_VERY_WEAK,             new List<byte> {211,212}},
            { Status.WIFI_WEAK,                  new List<byte> {213,214}},
            { Status.WIFI_STRONG,                new List<byte> {215,216}},
            { Status.EDIT_SETTING,               new List<byte> {217,218}},
            { Status.MUTE,                       new List<byte> {219,220}},
            { Status.DO_NOT_DISTURB,             new List<byte> {221,222}},
            { Status.HUNDRED,                    new List<byte> {223,224}},
            { Status.DEV_MODE,                   new List<byte> {225, 226}},
            { Status.QR_CODE,                    new List<byte> {231, 232}},
        };
        #endregion
    }
}
