/*
 * Deserializes an ONVIF device GetCapabilities request element into a GetCapabilities object whose
 * Category array holds the requested CapabilityCategory values. Read5_GetCapabilities checks the
 * root element and passes it to Read4_GetCapabilities, which walks the child elements and converts
 * each Category's text through Read3_CapabilityCategory. Every name and namespace check compares
 * string references against fields that InitIDs fills from the reader's NameTable, so InitIDs must
 * run before any read.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetCapabilities {
    using System.Xml.Serialization;
    using System.Xml;
    using System;
    using System.Xml.Schema;
    using System.Xml.Serialization.Configuration;
    using Ion.Services.Web.OnVif.Device;
    
    
    public class XmlSerializationReaderGetCapabilities : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These hold atomized names. Reference comparison against Reader.LocalName and
        /// NamespaceURI works only because both sides come from the same NameTable.
        /// </summary>
        private System.String id1_GetCapabilities;
        
        private System.String id3_Item;
        
        private System.String id2_Item;
        
        private System.String id4_Category;
        
        public object Read5_GetCapabilities() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Any other element name or namespace at the root throws instead of being skipped.
                if (((object)(Reader.LocalName) == (object)(id1_GetCapabilities) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read4_GetCapabilities(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content at the root is passed to UnknownNode, and the method returns
                // null.
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetCapabilities");
            }
            return (object)o;
        }
        
        private Ion.Services.Web.OnVif.Device.GetCapabilities Read4_GetCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // Read5 passes false for both flags, so xsi:nil and xsi:type are not checked on the
            // root element.
            if (isNullable) isNull = ReadNull();
            if (checkType) 
            {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.GetCapabilities o;
            o = new Ion.Services.Web.OnVif.Device.GetCapabilities();
            Ion.Services.Web.OnVif.Device.CapabilityCategory[] a_0 = null;
            int ca_0 = 0;
            // Attributes other than namespace declarations go to UnknownNode, and none are mapped
            // onto the object.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no children, so Category is set from the still-empty
            // buffer and the reader moves past the element.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Category = (Ion.Services.Web.OnVif.Device.CapabilityCategory[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Device.CapabilityCategory), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int readerCount_0 = 0;
            int readerCount_1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((object)(Reader.LocalName) == (object)(id4_Category) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // EnsureArrayIndex grows the buffer as needed, so its length can exceed
                        // the count. For example, Media then PTZ leave ca_0 at 2, and ShrinkArray
                        // trims the result to exactly those two values.
                        a_0 = (Ion.Services.Web.OnVif.Device.CapabilityCategory[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Device.CapabilityCategory));
                        a_0[ca_0++] = Read3_CapabilityCategory(Reader.ReadElementString());
                    }
                    else {
                        UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:Category");
                    }
                }
                else {
                    UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:Category");
                }
                Reader.MoveToContent();
                // Throws if an iteration leaves the reader where it was, so malformed content
                // cannot loop forever.
                CheckReaderCount(ref readerCount_0, ref readerCount_1);
            }
            // Because isNullable is true, a request with no Category element gets a null array
            // rather than an empty one.
            o.@Category = (Ion.Services.Web.OnVif.Device.CapabilityCategory[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Device.CapabilityCategory), true);
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Device.GetCapabilities)o;
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive on the element text, so other casing or surrounding
        /// whitespace falls to the default case and throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.CapabilityCategory Read3_CapabilityCategory(string s) {
            switch (s) {
                case @"All": return Ion.Services.Web.OnVif.Device.CapabilityCategory.@All;
                case @"Analytics": return Ion.Services.Web.OnVif.Device.CapabilityCategory.@Analytics;
                case @"Device": return Ion.Services.Web.OnVif.Device.CapabilityCategory.@Device;
                case @"Events": return Ion.Services.Web.OnVif.Device.CapabilityCategory.@Events;
                case @"Imaging": return Ion.Services.Web.OnVif.Device.CapabilityCategory.@Imaging;
                case @"Media": return Ion.Services.Web.OnVif.Device.CapabilityCategory.@Media;
                case @"PTZ": return Ion.Services.Web.OnVif.Device.CapabilityCategory.@PTZ;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Device.CapabilityCategory));
            }
        }
        
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// The base reader calls this during initialization, before any Read method, to register
        /// the names compared above.
        /// </summary>
        protected override void InitIDs() {
            id1_GetCapabilities = Reader.NameTable.Add(@"GetCapabilities");
            id3_Item = Reader.NameTable.Add(@"");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id4_Category = Reader.NameTable.Add(@"Category");
        }
    }
}
