/*
 * Sensor model identifiers with explicit values from 0 to 54, mixed with generic entries such as
 * CUSTOM, VISCA_GENERIC and TYPE_NONE. The numbers are not grouped by maker or model family, so
 * each member must be found by name.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorType
    {
        PIXIM_E100_SD       = 0,
        SONY_E100_HD        = 1,
        SONY_E100_SD_PTZ    = 2,
        SONY_FCB_H11        = 3,
        SONY_FCB_EH6300     = 4,
        /// <summary>
        /// CUSTOM is 5 and CUSTOM_SERIAL is 34, so the two custom entries are distinct values and
        /// need separate handling.
        /// </summary>
        CUSTOM              = 5,
        SONY_FCB_EH6500     = 6,
        SONY_FCB_EH3150     = 7,
        SONY_FCB_EV7100     = 8,
        SONY_FCB_EV5500     = 9,
        SONY_FCB_EV7500     = 10,
        SONY_FCB_MA130      = 11,
        SONY_FCB_MA132      = 12,
        HITACHI_DISC120R    = 13,
        SONY_FCB_EV7520     = 14,
        SONY_FCB_EV5300     = 15,
        SONY_FCB_MA133      = 16,
        HITACHI_DISC210     = 17,
        HITACHI_DISC231     = 18,
        HITACHI_DISC231T    = 19,
        HITACHI_DISC233     = 20,
        SONY_IMX298         = 21,
        HITACHI_RD530G      = 22,
        HITACHI_RD550R      = 23,
        SONY_IMX274         = 24,
        KTNC_XBCKZ10        = 25,
        TAMRON_MP1010M      = 26,
        VISCA_GENERIC       = 27,
        /// <summary>
        /// TYPE_NONE is 28, not 0, so an unset field of this type (default 0) reads as the first
        /// listed sensor rather than as no sensor.
        /// </summary>
        TYPE_NONE           = 28,
        BOSON_240           = 29,
        KTNC_KT1000         = 30,
        BOSON_640           = 31,
        KTNC_ATC_HZ7833     = 32,
        SONY_FCB_EV7520A    = 33,
        CUSTOM_SERIAL       = 34,
        TAMRON_MP1110M      = 35,
        VIDEOLOGY_24Z21W_10X= 36,
        SONY_FCB_ER8530     = 37,
        SONY_FCB_ER8550     = 38,
        SONY_FCB_ES8230     = 39,
        KTNC_ATC_HZ5533     = 40,
        KTNC_ATC_HZ5510     = 41,
        KTNC_ATC_HZ5512W    = 42,
        SONY_IMX386         = 43,
        OMNIVISION_OV12A10  = 44,
        OMNIVISION_OV12A10_DUAL = 45,
        DRS_TENUM_640       = 46,
        SONY_FCB_EV9500L    = 47,
        TAMRON_MP3010M      = 48,
        BOSON_640_PLUS      = 49,
        SONY_IMX415         = 50,
        SONY_FCB_EV9520L    = 51,
        ALLIEDVISION_ALVIUM_1800C291 = 52,
        DRS_TENUM_1280      = 53,
        /// <summary>
        /// The highest value is 54, so a new member should take 55 to leave existing numbers
        /// unchanged.
        /// </summary>
        SONY_IMX675         = 54
    };
}
