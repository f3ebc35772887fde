/*
 * Connects the CreateRecordingJob reader and writer to XmlSerializer. XmlSerializerContract
 * reports which type it handles and maps one key, combining type name and namespace, to the
 * top-level method names and a serializer instance. CreateRecordingJobSerializer, through its base
 * XmlSerializer1, gets a new reader or writer for each operation and calls Read9 or Write9 on it.
 */
using Ion.Services.Web.OnVif.Recording;
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Recording.Serializers.CreateRecordingJob
{
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {

        private System.Collections.Hashtable readMethods;

        private System.Collections.Hashtable writeMethods;

        private System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// Returns a new reader on every access, so no reader state is shared between
        /// deserializations.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderCreateRecordingJob();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterCreateRecordingJob();
            }
        }

        /// <summary>
        /// Built on first access and cached in readMethods. The key must stay identical to the key
        /// used in WriteMethods and TypedSerializers so that all three tables describe the same
        /// mapping.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if ((readMethods == null))
                {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods[@"Ion.Services.Web.OnVif.Recording.CreateRecordingJob:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Read9_CreateRecordingJob";
                    if ((readMethods == null))
                    {
                        readMethods = methods;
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
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods[@"Ion.Services.Web.OnVif.Recording.CreateRecordingJob:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Write9_CreateRecordingJob";
                    if ((writeMethods == null))
                    {
                        writeMethods = methods;
                    }
                }
                return writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if ((typedSerializers == null))
                {
                    System.Collections.Hashtable serializers = new System.Collections.Hashtable();
                    // Hashtable.Add would throw on a duplicate key, but this table is built with a
                    // single entry.
                    serializers.Add(@"Ion.Services.Web.OnVif.Recording.CreateRecordingJob:http://www.onvif.org/ver10/recording/wsdl::False:", new CreateRecordingJobSerializer());
                    if ((typedSerializers == null))
                    {
                        typedSerializers = serializers;
                    }
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only exact type equality counts, so a subclass of CreateRecordingJob gets false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call, and null for any type other than
        /// CreateRecordingJob.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob)))
            {
                return new CreateRecordingJobSerializer();
            }
            return null;
        }
    }


    /// <summary>
    /// Supplies the reader and writer factories, so each serialize or deserialize call works on its
    /// own instances.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderCreateRecordingJob();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterCreateRecordingJob();
        }
    }

    public sealed class CreateRecordingJobSerializer : XmlSerializer1
    {

        /// <summary>
        /// Decides from the current element only: it must be a start element named
        /// CreateRecordingJob in the recording WSDL namespace. IsStartElement first moves past
        /// whitespace and comments.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"CreateRecordingJob", @"http://www.onvif.org/ver10/recording/wsdl");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter; a writer of any other type causes
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterCreateRecordingJob)(writer)).Write9_CreateRecordingJob(objectToSerialize);
        }

        /// <summary>
        /// The result is whatever Read9 returns, which is null when no element was found at the
        /// content position.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderCreateRecordingJob)(reader)).Read9_CreateRecordingJob();
        }
    }
}
