using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  class for packing and unpacking AudioDataBlockAudioInfo.
    /// </summary>
    internal class AudioDataBlockAudioInfo : IBaseItem {
        // contains the audio format
        public UInt32 AudioFormat;
        // Channel Count
        public byte ChannelCount;
        // Sampling rate
        public byte Sampling;
        // Birate
        public byte Bitrate;

        /// <summary>
        /// parse the data from the edid to an AudioDataBlockAudioInfo
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset into data
        /// </param>
        /// <returns>
        ///  AudioDataBlockAudioInfo
        /// </returns>
        public static AudioDataBlockAudioInfo Parse(byte[] data, ref int Offset) {
            AudioDataBlockAudioInfo ai = new AudioDataBlockAudioInfo();
            // Bit 7 of the first byte must be clear.
            if (0 != (data[Offset] & (1 << 7))) throw new Exception("Invalid Data format for AudioDataBlockAudioInfo");
            // Bits 6 to 3 hold the format code. Codes 0 and 15 are refused, so only 1 to 14 are
            // stored. Example: 0x09 gives format 1 and 2 channels.
            UInt32 at = (UInt32)((data[Offset] & 0x78) >> 3);
            if (0 == at) throw new Exception("Invalid Audio type");
            if (0xF == at) throw new Exception("Invalid Audio type");
            ai.AudioFormat = at;
            // The field stores channels minus one, so 0 to 7 map to 1 to 8.
            ai.ChannelCount = (byte)((data[Offset] & 0x07) + 1);

            Offset++;
            // Bit 7 of the sampling byte must be clear; only the low seven bits are kept.
            if (0 != (data[Offset] & (1 << 7))) throw new Exception("Invalid sampling for AudioDataBlockAudioInfo");
            ai.Sampling = (byte)(data[Offset] & 127);
            Offset++;

            // The third byte is taken as is, so every entry is three bytes long.
            ai.Bitrate = (data[Offset]);
            Offset++;

            return ai;
        }

        /// <summary>
        ///  method for writing the AudioDataBlockAudioInfo to an edid.
        /// </summary>
        /// <param name="data">
        ///  target edid
        /// </param>
        /// <param name="Offset">
        ///  insertion index
        /// </param>
        public void Write(byte[] data, ref int Offset) {
            // Format goes to bits 6 to 3 and channels minus one to bits 2 to 0. A ChannelCount of
            // 0 wraps to 7 in the mask.
            data[Offset] = (byte)((((int)(this.AudioFormat & 0xF)) << 3) | (this.ChannelCount - 1) & 7);
            Offset++;
            data[Offset] = (byte)(this.Sampling & 127); Offset++;
            data[Offset] = (this.Bitrate); Offset++;
        }
    }

}
