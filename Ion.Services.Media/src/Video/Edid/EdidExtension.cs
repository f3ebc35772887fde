using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  Definition for an Edid EXTENSION record
    ///  Does contain a few restrictions.
    /// </summary>
    internal class EdidExtension : IBaseItem {
        // usually 3
        public byte Revision = 0x03;

        // does the display support underscan by default?
        public bool SupportUnderscan;
        // does it support audio?
        public bool SupportAudio;
        // does it support 444?
        public bool Support444;
        // does it support 422?
        public bool Support422;
        // This specifies the number of native format Short Video Descriptor (SVD) blocks in the video data block. Starting from the lowest transmitted byte, these blocks occupy the lowest indexed video format Short Video Descriptor (SVD), each one byte long, with video format descriptors in increasing offset values immediately following the data block header. All subsequent Short Video Descriptors are assumed to be non-native video formats, and are ordered in preference from the lowest to the highest transmitted byte offset value.
        public byte Native;

        // conatins a list of data block details.
        public IDataBlockDetail[] BlockDetail = new IDataBlockDetail[4];
        // contains a list of extra timmings
        public DescriptorBlockTimmingInfo[] TimmingInfo = new DescriptorBlockTimmingInfo[6];

        /// <summary>
        ///  Constructor, creates the depending buffer.
        /// </summary>
        public EdidExtension() {
            // Slot order is fixed: 0 audio, 1 video, 2 vendor, 3 speaker. Parse and Write index
            // them by position.
            this.BlockDetail[0] = new AudioDataBlockDetail();
            this.BlockDetail[1] = new VideoDataBlockDetail();
            this.BlockDetail[2] = new VendorDataBlockDetail();
            this.BlockDetail[3] = new SpeakerDataBlockDetail();
            for (int i = 0; i < this.TimmingInfo.Length; i++) {
                this.TimmingInfo[i] = new DescriptorBlockTimmingInfo();
            }
        }


        /// <summary>
        /// Parse an edid to an edid extension
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset
        /// </param>
        /// <returns>
        /// EdidExtension
        /// </returns>
        public static EdidExtension Parse(byte[] data, ref int Offset) {
            // The extension is 128 bytes: header, data blocks, timings, zero padding, then a
            // checksum at byte 127.
            EdidExtension e = new EdidExtension();
            int DataBlockCollectionSize = 0;
            int Index = 0;
            int StartOffset = Offset;
            if (data[Offset] != 0x02) throw new Exception("Invalid EdidExtension tag");
            Offset++;
            e.Revision = data[Offset];
            Offset++;
            // Byte 2 is the offset, counted from the block start, where the data block collection
            // ends.
            DataBlockCollectionSize = data[Offset];
            Offset++;
            e.SupportUnderscan = 0 != (data[Offset] & (1 << 7));
            e.SupportAudio = 0 != (data[Offset] & (1 << 6));
            e.Support444 = 0 != (data[Offset] & (1 << 5));
            e.Support422 = 0 != (data[Offset] & (1 << 4));
            // The low nibble gives the native format count, 0 to 15.
            e.Native = (byte)(data[Offset] & 0x0f);
            Offset++;
            // Data BlockCollection
            while (Offset < StartOffset + DataBlockCollectionSize) {
                // The top three bits select the block type, and each parser consumes its own
                // length.
                switch ((data[Offset] & 0xE0) >> 5) {
                    case 0x01:
                        e.BlockDetail[0] = AudioDataBlockDetail.Parse(data, ref Offset);
                        break;
                    case 0x02:
                        e.BlockDetail[1] = VideoDataBlockDetail.Parse(data, ref Offset);
                        break;
                    case 0x03:
                        e.BlockDetail[2] = VendorDataBlockDetail.Parse(data, ref Offset);
                        break;
                    case 0x04:
                        e.BlockDetail[3] = SpeakerDataBlockDetail.Parse(data, ref Offset);
                        break;
                    default:
                        throw new Exception("Invalid BlockType tag");
                }
            }

            // make sure we are where we belong right now.
            if (Offset != (StartOffset + DataBlockCollectionSize)) throw new Exception("Invalid EdidExtension tag");

            // now read the timming informatio
            while ((data[Offset] != 0) || (data[Offset + 1] != 0)) {
                // jump out if its time to do so
                if (Offset - StartOffset >= 127) break;
                // parse
                e.TimmingInfo[Index] = DescriptorBlockTimmingInfo.Parse(data, ref Offset);
                Index++;
            }

            // jump to the end, eat up 0x00
            while (Offset - StartOffset < 127) {
                // Everything after the timings up to byte 127 must be zero.
                if (data[Offset] != 0) throw new Exception("Invalid Padding data");
                Offset++;
            }

            // eat up the checksum
            byte b = data[Offset];
            // The checksum is checked over the whole 128 bytes, starting at StartOffset.
            Offset++;
            // validate 
            if (!Constants.ValidateChecksum(data, StartOffset)) throw new Exception($"Invalid Checksum ({data[Offset - 1]})");

            return e;
        }
        /// <summary>
        ///  Write teh edid extension data to an edid.
        /// </summary>
        /// <param name="data">
        ///  target edid
        /// </param>
        /// <param name="Offset">
        ///  valid offset
        /// </param>
        public void Write(byte[] data, ref int Offset) {
            int StartOffset = Offset;
            int SizeIndex = 0;
            int NativeSvdCount = 0;
            int SvdCount = 0;
            int AudioDataCount = 0;
            // header
            data[Offset] = 0x02;
            Offset++;
            // Only revision 3 is written.
            if (this.Revision != 0x03) throw new Exception(string.Format("Invalid Revision"));
            data[Offset] = this.Revision;
            Offset++;
            // The position of the length byte is kept so it can be filled once the blocks are
            // written.
            SizeIndex = Offset;

            // eat up the space for the length, we insert it later.
            Offset++;

            // transform
            VideoDataBlockDetail vdbd = this.BlockDetail[1] as VideoDataBlockDetail;
            AudioDataBlockDetail adbd = this.BlockDetail[0] as AudioDataBlockDetail;
            VendorDataBlockDetail vddbd = this.BlockDetail[2] as VendorDataBlockDetail;
            SpeakerDataBlockDetail sdbd = this.BlockDetail[3] as SpeakerDataBlockDetail;

            // calucalte some count stuff
            if (null != vdbd) {
                // The counts decide which blocks are emitted and feed the native count in the
                // capability byte.
                for (int i = 0; i < vdbd.VideoSdv.Length; i++) {
                    if ((null != vdbd.VideoSdv[i]) && (0 != vdbd.VideoSdv[i].ResolutionCode)) {
                        SvdCount++;
                        if (vdbd.VideoSdv[i].IsNative) NativeSvdCount++;
                    }
                }
            }
            if (null != adbd) {
                for (int i = 0; i < adbd.AudioInfo.Length; i++) {
                    if ((null != adbd.AudioInfo[i]) && (adbd.AudioInfo[i].AudioFormat != 0)) {
                        AudioDataCount++;
                    }
                }
            }

            // capablities
            data[Offset] = (byte)((this.SupportUnderscan) ? (1 << 7) : 0);
            data[Offset] |= (byte)((this.SupportAudio) ? (1 << 6) : 0);
            data[Offset] |= (byte)((this.Support444) ? (1 << 5) : 0);
            data[Offset] |= (byte)((this.Support422) ? (1 << 4) : 0);
            // Above 15 native SVDs the count wraps in the nibble.
            data[Offset] |= (byte)(NativeSvdCount & 0x0F);
            Offset++;

            // write the block collection:
            if (SvdCount > 0) vdbd.Write(data, ref Offset); // first svd
            if (AudioDataCount > 0) adbd.Write(data, ref Offset); // first audio data
            if (null != vddbd && (vddbd.IsUsed)) vddbd.Write(data, ref Offset); // add vendor stuff after DataBlock
            if (null != sdbd && sdbd.IsUsed) sdbd.Write(data, ref Offset); // add speaker stuff after DataBlock

            // insert the length of the data blocks
            data[SizeIndex] = (byte)(Offset - StartOffset);

            // write the detailed timming stuff
            for (int i = 0; i < this.TimmingInfo.Length; i++) {
                // A pixel clock of 0 marks an unused timing slot.
                if (null != this.TimmingInfo[i] && 0 != this.TimmingInfo[i].PixelClock) {
                    this.TimmingInfo[i].Write(data, ref Offset);
                }
            }
            // Byte 127 is reserved for the checksum, so content may fill bytes 0 to 126 only.
            if ((Offset - StartOffset) > 127) {
                throw new Exception("Too much data to write to extension");
            }
            while ((Offset - StartOffset) < 127) {
                data[Offset] = 0;
                Offset++;
            }
            // The checksum is computed after padding, so it covers the final bytes.
            data[Offset] = Constants.CalculateChecksum(data, StartOffset, Offset);
            Offset++;

            if (!Constants.ValidateChecksum(data, StartOffset)) throw new Exception($"Invalid Checksum ({data[Offset - 1]})");

        }
    }
}
