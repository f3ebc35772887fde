/*
 * Writes a Subscribe request object as XML through the XmlSerializationWriter base class. The
 * public Write10_Subscribe starts the document and passes the object down a chain of private
 * writers, one per nested type. Each writer opens its element, writes any extra attributes, then
 * its child objects and loose XmlElement entries in a fixed order, and closes the element. Each
 * writer except the filter writer rejects runtime types other than its exact declared type; the
 * filter writer sends an EventFilter to that type's own writer. All writers share the base class's
 * output state, so each WriteStartElement must be matched by the WriteEndElement at the end of the
 * same method.
 */
namespace Ion.Services.Web.OnVif.Serializers.Subscribe {
    public class XmlSerializationWriterSubscribe : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point for a whole document. A null argument still produces a well-formed document
        /// holding only an empty Subscribe element in the WS-Notification namespace. Any other
        /// value is cast to Subscribe, so an object of an unrelated type fails with a cast
        /// exception before any element is written.
        /// </summary>
        public void Write10_Subscribe(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"Subscribe", @"http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            // Marks the next element as the document's top-level element before the nested writes
            // begin.
            TopLevelElement();
            Write9_Subscribe(@"Subscribe", @"http://docs.oasis-open.org/wsn/b-2", ((global::Ion.Services.Web.OnVif.Event.Subscribe)o), false, false);
        }
        
