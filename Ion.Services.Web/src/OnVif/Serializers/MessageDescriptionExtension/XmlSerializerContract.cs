using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Serializers.MessageDescriptionExtension
{
    /// <summary>
    ///   <para>Provides a concrete implementation of the <see cref="T:System.Xml.Serialization.XmlSerializerImplementation" /> class.</para>
    /// </summary>
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        /// <summary>
        /// Lazily built tables, each keyed by
        /// "Ion.Services.Web.OnVif.Common.MessageDescriptionExtension::". All three must hold the
        /// same key.
        /// </summary>
        private System.Collections.Hashtable readMethods;

        private System.Collections.Hashtable writeMethods;

        private System.Collections.Hashtable typedSerializers;

        /// <summary>Gets an <see cref="T:System.Xml.Serialization.XmlSerializationReader" /> used to read a document into .NET Framework objects.</summary>
        /// <returns>
        ///   <see cref="T:System.Xml.Serialization.XmlSerializationReader" />
        /// </returns>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            // A new reader on each access, so no state is shared between calls.
            get { return new XmlSerializationReaderMessageDescriptionExtension(); }
        }

        /// <summary>Gets an <see cref="T:System.Xml.Serialization.XmlSerializationWriter" /> used to write an object to XML.</summary>
        /// <returns>
        ///   <see cref="T:System.Xml.Serialization.XmlSerializationWriter" />
        /// </returns>
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterMessageDescriptionExtension(); }
        }

        /// <summary>Gets a hash table of <see cref="M:System.Xml.Serialization.XmlSerializationReader.Read1_Object" /> methods.</summary>
        /// <returns>
        ///   <see cref="T:System.Collections.Hashtable" />
        /// </returns>
        public override Hashtable ReadMethods
        {
            get {
                // Fill a local table first and assign it only if the field is still null.
                // Concurrent readers never see a partly built table.
                if ((this.readMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value must be the exact name of the public read method on
                    // XmlSerializationReaderMessageDescriptionExtension.
                    _tmp["Ion.Services.Web.OnVif.Common.MessageDescriptionExtension::"] = "Read3_MessageDescriptionExtension";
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
                    // The value must be the exact name of the public write method on
                    // XmlSerializationWriterMessageDescriptionExtension.
                    _tmp["Ion.Services.Web.OnVif.Common.MessageDescriptionExtension::"] = "Write3_MessageDescriptionExtension";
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
                    // Add throws on a duplicate key. The table is filled only once per instance.
                    _tmp.Add("Ion.Services.Web.OnVif.Common.MessageDescriptionExtension::", new MessageDescriptionExtensionSerializer());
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
        /// <returns><see langword="true" /> if the type is the message description extension type; otherwise, <see langword="false" />.</returns>
        public override bool CanSerialize(System.Type type)
        {
            // Exact match, so derived types are not reported as serializable.
            if ((type == typeof(Ion.Services.Web.OnVif.Common.MessageDescriptionExtension)))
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
            if ((type == typeof(Ion.Services.Web.OnVif.Common.MessageDescriptionExtension)))
            {
                return new MessageDescriptionExtensionSerializer();
            }
            // Null means the type is not handled by this contract.
            return null;
        }
    }

}
