/*
 * Holds the text settings for one video output: an enabled flag, background and foreground
 * colours, and four text strings that each have an alignment, offset, position and size. Every
 * property reads and writes a shared configuration object, and each string setter checks its value
 * before storing it. SetConfigToDestination reads the chosen properties back and packs them into a
 * VariantList under MediaProviderRpcVideoOutOsd identifiers. It sends that list through one native
 * call and turns any per-parameter failure codes into an InvalidRangeException. The owning video
 * output is found through VideoOutputManagerService, both when the object's name is built and
 * later when it is needed.
 */
using Ion.Services.Core.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Data;
using System;
using System.Globalization;
using System.Text;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Pairs an arbitrary object with a list of property names; no member of VideoOutputText in
    /// this file reads or writes it.
    /// </summary>
    internal class VideoOutputDecoderInfo
    {
        public object Instance = null;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add names straight away.
        /// </summary>
        public PropertyNameList PNList = new PropertyNameList();
    }

    /// <summary>
    /// Keeps every setting in m_Configuration and does not cache it in fields, so the getters
    /// always return what is currently stored. Only m_VideoOutput is cached, and it is filled on
    /// first use by ReferencedVideoOutput.
    /// </summary>
    public class VideoOutputText : Ion.Framework.Service.DataObject, IVideoOutputText
    {
        //By default with medium should had max 42 chars. plus /0
        protected IVideoOutput m_VideoOutput;
        /// <summary>
        /// Sets both the MaxSize metadata on the four string attributes and the length check in
        /// their setters, so one change here updates both. A string of 42 characters is accepted
        /// and one of 43 throws; Length counts UTF-16 characters, not the UTF-8 bytes that
        /// SetConfigToDestination later sends.
        /// </summary>
        private const int STRING_MAX_LENGTH = 42;

        /// <summary>
        /// A constructor initializer cannot use instance members, so the object name is built with
        /// the static sReferencedVideoOutput from the raw configuration values. The name is the
        /// output's ToString() followed by ".osd_" and the instance number. ToString() is called on
        /// the looked-up output, so the output for VideoOutputUniqueId must already be known to
        /// VideoOutputManagerService when this runs.
        /// </summary>
        public VideoOutputText(VideoOutputTextConfiguration osdConfig) : base(string.Format("{0}.osd_{1}", sReferencedVideoOutput(Convert.ToInt32(osdConfig["VideoOutputUniqueId"])).ToString(), Convert.ToInt32(osdConfig["Instance"])), Convert.ToInt32(osdConfig["BoardId"]), osdConfig, false)
        {
            // Must be set before any property getter runs, because every getter and setter goes
            // through m_Configuration.
            m_Configuration = osdConfig;

            // The 23 names registered here match the 23 names that SetConfigToDestination builds
            // when it is passed null. Add a new setting to both places.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("BackgroundColor");
            AddPropertyRegInfo("ForegroundColor");
            AddPropertyRegInfo("String1");
            AddPropertyRegInfo("String1Alignment");
            AddPropertyRegInfo("String1Offset");
            AddPropertyRegInfo("String1Position");
            AddPropertyRegInfo("String1Size");
            AddPropertyRegInfo("String2");
            AddPropertyRegInfo("String2Alignment");
            AddPropertyRegInfo("String2Offset");
            AddPropertyRegInfo("String2Position");
            AddPropertyRegInfo("String2Size");
            AddPropertyRegInfo("String3");
            AddPropertyRegInfo("String3Alignment");
            AddPropertyRegInfo("String3Offset");
            AddPropertyRegInfo("String3Position");
            AddPropertyRegInfo("String3Size");
            AddPropertyRegInfo("String4");
            AddPropertyRegInfo("String4Alignment");
            AddPropertyRegInfo("String4Offset");
            AddPropertyRegInfo("String4Position");
            AddPropertyRegInfo("String4Size");

            // Runs only after every property name has been added, so registration sees the
            // complete set.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #region Properties

        /// <summary>
        /// Read from the configuration on every access. Convert.ToInt32 turns a stored null into 0,
        /// which would then be looked up as output 0.
        /// </summary>
        public int VideoOutputUniqueId
        {
            get
            {
                return Convert.ToInt32(m_Configuration["VideoOutputUniqueId"]);
            }
            // The setter is private and is not called anywhere in this class, so the id comes only
            // from the configuration passed to the constructor.
            private set
            {
                m_Configuration["VideoOutputUniqueId"] = value;
            }
        }

        /// <summary>
        /// Stored as a one-based number: SetConfigToDestination passes Instance - 1 to the native
        /// call, so instance 1 is sent as 0.
        /// </summary>
        public int Instance
        {
            get
            {
                return Convert.ToInt32(m_Configuration["Instance"]);
            }
            private set
            {
                m_Configuration["Instance"] = value;
            }
        }

        /// <summary>
        /// Overridden only so that the attribute can be attached; reading and writing go straight
        /// to the base implementation.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Stored and sent as a raw uint without any range check; a stored null reads back as 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.backgroundcolor", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public uint BackgroundColor
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["BackgroundColor"]);
            }
            set
            {
                m_Configuration["BackgroundColor"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.foregroundcolor", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public uint ForegroundColor
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["ForegroundColor"]);
            }
            set
            {
                m_Configuration["ForegroundColor"] = value;
            }
        }

        /// <summary>
        /// Convert.ToString turns a stored null into an empty string, so the getter never returns
        /// null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string1", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = STRING_MAX_LENGTH)]
        public string String1
        {
            get
            {
                return Convert.ToString(m_Configuration["String1"]);
            }
            set
            {
                // A null value fails here with a NullReferenceException rather than an
                // InvalidRangeException, because Length is read before any check.
                if (value.Length > STRING_MAX_LENGTH)
                {
                    throw new InvalidRangeException();
                }
                m_Configuration["String1"] = value;
            }
        }

        /// <summary>
        /// The same list is given by name in PossibleValues and passed directly to the setter
        /// check. Every accepted name must also exist in MediaProviderRpcVideoOutOsdAlignment, or
        /// Enum.Parse in SetConfigToDestination throws later.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string1alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String1Alignment
        {
            get
            {
                return Convert.ToString(m_Configuration["String1Alignment"]);
            }
            set
            {
                // This check is the only guard before the value is stored, so text that passes it
                // is later parsed as an enum name without any further test.
                if(!AttributeValidation.CheckStringPossibleValue(value, this.StringAlignValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String1Alignment"] = value;
            }
        }

        /// <summary>
        /// SetConfigToDestination splits this text on commas and parses the first two parts as
        /// invariant-culture decimals. Any value stored here must therefore hold at least two
        /// numbers with a dot as the decimal separator.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string1offset", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String1Offset
        {
            get
            {
                return Convert.ToString(m_Configuration["String1Offset"]);
            }
            set
            {
                // Offset passes true as the third argument, while every Position setter passes
                // false. This flag is the only difference between how the two kinds of value are
                // checked.
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, true))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String1Offset"] = value;
            }
        }

        /// <summary>
        /// Uses the same two-number comma-separated form and the same scaling by 1000 as the
        /// offset, but is sent under the STRING1_POSITION identifier.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string1position", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String1Position
        {
            get
            {
                return Convert.ToString(m_Configuration["String1Position"]);
            }
            set
            {
                // The check runs before storing, so text that fails it never reaches
                // m_Configuration or the native call.
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, false))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String1Position"] = value;
            }
        }

        /// <summary>
        /// Accepts only names from StringSizeValues. Each one is later parsed, ignoring case, into
        /// MediaProviderRpcVideoOutOsdSize.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string1size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String1Size
        {
            get
            {
                return Convert.ToString(m_Configuration["String1Size"]);
            }
            set
            {
                if(!AttributeValidation.CheckStringPossibleValue(value, StringSizeValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String1Size"] = value;
            }
        }

        /// <summary>
        /// String2 to String4 repeat String1's rules exactly; only the configuration key and the
        /// identifier used when sending differ.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string2", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = STRING_MAX_LENGTH)]
        public string String2
        {
            get
            {
                return Convert.ToString(m_Configuration["String2"]);
            }
            set
            {
                if (value.Length > STRING_MAX_LENGTH)
                {
                    throw new InvalidRangeException();
                }
                m_Configuration["String2"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string2alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String2Alignment
        {
            get
            {
                return Convert.ToString(m_Configuration["String2Alignment"]);
            }
            set
            {
                if(!AttributeValidation.CheckStringPossibleValue(value, this.StringAlignValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String2Alignment"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string2offset", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String2Offset
        {
            get
            {
                return Convert.ToString(m_Configuration["String2Offset"]);
            }
            set
            {
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, true))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String2Offset"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string2position", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String2Position
        {
            get
            {
                return Convert.ToString(m_Configuration["String2Position"]);
            }
            set
            {
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, false))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String2Position"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string2size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String2Size
        {
            get
            {
                return Convert.ToString(m_Configuration["String2Size"]);
            }
            set
            {
                if(!AttributeValidation.CheckStringPossibleValue(value, StringSizeValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String2Size"] = value;
            }
        }

        /// <summary>
        /// Sent under STRING3_TEXT; its length limit and storage match String1 and String2.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string3", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = STRING_MAX_LENGTH)]
        public string String3
        {
            get
            {
                return Convert.ToString(m_Configuration["String3"]);
            }
            set
            {
                if (value.Length > STRING_MAX_LENGTH)
                {
                    throw new InvalidRangeException();
                }
             
                m_Configuration["String3"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string3alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String3Alignment
        {
            get
            {
                return Convert.ToString(m_Configuration["String3Alignment"]);
            }
            set
            {
                if(!AttributeValidation.CheckStringPossibleValue(value, this.StringAlignValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String3Alignment"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string3offset", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String3Offset
        {
            get
            {
                return Convert.ToString(m_Configuration["String3Offset"]);
            }
            set
            {
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, true))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String3Offset"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string3position", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String3Position
        {
            get
            {
                return Convert.ToString(m_Configuration["String3Position"]);
            }
            set
            {
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, false))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String3Position"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string3size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String3Size
        {
            get
            {
                return Convert.ToString(m_Configuration["String3Size"]);
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, StringSizeValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String3Size"] = value;
            }
        }

        /// <summary>
        /// The last of the four text slots, sent under STRING4_TEXT.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string4", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = STRING_MAX_LENGTH)]
        public string String4
        {
            get
            {
                return Convert.ToString(m_Configuration["String4"]);
            }
            set
            {
                if (value.Length > STRING_MAX_LENGTH)
                {
                    throw new InvalidRangeException();
                }

                m_Configuration["String4"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string4alignment", PossibleValues = "StringAlignValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String4Alignment
        {
            get
            {
                return Convert.ToString(m_Configuration["String4Alignment"]);
            }
            set
            {
                if(!AttributeValidation.CheckStringPossibleValue(value, this.StringAlignValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String4Alignment"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string4offset", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String4Offset
        {
            get
            {
                return Convert.ToString(m_Configuration["String4Offset"]);
            }
            set
            {
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, true))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String4Offset"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string4position", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", MaxSize = 32)]
        public string String4Position
        {
            get
            {
                return Convert.ToString(m_Configuration["String4Position"]);
            }
            set
            {
                if(!AttributeValidation.CheckComaSeparated01Values(value, 2, false))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String4Position"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string4size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "AudioOutputManagerService")]
        public string String4Size
        {
            get
            {
                return Convert.ToString(m_Configuration["String4Size"]);
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, StringSizeValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                m_Configuration["String4Size"] = value;
            }
        }

        /// <summary>
        /// Comma-separated list used both by the setter checks and, through the PossibleValues
        /// attribute text, as the dynamic value list. Each entry must also be a name in
        /// MediaProviderRpcVideoOutOsdSize.
        /// </summary>
        public string StringSizeValues
        {
            get
            {
                return "small,medium,large";
            }
        }

        /// <summary>
        /// Holds ten comma-separated names. Each must exist in
        /// MediaProviderRpcVideoOutOsdAlignment, because SetConfigToDestination converts the stored
        /// name with Enum.Parse.
        /// </summary>
        public string StringAlignValues
        {
            get
            {
                return "absolute,topleft,top,topright,left,center,right,bottomleft,bottom,bottomright";
            }
        }

        #endregion

        /// <summary>
        /// Sends only the settings named in propNameList; a null list means all of them. Values are
        /// read from the properties, not from the list, so the list only decides which identifiers
        /// are included.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            int tmp = 0;
            try
            {
                // When the list is null, builds the same 23 names that the constructor registers
                // and calls itself once. The inner call gets a non-null list, so it goes straight
                // to the else branch. If that call throws, both its catch and this one log before
                // the exception leaves.
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();

                    propNameList.AddPropertyName("Enabled");
                    propNameList.AddPropertyName("BackgroundColor");
                    propNameList.AddPropertyName("ForegroundColor");
                    propNameList.AddPropertyName("String1");
                    propNameList.AddPropertyName("String1Alignment");
                    propNameList.AddPropertyName("String1Offset");
                    propNameList.AddPropertyName("String1Position");
                    propNameList.AddPropertyName("String1Size");
                    propNameList.AddPropertyName("String2");
                    propNameList.AddPropertyName("String2Alignment");
                    propNameList.AddPropertyName("String2Offset");
                    propNameList.AddPropertyName("String2Position");
                    propNameList.AddPropertyName("String2Size");
                    propNameList.AddPropertyName("String3");
                    propNameList.AddPropertyName("String3Alignment");
                    propNameList.AddPropertyName("String3Offset");
                    propNameList.AddPropertyName("String3Position");
                    propNameList.AddPropertyName("String3Size");
                    propNameList.AddPropertyName("String4");
                    propNameList.AddPropertyName("String4Alignment");
                    propNameList.AddPropertyName("String4Offset");
                    propNameList.AddPropertyName("String4Position");
                    propNameList.AddPropertyName("String4Size");

                    SetConfigToDestination(propNameList);
                }
                else
                {
                    // Collects one entry per value, each tagged with its
                    // MediaProviderRpcVideoOutOsd identifier. The native side receives the entries
                    // in the order they are inserted here.
                    VariantList _parameters = new VariantList();

                    // A setting is included only when the list indexer returns non-null for its
                    // name. Names not handled below are ignored.
                    if (propNameList["Enabled"] != null)
                    {
                        // The flag is sent as a number: true becomes 1 and false becomes 0.
                        uint val = Enabled ? (uint)1 : (uint)0;

                        _parameters.Insert(val, (uint)MediaProviderRpcVideoOutOsd.ENABLED);
                    }

                    if (propNameList["BackgroundColor"] != null)
                    {
                        // The colour is passed through unchanged, as the uint the property
                        // returns.
                        _parameters.Insert(BackgroundColor, (uint)MediaProviderRpcVideoOutOsd.BACKGROUND_COLOR);
                    }

                    if (propNameList["ForegroundColor"] != null)
                    {
                        _parameters.Insert(ForegroundColor, (uint)MediaProviderRpcVideoOutOsd.FOREGROUND_COLOR);
                    }

                    if (propNameList["String1"] != null)
                    {
                        // Text is inserted as UTF-8, so a 42-character string with non-ASCII
                        // characters takes more than 42 bytes.
                        _parameters.InsertUTF8String(String1, (uint)MediaProviderRpcVideoOutOsd.STRING1_TEXT);
                    }

                    if (propNameList["String1Alignment"] != null)
                    {
                        // Parsing ignores case, so "TopLeft" and "topleft" give the same enum
                        // value. A stored empty string makes Enum.Parse throw ArgumentException,
                        // which the catch below logs and rethrows.
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdAlignment), String1Alignment, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING1_ALIGNMENT);
                    }

                    if (propNameList["String1Offset"] != null)
                    {
                        string[] s = String1Offset.Split(new char[] { ',' });

                        // Each coordinate is scaled by 1000 and truncated toward zero before it is
                        // sent, so "0.5,0.25" becomes 500 and 250, and 0.0015 becomes 1.
                        // decimal.Parse reads with the invariant culture, so the stored text uses
                        // a dot as the decimal separator.
                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        // The x and y values go in under the same identifier, x first and then y.
                        // Only this order tells them apart, so the two Insert calls must not be
                        // swapped. A negative value wraps when cast to uint: -0.25 becomes -250
                        // and is sent as 4294967046.
                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING1_OFFSET);
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING1_OFFSET);
                    }

                    if (propNameList["String1Position"] != null)
                    {
                        string[] s = String1Position.Split(new char[] { ',' });

                        // Scaled the same way as the offset: "1,0.5" gives 1000 and 500.
                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        // Again x is inserted before y under one identifier.
                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING1_POSITION);
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING1_POSITION);
                    }

                    if (propNameList["String1Size"] != null)
                    {
                        // Size names map, ignoring case, onto MediaProviderRpcVideoOutOsdSize; the
                        // numeric enum value is what is sent.
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdSize), String1Size, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING1_SIZE);
                    }

                    if (propNameList["String2"] != null)
                    {
                        _parameters.InsertUTF8String(String2, (uint)MediaProviderRpcVideoOutOsd.STRING2_TEXT);
                    }

                    if (propNameList["String2Alignment"] != null)
                    {
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdAlignment), String2Alignment, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING2_ALIGNMENT);
                    }

                    if (propNameList["String2Offset"] != null)
                    {
                        string[] s = String2Offset.Split(new char[] { ',' });

                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        // Same x-then-y pair as String1Offset, under STRING2_OFFSET.
                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING2_OFFSET);
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING2_OFFSET);
                    }

                    if (propNameList["String2Position"] != null)
                    {
                        string[] s = String2Position.Split(new char[] { ',' });

                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING2_POSITION);
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING2_POSITION);
                    }

                    if (propNameList["String2Size"] != null)
                    {
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdSize), String2Size, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING2_SIZE);
                    }

                    if (propNameList["String3"] != null)
                    {
                        _parameters.InsertUTF8String(String3, (uint)MediaProviderRpcVideoOutOsd.STRING3_TEXT);
                    }

                    if (propNameList["String3Alignment"] != null)
                    {
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdAlignment), String3Alignment, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING3_ALIGNMENT);
                    }

                    if (propNameList["String3Offset"] != null)
                    {
                        string[] s = String3Offset.Split(new char[] { ',' });

                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING3_OFFSET);
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING3_OFFSET);
                    }

                    if (propNameList["String3Position"] != null)
                    {
                        string[] s = String3Position.Split(new char[] { ',' });

                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        // Same x-then-y pair, under STRING3_POSITION.
                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING3_POSITION);
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING3_POSITION);
                    }

                    if (propNameList["String3Size"] != null)
                    {
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdSize), String3Size, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING3_SIZE);
                    }

                    if (propNameList["String4"] != null)
                    {
                        _parameters.InsertUTF8String(String4, (uint)MediaProviderRpcVideoOutOsd.STRING4_TEXT);
                    }

                    if (propNameList["String4Alignment"] != null)
                    {
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdAlignment), String4Alignment, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING4_ALIGNMENT);
                    }

                    if (propNameList["String4Offset"] != null)
                    {
                        string[] s = String4Offset.Split(new char[] { ',' });

                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING4_OFFSET);
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING4_OFFSET);
                    }

                    if (propNameList["String4Position"] != null)
                    {
                        string[] s = String4Position.Split(new char[] { ',' });

                        int valx = (int)(decimal.Parse(s[0], CultureInfo.InvariantCulture) * 1000);
                        int valy = (int)(decimal.Parse(s[1], CultureInfo.InvariantCulture) * 1000);

                        _parameters.Insert((uint)valx, (uint)MediaProviderRpcVideoOutOsd.STRING4_POSITION);
                        // The last pair of values; Size below is the final entry that can be
                        // added.
                        _parameters.Insert((uint)valy, (uint)MediaProviderRpcVideoOutOsd.STRING4_POSITION);
                    }

                    if (propNameList["String4Size"] != null)
                    {
                        int val = (int)Enum.Parse(typeof(MediaProviderRpcVideoOutOsdSize), String4Size, true);

                        _parameters.Insert((uint)val, (uint)MediaProviderRpcVideoOutOsd.STRING4_SIZE);
                    }

                    // If none of the listed names matched, nothing is serialized and no native
                    // call is made. For example, a list holding only unknown names returns without
                    // doing anything.
                    if (_parameters.Count > 0)
                    {
                        IntPtr _inStream = IntPtr.Zero;
                        IntPtr _outStream = IntPtr.Zero;
                        string errMsg = string.Empty;

                        // Built from default board and CPU values; only its BoardId and CpuId are
                        // used, as the first two arguments of the native call.
                        BoardInfoBoardCpuInfo _configModulesCpu = new BoardInfoBoardCpuInfo(default(BoardInfoBoard), default(BoardInfoCpu));

                        // Allocates an unmanaged stream that must be released below once the call
                        // has finished.
                        _parameters.SerializeToUnmanaged(out _inStream);

                        // Targets the referenced output's BoardInput and the zero-based text
                        // instance. Only a nonzero return causes the reply stream to be read; a
                        // zero return skips straight to releasing the streams.
                        if (OutputLibWrap.VideoOutputManagerConfigureOutputText(_configModulesCpu.BoardId, _configModulesCpu.CpuId, ReferencedVideoOutput.BoardInput, Instance - 1, _inStream, ref _outStream) != 0)
                        {
                            VariantList _outParameters = new VariantList();

                            // The reply is decoded into a separate list. Its entry at index 0 is
                            // never reported, and only the number of entries decides which error
                            // message is built.
                            _outParameters.DeserializeFromUnmanaged(_outStream);

                            // A reply with exactly one entry has no per-parameter results, so only
                            // a general parse error is reported. A reply with no entries leaves
                            // errMsg empty, so a nonzero return with an empty reply raises no
                            // exception.
                            if (1 == _outParameters.Count)
                            {
                                errMsg += string.Format("VideoOutputManagerConfigureOutputText: Error in parsing data");
                            }
                            else if (_outParameters.Count > 1)
                            {
                                StringBuilder _error = new StringBuilder();

                                _error.AppendLine(string.Format("Error on Parameters for Osd {0} on output{1} :", this.Instance.ToString(), ReferencedVideoOutput.BoardInput.ToString()));

                                // Starts at 1 so that the first entry is skipped. For a reply of
                                // three entries, indexes 1 and 2 each add one tab-indented line
                                // with the identifier name and its Result code.
                                for (int i = 1; i < _outParameters.Count; i++)
                                {
                                    Variant v = _outParameters[i];
                                    // Enum ToString gives the member name, or the plain number if
                                    // the identifier matches no MediaProviderRpcVideoOutOsd
                                    // member.
                                    string s = ((MediaProviderRpcVideoOutOsd)v.Identifier).ToString();

                                    _error.AppendLine(string.Format("\t{0} Code {1}", s, v.Result.ToString()));
                                }

                                errMsg += _error.ToString();
                            }
                        }

                        // Both streams are released before the exception below is thrown, so the
                        // error path does not leave them allocated.
                        if (_inStream != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(_inStream);
                            // Reset after release so the pointer is not used again.
                            _inStream = IntPtr.Zero;
                        }

                        if (_outStream != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(_outStream);
                            _outStream = IntPtr.Zero;
                        }

                        // All parameter errors from one call are joined into a single exception
                        // message.
                        if (errMsg != string.Empty)
                        {
                            throw new InvalidRangeException(errMsg);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the local counter and then the exception itself, before rethrowing.
                m_Logger.Log(TraceModule.DebugModuleSignal, TraceLevel.High, "tmp {0}", tmp);
                m_Logger.Log(TraceModule.DebugModuleSignal, e);
                // Rethrows with a bare throw, so callers receive the original exception with its
                // stack trace.
                throw;
            }
        }

        /// <summary>
        /// Resolves the output on first access and caches it in m_VideoOutput. If the service is
        /// missing or returns null, nothing is cached and the lookup is tried again on the next
        /// access.
        /// </summary>
        public IVideoOutput ReferencedVideoOutput
        {
            get
            {
                if (m_VideoOutput == null)
                {
                    VideoOutputManagerService videoOutService = (VideoOutputManagerService)ServiceManager.GetInstance().GetService("VideoOutputManagerService");
                    if (videoOutService != null)
                    {
                        m_VideoOutput = videoOutService.GetVideoOutput(this.VideoOutputUniqueId);
                    }
                }
                // Can return null; ToString and SetConfigToDestination both dereference the result
                // without checking it.
                return m_VideoOutput;
            }
        }

        /// <summary>
        /// Does the same lookup as ReferencedVideoOutput but without caching. It is static so that
        /// the constructor can call it before the instance exists.
        /// </summary>
        public static IVideoOutput sReferencedVideoOutput(int OutputUId)
        {
            IVideoOutput videoOutput = null;
            VideoOutputManagerService videoOutService = (VideoOutputManagerService)ServiceManager.GetInstance().GetService("VideoOutputManagerService");
            if (videoOutService != null)
            {
                videoOutput = videoOutService.GetVideoOutput(OutputUId);
            }

            return videoOutput;
        }

        /// <summary>
        /// Produces names like "videooutput_3.osd_2", using the output's VideoOutputId. This can
        /// differ from the base name built in the constructor, which uses the output's own
        /// ToString().
        /// </summary>
        public override string ToString()
        {
            return string.Format("videooutput_{0}.osd_{1}", this.ReferencedVideoOutput.VideoOutputId, this.Instance);
        }
    }
}
