namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingsResponse {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class XmlSerializationReaderGetRecordingsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id7_RecordingToken;
        
        private string id24_Location;
        
        private string id4_RecordingItem;
        
        private string id17_RecordingConfiguration;
        
        private string id15_TrackType;
        
        private string id22_SourceId;
        
        private string id23_Name;
        
        private string id5_GetRecordingsResponseItem;
        
        private string id18_Source;
        
        private string id1_GetRecordingsResponse;
        
        private string id2_Item;
        
        private string id10_GetTracksResponseList;
        
        private string id20_MaximumRetentionTime;
        
        private string id8_Configuration;
        
        private string id6_Item;
        
        private string id14_TrackConfiguration;
        
        private string id11_Track;
        
        private string id9_Tracks;
        
        private string id16_Description;
        
        private string id12_GetTracksResponseItem;
        
        private string id3_Item;
        
        private string id13_TrackToken;
        
        private string id19_Content;
        
        private string id21_RecordingSourceInformation;
        
        private string id25_Address;
        
        public object Read10_GetRecordingsResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(id1_GetRecordingsResponse) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read9_GetRecordingsResponse(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/recording/wsdl:GetRecordingsResponse");
            }
            return (object)o;
        }
        
        private Ion.Services.Web.OnVif.Recording.GetRecordingsResponse Read9_GetRecordingsResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                    ;
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Recording.GetRecordingsResponse o = new Ion.Services.Web.OnVif.Recording.GetRecordingsResponse();
            Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.RecordingItem = (Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((object)(Reader.LocalName) == (object)(id4_RecordingItem) && (object)(Reader.NamespaceURI) == (object)(id2_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem));
                        a_0[ca_0++] = Read8_GetRecordingsResponseItem(false, true);
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/recording/wsdl:RecordingItem");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/recording/wsdl:RecordingItem");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.RecordingItem = (Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem Read8_GetRecordingsResponseItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_GetRecordingsResponseItem && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                    ;
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem o = new Ion.Services.Web.OnVif.Common.GetRecordingsResponseItem();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_4 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute)); a_4[ca_4++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && (object)(Reader.LocalName) == (object)(id7_RecordingToken) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)(Reader.LocalName) == (object)(id8_Configuration) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Configuration = Read3_RecordingConfiguration(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)(Reader.LocalName) == (object)(id9_Tracks) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Tracks = Read7_GetTracksResponseList(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Configuration, http://www.onvif.org/ver10/schema:Tracks");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.GetTracksResponseList Read7_GetTracksResponseList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id10_GetTracksResponseList && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                    ;
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.GetTracksResponseList o = new Ion.Services.Web.OnVif.Common.GetTracksResponseList();
            Ion.Services.Web.OnVif.Common.GetTracksResponseItem[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }
            o.Track = (Ion.Services.Web.OnVif.Common.GetTracksResponseItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetTracksResponseItem), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Track = (Ion.Services.Web.OnVif.Common.GetTracksResponseItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetTracksResponseItem), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((object)(Reader.LocalName) == (object)(id11_Track) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.GetTracksResponseItem[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetTracksResponseItem));
                        a_0[ca_0++] = Read6_GetTracksResponseItem(false, true);
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Track");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Track");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Track = (Ion.Services.Web.OnVif.Common.GetTracksResponseItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetTracksResponseItem), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.GetTracksResponseItem Read6_GetTracksResponseItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id12_GetTracksResponseItem && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                    ;
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.GetTracksResponseItem o = new Ion.Services.Web.OnVif.Common.GetTracksResponseItem();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && (object)(Reader.LocalName) == (object)(id13_TrackToken) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.TrackToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)(Reader.LocalName) == (object)(id8_Configuration) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Configuration = Read5_TrackConfiguration(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)); a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackToken, http://www.onvif.org/ver10/schema:Configuration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.TrackConfiguration Read5_TrackConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id14_TrackConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                    ;
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.TrackConfiguration o = new Ion.Services.Web.OnVif.Common.TrackConfiguration();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && (object)(Reader.LocalName) == (object)(id15_TrackType) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.TrackType = Read4_TrackType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)(Reader.LocalName) == (object)(id16_Description) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Description = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else {
                        a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)); a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackType, http://www.onvif.org/ver10/schema:Description");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.TrackType Read4_TrackType(string s) {
            switch (s) {
                case @"Video": return Ion.Services.Web.OnVif.Common.TrackType.Video;
                case @"Audio": return Ion.Services.Web.OnVif.Common.TrackType.Audio;
                case @"Metadata": return Ion.Services.Web.OnVif.Common.TrackType.Metadata;
                case @"Extended": return Ion.Services.Web.OnVif.Common.TrackType.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.TrackType));
            }
        }
        
        private Ion.Services.Web.OnVif.Common.RecordingConfiguration Read3_RecordingConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id17_RecordingConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                    ;
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.RecordingConfiguration o = new Ion.Services.Web.OnVif.Common.RecordingConfiguration();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_4 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute)); a_4[ca_4++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && (object)(Reader.LocalName) == (object)(id18_Source) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Source = Read2_RecordingSourceInformation(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)(Reader.LocalName) == (object)(id19_Content) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Content = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)(Reader.LocalName) == (object)(id20_MaximumRetentionTime) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.MaximumRetentionTime = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Content, http://www.onvif.org/ver10/schema:MaximumRetentionTime");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.RecordingSourceInformation Read2_RecordingSourceInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id21_RecordingSourceInformation && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                    ;
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.RecordingSourceInformation o = new Ion.Services.Web.OnVif.Common.RecordingSourceInformation();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_4 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute)); a_4[ca_4++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && (object)(Reader.LocalName) == (object)(id22_SourceId) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.SourceId = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)(Reader.LocalName) == (object)(id23_Name) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)(Reader.LocalName) == (object)(id24_Location) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Location = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && (object)(Reader.LocalName) == (object)(id16_Description) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Description = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && (object)(Reader.LocalName) == (object)(id25_Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item)) {
                        o.Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else {
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SourceId, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Location, http://www.onvif.org/ver10/schema:Description, http://www.onvif.org/ver10/schema:Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            id7_RecordingToken = Reader.NameTable.Add(@"RecordingToken");
            id24_Location = Reader.NameTable.Add(@"Location");
            id4_RecordingItem = Reader.NameTable.Add(@"RecordingItem");
            id17_RecordingConfiguration = Reader.NameTable.Add(@"RecordingConfiguration");
            id15_TrackType = Reader.NameTable.Add(@"TrackType");
            id22_SourceId = Reader.NameTable.Add(@"SourceId");
            id23_Name = Reader.NameTable.Add(@"Name");
            id5_GetRecordingsResponseItem = Reader.NameTable.Add(@"GetRecordingsResponseItem");
            id18_Source = Reader.NameTable.Add(@"Source");
            id1_GetRecordingsResponse = Reader.NameTable.Add(@"GetRecordingsResponse");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/recording/wsdl");
            id10_GetTracksResponseList = Reader.NameTable.Add(@"GetTracksResponseList");
            id20_MaximumRetentionTime = Reader.NameTable.Add(@"MaximumRetentionTime");
            id8_Configuration = Reader.NameTable.Add(@"Configuration");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id14_TrackConfiguration = Reader.NameTable.Add(@"TrackConfiguration");
            id11_Track = Reader.NameTable.Add(@"Track");
            id9_Tracks = Reader.NameTable.Add(@"Tracks");
            id16_Description = Reader.NameTable.Add(@"Description");
            id12_GetTracksResponseItem = Reader.NameTable.Add(@"GetTracksResponseItem");
            id3_Item = Reader.NameTable.Add(@"");
            id13_TrackToken = Reader.NameTable.Add(@"TrackToken");
            id19_Content = Reader.NameTable.Add(@"Content");
            id21_RecordingSourceInformation = Reader.NameTable.Add(@"RecordingSourceInformation");
            id25_Address = Reader.NameTable.Add(@"Address");
        }
    }
}
