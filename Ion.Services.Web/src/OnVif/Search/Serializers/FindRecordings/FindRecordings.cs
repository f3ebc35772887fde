/*
 * Reads an ONVIF search FindRecordings request from XML into an
 * Ion.Services.Web.OnVif.Search.FindRecordings object, and registers that reader and a matching
 * writer with the XmlSerializer machinery. Read6_FindRecordings checks the root element and hands
 * off to Read5_FindRecordings. That method reads Scope through Read4_SearchScope, which in turn
 * reads each IncludedSources item through Read2_SourceReference and the Extension through
 * Read3_SearchScopeExtension. All read methods share the reader's name table. InitIDs puts every
 * expected name and namespace into that table, and the readers compare names by reference, so
 * InitIDs must run against the same reader before any read. FindRecordingsSerializer and
 * XmlSerializerContract expose the pair only for the FindRecordings type.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Search.Serializers.FindRecordings {
    public class XmlSerializationReaderFindRecordings: System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each of these fields holds a string taken from the reader's name table by InitIDs. Each
        /// is null until InitIDs runs, and every comparison against one is by reference, not by
        /// string content.
        /// </summary>
        private string id3_Item;
        private string id5_MaxMatches;
        private string id4_Scope;
        private string id11_RecordingInformationFilter;
        private string id13_SearchScopeExtension;
        private string id9_IncludedSources;
        private string id2_Item;
        private string id16_Token;
        private string id15_Type;
        private string id12_Extension;
        private string id8_Item;
        private string id14_SourceReference;
        private string id1_FindRecordings;
        private string id6_KeepAliveTime;
        private string id7_SearchScope;
        private string id10_IncludedRecordings;

        /// <summary>
        /// Entry point called by FindRecordingsSerializer.Deserialize. It returns the parsed
        /// request, or null when the first content node is not an element.
        /// </summary>
        public object Read6_FindRecordings() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both the name and the namespace must match by reference. This works only because
                // XmlReader returns the same string instances that InitIDs placed in the name
                // table.
                if (((object)Reader.LocalName == (object)id1_FindRecordings) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read5_FindRecordings(false, true);
                }
                else {
                    // A root element with any other name or namespace is rejected outright, not
                    // skipped.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Reached when there is no element at all, for example when the document has
                // ended. The object stays null and the method returns null.
                UnknownNode(null, "http://www.onvif.org/ver10/search/wsdl:FindRecordings");
            }
            return (object)o;
        }

        /// <summary>
        /// Builds a FindRecordings from the current element. Its three children may come in any
        /// order, but each one is accepted only once.
        /// </summary>
        Ion.Services.Web.OnVif.Search.FindRecordings Read5_FindRecordings(bool isNullable, bool checkType) {
            // When an xsi:type attribute is present it must name exactly the expected type and
            // namespace; any other type, including a derived one, throws. Callers here pass
            // isNullable as false, so ReadNull is never consulted and isNull stays false.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && xsiType != null) {
                if (!((object)xsiType.Name == (object)id3_Item) || !((object)xsiType.Namespace == (object)id2_Item)) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Search.FindRecordings o;
            o = new Ion.Services.Web.OnVif.Search.FindRecordings();
            // One flag per known child: 0 is Scope, 1 is MaxMatches, 2 is KeepAliveTime. Once a
            // flag is set, a repeat of that element falls through to UnknownNode instead of
            // overwriting the first value.
            bool[] paramsRead = new bool[3];
            // Namespace declarations are allowed; every other attribute on this element is
            // reported through UnknownNode and not stored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // For an empty element such as <FindRecordings/>, Skip moves past it and the object is
            // returned with every property at its default.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop stops at the parent's end tag or at the end of input. MoveToContent at the
            // bottom of each pass skips comments and whitespace.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_Scope) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.Scope = Read4_SearchScope(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_MaxMatches) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // The Specified flag is set before the text is parsed. If
                        // XmlConvert.ToInt32 throws on non-numeric or out-of-range text, the
                        // exception propagates and the object is discarded anyway.
                        o.MaxMatchesSpecified = true;
                        o.MaxMatches = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_KeepAliveTime) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // The duration text is kept as a string, with its whitespace collapsed,
                        // and not parsed further here.
                        o.KeepAliveTime = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode((object)o, "http://www.onvif.org/ver10/search/wsdl:Scope, http://www.onvif.org/ver10/search/wsdl:MaxMatches, http://www.onvif.org/ver10/search/wsdl:KeepAliveTime");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/search/wsdl:Scope, http://www.onvif.org/ver10/search/wsdl:MaxMatches, http://www.onvif.org/ver10/search/wsdl:KeepAliveTime");
                }
                Reader.MoveToContent();
                // Passes both counters to the base class so it can detect a loop pass that fails
                // to move the reader forward.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag of FindRecordings so the caller's reader is positioned
            // after it.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a SearchScope. IncludedSources and IncludedRecordings may repeat without limit
        /// and are gathered into growable buffers, while RecordingInformationFilter and Extension
        /// are each taken once.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SearchScope Read4_SearchScope(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && xsiType != null) {
                if (!((object)xsiType.Name == (object)id7_SearchScope) || !((object)xsiType.Namespace == (object)id8_Item)) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SearchScope o;
            o = new Ion.Services.Web.OnVif.Common.SearchScope();
            Ion.Services.Web.OnVif.Common.SourceReference[] includedSources = null;
            int includedSourcesCount = 0;
            string[] includedRecordings = null;
            int includedRecordingsCount = 0;
            System.Xml.XmlAttribute[] anyAttributes = null;
            int anyAttributesCount = 0;
            // Only indexes 2 and 3 are used, to guard the single RecordingInformationFilter and
            // the single Extension. The two list elements are never guarded.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Every attribute other than a namespace declaration is copied into the
                    // document as an XmlAttribute. These copies are kept in AnyAttr, so unknown
                    // attributes survive round trips instead of being dropped.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    anyAttributes = (System.Xml.XmlAttribute[])EnsureArrayIndex(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute));anyAttributes[anyAttributesCount++] = attr;
                }
            }
            // The arrays are trimmed to their counts here, right after the attribute pass, so that
            // an empty element returns a consistent object. With isNullable true, a list that
            // never started stays null rather than becoming an empty array.
            o.IncludedSources = (Ion.Services.Web.OnVif.Common.SourceReference[])ShrinkArray(includedSources, includedSourcesCount, typeof(Ion.Services.Web.OnVif.Common.SourceReference), true);
            o.IncludedRecordings = (string[])ShrinkArray(includedRecordings, includedRecordingsCount, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty <Scope/> still keeps any attributes it carried, but IncludedSources and
            // IncludedRecordings remain null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.IncludedSources = (Ion.Services.Web.OnVif.Common.SourceReference[])ShrinkArray(includedSources, includedSourcesCount, typeof(Ion.Services.Web.OnVif.Common.SourceReference), true);
                o.IncludedRecordings = (string[])ShrinkArray(includedRecordings, includedRecordingsCount, typeof(string), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((object)Reader.LocalName == (object)id9_IncludedSources) && ((object)Reader.NamespaceURI == (object)id8_Item)) {
                        // EnsureArrayIndex returns a buffer with room for the next index, growing
                        // it when full. The count is incremented only after the item has been read
                        // into the slot.
                        includedSources = (Ion.Services.Web.OnVif.Common.SourceReference[])EnsureArrayIndex(includedSources, includedSourcesCount, typeof(Ion.Services.Web.OnVif.Common.SourceReference));includedSources[includedSourcesCount++] = Read2_SourceReference(false, true);
                    }
                    else if (((object)Reader.LocalName == (object)id10_IncludedRecordings) && ((object)Reader.NamespaceURI == (object)id8_Item)) {
                        // For example, three IncludedRecordings elements leave
                        // includedRecordingsCount at 3. The final ShrinkArray then yields a string
                        // array of length 3.
                        includedRecordings = (string[])EnsureArrayIndex(includedRecordings, includedRecordingsCount, typeof(string));includedRecordings[includedRecordingsCount++] = Reader.ReadElementString();
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id11_RecordingInformationFilter) && ((object)Reader.NamespaceURI == (object)id8_Item)) {
                        o.RecordingInformationFilter = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id12_Extension) && ((object)Reader.NamespaceURI == (object)id8_Item)) {
                        o.Extension = Read3_SearchScopeExtension(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                        // Any other child, including a second RecordingInformationFilter or a
                        // second Extension, goes to UnknownNode and is not kept.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:IncludedSources, http://www.onvif.org/ver10/schema:IncludedRecordings, http://www.onvif.org/ver10/schema:RecordingInformationFilter, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:IncludedSources, http://www.onvif.org/ver10/schema:IncludedRecordings, http://www.onvif.org/ver10/schema:RecordingInformationFilter, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The final trim runs again after the child loop, because the earlier assignments were
            // made before any list items had been read.
            o.IncludedSources = (Ion.Services.Web.OnVif.Common.SourceReference[])ShrinkArray(includedSources, includedSourcesCount, typeof(Ion.Services.Web.OnVif.Common.SourceReference), true);
            o.IncludedRecordings = (string[])ShrinkArray(includedRecordings, includedRecordingsCount, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an Extension container that accepts any child elements. Each child element is kept
        /// as a raw XmlElement in Any, whatever its name.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SearchScopeExtension Read3_SearchScopeExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && xsiType != null) {
                if (!((object)xsiType.Name == (object)id13_SearchScopeExtension) || !((object)xsiType.Namespace == (object)id8_Item)) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SearchScopeExtension o;
            o = new Ion.Services.Web.OnVif.Common.SearchScopeExtension();
            System.Xml.XmlElement[] anyElements = null;
            int anyElementsCount = 0;
            bool[] paramsRead = new bool[1];
            // Attributes are not kept on this type. Every attribute other than a namespace
            // declaration goes to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Because this branch matches any element, no element child is ever rejected.
                    // Only non-element content such as text reaches UnknownNode.
                    anyElements = (System.Xml.XmlElement[])EnsureArrayIndex(anyElements, anyElementsCount, typeof(System.Xml.XmlElement));anyElements[anyElementsCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one IncludedSources entry. The Type attribute and the Token child are typed, and
        /// everything else is preserved in AnyAttr and Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && xsiType != null) {
                if (!((object)xsiType.Name == (object)id14_SourceReference) || !((object)xsiType.Namespace == (object)id8_Item)) throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SourceReference o;
            o = new Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] anyElements = null;
            int anyElementsCount = 0;
            System.Xml.XmlAttribute[] anyAttributes = null;
            int anyAttributesCount = 0;
            // Index 2 guards the Type attribute and index 0 guards the Token element; the other
            // slots are not used.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // Type is matched by reference against the name table entries. A second matching
                // attribute falls into the else branch and is stored in AnyAttr.
                if (!paramsRead[2] && ((object)Reader.LocalName == (object)id15_Type) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
                    // Leading and trailing whitespace is removed and inner runs are collapsed, so
                    // " a  b " becomes "a b".
                    o.Type = CollapseWhitespace(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    anyAttributes = (System.Xml.XmlAttribute[])EnsureArrayIndex(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute));anyAttributes[anyAttributesCount++] = attr;
                }
            }
            // The trim happens before the empty-element check so that a self-closing
            // SourceReference still exposes its attributes.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Only the first Token is typed. A repeated Token, like any other element, is
                    // captured as an XmlElement in Any.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id16_Token) && ((object)Reader.NamespaceURI == (object)id8_Item)) {
                        o.Token = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        anyElements = (System.Xml.XmlElement[])EnsureArrayIndex(anyElements, anyElementsCount, typeof(System.Xml.XmlElement));anyElements[anyElementsCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Text or other non-element content inside SourceReference is reported through
                    // UnknownNode and not stored.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Token");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No callbacks are registered, because none of the types read here use multi-referenced or
        /// encoded objects.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Each Add returns the table's single shared instance for that string, and the read
        /// methods depend on this for their reference comparisons. The table belongs to the current
        /// reader, so these values are only valid for that reader.
        /// </summary>
        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add("");
            id5_MaxMatches = Reader.NameTable.Add("MaxMatches");
            id4_Scope = Reader.NameTable.Add("Scope");
            id11_RecordingInformationFilter = Reader.NameTable.Add("RecordingInformationFilter");
            id13_SearchScopeExtension = Reader.NameTable.Add("SearchScopeExtension");
            id9_IncludedSources = Reader.NameTable.Add("IncludedSources");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/search/wsdl");
            id16_Token = Reader.NameTable.Add("Token");
            id15_Type = Reader.NameTable.Add("Type");
            id12_Extension = Reader.NameTable.Add("Extension");
            id8_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id14_SourceReference = Reader.NameTable.Add("SourceReference");
            id1_FindRecordings = Reader.NameTable.Add("FindRecordings");
            id6_KeepAliveTime = Reader.NameTable.Add("KeepAliveTime");
            id7_SearchScope = Reader.NameTable.Add("SearchScope");
            id10_IncludedRecordings = Reader.NameTable.Add("IncludedRecordings");
        }
    }

    /// <summary>
    /// Base for the typed serializer. It ties XmlSerializer's Serialize and Deserialize paths to
    /// the FindRecordings reader and writer classes.
    /// </summary>
    public abstract class XmlSerializer1: System.Xml.Serialization.XmlSerializer {
        /// <summary>
        /// A new reader is returned on each call, so no parse state is shared between
        /// deserializations.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderFindRecordings();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterFindRecordings();
        }
    }

    public sealed class FindRecordingsSerializer : XmlSerializer1 {

        /// <summary>
        /// IsStartElement moves to content and then tests both the local name and the namespace. A
        /// FindRecordings element in any other namespace therefore returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("FindRecordings", "http://www.onvif.org/ver10/search/wsdl");
        }

        /// <summary>
        /// The writer is cast to the concrete FindRecordings writer, so a writer of any other type
        /// throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterFindRecordings)writer).Write6_FindRecordings(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // The reader passed in comes from CreateReader, which is why this cast to the
            // FindRecordings reader holds.
            return ((XmlSerializationReaderFindRecordings)reader).Read6_FindRecordings();
        }
    }

    /// <summary>
    /// Lets XmlSerializer find the read and write methods and the typed serializer for
    /// FindRecordings by key. Unknown types are reported through CanSerialize and GetSerializer.
    /// </summary>
    public class XmlSerializerContract: global::System.Xml.Serialization.XmlSerializerImplementation {
        private global::System.Collections.Hashtable readMethods = null;

        private global::System.Collections.Hashtable writeMethods = null;

        private global::System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// A new reader instance is created on each access, not cached.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get {
            return new XmlSerializationReaderFindRecordings();
        }}

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get {
            return new XmlSerializationWriterFindRecordings();
        }}

        /// <summary>
        /// Built lazily on first access. The key combines the type name, the namespace and a
        /// nullability flag, and it maps to the name of the entry read method.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods { get {
            if (this.readMethods == null) {
                global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                _tmp["Ion.Services.Web.OnVif.Search.FindRecordings:http://www.onvif.org/ver10/search/wsdl::False:"] = "Read6_FindRecordings";
                // The second null check assigns the table only if the field is still unset, so a
                // table already stored by an earlier call is not replaced.
                if (readMethods == null) readMethods = _tmp;
            }
            return this.readMethods;
        }}

        public override global::System.Collections.Hashtable WriteMethods { get {
            if (this.writeMethods == null) {
                global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                _tmp["Ion.Services.Web.OnVif.Search.FindRecordings:http://www.onvif.org/ver10/search/wsdl::False:"] = "Write6_FindRecordings";
                if (writeMethods == null) writeMethods = _tmp;
            }
            return this.writeMethods;
        }}

        public override global::System.Collections.Hashtable TypedSerializers { get {
            if (this.typedSerializers == null) {
                global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                // Add is used here instead of the indexer, but this makes no difference because
                // the table is fresh and holds a single key.
                _tmp.Add("Ion.Services.Web.OnVif.Search.FindRecordings:http://www.onvif.org/ver10/search/wsdl::False:", new FindRecordingsSerializer());
                if (typedSerializers == null) typedSerializers = _tmp;
            }
            return this.typedSerializers;
        }}

        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Search.FindRecordings)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // A new FindRecordingsSerializer is created for each request. Any type other than
            // FindRecordings gets null, which matches CanSerialize returning false.
            if (type == typeof(Ion.Services.Web.OnVif.Search.FindRecordings)) return new FindRecordingsSerializer();
            return null;
        }
    }
}
