/*
 * Turns a GetProfilesResponse object graph into XML through the XmlSerializationWriter base class,
 * walking down from the response to each media profile, its configuration set and every nested
 * configuration type. The public entry method starts the document and passes the root to a chain
 * of private writers, one per class. Each writer checks for null, requires the expected runtime
 * type, opens its element, writes its attributes and then its child elements in a fixed order, and
 * closes the element. Small helper methods turn enum members into their literal names and throw on
 * any value outside their switch. All writers share the base class's output writer, so elements
 * come out depth first, exactly in call order.
 */
namespace Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse
{
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Globalization;

    /// <summary>
    /// Declares no fields of its own. All output and namespace bookkeeping live in the state
    /// inherited from XmlSerializationWriter, so that writer must be in place before the entry
    /// method is called.
    /// </summary>
    public class XmlSerializationWriterGetProfilesResponse : System.Xml.Serialization.XmlSerializationWriter
    {

        /// <summary>
        /// Public entry point; takes the response as object. It begins the document first, and for
        /// null it writes a lone empty GetProfilesResponse element in the media WSDL namespace and
        /// returns, so the output still has a root element. Otherwise the object is cast to
        /// GetProfilesResponse. An unrelated object fails that cast with InvalidCastException
        /// before any element is opened, while a subclass instance passes the cast and is rejected
        /// later by the exact-type check in the element writer.
        /// </summary>
        public void Write86_GetProfilesResponse(object o)
        {
            // Comes before the null check so that both the empty-tag path and the full path
            // produce a document start before their root element.
            this.WriteStartDocument();
            if (o == null)
            {
                this.WriteEmptyTag("GetProfilesResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            this.TopLevelElement();
            // needType false makes the root's runtime type match GetProfilesResponse exactly and
            // suppresses xsi:type. isNullable false changes nothing here because null was already
            // handled above.
            this.Write85_GetProfilesResponse("GetProfilesResponse", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.GetProfilesResponse)(o)), false, false);
        }

