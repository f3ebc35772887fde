/*
 * Lets XmlSerializer handle the RecordingInformation type through its dedicated writer and
 * serializer instead of generating code at run time. CanSerialize and GetSerializer accept only
 * that one type, and the WriteMethods and TypedSerializers tables each hold a single entry under
 * the same key string.
 */
using System;
using System.Collections;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common.Serializers.RecordingInformation
{
    // Type: Ion.Services.Web.OnVif.Common.RecordingInformation
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        Hashtable writeMethods;
        Hashtable typedSerializers;
        public override XmlSerializationWriter Writer
        {
            get
            {
                // A new writer instance is returned on every access; none is cached.
                return new Ion.Services.Web.OnVif.Common.Serializers.RecordingInformation.XmlSerializationWriterRecordingInformation();
            }
        }

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    Hashtable _tmp = new Hashtable();
                    // This key must match the one used in TypedSerializers below, so that both
                    // tables describe the same type.
                    _tmp["Ion.Services.Web.OnVif.Common.RecordingInformation:http://www.onvif.org/ver10/schema::False:"] = "Write8_Item";
                    // The table is filled in a local first and stored only if the field is still
                    // null, so the field never holds a partly filled table.
                    if (writeMethods == null) writeMethods = _tmp;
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
                    Hashtable _tmp = new Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Common.RecordingInformation:http://www.onvif.org/ver10/schema::False:", new RecordingInformationSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Common.RecordingInformation)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Any other type gets null, matching CanSerialize returning false.
            if (type == typeof(Ion.Services.Web.OnVif.Common.RecordingInformation)) return new RecordingInformationSerializer();
            return null;
        }
    }
}
