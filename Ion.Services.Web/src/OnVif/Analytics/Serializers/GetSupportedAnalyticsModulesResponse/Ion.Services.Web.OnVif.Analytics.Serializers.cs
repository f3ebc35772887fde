/*
 * Converts ONVIF analytics messages between objects and XML using the XmlSerializer framework. For
 * the GetSupportedAnalyticsModules request, a writer turns the object into an element with a
 * ConfigurationToken child, and a reader rebuilds the object from that element. XmlSerializer1
 * pairs that reader and writer, GetSupportedAnalyticsModulesSerializer sends Serialize and
 * Deserialize to their top-level methods, and XmlSerializerContract offers the same pair through
 * tables keyed by type and namespace. A second writer emits GetServiceCapabilitiesResponse, in
 * which each boolean flag of the nested Capabilities becomes an attribute only when its Specified
 * flag is set.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedAnalyticsModules
{
    public class XmlSerializationWriterGetSupportedAnalyticsModules : XmlSerializationWriter
    {
        /// <summary>
        /// Top-level write entry. A null argument produces an empty GetSupportedAnalyticsModules
        /// tag rather than an error. Otherwise the object is cast, and a wrong type fails here,
        /// then passed on with isNullable and needType both false.
        /// </summary>
        public void Write3_GetSupportedAnalyticsModules(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"GetSupportedAnalyticsModules", @"http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            TopLevelElement();
            Write2_GetSupportedAnalyticsModules(@"GetSupportedAnalyticsModules", @"http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules)o), false, false);
        }

        /// <summary>
        /// Writes one element named n in ns. A null object gives an xsi:nil tag only when
        /// isNullable is true and writes nothing otherwise. When needType is false the runtime type
        /// must match exactly, so a subclass instance throws instead of being written without its
        /// type.
        /// </summary>
        void Write2_GetSupportedAnalyticsModules(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/analytics/wsdl");
            WriteElementString(@"ConfigurationToken", @"http://www.onvif.org/ver20/analytics/wsdl", ((global::System.String)o.@ConfigurationToken));
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }

    public class XmlSerializationReaderGetSupportedAnalyticsModules : XmlSerializationReader
    {
        /// <summary>
        /// Top-level read entry. After skipping to content, an element must be
        /// GetSupportedAnalyticsModules in the analytics namespace or an exception is thrown. A
        /// non-element node goes to UnknownNode and the method returns null.
        /// </summary>
        public object Read3_GetSupportedAnalyticsModules()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference comparison is enough because the reader's names come from the same
                // NameTable that InitIDs filled, so equal names are the same string instance.
                if (((object)Reader.LocalName == (object)id1_GetSupportedAnalyticsModules && (object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read2_GetSupportedAnalyticsModules(false, true);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver20/analytics/wsdl:GetSupportedAnalyticsModules");
            }
            return (object)o;
        }

        /// <summary>
        /// Builds one object from the current element. With checkType, an xsi:type attribute is
        /// accepted only if it matches the expected name in the analytics namespace; any other
        /// value throws. A nil element returns null only when isNullable allowed ReadNull to be
        /// checked.
        /// </summary>
        Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules Read2_GetSupportedAnalyticsModules(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                { }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules o;
            o = new Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules();
            // Records whether ConfigurationToken has already been read, so a repeated element is
            // not assigned again.
            bool[] paramsRead = new bool[1];
            // Only xmlns declarations are accepted as attributes; every other attribute goes to
            // UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element yields an object with ConfigurationToken left unset, and the
            // reader moves past it.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // Together with CheckReaderCount these counters stop the loop if an iteration fails to
            // move the reader forward.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Reads children until the closing tag or the end of input.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Example: for two ConfigurationToken children "a" then "b", the first sets
                    // the property to "a" and the second goes to UnknownNode.
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id4_ConfigurationToken && (object)Reader.NamespaceURI == (object)id2_Item)
                    {
                        o.@ConfigurationToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                    }
                }
                else
                {
                    // Text and other non-element nodes are also passed to UnknownNode, naming
                    // ConfigurationToken as the expected content.
                    UnknownNode(o, @"http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Name strings interned by InitIDs; the reader methods compare against these by reference.
        /// </summary>
        string id3_Item;
        string id1_GetSupportedAnalyticsModules;
        string id4_ConfigurationToken;
        string id2_Item;

        /// <summary>
        /// Adding each name to the reader's NameTable returns the shared instance that the reader
        /// will later hand back for matching names.
        /// </summary>
        protected override void InitIDs()
        {
            id3_Item = Reader.NameTable.Add(@"");
            id1_GetSupportedAnalyticsModules = Reader.NameTable.Add(@"GetSupportedAnalyticsModules");
            id4_ConfigurationToken = Reader.NameTable.Add(@"ConfigurationToken");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/analytics/wsdl");
        }
    }

    /// <summary>
    /// Supplies the matching reader and writer for the GetSupportedAnalyticsModules serializer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetSupportedAnalyticsModules();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetSupportedAnalyticsModules();
        }
    }

    public sealed class GetSupportedAnalyticsModulesSerializer : XmlSerializer1
    {
        /// <summary>
        /// True only when the reader is on a start element with this name and namespace.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetSupportedAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter; any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetSupportedAnalyticsModules)writer).Write3_GetSupportedAnalyticsModules(objectToSerialize);
        }

        /// <summary>
        /// Same assumption as Serialize, applied to the reader from CreateReader.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetSupportedAnalyticsModules)reader).Read3_GetSupportedAnalyticsModules();
        }
    }

    /// <summary>
    /// Lets XmlSerializer find the reader, writer and typed serializer for
    /// GetSupportedAnalyticsModules through key lookups.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        private global::System.Collections.Hashtable readMethods;
        private global::System.Collections.Hashtable writeMethods;
        private global::System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// Each access creates a new reader, so no reader state is shared between calls.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetSupportedAnalyticsModules(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetSupportedAnalyticsModules(); } }

        /// <summary>
        /// Built lazily on first access. The key joins type name, namespace and a False flag, and
        /// it maps to the name of the top-level read method.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Read3_GetSupportedAnalyticsModules";
                    // Checks again before assigning, so a table already stored is kept rather than
                    // replaced.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Uses the same key as ReadMethods, mapped to the top-level write method.
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Write3_GetSupportedAnalyticsModules";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The same key maps to one serializer instance, which is reused on later
                    // accesses.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:", new GetSupportedAnalyticsModulesSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact GetSupportedAnalyticsModules type is accepted; derived types return
        /// false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Returns a new serializer on each call, and null for any type other than
            // GetSupportedAnalyticsModules.
            if (type == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModules)) return new GetSupportedAnalyticsModulesSerializer();
            return null;
        }
    }
}


namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetServiceCapabilitiesResponse
{
    /// <summary>
    /// Writes GetServiceCapabilitiesResponse and its nested Capabilities element.
    /// </summary>
    public class XmlSerializationWriterGetServiceCapabilitiesResponse : XmlSerializationWriter
    {
        /// <summary>
        /// Same pattern as the module request. A null argument gives an empty root tag; otherwise
        /// the object is cast and written with exact type checking.
        /// </summary>
        public void Write4_GetServiceCapabilitiesResponse(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            TopLevelElement();
            Write3_GetServiceCapabilitiesResponse(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse)o), false, false);
        }

        /// <summary>
        /// The Capabilities child is written with isNullable false, so a null Capabilities property
        /// leaves the response element empty.
        /// </summary>
        void Write3_GetServiceCapabilitiesResponse(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/analytics/wsdl");
            Write2_Capabilities1(@"Capabilities", @"http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.Capabilities1)o.@Capabilities), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Capabilities element. The named attributes come first, then AnyAttr
        /// attributes, then Any child elements, and attributes must precede child content in XML.
        /// </summary>
        void Write2_Capabilities1(string n, string ns, Ion.Services.Web.OnVif.Analytics.Capabilities1 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.Capabilities1)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // With needType the element carries xsi:type Capabilities in the analytics namespace.
            if (needType) WriteXsiType(@"Capabilities", @"http://www.onvif.org/ver20/analytics/wsdl");
            // Each flag is written only when its Specified companion is true. For example,
            // RuleSupport true with RuleSupportSpecified false writes no attribute, while both
            // true writes RuleSupport="true" through XmlConvert.
            if (o.@RuleSupportSpecified)
            {
                WriteAttribute(@"RuleSupport", @"", ((string)System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@RuleSupport))));
            }
            if (o.@AnalyticsModuleSupportSpecified)
            {
                WriteAttribute(@"AnalyticsModuleSupport", @"", ((string)System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AnalyticsModuleSupport))));
            }
            if (o.@CellBasedSceneDescriptionSupportedSpecified)
            {
                WriteAttribute(@"CellBasedSceneDescriptionSupported", @"", ((string)System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@CellBasedSceneDescriptionSupported))));
            }
            if (o.@RuleOptionsSupportedSpecified)
            {
                WriteAttribute(@"RuleOptionsSupported", @"", ((string)System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@RuleOptionsSupported))));
            }
            if (o.@AnalyticsModuleOptionsSupportedSpecified)
            {
                WriteAttribute(@"AnalyticsModuleOptionsSupported", @"", ((string)System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AnalyticsModuleOptionsSupported))));
            }
            // Extra attributes kept on the object are copied in array order, and a null array is
            // skipped.
            System.Xml.XmlAttribute[] anyAttr = o.@AnyAttr;
            if (anyAttr != null)
            {
                for (int i = 0; i < anyAttr.Length; i++)
                {
                    System.Xml.XmlAttribute attr = anyAttr[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Extra child elements are written after all attributes, and a null array writes none.
            System.Xml.XmlElement[] anyElements = o.@Any;
            if (anyElements != null)
            {
                for (int i = 0; i < anyElements.Length; i++)
                {
                    if ((object)(anyElements[i]) != null && (object)(anyElements[i]) == null)
                        throw CreateInvalidAnyTypeException(anyElements[i]);
                    {
                        // Each element is written as it stands, keeping its own name and
                        // namespace.
                        WriteElementLiteral(((System.Xml.XmlNode)anyElements[i]), "", null, false, true);
                    }
                }
            }
            if (o.@RuleSupportSpecified)
            {
            }
            if (o.@AnalyticsModuleSupportSpecified)
            {
            }
            if (o.@CellBasedSceneDescriptionSupportedSpecified)
            {
            }
            if (o.@RuleOptionsSupportedSpecified)
            {
            }
            if (o.@AnalyticsModuleOptionsSupportedSpecified)
            {
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }
}
