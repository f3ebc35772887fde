namespace Ion.Services.Web.OnVif.Imaging {
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Ports.Common;
    using Ion.Services.Web.Core;
    using Ion.Soap.Common;
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRootAttribute("Stop", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    [IonApiMappingRequestAttribute("/services/io.ion", "action=ptz&source={0}&command=focus&subcommand={1}&format=text", false)]
    public class Stop : OnVifBase {
        
        private string videoSourceTokenField;

        public override OnVifAccess GetAccessLevel {
			get {
				return OnVifAccess.actuate;
			}
		}
		
		public override string TranslateRequest()
		{
			this.m_MustSave = false;

			return String.Empty;
		}
		
		public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
		{
            //Check if the source passed in exists
            if (videoSourceTokenField != null)
            {
                if (OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);
                }
            }

            IImagingControl imagingControl = null;
			IPtzControl ptzControl = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");        
			if ((ptzControl != null) && (ptzControl.IsPtzRegistered(videoSourceTokenField)))
			{
				imagingControl = ptzControl as IImagingControl;
			}
			else
			{
				imagingControl = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IImagingControl;
			}
			if (imagingControl != null)
			{
				imagingControl.Focus(videoSourceTokenField, PtzFocusCommand.Stop, 100);
			}
			else
			{
				throw new Ion.Soap.Common.SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
			}
		
			return SerializeXmlResponse(new Imaging.StopResponse(), 1024);
		}

        public string VideoSourceToken {
            get {
                return this.videoSourceTokenField;
            }
            set {
                this.videoSourceTokenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRootAttribute("StopResponse", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    public class StopResponse : System.Xml.Serialization.IXmlSerializable {

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("StopResponse", "http://www.onvif.org/ver20/imaging/wsdl");
            writer.WriteEndElement();
        }

        #endregion
    }
}

namespace Ion.Services.Web.OnVif.Imaging.Serializers.Stop {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterStop : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_Stop(object o) {
            WriteStartDocument();
            if ((object)(o) == null) {
                WriteEmptyTag("Stop", "http://www.onvif.org/ver20/imaging/wsdl");
                return;
            }
            TopLevelElement();
            Write2_Stop("Stop", "http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Imaging.Stop)(o)), false, false);
        }
        
        void Write2_Stop(string n, string ns, global::Ion.Services.Web.OnVif.Imaging.Stop o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((object)(t) != typeof(global::Ion.Services.Web.OnVif.Imaging.Stop)) throw CreateUnknownTypeException(o);
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver20/imaging/wsdl");
            WriteElementString("VideoSourceToken", "http://www.onvif.org/ver20/imaging/wsdl", ((global::System.String)o.@VideoSourceToken));
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    public class XmlSerializationReaderStop : System.Xml.Serialization.XmlSerializationReader {
        
        public object Read3_Stop() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object) Reader.LocalName == (object)id1_Stop) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_Stop(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                 }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver20/imaging/wsdl:Stop");
            }
            return (object)o;
        }
        
        global::Ion.Services.Web.OnVif.Imaging.Stop Read2_Stop(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Imaging.Stop o = new global::Ion.Services.Web.OnVif.Imaging.Stop();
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
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id4_VideoSourceToken) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.@VideoSourceToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        string id4_VideoSourceToken;
        string id3_Item;
        string id2_Item;
        string id1_Stop;
        
        protected override void InitIDs() {
            id4_VideoSourceToken = Reader.NameTable.Add(@"VideoSourceToken");
            id3_Item = Reader.NameTable.Add(@"");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/imaging/wsdl");
            id1_Stop = Reader.NameTable.Add(@"Stop");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderStop();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterStop();
        }
    }
    
    public sealed class StopSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"Stop", @"http://www.onvif.org/ver20/imaging/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterStop)writer).Write3_Stop(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderStop)reader).Read3_Stop();
        }
    }
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderStop(); } }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterStop(); } }
        
        System.Collections.Hashtable readMethods = null;
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Imaging.Stop:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Read3_Stop";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        
        System.Collections.Hashtable writeMethods = null;
        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Imaging.Stop:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Write3_Stop";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        
        System.Collections.Hashtable typedSerializers = null;
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Imaging.Stop:http://www.onvif.org/ver20/imaging/wsdl::False:", new StopSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Imaging.Stop)) return true;
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Imaging.Stop)) return new StopSerializer();
            return null;
        }
    }
}
