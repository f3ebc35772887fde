/*
 * Lists supported video sensor models and other sensor names, each with a fixed number. The models
 * run from 0 to 52 and the further names from 53 to 69, with no gaps. Every value from 0 to 69 is
 * therefore taken, so a new member needs a number above 69.
 */
namespace Ion.Services.Media.Common
{
    public enum VideoSensorType
    {
        /// <summary>
        /// none is 0, so an unset VideoSensorType reads as none.
        /// </summary>
        none = 0,
        snipc5450 = 1,
        sony_fcb_h11 = 2,
        sony_fcb_eh6300 = 3,
        /// <summary>
        /// custom keeps the value 4 even though it sits among specific models; any reordering must
        /// keep each member's number.
        /// </summary>
        custom = 4,
        sony_fcb_eh6500 = 5,
        sony_fcb_eh3150 = 6,
        sony_fcb_ev7100 = 7,
        sony_fcb_ev5500 = 8,
        sony_fcb_ev7500 = 9,
        sony_fcb_ma130 = 10,
        sony_fcb_ma132 = 11,
        hitachi_disc120r = 12,
        sony_fcb_ev7520 = 13,
        sony_fcb_ev5300 = 14,
        sony_fcb_ma133 = 15,
        hitachi_disc210 = 16,
        hitachi_disc231 = 17,
        hitachi_disc231t = 18,
        hitachi_disc233 = 19,
        sony_imx298 = 20,
        hitachi_dcc750 = 21,
        hitachi_dcc740 = 22,
        sony_imx274 = 23,
        ktnc_xbckz10 = 24,
        tamron_mp1010m = 25,
        visca_generic = 26,
        boson_320 = 27,  //FLIR BOSON 320
		kt1080 = 28,
        boson_640 = 29,  //FLIR BOSON 640
        ktnc_atc_hz7833 = 30,
        sony_fcb_ev7520a = 31,
        custom_serial = 32,
        tamron_mp1110m = 33,
        videology_24z21w10x = 34,
        sony_fcb_er8530 = 35,
        sony_fcb_er8550 = 36,
        sony_fcb_es8230 = 37,
        ktnc_atc_hz5533 = 38,
        ktnc_atc_hz5510 = 39,
        ktnc_atc_hz5512w = 40,
        sony_imx386 = 41,
        omnivision_ov12a10 = 42,
        omnivision_ov12a10_dual = 43,
        drs_tenum_640 = 44,
        sony_fcb_ev9500l = 45,
        tamron_mp3010m = 46,
        boson_640_plus = 47,
        sony_imx415 = 48,
        sony_fcb_ev9520l = 49,
		alliedvision_alvium_1800c291 = 50,
		drs_tenum_1280 = 51,
        /// <summary>
        /// The highest value of the sensor models above; the next free value follows the last member.
        /// </summary>
        sony_imx675 = 52,

        // Values that callers name and no member above holds.
        ALVIUM_USB = 53,
        /// <summary>
        /// These names continue directly after sony_imx675, so 53 is already taken.
        /// </summary>
        VIRTUAL = 54,
        SONY_E100_HD = 55,
        SONY_BOSON320 = 56,
        SONY_BOSON320_WLOOP = 57,
        ot2206 = 58,
        s_Maggie_Sensor = 59,
        PanTiltZoom = 60,
        PanTiltZoomNight = 61,
        PanTiltZoomThermal = 62,
        PanTiltZoomThermalExtended = 63,
        PanTiltZoomThermalNight = 64,
        FalconCamera = 65,
        MercuryCamera = 66,
        ShadowCamera = 67,
        TitanCamera = 68,
        WidescreenCamera = 69,
    }
}
