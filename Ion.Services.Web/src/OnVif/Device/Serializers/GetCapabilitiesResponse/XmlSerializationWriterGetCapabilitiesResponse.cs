/*
 * Turns a GetCapabilitiesResponse object graph into XML through the XmlSerializationWriter base
 * class, with one private method per type in the tree. Write38_GetCapabilitiesResponse is the
 * public entry point. It starts the document and then descends through Write37 and Write36 into
 * the capability sections. Each method opens its element, writes any wildcard attributes, writes
 * its fixed child values and nested sections in a set order, and then closes the element. Every
 * nested call passes isNullable and needType as false, so a null child is left out entirely and a
 * child of a derived type raises an unknown-type exception. All methods write to the base class's
 * shared writer, so the order of the nested calls is the element order of the output.
 */
using System.Xml.Serialization ;


namespace Ion.Services.Web.OnVif.Device.Serializers.GetCapabilitiesResponse
{
    /// <summary>
    /// Holds no state of its own. Every method writes through the writer owned by the
    /// XmlSerializationWriter base, so calls must follow the nesting of the document being
    /// produced.
    /// </summary>
    public class XmlSerializationWriterGetCapabilitiesResponse : XmlSerializationWriter
    {
        /// <summary>
        /// Public entry point. It takes the response as object and casts it to
        /// GetCapabilitiesResponse, so passing any other non-null type fails at the cast before any
        /// element is written. The document declaration is written first, whatever the input.
        /// </summary>
        public void Write38_GetCapabilitiesResponse(object o)
        {
            this.WriteStartDocument();
            // A null response still produces a document: a single empty GetCapabilitiesResponse
            // element in the device WSDL namespace, with no Capabilities inside.
            if (o == null)
            {
                this.WriteEmptyTag(@"GetCapabilitiesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            // Marks the next element as the top-level one before the root is written, so the base
            // class can treat it as the document root.
            this.TopLevelElement();
            // The root is written as non-nullable and without xsi:type. A null reaching Write37 by
            // this path is impossible, because the null case returned above.
            this.Write37_GetCapabilitiesResponse(@"GetCapabilitiesResponse", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse)o), false, false);
        }

