namespace Ion.Framework.Helpers
{
    /// <summary>
    /// An inclusive range of Int32 values, such as a supported bitrate or frame rate range.
    /// </summary>
    public class Int32Range
    {
        public int Min { get; set; }

        public int Max { get; set; }

        /// <summary>
        /// Whether the value lies within [Min, Max].
        /// </summary>
        public bool Contains(int value)
        {
            return value >= Min && value <= Max;
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", Min, Max);
        }

        /// <summary>
        /// "Min{separator}Max".
        /// </summary>
        public string ToString(string separator)
        {
            return string.Format("{0}{1}{2}", Min, separator, Max);
        }
    }
}
