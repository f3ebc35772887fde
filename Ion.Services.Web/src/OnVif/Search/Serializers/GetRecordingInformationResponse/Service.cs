namespace Ion.Services.Web.OnVif.Search.Serializers.GetRecordingInformationResponse {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4213.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlSerializationReaderGetRecordingInformationResponse : System.Xml.Serialization.XmlSerializationReader {
        private string id6_RecordingToken;
        private string id2_Item;
        private string id22_Location;
        private string id18_DataTo;
        private string id15_TrackType;
        private string id14_TrackToken;
        private string id8_EarliestRecording;
        private string id21_Name;
        private string id5_Item;
        private string id4_RecordingInformation;
        private string id7_Source;
        private string id12_RecordingStatus;
        private string id23_Address;
        private string id13_TrackInformation;
        private string id17_DataFrom;
        private string id9_LatestRecording;
        private string id20_SourceId;
        private string id11_Track;
        private string id16_Description;
        private string id19_RecordingSourceInformation;
        private string id3_Item;
        private string id10_Content;
        private string id1_Item;

        public object Read8_Item() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object)Reader.LocalName == (object)id1_Item) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read7_Item(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/search/wsdl:GetRecordingInformationResponse");
            }
            return (object)o;
        }

        Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse Read7_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse o;
            o = new Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_RecordingInformation) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.RecordingInformation = Read6_RecordingInformation(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:RecordingInformation");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:RecordingInformation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }

        Ion.Services.Web.OnVif.Common.RecordingInformation Read6_RecordingInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id4_RecordingInformation && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.RecordingInformation o;
            o = new Ion.Services.Web.OnVif.Common.RecordingInformation();
            Ion.Services.Web.OnVif.Common.TrackInformation[] a_2_0 = null;
            int a_2_0_Idx = 0;
            System.Xml.XmlElement[] a_3_0 = null;
            int a_3_0_Idx = 0;
            System.Xml.XmlAttribute[] a_4_0 = null;
            int a_4_0_Idx = 0;
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttr);
                    a_4_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlAttribute)); a_4_0[a_4_0_Idx++] = anyAttr;
                }
            }
            o.Track = (Ion.Services.Web.OnVif.Common.TrackInformation[])ShrinkArray(a_2_0, a_2_0_Idx, typeof(Ion.Services.Web.OnVif.Common.TrackInformation), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3_0, a_3_0_Idx, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Track = (Ion.Services.Web.OnVif.Common.TrackInformation[])ShrinkArray(a_2_0, a_2_0_Idx, typeof(Ion.Services.Web.OnVif.Common.TrackInformation), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3_0, a_3_0_Idx, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id6_RecordingToken) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id7_Source) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.Source = Read2_RecordingSourceInformation(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id8_EarliestRecording) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.EarliestRecordingSpecified = true;
                        o.EarliestRecording = ToDateTime(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id9_LatestRecording) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.LatestRecordingSpecified = true;
                        o.LatestRecording = ToDateTime(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id10_Content) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.Content = Reader.ReadElementString();
                        paramsRead[4] = true;
                    }
                    else if (((object)Reader.LocalName == (object)id11_Track) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        a_2_0 = (Ion.Services.Web.OnVif.Common.TrackInformation[])EnsureArrayIndex(a_2_0, a_2_0_Idx, typeof(Ion.Services.Web.OnVif.Common.TrackInformation)); a_2_0[a_2_0_Idx++] = Read4_TrackInformation(false, true);
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id12_RecordingStatus) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.RecordingStatus = Read5_RecordingStatus(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else {
                        a_3_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3_0, a_3_0_Idx, typeof(System.Xml.XmlElement)); a_3_0[a_3_0_Idx++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:EarliestRecording, http://www.onvif.org/ver10/schema:LatestRecording, http://www.onvif.org/ver10/schema:Content, http://www.onvif.org/ver10/schema:Track, http://www.onvif.org/ver10/schema:RecordingStatus");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Track = (Ion.Services.Web.OnVif.Common.TrackInformation[])ShrinkArray(a_2_0, a_2_0_Idx, typeof(Ion.Services.Web.OnVif.Common.TrackInformation), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3_0, a_3_0_Idx, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        Ion.Services.Web.OnVif.Common.RecordingStatus Read5_RecordingStatus(string s) {
            switch (s) {
                case @"Initiated": return Ion.Services.Web.OnVif.Common.RecordingStatus.Initiated;
                case @"Recording": return Ion.Services.Web.OnVif.Common.RecordingStatus.Recording;
                case @"Stopped": return Ion.Services.Web.OnVif.Common.RecordingStatus.Stopped;
                case @"Removing": return Ion.Services.Web.OnVif.Common.RecordingStatus.Removing;
                case @"Removed": return Ion.Services.Web.OnVif.Common.RecordingStatus.Removed;
                case @"Unknown": return Ion.Services.Web.OnVif.Common.RecordingStatus.Unknown;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.RecordingStatus));
            }
        }

        Ion.Services.Web.OnVif.Common.TrackInformation Read4_TrackInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id13_TrackInformation && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.TrackInformation o;
            o = new Ion.Services.Web.OnVif.Common.TrackInformation();
            System.Xml.XmlElement[] a_4_0 = null;
            int a_4_0_Idx = 0;
            System.Xml.XmlAttribute[] a_5_0 = null;
            int a_5_0_Idx = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttr);
                    a_5_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute)); a_5_0[a_5_0_Idx++] = anyAttr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id14_TrackToken) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.TrackToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id15_TrackType) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.TrackType = Read3_TrackType(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id16_Description) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.Description = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id17_DataFrom) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.DataFrom = ToDateTime(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id18_DataTo) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.DataTo = ToDateTime(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else {
                        a_4_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement)); a_4_0[a_4_0_Idx++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackToken, http://www.onvif.org/ver10/schema:TrackType, http://www.onvif.org/ver10/schema:Description, http://www.onvif.org/ver10/schema:DataFrom, http://www.onvif.org/ver10/schema:DataTo");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        Ion.Services.Web.OnVif.Common.TrackType Read3_TrackType(string s) {
            switch (s) {
                case @"Video": return Ion.Services.Web.OnVif.Common.TrackType.Video;
                case @"Audio": return Ion.Services.Web.OnVif.Common.TrackType.Audio;
                case @"Metadata": return Ion.Services.Web.OnVif.Common.TrackType.Metadata;
                case @"Extended": return Ion.Services.Web.OnVif.Common.TrackType.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.TrackType));
            }
        }

        Ion.Services.Web.OnVif.Common.RecordingSourceInformation Read2_RecordingSourceInformation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id19_RecordingSourceInformation && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.RecordingSourceInformation o;
            o = new Ion.Services.Web.OnVif.Common.RecordingSourceInformation();
            System.Xml.XmlElement[] a_4_0 = null;
            int a_4_0_Idx = 0;
            System.Xml.XmlAttribute[] a_5_0 = null;
            int a_5_0_Idx = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttr);
                    a_5_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute)); a_5_0[a_5_0_Idx++] = anyAttr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id20_SourceId) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.SourceId = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id21_Name) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id22_Location) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.Location = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id16_Description) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.Description = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id23_Address) && ((object)Reader.NamespaceURI == (object)id5_Item)) {
                        o.Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else {
                        a_4_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement)); a_4_0[a_4_0_Idx++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SourceId, http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Location, http://www.onvif.org/ver10/schema:Description, http://www.onvif.org/ver10/schema:Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5_0, a_5_0_Idx, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4_0, a_4_0_Idx, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        protected override void InitIDs() {
            id6_RecordingToken = Reader.NameTable.Add(@"RecordingToken");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/search/wsdl");
            id22_Location = Reader.NameTable.Add(@"Location");
            id18_DataTo = Reader.NameTable.Add(@"DataTo");
            id15_TrackType = Reader.NameTable.Add(@"TrackType");
            id14_TrackToken = Reader.NameTable.Add(@"TrackToken");
            id8_EarliestRecording = Reader.NameTable.Add(@"EarliestRecording");
            id21_Name = Reader.NameTable.Add(@"Name");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id4_RecordingInformation = Reader.NameTable.Add(@"RecordingInformation");
            id7_Source = Reader.NameTable.Add(@"Source");
            id12_RecordingStatus = Reader.NameTable.Add(@"RecordingStatus");
            id23_Address = Reader.NameTable.Add(@"Address");
            id13_TrackInformation = Reader.NameTable.Add(@"TrackInformation");
            id17_DataFrom = Reader.NameTable.Add(@"DataFrom");
            id9_LatestRecording = Reader.NameTable.Add(@"LatestRecording");
            id20_SourceId = Reader.NameTable.Add(@"SourceId");
            id11_Track = Reader.NameTable.Add(@"Track");
            id16_Description = Reader.NameTable.Add(@"Description");
            id19_RecordingSourceInformation = Reader.NameTable.Add(@"RecordingSourceInformation");
            id3_Item = Reader.NameTable.Add(@"");
            id10_Content = Reader.NameTable.Add(@"Content");
            id1_Item = Reader.NameTable.Add(@"GetRecordingInformationResponse");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4213.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRecordingInformationResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRecordingInformationResponse();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4213.0")]
    public sealed class GetRecordingInformationResponseSerializer : XmlSerializer1 {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetRecordingInformationResponse", @"http://www.onvif.org/ver10/search/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRecordingInformationResponse)writer).Write8_Item(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRecordingInformationResponse)reader).Read8_Item();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4213.0")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetRecordingInformationResponse(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetRecordingInformationResponse(); } }
        global::System.Collections.Hashtable readMethods = null;

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Read8_Item";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        global::System.Collections.Hashtable writeMethods = null;

        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Write8_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        global::System.Collections.Hashtable typedSerializers = null;

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse:http://www.onvif.org/ver10/search/wsdl::False:", new GetRecordingInformationResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            return type == typeof(Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse);
        }

        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse)) return new GetRecordingInformationResponseSerializer();
            return null;
        }
    }
}