        /// <summary>
        /// Writes the response root element, whose only child is Capabilities. It shares the
        /// parameter pattern of every method below: n and ns name the element, o is the value,
        /// isNullable decides whether a null writes an xsi:nil tag, and needType decides whether
        /// xsi:type is emitted.
        /// </summary>
        void Write37_GetCapabilitiesResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse o, bool isNullable, bool needType)
        {
            // With isNullable false, which is what every caller here passes, a null value writes
            // nothing at all and the caller simply moves on to its next child.
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"GetCapabilitiesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            // The type check compares exact runtime types. For example, an instance of a class
            // derived from GetCapabilitiesResponse throws here, because needType is false and
            // there is no xsi:type to describe it.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse)) throw this.CreateUnknownTypeException(o);
            // Opens the element under the name and namespace chosen by the caller. Every write
            // after this line and before WriteEndElement becomes its content.
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // The Capabilities element keeps the device WSDL namespace of its parent. The sections
            // that Write36 writes inside it move to the schema namespace.
            this.Write36_Capabilities(@"Capabilities", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.Capabilities)o.Capabilities), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Capabilities element. After its wildcard attributes it writes seven optional
        /// sections in a fixed sequence: Analytics, Device, Events, Imaging, Media, PTZ and
        /// Extension. Each section is omitted when its property is null, so a response with only
        /// Device set yields a Capabilities element with one child.
        /// </summary>
        void Write36_Capabilities(string n, string ns, Ion.Services.Web.OnVif.Common.Capabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Capabilities", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Capabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            // The xsi:type, when requested, names Capabilities in the schema namespace, even
            // though the element itself was opened in the namespace passed by the caller.
            if (needType) this.WriteXsiType(@"Capabilities", @"http://www.onvif.org/ver10/schema");
            // Wildcard attributes have to be written straight after the start element. XmlWriter
            // refuses attributes once child content has started, so moving this block below the
            // section calls would make writing fail.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                // Each XmlAttribute is written in array order onto the element just opened. A null
                // array writes no attributes, and an empty one writes none either.
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // The order of these seven calls is the element order in the output. Reordering them
            // changes the XML that readers expecting this sequence receive.
            this.Write2_AnalyticsCapabilities(@"Analytics", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsCapabilities)o.Analytics), false, false);
            this.Write17_DeviceCapabilities(@"Device", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.DeviceCapabilities)o.Device), false, false);
            this.Write18_EventCapabilities(@"Events", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.EventCapabilities)o.Events), false, false);
            this.Write19_ImagingCapabilities(@"Imaging", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ImagingCapabilities)o.Imaging), false, false);
            this.Write24_MediaCapabilities(@"Media", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MediaCapabilities)o.Media), false, false);
            this.Write25_PTZCapabilities(@"PTZ", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZCapabilities)o.PTZ), false, false);
            // The Extension section comes last. It is written by Write35, which in turn carries
            // the newer section types.
            this.Write35_CapabilitiesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.CapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first-level extension of Capabilities. Unlike most sections here it takes no
        /// wildcard attributes. Its wildcard elements come before its eight named sections:
        /// DeviceIO, Display, Recording, Search, Replay, Receiver, AnalyticsDevice and the nested
        /// Extensions.
        /// </summary>
        void Write35_CapabilitiesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.CapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.CapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"CapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            // The Any array holds raw XmlElement nodes. They are copied into the output ahead of
            // the typed children, in array order.
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        // Passes an empty name with the any flag set, so each raw element is
                        // written with its own name and namespace rather than being checked
                        // against a fixed element name.
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            // Each of these eight sections is optional and written only when its property is
            // non-null. The final one is named Extensions, in the plural, unlike the Extension
            // children elsewhere.
            this.Write26_DeviceIOCapabilities(@"DeviceIO", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.DeviceIOCapabilities)o.DeviceIO), false, false);
            this.Write27_DisplayCapabilities(@"Display", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.DisplayCapabilities)o.Display), false, false);
            this.Write28_RecordingCapabilities(@"Recording", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingCapabilities)o.Recording), false, false);
            this.Write29_SearchCapabilities(@"Search", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SearchCapabilities)o.Search), false, false);
            this.Write30_ReplayCapabilities(@"Replay", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ReplayCapabilities)o.Replay), false, false);
            this.Write31_ReceiverCapabilities(@"Receiver", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ReceiverCapabilities)o.Receiver), false, false);
            this.Write33_AnalyticsDeviceCapabilities(@"AnalyticsDevice", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsDeviceCapabilities)o.AnalyticsDevice), false, false);
            this.Write34_CapabilitiesExtension2(@"Extensions", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.CapabilitiesExtension2)o.Extensions), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second-level capabilities extension. Its only content is wildcard elements,
        /// so a non-null object with a null or empty Any array produces an empty Extensions
        /// element.
        /// </summary>
        void Write34_CapabilitiesExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.CapabilitiesExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extensions", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.CapabilitiesExtension2)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"CapabilitiesExtension2", @"http://www.onvif.org/ver10/schema");
            // For example, an Any array holding two elements yields exactly those two nodes, in
            // the same order, inside Extensions.
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the AnalyticsDevice section: wildcard attributes, the XAddr string, an optional
        /// RuleSupport flag and an optional Extension. This section has no wildcard elements of its
        /// own; those live in its Extension child.
        /// </summary>
        void Write33_AnalyticsDeviceCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsDeviceCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"AnalyticsDevice", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AnalyticsDeviceCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"AnalyticsDeviceCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // WriteElementString escapes the text it is given, so an address containing an
            // ampersand is written as &amp;. The Raw variant used for numbers and flags does no
            // escaping.
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // RuleSupport is a value type and cannot be null, so the Specified flag alone decides
            // whether the element appears. For example, RuleSupport true with RuleSupportSpecified
            // false writes no RuleSupport element.
            if (o.RuleSupportSpecified) this.WriteElementStringRaw(@"RuleSupport", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RuleSupport));
            // Extension is written after the fixed fields. A null Extension leaves the section
            // ending at XAddr or RuleSupport.
            this.Write32_AnalyticsDeviceExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsDeviceExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the AnalyticsDevice extension, which carries wildcard elements only. The element
        /// is named Extension even though its type differs from the other Extension elements in
        /// this file.
        /// </summary>
        void Write32_AnalyticsDeviceExtension(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsDeviceExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AnalyticsDeviceExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"AnalyticsDeviceExtension", @"http://www.onvif.org/ver10/schema");
            // Null or empty Any arrays leave the Extension element empty but still present,
            // because the start element was already written.
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Receiver section. After the wildcard attributes and XAddr come three
        /// transport flags, two integer limits and then the wildcard elements. None of the fixed
        /// values has a Specified flag, so all five appear whenever the section is written.
        /// </summary>
        void Write31_ReceiverCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.ReceiverCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Receiver", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ReceiverCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"ReceiverCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // XmlConvert.ToString renders a bool as lowercase true or false, the xsd:boolean form.
            // That text needs no escaping, so it goes through the Raw writer.
            this.WriteElementStringRaw(@"RTP_Multicast", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RTP_Multicast));
            this.WriteElementStringRaw(@"RTP_TCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RTP_TCP));
            this.WriteElementStringRaw(@"RTP_RTSP_TCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RTP_RTSP_TCP));
            // Integers are rendered culture-independently by XmlConvert. For example,
            // SupportedReceivers 4 becomes <SupportedReceivers>4</SupportedReceivers>, and 0 is
            // still written as 0 rather than omitted.
            this.WriteElementStringRaw(@"SupportedReceivers", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.SupportedReceivers));
            this.WriteElementStringRaw(@"MaximumRTSPURILength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.MaximumRTSPURILength));
            // The wildcard elements use a second local, b, because a is already taken by the
            // attribute array. Here they follow the fixed fields instead of preceding them.
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Replay section: wildcard attributes, XAddr, then wildcard elements. It has no
        /// extension child, so the raw elements are the last content.
        /// </summary>
        void Write30_ReplayCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.ReplayCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Replay", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ReplayCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"ReplayCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // XAddr has no presence check here, unlike the flags guarded by Specified properties
            // elsewhere in the file.
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Search section: wildcard attributes, XAddr, the MetadataSearch flag and then
        /// wildcard elements.
        /// </summary>
        void Write29_SearchCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.SearchCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Search", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SearchCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"SearchCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // MetadataSearch is written unconditionally. A false value still produces
            // <MetadataSearch>false</MetadataSearch>.
            this.WriteElementStringRaw(@"MetadataSearch", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.MetadataSearch));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Recording section. After XAddr it writes four flags and MaxStringLength, all
        /// unconditionally, then any wildcard elements.
        /// </summary>
        void Write28_RecordingCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Recording", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"RecordingCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // These four flags follow the fixed sequence ReceiverSource, MediaProfileSource,
            // DynamicRecordings, DynamicTracks. Their order in the output matches the call order.
            this.WriteElementStringRaw(@"ReceiverSource", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.ReceiverSource));
            this.WriteElementStringRaw(@"MediaProfileSource", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.MediaProfileSource));
            this.WriteElementStringRaw(@"DynamicRecordings", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.DynamicRecordings));
            this.WriteElementStringRaw(@"DynamicTracks", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.DynamicTracks));
            // MaxStringLength is an int written raw. For example, 4096 becomes the text 4096, and
            // a default of 0 is emitted as 0.
            this.WriteElementStringRaw(@"MaxStringLength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.MaxStringLength));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Display section: wildcard attributes, XAddr, the FixedLayout flag and then
        /// wildcard elements.
        /// </summary>
        void Write27_DisplayCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.DisplayCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Display", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.DisplayCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"DisplayCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // FixedLayout has no Specified guard, so this element is always present once the
            // Display element is written.
            this.WriteElementStringRaw(@"FixedLayout", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.FixedLayout));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the DeviceIO section. After XAddr come five integer counts for video sources and
        /// outputs, audio sources and outputs, and relay outputs, all unconditional, followed by
        /// wildcard elements.
        /// </summary>
        void Write26_DeviceIOCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.DeviceIOCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"DeviceIO", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.DeviceIOCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"DeviceIOCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // Each count goes through XmlConvert. For example, VideoSources 1 and AudioOutputs 0
            // produce <VideoSources>1</VideoSources> and <AudioOutputs>0</AudioOutputs>.
            this.WriteElementStringRaw(@"VideoSources", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.VideoSources));
            this.WriteElementStringRaw(@"VideoOutputs", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.VideoOutputs));
            this.WriteElementStringRaw(@"AudioSources", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.AudioSources));
            this.WriteElementStringRaw(@"AudioOutputs", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.AudioOutputs));
            // RelayOutputs is always written here. The same-named field in the IO section is
            // written only when its Specified flag is set.
            this.WriteElementStringRaw(@"RelayOutputs", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.RelayOutputs));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the PTZ section, which carries only wildcard attributes, XAddr and wildcard
        /// elements.
        /// </summary>
        void Write25_PTZCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.PTZCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"PTZ", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTZCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"PTZCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Media section: wildcard attributes, XAddr, the StreamingCapabilities child,
        /// wildcard elements and finally the Extension child. Because the raw elements sit between
        /// the two typed children, reordering these calls would move foreign content into a
        /// different position.
        /// </summary>
        void Write24_MediaCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.MediaCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Media", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MediaCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"MediaCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // StreamingCapabilities is optional. When it is null, the output goes straight from
            // XAddr to the wildcard elements.
            this.Write21_RealTimeStreamingCapabilities(@"StreamingCapabilities", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilities)o.StreamingCapabilities), false, false);
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            // The media Extension comes after the wildcard elements, unlike sections where
            // Extension follows the fixed fields directly.
            this.Write23_MediaCapabilitiesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MediaCapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the media extension: wildcard attributes, an optional ProfileCapabilities child,
        /// then wildcard elements.
        /// </summary>
        void Write23_MediaCapabilitiesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.MediaCapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MediaCapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"MediaCapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // ProfileCapabilities precedes the raw elements. A null value omits it without
            // affecting the wildcard output.
            this.Write22_ProfileCapabilities(@"ProfileCapabilities", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ProfileCapabilities)o.ProfileCapabilities), false, false);
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes ProfileCapabilities: wildcard attributes, the MaximumNumberOfProfiles count and
        /// then wildcard elements.
        /// </summary>
        void Write22_ProfileCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.ProfileCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"ProfileCapabilities", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ProfileCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"ProfileCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // MaximumNumberOfProfiles is always written. For example, a value of 3 gives
            // <MaximumNumberOfProfiles>3</MaximumNumberOfProfiles>.
            this.WriteElementStringRaw(@"MaximumNumberOfProfiles", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.MaximumNumberOfProfiles));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the streaming capabilities. After the wildcard attributes come three optional
        /// transport flags, each gated by its own Specified property, then the optional Extension.
        /// No wildcard elements are written directly at this level.
        /// </summary>
        void Write21_RealTimeStreamingCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"StreamingCapabilities", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"RealTimeStreamingCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // The element here is named RTPMulticast, without the underscore used in the Receiver
            // section's RTP_Multicast. Each name matches its own type's schema.
            if (o.RTPMulticastSpecified) this.WriteElementStringRaw(@"RTPMulticast", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RTPMulticast));
            // For example, with RTP_TCPSpecified true and RTP_TCP false the output holds
            // <RTP_TCP>false</RTP_TCP>. With RTP_TCPSpecified false the element is missing
            // whatever RTP_TCP holds.
            if (o.RTP_TCPSpecified) this.WriteElementStringRaw(@"RTP_TCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RTP_TCP));
            if (o.RTP_RTSP_TCPSpecified) this.WriteElementStringRaw(@"RTP_RTSP_TCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RTP_RTSP_TCP));
            // The streaming extension is written by Write20_Item and keeps the element name
            // Extension.
            this.Write20_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the streaming capabilities extension, whose content is only the raw wildcard
        /// elements from Any.
        /// </summary>
        void Write20_Item(string n, string ns, Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"RealTimeStreamingCapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Imaging section: wildcard attributes and XAddr only. There is no wildcard
        /// element list and no extension child at this level.
        /// </summary>
        void Write19_ImagingCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Imaging", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImagingCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"ImagingCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Events section: wildcard attributes, XAddr, three subscription-related flags
        /// and then wildcard elements.
        /// </summary>
        void Write18_EventCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.EventCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Events", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EventCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"EventCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // All three event flags are written unconditionally and in this order. A default
            // object therefore yields three elements with text false.
            this.WriteElementStringRaw(@"WSSubscriptionPolicySupport", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.WSSubscriptionPolicySupport));
            this.WriteElementStringRaw(@"WSPullPointSupport", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.WSPullPointSupport));
            this.WriteElementStringRaw(@"WSPausableSubscriptionManagerInterfaceSupport", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.WSPausableSubscriptionManagerInterfaceSupport));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Device section. After the wildcard attributes and XAddr it writes five
        /// optional children: Network, System, IO, Security and Extension. It writes no wildcard
        /// elements of its own.
        /// </summary>
        void Write17_DeviceCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.DeviceCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Device", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.DeviceCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"DeviceCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // Each child method returns without output when its value is null, so any subset of
            // the five children may appear, always in this relative order.
            this.Write5_NetworkCapabilities(@"Network", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkCapabilities)o.Network), false, false);
            this.Write9_SystemCapabilities(@"System", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SystemCapabilities)o.System), false, false);
            this.Write12_IOCapabilities(@"IO", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IOCapabilities)o.IO), false, false);
            this.Write15_SecurityCapabilities(@"Security", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SecurityCapabilities)o.Security), false, false);
            this.Write16_DeviceCapabilitiesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.DeviceCapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Device section's extension, which is made up solely of the raw Any elements.
        /// </summary>
        void Write16_DeviceCapabilitiesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.DeviceCapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.DeviceCapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"DeviceCapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Security section. After the wildcard attributes come eight flags, all
        /// unconditional, then wildcard elements and the optional Extension child.
        /// </summary>
        void Write15_SecurityCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.SecurityCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Security", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SecurityCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"SecurityCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // The XML names contain dots, such as TLS1.1, which cannot appear in C# identifiers.
            // The value is therefore read from properties like TLS11 while the element keeps the
            // dotted name.
            this.WriteElementStringRaw(@"TLS1.1", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.TLS11));
            this.WriteElementStringRaw(@"TLS1.2", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.TLS12));
            this.WriteElementStringRaw(@"OnboardKeyGeneration", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.OnboardKeyGeneration));
            this.WriteElementStringRaw(@"AccessPolicyConfig", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.AccessPolicyConfig));
            // X.509Token is another dotted element name, taken from the X509Token property.
            this.WriteElementStringRaw(@"X.509Token", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.X509Token));
            this.WriteElementStringRaw(@"SAMLToken", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.SAMLToken));
            this.WriteElementStringRaw(@"KerberosToken", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.KerberosToken));
            this.WriteElementStringRaw(@"RELToken", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RELToken));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            // The security Extension comes after the wildcard elements and is written by Write14.
            this.Write14_SecurityCapabilitiesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the first security extension: the TLS1.0 flag and a nested Extension. This type
        /// writes neither wildcard attributes nor wildcard elements.
        /// </summary>
        void Write14_SecurityCapabilitiesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"SecurityCapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            // TLS1.0 is always written. The flag is read from the TLS10 property because of the
            // dot in the element name.
            this.WriteElementStringRaw(@"TLS1.0", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.TLS10));
            // The nested element is again named Extension, so the output has an Extension inside
            // an Extension, told apart only by position.
            this.Write13_SecurityCapabilitiesExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension2)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second security extension: the Dot1X flag, a repeated SupportedEAPMethod
        /// list, the RemoteUserHandling flag and then wildcard elements.
        /// </summary>
        void Write13_SecurityCapabilitiesExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension2)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"SecurityCapabilitiesExtension2", @"http://www.onvif.org/ver10/schema");
            this.WriteElementStringRaw(@"Dot1X", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.Dot1X));
            // Each integer becomes its own sibling element with no wrapping list element. For
            // example, SupportedEAPMethod {1, 4} produces two SupportedEAPMethod elements with
            // text 1 and 4. A null or empty array writes none.
            int[] a = (int[])o.SupportedEAPMethod;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    this.WriteElementStringRaw(@"SupportedEAPMethod", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)a[ia]));
                }
            }
            // RemoteUserHandling follows the whole EAP method list, so all the list elements sit
            // between Dot1X and this flag.
            this.WriteElementStringRaw(@"RemoteUserHandling", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RemoteUserHandling));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the IO section: wildcard attributes, two optional connector counts and the
        /// optional Extension.
        /// </summary>
        void Write12_IOCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.IOCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"IO", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IOCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"IOCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // The counts are ints, so their Specified flags decide presence. For example,
            // InputConnectors 2 with InputConnectorsSpecified true writes
            // <InputConnectors>2</InputConnectors>, and with the flag false nothing is written.
            if (o.InputConnectorsSpecified) this.WriteElementStringRaw(@"InputConnectors", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.InputConnectors));
            if (o.RelayOutputsSpecified) this.WriteElementStringRaw(@"RelayOutputs", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.RelayOutputs));
            this.Write11_IOCapabilitiesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the IO extension. After the wildcard attributes it writes wildcard elements, the
        /// optional Auxiliary flag, the AuxiliaryCommands strings and a nested Extension, in that
        /// order.
        /// </summary>
        void Write11_IOCapabilitiesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"IOCapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Here the wildcard elements precede the named children, so raw content lands before
            // Auxiliary.
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            // Auxiliary appears only when AuxiliarySpecified is true.
            if (o.AuxiliarySpecified) this.WriteElementStringRaw(@"Auxiliary", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.Auxiliary));
            // Each string becomes a separate AuxiliaryCommands element, escaped by
            // WriteElementString. For example, {"a", "b"} yields two sibling elements in that
            // order.
            string[] c = (string[])o.AuxiliaryCommands;
            if (c != null)
            {
                for (int ic = 0; ic < c.Length; ic++)
                {
                    this.WriteElementString(@"AuxiliaryCommands", @"http://www.onvif.org/ver10/schema", ((string)c[ic]));
                }
            }
            // The nested extension is written last. Its element name, Extension, repeats the name
            // of the element it sits in.
            this.Write10_IOCapabilitiesExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension2)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second IO extension, made up of the Any elements only.
        /// </summary>
        void Write10_IOCapabilitiesExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension2)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"IOCapabilitiesExtension2", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the System section. After the wildcard attributes it writes six flags
        /// unconditionally, then one SupportedVersions element per version and then the optional
        /// Extension.
        /// </summary>
        void Write9_SystemCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.SystemCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"System", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SystemCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"SystemCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // These six flags always appear in this order: DiscoveryResolve, DiscoveryBye,
            // RemoteDiscovery, SystemBackup, SystemLogging, FirmwareUpgrade.
            this.WriteElementStringRaw(@"DiscoveryResolve", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.DiscoveryResolve));
            this.WriteElementStringRaw(@"DiscoveryBye", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.DiscoveryBye));
            this.WriteElementStringRaw(@"RemoteDiscovery", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RemoteDiscovery));
            this.WriteElementStringRaw(@"SystemBackup", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.SystemBackup));
            this.WriteElementStringRaw(@"SystemLogging", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.SystemLogging));
            this.WriteElementStringRaw(@"FirmwareUpgrade", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.FirmwareUpgrade));
            // Each OnvifVersion is written by Write6 as a separate SupportedVersions element. A
            // null entry in the array is skipped, because Write6 is called with isNullable false.
            Ion.Services.Web.OnVif.Common.OnvifVersion[] b = (Ion.Services.Web.OnVif.Common.OnvifVersion[])o.SupportedVersions;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    this.Write6_OnvifVersion(@"SupportedVersions", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.OnvifVersion)b[ib]), false, false);
                }
            }
            // Extension follows the version list. A null Extension ends the section at the last
            // SupportedVersions element.
            this.Write8_SystemCapabilitiesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the System extension. Its wildcard elements come first, then four optional
        /// HTTP-related flags and then a nested Extension.
        /// </summary>
        void Write8_SystemCapabilitiesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"SystemCapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            // Each of the four flags has its own Specified property. For example, with only
            // HttpSystemBackupSpecified set, just <HttpSystemBackup> appears among them.
            if (o.HttpFirmwareUpgradeSpecified) this.WriteElementStringRaw(@"HttpFirmwareUpgrade", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.HttpFirmwareUpgrade));
            if (o.HttpSystemBackupSpecified) this.WriteElementStringRaw(@"HttpSystemBackup", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.HttpSystemBackup));
            if (o.HttpSystemLoggingSpecified) this.WriteElementStringRaw(@"HttpSystemLogging", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.HttpSystemLogging));
            if (o.HttpSupportInformationSpecified) this.WriteElementStringRaw(@"HttpSupportInformation", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.HttpSupportInformation));
            // The second System extension is nested under its own Extension element and written
            // last.
            this.Write7_SystemCapabilitiesExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension2)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second System extension, which holds only the raw Any elements.
        /// </summary>
        void Write7_SystemCapabilitiesExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension2)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"SystemCapabilitiesExtension2", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one supported version as Major and Minor integer children. The caller supplies
        /// the repeated element name SupportedVersions through n.
        /// </summary>
        void Write6_OnvifVersion(string n, string ns, Ion.Services.Web.OnVif.Common.OnvifVersion o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"SupportedVersions", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.OnvifVersion)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"OnvifVersion", @"http://www.onvif.org/ver10/schema");
            // Both parts are always written. For example, Major 2 and Minor 40 become
            // <Major>2</Major><Minor>40</Minor>.
            this.WriteElementStringRaw(@"Major", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.Major));
            this.WriteElementStringRaw(@"Minor", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((int)o.Minor));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Network section: wildcard attributes, four optional flags and the optional
        /// Extension.
        /// </summary>
        void Write5_NetworkCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Network", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"NetworkCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Each flag is gated by its Specified property, so a section with all flags
            // unspecified and no Extension is just an element with its attributes.
            if (o.IPFilterSpecified) this.WriteElementStringRaw(@"IPFilter", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.IPFilter));
            if (o.ZeroConfigurationSpecified) this.WriteElementStringRaw(@"ZeroConfiguration", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.ZeroConfiguration));
            if (o.IPVersion6Specified) this.WriteElementStringRaw(@"IPVersion6", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.IPVersion6));
            if (o.DynDNSSpecified) this.WriteElementStringRaw(@"DynDNS", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.DynDNS));
            this.Write4_NetworkCapabilitiesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Network extension. Its wildcard elements come first, then the optional
        /// Dot11Configuration flag and the nested second extension.
        /// </summary>
        void Write4_NetworkCapabilitiesExtension(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"NetworkCapabilitiesExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            // Dot11Configuration is written only when Dot11ConfigurationSpecified is true. It
            // comes after any raw elements and before the nested Extension.
            if (o.Dot11ConfigurationSpecified) this.WriteElementStringRaw(@"Dot11Configuration", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.Dot11Configuration));
            this.Write3_NetworkCapabilitiesExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension2)o.Extension), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the second Network extension, which contains only the raw Any elements.
        /// </summary>
        void Write3_NetworkCapabilitiesExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Extension", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension2)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"NetworkCapabilitiesExtension2", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    if ((System.Xml.XmlElement)a[ia] != null || a[ia] == null)
                    {
                        this.WriteElementLiteral(a[ia], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(a[ia]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Analytics section: wildcard attributes, XAddr, two unconditional flags and
        /// then wildcard elements.
        /// </summary>
        void Write2_AnalyticsCapabilities(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsCapabilities o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) this.WriteNullTagLiteral(@"Analytics", @"http://www.onvif.org/ver10/schema");
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AnalyticsCapabilities)) throw this.CreateUnknownTypeException(o);
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(@"AnalyticsCapabilities", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/schema", ((string)o.XAddr));
            // Unlike RuleSupport in the AnalyticsDevice section, this RuleSupport has no Specified
            // guard and is always written, so false appears as <RuleSupport>false</RuleSupport>.
            this.WriteElementStringRaw(@"RuleSupport", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.RuleSupport));
            this.WriteElementStringRaw(@"AnalyticsModuleSupport", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((bool)o.AnalyticsModuleSupport));
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.Any;
            if (b != null)
            {
                for (int ib = 0; ib < b.Length; ib++)
                {
                    if ((System.Xml.XmlElement)b[ib] != null || b[ib] == null)
                    {
                        this.WriteElementLiteral(b[ib], "", null, false, true);
                    }
                    else throw this.CreateInvalidAnyTypeException(b[ib]);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Overrides the base class member for registering type callbacks. The body is empty, so no
        /// callbacks are set up and each type in this tree is written directly by its own method.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
