using System;

namespace Ion.Services.Media.Video.Edid {
    /// <summary>
    ///  Other descriptor block
    /// </summary>
    internal class DescriptorBlockOhter : IDescriptorBlock, IBaseItem {
        // holds a value indicating what kind of data block we have
        private Constants.DescriptionBlockType m_Type;
        // contains the data to save.
        public byte[] m_Data = new byte[13];

        /// <summary>
        ///  Constructor. Use this constructor when you define an actual block.
        /// </summary>
        /// <param name="Type">
        ///  Value indicating what kind of data block we have
        /// </param>
        public DescriptorBlockOhter(Constants.DescriptionBlockType Type) {
            // The type chooses the tag byte that Write emits; a type outside the four handled
            // cases leaves that byte untouched.
            this.m_Type = Type;
        }


        #region IDescriptorBlock Members

        /// <summary>
        /// Retrieves the type of this info block
        /// </summary>
        public Constants.DescriptionBlockType Type {
            get {
                return this.m_Type;
            }
        }

        /// <summary>
        /// Parsing Method
        /// </summary>
        /// <param name="data">
        ///  Edid Data
        /// </param>
        /// <param name="Offset">
        ///  Valid Offset
        /// </param>
        /// <param name="Type">
        ///  Format type
        /// </param>
        /// <returns></returns>
        public static DescriptorBlockOhter Parse(byte[] data, ref int Offset, Constants.DescriptionBlockType Type) {
            // Layout is three zero bytes, a tag byte, one zero byte, then 13 payload bytes, 18
            // bytes in all.
            DescriptorBlockOhter d = new DescriptorBlockOhter(Type);

            //this block is 18bytes long: 3 + 1 + 1 + 13 bytes long 
            if ((data[Offset] != 0x00) ||
                (data[Offset + 1] != 0x00) ||
                (data[Offset + 2] != 0x00) ||
                (data[Offset + 4] != 0x00) || ((data[Offset + 3] != 0xFB) && (data[Offset + 3] != 0xFA) && (data[Offset + 3] != 0xF9) && (data[Offset + 3] != 0x0F)))
                throw new Exception("DescriptorBlockOhter::Parse Invalid Start sequece");
            // Offset now points at the payload, five bytes past the block start.
            Offset += 5;

            for (int i = 0; i < 13; i++) {
                d.m_Data[i] = data[Offset + i];
            }
            // On return Offset has advanced by exactly 18, to the next descriptor.
            Offset += 13;

            return d;

        }

        /// <summary>
        ///  Write the actual data to an edid.
        /// </summary>
        /// <param name="data">
        ///  edid data
        /// </param>
        /// <param name="Offset">
        ///  valid offset
        /// </param>
        public void Write(byte[] data, ref int Offset) {
            // Bytes 0 to 2 and byte 4 must be zero, because Parse rejects anything else.
            data[Offset] = 0x00;
            data[Offset + 1] = 0x00;
            data[Offset + 2] = 0x00;
            data[Offset + 4] = 0x00;
            // Tag values mirror the set Parse accepts, so a written block reads back with the same
            // type.
            switch (this.Type) {
                case Constants.DescriptionBlockType.ColorPoint:
                    data[Offset + 3] = 0xFB;
                    break;
                case Constants.DescriptionBlockType.StdTiming:
                    data[Offset + 3] = 0xFA;
                    break;
                case Constants.DescriptionBlockType.MfgDef:
                    data[Offset + 3] = 0x0F;
                    break;
                case Constants.DescriptionBlockType.Undef:
                    data[Offset + 3] = 0xF9;
                    break;
            }
            // Skip the five-byte header; the 13 payload bytes follow and move Offset to 18 past
            // the start.
            Offset += 5;
            for (int i = 0; i < 13; i++) {
                data[Offset] = this.m_Data[i];
                Offset++;
            }
        }
        #endregion
    }

}
