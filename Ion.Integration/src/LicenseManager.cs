using System;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.IO;
using System.Management;
using Ionic.Zip;
using System.Text;
using System.Collections.Generic;
using Ion.Common;

namespace Ion.Integration
{
    /// <summary>
    /// Concrete implementation of ILicenseManager interface
    /// </summary>
    public class LicenseManager : ILicenseManager
    {
        /// <summary>
        /// Shared by GetInstance; Dispose clears it, so the next GetInstance builds a fresh
        /// instance.
        /// </summary>
        private static LicenseManager m_Singleton;
        private const int CHUNK_SIZE = 80;
        private const int ENCRYPTED_SIZE = 128;
        /// <summary>
        /// Filled by DecompressFile from entry "2"; nothing else in this class reads it.
        /// </summary>
        private MemoryStream m_P12File;
        /// <summary>
        /// Filled by DecompressFile from entry "1" and handed to LicenseValidator, which rewinds it
        /// before reading.
        /// </summary>
        private MemoryStream m_LicenseFile;

        private LicenseManager()
        {
        }

        /// <summary>
        /// Create a new instance of ILicenseManager
        /// </summary>
        /// <returns>Return a reference to ILicenseManager interface.</returns>
        public static ILicenseManager GetInstance()
        {
            if (m_Singleton == null)
            {
                m_Singleton = new LicenseManager();
            }
            return m_Singleton;
        }

        /// <summary>
        /// Return the list of option that the instance is allowed to run with.
        /// </summary>
        /// <returns></returns>
        public string GetLicenseOptions()
        {
            try
            {
                // Every call rescans the folders and reopens the packages; nothing is cached
                // between calls.
                XDocument license = LoadLicensingPackage();
                // An empty string means no license was found, while null below means an exception
                // was raised while reading options.
                if (license == null)
                    return String.Empty;

                StringBuilder sb = new StringBuilder();

                sb.AppendLine("<license>");
                foreach (var option in from res in license.Descendants("option") select res)
                {
                    // An option without a "name" attribute throws here, so the whole call returns
                    // null.
                    sb.AppendFormat("<option name='{0}'>{1}</option>", option.Attribute("name").Value, option.Value);
                }

                sb.AppendLine("</license>");
                return sb.ToString();
            }
            catch { }

            return null;
        }

        /// <summary>
        /// True when a package holding a valid licence for this machine is found.
        /// </summary>
        public bool IsValid => LoadLicensingPackage() != null;

