/*
 * Defines the licence target kinds and a disposable interface for reading licence options as
 * strings.
 */
namespace Ion.Integration
{
    public enum LicenseTarget
    {
        /// <summary>
        /// Explicit zero; the following members take 1 through 4 in order.
        /// </summary>
        NoLicense = 0,
        TVMOnBoard,
        TVMOnBoardTrial,
        AltetixSDK,
        AltetixSDKTrial
    }

    public interface ILicenseManager : System.IDisposable
    {
        string GetLicenseOptions();

        string GetLicenseOption(string id);
    }
}
