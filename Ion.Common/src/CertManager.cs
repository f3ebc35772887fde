/*
 * Keeps one process-wide certificate manager that picks the TLS server certificate from two
 * sources: production .p12 files under the licensing directory, sorted by key size into two lists,
 * and user certificates held by a separate manager. GetInstance builds the single instance under a
 * lock and loads the production files. Initialize then starts a foreground thread that checks
 * every physical MAC address against the smaller-key certificates, and it clears both lists on a
 * mismatch. When that validation finishes, or a user certificate changes, the manager asks the
 * user side for an acceptable web server certificate if the production one fails policy, then
 * raises its own event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Ion.Common
{
    /// <summary>
    /// Public members hand their work to the two stores. Construction and teardown are paired: the
    /// constructor subscribes to both store events and Dispose unsubscribes from them.
    /// </summary>
    public sealed class CertManager : ICertManager, IDisposable
    {
        /// <summary>
        /// Raised after production validation completes and after each user certificate change, in
        /// both cases after EnsureAcceptableWebServerCertificate has run. In the production case it
        /// fires on the validation thread.
        /// </summary>
        public event CertificateStateChangedHandler OnCertificateStateChanged;

        /// <summary>
        /// Guards both creating and clearing s_Singleton. Dispose takes the same lock, so it clears
        /// the field only while the field still refers to the disposed object.
        /// </summary>
        private static readonly object s_SingletonSyncRoot = new object();
        private static CertManager s_Singleton;

        private readonly ProductionCertificateStore m_ProductionCertificates = new ProductionCertificateStore();
        private readonly UserCertificateManager m_UserCertificates = new UserCertificateManager();
        private readonly CertificateValidationPolicy m_ValidationPolicy = new CertificateValidationPolicy();
        /// <summary>
        /// Makes Initialize run once per instance. The flag is set before any work, so later calls
        /// return at once even if the first one threw.
        /// </summary>
        private bool m_HasInitializationStarted;

        private CertManager()
        {
            m_ProductionCertificates.ValidationCompleted += OnProductionCertificatesValidated;
            m_UserCertificates.CertificateStateChanged += OnUserCertificateStateChanged;
        }

        /// <summary>
        /// If construction or Load throws, the failure is logged and null is returned. Because
        /// s_Singleton stays null, the next call tries again.
        /// </summary>
        public static ICertManager GetInstance()
        {
            lock (s_SingletonSyncRoot)
            {
                if (s_Singleton == null)
                {
                    try
                    {
                        var instance = new CertManager();
                        instance.m_ProductionCertificates.Load();
                        // The field is assigned only after Load succeeds, so no caller ever
                        // receives a half-loaded instance.
                        s_Singleton = instance;
                    }
                    catch (Exception)
                    {
                        CertificateNativeMethods.ServiceManagerLogCritical("Unable to initialize certificate manager.");
                    }
                }

                return s_Singleton;
            }
        }

        public static IUserCertificateManager GetUserCertificateManager()
        {
            // Returns null when GetInstance could not build the manager.
            return (GetInstance() as CertManager)?.m_UserCertificates;
        }

        #region Certificate Manager

        public bool IsCertificateManagerValid => m_ProductionCertificates.IsValid;

        /// <summary>
        /// An acceptable active user certificate wins. Otherwise the first V2 production
        /// certificate is used, then the first V1 one, else null.
        /// </summary>
        public X509Certificate2 ServerCertificate => m_UserCertificates.GetAcceptableActiveWebServerCertificate() ?? m_ProductionCertificates.GetServerCertificate();

        public bool HasUnusableActiveUserWebServerCertificate => m_UserCertificates.HasUnusableActiveWebServerCertificate();

        public void Configure(string certificateStorePath, string deviceSerialNumber, IDictionary<CertificateRole, string> roleDirectories, CertificateSubject webServerCertificateSubject)
        {
            m_UserCertificates.Configure(certificateStorePath, deviceSerialNumber, roleDirectories, webServerCertificateSubject);
        }

        public void Initialize(List<string> bootMacs)
        {
            if (m_HasInitializationStarted) return;
            m_HasInitializationStarted = true;

            try
            {
                // The result is discarded and only the call's effect matters. A failure is logged
                // so that production validation below still starts.
                m_UserCertificates.GetAcceptableActiveWebServerCertificate();
            }
            catch (Exception exception)
            {
                CertificateNativeMethods.ServiceManagerLogCritical($"Unable to restore the active web server certificate at boot: {exception.Message}");
            }

            // Returns at once because validation runs on its own thread. IsCertificateManagerValid
            // may still be false when Initialize returns, and the installation below runs
            // alongside validation.
            m_ProductionCertificates.BeginValidation(bootMacs);
            m_UserCertificates.InstallStoredMilestoneSslCertificates();
        }

        public byte[] GetCertificateFromMac(string mac) => m_ProductionCertificates.GetCertificateFromMac(mac);

        public void Dispose()
        {
            lock (s_SingletonSyncRoot)
            {
                // A newer instance created after this one is left in place.
                if (ReferenceEquals(s_Singleton, this)) s_Singleton = null;
                m_ProductionCertificates.ValidationCompleted -= OnProductionCertificatesValidated;
                m_UserCertificates.CertificateStateChanged -= OnUserCertificateStateChanged;
                // Signals the validation loop to stop, waits up to 500 ms for it and empties the
                // production lists.
                m_ProductionCertificates.Dispose();
            }
        }

        private void OnProductionCertificatesValidated()
        {
            EnsureAcceptableWebServerCertificate();
            OnCertificateStateChanged?.Invoke();
        }

        private void OnUserCertificateStateChanged()
        {
            EnsureAcceptableWebServerCertificate();
            OnCertificateStateChanged?.Invoke();
        }

        private void EnsureAcceptableWebServerCertificate()
        {
            // The user side is asked for a certificate only when the production certificate fails
            // the policy. After a failed validation has cleared both lists, the value handed to
            // the policy is null.
            if (!m_ValidationPolicy.IsAcceptableWebServerCertificate(m_ProductionCertificates.GetServerCertificate(), out _))
                m_UserCertificates.EnsureAcceptableUserWebServerCertificate();
        }

        #endregion
    }

    /// <summary>
    /// Holds production TLS certificates sorted by key size: V1 for keys of 1024 bits or fewer, V2
    /// above that. Only V1 certificates take part in MAC validation.
    /// </summary>
    internal sealed class ProductionCertificateStore : IDisposable
    {
        private const string P12_WILDCARD = "*.p12";

        private readonly List<X509Certificate2> m_V1Certificates = new List<X509Certificate2>();
        private readonly List<X509Certificate2> m_V2Certificates = new List<X509Certificate2>();
        /// <summary>
        /// Set by Dispose to end the validation retry loop, and reset when a new validation starts.
        /// </summary>
        private readonly ManualResetEvent m_ValidationStopped = new ManualResetEvent(false);
        private Thread m_ValidationThread;

        public event Action ValidationCompleted;
        private const int V1_MAXIMUM_KEY_SIZE = 1024;

        /// <summary>
        /// Stays false until the validation thread sets it. In emulator mode it is set to true
        /// without any checks.
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Each file except the CPU file is first opened with the default password, and a key of 1
        /// to 1024 bits puts it in V1. Otherwise it is retried with the V2 password and kept only
        /// if its key exceeds 1024 bits. Example: a 2048-bit file that opens with the default
        /// password fails the first test and lands in V2 only if it also opens with the V2
        /// password. Files failing both tests are skipped silently.
        /// </summary>
        public void Load()
        {
            // The bundled root is installed before any certificate is loaded, so later chain
            // builds can find it. The emulator skips this step.
            if (!InternalConfigurationSettings.GetInstance().IsEmulator) InstallAltetixRootCertificate();
            foreach (string filepath in Directory.GetFiles(LicenseConstants.c_LicensingBasePath, P12_WILDCARD))
            {
                if (string.Equals(Path.GetFileName(filepath), LicenseConstants.c_CpuP12FileName)) continue;

                int v1KeySize = GetKeySize(filepath, CertificatePasswords.Default);
                if (v1KeySize > 0 && v1KeySize <= V1_MAXIMUM_KEY_SIZE)
                {
                    m_V1Certificates.Add(CertificateFileStore.LoadTlsCertificate(filepath, CertificatePasswords.Default));
                }
                else if (GetKeySize(filepath, CertificatePasswords.ProductionV2) > V1_MAXIMUM_KEY_SIZE)
                {
                    m_V2Certificates.Add(CertificateFileStore.LoadTlsCertificate(filepath, CertificatePasswords.ProductionV2));
                }
            }
        }

        public void BeginValidation(List<string> bootMacs)
        {
            m_ValidationStopped.Reset();
            // Not a background thread, so the process stays alive until validation ends. bootMacs
            // reaches Validate as the thread parameter.
            m_ValidationThread = new Thread(Validate) { IsBackground = false };
            m_ValidationThread.Start(bootMacs);
        }

        /// <summary>
        /// V2 is preferred. Returns null when both lists are empty, for example after a failed
        /// validation or after Dispose.
        /// </summary>
        public X509Certificate2 GetServerCertificate()
        {
            if (m_V2Certificates.Count > 0) return m_V2Certificates[0];
            return m_V1Certificates.Count > 0 ? m_V1Certificates[0] : null;
        }

        /// <summary>
        /// Reads the directory afresh rather than the loaded lists and opens each file with the
        /// default password only. Files that throw are logged and skipped. The first file whose
        /// subject simple name equals mac exactly (case-sensitive) has its raw bytes returned, and
        /// no match gives an empty array.
        /// </summary>
        public byte[] GetCertificateFromMac(string mac)
        {
            foreach (string filepath in Directory.GetFiles(LicenseConstants.c_LicensingBasePath, P12_WILDCARD))
            {
                try
                {
                    var cert = new X509Certificate2(filepath, CertificatePasswords.Default);
                    if (cert.GetNameInfo(X509NameType.SimpleName, false).Equals(mac)) return File.ReadAllBytes(filepath);
                }
                catch (Exception exception)
                {
                    Console.WriteLine("Error loading certificate {0}: {1}", filepath, exception);
                }
            }

            return new byte[0];
        }

        public void Dispose()
        {
            var thread = m_ValidationThread;
            if (thread != null)
            {
                m_ValidationStopped.Set();
                // If the thread is still running after 500 ms it is left running, and only the
                // reference is dropped.
                thread.Join(500);
                m_ValidationThread = null;
            }

            m_V1Certificates.Clear();
            m_V2Certificates.Clear();
        }

        /// <summary>
        /// After an exception the pass is retried every 250 ms until Dispose sets the stop event;
        /// any other outcome ends the loop after one pass. ValidationCompleted fires once per
        /// finished pass, including the no-MAC case, which leaves IsValid unchanged.
        /// </summary>
        private void Validate(object parameter)
        {
            if (InternalConfigurationSettings.GetInstance().IsEmulator)
            {
                Console.WriteLine("CertManager is in emulation mode");
                IsValid = true;
                ValidationCompleted?.Invoke();
                return;
            }

            var bootMacs = (List<string>)parameter;
            do
            {
                try
                {
                    List<string> macs = GetPhysicalMacAddresses();
                    // Boot MACs are used only when no qualifying physical adapter is found.
                    if (macs.Count == 0 && bootMacs != null) macs.AddRange(bootMacs);
                    if (macs.Count == 0)
                    {
                        m_V1Certificates.Clear();
                        m_V2Certificates.Clear();
                        ValidationCompleted?.Invoke();
                        break;
                    }

                    // All requires each MAC to match some V1 certificate, so one unmatched MAC
                    // makes the whole store invalid. All stops at the first failure, so only that
                    // MAC is logged.
                    IsValid = macs.All(macAddress =>
                    {
                        bool matches = m_V1Certificates.Any(certificate => MatchesMac(macAddress, certificate));
                        if (!matches) CertificateNativeMethods.ServiceManagerLogCritical($"Cert not found for Mac: {macAddress}");
                        return matches;
                    });

                    if (!IsValid)
                    {
                        m_V1Certificates.Clear();
                        // After clearing, GetServerCertificate returns null.
                        m_V2Certificates.Clear();
                    }

                    ValidationCompleted?.Invoke();
                }
                catch (Exception exception)
                {
                    CertificateNativeMethods.ServiceManagerLogCritical($"Cert exception: {exception}");
                    // continue jumps to the while condition, so the loop waits 250 ms and then
                    // retries unless it has been stopped.
                    continue;
                }

                break;
            }
            while (!m_ValidationStopped.WaitOne(250, true));

            // Clearing the reference lets a later Dispose skip the join.
            m_ValidationThread = null;
        }

        /// <summary>
        /// USB adapters found through WMI are left out. The remaining Ethernet and Wi-Fi adapters
        /// with 6-byte addresses are returned once each as upper-case hex joined by colons, e.g.
        /// bytes 00 1A 2B 3C 4D 5E give 00:1A:2B:3C:4D:5E.
        /// </summary>
        private static List<string> GetPhysicalMacAddresses()
        {
            var macs = new List<string>();
            var usbMacs = new List<string>();

            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE PNPDeviceID LIKE '%USB%'"))
                {
                    foreach (ManagementBaseObject item in searcher.Get().Cast<ManagementBaseObject>())
                        usbMacs.Add(Convert.ToString(item["MacAddress"]).ToUpper());
                }
            }
            catch (NotImplementedException)
            {
                // Mono on Linux has no WMI; USB adapters are then not told apart.
            }

            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211)
                    continue;
                if (IsExcludedInterface(networkInterface.Description)) continue;

                byte[] bytes = networkInterface.GetPhysicalAddress().GetAddressBytes();
                if (bytes.Length != 6) continue;
                string mac = string.Join(":", bytes.Select(value => value.ToString("X2")));
                if (!macs.Contains(mac) && !usbMacs.Contains(mac)) macs.Add(mac);
            }

            return macs;
        }

        /// <summary>
        /// Tests only the adapter description, and every test is case-sensitive. p2p0 and wlan1
        /// must match exactly; the other names match by substring or prefix.
        /// </summary>
        private static bool IsExcludedInterface(string description) =>
            description.Contains("Bluetooth") || description.Contains("Virtual") ||
            description.StartsWith("dummy") || description.StartsWith("gretap") ||
            description.StartsWith("erspan") || description == "p2p0" || description == "wlan1";

        /// <summary>
        /// Any load failure, including a wrong password, yields 0, which Load treats as no match.
        /// </summary>
        private static int GetKeySize(string path, string password)
        {
            try
            {
                var certificate = new X509Certificate2(path, password, X509KeyStorageFlags.Exportable);
                return certificate.PublicKey.Key.KeySize;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Rejects a certificate whose chain is partial. Otherwise its MAC, upper-cased, goes to
        /// the native check together with the system MAC, the issuer, the serial number, the
        /// thumbprint and the root thumbprint bytes, and the native result decides the match.
        /// </summary>
        private static bool MatchesMac(string macAddress, X509Certificate2 certificate)
        {
            X509Chain chain = X509Chain.Create();
            chain.Build(certificate);
            if (chain.ChainStatus.Any(status => status.Status == X509ChainStatusFlags.PartialChain))
            {
                Console.WriteLine("Partial Certificate chain");
                return false;
            }

            // Takes the text after the first '='. For example, subject CN=ab:cd:ef:01:23:45 gives
            // ab:cd:ef:01:23:45, which becomes AB:CD:EF:01:23:45 once upper-cased below.
            string mac = certificate.Subject.Split('=')[1];
            // The last chain element is the root, and its hex thumbprint is turned into raw bytes.
            byte[] rootThumbprint = GetBytesFromHexString(chain.ChainElements[chain.ChainElements.Count - 1].Certificate.Thumbprint);
            return CertificateNativeMethods.ServiceManagerInitialize2(
                mac.ToUpper(), macAddress, certificate.IssuerName.Name, certificate.SerialNumber,
                certificate.Thumbprint, rootThumbprint, rootThumbprint.Length);
        }

        /// <summary>
        /// Reads two hex characters per byte, e.g. "0AFF" gives 0x0A, 0xFF. An odd trailing
        /// character is ignored because Length / 2 rounds down.
        /// </summary>
        private static byte[] GetBytesFromHexString(string hexString)
        {
            byte[] bytes = new byte[hexString.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hexString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            return bytes;
        }

        /// <summary>
        /// Adds the bundled root to the machine Root store unless a certificate with the expected
        /// serial number, and an issuer containing the expected common name compared without case,
        /// is already there.
        /// </summary>
        private static void InstallAltetixRootCertificate()
        {
            // Without the bundled root nothing is installed, and production certificates that
            // chain only to it fail validation.
            byte[] altetixRoot = Resources.altetix;
            if (altetixRoot == null)
            {
                Console.WriteLine("The root certificate is not bundled");
                return;
            }

            var rootStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            try
            {
                rootStore.Open(OpenFlags.ReadWrite);
                const string ALTETIX_ROOT_SERIAL_NUMBER = "58FDBB211FCEB0459FEE3AB1E4D7680D";
                // With validOnly set to true, Find returns only certificates that pass validation,
                // so an expired or untrusted copy does not stop a new add.
                X509Certificate2Collection certificates = rootStore.Certificates.Find(
                    X509FindType.FindBySerialNumber, ALTETIX_ROOT_SERIAL_NUMBER, true);
                if (!certificates.Cast<X509Certificate2>().Any(certificate =>
                        certificate.IssuerName.Name.IndexOf("CN=ALTETIX", 0,
                            StringComparison.InvariantCultureIgnoreCase) >= 0))
                {
                    rootStore.Add(new X509Certificate2(altetixRoot));
                }
            }
            finally
            {
                // Close runs even when Open or Add throws. The exception still reaches Load, and
                // from there GetInstance logs it.
                rootStore.Close();
            }
        }
    }
}
