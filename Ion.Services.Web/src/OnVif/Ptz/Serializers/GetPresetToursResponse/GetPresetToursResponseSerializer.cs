/*
 * Maps GetPresetToursResponse objects to and from the GetPresetToursResponse XML element in the
 * PTZ WSDL namespace. XmlSerializer1 gives the base XmlSerializer its reader and writer.
 * GetPresetToursResponseSerializer passes Serialize and Deserialize on to the entry methods of
 * that pair. XmlSerializerContract publishes the same mapping to the framework through three
 * lookup tables and two type checks, all keyed on the GetPresetToursResponse type.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetToursResponse
{
    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Overriding both factories means every serializer derived from this class reads and writes
    /// through the GetPresetToursResponse reader and writer pair, which the casts in the derived
    /// Serialize and Deserialize depend on.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetToursResponse.XmlSerializationReaderGetPresetToursResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetToursResponse.XmlSerializationWriterGetPresetToursResponse();
        }
    }

    public sealed class GetPresetToursResponseSerializer : XmlSerializer1
    {

        /// <summary>
        /// IsStartElement first moves past whitespace, comments and the XML declaration. It is true
        /// only when the next element has this local name and this namespace, so the same name in
        /// any other namespace gives false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetPresetToursResponse", "http://www.onvif.org/ver20/ptz/wsdl");
        }

        /// <summary>
        /// The cast succeeds only because CreateWriter supplies this writer type; a writer of any
        /// other type would throw InvalidCastException here.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetPresetToursResponse)writer).Write19_GetPresetToursResponse(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetPresetToursResponse)reader).Read19_GetPresetToursResponse();
        }
    }

    /// <summary>
    /// Describes one mapping, for the GetPresetToursResponse type. ReadMethods, WriteMethods and
    /// TypedSerializers all use the same key, so the method names and the serializer instance for
    /// the type are found together.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {

        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderGetPresetToursResponse();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterGetPresetToursResponse();
            }
        }

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled in a local first and stored only when complete, so no caller
                // sees it half-built; the inner check keeps a table that is already stored.
                if ((readMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse:http://www.onvif.org/ver20/p" +
                        "tz/wsdl::False:"] = "Read19_GetPresetToursResponse";
                    if ((readMethods == null))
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
                if ((writeMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse:http://www.onvif.org/ver20/p" +
                        "tz/wsdl::False:"] = "Write19_GetPresetToursResponse";
                    if ((writeMethods == null))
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
                // Built once per contract instance; later calls return the same table and the same
                // GetPresetToursResponseSerializer instance.
                if ((typedSerializers == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse:http://www.onvif.org/ver20/p" +
                            "tz/wsdl::False:", new GetPresetToursResponseSerializer());
                    if ((typedSerializers == null))
                    {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // The check is on exact type equality, so a subclass of GetPresetToursResponse gives
            // false.
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse)))
            {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Any type other than GetPresetToursResponse gets null rather than an exception.
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse)))
            {
                return new GetPresetToursResponseSerializer();
            }
            return null;
        }
    }
}
