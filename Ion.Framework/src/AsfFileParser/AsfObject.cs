using System;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// An ASF object: its GUID, its size (header of 24 bytes included) and its position in the file.
    /// </summary>
    public class AsfObject
    {
        public AsfObject(Guid id, ulong size, long position)
        {
            Id = id;
            Size = size;
            Position = position;
        }

        public Guid Id { get; private set; }

        public ulong Size { get; private set; }

        /// <summary>
        /// Offset of the object's GUID in the file.
        /// </summary>
        public long Position { get; private set; }

        /// <summary>
        /// Same as Position.
        /// </summary>
        public long Offset
        {
            get { return Position; }
        }
    }
}
