using System;
using System.Linq;

namespace Ion.Services.Core
{
    /// <summary>
    /// Enum of the SnmpScalarObjectType
    /// </summary>
    public enum SnmpScalarObjectType
    {
        /// <summary>
        /// the unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// the system descr
        /// </summary>
        SysDescr = 1,

        /// <summary>
        /// sys object identifier
        /// </summary>
        SysObjectId = 2,
        /// <summary>
        /// the system up time
        /// </summary>
        SysUpTime = 3,

        /// <summary>
        /// the system contact
        /// </summary>
        SysContact = 4,

        /// <summary>
        /// the system name
        /// </summary>
        SysName = 5,
        /// <summary>
        /// the system location
        /// </summary>
        SysLocation = 6,

        /// <summary>
        /// the system services
        /// </summary>
        SysServices = 7,
        /// <summary>
        /// the interface number
        /// </summary>
        IfNumber = 8,
        /// <summary>
        /// the interface index
        /// </summary>
        IfIndex = 9,
        /// <summary>
        /// the interface descr
        /// </summary>
        IfDescr = 10,

        /// <summary>
        /// the interface type
        /// </summary>
        IfType = 11,
        /// <summary>
        /// the interface maximum transfer unit
        /// </summary>
        IfMtu = 12,

        /// <summary>
        /// the interface speed
        /// </summary>
        IfSpeed = 13,

        /// <summary>
        /// the interface physical address
        /// </summary>
        IfPhysAddress = 14,

        /// <summary>
        /// the interface administrative status
        /// </summary>
        IfAdminStatus = 15,

        /// <summary>
        /// the interface operative status
        /// </summary>
        IfOperStatus = 16,

        /// <summary>
        /// the interface last change
        /// </summary>
        IfLastChange = 17,

        /// <summary>
        /// the interface in octets
        /// </summary>
        IfInOctets = 18,

        /// <summary>
        /// the interface in unicast packets
        /// </summary>
        IfInUcastPkts = 19,

        /// <summary>
        /// the interface in non unicast packets
        /// </summary>
        IfInNUcastPkts = 20,

        /// <summary>
        /// the interface in discards
        /// </summary>
        IfInDiscards = 21,

        /// <summary>
        /// the interface in errors
        /// </summary>
        IfInErrors = 22,

        /// <summary>
        /// the interface in unknown protos
        /// </summary>
        IfInUnknownProtos = 23,

        /// <summary>
        /// the interface out octets
        /// </summary>
        IfOutOctets = 24,
        /// <summary>
        /// the interface out unicast packets
        /// </summary>
        IfOutUcastPkts = 25,

        /// <summary>
        /// the interface out non unicast packets
        /// </summary>
        IfOutNUcastPkts = 26,

        /// <summary>
        /// the interface out discards
        /// </summary>
        IfOutDiscards = 27,

        /// <summary>
        /// the interface out errors
        /// </summary>
        IfOutErrors = 28,

        /// <summary>
        /// the interface out q length
        /// </summary>
        IfOutQLen = 29,
        /// <summary>
        /// the interface specific
        /// </summary>
        IfSpecific = 30,

        /// <summary>
        /// the IP addr entity addr
        /// </summary>
        IpAdEntAddr = 31,

        /// <summary>
        /// ip addr entity interface index
        /// </summary>
        IpAdEntIfIndex = 32,
        /// <summary>
        /// the ip addr entity net mask
        /// </summary>
        IpAdEntNetMask = 33,

        /// <summary>
        /// the IP addr entity broadcast addr
        /// </summary>
        IpAdEntBcastAddr = 34,
        /// <summary>
        /// the IP addr entity reasmble maximum size
        /// </summary>
        IpAdEntReasmMaxSize = 35,

        /// <summary>
        /// the profiles maximum group address
        /// </summary>
        ProfilesMaxGRoupAddress = 36,

        /// <summary>
        /// the profiles hdlc group address index
        /// </summary>
        ProfilesHdlcGroupAddressIndex = 37,

        /// <summary>
        /// the profiles hdlc group address
        /// </summary>
        ProfilesHdlcGroupAddress = 38,

        /// <summary>
        /// the profiles hdlc group address number
        /// </summary>
        ProfilesHdlcGroupAddressNumber = 39,

        /// <summary>
        /// the global set identifier parameter
        /// </summary>
        GlobalSetIDParameter = 40,
        /// <summary>
        /// the global maximum modules
        /// </summary>
        GlobalMaxModules = 41,

