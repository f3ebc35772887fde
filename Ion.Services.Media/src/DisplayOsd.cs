/*
 * Exposes one on-screen-display text setup as a data object whose values live in the base class's
 * property store and are published to the "media" HTTP service under DisplayManagerService with
 * Admin read and write access. Both constructors end in Initialize, which registers the OSD export
 * method with DisplayManagerService and sets the export cache name. The config-based constructor
 * first takes a fresh instance id and copies the owner location under the Semaphore lock. Every
 * public property getter and setter forwards to GetProperty or SetProperty, and the attribute
 * carries the external name, size limit and possible values. When the configuration changes,
 * OnConfigChangedByLantedor reloads the stored values and then raises OsdChanged.
 */
#pragma warning disable 108, 114
#region Using Directives

using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Framework.Service;

using Ion.Services.Core;
using Ion.Services.Media.Data;

#endregion

namespace Ion.Services.Media
{
    /// <summary>
    /// Semaphore, PrivateValues, IdProperty and the OsdChanged event used below are not declared
    /// here, so they come from DataObject or its bases. The class adds only attribute-described
    /// properties and the change handler.
    /// </summary>
    public class DisplayOsd : DataObject, IDisplayOsd
    {
        /// <summary>
        /// Wraps an existing id. No owner or DSP location is set on this path, so the only work
        /// besides the base constructor is the export registration in Initialize.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public DisplayOsd ( int id )
            : base ( id )
        {
            Initialize ();
        }

        /// <summary>
        /// Builds a new object from a VideoOutputTextConfiguration. The base receives an id from
        /// InstanceIdProvider instead of one taken from the config, and only the owner location is
        /// read from config here.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public DisplayOsd ( VideoOutputTextConfiguration config )
            : base ( InstanceIdProvider.Create_InstanceId () )
        {
            // Both location assignments happen inside one lock on Semaphore. Any code that also
            // locks Semaphore never observes OwnerServiceLocation set while DspLocation still
            // holds its old value.
            lock ( Semaphore )
            {
                OwnerServiceLocation =  config.OwnerServiceLocation;
                // DspLocation is read back from the property that was just assigned rather than
                // from config. It therefore matches whatever the OwnerServiceLocation setter
                // actually stored.
                DspLocation = this.OwnerServiceLocation ;
            }
            // Runs after the lock is released and after both locations are in place, so the
            // registration step never runs while Semaphore is held by this constructor.
            Initialize ();
        }

        /// <summary>
        /// Shared tail of both constructors. It hands DisplayManagerService the OSD definition name
        /// paired with the method name "GetOsdExports", which is passed as a plain string. It then
        /// sets ExportCachableName to that same definition name, so the registration and the cache
        /// use one key. Because every constructor calls it, the registration call is repeated once
        /// per constructed object.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        void Initialize ()
        {
            DisplayManagerService.AddExportsToActiveConfigurationMethod ( DataObjectDefinitions_OSD.OSD_Name, "GetOsdExports" );
            ExportCachableName = DataObjectDefinitions_OSD.OSD_Name;
        }

