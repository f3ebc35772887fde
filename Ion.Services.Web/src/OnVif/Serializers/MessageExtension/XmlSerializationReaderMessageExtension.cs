/*
 * Turns a MessageExtension element into a MessageExtension object whose Any array holds every
 * child element as an XmlElement. XmlSerializer1 supplies this reader and the matching writer, and
 * MessageExtensionSerializer sends Deserialize to Read3_MessageExtension. Read3_MessageExtension
 * checks the root name and namespace, then hands the element to Read2_MessageExtension, which
 * fills the object. Every name comparison depends on InitIDs having put the strings in the
 * reader's name table first.
 */
namespace Ion.Services.Web.OnVif.Serializers.MessageExtension {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderMessageExtension : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Atomized strings set by InitIDs. The read methods compare them to reader names by
        /// reference, which works only because both come from the same name table.
        /// </summary>
        private string id3_Item;
        
        private string id2_Item;
        
        private string id1_MessageExtension;

        /// <summary>
        /// When the reader is not on an element, the node is reported through UnknownNode and null
        /// is returned. A root element with a different local name or namespace throws instead.
        /// Passing true, true lets an xsi:nil root come back as null and makes Read2 check any
        /// xsi:type.
        /// </summary>
        public object Read3_MessageExtension() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_MessageExtension))
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = Read2_MessageExtension(true, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @":MessageExtension");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds one MessageExtension from the current element. Every child element, whatever its
        /// name, is read whole into Any. Attributes other than xmlns declarations, and non-element
        /// children such as text, are reported through UnknownNode and are not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MessageExtension Read2_MessageExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                // A missing xsi:type is accepted, and so is one naming MessageExtension in the
                // schema namespace held by id3_Item; any other type name throws.
                if (((object)(xsiType) == null) 
                            || (((object)(xsiType.Name) == (object)(this.id1_MessageExtension))
                            && ((object)(xsiType.Namespace) == (object)(this.id3_Item)))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MessageExtension o = new Ion.Services.Web.OnVif.Common.MessageExtension();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no content to loop over. The reader is moved past it, and
            // Any comes from the still-null buffer, which ShrinkArray leaves null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_1 = 0;
            int readerCount_1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // EnsureArrayIndex grows the buffer whenever ca_1 reaches its length. For
                    // three children ca_1 ends at 3, and ShrinkArray copies just those three
                    // entries into Any.
                    a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                // When the library's advance check is on, this throws if a pass leaves the reader
                // where it was, so a node the body fails to consume cannot loop forever.
                CheckReaderCount(ref whileIterations_1, ref readerCount_1);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The base reader calls this during initialization, before any Read method runs. Adding
        /// each string to the reader's own NameTable yields the same instances the reader returns
        /// for matching names, which is what the reference comparisons rely on.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id2_Item = Reader.NameTable.Add(@"");
            this.id1_MessageExtension = Reader.NameTable.Add(@"MessageExtension");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// The base XmlSerializer calls these to get the reader or writer for each Deserialize or
        /// Serialize call. That is why the casts in MessageExtensionSerializer hold.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderMessageExtension();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterMessageExtension();
        }
    }
    
    public sealed class MessageExtensionSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Tests only the start element's name and namespace through IsStartElement, which first
        /// moves past whitespace and comments. It does not look at xsi:type or at the content.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"MessageExtension", @"");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterMessageExtension)(writer)).Write3_MessageExtension(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderMessageExtension)(reader)).Read3_MessageExtension();
        }
    }
}