        /// <summary>
        /// Writes one Subscribe element. Every shown call passes isNullable false, so a null object
        /// writes nothing at all rather than a nil-marked element.
        /// </summary>
        void Write9_Subscribe(string n, string ns, global::Ion.Services.Web.OnVif.Event.Subscribe o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The check compares exact runtime types, so a subclass of Subscribe is refused with
            // an unknown-type exception instead of being written with the base layout.
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Event.Subscribe))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"", @"http://docs.oasis-open.org/wsn/b-2");
            {
                global::Ion.Services.Web.OnVif.Common.EndpointReferenceType a = (global::Ion.Services.Web.OnVif.Common.EndpointReferenceType)o.@ConsumerReference;
                Write5_EndpointReferenceType(@"ConsumerReference", @"http://docs.oasis-open.org/wsn/b-2", ((global::Ion.Services.Web.OnVif.Common.EndpointReferenceType)a), false, false);
            }
            {
                global::Ion.Services.Web.OnVif.Common.FilterType a = (global::Ion.Services.Web.OnVif.Common.FilterType)o.@Filter;
                Write7_FilterType(@"Filter", @"http://docs.oasis-open.org/wsn/b-2", ((global::Ion.Services.Web.OnVif.Common.FilterType)a), false, false);
            }
            {
                string a = (string)o.@InitialTerminationTime;
                // Unlike the other members, the time string goes through the nullable string
                // writer. A null value therefore still emits an InitialTerminationTime element
                // marked as nil instead of leaving the element out.
                WriteNullableStringLiteral(@"InitialTerminationTime", @"http://docs.oasis-open.org/wsn/b-2", ((string)a));
            }
            {
                global::Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy a = (global::Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy)o.@SubscriptionPolicy;
                Write8_SubscribeSubscriptionPolicy(@"SubscriptionPolicy", @"http://docs.oasis-open.org/wsn/b-2", ((global::Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy)a), false, false);
            }
            {
                // Extra XML elements held by the object are copied verbatim after the typed
                // children; a null array writes nothing.
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // Because the array is always an XmlElement[], this test passes for every
                        // entry, null ones included. Each entry is therefore handed to
                        // WriteElementLiteral with the any flag set.
                        if (a[ia] != null || (System.Xml.XmlElement)a[ia] == null && (object)(a) is global::System.Xml.XmlElement[]) {
                            WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The policy element carries no typed children; its content is only the loose elements
        /// from Any, written in array order.
        /// </summary>
        void Write8_SubscribeSubscriptionPolicy(string n, string ns, global::Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"", @"http://docs.oasis-open.org/wsn/b-2");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    if (a[ia] != null || (System.Xml.XmlElement)a[ia] == null && (object)(a) is global::System.Xml.XmlElement[]) {
                        WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Filter writer that also dispatches on the runtime type. When no type attribute is
        /// requested, a plain FilterType falls through to the normal write below. An EventFilter
        /// goes to its own writer, and any other subclass throws.
        /// </summary>
        void Write7_FilterType(string n, string ns, global::Ion.Services.Web.OnVif.Common.FilterType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t == typeof(global::Ion.Services.Web.OnVif.Common.FilterType)) {
                }
                else if (t == typeof(global::Ion.Services.Web.OnVif.Common.EventFilter)) {
                    // The delegate keeps the caller's element name and namespace but passes
                    // needType true. Example: a Subscribe whose Filter is an EventFilter produces
                    // a Filter element in the WS-Notification namespace that also carries an
                    // xsi:type naming EventFilter in the ONVIF schema namespace, so a reader can
                    // recover the subtype.
                    Write6_EventFilter(n, ns, ((global::Ion.Services.Web.OnVif.Common.EventFilter)o), isNullable, true);
                    return;
                }
                else
                    throw CreateUnknownTypeException(o);
            }
            // This point is reached only for an exact FilterType. Its content is only the loose
            // elements, with no attributes.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FilterType", @"http://docs.oasis-open.org/wsn/b-2");
            System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    if (a[ia] != null || (System.Xml.XmlElement)a[ia] == null && (object)(a) is global::System.Xml.XmlElement[]) {
                        WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an EventFilter body: extra attributes first, then loose elements.
        /// </summary>
        void Write6_EventFilter(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.EventFilter))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EventFilter", @"http://www.onvif.org/ver10/schema");
            // Attributes must be written while the start tag is still open, so this loop has to
            // run before any child element is written.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Loose elements follow the attributes in array order; entries go through the same
            // always-true test as the other writers.
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.@Any;
            if (b != null) {
                for (int ib = 0; ib < b.Length; ib++) {
                    if (b[ib] != null || (System.Xml.XmlElement)b[ib] == null && (object)(b) is global::System.Xml.XmlElement[]) {
                        WriteElementLiteral((System.Xml.XmlNode)b[ib], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(b[ib]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an endpoint reference. The order is extra attributes, then Address,
        /// ReferenceParameters, and Metadata in the WS-Addressing namespace, then loose elements.
        /// </summary>
        void Write5_EndpointReferenceType(string n, string ns, global::Ion.Services.Web.OnVif.Common.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.EndpointReferenceType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EndpointReferenceType", @"http://www.w3.org/2005/08/addressing");
            {
                // This block comes first because attributes belong to the start tag, which closes
                // as soon as the Address child element is written.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                // Address, ReferenceParameters and Metadata are each passed with isNullable false,
                // so a null member is omitted rather than written as nil.
                global::Ion.Services.Web.OnVif.Common.AttributedURIType a = (global::Ion.Services.Web.OnVif.Common.AttributedURIType)o.@Address;
                Write2_AttributedURIType(@"Address", @"http://www.w3.org/2005/08/addressing", ((global::Ion.Services.Web.OnVif.Common.AttributedURIType)a), false, false);
            }
            {
                global::Ion.Services.Web.OnVif.Common.ReferenceParametersType a = (global::Ion.Services.Web.OnVif.Common.ReferenceParametersType)o.@ReferenceParameters;
                Write3_ReferenceParametersType(@"ReferenceParameters", @"http://www.w3.org/2005/08/addressing", ((global::Ion.Services.Web.OnVif.Common.ReferenceParametersType)a), false, false);
            }
            {
                global::Ion.Services.Web.OnVif.Common.MetadataType a = (global::Ion.Services.Web.OnVif.Common.MetadataType)o.@Metadata;
                Write4_MetadataType(@"Metadata", @"http://www.w3.org/2005/08/addressing", ((global::Ion.Services.Web.OnVif.Common.MetadataType)a), false, false);
            }
            // Loose elements come last, after the three addressing children.
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.@Any;
            if (b != null) {
                for (int ib = 0; ib < b.Length; ib++) {
                    if (b[ib] != null || (System.Xml.XmlElement)b[ib] == null && (object)(b) is global::System.Xml.XmlElement[]) {
                        WriteElementLiteral((System.Xml.XmlNode)b[ib], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(b[ib]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Metadata content is only extra attributes followed by loose elements, both copied from
        /// the object's arrays unchanged.
        /// </summary>
        void Write4_MetadataType(string n, string ns, global::Ion.Services.Web.OnVif.Common.MetadataType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.MetadataType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataType", @"http://www.w3.org/2005/08/addressing");
            // Attributes precede the loose elements for the same start-tag reason as in the
            // endpoint writer.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.@Any;
            if (b != null) {
                for (int ib = 0; ib < b.Length; ib++) {
                    if (b[ib] != null || (System.Xml.XmlElement)b[ib] == null && (object)(b) is global::System.Xml.XmlElement[]) {
                        WriteElementLiteral((System.Xml.XmlNode)b[ib], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(b[ib]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Reference parameters are written the same way as metadata: extra attributes, then loose
        /// elements, under the caller's element name.
        /// </summary>
        void Write3_ReferenceParametersType(string n, string ns, global::Ion.Services.Web.OnVif.Common.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.ReferenceParametersType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReferenceParametersType", @"http://www.w3.org/2005/08/addressing");
            // A null attribute array simply skips this loop; the element is still opened and
            // closed.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Each loose element is written as a literal node with the any flag set.
            System.Xml.XmlElement[] b = (System.Xml.XmlElement[])o.@Any;
            if (b != null) {
                for (int ib = 0; ib < b.Length; ib++) {
                    if (b[ib] != null || (System.Xml.XmlElement)b[ib] == null && (object)(b) is global::System.Xml.XmlElement[]) {
                        WriteElementLiteral((System.Xml.XmlNode)b[ib], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(b[ib]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an address element whose text content is the Value string, preceded by any extra
        /// attributes.
        /// </summary>
        void Write2_AttributedURIType(string n, string ns, global::Ion.Services.Web.OnVif.Common.AttributedURIType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.AttributedURIType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttributedUriType", @"http://www.w3.org/2005/08/addressing");
            {
                // The attributes must be emitted before WriteValue, because writing text content
                // closes the start tag.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                string a = (string)o.@Value;
                // A null Value leaves the element without text. For example, Value null with no
                // attributes yields an empty Address element, while Value "x" yields an Address
                // element whose text is "x".
                if (a != null) {
                    WriteValue(((string)a));
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class declares this method abstract, so it must be overridden. Left empty, it
        /// registers no per-type callbacks, and every type is handled by the explicit writers
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