        /// <summary>
        /// the global module number
        /// </summary>
        GlobalModuleNumber = 42,

        /// <summary>
        /// the global module device node
        /// </summary>
        GlobalModuleDeviceNode = 43,

        /// <summary>
        /// the global module make
        /// </summary>
        GlobalModuleMake = 44,

        /// <summary>
        /// the global module model
        /// </summary>
        GlobalModuleModel = 45,

        /// <summary>
        /// the global module version
        /// </summary>
        GlobalModuleVersion = 46,

        /// <summary>
        /// the global module type
        /// </summary>
        GlobalModuleType = 47,
        /// <summary>
        /// the global controller base standards
        /// </summary>
        GlobalControllerBaseStandards = 48,

        /// <summary>
        /// the global database create transaction
        /// </summary>
        GlobalDbCreateTransaction = 49,

        /// <summary>
        /// the global database error type
        /// </summary>
        GlobalDbErrorType = 50,

        /// <summary>
        /// the global database error identifier
        /// </summary>
        GlobalDbErrorID = 51,

        /// <summary>
        /// the global database transaction identifier
        /// </summary>
        GlobalDbTransactionID = 52,

        /// <summary>
        /// the global database make identifier
        /// </summary>
        GlobalDbMakeId = 53,

        /// <summary>
        /// the global database verify status
        /// </summary>
        GlobalDbVerifyStatus = 54,

        /// <summary>
        /// the global database verify error
        /// </summary>
        GlobalDbVerifyError = 55,
        /// <summary>
        /// the global time
        /// </summary>
        GlobalTime = 56,

        /// <summary>
        /// the global daylight saving
        /// </summary>
        GlobalDaylightSaving = 57,

        /// <summary>
        /// the global local time differential
        /// </summary>
        GlobalLocalTimeDifferential = 58,

        /// <summary>
        /// the global controller standard time zone
        /// </summary>
        GlobalControllerStdTimeZone = 59,

        /// <summary>
        /// the global controller local time
        /// </summary>
        GlobalControllerLocalTime = 60,

        /// <summary>
        /// the global maximum time base schedule entries
        /// </summary>
        GlobalMaxTimeBaseScheduleEntries = 61,

        /// <summary>
        /// the global time base schedule number
        /// </summary>
        GlobalTimeBaseScheduleNumber = 62,
        /// <summary>
        /// the global time base schedule month
        /// </summary>
        GlobalTimeBaseScheduleMonth = 63,

        /// <summary>
        /// the global time base schedule day
        /// </summary>
        GlobalTimeBaseScheduleDay = 64,
        /// <summary>
        /// the global time base schedule date
        /// </summary>
        GlobalTimeBaseScheduleDate = 65,

        /// <summary>
        /// the global time base schedule day plan
        /// </summary>
        GlobalTimeBaseScheduleDayPlan = 66,

        /// <summary>
        /// the global maximum day plans
        /// </summary>
        GlobalMaxDayPlans = 67,

        /// <summary>
        /// the global maximum day plan events
        /// </summary>
        GlobalMaxDayPlanEvents = 68,
        /// <summary>
        /// the global day plan number
        /// </summary>
        GlobalDayPlanNumber = 69,

        /// <summary>
        /// the global day plan event number
        /// </summary>
        GlobalDayPlanEventNumber = 70,

        /// <summary>
        /// the global day plan hour
        /// </summary>
        GlobalDayPlanHour = 71,

        /// <summary>
        /// the global day plan minute
        /// </summary>
        GlobalDayPlanMinute = 72,

        /// <summary>
        /// the global day plan action number object identifier
        /// </summary>
        GlobalDayPlanActionNumberOID = 73,

        /// <summary>
        /// the global maximum day plan status
        /// </summary>
        GlobalMaxDayPlanStatus = 74,

        /// <summary>
        /// the global time base sched table status
        /// </summary>
        GlobalTimeBaseSchedTableStatus = 75,
        /// <summary>
        /// the global maximum daylight saving entries
        /// </summary>
        GlobalMaxDaylightSavingEntries = 76,
        /// <summary>
        /// the global DST entry number
        /// </summary>
        GlobalDstEntryNumber = 77,

        /// <summary>
        /// the global DST begin month
        /// </summary>
        GlobalDstBeginMonth = 78,

        /// <summary>
        /// the global DST begin occurences
        /// </summary>
        GlobalDstBeginOccurences = 79,

