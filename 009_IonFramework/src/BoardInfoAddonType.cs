namespace Ion.Framework
{
    /// <summary>
    /// Values are implicit and run from 0, so inserting an entry renumbers every later one.
    /// </summary>
    public enum BoardInfoAddonType
    {
        BOARDINFO_ADDON_HD_SDI = 0,
        BOARDINFO_ADDON_MIPI_AWS,
        BOARDINFO_ADDON_ZENVONIA_ILLUMINATOR,
        BOARDINFO_ADDON_RENNEDOR_QUAD_SD,
        BOARDINFO_ADDON_RENNEDOR_QUAD_SD_TILING,
        BOARDINFO_ADDON_RENNEDOR_EAODRS_EXPANDER,
        BOARDINFO_ADDON_FLIR_ILLUMINATOR,
        BOARDINFO_ADDON_FLASHLIGHT,
        BOARDINFO_ADDON_HD_COMPONENT,
        BOARDINFO_ADDON_AIM_FLIR_ILLUMINATOR,
        BOARDINFO_ADDON_AHD_HD_TVI
    }
}
