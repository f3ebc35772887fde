/*
 * Disposable license manager with a validity flag, option lookup, activation-info export and
 * package install from a compressed file.
 */
using System;

namespace Ion.Common {
    public interface ILicenseManager : IDisposable {
        bool IsValid {
            get;
        }

        string GetLicenseOptions();
        string GetLicenseOption(string id);
        string GetLicensingActivationInfoPackage();
        bool SetLicensingPackage(string compressedFilePath);
    }
}