        /// <summary>
        /// Writes one response element named n in namespace ns. Every object writer below follows
        /// the same outline. A null object gives an xsi:nil element only when isNullable is true,
        /// and otherwise gives nothing at all. When needType is false, the runtime type must equal
        /// the declared type exactly, so a derived instance throws instead of being written as its
        /// base. When needType is true, an xsi:type attribute follows the start tag. Because every
        /// nested call in this class passes isNullable false, null members disappear from the
        /// output instead of appearing as nil elements.
        /// </summary>
        private void Write85_GetProfilesResponse(string n, string ns, Ion.Services.Web.OnVif.Media2.GetProfilesResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                // This is an equality comparison on Type, not an is-check, so an instance of any
                // subclass of GetProfilesResponse reaches the throw below.
                if (!(t == typeof(Ion.Services.Web.OnVif.Media2.GetProfilesResponse)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            // The start tag has to exist before the optional xsi:type attribute, or any other
            // attribute, can be attached to it.
            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            }
            // Profiles is written as a flat repeated element with no wrapper. For example, three
            // profiles give three sibling Profiles elements directly inside the response. A null
            // or empty array gives none, and the response element is then empty.
            Ion.Services.Web.OnVif.Media2.Common.MediaProfile[] profiles = ((Ion.Services.Web.OnVif.Media2.Common.MediaProfile[])(o.Profiles));
            if (((Ion.Services.Web.OnVif.Media2.Common.MediaProfile[])(profiles)) != null)
            {
                for (int ia = 0; ia < profiles.Length; ia++)
                {
                    // A null entry in the array writes nothing, because isNullable is false, so
                    // the output count can be smaller than profiles.Length.
                    this.Write84_MediaProfile("Profiles", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.Common.MediaProfile)(profiles[ia])), false, false);
                }
            }
            // Must pair with the WriteStartElement above. Any exception thrown by a nested writer
            // in between leaves this element unclosed in the partial output.
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one profile. First come the token attribute, the optional fixed flag and any
        /// extra attributes carried on the object; then the Name element and the Configurations
        /// set. Attributes must come before child elements, because an XML writer cannot add
        /// attributes to an element after its content has started, so these two groups cannot be
        /// swapped.
        /// </summary>
        private void Write84_MediaProfile(string n, string ns, MediaProfile o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Media2.Common.MediaProfile)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("MediaProfile", "http://www.onvif.org/ver20/media/wsdl");
            }
            // When token is null, no attribute is written at all rather than an empty one.
            this.WriteAttribute("token", "", o.token);
            // fixed is a value type, so fixedSpecified controls whether it appears. When the flag
            // is false the attribute is omitted whatever fixed holds; when it is true, XmlConvert
            // writes the bool as lowercase true or false.
            if (o.fixedSpecified)
            {
                this.WriteAttribute("fixed", "", System.Xml.XmlConvert.ToString(o.@fixed));
            }
            // Extra attributes stored on the object are copied after the named ones. A null array
            // adds none.
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // At this level Name uses the media WSDL namespace, while the nested configuration
            // writers use the shared ver10 schema namespace for their own Name elements.
            this.WriteElementString("Name", "http://www.onvif.org/ver20/media/wsdl", o.Name);
            // A null Configurations property omits the whole element, so the profile then carries
            // only its token, its attributes and Name.
            this.Write83_ConfigurationSet("Configurations", "http://www.onvif.org/ver20/media/wsdl", o.Configurations, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the configuration set. It writes extra attributes, then up to nine typed
        /// configuration children in one fixed sequence, then any extra elements. Each child whose
        /// property is null is left out. For example, a profile with only video source and video
        /// encoder set yields just VideoSource followed by VideoEncoder. The child element names
        /// are placed in the media WSDL namespace, even though the called writers put the
        /// children's content in the ver10 schema namespace.
        /// </summary>
        private void Write83_ConfigurationSet(string n, string ns, ConfigurationSet o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Media2.Common.ConfigurationSet)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("ConfigurationSet", "http://www.onvif.org/ver20/media/wsdl");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // The order of these nine calls is the element order in the output; moving a call
            // moves that child element in the document.
            this.Write82_VideoSourceConfiguration("VideoSource", "http://www.onvif.org/ver20/media/wsdl", o.VideoSource, false, false);
            this.Write66_AudioSourceConfiguration("AudioSource", "http://www.onvif.org/ver20/media/wsdl", o.AudioSource, false, false);
            this.Write69_VideoEncoder2Configuration("VideoEncoder", "http://www.onvif.org/ver20/media/wsdl", o.VideoEncoder, false, false);
            this.Write63_AudioEncoder2Configuration("AudioEncoder", "http://www.onvif.org/ver20/media/wsdl", o.AudioEncoder, false, false);
            this.Write29_VideoAnalyticsConfiguration("Analytics", "http://www.onvif.org/ver20/media/wsdl", o.Analytics, false, false);
            this.Write52_PTZConfiguration("PTZ", "http://www.onvif.org/ver20/media/wsdl", o.PTZ, false, false);
            this.Write62_MetadataConfiguration("Metadata", "http://www.onvif.org/ver20/media/wsdl", o.Metadata, false, false);
            this.Write54_AudioOutputConfiguration("AudioOutput", "http://www.onvif.org/ver20/media/wsdl", o.AudioOutput, false, false);
            this.Write53_AudioDecoderConfiguration("AudioDecoder", "http://www.onvif.org/ver20/media/wsdl", o.AudioDecoder, false, false);
            // Extra XmlElement children are written after all nine typed children.
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    // The stored node is written as it is, with its own name and namespace. With
                    // an empty name argument no name match is required, and isNullable false means
                    // a null entry adds nothing.
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an audio decoder configuration: the token attribute, extra attributes, then Name,
        /// UseCount and extra elements. UseCount has no Specified flag guarding it, so it is always
        /// emitted, even when left at its default.
        /// </summary>
        private void Write53_AudioDecoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("AudioDecoderConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            // The raw variant writes the text without escaping. The value is XmlConvert numeric
            // text such as 3, which contains no markup characters.
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an audio output configuration. After the common token, extra attributes, Name and
        /// UseCount come OutputToken, SendPrimacy and OutputLevel, then extra elements. The two
        /// string children are dropped when null, while OutputLevel is always written because it is
        /// a converted value rather than a nullable reference.
        /// </summary>
        private void Write54_AudioOutputConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioOutputConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.AudioOutputConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("AudioOutputConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            // OutputToken and SendPrimacy are plain strings, written escaped and skipped when
            // null.
            this.WriteElementString("OutputToken", "http://www.onvif.org/ver10/schema", o.OutputToken);
            this.WriteElementString("SendPrimacy", "http://www.onvif.org/ver10/schema", o.SendPrimacy);
            // OutputLevel is always present in the output; it has no flag that could suppress it.
            this.WriteElementStringRaw("OutputLevel", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.OutputLevel));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a metadata configuration, the longest sequence in this class. It writes token and
        /// CompressionType attributes, extra attributes, then Name, UseCount, PTZStatus, Events, an
        /// optional Analytics value, Multicast and SessionTimeout. Unlike most writers here, the
        /// extra elements come before the two trailing children, AnalyticsEngineConfiguration and
        /// Extension. Any change to this order changes the child sequence of every Metadata
        /// element.
        /// </summary>
        private void Write62_MetadataConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("MetadataConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            // A null CompressionType writes no attribute, in the same way as a null token.
            this.WriteAttribute("CompressionType", "", o.CompressionType);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            // PTZStatus and Events are nested objects; each is left out when its property is null.
            this.Write56_PTZFilter("PTZStatus", "http://www.onvif.org/ver10/schema", o.PTZStatus, false, false);
            this.Write60_EventSubscription("Events", "http://www.onvif.org/ver10/schema", o.Events, false, false);
            // Analytics is a value member paired with AnalyticsSpecified. It appears only when the
            // flag is true, written in XmlConvert's culture-independent form.
            if (o.AnalyticsSpecified)
            {
                this.WriteElementStringRaw("Analytics", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Analytics));
            }
            // Multicast uses the same writer as the encoder configurations, so its layout is
            // identical wherever it appears.
            this.Write4_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", o.Multicast, false, false);
            // SessionTimeout is held as a string and written as given; this writer does no
            // duration conversion or validation.
            this.WriteElementString("SessionTimeout", "http://www.onvif.org/ver10/schema", o.SessionTimeout);
            // These extra elements are written in the middle of the sequence, after SessionTimeout
            // and before AnalyticsEngineConfiguration.
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            // The same analytics engine writer is also called from the video analytics
            // configuration, so a change there affects both places.
            this.Write26_AnalyticsEngineConfiguration("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", o.AnalyticsEngineConfiguration, false, false);
            this.Write61_MetadataConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a metadata extension element whose only content is its extra elements. A non-null
        /// extension with a null or empty Any array still produces an empty Extension element,
        /// because only a null object suppresses it.
        /// </summary>
        private void Write61_MetadataConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("MetadataConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an analytics engine configuration: extra attributes, then one AnalyticsModule
        /// element per Config in the array, then the optional Extension. Each module goes through
        /// the Config writer under the element name AnalyticsModule. The rule engine writer uses
        /// the same Config writer under the element name Rule.
        /// </summary>
        private void Write26_AnalyticsEngineConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // Modules are written flat and in array order; a null array gives no AnalyticsModule
            // elements, and null entries are skipped.
            Ion.Services.Web.OnVif.Common.Config[] modules = ((Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if (((Ion.Services.Web.OnVif.Common.Config[])(modules)) != null)
            {
                for (int ia = 0; ia < modules.Length; ia++)
                {
                    this.Write9_Config("AnalyticsModule", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Config)(modules[ia])), false, false);
                }
            }

            // The extension is written after every module, so it is always the last child of this
            // element.
            this.Write25_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the analytics engine extension, which holds only extra elements. It takes the odd
        /// name Write25_Item but serves only AnalyticsEngineConfigurationExtension.
        /// </summary>
        private void Write25_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("AnalyticsEngineConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one Config element: Name and Type attributes, then the Parameters item list. It
        /// carries no extra attributes and no extra elements.
        /// </summary>
        private void Write9_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.Config)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("Config", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("Name", "", o.Name);
            // FromXmlQualifiedName turns the qualified name into prefix:local text and may need to
            // declare a namespace prefix on the current element. That is only possible while
            // attributes can still be added, so this call comes before the Parameters child.
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.Type));
            // Parameters is written under its own element; a null list omits it and leaves Config
            // with attributes only.
            this.Write8_ItemList("Parameters", "http://www.onvif.org/ver10/schema", o.Parameters, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an item list: extra attributes, every SimpleItem, then every ElementItem, then
        /// the optional Extension. Because the two kinds come from separate arrays, all SimpleItem
        /// elements always come before any ElementItem in the output. For example, two simple items
        /// and one element item give SimpleItem, SimpleItem, ElementItem.
        /// </summary>
        private void Write8_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.ItemList)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("ItemList", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // A null SimpleItem array gives no SimpleItem elements; null entries in it are
            // skipped.
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] simpleItems = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if (((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(simpleItems)) != null)
            {
                for (int ia = 0; ia < simpleItems.Length; ia++)
                {
                    this.Write5_ItemListSimpleItem("SimpleItem", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(simpleItems[ia])), false, false);
                }
            }

            // This loop reuses the name ia, which is fine because the previous loop's variable is
            // out of scope here.
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] elementItems = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if (((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(elementItems)) != null)
            {
                for (int ia = 0; ia < elementItems.Length; ia++)
                {
                    this.Write6_ItemListElementItem("ElementItem", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListElementItem)(elementItems[ia])), false, false);
                }
            }

