/*
 * Tells the XmlSerializer machinery which reader method, writer method and typed serializer handle
 * GetOSDOptionsResponse, the only type this contract accepts. The three tables are built on first
 * access and cached in their fields. All three use the same key string, so an entry found in one
 * table matches the entries in the others.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDOptionsResponse {

    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Each of the three table fields stays null until its property is first read.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader {
            // Each get builds a new reader, so no two callers share an instance.
            get { return new XmlSerializationReaderGetOSDOptionsResponse(); }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get { return new XmlSerializationWriterGetOSDOptionsResponse(); }
        }

        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read18_GetOSDOptionsResponse";
                    // The repeated check stores the new table only if the field is still unset, so
                    // a table that is already stored is kept.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write18_GetOSDOptionsResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // This table holds a serializer instance rather than a method name. It is
                    // created once and then served from the cached table.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetOSDOptionsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Exact type match only; a type derived from GetOSDOptionsResponse gets false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse)) return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer on every call, or null for any other type, including derived
        /// ones.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media2.GetOSDOptionsResponse)) return new GetOSDOptionsResponseSerializer();
            return null;
        }
    }
}