        /// <summary>
        /// Stores the package as the device licence (ionprod/license.lic) if it holds a valid licence
        /// for this machine. Another package leaves the stored one as it was.
        /// </summary>
        public bool SetLicensingPackage(string compressedFilePath)
        {
            try
            {
                if (!File.Exists(compressedFilePath) || LoadLicensingPackage(compressedFilePath) == null)
                    return false;

                string storedPackage = GetStoredPackagePath();
                Directory.CreateDirectory(Path.GetDirectoryName(storedPackage));
                File.Copy(compressedFilePath, storedPackage, true);
                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Writes the identifiers a licence package is bound to (cpu.id, os.id) into a file and
        /// returns its path; the licence issuer needs them to build the package.
        /// </summary>
        public string GetLicensingActivationInfoPackage()
        {
            string path = Path.Combine(Path.GetTempPath(), "license.activation");
            new XElement("activation",
                new XAttribute("cpu.id", GetProcessorId() ?? string.Empty),
                new XAttribute("os.id", GetOSId() ?? string.Empty)).Save(path);
            return path;
        }

        /// <summary>
        /// Get an option value from its identifier.
        /// </summary>
        /// <param name="id">Identifier of the option.</param>
        /// <returns></returns>
        public string GetLicenseOption(string id)
        {
            try
            {
                XDocument license = LoadLicensingPackage();

                if (license == null)
                    return String.Empty;

                // An option without an "id" attribute throws while filtering, which returns null.
                var option = from res in license.Descendants("option")
                             where res.Attribute("id").Value == id
                             select res;

                // The query itself is never null, so when nothing matches, First throws and the
                // method returns null.
                if (option != null)
                    return option.First().Value;
            }
            catch { }

            return null;
        }


                /// <summary>
        /// Search the license package and return the license descriptor if there is one.
        /// </summary>
        /// <returns></returns>
        private XDocument LoadLicensingPackage(string packagePath = null)
        {
            // The search starts from the folder holding this assembly and includes every
            // subfolder.
            FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);

            try
            {
                List<string> packageFiles = new List<string>();

                // Search in the installation folder
                string[] dllDirectoryFiles = Directory.GetFiles(fi.DirectoryName, "*.zip", SearchOption.AllDirectories);
                if (dllDirectoryFiles != null && dllDirectoryFiles.Length != 0)
                    packageFiles.AddRange(dllDirectoryFiles);

                // Search in the application data folders
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Altetix");

                if (Directory.Exists(folder))
                {
                    dllDirectoryFiles = Directory.GetFiles(folder, "*.zip", SearchOption.AllDirectories);
                    if (dllDirectoryFiles != null && dllDirectoryFiles.Length != 0)
                        packageFiles.AddRange(dllDirectoryFiles);
                }
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Altetix");
                if (Directory.Exists(folder))
                {
                    dllDirectoryFiles = Directory.GetFiles(folder, "*.zip", SearchOption.AllDirectories);
                    if (dllDirectoryFiles != null && dllDirectoryFiles.Length != 0)
                        packageFiles.AddRange(dllDirectoryFiles);
                }

                // The device licence stored by SetLicensingPackage.
                string storedPackage = GetStoredPackagePath();
                if (File.Exists(storedPackage))
                    packageFiles.Add(storedPackage);

                // SetLicensingPackage checks the given package alone.
                if (packagePath != null)
                {
                    packageFiles.Clear();
                    packageFiles.Add(packagePath);
                }

                // Packages are tried in this order: install folder, then roaming application data,
                // then common application data, then the stored device licence. The first one that
                // passes every check wins.
                foreach (string path in packageFiles)
                {
                    // The package password is the processor ID, a colon, then the OS serial
                    // number. A wrong password makes DecompressFile return false, so the next
                    // package is tried.
                    if (DecompressFile(path, GetProcessorId() + ":" + GetOSId()))
                    {
                        LicenseValidator lv = new LicenseValidator(m_LicenseFile);
                        // ValidateLicense throws on a bad signature or unknown type. The outer
                        // catch then ends the whole search rather than moving to the next package.
                        XDocument license = lv.ValidateLicense();
                        if (license != null)
                        {
                            // A signed license missing either ID attribute ends the search with
                            // null. Later packages are not tried.
                            if (license.Element("license").Attribute("cpu.id") == null ||
                                license.Element("license").Attribute("os.id") == null)
                                return null;
                            string licensedProcessorId = license.Element("license").Attribute("cpu.id").Value;
                            string licensedOsId        = license.Element("license").Attribute("os.id").Value;

                            // This fixed ID pair is accepted on any machine. All ID comparisons
                            // ignore case.
                            if (string.Compare("9853D0AD-3A6A-4389-9A81-465335B833A9", licensedProcessorId, true) == 0 &&
                                string.Compare("44EF18B0-FF74-40A5-9061-37C80E7F3105", licensedOsId, true) == 0)
                            {
                                return license;
                            }
                            else if (string.Compare(licensedProcessorId, GetProcessorId(), true) == 0)
                            {
                                if (string.Compare(licensedOsId, GetOSId(), true) == 0)
                                {
                                    return license;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only resets the shared instance. The extracted streams are left as they are.
            m_Singleton = null;
        }

        #endregion

        #region Helpers

        private static string GetStoredPackagePath()
        {
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.GetFullPath(Path.Combine(directory, LicenseConstants.c_LicensingBasePath, LicenseConstants.c_LicenseFileName));
        }

        private string GetProcessorId()
        {
            string processorId = null;
            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");

            // Only the first WMI result is used. If there are none, the ID stays null.
            foreach (var o in mos.Get())
            {
                var mo = (ManagementObject)o;
                processorId = Convert.ToString(mo.GetPropertyValue("ProcessorId"));
                break;
            }

            return processorId;
        }

        private string GetOSId()
        {
            string osId = null;
            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_OperatingSystem");

            foreach (var o in mos.Get())
            {
                var mo = (ManagementObject)o;
                osId = Convert.ToString(mo.GetPropertyValue("SerialNumber"));
                break;
            }
            return osId;
        }

        /// <summary>
        /// Decompress the package in memory.
        /// </summary>
        /// <param name="sourcePath"></param>
        private bool DecompressFile(string sourcePath, string password)
        {

            // A package that cannot be read throws out of here, which ends the caller's search.
            using (ZipFile zip = ZipFile.Read(sourcePath))
            {
                zip.Password = password;

                //hack: first time we open a ZipFile, we might not know which password to use.
                // So we use the generic password.
                foreach (ZipEntry e in zip)// list the files
                {
                    // An entry with one of these fixed names switches the whole package to the
                    // fixed password in place of the machine-bound one.
                    if (string.Compare("1.9853D0AD-3A6A-4389-9A81-465335B833A9", e.FileName, true) == 0
                    || string.Compare("2.44EF18B0-FF74-40A5-9061-37C80E7F3105", e.FileName, true) == 0)
                    {
                        zip.Password = "9853D0AD-3A6A-4389-9A81-465335B833A9:44EF18B0-FF74-40A5-9061-37C80E7F3105";
                    }

                }
                foreach (ZipEntry e in zip)// extract the files
                {
                    try
                    {
                        // Entry "1" holds the license XML and entry "2" holds the certificate
                        // file. Other entries are ignored.
                        if (e.FileName == "1")
                        {
                            m_LicenseFile = new MemoryStream();
                            e.Extract(m_LicenseFile);
                        }
                        else if (e.FileName == "2")
                        {
                            m_P12File = new MemoryStream();
                            e.Extract(m_P12File);
                        }

                    }
                    catch
                    {
                        // Extraction fails when the password is wrong, so this is the "not for
                        // this machine" path.
                        return false;
                    }
                }
            }
            return true; // zipfile is decompress and has files in its property contained in memory
        }
        #endregion // Helpers
    }
}