        /// <summary>
        /// the global DST begin day of week
        /// </summary>
        GlobalDstBeginDayOfWeek = 80,

        /// <summary>
        /// the global DST begin day of month
        /// </summary>
        GlobalDstBeginDayOfMonth = 81,

        /// <summary>
        /// the global DST begin seconds to transition
        /// </summary>
        GlobalDstBeginSecToTransition = 82,

        /// <summary>
        /// the global DST end month
        /// </summary>
        GlobalDstEndMonth = 83,

        /// <summary>
        /// the global DST end occurences
        /// </summary>
        GlobalDstEndOccurences = 84,

        /// <summary>
        /// the global DST end day of week
        /// </summary>
        GlobalDstEndDayOfWeek = 85,

        /// <summary>
        /// the global DST end day of month
        /// </summary>
        GlobalDstEndDayOfMonth = 86,

        /// <summary>
        /// the global DST end seconds to transition
        /// </summary>
        GlobalDstEndSecToTransition = 87,

        /// <summary>
        /// the global DST seconds to adjust
        /// </summary>
        GlobalDstSecondsToAdjust = 88,
        /// <summary>
        /// the global maximum event log configurations
        /// </summary>
        GlobalMaxEventLogConfigs = 89,
        /// <summary>
        /// the global event configuration identifier
        /// </summary>
        GlobalEventConfigID = 90,

        /// <summary>
        /// the global event configuration class
        /// </summary>
        GlobalEventConfigClass = 91,

        /// <summary>
        /// the global event configuration mode
        /// </summary>
        GlobalEventConfigMode = 92,

        /// <summary>
        /// the global event configuration compare value
        /// </summary>
        GlobalEventConfigCompareValue = 93,

        /// <summary>
        /// the global event configuration compare value2
        /// </summary>
        GlobalEventConfigCompareValue2 = 94,
        /// <summary>
        /// the global event configuration compare object identifier
        /// </summary>
        GlobalEventConfigCompareOID = 95,

        /// <summary>
        /// the global event configuration log object identifier
        /// </summary>
        GlobalEventConfigLogOID = 96,

        /// <summary>
        /// the global event configuration action
        /// </summary>
        GlobalEventConfigAction = 97,

        /// <summary>
        /// the global event configuration status
        /// </summary>
        GlobalEventConfigStatus = 98,
        /// <summary>
        /// the global maximum event log size
        /// </summary>
        GlobalMaxEventLogSize = 99,
        /// <summary>
        /// the global event log class
        /// </summary>
        GlobalEventLogClass = 100,
        /// <summary>
        /// the global event log number
        /// </summary>
        GlobalEventLogNumber = 101,
        /// <summary>
        /// the global event log identifier
        /// </summary>
        GlobalEventLogID = 102,
        /// <summary>
        /// the global event log time
        /// </summary>
        GlobalEventLogTime = 103,
        /// <summary>
        /// the global event log value
        /// </summary>
        GlobalEventLogValue = 104,
        /// <summary>
        /// the global maximum event classes
        /// </summary>
        GlobalMaxEventClasses = 105,
        /// <summary>
        /// the global event class number
        /// </summary>
        GlobalEventClassNumber = 106,

        /// <summary>
        /// the global event class limit
        /// </summary>
        GlobalEventClassLimit = 107,

        /// <summary>
        /// the global event class clear time
        /// </summary>
        GlobalEventClassClearTime = 108,

        /// <summary>
        /// the global event class description
        /// </summary>
        GlobalEventClassDescription = 109,

        /// <summary>
        /// the global event class number rows in log
        /// </summary>
        GlobalEventClassNumRowsInLog = 110,

        /// <summary>
        /// the global event class number events
        /// </summary>
        GlobalEventClassNumEvents = 111,

        /// <summary>
        /// the global number events
        /// </summary>
        GlobalNumEvents = 112,
        /// <summary>
        /// the global security community name admin
        /// </summary>
        GlobalSecurityCommunityNameAdmin = 113,

        /// <summary>
        /// the global security community name maximum
        /// </summary>
        GlobalSecurityCommunityNameMax = 114,
        /// <summary>
        /// the global security community name index
        /// </summary>
        GlobalSecurityCommunityNameIndex = 115,
        /// <summary>
        /// the global security community name user
        /// </summary>
        GlobalSecurityCommunityNameUser = 116,

