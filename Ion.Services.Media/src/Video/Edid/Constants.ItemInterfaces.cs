using System;

namespace Ion.Services.Media.Video.Edid
{
    /// <summary>
    /// Write must advance Offset by exactly the bytes written, so the next item starts right after
    /// this one in the shared buffer.
    /// </summary>
    internal interface IBaseItem
    {
        /// <summary>
        /// Writes the object to a buffer.
        /// 
        /// The buffer is passed by reference and is advanced to be at the
        /// position after the just written data fragment.
        /// </summary>
        /// <param name="data">Buffer to write to.</param>
        /// <param name="Offset">Buffer position.</param>
        void Write(byte[] data, ref int Offset);
    }

    internal interface IDataBlockDetail : IBaseItem
    {
        Constants.DataBlockType Type { get; }
    }

    internal interface IDescriptorBlock : IBaseItem
    {
        Constants.DescriptionBlockType Type { get; }
    }
    
    internal interface IInputDef : IBaseItem
    {
        /// <summary>
        /// Separates analog input definitions from digital ones, which the writer must encode
        /// differently.
        /// </summary>
        bool IsAnalog { get; }
    }
}
