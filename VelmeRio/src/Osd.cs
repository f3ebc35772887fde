/*
 * Keeps one on-screen-display configuration as an OsdConfig struct and exposes each of its fields
 * as a property that raises PropertyChanged only when the stored value really changes, so bound
 * views refresh without redundant events. Colors are held in the struct as packed ARGB uints and
 * turned back into WPF Color values on every get and set through ColorToUInt and UIntToColor.
 * Callers read the whole configuration through GetConfig, which hands out a field-by-field copy,
 * and compare two Osd objects through OsdConfig.Equals. Every constructed Osd raises a shared
 * counter in the ShellContext statistics, and its finalizer lowers it again.
 */
namespace VelmeRio
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Media;

    /// <summary>
    ///     Wrapper for OSD configuration class with support for property getters/setters and change notification
    /// </summary>
    public class Osd : INotifyPropertyChanged, IEquatable<Osd>
    {
        /// <summary>
        /// The only per-instance state. It is a mutable struct held by value, so each setter below
        /// changes this field in place, and nothing outside the class can reach it except through
        /// the properties or the copy from GetConfig.
        /// </summary>
        private OsdConfig m_OsdConfig;

        /// <summary>
        /// The defaults set here are white text on black, disabled, four null strings, absolute
        /// alignment, zero positions and offsets, and Arial at Size3. They differ from
        /// OsdConfig.Empty, which uses empty strings, zero colors and Size1, so a new Osd's
        /// GetConfig never equals OsdConfig.Empty.
        /// </summary>
        public Osd()
        {
            // Interlocked is used because the matching decrement runs in the finalizer, on the
            // finalizer thread, while constructors may run on any thread. The counter therefore
            // counts instances that have not yet been finalized. This is the first statement, so
            // it runs before any other step of the constructor.
            Interlocked.Increment(ref ShellContext.GetInstance().Statistics.OsdCount);

            m_OsdConfig.Name = string.Empty;
            m_OsdConfig.Enabled = false;
            // ColorToUInt packs each channel into one byte. White (A=255, R=255, G=255, B=255)
            // becomes 0xFFFFFFFF, and black (A=255, R=G=B=0) becomes 0xFF000000.
            m_OsdConfig.ForegroundColor = ColorToUInt(Colors.White);
            m_OsdConfig.BackgroundColor = ColorToUInt(Colors.Black);
            m_OsdConfig.FBWFEnabled = false;
            m_OsdConfig.GMTOffset = 0;

            // The strings start as null rather than "". The string comparisons in the setters and
            // in OsdConfig.Equals treat null and "" as different values.
            m_OsdConfig.String1 = null;
            m_OsdConfig.String1Alignment = OsdAlignment.Absolute;
            m_OsdConfig.String1PositionX = 0;
            m_OsdConfig.String1PositionY = 0;
            m_OsdConfig.String1OffsetX = 0;
            m_OsdConfig.String1OffsetY = 0;
            m_OsdConfig.String1Font = OsdFont.Arial;
            m_OsdConfig.String1Size = OsdSize.Size3;

            m_OsdConfig.String2 = null;
            m_OsdConfig.String2Alignment = OsdAlignment.Absolute;
            m_OsdConfig.String2PositionX = 0;
            m_OsdConfig.String2PositionY = 0;
            m_OsdConfig.String2OffsetX = 0;
            m_OsdConfig.String2OffsetY = 0;
            m_OsdConfig.String2Font = OsdFont.Arial;
            m_OsdConfig.String2Size = OsdSize.Size3;

            m_OsdConfig.String3 = null;
            m_OsdConfig.String3Alignment = OsdAlignment.Absolute;
            m_OsdConfig.String3PositionX = 0;
            m_OsdConfig.String3PositionY = 0;
            m_OsdConfig.String3OffsetX = 0;
            m_OsdConfig.String3OffsetY = 0;
            m_OsdConfig.String3Font = OsdFont.Arial;
            m_OsdConfig.String3Size = OsdSize.Size3;

            m_OsdConfig.String4 = null;
            m_OsdConfig.String4Alignment = OsdAlignment.Absolute;
            m_OsdConfig.String4PositionX = 0;
            m_OsdConfig.String4PositionY = 0;
            m_OsdConfig.String4OffsetX = 0;
            m_OsdConfig.String4OffsetY = 0;
            m_OsdConfig.String4Font = OsdFont.Arial;
            m_OsdConfig.String4Size = OsdSize.Size3;
        }

        /// <summary>
        /// The finalizer runs only when the garbage collector reclaims the object, not when it
        /// stops being used, so OsdCount can stay high for a while after instances are dropped.
        /// </summary>
        ~Osd()
        {
            Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.OsdCount);
        }

        #region Properties
        public string Name
        {
            get
            {
                return m_OsdConfig.Name;
            }

            set
            {
                // The check reads through the Name getter, which returns the same field. Assigning
                // an equal string, compared by value, raises no event.
                if (value != Name)
                {
                    m_OsdConfig.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public bool Enabled
        {
            get
            {
                return m_OsdConfig.Enabled;
            }

            set
            {
                // A real toggle raises two notifications. The second, "Visibility", tells
                // listeners bound to that name to re-read it whenever Enabled flips.
                if (value != m_OsdConfig.Enabled)
                {
                    m_OsdConfig.Enabled = value;
                    OnPropertyChanged("Enabled");
                    OnPropertyChanged("Visibility");
                }
            }
        }

        public System.Windows.Media.Color ForegroundColor
        {
            get
            {
                // A new Color is built from the packed uint on every read, so the getter never
                // returns a stored Color object.
                return UIntToColor(m_OsdConfig.ForegroundColor);
            }

            set
            {
                // The comparison uses the packed 8-bit form. A WPF Color that differs only in
                // precision beyond 8 bits per channel packs to the same uint, raises no event and
                // is not stored.
                uint color = ColorToUInt(value);
                if (color != m_OsdConfig.ForegroundColor)
                {
                    m_OsdConfig.ForegroundColor = color;
                    OnPropertyChanged("ForegroundColor");
                }
            }
        }

        public System.Windows.Media.Color BackgroundColor
        {
            get
            {
                return UIntToColor(m_OsdConfig.BackgroundColor);
            }

            set
            {
                // Works the same way as ForegroundColor. Setting Colors.Black on a new instance
                // packs to 0xFF000000, which equals the default, so no event is raised.
                uint color = ColorToUInt(value);
                if (color != m_OsdConfig.BackgroundColor)
                {
                    m_OsdConfig.BackgroundColor = color;
                    OnPropertyChanged("BackgroundColor");
                }
            }
        }

        public bool FBWFEnabled
        {
            get
            {
                return m_OsdConfig.FBWFEnabled;
            }

            set
            {
                // Only a real change is stored and announced. Setting the value it already holds
                // does nothing.
                if (value != m_OsdConfig.FBWFEnabled)
                {
                    m_OsdConfig.FBWFEnabled = value;
                    OnPropertyChanged("FBWFEnabled");
                }
            }
        }

        public int GMTOffset
        {
            get
            {
                return m_OsdConfig.GMTOffset;
            }

            set
            {
                // The offset is a plain int with no range check, so any int value is stored as
                // given.
                if (value != m_OsdConfig.GMTOffset)
                {
                    m_OsdConfig.GMTOffset = value;
                    OnPropertyChanged("GMTOffset");
                }
            }
        }

        /// <summary>
        /// String1 through String4Size repeat one pattern for four independent text slots. Each
        /// slot has text, alignment, position, offset, font and size, and every setter writes and
        /// notifies only when the new value differs from the struct field.
        /// </summary>
        public string String1
        {
            get
            {
                return m_OsdConfig.String1;
            }

            set
            {
                // Strings are compared by value. Changing from null to "" counts as a change and
                // raises String1.
                if (value != m_OsdConfig.String1)
                {
                    m_OsdConfig.String1 = value;
                    OnPropertyChanged("String1");
                }
            }
        }

        public OsdAlignment String1Alignment
        {
            get
            {
                return m_OsdConfig.String1Alignment;
            }

            set
            {
                // Enum values are compared by their underlying value, so any change of alignment
                // raises String1Alignment.
                if (value != m_OsdConfig.String1Alignment)
                {
                    m_OsdConfig.String1Alignment = value;
                    OnPropertyChanged("String1Alignment");
                }
            }
        }

        public double String1PositionX
        {
            get
            {
                return m_OsdConfig.String1PositionX;
            }

            set
            {
                // Double comparison with != treats NaN as unequal to itself. Assigning NaN
                // therefore stores it and raises an event every time, even when the field already
                // holds NaN.
                if (value != m_OsdConfig.String1PositionX)
                {
                    m_OsdConfig.String1PositionX = value;
                    OnPropertyChanged("String1PositionX");
                }
            }
        }

        public double String1PositionY
        {
            get
            {
                return m_OsdConfig.String1PositionY;
            }

            set
            {
                if (value != m_OsdConfig.String1PositionY)
                {
                    m_OsdConfig.String1PositionY = value;
                    OnPropertyChanged("String1PositionY");
                }
            }
        }

        public double String1OffsetX
        {
            get
            {
                return m_OsdConfig.String1OffsetX;
            }

            set
            {
                // The offsets are kept separately from the positions. This class only stores them
                // and does not combine them with PositionX or PositionY.
                if (value != m_OsdConfig.String1OffsetX)
                {
                    m_OsdConfig.String1OffsetX = value;
                    OnPropertyChanged("String1OffsetX");
                }
            }
        }

        public double String1OffsetY
        {
            get
            {
                return m_OsdConfig.String1OffsetY;
            }

            set
            {
                if (value != m_OsdConfig.String1OffsetY)
                {
                    m_OsdConfig.String1OffsetY = value;
                    OnPropertyChanged("String1OffsetY");
                }
            }
        }

        public OsdFont String1Font
        {
            get
            {
                return m_OsdConfig.String1Font;
            }

            set
            {
                // The same compare-then-notify rule applies to the font enum of slot 1.
                if (value != m_OsdConfig.String1Font)
                {
                    m_OsdConfig.String1Font = value;
                    OnPropertyChanged("String1Font");
                }
            }
        }

        public OsdSize String1Size
        {
            get
            {
                return m_OsdConfig.String1Size;
            }

            set
            {
                // Size is compared like the other enums. Note that the constructor default here is
                // Size3, not the Size1 used by OsdConfig.Empty.
                if (value != m_OsdConfig.String1Size)
                {
                    m_OsdConfig.String1Size = value;
                    OnPropertyChanged("String1Size");
                }
            }
        }

        public string String2
        {
            get
            {
                return m_OsdConfig.String2;
            }

            set
            {
                // Slot 2 repeats slot 1 field for field. Its text also starts as null, so its
                // first assignment of "" raises String2.
                if (value != m_OsdConfig.String2)
                {
                    m_OsdConfig.String2 = value;
                    OnPropertyChanged("String2");
                }
            }
        }

        public OsdAlignment String2Alignment
        {
            get
            {
                return m_OsdConfig.String2Alignment;
            }

            set
            {
                // Alignment for slot 2 is independent of slot 1. Changing one never raises
                // notifications for the other.
                if (value != m_OsdConfig.String2Alignment)
                {
                    m_OsdConfig.String2Alignment = value;
                    OnPropertyChanged("String2Alignment");
                }
            }
        }

        public double String2PositionX
        {
            get
            {
                return m_OsdConfig.String2PositionX;
            }

            set
            {
                // The same NaN rule as slot 1 applies to every double position and offset in slot
                // 2.
                if (value != m_OsdConfig.String2PositionX)
                {
                    m_OsdConfig.String2PositionX = value;
                    OnPropertyChanged("String2PositionX");
                }
            }
        }

        public double String2PositionY
        {
            get
            {
                return m_OsdConfig.String2PositionY;
            }

            set
            {
                if (value != m_OsdConfig.String2PositionY)
                {
                    m_OsdConfig.String2PositionY = value;
                    OnPropertyChanged("String2PositionY");
                }
            }
        }

        public double String2OffsetX
        {
            get
            {
                return m_OsdConfig.String2OffsetX;
            }

            set
            {
                if (value != m_OsdConfig.String2OffsetX)
                {
                    m_OsdConfig.String2OffsetX = value;
                    OnPropertyChanged("String2OffsetX");
                }
            }
        }

        public double String2OffsetY
        {
            get
            {
                return m_OsdConfig.String2OffsetY;
            }

            set
            {
                if (value != m_OsdConfig.String2OffsetY)
                {
                    m_OsdConfig.String2OffsetY = value;
                    OnPropertyChanged("String2OffsetY");
                }
            }
        }

        public OsdFont String2Font
        {
            get
            {
                return m_OsdConfig.String2Font;
            }

            set
            {
                // The font enum change raises String2Font only.
                if (value != m_OsdConfig.String2Font)
                {
                    m_OsdConfig.String2Font = value;
                    OnPropertyChanged("String2Font");
                }
            }
        }

        public OsdSize String2Size
        {
            get
            {
                return m_OsdConfig.String2Size;
            }

            set
            {
                if (value != m_OsdConfig.String2Size)
                {
                    m_OsdConfig.String2Size = value;
                    OnPropertyChanged("String2Size");
                }
            }
        }

        public string String3
        {
            get
            {
                return m_OsdConfig.String3;
            }

            set
            {
                // Slot 3 follows the same pattern. The property name passed to OnPropertyChanged
                // must match the property exactly, or bound listeners will not refresh.
                if (value != m_OsdConfig.String3)
                {
                    m_OsdConfig.String3 = value;
                    OnPropertyChanged("String3");
                }
            }
        }

        public OsdAlignment String3Alignment
        {
            get
            {
                return m_OsdConfig.String3Alignment;
            }

            set
            {
                if (value != m_OsdConfig.String3Alignment)
                {
                    m_OsdConfig.String3Alignment = value;
                    OnPropertyChanged("String3Alignment");
                }
            }
        }

        public double String3PositionX
        {
            get
            {
                return m_OsdConfig.String3PositionX;
            }

            set
            {
                // Double positions are compared exactly with no tolerance, so 0.1 + 0.2 differs
                // from 0.3 and raises an event.
                if (value != m_OsdConfig.String3PositionX)
                {
                    m_OsdConfig.String3PositionX = value;
                    OnPropertyChanged("String3PositionX");
                }
            }
        }

        public double String3PositionY
        {
            get
            {
                return m_OsdConfig.String3PositionY;
            }

            set
            {
                if (value != m_OsdConfig.String3PositionY)
                {
                    m_OsdConfig.String3PositionY = value;
                    OnPropertyChanged("String3PositionY");
                }
            }
        }

        public double String3OffsetX
        {
            get
            {
                return m_OsdConfig.String3OffsetX;
            }

            set
            {
                if (value != m_OsdConfig.String3OffsetX)
                {
                    m_OsdConfig.String3OffsetX = value;
                    OnPropertyChanged("String3OffsetX");
                }
            }
        }

        public double String3OffsetY
        {
            get
            {
                return m_OsdConfig.String3OffsetY;
            }

            set
            {
                if (value != m_OsdConfig.String3OffsetY)
                {
                    m_OsdConfig.String3OffsetY = value;
                    OnPropertyChanged("String3OffsetY");
                }
            }
        }

        public OsdFont String3Font
        {
            get
            {
                return m_OsdConfig.String3Font;
            }

            set
            {
                if (value != m_OsdConfig.String3Font)
                {
                    m_OsdConfig.String3Font = value;
                    OnPropertyChanged("String3Font");
                }
            }
        }

        public OsdSize String3Size
        {
            get
            {
                return m_OsdConfig.String3Size;
            }

            set
            {
                // Only a real change of the size enum is stored and raised.
                if (value != m_OsdConfig.String3Size)
                {
                    m_OsdConfig.String3Size = value;
                    OnPropertyChanged("String3Size");
                }
            }
        }

        public string String4
        {
            get
            {
                return m_OsdConfig.String4;
            }

            set
            {
                // Slot 4 is the last text slot. Its text, like the others, starts as null.
                if (value != m_OsdConfig.String4)
                {
                    m_OsdConfig.String4 = value;
                    OnPropertyChanged("String4");
                }
            }
        }

        public OsdAlignment String4Alignment
        {
            get
            {
                return m_OsdConfig.String4Alignment;
            }

            set
            {
                if (value != m_OsdConfig.String4Alignment)
                {
                    m_OsdConfig.String4Alignment = value;
                    OnPropertyChanged("String4Alignment");
                }
            }
        }

        public double String4PositionX
        {
            get
            {
                return m_OsdConfig.String4PositionX;
            }

            set
            {
                // An exact double comparison again decides whether PositionX changed.
                if (value != m_OsdConfig.String4PositionX)
                {
                    m_OsdConfig.String4PositionX = value;
                    OnPropertyChanged("String4PositionX");
                }
            }
        }

        public double String4PositionY
        {
            get
            {
                return m_OsdConfig.String4PositionY;
            }

            set
            {
                if (value != m_OsdConfig.String4PositionY)
                {
                    m_OsdConfig.String4PositionY = value;
                    OnPropertyChanged("String4PositionY");
                }
            }
        }

        public double String4OffsetX
        {
            get
            {
                return m_OsdConfig.String4OffsetX;
            }

            set
            {
                if (value != m_OsdConfig.String4OffsetX)
                {
                    m_OsdConfig.String4OffsetX = value;
                    OnPropertyChanged("String4OffsetX");
                }
            }
        }

        public double String4OffsetY
        {
            get
            {
                return m_OsdConfig.String4OffsetY;
            }

            set
            {
                // Offset Y for slot 4 follows the same compare-then-notify rule.
                if (value != m_OsdConfig.String4OffsetY)
                {
                    m_OsdConfig.String4OffsetY = value;
                    OnPropertyChanged("String4OffsetY");
                }
            }
        }

        public OsdFont String4Font
        {
            get
            {
                return m_OsdConfig.String4Font;
            }

            set
            {
                if (value != m_OsdConfig.String4Font)
                {
                    m_OsdConfig.String4Font = value;
                    OnPropertyChanged("String4Font");
                }
            }
        }

        public OsdSize String4Size
        {
            get
            {
                return m_OsdConfig.String4Size;
            }

            set
            {
                // This is the final setter of the pattern. Any new OsdConfig field also needs a
                // property like this one, a default in the constructor, and entries in
                // OsdConfig.Equals and Clone.
                if (value != m_OsdConfig.String4Size)
                {
                    m_OsdConfig.String4Size = value;
                    OnPropertyChanged("String4Size");
                }
            }
        }

        #endregion

        /// <summary>
        ///     Check if this Osd is the same as another Osd
        /// </summary>
        /// <param name="other">Other Osd to compare</param>
        /// <returns>true if equal, false otherwise</returns>
        public bool Equals(Osd other)
        {
            // A null argument is never equal. Comparing an instance with itself reaches the field
            // check and returns true, unless a double field holds NaN.
            if (other == null)
            {
                return false;
            }

            // This calls the IEquatable OsdConfig overload, so every field of both structs is
            // compared without boxing, and the first difference decides the result.
            if (!m_OsdConfig.Equals(other.m_OsdConfig))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Get the OSD configuration for this instance of the class
        /// </summary>
        /// <returns>OSD configuration</returns>
        public OsdConfig GetConfig()
        {
            // The caller gets its own struct value. Later changes to the returned copy do not
            // reach this instance, and later property sets on this instance do not change the
            // copy.
            return m_OsdConfig.Clone();
        }

        /// <summary>
        ///     Convert Color to uint
        /// </summary>
        public uint ColorToUInt(System.Windows.Media.Color color)
        {
            // Each channel is cast to uint before shifting. Without the cast, the byte would be
            // promoted to int, and an alpha of 128 or more shifted by 24 would set the sign bit.
            // Example: A=0x80, R=0x12, G=0x34, B=0x56 gives 0x80123456.
            return ( (uint)color.A << 24 | (uint)color.R << 16 | (uint)color.G << 8 | (uint)color.B );
        }

        /// <summary>
        ///     Convert uint to Color
        /// </summary>
        public Color UIntToColor(uint color)
        {
            // Each byte cast keeps only the lowest 8 bits of the shifted value, which reverses
            // ColorToUInt. For 0x80123456 the four lines yield a=0x80, r=0x12, g=0x34 and b=0x56.
            byte a = (byte)( color >> 24 );
            byte r = (byte)( color >> 16 );
            byte g = (byte)( color >> 8 );
            byte b = (byte)( color >> 0 );
            return Color.FromArgb(a, r, g, b);
        }

        #region Property changed notification
        /// <summary>
        ///     Event for when a property has changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     The OnPropertyChanged event handler
        /// </summary>
        /// <param name="info">Property name</param>
        private void OnPropertyChanged(string info)
        {
            // The null-conditional invoke does nothing when no handler is attached. It reads the
            // delegate once, so a handler removed between the check and the call cannot cause a
            // null dereference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
        #endregion
    }

    /// <summary>
    ///     Struct to hold OSD configuration for decoder
    /// </summary>
    public struct OsdConfig : IEquatable<OsdConfig>
    {
        /// <summary>
        /// This is assigned once in the static constructor and never reassigned.
        /// </summary>
        private static readonly OsdConfig s_EmptyConfig;

        // Trick to init a readonly static
        static OsdConfig()
        {
            // Empty has "" strings, zero colors (a packed 0 means alpha 0) and Size1. Because ""
            // differs from null under the string comparison, it does not equal a config whose
            // strings are null, such as one taken from a new Osd.
            s_EmptyConfig = new OsdConfig
            {
                Name = "",
                Enabled = false,
                ForegroundColor = 0,
                BackgroundColor = 0,
                FBWFEnabled = false,
                GMTOffset = 0,

                String1 = "",
                String1Alignment = OsdAlignment.Absolute,
                String1PositionX = 0,
                String1PositionY = 0,
                String1OffsetX = 0,
                String1OffsetY = 0,
                String1Font = OsdFont.Arial,
                String1Size = OsdSize.Size1,

                String2 = "",
                String2Alignment = OsdAlignment.Absolute,
                String2PositionX = 0,
                String2PositionY = 0,
                String2OffsetX = 0,
                String2OffsetY = 0,
                String2Font = OsdFont.Arial,
                String2Size = OsdSize.Size1,

                String3 = "",
                String3Alignment = OsdAlignment.Absolute,
                String3PositionX = 0,
                String3PositionY = 0,
                String3OffsetX = 0,
                String3OffsetY = 0,
                String3Font = OsdFont.Arial,
                String3Size = OsdSize.Size1,

                String4 = "",
                String4Alignment = OsdAlignment.Absolute,
                String4PositionX = 0,
                String4PositionY = 0,
                String4OffsetX = 0,
                String4OffsetY = 0,
                String4Font = OsdFont.Arial,
                String4Size = OsdSize.Size1,
            };
        }

        public static OsdConfig Empty
        {
            // The struct is returned by value, so a caller that changes fields of the result does
            // not change the shared static.
            get { return s_EmptyConfig; }
        }

        /// <summary>
        /// These fields are public and mutable. Code that holds an OsdConfig can change any of them
        /// directly, without the notifications that Osd's properties raise.
        /// </summary>
        public string Name;
        public bool Enabled;
        /// <summary>
        /// Both colors are packed ARGB: alpha in the top byte, then red, green and blue. This is
        /// the format ColorToUInt produces.
        /// </summary>
        public uint ForegroundColor;
        public uint BackgroundColor;
        public bool FBWFEnabled;

        public int GMTOffset;

        /// <summary>
        /// Each slot has eight fields in the same order. That order is repeated in Equals and
        /// Clone, which makes a missing field easier to spot.
        /// </summary>
        public string String1;
        public OsdAlignment String1Alignment;
        public double String1PositionX;
        public double String1PositionY;
        public double String1OffsetX;
        public double String1OffsetY;
        public OsdFont String1Font;
        public OsdSize String1Size;

        public string String2;
        public OsdAlignment String2Alignment;
        public double String2PositionX;
        public double String2PositionY;
        public double String2OffsetX;
        public double String2OffsetY;
        public OsdFont String2Font;
        public OsdSize String2Size;

        public string String3;
        public OsdAlignment String3Alignment;
        public double String3PositionX;
        public double String3PositionY;
        public double String3OffsetX;
        public double String3OffsetY;
        public OsdFont String3Font;
        public OsdSize String3Size;

        public string String4;
        public OsdAlignment String4Alignment;
        public double String4PositionX;
        public double String4PositionY;
        public double String4OffsetX;
        public double String4OffsetY;
        public OsdFont String4Font;
        public OsdSize String4Size;

        public bool Equals(OsdConfig other)
        {
            // The checks run group by group and return false at the first difference. Strings are
            // compared by value, and colors as packed uints.
            if (Name != other.Name ||
                Enabled != other.Enabled ||
                ForegroundColor != other.ForegroundColor ||
                BackgroundColor != other.BackgroundColor)
            {
                return false;
            }

            // The two remaining top-level fields are checked before any text slot.
            if (FBWFEnabled != other.FBWFEnabled ||
                GMTOffset != other.GMTOffset)
            {
                return false;
            }

            // Doubles are compared exactly. A NaN in any position or offset makes a config unequal
            // even to itself.
            if (String1 != other.String1 ||
                String1Alignment != other.String1Alignment ||
                String1PositionX != other.String1PositionX ||
                String1PositionY != other.String1PositionY ||
                String1OffsetX != other.String1OffsetX ||
                String1OffsetY != other.String1OffsetY ||
                String1Font != other.String1Font ||
                String1Size != other.String1Size)
            {
                return false;
            }

            // Slot 2 is compared with exactly the same field list as slot 1.
            if (String2 != other.String2 ||
                String2Alignment != other.String2Alignment ||
                String2PositionX != other.String2PositionX ||
                String2PositionY != other.String2PositionY ||
                String2OffsetX != other.String2OffsetX ||
                String2OffsetY != other.String2OffsetY ||
                String2Font != other.String2Font ||
                String2Size != other.String2Size)
            {
                return false;
            }

            // Slot 3 is checked the same way.
            if (String3 != other.String3 ||
                String3Alignment != other.String3Alignment ||
                String3PositionX != other.String3PositionX ||
                String3PositionY != other.String3PositionY ||
                String3OffsetX != other.String3OffsetX ||
                String3OffsetY != other.String3OffsetY ||
                String3Font != other.String3Font ||
                String3Size != other.String3Size)
            {
                return false;
            }

            // Slot 4 is the last group. A field missing from these groups would be ignored when
            // deciding equality.
            if (String4 != other.String4 ||
                String4Alignment != other.String4Alignment ||
                String4PositionX != other.String4PositionX ||
                String4PositionY != other.String4PositionY ||
                String4OffsetX != other.String4OffsetX ||
                String4OffsetY != other.String4OffsetY ||
                String4Font != other.String4Font ||
                String4Size != other.String4Size)
            {
                return false;
            }

            // This is reached only when every field of every group matched.
            return true;
        }

        public OsdConfig Clone()
        {
            // retval starts unassigned. C#'s definite-assignment rule will not compile the return
            // unless every field below has been assigned, so a new field missing from Clone is
            // caught at compile time.
            OsdConfig retval;

            retval.Name = Name;
            retval.Enabled = Enabled;
            retval.ForegroundColor = ForegroundColor;
            retval.BackgroundColor = BackgroundColor;
            retval.FBWFEnabled = FBWFEnabled;

            retval.GMTOffset = GMTOffset;

            // Strings are copied by reference. They are immutable, so the copy and the source
            // cannot change each other's text.
            retval.String1 = String1;
            retval.String1Alignment = String1Alignment;
            retval.String1PositionX = String1PositionX;
            retval.String1PositionY = String1PositionY;
            retval.String1OffsetX = String1OffsetX;
            retval.String1OffsetY = String1OffsetY;
            retval.String1Font = String1Font;
            retval.String1Size = String1Size;

            retval.String2 = String2;
            retval.String2Alignment = String2Alignment;
            retval.String2PositionX = String2PositionX;
            retval.String2PositionY = String2PositionY;
            retval.String2OffsetX = String2OffsetX;
            retval.String2OffsetY = String2OffsetY;
            retval.String2Font = String2Font;
            retval.String2Size = String2Size;

            retval.String3 = String3;
            retval.String3Alignment = String3Alignment;
            retval.String3PositionX = String3PositionX;
            retval.String3PositionY = String3PositionY;
            retval.String3OffsetX = String3OffsetX;
            retval.String3OffsetY = String3OffsetY;
            retval.String3Font = String3Font;
            retval.String3Size = String3Size;

            retval.String4 = String4;
            retval.String4Alignment = String4Alignment;
            retval.String4PositionX = String4PositionX;
            retval.String4PositionY = String4PositionY;
            retval.String4OffsetX = String4OffsetX;
            retval.String4OffsetY = String4OffsetY;
            retval.String4Font = String4Font;
            retval.String4Size = String4Size;

            // The result is a separate struct value with the same contents, so it compares equal
            // to the source unless a double field holds NaN.
            return retval;
        }
    }
}
