/*
 * Wraps a version packed into a uint so callers can build one from parts, a string or a raw native
 * value, read its parts and compare versions. Every constructor ends in m_Packed, and Pack is
 * where each part is checked to fit in a byte. Ordering and equality both work on the packed
 * value, which orders correctly because the major part sits in the top byte. The implicit
 * conversion to System.Version unpacks the parts again.
 */
using System;

namespace Ion.Framework
{
    /// <summary>
    /// A four-part version (major.minor.build.revision) as the native libraries pack it in one
    /// uint, a byte per part from the most significant: 0x01020304 is 1.2.3.4.
    /// </summary>
    [Serializable]
    public class IonVersion : IComparable<IonVersion>, IEquatable<IonVersion>
    {
        /// <summary>
        /// The only state; every part accessor, operator and the hash code derive from it.
        /// </summary>
        private uint m_Packed;

        /// <summary>
        /// Version 0.0.0.0.
        /// </summary>
        public IonVersion()
            : this(0u)
        {
        }

        public IonVersion(uint packed)
        {
            // Taken without a check, since any uint splits into four bytes that are each a valid
            // part.
            m_Packed = packed;
        }

        public IonVersion(int major, int minor, int build, int revision)
        {
            m_Packed = Pack(major, minor, build, revision);
        }

        /// <summary>
        /// Parses "major.minor[.build[.revision]]"; missing parts are 0.
        /// </summary>
        public IonVersion(string version)
        {
            if (version == null)
                throw new ArgumentNullException("version");
            string[] parts = version.Trim().Split('.');
            if (parts.Length < 1 || parts.Length > 4)
                throw new FormatException("Invalid version: " + version);
            // Parts not given stay 0, so "1.2" packs as 0x01020000.
            int[] values = new int[4];
            for (int i = 0; i < parts.Length; i++)
            {
                // An empty or non-numeric part, as in "1..2", throws FormatException here; a part
                // above 255 throws from Pack instead.
                values[i] = int.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            m_Packed = Pack(values[0], values[1], values[2], values[3]);
        }

        public int Major { get { return (int)(m_Packed >> 24); } }

        public int Minor { get { return (int)((m_Packed >> 16) & 0xFF); } }

        public int Build { get { return (int)((m_Packed >> 8) & 0xFF); } }

        public int Revision
        {
            get { return (int)(m_Packed & 0xFF); }
            // Repacks the other three parts with the new revision, so a value outside 0 to 255
            // throws and leaves the version unchanged.
            set { m_Packed = Pack(Major, Minor, Build, value); }
        }

        /// <summary>
        /// The last part of a board version: the hardware sub-revision bits
        /// (BoardInfoSubRevMask).
        /// </summary>
        public int Subrevision { get { return Revision; } }

        private static uint Pack(int major, int minor, int build, int revision)
        {
            if (major < 0 || major > 255 || minor < 0 || minor > 255 || build < 0 || build > 255 || revision < 0 || revision > 255)
                throw new ArgumentOutOfRangeException("A version part must be between 0 and 255.");
            return ((uint)major << 24) | ((uint)minor << 16) | ((uint)build << 8) | (uint)revision;
        }

        public static explicit operator uint(IonVersion version)
        {
            return version == null ? 0u : version.m_Packed;
        }

        public static implicit operator Version(IonVersion version)
        {
            return version == null ? null : new Version(version.Major, version.Minor, version.Build, version.Revision);
        }

        public static bool operator ==(IonVersion a, IonVersion b)
        {
            // The reference check comes first, so two nulls are equal and a null left side never
            // reaches Equals.
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(IonVersion a, IonVersion b)
        {
            return !(a == b);
        }

        public static bool operator <(IonVersion a, IonVersion b)
        {
            // Comparing packed values orders by major, then minor, build and revision, because
            // each part sits in a higher byte than the next.
            return (uint)a < (uint)b;
        }

        public static bool operator >(IonVersion a, IonVersion b)
        {
            return (uint)a > (uint)b;
        }

        public static bool operator <=(IonVersion a, IonVersion b)
        {
            return (uint)a <= (uint)b;
        }

        public static bool operator >=(IonVersion a, IonVersion b)
        {
            return (uint)a >= (uint)b;
        }

        public int CompareTo(IonVersion other)
        {
            // A null other converts to 0, so every version compares as greater than or equal to
            // null.
            return m_Packed.CompareTo((uint)other);
        }

        public bool Equals(IonVersion other)
        {
            return !ReferenceEquals(other, null) && m_Packed == other.m_Packed;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IonVersion);
        }

        public override int GetHashCode()
        {
            return (int)m_Packed;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
        }
    }
}
