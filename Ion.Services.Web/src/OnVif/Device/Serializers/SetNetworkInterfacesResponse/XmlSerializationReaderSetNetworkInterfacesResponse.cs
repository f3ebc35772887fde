/*
 * Turns a SetNetworkInterfacesResponse element in the ONVIF device namespace into a
 * SetNetworkInterfacesResponse object, reading only its RebootNeeded child. InitIDs must run
 * before either read method, because every name check compares the reader's atomized strings by
 * reference against the strings stored in the id fields. Read3_SetNetworkInterfacesResponse checks
 * the outer element and hands the body to Read2_SetNetworkInterfacesResponse. That method skips
 * xmlns attributes, reports any other node it does not expect and parses the boolean.
 */
using System.Xml.Serialization;
 
namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfacesResponse {
    public class XmlSerializationReaderSetNetworkInterfacesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// The id fields hold strings that InitIDs adds to the reader's name table, and they stay
        /// null until it runs.
        /// </summary>
        private string id2_Item;
        
        private string id4_RebootNeeded;
        
        private string id3_Item;
        
        private string id1_SetNetworkInterfacesResponse;

        /// <summary>
        /// Returns null without throwing when the first content node is not an element, because
        /// UnknownNode only reports it; a root element with any other name or namespace throws.
        /// </summary>
        public object Read3_SetNetworkInterfacesResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((object)(Reader.LocalName) == (object)(this.id1_SetNetworkInterfacesResponse) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))
                {
                    o = Read2_SetNetworkInterfacesResponse(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetNetworkInterfacesResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// isNullable and checkType turn on xsi:nil and xsi:type handling;
        /// Read3_SetNetworkInterfacesResponse passes false for both, so neither applies on that
        /// path.
        /// </summary>
        Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse Read2_SetNetworkInterfacesResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse o = new Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse();
            // One flag, so a second RebootNeeded element goes to UnknownNode rather than
            // overwriting the first value.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element returns the object with RebootNeeded left as the constructor
            // set it.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id4_RebootNeeded) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0 and throws
                        // FormatException on other text, for example yes.
                        o.RebootNeeded = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RebootNeeded");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RebootNeeded");
                }
                Reader.MoveToContent();
                // Stops with an error if a pass did not advance the reader, so a node that nothing
                // consumes cannot loop forever.
                CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }
        
        /// <summary>
        /// Adding each name to the reader's own NameTable returns the same string instances the
        /// reader yields for matching names, which makes the reference comparisons above valid.
        /// </summary>
        protected override void InitIDs()
        {
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            this.id4_RebootNeeded = Reader.NameTable.Add(@"RebootNeeded");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id1_SetNetworkInterfacesResponse = Reader.NameTable.Add(@"SetNetworkInterfacesResponse");
        }
    }
}
