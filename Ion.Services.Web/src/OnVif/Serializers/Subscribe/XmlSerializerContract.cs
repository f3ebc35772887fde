/*
 * Tells XmlSerializer which type this code handles and how to handle it. Exactly one type,
 * Ion.Services.Web.OnVif.Event.Subscribe, is mapped. One shared key links it to a read method
 * name, a write method name and a SubscribeSerializer instance. The Reader and Writer properties
 * return new objects on every access. The three tables are built on first use and then cached in
 * their fields. CanSerialize and GetSerializer compare types exactly, so types derived from
 * Subscribe are not matched.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;

namespace Ion.Services.Web.OnVif.Serializers.Subscribe
{
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private global::System.Collections.Hashtable readMethods = null;
        public override global::System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                // Each access creates a new reader, so callers never share reader state.
                return new XmlSerializationReaderSubscribe();
            }
        }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterSubscribe();
            }
        }

        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled in a local variable and assigned only if the field is still
                // null. The field therefore only ever holds a complete table, and a table built by
                // a second caller is dropped.
                if ((this.readMethods == null))
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The same key is used in WriteMethods and TypedSerializers. Keep all three
                    // identical so the tables agree for the Subscribe type.
                    _tmp["Ion.Services.Web.OnVif.Event.Subscribe:http://docs.oasis-open.org/wsn/b-2::False:"] = "Read10_Subscribe";
                    if ((this.readMethods == null))
                    {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }

        private global::System.Collections.Hashtable writeMethods = null;

        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                // Same build-then-publish pattern as ReadMethods, mapping the key to the write
                // method name.
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Event.Subscribe:http://docs.oasis-open.org/wsn/b-2::False:"] = "Write10_Subscribe";
                    if ((this.writeMethods == null))
                    {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }


        private global::System.Collections.Hashtable typedSerializers = null;


        public override global::System.Collections.Hashtable TypedSerializers
        {
            get {
                if ((this.typedSerializers == null))
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add would throw on a duplicate key, which cannot happen here because the
                    // table holds a single entry.
                    _tmp.Add("Ion.Services.Web.OnVif.Event.Subscribe:http://docs.oasis-open.org/wsn/b-2::False:", new Ion.Services.Web.OnVif.Serializers.Subscribe.SubscribeSerializer());
                    if ((this.typedSerializers == null))
                    {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // This is exact type equality, so a subclass of Subscribe returns false.
            if (type == typeof(global::Ion.Services.Web.OnVif.Event.Subscribe)) {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Event.Subscribe)) {
                // A new serializer is returned on each call rather than the instance cached in
                // TypedSerializers.
                return new Ion.Services.Web.OnVif.Serializers.Subscribe.SubscribeSerializer();
            }
            // Every other type gets null rather than an exception.
            return null;
        }
    }
}
