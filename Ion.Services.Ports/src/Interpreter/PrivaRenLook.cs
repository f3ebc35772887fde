/*
 * Turns a framed byte command protocol into typed requests, runs each against the playback,
 * recorder, media index, storage, system and video input services, and encodes the replies in the
 * same framing. DataReceived gathers raw bytes from STX to ETX, and ProcessMessage unescapes the
 * frame, checks its checksum and passes it to a per-opcode parser. The parsed request is enqueued
 * on m_MessagesToProcess. ProcessReceivedMessage switches on a request's type and calls one
 * Internal handler, which builds one or more response objects whose Serialize produces the escaped
 * outgoing frame. The receive buffers and their fill count are shared by DataReceived,
 * ProcessMessage and the parsers, so the parsers only give correct results while ProcessMessage is
 * working on the frame still held in those buffers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Interpreter
{
    /// <summary>
    /// A request frame has no STATUS byte, so its parameter count sits at index 2 and its
    /// parameters start at index 3. A response frame carries STATUS at index 2, so there the count
    /// moves to index 3 and the parameters start at index 4.
    /// </summary>
    public class PrivaRenLook : BaseInterpreter, IInterpreter
    {
        // General frame description
        // STX OPCODE COUNT (PARAM_DATA) CKSUM ETX

        // RESPONSE
        // STX OPCODE STATUS COUNT (PARAM_DATA) CKSUM ETX

        #region internal message management

        private const byte STX_CHAR = 0xA8;                    // STX character
        private const byte ETX_CHAR = 0xFF;                    // ETX character
        /// <summary>
        /// Inside a frame ETX is reserved for the end marker. An ETX byte in the body goes out as
        /// SETX, and a literal SETX or ESC goes out as ESC followed by the byte XOR 0x80, so 0xFE
        /// becomes EE 7E and 0xEE becomes EE 6E. STX is not escaped.
        /// </summary>
        private const byte SETX_CHAR = 0xFE;                   // Substitute for ETX inside a frame
        private const byte ESC_CHAR = 0xEE;                    // Escape character

        /// <summary>
        /// Values for the STATUS byte of a response. The codes from 0x81 upward each report a
        /// failure reason, while 0x01 and 0x02 report success.
        /// </summary>
        private const byte CMD_STATUS_NO_SD = 0x81;              // No SD
        private const byte CMD_STATUS_BAD_SD = 0x82;             // Bad SD
        private const byte CMD_STATUS_NO_SIREN = 0x83;           // No Siren
        private const byte CMD_STATUS_TRACK_NOT_PLAYING = 0x84;  // Not playing a track
        private const byte CMD_STATUS_NO_CLK_FOUND	= 0x85;      // No valid clock
        private const byte CMD_STATUS_SD_FULL		= 0x86;      // SD card full
        private const byte CMD_STATUS_ONLY_M_TRACKS	= 0x87;      // Only m (media) tracks files listed
        private const byte CMD_STATUS_INVALID_CMD   = 0x89;      // Invalid command
        private const byte CMD_STATUS_BAD_SYNTAX    = 0x8A;      // Bad syntax
        private const byte CMD_STATUS_NO_IOF        = 0x8B;      // No IOF File found
        private const byte CMD_STATUS_TOO_MANY_IOF  = 0x8C;      // Too many IOF File found
        private const byte CMD_STATUS_UPDATE_IN_PROGRESS = 0x8D;// Update in progress
        private const byte CMD_STATUS_INVALID_VIDEO_FORMAT = 0x91;// The command does not support the video format currently in use
        private const byte CMD_STATUS_INVALID_BITRATE = 0xA1;// The command does not support the bit rate currently in use
        private const byte CMD_STATUS_INVALID_BITRATE_VIDEO_FORMAT = 0xB1;// Neither the bit rate nor the video format is supported
        private const byte CMD_STATUS_OK            = 0x01;      // OK
        private const byte CMD_STATUS_TRACK_LIST    = 0x02;      // Command is successful and data part contains track list

        private List<byte> m_ControlChars = new List<byte>() { STX_CHAR, ETX_CHAR, SETX_CHAR, ESC_CHAR };

        /// <summary>
        /// Size of both the raw receive buffer and the unescaped copy. Unescaping never lengthens a
        /// frame, so the copy always fits. DataReceived starts over when the raw buffer fills, so a
        /// frame of 256 or more raw bytes is never processed.
        /// </summary>
        private const int INCOMMING_DATA_BUFFER_SIZE = 256;

        /// <summary>
        /// Internal request kinds. The numbering here is not the wire opcode, and Invalid marks a
        /// frame that failed parsing or carried an unknown opcode.
        /// </summary>
        private enum PrivaRenLookMessageType : int
        {
            Invalid = 0,
            PlayPause = 1,
            NextTrack = 2,
            PrevTrack = 3,
            Repeat = 4,
            Siren = 5,
            Elapse = 6,
            Total = 7,
            TrackName = 8,
            MemoryLeft = 9,
            FileInfo = 10,
            GetRtc = 11,
            RecordVideo = 12,
            CfgVideo = 13,
            ListTracks = 14,
            SetRtc = 15,
            LcdMsg = 16,
            Sysinfo = 17,
            FwUpdate = 18,
            LcdRefresh = 19
        }

        /// <summary>
        /// Wire opcode for each request kind. It does not follow the enum order: CfgVideo is 0x0F
        /// while ListTracks is 0x0D and LcdMsg is 0x0E, so always translate through this table.
        /// Invalid has no entry, so indexing with it throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<PrivaRenLookMessageType, byte> OP_CODES = new Dictionary<PrivaRenLookMessageType, byte>() {
            { PrivaRenLookMessageType.PlayPause, (byte)0x01 },
            { PrivaRenLookMessageType.NextTrack, (byte)0x02 },
            { PrivaRenLookMessageType.PrevTrack, (byte)0x03 },
            { PrivaRenLookMessageType.Repeat, (byte)0x04 },
            { PrivaRenLookMessageType.Siren, (byte)0x05 },
            { PrivaRenLookMessageType.Elapse, (byte)0x06 },
            { PrivaRenLookMessageType.Total, (byte)0x07 },
            { PrivaRenLookMessageType.TrackName, (byte)0x08 },
            { PrivaRenLookMessageType.MemoryLeft, (byte)0x09 },
            { PrivaRenLookMessageType.FileInfo, (byte)0x0A },
            { PrivaRenLookMessageType.GetRtc, (byte)0x0B },
            { PrivaRenLookMessageType.RecordVideo, (byte)0x0C },
            { PrivaRenLookMessageType.CfgVideo, (byte)0x0F },
            { PrivaRenLookMessageType.ListTracks, (byte)0x0D },
            { PrivaRenLookMessageType.LcdMsg, (byte)0x0E },
            { PrivaRenLookMessageType.SetRtc, (byte)0x10 },
            { PrivaRenLookMessageType.Sysinfo, (byte)0x11 },
            { PrivaRenLookMessageType.FwUpdate, (byte)0x12 },
            { PrivaRenLookMessageType.LcdRefresh, (byte)0x13 },
        };

        /// <summary>
        /// Codec chosen by a video configuration request. The value invalid stands for a wire code
        /// that is not in VIDEO_CODEC_CODES.
        /// </summary>
        public enum PrivaRenLookVideoCfg_Codec : int
        {
            invalid = 0,
            h264 = 1,
            mpeg4 = 2
        }

        /// <summary>
        /// Bitrate chosen by a video configuration request. The value invalid stands for a wire
        /// code that is not in VIDEO_BITRATE_CODES.
        /// </summary>
        public enum PrivaRenLookVideoCfg_Bitrate : int
        {
            invalid = 0,
            kbps_256 = 1,
            kbps_512 = 2,
            kbps_768 = 3,
            kbps_1024 = 4,
            kbps_1548 = 5,
            kbps_2048 = 6,
        }

        /// <summary>
        /// Wire codes for the codecs. They happen to equal the enum values, but parsing and
        /// encoding still look them up here.
        /// </summary>
        private static readonly Dictionary<PrivaRenLookVideoCfg_Codec, byte> VIDEO_CODEC_CODES = new Dictionary<PrivaRenLookVideoCfg_Codec, byte>() {
            { PrivaRenLookVideoCfg_Codec.h264, (byte)0x01 },
            { PrivaRenLookVideoCfg_Codec.mpeg4, (byte)0x02 },
        };

        /// <summary>
        /// Wire codes for the bitrates run in the reverse order of the enum: kbps_2048 is sent as
        /// 0x01 although its enum value is 6. Never cast between the enum and the wire byte; use
        /// this table.
        /// </summary>
        private static readonly Dictionary<PrivaRenLookVideoCfg_Bitrate, byte> VIDEO_BITRATE_CODES = new Dictionary<PrivaRenLookVideoCfg_Bitrate, byte>() {
            { PrivaRenLookVideoCfg_Bitrate.kbps_2048, (byte)0x01 },
            { PrivaRenLookVideoCfg_Bitrate.kbps_1548, (byte)0x02 },
            { PrivaRenLookVideoCfg_Bitrate.kbps_1024, (byte)0x03 },
            { PrivaRenLookVideoCfg_Bitrate.kbps_768, (byte)0x04 },
            { PrivaRenLookVideoCfg_Bitrate.kbps_512, (byte)0x05 },
            { PrivaRenLookVideoCfg_Bitrate.kbps_256, (byte)0x06 },
        };

        /// <summary>
        /// Base type for a parsed request. Requests without parameters use it directly, and the
        /// subclasses add the decoded parameters.
        /// </summary>
        private class PrivaRenLookMessage : IInterpreterMessage
        {
            public PrivaRenLookMessageType MsgType;

            public PrivaRenLookMessage(PrivaRenLookMessageType MessageType)
            {
                MsgType = MessageType;
            }
        }

        /// <summary>
        /// Request that stands for a rejected frame. It keeps the opcode byte exactly as received,
        /// even an unknown one, so the reply can echo it together with a bad-syntax or
        /// invalid-command status.
        /// </summary>
        private class PrivaRenLookMessage_Error : PrivaRenLookMessage
        {
            public byte OpCode;
            public byte Status;

            public PrivaRenLookMessage_Error(PrivaRenLookMessageType MessageType, byte ErrorOpCode, byte ErrorStatus)
                : base(MessageType)
            {
                OpCode = ErrorOpCode;
                Status = ErrorStatus;
            }
        }
        
        /// <summary>
        /// Request with one switch parameter. On is true for a wire value of 1 and false for 2, and
        /// any other value is rejected during parsing.
        /// </summary>
        private class PrivaRenLookMessage_OnOff : PrivaRenLookMessage
        {
            public bool On;

            public PrivaRenLookMessage_OnOff(PrivaRenLookMessageType MessageType, bool MsgOn)
                : base(MessageType)
            {
                On = MsgOn;
            }
        }

        private class PrivaRenLookMessage_CfgVideo : PrivaRenLookMessage
        {
            public PrivaRenLookVideoCfg_Codec Codec;
            public PrivaRenLookVideoCfg_Bitrate Bitrate;

            public PrivaRenLookMessage_CfgVideo(PrivaRenLookVideoCfg_Codec CfgCodec, PrivaRenLookVideoCfg_Bitrate CfgBitrate)
                : base(PrivaRenLookMessageType.CfgVideo)
            {
                Codec = CfgCodec;
                Bitrate = CfgBitrate;
            }
        }

        /// <summary>
        /// Request asking for up to TrackToList music file names. The count comes from a 24-bit
        /// big-endian parameter.
        /// </summary>
        private class PrivaRenLookMessage_ListTracks : PrivaRenLookMessage
        {
            public int TrackToList;

            public PrivaRenLookMessage_ListTracks(int Nbtracks)
                : base(PrivaRenLookMessageType.ListTracks)
            {
                TrackToList = Nbtracks;
            }
        }

        /// <summary>
        /// Requested clock value, built with DateTimeKind.Utc by ProcessMessage_SetRtc.
        /// </summary>
        private class PrivaRenLookMessage_SetRtc : PrivaRenLookMessage
        {
            public DateTime Time;

            public PrivaRenLookMessage_SetRtc(DateTime MsgTime)
                : base(PrivaRenLookMessageType.SetRtc)
            {
                Time = MsgTime;
            }
        }

        /// <summary>
        /// Two display lines, each decoded from exactly 16 ASCII bytes and not trimmed.
        /// </summary>
        private class PrivaRenLookMessage_LcdMsg : PrivaRenLookMessage
        {
            public string Line1;
            public string Line2;

            public PrivaRenLookMessage_LcdMsg(string LcdLine1, string LcdLine2)
                : base(PrivaRenLookMessageType.LcdMsg)
            {
                Line1 = LcdLine1;
                Line2 = LcdLine2;
            }
        }

        /// <summary>
        /// Response that carries the raw opcode and status bytes and encodes itself into a frame.
        /// Only error replies use it directly, because it needs no OP_CODES lookup.
        /// </summary>
        private class PrivaRenLookResponseMessage_Base : IInterpreterResponseMessage, IInterpreterPublicMsg
        {
            public byte OpCode;
            public byte RequestStatus;

            public PrivaRenLookResponseMessage_Base(byte RequestOpCode, byte Status)
            {
                OpCode = RequestOpCode;
                RequestStatus = Status;
            }

            public virtual byte[] Serialize()
            {
                return WriteMessage(null);
            }

            /// <summary>
            /// Builds the unescaped frame first, adding up the checksum, then makes a second array
            /// that is larger by one byte for each byte that must be escaped. A null ParamData
            /// gives a frame with a count of zero.
            /// </summary>
            protected byte[] WriteMessage(byte[] ParamData)
            {
                // frame is STX (OPCODE CMD PARAM_COUNT (PARAM_DATA)) CHECKSUM ETX
                byte lCheckSum = 0;
                int paramCount = 0;
                if (ParamData != null)
                    paramCount = ParamData.Length;

                // Four header bytes (STX, OPCODE, STATUS, COUNT), then the parameters, the
                // checksum and ETX. With two parameters the frame is 4 + 2 + 2 = 8 bytes before
                // escaping.
                int messageSize = (4 + paramCount + 2); // start where checksum is added 1 byte + etx
                byte[] resMessage = new byte[messageSize];

                resMessage[0] = STX_CHAR; // STX
                // lCheckSum is a byte, so each addition wraps modulo 256. The checksum covers STX
                // and every byte before the checksum slot.
                lCheckSum += resMessage[0];
                resMessage[1] = OpCode;   // OP code
                lCheckSum += resMessage[1];
                resMessage[2] = RequestStatus; // CMD Status
                lCheckSum += resMessage[2];
                // The count is written as a single byte, so it only holds the parameter length up
                // to 255.
                resMessage[3] = (byte)paramCount; //  PARAMCOUNT
                lCheckSum += resMessage[3];
                int i;
                for (i = 0; i < paramCount; i++)
                {
                    resMessage[4 + i] = ParamData[i];
                    lCheckSum += resMessage[4 + i];
                }
                // Example: opcode 0x06, status 0x01 and data 01 2C give A8+06+01+02+01+2C = 0xDE,
                // so the frame is A8 06 01 02 01 2C DE FF.
                resMessage[4 + i] = (byte)(lCheckSum & 0xFF); // ADD CHECKSUM
                resMessage[5 + i] = ETX_CHAR;                         // FINAL ETX

                // Only SETX and ESC grow to two bytes. An ETX in the body is replaced by SETX one
                // for one, so it adds no length. The loop stops before the last slot so the real
                // ETX is neither counted nor escaped.
                int nbExtraBytes = 0;
                for (i = 0; i < messageSize - 1; i++)
                {
                    if ((resMessage[i] == SETX_CHAR) || (resMessage[i] == ESC_CHAR))
                        nbExtraBytes++;
                }

                byte[] result = new byte[messageSize + nbExtraBytes];

                i = 0;
                int j = 0;
                // Copies the body, checksum included, and applies the escaping rule. j moves ahead
                // of i by one for each escaped byte.
                while (i < (messageSize - 1))
                {
                    if ((resMessage[i] == SETX_CHAR) || (resMessage[i] == ESC_CHAR))
                    {
                        result[j] = ESC_CHAR;
                        j++;
                        result[j] = ((byte)(resMessage[i] ^ 0x80));
                    }
                    else if (resMessage[i] == ETX_CHAR)
                    {
                        result[j] = SETX_CHAR;
                    }
                    else
                        result[j] = resMessage[i];
                    j++;
                    i++;
                }
                // The final ETX is written after the loop, which fills exactly the last slot of
                // the array sized above.
                result[j] = ETX_CHAR;
                return result;
            }

            #region IInterpreterPublicMsg Members

            /// <summary>
            /// Reports the wire opcode byte, not the internal request enum.
            /// </summary>
            public int MessageType
            {
                get { return OpCode; }
            }

            public int Status
            {
                get { return RequestStatus; }
            }

            public virtual object Arguments
            {
                get { return null; }
            }

            #endregion
        }

        /// <summary>
        /// Response to a parsed request. Its opcode comes from OP_CODES, so the request type must
        /// not be Invalid, or the constructor throws.
        /// </summary>
        private class PrivaRenLookResponseMessage : PrivaRenLookResponseMessage_Base
        {
            public PrivaRenLookMessageType MsgType;

            public PrivaRenLookResponseMessage(PrivaRenLookMessage Request, byte Status)
                : base(OP_CODES[Request.MsgType], Status)
            {
                MsgType = Request.MsgType;
            }
        }


        /// <summary>
        /// Success reply to a display text request. It serializes with no parameters, and the two
        /// received lines are available only through Arguments.
        /// </summary>
        private class PrivaRenLookResponseMessage_LcdMsg : PrivaRenLookResponseMessage
        {
            private string Line1;
            private string Line2;

            public PrivaRenLookResponseMessage_LcdMsg(PrivaRenLookMessage_LcdMsg Request, byte Status)
                : base(Request, Status)
            {
                Line1 = Request.Line1;
                Line2 = Request.Line2;
            }

            #region IInterpreterPublicMsg Members

            public override object Arguments
            {
                get { return new string[] { Line1, Line2 }; }
            }

            #endregion
        }

        /// <summary>
        /// Response whose Serialize puts ResponseData into the frame as the parameters.
        /// </summary>
        private class PrivaRenLookResponseMessage_Data : PrivaRenLookResponseMessage
        {
            public byte[] ResponseData;


            public PrivaRenLookResponseMessage_Data(PrivaRenLookMessage Request, byte Status, byte[] Data)
                : base(Request, Status)
            {
                ResponseData = Data;
            }

            public override byte[] Serialize()
            {
                return WriteMessage(ResponseData);
            }
        }

        /// <summary>
        /// Number of bytes held in m_IncommingData while a frame is being received. ProcessMessage
        /// replaces it with the unescaped length, which the parsers then compare against their
        /// expected frame sizes.
        /// </summary>
        private int m_UsedIncommingData = 0;
        private byte[] m_IncommingData = new byte[INCOMMING_DATA_BUFFER_SIZE];
        private byte[] m_UnescapeData = new byte[INCOMMING_DATA_BUFFER_SIZE];

        private Media.Common.ISimpleMediaIndex m_MediaIndex;
        private Media.Common.ISimpleRecorder m_Recorder;
        private Media.Common.ISimpleAudioPlayback m_Playback;
        private Core.Common.ISystemService m_System;
        private Framework.Service.BaseService m_VideoInput;
        private IServiceManager m_ServiceManager;
        private IStorageMonitor m_StorageMonitor;

        /// <summary>
        /// Thread id of a firmware upgrade started here, or -1 when none is running.
        /// FirmwareUpgradeThread sets it back to -1 when it ends.
        /// </summary>
        private int m_FwUpdateThreadId = -1;

        private ILogger m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();

        #endregion

        #region constructor and public servers functions
        /// <summary>
        /// Looks up the collaborating services by name from the service manager. If one of the
        /// checked services is missing, it disposes itself and throws, so no instance exists
        /// without them.
        /// </summary>
        public PrivaRenLook(string Source)
            : base(Source)
        {
            m_ServiceManager = Framework.Core.ServiceManager.GetInstance();
            m_MediaIndex = m_ServiceManager.GetService("SimpleMediaIndexService") as Media.Common.ISimpleMediaIndex;
            m_Recorder = m_ServiceManager.GetService("SimpleRecorderService") as Media.Common.ISimpleRecorder;
            m_Playback = m_ServiceManager.GetService("SimpleMAudioPlaybackService") as Media.Common.ISimpleAudioPlayback;
            m_System = m_ServiceManager.GetService("SystemService") as Core.Common.ISystemService;
            m_VideoInput = m_ServiceManager.GetService("VideoInputManagerService") as Framework.Service.BaseService;
            m_StorageMonitor = StorageMonitor.GetInstance();

            if ((m_MediaIndex == null) || (m_Recorder == null) || (m_Playback == null) || (m_System == null) ||
                (m_System == null) || (m_ServiceManager == null) || (m_StorageMonitor == null))
            {
                Dispose();
                throw new Exception("A least 1 required service is not present");
            }
        }

        /// <summary>
        /// Receives bytes in chunks of any size. The frame state is kept in fields, so a frame
        /// split over several calls is joined, and several frames in one chunk are each processed
        /// as soon as their ETX arrives.
        /// </summary>
        public void DataReceived(byte[] data, uint dataLen)
        {
            for (int counter = 0; counter < dataLen; counter++)
            {
                // While the buffer is empty, bytes are dropped until an STX shows up, so noise
                // between frames is ignored.
                bool lBufferData = true;

                // SOM of message not received => not loaded in incomming buffer
                if ((m_UsedIncommingData == 0)
                    && (data[counter] != STX_CHAR))
                {
                    lBufferData = false;
                }

                if (lBufferData)
                {
                    // An STX after the start discards the partial frame and starts a new one at
                    // this byte. This happens for any 0xA8 byte, because STX is never escaped.
                    if ((data[counter] == STX_CHAR)
                        && (m_UsedIncommingData > 0))
                    {
                        // SOM received while not supposed to be
                        // restart a new message from here

                        m_UsedIncommingData = 0;
                    }

                    // The ETX is stored as well, so the frame handed to ProcessMessage ends with
                    // it.
                    m_IncommingData[m_UsedIncommingData] = data[counter];
                    m_UsedIncommingData++;

                    // ETX never occurs inside a correctly escaped frame, so it marks the end.
                    // ProcessMessage leaves m_UsedIncommingData at the unescaped length, and the
                    // next STX resets it to zero.
                    if (data[counter] == ETX_CHAR)
                    {
                        ProcessMessage();
                    }
                }
                // A full buffer is dropped and collecting starts over, which also keeps the next
                // write inside the array.
                if (m_UsedIncommingData >= INCOMMING_DATA_BUFFER_SIZE)
                    m_UsedIncommingData = 0;
            }
        }

        #endregion

        #region process received message
        /// <summary>
        /// Runs one queued request and returns the frames to send in reply. The list is empty when
        /// the message is not a PrivaRenLookMessage or its handler returns null. A request type not
        /// named in the switch also produces nothing.
        /// </summary>
        protected override List<IInterpreterResponseMessage> ProcessReceivedMessage(IInterpreterMessage Message)
        {
            List<IInterpreterResponseMessage> Response = new List<IInterpreterResponseMessage>();
            PrivaRenLookMessage message = Message as PrivaRenLookMessage;
            if (message != null)
            {
                if (m_LogActive)
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                        "Start To Process Message of Type {0}", message.MsgType);

                switch (message.MsgType)
                {
                    case PrivaRenLookMessageType.PlayPause:
                        IInterpreterResponseMessage playPauseMsg = InternalPlayPause(message);
                        if (playPauseMsg != null)
                            Response.Add(playPauseMsg);
                        break;
                    case PrivaRenLookMessageType.NextTrack:
                        IInterpreterResponseMessage nextTrackMsg = InternalNextTrack(message);
                        if (nextTrackMsg != null)
                            Response.Add(nextTrackMsg);
                        break;
                    case PrivaRenLookMessageType.PrevTrack:
                        IInterpreterResponseMessage prevTrackMsg = InternalPrevTrack(message);
                        if (prevTrackMsg != null)
                            Response.Add(prevTrackMsg);
                        break;
                    case PrivaRenLookMessageType.Repeat:
                        IInterpreterResponseMessage repeatMsg = InternalRepeat(message);
                        if (repeatMsg != null)
                            Response.Add(repeatMsg);                        
                        break;
                    case PrivaRenLookMessageType.Siren:
                        IInterpreterResponseMessage SirenMsg = InternalSiren(message);
                        if (SirenMsg != null)
                            Response.Add(SirenMsg);                        
                        break;
                    case PrivaRenLookMessageType.Elapse:
                        IInterpreterResponseMessage elapseMsg = InternalElapse(message);
                        if (elapseMsg != null)
                            Response.Add(elapseMsg);                        
                        break;
                    case PrivaRenLookMessageType.Total:
                        IInterpreterResponseMessage totalMsg = InternalTotal(message);
                        if (totalMsg != null)
                                Response.Add(totalMsg);
                        break;
                    case PrivaRenLookMessageType.TrackName:
                        IInterpreterResponseMessage trackNameMsg = InternalTrackName(message);
                        if (trackNameMsg != null)
                            Response.Add(trackNameMsg);
                        break;
                    case PrivaRenLookMessageType.MemoryLeft:
                        IInterpreterResponseMessage freeMemMsg = InternalFreeMemory(message);
                        if (freeMemMsg != null)
                            Response.Add(freeMemMsg);
                        break;

                    case PrivaRenLookMessageType.FileInfo:
                        IInterpreterResponseMessage fileInfoMsg = InternalFileInformation(message);
                        if (fileInfoMsg != null)
                            Response.Add(fileInfoMsg);
                        break;
                    case PrivaRenLookMessageType.GetRtc:
                        IInterpreterResponseMessage getRtcMsg = InternalGetRtc(message);
                        if (getRtcMsg != null)
                            Response.Add(getRtcMsg);
                        break;

                    case PrivaRenLookMessageType.RecordVideo:
                        IInterpreterResponseMessage recordVideoMsg = InternalRecord(message);
                        if (recordVideoMsg != null)
                            Response.Add(recordVideoMsg);
                        break;
                    case PrivaRenLookMessageType.CfgVideo:
                        IInterpreterResponseMessage cfgVideoMsg = InternalCfgVideo(message);
                        if (cfgVideoMsg != null)
                            Response.Add(cfgVideoMsg);
                        break;
                    // Listing tracks is the only case that can answer with several frames: a
                    // header and then one frame per file name.
                    case PrivaRenLookMessageType.ListTracks:
                        List<IInterpreterResponseMessage> listTrackMsg = InternalListTracks(message);
                        if (listTrackMsg != null)
                            Response.AddRange(listTrackMsg);
                        break;
                    case PrivaRenLookMessageType.LcdMsg:
                        IInterpreterResponseMessage lcdMsg = InternalLcdMsg(message);
                        if (lcdMsg != null)
                            Response.Add(lcdMsg);
                        break;
                    case PrivaRenLookMessageType.SetRtc:
                        IInterpreterResponseMessage setRtc = InternalSetRtc(message);
                        if (setRtc != null)
                            Response.Add(setRtc);
                        break;
                    case PrivaRenLookMessageType.Sysinfo:
                        IInterpreterResponseMessage sysinfo = InternalSysinfo(message);
                        if (sysinfo != null)
                            Response.Add(sysinfo);
                        break;
                    case PrivaRenLookMessageType.FwUpdate:
                        IInterpreterResponseMessage fwUpd = InternalFwUpdate(message);
                        if (fwUpd != null)
                            Response.Add(fwUpd);
                        break;
                    case PrivaRenLookMessageType.LcdRefresh:
                        IInterpreterResponseMessage lcdRefr = InternalLcdRefresh(message);
                        if (lcdRefr != null)
                            Response.Add(lcdRefr);
                        break;
                    // Frames that were rejected during parsing arrive here as
                    // PrivaRenLookMessage_Error and are answered with their raw opcode and the
                    // chosen error status.
                    case PrivaRenLookMessageType.Invalid:
                        IInterpreterResponseMessage errorMsg = InternalError(message);
                        if (errorMsg != null)
                            Response.Add(errorMsg);
                        break;
                }
                if (m_LogActive)
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                        "Message of Type {0} Processed", message.MsgType);
            }
            return Response;
        }

        /// <summary>
        /// Unescapes m_IncommingData into m_UnescapeData while adding up the checksum, checks it,
        /// and then selects a parser by the opcode byte at index 1. A checksum mismatch is logged
        /// and the frame is dropped with no reply. Every frame that passes the checksum produces a
        /// queued request, either a parsed one or an error.
        /// </summary>
        private void ProcessMessage()
        {
            // Process Incomming data
            // preprocess to unescape data:
            // value of checksum is the sum of all unescaped data before the checksum byte
            int lUnescapeCount = 0;
            // i walks the raw bytes and lUnescapeCount the decoded ones. An ESC uses up two raw
            // bytes and yields one decoded byte.
            int i = 0;
            int checksum = 0;
            while (i < m_UsedIncommingData)
            {
                // The byte after ESC is XORed with 0x80 to undo the escaping, so EE 7E gives 0xFE.
                if (m_IncommingData[i] == ESC_CHAR)
                {
                    i++;
                    m_UnescapeData[lUnescapeCount] = (byte)(m_IncommingData[i] ^ 0x80);
                }
                else if (m_IncommingData[i] == SETX_CHAR)
                {
                    // A lone SETX stands for an ETX byte inside the body.
                    m_UnescapeData[lUnescapeCount] = ETX_CHAR;
                }
                else
                {
                    m_UnescapeData[lUnescapeCount] = m_IncommingData[i];
                }

                // i is the raw index, so the checksum byte is left out of the sum both when it is
                // plain, at raw position length-2, and when it is escaped, with its second byte at
                // that position. Example: A8 05 01 01 AF FF sums A8+05+01+01 = 0xAF.
                if (i < m_UsedIncommingData - 2)
                    checksum += m_UnescapeData[lUnescapeCount];

                lUnescapeCount++;
                i++;
            }
            // From here on the length is the decoded one. Each parser checks it against a fixed
            // frame size.
            m_UsedIncommingData = lUnescapeCount;

            // The decoded checksum is the second-to-last decoded byte, just before ETX, and is
            // compared with the low 8 bits of the sum.
            if ((checksum & (0xFF)) != m_UnescapeData[m_UsedIncommingData - 2])
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Error in checksum");
                return;
            }

            PrivaRenLookMessage msg = null;
            bool bOpcodeKnown = true;
            // Compares the opcode with each table entry. Requests without parameters go to
            // ProcessMessage_Normal, requests with a 1 or 2 switch go to ProcessMessage_OnOff, and
            // the rest have their own parsers.
            if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.PlayPause])
            {
                msg = ProcessMessage_OnOff(PrivaRenLookMessageType.PlayPause);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.NextTrack])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.NextTrack);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.PrevTrack])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.PrevTrack);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.Repeat])
            {
                msg = ProcessMessage_OnOff(PrivaRenLookMessageType.Repeat);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.Siren])
            {
                msg = ProcessMessage_OnOff(PrivaRenLookMessageType.Siren);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.Elapse])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.Elapse);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.Total])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.Total);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.TrackName])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.TrackName);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.MemoryLeft])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.MemoryLeft);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.FileInfo])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.FileInfo);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.GetRtc])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.GetRtc);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.RecordVideo])
            {
                msg = ProcessMessage_OnOff(PrivaRenLookMessageType.RecordVideo);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.ListTracks])
            {
                msg = ProcessMessage_ListTracks();
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.CfgVideo])
            {
                msg = ProcessMessage_VideoCfg();
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.LcdMsg])
            {
                msg = ProcessMessage_LcdMsg();
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.SetRtc])
            {
                msg = ProcessMessage_SetRtc();
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.Sysinfo])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.Sysinfo);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.FwUpdate])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.FwUpdate);
            }
            else if (m_UnescapeData[1] == OP_CODES[PrivaRenLookMessageType.LcdRefresh])
            {
                msg = ProcessMessage_Normal(PrivaRenLookMessageType.LcdRefresh);
            }
            else
            {
                bOpcodeKnown = false;
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                "PrivaRenLook unknown op code x{0:X2}", m_UnescapeData[1]);
            }

            // A known opcode whose parser returned null means the length or parameters were wrong,
            // so the reply status is bad syntax; an unknown opcode gets invalid command.
            if (msg == null)
            {
                msg = new PrivaRenLookMessage_Error(PrivaRenLookMessageType.Invalid, m_UnescapeData[1], bOpcodeKnown ? CMD_STATUS_BAD_SYNTAX : CMD_STATUS_INVALID_CMD);
            }

            if (msg != null)
            {
                if (m_LogActive)
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION, 
                        "Message To Process {0}", msg.MsgType);
                // add completed message to input queue
                m_MessagesToProcess.Enqueue(msg);
            }
        }

        /// <summary>
        /// Accepts only a 5-byte frame (STX, OPCODE, COUNT, CHECKSUM, ETX) whose count is 0.
        /// Otherwise it logs and returns null, which the caller turns into a bad-syntax error.
        /// Example: A8 02 00 AA FF is a valid next-track request.
        /// </summary>
        private PrivaRenLookMessage ProcessMessage_Normal(PrivaRenLookMessageType MsgType)
        {
            PrivaRenLookMessage msg = null;
            if (5 != m_UsedIncommingData)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Length ({1})", MsgType, m_UsedIncommingData);
            }
            else if (0 != m_UnescapeData[2])
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Paramter count ({1})", MsgType, m_UnescapeData[2]);
            }
            else
            {
                msg = new PrivaRenLookMessage(MsgType);
            }

            return msg;
        }

        /// <summary>
        /// Accepts only a 6-byte frame with a count of 1 and a parameter of 1 or 2. Any other
        /// value, 0 included, logs and returns null.
        /// </summary>
        private PrivaRenLookMessage ProcessMessage_OnOff(PrivaRenLookMessageType MsgType)
        {
            PrivaRenLookMessage msg = null;
            if (6 != m_UsedIncommingData)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Length ({1})", MsgType, m_UsedIncommingData);
            }
            else if (1 != m_UnescapeData[2])
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Paramter count ({1})", MsgType, m_UnescapeData[2]);
            }
            else if ((1 != m_UnescapeData[3]) && (2 != m_UnescapeData[3]))
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Paramter Value ({1})", MsgType, m_UnescapeData[3]);
            }
            else
            {
                // Parameter 1 becomes On = true and 2 becomes On = false.
                msg = new PrivaRenLookMessage_OnOff(MsgType, (1 == m_UnescapeData[3]));
            }

            return msg;
        }

        /// <summary>
        /// Accepts only an 8-byte frame with a count of 3 and reads the number of tracks asked for
        /// as a 24-bit big-endian value.
        /// </summary>
        private PrivaRenLookMessage ProcessMessage_ListTracks()
        {
            PrivaRenLookMessage msg = null;
            if (8 != m_UsedIncommingData)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Length ({1})", PrivaRenLookMessageType.ListTracks, m_UsedIncommingData);
            }
            else if (3 != m_UnescapeData[2])
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Paramter count ({1})", PrivaRenLookMessageType.ListTracks, m_UnescapeData[2]);
            }
            else
            {
                // Example: parameters 00 01 2C give (0 << 16) | (1 << 8) | 0x2C = 300.
                msg = new PrivaRenLookMessage_ListTracks((m_UnescapeData[3] << 16) | (m_UnescapeData[4] << 8) | m_UnescapeData[5]);
            }

            return msg;
        }

        /// <summary>
        /// Accepts only a 7-byte frame with a count of 2: parameter 3 is the codec code and
        /// parameter 4 the bitrate code. Unknown codes are not rejected here; they stay invalid and
        /// InternalCfgVideo reports them in the reply status.
        /// </summary>
        private PrivaRenLookMessage ProcessMessage_VideoCfg()
        {
            PrivaRenLookMessage msg = null;
            if (7 != m_UsedIncommingData)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Length ({1})", PrivaRenLookMessageType.CfgVideo, m_UsedIncommingData);
            }
            else if (2 != m_UnescapeData[2])
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Paramter count ({1})", PrivaRenLookMessageType.CfgVideo, m_UnescapeData[2]);
            }
            else
            {
                // Start as invalid, so a code matching no table entry is passed on as invalid.
                PrivaRenLookVideoCfg_Bitrate lBitrate = PrivaRenLookVideoCfg_Bitrate.invalid;
                PrivaRenLookVideoCfg_Codec lCodec = PrivaRenLookVideoCfg_Codec.invalid;

                if (m_UnescapeData[3] == VIDEO_CODEC_CODES[PrivaRenLookVideoCfg_Codec.h264])
                {
                    lCodec = PrivaRenLookVideoCfg_Codec.h264;
                }
                else if (m_UnescapeData[3] == VIDEO_CODEC_CODES[PrivaRenLookVideoCfg_Codec.mpeg4])
                {
                    lCodec = PrivaRenLookVideoCfg_Codec.mpeg4;
                }

                if (m_UnescapeData[4] == VIDEO_BITRATE_CODES[PrivaRenLookVideoCfg_Bitrate.kbps_2048])
                {
                    lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_2048;
                }
                else if (m_UnescapeData[4] == VIDEO_BITRATE_CODES[PrivaRenLookVideoCfg_Bitrate.kbps_1548])
                {
                    lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_1548;
                }
                else if (m_UnescapeData[4] == VIDEO_BITRATE_CODES[PrivaRenLookVideoCfg_Bitrate.kbps_1024])
                {
                    lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_1024;
                }
                else if (m_UnescapeData[4] == VIDEO_BITRATE_CODES[PrivaRenLookVideoCfg_Bitrate.kbps_768])
                {
                    lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_768;
                }
                else if (m_UnescapeData[4] == VIDEO_BITRATE_CODES[PrivaRenLookVideoCfg_Bitrate.kbps_512])
                {
                    lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_512;
                }
                else if (m_UnescapeData[4] == VIDEO_BITRATE_CODES[PrivaRenLookVideoCfg_Bitrate.kbps_256])
                {
                    lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_256;
                }

                msg = new PrivaRenLookMessage_CfgVideo(lCodec, lBitrate);
            }

            return msg;
        }

        /// <summary>
        /// Accepts only an 11-byte frame with a count of 6: the year as an offset from 1900, then
        /// month, day, hour, minute and second. Each field is range-checked and logged separately,
        /// so one frame can log several errors before it is rejected.
        /// </summary>
        private PrivaRenLookMessage ProcessMessage_SetRtc()
        {
            PrivaRenLookMessage msg = null;
            if (11 != m_UsedIncommingData)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Length ({1})", PrivaRenLookMessageType.SetRtc, m_UsedIncommingData);
            }
            else if (6 != m_UnescapeData[2])// PARAM CNT = 6 AAMMDDHHMMSS
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Paramter count ({1})", PrivaRenLookMessageType.SetRtc, m_UnescapeData[2]);
            }
            else
            {
                bool lValid = true;

                // A single byte holds the year offset, so the year this can express lies between
                // 1900 and 1900 + 255.
                int year = 1900 + m_UnescapeData[3];
                int month = m_UnescapeData[4];
                int day = m_UnescapeData[5];
                int hour = m_UnescapeData[6];
                int minute = m_UnescapeData[7];
                int second = m_UnescapeData[8];
                DateTime lTime = DateTime.MinValue;

                if (month < 1 || month > 12)
                {
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                        "PrivaRenLook Invalid {0} Message Paramter Month ({1})", PrivaRenLookMessageType.SetRtc, month);
                    lValid = false;
                }
                // This only checks 1 to 31. A day that is too large for its month, such as 31 in a
                // 30-day month, passes here and is rejected by the DateTime constructor below.
                if (day < 1 || day > 31)
                {
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                        "PrivaRenLook Invalid {0} Message Paramter Day ({1})", PrivaRenLookMessageType.SetRtc, day);
                    lValid = false;
                }
                if (hour < 0 || hour > 23)
                {
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                        "PrivaRenLook Invalid {0} Message Paramter Hour ({1})", PrivaRenLookMessageType.SetRtc, hour);
                    lValid = false;
                }
                if (minute < 0 || minute > 59)
                {
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                        "PrivaRenLook Invalid {0} Message Paramter Minute ({1})", PrivaRenLookMessageType.SetRtc, minute);
                    lValid = false;
                }
                if (second < 0 || second > 59)
                {
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                        "PrivaRenLook Invalid {0} Message Paramter Second ({1})", PrivaRenLookMessageType.SetRtc, second);
                    lValid = false;
                }

                if (lValid)
                {
                    // The DateTime constructor throws for a date that does not exist. The
                    // exception is logged and the frame becomes a bad-syntax error.
                    try
                    {
                        lTime = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                            "PrivaRenLook Invalid {0} Message Paramter date ({1})", PrivaRenLookMessageType.SetRtc, e.ToString());
                        lValid = false;
                    }
                }

                if (lValid)
                    msg = new PrivaRenLookMessage_SetRtc(lTime);
            }

            return msg;
        }

        /// <summary>
        /// Accepts only a 37-byte frame: STX, OPCODE, COUNT, 32 text bytes, CHECKSUM and ETX, with
        /// a count of 32.
        /// </summary>
        private PrivaRenLookMessage ProcessMessage_LcdMsg()
        {
            PrivaRenLookMessage msg = null;
            if (37 != m_UsedIncommingData)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Length ({1})", PrivaRenLookMessageType.LcdMsg, m_UsedIncommingData);
            }
            else if (32 != m_UnescapeData[2])
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                    "PrivaRenLook Invalid {0} Message Paramter count ({1})", PrivaRenLookMessageType.LcdMsg, m_UnescapeData[2]);
            }
            else
            {
                bool lValid = true;
                string line1 = string.Empty;
                string line2 = string.Empty;

                try
                {
                    line1 = new string(Encoding.ASCII.GetChars(m_UnescapeData, 3, 16));
                    line2 = new string(Encoding.ASCII.GetChars(m_UnescapeData, 19, 16));
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                            "PrivaRenLook Invalid {0} Paramter ({1})", PrivaRenLookMessageType.LcdMsg, e.ToString());
                    lValid = false;
                }

                if (lValid)
                    msg = new PrivaRenLookMessage_LcdMsg(line1, line2);
            }
            return msg;
        }

        /// <summary>
        /// Encodes a response with its own Serialize, so a data response carries its parameters,
        /// and passes the bytes to SendData.
        /// </summary>
        private void SendMessage(PrivaRenLookResponseMessage_Base Responsee)
        {
            byte[] toSend = Responsee.Serialize();
            SendData(toSend);
        }

        #endregion

        #region InternalParser
        /// <summary>
        /// Starts or pauses playback. On success the data byte echoes 1 for play or 2 for pause. On
        /// failure it is 0, and the status tells apart no storage, a pause request with tracks in
        /// the playlist (still reported OK), and any other failure (bad SD).
        /// </summary>
        private IInterpreterResponseMessage InternalPlayPause(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;

            PrivaRenLookMessage_OnOff msg = baseMsg as PrivaRenLookMessage_OnOff;
            if (msg != null)
            {
                bool success = true;

                if (msg.On)
                    success = m_Playback.Play();
                else
                    success = m_Playback.Pause();

                byte status;
                byte[] data = new byte[1];
                if (success)
                {
                    // The echoed value uses the same 1 and 2 encoding as the request parameter.
                    data[0] = (byte)(msg.On ? 0x01 : 0x02);
                    status = CMD_STATUS_OK;
                }
                else
                {
                    data[0] = 0x00;
                    // No indexed storage is reported as NO_SD before any other failure reason.
                    if (m_MediaIndex.GetIndexedStorages().Count == 0)
                    {
                        status = CMD_STATUS_NO_SD;
                    }
                    else
                    {
                        bool lIsPlaying = true;
                        int lTracksCount = 0;
                        // Only the track count is used. lIsPlaying is filled in but not looked at.
                        m_Playback.GetPlaylistInfo(ref lIsPlaying, ref lTracksCount);
                        if (!msg.On && (lTracksCount != 0))
                        {
                            // Pause command when not in play:
                            // do not return error for that
                            status = CMD_STATUS_OK;
                        }
                        else
                        {
                            status = CMD_STATUS_BAD_SD;
                        }
                    }
                }
                response = new PrivaRenLookResponseMessage_Data(msg, status, data);
            }

            return response;
        }

        /// <summary>
        /// Moves to the next track. A failed move is reported as NO_SD when no storage is indexed
        /// and as BAD_SD otherwise, and the reply has no parameters.
        /// </summary>
        private IInterpreterResponseMessage InternalNextTrack(PrivaRenLookMessage baseMsg)
        {
            byte status;
            if (m_Playback.Next())
            {
                status = CMD_STATUS_OK;
            }
            else if (m_MediaIndex.GetIndexedStorages().Count == 0)
            {
                status = CMD_STATUS_NO_SD;
            }
            else
            {
                status = CMD_STATUS_BAD_SD;
            }

            return new PrivaRenLookResponseMessage(baseMsg, status);
        }

        /// <summary>
        /// Same as InternalNextTrack, but moves to the previous track.
        /// </summary>
        private IInterpreterResponseMessage InternalPrevTrack(PrivaRenLookMessage baseMsg)
        {
            byte status;
            if (m_Playback.Prev())
            {
                status = CMD_STATUS_OK;
            }
            else if (m_MediaIndex.GetIndexedStorages().Count == 0)
            {
                status = CMD_STATUS_NO_SD;
            }
            else
            {
                status = CMD_STATUS_BAD_SD;
            }

            return new PrivaRenLookResponseMessage(baseMsg, status);
        }

        /// <summary>
        /// Switches repeat mode. The data byte echoes 1 or 2 on success and is 0 on failure, with
        /// NO_SD or BAD_SD chosen by whether any storage is indexed.
        /// </summary>
        private IInterpreterResponseMessage InternalRepeat(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;

            PrivaRenLookMessage_OnOff msg = baseMsg as PrivaRenLookMessage_OnOff;
            if (msg != null)
            {
                bool success = m_Playback.SetRepeat(msg.On);

                byte status;
                byte[] data = new byte[1];
                if (success)
                {
                    data[0] = (byte)(msg.On ? 0x01 : 0x02);
                    status = CMD_STATUS_OK;
                }
                else
                {
                    data[0] = 0x00;
                    if (m_MediaIndex.GetIndexedStorages().Count == 0)
                    {
                        status = CMD_STATUS_NO_SD;
                    }
                    else
                    {
                        status = CMD_STATUS_BAD_SD;
                    }
                }
                response = new PrivaRenLookResponseMessage_Data(msg, status, data);
            }

            return response;
        }

        /// <summary>
        /// Switches the alarm output on or off through the playback service. On success the data
        /// byte echoes 1 or 2.
        /// </summary>
        private IInterpreterResponseMessage InternalSiren(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;

            PrivaRenLookMessage_OnOff msg = baseMsg as PrivaRenLookMessage_OnOff;
            if (msg != null)
            {
                bool success = true;

                success = m_Playback.Alarm(msg.On);

                byte status;
                byte[] data = new byte[1];
                if (success)
                {
                    data[0] = (byte)(msg.On ? 0x01 : 0x02);
                    status = CMD_STATUS_OK;
                }
                else
                {
                    // The data array is freshly allocated and still zero, so the failure reply
                    // carries 0 as its parameter.
                    status = CMD_STATUS_NO_SIREN;
                }
                response = new PrivaRenLookResponseMessage_Data(msg, status, data);
            }

            return response;
        }

        /// <summary>
        /// Replies with the current playback position as two big-endian bytes. If nothing is
        /// playing, or the query fails, the two bytes stay zero and only the status differs.
        /// </summary>
        private IInterpreterResponseMessage InternalElapse(PrivaRenLookMessage baseMsg)
        {
            bool success = true;
            string lSongTitle = string.Empty;
            int lPos = 0;
            int lTotalSec = 0;
            bool lIsPlaying = false;

            success = m_Playback.GetPlayInformation(ref lPos, ref lTotalSec, ref lSongTitle, ref lIsPlaying);

            byte status;
            byte[] data = new byte[2];

            if (success)
            {
                if (lIsPlaying)
                {
                    // Only the low 16 bits are sent. Example: a position of 300 gives 01 2C.
                    data[0] = (byte)((lPos >> 8) & 0xFF);
                    data[1] = (byte)(lPos & 0xFF);
                    status = CMD_STATUS_OK;

                    if (m_LogActive)
                        m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                            "Elapse {0}", lPos);
                }
                else
                    status = CMD_STATUS_TRACK_NOT_PLAYING;
            }
            else if (m_MediaIndex.GetIndexedStorages().Count == 0)
            {
                status = CMD_STATUS_NO_SD;
            }
            else
            {
                status = CMD_STATUS_BAD_SD;
            }
            return new PrivaRenLookResponseMessage_Data(baseMsg, status, data);
        }

        /// <summary>
        /// Same as InternalElapse, but sends the track's total length (lTotalSec) as two big-endian
        /// bytes.
        /// </summary>
        private IInterpreterResponseMessage InternalTotal(PrivaRenLookMessage baseMsg)
        {
            bool success = true;
            string lSongTitle = string.Empty;
            int lPos = 0;
            int lTotalSec = 0;
            bool lIsPlaying = false;

            success = m_Playback.GetPlayInformation(ref lPos, ref lTotalSec, ref lSongTitle, ref lIsPlaying);

            byte status;
            byte[] data = new byte[2];

            if (success)
            {
                if (lIsPlaying)
                {
                    data[0] = (byte)((lTotalSec >> 8) & 0xFF);
                    data[1] = (byte)(lTotalSec & 0xFF);
                    status = CMD_STATUS_OK;

                    if (m_LogActive)
                        m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                            "Total {0}", lTotalSec);
                }
                else
                    status = CMD_STATUS_TRACK_NOT_PLAYING;
            }
            else if (m_MediaIndex.GetIndexedStorages().Count == 0)
            {
                status = CMD_STATUS_NO_SD;
            }
            else
            {
                status = CMD_STATUS_BAD_SD;
            }
            return new PrivaRenLookResponseMessage_Data(baseMsg, status, data);
        }

        /// <summary>
        /// Replies with the title of the track that is playing as the frame parameters. When
        /// nothing is playing or the query fails, there is no data, so the reply is a plain
        /// response with no parameters.
        /// </summary>
        private IInterpreterResponseMessage InternalTrackName(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;
            bool success = true;
            string lSongTitle = string.Empty;
            int lPos = 0;
            int lTotalSec = 0;
            bool lIsPlaying = false;

            success = m_Playback.GetPlayInformation(ref lPos, ref lTotalSec, ref lSongTitle, ref lIsPlaying);

            byte status;
            byte[] data = null;

            if (success)
            {
                if (lIsPlaying)
                {
                    data = new byte[lSongTitle.Length];
                    for (int i = 0; i < lSongTitle.Length; i++)
                    {
                        // Each UTF-16 character is cut to its low 8 bits, so characters above 0xFF
                        // are not sent correctly.
                        data[i] = (byte)lSongTitle[i];
                    }
                    status = CMD_STATUS_OK;
                }
                else
                    status = CMD_STATUS_TRACK_NOT_PLAYING;
            }
            else if (m_MediaIndex.GetIndexedStorages().Count == 0)
            {
                status = CMD_STATUS_NO_SD;
            }
            else
            {
                status = CMD_STATUS_BAD_SD;
            }

            // A playing track with an empty title still gets a data response, with a count of 0.
            if (data != null)
            {
                response = new PrivaRenLookResponseMessage_Data(baseMsg, status, data);
            }
            else
            {
                response = new PrivaRenLookResponseMessage(baseMsg, status);
            }

            return response;
        }

        /// <summary>
        /// Adds up the free space of every indexed storage, each divided by 1024, and sends the
        /// total as a 32-bit big-endian value. With no storage it sends four zero bytes and NO_SD.
        /// </summary>
        private IInterpreterResponseMessage InternalFreeMemory(PrivaRenLookMessage baseMsg)
        {
            int freeMem = 0;

            IList<string> storages = m_MediaIndex.GetIndexedStorages();
            for (int i = 0; i < storages.Count; i++)
            {
                long lFreeSpace = m_StorageMonitor.GetFreeSpace(storages[i], out long lTotalSpace);
                // Each storage's value is divided before it is added and converted to int.
                // Example: 2,147,483,648 gives 2,097,152, sent as 00 20 00 00.
                freeMem += (int)(lFreeSpace / 1024L);
            }

            // Set result
            byte status;

            byte[] data = new byte[4];
            if (storages.Count > 0)
            {
                data[0] = (byte)(freeMem >> 24 & 0xFF);
                data[1] = (byte)(freeMem >> 16 & 0xFF);
                data[2] = (byte)(freeMem >> 8 & 0xFF);
                data[3] = (byte)(freeMem & 0xFF);
                status = CMD_STATUS_OK;
            }
            else
            {
                status = CMD_STATUS_NO_SD;
            }
            return new PrivaRenLookResponseMessage_Data(baseMsg, status, data);
        }

        /// <summary>
        /// Reports file statistics for the first indexed storage only. The reply is 15 bytes in
        /// three 5-byte groups tagged 'V', 'A' and 'O' for recordings, music and other files, each
        /// holding a 16-bit file count and a 16-bit size. Without storage the 15 bytes are zero and
        /// the status is NO_SD.
        /// </summary>
        private IInterpreterResponseMessage InternalFileInformation(PrivaRenLookMessage baseMsg)
        {
            bool success = true;

            IList<string> lStorages = m_MediaIndex.GetIndexedStorages();
            Dictionary<Media.Common.MediaType, Media.Common.IArchiveFileGroupInfo> lFileGroupInfo = null;
            if (lStorages.Count > 0)
            {
                lFileGroupInfo = m_MediaIndex.GetFileGroupsInfo(m_MediaIndex.GetIndexedStorages()[0]);
            }
            else
            {
                success = false;
            }

            // Set result
            byte status;

            // A group missing from the dictionary keeps only its tag byte, and its count and size
            // stay zero.
            byte[] data = new byte[15];
            if (success)
            {
                data[0] = (byte)'V';
                Media.Common.IArchiveFileGroupInfo lFG;
                if (lFileGroupInfo.TryGetValue(Media.Common.MediaType.eRecordings, out lFG))
                {
                    // The size is TotalSize divided by 1,048,576 and rounded down, with a minimum
                    // of 1 so a group that has files never reports 0. Example: 12 recordings of
                    // 5,767,168 bytes in all give 'V' 00 0C 00 05.
                    int totalSizeMb = (int)(lFG.TotalSize / (1024 * 1024));
                    if (totalSizeMb <= 0)
                        totalSizeMb = 1;

                    data[1] = (byte)(lFG.FileCount >> 8);
                    data[2] = (byte)lFG.FileCount;
                    data[3] = (byte)(totalSizeMb >> 8);
                    data[4] = (byte)totalSizeMb;
                }

                data[5] = (byte)'A';
                if (lFileGroupInfo.TryGetValue(Media.Common.MediaType.eMusic, out lFG))
                {
                    int totalSizeMb = (int)(lFG.TotalSize / (1024 * 1024));
                    if (totalSizeMb <= 0)
                        totalSizeMb = 1;

                    data[6] = (byte)(lFG.FileCount >> 8);
                    data[7] = (byte)lFG.FileCount;
                    data[8] = (byte)(totalSizeMb >> 8);
                    data[9] = (byte)totalSizeMb;
                }

                data[10] = (byte)'O';
                if (lFileGroupInfo.TryGetValue(Media.Common.MediaType.eOther, out lFG))
                {
                    int totalSizeMb = (int)(lFG.TotalSize / (1024 * 1024));
                    if (totalSizeMb <= 0)
                        totalSizeMb = 1;

                    data[11] = (byte)(lFG.FileCount >> 8);
                    data[12] = (byte)lFG.FileCount;
                    data[13] = (byte)(totalSizeMb >> 8);
                    data[14] = (byte)totalSizeMb;
                }

                status = CMD_STATUS_OK;
            }
            else
            {
                status = CMD_STATUS_NO_SD;
            }
            return new PrivaRenLookResponseMessage_Data(baseMsg, status, data);
        }

        /// <summary>
        /// Sends the current UTC time as six bytes: year minus 1900, month, day, hour, minute and
        /// second.
        /// </summary>
        private IInterpreterResponseMessage InternalGetRtc(PrivaRenLookMessage baseMsg)
        {
            DateTime currentTime = DateTime.UtcNow;
            byte status;
            byte[] data = new byte[6];

            // A year of 1980 or earlier is taken to mean the clock was never set. The reply is
            // then NO_CLK_FOUND with six zero bytes.
            if (currentTime.Year > 1980)
            {
                data[0] = (byte)(currentTime.Year - 1900);
                data[1] = (byte)currentTime.Month;
                data[2] = (byte)currentTime.Day;
                data[3] = (byte)currentTime.Hour;
                data[4] = (byte)currentTime.Minute;
                data[5] = (byte)currentTime.Second;
                status = CMD_STATUS_OK;
            }
            else
            {
                status = CMD_STATUS_NO_CLK_FOUND;
            }

            return new PrivaRenLookResponseMessage_Data(baseMsg, status, data);
        }
        
        /// <summary>
        /// Sets the system clock from the parsed time and always replies OK with no parameters.
        /// </summary>
        private IInterpreterResponseMessage InternalSetRtc(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;
            PrivaRenLookMessage_SetRtc msg = baseMsg as PrivaRenLookMessage_SetRtc;
            if (msg != null)
            {
                // The system service takes the time as a string, written with the invariant
                // culture so the format does not depend on the current locale.
                m_System.CurrentDateTime =
                    msg.Time.ToString(System.Globalization.CultureInfo.InvariantCulture);

                response = new PrivaRenLookResponseMessage(msg, CMD_STATUS_OK);
            }

            return response;
        }
        
        /// <summary>
        /// Starts or stops recording. Starting needs an indexed storage that IsStorageFull can
        /// check and that is not full. Stopping is always attempted and always reported as done.
        /// The data byte echoes 1 or 2 only when the action was carried out, and is 0 otherwise.
        /// </summary>
        private IInterpreterResponseMessage InternalRecord(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;

            PrivaRenLookMessage_OnOff msg = baseMsg as PrivaRenLookMessage_OnOff;
            if(msg!=null)
            {
                byte status = CMD_STATUS_OK;
                bool lComplted = true;
                if (msg.On)
                {
                    if (m_MediaIndex.GetIndexedStorages().Count == 0)
                    {
                        lComplted = false;
                        status = CMD_STATUS_NO_SD;
                    }
                    else
                    {
                        bool full;
                        // IsStorageFull reports through its return value whether it could check
                        // the first storage, and through full whether that storage is full. A
                        // failed check is treated as no storage.
                        if (m_MediaIndex.IsStorageFull(m_MediaIndex.GetIndexedStorages()[0], out full))
                        {
                            if (!full)
                            {
                                m_Recorder.StartRecording();
                            }
                            else
                            {
                                lComplted = false;
                                status = CMD_STATUS_SD_FULL;
                            }
                        }
                        else
                        {
                            // No storage or storage injection in progress
                            lComplted = false;
                            status = CMD_STATUS_NO_SD;
                        }
                    }
                }
                else
                {
                    m_Recorder.StopRecording();
                }

                byte[] data = new byte[1];
                if (lComplted)
                {
                    data[0] = (byte)(msg.On ? 0x01 : 0x02);
                }
                response = new PrivaRenLookResponseMessage_Data(msg, status, data);
            }

            return response;
        }

        /// <summary>
        /// Applies a requested video bitrate and reports back the codec and bitrate actually in
        /// use. A valid bitrate is written to the video input service. An invalid one leaves the
        /// setting unchanged, and the current value is mapped to the closest named bitrate. Only
        /// h264 is accepted, so mpeg4 or an unknown codec is reported as h264 with a format error.
        /// </summary>
        private IInterpreterResponseMessage InternalCfgVideo(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;

            PrivaRenLookMessage_CfgVideo msg = baseMsg as PrivaRenLookMessage_CfgVideo;
            if (msg != null)
            {
                bool lBitrateValid = true;
                bool lFormatValid = true;

                PrivaRenLookVideoCfg_Bitrate lBitrate = msg.Bitrate;
                PrivaRenLookVideoCfg_Codec lFormat = msg.Codec;

                // Maps the named bitrate to the value written to the property, for example
                // kbps_1024 to 1024000.
                int lBitrateRoi = 2048000;
                switch (msg.Bitrate)
                {
                    case PrivaRenLookVideoCfg_Bitrate.kbps_256:
                        lBitrateRoi = 256000;
                        break;
                    case PrivaRenLookVideoCfg_Bitrate.kbps_512:
                        lBitrateRoi = 512000;
                        break;
                    case PrivaRenLookVideoCfg_Bitrate.kbps_768:
                        lBitrateRoi = 768000;
                        break;
                    case PrivaRenLookVideoCfg_Bitrate.kbps_1024:
                        lBitrateRoi = 1024000;
                        break;
                    case PrivaRenLookVideoCfg_Bitrate.kbps_1548:
                        lBitrateRoi = 1548000;
                        break;
                    case PrivaRenLookVideoCfg_Bitrate.kbps_2048:
                        lBitrateRoi = 2048000;
                        break;
                    default:
                        lBitrateValid = false;
                        break;
                }

                // mpeg4 goes to the default branch along with invalid, so only h264 is ever
                // accepted.
                switch (msg.Codec)
                {
                    case PrivaRenLookVideoCfg_Codec.h264:
                        break;
                    case PrivaRenLookVideoCfg_Codec.mpeg4:
                    default:
                        lFormat = PrivaRenLookVideoCfg_Codec.h264;
                        lFormatValid = false;
                        break;
                }

                // Builds a new property description with the existing name and alternate name and
                // the new value, and hands it to the video input service.
                if (lBitrateValid)
                {
                    Ion.Framework.Service.PropertyDescription lBitratePropDesc = m_ServiceManager.GetPropertyDescription("videoinput_1:0.h264_1.bitrate");
                    Ion.Framework.Service.PropertyDescription lPropDesc = new Framework.Service.PropertyDescription();
                    lPropDesc.Initialize(lBitratePropDesc.Name, lBitratePropDesc.AlternateName, lBitrateRoi);
                    m_VideoInput.SetProperties(new List<Ion.Framework.Service.PropertyDescription>() { lPropDesc }); ;
                }
                else
                {
                    // The current property value is compared with the upper limits 384, 640, 896,
                    // 1286 and 3596. Example: a value of 700 is above 640 and at most 896, so it
                    // is reported as kbps_768.
                    lBitrateRoi = Convert.ToInt32(m_ServiceManager.GetPropertyDescription("videoinput_1:0.h264_1.bitrate").Value);
                    if (lBitrateRoi <= 384)
                    {
                        lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_256;
                    }
                    else if (lBitrateRoi <= 640)
                    {
                        lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_512;
                    }
                    else if (lBitrateRoi <= 896)
                    {
                        lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_768;
                    }
                    else if (lBitrateRoi <= 1286)
                    {
                        lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_1024;
                    }
                    else if (lBitrateRoi <= 3596)
                    {
                        lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_1548;
                    }
                    else
                    {
                        lBitrate = PrivaRenLookVideoCfg_Bitrate.kbps_2048;
                    }
                }
                
                byte status;
                // Each combination has its own status: both bad gives 0xB1, a bad bitrate alone
                // gives 0xA1, and a bad format alone gives 0x91.
                if (lBitrateValid && lFormatValid)
                {
                    status = CMD_STATUS_OK;
                }
                else if (lBitrateValid)
                {
                    status = CMD_STATUS_INVALID_VIDEO_FORMAT;
                }
                else if (lFormatValid)
                {
                    status = CMD_STATUS_INVALID_BITRATE;
                }
                else
                {
                    status = CMD_STATUS_INVALID_BITRATE_VIDEO_FORMAT;
                }

                if (m_LogActive)
                    m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                        "CfgVideo bitrate {0} {1} {2} {3}, vidFormat {4} {5} {6} => {7}", lBitrateValid, msg.Bitrate, lBitrateRoi, lBitrate, 
                        lFormatValid, msg.Codec, lFormat, status);

                // Both lookups are sure to succeed: lFormat is always h264 here, and lBitrate is
                // either a valid requested value or one picked from the limits above. Example:
                // codec 0x02 with bitrate 0x03 applies 1024000 and replies 0x91 with data 01 03.
                byte[] data = new byte[] { VIDEO_CODEC_CODES[lFormat], VIDEO_BITRATE_CODES[lBitrate] };
                response = new PrivaRenLookResponseMessage_Data(msg, status, data);
            }

            return response;
        }

        /// <summary>
        /// Replies OK to a display text request and logs both lines when logging is on. The lines
        /// reach other code only through the response's Arguments.
        /// </summary>
        private IInterpreterResponseMessage InternalLcdMsg(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;
            PrivaRenLookMessage_LcdMsg msg = baseMsg as PrivaRenLookMessage_LcdMsg;
            if (msg != null)
            {
                response = new PrivaRenLookResponseMessage_LcdMsg(msg, CMD_STATUS_OK);

            }

            if (m_LogActive)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                    "LcdMsg 1 {0}", msg.Line1);
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                    "LcdMsg 2 {0}", msg.Line2);
            }

            return response;
        }

        /// <summary>
        /// Writes a system information report to "/mnt/mc/sysinfo", but only when "/mnt/mc" is one
        /// of the indexed storages. Otherwise it replies NO_SD, and an exception during generation
        /// is logged and reported as BAD_SD.
        /// </summary>
        private IInterpreterResponseMessage InternalSysinfo(PrivaRenLookMessage baseMsg)
        {
            IList<string> lStorages = m_MediaIndex.GetIndexedStorages();
            byte lStatus = CMD_STATUS_NO_SD;
            for (int i = 0; i < lStorages.Count; i++)
            {
                if (0 == String.Compare("/mnt/mc", lStorages[i]))
                {
                    try
                    {
                        // The status is set before the call, so a thrown exception overwrites it
                        // with BAD_SD in the catch.
                        lStatus = CMD_STATUS_OK;
                        m_System.GenerateSysinfo(new System.Collections.Generic.List<string>() { "0:0" }, null, null, true, "/mnt/mc/sysinfo");
                    }
                    catch (Exception exception)
                    {
                        if (m_LogActive)
                            m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                                "InternalSysinfo ex {0}", exception.ToString());
                        lStatus = CMD_STATUS_BAD_SD;
                    }
                    break;
                }
            }
            return new PrivaRenLookResponseMessage(baseMsg, lStatus);
        }

        /// <summary>
        /// Starts a firmware upgrade from the "update" folder of the "/mnt/mc" storage. That folder
        /// must hold exactly one .iof file at its top level. The reply is sent right away and the
        /// upgrade runs on a pool thread, so OK means only that the upgrade was started.
        /// </summary>
        private IInterpreterResponseMessage InternalFwUpdate(PrivaRenLookMessage baseMsg)
        {
            IList<string> lStorages = m_MediaIndex.GetIndexedStorages();
            byte lStatus = CMD_STATUS_NO_SD;
            for (int i = 0; i < lStorages.Count; i++)
            {
                if (0 == String.Compare("/mnt/mc", lStorages[i]))
                {
                    try
                    {
                        if (System.IO.Directory.Exists("/mnt/mc/update"))
                        {
                            // No folder or no .iof file gives NO_IOF, and more than one gives
                            // TOO_MANY_IOF. Any exception while looking, for example an unreadable
                            // card, gives BAD_SD.
                            string[] lUpdateFile = System.IO.Directory.GetFiles("/mnt/mc/update", "*.iof",
                            System.IO.SearchOption.TopDirectoryOnly);
                            if (lUpdateFile.Length == 1)
                            {
                                // A new upgrade is allowed when this instance never started one or
                                // has cleared its thread id, or when the system service reports
                                // that no upgrade is in progress.
                                if (-1 == m_FwUpdateThreadId || !m_System.FirmwareUpgradeInProgress())
                                {
                                    lStatus = CMD_STATUS_OK;
                                    IThreadManager lThreadManager = ThreadManager.GetInstance();
                                    // The single file path is passed as the thread argument, and
                                    // the returned thread id is kept so a second request can be
                                    // refused while this one runs.
                                    m_FwUpdateThreadId = lThreadManager.GetPoolThread(lThreadManager.SystemThreadPoolId, "LookFwUpInitThread",
                                        new System.Threading.ParameterizedThreadStart(FirmwareUpgradeThread),
                                        true, null, lUpdateFile[0]);
                                }
                                else
                                {
                                    lStatus = CMD_STATUS_UPDATE_IN_PROGRESS;
                                }
                            }
                            else if (lUpdateFile.Length > 1)
                            {
                                lStatus = CMD_STATUS_TOO_MANY_IOF;
                            }
                            else
                            {
                                lStatus = CMD_STATUS_NO_IOF;
                            }
                        }
                        else
                        {
                            lStatus = CMD_STATUS_NO_IOF;
                        }
                    }
                    catch
                    {
                        lStatus = CMD_STATUS_BAD_SD;
                    }
                    break;
                }
            }
            return new PrivaRenLookResponseMessage(baseMsg, lStatus);
        }

        /// <summary>
        /// Replies OK with no parameters and only logs the request.
        /// </summary>
        private IInterpreterResponseMessage InternalLcdRefresh(PrivaRenLookMessage baseMsg)
        {
            PrivaRenLookResponseMessage response = new PrivaRenLookResponseMessage(baseMsg, CMD_STATUS_OK);
            if (m_LogActive)
            {
                m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_INFORMATION,
                    "Refresh LCD");
            }

            return response;
        }

        /// <summary>
        /// Answers a track list request with one header response followed by one response per music
        /// file name. The header carries the status and the number of names that follow as three
        /// big-endian bytes.
        /// </summary>
        private List<IInterpreterResponseMessage> InternalListTracks(PrivaRenLookMessage baseMsg)
        {
            List<IInterpreterResponseMessage> responses = new List<IInterpreterResponseMessage>();
            IInterpreterResponseMessage response = null;

            PrivaRenLookMessage_ListTracks msg = baseMsg as PrivaRenLookMessage_ListTracks;
            if (msg != null)
            {
                byte status = CMD_STATUS_OK;
                IList<string> tracks = m_MediaIndex.GetFilesForMedia(Media.Common.MediaType.eMusic);

                // At most as many names as were asked for, and no more than exist. Example: 10
                // asked for with 4 files gives 4.
                int lNreTrackAnswered = Math.Min(msg.TrackToList, tracks.Count);

                // Checked in this order: no indexed storage gives NO_SD, no music files gives
                // BAD_SD, and fewer files than asked for gives ONLY_M_TRACKS (0x87), which still
                // lists the available ones.
                if (m_MediaIndex.GetIndexedStorages().Count == 0)
                {
                    status = CMD_STATUS_NO_SD;
                }
                else if(tracks.Count == 0)
                {
                    status = CMD_STATUS_BAD_SD;
                }
                else if (tracks.Count < msg.TrackToList)
                {
                    status = CMD_STATUS_ONLY_M_TRACKS;
                }

                // For NO_SD and BAD_SD the count bytes stay zero. In the example of 4 out of 10
                // the header carries 0x87 and 00 00 04.
                byte[] data = new byte[3];
                if ((CMD_STATUS_OK == status) || (CMD_STATUS_ONLY_M_TRACKS == status))
                {
                    data[0] = (byte)((lNreTrackAnswered >> 16) & 0xFF);
                    data[1] = (byte)((lNreTrackAnswered >> 8) & 0xFF);
                    data[2] = (byte)(lNreTrackAnswered & 0xFF);
                }

                response = new PrivaRenLookResponseMessage_Data(msg, status, data);
                responses.Add(response);
                // Only the file name without its directory is sent, one name per frame, with
                // status TRACK_LIST and the name's ASCII bytes as the parameters.
                for (int j = 0; j < lNreTrackAnswered; j++)
                {
                    string lFileName = System.IO.Path.GetFileName(tracks[j]);
                    if (m_LogActive)
                        m_Logger.Log(TraceModule.IGF_TRACE_MODULE_PORTS_INTERPRETER, TraceLevel.IGF_TRACE_LEVEL_ERROR,
                            "PrivaRenLook InternalListTracks {0} {1}", j, lFileName);

                    response = new PrivaRenLookResponseMessage_Data(msg, CMD_STATUS_TRACK_LIST, Encoding.ASCII.GetBytes(lFileName));
                    responses.Add(response);
                }
            }
            return responses;
        }

        #endregion

        #region Error Management

        /// <summary>
        /// Replies to a rejected frame with the opcode byte it arrived with and the status chosen
        /// by ProcessMessage. It uses the base response type because an unknown opcode has no
        /// OP_CODES entry.
        /// </summary>
        private IInterpreterResponseMessage InternalError(PrivaRenLookMessage baseMsg)
        {
            IInterpreterResponseMessage response = null;
            PrivaRenLookMessage_Error msg = baseMsg as PrivaRenLookMessage_Error;
            if (msg != null)
            {
                
                response = new PrivaRenLookResponseMessage_Base(msg.OpCode, msg.Status);
            }

            return response;
        }
        #endregion
        #region Firmware upgrade
        /// <summary>
        /// Runs on the pool thread that InternalFwUpdate started and performs the upgrade from the
        /// given file path. Exceptions are swallowed so the thread always reaches the reset below.
        /// </summary>
        private void FirmwareUpgradeThread(object data)
        {
            string lFileName = (string)data;
            try
            {
                m_System.FirmwareUpgrade(lFileName, false);
            }
            catch
            {
            }
            // Clearing the id lets InternalFwUpdate start another upgrade even when the system
            // still reports one in progress.
            m_FwUpdateThreadId = -1;
        }

        #endregion Firmware upgrade
    }
}
