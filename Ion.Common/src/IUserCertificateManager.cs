/*
 * Manages user-installed certificates. It generates a signing request, adds certificates for a
 * role from a path and file name, removes one by thumbprint and role, and picks the web-server
 * certificate by thumbprint. It also lists certificates or their files per role, resolves a file
 * path, and returns the private-certificate password and the asset-signing certificate.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Ion.Common {
    public interface IUserCertificateManager {
        int MaxCertificateCount { get; }
        string CertificateSigningRequestPath { get; }

        string GenerateCertificateSigningRequest(string serialNumber, CertificateSubject subject, string password);
        bool AddCertificate(string path, string filename, string password, CertificateRole role);
        bool AddWifiRootCertificate(string path, string filename);
        bool AddMilestoneSslCertificate(string path, string filename);
        bool RemoveCertificate(string thumbprint, CertificateRole role);
        bool AssignWebServerCertificate(string thumbprint);
        List<CertificateInfo> GetCertificates();
        List<string> GetCertificateFiles(CertificateRole role);
        string GetCertificateFilePath(CertificateRole role, string filename);
        string GetPrivateCertificatePassword();
        X509Certificate2 GetAssetSigningCert();
    }
}