        /// <summary>
        /// the global security community name access mask
        /// </summary>
        GlobalSecurityCommunityNameAccessMask = 117,

        /// <summary>
        /// the global maximum from auxiliary io v2 table number digital ports
        /// </summary>
        GlobalMaxAuxIOv2TableNumDigitalPorts = 118,

        /// <summary>
        /// the global maximum from auxiliary io v2 table number analog ports
        /// </summary>
        GlobalMaxAuxIOv2TableNumAnalogPorts = 119,

        /// <summary>
        /// the global auxiliary io v2 port type
        /// </summary>
        GlobalAuxIOv2PortType = 120,

        /// <summary>
        /// the global auxiliary io v2 port number
        /// </summary>
        GlobalAuxIOv2PortNumber = 121,

        /// <summary>
        /// the global auxiliary io v2 port description
        /// </summary>
        GlobalAuxIOv2PortDescription = 122,

        /// <summary>
        /// the global auxiliary io v2 port resolution
        /// </summary>
        GlobalAuxIOv2PortResolution = 123,

        /// <summary>
        /// the global auxiliary io v2 port value
        /// </summary>
        GlobalAuxIOv2PortValue = 124,

        /// <summary>
        /// the global auxiliary io v2 port direction
        /// </summary>
        GlobalAuxIOv2PortDirection = 125,

        /// <summary>
        /// the global auxiliary io v2 port last commanded state
        /// </summary>
        GlobalAuxIOv2PortLastCommandedState = 126,
        /// <summary>
        /// the CCTV range maximum preset
        /// </summary>
        CctvRangeMaximumPreset = 127,

        /// <summary>
        /// the CCTV range pan left limit
        /// </summary>
        CctvRangePanLeftLimit = 128,

        /// <summary>
        /// the CCTV range pan right limit
        /// </summary>
        CctvRangePanRightLimit = 129,

        /// <summary>
        /// the CCTV range pan home position
        /// </summary>
        CctvRangePanHomePosition = 130,

        /// <summary>
        /// the CCTV range true north offset
        /// </summary>
        CctvRangeTrueNorthOffset = 131,

        /// <summary>
        /// the CCTV range tilt up limit
        /// </summary>
        CctvRangeTiltUpLimit = 132,

        /// <summary>
        /// the CCTV range tilt down limit
        /// </summary>
        CctvRangeTiltDownLimit = 133,

        /// <summary>
        /// the CCTV range zoom limit
        /// </summary>
        CctvRangeZoomLimit = 134,

        /// <summary>
        /// the CCTV range focus limit
        /// </summary>
        CctvRangeFocusLimit = 135,

        /// <summary>
        /// the CCTV range iris limit
        /// </summary>
        CctvRangeIrisLimit = 136,

        /// <summary>
        /// the CCTV range minimum pan step angle
        /// </summary>
        CctvRangeMinimumPanStepAngle = 137,

        /// <summary>
        /// the CCTV range minimum tilt step angle
        /// </summary>
        CctvRangeMinimumTiltStepAngle = 138,

        /// <summary>
        /// the CCTV timeout pan
        /// </summary>
        CctvTimeoutPan = 139,

        /// <summary>
        /// the CCTV timeout tilt
        /// </summary>
        CctvTimeoutTilt = 140,

        /// <summary>
        /// the CCTV timeout zoom
        /// </summary>
        CctvTimeoutZoom = 141,

        /// <summary>
        /// the CCTV timeout focus
        /// </summary>
        CctvTimeoutFocus = 142,

        /// <summary>
        /// the CCTV timeout iris
        /// </summary>
        CctvTimeoutIris = 143,

        /// <summary>
        /// the CCTV preset goto position
        /// </summary>
        CctvPresetGotoPosition = 144,

        /// <summary>
        /// the CCTV preset store position
        /// </summary>
        CctvPresetStorePosition = 145,

        /// <summary>
        /// the CCTV preset position query
        /// </summary>
        CctvPresetPositionQuery = 146,

        /// <summary>
        /// the CCTV position pan
        /// </summary>
        CctvPositionPan = 147,
        /// <summary>
        /// the CCTV position tilt
        /// </summary>
        CctvPositionTilt = 148,
        /// <summary>
        /// the CCTV position zoom lens
        /// </summary>
        CctvPositionZoomLens = 149,
        /// <summary>
        /// the CCTV position focus lens
        /// </summary>
        CctvPositionFocusLens = 150,