            // The extension comes last, after both item arrays.
            this.Write7_ItemListExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an item list extension containing only extra elements; a non-null but empty
        /// extension still appears as an empty element.
        /// </summary>
        private void Write7_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.ItemListExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("ItemListExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one ElementItem: a Name attribute followed by a single arbitrary XML node as its
        /// content. The xsi:type call passes a null type name, because this item has no named
        /// schema type of its own.
        /// </summary>
        private void Write6_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("Name", "", o.Name);
            // Any is a single node here, not an array. With isNullable false, a null node adds no
            // content and leaves an empty ElementItem carrying only its Name attribute.
            this.WriteElementLiteral(((System.Xml.XmlNode)(o.Any)), "", null, false, true);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one SimpleItem as an element with Name and Value attributes and no content. A
        /// null Value writes no Value attribute at all, so an absent value and an empty string stay
        /// distinguishable in the output.
        /// </summary>
        private void Write5_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("Name", "", o.Name);
            this.WriteAttribute("Value", "", o.Value);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a multicast configuration: extra attributes, the Address element, then Port, TTL
        /// and AutoStart, then extra elements. Port, TTL and AutoStart have no Specified flags, so
        /// they are always written, even when left at their defaults. The metadata, audio encoder
        /// and video encoder writers all share this method.
        /// </summary>
        private void Write4_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // Address is a nested object; when it is null, Port directly follows the start tag.
            this.Write3_IPAddress("Address", "http://www.onvif.org/ver10/schema", o.Address, false, false);
            this.WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Port));
            // TTL goes through XmlConvert, so it is written in culture-independent form, for
            // example 1 stays 1 under any thread culture.
            this.WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.TTL));
            this.WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.AutoStart));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an IP address as the Type element, then IPv4Address and IPv6Address. Type goes
        /// through the enum helper and is always written. The two address strings are each omitted
        /// when null, so an IPv4 address normally yields Type and IPv4Address only. There are no
        /// extra attributes or elements.
        /// </summary>
        private void Write3_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.IPAddress)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            }
            // The enum helper runs before the element is written, so an undefined Type value
            // throws here and leaves the surrounding elements unclosed.
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write2_IPType(o.Type));
            this.WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", o.IPv4Address);
            this.WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", o.IPv6Address);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Maps an IPType member to its literal name, IPv4 or IPv6. Any other numeric value, for
        /// example a cast 5, throws through CreateInvalidEnumValueException with the number written
        /// in invariant culture and the enum's full name.
        /// </summary>
        private string Write2_IPType(Ion.Services.Web.OnVif.Common.IPType v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }

        /// <summary>
        /// Writes an event subscription: extra attributes, the Filter, the SubscriptionPolicy, then
        /// extra elements. Filter is the one place in this class where a derived type is accepted;
        /// the filter writer chooses between the base and derived writers.
        /// </summary>
        private void Write60_EventSubscription(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.EventSubscription)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("EventSubscription", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // The filter writer receives needType false; if the runtime object is an EventFilter,
            // that writer redirects to the EventFilter writer itself.
            this.Write58_FilterType("Filter", "http://www.onvif.org/ver10/schema", o.Filter, false, false);
            this.Write59_Item("SubscriptionPolicy", "http://www.onvif.org/ver10/schema", o.SubscriptionPolicy, false, false);
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the subscription policy element, whose content is only extra elements. The
        /// xsi:type call uses a null type name, as for the other anonymous item types.
        /// </summary>
        private void Write59_Item(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a FilterType, or hands off to the EventFilter writer. With needType false, an
        /// exact FilterType falls through to the generic body below. An EventFilter is delegated
        /// with needType true, so its element keeps the name n but gains an xsi:type, and a reader
        /// can rebuild the derived type. Any other type throws. The base type's xsi:type uses the
        /// notification namespace, not an ONVIF one.
        /// </summary>
        private void Write58_FilterType(string n, string ns, Ion.Services.Web.OnVif.Common.FilterType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                // The empty branch is deliberate: an exact FilterType needs no redirection and
                // continues to the start tag below.
                if (t == typeof(Ion.Services.Web.OnVif.Common.FilterType))
                {
                }
                else
                {
                    if (t == typeof(Ion.Services.Web.OnVif.Common.EventFilter))
                    {
                        // isNullable is passed through unchanged. needType true skips the
                        // EventFilter writer's own exact-type check and makes it write xsi:type.
                        this.Write57_EventFilter(n, ns, ((Ion.Services.Web.OnVif.Common.EventFilter)(o)), isNullable, true);
                        // The return stops this method from writing a second element for the same
                        // object.
                        return;
                    }
                    else
                    {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("FilterType", "http://docs.oasis-open.org/wsn/b-2");
            }
            // The base filter writes only its extra elements; it has no attribute loop, unlike
            // EventFilter.
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an EventFilter element: an optional xsi:type, extra attributes, then extra
        /// elements. When reached from the FilterType writer, needType is true, so the type check
        /// is skipped and xsi:type names EventFilter in the ver10 schema namespace.
        /// </summary>
        private void Write57_EventFilter(string n, string ns, Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.EventFilter)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                // xsi:type is written right after the start tag, before any of the extra
                // attributes copied below.
                this.WriteXsiType("EventFilter", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a PTZ filter with two child values, Status and Position. Both are always written
        /// through XmlConvert, since there are no Specified flags. Extra attributes come first;
        /// there are no extra elements.
        /// </summary>
        private void Write56_PTZFilter(string n, string ns, Ion.Services.Web.OnVif.Common.PTZFilter o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PTZFilter)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PTZFilter", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementStringRaw("Status", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Status));
            this.WriteElementStringRaw("Position", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Position));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a PTZ configuration. It writes the token, three optional ramp attributes and
        /// extra attributes, then Name, UseCount, NodeToken, six default space strings,
        /// DefaultPTZSpeed, DefaultPTZTimeout, the pan/tilt and zoom limits and an Extension.
        /// String children are dropped when null and nested objects when null, so a sparse
        /// configuration gives a short element.
        /// </summary>
        private void Write52_PTZConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.PTZConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PTZConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PTZConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            // Each ramp attribute is gated by its own flag. For example, with MoveRampSpecified
            // true and MoveRamp 2 and the other two flags false, only MoveRamp="2" appears.
            if (o.MoveRampSpecified)
            {
                this.WriteAttribute("MoveRamp", "", System.Xml.XmlConvert.ToString(o.MoveRamp));
            }
            if (o.PresetRampSpecified)
            {
                this.WriteAttribute("PresetRamp", "", System.Xml.XmlConvert.ToString(o.PresetRamp));
            }
            if (o.PresetTourRampSpecified)
            {
                this.WriteAttribute("PresetTourRamp", "", System.Xml.XmlConvert.ToString(o.PresetTourRamp));
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            this.WriteElementString("NodeToken", "http://www.onvif.org/ver10/schema", o.NodeToken);
            // The six default space elements are plain strings, written escaped and each omitted
            // independently when null.
            this.WriteElementString("DefaultAbsolutePantTiltPositionSpace", "http://www.onvif.org/ver10/schema", o.DefaultAbsolutePantTiltPositionSpace);
            this.WriteElementString("DefaultAbsoluteZoomPositionSpace", "http://www.onvif.org/ver10/schema", o.DefaultAbsoluteZoomPositionSpace);
            this.WriteElementString("DefaultRelativePanTiltTranslationSpace", "http://www.onvif.org/ver10/schema", o.DefaultRelativePanTiltTranslationSpace);
            this.WriteElementString("DefaultRelativeZoomTranslationSpace", "http://www.onvif.org/ver10/schema", o.DefaultRelativeZoomTranslationSpace);
            this.WriteElementString("DefaultContinuousPanTiltVelocitySpace", "http://www.onvif.org/ver10/schema", o.DefaultContinuousPanTiltVelocitySpace);
            this.WriteElementString("DefaultContinuousZoomVelocitySpace", "http://www.onvif.org/ver10/schema", o.DefaultContinuousZoomVelocitySpace);
            // DefaultPTZSpeed is a nested object written before the DefaultPTZTimeout string;
            // their relative order is fixed by these two calls.
            this.Write38_PTZSpeed("DefaultPTZSpeed", "http://www.onvif.org/ver10/schema", o.DefaultPTZSpeed, false, false);
            // DefaultPTZTimeout is held as a string, so it is written exactly as stored.
            this.WriteElementString("DefaultPTZTimeout", "http://www.onvif.org/ver10/schema", o.DefaultPTZTimeout);
            this.Write41_PanTiltLimits("PanTiltLimits", "http://www.onvif.org/ver10/schema", o.PanTiltLimits, false, false);
            this.Write43_ZoomLimits("ZoomLimits", "http://www.onvif.org/ver10/schema", o.ZoomLimits, false, false);
            this.Write51_PTZConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the PTZ configuration extension. Its extra elements come first, followed by
        /// PTControlDirection and a second-level Extension. This places extra content ahead of the
        /// typed children, the reverse of most writers in this class.
        /// </summary>
        private void Write51_PTZConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PTZConfigurationExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PTZConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            // PTControlDirection and the nested extension are each omitted when null.
            this.Write49_PTControlDirection("PTControlDirection", "http://www.onvif.org/ver10/schema", o.PTControlDirection, false, false);
            this.Write50_PTZConfigurationExtension2("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second-level PTZ extension, which holds only extra elements.
        /// </summary>
        private void Write50_PTZConfigurationExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PTZConfigurationExtension2", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes pan/tilt control direction: extra attributes, then the EFlip, Reverse and
        /// Extension children, each omitted when null. There is no extra-element loop at this
        /// level.
        /// </summary>
        private void Write49_PTControlDirection(string n, string ns, Ion.Services.Web.OnVif.Common.PTControlDirection o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PTControlDirection)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PTControlDirection", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.Write45_EFlip("EFlip", "http://www.onvif.org/ver10/schema", o.EFlip, false, false);
            this.Write47_Reverse("Reverse", "http://www.onvif.org/ver10/schema", o.Reverse, false, false);
            this.Write48_PTControlDirectionExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the control direction extension, with extra attributes followed by extra
        /// elements.
        /// </summary>
        private void Write48_PTControlDirectionExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PTControlDirectionExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PTControlDirectionExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a Reverse element: extra attributes, the Mode element, then extra elements. Mode
        /// is an enum value, so it is always written; an undefined value makes the helper throw
        /// after the start tag has already been written.
        /// </summary>
        private void Write47_Reverse(string n, string ns, Ion.Services.Web.OnVif.Common.Reverse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.Reverse)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("Reverse", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // The helper converts the enum before WriteElementString runs, so for valid members it
            // never returns null and the Mode element is never skipped.
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write46_ReverseMode(o.Mode));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Maps ReverseMode to one of four literal names: OFF, ON, AUTO or Extended. Any other
        /// numeric value throws with that number and the enum's full name.
        /// </summary>
        private string Write46_ReverseMode(Ion.Services.Web.OnVif.Common.ReverseMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.ReverseMode.OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.ReverseMode.ON: s = @"ON"; break;
                case Ion.Services.Web.OnVif.Common.ReverseMode.AUTO: s = @"AUTO"; break;
                case Ion.Services.Web.OnVif.Common.ReverseMode.Extended: s = @"Extended"; break;
                default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.ReverseMode");
            }
            return s;
        }

        /// <summary>
        /// Writes an EFlip element with the same layout as Reverse: extra attributes, the
        /// always-present Mode element, then extra elements.
        /// </summary>
        private void Write45_EFlip(string n, string ns, Ion.Services.Web.OnVif.Common.EFlip o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.EFlip)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("EFlip", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write44_EFlipMode(o.Mode));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Maps EFlipMode to OFF, ON or Extended. Unlike ReverseMode there is no AUTO case, so a
        /// value outside these three throws.
        /// </summary>
        private string Write44_EFlipMode(Ion.Services.Web.OnVif.Common.EFlipMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.EFlipMode.OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.EFlipMode.ON: s = @"ON"; break;
                case Ion.Services.Web.OnVif.Common.EFlipMode.Extended: s = @"Extended"; break;
                default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.EFlipMode");
            }
            return s;
        }

        /// <summary>
        /// Writes zoom limits, whose only child is a one-dimensional Range; a null Range leaves an
        /// empty ZoomLimits element.
        /// </summary>
        private void Write43_ZoomLimits(string n, string ns, Ion.Services.Web.OnVif.Common.ZoomLimits o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.ZoomLimits)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("ZoomLimits", "http://www.onvif.org/ver10/schema");
            }
            this.Write42_Space1DDescription("Range", "http://www.onvif.org/ver10/schema", o.Range, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a one-dimensional space description: the URI string, omitted when null, then the
        /// XRange float range.
        /// </summary>
        private void Write42_Space1DDescription(string n, string ns, Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.Space1DDescription)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("Space1DDescription", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("URI", "http://www.onvif.org/ver10/schema", o.URI);
            this.Write39_FloatRange("XRange", "http://www.onvif.org/ver10/schema", o.XRange, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a range as Min then Max, always both, through XmlConvert. For example, Min -1 and
        /// Max 1 give -1 and 1. For floating values, XmlConvert writes infinity as INF and NaN as
        /// NaN. Nothing here checks that Min is not greater than Max.
        /// </summary>
        private void Write39_FloatRange(string n, string ns, Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.FloatRange)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("FloatRange", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Min));
            this.WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Max));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes pan/tilt limits, whose only child is a two-dimensional Range.
        /// </summary>
        private void Write41_PanTiltLimits(string n, string ns, Ion.Services.Web.OnVif.Common.PanTiltLimits o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PanTiltLimits)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PanTiltLimits", "http://www.onvif.org/ver10/schema");
            }
            this.Write40_Space2DDescription("Range", "http://www.onvif.org/ver10/schema", o.Range, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a two-dimensional space description: the URI, then XRange and YRange, both
        /// produced by the shared range writer.
        /// </summary>
        private void Write40_Space2DDescription(string n, string ns, Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.Space2DDescription)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("Space2DDescription", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("URI", "http://www.onvif.org/ver10/schema", o.URI);
            this.Write39_FloatRange("XRange", "http://www.onvif.org/ver10/schema", o.XRange, false, false);
            this.Write39_FloatRange("YRange", "http://www.onvif.org/ver10/schema", o.YRange, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a PTZ speed as a PanTilt vector followed by a Zoom vector, each omitted when
        /// null.
        /// </summary>
        private void Write38_PTZSpeed(string n, string ns, Ion.Services.Web.OnVif.Common.PTZSpeed o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.PTZSpeed)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("PTZSpeed", "http://www.onvif.org/ver10/schema");
            }
            this.Write36_Vector2D("PanTilt", "http://www.onvif.org/ver10/schema", o.PanTilt, false, false);
            this.Write37_Vector1D("Zoom", "http://www.onvif.org/ver10/schema", o.Zoom, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a one-dimensional vector as attributes only: x is always written, while space is
        /// written only when not null.
        /// </summary>
        private void Write37_Vector1D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.Vector1D)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("Vector1D", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(o.x));
            this.WriteAttribute("space", "", o.space);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a two-dimensional vector as attributes only. x and y are always written, for
        /// example x="0.5" y="-0.25", and space is omitted when null. The element has no content.
        /// </summary>
        private void Write36_Vector2D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.Vector2D)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("Vector2D", "http://www.onvif.org/ver10/schema");
            }

            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(o.x));
            this.WriteAttribute("y", "", System.Xml.XmlConvert.ToString(o.y));
            this.WriteAttribute("space", "", o.space);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a video analytics configuration: token, extra attributes, Name, UseCount, the
        /// analytics engine and rule engine configurations, then extra elements last. The analytics
        /// engine part shares its writer with the metadata configuration.
        /// </summary>
        private void Write29_VideoAnalyticsConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("VideoAnalyticsConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            this.Write26_AnalyticsEngineConfiguration("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", o.AnalyticsEngineConfiguration, false, false);
            this.Write28_RuleEngineConfiguration("RuleEngineConfiguration", "http://www.onvif.org/ver10/schema", o.RuleEngineConfiguration, false, false);
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a rule engine configuration: extra attributes, one Rule element per Config
        /// through the shared Config writer, then the optional Extension.
        /// </summary>
        private void Write28_RuleEngineConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.RuleEngineConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.RuleEngineConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("RuleEngineConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            // Rules are written flat in array order; a null array gives none, and null entries are
            // skipped.
            Ion.Services.Web.OnVif.Common.Config[] rules = ((Ion.Services.Web.OnVif.Common.Config[])(o.Rule));
            if (((Ion.Services.Web.OnVif.Common.Config[])(rules)) != null)
            {
                for (int ia = 0; ia < rules.Length; ia++)
                {
                    this.Write9_Config("Rule", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Config)(rules[ia])), false, false);
                }
            }

            this.Write27_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the rule engine extension, which contains only extra elements.
        /// </summary>
        private void Write27_Item(string n, string ns, Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("RuleEngineConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an audio encoder configuration: token and extra attributes, then Name, UseCount,
        /// Encoding, Multicast, Bitrate, SampleRate and extra elements. Bitrate and SampleRate are
        /// always written, while Encoding is dropped when null.
        /// </summary>
        private void Write63_AudioEncoder2Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("AudioEncoder2Configuration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            this.WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", o.Encoding);
            // The shared multicast writer puts its children in the ver10 schema namespace, the
            // same as the encoder's own children.
            this.Write4_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", o.Multicast, false, false);
            this.WriteElementStringRaw("Bitrate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Bitrate));
            this.WriteElementStringRaw("SampleRate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.SampleRate));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a video encoder configuration. Its attributes are token, an optional GovLength
        /// and Profile, followed by extra attributes. Its children are Name, UseCount, Encoding,
        /// Resolution, RateControl, Multicast and Quality, then extra elements. Quality is always
        /// written, while the three nested objects are each omitted when null.
        /// </summary>
        private void Write69_VideoEncoder2Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("VideoEncoder2Configuration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            // GovLength appears only when GovLengthSpecified is true. With the flag false, even a
            // non-default GovLength value is not written.
            if (o.GovLengthSpecified)
            {
                this.WriteAttribute("GovLength", "", System.Xml.XmlConvert.ToString(o.GovLength));
            }
            // Profile is a string attribute, so it needs no flag and is dropped when null.
            this.WriteAttribute("Profile", "", o.Profile);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            this.WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", o.Encoding);
            this.Write67_VideoResolution2("Resolution", "http://www.onvif.org/ver10/schema", o.Resolution, false, false);
            this.Write68_VideoRateControl2("RateControl", "http://www.onvif.org/ver10/schema", o.RateControl, false, false);
            this.Write4_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", o.Multicast, false, false);
            this.WriteElementStringRaw("Quality", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Quality));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes rate control: an optional ConstantBitRate attribute, extra attributes, then
        /// FrameRateLimit and BitrateLimit, which are always written, then extra elements.
        /// </summary>
        private void Write68_VideoRateControl2(string n, string ns, Ion.Services.Web.OnVif.Common.VideoRateControl2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.VideoRateControl2)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("VideoRateControl2", "http://www.onvif.org/ver10/schema");
            }
            // ConstantBitRate is controlled by its Specified flag, not by its value, so a stored
            // value is ignored while the flag is false.
            if (o.ConstantBitRateSpecified)
            {
                this.WriteAttribute("ConstantBitRate", "", System.Xml.XmlConvert.ToString(o.ConstantBitRate));
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementStringRaw("FrameRateLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.FrameRateLimit));
            this.WriteElementStringRaw("BitrateLimit", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.BitrateLimit));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a resolution as Width then Height, both always present, for example 1920 and
        /// 1080. Extra attributes come before them and extra elements after.
        /// </summary>
        private void Write67_VideoResolution2(string n, string ns, Ion.Services.Web.OnVif.Common.VideoResolution2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.VideoResolution2)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("VideoResolution2", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementStringRaw("Width", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Width));
            this.WriteElementStringRaw("Height", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Height));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an audio source configuration: token, extra attributes, Name, UseCount,
        /// SourceToken, then extra elements.
        /// </summary>
        private void Write66_AudioSourceConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("AudioSourceConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            this.WriteElementString("SourceToken", "http://www.onvif.org/ver10/schema", o.SourceToken);
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }

            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a video source configuration: token, extra attributes, Name, UseCount,
        /// SourceToken, the Bounds rectangle, extra elements, and finally the Extension. The
        /// extension is written after the extra elements, so it is the last child whenever it is
        /// present.
        /// </summary>
        private void Write82_VideoSourceConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("VideoSourceConfiguration", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("token", "", o.token);
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            this.WriteElementString("SourceToken", "http://www.onvif.org/ver10/schema", o.SourceToken);
            // Bounds is a nested rectangle; when it is null, the extra elements follow SourceToken
            // directly.
            this.Write71_IntRectangle("Bounds", "http://www.onvif.org/ver10/schema", o.Bounds, false, false);
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.Write81_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first-level video source extension: the Rotate child, then a second-level
        /// Extension. There are no extra attributes or extra elements at this level.
        /// </summary>
        private void Write81_Item(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("VideoSourceConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            this.Write74_Rotate("Rotate", "http://www.onvif.org/ver10/schema", o.Rotate, false, false);
            this.Write80_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second-level video source extension: every LensDescription, then
        /// SceneOrientation, then extra elements.
        /// </summary>
        private void Write80_Item(string n, string ns, Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("VideoSourceConfigurationExtension2", "http://www.onvif.org/ver10/schema");
            }
            // Lens descriptions are written flat in array order; a null array gives none, and null
            // entries are skipped.
            Ion.Services.Web.OnVif.Common.LensDescription[] lensDescriptions = ((Ion.Services.Web.OnVif.Common.LensDescription[])(o.LensDescription));
            if (((Ion.Services.Web.OnVif.Common.LensDescription[])(lensDescriptions)) != null)
            {
                for (int ia = 0; ia < lensDescriptions.Length; ia++)
                {
                    this.Write77_LensDescription("LensDescription", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.LensDescription)(lensDescriptions[ia])), false, false);
                }
            }

            this.Write79_SceneOrientation("SceneOrientation", "http://www.onvif.org/ver10/schema", o.SceneOrientation, false, false);
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes scene orientation as a Mode element, always present because it goes through the
        /// enum helper, followed by the Orientation string, which is omitted when null.
        /// </summary>
        private void Write79_SceneOrientation(string n, string ns, Ion.Services.Web.OnVif.Common.SceneOrientation o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.SceneOrientation)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("SceneOrientation", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write78_SceneOrientationMode(o.Mode));
            this.WriteElementString("Orientation", "http://www.onvif.org/ver10/schema", o.Orientation);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Maps SceneOrientationMode to MANUAL or AUTO; any other value throws with its number and
        /// the enum's full name.
        /// </summary>
        private string Write78_SceneOrientationMode(Ion.Services.Web.OnVif.Common.SceneOrientationMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.SceneOrientationMode.MANUAL: s = @"MANUAL"; break;
                case Ion.Services.Web.OnVif.Common.SceneOrientationMode.AUTO: s = @"AUTO"; break;
                default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.SceneOrientationMode");
            }
            return s;
        }

        /// <summary>
        /// Writes a lens description. The attributes are an optional FocalLength and extra
        /// attributes. The children are Offset, every Projection, XFactor (always written) and
        /// extra elements. The projection loop uses ib rather than ia, and either name would work
        /// since the earlier loop variable is out of scope.
        /// </summary>
        private void Write77_LensDescription(string n, string ns, Ion.Services.Web.OnVif.Common.LensDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.LensDescription)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("LensDescription", "http://www.onvif.org/ver10/schema");
            }
            // FocalLength is included only when its flag is set. With the flag false the attribute
            // is missing, which is different from a FocalLength of 0.
            if (o.FocalLengthSpecified)
            {
                this.WriteAttribute("FocalLength", "", System.Xml.XmlConvert.ToString(o.FocalLength));
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.Write75_LensOffset("Offset", "http://www.onvif.org/ver10/schema", o.Offset, false, false);
            // Projections are written flat in array order; a null array yields no Projection
            // elements between Offset and XFactor.
            Ion.Services.Web.OnVif.Common.LensProjection[] projections = ((Ion.Services.Web.OnVif.Common.LensProjection[])(o.Projection));
            if (((Ion.Services.Web.OnVif.Common.LensProjection[])(projections)) != null)
            {
                for (int ib = 0; ib < projections.Length; ib++)
                {
                    this.Write76_LensProjection("Projection", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.LensProjection)(projections[ib])), false, false);
                }
            }

            this.WriteElementStringRaw("XFactor", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.XFactor));
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one lens projection: Angle and Radius, always written, then Transmittance only
        /// when TransmittanceSpecified is true, then extra elements.
        /// </summary>
        private void Write76_LensProjection(string n, string ns, Ion.Services.Web.OnVif.Common.LensProjection o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.LensProjection)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("LensProjection", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementStringRaw("Angle", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Angle));
            this.WriteElementStringRaw("Radius", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Radius));
            if (o.TransmittanceSpecified)
            {
                this.WriteElementStringRaw("Transmittance", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Transmittance));
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a lens offset as attributes only, with no child content. x and y are controlled
        /// by separate flags. For example, xSpecified true with x 0.1 and ySpecified false gives an
        /// Offset element with only x="0.1".
        /// </summary>
        private void Write75_LensOffset(string n, string ns, Ion.Services.Web.OnVif.Common.LensOffset o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.LensOffset)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("LensOffset", "http://www.onvif.org/ver10/schema");
            }
            if (o.xSpecified)
            {
                this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(o.x));
            }
            if (o.ySpecified)
            {
                this.WriteAttribute("y", "", System.Xml.XmlConvert.ToString(o.y));
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a Rotate element: extra attributes, the Mode element (always written through the
        /// enum helper), an optional Degree, then the Extension.
        /// </summary>
        private void Write74_Rotate(string n, string ns, Ion.Services.Web.OnVif.Common.Rotate o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.Rotate)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("Rotate", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrs1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (((System.Xml.XmlAttribute[])(anyAttrs1)) != null)
            {
                for (int ia = 0; ia < anyAttrs1.Length; ia++)
                {
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(anyAttrs1[ia]));
                    this.WriteXmlAttribute(anyAttr1, o);
                }
            }

            this.WriteElementString("Mode", "http://www.onvif.org/ver10/schema", this.Write72_RotateMode(o.Mode));
            // Degree appears only when DegreeSpecified is true. It is independent of Mode, so a
            // Mode of ON may still come without a Degree.
            if (o.DegreeSpecified)
            {
                this.WriteElementStringRaw("Degree", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Degree));
            }
            this.Write73_RotateExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the rotate extension, which contains only extra elements.
        /// </summary>
        private void Write73_RotateExtension(string n, string ns, Ion.Services.Web.OnVif.Common.RotateExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.RotateExtension)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("RotateExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyElements = ((System.Xml.XmlElement[])(o.Any));
            if (((System.Xml.XmlElement[])(anyElements)) != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(anyElements[i])), "", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Maps RotateMode to OFF, ON or AUTO; any other value throws with its number and the
        /// enum's full name.
        /// </summary>
        private string Write72_RotateMode(Ion.Services.Web.OnVif.Common.RotateMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.RotateMode.OFF: s = @"OFF"; break;
                case Ion.Services.Web.OnVif.Common.RotateMode.ON: s = @"ON"; break;
                case Ion.Services.Web.OnVif.Common.RotateMode.AUTO: s = @"AUTO"; break;
                default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.RotateMode");
            }
            return s;
        }

        /// <summary>
        /// Writes a rectangle as four attributes and no content: x, y, width and height, always all
        /// four. For example, 0, 0, 1920 and 1080 give x="0" y="0" width="1920" height="1080".
        /// Nothing here checks the sign or size of these values.
        /// </summary>
        private void Write71_IntRectangle(string n, string ns, Ion.Services.Web.OnVif.Common.IntRectangle o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.IntRectangle)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }

            this.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                this.WriteXsiType("IntRectangle", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(o.x));
            this.WriteAttribute("y", "", System.Xml.XmlConvert.ToString(o.y));
            this.WriteAttribute("width", "", System.Xml.XmlConvert.ToString(o.width));
            this.WriteAttribute("height", "", System.Xml.XmlConvert.ToString(o.height));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// The base class declares this method abstract, so it has to be overridden. It is left
        /// empty because the writers here call each other directly rather than through registered
        /// type callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
