/*
 * Reads an MP4/QuickTime file from a seekable stream and replays its video track as Annex B H.264
 * or H.265 NAL units through the NewData event, paced to the track's own timing. ParseHeaders must
 * run first: it walks the atom tree from moov down to the video track's stbl, stores that atom and
 * the media time scale, reads the codec parameter sets and emits them as one header frame. Play
 * then reads the sample tables from the stored stbl, locates each sample through the chunk tables,
 * and sends it one NAL unit at a time. Every helper shares the stream position, so each reader
 * seeks to its own atom first. Stop and Reset control a running or finished Play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using Ion.Framework.Logging;

namespace VelmeRio
{
    /// <summary>
    /// Holds one stream plus the parsed tables as instance state, so a single instance drives one
    /// file; ParseHeaders, Play, Stop and Reset are the public sequence.
    /// </summary>
    public class Mp4Reader
    {
        /// <summary>
        /// Used for atom dumps and for exceptions that the atom search methods catch and log
        /// instead of rethrowing.
        /// </summary>
        private readonly ILogger m_Logger = ShellContext.GetInstance().Logger;
        /// <summary>
        /// Every read and seek below moves this one position, which is why each parsing method
        /// repositions to its atom's DataStart before reading.
        /// </summary>
        private readonly Stream m_Stream;

        /// <summary>
        /// Set by Stop and checked before each sample, before and after each NAL unit, and again
        /// after the sample loop, so Play exits soon after the call.
        /// </summary>
        private bool m_StopRequested;

        /// <summary>
        /// Receives a pooled frame that Play reuses and resets straight after the call, so a
        /// handler must copy any data it needs to keep.
        /// </summary>
        public delegate void OnNewDataHandler(Mp4Reader sender, RtpFrame frame);

        /// <summary>
        /// Only stores the stream; nothing is read until ParseHeaders or DumpAllAtoms, and width
        /// and height stay -1 until a video sample description is parsed.
        /// </summary>
        public Mp4Reader(Stream stream)
        {
            m_Stream = stream;

            MediaType = RtpMediaType.Unknown;
            VideoWidth = -1;
            VideoHeight = -1;
            Vps = null;
            Sps = null;
            Pps = null;

            VideoSampleTableAtom = null;
        }

        /// <summary>
        /// Left as Unknown unless ParseHeaders finds an avcC or hvcC extension, which sets H264 or
        /// H265.
        /// </summary>
        public RtpMediaType MediaType { get; set; }
        public int VideoWidth { get; private set; }
        public int VideoHeight { get; private set; }
        /// <summary>
        /// Null for H.264 and after a failed parse; SendHeaderFrame uses a non-null value to choose
        /// H.265 framing.
        /// </summary>
        public byte[] Vps { get; private set; }
        public byte[] Sps { get; private set; }
        public byte[] Pps { get; private set; }
        /// <summary>
        /// Checked alongside the stop flag at the same points in Play, so setting it from a handler
        /// ends playback and makes Play return false.
        /// </summary>
        public bool PlayError { get; set; }

        public virtual event OnNewDataHandler NewData;


        /// <summary>
        /// Returns true only when a video track's first sample description carries an avcC or hvcC
        /// extension; otherwise the parameter sets stay as they were and Play later finds no sample
        /// table. A video track is one whose minf holds both vmhd and stbl; if several exist, the
        /// last one visited wins. Subscribers must be attached before this call, because the header
        /// frame with VPS/SPS/PPS is sent from inside it.
        /// </summary>
        public bool ParseHeaders()
        {
            bool rc = false;

            AtomInfo Moov = FindTopLevelAtom("moov");
            if (Moov != null)
            {
                // FindChildAtom leaves the stream past mvhd's header, and ReadMovieHeader seeks to
                // mvhd's data anyway, so the order of these searches does not depend on where the
                // previous read stopped.
                AtomInfo mvhd = FindChildAtom(Moov, "mvhd");
                MovieHeader = ReadMovieHeader(mvhd);
                List<AtomInfo> Traks = FindChildrenAtom(Moov, "trak");
                foreach (AtomInfo trak in Traks)
                {
                    AtomInfo mdia = FindChildAtom(trak, "mdia");
                    if (mdia != null)
                    {
                        AtomInfo mdhd = FindChildAtom(mdia, "mdhd");
                        AtomInfo minf = FindChildAtom(mdia, "minf");
                        if (minf != null)
                        {
                            AtomInfo vmhd = FindChildAtom(minf, "vmhd"); // is video?
                            AtomInfo smhd = FindChildAtom(minf, "smhd"); // is audio?
                            AtomInfo stbl = FindChildAtom(minf, "stbl");
                            if (vmhd != null && stbl != null)
                            {
                                // The media time scale read here is what Play divides by to turn
                                // sample durations into seconds and 90 kHz timestamps, so Play
                                // depends on this line having run.
                                VideoMediaHeader = ReadeMediaHeader(mdhd);
                                VideoSampleTableAtom = stbl;
                                AtomInfo stsd = FindChildAtom(stbl, "stsd");
                                if (stsd != null)
                                {
                                    List<VideoSampleDescription> sds = ReadVideoSampleDesctiptionTable(stsd);
                                    // Only the first sample description is used for width, height
                                    // and codec configuration; any other entries are parsed but
                                    // ignored.
                                    VideoSampleDescription sd = sds.First();
                                    VideoWidth = sd.Width;
                                    VideoHeight = sd.Height;
                                    foreach (AtomInfo ext in sd.Extensions)
                                    {
                                        switch (ext.Name)
                                        {
                                            case "avcC": // H.264
                                                {
                                                    AvcConfig avcc = ReadAvcConfig(ext);
                                                    // Cleared because a stale VPS would make
                                                    // SendHeaderFrame label the H.264 header frame as
                                                    // H.265.
                                                    Vps = null;
                                                    Sps = avcc.Sps;
                                                    Pps = avcc.Pps;
                                                    MediaType = RtpMediaType.H264;
                                                    SendHeaderFrame();
                                                    rc = true;
                                                    break;
                                                }
                                            case "hvcC": // H.265/HEVC
                                                {
                                                    HevcConfig hvcC = ReadHevcConfig(ext);
                                                    Vps = hvcC.Vps;
                                                    Sps = hvcC.Sps;
                                                    Pps = hvcC.Pps;
                                                    MediaType = RtpMediaType.H265;
                                                    SendHeaderFrame();
                                                    rc = true;
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                            if (smhd != null) // mp4a
                            {
                            }
                        }
                    }
                }
            }
            return rc;
        }
        /// <summary>
        /// Blocks the caller until every sample has been sent, Stop is called, PlayError is set, or
        /// an exception occurs; it returns true only in the first case. It needs ParseHeaders to
        /// have set the video stbl atom and the media time scale, and returns false immediately
        /// when no stbl was found.
        /// </summary>
        public bool Play()
        {
            RtpFrame Frame = null;
            bool rc = false;
            try
            {
                if(VideoSampleTableAtom == null)
                {
                    return false;
                }
                // One pooled frame is reused for every NAL unit and returned to the pool in the
                // finally block, including on early return and on exceptions.
                Frame = RtpFramePool.GetInstance().Checkout();
                AtomInfo stts = FindChildAtom(VideoSampleTableAtom, "stts");
                AtomInfo ctts = FindChildAtom(VideoSampleTableAtom, "ctts");
                AtomInfo stsz = FindChildAtom(VideoSampleTableAtom, "stsz");
                AtomInfo stsc = FindChildAtom(VideoSampleTableAtom, "stsc");
                AtomInfo stco = FindChildAtom(VideoSampleTableAtom, "stco");
                AtomInfo co64 = FindChildAtom(VideoSampleTableAtom, "co64");

                // The tables are read fresh on every Play, so a second Play after Reset starts
                // again from sample zero.
                TimeToSampleTable = ReadTimeToSampleTable(stts);
                SampleSizeInfo = ReadSampleSizeTable(stsz);
                SampleToChunkTable = ReadSampleToChunkTable(stsc);

                // ctts is optional; without it every composition offset is zero and timestamps
                // follow decode time only.
                if (ctts != null)
                {
                    CompositionOffsetTable = ReadCompositionOffsetTable(ctts);
                }
                else
                {
                    CompositionOffsetTable = null;
                }

                // co64 takes priority when present; both readers return ulong offsets, so the loop
                // below does not care which was used.
                if (co64 != null)
                {
                    ChunkOffsetTable = ReadChunkOffsetTable64(co64);
                }
                else
                {
                    ChunkOffsetTable = ReadChunkOffsetTable32(stco);
                }

                // startTime anchors the wall clock, nextTime is the media time of the next sample
                // in seconds, and compTime is the running decode time in time-scale units.
                DateTime startTime = DateTime.UtcNow;
                double nextTime = 0;
                ulong compTime = 0;
                for (int frameIndex = 0; frameIndex < SampleSizeInfo.SampleSizeTable.Length; frameIndex++)
                {
                    if (m_StopRequested)
                    {
                        break;
                    }

                    if(PlayError)
                    {
                        break;
                    }

                    ulong compOffset = 0;
                    if (CompositionOffsetTable != null)
                    {
                        compOffset = GetFrameCompositionOffset(frameIndex);
                    }

                    uint frameSize = SampleSizeInfo.SampleSizeTable[frameIndex];

                    int chunkIdx;
                    int chunkSampleIdx;
                    // Returns zero-based chunk and in-chunk indices; see FrameIndexToChunkSample
                    // for a worked example.
                    FrameIndexToChunkSample(frameIndex, out chunkIdx, out chunkSampleIdx);

                    ulong offset = ChunkOffsetTable[chunkIdx];

                    // The chunk offset points to the first sample of the chunk, so the sizes of
                    // the earlier samples in the same chunk are added. If frameIndex is 7 and it
                    // is the second sample of its chunk (chunkSampleIdx 1), the loop adds only the
                    // size of sample 6.
                    ulong relOffset = 0;
                    for (int idx = chunkSampleIdx; idx > 0; idx--)
                    {
                        relOffset += SampleSizeInfo.SampleSizeTable[frameIndex - idx];
                    }
                    ulong dataOffset = 0;

                    m_Stream.Position = (long)(offset + relOffset);
                    // A sample may hold several length-prefixed NAL units; dataOffset counts the
                    // bytes consumed, each unit taking its length plus the 4-byte prefix, until
                    // the sample size is reached.
                    while (dataOffset < frameSize)
                    {
                        if (m_StopRequested)
                        {
                            break;
                        }

                        if (PlayError)
                        {
                            break;
                        }

                        // MP4 stores 4-byte NAL lengths which need to be converted to 4-byte Annex B syncwords for decoding by FFmpeg.
                        int readLen = (int)ReadUint();
                        // The 4-byte length read above is replaced by a 00 00 00 01 start code in
                        // the first four buffer bytes, and the NAL payload goes right after it.
                        Frame.Buffer[0] = 0;
                        Frame.Buffer[1] = 0;
                        Frame.Buffer[2] = 0;
                        Frame.Buffer[3] = 1;
                        Frame.DataSize = 4;
                        ReadByteArray(Frame.Buffer, 4, readLen);
                        Frame.DataSize += readLen;
                        Frame.MediaType = MediaType;
                        // Converts presentation time (decode time plus composition offset) to
                        // units of 1/90000 second. With a time scale of 12800, compTime 25600 and
                        // compOffset 512: 90000 × 26112 / 12800 = 183600. The product is computed
                        // in 64 bits and then truncated to 32 bits.
                        Frame.Timestamp = (uint)(90000 * (compTime + compOffset) / VideoMediaHeader.TimeScale);

                        if (!m_StopRequested && !PlayError)
                        {
                            // Buffer[4] is the first byte of the NAL unit right after the start
                            // code.
                            if (Frame.Buffer[4] != 0x09) // do not transmit NALU AU delimeters
                            {  
                                NewData(this, Frame);
                            }
                        }
                        // Reset runs after every NAL unit so the next one starts again at DataSize
                        // 0 in the same buffer.
                        Frame.Reset();
                        dataOffset += (ulong)(readLen + 4);
                        if (m_StopRequested || PlayError)
                        {
                            break;
                        }
                    }
                    if(m_StopRequested || PlayError)
                    {
                        break;
                    }
                    // Pacing is cumulative from startTime rather than per frame, so small sleep
                    // overshoots do not add up. With a time scale of 90000 and a duration of 3000
                    // per sample, nextTime rises by about 0.0333 s per sample.
                    uint frameTime = GetFrameDuration(frameIndex);
                    compTime += frameTime;
                    nextTime += (double)frameTime / VideoMediaHeader.TimeScale;
                    TimeSpan delay = startTime.AddSeconds(nextTime) - DateTime.UtcNow;
                    // A single wait is capped at one second, and a negative delay (running late)
                    // becomes no wait, so playback catches up without sleeping.
                    if (delay.TotalMilliseconds > 1000)
                    {
                        delay = TimeSpan.FromMilliseconds(1000);
                    }
                    Thread.Sleep(delay.TotalMilliseconds > 0 ? delay : TimeSpan.Zero);
                }
                rc = m_StopRequested || PlayError ? false : true;
            }
            catch
            {
                rc = false;
            }
            finally
            {
                if(Frame != null)
                {
                    RtpFramePool.GetInstance().Checkin(Frame);
                }
            }            
            return rc;
        }
        /// <summary>
        /// Only raises the flag; Play notices it at its next check, and the flag stays set until
        /// Reset.
        /// </summary>
        public void Stop()
        {
            m_StopRequested = true;
        }
        /// <summary>
        /// Must be called before playing again after Stop or a playback error; otherwise Play
        /// breaks out before sending the first sample.
        /// </summary>
        public void Reset()
        {
            m_StopRequested = false;
            PlayError = false;
        }

        /// <summary>
        /// Maps each byte to exactly one character, so a 4-byte atom type always becomes a
        /// 4-character string that can be compared with the dictionary keys.
        /// </summary>
        private static readonly Encoding s_IsoEncoding = Encoding.GetEncoding("iso-8859-1");
        /// <summary>
        /// Atom types known to this reader; a type missing here gets AtomFlags.None from
        /// ReadAtomInfo, and only Container entries make DumpAllAtoms descend into the atom's
        /// children.
        /// </summary>
        private static readonly Dictionary<string, AtomFlags> s_AtomTypes = new Dictionary<string, AtomFlags>
        {
            // Movie data atoms as specified by:
            // https://developer.apple.com/library/mac/documentation/QuickTime/QTFF/QTFFPreface/qtffPreface.html

            { "ftyp", AtomFlags.None         }, { "moov", AtomFlags.Container  }, { "mdat", AtomFlags.None        }, { "free", AtomFlags.None        },
            { "skip", AtomFlags.None         }, { "wide", AtomFlags.None        }, { "pnot", AtomFlags.None        }, { "meta", AtomFlags.Container   },
            { "prfl", AtomFlags.None         }, { "clip", AtomFlags.None        }, { "udta", AtomFlags.None        }, { "mvhd", AtomFlags.None        },
            { "trak", AtomFlags.Container    }, { "ctab", AtomFlags.None        }, { "cmov", AtomFlags.None        }, { "rmra", AtomFlags.None        },
            { "tkhd", AtomFlags.None         }, { "tapt", AtomFlags.None        }, { "matt", AtomFlags.None        }, { "edts", AtomFlags.None        },
            { "tref", AtomFlags.None         }, { "txas", AtomFlags.None        }, { "load", AtomFlags.None        }, { "imap", AtomFlags.None        },
            { "mdia", AtomFlags.Container    }, { "mdhd", AtomFlags.None        }, { "elng", AtomFlags.None        }, { "hdlr", AtomFlags.None        },
            { "minf", AtomFlags.Container    }, { "vmhd", AtomFlags.None        }, { "dinf", AtomFlags.None        }, { "stbl", AtomFlags.Container   },
            { "smhd", AtomFlags.None         }, { "stsd", AtomFlags.None        }, { "stts", AtomFlags.None        }, { "ctts", AtomFlags.None        },
            { "cslg", AtomFlags.None         }, { "stss", AtomFlags.None        }, { "stps", AtomFlags.None        }, { "stsc", AtomFlags.None        },
            { "stsz", AtomFlags.None         }, { "stco", AtomFlags.None        }, { "co64", AtomFlags.None        }, { "stsh", AtomFlags.None        },
            { "sgpd", AtomFlags.None         }, { "sbgp", AtomFlags.None        }, { "sdtp", AtomFlags.None        }, { "gama", AtomFlags.None        },
            { "fiel", AtomFlags.None         }, { "mjqt", AtomFlags.None        }, { "mjht", AtomFlags.None        }, { "esds", AtomFlags.None        },
            { "avcC", AtomFlags.None         }, { "hvcC", AtomFlags.None        }, { "pasp", AtomFlags.None        }, { "colr", AtomFlags.None        },
            { "clap", AtomFlags.None         }, { "mhdr", AtomFlags.None        }, { "keys", AtomFlags.None        }, { "ilst", AtomFlags.None        },
            { "ctry", AtomFlags.None         }, { "lang", AtomFlags.None        }, { "gnre", AtomFlags.None        },
        };

        /// <summary>
        /// Logs the atom tree starting at the current stream position, three spaces of indent per
        /// level. With size -1 it reads until end of stream; otherwise it stops after size bytes,
        /// which is how each recursive call stays inside its container. End of stream ends the
        /// level quietly, while other exceptions are logged and the loop goes on.
        /// </summary>
        public void DumpAllAtoms(long size = -1, int identation = 0)
        {
            long pos = 0;
            while (size < 0 || pos < size)
            {
                try
                {
                    var atom = ReadAtomInfo();
                    if (!s_AtomTypes.ContainsKey(atom.Name))
                    {
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.Source, TraceLevel.Verbose, "".PadRight(identation * 3) +
                            string.Format("*** Unknown Atom: {0}, Size: {1}, Offset: {2} - {3}, Data Offset: {4} - {5}", atom.Name, atom.Size, atom.Start, atom.Start + atom.Size,
                            atom.DataStart, atom.DataStart + atom.DataSize));
                    }
                    else
                    {
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.Source, TraceLevel.Verbose, "".PadRight(identation * 3) +
                                string.Format("Atom: {0}, Size: {1}, Offset: {2} - {3}, Data Offset: {4} - {5}", atom.Name, atom.Size, atom.Start, atom.Start + atom.Size,
                                atom.DataStart, atom.DataStart + atom.DataSize));
                    }
                    if ((atom.Flags & AtomFlags.Container) == AtomFlags.Container)
                    {
                        // For a container, pos first counts the header bytes (8 or 16); the
                        // recursive call then consumes the children, and the payload size is added
                        // afterwards, so pos still advances by the full atom size.
                        pos += atom.Size - atom.DataSize;
                        DumpAllAtoms(atom.DataSize, identation + 1);
                        pos += atom.DataSize;
                    }
                    else
                    {
                        // Non-container payloads are skipped by a relative seek so the next header
                        // read lands on the next sibling.
                        Skip(atom.DataSize);
                        pos += atom.Size;
                    }
                }
                catch (EndOfStreamException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.Source, TraceLevel.Error, "Unexpected error while parsing MP4 file:");
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.Source, ex);
                }
            }
        }

        /// <summary>
        /// Rewinds to the start of the file and walks sibling headers until the type matches. On a
        /// match the stream is left at that atom's DataStart; on no match, or when any read throws,
        /// null is returned after the exception is logged.
        /// </summary>
        private AtomInfo FindTopLevelAtom(string atomType)
        {
            if (atomType == null)
                throw new ArgumentNullException("atomType");

            if (m_Stream.Position != 0)
            {
                m_Stream.Position = 0;
            }

            long pos = 0;
            long streamLen = m_Stream.Length;
            while (pos < streamLen)
            {
                try
                {
                    AtomInfo atom = ReadAtomInfo();
                    if (atom.Name == atomType)
                    {
                        return atom;
                    }
                    Skip(atom.DataSize);
                    pos += atom.Size;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.Source, ex);
                    break;
                }
            }
            return null;
        }
        /// <summary>
        /// Scans only the direct children of parent, starting at its DataStart and stopping after
        /// DataSize bytes; grandchildren are not searched. A failed read is logged and gives null,
        /// like a missing atom.
        /// </summary>
        private AtomInfo FindChildAtom(AtomInfo parent, string atomType)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            if (atomType == null)
                throw new ArgumentNullException("atomType");
            if (m_Stream.Position != parent.DataStart)
            {
                m_Stream.Position = parent.DataStart;
            }

            long pos = 0;
            long containerLen = parent.DataSize;
            while (pos < containerLen)
            {
                try
                {
                    AtomInfo atom = ReadAtomInfo();
                    if (atom.Name == atomType)
                    {
                        return atom;
                    }
                    Skip(atom.DataSize);
                    pos += atom.Size;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.Source, ex);
                    break;
                }
            }
            return null;
        }
        /// <summary>
        /// Like FindChildAtom but visits every direct child and collects all matches in file order;
        /// the list is empty, never null, when there are none.
        /// </summary>
        private List<AtomInfo> FindChildrenAtom(AtomInfo parent, string atomType)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            if (atomType == null)
                throw new ArgumentNullException("atomType");
            if (m_Stream.Position != parent.DataStart)
            {
                m_Stream.Position = parent.DataStart;
            }

            List<AtomInfo> list = new List<AtomInfo>();

            long pos = 0;
            long containerLen = parent.DataSize;
            while (pos < containerLen)
            {
                try
                {
                    AtomInfo atom = ReadAtomInfo();
                    if (atom.Name == atomType)
                    {
                        list.Add(atom);
                    }
                    Skip(atom.DataSize);
                    pos += atom.Size;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.Source, ex);
                    break;
                }
            }
            return list;
        }

        /// <summary>
        /// Reads an 8-byte header (32-bit big-endian size, 4-character type) and returns its
        /// offsets without reading the payload, so the stream is left at DataStart. Size 1 means a
        /// 64-bit size follows the type, giving a 16-byte header. Size 0 is taken to run to the end
        /// of the stream, computed from the position after the 8-byte header.
        /// </summary>
        private AtomInfo ReadAtomInfo()
        {
            long start = m_Stream.Position;
            long size = ReadUint();
            long dataSize = size - 8;
            string atomType = ReadAsciiStr(4);
            if (size == 0)
            {
                size = m_Stream.Length - m_Stream.Position;
                dataSize = size - 8;
            }
            else if (size == 1)
            {
                size = (long)ReadUlong();
                dataSize = size - 16;
            }

            AtomFlags flags = AtomFlags.None;
            if (s_AtomTypes.ContainsKey(atomType))
            {
                flags = s_AtomTypes[atomType];
            }

            long dataStart = m_Stream.Position;
            return new AtomInfo(atomType, flags, size, start, dataSize, dataStart);
        }
        /// <summary>
        /// Reads the version 0 layout with 32-bit times; the three flag bytes and ten reserved
        /// bytes are skipped. The result is stored by ParseHeaders.
        /// </summary>
        private MovieHeader ReadMovieHeader(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            MovieHeader mvhd = default(MovieHeader);
            mvhd.Version = ReadByte();
            mvhd.Flags = 0;
            Skip(3);
            mvhd.CreationTime = ReadUint();
            mvhd.ModificationTime = ReadUint();
            mvhd.TimeScale = ReadUint();
            mvhd.Duration = ReadUint();
            mvhd.PreferredRate = ReadUint();
            mvhd.PreferredVolume = ReadUshort();
            Skip(10);
            mvhd.Matrix = ReadByteArray(36);
            mvhd.PreviewTime = ReadUint();
            mvhd.PreviewDuration = ReadUint();
            mvhd.PosterTime = ReadUint();
            mvhd.SelectionTime = ReadUint();
            mvhd.SelectionDuration = ReadUint();
            mvhd.CurrentTime = ReadUint();
            mvhd.NextTrackId = ReadUint();
            return mvhd;
        }
        /// <summary>
        /// Version 1 stores creation time, modification time and duration as 64-bit values, which
        /// are read in full and then cast to uint; the time scale is 32 bits in both versions.
        /// </summary>
        private MediaHeader ReadeMediaHeader(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            MediaHeader mdhd = default(MediaHeader);
            mdhd.Version = ReadByte();
            mdhd.Flags = 0;
            Skip(3);
            mdhd.CreationTime = mdhd.Version == 1 ? (uint)ReadUlong() : ReadUint();
            mdhd.ModificationTime = mdhd.Version == 1 ? (uint)ReadUlong() : ReadUint();
            mdhd.TimeScale = ReadUint();
            mdhd.Duration = mdhd.Version == 1 ? (uint)ReadUlong() : ReadUint();
            mdhd.Language = ReadUshort();
            mdhd.Quality = ReadUshort();
            return mdhd;
        }
        /// <summary>
        /// The component name fills the rest of the payload after the 24 fixed bytes (version and
        /// flags, two 4-byte types, 12 skipped bytes).
        /// </summary>
        private HandlerData ReadHandlerData(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            HandlerData hdlr = default(HandlerData);
            hdlr.Version = ReadByte();
            hdlr.Flags = 0;
            Skip(3);
            hdlr.ComponentType = ReadStr(4);
            hdlr.ComponentSubType = ReadStr(4);
            hdlr.ComponentManufacturer = 0;
            hdlr.ComponentFlags = 0;
            hdlr.ComponentFlagMask = 0;
            Skip(12);
            hdlr.ComponentName = ReadStr((int)atom.DataSize - 24);
            return hdlr;
        }

        /// <summary>
        /// After the 4-byte version/flags and the entry count, each entry has a fixed layout
        /// followed by child atoms (such as avcC or hvcC). Their total length is the entry size
        /// minus the bytes already read; each child header is read and its payload skipped, so only
        /// their positions are kept.
        /// </summary>
        private List<VideoSampleDescription> ReadVideoSampleDesctiptionTable(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            List<VideoSampleDescription> list = new List<VideoSampleDescription>();
            Skip(4);
            uint count = ReadUint();
            for(uint i=0; i< count; i++)
            {
                long offset = m_Stream.Position;
                VideoSampleDescription sd = default(VideoSampleDescription);
                sd.SampleSize = ReadUint();
                sd.DataFormat = ReadAsciiStr(4);
                Skip(6);
                sd.DataRef = ReadUshort();
                sd.Version = ReadUshort();
                sd.Revision = ReadUshort();
                sd.Vendor = ReadUint();
                sd.TemporalQuality = ReadUint();
                sd.SpatialQuality = ReadUint();
                sd.Width = ReadUshort();
                sd.Height = ReadUshort();
                sd.HResolution = ReadUint();
                sd.VResolution = ReadUint();
                sd.DataSize = ReadUint();
                sd.FrameCount = ReadUshort();
                sd.CompressorName = ReadPascalStr(32);
                sd.Depth = ReadUshort();
                sd.ColorTable = ReadUshort();
                sd.Extensions = new List<AtomInfo>();
                long extOffset = m_Stream.Position;
                // Example: an entry of size 134 whose fixed part consumed 86 bytes leaves 48 bytes
                // of extension atoms, and each atom's full size is subtracted until 0 remains.
                uint extlen = sd.SampleSize - (uint)(extOffset - offset);
                while (extlen > 0)
                {
                    AtomInfo ext = ReadAtomInfo();
                    sd.Extensions.Add(ext);
                    Skip(ext.DataSize);
                    extlen -= (uint)ext.Size;
                }
                list.Add(sd);
            }
            return list;
        }
        /// <summary>
        /// Reads version, profile, compatibility and level, then discards the next two bytes as a
        /// unit before the first SPS length. Exactly one length-prefixed SPS and one PPS are read;
        /// the byte between them is discarded.
        /// </summary>
        private AvcConfig ReadAvcConfig(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            AvcConfig avcC = default(AvcConfig);

            avcC.Version = ReadByte();
            avcC.AvcProfile = ReadByte();
            avcC.ProfileCompatibility = ReadByte();
            avcC.AvcLevel = ReadByte();
            ReadUshort();
            ushort spsSize = ReadUshort();
            avcC.Sps = ReadByteArray(spsSize);
            ReadByte();
            ushort ppsSize = ReadUshort();
            avcC.Pps = ReadByteArray(ppsSize);

            return avcC;
        }
        /// <summary>
        /// Skips the fixed fields after the version to reach the array count. Each array holds NAL
        /// units of one type, taken from the low six bits of its first byte. Only the first VPS
        /// (32), SPS (33) and PPS (34) are kept, and the other NAL units are read and dropped.
        /// </summary>
        private HevcConfig ReadHevcConfig(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            HevcConfig hvcC = default(HevcConfig);

            hvcC.Version = ReadByte();
            Skip(21);
            byte arrayCount = ReadByte();
            for (byte j = 0; j < arrayCount; j++)
            {
                byte nalType = ReadByte();
                ushort nalCount = ReadUshort();
                nalType &= 0x3F;
                for (int i = 0; i < nalCount; i++)
                {
                    ushort nalSize = ReadUshort();
                    byte[] nal = ReadByteArray(nalSize);
                    switch (nalType)
                    {
                        case 32: // VPS_NUT
                            if (hvcC.Vps == null)
                            {
                                hvcC.Vps = nal;
                            }
                            break;
                        case 33: // SPS_NUT
                            if (hvcC.Sps == null)
                            {
                                hvcC.Sps = nal;
                            }
                            break;
                        case 34: // PPS_NUT
                            if (hvcC.Pps == null)
                            {
                                hvcC.Pps = nal;
                            }
                            break;
                    }
                }
            }

            return hvcC;
        }

        /// <summary>
        /// Run-length table: each entry gives a sample count and the duration shared by those
        /// samples, in media time-scale units.
        /// </summary>
        private TimeToSampleEntry[] ReadTimeToSampleTable(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            Skip(4);

            uint length = ReadUint();

            // Each entry is 8 bytes, so a count of 1,000,000 requires 8,000,000 bytes left in the
            // stream or InvalidDataException is thrown before the array is allocated.
            CheckTableLength(length, 8);
            TimeToSampleEntry[] table = new TimeToSampleEntry[length];
            for (uint i = 0; i < length; i++)
            {
                table[i].SampleCount = ReadUint();
                table[i].SampleDuration = ReadUint();
            }

            return table;
        }
        /// <summary>
        /// Same run-length layout as the time-to-sample table, but each run gives the offset added
        /// to decode time to get presentation time.
        /// </summary>
        private CompositionOffsetEntry[] ReadCompositionOffsetTable(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            Skip(4);

            uint length = ReadUint();

            CheckTableLength(length, 8);
            CompositionOffsetEntry[] table = new CompositionOffsetEntry[length];
            for (uint i = 0; i < length; i++)
            {
                table[i].SampleCount = ReadUint();
                table[i].CompositionOffset = ReadUint();
            }
            return table;
        }
        /// <summary>
        /// DefaultSampleSize is read but Play always indexes SampleSizeTable, so a file that uses
        /// the default size with an empty table yields zero samples to play.
        /// </summary>
        private SampleSizeInfo ReadSampleSizeTable(AtomInfo atom)
        {
            if (atom == null) throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            SampleSizeInfo ssi = default(SampleSizeInfo);

            Skip(4);

            ssi.DefaultSampleSize = ReadUint();

            uint length = ReadUint();

            CheckTableLength(length, 4);
            ssi.SampleSizeTable = new uint[length];
            for (uint i = 0; i < length; i++)
            {
                ssi.SampleSizeTable[i] = ReadUint();
            }

            return ssi;
        }
        /// <summary>
        /// Each entry says from which 1-based chunk onward each chunk holds SamplesPerChunk
        /// samples, until the next entry's FirstChunk.
        /// </summary>
        private SampleToChunkEntry[] ReadSampleToChunkTable(AtomInfo atom)
        {
            if (atom == null) throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            Skip(4);

            uint length = ReadUint();

            CheckTableLength(length, 12);
            SampleToChunkEntry[] table = new SampleToChunkEntry[length];
            for (uint i = 0; i < length; i++)
            {
                table[i].FirstChunk = ReadUint();
                table[i].SamplesPerChunk = ReadUint();
                table[i].SampleDescId = ReadUint();
            }
            return table;
        }
        /// <summary>
        /// The 32-bit offsets are widened to ulong so Play handles stco and co64 the same way.
        /// </summary>
        public ulong[] ReadChunkOffsetTable32(AtomInfo atom)
        {
            if (atom == null) throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            Skip(4);

            uint length = ReadUint();

            CheckTableLength(length, 4);
            ulong[] table = new UInt64[length];
            for (uint i = 0; i < length; i++)
            {
                table[i] = ReadUint();
            }
            return table;
        }
        public ulong[] ReadChunkOffsetTable64(AtomInfo atom)
        {
            if (atom == null)
                throw new ArgumentNullException("atom");
            if (m_Stream.Position != atom.DataStart)
            {
                m_Stream.Position = atom.DataStart;
            }

            Skip(4);

            uint length = ReadUint();

            CheckTableLength(length, 8);
            ulong[] table = new UInt64[length];
            for (uint i = 0; i < length; i++)
            {
                table[i] = ReadUlong();
            }
            return table;
        }
        /// <summary>
        /// These hold state between calls: ParseHeaders sets the movie header, video media header
        /// and stbl atom, and Play fills the sample tables from that atom.
        /// </summary>
        private MovieHeader MovieHeader { get; set; }
        private MediaHeader VideoMediaHeader { get; set; }
        private AtomInfo VideoSampleTableAtom { get; set; }
        private TimeToSampleEntry[] TimeToSampleTable { get; set; }
        private CompositionOffsetEntry[] CompositionOffsetTable { get; set; }
        private SampleSizeInfo SampleSizeInfo { get; set; }
        private SampleToChunkEntry[] SampleToChunkTable { get; set; }
        private UInt64[] ChunkOffsetTable { get; set; }


        /// <summary>
        /// Converts the -1 end-of-stream marker into EndOfStreamException, which DumpAllAtoms uses
        /// to stop.
        /// </summary>
        private byte ReadByte()
        {
            int value = m_Stream.ReadByte();
            if (value == -1)
            {
                throw new EndOfStreamException();
            }
            return (byte)(value);
        }
        /// <summary>
        /// MP4 integers are big-endian; reversing the bytes before BitConverter gives the value on
        /// little-endian machines, e.g. 01 00 becomes 256.
        /// </summary>
        private ushort ReadUshort()
        {
            byte[] buf = ReadByteArray(2);
            Array.Reverse(buf);
            return BitConverter.ToUInt16(buf, 0);
        }
        private uint ReadUint()
        {
            byte[] buf = ReadByteArray(4);
            Array.Reverse(buf);
            return BitConverter.ToUInt32(buf, 0);
        }
        private ulong ReadUlong()
        {
            byte[] buf = ReadByteArray(8);
            Array.Reverse(buf);
            return BitConverter.ToUInt64(buf, 0);
        }
        private string ReadStr(int size)
        {
            byte[] buf = ReadByteArray(size);
            return System.Text.Encoding.UTF8.GetString(buf, 0, size);
        }
        private string ReadAsciiStr(int size)
        {
            byte[] buf = ReadByteArray(size);
            return s_IsoEncoding.GetString(buf, 0, size);
        }
        /// <summary>
        /// The field always occupies size bytes: a length byte, the text, then padding, so the
        /// stream ends on the next field whatever the length. With size 32 and length 5 it reads 5
        /// bytes and skips 26.
        /// </summary>
        private string ReadPascalStr(int size)
        {
            int strLen = m_Stream.ReadByte();
            if (strLen == -1)
            {
                throw new IndexOutOfRangeException("Pascal string length is bigger than buffer.");
            }
            if ((strLen + 1) > size)
            {
                throw new IndexOutOfRangeException("Pascal string length is bigger than buffer.");
            }
            if (strLen == 0)
            {
                Skip(size - 1);
                return "";
            }
            byte[] buf = ReadByteArray(strLen);
            Skip(size - 1 - strLen);
            return System.Text.Encoding.UTF8.GetString(buf, 0, buf.Length);             
        }
        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so it loops until the buffer is full;
        /// a 0 return means end of stream and throws.
        /// </summary>
        private byte[] ReadByteArray(int size)
        {
            byte[] buffer = new byte[size];
            int offset = 0;
            do
            {
                int readLen = m_Stream.Read(buffer, offset, size - offset);
                if (readLen == 0)
                {
                    throw new EndOfStreamException();
                }
                offset += readLen;
            }
            while (offset < size);
            return buffer;
        }
        /// <summary>
        /// Fills buffer from offset onward and refuses a read that would not fit, so Play cannot
        /// write past its pooled frame buffer.
        /// </summary>
        private byte[] ReadByteArray(byte[] buffer, int offset, int size)
        {
            if (buffer == null || buffer.Length < offset + size)
                throw new ArgumentOutOfRangeException("buffer: Trying to beyond end of buffer");
            int index = 0;
            do
            {
                int readLen = m_Stream.Read(buffer, offset + index, size - index);
                if (readLen == 0)
                {
                    throw new EndOfStreamException();
                }
                index += readLen;
            }
            while (index < size);
            return buffer;
        }
        /// <summary>
        /// Relative seek, so callers can step over a payload right after reading its header.
        /// </summary>
        private void Skip(long size)
        {
            if (size != 0)
            {
                m_Stream.Seek(size, SeekOrigin.Current);
            }
        }
        /// <summary>
        /// Guards the table readers against counts larger than the remaining file; the
        /// multiplication is done in long so it cannot overflow.
        /// </summary>
        private void CheckTableLength(uint length, int entrySize)
        {
            if ((long)length * entrySize > m_Stream.Length - m_Stream.Position)
            {
                throw new InvalidDataException("Table length exceeds the remaining stream data.");
            }
        }
        /// <summary>
        /// Walks chunk by chunk from chunk 1, finding the last stsc entry whose FirstChunk is not
        /// past the current chunk, and either moves past the whole chunk or stops inside it. The
        /// results are made zero-based at the end. With entries {1: 3 per chunk} and {3: 2 per
        /// chunk}, frame 7 passes chunks 1 and 2 (frames 0-5) and stops at sample 2 of chunk 3,
        /// giving chunk 2 and sample 1. Frame 0 skips the loop and gives 0, 0.
        /// </summary>
        private bool FrameIndexToChunkSample(int frameIndex, out int chunk, out int sample)
        {
            int i = 0;
            chunk = 1;
            sample = 1;
            while (i < frameIndex)
            {
                int j = SampleToChunkTable.Length - 1;
                while (SampleToChunkTable[j].FirstChunk > chunk)
                {
                    j--;
                }
                if (frameIndex >= i + SampleToChunkTable[j].SamplesPerChunk)
                {
                    chunk++;
                    sample = 1;
                    i += (int)SampleToChunkTable[j].SamplesPerChunk;
                }
                else
                {
                    sample = (frameIndex - i) + 1;
                    i = frameIndex;
                }
            }
            chunk--;
            sample--;
            return true;
        }
        /// <summary>
        /// Subtracts each run's sample count until the index falls inside a run. With runs {2 ×
        /// 1000} and {5 × 512}, frame 4 becomes 2 in the second run and gets 512.
        /// </summary>
        private uint GetFrameDuration(int frameIndex)
        {
            int i = 0;
            while (frameIndex >= TimeToSampleTable[i].SampleCount)
            {
                frameIndex -= (int)TimeToSampleTable[i].SampleCount;
                i++;
            }
            return TimeToSampleTable[i].SampleDuration;
        }
        /// <summary>
        /// Same run walk as GetFrameDuration over the ctts runs; Play only calls it when that table
        /// exists.
        /// </summary>
        private uint GetFrameCompositionOffset(int frameIndex)
        {
            int i = 0;
            while (frameIndex >= CompositionOffsetTable[i].SampleCount)
            {
                frameIndex -= (int)CompositionOffsetTable[i].SampleCount;
                i++;
            }
            return CompositionOffsetTable[i].CompositionOffset;
        }

        /// <summary>
        /// Builds one frame with a 00 00 00 01 start code before each parameter set: VPS (when
        /// present), SPS, then PPS. The media type is H265 only when a VPS was found, otherwise
        /// H264. It is raised during ParseHeaders, so it reaches subscribers before any sample from
        /// Play; with no subscriber the frame is simply not sent.
        /// </summary>
        private void SendHeaderFrame()
        {
            RtpFrame Frame = RtpFramePool.GetInstance().Checkout();
            byte[] hdr = new byte[4] { 0x00, 0x00, 0x00, 0x01 };
            Frame.MediaType = RtpMediaType.H264;
            if (Vps != null)
            {
                Array.Copy(hdr, 0, Frame.Buffer, Frame.DataSize, hdr.Length);
                Frame.DataSize += hdr.Length;
                Array.Copy(Vps, 0, Frame.Buffer, Frame.DataSize, Vps.Length);
                Frame.DataSize += Vps.Length;
                Frame.MediaType = RtpMediaType.H265;
            }
            Array.Copy(hdr, 0, Frame.Buffer, Frame.DataSize, hdr.Length);
            Frame.DataSize += hdr.Length;
            Array.Copy(Sps, 0, Frame.Buffer, Frame.DataSize, Sps.Length);
            Frame.DataSize += Sps.Length;
            Array.Copy(hdr, 0, Frame.Buffer, Frame.DataSize, hdr.Length);
            Frame.DataSize += hdr.Length;
            Array.Copy(Pps, 0, Frame.Buffer, Frame.DataSize, Pps.Length);
            Frame.DataSize += Pps.Length;

            NewData?.Invoke(this, Frame);
        }
    }

    /// <summary>
    /// Describes one atom header: Size and Start cover the whole atom including its header, while
    /// DataSize and DataStart cover only the payload after the 8- or 16-byte header.
    /// </summary>
    public class AtomInfo
    {
        public AtomInfo(string name, AtomFlags flags, long size, long start, long dataSize, long dataStart)
        {
            Name = name;
            Flags = flags;
            Size = size;
            Start = start;
            DataSize = dataSize;
            DataStart = dataStart;
        }

        public string Name { get; }
        public AtomFlags Flags { get; }
        public long Size { get; }
        public long Start { get; }
        public long DataSize { get; }
        public long DataStart { get; }
    }
}