        /// <summary>
        /// the CCTV position iris lens
        /// </summary>
        CctvPositionIrisLens = 151,

        /// <summary>
        /// the CCTV position query pan
        /// </summary>
        CctvPositionQueryPan = 152,

        /// <summary>
        /// the CCTV position query tilt
        /// </summary>
        CctvPositionQueryTilt = 153,

        /// <summary>
        /// the CCTV position query zoom
        /// </summary>
        CctvPositionQueryZoom = 154,

        /// <summary>
        /// the CCTV position query focus
        /// </summary>
        CctvPositionQueryFocus = 155,

        /// <summary>
        /// the CCTV position query iris
        /// </summary>
        CctvPositionQueryIris = 156,

        /// <summary>
        /// the CCTV system camera feature control
        /// </summary>
        CctvSystemCameraFeatureControl = 157,

        /// <summary>
        /// the CCTV system camera feature status
        /// </summary>
        CctvSystemCameraFeatureStatus = 158,
        /// <summary>
        /// the CCTV system camera equipped
        /// </summary>
        CctvSystemCameraEquipped = 159,

        /// <summary>
        /// the CCTV system lens feature control
        /// </summary>
        CctvSystemLensFeatureControl = 160,

        /// <summary>
        /// the CCTV system lens feature status
        /// </summary>
        CctvSystemLensFeatureStatus = 161,

        /// <summary>
        /// the CCTV system lens equipped
        /// </summary>
        CctvSystemLensEquipped = 162,

        /// <summary>
        /// the CCTV alarm status
        /// </summary>
        CctvAlarmStatus = 163,

        /// <summary>
        /// the CCTV alarm latch status
        /// </summary>
        CctvAlarmLatchStatus = 164,

        /// <summary>
        /// the CCTV alarm latch clear
        /// </summary>
        CctvAlarmLatchClear = 165,

        /// <summary>
        /// the CCTV alarm temperature high low threshold
        /// </summary>
        CctvAlarmTemperatureHighLowThreshold = 166,

        /// <summary>
        /// the CCTV alarm temperature current value
        /// </summary>
        CctvAlarmTemperatureCurrentValue = 167,

        /// <summary>
        /// the CCTV alarm pressure high low threshold
        /// </summary>
        CctvAlarmPressureHighLowThreshold = 168,

        /// <summary>
        /// the CCTV alarm pressure current value
        /// </summary>
        CctvAlarmPressureCurrentValue = 169,

        /// <summary>
        /// the CCTV alarm washer fluid high low threshold
        /// </summary>
        CctvAlarmWasherFluidHighLowThreshold = 170,

        /// <summary>
        /// the CCTV alarm washer fluid current value
        /// </summary>
        CctvAlarmWasherFluidCurrentValue = 171,

        /// <summary>
        /// the CCTV alarm label index
        /// </summary>
        CctvAlarmLabelIndex = 172,

        /// <summary>
        /// the CCTV input status
        /// </summary>
        CctvInputStatus = 173,

        /// <summary>
        /// the CCTV input latch status
        /// </summary>
        CctvInputLatchStatus = 174,

        /// <summary>
        /// the CCTV input latch clear
        /// </summary>
        CctvInputLatchClear = 175,

        /// <summary>
        /// the CCTV input label index
        /// </summary>
        CctvInputLabelIndex = 176,

        /// <summary>
        /// the CCTV output status
        /// </summary>
        CctvOutputStatus = 177,

        /// <summary>
        /// the CCTV output control
        /// </summary>
        CctvOutputControl = 178,

        /// <summary>
        /// the CCTV output label index
        /// </summary>
        CctvOutputLabelIndex = 179,

        /// <summary>
        /// the CCTV zone maxmium
        /// </summary>
        CctvZoneMaxmium = 180,

        /// <summary>
        /// the CCTV zone index
        /// </summary>
        CctvZoneIndex = 181,

        /// <summary>
        /// the CCTV zone label
        /// </summary>
        CctvZoneLabel = 182,

        /// <summary>
        /// the CCTV zone pan left limit
        /// </summary>
        CctvZonePanLeftLimit = 183,

        /// <summary>
        /// the CCTV zone pan right limit
        /// </summary>
        CctvZonePanRightLimit = 184,

        /// <summary>
        /// the CCTV zone tilt up limit
        /// </summary>
        CctvZoneTiltUpLimit = 185,

