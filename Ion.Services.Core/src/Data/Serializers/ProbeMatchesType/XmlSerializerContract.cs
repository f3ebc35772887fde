/*
 * Tells the XmlSerializer infrastructure which pregenerated reader, writer and serializer to use
 * for the probe-matches type, so it does not generate them at runtime. The method-name tables and
 * the serializer table all use one identical key string, which lets a lookup in one table line up
 * with the others. Only that exact type is supported.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Core.Data.Serializers.ProbeMatchesType {
    
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {

        /// <summary>
        /// A new reader is created on each access, so no parsing state is shared between callers.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderProbeMatchesType();
            }
        }

        /// <summary>
        /// Like Reader, this returns a fresh writer instance on each access.
        /// </summary>
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterProbeMatchesType();
            }
        }
        
        Hashtable readMethods = null;
        
        /// <summary>
        /// The table is built lazily. It is filled completely in a local variable and only then
        /// stored in the field, so a caller never sees a partly built table. Two concurrent first
        /// calls may each build one, but the contents are the same.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Core.Data.ProbeMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatches:False:"] = @"Read9_ProbeMatches";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        Hashtable writeMethods = null;
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Core.Data.ProbeMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatches:False:"] = @"Write9_ProbeMatches";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        Hashtable typedSerializers = null;
        
        /// <summary>
        /// Add is used here instead of the indexer. Because the table is always new and holds only
        /// one key, it cannot throw on a duplicate.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    Hashtable _tmp = new Hashtable();
                    _tmp.Add(@"Ion.Services.Core.Data.ProbeMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatches:False:", new ProbeMatchesTypeSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only exact type equality is checked, so a subclass of the probe-matches type is reported
        /// as not serializable.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ProbeMatchesType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A new serializer is returned for the supported type on each call. Any other type gets
        /// null, which matches CanSerialize returning false for it.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ProbeMatchesType))) {
                return new ProbeMatchesTypeSerializer();
            }
            return null;
        }
    }
}
