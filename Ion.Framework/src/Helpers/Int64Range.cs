namespace Ion.Framework.Helpers
{
    /// <summary>
    /// An inclusive range of 64-bit values.
    /// </summary>
    public class Int64Range
    {
        public long Min { get; set; }

        public long Max { get; set; }

        /// <summary>
        /// "Min{separator}Max", e.g. "10000-33000000".
        /// </summary>
        public string ToString(string separator)
        {
            return string.Format("{0}{1}{2}", Min, separator, Max);
        }

        public override string ToString()
        {
            return ToString("-");
        }
    }
}
