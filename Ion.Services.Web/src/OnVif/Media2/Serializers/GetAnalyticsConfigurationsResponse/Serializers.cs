/*
 * Connects the standard XML serialization machinery to one reader/writer pair for
 * GetAnalyticsConfigurationsResponse in the ONVIF Media2 namespace. The base class creates the
 * reader and writer, and the sealed serializer casts them back to call the matching read and write
 * entry points. The contract class answers type queries and exposes lookup tables. These tables
 * map one key string to the method names and to a serializer instance.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAnalyticsConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The framework calls CreateReader and CreateWriter and hands their results to the derived
    /// Serialize and Deserialize overrides, so the casts there only hold because both come from
    /// here.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAnalyticsConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAnalyticsConfigurationsResponse();
        }
    }

    public sealed class GetAnalyticsConfigurationsResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// IsStartElement first moves past whitespace and comments to content, then checks both the
        /// local name and the namespace; any other root element yields false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAnalyticsConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }

        /// <summary>
        /// A writer of any other type would make this cast throw InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAnalyticsConfigurationsResponse)(writer)).Write84_Item(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAnalyticsConfigurationsResponse)(reader)).Read84_Item();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAnalyticsConfigurationsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAnalyticsConfigurationsResponse();
            }
        }
        
        /// <summary>
        /// The table is filled in a local before it is stored in the field, so callers never see a
        /// partial table; callers racing through the null check may each build an identical one.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read84_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write84_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but the table is new, so it holds only
                    // this one entry.
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetAnalyticsConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only an exact type match counts; a subclass of the response type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Unlike TypedSerializers, which keeps one instance, this returns a new serializer on each
        /// call and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse))) {
                return new GetAnalyticsConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
