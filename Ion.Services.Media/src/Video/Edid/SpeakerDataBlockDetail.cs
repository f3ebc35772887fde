using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  Holds data for speaker blocks
    /// </summary>
    internal class SpeakerDataBlockDetail : IDataBlockDetail, IBaseItem {
        // is this present in the edid
        public bool IsUsed;
        // flags are from the maunfacurer and are not expected to be all truth.

        // define speaker layout
        public bool RearSideCenter;
        /// <summary>
        /// Each flag maps to one bit of the first payload byte, from bit 6 down to bit 0 in
        /// declaration order.
        /// </summary>
        public bool FrontSideCenter;
        public bool RearCenter;
        public bool RearSide;
        public bool FrontCenter;
        public bool LFE;
        public bool FrontSide;
        private Constants.DataBlockType m_Type = Constants.DataBlockType.Speaker;

        /// <summary>
        ///  Parse an edid to an SpeakerDataBlockDetail
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset into edid
        /// </param>
        /// <returns>
        ///  SpeakerDataBlockDetail
        /// </returns>
        public static SpeakerDataBlockDetail Parse(byte[] data, ref int Offset) {
            // IsUsed makes the extension writer emit this block.
            SpeakerDataBlockDetail sdbd = new SpeakerDataBlockDetail();
            sdbd.IsUsed = true;
            int Tag = (data[Offset] >> 5) & 0x7;
            if (4 != Tag) throw new Exception("Invalid Tag for speaker");
            // The payload is fixed at three bytes.
            if (3 != (data[Offset] & 0x1F)) throw new Exception("Invalid Byte Count speaker");
            Offset++;
            // Bit 7 of the first byte must be clear.
            if (0 != (data[Offset] & (1 << 7))) throw new Exception("Invalid Byte 1 for speaker");
            sdbd.RearSideCenter = 0 != (data[Offset] & (1 << 6));
            sdbd.FrontSideCenter = 0 != (data[Offset] & (1 << 5));
            sdbd.RearCenter = 0 != (data[Offset] & (1 << 4));
            sdbd.RearSide = 0 != (data[Offset] & (1 << 3));
            sdbd.FrontCenter = 0 != (data[Offset] & (1 << 2));
            sdbd.LFE = 0 != (data[Offset] & (1 << 1));
            sdbd.FrontSide = 0 != (data[Offset] & 1);
            Offset++;
            // The second and third payload bytes must be zero.
            if (0 != data[Offset]) throw new Exception("Invalid Byte 2 for speaker");
            Offset++;
            if (0 != data[Offset]) throw new Exception("Invalid Byte 3 for speaker");
            Offset++;

            return sdbd;
        }
        /// <summary>
        /// Writes an speaker data block
        /// </summary>
        /// <param name="data">
        ///  target edid
        /// </param>
        /// <param name="Offset">
        ///  insertion index
        /// </param>
        public void Write(byte[] data, ref int Offset) {
            // Header 0x83: tag 4 with a length of 3.
            data[Offset] = (4 << 5) | 3;
            Offset++;
            data[Offset] = (byte)(this.RearSideCenter ? (1 << 6) : 0);
            data[Offset] |= (byte)(this.FrontSideCenter ? (1 << 5) : 0);
            data[Offset] |= (byte)(this.RearCenter ? (1 << 4) : 0);
            data[Offset] |= (byte)(this.RearSide ? (1 << 3) : 0);
            data[Offset] |= (byte)(this.FrontCenter ? (1 << 2) : 0);
            data[Offset] |= (byte)(this.LFE ? (1 << 1) : 0);
            data[Offset] |= (byte)(this.FrontSide ? (1 << 0) : 0);
            Offset++;
            // The reserved bytes are written as zero so Parse accepts the block again.
            data[Offset] = 0;
            Offset++;
            data[Offset] = 0;
            Offset++;
        }
        /// <summary>
        /// Retrieves type
        /// </summary>
        public Constants.DataBlockType Type => this.m_Type;
    }
}
