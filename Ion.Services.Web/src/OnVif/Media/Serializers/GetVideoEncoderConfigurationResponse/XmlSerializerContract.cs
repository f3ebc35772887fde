/*
 * Tells the XmlSerializer infrastructure which type this serializer set handles and where its code
 * lives. A single key maps the one response type to the Read75_Item and Write75_Item method names
 * and to a GetVideoEncoderConfigurationResponseSerializer. The three lookup tables are built on
 * first access and then reused, while Reader and Writer return a new object on every get.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private Hashtable readMethods;

        private Hashtable writeMethods;

        private Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get { return new XmlSerializationReaderGetVideoEncoderConfigurationResponse(); }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterGetVideoEncoderConfigurationResponse(); }
        }
        
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled in a local variable and stored only if the field is still
                // null. The field therefore only ever points at a complete table, and once it is
                // set later calls reuse it.
                if (readMethods == null) 
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key combines the type's full name and the wsdl namespace. The same key
                    // appears in WriteMethods and TypedSerializers, so changing it in one table
                    // means changing it in all three.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if (readMethods == null) 
                    {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null) 
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if (writeMethods == null) 
                    {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null) 
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // One serializer instance is created with the table and handed out on every
                    // lookup through TypedSerializers.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:", new Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse.GetVideoEncoderConfigurationResponseSerializer());
                    if (typedSerializers == null) 
                    {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type)
        {
            // Exact type match only, so a subclass of the response type is reported as not
            // serializable.
            if (type == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse)) return true;
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Returns a new serializer on each call. Null for any other type signals that this
            // contract does not handle it.
            if (type == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse)) return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse.GetVideoEncoderConfigurationResponseSerializer();
            return null;
        }
    }
}
