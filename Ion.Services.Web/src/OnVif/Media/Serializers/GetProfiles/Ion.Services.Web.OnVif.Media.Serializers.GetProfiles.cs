/*
 * Provides XmlSerializer support for the GetProfiles request, an element that carries no data of
 * its own. XmlSerializationWriterGetProfiles writes it as a single element with no content.
 * XmlSerializationReaderGetProfiles reads it back and passes any attribute or child it meets to
 * UnknownNode. XmlSerializer1 acts as the factory for that reader and writer pair, and
 * GetProfilesSerializer routes Serialize and Deserialize to their entry points.
 * XmlSerializerContract exposes the same pieces through lookup tables keyed by type and namespace.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetProfiles {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetProfiles : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Starts the document, then writes either an empty tag for null or the element built by
        /// Write3_GetProfiles. Both paths give a GetProfiles element with no content in the media
        /// namespace.
        /// </summary>
        public void Write4_GetProfiles(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetProfiles", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write3_GetProfiles("GetProfiles", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetProfiles)(o)), false, false);
        }
        
        /// <summary>
        /// GetProfiles has no members, so nothing is written between the start and end tags. The
        /// only checks are the null handling and the rejection of a derived type when needType is
        /// false.
        /// </summary>
        private void Write3_GetProfiles(string n, string ns, Ion.Services.Web.OnVif.Media.GetProfiles o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                global::System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media.GetProfiles))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    public class XmlSerializationReaderGetProfiles : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These are atomized names from the reader's NameTable, filled by InitIDs. The Read
        /// methods compare names against them by reference, so InitIDs must have run before any
        /// Read method.
        /// </summary>
        private string id1_GetProfiles;
        
        private string id2_Item;
        
        private string id3_Item;
        
        /// <summary>
        /// Moves to the first content node. An element there must be GetProfiles in the media
        /// namespace, or CreateUnknownNodeException is thrown. A non-element node goes to
        /// UnknownNode and null is returned.
        /// </summary>
        public object Read4_GetProfiles() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference comparison is enough here because LocalName and NamespaceURI come from
                // the same NameTable the ids were added to.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetProfiles) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read3_GetProfiles(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetProfiles");
            }
            return o;
        }
        
        /// <summary>
        /// Builds an empty GetProfiles. With checkType set, an xsi:type other than the one named by
        /// id3_Item and id2_Item throws. With isNullable set, an xsi:nil element returns null. The
        /// type has no members, so every attribute and child is treated as unknown, and the only
        /// effect is moving the reader.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetProfiles Read3_GetProfiles(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id3_Item) 
                            || (object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetProfiles o = new Ion.Services.Web.OnVif.Media.GetProfiles();
            // The array has zero length because GetProfiles has no members whose reading needs
            // tracking.
            bool[] paramsRead = new bool[0];
            // Loop over any explicitly declared xmlns: attributes, ignoring them
            // since they're handled by the XmlReader.
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing element has no children and no end tag, so it is skipped whole and
            // the new object is returned.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // Consumes each child node up to the matching end tag. CheckReaderCount watches that
            // the reader keeps advancing, so a node that is never consumed cannot keep the loop
            // running.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing GetProfiles tag, leaving the reader on the next node after it.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds the element name and the namespaces to the reader's NameTable, so the reference
        /// comparisons in the Read methods can match.
        /// </summary>
        protected override void InitIDs() {
            this.id1_GetProfiles = this.Reader.NameTable.Add("GetProfiles");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            this.id3_Item = this.Reader.NameTable.Add("");
        }
    }
    
    /// <summary>
    /// Links the framework's XmlSerializer to this reader and writer pair. Each call to
    /// CreateReader or CreateWriter returns a new instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetProfiles();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetProfiles();
        }
    }
    
    public sealed class GetProfilesSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the reader is on a GetProfiles start element in the media
        /// namespace.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetProfiles", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer passed in comes from CreateWriter, so the cast to
        /// XmlSerializationWriterGetProfiles matches.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetProfiles)(writer)).Write4_GetProfiles(objectToSerialize);
        }
        
        /// <summary>
        /// The reader passed in comes from CreateReader, so the cast to
        /// XmlSerializationReaderGetProfiles matches.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetProfiles)(reader)).Read4_GetProfiles();
        }
    }
    
    /// <summary>
    /// Describes what this code can serialize. Its tables map a key, built from the GetProfiles
    /// type name and its namespace, to the entry-point method names and to a serializer instance.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetProfiles();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetProfiles();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local variable and stored only if the field is still
                // null, so later calls return the table stored first.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetProfiles:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read4_GetProfiles";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetProfiles:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write4_GetProfiles";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetProfiles:http://www.onvif.org/ver10/media/wsdl::False:", new GetProfilesSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact type matches; a subclass of GetProfiles returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetProfiles))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on every call for GetProfiles, and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetProfiles))) {
                return new GetProfilesSerializer();
            }
            return null;
        }
    }
}
