/*
 * Reads a GetAudioSourceConfigurationsResponse XML element back into objects through the
 * XmlSerializationReader base. Read84_Item checks the root element and calls Read83_Item, which
 * builds the response and calls Read82_AudioSourceConfiguration once for each Configurations
 * child. Names are matched by reference against strings that InitIDs places in the reader's name
 * table, so InitIDs must have run before any read method. Inside a configuration, unrecognised
 * attributes and elements are kept in its AnyAttr and Any arrays. Unknown content directly under
 * the response goes to UnknownNode.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationsResponse {
    public class XmlSerializationReaderGetAudioSourceConfigurationsResponse: System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Returns null when the reader is not on an element after MoveToContent, handing that node
        /// to UnknownNode. Throws when the root element has another name or namespace.
        /// </summary>
        public object Read84_Item() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // Casting both sides to object compares references. This works because the reader
                // returns names atomized in the same name table that InitIDs filled.
                if (((object) Reader.LocalName == (object)id1_Item && (object) Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read83_Item(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:GetAudioSourceConfigurationsResponse");
            }
            return (object)o;
        }

        global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse Read83_Item(bool isNullable, bool checkType) {
            // With checkType true, an xsi:type attribute, when present, must match the qualified
            // name tested below or the read throws; an absent xsi:type is accepted.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {}
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse o;
            o = new global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse();
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[] a_0 = null;
            int ca_0 = 0;
            // Attributes on the response element other than namespace declarations are reported
            // through UnknownNode; none are stored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty element such as <GetAudioSourceConfigurationsResponse/> has no children to
            // read. Configurations is set from the nothing collected so far, and the method
            // returns after skipping the element.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Configurations = (global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations1 and readerCount1 feed CheckReaderCount at the bottom of the loop,
            // which guards against a loop that stops advancing the reader.
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((object) Reader.LocalName == (object)id4_Configurations && (object) Reader.NamespaceURI == (object)id2_Item)) {
                        // EnsureArrayIndex grows a_0 when ca_0 reaches its length, and ca_0 counts
                        // the items actually read. For three Configurations children, ca_0 ends at
                        // 3 and ShrinkArray below trims the buffer to exactly three entries.
                        a_0 = (global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration));a_0[ca_0++] = Read82_AudioSourceConfiguration(false, true);
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text or other non-element nodes between the configurations are passed to
                    // UnknownNode, not stored.
                    UnknownNode((object)o, @"http://www.onvif.org/ver20/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.@Configurations = (global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration), true);
            ReadEndElement();
            return o;
        }

        global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration Read82_AudioSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_AudioSourceConfiguration && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {}
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration();
            System.Xml.XmlElement[] a_8 = null;
            int ca_8 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // paramsRead marks which named members have already been taken, so each is read at
            // most once: index 2 for the token attribute, 0 for Name, 1 for UseCount and 3 for
            // SourceToken. A repeated Name, UseCount or SourceToken element fails its check and
            // falls through to the Any collection.
            System.Boolean[] paramsRead = new System.Boolean[6];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[2] && ((object) Reader.LocalName == (object)id7_token && (object) Reader.NamespaceURI == (object)id3_Item)) {
                    o.@token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other non-namespace attribute is loaded as an XmlAttribute node from the
                    // reader's current position and appended to the AnyAttr buffer.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_9 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute));
                    a_9[ca_9++] = attr;
                }
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For an empty element, the token and extra attributes gathered above are kept, and
            // Name, UseCount and SourceToken stay at their defaults.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id8_Name && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id9_UseCount && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // XmlConvert.ToInt32 expects an XML Schema integer. Text such as 5 parses,
                        // while non-numeric text throws FormatException and out-of-range text
                        // throws OverflowException.
                        o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id10_SourceToken && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@SourceToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else {
                        // Elements matching none of the three named members, including repeats of
                        // one already read, are kept whole as XmlElement nodes in the Any buffer.
                        a_8 = (System.Xml.XmlElement[])EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlElement));a_8[ca_8++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The buffers only reach their final counts after the loop, so these assignments are
            // the ones that carry the collected extra attributes and elements.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        private System.String id9_UseCount;
        private System.String id2_Item;
        private System.String id6_Item;
        private System.String id1_Item;
        private System.String id10_SourceToken;
        private System.String id7_token;
        private System.String id3_Item;
        private System.String id4_Configurations;
        private System.String id5_AudioSourceConfiguration;
        private System.String id8_Name;

        /// <summary>
        /// Adds each name and namespace to the reader's name table and keeps the returned
        /// instances. This is what lets the read methods compare names by reference instead of by
        /// string comparison.
        /// </summary>
        protected override void InitIDs() {
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id1_Item = Reader.NameTable.Add(@"GetAudioSourceConfigurationsResponse");
            id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            id7_token = Reader.NameTable.Add(@"token");
            id3_Item = Reader.NameTable.Add(@"");
            id4_Configurations = Reader.NameTable.Add(@"Configurations");
            id5_AudioSourceConfiguration = Reader.NameTable.Add(@"AudioSourceConfiguration");
            id8_Name = Reader.NameTable.Add(@"Name");
        }
    }
}
