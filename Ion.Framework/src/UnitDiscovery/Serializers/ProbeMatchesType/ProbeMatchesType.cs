/*
 * Lets the XmlSerializer infrastructure read and write ProbeMatchesType as a ProbeMatches element
 * in the discovery namespace, through the dedicated reader and writer classes. XmlSerializer1
 * supplies those reader and writer instances, and ProbeMatchesTypeSerializer casts them back to
 * call the matching Read9/Write9 methods. XmlSerializerContract exposes the same pairing as lookup
 * tables keyed by one shared type-and-element key string.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ProbeMatchesType
{
    using System;
    using System.Xml.Serialization;

    using Ion.Framework.Data;

    /// <summary>
    /// Serialize and Deserialize in the subclass cast to these exact reader and writer types, so
    /// the two factories must stay in step with those casts.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderProbeMatchesType();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterProbeMatchesType();
        }
    }

    public sealed class ProbeMatchesTypeSerializer : XmlSerializer1
    {

        /// <summary>
        /// Only the element name and namespace are checked, so any other root element returns false
        /// whatever its content.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("ProbeMatches", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }

        /// <summary>
        /// The cast holds only for writers made by CreateWriter. Any other writer throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterProbeMatchesType)writer).Write9_ProbeMatches(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderProbeMatchesType)reader).Read9_ProbeMatches();
        }
    }

    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <summary>
        /// Each table is built on first use and cached. All three use the identical key string,
        /// which must match across them.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get { return new XmlSerializationReaderProbeMatchesType(); }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterProbeMatchesType(); }
        }

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled in a local first and stored only afterwards, so a caller
                // never sees a half-filled table. Concurrent first calls may each build one.
                if (this.readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value names the reader method and must match Read9_ProbeMatches exactly.
                    _tmp["Ion.Framework.Data.ProbeMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatches:False:"] = "Read9_ProbeMatches";
                    if (this.readMethods == null)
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
                if (this.writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value names the writer method and must match Write9_ProbeMatches
                    // exactly.
                    _tmp["Ion.Framework.Data.ProbeMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatches:False:"] = "Write9_ProbeMatches";
                    if (this.writeMethods == null)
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
                if (this.typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but the table here is always new.
                    _tmp.Add("Ion.Framework.Data.ProbeMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatches:False:", new ProbeMatchesTypeSerializer());
                    if (this.typedSerializers == null)
                    {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // This is an exact type match, so subclasses of ProbeMatchesType return false.
            if (type == typeof(Ion.Framework.Data.ProbeMatchesType))
            {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(Ion.Framework.Data.ProbeMatchesType))
            {
                return new ProbeMatchesTypeSerializer();
            }
            // Callers get null for any unsupported type and must check for it.
            return null;
        }
    }
}
