/*
 * Reads metadata, event records and codec parameter sets from ASF video files, checks and changes
 * the password that protects their AES-XTS content key, and hands damaged files to a native repair
 * routine. Instance methods share one cached AsfFileParser (m_AsfParser), which
 * InitializeAsfParser rebuilds whenever a different path is asked for, and the native repair
 * handle created in the constructor. GetAsfFileEvents and the static GetVideoInfo instead read the
 * file byte by byte. ParseHeaderObject walks the header objects and, when given an
 * EncryptionContext, unlocks the content key. The first data packets are then decoded payload by
 * payload. Key derivation, validation and the XTS helpers all work on an EncryptionContext whose
 * packetNum and payloadNum select the tweak for each block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using XTSSharp;
using Ion.Framework.Logging;
using Ion.Framework.AsfFileParser;

namespace Ion.Framework.VideoArchive
{
    /// <summary>
    /// Holds one native repair instance and one parser cache, so successive calls on the same
    /// instance share and replace that cache.
    /// </summary>
    public class AsfHelper
    {
        /// <summary>
        /// Byte length of the IV stored in the encryption header and of the IV kept after the
        /// decrypted 64-byte key; the 8 bytes are read as one UInt64 into Iv0Value.
        /// </summary>
        public const int AesIvSize = 8;
        /// <summary>
        /// Length of the encrypted validation block; the same 16 is also used throughout as the
        /// byte length of every GUID read from the file.
        /// </summary>
        public const int AesValidationSize = 16;
        /// <summary>
        /// Length of the XTS key, which GenerateSHA256Key fills from two 32-byte SHA-256 digests.
        /// </summary>
        public const int AesKeySize = 64;
        /// <summary>
        /// 72 bytes: the wrapped block in the encryption header holds the 64-byte content key
        /// followed by its 8-byte IV.
        /// </summary>
        public const int AesKeyAndIvSize = AesKeySize + AesIvSize; 

        /// <summary>
        /// These bytes are compared byte-exactly against the FourCC in a video stream's format
        /// data, so case matters and "H264" would not match.
        /// </summary>
        private static readonly byte[] ASF_H265_FOURCC = ION_FOURCC('h', '2', '6', '5');
        private static readonly byte[] ASF_H264_FOURCC = ION_FOURCC('h', '2', '6', '4');

        private readonly ILogger m_Logger;
        /// <summary>
        /// Passed to the native repair call as 1 or 0.
        /// </summary>
        private readonly bool m_FixSignatures;
        /// <summary>
        /// Native handle from AsfFileRepairCreateInstance, shared by every repair call made through
        /// this instance.
        /// </summary>
        private readonly IntPtr m_FileRepairInst = IntPtr.Zero;
        /// <summary>
        /// Cache of the parse for the last file asked about; null means no file has been parsed yet
        /// or the last parse failed.
        /// </summary>
        private AsfFileParser.AsfFileParser m_AsfParser = null;

        /// <summary>
        /// Return codes of the native repair entry point; the member order fixes their numeric
        /// values, which the marshalled int is read as.
        /// </summary>
        public enum AsfRepairResult
        {
            SUCCESS,
            UNABLE_TO_OPEN_FILE,
            INVALID_HEADER,
            WRITE_FAILED
        };

        /// <summary>
        /// Creates the native object that AsfFileRepairRepair takes as its first argument; the
        /// constructor calls this once per AsfHelper.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll",
            SetLastError = true,
            EntryPoint = "AsfFileRepairCreateInstance")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern IntPtr AsfFileRepairCreateInstance();

        /// <summary>
        /// Runs the native repair on the named file using an instance from
        /// AsfFileRepairCreateInstance; FixSignatures travels as an int, 1 for true and 0 for
        /// false.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll",
            SetLastError = true,
            EntryPoint = "AsfFileRepairRepair")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern AsfRepairResult AsfFileRepairRepair(IntPtr inst, string Filename, int FixSignatures);

        /// <summary>
        /// Native entry point that takes an instance handle made by AsfFileRepairCreateInstance.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll",
            SetLastError = true,
            EntryPoint = "AsfFileRepairDeleteInstance")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void AsfFileRepairDeleteInstance(IntPtr inst);



        /// <summary>
        /// Key state for AES-XTS work on one file. encryptionKey first holds the password-derived
        /// key and, once IsDecryptionSuccessful has run, the file's content key. The tweak for each
        /// block is Iv0Value + packetNum * 8 + payloadNum.
        /// </summary>
        public class EncryptionContext
        {
            public byte[] encryptionKey = new byte[AesKeySize];
            public uint keySize;
            public byte[] Iv = new byte[AesIvSize];
            /// <summary>
            /// Iv0Value is the 8 Iv bytes read with BitConverter.ToUInt64, so in the machine's byte
            /// order; code that changes Iv must also update this value.
            /// </summary>
            public ulong Iv0Value;
            /// <summary>
            /// Read from the encryption header object; only the value 2 turns on key unwrapping and
            /// payload decryption.
            /// </summary>
            public UInt32 encryptionMode;
            /// <summary>
            /// Packet and payload counters that feed the XTS tweak; GetVideoInfo advances them as
            /// it walks packets, and every other caller leaves them at 0.
            /// </summary>
            public ulong packetNum;
            public ulong payloadNum;
        }

        /// <summary>
        /// Gets the shared logger and creates the native repair instance; the parser cache starts
        /// empty and is filled on first use.
        /// </summary>
        public AsfHelper(bool fixSignatures)
        {
            m_Logger = IonLogger.GetInstance();
            // create an instance of the unmanaged code to allow both repair and re-encoding functionality to work
            m_FileRepairInst = AsfFileRepairCreateInstance();

            // get the environment fixSignatures flag
            m_FixSignatures = fixSignatures;
        }

        /// <summary>
        /// Runs the native repair on filePath with no re-check; GetAsfFileInfo wraps the same call
        /// with re-reading and logging. Exceptions from the native call are not caught here.
        /// </summary>
        public AsfRepairResult RepairAsfFile(string filePath)
        {
            return AsfFileRepairRepair(m_FileRepairInst, filePath, m_FixSignatures ? 1 : 0);
        }

        /// <summary>
        /// Reads clip times, duration and audio presence. When that read reports Corrupt or
        /// Partial, it repairs the file and reads it once more. hasBeenRepaired is true whenever
        /// the native repair reports SUCCESS, even if the second read still fails. The returned
        /// state is always that of the last read.
        /// </summary>
        public VideoClipState GetAsfFileInfo(FileInfo fileInfo, out DateTime start, out DateTime end, out TimeSpan videoDuration, out bool hasAudio, out bool hasBeenRepaired)
        {
            hasBeenRepaired = false;

            var result = GetAsfFileDurationInternal(fileInfo, out start, out end, out videoDuration, out hasAudio);

            if (result == VideoClipState.Corrupt || result == VideoClipState.Partial)
            {
                m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Trying to repair {0} file {1}.", result, fileInfo.Name);

                // try to fix broken ASF file
                AsfRepairResult res = AsfRepairResult.UNABLE_TO_OPEN_FILE;

                // A throwing native call leaves res at UNABLE_TO_OPEN_FILE, so it is logged below
                // as a failed repair.
                try
                {
                    res = AsfFileRepairRepair(m_FileRepairInst, fileInfo.FullName, m_FixSignatures ? 1 : 0);
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Exception while repairing file {0}.", fileInfo.Name);
                }

                if (res == AsfRepairResult.SUCCESS)
                {
                    // FileInfo caches size and existence, so Refresh is needed before re-reading a
                    // file after the repair has run on it.
                    fileInfo.Refresh();

                    // A Corrupt result comes only from a failed parse, which leaves m_AsfParser
                    // null, so this read parses the repaired file anew instead of using a stale
                    // cached parse.
                    result = GetAsfFileDurationInternal(fileInfo, out start, out end, out videoDuration, out hasAudio);
                    hasBeenRepaired = true;
                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Info, "Repaired file {0}.", fileInfo.Name);
                }
                else
                {
                    m_Logger.Log(TraceModule.VideoArchive, TraceLevel.Warn, "Could not repair file {0}: {1}.", fileInfo.Name, res);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns Missing when the file does not exist, Corrupt when it cannot be parsed, and
        /// Present otherwise. The out values keep their defaults (MinValue times, zero duration, no
        /// audio) unless the state is Present.
        /// </summary>
        public VideoClipState GetAsfFileDurationInternal(FileInfo fileInfo, out DateTime start, out DateTime end, out TimeSpan videoDuration, out bool hasAudio)
        {
            VideoClipState retVal = VideoClipState.Missing;
            start = DateTime.MinValue;
            end = DateTime.MinValue;
            videoDuration = new TimeSpan();
            hasAudio = false;

            if (fileInfo.Exists)
            {
                // Parses the file, or reuses the cached parse if the same path was read before;
                // m_AsfParser stays null on failure.
                InitializeAsfParser(fileInfo);

                if (m_AsfParser != null)
                {
                    var header = m_AsfParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
                    var filePropertyObject = header.GetHeaderObject<AsfFilePropertyObject>(HeaderObjectType.FilePropertyObject);

                    // get start and stop times
                    start = filePropertyObject.CreationDate;
                    // The end time is the creation date plus SendDuration; for example, 10:00:00
                    // with a 90-second SendDuration gives 10:01:30. videoDuration is measured
                    // separately from the last video payload.
                    end = start + filePropertyObject.SendDuration;
                    videoDuration = GetVideoDuration(m_AsfParser, fileInfo);

                    hasAudio = AsfHasAudio(m_AsfParser);

                    retVal = VideoClipState.Present;
                }
                else
                {
                    retVal = VideoClipState.Corrupt;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the event definitions and initial states from the header, then decodes the single
        /// payload of the first data packet as a list of event records. It succeeds only if the
        /// header parse succeeds, the object after the header has the expected GUID, the first
        /// packet carries exactly one payload and that payload belongs to the events stream. Any
        /// exception also gives false.
        /// </summary>
        public bool GetAsfFileEvents(FileInfo fileInfo, out AsfFilesEventsInfo events, out AsfStreamInfo streamInfo)
        {
            bool success = true;
            events = null;
            streamInfo = null;
            // Results are built in local objects and copied to the out parameters only on success,
            // so callers never see partly filled data.
            var myEvents = new AsfFilesEventsInfo();
            var myStreamInfo = new AsfStreamInfo();

            try
            {
                using (FileStream asfFile = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader Reader = new BinaryReader(asfFile))
                    {
                        ulong HeaderSize = 0;

                        // Passing no EncryptionContext makes ParseHeaderObject skip the encryption
                        // object, so no password is needed and nothing is decrypted; the call also
                        // fills myEvents.StreamId, which is matched below.
                        success = ParseHeaderObject(Reader, myEvents, myStreamInfo, ref HeaderSize, null);

                        if (success == true)
                        {
                            // The header object starts at offset 0, so its size is the offset of
                            // the next top-level object.
                            asfFile.Position = (long)HeaderSize;
                            Guid Guid = new Guid(Reader.ReadBytes(AesValidationSize));
                            UInt64 Size = Reader.ReadUInt64();

                            // Any other GUID after the header object ends the read with failure.
                            if (Guid != new Guid("75B22636-668E-11CF-A6D9-00AA0062CE6C"))
                            {
                                // MMS_HTTP_DATA_HEADER
                                success = false;
                            }
                        }

                        if (success == true)
                        {
                            // Skips a 16-byte GUID and reads an 8-byte and a 2-byte field, leaving
                            // the stream at the first data packet.
                            Reader.ReadBytes(AesValidationSize);
                            Int64 FileId = Reader.ReadInt64();
                            Int16 Signature = Reader.ReadInt16();

                            // Packets are ASFConstants.PACKET_SIZE bytes long from here on, which
                            // the padding arithmetic below relies on.
                            long PacketStartPosition = asfFile.Position;

                            // Skips three bytes in front of the two flag bytes; the layout assumes
                            // they are always present.
                            Reader.ReadByte();
                            Reader.ReadBytes(2);

                            bool HasLengthType = false;
                            byte Flags = Reader.ReadByte();
                            byte Flags2 = Reader.ReadByte();

                            // Bit 0 of Flags says whether a payload count byte follows; without it
                            // the packet holds exactly one payload.
                            if ((Flags & 0x01) != 0)
                            {
                                HasLengthType = true;
                            }

                            // Each field is a 2-bit length code for ReadForType. For Flags = 0x5D,
                            // bit 0 is set, SequenceType = 0x04 >> 1 = 2, PaddingType = 0x18 >> 3
                            // = 3 and PacketLengthType = 0x40 >> 5 = 2.
                            byte SequenceType = (byte)((Flags & 0x06) >> 1);
                            byte PaddingType = (byte)((Flags & 0x18) >> 3);
                            byte PacketLengthType = (byte)((Flags & 0x60) >> 5);

                            // Remove Send Time, Add duration
                            ReadForType(Reader, PacketLengthType);
                            ReadForType(Reader, SequenceType);
                            // Only the padding length is kept; the packet length and sequence
                            // values are read just to step past them.
                            uint PaddingSize = ReadForType(Reader, PaddingType);

                            // Three more 2-bit length codes from Flags2, which size the fields in
                            // front of each payload's data.
                            byte MultiPaddingType = (byte)(Flags2 & 0x03);
                            byte PayloadLengthType = (byte)((Flags2 & 0x0C) >> 2);
                            byte PayloadLengthType2 = (byte)((Flags2 & 0x30) >> 4);

                            // Read to step past them; the values are not used afterwards.
                            UInt32 PacketSendTime = Reader.ReadUInt32();
                            UInt16 PacketDuration = Reader.ReadUInt16();

                            int PayloadCount = 1;
                            byte PayloadLength2 = 0;

                            if (HasLengthType)
                            {
                                // The low 6 bits give the payload count and the top 2 bits a
                                // length code for each payload's size. For 0x81 the count is 1 and
                                // the code is 2, so each payload size is a UInt16.
                                byte PayloadByte = Reader.ReadByte();
                                PayloadCount = (PayloadByte & 0x3F);
                                PayloadLength2 = (byte)((PayloadByte >> 6) & 0x3F);
                            }

                            // Event records are read only from single-payload packets; any other
                            // count fails.
                            if (PayloadCount != 1)
                            {
                                success = false;
                            }

                            if (success == true)
                            {
                                long PayloadPos = asfFile.Position;
                                // Bytes left in the packet after its header and trailing padding.
                                // For example, if the packet header took 14 bytes and PaddingSize
                                // is 100, this is PACKET_SIZE - 114.
                                long TotalPaddingSize = ASFConstants.PACKET_SIZE - (PayloadPos - PacketStartPosition) - PaddingSize;

                                // Assume PT_SINGLE
                                for (int i = 0; i < PayloadCount; i++)
                                {
                                    // The low 7 bits of the first byte are the stream number.
                                    int StreamId = Reader.ReadByte() & 0x7F;

                                    ReadForType(Reader, PayloadLengthType2);
                                    ReadForType(Reader, PayloadLengthType);
                                    // The third value is a byte count that the next line skips
                                    // over.
                                    UInt32 MediaObjectNum = ReadForType(Reader, MultiPaddingType);

                                    Reader.ReadBytes((int)MediaObjectNum);

                                    long Size2;

                                    if (HasLengthType == true)
                                    {
                                        // An explicit payload size, read with the length code
                                        // taken from the payload count byte.
                                        Size2 = ReadForType(Reader, PayloadLength2);
                                    }
                                    else
                                    {
                                        // Without an explicit size the payload fills the rest of
                                        // the packet: the bytes left before padding, minus those
                                        // used by this payload's header fields.
                                        Size2 = TotalPaddingSize - (asfFile.Position - PayloadPos);
                                    }

                                    // Only the stream that ParseHeaderObject marked as the events
                                    // stream is accepted; a first payload from any other stream
                                    // fails the read.
                                    if (StreamId == myEvents.StreamId)
                                    {
                                        success = ReadEventsData(Reader, (int)Size2, myEvents);
                                    }
                                    else
                                    {
                                        success = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception, such as BinaryReader running past the end of a short file, turns
                // into a false result.
                success = false;
            }

            if (success == true)
            {
                events = myEvents;
                streamInfo = myStreamInfo;
            }

            return success;
        }

        /// <summary>
        /// Returns the type-specific data of the first video stream in the cached parse. It returns
        /// false, with videoInfo null, when the file cannot be parsed or has no video stream.
        /// </summary>
        public bool GetAsfVideoInfo(FileInfo file, out AsfVideoSpecificData videoInfo)
        {
            videoInfo = null;
            InitializeAsfParser(file);

            if (m_AsfParser != null)
            {
                var header = m_AsfParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
                var streamPropertyObjects = header.GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.StreamPropertyObject);
                var s = streamPropertyObjects.Where(sp => sp.StreamType == StreamType.VideoMedia).FirstOrDefault();
                if (s != null)
                {
                    // The cast assumes a video stream's StreamSpecificData is an
                    // AsfVideoSpecificData; any other type throws InvalidCastException.
                    videoInfo = (AsfVideoSpecificData)s.StreamSpecificData;
                }
                else
                {
                    return false;
                }
            }

            return m_AsfParser != null;
        }

        /// <summary>
        /// Same lookup as GetAsfVideoInfo, for the first audio stream.
        /// </summary>
        public bool GetAsfAudioInfo(FileInfo file, out AsfAudioSpecificData audioInfo)
        {
            audioInfo = null;
            InitializeAsfParser(file);

            if (m_AsfParser != null)
            {
                var header = m_AsfParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
                var streamPropertyObjects = header.GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.StreamPropertyObject);
                var s = streamPropertyObjects.Where(sp => sp.StreamType == StreamType.AudioMedia).FirstOrDefault();
                if (s != null)
                {
                    audioInfo = (AsfAudioSpecificData)s.StreamSpecificData;
                }
                else
                {
                    return false;
                }
            }

            return m_AsfParser != null;
        }

        /// <summary>
        /// True when the header lists at least one audio stream; the parser passed in must already
        /// hold a parsed file.
        /// </summary>
        public static bool AsfHasAudio(AsfFileParser.AsfFileParser parser)
        {
            var hasAudio = false;

            var header = parser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
            var streamPropertyObjects = header.GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.StreamPropertyObject);
            var s = streamPropertyObjects.Where(sp => sp.StreamType == StreamType.AudioMedia).FirstOrDefault();
            if (s != null)
            {
                hasAudio = true;
            }

            return hasAudio;
        }

        /// <summary>
        /// Returns the WearerId extended content descriptor as text. It returns an empty string
        /// when the file cannot be parsed, has no header or has no such descriptor.
        /// </summary>
        public string GetAsfWearerId(FileInfo file)
        {
            InitializeAsfParser(file);

            if (m_AsfParser != null)
            {
                var header = m_AsfParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
                if (header != null)
                {
                    var descriptionHeader = header.GetHeaderObject<AsfExtendedContentDescriptionHeaderObject>(HeaderObjectType.ExtendedContentDescriptionHeaderObject);
                    AsfContentDescriptor contentDescriptor;
                    if (descriptionHeader != null && descriptionHeader.TryGet("WearerId", out contentDescriptor))
                    {
                        // ISO-8859-1 maps each byte to one character, so every byte value decodes.
                        return Encoding.GetEncoding("iso-8859-1").GetString(contentDescriptor.Data);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the RecordingSessionId descriptor as a Guid, or Guid.Empty when it cannot be
        /// found.
        /// </summary>
        public Guid GetRecordingSessionId(FileInfo file)
        {
            InitializeAsfParser(file);

            if (m_AsfParser != null)
            {
                var header = m_AsfParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
                if (header != null)
                {
                    var descriptionHeader = header.GetHeaderObject<AsfExtendedContentDescriptionHeaderObject>(HeaderObjectType.ExtendedContentDescriptionHeaderObject);
                    AsfContentDescriptor contentDescriptor;
                    if (descriptionHeader != null && descriptionHeader.TryGet("RecordingSessionId", out contentDescriptor))
                    {
                        // new Guid(byte[]) throws ArgumentException unless Data is exactly 16
                        // bytes, and nothing here catches it.
                        return new Guid(contentDescriptor.Data);
                    }
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Finds the presentation time of the last video payload by walking packets from the end,
        /// and returns it less the preroll. The result is zero when the header has no video stream
        /// or no packet holds a video payload. The file is opened with FileShare.Read so other
        /// readers can keep it open meanwhile.
        /// </summary>
        public static TimeSpan GetVideoDuration(AsfFileParser.AsfFileParser parser, FileInfo fileInfo)
        {
            var retVal = new TimeSpan();

            var header = parser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
            var streamPropertyObjects = header.GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.StreamPropertyObject);
            var videoStreamObject = streamPropertyObjects.Where(sp => sp.StreamType == StreamType.VideoMedia).FirstOrDefault();

            if (videoStreamObject != null)
            {
                var filePropertyObject = header.GetHeaderObject<AsfFilePropertyObject>(HeaderObjectType.FilePropertyObject);
                var dataObject = parser.GetTopLevelObject<AsfDataObject>(TopLevelObjectType.DataObject);

                // iterate packets backwards so we can calculate video end time
                var packetCount = dataObject.TotalDataPackets;

                bool endCalculated = false;
                using (FileStream fileStream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Each pass parses one packet by index, from TotalDataPackets - 1 down to 0,
                    // and the walk stops at the first video payload found.
                    while ((endCalculated == false) && (packetCount > 0))
                    {
                        packetCount--;
                        var packet = dataObject.ParsePacket((int) packetCount, fileStream, header);

                        // iterate in reverse
                        for (var payloadIndex = packet.Payloads.Count - 1; (payloadIndex >= 0 && !endCalculated); payloadIndex--)
                        {
                            var payload = packet.Payloads[payloadIndex];

                            // if we have a video packet
                            if (payload.StreamNumber == videoStreamObject.StreamNumber)
                            {
                                endCalculated = true;
                                // For example, a last video payload at 62.5 s with a 2.5 s preroll
                                // gives 60 s.
                                retVal = payload.PresentationTime - filePropertyObject.Preroll;
                            }
                        }
                    }
                }

            }
            return retVal;
        }

        /// <summary>
        /// Derives the key from password and parses the header, which unlocks the content key when
        /// the file is encrypted. It then scans the video payloads of the first packets until the
        /// codec's parameter sets are found: SPS and PPS for AVC, plus VPS for HEVC. videoInfo is
        /// set only when the method returns true.
        /// </summary>
        public static bool GetVideoInfo(FileInfo fileInfo, out AsfStreamInfo videoInfo, string password)
        {
            var encryptionContext = new EncryptionContext();
            var success = false;
            videoInfo = null;

            // Both counters start at 0, so key unwrapping in ParseHeaderObject uses Iv0Value alone
            // as the tweak.
            encryptionContext.packetNum = 0;
            encryptionContext.payloadNum = 0;

            AsfFilesEventsInfo events = new AsfFilesEventsInfo();
            AsfStreamInfo myVideoInfo = new AsfStreamInfo();

            using (SHA256 mySHA256 = SHA256.Create())
            {
                // ASCII encoding turns every character outside 0 to 127 into '?', so passwords
                // that differ only in such characters derive the same key.
                var passwordArray = ASCIIEncoding.ASCII.GetBytes(password);
                GenerateSHA256Key(passwordArray, mySHA256, encryptionContext);
            }

            try
            {
                using (FileStream asfFile = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader Reader = new BinaryReader(asfFile))
                    {

                        UInt64 HeaderSize = 0;

                        // Fails on a wrong password as well as on a malformed header;
                        // ParseHeaderObject also requires the event objects to be present.
                        success = ParseHeaderObject(Reader, events, myVideoInfo, ref HeaderSize, encryptionContext);

                        if (success == true)
                        {
                            asfFile.Position = (long)HeaderSize;
                            Guid guidData = new Guid(Reader.ReadBytes(AesValidationSize));
                            UInt64 Size = Reader.ReadUInt64();

                            if (guidData != new Guid("75B22636-668E-11CF-A6D9-00AA0062CE6C"))
                            {
                                // MMS_HTTP_DATA_HEADER
                                success = false;
                            }
                        }

                        if (success == true)
                        {
                            // Skips the data object's 16-byte GUID and two fields to reach the
                            // first packet.
                            Guid Guid = new Guid(Reader.ReadBytes(AesValidationSize));
                            Int64 FileId = Reader.ReadInt64();
                            Int16 Signature = Reader.ReadInt16();

                            long PacketStartPosition = asfFile.Position;

                            bool doneParsing = false;

                            // only parse up to 6 packets
                            while (!doneParsing && asfFile.Position <= (6 * ASFConstants.PACKET_SIZE))
                            {
                                // payloadNum restarts with each packet and packetNum grows by one
                                // per packet, so each payload gets its own tweak, Iv0Value +
                                // packetNum * 8 + payloadNum.
                                encryptionContext.payloadNum = 0;

                                // Seeking to the packet's start on each pass puts the reader back
                                // on the packet boundary, whatever the payload loop consumed.
                                asfFile.Position = PacketStartPosition;

                                Reader.ReadByte();
                                Reader.ReadBytes(2);

                                bool HasLengthType = false;
                                byte Flags = Reader.ReadByte();
                                byte Flags2 = Reader.ReadByte();

                                if ((Flags & 0x01) != 0)
                                {
                                    HasLengthType = true;
                                }

                                byte SequenceType = (byte)((Flags & 0x06) >> 1);
                                byte PaddingType = (byte)((Flags & 0x18) >> 3);
                                byte PacketLengthType = (byte)((Flags & 0x60) >> 5);

                                // Remove Send Time, Add duration
                                ReadForType(Reader, PacketLengthType);
                                ReadForType(Reader, SequenceType);
                                uint PaddingSize = ReadForType(Reader, PaddingType);

                                byte MultiPaddingType = (byte)(Flags2 & 0x03);
                                byte PayloadLengthType = (byte)((Flags2 & 0x0C) >> 2);
                                byte PayloadLengthType2 = (byte)((Flags2 & 0x30) >> 4);

                                UInt32 PacketSendTime = Reader.ReadUInt32();
                                UInt16 PacketDuration = Reader.ReadUInt16();

                                int PayloadCount = 1;
                                byte PayloadLength2 = 0;

                                if (HasLengthType == true)
                                {
                                    byte PayloadByte = Reader.ReadByte();
                                    PayloadCount = (PayloadByte & 0x3F);
                                    PayloadLength2 = (byte)((PayloadByte >> 6) & 0x3F);
                                }

                                if (success == true)
                                {
                                    long PayloadPos = asfFile.Position;
                                    long TotalPaddingSize = ASFConstants.PACKET_SIZE - (PayloadPos - PacketStartPosition) - PaddingSize;

                                    // Assume PT_SINGLE
                                    for (int i = 0; ((!doneParsing) && (i < PayloadCount)); i++)
                                    {
                                        int StreamId = Reader.ReadByte() & 0x7F;

                                        ReadForType(Reader, PayloadLengthType2);
                                        ReadForType(Reader, PayloadLengthType);
                                        UInt32 MediaObjectNum = ReadForType(Reader, MultiPaddingType);

                                        Reader.ReadBytes((int)MediaObjectNum);

                                        long Size2;

                                        if (HasLengthType == true)
                                        {
                                            Size2 = ReadForType(Reader, PayloadLength2);
                                        }
                                        else
                                        {
                                            Size2 = TotalPaddingSize - (asfFile.Position - PayloadPos);
                                        }

                                        if (StreamId == myVideoInfo.AsfStreamId)
                                        {
                                            // ReadVideoData decrypts the payload when
                                            // encryptionMode is 2 and stores any SPS, PPS or VPS
                                            // it finds; later ones overwrite earlier ones.
                                            success = ReadVideoData(Reader, (int)Size2, myVideoInfo, encryptionContext);
                                            if (myVideoInfo.VideoStreamType == AsfVideoSpecificData.CodecType.AVC)
                                            {
                                                // For an UNKNOWN codec doneParsing never becomes
                                                // true, so the scan runs on to the position bound.
                                                doneParsing = ((myVideoInfo.Pps != null) && (myVideoInfo.Sps != null));
                                            }
                                            else if (myVideoInfo.VideoStreamType == AsfVideoSpecificData.CodecType.HEVC)
                                            {
                                                doneParsing = ((myVideoInfo.Vps != null) && (myVideoInfo.Pps != null) && (myVideoInfo.Sps != null));
                                            }
                                        }
                                        else
                                        {
                                            // Payloads of other streams are skipped by size alone,
                                            // without being decrypted.
                                            asfFile.Position += Size2;
                                        }
                                        // Counted for skipped payloads too, so the tweak of each
                                        // video payload matches its index within the packet.
                                        encryptionContext.payloadNum++;
                                    }
                                }
                                PacketStartPosition += ASFConstants.PACKET_SIZE;
                                encryptionContext.packetNum++;
                            }

                            // If the bound is reached without all parameter sets, success keeps
                            // the value it already had, and videoInfo is returned with whatever
                            // fields were found.
                            if (doneParsing)
                            {
                                success = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                success = false;
            }

            if (success == true)
            {
                videoInfo = myVideoInfo;
            }

            return success;
        }

        /// <summary>
        /// Checks oldPassword against the validation block, then rewraps the content-key block
        /// under newPassword with a fresh random IV and writes it back into the file. It returns
        /// false on a wrong old password or on any exception. It returns true otherwise, including
        /// when there is no mode-2 encryption object and nothing is written. The wrong-password
        /// error is logged only while errorReported is false, and the flag is then set.
        /// </summary>
        public static bool ChangeFilePassword(FileInfo fileInfo, string newPassword, string oldPassword, ref bool errorReported)
        {
            try
            {
                RNGCryptoServiceProvider randomInitVector = new RNGCryptoServiceProvider();
                var oldEncryptionContext = new EncryptionContext();
                var newEncryptionContext = new EncryptionContext();

                oldEncryptionContext.packetNum = 0;
                oldEncryptionContext.payloadNum = 0;

                newEncryptionContext.packetNum = 0;
                newEncryptionContext.payloadNum = 0;

                var oldPasswordArray = ASCIIEncoding.ASCII.GetBytes(oldPassword);
                var newPasswordArray = ASCIIEncoding.ASCII.GetBytes(newPassword);

                using (SHA256 mySHA256 = SHA256.Create())
                {
                    GenerateSHA256Key(oldPasswordArray, mySHA256, oldEncryptionContext);
                    GenerateSHA256Key(newPasswordArray, mySHA256, newEncryptionContext);
                }

                // FileShare.ReadWrite lets the write stream opened further down share the file
                // while this reader stays open.
                using (FileStream asfFile = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (BinaryReader Reader = new BinaryReader(asfFile))
                    {
                        AsfFilesEventsInfo events = new AsfFilesEventsInfo();
                        AsfStreamInfo videoInfo = new AsfStreamInfo();

                        Stream stream = Reader.BaseStream;

                        // Parse the ASF header to find the ENCRYTION header
                        Guid asfHeaderGuid = new Guid(Reader.ReadBytes(AesValidationSize));

                        ulong headerSize = Reader.ReadUInt64();

                        // The file must start with the header object; otherwise the throw is
                        // caught below, logged and returned as false.
                        if (asfHeaderGuid != new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C"))
                        {
                            // ASF_HEADER = 75B22630-668E-11CF-A6D9-00AA0062CE6C;
                            throw new Exception("the header was not found");
                        }

                        // Object count and two reserved bytes of the header object, the same
                        // layout ParseHeaderObject reads.
                        int Count = 0;
                        Count = Reader.ReadInt32();
                        Reader.ReadByte();
                        Reader.ReadByte();

                        Guid encryptionHeaderGuid = new Guid("18890C99-D83E-4352-8CF9-ACB165CA639D");

                        long currentPosition = stream.Position;

                        // Each object is reached by seeking to currentPosition, which advances by
                        // the object's declared size, so bytes left unread inside an object never
                        // shift the walk.
                        for (int i = 0; i < Count; i++)
                        {
                            stream.Position = currentPosition;

                            Guid Guid2 = new Guid(Reader.ReadBytes(AesValidationSize));
                            headerSize = Reader.ReadUInt64();

                            if ((Guid2 == encryptionHeaderGuid) && (oldEncryptionContext != null))
                            {
                                oldEncryptionContext.encryptionMode = Reader.ReadUInt32();

                                if (oldEncryptionContext.encryptionMode == 2)
                                {
                                    // The stored IV is the tweak base for unwrapping the key under
                                    // the old password.
                                    Reader.Read(oldEncryptionContext.Iv, 0, AesIvSize);
                                    oldEncryptionContext.Iv0Value = BitConverter.ToUInt64(oldEncryptionContext.Iv, 0);

                                    // The new IV is random, so the rewrapped block differs from
                                    // the old one even when the new password equals the old.
                                    newEncryptionContext.Iv = new byte[AesIvSize];
                                    randomInitVector.GetBytes(newEncryptionContext.Iv);
                                    newEncryptionContext.Iv0Value = BitConverter.ToUInt64(newEncryptionContext.Iv, 0);

                                    // The header now is dynamic length
                                    var fileParser = new AsfFileParser.AsfFileParser(fileInfo.FullName);

                                    // Parsed only to get the validation block; the wrapped key
                                    // block itself is read from the raw stream right after the IV.
                                    fileParser.ParseFile(true, true, false);
                                    var encryptionHeaderObject = fileParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject)
                                        .GetHeaderObject<AsfEncryptionHeaderObject>(HeaderObjectType.EncryptionHeader);

                                    byte[] encryptedKeyData = new byte[AesKeyAndIvSize];
                                    byte[] decryptedKeyData = new byte[AesKeyAndIvSize];

                                    Reader.Read(encryptedKeyData, 0, AesKeyAndIvSize);

                                    // On success decryptedKeyData holds the plain content key and
                                    // IV, and oldEncryptionContext now carries that key instead of
                                    // the password key.
                                    if (!IsDecryptionSuccessful(oldEncryptionContext, encryptionHeaderObject.Validation, encryptedKeyData, decryptedKeyData))
                                    {
                                        if (!errorReported)
                                        {
                                            errorReported = true;
                                            IonLogger.GetInstance().Log(TraceModule.VideoArchive, TraceLevel.Error, "Invalid encryption key for stored file: {0}", fileInfo.FullName);
                                        }
                                        return false;
                                    }

                                    // Wraps the same 72-byte content key and IV under the new
                                    // password key, using newEncryptionContext.Iv0Value as the
                                    // tweak. The validation block is left as it is, because it is
                                    // checked with the content key, which does not change.
                                    EncryptData(AesKeyAndIvSize, newEncryptionContext, decryptedKeyData, encryptedKeyData);

                                    // Update w/new password
                                    using (FileStream modifyStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                                    {
                                        using (BinaryWriter modifyWriter = new BinaryWriter(modifyStream))
                                        {
                                            // 28 is the 16-byte GUID plus the 8-byte size plus the
                                            // 4-byte mode, which is the offset of the IV inside
                                            // the encryption object; the new IV and the 72-byte
                                            // block are written over the old ones.
                                            modifyWriter.Seek((Int32)(currentPosition + 28), SeekOrigin.Begin);

                                            modifyWriter.Write(newEncryptionContext.Iv);
                                            modifyWriter.Write(encryptedKeyData);
                                        }
                                    }
                                }
                            }

                            currentPosition += (long)headerSize;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.VideoArchive, TraceLevel.Error, "Exception during password change on file {0}: {1}", fileInfo.FullName, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks a password against a file's encryption object. It returns true when the scheme is
        /// UNKNOWN or the AES_XTS validation passes. It returns false when there is no encryption
        /// object, for any other scheme, on a wrong password or on an exception.
        /// </summary>
        public static bool IsFileDecryptable(FileInfo fileInfo, string password)
        {
            try
            {
                var encryptionContext = new EncryptionContext();
                encryptionContext.packetNum = 0;
                encryptionContext.payloadNum = 0;

                var passwordArray = ASCIIEncoding.ASCII.GetBytes(password);

                var fileParser = new AsfFileParser.AsfFileParser(fileInfo.FullName);

                fileParser.ParseFile(true, false, false);
                // The null-conditional keeps a missing header object from throwing; both a missing
                // header object and a missing encryption object end in the warning below.
                var encryptionHeaderObject = fileParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject)
                    ?.GetHeaderObject<AsfEncryptionHeaderObject>(HeaderObjectType.EncryptionHeader);

                if (encryptionHeaderObject == null)
                {
                    IonLogger.GetInstance().Log(TraceModule.VideoArchive, TraceLevel.Warn,
                        "Could not extract encryption data for file " + fileInfo.FullName);
                }
                else
                {
                    // A file whose scheme is UNKNOWN counts as decryptable with any password.
                    if (encryptionHeaderObject.Scheme == AsfEncryptionHeaderObject.EncryptionScheme.UNKNOWN)
                    {
                        return true;
                    }

                    using (SHA256 mySHA256 = SHA256.Create())
                    {
                        GenerateSHA256Key(passwordArray, mySHA256, encryptionContext);
                    }

                    if ((encryptionContext != null) && (encryptionHeaderObject.Scheme == AsfEncryptionHeaderObject.EncryptionScheme.AES_XTS))
                    {
                        // Setting mode 2 and taking Iv0Value from IV0 gives the same state
                        // ParseHeaderObject sets from the raw header before unwrapping.
                        encryptionContext.encryptionMode = 2;
                        encryptionContext.Iv0Value = BitConverter.ToUInt64(encryptionHeaderObject.IV0, 0);

                        byte[] decryptedKeyData = new byte[AesKeyAndIvSize];

                        return IsDecryptionSuccessful(encryptionContext, encryptionHeaderObject.Validation,
                            encryptionHeaderObject.EncryptedKey, decryptedKeyData);
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.VideoArchive, TraceLevel.Error, "Exception during password change on file {0}: {1}", fileInfo.FullName, ex);
            }

            return false;
        }

        /// <summary>
        /// Unwraps the 72-byte key block with the context's current key and Iv0Value, installs the
        /// result as the context's key and IV, and decrypts the validation block with them. The
        /// context stays changed even when validation fails. The check passes when each of the
        /// first 8 decrypted bytes is the two's-complement negation of the byte 8 places later: ~(x
        /// - 1) equals -x, so result[8] = 0x05 needs result[0] = 0xFB.
        /// </summary>
        public static bool IsDecryptionSuccessful(EncryptionContext aesXtsContext, byte[] validation, byte[] encryptedKeyData, byte[] decryptedKeyData)
        {
            DecryptData(AesKeyAndIvSize, aesXtsContext, encryptedKeyData, decryptedKeyData);

            // Overwrites the password-derived key array in place; from here on the context holds
            // the content key.
            Array.Copy(decryptedKeyData, aesXtsContext.encryptionKey, AesKeySize);

            for (int i = 0; i < AesIvSize; i++)
            {
                aesXtsContext.Iv[i] = decryptedKeyData[AesKeySize + i];
            }

            // The tweak base now comes from the decrypted IV, so the validation block and any
            // later payloads use the content IV, not the header IV.
            aesXtsContext.Iv0Value = BitConverter.ToUInt64(aesXtsContext.Iv, 0);

            byte[] result = new byte[AesValidationSize];

            DecryptData(AesValidationSize, aesXtsContext, validation, result);

            for (int i = 0; i < AesIvSize; i++)
            {
                if (result[i] != (byte)(~(result[i + AesIvSize] - 1)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Walks the header object's child objects and fills in stream ids, video size and codec,
        /// event definitions, initial event states, encoder settings and, when a context is given,
        /// the content key. HeaderSize receives the header object's size even on failure. It fails
        /// when the first GUID is not the header GUID, when the password check fails, or when the
        /// events stream id, the events object or the initial-state object is missing.
        /// </summary>
        private static bool ParseHeaderObject(BinaryReader Reader, AsfFilesEventsInfo EventsInfo, AsfStreamInfo videoInfo, ref ulong HeaderSize, EncryptionContext encryptionContext)
        {
            bool success = true;
            bool foundEvents = false;
            bool foundData = false;

            Stream stream = Reader.BaseStream;

            Guid Guid = new Guid(Reader.ReadBytes(AesValidationSize));
            HeaderSize = Reader.ReadUInt64();

            if (Guid != new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C"))
            {
                // ASF_HEADER = 75B22630-668E-11CF-A6D9-00AA0062CE6C;
                success = false;
            }

            int Count = 0;

            if (success == true)
            {
                // Object count, then two reserved bytes.
                Count = Reader.ReadInt32();
                Reader.ReadByte();
                Reader.ReadByte();
            }

            Guid StreamPropertyGuid = new Guid("B7DC0791-A9B7-11CF-8EE6-00C00C205365");
            Guid AudioGuid = new Guid("3AFB65E2-47EF-40F2-AC2C-70A90D71D343");
            Guid VideoGuid = new Guid("BC19EFC0-5B4D-11CF-A8FD-00805F5C442B");
            Guid AdvancedMutualExclusionGuid = new Guid("108E09AF-DF50-4D35-A007-87BB9AC32FAD");
            Guid EventsGuid = new Guid("FFEBD357-005B-4E1D-BA1D-EE4F70D3C3E3");
            Guid EventsInitialGuid = new Guid("26075665-ECF7-4DA0-8AF8-7369F445D0F0");
            Guid EncryptionGuid = new Guid("18890C99-D83E-4352-8CF9-ACB165CA639D");
            Guid VideoSpecificDataGuid = new Guid("975647B9-6450-4169-BED3-B38CAA9E93C5");
            Guid VideoSpecificDataExtraGuid = new Guid("5B235A43-497B-4E6C-9761-79E2348A80C3");

            if (success == true)
            {
                long CurrentPos = stream.Position;

                // Each object starts at CurrentPos and the walk moves on by the declared
                // ObjectSize, so a branch may read only part of its object.
                for (int i = 0; i < Count; i++)
                {
                    stream.Position = CurrentPos;

                    Guid = new Guid(Reader.ReadBytes(AesValidationSize));
                    ulong ObjectSize = Reader.ReadUInt64();

                    if (Guid == StreamPropertyGuid)
                    {
                        // The second GUID is the stream type; only audio and video streams are
                        // examined further.
                        Guid Guid2 = new Guid(Reader.ReadBytes(AesValidationSize));
                        if ((Guid2 == AudioGuid) || (Guid2 == VideoGuid))
                        {
                            // Skips a 16-byte GUID and an 8-byte field, then reads two lengths,
                            // the stream flags word and 4 reserved bytes.
                            Reader.ReadBytes(AesValidationSize);
                            Reader.ReadInt64();
                            UInt32 DataSize = Reader.ReadUInt32();
                            UInt32 FormatSize = Reader.ReadUInt32();
                            // The low 7 bits of this word are the stream number, as in the packet
                            // payload headers.
                            UInt16 StreamNum = Reader.ReadUInt16();
                            UInt32 Reserved = Reader.ReadUInt32();

                            if (Guid2 == AudioGuid)
                            {
                                // An audio-typed stream is taken as the events stream only when
                                // the GUID 16 bytes into its type-specific data is
                                // AdvancedMutualExclusionGuid.
                                Reader.ReadBytes(AesValidationSize);
                                Guid Guid3 = new Guid(Reader.ReadBytes(AesValidationSize));
                                if (Guid3 == AdvancedMutualExclusionGuid)
                                {
                                    EventsInfo.StreamId = StreamNum & 0x7F;
                                }
                            }
                            else if (Guid2 == VideoGuid)
                            {
                                videoInfo.AsfStreamId = StreamNum & 0x7F;
                                // Reads width and height, then skips 19 bytes (1 + 2 + 12 + 4) to
                                // reach the 4-byte FourCC.
                                videoInfo.VideoWidth = Reader.ReadUInt32();
                                videoInfo.VideoHeight = Reader.ReadUInt32();
                                Reader.ReadByte();
                                Reader.ReadUInt16();
                                Reader.ReadUInt32();
                                Reader.ReadUInt32();
                                Reader.ReadUInt32();
                                Reader.ReadUInt16();
                                Reader.ReadUInt16();
                                var fourCC = Reader.ReadBytes(4);
                                if (fourCC.SequenceEqual(ASF_H265_FOURCC))
                                {
                                    videoInfo.VideoStreamType = AsfVideoSpecificData.CodecType.HEVC;
                                }
                                else if (fourCC.SequenceEqual(ASF_H264_FOURCC))
                                {
                                    videoInfo.VideoStreamType = AsfVideoSpecificData.CodecType.AVC;
                                }
                                else
                                {
                                    videoInfo.VideoStreamType = AsfVideoSpecificData.CodecType.UNKNOWN;
                                }
                            }
                        }
                    }
                    else if (Guid == EventsGuid)
                    {
                        // Records run to the end of this object, each holding an id, a hash, a
                        // byte length and a UTF-16 label.
                        foundEvents = true;

                        while (stream.Position < (CurrentPos + (long)ObjectSize))
                        {
                            int EventId = Reader.ReadUInt16();
                            int DataHash = Reader.ReadInt32();
                            int HumanLength = Reader.ReadUInt16();

                            string Label;
                            if (HumanLength > 0)
                            {
                                var wcBytes = Reader.ReadBytes(HumanLength);
                                Label = ASCIIEncoding.Unicode.GetString(wcBytes, 0, HumanLength);
                                // Only one trailing NUL is removed from the label.
                                if (Label[Label.Length - 1] == '\0')
                                {
                                    Label = Label.Remove(Label.Length - 1);
                                }
                            }
                            else
                            {
                                // An empty label gets a generated one; for example, id 4 becomes
                                // "Unamed Alarm 4".
                                Label = string.Format("Unamed Alarm {0}", EventId);
                            }

                            EventsInfo.EventsDefinition[EventId] = new AsfFileEventDefinition { AlarmName = Label, AlarmHash = DataHash };
                        }
                    }
                    else if (Guid == EventsInitialGuid)
                    {
                        foundData = true;

                        // A 16-bit mask of the events active at the start; the set bits become the
                        // list of ids still waiting for a source. For 0x0005 the list is [0, 2].
                        UInt32 ActiveEvents = Reader.ReadUInt16();
                        int ActiveEventsCount = 0;
                        List<int> s_EventIdConvert = new List<int>();

                        for (int j = 0; j < 16; j++)
                        {
                            if ((ActiveEvents & (1 << j)) != 0)
                            {
                                ActiveEventsCount++;
                                s_EventIdConvert.Add(j);
                            }
                        }

                        string Source;

                        while (stream.Position < (CurrentPos + (long)ObjectSize))
                        {
                            int EventId = Reader.ReadUInt16();
                            int SrcNameSize = Reader.ReadUInt16();

                            Source = null;

                            if (SrcNameSize > 0)
                            {
                                var wcBytes = Reader.ReadBytes(SrcNameSize);
                                Source = ASCIIEncoding.Unicode.GetString(wcBytes, 0, SrcNameSize);
                                if (Source[Source.Length - 1] == '\0')
                                {
                                    Source = Source.Remove(Source.Length - 1);
                                }
                            }

                            // Only ids named in the mask are accepted, and each only once: with
                            // mask 0x0005 an entry for id 1 is ignored and a second entry for id 2
                            // is dropped.
                            if (s_EventIdConvert.Contains(EventId))
                            {
                                s_EventIdConvert.Remove(EventId);
                                EventsInfo.InitialSource[EventId] = Source;
                                // Sets bit EventId of InitialState; for example, id 2 sets 0x4.
                                EventsInfo.InitialState |= (1 << EventId);
                            }
                        }
                    }
                    else if (Guid == EncryptionGuid)
                    {
                        // encryption information
                        if (encryptionContext != null)
                        {
                            // Mode 2 is followed by an 8-byte IV, the 72-byte wrapped key block
                            // and the 16-byte validation block; other modes leave the rest of the
                            // object unread.
                            encryptionContext.encryptionMode = Reader.ReadUInt32();

                            if (encryptionContext.encryptionMode == 2)
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    encryptionContext.Iv[j] = Reader.ReadByte();
                                }
                                encryptionContext.Iv0Value = BitConverter.ToUInt64(encryptionContext.Iv, 0);

                                byte[] encryptedKeyData = new byte[AesKeyAndIvSize];
                                for (int j = 0; j < AesKeyAndIvSize; j++)
                                {
                                    encryptedKeyData[j] = Reader.ReadByte();
                                }

                                byte[] validation = new byte[AesValidationSize];
                                for (int j = 0; j < AesValidationSize; j++)
                                {
                                    validation[j] = Reader.ReadByte();
                                }

                                byte[] decryptedKeyData = new byte[AesKeyAndIvSize];

                                // A wrong password makes this false, and the final check below can
                                // only keep it false.
                                success = IsDecryptionSuccessful(encryptionContext, validation, encryptedKeyData, decryptedKeyData);
                            }
                        }
                    }
                    else if (Guid == VideoSpecificDataGuid)
                    {
                        // Four UInt32 settings; the variant below adds a length-prefixed UTF-16
                        // profile name.
                        videoInfo.VideoFramerate = Reader.ReadUInt32();
                        videoInfo.VideoBitrate = Reader.ReadUInt32();
                        videoInfo.AltetixVideoStreamId = Reader.ReadUInt32();
                        videoInfo.AltetixAudioStreamId = Reader.ReadUInt32();
                    }
                    else if (Guid == VideoSpecificDataExtraGuid)
                    {
                        // this guid is to allow for backwards compatibility
                        videoInfo.VideoFramerate = Reader.ReadUInt32();
                        videoInfo.VideoBitrate = Reader.ReadUInt32();
                        videoInfo.AltetixVideoStreamId = Reader.ReadUInt32();
                        videoInfo.AltetixAudioStreamId = Reader.ReadUInt32();

                        // The length is in bytes and trailing NULs are trimmed from the decoded
                        // text, so 8 bytes give up to 4 characters.
                        var bytelength = Reader.ReadUInt16();
                        if (bytelength > 0)
                        {
                            var profile = Reader.ReadBytes(bytelength);

                            videoInfo.VideoProfileId = ASCIIEncoding.Unicode.GetString(profile, 0, bytelength);
                            videoInfo.VideoProfileId = videoInfo.VideoProfileId.TrimEnd(new char[] { '\0' });
                        }
                    }

                    CurrentPos += (long)ObjectSize;
                }

                // Requires the events objects even for callers that want only video data, such as
                // GetVideoInfo.
                if ((EventsInfo.StreamId == 0) || (foundEvents == false) || (foundData == false))
                {
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Reads a field whose size is chosen by a 2-bit length code: 0 reads nothing and gives 0,
        /// 1 reads a byte, 2 a UInt16 and 3 a UInt32. Any other value also reads nothing.
        /// </summary>
        private static uint ReadForType(BinaryReader Reader, int Type)
        {
            uint Size = 0;

            if (Type == 1)
            {
                Size = Reader.ReadByte();
            }
            else if (Type == 2)
            {
                Size = Reader.ReadUInt16();
            }
            else if (Type == 3)
            {
                Size = Reader.ReadUInt32();
            }

            return Size;
        }

        /// <summary>
        /// Reads PayloadSize bytes from the packet first and decodes them from a separate buffer,
        /// so the packet reader ends just past the payload whatever the decode reads. The buffer
        /// must start with version word 1, followed by a UInt16 record count. Each record holds an
        /// 8-byte millisecond time, an id, state flags and a byte-length-prefixed UTF-16 source
        /// name.
        /// </summary>
        private bool ReadEventsData(BinaryReader Reader, int PayloadSize, AsfFilesEventsInfo EventData)
        {
            bool success = true;
            var payloadBytes = Reader.ReadBytes(PayloadSize);

            using (var memoryStream = new MemoryStream(payloadBytes))
            {
                using (BinaryReader payloadReader = new BinaryReader(memoryStream))
                {
                    if (payloadReader.ReadUInt16() != 0x0001)
                    {
                        success = false;
                    }
                    else
                    {
                        int EventsNum = payloadReader.ReadUInt16();

                        for (int i = 0; i < EventsNum; ++i)
                        {
                            ulong Time = payloadReader.ReadUInt64();
                            int EventId = payloadReader.ReadUInt16();
                            int StateFlags = payloadReader.ReadUInt16();
                            int NameLength = payloadReader.ReadUInt16();

                            string Source = string.Empty;

                            if (NameLength > 0)
                            {
                                var wcBytes = payloadReader.ReadBytes(NameLength);
                                Source = ASCIIEncoding.Unicode.GetString(wcBytes, 0, NameLength);
                                if (Source[Source.Length - 1] == '\0')
                                {
                                    Source = Source.Remove(Source.Length - 1);
                                }
                            }

                            var u = new AsfFilesEvents();

                            u.Id = EventId;
                            // On is the event's own bit in the state flags: id 3 with flags 0x0009
                            // gives true, and with 0x0001 gives false.
                            u.On = ((StateFlags & (1 << EventId)) != 0);
                            u.Source = Source;
                            u.UpdatedState = StateFlags;
                            // Time counts milliseconds from ASFConstants.Epoc; 1500 gives Epoc
                            // plus 1.5 seconds.
                            u.Timestamp = (ASFConstants.Epoc.AddMilliseconds(Time));

                            EventData.Events.Add(u);
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Decrypts the payload when encryptionMode is 2 and finds every 4-byte start code 00 00 00
        /// 01 in it. The bytes between a start code and the next one, or the end, are stored as
        /// SPS, PPS or VPS according to the codec. It always returns true.
        /// </summary>
        private static bool ReadVideoData(BinaryReader reader, int payloadSize, AsfStreamInfo videoData, EncryptionContext encryptionContext)
        {
            var success = true;
            var payload = reader.ReadBytes(payloadSize);
            var decryptedData = payload;

            // The tweak comes from the context's current packetNum and payloadNum, so the caller
            // must set them for this payload beforehand.
            if (encryptionContext.encryptionMode == 0x0002)
            {
                // decrypt the data
                decryptedData = new byte[payloadSize];
                DecryptData(payloadSize, encryptionContext, payload, decryptedData);
            }

            UInt32 searchWord = 0;
            var naluLocations = new List<int>();

            using (var memoryStream = new MemoryStream(decryptedData))
            {
                using (BinaryReader nalReader = new BinaryReader(memoryStream))
                {
                    while (nalReader.BaseStream.Position < nalReader.BaseStream.Length)
                    {
                        // searchWord keeps the last four bytes read and equals 1 only right after
                        // 00 00 00 01; Position - 4 is then the start code's offset. Three-byte
                        // start codes are not detected.
                        searchWord = (searchWord << 8) | nalReader.ReadByte();
                        if (searchWord == 1)
                        {
                            naluLocations.Add((int)nalReader.BaseStream.Position - 4);
                        }
                    }

                    for (int i = 0; i < naluLocations.Count; i++)
                    {
                        int NALULength;
                        if (i < (naluLocations.Count - 1))
                        {
                            // Each unit runs to the next start code. For start codes at 0 and 20,
                            // the first unit's length is 20 and the stored parameter set is the 16
                            // bytes at offsets 4 to 19.
                            NALULength = naluLocations[i + 1] - naluLocations[i];
                        }
                        else
                        {
                            NALULength = (int)nalReader.BaseStream.Length - naluLocations[i];
                        }

                        nalReader.BaseStream.Position = naluLocations[i] + 4;

                        switch (videoData.VideoStreamType)
                        {
                        case AsfVideoSpecificData.CodecType.AVC:
                            {
                                // The H.264 NAL type is the low 5 bits of the first byte: 0x67
                                // gives 7 (SPS) and 0x68 gives 8 (PPS).
                                var nalUnitType = (H264NALPacketType)(nalReader.ReadByte() & 0x1F);

                                switch (nalUnitType)
                                {
                                case H264NALPacketType.NAL_UNIT_SPS:
                                    videoData.Sps = new byte[NALULength - 4];
                                    Array.Copy(decryptedData, naluLocations[i] + 4, videoData.Sps, 0, videoData.Sps.Length);
                                    break;

                                case H264NALPacketType.NAL_UNIT_PPS:
                                    videoData.Pps = new byte[NALULength - 4];
                                    Array.Copy(decryptedData, naluLocations[i] + 4, videoData.Pps, 0, videoData.Pps.Length);
                                    break;
                                }
                                break;
                            }
                        case AsfVideoSpecificData.CodecType.HEVC:
                            {
                                // h265 NAL header is 2 bytes (vs the single byte for h264)
                                var nalUnitType = (H265NALPacketType)((nalReader.ReadByte() >> 1) & 0x3F);
                                // The type is bits 1 to 6 of the first header byte: 0x40 gives 32
                                // (VPS), 0x42 gives 33 (SPS) and 0x44 gives 34 (PPS).
                                switch (nalUnitType)
                                {
                                case H265NALPacketType.NAL_UNIT_PPS:
                                    videoData.Pps = new byte[NALULength - 4];
                                    Array.Copy(decryptedData, naluLocations[i] + 4, videoData.Pps, 0, videoData.Pps.Length);
                                    break;
                                case H265NALPacketType.NAL_UNIT_SPS:
                                    videoData.Sps = new byte[NALULength - 4];
                                    Array.Copy(decryptedData, naluLocations[i] + 4, videoData.Sps, 0, videoData.Sps.Length);
                                    break;
                                case H265NALPacketType.NAL_UNIT_VPS:
                                    videoData.Vps = new byte[NALULength - 4];
                                    Array.Copy(decryptedData, naluLocations[i] + 4, videoData.Vps, 0, videoData.Vps.Length);
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Only the NAL types that ReadVideoData stores; any other value falls through its switch.
        /// </summary>
        private enum H264NALPacketType
        {
            NAL_UNIT_SPS = 7,
            NAL_UNIT_PPS = 8
        }

        private enum H265NALPacketType
        {
            NAL_UNIT_VPS = 32, //0x20
            NAL_UNIT_SPS = 33,
            NAL_UNIT_PPS = 34,
        }

        /// <summary>
        /// Checks a header object's declared size against a per-type limit, matched by the GUID's
        /// upper-case string. Header and header extension objects must have their exact size, and
        /// the other listed types a size between their minimum and ASFConstants.MaxHeaderSize. Any
        /// unlisted GUID is rejected.
        /// </summary>
        private bool IsValidAsfHeader(Guid guid, ulong headerSize)
        {
            bool retVal = true;

            switch (guid.ToString().ToUpper())
            {
                case ASFConstants.HeaderObject:
                    retVal = (headerSize == ASFConstants.HeaderObjectSize);
                    break;

                case ASFConstants.FilePropertiesObject:
                    retVal = ((headerSize >= ASFConstants.FilePropertiesObjectSize) && (headerSize <= ASFConstants.MaxHeaderSize));
                    break;

                case ASFConstants.StreamPropertiesObject:
                    retVal = ((headerSize >= ASFConstants.StreamPropertiesObjectSize) && (headerSize <= ASFConstants.MaxHeaderSize));
                    break;

                case ASFConstants.HeaderExtensionObject:
                    retVal = (headerSize == ASFConstants.HeaderExtensionObjectSize);
                    break;

                case ASFConstants.CodecListObject:
                    retVal = ((headerSize >= ASFConstants.CodecListObjectSize) && (headerSize <= ASFConstants.MaxHeaderSize));
                    break;

                case ASFConstants.ContentDescriptionObject:
                    retVal = ((headerSize >= ASFConstants.ContentDescriptionObjectSize) && (headerSize <= ASFConstants.MaxHeaderSize));
                    break;

                case ASFConstants.StreamBitratePropertiesObject:
                    retVal = ((headerSize >= ASFConstants.StreamBitratePropertiesObjectSize) && (headerSize <= ASFConstants.MaxHeaderSize));
                    break;

                case ASFConstants.MetadataObject:
                    retVal = ((headerSize >= ASFConstants.MetadataObjectSize) && (headerSize <= ASFConstants.MaxHeaderSize));
                    break;

                default:
                    retVal = false;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Splits the password bytes in two and puts the SHA-256 of each half into one 32-byte half
        /// of the 64-byte key. For the 5 bytes "abcde", the first digest covers "ab" and the second
        /// covers "cde", so an odd extra byte goes to the second half. Calling Initialize before
        /// each TransformFinalBlock starts a fresh digest.
        /// </summary>
        public static void GenerateSHA256Key(Byte[] passwordData, SHA256 mySHA256, EncryptionContext aesXtsContext)
        {
            var key = new Byte[AesKeySize];

            mySHA256.Initialize();
            mySHA256.TransformFinalBlock(passwordData, 0, passwordData.Length / 2);
            mySHA256.Hash.CopyTo(key, 0);

            mySHA256.Initialize();
            mySHA256.TransformFinalBlock(passwordData, passwordData.Length / 2, passwordData.Length - (passwordData.Length / 2));
            mySHA256.Hash.CopyTo(key, 32);

            // Replaces encryptionKey with a new array, so any earlier reference to the old array
            // keeps the old bytes.
            aesXtsContext.encryptionKey = key;
            aesXtsContext.keySize = AesKeySize;
        }

        /// <summary>
        /// XTS-AES-256 with the context's 64-byte key, with the tweak Iv0Value + packetNum * 8 +
        /// payloadNum; for example, Iv0Value 100, packet 2 and payload 3 give 119. It writes size
        /// bytes of decryptedData into encryptedData at outputOffset.
        /// </summary>
        public static void EncryptData(int size, EncryptionContext encryptionContext, Byte[] decryptedData, Byte[] encryptedData, int outputOffset = 0)
        {
            using (XtsCryptoTransform transform = (XtsCryptoTransform)XtsAes256.Create(encryptionContext.encryptionKey).CreateEncryptor())
            {
                UInt64 IV = encryptionContext.Iv0Value + (encryptionContext.packetNum << 3) + encryptionContext.payloadNum;
                transform.TransformBlock(decryptedData, 0, size, encryptedData, outputOffset, IV);
            }
        }

        /// <summary>
        /// Inverse of EncryptData with the same tweak formula, so data decrypts correctly only with
        /// the key, Iv0Value, packetNum and payloadNum that were used to encrypt it.
        /// </summary>
        public static void DecryptData(int size, EncryptionContext encryptionContext, Byte[] encryptedData, Byte[] decryptedData, int outputOffset = 0)
        {
            using (XtsCryptoTransform transform = (XtsCryptoTransform)XtsAes256.Create(encryptionContext.encryptionKey).CreateDecryptor())
            {
                UInt64 IV = encryptionContext.Iv0Value + (encryptionContext.packetNum << 3) + encryptionContext.payloadNum;
                transform.TransformBlock(encryptedData, 0, size, decryptedData, outputOffset, IV);
            }
        }

        /// <summary>
        /// Packs four characters into their low bytes; for example, 'h','2','6','4' becomes 0x68
        /// 0x32 0x36 0x34.
        /// </summary>
        private static byte[] ION_FOURCC(char a, char b, char c, char d)
        {
            return new byte[] { (byte)a, (byte)b, (byte)c, (byte)d };
        }

        /// <summary>
        /// Reuses m_AsfParser when it already holds a parse of the same path, compared
        /// case-insensitively. Otherwise it builds a new parser and parses, setting m_AsfParser to
        /// null on a false result or an exception. A cached parse is not refreshed when the file
        /// changes on disk, and a null cache always leads to a new parse.
        /// </summary>
        private void InitializeAsfParser(FileInfo fi)
        {
            var isValid = true;

            if ((m_AsfParser == null) || (string.Compare(m_AsfParser.Filename, fi.FullName, true) != 0))
            {
                m_AsfParser = new AsfFileParser.AsfFileParser(fi.FullName);
                isValid = false;
            }

            if (!isValid)
            {
                try
                {
                    if (!m_AsfParser.ParseFile(true, false, true))
                    {
                        m_AsfParser = null;
                    }
                }
                catch
                {
                    m_AsfParser = null;
                }
            }
        }
    }
}
