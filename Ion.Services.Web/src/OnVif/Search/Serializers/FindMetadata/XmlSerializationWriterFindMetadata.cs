/*
 * Writes a FindMetadata object as XML, mirroring the reader. Write7_FindMetadata opens the
 * document, Write6_FindMetadata writes the children in a fixed order and calls the Scope and
 * MetadataFilter writers, and the SearchScope writer calls the SourceReference and extension
 * writers. Each writer requires the exact declared runtime type and throws for a subclass. Null
 * child objects are omitted, and stored AnyAttr and Any content is written back, so data kept by
 * the reader survives a round trip.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.FindMetadata
{
    using Ion.Services.Web.OnVif.Search;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class XmlSerializationWriterFindMetadata : XmlSerializationWriter
    {
        /// <summary>
        /// Top-level entry. A null object produces an empty FindMetadata element rather than
        /// nothing.
        /// </summary>
        public void Write7_FindMetadata(object o)
        {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"FindMetadata", @"http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            TopLevelElement();
            // needType false means no xsi:type is written and the object must be exactly
            // FindMetadata.
            Write6_FindMetadata(@"FindMetadata", @"http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Search.FindMetadata)o), false, false);
        }

        /// <summary>
        /// Writes one FindMetadata element. isNullable is false at the only call, so a null object
        /// writes nothing.
        /// </summary>
        private void Write6_FindMetadata(string n, string ns, Ion.Services.Web.OnVif.Search.FindMetadata o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                // A subclass is rejected because only this type's members would be written.
                if (!(t == typeof(Ion.Services.Web.OnVif.Search.FindMetadata))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/search/wsdl");
            // StartPoint is written unconditionally, even when it holds the DateTime default.
            WriteElementStringRaw(@"StartPoint", @"http://www.onvif.org/ver10/search/wsdl", FromDateTime(((DateTime)o.@StartPoint)));
            // EndPoint and MaxMatches appear only when their Specified flags are true, so setting
            // the value alone does not emit them.
            if (o.@EndPointSpecified) {
                WriteElementStringRaw(@"EndPoint", @"http://www.onvif.org/ver10/search/wsdl", FromDateTime(((DateTime)o.@EndPoint)));
            }
            // A null Scope or MetadataFilter is skipped, since isNullable is false.
            Write4_SearchScope(@"Scope", @"http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Common.SearchScope)o.@Scope), false, false);
            Write5_MetadataFilter(@"MetadataFilter", @"http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Common.MetadataFilter)o.@MetadataFilter), false, false);
            if (o.@MaxMatchesSpecified) {
                WriteElementStringRaw(@"MaxMatches", @"http://www.onvif.org/ver10/search/wsdl", System.Xml.XmlConvert.ToString((int)o.@MaxMatches));
            }
            // A null KeepAliveTime writes no element.
            WriteElementString(@"KeepAliveTime", @"http://www.onvif.org/ver10/search/wsdl", ((string)o.@KeepAliveTime));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a MetadataFilter in this order: stored attributes, then MetadataStreamFilter,
        /// then the stored extra elements unchanged.
        /// </summary>
        private void Write5_MetadataFilter(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataFilter o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.MetadataFilter))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"MetadataFilter", @"http://www.onvif.org/ver10/schema");
            // Attributes must be written before any child content, so AnyAttr comes right after
            // the start tag.
            System.Xml.XmlAttribute[] a_0 = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlAttribute[])a_0).Length; ia_0++) {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)((System.Xml.XmlAttribute[])a_0)[ia_0];
                    {
                        WriteXmlAttribute(a, o);
                    }
                }
            }
            // A null MetadataStreamFilter produces no element.
            WriteElementString(@"MetadataStreamFilter", @"http://www.onvif.org/ver10/schema", ((string)o.@MetadataStreamFilter));
            System.Xml.XmlElement[] a_1 = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.@Any);
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < ((System.Xml.XmlElement[])a_1).Length; ia_1++) {
                    if ((((System.Xml.XmlElement[])a_1)[ia_1] != null) || (((System.Xml.XmlElement[])a_1)[ia_1] == null)) {
                        // Each stored element is written as it was read, with its own name and
                        // namespace.
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_1)[ia_1], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_1)[ia_1]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a SearchScope in this order: attributes, each IncludedSources, each
        /// IncludedRecordings, RecordingInformationFilter, then Extension.
        /// </summary>
        private void Write4_SearchScope(string n, string ns, Ion.Services.Web.OnVif.Common.SearchScope o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.SearchScope))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"SearchScope", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_2 = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a_2 != null) {
                for (int ia_2 = 0; ia_2 < ((System.Xml.XmlAttribute[])a_2).Length; ia_2++) {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)((System.Xml.XmlAttribute[])a_2)[ia_2];
                    {
                        WriteXmlAttribute(a, o);
                    }
                }
            }
            Ion.Services.Web.OnVif.Common.SourceReference[] a_0 = (Ion.Services.Web.OnVif.Common.SourceReference[])((Ion.Services.Web.OnVif.Common.SourceReference[])o.@IncludedSources);
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((Ion.Services.Web.OnVif.Common.SourceReference[])a_0).Length; ia_0++) {
                    // Each array entry becomes a separate IncludedSources element, matching how
                    // the reader collects them; a null entry writes nothing.
                    Write2_SourceReference(@"IncludedSources", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SourceReference[])a_0)[ia_0], false, false);
                }
            }
            string[] a_1 = (string[])((string[])o.@IncludedRecordings);
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < ((string[])a_1).Length; ia_1++) {
                    // For IncludedRecordings {"r1", "r2"} this writes two IncludedRecordings
                    // elements.
                    WriteElementString(@"IncludedRecordings", @"http://www.onvif.org/ver10/schema", ((string)((string[])a_1)[ia_1]));
                }
            }
            WriteElementString(@"RecordingInformationFilter", @"http://www.onvif.org/ver10/schema", ((string)o.@RecordingInformationFilter));
            Write3_SearchScopeExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SearchScopeExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a SearchScopeExtension as its stored child elements only.
        /// </summary>
        private void Write3_SearchScopeExtension(string n, string ns, Ion.Services.Web.OnVif.Common.SearchScopeExtension o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.SearchScopeExtension))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"SearchScopeExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.@Any);
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlElement[])a_0).Length; ia_0++) {
                    if ((((System.Xml.XmlElement[])a_0)[ia_0] != null) || (((System.Xml.XmlElement[])a_0)[ia_0] == null)) {
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_0)[ia_0], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_0)[ia_0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a SourceReference with its Type attribute, stored attributes, Token and stored
        /// elements, in that order.
        /// </summary>
        private void Write2_SourceReference(string n, string ns, Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType)
        {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Services.Web.OnVif.Common.SourceReference))) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, (object)o, false, null);
            if (needType) WriteXsiType(@"SourceReference", @"http://www.onvif.org/ver10/schema");
            // A Type equal to the Receiver URI is omitted; any other value is written as an
            // attribute without a namespace.
            if (((string)o.@Type) != @"http://www.onvif.org/ver10/schema/Receiver") {
                WriteAttribute(@"Type", @"", ((string)o.@Type));
            }
            System.Xml.XmlAttribute[] a_1 = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < ((System.Xml.XmlAttribute[])a_1).Length; ia_1++) {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)((System.Xml.XmlAttribute[])a_1)[ia_1];
                    {
                        WriteXmlAttribute(a, o);
                    }
                }
            }
            WriteElementString(@"Token", @"http://www.onvif.org/ver10/schema", ((string)o.@Token));
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.@Any);
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Xml.XmlElement[])a_0).Length; ia_0++) {
                    if ((((System.Xml.XmlElement[])a_0)[ia_0] != null) || (((System.Xml.XmlElement[])a_0)[ia_0] == null)) {
                        WriteElementLiteral((System.Xml.XmlNode)((System.Xml.XmlElement[])a_0)[ia_0], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_0)[ia_0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No write callbacks are registered.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
