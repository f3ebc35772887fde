/*
 * Checks that a firmware archive fits one slave board and sends the archive's files to that board
 * through a native updater handle. ProcessFirmwareCompatibility reads the board's name and packed
 * version. It finds the first CompatibleBoards entry with the same name and checks the version
 * against that entry's min/max range. Failures go into m_LastError, and the verdict is kept in
 * m_CompatibleFirmware. InstallFile sends a file and then its ".sig" companion, using the handle
 * and board given to the constructor.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Ion.FirmwareUpdate
{
    public sealed class SlaveFirmwareArchive : BaseFirmwareArchive
    {
        /// <summary>
        /// Fetched on the first LogMessage call and reused after that.
        /// </summary>
        private ILogger m_Logger = null;
        /// <summary>
        /// The native updater handle is stored as given and is neither created nor released here,
        /// so the caller controls its lifetime.
        /// </summary>
        private IntPtr m_SlaveFwUpdater = IntPtr.Zero;
        private BoardInfoBoard m_SlaveBoard = BoardInfoBoard.Unknown;

        public SlaveFirmwareArchive(IntPtr slaveFwUpdater, BoardInfoBoard board)
        {
            // copy slave board file parameters
            m_SlaveFwUpdater = slaveFwUpdater;
            m_SlaveBoard = board;
        }

        public BoardInfoBoard SlaveBoard
        {
            get { return m_SlaveBoard; }
        }

        private uint ParseVersion(String versionString)
        {
            String[] versionParts = versionString.Split('.');
            if (versionParts.Length != 4)
            {
                throw new Exception("Malformed version string.");
            }

            return ((Convert.ToUInt32(versionParts[0])) << 24) +
                   ((Convert.ToUInt32(versionParts[1])) << 16) +
                   ((Convert.ToUInt32(versionParts[2])) <<  8) +
                    (Convert.ToUInt32(versionParts[3]));
        }

        protected override bool ProcessFirmwareCompatibility()
        {
            BoardInfoString boardName = new BoardInfoString();

            try
            {
                // get slave board name
                BoardInfoWrapper.GetBoardName(m_SlaveBoard, ref boardName);

                // get system info and parse software version
                uint deviceVersion = (uint)BoardInfoWrapper.GetBoardVersion(m_SlaveBoard);
                string deviceVersionString = String.Format("{0}.{1}.{2}.{3}",
                  ((deviceVersion & 0xFF000000) >> 24),
                  ((deviceVersion & 0x00FF0000) >> 16),
                  ((deviceVersion & 0x0000FF00) >> 8),
                  (deviceVersion & 0x000000FF));

                // start out compatible
                m_CompatibleFirmware = true;

                // locate a valid compatibility
                bool boardMatched = false;
                // Holds the names seen before the loop stops; when nothing matches it lists every
                // entry for the error text.
                StringBuilder supportedBoardList = new StringBuilder();
                // Both the boardMatched test and the break end the loop at the first entry whose
                // name matches, so later entries with the same name are never checked. An empty
                // CompatibleBoards list falls through to the name error.
                for (int index = 0; (index < CompatibleBoards.Count) && (!boardMatched); ++index)
                {
                    FirmwareCompatibilityBoardInfo compatInfo = CompatibleBoards[index];

                    // build supported board list
                    if (supportedBoardList.Length != 0)
                    {
                        supportedBoardList.Append(", ");
                    }
                    supportedBoardList.Append(compatInfo.BoardName);

                    // check for board match
                    if ((string)boardName == compatInfo.BoardName)
                    {
                        boardMatched = true;
                        // The range is inclusive at both ends. A malformed min or max string
                        // throws here and is handled by the catch below.
                        if ((deviceVersion < ParseVersion(compatInfo.MinBoardVersion)) ||
                            (deviceVersion > ParseVersion(compatInfo.MaxBoardVersion)))
                        {
                            m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationBoardVersionError,
                              "Board version is not compatible.\n" +
                              "   Minimum: " + compatInfo.MinBoardVersion + "\n" +
                              "   Maximum: " + compatInfo.MaxBoardVersion + "\n" +
                              "   Current: " + deviceVersionString)
                              .WithSupplement(FirmwareInstallCode.ValidationBoardVersionMin, compatInfo.MinBoardVersion)
                              .WithSupplement(FirmwareInstallCode.ValidationBoardVersionMax, compatInfo.MaxBoardVersion)
                              .WithSupplement(FirmwareInstallCode.ValidationBoardVersionCurrent, deviceVersionString));
                            m_CompatibleFirmware = false;
                        }
                        break;
                    }
                }

                // make sure a matching board was found
                if (!boardMatched)
                {
                    m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationBoardNameError,
                      String.Format("Product and/or board name(s) do not match:\n   Supported: {0}\n   Current  : {1}",
                        supportedBoardList,
                        boardName))
                      .WithSupplement(FirmwareInstallCode.ValidationBoardNameSupport, CompatibleBoardName)
                      .WithSupplement(FirmwareInstallCode.ValidationBoardNameCurrent, (string)boardName));
                    m_CompatibleFirmware = false;
                }
            }
            catch (Exception)
            {
                m_LastError.Add(new FwErrorInfo(FirmwareInstallCode.ValidationFwValidationError,
                    "Unable to validate firmware compatibility."));
                m_CompatibleFirmware = false;
            }

            return m_CompatibleFirmware;
        }

        /// <summary>
        /// Sends filePath under installPath, then filePath + ".sig" under installPath + ".sig".
        /// Each file is copied into a temporary unmanaged buffer that is freed after its send.
        /// Returns false on the first nonzero native result, so the signature is not sent when the
        /// main file fails; a missing file throws from File.OpenRead.
        /// </summary>
        protected override bool InstallFile(String filePath, String installPath)
        {
            using (System.IO.FileStream stream = System.IO.File.OpenRead(filePath))
            {
                byte[] fileBytes = new byte[stream.Length];
                // The cast limits the usable size of a file to int.MaxValue bytes.
                int fileSize = (int)stream.Length;
                stream.Read(fileBytes, 0, fileSize);

                IntPtr dataStream = Marshal.AllocCoTaskMem(fileSize);
                Marshal.Copy(fileBytes, 0, dataStream, fileSize);

                // A non-zero native return code is a failed send. If this call throws, the memory
                // allocated above is not freed.
                int sendResult = SlaveFwUpdateLibWrap.UnmanagedFwUpdateUtilSendFile(m_SlaveFwUpdater, m_SlaveBoard,
                    BoardInfoCpu.CpuTypeUnknown, installPath, dataStream, (uint)fileSize);

                Marshal.FreeCoTaskMem(dataStream);

                if (sendResult != 0)
                {
                    return false;
                }
            }

            using (System.IO.FileStream stream = System.IO.File.OpenRead(filePath + ".sig"))
            {
                byte[] fileBytes = new byte[stream.Length];
                int fileSize = (int)stream.Length;
                stream.Read(fileBytes, 0, fileSize);

                IntPtr dataStream = Marshal.AllocCoTaskMem(fileSize);
                Marshal.Copy(fileBytes, 0, dataStream, fileSize);

                int sendResult = SlaveFwUpdateLibWrap.UnmanagedFwUpdateUtilSendFile(m_SlaveFwUpdater, m_SlaveBoard,
                    BoardInfoCpu.CpuTypeUnknown, installPath + ".sig", dataStream, (uint)fileSize);

                Marshal.FreeCoTaskMem(dataStream);

                if (sendResult != 0)
                {
                    return false;
                }
            }

            // Both sends succeeded.
            return true;
        }
        
        /// <summary>
        /// Every message is logged at warning level under the framework device module, whatever its
        /// content.
        /// </summary>
        protected override void LogMessage(String message)
        {
            if (m_Logger == null)
            {
                m_Logger = IonLogger.GetInstance();
            }
            m_Logger.Log(TraceModule.TraceModuleFrameworkDevice, TraceLevel.TraceWarning, message);
        }
    }
}
