/*
 * Reads and writes the SetHostnameFromDHCP request element in the ONVIF device service namespace
 * as XML. SetHostnameFromDHCPSerializer gates input on that root element, and XmlSerializer1
 * supplies the reader and writer it later casts back to their concrete types. InitIDs interns the
 * expected names in the reader's name table, so the read methods compare names by reference. Read3
 * accepts only the matching root and hands off to Read2, which builds the object and fills
 * FromDHCP from the first matching child.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.SetHostnameFromDHCP {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    public class XmlSerializationReaderSetHostnameFromDHCP : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// The id fields are filled by InitIDs and must be set before any Read method runs, or
        /// every name check fails.
        /// </summary>
        private string id2_Item;
        private string id4_FromDHCP;
        private string id1_SetHostnameFromDHCP;
        private string id3_Item;
        public object Read3_SetHostnameFromDHCP() {
            object o = null;
            Reader.MoveToContent();
            if (((System.Xml.XmlNodeType)Reader.NodeType) == System.Xml.XmlNodeType.Element) {
                // Comparing by object reference works because the reader returns names from the
                // same name table that InitIDs added them to.
                if (((object)Reader.LocalName == (object)id1_SetHostnameFromDHCP) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_SetHostnameFromDHCP(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content at the root, such as text, goes to UnknownNode with the
                // expected element named, and null is returned.
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetHostnameFromDHCP");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP Read2_SetHostnameFromDHCP(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // When checkType is set, xsi:type must be absent or match id3_Item in the device
            // namespace; any other type throws.
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)id3_Item) && ((object)xsiType.Namespace == (object)id2_Item)))
            {
            }
            else
                throw CreateUnknownTypeException(xsiType);
}
            // Read3 passes false for both flags, so a nil root is not returned as null there.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP o;
            o = new Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP();
            // Once FromDHCP is read, a second FromDHCP element is routed to UnknownNode instead of
            // overwriting the value.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty element such as <SetHostnameFromDHCP/> yields an object with FromDHCP left
            // at false.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount uses these counters to detect a loop pass that fails to advance the
            // reader.
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_FromDHCP) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // XmlConvert.ToBoolean accepts "true", "false", "1" or "0"; other text
                        // throws a FormatException.
                        o.FromDHCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:FromDHCP");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:FromDHCP");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the reader sits after the whole element.
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id4_FromDHCP = Reader.NameTable.Add(@"FromDHCP");
            id1_SetHostnameFromDHCP = Reader.NameTable.Add(@"SetHostnameFromDHCP");
            id3_Item = Reader.NameTable.Add(@"");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetHostnameFromDHCP();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetHostnameFromDHCP();
        }
    }
    
    public sealed class SetHostnameFromDHCPSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Only the root name and namespace are checked; the content is validated during
            // reading.
            return xmlReader.IsStartElement(@"SetHostnameFromDHCP", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetHostnameFromDHCP)writer).Write3_SetHostnameFromDHCP(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetHostnameFromDHCP)reader).Read3_SetHostnameFromDHCP();
        }
    }
}

#pragma warning restore 1591
