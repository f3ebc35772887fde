namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// One named value of the extended content description object.
    /// </summary>
    public class AsfContentDescriptor
    {
        /// <summary>
        /// Value types: 0 Unicode string, 1 byte array, 2 BOOL, 3 DWORD, 4 QWORD, 5 WORD.
        /// </summary>
        public enum DataType : ushort
        {
            UnicodeString = 0,
            ByteArray = 1,
            Bool = 2,
            DWord = 3,
            QWord = 4,
            Word = 5,
        }

        public AsfContentDescriptor(string name, DataType valueType, byte[] data)
        {
            Name = name;
            ValueType = valueType;
            Data = data;
        }

        public string Name { get; private set; }

        public DataType ValueType { get; private set; }

        /// <summary>
        /// The raw value bytes.
        /// </summary>
        public byte[] Data { get; private set; }
    }
}
