/*
 * Converts GetStatus request objects to and from XML in the ONVIF imaging wsdl namespace; the
 * request has one child, VideoSourceToken. On the writing side, Write3_GetStatus starts the
 * document and handles a null root, then Write2_GetStatus writes the element and its child. On the
 * reading side, Read3_GetStatus checks that the root element is GetStatus and hands off to
 * Read2_GetStatus, which builds the object. The reader compares names by reference against the id
 * fields, so InitIDs must fill them from the reader's own NameTable before any Read method runs.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetStatus {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetStatus : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null argument still produces a document holding an empty GetStatus element, so output
        /// always has a root. A non-null argument that is not a GetStatus fails the cast. A
        /// subclass gets past the cast but fails the exact-type check in Write2_GetStatus.
        /// </summary>
        public void Write3_GetStatus(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetStatus", "http://www.onvif.org/ver20/imaging/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write2_GetStatus("GetStatus", "http://www.onvif.org/ver20/imaging/wsdl", ((Ion.Services.Web.OnVif.Imaging.GetStatus)(o)), false, false);
        }
        
        /// <summary>
        /// For null, isNullable decides between writing an xsi:nil tag and writing nothing at all.
        /// When needType is false, only the exact runtime type GetStatus is accepted, so a subclass
        /// throws instead of being written.
        /// </summary>
        private void Write2_GetStatus(string n, string ns, Ion.Services.Web.OnVif.Imaging.GetStatus o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Imaging.GetStatus))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/imaging/wsdl");
            }
            // VideoSourceToken is the only child, and it goes in the same imaging namespace as its
            // parent, which is the namespace Read2_GetStatus expects when matching it.
            this.WriteElementString("VideoSourceToken", "http://www.onvif.org/ver20/imaging/wsdl", o.VideoSourceToken);
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    
    public class XmlSerializationReaderGetStatus : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold atomized names that InitIDs adds to the reader's NameTable. The read
        /// methods compare them with LocalName and NamespaceURI by object reference, which is
        /// correct only because both sides come from that same NameTable.
        /// </summary>
        private string id1_GetStatus;

        private string id4_VideoSourceToken;

        private string id3_Item;

        private string id2_Item;

        /// <summary>
        /// MoveToContent skips the prolog and whitespace. A GetStatus element in the imaging
        /// namespace is parsed. Any other element throws. A node that is not an element goes to
        /// UnknownNode, and the method then returns null.
        /// </summary>
        public object Read3_GetStatus() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetStatus)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                {
                    o = this.Read2_GetStatus(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/imaging/wsdl:GetStatus");
            }
            return o;
        }
        
        /// <summary>
        /// Read3_GetStatus passes false for both flags, so on that path neither the nil check nor
        /// the xsi:type check runs.
        /// </summary>
        private Ion.Services.Web.OnVif.Imaging.GetStatus Read2_GetStatus(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Imaging.GetStatus o;
            o = new Ion.Services.Web.OnVif.Imaging.GetStatus();
            // Marks VideoSourceToken as taken. For example, with two VideoSourceToken children the
            // first sets the property and the second goes to UnknownNode.
            bool[] paramsRead = new bool[1];
            // Namespace declarations are allowed. Every other attribute on GetStatus is reported
            // through UnknownNode, since the object keeps no attributes.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // For an empty element such as <GetStatus/>, the method returns the new object with
            // VideoSourceToken unset. Skip moves past the element so the reader ends up where the
            // non-empty path would leave it.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            // Reads children until the parent's end tag, or stops if the input ends (NodeType
            // None).
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_VideoSourceToken)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.VideoSourceToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken");
                }
                this.Reader.MoveToContent();
                // Guards the loop from spinning forever when an iteration fails to move the reader
                // forward.
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The base reader calls this during initialization, before any Read method, so the id
        /// fields are set before they are compared.
        /// </summary>
        protected override void InitIDs() {
            this.id1_GetStatus = this.Reader.NameTable.Add("GetStatus");
            this.id4_VideoSourceToken = this.Reader.NameTable.Add("VideoSourceToken");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver20/imaging/wsdl");
        }
    }
}