        /// <summary>
        /// the CCTV zone tilt down limit
        /// </summary>
        CctvZoneTiltDownLimit = 186,
        /// <summary>
        /// the CCTV label maximum
        /// </summary>
        CctvLabelMaximum = 187,
        /// <summary>
        /// the CCTV label index
        /// </summary>
        CctvLabelIndex = 188,
        /// <summary>
        /// the CCTV label text
        /// </summary>
        CctvLabelText = 189,

        /// <summary>
        /// the CCTV label font type
        /// </summary>
        CctvLabelFontType = 190,
        /// <summary>
        /// the CCTV label height
        /// </summary>
        CctvLabelHeight = 191,
        /// <summary>
        /// the CCTV label color
        /// </summary>
        CctvLabelColor = 192,

        /// <summary>
        /// the CCTV label start row
        /// </summary>
        CctvLabelStartRow = 193,

        /// <summary>
        /// the CCTV label start column
        /// </summary>
        CctvLabelStartColumn = 194,

        /// <summary>
        /// the CCTV label status
        /// </summary>
        CctvLabelStatus = 195,

        /// <summary>
        /// the CCTV label location label
        /// </summary>
        CctvLabelLocationLabel = 196,

        /// <summary>
        /// the CCTV label enable text display
        /// </summary>
        CctvLabelEnableTextDisplay = 197,

        /// <summary>
        /// the CCTV menu activate
        /// </summary>
        CctvMenuActivate = 198,

        /// <summary>
        /// the CCTV menu control
        /// </summary>
        CctvMenuControl = 199,
        /// <summary>
        /// the ion cpu usage
        /// </summary>
        IonSysCpuUsage = 200,
        /// <summary>
        /// the ion memory usage
        /// </summary>
        IonSysMemUsage = 201,
        /// <summary>
        /// the ion temperature
        /// </summary>
        IonSysTemperature = 202,
        /// <summary>
        /// the ion vin number
        /// </summary>
        IonVInNumber = 203,
        /// <summary>
        /// the ion vin index
        /// </summary>
        IonVInIndex = 204,
        /// <summary>
        /// the ion vin description
        /// </summary>
        IonVInDescr = 205,
        /// <summary>
        /// the ion vin analog signal lock
        /// </summary>
        IonVInAnalogSignalLock = 206,

        /// <summary>
        /// the ion vin analog standard
        /// </summary>
        IonVInAnalogStandard = 207,

        /// <summary>
        /// the ion vin digital connection state
        /// </summary>
        IonVInDigitalConnState = 208,

        /// <summary>
        /// the ion vin digital standard
        /// </summary>
        IonVInDigitalStandard = 209,
        /// <summary>
        /// the ion v source index
        /// </summary>
        IonVSourceIndex = 210,
        /// <summary>
        /// the ion v source description
        /// </summary>
        IonVSourceDescr = 211,

        /// <summary>
        /// the ion v source stream present
        /// </summary>
        IonVSourceStreamPresent = 212,
        /// <summary>
        /// the ion v output number
        /// </summary>
        IonVOutNumber = 213,
        /// <summary>
        /// the ion v output index
        /// </summary>
        IonVOutIndex = 214,
        /// <summary>
        /// the ion v output description
        /// </summary>
        IonVOutDescr = 215,

        /// <summary>
        /// the ion v output analog signal lock
        /// </summary>
        IonVOutAnalogSignalLock = 216,

        /// <summary>
        /// the ion v output analog standard
        /// </summary>
        IonVOutAnalogStandard = 217,

        /// <summary>
        /// the ion v output digital connection state
        /// </summary>
        IonVOutDigitalConnState = 218,

        /// <summary>
        /// the ion v output digital standard
        /// </summary>
        IonVOutDigitalStandard = 219,

        /// <summary>
        /// the ion v output stream1 state
        /// </summary>
        IonVOutStream1State = 220,

        /// <summary>
        /// the ion v output stream2 state
        /// </summary>
        IonVOutStream2State = 221,

        /// <summary>
        /// the ion v output stream3 state
        /// </summary>
        IonVOutStream3State = 222,

        /// <summary>
        /// the ion v output stream4 state
        /// </summary>
        IonVOutStream4State = 223,

        /// <summary>
        /// the ion v output stream1 liveness
        /// </summary>
        IonVOutStream1Liveness = 224,

        /// <summary>
        /// the ion v output stream2 liveness
        /// </summary>
        IonVOutStream2Liveness = 225,

