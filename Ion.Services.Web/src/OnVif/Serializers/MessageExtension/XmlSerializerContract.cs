using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Serializers.MessageExtension
{
    /// <summary>
    ///   <para>Provides a concrete implementation of the <see cref="T:System.Xml.Serialization.XmlSerializerImplementation" /> class.</para>
    /// </summary>
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        /// <summary>
        /// Lazily built map from the type key "Ion.Services.Web.OnVif.Common.MessageExtension::" to
        /// the name of the reader method that handles it.
        /// </summary>
        private System.Collections.Hashtable readMethods;

        /// <summary>
        /// Same key as readMethods, mapped to the writer method name, so both maps must change
        /// together.
        /// </summary>
        private System.Collections.Hashtable writeMethods;

        /// <summary>
        /// Same key again, mapped to a serializer instance; a type added to one map needs an entry
        /// in all three.
        /// </summary>
        private System.Collections.Hashtable typedSerializers;

        /// <summary>Gets an <see cref="T:System.Xml.Serialization.XmlSerializationReader" /> used to read a document into .NET Framework objects.</summary>
        /// <returns>
        ///   <see cref="T:System.Xml.Serialization.XmlSerializationReader" />
        /// </returns>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            // A new reader on every call, so no parse state is shared between callers.
            get { return new XmlSerializationReaderMessageExtension(); }
        }

        /// <summary>Gets an <see cref="T:System.Xml.Serialization.XmlSerializationWriter" /> used to write an object to XML.</summary>
        /// <returns>
        ///   <see cref="T:System.Xml.Serialization.XmlSerializationWriter" />
        /// </returns>
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterMessageExtension(); }
        }

        /// <summary>Gets a hash table of <see cref="M:System.Xml.Serialization.XmlSerializationReader.Read1_Object" /> methods.</summary>
        /// <returns>
        ///   <see cref="T:System.Collections.Hashtable" />
        /// </returns>
        public override Hashtable ReadMethods
        {
            get {
                // Build into a local table and publish it only if the field is still null. A
                // racing caller then gets a complete table, never a half-filled one, and the extra
                // copy is discarded.
                if ((this.readMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key is the full type name followed by "::", with no element name or
                    // namespace after it. It must match the keys in WriteMethods and
                    // TypedSerializers.
                    _tmp["Ion.Services.Web.OnVif.Common.MessageExtension::"] = "Read3_MessageExtension";
                    if ((this.readMethods == null))
                    {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }

        /// <summary>Gets a hash table of <see cref="Overload:System.Xml.Serialization.XmlSerializationWriter.WriteObject" /> methods.</summary>
        /// <returns>
        ///   <see cref="T:System.Collections.Hashtable" />
        /// </returns>
        public override Hashtable WriteMethods
        {
            get {
                if ((this.writeMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Common.MessageExtension::"] = "Write3_MessageExtension";
                    if ((this.writeMethods == null))
                    {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }

        /// <summary>Gets a hash table of XML serializers. </summary>
        /// <returns>
        ///   <see cref="T:System.Collections.Hashtable" />
        /// </returns>
        public override Hashtable TypedSerializers
        {
            get {
                if ((this.typedSerializers == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add throws on a duplicate key, unlike the indexer used in the other two
                    // maps. A second entry with the same key would fail here.
                    _tmp.Add("Ion.Services.Web.OnVif.Common.MessageExtension::", new MessageExtensionSerializer());
                    if ((this.typedSerializers == null))
                    {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        /// <summary>Determines whether this instance can serialize the specified type.</summary>
        /// <param name="type">An <see cref="T:System.Type" />.</param>
        /// <returns><see langword="true" /> if the type is the message extension type; otherwise, <see langword="false" />.</returns>
        public override bool CanSerialize(System.Type type)
        {
            // Exact type match only, so subclasses of MessageExtension are not claimed.
            if ((type == typeof(Ion.Services.Web.OnVif.Common.MessageExtension)))
            {
                return true;
            }
            return false;
        }

        /// <summary>Gets the <see cref="T:System.Xml.Serialization.XmlSerializer" /> that can serialize or deserialize an object of the specified type.</summary>
        /// <param name="type">An object used to create the <see cref="T:System.Xml.Serialization.XmlSerializer" />.</param>
        /// <returns>
        /// <para>The <see cref="T:System.Xml.Serialization.XmlSerializer" /> object that serializes or deserializes an object of the specified type.</para>
        /// </returns>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(Ion.Services.Web.OnVif.Common.MessageExtension)))
            {
                return new MessageExtensionSerializer();
            }
            // Null tells the caller that this contract does not cover the type.
            return null;
        }
    }

}
