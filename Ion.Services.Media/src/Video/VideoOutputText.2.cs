/*
 * Models the on-screen text shown on a video output: an enabled flag, background and foreground
 * colors, and four text slots that each have text, alignment, offset, position and size. Each of
 * these settings carries a PropertyAttribute that attaches a component attribute name, public
 * visibility, read access for InstrumentPc requests and the "media" HTTP service name. Text fields
 * are capped with MaxSize. Alignment and size values name other properties of this class as
 * dynamic lists of allowed values. Every accessor and method is marked NoInlining, so the JIT
 * keeps each one as a separate call rather than folding it into callers.
 */
using System;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Util;
using Ion.Framework.Log;
using Ion.Framework.Persistence;
using Ion.Services.Core;
using Ion.Framework.Http;
using Ion.Services.Media.Client.Media;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Derives from DataObject and implements IVideoOutputText, so it can be passed wherever either
    /// type is expected; Enabled below overrides a member of that base.
    /// </summary>
    public class VideoOutputText : DataObject, IVideoOutputText
    {
        /// <summary>
        /// Takes the on-screen text configuration object for the output; the get-only properties
        /// further down can be assigned only inside a constructor like this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public VideoOutputText(VideoOutputTextConfiguration osdConfig)
        {
        }

        /// <summary>
        /// Auto-property with a private setter, so only code inside this class can change which
        /// video output this text belongs to; callers can only read it.
        /// </summary>
        public int VideoOutputUniqueId

        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] private set;
        }

        /// <summary>
        /// Also has a private setter, so the instance number is fixed by this class and stays
        /// read-only for callers.
        /// </summary>
        public int Instance

        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] private set;
        }

        #region Legacy Properties

        /// <summary>
        /// Overrides the base class flag and adds attribute metadata; the component attribute name
        /// is built as "#." plus the lower-cased property name, a pattern every attributed property
        /// in this region follows.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.enabled",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public override bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Colors are stored as a raw 32-bit unsigned value with no range check here, so any uint
        /// is accepted on set.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.backgroundcolor",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public uint BackgroundColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Same metadata as BackgroundColor, differing only in the component attribute name, so the
        /// two colors are exposed side by side.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.foregroundcolor",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public uint ForegroundColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// First of four text slots; each slot has five properties (text, alignment, offset,
        /// position, size) whose attribute names share the slot prefix, for example "#.string1" and
        /// "#.string1alignment". MaxSize 42 gives the limit recorded for the displayed text.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string1",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 42
            )]
        public String String1
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// PossibleValues names the StringAlignValues property declared later in this class, and
        /// IsPossibleValuesDynamic marks that list as read from that property rather than fixed in
        /// the attribute; there is no MaxSize because the value is drawn from that list.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string1alignment",
            PossibleValues = "StringAlignValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String1Alignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Offset is kept as a string rather than a number, with a MaxSize of 32 rather than the 42
        /// used for slot text.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string1offset",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String1Offset
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Position follows the same rule as offset: a string with MaxSize 32 and no list of
        /// allowed values.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string1position",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String1Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Size is constrained like alignment, but its allowed values are named as the
        /// StringSizeValues property.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string1size",
            PossibleValues = "StringSizeValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String1Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Second slot, laid out exactly like slot 1 with "string2" in each attribute name; a
        /// change to one slot's metadata usually has to be repeated in all four to keep them
        /// consistent.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string2",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 42
            )]
        public String String2
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Alignment for slot 2 uses the same StringAlignValues list as every other slot, so all
        /// four slots share one set of allowed alignments.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string2alignment",
            PossibleValues = "StringAlignValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String2Alignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string2offset",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String2Offset
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string2position",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String2Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string2size",
            PossibleValues = "StringSizeValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String2Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Third slot; text again capped at MaxSize 42, with its alignment, offset, position and
        /// size properties following directly below.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string3",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 42
            )]
        public String String3
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string3alignment",
            PossibleValues = "StringAlignValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String3Alignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string3offset",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String3Offset
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string3position",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String3Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string3size",
            PossibleValues = "StringSizeValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String3Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Fourth and last slot; there are exactly four text slots, numbered 1 to 4, and no
        /// property for a fifth.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.string4",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 42
            )]
        public String String4
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string4alignment",
            PossibleValues = "StringAlignValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String4Alignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string4offset",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String4Offset
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string4position",
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true,
            MaxSize = 32
            )]
        public String String4Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.string4size",
            PossibleValues = "StringSizeValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = HttpRequestType.InstrumentPc,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsCodeDefined = true
            )]
        public String String4Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] set;
        }

        /// <summary>
        /// Get-only auto-property with no setter, so its value can be assigned only in a
        /// constructor of this class; the PossibleValues entries for every size property refer to
        /// it by name.
        /// </summary>
        public String StringSizeValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
        }

        /// <summary>
        /// Source of allowed alignment values, named by the PossibleValues entry on each alignment
        /// property; like StringSizeValues it is get-only and has no PropertyAttribute of its own.
        /// </summary>
        public String StringAlignValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
        }

        /// <summary>
        /// Takes a PropertyNameList and returns nothing, so any effect of a call can only be on the
        /// state of this object or what it refers to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        #endregion

        #region IVideoOutput Members

        /// <summary>
        /// Get-only, so the referenced output is fixed once construction ends and cannot be swapped
        /// through this property.
        /// </summary>
        public IVideoOutput ReferencedVideoOutput
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
        }

        /// <summary>
        /// Static, so it can be called with just an output's unique id and no VideoOutputText
        /// instance; the parameter corresponds to values like VideoOutputUniqueId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static IVideoOutput sReferencedVideoOutput(int OutputUId)
        {
            return null;
        }

        #endregion

        #region Misc OVERRIDE Methods

        /// <summary>
        /// Overrides object.ToString, which string concatenation, interpolation and many debuggers
        /// call to get a text form of this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public override string ToString()
        {
            return null;
        }

        #endregion
    }
}
