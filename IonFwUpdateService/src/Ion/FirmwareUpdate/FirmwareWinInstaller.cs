/*
 * Installs a firmware package from an archive and tracks progress across runs in a two-byte
 * progress file. Install reads the current step and retry count from that file. It then opens,
 * checks and extracts the archive through the base class, runs the extracted update.install script
 * as a .bat, and writes the next step back over the same two bytes. ProcessFirmwareCompatibility
 * and InstallFile override base-class hooks: InstallFile copies plain files under BasePath and
 * unpacks .tgz partition images with InstallPartitionImage. Before it runs, the script is
 * rewritten as ASCII when its byte order mark shows another encoding.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using tar_cs;
using System.Diagnostics;
using System.IO.Compression;
using System.Threading;
using IonFwUpdateService;
namespace Ion.FirmwareUpdate
{
    /// <summary>
    /// Class to verify and install the firmware package
    /// </summary>
    public class FirmwareWinInstaller : BaseFirmwareArchive
    {
        #region Constants and variables

        /// <summary>
        /// The firmware installation steps by the order of the process.
        /// </summary>
        public enum FirmwareInstallStep
        {
            /// <summary>
            /// These numbers are stored as single bytes in the progress file, so they must stay
            /// below 256 and keep their values for existing progress files to read back correctly.
            /// </summary>
            Idle = 0,
            ValidateFirmware = 1,
            InstallFirmware = 2,
            TestStability = 3,
            Unavailable = 4,
            InstallSlavesFirmware = 5,

        };

        /// <summary>
        /// Every other path here is built from BasePath, and InstallFile joins each relative
        /// install path to it.
        /// </summary>
        public const string BasePath = @"C:\IonDevice\";
        public const string FwPrivateStore = BasePath + @"iondata\applicationdata\FD5F48BE-D7B4-4f8e-BE72-460B70154363";

        public const string BaseFwUpdatePath = BasePath + @"ionfwupd\";
        public const string FwUpdateStorePath = BaseFwUpdatePath + @"firmwarefiles\";
        public const string FwUpdateTempPath = BaseFwUpdatePath + @"fwupdate\";

        /// <summary>
        /// The file holds two bytes: byte 0 is a FirmwareInstallStep value and byte 1 is the retry
        /// count.
        /// </summary>
        public const string ProgressFileName = "update.progress";
        /// <summary>
        /// The archive holds the script under this name without an extension; InstallFile adds a
        /// .bat copy, and Install runs that copy from FwUpdateTempPath.
        /// </summary>
        public const string InstallScriptName = "update.install";

        /// <summary>
        /// ConvertFileToAscii uses this as a count of characters, not bytes, for its read buffer.
        /// </summary>
        public const int BufferSize = 65536;

        const string RSA_VERIFICATION_KEY = "<RSAKeyValue><Modulus>4GdauEZLuvL7GDDCXnur5bWGLwRRnOUSuMbCXLT6pUF14QjEuGRJonO+L4m5VSu0cZuDB5ANGqzo6WFHYGPaFwiVR5t3smqpaNQlrPxrWP6oWg6r/LWCwrc8sQl1UOORtuKkdRm1PvCQp+M/rjubW4bO3LO+zZlHrBVXLVz2sj8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        const string ECDSA_P256_VERIFICATION_KEY_BLOB = "BHOuYig3DQCOWtTS9ePj1Xolf8M7NknQvmAYmyBz+Rxr+tsrugx+Or2Gr64x5ina9rXP+DSFxL69jlM3aGAgsco=";

        /// <summary>
        /// Install loads this from the progress file, and ProcessFirmwareCompatibility checks it
        /// first.
        /// </summary>
        private FirmwareInstallStep m_InstallationStep = FirmwareInstallStep.Idle;
        private uint m_RetryCount = 0;

        private readonly Logger m_Logger;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of the class
        /// </summary>
        public FirmwareWinInstaller(Logger logger)
        {
            this.m_Logger = logger;
            // Stores the two embedded public keys in the inherited RsaKey and EcdsaKey members.
            RsaKey = RSA_VERIFICATION_KEY;
            EcdsaKey = ECDSA_P256_VERIFICATION_KEY_BLOB;
        }

        #endregion

        #region Public Functions

        //..............................................................
        /// <summary>
        /// Install the firmware from the specified path. This function
        /// verifies if the firmware archive is valid.
        /// If valid then it installs the firmware.
        /// </summary>
        public bool Install(string archivePath)
        {
            bool success = false;

            m_Logger.Log("Start installing the firmware");
            FileStream fileStream = null;
            try
            {
                // Read the needed info. about the installation state
                fileStream = new FileStream(Path.Combine(FwUpdateTempPath, ProgressFileName), FileMode.Open);
                this.m_InstallationStep = (FirmwareInstallStep)fileStream.ReadByte();
                this.m_RetryCount = (uint)fileStream.ReadByte();
                this.m_Logger.Log(String.Format("Installation step: {0}, Retry count: {1}", m_InstallationStep.ToString(), m_RetryCount));
                // Counts 0 through 5 go on. Each failed run stores the count plus one, so after
                // the sixth failure the file holds 6, and every later call blocks here in a sleep
                // loop and never returns.
                if (m_RetryCount > 5)
                {
                    // Too many retries while doing the installation,
                    // Nothing else we can do.
                    this.m_Logger.Log("Too many retries, nothing else we can do, loop forever.");
                    while (true)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // Rewinding makes the later WriteByte calls overwrite bytes 0 and 1 in place
                // instead of appending at byte 2 after the two reads.
                fileStream.Seek(0, SeekOrigin.Begin);
                // Opening, the compatibility check and extraction must all pass for success to
                // become true. Close runs in every case before the script step.
                if (this.Open(archivePath))
                {
                    if (this.IsFirmwareCompatible)
                    {
                        this.m_Logger.Log("The firmware is compatible, Extract the firmware");
                        if (this.ExtractFirmware(FwUpdateTempPath, true))
                        {
                            this.m_Logger.Log("The firmware is extracted.");
                            success = true;
                        }
                    }
                }
                // Close the firmware file
                this.Close();
                // If OK, call update.install.bat to do the installation
                if (success)
                {
                    try
                    {
                        // This relies on the .bat copy that InstallFile makes of the extracted
                        // update.install.
                        var file = Path.Combine(FwUpdateTempPath, InstallScriptName + ".bat");
                        // Output file for the results
                        var OutputFile = file + ".results";

                        // A script saved as UTF-8 or UTF-16 with a byte order mark is rewritten as
                        // ASCII before the command processor runs it.
                        Encoding fileEncoding = GetFileEncoding(file);
                        if (fileEncoding != Encoding.ASCII)
                        {
                            ConvertFileToAscii(fileEncoding, file);
                        }

                        this.m_Logger.Log("Run the installation script: " + file);

                        // The redirection text is passed as arguments to the batch file. The
                        // results file is logged as ASCII and deleted only if it exists once the
                        // process ends. If Process.Start returns null, no exit code is checked and
                        // success keeps its value.
                        using (Process p = Process.Start(file, "> " + OutputFile+" 2>&1"))
                        {
                            if(null != p)
                            { 
                                p.WaitForExit();
                                // Only exit code 0 counts as success; any other code leads to the
                                // retry branch below.
                                success = (p.ExitCode == 0);
                                this.m_Logger.Log ("Exit code from the installation script: " + p.ExitCode);
                                if (File.Exists(OutputFile))
                                {
                                    using (FileStream reader = File.Open(OutputFile, FileMode.Open, System.IO.FileAccess.Read))
                                    {
                                        byte[] buffer = new byte[reader.Length];
                                        reader.Read(buffer, 0, buffer.Length);
                                        this.m_Logger.Log(Encoding.ASCII.GetString(buffer, 0, buffer.Length));
                                    }

                                    File.Delete(OutputFile);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        this.m_Logger.Log("Exception when running the installation script");
                        this.m_Logger.Log(e.Message + " : " + e.ToString());
                        success = false;
                    }
                }
                // Update the status - mark the update as successfull or not
                if (success)
                {
                    // Mark the update as successful and advance the installation step
                    this.m_Logger.Log("Installation is successful. Set the next step to InstallSlavesFirmware");
                    // On success the next step is InstallSlavesFirmware and the retry count resets
                    // to 0.
                    fileStream.WriteByte((byte)FirmwareInstallStep.InstallSlavesFirmware);
                    fileStream.WriteByte(0);
                }
                else
                {
                    // Mark the update as failed
                    this.m_Logger.Log("Installation failed. Set the next step to InstallFirmware");
                    // Increase the retry count
                    m_RetryCount++;
                    // Example: a file holding InstallFirmware with count 2 becomes InstallFirmware
                    // with count 3.
                    fileStream.WriteByte((byte)FirmwareInstallStep.InstallFirmware);
                    fileStream.WriteByte((byte)m_RetryCount);
                }
                fileStream.Close();
            }
            catch (Exception ex)
            {
                this.m_Logger.Log("Exception during the firmware update installation");
                this.m_Logger.Log(ex.ToString());
                success = false;
                // The stream position is unknown at this point, so it is rewound before writing.
                // This path stores m_RetryCount plus one without changing the field, and any error
                // while writing is ignored so the method still returns false.
                if (fileStream != null)
                {
                    try
                    {
                        // Mark the update as failed and increase the retry count
                        fileStream.Seek(0, SeekOrigin.Begin);
                        fileStream.WriteByte((byte)FirmwareInstallStep.InstallFirmware);
                        fileStream.WriteByte((byte)(m_RetryCount + 1));
                    }
                    catch { }
                }
            }
            finally
            {
                // Closing again after the earlier Close in the try block has no effect.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                m_Logger.Log("Finish to install the firmware");
            }

            return success;
        }

        //..............................................................
        /// <summary>
        /// Verify that the firmware can be installed on the system
        /// </summary>
        protected override bool ProcessFirmwareCompatibility()
        {
            bool compatible = false;
            try
            {
                // The result is true only when the step is InstallFirmware, either as loaded into
                // m_InstallationStep or as the first byte of the progress file. Any other step, a
                // missing file or any exception gives false.
                if (this.m_InstallationStep == FirmwareInstallStep.InstallFirmware)
                {
                    compatible = true;
                }
                else
                {
                    String progressFilePath = Path.Combine(FwUpdateTempPath, ProgressFileName);
                    if (File.Exists(progressFilePath))
                    {
                        FileStream fileStream = new FileStream(progressFilePath, FileMode.Open);
                        if ((FirmwareInstallStep)fileStream.ReadByte() == FirmwareInstallStep.InstallFirmware)
                        {
                            compatible = true;
                        }
                        fileStream.Close();
                    }
                }
            }
            catch { }
            return compatible;
        }

        protected override bool InstallFile(string filePath, string installPath)
        {
            this.m_Logger.Log("Start installing the firmware file: " + filePath);
            // Add base path to the installation path
            installPath = Path.Combine(BasePath, installPath);
            // The script is matched by the name of the extracted file, while the branches below
            // test the extension of installPath. These string comparisons are case-sensitive, so
            // ".TGZ" falls through to the plain copy.
            if (Path.GetFileName(filePath) == InstallScriptName)
            {
                // Add .bat for the install script
                File.Copy(filePath, filePath+".bat", true);
            }
            else if (Path.GetExtension(installPath) == ".iof")
            {
                // Skip slave firmware images (*.iof)
                this.m_Logger.Log("Skipping slave firmware file: " + filePath);
            }
            else if (Path.GetExtension(installPath) == ".tgz")
            {
                // Parition image - extract it
                string partitionName = Path.GetFileNameWithoutExtension(installPath);
                // Remove prefix
                partitionName = partitionName.Replace("nand-", "");
                // Remove any revision string, like "nand-jan22.2021.tgz":
                // there is a "." which means we want to cut out that part
                if (partitionName.IndexOf('.') != -1)
                {
                    partitionName = partitionName.Substring(0, partitionName.IndexOf('.')); ;
                }
                // Partition images are unpacked into a folder under FwUpdateTempPath rather than
                // installPath, and any earlier folder of that name is erased first.
                InstallPartitionImage(filePath, Path.Combine(FwUpdateTempPath, partitionName), true);
            }
            else
            {
                // The parent folder is created when needed, and the copy overwrites any existing
                // file.
                string parentPath = Path.GetDirectoryName(installPath);
                if (!Directory.Exists(parentPath))
                {
                    Directory.CreateDirectory(parentPath);
                }
                File.Copy(filePath, installPath, true);
            }
            this.m_Logger.Log("Finished to install the firmware files");
            // The method always returns true, so failures reach the caller only as exceptions from
            // the copy or extraction calls.
            return true;
        }

        /// <summary>
        /// Decompresses the gzip stream, walks the tar entries one by one, and writes each entry
        /// under installPath.
        /// </summary>
        public void InstallPartitionImage(string partitionFilePath, string installPath, bool eraseExisting)
        {
            this.m_Logger.Log("Start installing the partition image file: " + partitionFilePath);
            FileStream tarStream = new FileStream(partitionFilePath, FileMode.Open);
            Stream inStream = new System.IO.Compression.GZipStream(tarStream, CompressionMode.Decompress);

            TarReader reader = new TarReader(inStream);

            if (eraseExisting)
            {
                if (Directory.Exists(installPath))
                {
                    Directory.Delete(installPath, true);
                }
            }

            // With eraseExisting the folder starts empty; without it, entries are added to
            // whatever is already there.
            Directory.CreateDirectory(installPath);

            while (reader.MoveNext(false))
            {
                String fullpath = Path.Combine(installPath, reader.FileInfo.FileName);
                // An entry whose name resolves outside installPath, such as "..\x", stops the
                // extraction. Both streams are closed before the throw, and files already written
                // stay on disk.
                if (!IsInsideDirectory(installPath, fullpath))
                {
                    inStream.Close();
                    tarStream.Close();
                    throw new IOException("Partition image entry lies outside the install folder: " + reader.FileInfo.FileName);
                }
                // Tar directory entries end with a separator and become folders rather than files.
                if (fullpath.EndsWith("\\") || fullpath.EndsWith("/"))
                {
                    Directory.CreateDirectory(fullpath);
                }
                else
                {
                    // CreateNew throws if the file already exists, so a name that appears twice in
                    // the archive, or an existing file when nothing was erased, ends the
                    // extraction.
                    using (Stream outStream = new FileStream(fullpath, FileMode.CreateNew))
                    {
                        reader.Read(outStream);
                    }
                }
            }
            inStream.Close();
            tarStream.Close();
            this.m_Logger.Log("Finished to install the partition image files");
        }

        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            // Both paths are made absolute and stripped of trailing separators before an ordinal,
            // case-insensitive compare. Example: root C:\a\b accepts C:\a\b and C:\a\b\c but
            // rejects C:\a\bc, because a prefix match must be followed by a separator.
            string root = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(full, root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        private Encoding GetFileEncoding(string filePath)
        {
            // ASCII is returned when no known byte order mark is found or the file cannot be read.
            Encoding fileEncoding = Encoding.ASCII;

            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(filePath, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

                if (fileStream.CanSeek)
                {
                    byte[] bom = new byte[4];
                    // A file shorter than four bytes leaves the unread slots zero. It can still
                    // match the two-byte marks, but not the four-byte one.
                    fileStream.Read(bom, 0, 4);

                    // Analyze the byte order mark
                    // Start with UTF
                    if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
                    {
                        fileEncoding = Encoding.UTF8;
                    }
                    else if (bom[0] == 0xff && bom[1] == 0xfe || // UTF-16LE
                             bom[0] == 0xfe && bom[1] == 0xff || // UTF-16BE
                             bom[0] == 0x00 && bom[1] == 0x00 && bom[2] == 0xfe && bom[3] == 0xff) // UTF-32BE
                    {
                        fileEncoding = Encoding.Unicode;
                    }
                    else
                    {
                        fileEncoding = Encoding.ASCII;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return fileEncoding;
        }

        /// <summary>
        /// Sends the base class's messages to the same logger as the rest of the installer.
        /// </summary>
        protected override void LogMessage(string message)
        {
            m_Logger.Log(message);
        }

        /// <summary>
        /// Copies the file to a ".1" backup, reads the backup with the given encoding, rewrites the
        /// original as ASCII, then deletes the backup. The ASCII encoder writes '?' for any
        /// character outside ASCII. Errors are swallowed, which can leave the backup behind and the
        /// original partly rewritten; Install then runs whatever file is there.
        /// </summary>
        private void ConvertFileToAscii(Encoding sourceEncoding, string filePath)
        {
            try
            {
                // Create a backup file
                File.Copy(filePath, filePath + ".1", true);

                // This StreamReader overload also consumes a byte order mark at the start, so the
                // mark is not carried into the ASCII output.
                using (TextReader reader = new StreamReader(new FileStream(filePath + ".1", FileMode.Open), sourceEncoding))
                {
                    using (TextWriter writer = new StreamWriter(new FileStream(filePath, FileMode.Create), Encoding.ASCII))
                    {
                        char[] buffer = new char[BufferSize];
                        int size;
                        while ((size = reader.Read(buffer, 0, BufferSize)) > 0)
                        {
                            writer.Write(buffer, 0, size);
                        }
                    }
                }

                File.Delete(filePath + ".1");
            }
            catch
            {
            }
        }

        #endregion
    }


}
