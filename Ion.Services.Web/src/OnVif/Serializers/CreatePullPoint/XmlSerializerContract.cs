/*
 * Tells the XmlSerializer framework how to read and write the CreatePullPoint type from the
 * WS-Notification namespace. The three lookup tables all use the same key and are built lazily on
 * first access, then reused. The Reader and Writer properties hand out fresh instances, and
 * CanSerialize and GetSerializer recognise only CreatePullPoint.
 */
using Ion.Services.Web.OnVif.Event;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Serializers.CreatePullPoint
{
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods;
        private System.Collections.Hashtable writeMethods;
        private System.Collections.Hashtable typedSerializers;

        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                // A new reader is created on every access, so no parse state is shared between
                // deserialisations.
                return new XmlSerializationReaderCreatePullPoint();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterCreatePullPoint();
            }
        }

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if ((this.readMethods == null))
                {
                    // The table is filled in a local and published only if the field is still
                    // null, so other callers never see a half-filled table and any table already
                    // stored is kept.
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins the type's full name, its XML namespace and a False flag; it
                    // must match the keys in WriteMethods and TypedSerializers exactly.
                    _tmp["Ion.Services.Web.OnVif.Event.CreatePullPoint:http://docs.oasis-open.org/wsn/b-2::False:"] = "Read3_CreatePullPoint";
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
                    _tmp["Ion.Services.Web.OnVif.Event.CreatePullPoint:http://docs.oasis-open.org/wsn/b-2::False:"] = "Write3_CreatePullPoint";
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
                    // Add is safe here because the fresh table is empty, so the single key cannot
                    // be a duplicate.
                    _tmp.Add("Ion.Services.Web.OnVif.Event.CreatePullPoint:http://docs.oasis-open.org/wsn/b-2::False:", new CreatePullPointSerializer());
                    if ((this.typedSerializers == null))
                    {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        public override bool CanSerialize(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Event.CreatePullPoint))
            {
                return true;
            }
            // Any other type gets false, so the caller must serialize it some other way.
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Event.CreatePullPoint))
            {
                return new CreatePullPointSerializer();
            }
            // A null result means there is no serializer for that type.
            return null;
        }
    }
}
