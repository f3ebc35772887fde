/*
 * Turns an ONVIF GetRecordingJobStateResponse object graph into XML through an XmlWriter that the
 * caller supplies. The public entry point writes the document start and the root element, then
 * hands off down a chain of per-type writers: response, job state information, sources, source
 * reference, tracks, and single tracks. Each writer takes the element name, the namespace, the
 * object, and two flags that control how null values and xsi:type are handled. Typed child
 * elements are written in a fixed order. Open-content attributes and elements are copied in
 * verbatim around those typed children.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse {
    
    
    public class XmlSerializationWriterGetRecordingJobStateResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Exposes the base serializer's XmlWriter. It must be assigned before
        /// Write9_GetRecordingJobStateResponse is called, because every write method here goes
        /// through it.
        /// </summary>
        public System.Xml.XmlWriter Writer {
            get {
                return base.Writer;
            }
            set {
                base.Writer = value;
            }
        }

        /// <summary>
        /// Public entry point. A null argument still produces a well-formed document holding only
        /// an empty root element. Any other argument must be exactly a
        /// GetRecordingJobStateResponse, otherwise the cast or the type check below throws.
        /// </summary>
        public void Write9_GetRecordingJobStateResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetRecordingJobStateResponse", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            // Called once, just before the root element is written, so the base class handles the
            // next element as the top-level one.
            this.TopLevelElement();
            // The call passes isNullable and needType as false, so the root gets no xsi:nil and no
            // xsi:type attribute. Subclasses of the response type are rejected in Write8.
            this.Write8_GetRecordingJobStateResponse("GetRecordingJobStateResponse", "http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Every private writer below follows the same contract. Null with isNullable false writes
        /// nothing. Null with isNullable true writes an xsi:nil element. When needType is false,
        /// the runtime type must match exactly. When needType is true, an xsi:type attribute is
        /// added.
        /// </summary>
        private void Write8_GetRecordingJobStateResponse(string n, string ns, global::Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without needType, an instance of a derived type cannot be recorded in the XML. It is
            // refused here instead of being written as its base type and losing data.
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                // The xsi:type written here has only a namespace and no type name, unlike the type
                // names the other writers emit.
                this.WriteXsiType(null, "http://www.onvif.org/ver10/recording/wsdl");
            }
            // The response's one child is State in the recording namespace. Its contents, written
            // by Write7, sit in the schema namespace. Because isNullable is false, a null State
            // writes no element at all.
            this.Write7_RecordingJobStateInformation("State", "http://www.onvif.org/ver10/recording/wsdl", o.State, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the job state in schema order: extra attributes, then RecordingToken, State, each
        /// Sources entry, and Extension. For example, a job with token rec1 and two sources
        /// produces RecordingToken, State, then two sibling Sources elements before any Extension.
        /// </summary>
        public void Write7_RecordingJobStateInformation(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobStateInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobStateInformation))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingJobStateInformation", "http://www.onvif.org/ver10/schema");
            }
            // Attributes from AnyAttr must be emitted right after the start tag. An XmlWriter
            // rejects attributes once child content has been written, so moving this loop below
            // the element writes would fail.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute attr = a[ia];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // WriteElementString skips a null value, so a missing RecordingToken or State results
            // in no element rather than an empty one.
            this.WriteElementString("RecordingToken", "http://www.onvif.org/ver10/schema", o.RecordingToken);
            this.WriteElementString("State", "http://www.onvif.org/ver10/schema", o.State);
            // Sources is repeated without a wrapper element. Each array item becomes its own
            // Sources element, and a null array writes none. A null item inside the array is
            // skipped quietly, because isNullable is false.
            global::Ion.Services.Web.OnVif.Common.RecordingJobStateSource[] a0 = ((global::Ion.Services.Web.OnVif.Common.RecordingJobStateSource[])(o.Sources));
            if ((a0 != null)) {
                for (int ia0 = 0; (ia0 < a0.Length); ia0++) {
                    this.Write5_RecordingJobStateSource("Sources", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobStateSource)(a0[ia0])), false, false);
                }
            }
            // Extension comes last, after all Sources, as the schema sequence requires. A null
            // Extension writes nothing.
            this.Write6_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Extension element, whose only content is the open-content elements in Any.
        /// </summary>
        private void Write6_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobStateInformationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobStateInformationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingJobStateInformationExtension", "http://www.onvif.org/ver10/schema");
            }
            // Each XmlElement in Any is copied as a literal node under its own name and namespace,
            // rather than being renamed to a fixed element name.
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                    if (((a1[ia1] != null) 
                                || (a1[ia1] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[ia1])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1[ia1]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one Sources entry: extra attributes, then SourceToken, State, Tracks, and finally
        /// any open-content elements. The open-content elements have to follow the typed children
        /// to keep the schema order.
        /// </summary>
        private void Write5_RecordingJobStateSource(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobStateSource o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobStateSource))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingJobStateSource", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a2 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a2 != null)) {
                for (int ia2 = 0; (ia2 < a2.Length); ia2++) {
                    System.Xml.XmlAttribute attr1 = a2[ia2];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr1)), o);
                }
            }
            // SourceToken is a SourceReference, a complex type with a Type attribute and a Token
            // child, so it has its own writer rather than WriteElementString.
            this.Write2_SourceReference("SourceToken", "http://www.onvif.org/ver10/schema", o.SourceToken, false, false);
            this.WriteElementString("State", "http://www.onvif.org/ver10/schema", o.State);
            // Tracks is a single wrapper element. The individual Track elements are nested inside
            // it by Write4.
            this.Write4_RecordingJobStateTracks("Tracks", "http://www.onvif.org/ver10/schema", o.Tracks, false, false);
            System.Xml.XmlElement[] a3 = ((System.Xml.XmlElement[])(o.Any));
            if ((a3 != null)) {
                for (int ia3 = 0; (ia3 < a3.Length); ia3++) {
                    if (((a3[ia3] != null) 
                                || (a3[ia3] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a3[ia3])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a3[ia3]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Tracks wrapper. Unlike Sources, this adds one element around the repeated
        /// Track children, so an empty Track array still yields an empty Tracks element when the
        /// wrapper object is non-null.
        /// </summary>
        private void Write4_RecordingJobStateTracks(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobStateTracks o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobStateTracks))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingJobStateTracks", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a4 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a4 != null)) {
                for (int ia4 = 0; (ia4 < a4.Length); ia4++) {
                    System.Xml.XmlAttribute attr2 = a4[ia4];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr2)), o);
                }
            }
            // Each array entry becomes one Track element, in array order. A null entry writes
            // nothing.
            global::Ion.Services.Web.OnVif.Common.RecordingJobStateTrack[] a5 = ((global::Ion.Services.Web.OnVif.Common.RecordingJobStateTrack[])(o.Track));
            if ((a5 != null)) {
                for (int ia5 = 0; (ia5 < a5.Length); ia5++) {
                    this.Write3_RecordingJobStateTrack("Track", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobStateTrack)(a5[ia5])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one Track: extra attributes, then SourceTag, Destination, Error, State, then
        /// open-content elements. Each string element is left out when its value is null.
        /// </summary>
        private void Write3_RecordingJobStateTrack(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobStateTrack o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobStateTrack))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RecordingJobStateTrack", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a6 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a6 != null)) {
                for (int ia6 = 0; (ia6 < a6.Length); ia6++) {
                    System.Xml.XmlAttribute attr3 = a6[ia6];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr3)), o);
                }
            }
            this.WriteElementString("SourceTag", "http://www.onvif.org/ver10/schema", o.SourceTag);
            this.WriteElementString("Destination", "http://www.onvif.org/ver10/schema", o.Destination);
            // Error sits between Destination and State in the sequence. Keeping this order matters
            // to readers that validate against the schema.
            this.WriteElementString("Error", "http://www.onvif.org/ver10/schema", o.Error);
            this.WriteElementString("State", "http://www.onvif.org/ver10/schema", o.State);
            System.Xml.XmlElement[] a7 = ((System.Xml.XmlElement[])(o.Any));
            if ((a7 != null)) {
                for (int ia7 = 0; (ia7 < a7.Length); ia7++) {
                    if (((a7[ia7] != null) 
                                || (a7[ia7] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a7[ia7])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a7[ia7]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a SourceReference element. Type is an attribute, while Token is a child element.
        /// </summary>
        private void Write2_SourceReference(string n, string ns, global::Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SourceReference))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("SourceReference", "http://www.onvif.org/ver10/schema");
            }
            // The Receiver URI is the attribute's default value. Leaving it out when Type equals
            // that default keeps the output shorter, and a schema-aware reader restores the same
            // value. Any other value is written out explicitly.
            if ((o.Type != "http://www.onvif.org/ver10/schema/Receiver")) {
                this.WriteAttribute("Type", "", o.Type);
            }
            // Open-content attributes come after Type. Both must be written before the Token
            // child.
            System.Xml.XmlAttribute[] a8 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a8 != null)) {
                for (int ia8 = 0; (ia8 < a8.Length); ia8++) {
                    System.Xml.XmlAttribute attr4 = a8[ia8];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr4)), o);
                }
            }
            // Token is the only typed child. A null Token omits the element.
            this.WriteElementString("Token", "http://www.onvif.org/ver10/schema", o.Token);
            System.Xml.XmlElement[] a9 = ((System.Xml.XmlElement[])(o.Any));
            if ((a9 != null)) {
                for (int ia9 = 0; (ia9 < a9.Length); ia9++) {
                    if (((a9[ia9] != null) 
                                || (a9[ia9] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a9[ia9])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a9[ia9]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class requires this override. Nothing is registered here, because every type in
        /// this graph is written by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
