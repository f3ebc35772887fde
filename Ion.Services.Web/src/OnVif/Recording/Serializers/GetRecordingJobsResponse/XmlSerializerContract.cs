/*
 * Contract that lets XmlSerializer find ready-made GetRecordingJobsResponse read and write code.
 * Three tables map one type key to a read method name, a write method name and a serializer
 * instance. Each table is built on first access and then cached in its field. Only the exact
 * GetRecordingJobsResponse type is supported.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml;
using System.Xml.Schema;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobsResponse
{
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <summary>
        /// The three table fields stay null until their property is first read.
        /// </summary>
        private Hashtable readMethods = null;

        private Hashtable writeMethods = null;

        private Hashtable typedSerializers = null;

        public override global::System.Xml.Serialization.XmlSerializationReader Reader
        {
            // A new reader is created on every access, so callers never share parser state.
            get { return new XmlSerializationReaderGetRecordingJobsResponse(); }
        }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterGetRecordingJobsResponse(); }
        }

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins the type's full name, the element namespace and a False flag
                    // with colons. The value names the reader method to call for that key.
                    _tmp[@"Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Read10_GetRecordingJobsResponse";
                    // The table is filled in a local first and stored only if the field is still
                    // null, so this getter never replaces a table that is already stored.
                    if ((readMethods == null))
                    {
                        readMethods = _tmp;
                    }
                }

                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Write10_GetRecordingJobsResponse";
                    if ((writeMethods == null))
                    {
                        writeMethods = _tmp;
                    }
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
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Once cached, this one GetRecordingJobsResponseSerializer instance is
                    // returned on every later read of the table.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse:http://www.onvif.org/ver10/recording/wsdl::False:", new GetRecordingJobsResponseSerializer());
                    if ((typedSerializers == null))
                    {
                        typedSerializers = _tmp;
                    }
                }

                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // Only an exact type match counts; a derived type returns false.
            if (type == typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Returns a new serializer on each call, and null rather than an exception for any
            // other type.
            if (type == typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse)) return new GetRecordingJobsResponseSerializer();
            return null;
        }
    }
}
