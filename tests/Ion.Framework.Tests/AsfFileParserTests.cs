/*
 * Builds a minimal ASF file byte by byte and checks what the parser, its helper and the video
 * archive index make of it. Each piece of the file is wrapped by Object in the ASF framing.
 * WriteFile nests the file properties, video stream and content description objects in a header
 * object, adds a data object with two packets, and writes the result to m_File, which Dispose
 * removes. One test parses the whole file. One feeds 100 zero bytes. One cuts the file to 60
 * bytes, places it with a .lock beside it under a clip folder, and rebuilds the archive index over
 * that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Ion.Framework.AsfFileParser;
using Ion.Framework.VideoArchive;
using Xunit;

namespace Ion.Framework.Tests
{
    /// <summary>
    /// Builds a small ASF file (header with file properties, one H.264 video stream and a WearerId
    /// descriptor; data object with two packets) and reads it back with the parser.
    /// </summary>
    public class AsfFileParserTests : IDisposable
    {
        /// <summary>
        /// These are object identifiers from the ASF specification. They are written in the byte
        /// order Guid.ToByteArray produces, which is how ASF stores them, and the parser recognises
        /// each object by the GUID that opens it.
        /// </summary>
        private static readonly Guid HeaderObject = new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C");
        private static readonly Guid DataObject = new Guid("75B22636-668E-11CF-A6D9-00AA0062CE6C");
        private static readonly Guid FilePropertiesObject = new Guid("8CABDCA1-A947-11CF-8EE4-00C00C205365");
        private static readonly Guid StreamPropertiesObject = new Guid("B7DC0791-A9B7-11CF-8EE6-00C00C205365");
        private static readonly Guid ExtendedContentDescriptionObject = new Guid("D2D0A440-E307-11D2-97F0-00A0C95EA850");
        private static readonly Guid VideoMedia = new Guid("BC19EFC0-5B4D-11CF-A8FD-00805F5C442B");
        private static readonly Guid NoErrorCorrection = new Guid("20FB5700-5B55-11CF-A8FD-00805F5C442B");

        /// <summary>
        /// This value is used as both the minimum and the maximum packet size in the file
        /// properties, and as the length of every packet built, so the parser sees fixed-size
        /// packets.
        /// </summary>
        private const int PacketSize = 64;
        /// <summary>
        /// The preroll is in milliseconds. The first packet's presentation time equals it, and the
        /// second packet's is 4000 ms later.
        /// </summary>
        private const ulong PrerollMs = 3000;
        /// <summary>
        /// The kind is UTC so that ToFileTimeUtc writes the time unshifted and the parsed
        /// CreationDate can compare equal to it.
        /// </summary>
        private static readonly DateTime CreationDate = new DateTime(2021, 5, 4, 10, 20, 30, DateTimeKind.Utc);

        /// <summary>
        /// The name is unique per test instance, since xUnit creates a new instance for each test
        /// and Dispose deletes the file.
        /// </summary>
        private readonly string m_File = Path.Combine(Path.GetTempPath(), "ion-framework-test-" + Guid.NewGuid().ToString("N") + ".asf");

        public void Dispose()
        {
            if (File.Exists(m_File))
                File.Delete(m_File);
        }

        /// <summary>
        /// Wraps a body in ASF object framing: a 16-byte GUID, an 8-byte total size, then the body.
        /// The size counts the 24 framing bytes, so a 10-byte body gives 34.
        /// </summary>
        private static byte[] Object(Guid id, Action<BinaryWriter> body)
        {
            using (MemoryStream content = new MemoryStream())
            {
                // leaveOpen keeps content readable after this writer is disposed, and disposing
                // the writer flushes the body before content.Length is read.
                using (BinaryWriter writer = new BinaryWriter(content, Encoding.Unicode, true))
                    body(writer);
                using (MemoryStream result = new MemoryStream())
                using (BinaryWriter writer = new BinaryWriter(result))
                {
                    writer.Write(id.ToByteArray());
                    writer.Write((ulong)(24 + content.Length));
                    writer.Write(content.ToArray());
                    writer.Flush();
                    return result.ToArray();
                }
            }
        }

        private static byte[] FileProperties()
        {
            return Object(FilePropertiesObject, w =>
            {
                w.Write(Guid.NewGuid().ToByteArray());          // file id
                w.Write((ulong)0);                               // file size
                // The creation date is a FILETIME, counted in 100-ns intervals since 1601 UTC,
                // which the parser converts back into CreationDate.
                w.Write((ulong)CreationDate.ToFileTimeUtc());
                w.Write((ulong)2);                               // data packets
                // The play duration is 7 s, the send duration 4 s and the preroll 3 s. 7 − 3, the
                // send duration, and the 4000 ms gap between the packets' presentation times all
                // give the 4 s that GetVideoDuration is expected to return.
                w.Write((ulong)TimeSpan.FromSeconds(7).Ticks);   // play duration
                w.Write((ulong)TimeSpan.FromSeconds(4).Ticks);   // send duration
                w.Write(PrerollMs);
                w.Write((uint)2);                                // seekable
                // Minimum and maximum data packet size are equal, so every packet is PacketSize
                // bytes, matching what Packet builds.
                w.Write((uint)PacketSize);
                w.Write((uint)PacketSize);
                w.Write((uint)1000000);
            });
        }

        private static byte[] VideoStream()
        {
            return Object(StreamPropertiesObject, w =>
            {
                w.Write(VideoMedia.ToByteArray());
                w.Write(NoErrorCorrection.ToByteArray());
                w.Write((ulong)0);                               // time offset
                // The type-specific data is 11 bytes of video header (width, height, a reserved
                // byte and the format data size) plus the 40-byte BITMAPINFOHEADER that follows.
                w.Write((uint)(11 + 40));                        // type-specific length
                w.Write((uint)0);                                // error correction length
                w.Write((ushort)1);                              // stream number 1
                w.Write((uint)0);                                // reserved
                w.Write((uint)1280);
                w.Write((uint)720);
                w.Write((byte)2);
                w.Write((ushort)40);                             // format data size
                // The BITMAPINFOHEADER holds size, width, height, planes, bit count, compression
                // and image size, then 16 zero bytes for resolution and colour counts, 40 bytes in
                // all.
                w.Write((uint)40);                               // BITMAPINFOHEADER size
                w.Write(1280);
                w.Write(720);
                w.Write((ushort)1);
                w.Write((ushort)24);
                // This is the compression four-character code, which the test expects the parser
                // to map to CodecType.AVC.
                w.Write(Encoding.ASCII.GetBytes("h264"));
                w.Write((uint)0);
                w.Write(new byte[16]);
            });
        }

        private static byte[] ExtendedContentDescription(string wearerId)
        {
            return Object(ExtendedContentDescriptionObject, w =>
            {
                // The name is UTF-16 with its terminating null counted in the length: 9 characters
                // give 18 bytes.
                byte[] name = Encoding.Unicode.GetBytes("WearerId\0");
                // The value is written as Latin-1 bytes, and HeaderAndPacketsAreRead decodes it
                // with the same encoding; "officer-17" gives 10 bytes.
                byte[] value = Encoding.GetEncoding("iso-8859-1").GetBytes(wearerId);
                w.Write((ushort)1);
                w.Write((ushort)name.Length);
                w.Write(name);
                w.Write((ushort)1);                              // byte array
                w.Write((ushort)value.Length);
                w.Write(value);
            });
        }

        /// <summary>
        /// A single-payload packet: no error correction, lengths implied by the packet size,
        /// replicated data holding the media object size and presentation time.
        /// </summary>
        private static byte[] Packet(uint sendTimeMs, uint presentationTimeMs, byte objectNumber)
        {
            // The packet is a fixed 64-byte buffer. The MemoryStream over it cannot grow, and
            // whatever is not written stays zero.
            byte[] packet = new byte[PacketSize];
            using (BinaryWriter w = new BinaryWriter(new MemoryStream(packet)))
            {
                w.Write((byte)0x00);                             // length type flags
                w.Write((byte)0x5D);                             // property flags
                w.Write(sendTimeMs);
                w.Write((ushort)40);                             // duration
                w.Write((byte)0x81);                             // key frame of stream 1
                w.Write(objectNumber);
                w.Write((uint)0);                                // offset into media object
                w.Write((byte)8);                                // replicated data length
                // The packet header fields take 8 bytes and the payload header with its replicated
                // data takes 15 more, 23 in all. A media object size of 64 − 23 = 41 is exactly
                // the zero bytes that remain, so each packet carries one whole media object.
                w.Write((uint)(PacketSize - 23));                // media object size
                w.Write(presentationTimeMs);
            }
            return packet;
        }

        private void WriteFile(string wearerId)
        {
            // The header children are built first so their count can be written ahead of them in
            // the header object.
            byte[][] headerObjects = { FileProperties(), VideoStream(), ExtendedContentDescription(wearerId) };
            byte[] header = Object(HeaderObject, w =>
            {
                w.Write((uint)headerObjects.Length);
                // These are the two reserved bytes the ASF header object carries, set to 1 and 2.
                w.Write((byte)1);
                w.Write((byte)2);
                foreach (byte[] o in headerObjects)
                    w.Write(o);
            });
            byte[] data = Object(DataObject, w =>
            {
                // The data object holds a file id, the total packet count of 2 (matching
                // FileProperties and checked as TotalDataPackets), and the reserved value.
                w.Write(Guid.NewGuid().ToByteArray());
                w.Write((ulong)2);
                w.Write((ushort)0x0101);
                // The send times are 0 and 4000 ms. The presentation times are offset by the
                // preroll, giving 3000 and 7000 ms.
                w.Write(Packet(0, (uint)PrerollMs, 1));
                w.Write(Packet(4000, (uint)PrerollMs + 4000, 2));
            });

            // The header is written first, then the data, with no index object after them.
            using (FileStream file = File.Create(m_File))
            {
                file.Write(header, 0, header.Length);
                file.Write(data, 0, data.Length);
            }
        }

        [Fact]
        public void RebuildKeepsAUserLockedClipWhoseHeaderCannotBeRead()
        {
            // This is a tree separate from m_File, so the rebuild sees only this clip.
            string basePath = Path.Combine(Path.GetTempPath(), "ion-framework-test-" + Guid.NewGuid().ToString("N"));
            string clip = Path.Combine(basePath, "unit", "videoinput_1", "2021-05-04", "clip.asf");
            Directory.CreateDirectory(Path.GetDirectoryName(clip));
            try
            {
                // The clip ends inside its file properties, as one cut short does.
                WriteFile("officer-17");
                // The header framing is 24 bytes plus 6 bytes of count and reserved bytes, so the
                // file properties start at byte 30 and their own framing ends at 54. Keeping 60
                // bytes ends the file inside the file id.
                File.WriteAllBytes(clip, File.ReadAllBytes(m_File).Take(60).ToArray());
                // The empty .lock file beside the clip is what the test name calls user-locked.
                // Both files must survive the rebuild even though the header cannot be parsed.
                File.WriteAllText(clip + ".lock", "");

                VideoArchiveIndex.GetInstance().RebuildIndexFromPath(basePath);

                Assert.True(File.Exists(clip));
                Assert.True(File.Exists(clip + ".lock"));
            }
            finally
            {
                Directory.Delete(basePath, true);
            }
        }

        [Fact]
        public void HeaderAndPacketsAreRead()
        {
            WriteFile("officer-17");

            AsfFileParser.AsfFileParser parser = new AsfFileParser.AsfFileParser(m_File);
            Assert.True(parser.ParseFile(true, false, true));

            AsfHeaderObject header = parser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject);
            Assert.NotNull(header);

            AsfFilePropertyObject fileProperties = header.GetHeaderObject<AsfFilePropertyObject>(HeaderObjectType.FilePropertyObject);
            Assert.Equal(CreationDate, fileProperties.CreationDate);
            Assert.Equal(TimeSpan.FromMilliseconds(PrerollMs), fileProperties.Preroll);
            Assert.Equal((uint)PacketSize, fileProperties.MinimumDataPacketSize);

            // Assert.Single also proves that exactly one stream property object was parsed.
            AsfStreamPropertyObject stream = Assert.Single(header.GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.StreamPropertyObject));
            Assert.Equal(StreamType.VideoMedia, stream.StreamType);
            Assert.Equal(1, stream.StreamNumber);
            AsfVideoSpecificData video = Assert.IsType<AsfVideoSpecificData>(stream.StreamSpecificData);
            Assert.Equal(AsfVideoSpecificData.CodecType.AVC, video.Codec);
            Assert.Equal(1280u, video.Width);
            Assert.Equal(720u, video.Height);

            AsfExtendedContentDescriptionHeaderObject description = header.GetHeaderObject<AsfExtendedContentDescriptionHeaderObject>(HeaderObjectType.ExtendedContentDescriptionHeaderObject);
            AsfContentDescriptor wearer;
            Assert.True(description.TryGet("WearerId", out wearer));
            Assert.Equal("officer-17", Encoding.GetEncoding("iso-8859-1").GetString(wearer.Data));

            AsfDataObject data = parser.GetTopLevelObject<AsfDataObject>(TopLevelObjectType.DataObject);
            Assert.Equal(2ul, data.TotalDataPackets);

            Assert.False(AsfHelper.AsfHasAudio(parser));
            Assert.Equal(TimeSpan.FromSeconds(4), AsfHelper.GetVideoDuration(parser, new FileInfo(m_File)));
        }

        [Fact]
        public void FileWithoutHeaderIsRejected()
        {
            // 100 zero bytes do not open with the header object GUID, so ParseFile must return
            // false rather than throw.
            File.WriteAllBytes(m_File, new byte[100]);
            Assert.False(new AsfFileParser.AsfFileParser(m_File).ParseFile(true, false, true));
        }
    }
}
