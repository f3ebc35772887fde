/*
 * Tells the XmlSerializer infrastructure that this serializer set handles only
 * PullMessagesResponse. It maps that type to PullMessagesResponseSerializer and to the Read9 and
 * Write9 entry methods. The three lookup tables are built on first access and then cached in the
 * fields.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesResponse
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    public class XmlSerializerContract : XmlSerializerImplementation
    {
        private Hashtable readMethods;
        private Hashtable typedSerializers;
        private Hashtable writeMethods;

        public override bool CanSerialize(Type type)
        {
            // Any other type, including a subclass, returns false.
            return (type == typeof(Ion.Services.Web.OnVif.Event.PullMessagesResponse));
        }

        public override XmlSerializer GetSerializer(Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Event.PullMessagesResponse))
            {
                return new PullMessagesResponseSerializer();
            }
            // Types other than PullMessagesResponse get null instead of a serializer.
            return null;
        }

        public override Hashtable ReadMethods
        {
            get
            {
                if (this.readMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    // The key combines the type's full name and the ONVIF events namespace, and
                    // the value names the reader's entry method.
                    hashtable["Ion.Services.Web.OnVif.Event.PullMessagesResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = "Read9_PullMessagesResponse";
                    // The second null check keeps a table that another thread may have stored in
                    // the meantime. Because there is no lock, two threads may both build a table,
                    // but the tables are equal and give the same lookups.
                    if (this.readMethods == null)
                    {
                        this.readMethods = hashtable;
                    }
                }
                return this.readMethods;
            }
        }

        public override XmlSerializationReader Reader
        {
            get
            {
                // Each access creates a new reader instance.
                return new XmlSerializationReaderPullMessagesResponse();
            }
        }

        public override Hashtable TypedSerializers
        {
            get
            {
                if (this.typedSerializers == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable.Add("Ion.Services.Web.OnVif.Event.PullMessagesResponse:http://www.onvif.org/ver10/events/wsdl::False:", new PullMessagesResponseSerializer());
                    if (this.typedSerializers == null)
                    {
                        this.typedSerializers = hashtable;
                    }
                }
                return this.typedSerializers;
            }
        }

        public override Hashtable WriteMethods
        {
            get
            {
                if (this.writeMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    // Maps the same key to the writer's entry method, mirroring ReadMethods.
                    hashtable["Ion.Services.Web.OnVif.Event.PullMessagesResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = "Write9_PullMessagesResponse";
                    if (this.writeMethods == null)
                    {
                        this.writeMethods = hashtable;
                    }
                }
                return this.writeMethods;
            }
        }

        public override XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterPullMessagesResponse();
            }
        }
    }
}