        /// <summary>
        /// Kept under "#.name" with a 32-character MaxSize. The four text lines and the two screen
        /// texts below allow 42.
        /// </summary>
        [Property( ComponentAttributeName = "#.name", MaxSize = 32, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String Name
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // This is a reference cast. If GetProperty returns null, the getter returns null
                // instead of throwing, and the same holds for every String getter in this class.
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Overrides the base Enabled and routes it through the same GetProperty and SetProperty
        /// store as the other OSD settings, with the same Admin access.
        /// </summary>
        [Property( ComponentAttributeName = "#.enabled", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public override Boolean Enabled
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Unboxing cast. The stored value must be a boxed Boolean; a null or any other
                // boxed type throws at this line.
                return ( Boolean ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Colors are kept as raw 32-bit unsigned numbers. Unlike the text settings, no
        /// PossibleValues list or MaxSize is declared for them.
        /// </summary>
        [Property( ComponentAttributeName = "#.backgroundcolor", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.UInt32 BackgroundColor
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Unboxing to UInt32 needs an exact boxed UInt32. A boxed Int32 or Int64 throws
                // InvalidCastException even when the number would fit, for example a boxed Int32
                // of 255.
                return ( System.UInt32 ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Same raw UInt32 form and Admin access as BackgroundColor, stored under its own
        /// "#.foregroundcolor" name.
        /// </summary>
        [Property( ComponentAttributeName = "#.foregroundcolor", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.UInt32 ForegroundColor
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Same exact-type rule as BackgroundColor: only a boxed UInt32 unboxes without an
                // exception.
                return ( System.UInt32 ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// First of four text lines. Each line N has StringN (up to 42 characters) plus
        /// StringNAlignment, StringNOffset, StringNPosition, StringNFont and StringNSize. All of
        /// them are stored under names that start with "#.stringN".
        /// </summary>
        [Property( ComponentAttributeName = "#.string1", MaxSize = 42, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String1
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// PossibleValues holds the name StringAlignValues, matching the private property further
        /// down, and IsPossibleValuesDynamic is true. Literal lists such as "true,false" in
        /// DisplayOutput are paired with false instead.
        /// </summary>
        [Property( ComponentAttributeName = "#.string1alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String1Alignment
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Offset and position are stored as strings with no PossibleValues list and no MaxSize,
        /// unlike alignment, font and size.
        /// </summary>
        [Property( ComponentAttributeName = "#.string1offset", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String1Offset
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Same unrestricted string form as String1Offset; only the "#.string1position" name
        /// differs.
        /// </summary>
        [Property( ComponentAttributeName = "#.string1position", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String1Position
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Font and size take their allowed values from StringFontValues and StringSizeValues.
        /// Those read DisplayManagerService lists each time they are evaluated, so the allowed set
        /// follows the service rather than being fixed here.
        /// </summary>
        [Property( ComponentAttributeName = "#.string1font", PossibleValues = "StringFontValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String1Font
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Sizes are strings drawn from StringSizeValues, not numbers, so the getter performs only
        /// a reference cast.
        /// </summary>
        [Property( ComponentAttributeName = "#.string1size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String1Size
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string2", MaxSize = 42, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String2
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Shares the StringAlignValues list with the other three alignment properties, so all four
        /// lines always offer the same choices.
        /// </summary>
        [Property( ComponentAttributeName = "#.string2alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String2Alignment
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string2offset", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String2Offset
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string2position", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String2Position
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Shares StringFontValues with the other lines' font properties.
        /// </summary>
        [Property( ComponentAttributeName = "#.string2font", PossibleValues = "StringFontValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String2Font
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string2size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String2Size
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string3", MaxSize = 42, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String3
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string3alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String3Alignment
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string3offset", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String3Offset
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string3position", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String3Position
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Font choices again come from StringFontValues, so a font missing from
        /// DisplayManagerService.ListAllStringFonts is missing from every line.
        /// </summary>
        [Property( ComponentAttributeName = "#.string3font", PossibleValues = "StringFontValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String3Font
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string3size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String3Size
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Fourth and last numbered text line, under the "#.string4" prefix with the same limits.
        /// </summary>
        [Property( ComponentAttributeName = "#.string4", MaxSize = 42, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String4
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string4alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String4Alignment
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string4offset", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String4Offset
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string4position", ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String4Position
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.string4font", PossibleValues = "StringFontValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String4Font
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Closes the line-4 group. The same six-property pattern would be needed for any further
        /// line.
        /// </summary>
        [Property( ComponentAttributeName = "#.string4size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String String4Size
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Joins every entry of DisplayManagerService.ListAllStringFonts with commas; for example,
        /// fonts "a" and "b" give "a,b", and an empty list gives an empty string. The (string[])
        /// cast succeeds only if ToArray returns an array that is a string[] at run time.
        /// </summary>
        string StringFontValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Join adds no escaping. A font name that itself contains a comma cannot be told
                // apart from two names in the result.
                return String.Join ( ",", ( string [] ) DisplayManagerService.ListAllStringFonts.ToArray () );
            }
        }

        /// <summary>
        /// Same join over DisplayManagerService.ListAllStringSizes, with the same empty-list and
        /// comma behavior as StringFontValues.
        /// </summary>
        string StringSizeValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return String.Join ( ",", ( string [] ) DisplayManagerService.ListAllStringSizes.ToArray () );
            }
        }

        /// <summary>
        /// Same join over DisplayManagerService.ListAllStringAligns; this is the list named by all
        /// four alignment properties.
        /// </summary>
        string StringAlignValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return String.Join ( ",", ( string [] ) DisplayManagerService.ListAllStringAligns.ToArray () );
            }
        }

        /// <summary>
        /// IsPublic = false sets this apart from the String1–String4 lines. It keeps the same
        /// 42-character limit and Admin access.
        /// </summary>
        [Property( ComponentAttributeName = "#.osdscreentoptext", IsPublic = false, MaxSize = 42, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String OsdScreenTopText
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Companion to OsdScreenTopText, also marked IsPublic = false and limited to 42
        /// characters.
        /// </summary>
        [Property( ComponentAttributeName = "#.osdscreenbottomtext", IsPublic = false, MaxSize = 42, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String OsdScreenBottomText
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Hides any inherited member of the same name and is private, so only code inside
        /// DisplayOsd can call this version directly.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        new private void OnConfigChangedByLantedor()
        {
            //////////////////////////////////////////////////////////////////////
            // Handle config changed by Lantedor because we want to apply it
            // locally to the node.
            //////////////////////////////////////////////////////////////////////

            // Update the local data object to make sure it is in sync.
            PrivateValues.InitializePropertiesFromDb();

            // Fire event to update local node.
            if ( null != OsdChanged )
            {
                // Raised only after the reload above, so handlers that read properties see the
                // values loaded from the database. It passes IdProperty and a null second
                // argument, and the null check skips the call when no handler is subscribed.
                OsdChanged ( IdProperty, null );
            }
        }
    }
}