        /// <summary>
        /// the ion v output stream3 liveness
        /// </summary>
        IonVOutStream3Liveness = 226,

        /// <summary>
        /// the ion v output stream4 liveness
        /// </summary>
        IonVOutStream4Liveness = 227,
        /// <summary>
        /// the ion io in number
        /// </summary>
        IonIoInNumber = 228,
        /// <summary>
        /// the ion io in index
        /// </summary>
        IonIoInIndex = 229,
        /// <summary>
        /// the ion io in description
        /// </summary>
        IonIoInDescr = 230,
        /// <summary>
        /// the ion io in pin state
        /// </summary>
        IonIoInPinState = 231,

        /// <summary>
        /// the ion io out number
        /// </summary>
        IonIoOutNumber = 232,
        /// <summary>
        /// the ion io out index
        /// </summary>
        IonIoOutIndex = 233,
        /// <summary>
        /// the ion io out description
        /// </summary>
        IonIoOutDescr = 234,
        /// <summary>
        /// the ion io out pin state
        /// </summary>
        IonIoOutPinState = 235,

        /// <summary>
        /// the ion d out number
        /// </summary>
        IonDOutNumber = 236,
        /// <summary>
        /// the ion d out index
        /// </summary>
        IonDOutIndex = 237,

        /// <summary>
        /// the ion d out connected
        /// </summary>
        IonDOutConnected = 238,

        /// <summary>
        /// the ion d out resolution
        /// </summary>
        IonDOutResolution = 239,

        /// <summary>
        /// the ion d out selected view
        /// </summary>
        IonDOutSelectedView = 240,

        /// <summary>
        /// the ion static view number
        /// </summary>
        IonStaticViewNumber = 241,

        /// <summary>
        /// the ion sequence view number
        /// </summary>
        IonSequenceViewNumber = 242,
        /// <summary>
        /// the ion static view index
        /// </summary>
        IonStaticViewIndex = 243,

        /// <summary>
        /// the ion static view name
        /// </summary>
        IonStaticViewName = 244,

        /// <summary>
        /// the ion static view tile layout
        /// </summary>
        IonStaticViewTileLayout = 245,

        /// <summary>
        /// the ion static view tile number
        /// </summary>
        IonStaticViewTileNumber = 246,
        /// <summary>
        /// the ion tile1 data source
        /// </summary>
        IonTile1DataSource = 247,
        /// <summary>
        /// the ion tile1 osd
        /// </summary>
        ionTile1Osd = 248,
        /// <summary>
        /// the ion tile2 data source
        /// </summary>
        IonTile2DataSource = 249,
        /// <summary>
        /// the ion tile2 osd
        /// </summary>
        ionTile2Osd = 250,
        /// <summary>
        /// the ion tile3 data source
        /// </summary>
        IonTile3DataSource = 251,
        /// <summary>
        /// the ion tile3 osd
        /// </summary>
        ionTile3Osd = 252,
        /// <summary>
        /// the ion tile4 data source
        /// </summary>
        IonTile4DataSource = 253,
        /// <summary>
        /// the ion tile4 osd
        /// </summary>
        ionTile4Osd = 254,
        /// <summary>
        /// the ion tile5 data source
        /// </summary>
        IonTile5DataSource = 255,
        /// <summary>
        /// the ion tile5 osd
        /// </summary>
        ionTile5Osd = 256,
        /// <summary>
        /// the ion tile6 data source
        /// </summary>
        IonTile6DataSource = 257,
        /// <summary>
        /// the ion tile6 osd
        /// </summary>
        ionTile6Osd = 258,
        /// <summary>
        /// the ion tile7 data source
        /// </summary>
        IonTile7DataSource = 259,
        /// <summary>
        /// the ion tile7 osd
        /// </summary>
        ionTile7Osd = 260,
        /// <summary>
        /// the ion tile8 data source
        /// </summary>
        IonTile8DataSource = 261,
        /// <summary>
        /// the ion tile8 osd
        /// </summary>
        ionTile8Osd = 262,
        /// <summary>
        /// the ion tile9 data source
        /// </summary>
        IonTile9DataSource = 263,
        /// <summary>
        /// the ion tile9 osd
        /// </summary>
        ionTile9Osd = 264,
        /// <summary>
        /// the ion tile10 data source
        /// </summary>
        IonTile10DataSource = 265,
        /// <summary>
        /// the ion tile10 osd
        /// </summary>
        ionTile10Osd = 266,
        /// <summary>
        /// the ion tile11 data source
        /// </summary>
        IonTile11DataSource = 267,
        /// <summary>
        /// the ion tile11 osd
        /// </summary>
        ionTile11Osd = 268,
        /// <summary>
        /// the ion tile12 data source
        /// </summary>
        IonTile12DataSource = 269,
        /// <summary>
        /// the ion tile12 osd
        /// </summary>
        ionTile12Osd = 270,
        /// <summary>
        /// the ion tile13 data source
        /// </summary>
        IonTile13DataSource = 271,
        /// <summary>
        /// the ion tile13 osd
        /// </summary>
        ionTile13Osd = 272,
        /// <summary>
        /// the ion tile14 data source
        /// </summary>
        IonTile14DataSource = 273,
        /// <summary>
        /// the ion tile14 osd
        /// </summary>
        ionTile14Osd = 274,
        /// <summary>
        /// the ion tile15 data source
        /// </summary>
        IonTile15DataSource = 275,
        /// <summary>
        /// the ion tile15 osd
        /// </summary>
        ionTile15Osd = 276,
        /// <summary>
        /// the ion tile16 data source
        /// </summary>
        IonTile16DataSource = 277,
        /// <summary>
        /// the ion tile16 osd
        /// </summary>
        ionTile16Osd = 278,
        /// <summary>
        /// the ion sequence view index
        /// </summary>
        IonSequenceViewIndex = 279,

