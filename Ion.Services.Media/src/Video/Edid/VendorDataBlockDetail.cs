/*
 * Reads and writes a vendor-specific data block (tag 3) inside an extension block. The block is a
 * header byte holding the tag in its top three bits and the payload length in its low five, then a
 * three-byte identifier and a two-byte address, both stored low byte first, then optional
 * capability, clock and latency bytes. Parse fills the fields from those bytes and sets IsUsed.
 * Write rebuilds the length from MaxTdms and the latency flags. Both advance the shared Offset
 * past the bytes they handle, so the caller's next block starts right after this one.
 */
using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  info class for vdb
    /// </summary>
    internal class VendorDataBlockDetail : IDataBlockDetail, IBaseItem {
        // indicates if we even have a valid Vdp
        public bool IsUsed;
        // a unique identifier
        public UInt32 Identifier;
        // phyical address of device
        public UInt16 PhyAddr;
        // is AI supported?
        public bool SupportAI;
        // 48 bit support
        public bool DC_48;
        // 36 bit supspport
        public bool DC_36;
        // 30 bit support
        public bool DC_30;
        // 444 support
        public bool DC_Y444;
        // does it support DVI DUAL link?
        public bool DVI_DUAL;
        // max clock of the tx data link.
        public byte MaxTdms;
        // do we have the latency flag?
        public bool IsLatency;
        // interlace latency?
        public bool IsI_Latency;
        // latency values 
        public byte VideoLatency;
        public byte AudioLatency;
        public byte IVideoLatency;
        public byte IAudioLatency;
        /// <summary>
        /// Fixed to VendorSpecific and returned by Type.
        /// </summary>
        private Constants.DataBlockType m_Type = Constants.DataBlockType.VendorSpecific;

        /// <summary>
        ///  parse an edid to a VendorDataBlockDetail
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset into edid data
        /// </param>
        /// <returns>
        /// VendorDataBlockDetail
        /// </returns>
        public static VendorDataBlockDetail Parse(byte[] data, ref int Offset) {
            VendorDataBlockDetail vdbd = new VendorDataBlockDetail();
            vdbd.IsUsed = true;
            int Tag = (data[Offset] >> 5) & 0x07;
            if (3 != Tag) throw new Exception("Invalid Tag for vendor");
            int ByteCount = (data[Offset] & 0x1f);
            // The longest layout Parse reads is 3 + 2 + 1 + 1 + 1 + 4 = 12 payload bytes, so
            // larger counts are rejected.
            if (ByteCount > 12) throw new Exception("Invalid size for vendor");
            Offset++;
            // Little-endian assembly: bytes 0x01, 0x02, 0x03 give Identifier 0x030201.
            vdbd.Identifier = (UInt32)((data[Offset + 2]) << 16) | (UInt32)((data[Offset + 1]) << 8) | data[Offset];
            Offset += 3;
            // Also low byte first: bytes 0x10, 0x00 give 0x0010.
            vdbd.PhyAddr = (UInt16)((data[Offset] & 0xFF) | ((data[Offset + 1]) << 8));
            Offset += 2;
            // Each optional byte is read only when the count reaches past it, so a count of 5
            // stops after the address.
            if (ByteCount > 5) {
            // Bits 1 and 2 of the capability byte must be clear; Write never sets them.
            if (0 != (data[Offset] & ((1 << 2) | (1 << 1)))) throw new Exception("Invalid Byte 6 for vendor");
            vdbd.SupportAI = 0 != (data[Offset] & (1 << 7));
            vdbd.DC_48 = 0 != (data[Offset] & (1 << 6));
            vdbd.DC_36 = 0 != (data[Offset] & (1 << 5));
            vdbd.DC_30 = 0 != (data[Offset] & (1 << 4));
            vdbd.DC_Y444 = 0 != (data[Offset] & (1 << 3));
            vdbd.DVI_DUAL = 0 != (data[Offset] & (1 << 0));


            Offset++;
            }
            if (ByteCount > 6) {
                vdbd.MaxTdms = data[Offset];
                Offset++;
            }
            if (ByteCount > 7) {
                // Only bits 7 and 6 may be set in the latency flag byte.
                if (0 != (data[Offset] & 63)) throw new Exception("Invalid Byte 8 for vendor");
                vdbd.IsLatency = 0 != (data[Offset] & (1 << 7));
                vdbd.IsI_Latency = 0 != (data[Offset] & (1 << 6));
                Offset++;
            }
            if (ByteCount > 8) {
                // With a count above 8, the count must agree with the flags: 12 when both latency
                // flags are set, 10 in the other two cases, otherwise parsing throws.
                if (vdbd.IsLatency && vdbd.IsI_Latency && (12 != ByteCount)) throw new Exception("Invalid size for vendor (I Latency)");
                if (vdbd.IsLatency && !vdbd.IsI_Latency && (10 != ByteCount)) throw new Exception("Invalid size for vendor (Latency)");
                if (!vdbd.IsLatency && (10 != ByteCount)) throw new Exception("Invalid size for vendor (no Latency)");
                if (vdbd.IsLatency) {
                    vdbd.VideoLatency = data[Offset];
                    Offset++;
                    vdbd.AudioLatency = data[Offset];
                    Offset++;
                    if (vdbd.IsI_Latency) {
                        vdbd.IVideoLatency = data[Offset];
                        Offset++;
                        vdbd.IAudioLatency = data[Offset];
                        Offset++;
                    }
                }
            }
            // Offset now points one past the last byte read.
            return vdbd;

        }

        /// <summary>
        ///  write method.
        /// </summary>
        /// <param name="data">
        ///  edid target
        /// </param>
        /// <param name="Offset">
        ///  valid offset
        /// </param>
        public void Write(byte[] data, ref int Offset) {
            // Worked sizes: the base of 6 covers identifier, address and capability byte; a clock
            // value or latency adds 1, latency adds 3 more, and interlaced latency 2 more. Both
            // latency flags give 6 + 1 + 3 + 2 = 12; only a nonzero MaxTdms gives 7.
            int ByteCount = 6;
            if ((0 != this.MaxTdms) || (this.IsLatency)) ByteCount++;
            if (this.IsLatency) {
                ByteCount += 3;
                if (this.IsI_Latency) {
                    ByteCount += 2;
                }
            }
            // The count is masked to five bits, matching the field Parse reads back.
            data[Offset] = (byte)(((3 << 5) | ((ByteCount) & 0x1F)));
            Offset++;
            data[Offset] = (byte)((this.Identifier) & 0xFF);
            data[Offset + 1] = (byte)(((this.Identifier) >> 8) & 0xFF);
            data[Offset + 2] = (byte)(((this.Identifier) >> 16) & 0xFF);
            Offset += 3;
            data[Offset] = (byte)(this.PhyAddr & 0xFF);
            data[Offset + 1] = (byte)(this.PhyAddr >> 8);
            Offset += 2;
            // The capability byte is always emitted, so Write never produces fewer than 6 payload
            // bytes.
            data[Offset] = (byte)((this.SupportAI) ? (1 << 7) : 0);
            data[Offset] |= (byte)((this.DC_48) ? (1 << 6) : 0);
            data[Offset] |= (byte)((this.DC_36) ? (1 << 5) : 0);
            data[Offset] |= (byte)((this.DC_30) ? (1 << 4) : 0);
            data[Offset] |= (byte)((this.DC_Y444) ? (1 << 3) : 0);
            data[Offset] |= (byte)(((this.DVI_DUAL) ? (1 << 0) : 0));
            Offset++;
            // The clock byte is written even when zero if latency follows, because the latency
            // bytes are located by position after it.
            if ((0 != this.MaxTdms) || (this.IsLatency)) {
                data[Offset] = this.MaxTdms;
                Offset++;
            }
            if (this.IsLatency) {
                // IsLatency is already true here, so bit 7 is always set.
                data[Offset] = (byte)((this.IsLatency) ? (1 << 7) : 0);
                data[Offset] |= (byte)((this.IsI_Latency) ? (1 << 6) : 0);
                Offset++;
                data[Offset] = this.VideoLatency;
                Offset++;
                data[Offset] = this.AudioLatency;
                Offset++;
                // Emitted only with IsI_Latency, giving the count of 12 that Parse demands when
                // both flags are set.
                if (this.IsI_Latency) {
                    data[Offset] = this.IVideoLatency;
                    Offset++;
                    data[Offset] = this.IAudioLatency;
                    Offset++;
                }
            }
        }
        /// <summary>
        /// retrieves type
        /// </summary>
        public Constants.DataBlockType Type => this.m_Type;
    }
}
