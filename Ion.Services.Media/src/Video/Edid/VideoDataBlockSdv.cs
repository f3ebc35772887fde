using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  contains info about sdv
    /// </summary>
    internal class VideoDataBlockSdv : IBaseItem {
        // is this edids native resolution?
        public bool IsNative;
        // Contains th esdv code.
        public Constants.SvdCodes ResolutionCode;

        /// <summary>
        /// parse the data from the edid to an VideoDataBlockSdv
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset into data
        /// </param>
        /// <returns>
        ///  VideoDataBlockSdv
        /// </returns>
        public static VideoDataBlockSdv Parse(byte[] data, ref int Offset) {
            // One byte per entry: bit 7 is the native flag and bits 6 to 0 are the code.
            VideoDataBlockSdv sdv = new VideoDataBlockSdv();
            sdv.IsNative = (data[Offset] & (1 << 7)) != 0;
            UInt32 Code = (UInt32)(data[Offset] & 0x7F);
            // Code 0 is refused because Write treats 0 as an empty slot.
            if ((0 == Code) || (Code > (UInt32)Constants.LAST_SVD_CODE)) throw new Exception("Invalid Sdv code");
            sdv.ResolutionCode = (Constants.SvdCodes)Code;
            Offset++;

            return sdv;
        }
        /// <summary>
        ///  Write method.
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset.
        /// </param>
        public void Write(byte[] data, ref int Offset) {
            // Example: native with code 16 writes 0x90.
            data[Offset] = (byte)(((this.IsNative) ? (1 << 7) : 0) | ((int)this.ResolutionCode & 127));
            Offset++;
        }
    }
}
