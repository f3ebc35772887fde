using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  Info class about vdb
    /// </summary>
    internal class VideoDataBlockDetail : IDataBlockDetail, IBaseItem {
        /// <summary>
        ///  Constructor. Allocate buffers.
        /// </summary>
        public VideoDataBlockDetail() {
            // Slots are pre-filled because Write dereferences every entry without a null check.
            for (int i = 0; i < this.VideoSdv.Length; i++) {
                this.VideoSdv[i] = new VideoDataBlockSdv();
            }
        }

        /// <summary>
        /// 31 is the largest count a five-bit length field can hold.
        /// </summary>
        public VideoDataBlockSdv[] VideoSdv = new VideoDataBlockSdv[31];
        private Constants.DataBlockType m_Type = Constants.DataBlockType.Video;

        /// <summary>
        /// parse the data from the edid to an VideoDataBlockDetail
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset into data
        /// </param>
        /// <returns>
        ///  VideoDataBlockDetail
        /// </returns>
        public static VideoDataBlockDetail Parse(byte[] data, ref int Offset) {
            VideoDataBlockDetail vdbd = new VideoDataBlockDetail();
            int Tag = (data[Offset] >> 5) & 0x07;
            if (2 != Tag) throw new Exception("Invalid Tag for video");
            // One byte per SVD, so the length equals the number of entries.
            int ByteCount = (data[Offset] & 0x1f);
            Offset++;
            for (int i = 0; i < ByteCount; i++) {
                vdbd.VideoSdv[i] = VideoDataBlockSdv.Parse(data, ref Offset);
            }
            return vdbd;
        }

        /// <summary>
        ///  method for writing the VideoDataBlockDetail to an edid.
        /// </summary>
        /// <param name="data">
        ///  target edid
        /// </param>
        /// <param name="Offset">
        ///  insertion index
        /// </param>
        public void Write(byte[] data, ref int Offset) {
            int i;
            int ValidItems = 0;
            // The header is written last, after the SVDs with a non-zero code are counted.
            int StartOffset = Offset++;
            for (i = 0; i < this.VideoSdv.Length; i++) {
                if (0 != this.VideoSdv[i].ResolutionCode) {
                    ValidItems++;
                    this.VideoSdv[i].Write(data, ref Offset);
                }
            }
            // Example: three SVDs give 0x43.
            data[StartOffset] = (byte)(((2 << 5) | ((ValidItems) & 0x1F)));
        }

        /// <summary>
        /// retrieves teh type
        /// </summary>
        public Constants.DataBlockType Type => this.m_Type;
    }
}
