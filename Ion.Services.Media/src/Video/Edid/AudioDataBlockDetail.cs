using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  Holds data for audio blocks
    /// </summary>
    internal class AudioDataBlockDetail : IDataBlockDetail, IBaseItem {
        // contains the audio infos.
        public AudioDataBlockAudioInfo[] AudioInfo = new AudioDataBlockAudioInfo[10];
        /// <summary>
        /// Never assigned here, so Type returns the enum's default value.
        /// </summary>
        private Constants.DataBlockType m_Type;
        /// <summary>
        ///  Constructor. Allocates buffers.
        /// </summary>
        public AudioDataBlockDetail() {
            // The slots are filled so Write can scan all ten without hitting null. Empty slots
            // keep format 0 and are skipped.
            for (int i = 0; i < this.AudioInfo.Length; i++) {
                this.AudioInfo[i] = new AudioDataBlockAudioInfo();
            }
        }
        /// <summary>
        ///  Parse an edid to an AudioDataBlockDetail
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset into edid
        /// </param>
        /// <returns>
        ///  AudioDataBlockDetail
        /// </returns>
        public static AudioDataBlockDetail Parse(byte[] data, ref int Offset) {
            AudioDataBlockDetail adbd = new AudioDataBlockDetail();
            // Header byte: tag in bits 7 to 5 (1 for audio) and payload length in bits 4 to 0.
            int Tag = (data[Offset] >> 5) & 0x7;
            if (1 != Tag) throw new Exception("Invalid Tag for audio");
            int ByteCount = (data[Offset] & 0x1F);
            // The length must be a multiple of 3 because each entry takes three bytes. Example: a
            // length of 6 gives two entries.
            if (0 != (ByteCount % 3)) throw new Exception("Invalid Byte Count audio");
            Offset++;
            int AudioInfoCount = ByteCount / 3;
            for (int i = 0; i < AudioInfoCount; i++) {
                adbd.AudioInfo[i] = AudioDataBlockAudioInfo.Parse(data, ref Offset);
            }
            return adbd;
        }
        /// <summary>
        /// Writes an audio data block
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
            // The header slot is reserved first and filled once the count is known.
            int StartOffset = Offset++;
            for (i = 0; i < this.AudioInfo.Length; i++) {
                if ((null != this.AudioInfo[i]) && (0 != this.AudioInfo[i].AudioFormat)) {
                    ValidItems++;
                    this.AudioInfo[i].Write(data, ref Offset);
                }
            }
            // Length is entries times 3. Example: two entries give 0x26.
            data[StartOffset] = (byte)(((1 << 5) | ((ValidItems * 3) & 0x1F)));
        }

        /// <summary>
        /// Retrieves the type.
        /// </summary>
        public Constants.DataBlockType Type => this.m_Type;
    }
}
