/*
 * Serves the XML serialization infrastructure with the reader, writer and lookup tables for one
 * root type, GetNodeResponse, in the ver20 PTZ namespace. The three tables are built on first
 * access and use the same key string. ReadMethods and WriteMethods map that key to method names,
 * and TypedSerializers maps it to a GetNodeResponseSerializer. CanSerialize and GetSerializer
 * accept only that exact type.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodeResponse
{

    /// <summary>
    /// <para>It provides metadata about the XML serialization reader and writer to the .NET serialization infrastructure.</para>
    /// <para>It is used by the .NET serialization infrastructure.</para>
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private Hashtable readMethods;

        private Hashtable writeMethods;

        private Hashtable typedSerializers;

        /// <summary>
        /// Each access returns a new reader, so callers never share reader state; the writer below
        /// works the same way.
        /// </summary>
        public override XmlSerializationReader Reader => new XmlSerializationReaderGetNodeResponse();

        public override XmlSerializationWriter Writer => new XmlSerializationWriterGetNodeResponse();

        public override Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    // The table is filled in a local before it is stored, so the field never holds
                    // a partly filled table.
                    Hashtable val = new Hashtable();
                    // The value is a method name, not a delegate. This key must stay identical to
                    // the keys in WriteMethods and TypedSerializers.
                    val[@"Ion.Services.Web.OnVif.Ptz.GetNodeResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Read83_GetNodeResponse";
                    if (readMethods == null)
                    {
                        readMethods = val;
                    }
                }
                return readMethods;
            }
        }

        public override Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    Hashtable val = new Hashtable();
                    val[@"Ion.Services.Web.OnVif.Ptz.GetNodeResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Write83_GetNodeResponse";
                    if (writeMethods == null)
                    {
                        writeMethods = val;
                    }
                }
                return writeMethods;
            }
        }

        public override Hashtable TypedSerializers
        {
            get
            {
                if ((typedSerializers == null))
                {
                    Hashtable val = new Hashtable();
                    // Add would throw on a duplicate key, but the table is new here and holds one
                    // entry.
                    val.Add(@"Ion.Services.Web.OnVif.Ptz.GetNodeResponse:http://www.onvif.org/ver20/ptz/wsdl::False:", new GetNodeResponseSerializer());
                    if ((typedSerializers == null))
                    {
                        typedSerializers = val;
                    }
                }
                return typedSerializers;
            }
        }

        public override Boolean CanSerialize(Type type)
        {
            // The type must match exactly, so a subclass of GetNodeResponse returns false.
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetNodeResponse)))
            {
                return true;
            }
            return false;
        }

        public override XmlSerializer GetSerializer(Type type)
        {
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetNodeResponse)))
            {
                return new GetNodeResponseSerializer();
            }
            // Any other type gets null, not an exception.
            return null;
        }
    }
}
