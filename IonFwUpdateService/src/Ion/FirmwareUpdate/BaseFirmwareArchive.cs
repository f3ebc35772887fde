/*
 * Builds, reads, verifies and extracts firmware update archives: a zero-padded 65536-byte XML
 * header slot followed by the firmware files' bytes back to back, each stored raw or
 * gzip-compressed. To build one, callers fill the version, compatibility and file list through the
 * properties and AddFirmwareFile, then call Create, which writes and signs the file data first and
 * then writes the signed header into the slot. To consume one, Open reads, schema-checks and
 * signature-checks the header; ExtractFirmware or ExtractFile then inflate entries and verify each
 * file's signature. State lives in one header struct plus one open stream, and failures queue
 * FwErrorInfo items read through NextError.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;

namespace Ion.FirmwareUpdate
{
    /// <summary>
    /// Implements the main class for managing Ion update archives.
    /// To unpack/validate/install an Ion update archive, instance of the class first need to call the Open method.
    /// </summary>
    public class BaseFirmwareArchive
    {
        /// <summary>
        /// Contains information relative to error encountered/issued by the the validation/install process.
        /// </summary>
        public class FwSupplementInfo
        {
            /// <summary>
            /// The code of one supplementary detail attached to an FwErrorInfo; it reuses the same
            /// result-code enum as the main error.
            /// </summary>
            public FirmwareInstallCode Code { get; }
            public string Value { get; }

            public FwSupplementInfo(FirmwareInstallCode code, string value)
            {
                Code = code;
                Value = value;
            }
        }

        /// <summary>
        /// Contains information relative to error encountered/issued by the the validation/install process.
        /// </summary>
        public class FwErrorInfo
        {
            /// <summary>
            /// Grows only through WithSupplement and is exposed read-only through CodeSupplements,
            /// so callers can read the list but not edit it.
            /// </summary>
            readonly List<FwSupplementInfo> m_CodeSupplements = new List<FwSupplementInfo>();

            public FwErrorInfo(FirmwareInstallCode InCode, string InErrorMessage)
            {
                Code = InCode;
                ErrorMessage = InErrorMessage;
            }

            public FirmwareInstallCode Code { get; }
            public IReadOnlyList<FwSupplementInfo> CodeSupplements => m_CodeSupplements;
            public string ErrorMessage { get; }

            /// <summary>
            /// Returns the same instance so supplements can be chained onto a freshly built error,
            /// for example new FwErrorInfo(c, m).WithSupplement(a, x).WithSupplement(b, y).
            /// </summary>
            public FwErrorInfo WithSupplement(FirmwareInstallCode code, string value)
            {
                m_CodeSupplements.Add(new FwSupplementInfo(code, value));
                return this;
            }

            /// <summary>
            /// Puts the code and message on the first line and, only when supplements exist, adds
            /// an indented block; an error with one supplement gives three lines: "Code: message",
            /// "  Supplements:" and "    SupCode: value".
            /// </summary>
            public override string ToString()
            {
                var result = $"{Code}: {ErrorMessage}";
                if (CodeSupplements != null && CodeSupplements.Count > 0)
                {
                    result += "\n  Supplements:";
                    foreach (var s in CodeSupplements)
                    {
                        result += $"\n    {s.Code}: {s.Value}";
                    }
                }
                return result;
            }
        }

        #region Fields

        /// <summary>
        /// Stream over the archive being built or read: Create opens the temporary file for
        /// writing, Open opens the archive read-only with read sharing, and extraction seeks in it
        /// by each entry's ArchiveOffset.
        /// </summary>
        FileStream m_ArchiveFile;
        string m_ArchivePath;                  // Is archive open?
        FirmwareArchiveHeader m_ArchiveHeader;

        #endregion

        #region Constants and Types

        /// <summary>
        /// Written into every new header and used to build the embedded XSD resource name, so a
        /// schema resource for this version number must be embedded.
        /// </summary>
        const uint FWARCHIVE_FORMAT_VERSION = 5;
        /// <summary>
        /// Archives whose header version is at or above this value are checked with SHA-256 and
        /// ECDSA; lower versions fall back to SHA-1 and RSA.
        /// </summary>
        const uint FWARCHIVE_FORMAT_SHA256_MIN_VERSION = 5;      // First format version using SHA-256
        /// <summary>
        /// Size of the reserved header slot at the start of every archive; file data starts at this
        /// offset, and the XML header must be shorter so at least one zero byte follows it as a
        /// terminator.
        /// </summary>
        const uint FWARCHIVE_HEADER_MAX_SIZE = 65536;
        /// <summary>
        /// Byte length of a P-256 private scalar; with the 65-byte public point below it sets the
        /// two accepted lengths of the decoded EcdsaKey: 97 bytes for private plus public, 65 bytes
        /// for public only.
        /// </summary>
        const int ECDSA_P256_COORDINATE_SIZE = 32;
        /// <summary>
        /// An uncompressed P-256 public point: one format byte followed by two 32-byte coordinates.
        /// </summary>
        const int ECDSA_P256_PUBLIC_POINT_SIZE = 65;

        /// <summary>
        /// Win32 error codes compared against the low 16 bits of an exception's HRESULT by
        /// IsFileLocked.
        /// </summary>
        const int ERROR_SHARING_VIOLATION = 32;
        const int ERROR_LOCK_VIOLATION = 33;

        // RegEx validators
        readonly Regex m_RegExVersionFormat = new Regex(@"^([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])$", RegexOptions.Compiled);

        /// <summary>
        /// Store writes the bytes as they are, Compress always gzips, and Best gzips only when the
        /// gzip output is strictly smaller than the source.
        /// </summary>
        public enum FileStorageMethod
        {
            Store = 0,
            Compress = 1,
            Best = 2
        }

        /// <summary>
        /// Everything serialized into the XML header; being a struct held in a field, it is updated
        /// in place through m_ArchiveHeader rather than passed around by value.
        /// </summary>
        struct FirmwareArchiveHeader
        {
            public uint ArchiveFormatVersion;
            public string OriginalArchiveName;
            public DateTime CreationDateTime;
            public string FirmwareVersion; // x.x.x.x
            public FirmwareCompatibility Compatibility;
            public List<FirmwareFileEntry> FileManifest;
            public string ArchiveSignature;
        }

        /// <summary>
        /// Contains result codes...
        /// </summary>
        public enum FirmwareInstallCode
        {
            // Negative codes can be thrown by the ValidationEventArgs (and install process)
            AlreadyInProgress = -1,
            MissingFirmware = -2,
            ServiceNotReady = -3,

            // Validation error codes
            ValidationFailed = -200,

            ValidationXmlWarning = -201,
            ValidationXmlError = -202,
            ValidationFileLengthInvalid = -203,
            ValidationFileDamaged = -204,
            ValidationSignatureError = -205,
            ValidationArchivePathError = -206,
            ValidationArchiveAlreadyOpen = -207,
            ValidationArchiveWriteHeaderError = -208,
            ValidationArchiveAddFileError = -209,
            ValidationArchiveCreationError = -210,
            ValidationArchiveOpenError = -211,
            ValidationArchiveNotOpen = -212,
            ValidationFwExtractError = -213,
            ValidationFwDescReadError = -214,
            ValidationFwSignatureError = -215,

            ValidationBoardNameError = -216,
            ValidationBoardNameSupport = -217,
            ValidationBoardNameCurrent = -218,
            ValidationBoardVersionError = -219,
            ValidationBoardVersionMin = -220,
            ValidationBoardVersionMax = -221,
            ValidationBoardVersionCurrent = -222,

            ValidationFwVersionError = -223,
            ValidationFwVersionMin = -224,
            ValidationFwVersionMax = -225,
            ValidationFwVersionNew = -226,

            ValidationFwValidationError = -227,

            ValidationImageVersionError = -228,
            ValidationImageVersionMin = -229,
            ValidationImageVersionMax = -230,
            ValidationImageVersionCurrent = -231,
            ValidationFwVersionCurrent = -232,

            ValidationNetFrameworkVersionError = -233,
            ValidationNetFrameworkVersionMin = -234,
            ValidationNetFrameworkVersionCurrent = -235,

            ValidationProductVersionError = -236,
            ValidationProductVersionMin = -237,
            ValidationProductVersionMax = -238,
            ValidationProductVersionCurrent = -239,

            /// <summary>
            /// Install-stage failures -300, -400 and -600 mirror the progress codes 300, 400 and
            /// 600 of the same stage.
            /// </summary>
            FileCopyFailed = -300,
            StabilityTestFailed = -400,
            SlaveInstallFailed = -600,
            LoggedUsersFailed = -700,

            // Progress information codes
            ResumeUpdate = 0,
            UpdateSuccess = 1,
            UploadComplete = 100,
            ValidationStarted = 200,
            ValidationCompatibilityPassed = 201,
            ValidationRequirementPassed = 202,
            ValidationComplete = 203,
            FirmwareInfo = 210,
            FirmwareInfoVersion = 211,
            FirmwareInfoOriginalName = 212,
            FileCopyStarted = 300,
            FileCopyComplete = 301,
            StabilityTestStarted = 400,
            StabilityTestComplete = 401,
            SlaveInstallStarted = 600,
            SlaveInstallComplete = 601,
        }

        #endregion

        #region Properties

        /// <summary>
        /// To create a valid archive,
        /// 1- Populate both compability and file lists
        /// 2- Let the validation process add the archive signature
        /// </summary>
        public bool IsValid { get; set; } = false;

        /// <summary>
        /// Static so callers can report the format this class writes without creating an instance.
        /// </summary>
        public static uint FormatVersion => FWARCHIVE_FORMAT_VERSION;

        public string OriginalName => m_ArchiveHeader.OriginalArchiveName;

        public DateTime CreationDataTime => m_ArchiveHeader.CreationDateTime;

        public string FirmwareVersion
        {
            get => m_ArchiveHeader.FirmwareVersion;
            set
            {
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid firmware version format.");
                }
                m_ArchiveHeader.FirmwareVersion = value;
            }
        }

        #region feed with compatibility info info "IsFirmwareCompatible"

        public string CompatibleFirmwareMinVersion
        {
            get => m_ArchiveHeader.Compatibility.MinFirmwareVersion;
            set
            {
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid minimum firmware version format.");
                }
                m_ArchiveHeader.Compatibility.MinFirmwareVersion = value;
            }
        }

        public string CompatibleFirmwareMaxVersion
        {
            get => m_ArchiveHeader.Compatibility.MaxFirmwareVersion;
            set
            {
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid maximum firmware version format.");
                }
                m_ArchiveHeader.Compatibility.MaxFirmwareVersion = value;
            }
        }

        public string CompatibleProductName
        {
            get => m_ArchiveHeader.Compatibility.ProductName;
            set => m_ArchiveHeader.Compatibility.ProductName = value;
        }

        public string CompatibleProductMinVersion
        {
            get => m_ArchiveHeader.Compatibility.MinProductVersion;
            set
            {
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid minimum product version format.");
                }
                m_ArchiveHeader.Compatibility.MinProductVersion = value;
            }
        }

        public string CompatibleProductMaxVersion
        {
            get => m_ArchiveHeader.Compatibility.MaxProductVersion;
            set
            {
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid maximum product version format.");
                }
                m_ArchiveHeader.Compatibility.MaxProductVersion = value;
            }
        }

        /// <summary>
        /// The single-board properties all read and write the first entry of CompatibleBoard, which
        /// is also the board written into the top-level BoardName fields of the header; getters
        /// return an empty string while the list is empty.
        /// </summary>
        public string CompatibleBoardName
        {
            get
            {
                string value = string.Empty;
                if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 0)
                {
                    value = m_ArchiveHeader.Compatibility.CompatibleBoard[0].BoardName;
                }
                return value;
            }
            set
            {
                // Creates the first board on demand so the name, min and max setters can be called
                // in any order.
                FirmwareCompatibilityBoardInfo BoardFw = null;
                if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 0)
                {
                    BoardFw =  m_ArchiveHeader.Compatibility.CompatibleBoard[0];
                }
                else
                {
                    BoardFw = new FirmwareCompatibilityBoardInfo();
                    m_ArchiveHeader.Compatibility.CompatibleBoard.Add(BoardFw);
                }
                BoardFw.BoardName = value;
            }
        }

        public string CompatibleBoardMinVersion
        {
            get
            {
                string value = string.Empty;
                if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 0)
                {
                    value = m_ArchiveHeader.Compatibility.CompatibleBoard[0].MinBoardVersion;
                }
                return value;
            }
            set
            {
                FirmwareCompatibilityBoardInfo BoardFw = null;
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid minimum board version format.");
                }

                if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 0)
                {
                    BoardFw = m_ArchiveHeader.Compatibility.CompatibleBoard[0];
                }
                else
                {
                    BoardFw = new FirmwareCompatibilityBoardInfo();
                    m_ArchiveHeader.Compatibility.CompatibleBoard.Add(BoardFw);
                }
                BoardFw.MinBoardVersion = value;
            }
        }

        public string CompatibleBoardMaxVersion
        {
            get
            {
                string value = string.Empty;
                if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 0)
                {
                    value = m_ArchiveHeader.Compatibility.CompatibleBoard[0].MaxBoardVersion;
                }
                return value;
            }
            set
            {
                FirmwareCompatibilityBoardInfo BoardFw = null;
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid maximum board version format.");
                }

                if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 0)
                {
                    BoardFw = m_ArchiveHeader.Compatibility.CompatibleBoard[0];
                }
                else
                {
                    BoardFw = new FirmwareCompatibilityBoardInfo();
                    m_ArchiveHeader.Compatibility.CompatibleBoard.Add(BoardFw);
                }
                BoardFw.MaxBoardVersion = value;
            }
        }

        /// <summary>
        /// Exposes the live list, so derived classes see every board including the first, and
        /// changes made through it go into the next written header.
        /// </summary>
        protected List<FirmwareCompatibilityBoardInfo> CompatibleBoards => m_ArchiveHeader.Compatibility.CompatibleBoard;

        public string CompatibleMinNetFrameworkVersion
        {
            get => m_ArchiveHeader.Compatibility.MinNetFrameworkVersion;
            set
            {
                if (!m_RegExVersionFormat.IsMatch(value))
                {
                    throw new FwArchiveException("Invalid minimum .NET Framework version format.");
                }
                m_ArchiveHeader.Compatibility.MinNetFrameworkVersion = value;
            }
        }

        /// <summary>
        /// Live list of free-form name/value pairs written as Other elements; duplicates are kept
        /// in insertion order.
        /// </summary>
        protected List<Tuple<string, string>> OtherCompatibility => m_ArchiveHeader.Compatibility.OtherCompatibilityInfo;

        #endregion

        /// <summary>
        /// After Open this counts entries read from the header; while building it counts entries
        /// added so far.
        /// </summary>
        public uint FirmwareFileCount => (uint)m_ArchiveHeader.FileManifest.Count;

        // Other settings
        public string RsaKey { get; set; } = string.Empty;
        /// <summary>
        /// Base64 key material for the SHA-256 scheme: 97 bytes (private scalar then public point)
        /// to sign while creating, or 65 bytes (public point) to verify; CreateEcdsa rejects other
        /// lengths. RsaKey above is the XML key string used only for lower format versions.
        /// </summary>
        public string EcdsaKey { get; set; } = string.Empty;

        /// <summary>
        /// Returns a copy of the manifest as an array of structs, so changing it does not affect
        /// the archive.
        /// </summary>
        public FirmwareFileEntry[] FirmwareManifest => m_ArchiveHeader.FileManifest.ToArray();

        /// <summary>
        /// Set by Open from ProcessFirmwareCompatibility and cleared by ResetArchiveInfo;
        /// ExtractFirmware refuses to extract while it is false.
        /// </summary>
        public bool IsFirmwareCompatible => m_CompatibleFirmware;

        #endregion

        #region Constructor, Destructor

        /// <summary>
        /// Starts from the same empty header state that Close restores.
        /// </summary>
        public BaseFirmwareArchive()
        {
            ResetArchiveInfo();
        }

        #endregion

        #region Archive Methods

        /// <summary>
        /// Creates an update archive.
        /// </summary>
        /// <param name="filePath">Full path to update archive.</param>
        /// <returns>True if archive created. False if error occured.</returns>
        public bool Create(String filePath)
        {
            bool ReturnStatus = false;

            // Checked before the open-state test; both failures are reported through the error
            // queue rather than thrown.
            if (filePath == null)
            {
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchivePathError, "Invalid or missing destination archive path."));
                return false;
            }

            // m_ArchivePath doubles as the open flag, and Create leaves it set on return, so
            // another Create or Open on this instance fails until Close resets it.
            if (m_ArchivePath != null)
            {
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchiveAlreadyOpen, "Archive is already open."));
                return false;
            }

            // Store new working path, necessary to open files.
            if (File.Exists(filePath))
            {
                // The target is deleted up front and again just before the final rename.
                File.Delete(filePath);
            }

            // Only the file name goes into the header; the creation time taken here is later
            // written with second precision, which is also the precision the header signature
            // covers.
            m_ArchivePath = Path.GetDirectoryName(filePath);
            m_ArchiveHeader.OriginalArchiveName = Path.GetFileName(filePath);
            m_ArchiveHeader.CreationDateTime = DateTime.Now;

            // Create archive, and add files. This open the existing version of the archive.
            try
            {
                // Open file and skip header. It is written later.
                m_ArchiveFile = new FileStream(filePath + ".tmp", FileMode.Create);
                // Extending the new file fills the header slot with zero bytes, which later act as
                // the end marker ReadArchiveDescription looks for.
                m_ArchiveFile.SetLength(FWARCHIVE_HEADER_MAX_SIZE);
                // File data is appended from offset 65536 onward, matching the starting DataOffset
                // in CompressFirmwareFiles.
                m_ArchiveFile.Seek(FWARCHIVE_HEADER_MAX_SIZE, SeekOrigin.Begin);

                // Write archive ...
                if (CompressFirmwareFiles())
                {
                    // The header can only be written after the files, because it records each
                    // file's size, offset and signature computed while writing them.
                    if (WriteArchiveDescription())
                    {
                        ReturnStatus = true;
                    }
                    else
                    {
                        m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchiveWriteHeaderError, "Error while writing the archive header."));
                    }
                }
                else
                    m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchiveAddFileError, "Error while adding files to the archive."));


                // The temporary file is renamed onto the target even when the header step reported
                // failure; only the return value and the error queue tell the caller.
                m_ArchiveFile.Close();
                m_ArchiveFile = null;

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                File.Move(filePath + ".tmp", filePath);
            }
            catch (Exception)
            {
                // Any exception, including a signing failure from missing or short key material,
                // lands here: the stream is closed, the temporary file removed and Create returns
                // false.
                m_ArchiveFile?.Close(); m_ArchiveFile = null;
                IsValid = false;
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchiveCreationError, "An error occured while creating the archive."));
                File.Delete(filePath + ".tmp");
            }

            return ReturnStatus;
        }

        /// <summary>
        /// Open an existing update archive.
        /// </summary>
        /// <param name="filePath">Full path to update archive.</param>
        /// <returns>True if archive is open. False if error occured.</returns>
        public bool Open(string filePath)
        {
            bool ReturnStatus = false;

            // Fails while a previous Create or Open is still active on this instance.
            if (m_ArchivePath != null)
            {
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchiveAlreadyOpen, "Archive is already open."));
                return false;
            }

            // Store new working path
            m_ArchivePath = Path.GetDirectoryName(filePath);
            try
            {
                // A missing file only logs and returns false, with no entry added to the error
                // queue.
                if (!File.Exists(filePath))
                {
                    LogMessage("Archive file: " + filePath + " doesn't exist");
                    return false;
                }
                // Open the existing version of the archive.
                m_ArchiveFile = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);

                // Reading also schema-validates the header and checks its signature; compatibility
                // is evaluated only when that passes.
                if (ReadArchiveDescription())
                {
                    // The virtual compatibility check runs once here, and its result gates every
                    // later ExtractFirmware call.
                    m_CompatibleFirmware = ProcessFirmwareCompatibility();

                    ReturnStatus = true;
                }
            }
            catch (Exception ex)
            {
                m_ArchiveFile?.Close(); m_ArchiveFile = null;
                IsValid = false;
                // Locked files get a short log line and other failures log the full exception;
                // both add the same open error to the queue.
                if (IsFileLocked(ex))
                {
                    LogMessage("Opening Archive failed : File is locked by another process");
                }
                else
                {
                    LogMessage("Opening Archive failed : " + ex.ToString());
                }
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchiveOpenError, "An error occured while opening the archive."));
            }

            return ReturnStatus;
        }

        /// <summary>
        /// Extract the firmware files to the file system.
        /// </summary>
        /// <param name="basePath">Root folder for the extracted files.</param>
        /// <returns>True if all files have been successfully extracted.</returns>
        /// <remarks>The firmware files are install in subfolders defined by the archive created.</remarks>
        public bool ExtractFirmware(string basePath)
        {
            // Extracts without calling InstallFile for each file.
            return ExtractFirmware(basePath, false);
        }

        /// <summary>
        /// Extract the firmware files to the file system.
        /// </summary>
        /// <param name="basePath">Root folder for the extracted files.</param>
        /// <returns>True if all files have been successfully extracted.</returns>
        /// <remarks>The firmware files are install in subfolders defined by the archive created.</remarks>
        public bool ExtractFirmware(string basePath, bool installFiles)
        {
            bool ReturnStatus = false;
            if (m_ArchivePath == null)
            {
                LogMessage("Archive is not open.");
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationArchiveNotOpen, "Archive is not open."));
                return false;
            }

            try
            {
                // An incompatible archive returns false without adding anything to the error
                // queue, only a log line.
                if (m_CompatibleFirmware)
                {
                    LogMessage("ExtractFirmware - The Firmware is compatible.");
                    if (UncompressFirmwareFiles(basePath, installFiles))
                    {
                        ReturnStatus = true;
                    }
                }
                else
                {
                    LogMessage("ExtractFirmware - The Firmware is NOT compatible.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from extraction, such as damaged data or a wrong length, become a
                // false return, with an extract error queued after any errors already added while
                // inflating.
                LogMessage("An error occured while extracting the firmware : " + ex.StackTrace);
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFwExtractError, "An error occured while extracting the firmware."));
            }

            return ReturnStatus;
        }

        /// <summary>
        /// Extract a given file from the archive.
        /// </summary>
        /// <param name="stream">Destination stream for the extracted file.</param>
        /// <param name="filename">Filename to be extracted.</param>
        public bool ExtractFile(Stream stream, string filename)
        {
            // The name is matched against the install path stored in the header, because
            // ReadFileManifest copies that path into FilePath; the stream must be seekable because
            // its signature is checked by rewinding it.
            return UncompressFirmwareFile(stream, filename);
        }

        /// <summary>
        /// Closes the archive, ready to create or open a new archive.
        /// </summary>
        public void Close()
        {
            // Also clears the error queue and the whole header, so errors must be drained through
            // NextError before closing.
            m_ArchiveFile?.Close(); m_ArchiveFile = null;
            ResetArchiveInfo();
        }

        #endregion

        /// <summary>
        /// FilePath is the source file while building and equals InstallPath after reading; a
        /// CompressedSize of zero marks a stored entry. Being a struct, a modified copy must be
        /// written back into the manifest list.
        /// </summary>
        public struct FirmwareFileEntry
        {
            public string FilePath { get; set; }
            public string InstallPath { get; set; }
            public FileStorageMethod StorageMethod { get; set; }
            // For internal use only
            public uint Size { get; set; }
            public uint CompressedSize { get; set; }
            public uint ArchiveOffset { get; set; }
            public string Signature { get; set; }
        }

        /// <summary>
        /// Defaults to Best, letting CompressFirmwareFiles keep whichever form is smaller.
        /// </summary>
        public bool AddFirmwareFile(string filePath, string installPath)
        {
            return AddFirmwareFile(filePath, installPath, FileStorageMethod.Best);
        }

        public bool AddFirmwareFile(string filePath, string installPath, bool compress)
        {
            return AddFirmwareFile(filePath, installPath, compress ? FileStorageMethod.Compress : FileStorageMethod.Store);
        }

        /// <summary>
        /// Entries keep their insertion order, which becomes their order and offsets in the
        /// archive; sizes, offset and signature stay empty until Create fills them.
        /// </summary>
        public bool AddFirmwareFile(string filePath, string installPath, FileStorageMethod method)
        {
            FirmwareFileEntry Entry;
            Entry = new FirmwareFileEntry();

            if (filePath == null || installPath == null)
            {
                return false;
            }

            Entry.FilePath = filePath;
            Entry.InstallPath = installPath;
            Entry.StorageMethod = method;
            Entry.Size = 0;
            Entry.CompressedSize = 0;
            Entry.ArchiveOffset = 0;
            Entry.Signature = "";

            // Removing an earlier entry with the same source path first keeps each source path in
            // the manifest at most once, with the newer install path and storage method winning.
            RemoveFirmwareFile(filePath);

            m_ArchiveHeader.FileManifest.Add(Entry);

            return true;
        }

        /// <summary>
        /// Matches the source path exactly and case-sensitively and removes only the first match;
        /// returning right after Remove means the list is never iterated again after being changed.
        /// </summary>
        public bool RemoveFirmwareFile(string filePath)
        {
            foreach (FirmwareFileEntry Entry in m_ArchiveHeader.FileManifest)
            {
                if (Entry.FilePath == filePath)
                {
                    m_ArchiveHeader.FileManifest.Remove(Entry);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps the first board, the one behind the CompatibleBoard properties, and drops every
        /// additional one.
        /// </summary>
        public void ClearAdditionalBoardCompatibility()
        {
            while (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 1)
            {
                m_ArchiveHeader.Compatibility.CompatibleBoard.RemoveAt(1);
            }
        }

        /// <summary>
        /// Both versions are checked before anything is added, so a bad value leaves the list
        /// unchanged; the board is appended, so with no first board set it becomes the first.
        /// </summary>
        public void AddAdditionalBoardCompatibility(string Board, string MinVer, string MaxVer)
        {
            if (!m_RegExVersionFormat.IsMatch(MinVer))
            {
                throw new FwArchiveException("Invalid version format.");
            }
            if (!m_RegExVersionFormat.IsMatch(MaxVer))
            {
                throw new FwArchiveException("Invalid version format.");
            }

            FirmwareCompatibilityBoardInfo BoardFw = new FirmwareCompatibilityBoardInfo()
            {
                BoardName = Board,
                MinBoardVersion = MinVer,
                MaxBoardVersion = MaxVer
            };
            m_ArchiveHeader.Compatibility.CompatibleBoard.Add(BoardFw);
        }

        /// <summary>
        /// Neither key nor value is checked; each pair becomes an Other element with a Name
        /// attribute.
        /// </summary>
        public void AddOtherCompatibilityInfo(string Key, string Value)
        {
            m_ArchiveHeader.Compatibility.OtherCompatibilityInfo.Add(new Tuple<string, string>(Key, Value));
        }

        /// <summary>
        /// Hook for derived classes; this base version accepts every archive.
        /// </summary>
        protected virtual bool ProcessFirmwareCompatibility()
        {
            return true;
        }

        /// <summary>
        /// Called per file after its signature passed and its .sig file was written, with the
        /// extracted full path and the archive's install path; returning false stops extraction.
        /// </summary>
        protected virtual bool InstallFile(string filePath, string installPath)
        {
            return true;
        }

        #region Private members

        /// <summary>
        /// Errors accumulate across calls in the order they occur and are only removed by NextError
        /// or by ResetArchiveInfo.
        /// </summary>
        protected List<FwErrorInfo> m_LastError = new List<FwErrorInfo>();
        /// <summary>
        /// Dequeues the oldest error and returns null once the queue is empty, so looping until
        /// null drains every queued error.
        /// </summary>
        public FwErrorInfo NextError
        {
            get
            {
                FwErrorInfo p_returnValue = null;
                if (m_LastError.Count > 0)
                {
                    p_returnValue = m_LastError[0];
                    m_LastError.RemoveAt(0);
                }
                return p_returnValue;
            }
        }

        /// <summary>
        /// Firmware compatibility information.
        /// </summary>
        sealed class FirmwareCompatibility
        {
            // settings
            public string MinFirmwareVersion { get; set; }
            public string MaxFirmwareVersion { get; set; }
            public string ProductName { get; set; }
            public string MinProductVersion { get; set; }
            public string MaxProductVersion { get; set; }
            public List<FirmwareCompatibilityBoardInfo> CompatibleBoard { get; set; }
            public string MinNetFrameworkVersion { get; set; }
            public List<Tuple<string, string>> OtherCompatibilityInfo { get; set; }

            /// <summary>
            /// All strings start empty and both lists exist, so writers and the board properties
            /// never meet a null field on a fresh header.
            /// </summary>
            public FirmwareCompatibility()
            {
                MinFirmwareVersion = "";
                MaxFirmwareVersion = "";

                ProductName = "";
                MinProductVersion = "";
                MaxProductVersion = "";
                CompatibleBoard = new List<FirmwareCompatibilityBoardInfo>();
                MinNetFrameworkVersion = "";
                OtherCompatibilityInfo = new List<Tuple<string, string>>();
            }
        }

        /// <summary>
        /// Protected so derived classes can inspect CompatibleBoards; version formats are checked
        /// only by the setters and AddAdditionalBoardCompatibility, not when boards are read from
        /// an archive.
        /// </summary>
        protected class FirmwareCompatibilityBoardInfo
        {
            public string BoardName { get; set; }
            public string MinBoardVersion { get; set; }
            public string MaxBoardVersion { get; set; }
        }

        // Firmware compatibility result
        protected bool m_CompatibleFirmware;

        static bool IsFileLocked(Exception exception)
        {
            // The HRESULT of a Win32 I/O error carries the Win32 code in its low 16 bits; for
            // example 0x80070020 masked with 0xFFFF gives 0x20, which is 32, a sharing violation.
            int errorCode = Marshal.GetHRForException(exception) & 0xFFFF;
            return errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION;
        }

        /// <summary>
        /// Closes any open stream and restores the empty header; the creation time is set to a
        /// fixed value that Create replaces.
        /// </summary>
        void ResetArchiveInfo()
        {
            m_ArchiveFile?.Close(); m_ArchiveFile = null;
            m_ArchivePath = null;

            m_ArchiveHeader.ArchiveFormatVersion = FWARCHIVE_FORMAT_VERSION;
            m_ArchiveHeader.OriginalArchiveName = "";
            m_ArchiveHeader.CreationDateTime = Convert.ToDateTime("2008-08-08T08:08:08.08");
            m_ArchiveHeader.FirmwareVersion = "";   // x.x.x.x Version
            m_ArchiveHeader.Compatibility = new FirmwareCompatibility();
            m_ArchiveHeader.FileManifest = new List<FirmwareFileEntry>();
            m_ArchiveHeader.ArchiveSignature = "";

            IsValid = false;
            m_CompatibleFirmware = false;

            // Clearing errors here means Close and the constructor discard any errors not yet
            // read.
            m_LastError.Clear();
        }

        // A few methods to make the code cleaner...

        void PrepareXsdValidation(out XmlReaderSettings ReaderSettings)
        {
            // The schema is loaded from an embedded resource whose name ends with the format
            // version, so a version change needs a schema resource under the new name.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyName = assembly.GetName().Name;

            // Two resource name prefixes are tried, the second only when the first is not found;
            // the same callback receives schema-loading and document-validation events.
            XmlSchema schema = XmlSchema.Read(assembly.GetManifestResourceStream($"{assemblyName}.SystemService.FirmwareUpdate.FwArchiveSchema_v{FWARCHIVE_FORMAT_VERSION}.xsd") ??
                assembly.GetManifestResourceStream($"{assemblyName}.FirmwareUpdate.FwArchiveSchema_v{FWARCHIVE_FORMAT_VERSION}.xsd"), XmlValidationCallback);

            // No DTD is processed and no external resource is resolved; comments and whitespace
            // are skipped, which ReadArchiveHeader relies on since the writer puts a comment
            // before the root element.
            var readerSettings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Document,
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null,
                ValidationType = ValidationType.Schema,
                IgnoreComments = true,
                IgnoreWhitespace = true
            };

            readerSettings.Schemas.Add(schema);
            // Warnings are reported too, and XmlValidationCallback treats them like errors by
            // clearing IsValid.
            readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            readerSettings.ValidationEventHandler += XmlValidationCallback;

            ReaderSettings = readerSettings;
        }

        /// <summary>
        /// Writes the header into the reserved slot after the file data is in place. The signature
        /// covers the header serialized with an empty ArchiveSignature, a state
        /// ReadArchiveDescription rebuilds before verifying.
        /// </summary>
        bool WriteArchiveDescription()
        {
            // Clearing first makes the signed XML contain an empty ArchiveSignature element, which
            // ReadArchiveDescription reproduces before checking.
            m_ArchiveHeader.ArchiveSignature = "";
            m_ArchiveHeader.ArchiveSignature = CalcHeaderSignature();

            // Save Archive Header as XML to Memory Stream
            XmlWriterSettings XmlWriterSettings = new XmlWriterSettings();
            XmlWriterSettings.Indent = true;

            MemoryStream dataStream = new MemoryStream();
            XmlWriter writer = XmlWriter.Create(dataStream, XmlWriterSettings);

            // Set before validation so the validation callback or a parse exception can clear it.
            IsValid = true;

            writer.WriteComment(" Created with the Ion Firmware Archiver Tool ");
            WriteArchiveHeader(writer);
            writer.Close();

            // Validate Header with Schema
            XmlReaderSettings XmlReaderSettings;

            PrepareXsdValidation(out XmlReaderSettings);

            // Validate Archive Header with the schema
            try
            {
                dataStream.Seek(0, SeekOrigin.Begin);
                XmlReader XmlHeaderData = XmlReader.Create(dataStream, XmlReaderSettings);
                // Reading every node is what drives schema validation; nothing read is kept.
                do { } while (XmlHeaderData.Read());
            }
            catch
            {
                IsValid = false;
            }

            // Check header data length
            if (dataStream.Length >= FWARCHIVE_HEADER_MAX_SIZE)
            {
                // A header filling the whole 65536-byte slot would leave no zero byte to terminate
                // it when read back.
                IsValid = false;
            }

            // Write Header to Archive
            byte[] HeaderData = new byte[dataStream.Length];
            dataStream.Seek(0, SeekOrigin.Begin);
            dataStream.Read(HeaderData, 0, HeaderData.Length);

            // Writes at offset zero over the zero-filled slot reserved by Create; the bytes after
            // the XML stay zero.
            m_ArchiveFile.Seek(0, SeekOrigin.Begin);
            m_ArchiveFile.Write(HeaderData, 0, HeaderData.Length);

            dataStream.Close();

            return IsValid;
        }

        /// <summary>
        /// Hook for derived classes to route diagnostic text; the base class discards it.
        /// </summary>
        protected virtual void LogMessage(string message)
        {
            //Nothing to do
        }

        // XML Archive Header
        void WriteArchiveHeader(XmlWriter writer)
        {
            // Write XML Header Tag
            writer.WriteStartElement("FirmwareArchive");
            // Write XML Header Body
            writer.WriteElementString("ArchiveHeaderVersion", m_ArchiveHeader.ArchiveFormatVersion.ToString());
            // Only the file name part is written, even if a path was stored.
            writer.WriteElementString("OriginalArchiveName", Path.GetFileName(m_ArchiveHeader.OriginalArchiveName));

            // The sortable "s" format drops fractional seconds, so the signed text is identical
            // when written at creation and when re-serialized after reading.
            writer.WriteElementString("CreationDate", m_ArchiveHeader.CreationDateTime.ToString("s"));
            writer.WriteElementString("FirmwareVersion", m_ArchiveHeader.FirmwareVersion);

            WriteCompatibilityInfo(writer);

            WriteFileManifest(writer);

            writer.WriteElementString("ArchiveSignature", m_ArchiveHeader.ArchiveSignature);

            // Write XML End Tag
            writer.WriteEndElement();
        }

        /// <summary>
        /// Element order must match ReadCompatibilityInfo, which reads by position, and the
        /// embedded schema.
        /// </summary>
        void WriteCompatibilityInfo(XmlWriter writer)
        {
            writer.WriteStartElement("Compatibility");

            writer.WriteElementString("MinFirmwareVersion", m_ArchiveHeader.Compatibility.MinFirmwareVersion);
            writer.WriteElementString("MaxFirmwareVersion", m_ArchiveHeader.Compatibility.MaxFirmwareVersion);

            writer.WriteElementString("ProductName", m_ArchiveHeader.Compatibility.ProductName);
            writer.WriteElementString("MinProductVersion", m_ArchiveHeader.Compatibility.MinProductVersion);
            writer.WriteElementString("MaxProductVersion", m_ArchiveHeader.Compatibility.MaxProductVersion);

            // The first board is always written at top level; when there are no boards, three
            // empty elements keep the reader's three fixed reads in step.
            if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 0)
            {
                writer.WriteElementString("BoardName", m_ArchiveHeader.Compatibility.CompatibleBoard[0].BoardName);
                writer.WriteElementString("MinBoardVersion", m_ArchiveHeader.Compatibility.CompatibleBoard[0].MinBoardVersion);
                writer.WriteElementString("MaxBoardVersion", m_ArchiveHeader.Compatibility.CompatibleBoard[0].MaxBoardVersion);

                if (m_ArchiveHeader.Compatibility.CompatibleBoard.Count > 1)
                {
                    writer.WriteStartElement("Boards");
                    // The loop starts at zero, so the Boards list repeats the first board;
                    // ReadCompatibilityInfo relies on that and replaces the whole list with Boards
                    // when present.
                    for (int i = 0; i < m_ArchiveHeader.Compatibility.CompatibleBoard.Count; ++i)
                    {
                        FirmwareCompatibilityBoardInfo BoardFw = m_ArchiveHeader.Compatibility.CompatibleBoard[i];

                        writer.WriteStartElement("Board");
                        writer.WriteElementString("BoardName", BoardFw.BoardName);
                        writer.WriteElementString("MinBoardVersion", BoardFw.MinBoardVersion);
                        writer.WriteElementString("MaxBoardVersion", BoardFw.MaxBoardVersion);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
            else
            {
                writer.WriteElementString("BoardName", string.Empty);
                writer.WriteElementString("MinBoardVersion", string.Empty);
                writer.WriteElementString("MaxBoardVersion", string.Empty);
            }

            // Omitted when empty; the reader checks the element name before reading it.
            if (!String.IsNullOrEmpty(m_ArchiveHeader.Compatibility.MinNetFrameworkVersion))
            {
                writer.WriteElementString("MinNetFrameworkVersion", m_ArchiveHeader.Compatibility.MinNetFrameworkVersion);
            }

            foreach (var item in m_ArchiveHeader.Compatibility.OtherCompatibilityInfo)
            {
                writer.WriteStartElement("Other");
                writer.WriteAttributeString("Name", item.Item1);

                writer.WriteString(item.Item2);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        void WriteFileManifest(XmlWriter writer)
        {
            // Write XML Header Tag
            writer.WriteStartElement("FileManifest");

            // Write Manifest
            if (m_ArchiveHeader.FileManifest.Count > 0)
            {
                foreach (FirmwareFileEntry Entry in m_ArchiveHeader.FileManifest)
                {
                    writer.WriteStartElement("FirmwareFileEntry");

                    // The install path is written as the file's name in the archive; the source
                    // path used while building is not stored.
                    writer.WriteElementString("FilePathName", Entry.InstallPath);
                    writer.WriteElementString("FileSize", Entry.Size.ToString());
                    writer.WriteElementString("FileCompressedSize", Entry.CompressedSize.ToString());
                    writer.WriteElementString("FileOffset", Entry.ArchiveOffset.ToString());
                    writer.WriteElementString("FileSignature", Entry.Signature);

                    writer.WriteEndElement();
                }
            }
            else
            {
                // An empty manifest writes only a comment, which the reader skips, so
                // ReadFileManifest's loop adds no entries.
                writer.WriteComment(" This archive contains no firmware file. ");
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads the header slot, parses and schema-checks it, then re-serializes the parsed fields
        /// and verifies them against the stored signature. A parse failure still reaches the
        /// signature check, which then covers whatever fields were read.
        /// </summary>
        bool ReadArchiveDescription()
        {
            // Go to start of archive, read header in memory block.
            m_ArchiveFile.Seek(0, SeekOrigin.Begin);
            // Reads a full slot; a shorter archive leaves the rest of the buffer zero.
            byte[] Header = new byte[FWARCHIVE_HEADER_MAX_SIZE];
            m_ArchiveFile.Read(Header, 0, Header.Length);

            int HeaderSize;
            // The XML ends at the first zero byte; for example a 3000-byte header followed by
            // padding gives HeaderSize 3000. With no zero byte all 65536 bytes are parsed.
            for (HeaderSize = 0; HeaderSize < Header.Length; HeaderSize++)
            {
                if (Header[HeaderSize] == 0) break;
            }

            MemoryStream dataStream = new MemoryStream();
            dataStream.Write(Header, 0, HeaderSize);
            dataStream.Seek(0, SeekOrigin.Begin);

            // Validate Header with Schema
            XmlReaderSettings XmlReaderSettings;

            PrepareXsdValidation(out XmlReaderSettings);

            string actualSignature;

            try
            {
                XmlReader XmlHeaderData = XmlReader.Create(dataStream, XmlReaderSettings);

                // Set before parsing so the validation callback can clear it during
                // ReadArchiveHeader.
                IsValid = true;

                ReadArchiveHeader(XmlHeaderData);

                XmlHeaderData.Close();
            }
            catch
            {
                IsValid = false;
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFwDescReadError, "Unable to read the firmware description."));
            }

            // Now compare Actual Header Signature versus Computed Header Signature
            actualSignature = m_ArchiveHeader.ArchiveSignature;
            // Cleared before re-serializing so the regenerated XML matches what
            // CalcHeaderSignature signed at creation.
            m_ArchiveHeader.ArchiveSignature = "";

            if (!CheckHeaderSignature(actualSignature))
            {
                // Format versions below the SHA-256 threshold are verified with the RSA key and,
                // on failure, reported as a deprecated format.
                if (m_ArchiveHeader.ArchiveFormatVersion < FWARCHIVE_FORMAT_SHA256_MIN_VERSION)
                {
                    m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFwSignatureError, "Deprecated firmware format no longer supported."));
                }
                else
                {
                    m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFwSignatureError, "Invalid firmware signature."));
                }
                IsValid = false;
            }

            return IsValid;
        }

        /// <summary>
        /// Reads elements by position, not by name, in exactly the order WriteArchiveHeader writes
        /// them; exceptions from a mismatched layout are caught in ReadArchiveDescription.
        /// </summary>
        bool ReadArchiveHeader(XmlReader reader)
        {
            // The first Read lands on the XML declaration and the second on the root element,
            // which ReadStartElement then consumes.
            reader.Read();	// Discard <xmlheader>
            reader.Read();
            reader.ReadStartElement(); // Discard "FirmwareArchive".

            // Main Archive Info
            m_ArchiveHeader.ArchiveFormatVersion = (uint)reader.ReadElementContentAsInt();       // <ArchiveHeaderVersion>
            m_ArchiveHeader.OriginalArchiveName = reader.ReadElementContentAsString();           // <OriginalArchiveName>
            m_ArchiveHeader.CreationDateTime = reader.ReadElementContentAsDateTime();            // <CreationDate>
            m_ArchiveHeader.FirmwareVersion = reader.ReadElementContentAsString();           // <FirmwareVersion>

            ReadCompatibilityInfo(reader);                                                                                  // <Compatibility>

            ReadFileManifest(reader);                                                                                       // <FileManifest>

            m_ArchiveHeader.ArchiveSignature = reader.ReadElementContentAsString();                                           // <ArchiveSignature>

            reader.ReadEndElement();                                         // Discard ending "FirmwareArchive".

            return IsValid;
        }

        /// <summary>
        /// Returns IsValid unchanged; its effect is filling the compatibility fields.
        /// </summary>
        bool ReadCompatibilityInfo(XmlReader reader)
        {
            reader.ReadStartElement();
            m_ArchiveHeader.Compatibility.MinFirmwareVersion = reader.ReadElementContentAsString();
            m_ArchiveHeader.Compatibility.MaxFirmwareVersion = reader.ReadElementContentAsString();

            m_ArchiveHeader.Compatibility.ProductName = reader.ReadElementContentAsString();
            m_ArchiveHeader.Compatibility.MinProductVersion = reader.ReadElementContentAsString();
            m_ArchiveHeader.Compatibility.MaxProductVersion = reader.ReadElementContentAsString();

            // Keeps compatibility with archives that only describe a single board.
            FirmwareCompatibilityBoardInfo BoardFw = new FirmwareCompatibilityBoardInfo();
            List<FirmwareCompatibilityBoardInfo> NewBoards = new List<FirmwareCompatibilityBoardInfo>();
            // The top-level board is always read; it becomes the only board unless a Boards list
            // follows.
            BoardFw.BoardName = reader.ReadElementContentAsString();
            BoardFw.MinBoardVersion = reader.ReadElementContentAsString();
            BoardFw.MaxBoardVersion = reader.ReadElementContentAsString();
            // After the three board elements the reader sits on the next element, so its name
            // tells whether a Boards list is present.
            if (string.Compare(reader.LocalName, "Boards") == 0)
            {
                reader.ReadStartElement();
                while (string.Compare(reader.LocalName, "Board") == 0)
                {
                    FirmwareCompatibilityBoardInfo TempBoard = new FirmwareCompatibilityBoardInfo();
                    reader.ReadStartElement();
                    TempBoard.BoardName = reader.ReadElementContentAsString();
                    TempBoard.MinBoardVersion = reader.ReadElementContentAsString();
                    TempBoard.MaxBoardVersion = reader.ReadElementContentAsString();
                    NewBoards.Add(TempBoard);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
            }

            // When Boards exists it already includes the first board, so it replaces the list
            // instead of being added after BoardFw.
            if (NewBoards.Count > 0)
            {
                m_ArchiveHeader.Compatibility.CompatibleBoard = NewBoards;
            }
            else
            {
                m_ArchiveHeader.Compatibility.CompatibleBoard.Clear();
                m_ArchiveHeader.Compatibility.CompatibleBoard.Add(BoardFw);
            }

            if (string.Compare(reader.LocalName, "MinNetFrameworkVersion") == 0)
            {
                m_ArchiveHeader.Compatibility.MinNetFrameworkVersion = reader.ReadElementContentAsString();
            }

            // Cleared so pairs are not added on top of those already held by this instance.
            m_ArchiveHeader.Compatibility.OtherCompatibilityInfo.Clear();
            while (string.Compare(reader.LocalName, "Other") == 0)
            {
                // The attribute is read before ReadElementContentAsString moves past the element.
                var name = reader.GetAttribute("Name");
                var val = reader.ReadElementContentAsString();
                m_ArchiveHeader.Compatibility.OtherCompatibilityInfo.Add(new Tuple<string,string>(name, val));
            }

            reader.ReadEndElement();
            return IsValid;
        }

        /// <summary>
        /// Appends each entry to the manifest, which is empty on a freshly reset instance.
        /// </summary>
        bool ReadFileManifest(XmlReader reader)
        {
            reader.ReadStartElement();

            while (reader.Name == "FirmwareFileEntry")
            {
                FirmwareFileEntry NewFile;
                NewFile = new FirmwareFileEntry();
                reader.ReadStartElement();

                NewFile.FilePath = reader.ReadElementContentAsString();
                // FilePath is set to the install path because the archive does not store the
                // source path; ExtractFile matches against this value.
                NewFile.InstallPath = NewFile.FilePath;

                NewFile.Size = (uint)reader.ReadElementContentAsInt();
                NewFile.CompressedSize = (uint)reader.ReadElementContentAsInt();
                NewFile.ArchiveOffset = (uint)reader.ReadElementContentAsInt();

                NewFile.Signature = reader.ReadElementContentAsString();

                m_ArchiveHeader.FileManifest.Add(NewFile);
                reader.ReadEndElement();
            }

            reader.ReadEndElement();

            return IsValid;
        }

        /// <summary>
        /// Treats warnings and errors alike by clearing IsValid; each event adds one queue entry,
        /// so a bad header can queue several.
        /// </summary>
        void XmlValidationCallback(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Warning)
            {
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationXmlWarning, "XML validation warning: " + args.Message));
            }
            else
            {
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationXmlError, "XML validation error: " + args.Message));
            }

            IsValid = false;
        }

        /// <summary>
        /// Reads each source file fully into memory, gzips it, picks stored or compressed form,
        /// appends the chosen bytes at the current stream position and records size, offset and
        /// signature. Offsets are counted, not read from the stream, so the stream must start at
        /// 65536 as Create leaves it.
        /// </summary>
        bool CompressFirmwareFiles()
        {
            // Example: file A of 1000 bytes that gzips to 400 goes at 65536 and moves the offset
            // to 65936; a stored file B of 200 bytes then goes at 65936 and the next offset is
            // 66136.
            uint DataOffset = FWARCHIVE_HEADER_MAX_SIZE;

            for (int i = 0; i < m_ArchiveHeader.FileManifest.Count; ++i)
            {
                FirmwareFileEntry Entry = m_ArchiveHeader.FileManifest[i];

                FileStream fileStream = new FileStream(Entry.FilePath, FileMode.Open);
                byte[] SourceData = new byte[fileStream.Length];
                fileStream.Read(SourceData, 0, SourceData.Length);
                fileStream.Close();

                byte[] CompData;

                MemoryStream memStreamCompressData = new MemoryStream();
                // leaveOpen keeps the memory stream usable after the gzip stream is closed;
                // closing is what flushes the gzip trailer, so the length is only read afterwards.
                GZipStream gZipCompressedStream = new GZipStream(memStreamCompressData, CompressionMode.Compress, true);
                gZipCompressedStream.Write(SourceData, 0, SourceData.Length);
                gZipCompressedStream.Close();

                // Store keeps this false; Best compresses only when strictly smaller, so equal
                // sizes are stored.
                bool Compress = false;
                if (Entry.StorageMethod == FileStorageMethod.Compress)
                {
                    Compress = true;
                }
                else if (Entry.StorageMethod == FileStorageMethod.Best)
                {
                    Compress = memStreamCompressData.Length < SourceData.Length;
                }

                if (Compress == true)
                {
                    memStreamCompressData.Seek(0, SeekOrigin.Begin);

                    CompData = new byte[memStreamCompressData.Length];
                    memStreamCompressData.Read(CompData, 0, CompData.Length);

                    m_ArchiveFile.Write(CompData, 0, CompData.Length);

                    Entry.Size = (uint)SourceData.Length;
                    Entry.CompressedSize = (uint)CompData.Length;
                    Entry.ArchiveOffset = DataOffset;
                    // The signature covers the original bytes, not the compressed ones, because
                    // extraction checks the inflated output.
                    Entry.Signature = CalcFileSignature(SourceData);
                    // Entry is a struct copy, so the updated values only reach the manifest
                    // through this assignment.
                    m_ArchiveHeader.FileManifest[i] = Entry;

                    DataOffset += Entry.CompressedSize;
                }
                else
                {
                    m_ArchiveFile.Write(SourceData, 0, SourceData.Length);

                    Entry.Size = (uint)SourceData.Length;
                    // CompressedSize zero is the marker UncompressFirmwareFile uses to copy the
                    // bytes raw.
                    Entry.CompressedSize = 0;
                    Entry.ArchiveOffset = DataOffset;
                    Entry.Signature = CalcFileSignature(SourceData);
                    m_ArchiveHeader.FileManifest[i] = Entry;

                    DataOffset += Entry.Size;
                }

                memStreamCompressData.Close();
            }

            return true;
        }

        /// <summary>
        /// Stops at the first entry that escapes basePath, fails its signature or fails
        /// InstallFile; files extracted before that point stay on disk.
        /// </summary>
        bool UncompressFirmwareFiles(string basePath, bool installFiles)
        {
            LogMessage("Try to Uncompress Firmware Files : " + basePath);

            foreach (FirmwareFileEntry Entry in m_ArchiveHeader.FileManifest)
            {
                string installPath = Path.Combine(basePath, Entry.InstallPath);
                LogMessage("Try to Uncompress Firmware Files - Install path : " + installPath);

                // Rejects an entry whose install path resolves outside basePath, such as
                // "..\x.dll" or an absolute path, before any file is created.
                if (!IsPathInsideFolder(basePath, installPath))
                {
                    LogMessage("Install path is outside of the destination folder : " + Entry.InstallPath);
                    m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFwExtractError, "Invalid install path in archive."));
                    IsValid = false;
                    return false;
                }

                if (!Directory.Exists(Path.GetDirectoryName(installPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(installPath));
                }

                bool SignatureCheckPassed = false;
                // The output stays open after writing so the same stream can be rewound and hashed
                // for the signature check.
                using (var fileStream = new FileStream(installPath, FileMode.Create))
                {
                    UncompressFirmwareFile(fileStream, Entry);
                    SignatureCheckPassed = CheckFileSignature(fileStream, Entry.Signature);
                    fileStream.Close();
                }

                // Add signature file...
                if (SignatureCheckPassed)
                {
                    // The signature is decoded and its bytes reversed before being written next to
                    // the file as a .sig file.
                    byte[] SignatureData = Convert.FromBase64String(Entry.Signature);
                    Array.Reverse(SignatureData);

                    FileStream SignatureStream = new FileStream(installPath + ".sig", FileMode.Create);
                    SignatureStream.Write(SignatureData, 0, SignatureData.Length);
                    SignatureStream.Close();

                    if (installFiles)
                    {
                        IsValid = InstallFile(installPath, Entry.InstallPath);
                        if (!IsValid)
                        {
                            LogMessage("Cannot install file : " + Entry.InstallPath + installPath);
                            return false;
                        }
                    }
                }
                else
                {
                    LogMessage("Invalid file signature");
                    m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationSignatureError, "Invalid file signature"));
                    // The output that failed verification is deleted so it does not stay in the
                    // destination.
                    File.Delete(installPath);
                    IsValid = false;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares full paths case-insensitively with a trailing separator on the root; with root
        /// C:\fw, C:\fw\a.bin passes while C:\fw2\a.bin and C:\x.bin fail. An empty base means the
        /// current directory.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every entry whose path matches case-insensitively is written to the stream; a name with
        /// no match writes nothing and still returns true.
        /// </summary>
        protected bool UncompressFirmwareFile(Stream stream, string filename)
        {
            foreach (FirmwareFileEntry Entry in m_ArchiveHeader.FileManifest)
            {
                if (string.Compare(Entry.FilePath, filename, true) == 0)
                {
                    UncompressFirmwareFile(stream, Entry);
                    if (!CheckFileSignature(stream, Entry.Signature))
                    {
                        IsValid = false;
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Copies one entry from the archive stream into the output, starting at its ArchiveOffset
        /// and stopping after Size decompressed or raw bytes.
        /// </summary>
        bool UncompressFirmwareFile(Stream stream, FirmwareFileEntry entry)
        {
            m_ArchiveFile.Seek(entry.ArchiveOffset, SeekOrigin.Begin);

            // Chunk size of 262144 bytes per read.
            int BufferSize = 0x40000;

            if (entry.CompressedSize > 0)
            {
                try
                {
                    // Counts uncompressed bytes, so the loop ends once Size bytes have come out of
                    // the gzip stream.
                    int BytesLeft = (int)entry.Size;
                    byte[] DataBuffer = new byte[BufferSize];
                    GZipStream gZipCompressedStream = new GZipStream(m_ArchiveFile, CompressionMode.Decompress);

                    while (BytesLeft > 0)
                    {
                        int BytesRead = gZipCompressedStream.Read(DataBuffer, 0, DataBuffer.Length);
                        stream.Write(DataBuffer, 0, BytesRead);
                        // Zero bytes before Size is reached means the stored data is shorter than
                        // the header claims.
                        if (BytesRead == 0)
                        {
                            // Error there is no byte left
                            m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFileLengthInvalid, "Internal firmware file length is invalid."));
                            throw new FwArchiveException("Internal firmware file length is invalid.");
                        }
                        BytesLeft -= BytesRead;
                    }
                }
                catch
                {
                    // Any failure, including the length error above, also queues a damaged-file
                    // error and rethrows for the caller's catch.
                    m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFileDamaged, "Internal firmware file is damaged."));
                    throw;
                }
            }
            else
            {
                int BytesLeft = (int)entry.Size;
                byte[] DataBuffer = new byte[BufferSize];
                while (BytesLeft > 0)
                {
                    // Each raw read is capped at the chunk size; for Size 300000 this gives reads
                    // of 262144 then 37856 bytes.
                    int ReadLength = BytesLeft;
                    if (ReadLength > DataBuffer.Length)
                    {
                        ReadLength = DataBuffer.Length;
                    }
                    ReadLength = m_ArchiveFile.Read(DataBuffer, 0, ReadLength);
                    stream.Write(DataBuffer, 0, ReadLength);
                    // A zero-length read before Size is reached means the archive ends early.
                    if (ReadLength == 0)
                    {
                        throw new FwArchiveException("Invalid firmware file length in archive.");
                    }
                    BytesLeft -= ReadLength;
                }
            }

            return true;
        }

        /// <summary>
        /// Serializes the header with fixed writer settings and signs the bytes with ECDSA over
        /// SHA-256, which needs the private part of EcdsaKey.
        /// </summary>
        string CalcHeaderSignature()
        {
        // The hash results depend on line term, so make these explicit.
        XmlWriterSettings XmlWriterSettings = new XmlWriterSettings();
        XmlWriterSettings.NewLineChars = "\n";
        XmlWriterSettings.NewLineHandling = NewLineHandling.Replace;
        XmlWriterSettings.Indent = true;

        MemoryStream HeaderData = new MemoryStream();
        XmlWriter HeaderXml = XmlWriter.Create(HeaderData, XmlWriterSettings);

            WriteArchiveHeader(HeaderXml);

            HeaderXml.Close();

            byte[] DataBuffer = new byte[HeaderData.Length];

            HeaderData.Seek(0, SeekOrigin.Begin);

            HeaderData.Read(DataBuffer, 0, DataBuffer.Length);

            return CalcFileSignature(DataBuffer);
        }

        /// <summary>
        /// Writer settings must match CalcHeaderSignature exactly; any difference in newlines or
        /// indentation changes the bytes and fails every header check.
        /// </summary>
        bool CheckHeaderSignature(string signature)
        {
            // More robust with explicit layout settings.
            XmlWriterSettings XmlWriterSettings = new XmlWriterSettings();
            XmlWriterSettings.NewLineChars = "\n";
            XmlWriterSettings.NewLineHandling = NewLineHandling.Replace;
            XmlWriterSettings.Indent = true;

            // Save Archive Header as XML to Memory Stream
            MemoryStream HeaderData = new MemoryStream();
            XmlWriter HeaderXml = XmlWriter.Create(HeaderData, XmlWriterSettings);

            WriteArchiveHeader(HeaderXml);

            HeaderXml.Close();

            byte[] DataBuffer = new byte[HeaderData.Length];

            HeaderData.Seek(0, SeekOrigin.Begin);

            HeaderData.Read(DataBuffer, 0, DataBuffer.Length);

            // Dispatches on the header's format version, which was just read from the archive
            // itself.
            return CheckMemFileSignature(DataBuffer, signature);
        }

        /// <summary>
        /// Builds a signer or verifier from the Base64 EcdsaKey; callers dispose it through a using
        /// block.
        /// </summary>
        private IEcdsaSignerVerifier CreateEcdsa(bool requirePrivateKey)
        {
            if (string.IsNullOrWhiteSpace(EcdsaKey))
            {
                throw new CryptographicException("Missing ECDSA key material.");
            }

            var keyMaterial = Convert.FromBase64String(EcdsaKey);

            // 97 bytes split as private scalar in bytes 0 to 31 and public point in bytes 32 to
            // 96; a verifier built from them uses only the public point.
            if (keyMaterial.Length == ECDSA_P256_COORDINATE_SIZE + ECDSA_P256_PUBLIC_POINT_SIZE)
            {
                var privateD = new byte[ECDSA_P256_COORDINATE_SIZE];
                Array.Copy(keyMaterial, 0, privateD, 0, ECDSA_P256_COORDINATE_SIZE);

                var publicPoint = new byte[ECDSA_P256_PUBLIC_POINT_SIZE];
                Array.Copy(keyMaterial, ECDSA_P256_COORDINATE_SIZE, publicPoint, 0, ECDSA_P256_PUBLIC_POINT_SIZE);

                if (requirePrivateKey)
                {
                    return new BouncyCastleEcdsaSigner(privateD, publicPoint);
                }

                return new BouncyCastleEcdsaVerifier(publicPoint);
            }

            // 65 bytes hold only the public point, enough to verify but not to sign.
            if (keyMaterial.Length == ECDSA_P256_PUBLIC_POINT_SIZE)
            {
                if (requirePrivateKey)
                {
                    throw new CryptographicException("Missing ECDSA private key material.");
                }

                return new BouncyCastleEcdsaVerifier(keyMaterial);
            }

            // Any other length, like the blank key above, throws; in Create this surfaces as a
            // creation error.
            throw new CryptographicException("Invalid ECDSA key material.");
        }

        /// <summary>
        /// Hashes with SHA-256 and signs the hash; used both for each file's original bytes and for
        /// the serialized header.
        /// </summary>
        string CalcFileSignature(byte[] fileData)
        {
            byte[] hash;

            using (var sha256 = SHA256.Create())
            {
                hash = sha256.ComputeHash(fileData);
            }

            byte[] signature;
            using (var ecdsa = CreateEcdsa(requirePrivateKey: true))
            {
                signature = ecdsa.SignHash(hash);
            }

            return Convert.ToBase64String(signature);
        }

        /// <summary>
        /// Used on the extracted output; the scheme follows the archive's own format version.
        /// </summary>
        bool CheckFileSignature(Stream stream, string signature)
        {
            if (m_ArchiveHeader.ArchiveFormatVersion >= FWARCHIVE_FORMAT_SHA256_MIN_VERSION)
            {
                return CheckFileSignatureSha256(stream, signature);
            }
            return CheckFileSignatureSha1(stream, signature);
        }

        bool CheckFileSignatureSha256(Stream stream, string signature)
        {
            // Rewinds so the whole written output is hashed, which requires a seekable stream.
            stream.Position = 0;

            byte[] hash;
            using (var sha256 = SHA256.Create())
            {
                hash = sha256.ComputeHash(stream);
            }

            // A signature string that is not Base64 throws FormatException here, outside the try.
            var signatureBytes = Convert.FromBase64String(signature);

            try
            {
                using (var ecdsa = CreateEcdsa(requirePrivateKey: false))
                {
                    return ecdsa.VerifyHash(hash, signatureBytes);
                }
            }
            catch (ArgumentException)
            {
                // Malformed signature bytes reported as ArgumentException count as a failed check;
                // other exceptions, such as missing key material, propagate.
                return false;
            }
        }

        bool CheckFileSignatureSha1(Stream stream, string signature)
        {
            stream.Position = 0;
            SHA1CryptoServiceProvider SHA = new SHA1CryptoServiceProvider();
            byte[] HashValue = SHA.ComputeHash(stream);

            byte[] DataBuffer = Convert.FromBase64String(signature);
            // The SHA-1 scheme stores the RSA signature with reversed bytes, so they are flipped
            // back before verifying.
            Array.Reverse(DataBuffer);

            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            // RsaKey is an XML key string; only its public part is needed to verify.
            RSA.FromXmlString(RsaKey);
            return RSA.VerifyHash(HashValue, CryptoConfig.MapNameToOID("SHA1"), DataBuffer);
        }

        /// <summary>
        /// Same version dispatch as CheckFileSignature, for data already in memory such as the
        /// serialized header.
        /// </summary>
        bool CheckMemFileSignature(byte[] fileData, string signature)
        {
            if (m_ArchiveHeader.ArchiveFormatVersion >= FWARCHIVE_FORMAT_SHA256_MIN_VERSION)
            {
                return CheckMemFileSignatureSha256(fileData, signature);
            }
            return CheckMemFileSignatureSha1(fileData, signature);
        }

        bool CheckMemFileSignatureSha256(byte[] fileData, string signature)
        {
            byte[] hash;
            using (var sha256 = SHA256.Create())
            {
                hash = sha256.ComputeHash(fileData);
            }

            var signatureBytes = Convert.FromBase64String(signature);

            try
            {
                using (var ecdsa = CreateEcdsa(requirePrivateKey: false))
                {
                    return ecdsa.VerifyHash(hash, signatureBytes);
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        bool CheckMemFileSignatureSha1(byte[] fileData, string signature)
        {
            SHA1CryptoServiceProvider SHA = new SHA1CryptoServiceProvider();
            byte[] HashValue = SHA.ComputeHash(fileData);

            byte[] DataBuffer = Convert.FromBase64String(signature);
            // Same byte reversal as the stream variant before RSA verification.
            Array.Reverse(DataBuffer);

            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            RSA.FromXmlString(RsaKey);
            return RSA.VerifyHash(HashValue, CryptoConfig.MapNameToOID("SHA1"), DataBuffer);
        }

        #endregion

        /// <summary>
        /// Thrown by the version setters and by extraction on bad lengths; extraction throws are
        /// caught in ExtractFirmware and turned into a false return.
        /// </summary>
        public class FwArchiveException : Exception
        {
            public FwArchiveException(string message)
            : base(message)
            {
                //Nothing to do
            }
        }
    }
}