        /// <summary>
        /// the ion sequence view name
        /// </summary>
        IonSequenceViewName = 280,

        /// <summary>
        /// the ion sequence view sequence
        /// </summary>
        IonSequenceViewSequence = 281,

        /// <summary>
        /// the ion sequence view interval
        /// </summary>
        IonSequenceViewInterval = 282,
        /// <summary>
        /// the ion datasource number
        /// </summary>
        IonDatasourceNumber = 283,
        /// <summary>
        /// the ion datasource index
        /// </summary>
        IonDatasourceIndex = 284,
        /// <summary>
        /// the ion datasource name
        /// </summary>
        IonDatasourceName = 285,

        /// <summary>
        /// the ion datasource enabled
        /// </summary>
        IonDatasourceEnabled = 286,
        /// <summary>
        /// the IONM datasource data type
        /// </summary>
        IonDatasourceDataType = 287,

        /// <summary>
        /// the IONM datasource RTSP stream mode
        /// </summary>
        IonDatasourceRtspStreamMode = 288,

        /// <summary>
        /// the IONM datasource stream mode
        /// </summary>
        IonDatasourceStreamMode = 289,

        /// <summary>
        /// the ion datasource uri
        /// </summary>
        IonDatasourceUri = 290,

        /// <summary>
        /// the ion datasource stream multicast group
        /// </summary>
        IonDatasourceStreamMulticastGroup = 291,

        /// <summary>
        /// the ion datasource stream multicast source
        /// </summary>
        IonDatasourceStreamMulticastSource = 292,

        /// <summary>
        /// the ion datasource stream port
        /// </summary>
        IonDatasourceStreamPort = 293,

        /// <summary>
        /// the ion datasource connection status
        /// </summary>
        IonDatasourceConnectionStatus = 294,
    }

    /// <summary>
    /// Enum of the NtcipModuleType
    /// </summary>
    public enum NtcipModuleType
    {
        /// <summary>
        /// the other
        /// </summary>
        Other = 1,

        /// <summary>
        /// the hardware
        /// </summary>
        Hardware = 2,

        /// <summary>
        /// the software
        /// </summary>
        Software = 3,
    }

    /// <summary>
    /// Enum of the SnmpAuthentication
    /// </summary>
    public enum SnmpAuthentication
    {
        /// <summary>
        /// the none
        /// </summary>
        None,

        /// <summary>
        /// the HMAC md5
        /// </summary>
        HMAC_MD5,

        /// <summary>
        /// the HMAC SHA1
        /// </summary>
        HMAC_SHA1
    }

    /// <summary>
    /// Enum of the SnmpPrivacy
    /// </summary>
    public enum SnmpPrivacy
    {
        /// <summary>
        /// the none
        /// </summary>
        None,

        /// <summary>
        /// the CBC DES
        /// </summary>
        CBC_DES,

        /// <summary>
        /// the CBC aes128
        /// </summary>
        CBC_AES128
    };
}
