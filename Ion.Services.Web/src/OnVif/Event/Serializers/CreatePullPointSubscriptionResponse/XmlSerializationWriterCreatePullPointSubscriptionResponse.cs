/*
 * Writes a CreatePullPointSubscriptionResponse object as XML in the ONVIF events namespace, using
 * the XmlSerializationWriter base class for all element, attribute and value output. Write7_Item
 * is the entry point. It starts the document and hands the object to Write6_Item. Write6_Item
 * writes the subscription reference through Write5_EndpointReferenceType, then CurrentTime and
 * TerminationTime in the WS-BaseNotification namespace, then any extra elements.
 * Write5_EndpointReferenceType in turn calls Write2, Write3 and Write4 for the WS-Addressing
 * Address, ReferenceParameters and Metadata children. Each Write* leaves its element open until
 * its own WriteEndElement, so nested calls must run inside that window, in the order shown.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.CreatePullPointSubscriptionResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterCreatePullPointSubscriptionResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point. A non-null argument that is not a
        /// CreatePullPointSubscriptionResponse fails on the cast below with an
        /// InvalidCastException.
        /// </summary>
        public void Write7_Item(object o) {
            WriteStartDocument();
            // A null root still produces a well-formed document: just an empty
            // CreatePullPointSubscriptionResponse element, with no xsi:nil marker.
            if ((o == null)) {
                WriteEmptyTag(@"CreatePullPointSubscriptionResponse", @"http://www.onvif.org/ver10/events/wsdl");
                return;
            }
            // Marks the next element as the document's top-level element before Write6_Item opens
            // it.
            TopLevelElement();
            Write6_Item(@"CreatePullPointSubscriptionResponse", @"http://www.onvif.org/ver10/events/wsdl", ((Ion.Services.Web.OnVif.Event.CreatePullPointSubscriptionResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one response element named n in namespace ns. The caller passes isNullable false,
        /// so a null object here writes nothing at all.
        /// </summary>
        private void Write6_Item(string n, string ns, Ion.Services.Web.OnVif.Event.CreatePullPointSubscriptionResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Only the exact declared type is accepted when no xsi:type is written, so an instance
            // of a derived class throws rather than being written without its extra members.
            if ((!needType && (object)(o.GetType()) != (object)(typeof(Ion.Services.Web.OnVif.Event.CreatePullPointSubscriptionResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/events/wsdl");
            // SubscriptionReference is passed with isNullable false, so a null reference omits the
            // element instead of writing a nil tag.
            this.Write5_EndpointReferenceType(@"SubscriptionReference", @"http://www.onvif.org/ver10/events/wsdl", o.SubscriptionReference, false, false);
            // CurrentTime is a plain value, so it is written on every call, formatted by
            // FromDateTime.
            WriteElementStringRaw(@"CurrentTime", @"http://docs.oasis-open.org/wsn/b-2", FromDateTime(o.CurrentTime));
            // TerminationTime is optional. When it has no value, an element carrying xsi:nil is
            // written instead, so the TerminationTime element is present either way.
            if ((o.TerminationTime != null)) {
                WriteNullableStringLiteralRaw(@"TerminationTime", @"http://docs.oasis-open.org/wsn/b-2", FromDateTime(o.TerminationTime.Value));
            }
            else {
                WriteNullTagLiteral(@"TerminationTime", @"http://docs.oasis-open.org/wsn/b-2");
            }
            // Wildcard elements go after all named members. A null array writes nothing.
            System.Xml.XmlElement[] a_3 = o.Any;
            if ((a_3 != null)) {
                for (int ia_3 = 0; (ia_3 < a_3.Length); ia_3++) {
                    if (((a_3[ia_3] != null) 
                                || (a_3[ia_3] == null))) {
                        // Each XmlElement is copied as-is under its own name and namespace.
                        WriteElementLiteral(a_3[ia_3], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_3[ia_3]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a WS-Addressing endpoint reference. It follows the same null and exact-type rules
        /// as Write6_Item.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, Ion.Services.Web.OnVif.Common.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (object)(o.GetType()) != (object)(typeof(Ion.Services.Web.OnVif.Common.EndpointReferenceType)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EndpointReferenceType", @"http://www.w3.org/2005/08/addressing");
            // Wildcard attributes must be written right after WriteStartElement, before any child
            // content, because attributes cannot be added once content has started.
            System.Xml.XmlAttribute[] a_1 = o.AnyAttr;
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    System.Xml.XmlAttribute attr = a_1[ia_1];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // The three named children are written in this fixed order, followed by wildcard
            // elements.
            this.Write2_AttributedURIType(@"Address", @"http://www.w3.org/2005/08/addressing", o.Address, false, false);
            this.Write3_ReferenceParametersType(@"ReferenceParameters", @"http://www.w3.org/2005/08/addressing", o.ReferenceParameters, false, false);
            this.Write4_MetadataType(@"Metadata", @"http://www.w3.org/2005/08/addressing", o.Metadata, false, false);
            System.Xml.XmlElement[] a_5 = o.Any;
            if ((a_5 != null)) {
                for (int ia_5 = 0; (ia_5 < a_5.Length); ia_5++) {
                    if (((a_5[ia_5] != null) 
                                || (a_5[ia_5] == null))) {
                        WriteElementLiteral(a_5[ia_5], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_5[ia_5]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a Metadata element whose content is only wildcard attributes followed by wildcard
        /// elements. If both arrays are null, the result is an empty element.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (object)(o.GetType()) != (object)(typeof(Ion.Services.Web.OnVif.Common.MetadataType)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataType", @"http://www.w3.org/2005/08/addressing");
            System.Xml.XmlAttribute[] a_1 = o.AnyAttr;
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    System.Xml.XmlAttribute attr = a_1[ia_1];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] a_2 = o.Any;
            if ((a_2 != null)) {
                for (int ia_2 = 0; (ia_2 < a_2.Length); ia_2++) {
                    if (((a_2[ia_2] != null) 
                                || (a_2[ia_2] == null))) {
                        WriteElementLiteral(a_2[ia_2], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_2[ia_2]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes ReferenceParameters the same way as Write4_MetadataType: wildcard attributes
        /// first, then wildcard elements.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, Ion.Services.Web.OnVif.Common.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (object)(o.GetType()) != (object)(typeof(Ion.Services.Web.OnVif.Common.ReferenceParametersType)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReferenceParametersType", @"http://www.w3.org/2005/08/addressing");
            System.Xml.XmlAttribute[] a_1 = o.AnyAttr;
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    System.Xml.XmlAttribute attr = a_1[ia_1];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] a_2 = o.Any;
            if ((a_2 != null)) {
                for (int ia_2 = 0; (ia_2 < a_2.Length); ia_2++) {
                    if (((a_2[ia_2] != null) 
                                || (a_2[ia_2] == null))) {
                        WriteElementLiteral(a_2[ia_2], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_2[ia_2]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an Address element as wildcard attributes plus a text value. When Value is null,
        /// the element keeps its attributes but has no text.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, Ion.Services.Web.OnVif.Common.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (object)(o.GetType()) != (object)(typeof(Ion.Services.Web.OnVif.Common.AttributedURIType)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttributedUriType", @"http://www.w3.org/2005/08/addressing");
            System.Xml.XmlAttribute[] a_1 = o.AnyAttr;
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    System.Xml.XmlAttribute attr = a_1[ia_1];
                    WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            if ((o.Value != null)) {
                WriteValue(o.Value);
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered, so every type this writer handles is written through the
        /// methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
