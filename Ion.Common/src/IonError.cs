/*
 * Defines numeric result codes as a facility base plus a small offset. Each facility owns a block
 * that starts at a multiple of 10000, and every code stays below the next block. Dividing a code
 * by 10000 therefore gives its facility's index and the remainder gives its detail:
 * IONICC_CONNECTION_LOST is 10000 + 6 = 10006, which gives 1 and 6. Aliases at the end give other
 * spellings the same numbers as general codes.
 */
namespace Ion.Common {
    /// <summary>
    /// In decimal the bases are 0, 10000, 20000, 30000 and 40000, so each facility has room for
    /// 10000 codes, and a new facility must not overlap an existing block.
    /// </summary>
    public enum IonFacility {
        IONGENERAL = 0x0000,
        IONICC = 0x2710,
        IONSYSTEMSERVICE = 0x4E20,
        IONCOMMSERVICE = 0x7530,
        PRODUCTIONTESTS = 0x9C40
    }

    public enum IonResult {
        /// <summary>
        /// The general base is 0, so these codes equal their offsets: IONGENERAL_FAILED is 1 and
        /// IONGENERAL_DISALLOWED is 11.
        /// </summary>
        IONGENERAL_SUCCESS = (int)IonFacility.IONGENERAL + 0x00,
        IONGENERAL_FAILED = (int)IonFacility.IONGENERAL + 0x01,
        IONGENERAL_INVALID_PARAM = (int)IonFacility.IONGENERAL + 0x02,
        IONGENERAL_TIMEOUT = (int)IonFacility.IONGENERAL + 0x03,
        IONGENERAL_NOMEM = (int)IonFacility.IONGENERAL + 0x04,
        IONGENERAL_THREAD = (int)IonFacility.IONGENERAL + 0x05,
        IONGENERAL_BAD_VAR = (int)IonFacility.IONGENERAL + 0x06,
        IONGENERAL_SERVICE_NOT_READY = (int)IonFacility.IONGENERAL + 0x07,
        IONGENERAL_IO = (int)IonFacility.IONGENERAL + 0x08,
        IONGENERAL_NOT_SUPPORTED = (int)IonFacility.IONGENERAL + 0x09,
        IONGENERAL_NO_EFFECT = (int)IonFacility.IONGENERAL + 0x0a,
        IONGENERAL_DISALLOWED = (int)IonFacility.IONGENERAL + 0x0b,

        IONICC_NOT_REGISTERED = (int)IonFacility.IONICC + 0x01,
        IONICC_ALREADY_REGISTERED = (int)IonFacility.IONICC + 0x02,
        IONICC_OUT_OF_BUFFERS = (int)IonFacility.IONICC + 0x03,
        IONICC_DEST_UNKNOWN = (int)IonFacility.IONICC + 0x04,
        IONICC_DEST_QUEUE_FULL = (int)IonFacility.IONICC + 0x05,
        IONICC_CONNECTION_LOST = (int)IonFacility.IONICC + 0x06,
        IONICC_WOULD_BLOCK = (int)IonFacility.IONICC + 0x07,
        IONICC_PARTIAL_SEND = (int)IonFacility.IONICC + 0x08,
        IONICC_NOT_CONNECTED = (int)IonFacility.IONICC + 0x09,

        IONSYSTEMSERVICE_CPU_ALREADY_PRESENT = (int)IonFacility.IONSYSTEMSERVICE + 0x01,

        IONCOMMSERVICE_ERROR_GENERIC = (int)IonFacility.IONCOMMSERVICE + 0x01,
        IONCOMMSERVICE_DEST_UNKNOWN = (int)IonFacility.IONCOMMSERVICE + 0x02,

        PRODUCTIONTESTS_NO_COMPLETE_MESSAGE = (int)IonFacility.PRODUCTIONTESTS + 0x01,
        PRODUCTIONTESTS_EMPTY_MESSAGE = (int)IonFacility.PRODUCTIONTESTS + 0x02,
        PRODUCTIONTESTS_PARSING_ERROR = (int)IonFacility.PRODUCTIONTESTS + 0x03,
        PRODUCTIONTESTS_PARTIAL = (int)IonFacility.PRODUCTIONTESTS + 0x04,
        PRODUCTIONTESTS_NOT_EXECUTED = (int)IonFacility.PRODUCTIONTESTS + 0x05,
        PRODUCTIONTESTS_INVALID_VERSION = (int)IonFacility.PRODUCTIONTESTS + 0x06,
        PRODUCTIONTESTS_TEST_PARSER_INVALID_CONFIG = (int)IonFacility.PRODUCTIONTESTS + 0x07,

        /// <summary>
        /// Production tests reserve two ranges of 1000 codes. Test errors run from 41000 (40000 +
        /// 1000) to 41999 (plus 999), and parser errors from 42000 to 42999, right after the last
        /// test error.
        /// </summary>
        PRODUCTIONTESTS_TEST_ERROR_CODE_BASE = (int)IonFacility.PRODUCTIONTESTS + 0x03E8,
        PRODUCTIONTESTS_TEST_ERROR_CODE_LAST = PRODUCTIONTESTS_TEST_ERROR_CODE_BASE + 0x03E7,
        PRODUCTIONTESTS_TEST_PARSER_ERROR_CODE_BASE = PRODUCTIONTESTS_TEST_ERROR_CODE_LAST + 0x01,
        PRODUCTIONTESTS_TEST_PARSER_ERROR_CODE_LAST = PRODUCTIONTESTS_TEST_PARSER_ERROR_CODE_BASE + 0x03E7,

        /// <summary>
        /// Other spellings the callers use for the general codes above.
        /// </summary>
        Fine = IONGENERAL_SUCCESS,
        /// <summary>
        /// These share values with the codes above, so Enum.ToString may print either name, and a
        /// switch cannot have case labels for both a name and its alias.
        /// </summary>
        Success = IONGENERAL_SUCCESS,
        SUCCESS = IONGENERAL_SUCCESS,
        OK = IONGENERAL_SUCCESS,
        NO_ERROR = IONGENERAL_SUCCESS,
        Error = IONGENERAL_FAILED,
        ERROR = IONGENERAL_FAILED,
        Fail = IONGENERAL_FAILED,
        Failure = IONGENERAL_FAILED,
        GENERIC_FAILURE = IONGENERAL_FAILED,
        InvalidParam = IONGENERAL_INVALID_PARAM,
        InvalidValue = IONGENERAL_INVALID_PARAM,
        Timeout = IONGENERAL_TIMEOUT,
        TIMEOUT = IONGENERAL_TIMEOUT,
        NotImplemented = IONGENERAL_NOT_SUPPORTED,
        /// <summary>
        /// Property access and addressing errors map to IONGENERAL_DISALLOWED (11) and
        /// IONGENERAL_BAD_VAR (6) instead of a range of their own.
        /// </summary>
        ERROR_PROPERTY_ACCESS = IONGENERAL_DISALLOWED,
        ERROR_PROPERTY_ADDRESSING = IONGENERAL_BAD_VAR,
    }
}
