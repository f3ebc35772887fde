/*
 * License kinds with fixed values 0 to 4; NoLicense is the zero default.
 */
namespace Ion.Common {
    public enum LicenseTarget {
        NoLicense = 0,
        TVMOnBoard = 1,
        TVMOnBoardTrial = 2,
        AltetixSDK = 3,
        AltetixSDKTrial = 4
    }
}
