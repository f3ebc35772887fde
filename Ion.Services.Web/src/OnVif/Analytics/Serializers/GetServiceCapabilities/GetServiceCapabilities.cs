/*
 * Reads a GetServiceCapabilities request from XML and connects it to XmlSerializer. The reader
 * checks that the root element is GetServiceCapabilities in the ONVIF analytics namespace. It then
 * creates an object and discards every attribute and child it finds, so the object gets no values
 * from the XML. XmlSerializer1 and GetServiceCapabilitiesSerializer route Serialize and
 * Deserialize to the matching reader and writer. XmlSerializerContract exposes the same pair
 * through lookup tables keyed by one type-and-namespace string. InitIDs must run before any
 * reading, because the name checks compare against the strings it adds to the reader's name table.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetServiceCapabilities
{
    using System.Xml;
    using System.Collections;
    
    
    public class XmlSerializationReaderGetServiceCapabilities : System.Xml.Serialization.XmlSerializationReader
    {
        
        /// <summary>
        /// These fields hold strings atomized by InitIDs; the reader compares against them by
        /// reference, not by content.
        /// </summary>
        private string id3_Item;
        
        private string id1_GetServiceCapabilities;
        
        private string id2_Item;
        
        /// <summary>
        /// Entry point. It skips to the first content node. A wrong element name or namespace
        /// throws, while a non-element node is reported through UnknownNode and null is returned.
        /// </summary>
        public object Read3_GetServiceCapabilities()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                // A reference comparison is enough here, because the reader returns LocalName and
                // NamespaceURI as instances from the same name table that InitIDs filled.
                if (((object)(Reader.LocalName) == (object)(id1_GetServiceCapabilities) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))
                {
                    o = Read2_GetServiceCapabilities(false, true);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetServiceCapabilities");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the object. The entry point passes checkType true, so an xsi:type naming any
        /// other type throws, while a missing xsi:type is accepted. isNullable is false there, so
        /// ReadNull is not consulted.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities Read2_GetServiceCapabilities(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
			if (checkType)
			{
			if (!(xsiType == null))
			{
				if ((object)(xsiType.Name) != (object)(id3_Item) || (object)(xsiType.Namespace) != (object)(id2_Item))
					throw CreateUnknownTypeException(xsiType);
			}
			}
			if (isNull) return null;
			Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities o;
			o = new Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities();
			bool[] paramsRead = new bool[0];
			// Every attribute except namespace declarations goes to UnknownNode; none of them sets
			// anything on the object.
			while (Reader.MoveToNextAttribute())
			{
            if (!IsXmlnsAttribute(Reader.Name))
            {
					UnknownNode((object)o);
            }
			}
			// Returns from the last attribute to the element itself, so IsEmptyElement and
			// ReadStartElement inspect the element node.
			Reader.MoveToElement();
			// A self-closing element has no end tag. Skip consumes it, and returning here keeps
			// ReadEndElement from running.
			if (Reader.IsEmptyElement)
			{
				Reader.Skip();
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations0 = 0;
			// The iteration and ReaderCount snapshots let CheckReaderCount detect a loop pass in
			// which the reader did not move forward.
			int readerCount0 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
			{
				// Both branches hand the node, whether element or text, to UnknownNode, so all
				// child content is passed over rather than read into the object.
				if (Reader.NodeType == System.Xml.XmlNodeType.Element)
				{
						UnknownNode(o, "");
				}
				else
					{
						UnknownNode(o, "");
					}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations0, ref readerCount0);
			}
			// Consumes the closing tag, leaving the reader after this element.
			ReadEndElement();
			return o;
        }
        

        protected override void InitCallbacks()
        {
        }
        
        protected override void InitIDs()
        {
            id3_Item = Reader.NameTable.Add("");
            id1_GetServiceCapabilities = Reader.NameTable.Add("GetServiceCapabilities");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
    
    /// <summary>
    /// Pairs this file's reader with the matching writer, so derived serializers get both from a
    /// single base.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetServiceCapabilities();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetServiceCapabilities();
        }
    }
    
    public sealed class GetServiceCapabilitiesSerializer : XmlSerializer1
    {
        
        /// <summary>
        /// Only the name and namespace of the current start element are checked; attributes and
        /// content are not examined.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetServiceCapabilities", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// The writer has to be the instance created by CreateWriter, or the cast throws.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetServiceCapabilities)writer).Write3_GetServiceCapabilities(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetServiceCapabilities)reader).Read3_GetServiceCapabilities();
        }
    }
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access creates a new reader, so no state is shared between separate reads.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderGetServiceCapabilities();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterGetServiceCapabilities();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled completely in a local variable before being stored, so a
                // caller never sees it partly filled. Its key maps to the method name used for
                // this type.
                if ((this.readMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read3_GetServiceCapabilities";
                    if ((this.readMethods == null))
                    {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if ((this.writeMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write3_GetServiceCapabilities";
                    if ((this.writeMethods == null))
                    {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if ((this.typedSerializers == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities:http://www.onvif.org/ver20/analytics/wsdl::False:", new GetServiceCapabilitiesSerializer());
                    if ((this.typedSerializers == null))
                    {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Matches the exact type only; a subclass of GetServiceCapabilities returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if ((type == typeof(OnVif.Analytics.GetServiceCapabilities)))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call, and null for any type other than
        /// GetServiceCapabilities.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(OnVif.Analytics.GetServiceCapabilities)))
            {
                return new GetServiceCapabilitiesSerializer();
            }
            return null;
        }
    }
}
