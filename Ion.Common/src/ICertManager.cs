/*
 * Defines a disposable certificate manager. Configure supplies the store path, device serial
 * number, per-role directories and web-server subject, and Initialize takes the boot MAC
 * addresses. Callers can read the server certificate and validity flags, fetch certificate bytes
 * by MAC, and subscribe to state changes.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Ion.Common {
    public interface ICertManager : IDisposable {
        event CertificateStateChangedHandler OnCertificateStateChanged;

        X509Certificate2 ServerCertificate {
            get;
        }

        bool IsCertificateManagerValid {
            get;
        }

        bool HasUnusableActiveUserWebServerCertificate {
            get;
        }

        byte[] GetCertificateFromMac(string mac);

        void Configure(string certificateStorePath, string deviceSerialNumber, IDictionary<CertificateRole, string> roleDirectories, CertificateSubject webServerCertificateSubject);
        void Initialize(List<string> bootMacs);
    }
}
